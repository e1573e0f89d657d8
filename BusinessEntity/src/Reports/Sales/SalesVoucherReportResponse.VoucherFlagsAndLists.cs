/*
 * Holds the voucher-level values that XmlSerializer reads from one VOUCHER element: text flags,
 * numeric identifiers and rates, untyped amount and e-way bill fields, and the dotted .LIST
 * children. Each property is a bare get and set over its own backing field, so a caller reads
 * exactly what the serializer or a later assignment stored, with no conversion, checking or
 * defaulting in between. The declared type sets the parse rule: strings keep raw text, uint, ulong
 * and byte parse the text and throw on bad input, object keeps untyped nodes, and typed arrays
 * gather repeated siblings. Read these properties only after deserialization has filled the
 * object.
 */
namespace BusinessEntity.Reports.Sales
{
    public partial class SalesVoucherReportResponse
    {
        public partial class ENVELOPEBODYTALLYMESSAGEVOUCHER
        {
            /// <summary>
            /// Every property in this class maps to a child element of the same name under VOUCHER,
            /// because XmlSerializer uses the property name when no attribute renames it. Renaming
            /// a property therefore changes which element it binds to, and that element is then
            /// silently skipped on read.
            /// </summary>
            public string ISEXCISEOVERRIDDEN
            {
                // The getter hands back the stored string reference as it is. A present but empty
                // element gives an empty string, while an absent element never reaches the setter
                // and the field keeps its prior value, so a caller that tests only for null will
                // treat an empty element as set.
                get
                {
                    return this.iSEXCISEOVERRIDDENField;
                }
                // Assignment takes any string, null included, with no trimming or case folding.
                // Deserialization passes in the element text, and a caller may overwrite that text
                // later, after which the exported value is no longer held anywhere in this object.
                set
                {
                    this.iSEXCISEOVERRIDDENField = value;
                }
            }

            /// <summary>
            /// This is another raw text flag on the same pattern. No set of allowed values is
            /// enforced, so a caller comparing it to one expected spelling gets false for every
            /// other spelling, and also for null when the element is absent.
            /// </summary>
            public string ISEXCISESUPPLYVCH
            {
                get
                {
                    return this.iSEXCISESUPPLYVCHField;
                }
                set
                {
                    this.iSEXCISESUPPLYVCHField = value;
                }
            }

            /// <summary>
            /// GST flags are kept as raw element text with no conversion to bool. Callers compare
            /// the string, so casing and spelling must match the export exactly. An absent element
            /// leaves the value null.
            /// </summary>
            public string ISGSTOVERRIDDEN
            {
                // Because the type is string and not bool, an unexpected token in the export is
                // kept as it is instead of making deserialization throw, which is the opposite of
                // how the uint, ulong and byte properties further down behave.
                get
                {
                    return this.iSGSTOVERRIDDENField;
                }
                // No normalisation happens on assignment either. If a caller writes back a
                // different spelling, every later string comparison sees that new spelling and not
                // the exported one.
                set
                {
                    this.iSGSTOVERRIDDENField = value;
                }
            }

            /// <summary>
            /// GSTNOTEXPORTED is read and stored the same way as ISGSTOVERRIDDEN, with its own
            /// backing field, so setting one never changes the other.
            /// </summary>
            public string GSTNOTEXPORTED
            {
                get
                {
                    return this.gSTNOTEXPORTEDField;
                }
                set
                {
                    this.gSTNOTEXPORTEDField = value;
                }
            }

            /// <summary>
            /// IGNOREGSTINVALIDATION holds only text. Nothing in this class acts on it, so any
            /// effect it has depends entirely on code that reads the value.
            /// </summary>
            public string IGNOREGSTINVALIDATION
            {
                get
                {
                    return this.iGNOREGSTINVALIDATIONField;
                }
                set
                {
                    this.iGNOREGSTINVALIDATIONField = value;
                }
            }

            public string ISVATPRINCIPALACCOUNT
            {
                get
                {
                    return this.iSVATPRINCIPALACCOUNTField;
                }
                set
                {
                    this.iSVATPRINCIPALACCOUNTField = value;
                }
            }

            /// <summary>
            /// Each flag from here to ISDESIGNATEDZONEPARTY binds by its property name alone,
            /// stores into a field used by no other property, and is independent of the rest:
            /// setting one leaves all the others unchanged.
            /// </summary>
            public string ISBOENOTAPPLICABLE
            {
                get
                {
                    return this.iSBOENOTAPPLICABLEField;
                }
                set
                {
                    this.iSBOENOTAPPLICABLEField = value;
                }
            }

            public string ISSHIPPINGWITHINSTATE
            {
                get
                {
                    return this.iSSHIPPINGWITHINSTATEField;
                }
                set
                {
                    this.iSSHIPPINGWITHINSTATEField = value;
                }
            }

            public string ISOVERSEASTOURISTTRANS
            {
                get
                {
                    return this.iSOVERSEASTOURISTTRANSField;
                }
                set
                {
                    this.iSOVERSEASTOURISTTRANSField = value;
                }
            }

            public string ISDESIGNATEDZONEPARTY
            {
                get
                {
                    return this.iSDESIGNATEDZONEPARTYField;
                }
                set
                {
                    this.iSDESIGNATEDZONEPARTYField = value;
                }
            }

            /// <summary>
            /// The cancelled, void, deleted and on-hold flags are read only as text. Nothing here
            /// drops such vouchers, so any filtering has to happen in the caller.
            /// </summary>
            public string ISCANCELLED
            {
                // Example: for an ISCANCELLED element holding Yes the getter returns "Yes", and
                // for a voucher whose export omits the element it returns null, so a caller
                // checking this flag has to decide how to treat the missing case as well as each
                // spelling.
                get
                {
                    return this.iSCANCELLEDField;
                }
                set
                {
                    this.iSCANCELLEDField = value;
                }
            }

            /// <summary>
            /// The value is whatever text the element carried. This class never derives it from
            /// LEDGERENTRIESLIST or any other property, so nothing here keeps it consistent with
            /// the entries below.
            /// </summary>
            public string HASCASHFLOW
            {
                get
                {
                    return this.hASCASHFLOWField;
                }
                set
                {
                    this.hASCASHFLOWField = value;
                }
            }

            /// <summary>
            /// ISPOSTDATED is stored as text only; no date logic in this class reads or sets it.
            /// </summary>
            public string ISPOSTDATED
            {
                get
                {
                    return this.iSPOSTDATEDField;
                }
                set
                {
                    this.iSPOSTDATEDField = value;
                }
            }

            public string USETRACKINGNUMBER
            {
                get
                {
                    return this.uSETRACKINGNUMBERField;
                }
                set
                {
                    this.uSETRACKINGNUMBERField = value;
                }
            }

            /// <summary>
            /// ISINVOICE is read as text. Nothing here picks between the ledger and inventory
            /// arrays based on it; both arrays are filled from whatever matching elements are
            /// present.
            /// </summary>
            public string ISINVOICE
            {
                get
                {
                    return this.iSINVOICEField;
                }
                set
                {
                    this.iSINVOICEField = value;
                }
            }

            public string MFGJOURNAL
            {
                get
                {
                    return this.mFGJOURNALField;
                }
                set
                {
                    this.mFGJOURNALField = value;
                }
            }

            public string HASDISCOUNTS
            {
                get
                {
                    return this.hASDISCOUNTSField;
                }
                set
                {
                    this.hASDISCOUNTSField = value;
                }
            }

            /// <summary>
            /// ASPAYSLIP is a raw string like the other flags, and nothing in this class relates it
            /// to the payroll and attendance lists further down.
            /// </summary>
            public string ASPAYSLIP
            {
                get
                {
                    return this.aSPAYSLIPField;
                }
                set
                {
                    this.aSPAYSLIPField = value;
                }
            }

            /// <summary>
            /// ISCOSTCENTRE is kept as text; no property here checks or changes it when other flags
            /// are set.
            /// </summary>
            public string ISCOSTCENTRE
            {
                get
                {
                    return this.iSCOSTCENTREField;
                }
                set
                {
                    this.iSCOSTCENTREField = value;
                }
            }

            public string ISSTXNONREALIZEDVCH
            {
                get
                {
                    return this.iSSTXNONREALIZEDVCHField;
                }
                set
                {
                    this.iSSTXNONREALIZEDVCHField = value;
                }
            }

            public string ISEXCISEMANUFACTURERON
            {
                get
                {
                    return this.iSEXCISEMANUFACTURERONField;
                }
                set
                {
                    this.iSEXCISEMANUFACTURERONField = value;
                }
            }

            public string ISBLANKCHEQUE
            {
                get
                {
                    return this.iSBLANKCHEQUEField;
                }
                set
                {
                    this.iSBLANKCHEQUEField = value;
                }
            }

            /// <summary>
            /// ISVOID is one of four separate status strings, with ISCANCELLED, ISDELETED and
            /// ISONHOLD. Each is read from its own element and nothing here combines them into one
            /// status, so a caller filtering vouchers has to test each one.
            /// </summary>
            public string ISVOID
            {
                get
                {
                    return this.iSVOIDField;
                }
                set
                {
                    this.iSVOIDField = value;
                }
            }

            /// <summary>
            /// ISONHOLD follows the same rule as ISVOID: text only, never derived from the other
            /// status flags.
            /// </summary>
            public string ISONHOLD
            {
                get
                {
                    return this.iSONHOLDField;
                }
                set
                {
                    this.iSONHOLDField = value;
                }
            }

            /// <summary>
            /// ORDERLINESTATUS is kept as the raw element text, with no parsing or checking of its
            /// value.
            /// </summary>
            public string ORDERLINESTATUS
            {
                get
                {
                    // The getter returns the text as given, so an empty element and a missing one
                    // differ: the first gives an empty string, the second leaves the field unset.
                    return this.oRDERLINESTATUSField;
                }
                set
                {
                    this.oRDERLINESTATUSField = value;
                }
            }

            /// <summary>
            /// The VAT string flags from here to ISVATDUTYPAID are independent of the untyped VAT
            /// amount properties further down; nothing here makes one agree with the other.
            /// </summary>
            public string VATISAGNSTCANCSALES
            {
                get
                {
                    return this.vATISAGNSTCANCSALESField;
                }
                set
                {
                    this.vATISAGNSTCANCSALESField = value;
                }
            }

            public string VATISPURCEXEMPTED
            {
                get
                {
                    return this.vATISPURCEXEMPTEDField;
                }
                set
                {
                    this.vATISPURCEXEMPTEDField = value;
                }
            }

            public string ISVATRESTAXINVOICE
            {
                get
                {
                    return this.iSVATRESTAXINVOICEField;
                }
                set
                {
                    this.iSVATRESTAXINVOICEField = value;
                }
            }

            public string VATISASSESABLECALCVCH
            {
                get
                {
                    return this.vATISASSESABLECALCVCHField;
                }
                set
                {
                    this.vATISASSESABLECALCVCHField = value;
                }
            }

            public string ISVATDUTYPAID
            {
                get
                {
                    return this.iSVATDUTYPAIDField;
                }
                set
                {
                    this.iSVATDUTYPAIDField = value;
                }
            }

            /// <summary>
            /// ISDELIVERYSAMEASCONSIGNEE and ISDISPATCHSAMEASCONSIGNOR are stored as text only.
            /// Nothing here copies address or consignee values between the TEMPGSTEWAY properties
            /// based on them.
            /// </summary>
            public string ISDELIVERYSAMEASCONSIGNEE
            {
                get
                {
                    return this.iSDELIVERYSAMEASCONSIGNEEField;
                }
                set
                {
                    this.iSDELIVERYSAMEASCONSIGNEEField = value;
                }
            }

            public string ISDISPATCHSAMEASCONSIGNOR
            {
                get
                {
                    return this.iSDISPATCHSAMEASCONSIGNORField;
                }
                set
                {
                    this.iSDISPATCHSAMEASCONSIGNORField = value;
                }
            }

            /// <summary>
            /// ISDELETED is plain text, so a deleted voucher still yields a fully populated object,
            /// entry arrays included.
            /// </summary>
            public string ISDELETED
            {
                get
                {
                    return this.iSDELETEDField;
                }
                set
                {
                    this.iSDELETEDField = value;
                }
            }

            /// <summary>
            /// CHANGEVCHMODE is kept as raw text, as the flag properties are.
            /// </summary>
            public string CHANGEVCHMODE
            {
                get
                {
                    // The getter returns the stored text with no lookup against any list of modes.
                    return this.cHANGEVCHMODEField;
                }
                set
                {
                    this.cHANGEVCHMODEField = value;
                }
            }

            /// <summary>
            /// ALTERID is a uint, so the element text must parse as an integer from 0 to 4294967295.
            /// Text outside that range, or an empty element, makes deserialization throw. A missing
            /// element leaves 0.
            /// </summary>
            public uint ALTERID
            {
                get
                {
                    // The getter returns a copy, since uint is a value type, so changing the
                    // result leaves the voucher unchanged. Example: element text 12345 reads as
                    // 12345, while 4294967296, one above the maximum, throws.
                    return this.aLTERIDField;
                }
                set
                {
                    // The setter accepts the whole uint range with no further check, so a caller
                    // may assign 0, which then reads the same as a voucher whose element was
                    // absent.
                    this.aLTERIDField = value;
                }
            }

            /// <summary>
            /// MASTERID has the same uint range rule as ALTERID. A missing element gives 0, which
            /// cannot be told apart from a real 0.
            /// </summary>
            public uint MASTERID
            {
                get
                {
                    // Example: with MASTERID text 42 and ALTERID text 7, the two read as 42 and 7
                    // independently; this class never relates one identifier to the other.
                    return this.mASTERIDField;
                }
                set
                {
                    this.mASTERIDField = value;
                }
            }

            /// <summary>
            /// VOUCHERKEY is a ulong, so negative or non-numeric text throws during
            /// deserialization. A missing element leaves 0.
            /// </summary>
            public ulong VOUCHERKEY
            {
                get
                {
                    // ulong covers 0 to 18446744073709551615, so a whole-number key of up to
                    // twenty digits within that range reads exactly, while text such as 12.0
                    // throws because only whole numbers parse.
                    return this.vOUCHERKEYField;
                }
                set
                {
                    this.vOUCHERKEYField = value;
                }
            }

            /// <summary>
            /// Byte-typed values accept only 0 to 255. Any decimal point, sign or larger number in
            /// the element text makes deserialization throw rather than clamp.
            /// </summary>
            public byte ECFEERATE
            {
                get
                {
                    // Example: text 18 reads as 18, and text 256 throws because a byte holds at
                    // most 255. A throw here ends the Deserialize call for the whole response, not
                    // only this voucher.
                    return this.eCFEERATEField;
                }
                set
                {
                    this.eCFEERATEField = value;
                }
            }

            /// <summary>
            /// VATCONSIGNMENTNO is typed as byte, so the 0 to 255 parse rule applies to it as well.
            /// </summary>
            public byte VATCONSIGNMENTNO
            {
                get
                {
                    // The getter returns the parsed byte; any meaning beyond the number is up to
                    // the caller.
                    return this.vATCONSIGNMENTNOField;
                }
                set
                {
                    this.vATCONSIGNMENTNOField = value;
                }
            }

            /// <summary>
            /// VATTDSRATE is typed as byte, so a fractional rate such as 2.5 cannot be read and
            /// makes deserialization throw.
            /// </summary>
            public byte VATTDSRATE
            {
                get
                {
                    // Example: text 2 reads as 2. The byte is returned as stored, and any reading
                    // of it as a percentage belongs to the caller.
                    return this.vATTDSRATEField;
                }
                set
                {
                    this.vATTDSRATEField = value;
                }
            }

            /// <summary>
            /// Object-typed properties receive whatever XmlSerializer builds for untyped content,
            /// typically an XmlNode array holding the element's text or children. They are null
            /// when the element is absent. To read an amount, take the node text and parse it
            /// yourself.
            /// </summary>
            public object BONDAMOUNT
            {
                get
                {
                    // The getter returns the same object the serializer stored, so editing a
                    // returned node array changes this voucher's value too.
                    return this.bONDAMOUNTField;
                }
                set
                {
                    // Any object is accepted. Nothing checks that it is a node array, so code
                    // reading it back should test the runtime type before casting.
                    this.bONDAMOUNTField = value;
                }
            }

            /// <summary>
            /// POSCASHRECEIVED is untyped like BONDAMOUNT. A caller that needs a number must pull
            /// the text out of the content and parse it.
            /// </summary>
            public object POSCASHRECEIVED
            {
                get
                {
                    return this.pOSCASHRECEIVEDField;
                }
                set
                {
                    this.pOSCASHRECEIVEDField = value;
                }
            }

            /// <summary>
            /// No numeric parse happens on read, so a malformed amount never stops deserialization
            /// here. The failure moves to whichever caller parses the node text.
            /// </summary>
            public object CUSTOMDUTYPAID
            {
                get
                {
                    return this.cUSTOMDUTYPAIDField;
                }
                set
                {
                    this.cUSTOMDUTYPAIDField = value;
                }
            }

            /// <summary>
            /// VATPARTYITCCLAIMED and VATPARTYTAXLIABILITY are separate untyped values; nothing
            /// here totals or compares them.
            /// </summary>
            public object VATPARTYITCCLAIMED
            {
                get
                {
                    return this.vATPARTYITCCLAIMEDField;
                }
                set
                {
                    this.vATPARTYITCCLAIMEDField = value;
                }
            }

            public object VATPARTYTAXLIABILITY
            {
                get
                {
                    return this.vATPARTYTAXLIABILITYField;
                }
                set
                {
                    this.vATPARTYTAXLIABILITYField = value;
                }
            }

            /// <summary>
            /// VALUEOFWORKSCONTRACT is kept untyped, and this class never checks it against
            /// VALUEOFSUBWORKSCONT or any other amount.
            /// </summary>
            public object VALUEOFWORKSCONTRACT
            {
                get
                {
                    return this.vALUEOFWORKSCONTRACTField;
                }
                set
                {
                    this.vALUEOFWORKSCONTRACTField = value;
                }
            }

            /// <summary>
            /// Unlike ECFEERATE, a byte that throws on text outside 0 to 255, this is untyped and
            /// accepts any content, such as 1250.75, with no conversion. The rate and amount are
            /// never combined here.
            /// </summary>
            public object ECFEEAMOUNT
            {
                get
                {
                    return this.eCFEEAMOUNTField;
                }
                set
                {
                    this.eCFEEAMOUNTField = value;
                }
            }

            /// <summary>
            /// ECFEEDEPOSITBYAWARDER and ECFEEDEPOSITBYCONTRACTOR are stored independently; no sum
            /// or check against ECFEEAMOUNT is made.
            /// </summary>
            public object ECFEEDEPOSITBYAWARDER
            {
                get
                {
                    return this.eCFEEDEPOSITBYAWARDERField;
                }
                set
                {
                    this.eCFEEDEPOSITBYAWARDERField = value;
                }
            }

            public object ECFEEDEPOSITBYCONTRACTOR
            {
                get
                {
                    return this.eCFEEDEPOSITBYCONTRACTORField;
                }
                set
                {
                    this.eCFEEDEPOSITBYCONTRACTORField = value;
                }
            }

            /// <summary>
            /// TDSDEDUCTED stays untyped, so a caller decides how to parse and round it.
            /// </summary>
            public object TDSDEDUCTED
            {
                get
                {
                    return this.tDSDEDUCTEDField;
                }
                set
                {
                    this.tDSDEDUCTEDField = value;
                }
            }

            public object VALUEOFSUBWORKSCONT
            {
                get
                {
                    return this.vALUEOFSUBWORKSCONTField;
                }
                set
                {
                    this.vALUEOFSUBWORKSCONTField = value;
                }
            }

            /// <summary>
            /// Untyped, so a value such as 1250.50 survives as written, whereas VATTDSRATE above
            /// accepts only whole numbers from 0 to 255.
            /// </summary>
            public object VATTDSAMT
            {
                get
                {
                    return this.vATTDSAMTField;
                }
                set
                {
                    this.vATTDSAMTField = value;
                }
            }

            /// <summary>
            /// ADJPARTYINVOICEVALUE is held as untyped content, with no link to any ledger entry
            /// amount.
            /// </summary>
            public object ADJPARTYINVOICEVALUE
            {
                get
                {
                    return this.aDJPARTYINVOICEVALUEField;
                }
                set
                {
                    this.aDJPARTYINVOICEVALUEField = value;
                }
            }

            /// <summary>
            /// GSTINVASSESSABLEVALUE is untyped, so no numeric conversion or rounding happens on
            /// read.
            /// </summary>
            public object GSTINVASSESSABLEVALUE
            {
                get
                {
                    // The getter returns whatever content was stored, so a value with many decimal
                    // places keeps all of them until a caller parses it.
                    return this.gSTINVASSESSABLEVALUEField;
                }
                set
                {
                    this.gSTINVASSESSABLEVALUEField = value;
                }
            }

            /// <summary>
            /// VATGOODSVALUE is stored as untyped content and never compared with
            /// GSTINVASSESSABLEVALUE here.
            /// </summary>
            public object VATGOODSVALUE
            {
                get
                {
                    return this.vATGOODSVALUEField;
                }
                set
                {
                    this.vATGOODSVALUEField = value;
                }
            }

            /// <summary>
            /// EXCHGRATE is untyped, so reading a rate means parsing the node text. No culture is
            /// applied here.
            /// </summary>
            public object EXCHGRATE
            {
                get
                {
                    // Example: text 82.50 parsed under a culture that uses a comma as decimal
                    // separator would not give 82.5, so the choice of culture when parsing sits
                    // with the caller.
                    return this.eXCHGRATEField;
                }
                set
                {
                    this.eXCHGRATEField = value;
                }
            }

            /// <summary>
            /// PROCESSINGDURATION is untyped, so no TimeSpan or number parse happens on read.
            /// </summary>
            public object PROCESSINGDURATION
            {
                get
                {
                    return this.pROCESSINGDURATIONField;
                }
                set
                {
                    this.pROCESSINGDURATIONField = value;
                }
            }

            /// <summary>
            /// The consignor and consignee address types are read from separate elements and stored
            /// independently.
            /// </summary>
            public object TEMPGSTEWAYCONSIGNORADDRESSTYPE
            {
                get
                {
                    return this.tEMPGSTEWAYCONSIGNORADDRESSTYPEField;
                }
                set
                {
                    this.tEMPGSTEWAYCONSIGNORADDRESSTYPEField = value;
                }
            }

            public object TEMPGSTEWAYCONSIGNEEADDRESSTYPE
            {
                get
                {
                    return this.tEMPGSTEWAYCONSIGNEEADDRESSTYPEField;
                }
                set
                {
                    this.tEMPGSTEWAYCONSIGNEEADDRESSTYPEField = value;
                }
            }

            /// <summary>
            /// An underscore is legal in a C# identifier, so unlike the dotted .LIST elements this
            /// binds by name with no attribute.
            /// </summary>
            public object EIDEFAULTLED_ISZRBASICSERVICE
            {
                get
                {
                    return this.eIDEFAULTLED_ISZRBASICSERVICEField;
                }
                set
                {
                    this.eIDEFAULTLED_ISZRBASICSERVICEField = value;
                }
            }

            /// <summary>
            /// PREVBOMNAME and CURBOMNAME are separate untyped values, and this class does not
            /// compare or copy between them.
            /// </summary>
            public object PREVBOMNAME
            {
                get
                {
                    return this.pREVBOMNAMEField;
                }
                set
                {
                    this.pREVBOMNAMEField = value;
                }
            }

            public object CURBOMNAME
            {
                get
                {
                    return this.cURBOMNAMEField;
                }
                set
                {
                    this.cURBOMNAMEField = value;
                }
            }

            public object COMMONNATUREOFPAYMENT
            {
                get
                {
                    return this.cOMMONNATUREOFPAYMENTField;
                }
                set
                {
                    this.cOMMONNATUREOFPAYMENTField = value;
                }
            }

            public object TEMPISVCHSUPPLFILLED
            {
                get
                {
                    return this.tEMPISVCHSUPPLFILLEDField;
                }
                set
                {
                    this.tEMPISVCHSUPPLFILLEDField = value;
                }
            }

            /// <summary>
            /// The CURR properties from here to CURRBASICSHIPDELIVERYNOTE each hold untyped content
            /// from one element. Their text reaches callers inside nodes and not as strings, so it
            /// must be extracted before any comparison.
            /// </summary>
            public object CURRPARTYLEDGERNAME
            {
                get
                {
                    return this.cURRPARTYLEDGERNAMEField;
                }
                set
                {
                    this.cURRPARTYLEDGERNAMEField = value;
                }
            }

            public object CURRBASICBUYERNAME
            {
                get
                {
                    return this.cURRBASICBUYERNAMEField;
                }
                set
                {
                    this.cURRBASICBUYERNAMEField = value;
                }
            }

            public object CURRPARTYNAME
            {
                get
                {
                    return this.cURRPARTYNAMEField;
                }
                set
                {
                    this.cURRPARTYNAMEField = value;
                }
            }

            public object CURRBUYERADDRESSTYPE
            {
                get
                {
                    return this.cURRBUYERADDRESSTYPEField;
                }
                set
                {
                    this.cURRBUYERADDRESSTYPEField = value;
                }
            }

            public object CURRPARTYADDRESSTYPE
            {
                get
                {
                    return this.cURRPARTYADDRESSTYPEField;
                }
                set
                {
                    this.cURRPARTYADDRESSTYPEField = value;
                }
            }

            public object CURRSTATENAME
            {
                get
                {
                    return this.cURRSTATENAMEField;
                }
                set
                {
                    this.cURRSTATENAMEField = value;
                }
            }

            public object CURRBASICPURCHASEORDERNO
            {
                get
                {
                    return this.cURRBASICPURCHASEORDERNOField;
                }
                set
                {
                    this.cURRBASICPURCHASEORDERNOField = value;
                }
            }

            public object CURRBASICSHIPDELIVERYNOTE
            {
                get
                {
                    return this.cURRBASICSHIPDELIVERYNOTEField;
                }
                set
                {
                    this.cURRBASICSHIPDELIVERYNOTEField = value;
                }
            }

            /// <summary>
            /// POSSTAXPARTYLEDGERNAME is untyped; the name is not matched against any ledger entry
            /// here.
            /// </summary>
            public object POSSTAXPARTYLEDGERNAME
            {
                get
                {
                    return this.pOSSTAXPARTYLEDGERNAMEField;
                }
                set
                {
                    this.pOSSTAXPARTYLEDGERNAMEField = value;
                }
            }

            /// <summary>
            /// This is typed object, unlike the string flags near the top, so reading it as text
            /// means taking the node text first.
            /// </summary>
            public object ISCSTAGTFORMC
            {
                get
                {
                    return this.iSCSTAGTFORMCField;
                }
                set
                {
                    this.iSCSTAGTFORMCField = value;
                }
            }

            /// <summary>
            /// EIDEFAULTLED_ISUSERDEFINED and EIDEFAULTLED_CLASSNAME are untyped, while the two
            /// rate properties after them are bytes, so these two never throw on read but the rates
            /// can.
            /// </summary>
            public object EIDEFAULTLED_ISUSERDEFINED
            {
                get
                {
                    return this.eIDEFAULTLED_ISUSERDEFINEDField;
                }
                set
                {
                    this.eIDEFAULTLED_ISUSERDEFINEDField = value;
                }
            }

            public object EIDEFAULTLED_CLASSNAME
            {
                get
                {
                    return this.eIDEFAULTLED_CLASSNAMEField;
                }
                set
                {
                    this.eIDEFAULTLED_CLASSNAMEField = value;
                }
            }

            /// <summary>
            /// EIDEFAULTLED_CLASSRATE is a byte, so only whole rates from 0 to 255 parse.
            /// </summary>
            public byte EIDEFAULTLED_CLASSRATE
            {
                get
                {
                    // Example: a rate of 18 reads as 18, while 12.5 throws and ends reading of the
                    // whole response, not only this voucher.
                    return this.eIDEFAULTLED_CLASSRATEField;
                }
                set
                {
                    this.eIDEFAULTLED_CLASSRATEField = value;
                }
            }

            /// <summary>
            /// EIDEFAULTLED_CLASSADDLRATE follows the same byte rule as EIDEFAULTLED_CLASSRATE.
            /// </summary>
            public byte EIDEFAULTLED_CLASSADDLRATE
            {
                get
                {
                    // The getter returns the byte as stored; it is not added to
                    // EIDEFAULTLED_CLASSRATE here.
                    return this.eIDEFAULTLED_CLASSADDLRATEField;
                }
                set
                {
                    this.eIDEFAULTLED_CLASSADDLRATEField = value;
                }
            }

            /// <summary>
            /// TEMPVATCLASSIFICATION is untyped and not linked to the EIDEFAULTLED values above.
            /// </summary>
            public object TEMPVATCLASSIFICATION
            {
                get
                {
                    return this.tEMPVATCLASSIFICATIONField;
                }
                set
                {
                    this.tEMPVATCLASSIFICATIONField = value;
                }
            }

            /// <summary>
            /// ISATTDDATAPRESERVED is typed object, so it holds nodes, not a string flag.
            /// </summary>
            public object ISATTDDATAPRESERVED
            {
                get
                {
                    return this.iSATTDDATAPRESERVEDField;
                }
                set
                {
                    this.iSATTDDATAPRESERVEDField = value;
                }
            }

            /// <summary>
            /// The TEMPGSTEWAY properties mirror the e-way bill elements as untyped content. Only
            /// the PINCODENUMBER and DISTANCE ones are numeric.
            /// </summary>
            public object TEMPGSTEWAYBILLNUMBER
            {
                get
                {
                    // The getter returns the stored content unchanged; no format check is made on
                    // the number.
                    return this.tEMPGSTEWAYBILLNUMBERField;
                }
                set
                {
                    this.tEMPGSTEWAYBILLNUMBERField = value;
                }
            }

            /// <summary>
            /// The date stays untyped, so no DateTime parse occurs and the caller must apply the
            /// export's date format.
            /// </summary>
            public object TEMPGSTEWAYBILLDATE
            {
                get
                {
                    return this.tEMPGSTEWAYBILLDATEField;
                }
                set
                {
                    this.tEMPGSTEWAYBILLDATEField = value;
                }
            }

            /// <summary>
            /// TEMPGSTEWAYSUBTYPE, TEMPGSTEWAYDOCUMENTTYPE and TEMPGSTEWAYSTATUS are stored as
            /// untyped content and are not checked against any set of values.
            /// </summary>
            public object TEMPGSTEWAYSUBTYPE
            {
                get
                {
                    return this.tEMPGSTEWAYSUBTYPEField;
                }
                set
                {
                    this.tEMPGSTEWAYSUBTYPEField = value;
                }
            }

            public object TEMPGSTEWAYDOCUMENTTYPE
            {
                get
                {
                    return this.tEMPGSTEWAYDOCUMENTTYPEField;
                }
                set
                {
                    this.tEMPGSTEWAYDOCUMENTTYPEField = value;
                }
            }

            public object TEMPGSTEWAYSTATUS
            {
                get
                {
                    return this.tEMPGSTEWAYSTATUSField;
                }
                set
                {
                    this.tEMPGSTEWAYSTATUSField = value;
                }
            }

            /// <summary>
            /// The consignor name and address properties hold untyped content; the address here is
            /// independent of GSTEWAYCONSIGNORADDRESSLIST at the end.
            /// </summary>
            public object TEMPGSTEWAYCONSIGNOR
            {
                get
                {
                    return this.tEMPGSTEWAYCONSIGNORField;
                }
                set
                {
                    this.tEMPGSTEWAYCONSIGNORField = value;
                }
            }

            public object TEMPGSTEWAYCONSIGNORADDRESS
            {
                get
                {
                    return this.tEMPGSTEWAYCONSIGNORADDRESSField;
                }
                set
                {
                    this.tEMPGSTEWAYCONSIGNORADDRESSField = value;
                }
            }

            public object TEMPGSTEWAYFROMPLACE
            {
                get
                {
                    return this.tEMPGSTEWAYFROMPLACEField;
                }
                set
                {
                    this.tEMPGSTEWAYFROMPLACEField = value;
                }
            }

            /// <summary>
            /// This is a byte, so the element text must be a whole number from 0 to 255 or
            /// deserialization throws.
            /// </summary>
            public byte TEMPCONSIGNORPINCODENUMBER
            {
                get
                {
                    // Example: text 42 reads as 42, while any value above 255 throws and stops
                    // deserialization of the whole response.
                    return this.tEMPCONSIGNORPINCODENUMBERField;
                }
                set
                {
                    this.tEMPCONSIGNORPINCODENUMBERField = value;
                }
            }

            /// <summary>
            /// This follows the same byte parse rule as TEMPCONSIGNORPINCODENUMBER.
            /// </summary>
            public byte TEMPGSTEWAYPINCODENUMBER
            {
                get
                {
                    return this.tEMPGSTEWAYPINCODENUMBERField;
                }
                set
                {
                    this.tEMPGSTEWAYPINCODENUMBERField = value;
                }
            }

            /// <summary>
            /// Untyped, so unlike TEMPGSTEWAYPINCODENUMBER it accepts text of any length without
            /// throwing.
            /// </summary>
            public object TEMPGSTEWAYPINCODE
            {
                get
                {
                    return this.tEMPGSTEWAYPINCODEField;
                }
                set
                {
                    this.tEMPGSTEWAYPINCODEField = value;
                }
            }

            /// <summary>
            /// TEMPGSTEWAYCONSIGNORTIN is held as untyped content, with no format or length check.
            /// </summary>
            public object TEMPGSTEWAYCONSIGNORTIN
            {
                get
                {
                    return this.tEMPGSTEWAYCONSIGNORTINField;
                }
                set
                {
                    this.tEMPGSTEWAYCONSIGNORTINField = value;
                }
            }

            public object TEMPGSTEWAYCONSIGNORSTATE
            {
                get
                {
                    return this.tEMPGSTEWAYCONSIGNORSTATEField;
                }
                set
                {
                    this.tEMPGSTEWAYCONSIGNORSTATEField = value;
                }
            }

            public object TEMPGSTEWAYCONSSHIPFROMSTATE
            {
                get
                {
                    return this.tEMPGSTEWAYCONSSHIPFROMSTATEField;
                }
                set
                {
                    this.tEMPGSTEWAYCONSSHIPFROMSTATEField = value;
                }
            }

            /// <summary>
            /// The consignee properties from here to TEMPGSTEWAYCONSSHIPTOSTATE mirror the
            /// consignor ones, each read from its own element into its own field.
            /// </summary>
            public object TEMPGSTEWAYCONSIGNEE
            {
                get
                {
                    return this.tEMPGSTEWAYCONSIGNEEField;
                }
                set
                {
                    this.tEMPGSTEWAYCONSIGNEEField = value;
                }
            }

            public object TEMPGSTEWAYCONSADDRESS
            {
                get
                {
                    return this.tEMPGSTEWAYCONSADDRESSField;
                }
                set
                {
                    this.tEMPGSTEWAYCONSADDRESSField = value;
                }
            }

            public object TEMPGSTEWAYCONSFROMPLACE
            {
                get
                {
                    return this.tEMPGSTEWAYCONSFROMPLACEField;
                }
                set
                {
                    this.tEMPGSTEWAYCONSFROMPLACEField = value;
                }
            }

            /// <summary>
            /// This follows the same byte parse rule as the other PINCODENUMBER properties.
            /// </summary>
            public byte TEMPGSTEWAYCONSPINCODENUMBER
            {
                get
                {
                    // Example: 99 reads as 99, while 300 throws, by the byte rule shared with the
                    // other PINCODENUMBER properties.
                    return this.tEMPGSTEWAYCONSPINCODENUMBERField;
                }
                set
                {
                    this.tEMPGSTEWAYCONSPINCODENUMBERField = value;
                }
            }

            /// <summary>
            /// This follows the same byte parse rule as the other PINCODENUMBER properties.
            /// </summary>
            public byte TEMPCONSIGNEEPINCODENUMBER
            {
                get
                {
                    return this.tEMPCONSIGNEEPINCODENUMBERField;
                }
                set
                {
                    this.tEMPCONSIGNEEPINCODENUMBERField = value;
                }
            }

            /// <summary>
            /// TEMPGSTEWAYCONSPINCODE is untyped, so it never throws on read, unlike
            /// TEMPGSTEWAYCONSPINCODENUMBER.
            /// </summary>
            public object TEMPGSTEWAYCONSPINCODE
            {
                get
                {
                    return this.tEMPGSTEWAYCONSPINCODEField;
                }
                set
                {
                    this.tEMPGSTEWAYCONSPINCODEField = value;
                }
            }

            public object TEMPGSTEWAYCONSTIN
            {
                get
                {
                    return this.tEMPGSTEWAYCONSTINField;
                }
                set
                {
                    this.tEMPGSTEWAYCONSTINField = value;
                }
            }

            public object TEMPGSTEWAYCONSSTATE
            {
                get
                {
                    return this.tEMPGSTEWAYCONSSTATEField;
                }
                set
                {
                    this.tEMPGSTEWAYCONSSTATEField = value;
                }
            }

            public object TEMPGSTEWAYCONSSHIPTOSTATE
            {
                get
                {
                    return this.tEMPGSTEWAYCONSSHIPTOSTATEField;
                }
                set
                {
                    this.tEMPGSTEWAYCONSSHIPTOSTATEField = value;
                }
            }

            /// <summary>
            /// TEMPGSTEWAYTRANSPORTMODE is untyped; any value is accepted and stored.
            /// </summary>
            public object TEMPGSTEWAYTRANSPORTMODE
            {
                get
                {
                    return this.tEMPGSTEWAYTRANSPORTMODEField;
                }
                set
                {
                    this.tEMPGSTEWAYTRANSPORTMODEField = value;
                }
            }

            /// <summary>
            /// TEMPGSTEWAYDISTANCE is a byte, so a distance above 255 or a fractional distance
            /// makes deserialization throw.
            /// </summary>
            public byte TEMPGSTEWAYDISTANCE
            {
                get
                {
                    // Example: 120 reads as 120, while 300 or 12.5 throws and aborts reading the
                    // whole response.
                    return this.tEMPGSTEWAYDISTANCEField;
                }
                set
                {
                    this.tEMPGSTEWAYDISTANCEField = value;
                }
            }

            /// <summary>
            /// The transporter properties from here to TEMPGSTEWAYVEHICLETYPE are untyped and
            /// stored independently; the document date is not parsed.
            /// </summary>
            public object TEMPGSTEWAYTRANSPORTERNAME
            {
                get
                {
                    return this.tEMPGSTEWAYTRANSPORTERNAMEField;
                }
                set
                {
                    this.tEMPGSTEWAYTRANSPORTERNAMEField = value;
                }
            }

            public object TEMPGSTEWAYVEHICLENUMBER
            {
                get
                {
                    return this.tEMPGSTEWAYVEHICLENUMBERField;
                }
                set
                {
                    this.tEMPGSTEWAYVEHICLENUMBERField = value;
                }
            }

            public object TEMPGSTEWAYTRANSPORTERID
            {
                get
                {
                    return this.tEMPGSTEWAYTRANSPORTERIDField;
                }
                set
                {
                    this.tEMPGSTEWAYTRANSPORTERIDField = value;
                }
            }

            public object TEMPGSTEWAYTRANSPORTERDOCNO
            {
                get
                {
                    return this.tEMPGSTEWAYTRANSPORTERDOCNOField;
                }
                set
                {
                    this.tEMPGSTEWAYTRANSPORTERDOCNOField = value;
                }
            }

            public object TEMPGSTEWAYTRANSPORTERDOCDATE
            {
                get
                {
                    return this.tEMPGSTEWAYTRANSPORTERDOCDATEField;
                }
                set
                {
                    this.tEMPGSTEWAYTRANSPORTERDOCDATEField = value;
                }
            }

            public object TEMPGSTEWAYVEHICLETYPE
            {
                get
                {
                    return this.tEMPGSTEWAYVEHICLETYPEField;
                }
                set
                {
                    this.tEMPGSTEWAYVEHICLETYPEField = value;
                }
            }

            /// <summary>
            /// TEMPGSTEWAYCONSBILLNUMBER and TEMPGSTEWAYCONSBILLDATE are separate from
            /// TEMPGSTEWAYBILLNUMBER and TEMPGSTEWAYBILLDATE; nothing here copies between them.
            /// </summary>
            public object TEMPGSTEWAYCONSBILLNUMBER
            {
                get
                {
                    return this.tEMPGSTEWAYCONSBILLNUMBERField;
                }
                set
                {
                    this.tEMPGSTEWAYCONSBILLNUMBERField = value;
                }
            }

            public object TEMPGSTEWAYCONSBILLDATE
            {
                get
                {
                    return this.tEMPGSTEWAYCONSBILLDATEField;
                }
                set
                {
                    this.tEMPGSTEWAYCONSBILLDATEField = value;
                }
            }

            public object TEMPISUSERDEFINEDCLASS
            {
                get
                {
                    return this.tEMPISUSERDEFINEDCLASSField;
                }
                set
                {
                    this.tEMPISUSERDEFINEDCLASSField = value;
                }
            }

            public object TEMPCLASSNATURE
            {
                get
                {
                    return this.tEMPCLASSNATUREField;
                }
                set
                {
                    this.tEMPCLASSNATUREField = value;
                }
            }

            /// <summary>
            /// The TEMPGSTOVRDN properties are untyped, so even the STR variants arrive as nodes,
            /// not strings.
            /// </summary>
            public object TEMPGSTOVRDNINELIGIBLEITC
            {
                get
                {
                    return this.tEMPGSTOVRDNINELIGIBLEITCField;
                }
                set
                {
                    this.tEMPGSTOVRDNINELIGIBLEITCField = value;
                }
            }

            public object TEMPGSTOVRDNISREVCHARGEAPPL
            {
                get
                {
                    return this.tEMPGSTOVRDNISREVCHARGEAPPLField;
                }
                set
                {
                    this.tEMPGSTOVRDNISREVCHARGEAPPLField = value;
                }
            }

            public object TEMPGSTOVRDNTAXABILITY
            {
                get
                {
                    return this.tEMPGSTOVRDNTAXABILITYField;
                }
                set
                {
                    this.tEMPGSTOVRDNTAXABILITYField = value;
                }
            }

            public object TEMPGSTOVRDNISREVCHARGEAPPLSTR
            {
                get
                {
                    return this.tEMPGSTOVRDNISREVCHARGEAPPLSTRField;
                }
                set
                {
                    this.tEMPGSTOVRDNISREVCHARGEAPPLSTRField = value;
                }
            }

            public object TEMPGSTOVRDNINELIGIBLEITCSTR
            {
                get
                {
                    return this.tEMPGSTOVRDNINELIGIBLEITCSTRField;
                }
                set
                {
                    this.tEMPGSTOVRDNINELIGIBLEITCSTRField = value;
                }
            }

            /// <summary>
            /// The TEMPGST party properties from here to TEMPGSTRDEALERTYPE hold untyped content,
            /// each from its own element.
            /// </summary>
            public object TEMPGSTVCHDESTINATIONSTATE
            {
                get
                {
                    return this.tEMPGSTVCHDESTINATIONSTATEField;
                }
                set
                {
                    this.tEMPGSTVCHDESTINATIONSTATEField = value;
                }
            }

            public object TEMPGSTPARTYLEDLOCTYPE
            {
                get
                {
                    return this.tEMPGSTPARTYLEDLOCTYPEField;
                }
                set
                {
                    this.tEMPGSTPARTYLEDLOCTYPEField = value;
                }
            }

            public object TEMPGSTPARTYDEALERTYPE
            {
                get
                {
                    return this.tEMPGSTPARTYDEALERTYPEField;
                }
                set
                {
                    this.tEMPGSTPARTYDEALERTYPEField = value;
                }
            }

            public object TEMPGSTRISCOMMONPARTY
            {
                get
                {
                    return this.tEMPGSTRISCOMMONPARTYField;
                }
                set
                {
                    this.tEMPGSTRISCOMMONPARTYField = value;
                }
            }

            public object TEMPGSTRCOUNTRY
            {
                get
                {
                    return this.tEMPGSTRCOUNTRYField;
                }
                set
                {
                    this.tEMPGSTRCOUNTRYField = value;
                }
            }

            public object TEMPGSTRSTATE
            {
                get
                {
                    return this.tEMPGSTRSTATEField;
                }
                set
                {
                    this.tEMPGSTRSTATEField = value;
                }
            }

            public object TEMPGSTRTIN
            {
                get
                {
                    return this.tEMPGSTRTINField;
                }
                set
                {
                    this.tEMPGSTRTINField = value;
                }
            }

            public object TEMPGSTRDEALERTYPE
            {
                get
                {
                    return this.tEMPGSTRDEALERTYPEField;
                }
                set
                {
                    this.tEMPGSTRDEALERTYPEField = value;
                }
            }

            /// <summary>
            /// CURRGSTCOUNTRY is untyped and independent of TEMPGSTRCOUNTRY.
            /// </summary>
            public object CURRGSTCOUNTRY
            {
                get
                {
                    return this.cURRGSTCOUNTRYField;
                }
                set
                {
                    this.cURRGSTCOUNTRYField = value;
                }
            }

            /// <summary>
            /// The element names contain a dot, which a C# identifier cannot hold, so
            /// XmlElementAttribute supplies the real name. Dropping the attribute would bind the
            /// property to "EXCLUDEDTAXATIONSLIST", which never appears in the export.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("EXCLUDEDTAXATIONS.LIST")]
            public object EXCLUDEDTAXATIONSLIST
            {
                get
                {
                    // The getter returns the untyped content of the list element, with its
                    // children not mapped to any type.
                    return this.eXCLUDEDTAXATIONSLISTField;
                }
                set
                {
                    this.eXCLUDEDTAXATIONSLISTField = value;
                }
            }

            /// <summary>
            /// The dotted element name is mapped explicitly here, as for the other .LIST elements.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("OLDAUDITENTRIES.LIST")]
            public object OLDAUDITENTRIESLIST
            {
                get
                {
                    return this.oLDAUDITENTRIESLISTField;
                }
                set
                {
                    this.oLDAUDITENTRIESLISTField = value;
                }
            }

            /// <summary>
            /// The attribute string must match the element name in the export exactly, case
            /// included, because XmlSerializer matches element names case-sensitively.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("ACCOUNTAUDITENTRIES.LIST")]
            public object ACCOUNTAUDITENTRIESLIST
            {
                get
                {
                    return this.aCCOUNTAUDITENTRIESLISTField;
                }
                set
                {
                    this.aCCOUNTAUDITENTRIESLISTField = value;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute("AUDITENTRIES.LIST")]
            public object AUDITENTRIESLIST
            {
                get
                {
                    return this.aUDITENTRIESLISTField;
                }
                set
                {
                    this.aUDITENTRIESLISTField = value;
                }
            }

            /// <summary>
            /// DUTYHEADDETAILS.LIST and SUPPLEMENTARYDUTYHEADDETAILS.LIST are mapped to separate
            /// untyped properties.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("DUTYHEADDETAILS.LIST")]
            public object DUTYHEADDETAILSLIST
            {
                get
                {
                    return this.dUTYHEADDETAILSLISTField;
                }
                set
                {
                    this.dUTYHEADDETAILSLISTField = value;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute("SUPPLEMENTARYDUTYHEADDETAILS.LIST")]
            public object SUPPLEMENTARYDUTYHEADDETAILSLIST
            {
                get
                {
                    return this.sUPPLEMENTARYDUTYHEADDETAILSLISTField;
                }
                set
                {
                    this.sUPPLEMENTARYDUTYHEADDETAILSLISTField = value;
                }
            }

            /// <summary>
            /// This list is untyped, so its children are not mapped onto the TEMPGSTEWAY properties
            /// above; those come from their own elements.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("EWAYBILLDETAILS.LIST")]
            public object EWAYBILLDETAILSLIST
            {
                get
                {
                    return this.eWAYBILLDETAILSLISTField;
                }
                set
                {
                    this.eWAYBILLDETAILSLISTField = value;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute("INVOICEDELNOTES.LIST")]
            public object INVOICEDELNOTESLIST
            {
                get
                {
                    return this.iNVOICEDELNOTESLISTField;
                }
                set
                {
                    this.iNVOICEDELNOTESLISTField = value;
                }
            }

            /// <summary>
            /// This is typed to a single object rather than an array, so only one
            /// INVOICEORDERLIST.LIST element is kept. With several present, the value reflects only
            /// one of them.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("INVOICEORDERLIST.LIST")]
            public ENVELOPEBODYTALLYMESSAGEVOUCHERINVOICEORDERLISTLIST INVOICEORDERLISTLIST
            {
                get
                {
                    // This getter returns a typed object, unlike the untyped lists around it, so
                    // its children bind to named properties of that class.
                    return this.iNVOICEORDERLISTLISTField;
                }
                set
                {
                    this.iNVOICEORDERLISTLISTField = value;
                }
            }

            /// <summary>
            /// INVOICEINDENTLIST.LIST is untyped, so only INVOICEORDERLIST.LIST among these invoice
            /// lists gets typed properties.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("INVOICEINDENTLIST.LIST")]
            public object INVOICEINDENTLISTLIST
            {
                get
                {
                    return this.iNVOICEINDENTLISTLISTField;
                }
                set
                {
                    this.iNVOICEINDENTLISTLISTField = value;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute("ATTENDANCEENTRIES.LIST")]
            public object ATTENDANCEENTRIESLIST
            {
                get
                {
                    return this.aTTENDANCEENTRIESLISTField;
                }
                set
                {
                    this.aTTENDANCEENTRIESLISTField = value;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute("ORIGINVOICEDETAILS.LIST")]
            public object ORIGINVOICEDETAILSLIST
            {
                get
                {
                    return this.oRIGINVOICEDETAILSLISTField;
                }
                set
                {
                    this.oRIGINVOICEDETAILSLISTField = value;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute("INVOICEEXPORTLIST.LIST")]
            public object INVOICEEXPORTLISTLIST
            {
                get
                {
                    return this.iNVOICEEXPORTLISTLISTField;
                }
                set
                {
                    this.iNVOICEEXPORTLISTLISTField = value;
                }
            }

            /// <summary>
            /// An array with XmlElementAttribute reads repeated sibling LEDGERENTRIES.LIST elements
            /// with no wrapper element. Entries keep document order. If none are present the array
            /// stays null, not empty, so callers must null-check before iterating.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("LEDGERENTRIES.LIST")]
            public ENVELOPEBODYTALLYMESSAGEVOUCHERLEDGERENTRIESLIST[] LEDGERENTRIESLIST
            {
                get
                {
                    // The getter returns the array itself, so replacing one of its entries changes
                    // this voucher. Example: three LEDGERENTRIES.LIST siblings give Length 3, with
                    // index 0 the first in the document.
                    return this.lEDGERENTRIESLISTField;
                }
                set
                {
                    // Assigning replaces the whole array. Null is accepted and then reads the same
                    // as a voucher with no ledger entries.
                    this.lEDGERENTRIESLISTField = value;
                }
            }

            /// <summary>
            /// This reads repeated ALLINVENTORYENTRIES.LIST siblings into an array in document
            /// order. It is null when the voucher has no inventory entries, as for ledger-only
            /// vouchers.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("ALLINVENTORYENTRIES.LIST")]
            public ENVELOPEBODYTALLYMESSAGEVOUCHERALLINVENTORYENTRIESLIST[] ALLINVENTORYENTRIESLIST
            {
                get
                {
                    // Ledger and inventory entries go to separate arrays, so a voucher with two of
                    // each gives two arrays of Length 2, and how the two kinds were interleaved in
                    // the document is not kept.
                    return this.aLLINVENTORYENTRIESLISTField;
                }
                set
                {
                    // Assigning replaces the whole inventory array and leaves LEDGERENTRIESLIST as
                    // it was.
                    this.aLLINVENTORYENTRIESLISTField = value;
                }
            }

            /// <summary>
            /// PAYROLLMODEOFPAYMENT.LIST and ATTDRECORDS.LIST are untyped single values, not
            /// arrays.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("PAYROLLMODEOFPAYMENT.LIST")]
            public object PAYROLLMODEOFPAYMENTLIST
            {
                get
                {
                    return this.pAYROLLMODEOFPAYMENTLISTField;
                }
                set
                {
                    this.pAYROLLMODEOFPAYMENTLISTField = value;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute("ATTDRECORDS.LIST")]
            public object ATTDRECORDSLIST
            {
                get
                {
                    return this.aTTDRECORDSLISTField;
                }
                set
                {
                    this.aTTDRECORDSLISTField = value;
                }
            }

            /// <summary>
            /// The dotted element name is mapped explicitly. The content is untyped, so the address
            /// lines arrive as raw XML nodes.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("GSTEWAYCONSIGNORADDRESS.LIST")]
            public object GSTEWAYCONSIGNORADDRESSLIST
            {
                get
                {
                    // This is a single object, so as with the other untyped lists, repeated
                    // elements of this name are not gathered into an array; only one value can be
                    // held.
                    return this.gSTEWAYCONSIGNORADDRESSLISTField;
                }
                set
                {
                    this.gSTEWAYCONSIGNORADDRESSLISTField = value;
                }
            }
        }
    }
}
