/*
 * Maps one voucher element of the purchase voucher report onto a .NET object for XmlSerializer,
 * nested inside PurchaseVoucherReportResponse so that it is read and written as part of that
 * response. Many settings are kept as raw strings, identifiers, keys and small rates as unsigned
 * integer types, and many other values, including amounts and names, as object. Repeated ledger
 * and inventory entries become arrays of nested types. Every property is a plain get and set over
 * its private field, so the serializer fills and reads the object only through those properties.
 * No member depends on another, and no call order is needed.
 */
namespace BusinessEntity.Reports.Purchase {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    public partial class PurchaseVoucherReportResponse {
        
        /// <remarks/>
        [System.SerializableAttribute()]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public partial class ENVELOPEBODYTALLYMESSAGEVOUCHER {
            
            /// <summary>
            /// Each property maps to the child element of the same name, matched case-sensitively,
            /// because none of them sets a name on its XmlElement attribute. Renaming a property
            /// therefore changes which element it reads and writes. When serializing, elements are
            /// written in the order the properties are declared here, so moving a member changes
            /// the output order.
            /// </summary>
            private string iSSERVICETAXOVERRIDDENField;
            
            /// <summary>
            /// Like the other string members, this field stays null until an ISISDVOUCHER element
            /// is read or a value is assigned. The serializer does not turn its text into a bool,
            /// so whatever the report sends is stored as is.
            /// </summary>
            private string iSISDVOUCHERField;
            
            /// <summary>
            /// A present but empty ISEXCISEOVERRIDDEN element sets this field to an empty string,
            /// not null. Callers can therefore tell an absent element from a blank one, and checks
            /// that only test for null miss the blank case.
            /// </summary>
            private string iSEXCISEOVERRIDDENField;
            
            private string iSEXCISESUPPLYVCHField;
            
            private string iSGSTOVERRIDDENField;
            
            /// <summary>
            /// When reading, the serializer matches child elements by name rather than by position,
            /// so a report that lists GSTNOTEXPORTED before or after its neighbours still fills
            /// this field.
            /// </summary>
            private string gSTNOTEXPORTEDField;
            
            private string iGNOREGSTINVALIDATIONField;
            
            private string iSVATPRINCIPALACCOUNTField;
            
            private string iSBOENOTAPPLICABLEField;
            
            private string iSSHIPPINGWITHINSTATEField;
            
            private string iSOVERSEASTOURISTTRANSField;
            
            private string iSDESIGNATEDZONEPARTYField;
            
            /// <summary>
            /// Because this is text and not a bool, deciding whether the voucher is cancelled means
            /// comparing strings. An unexpected spelling or case from the report is stored without
            /// error rather than rejected, so such a comparison silently gives false.
            /// </summary>
            private string iSCANCELLEDField;
            
            private string hASCASHFLOWField;
            
            private string iSPOSTDATEDField;
            
            private string uSETRACKINGNUMBERField;
            
            private string iSINVOICEField;
            
            private string mFGJOURNALField;
            
            private string hASDISCOUNTSField;
            
            private string aSPAYSLIPField;
            
            private string iSCOSTCENTREField;
            
            private string iSSTXNONREALIZEDVCHField;
            
            private string iSEXCISEMANUFACTURERONField;
            
            private string iSBLANKCHEQUEField;
            
            /// <summary>
            /// Holds the report's text unchanged, with no check against a fixed set of values. Code
            /// that treats it as a flag has to choose the comparison itself, for example whether it
            /// ignores case.
            /// </summary>
            private string iSVOIDField;
            
            private string iSONHOLDField;
            
            /// <summary>
            /// Free text with no validation in this class. Two vouchers can carry different
            /// spellings of the same status, and both load without error.
            /// </summary>
            private string oRDERLINESTATUSField;
            
            /// <summary>
            /// The mixed-case suffix is part of the element name. Only an element spelled exactly
            /// "VATISAGNSTCANCPurchase" binds to this field.
            /// </summary>
            private string vATISAGNSTCANCPurchaseField;
            
            /// <summary>
            /// This neighbour uses an all-capital element name while the member before it does not.
            /// Each member binds only to its own exact spelling, so copying one name pattern onto
            /// the other breaks that binding.
            /// </summary>
            private string vATISPURCEXEMPTEDField;
            
            private string iSVATRESTAXINVOICEField;
            
            private string vATISASSESABLECALCVCHField;
            
            private string iSVATDUTYPAIDField;
            
            private string iSDELIVERYSAMEASCONSIGNEEField;
            
            private string iSDISPATCHSAMEASCONSIGNORField;
            
            /// <summary>
            /// A string, not a bool. A voucher whose ISDELETED element is missing has null here,
            /// which is different from any text the report might send.
            /// </summary>
            private string iSDELETEDField;
            
            /// <summary>
            /// Stored as text with no conversion to an enum or number, so code that branches on the
            /// mode has to parse or compare the string itself.
            /// </summary>
            private string cHANGEVCHMODEField;
            
            /// <summary>
            /// ALTERID and MASTERID are uint, so they accept 0 through 4294967295. A negative
            /// number or non-numeric text in the report makes deserialization fail for the whole
            /// document, not just this field.
            /// </summary>
            private uint aLTERIDField;
            
            /// <summary>
            /// If the MASTERID element is missing, this field keeps its default of 0, the same
            /// value that an element holding "0" produces. A value of 0 therefore cannot show
            /// whether the element was present.
            /// </summary>
            private uint mASTERIDField;
            
            /// <summary>
            /// VOUCHERKEY is ulong. A minus sign or a value above 18446744073709551615 fails
            /// deserialization, and an empty element fails as well because empty text does not
            /// parse as a number.
            /// </summary>
            private ulong vOUCHERKEYField;
            
            /// <summary>
            /// The byte fields accept only whole numbers from 0 to 255. A decimal such as "12.5", a
            /// value of 256 or more, or empty text makes the serializer throw instead of truncating
            /// the value.
            /// </summary>
            private byte eCFEERATEField;
            
            /// <summary>
            /// Code that assigns a computed int here needs a cast. In an unchecked context,
            /// (byte)300 stores 44 (300 minus 256), and that wrapped value is then written out
            /// without any error.
            /// </summary>
            private byte vATCONSIGNMENTNOField;
            
            /// <summary>
            /// Written back as plain invariant digits: a stored 18 becomes the text "18", with no
            /// decimal point or sign added.
            /// </summary>
            private byte vATTDSRATEField;
            
            /// <summary>
            /// The amount and name members typed object are not converted to any numeric or string
            /// type by the serializer. Callers have to inspect the runtime value before using it.
            /// Switching one of them to a concrete type makes its text subject to that type's
            /// parsing rules.
            /// </summary>
            private object bONDAMOUNTField;
            
            /// <summary>
            /// Assigning a .NET decimal here makes the serializer write the element with an
            /// xsi:type attribute naming the XML Schema decimal type, which reads back as a
            /// decimal. Text sent without that attribute is not typed as a decimal.
            /// </summary>
            private object pOSCASHRECEIVEDField;
            
            /// <summary>
            /// Stays null when the CUSTOMDUTYPAID element is missing. Check for null before testing
            /// the runtime type of the stored value.
            /// </summary>
            private object cUSTOMDUTYPAIDField;
            
            private object vATPARTYITCCLAIMEDField;
            
            private object vATPARTYTAXLIABILITYField;
            
            private object vALUEOFWORKSCONTRACTField;
            
            private object eCFEEAMOUNTField;
            
            private object eCFEEDEPOSITBYAWARDERField;
            
            private object eCFEEDEPOSITBYCONTRACTORField;
            
            private object tDSDEDUCTEDField;
            
            private object vALUEOFSUBWORKSCONTField;
            
            private object vATTDSAMTField;
            
            private object aDJPARTYINVOICEVALUEField;
            
            private object gSTINVASSESSABLEVALUEField;
            
            private object vATGOODSVALUEField;
            
            /// <summary>
            /// No numeric parsing happens for this member, so any text in EXCHGRATE loads without
            /// error. Arithmetic on the rate needs the caller to convert the stored value first.
            /// </summary>
            private object eXCHGRATEField;
            
            private object pROCESSINGDURATIONField;
            
            private object tEMPGSTEWAYCONSIGNORADDRESSTYPEField;
            
            private object tEMPGSTEWAYCONSIGNEEADDRESSTYPEField;
            
            /// <summary>
            /// The underscore is legal in both XML and C# names, so this member needs no XmlElement
            /// attribute, unlike the dotted list names further down.
            /// </summary>
            private object eIDEFAULTLED_ISZRBASICSERVICEField;
            
            private object pREVBOMNAMEField;
            
            /// <summary>
            /// Stored separately from PREVBOMNAME, with nothing in this class keeping the two in
            /// step. Setting one leaves the other unchanged.
            /// </summary>
            private object cURBOMNAMEField;
            
            private object cOMMONNATUREOFPAYMENTField;
            
            private object tEMPISVCHSUPPLFILLEDField;
            
            /// <summary>
            /// A name kept as object. Getting plain text out of it means inspecting the stored
            /// value's runtime type first.
            /// </summary>
            private object cURRPARTYLEDGERNAMEField;
            
            private object cURRBASICBUYERNAMEField;
            
            private object cURRPARTYNAMEField;
            
            private object cURRBUYERADDRESSTYPEField;
            
            private object cURRPARTYADDRESSTYPEField;
            
            private object cURRSTATENAMEField;
            
            private object cURRBASICPURCHASEORDERNOField;
            
            private object cURRBASICSHIPDELIVERYNOTEField;
            
            private object pOSSTAXPARTYLEDGERNAMEField;
            
            private object iSCSTAGTFORMCField;
            
            private object eIDEFAULTLED_ISUSERDEFINEDField;
            
            private object eIDEFAULTLED_CLASSNAMEField;
            
            /// <summary>
            /// EIDEFAULTLED_CLASSRATE and EIDEFAULTLED_CLASSADDLRATE are byte, so a fractional or
            /// out-of-range rate fails deserialization rather than being rounded.
            /// </summary>
            private byte eIDEFAULTLED_CLASSRATEField;
            
            /// <summary>
            /// A missing EIDEFAULTLED_CLASSADDLRATE element leaves 0 here, so an additional rate of
            /// 0 and an absent one look the same to callers.
            /// </summary>
            private byte eIDEFAULTLED_CLASSADDLRATEField;
            
            private object tEMPVATCLASSIFICATIONField;
            
            private object iSATTDDATAPRESERVEDField;
            
            private object tEMPGSTEWAYBILLNUMBERField;
            
            /// <summary>
            /// Kept as object with no date parsing, so the date arrives in whatever format the
            /// report uses, and turning it into a DateTime is left to the caller.
            /// </summary>
            private object tEMPGSTEWAYBILLDATEField;
            
            private object tEMPGSTEWAYSUBTYPEField;
            
            private object tEMPGSTEWAYDOCUMENTTYPEField;
            
            private object tEMPGSTEWAYSTATUSField;
            
            private object tEMPGSTEWAYCONSIGNORField;
            
            private object tEMPGSTEWAYCONSIGNORADDRESSField;
            
            private object tEMPGSTEWAYFROMPLACEField;
            
            /// <summary>
            /// The pincode-number fields here and at the consignee side are byte. Any value outside
            /// 0 to 255 makes the whole voucher fail to load. Widening the type removes that limit
            /// without affecting other fields.
            /// </summary>
            private byte tEMPCONSIGNORPINCODENUMBERField;
            
            /// <summary>
            /// This byte sits next to TEMPGSTEWAYPINCODE, which is object-typed and so has no
            /// numeric range limit. The two are read from different elements and never compared
            /// here.
            /// </summary>
            private byte tEMPGSTEWAYPINCODENUMBERField;
            
            /// <summary>
            /// Unlike the neighbouring byte members, this one accepts content of any length or
            /// form, because no numeric conversion is applied to an object member.
            /// </summary>
            private object tEMPGSTEWAYPINCODEField;
            
            private object tEMPGSTEWAYCONSIGNORTINField;
            
            private object tEMPGSTEWAYCONSIGNORSTATEField;
            
            private object tEMPGSTEWAYCONSSHIPFROMSTATEField;
            
            private object tEMPGSTEWAYCONSIGNEEField;
            
            private object tEMPGSTEWAYCONSADDRESSField;
            
            private object tEMPGSTEWAYCONSFROMPLACEField;
            
            private byte tEMPGSTEWAYCONSPINCODENUMBERField;
            
            /// <summary>
            /// The consignee-side counterpart of the consignor byte fields above. It falls back to
            /// 0 when its element is missing.
            /// </summary>
            private byte tEMPCONSIGNEEPINCODENUMBERField;
            
            private object tEMPGSTEWAYCONSPINCODEField;
            
            private object tEMPGSTEWAYCONSTINField;
            
            private object tEMPGSTEWAYCONSSTATEField;
            
            private object tEMPGSTEWAYCONSSHIPTOSTATEField;
            
            private object tEMPGSTEWAYTRANSPORTMODEField;
            
            /// <summary>
            /// TEMPGSTEWAYDISTANCE is a byte, so a distance above 255 fails deserialization instead
            /// of being clipped.
            /// </summary>
            private byte tEMPGSTEWAYDISTANCEField;
            
            /// <summary>
            /// Text content kept as object. A missing element gives null, so callers must check for
            /// null before reading the name.
            /// </summary>
            private object tEMPGSTEWAYTRANSPORTERNAMEField;
            
            private object tEMPGSTEWAYVEHICLENUMBERField;
            
            private object tEMPGSTEWAYTRANSPORTERIDField;
            
            private object tEMPGSTEWAYTRANSPORTERDOCNOField;
            
            /// <summary>
            /// As with the other date members in this group, no format is enforced. A malformed
            /// date loads as raw content and shows up only when the caller tries to parse it.
            /// </summary>
            private object tEMPGSTEWAYTRANSPORTERDOCDATEField;
            
            private object tEMPGSTEWAYVEHICLETYPEField;
            
            private object tEMPGSTEWAYCONSBILLNUMBERField;
            
            private object tEMPGSTEWAYCONSBILLDATEField;
            
            private object tEMPISUSERDEFINEDCLASSField;
            
            private object tEMPCLASSNATUREField;
            
            private object tEMPGSTOVRDNINELIGIBLEITCField;
            
            private object tEMPGSTOVRDNISREVCHARGEAPPLField;
            
            private object tEMPGSTOVRDNTAXABILITYField;
            
            /// <summary>
            /// This member and TEMPGSTOVRDNISREVCHARGEAPPL are separate object fields with no link
            /// between them. Neither is derived from the other, so both have to be set when
            /// building a voucher in code.
            /// </summary>
            private object tEMPGSTOVRDNISREVCHARGEAPPLSTRField;
            
            /// <summary>
            /// Independent of TEMPGSTOVRDNINELIGIBLEITC. The serializer reads each from its own
            /// element, and a report may send one without the other.
            /// </summary>
            private object tEMPGSTOVRDNINELIGIBLEITCSTRField;
            
            private object tEMPGSTVCHDESTINATIONSTATEField;
            
            private object tEMPGSTPARTYLEDLOCTYPEField;
            
            private object tEMPGSTPARTYDEALERTYPEField;
            
            private object tEMPGSTRISCOMMONPARTYField;
            
            private object tEMPGSTRCOUNTRYField;
            
            private object tEMPGSTRSTATEField;
            
            private object tEMPGSTRTINField;
            
            private object tEMPGSTRDEALERTYPEField;
            
            /// <summary>
            /// The last scalar member. Every member after it maps a dotted list element or an array
            /// of entries.
            /// </summary>
            private object cURRGSTCOUNTRYField;
            
            /// <summary>
            /// The list members below carry explicit element names because the report's names
            /// contain a dot, such as "EXCLUDEDTAXATIONS.LIST", which is not a legal C# identifier.
            /// Deleting the XmlElement attribute would make the property bind to its own dot-free
            /// name and silently stop reading the data.
            /// </summary>
            private object eXCLUDEDTAXATIONSLISTField;
            
            /// <summary>
            /// Because this is a single object and not an array, it can hold the content of only
            /// one OLDAUDITENTRIES.LIST element. Repeated elements of that name are not gathered
            /// into a collection here.
            /// </summary>
            private object oLDAUDITENTRIESLISTField;
            
            private object aCCOUNTAUDITENTRIESLISTField;
            
            private object aUDITENTRIESLISTField;
            
            private object dUTYHEADDETAILSLISTField;
            
            private object sUPPLEMENTARYDUTYHEADDETAILSLISTField;
            
            private object eWAYBILLDETAILSLISTField;
            
            /// <summary>
            /// Kept as one untyped object, so any child elements of INVOICEDELNOTES.LIST are not
            /// mapped to named properties and have to be read from the stored value.
            /// </summary>
            private object iNVOICEDELNOTESLISTField;
            
            /// <summary>
            /// This member is a single object, not an array, so it holds one INVOICEORDERLIST.LIST
            /// element rather than a collection like the ledger and inventory members.
            /// </summary>
            private ENVELOPEBODYTALLYMESSAGEVOUCHERINVOICEORDERLISTLIST iNVOICEORDERLISTLISTField;
            
            /// <summary>
            /// The doubled LIST in the name comes from the element INVOICEINDENTLIST.LIST with its
            /// dot removed. Binding relies on the XmlElement attribute on the property, not on this
            /// spelling.
            /// </summary>
            private object iNVOICEINDENTLISTLISTField;
            
            private object aTTENDANCEENTRIESLISTField;
            
            private object oRIGINVOICEDETAILSLISTField;
            
            /// <summary>
            /// Another single untyped list member. Changing it to an array would let it collect
            /// repeated INVOICEEXPORTLIST.LIST elements, but existing callers that expect one
            /// object would then get an array.
            /// </summary>
            private object iNVOICEEXPORTLISTLISTField;
            
            /// <summary>
            /// An XmlElement attribute on an array means the repeated LEDGERENTRIES.LIST elements
            /// sit directly under the voucher with no wrapper element. Each occurrence becomes one
            /// array item, in document order. When no such element appears, the array stays null
            /// rather than empty, so callers must check for null before iterating.
            /// </summary>
            private ENVELOPEBODYTALLYMESSAGEVOUCHERLEDGERENTRIESLIST[] lEDGERENTRIESLISTField;
            
            /// <summary>
            /// This follows the same rules as the ledger entries. ALLINVENTORYENTRIES.LIST elements
            /// are collected into this array in document order, and the array is null when the
            /// voucher has none.
            /// </summary>
            private ENVELOPEBODYTALLYMESSAGEVOUCHERALLINVENTORYENTRIESLIST[] aLLINVENTORYENTRIESLISTField;
            
            /// <summary>
            /// Untyped and singular, like the other list members that have no class of their own.
            /// The serializer does not map its child structure.
            /// </summary>
            private object pAYROLLMODEOFPAYMENTLISTField;
            
            /// <summary>
            /// The final member, so on output its element is written after the ledger and inventory
            /// entries.
            /// </summary>
            private object aTTDRECORDSLISTField;
            
            /// <remarks/>
            public string ISSERVICETAXOVERRIDDEN {
                get {
                    // Returns the stored text unchanged, with no mapping to true or false, so
                    // callers compare strings themselves.
                    return this.iSSERVICETAXOVERRIDDENField;
                }
                set {
                    // Accepts any string, including null, with no validation. A null value leaves
                    // the element out when the voucher is serialized.
                    this.iSSERVICETAXOVERRIDDENField = value;
                }
            }
            
            /// <remarks/>
            public string ISISDVOUCHER {
                get {
                    return this.iSISDVOUCHERField;
                }
                set {
                    this.iSISDVOUCHERField = value;
                }
            }
            
            /// <remarks/>
            public string ISEXCISEOVERRIDDEN {
                get {
                    return this.iSEXCISEOVERRIDDENField;
                }
                set {
                    this.iSEXCISEOVERRIDDENField = value;
                }
            }
            
            /// <remarks/>
            public string ISEXCISESUPPLYVCH {
                get {
                    return this.iSEXCISESUPPLYVCHField;
                }
                set {
                    this.iSEXCISESUPPLYVCHField = value;
                }
            }
            
            /// <remarks/>
            public string ISGSTOVERRIDDEN {
                get {
                    return this.iSGSTOVERRIDDENField;
                }
                set {
                    this.iSGSTOVERRIDDENField = value;
                }
            }
            
            /// <remarks/>
            public string GSTNOTEXPORTED {
                get {
                    return this.gSTNOTEXPORTEDField;
                }
                set {
                    this.gSTNOTEXPORTEDField = value;
                }
            }
            
            /// <remarks/>
            public string IGNOREGSTINVALIDATION {
                get {
                    return this.iGNOREGSTINVALIDATIONField;
                }
                set {
                    this.iGNOREGSTINVALIDATIONField = value;
                }
            }
            
            /// <remarks/>
            public string ISVATPRINCIPALACCOUNT {
                get {
                    return this.iSVATPRINCIPALACCOUNTField;
                }
                set {
                    this.iSVATPRINCIPALACCOUNTField = value;
                }
            }
            
            /// <remarks/>
            public string ISBOENOTAPPLICABLE {
                get {
                    return this.iSBOENOTAPPLICABLEField;
                }
                set {
                    this.iSBOENOTAPPLICABLEField = value;
                }
            }
            
            /// <remarks/>
            public string ISSHIPPINGWITHINSTATE {
                get {
                    return this.iSSHIPPINGWITHINSTATEField;
                }
                set {
                    this.iSSHIPPINGWITHINSTATEField = value;
                }
            }
            
            /// <remarks/>
            public string ISOVERSEASTOURISTTRANS {
                get {
                    return this.iSOVERSEASTOURISTTRANSField;
                }
                set {
                    this.iSOVERSEASTOURISTTRANSField = value;
                }
            }
            
            /// <remarks/>
            public string ISDESIGNATEDZONEPARTY {
                get {
                    return this.iSDESIGNATEDZONEPARTYField;
                }
                set {
                    this.iSDESIGNATEDZONEPARTYField = value;
                }
            }
            
            /// <remarks/>
            public string ISCANCELLED {
                get {
                    // Returns null when the report had no ISCANCELLED element, so a null check has
                    // to come before any string comparison on the result.
                    return this.iSCANCELLEDField;
                }
                set {
                    // No cross-check with ISVOID or ISDELETED happens here. Setting this flag
                    // leaves the others unchanged.
                    this.iSCANCELLEDField = value;
                }
            }
            
            /// <remarks/>
            public string HASCASHFLOW {
                get {
                    return this.hASCASHFLOWField;
                }
                set {
                    this.hASCASHFLOWField = value;
                }
            }
            
            /// <remarks/>
            public string ISPOSTDATED {
                get {
                    return this.iSPOSTDATEDField;
                }
                set {
                    this.iSPOSTDATEDField = value;
                }
            }
            
            /// <remarks/>
            public string USETRACKINGNUMBER {
                get {
                    return this.uSETRACKINGNUMBERField;
                }
                set {
                    this.uSETRACKINGNUMBERField = value;
                }
            }
            
            /// <remarks/>
            public string ISINVOICE {
                get {
                    return this.iSINVOICEField;
                }
                set {
                    this.iSINVOICEField = value;
                }
            }
            
            /// <remarks/>
            public string MFGJOURNAL {
                get {
                    return this.mFGJOURNALField;
                }
                set {
                    this.mFGJOURNALField = value;
                }
            }
            
            /// <remarks/>
            public string HASDISCOUNTS {
                get {
                    return this.hASDISCOUNTSField;
                }
                set {
                    this.hASDISCOUNTSField = value;
                }
            }
            
            /// <remarks/>
            public string ASPAYSLIP {
                get {
                    return this.aSPAYSLIPField;
                }
                set {
                    this.aSPAYSLIPField = value;
                }
            }
            
            /// <remarks/>
            public string ISCOSTCENTRE {
                get {
                    return this.iSCOSTCENTREField;
                }
                set {
                    this.iSCOSTCENTREField = value;
                }
            }
            
            /// <remarks/>
            public string ISSTXNONREALIZEDVCH {
                get {
                    return this.iSSTXNONREALIZEDVCHField;
                }
                set {
                    this.iSSTXNONREALIZEDVCHField = value;
                }
            }
            
            /// <remarks/>
            public string ISEXCISEMANUFACTURERON {
                get {
                    return this.iSEXCISEMANUFACTURERONField;
                }
                set {
                    this.iSEXCISEMANUFACTURERONField = value;
                }
            }
            
            /// <remarks/>
            public string ISBLANKCHEQUE {
                get {
                    return this.iSBLANKCHEQUEField;
                }
                set {
                    this.iSBLANKCHEQUEField = value;
                }
            }
            
            /// <remarks/>
            public string ISVOID {
                get {
                    // Raw text, never converted. Two reports that spell the same value with
                    // different case give different strings here.
                    return this.iSVOIDField;
                }
                set {
                    this.iSVOIDField = value;
                }
            }
            
            /// <remarks/>
            public string ISONHOLD {
                get {
                    return this.iSONHOLDField;
                }
                set {
                    this.iSONHOLDField = value;
                }
            }
            
            /// <remarks/>
            public string ORDERLINESTATUS {
                get {
                    return this.oRDERLINESTATUSField;
                }
                set {
                    this.oRDERLINESTATUSField = value;
                }
            }
            
            /// <remarks/>
            public string VATISAGNSTCANCPurchase {
                get {
                    return this.vATISAGNSTCANCPurchaseField;
                }
                set {
                    this.vATISAGNSTCANCPurchaseField = value;
                }
            }
            
            /// <remarks/>
            public string VATISPURCEXEMPTED {
                get {
                    return this.vATISPURCEXEMPTEDField;
                }
                set {
                    this.vATISPURCEXEMPTEDField = value;
                }
            }
            
            /// <remarks/>
            public string ISVATRESTAXINVOICE {
                get {
                    return this.iSVATRESTAXINVOICEField;
                }
                set {
                    this.iSVATRESTAXINVOICEField = value;
                }
            }
            
            /// <remarks/>
            public string VATISASSESABLECALCVCH {
                get {
                    return this.vATISASSESABLECALCVCHField;
                }
                set {
                    this.vATISASSESABLECALCVCHField = value;
                }
            }
            
            /// <remarks/>
            public string ISVATDUTYPAID {
                get {
                    return this.iSVATDUTYPAIDField;
                }
                set {
                    this.iSVATDUTYPAIDField = value;
                }
            }
            
            /// <remarks/>
            public string ISDELIVERYSAMEASCONSIGNEE {
                get {
                    return this.iSDELIVERYSAMEASCONSIGNEEField;
                }
                set {
                    this.iSDELIVERYSAMEASCONSIGNEEField = value;
                }
            }
            
            /// <remarks/>
            public string ISDISPATCHSAMEASCONSIGNOR {
                get {
                    return this.iSDISPATCHSAMEASCONSIGNORField;
                }
                set {
                    this.iSDISPATCHSAMEASCONSIGNORField = value;
                }
            }
            
            /// <remarks/>
            public string ISDELETED {
                get {
                    return this.iSDELETEDField;
                }
                set {
                    this.iSDELETEDField = value;
                }
            }
            
            /// <remarks/>
            public string CHANGEVCHMODE {
                get {
                    return this.cHANGEVCHMODEField;
                }
                set {
                    this.cHANGEVCHMODEField = value;
                }
            }
            
            /// <remarks/>
            public uint ALTERID {
                get {
                    // Returns 0 both when the element held "0" and when it was missing.
                    return this.aLTERIDField;
                }
                set {
                    // Any uint from 0 to 4294967295 is accepted without checks, and the value is
                    // written back as plain invariant digits.
                    this.aLTERIDField = value;
                }
            }
            
            /// <remarks/>
            public uint MASTERID {
                get {
                    return this.mASTERIDField;
                }
                set {
                    this.mASTERIDField = value;
                }
            }
            
            /// <remarks/>
            public ulong VOUCHERKEY {
                get {
                    // Converting this to long with an unchecked cast turns values above
                    // 9223372036854775807 negative. For example, 9223372036854775808 becomes
                    // -9223372036854775808, while a checked cast throws instead.
                    return this.vOUCHERKEYField;
                }
                set {
                    // No range check beyond the ulong type itself, and no uniqueness check across
                    // vouchers.
                    this.vOUCHERKEYField = value;
                }
            }
            
            /// <remarks/>
            public byte ECFEERATE {
                get {
                    // Arithmetic on a byte is done in int, so 200 * 2 gives 400 without overflow.
                    // Storing that back needs a cast, which in an unchecked context keeps 144 (400
                    // minus 256).
                    return this.eCFEERATEField;
                }
                set {
                    // Only whole numbers from 0 to 255 fit, since the type is byte.
                    this.eCFEERATEField = value;
                }
            }
            
            /// <remarks/>
            public byte VATCONSIGNMENTNO {
                get {
                    return this.vATCONSIGNMENTNOField;
                }
                set {
                    this.vATCONSIGNMENTNOField = value;
                }
            }
            
            /// <remarks/>
            public byte VATTDSRATE {
                get {
                    return this.vATTDSRATEField;
                }
                set {
                    this.vATTDSRATEField = value;
                }
            }
            
            /// <remarks/>
            public object BONDAMOUNT {
                get {
                    // Returns the stored reference itself. Changes made through a mutable object
                    // returned here affect this voucher.
                    return this.bONDAMOUNTField;
                }
                set {
                    // Any object can be assigned, but only values the serializer knows how to
                    // write can be serialized. An arbitrary class instance here causes a failure
                    // when the voucher is written.
                    this.bONDAMOUNTField = value;
                }
            }
            
            /// <remarks/>
            public object POSCASHRECEIVED {
                get {
                    return this.pOSCASHRECEIVEDField;
                }
                set {
                    this.pOSCASHRECEIVEDField = value;
                }
            }
            
            /// <remarks/>
            public object CUSTOMDUTYPAID {
                get {
                    return this.cUSTOMDUTYPAIDField;
                }
                set {
                    this.cUSTOMDUTYPAIDField = value;
                }
            }
            
            /// <remarks/>
            public object VATPARTYITCCLAIMED {
                get {
                    return this.vATPARTYITCCLAIMEDField;
                }
                set {
                    this.vATPARTYITCCLAIMEDField = value;
                }
            }
            
            /// <remarks/>
            public object VATPARTYTAXLIABILITY {
                get {
                    return this.vATPARTYTAXLIABILITYField;
                }
                set {
                    this.vATPARTYTAXLIABILITYField = value;
                }
            }
            
            /// <remarks/>
            public object VALUEOFWORKSCONTRACT {
                get {
                    return this.vALUEOFWORKSCONTRACTField;
                }
                set {
                    this.vALUEOFWORKSCONTRACTField = value;
                }
            }
            
            /// <remarks/>
            public object ECFEEAMOUNT {
                get {
                    return this.eCFEEAMOUNTField;
                }
                set {
                    this.eCFEEAMOUNTField = value;
                }
            }
            
            /// <remarks/>
            public object ECFEEDEPOSITBYAWARDER {
                get {
                    return this.eCFEEDEPOSITBYAWARDERField;
                }
                set {
                    this.eCFEEDEPOSITBYAWARDERField = value;
                }
            }
            
            /// <remarks/>
            public object ECFEEDEPOSITBYCONTRACTOR {
                get {
                    return this.eCFEEDEPOSITBYCONTRACTORField;
                }
                set {
                    this.eCFEEDEPOSITBYCONTRACTORField = value;
                }
            }
            
            /// <remarks/>
            public object TDSDEDUCTED {
                get {
                    return this.tDSDEDUCTEDField;
                }
                set {
                    this.tDSDEDUCTEDField = value;
                }
            }
            
            /// <remarks/>
            public object VALUEOFSUBWORKSCONT {
                get {
                    return this.vALUEOFSUBWORKSCONTField;
                }
                set {
                    this.vALUEOFSUBWORKSCONTField = value;
                }
            }
            
            /// <remarks/>
            public object VATTDSAMT {
                get {
                    return this.vATTDSAMTField;
                }
                set {
                    this.vATTDSAMTField = value;
                }
            }
            
            /// <remarks/>
            public object ADJPARTYINVOICEVALUE {
                get {
                    return this.aDJPARTYINVOICEVALUEField;
                }
                set {
                    this.aDJPARTYINVOICEVALUEField = value;
                }
            }
            
            /// <remarks/>
            public object GSTINVASSESSABLEVALUE {
                get {
                    return this.gSTINVASSESSABLEVALUEField;
                }
                set {
                    this.gSTINVASSESSABLEVALUEField = value;
                }
            }
            
            /// <remarks/>
            public object VATGOODSVALUE {
                get {
                    return this.vATGOODSVALUEField;
                }
                set {
                    this.vATGOODSVALUEField = value;
                }
            }
            
            /// <remarks/>
            public object EXCHGRATE {
                get {
                    // No numeric conversion happens here. A caller doing arithmetic must convert
                    // the stored value and handle null for a missing element.
                    return this.eXCHGRATEField;
                }
                set {
                    this.eXCHGRATEField = value;
                }
            }
            
            /// <remarks/>
            public object PROCESSINGDURATION {
                get {
                    return this.pROCESSINGDURATIONField;
                }
                set {
                    this.pROCESSINGDURATIONField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTEWAYCONSIGNORADDRESSTYPE {
                get {
                    return this.tEMPGSTEWAYCONSIGNORADDRESSTYPEField;
                }
                set {
                    this.tEMPGSTEWAYCONSIGNORADDRESSTYPEField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTEWAYCONSIGNEEADDRESSTYPE {
                get {
                    return this.tEMPGSTEWAYCONSIGNEEADDRESSTYPEField;
                }
                set {
                    this.tEMPGSTEWAYCONSIGNEEADDRESSTYPEField = value;
                }
            }
            
            /// <remarks/>
            public object EIDEFAULTLED_ISZRBASICSERVICE {
                get {
                    return this.eIDEFAULTLED_ISZRBASICSERVICEField;
                }
                set {
                    this.eIDEFAULTLED_ISZRBASICSERVICEField = value;
                }
            }
            
            /// <remarks/>
            public object PREVBOMNAME {
                get {
                    // Returns null when no PREVBOMNAME element was present, otherwise whatever the
                    // serializer stored for the element's content.
                    return this.pREVBOMNAMEField;
                }
                set {
                    this.pREVBOMNAMEField = value;
                }
            }
            
            /// <remarks/>
            public object CURBOMNAME {
                get {
                    // Independent of PREVBOMNAME. Reading one tells nothing about the other.
                    return this.cURBOMNAMEField;
                }
                set {
                    this.cURBOMNAMEField = value;
                }
            }
            
            /// <remarks/>
            public object COMMONNATUREOFPAYMENT {
                get {
                    return this.cOMMONNATUREOFPAYMENTField;
                }
                set {
                    this.cOMMONNATUREOFPAYMENTField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPISVCHSUPPLFILLED {
                get {
                    return this.tEMPISVCHSUPPLFILLEDField;
                }
                set {
                    this.tEMPISVCHSUPPLFILLEDField = value;
                }
            }
            
            /// <remarks/>
            public object CURRPARTYLEDGERNAME {
                get {
                    return this.cURRPARTYLEDGERNAMEField;
                }
                set {
                    this.cURRPARTYLEDGERNAMEField = value;
                }
            }
            
            /// <remarks/>
            public object CURRBASICBUYERNAME {
                get {
                    return this.cURRBASICBUYERNAMEField;
                }
                set {
                    this.cURRBASICBUYERNAMEField = value;
                }
            }
            
            /// <remarks/>
            public object CURRPARTYNAME {
                get {
                    return this.cURRPARTYNAMEField;
                }
                set {
                    this.cURRPARTYNAMEField = value;
                }
            }
            
            /// <remarks/>
            public object CURRBUYERADDRESSTYPE {
                get {
                    return this.cURRBUYERADDRESSTYPEField;
                }
                set {
                    this.cURRBUYERADDRESSTYPEField = value;
                }
            }
            
            /// <remarks/>
            public object CURRPARTYADDRESSTYPE {
                get {
                    return this.cURRPARTYADDRESSTYPEField;
                }
                set {
                    this.cURRPARTYADDRESSTYPEField = value;
                }
            }
            
            /// <remarks/>
            public object CURRSTATENAME {
                get {
                    return this.cURRSTATENAMEField;
                }
                set {
                    this.cURRSTATENAMEField = value;
                }
            }
            
            /// <remarks/>
            public object CURRBASICPURCHASEORDERNO {
                get {
                    return this.cURRBASICPURCHASEORDERNOField;
                }
                set {
                    this.cURRBASICPURCHASEORDERNOField = value;
                }
            }
            
            /// <remarks/>
            public object CURRBASICSHIPDELIVERYNOTE {
                get {
                    return this.cURRBASICSHIPDELIVERYNOTEField;
                }
                set {
                    this.cURRBASICSHIPDELIVERYNOTEField = value;
                }
            }
            
            /// <remarks/>
            public object POSSTAXPARTYLEDGERNAME {
                get {
                    return this.pOSSTAXPARTYLEDGERNAMEField;
                }
                set {
                    this.pOSSTAXPARTYLEDGERNAMEField = value;
                }
            }
            
            /// <remarks/>
            public object ISCSTAGTFORMC {
                get {
                    return this.iSCSTAGTFORMCField;
                }
                set {
                    this.iSCSTAGTFORMCField = value;
                }
            }
            
            /// <remarks/>
            public object EIDEFAULTLED_ISUSERDEFINED {
                get {
                    return this.eIDEFAULTLED_ISUSERDEFINEDField;
                }
                set {
                    this.eIDEFAULTLED_ISUSERDEFINEDField = value;
                }
            }
            
            /// <remarks/>
            public object EIDEFAULTLED_CLASSNAME {
                get {
                    return this.eIDEFAULTLED_CLASSNAMEField;
                }
                set {
                    this.eIDEFAULTLED_CLASSNAMEField = value;
                }
            }
            
            /// <remarks/>
            public byte EIDEFAULTLED_CLASSRATE {
                get {
                    // A whole number from 0 to 255, and 0 when the element was missing. A
                    // fractional rate cannot be represented by this member.
                    return this.eIDEFAULTLED_CLASSRATEField;
                }
                set {
                    this.eIDEFAULTLED_CLASSRATEField = value;
                }
            }
            
            /// <remarks/>
            public byte EIDEFAULTLED_CLASSADDLRATE {
                get {
                    return this.eIDEFAULTLED_CLASSADDLRATEField;
                }
                set {
                    this.eIDEFAULTLED_CLASSADDLRATEField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPVATCLASSIFICATION {
                get {
                    return this.tEMPVATCLASSIFICATIONField;
                }
                set {
                    this.tEMPVATCLASSIFICATIONField = value;
                }
            }
            
            /// <remarks/>
            public object ISATTDDATAPRESERVED {
                get {
                    return this.iSATTDDATAPRESERVEDField;
                }
                set {
                    this.iSATTDDATAPRESERVEDField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTEWAYBILLNUMBER {
                get {
                    return this.tEMPGSTEWAYBILLNUMBERField;
                }
                set {
                    this.tEMPGSTEWAYBILLNUMBERField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTEWAYBILLDATE {
                get {
                    return this.tEMPGSTEWAYBILLDATEField;
                }
                set {
                    this.tEMPGSTEWAYBILLDATEField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTEWAYSUBTYPE {
                get {
                    return this.tEMPGSTEWAYSUBTYPEField;
                }
                set {
                    this.tEMPGSTEWAYSUBTYPEField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTEWAYDOCUMENTTYPE {
                get {
                    return this.tEMPGSTEWAYDOCUMENTTYPEField;
                }
                set {
                    this.tEMPGSTEWAYDOCUMENTTYPEField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTEWAYSTATUS {
                get {
                    return this.tEMPGSTEWAYSTATUSField;
                }
                set {
                    this.tEMPGSTEWAYSTATUSField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTEWAYCONSIGNOR {
                get {
                    return this.tEMPGSTEWAYCONSIGNORField;
                }
                set {
                    this.tEMPGSTEWAYCONSIGNORField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTEWAYCONSIGNORADDRESS {
                get {
                    return this.tEMPGSTEWAYCONSIGNORADDRESSField;
                }
                set {
                    this.tEMPGSTEWAYCONSIGNORADDRESSField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTEWAYFROMPLACE {
                get {
                    return this.tEMPGSTEWAYFROMPLACEField;
                }
                set {
                    this.tEMPGSTEWAYFROMPLACEField = value;
                }
            }
            
            /// <remarks/>
            public byte TEMPCONSIGNORPINCODENUMBER {
                get {
                    // Returns 0 when the element was missing, the same as an element holding "0".
                    return this.tEMPCONSIGNORPINCODENUMBERField;
                }
                set {
                    this.tEMPCONSIGNORPINCODENUMBERField = value;
                }
            }
            
            /// <remarks/>
            public byte TEMPGSTEWAYPINCODENUMBER {
                get {
                    return this.tEMPGSTEWAYPINCODENUMBERField;
                }
                set {
                    this.tEMPGSTEWAYPINCODENUMBERField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTEWAYPINCODE {
                get {
                    return this.tEMPGSTEWAYPINCODEField;
                }
                set {
                    this.tEMPGSTEWAYPINCODEField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTEWAYCONSIGNORTIN {
                get {
                    return this.tEMPGSTEWAYCONSIGNORTINField;
                }
                set {
                    this.tEMPGSTEWAYCONSIGNORTINField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTEWAYCONSIGNORSTATE {
                get {
                    return this.tEMPGSTEWAYCONSIGNORSTATEField;
                }
                set {
                    this.tEMPGSTEWAYCONSIGNORSTATEField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTEWAYCONSSHIPFROMSTATE {
                get {
                    return this.tEMPGSTEWAYCONSSHIPFROMSTATEField;
                }
                set {
                    this.tEMPGSTEWAYCONSSHIPFROMSTATEField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTEWAYCONSIGNEE {
                get {
                    return this.tEMPGSTEWAYCONSIGNEEField;
                }
                set {
                    this.tEMPGSTEWAYCONSIGNEEField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTEWAYCONSADDRESS {
                get {
                    return this.tEMPGSTEWAYCONSADDRESSField;
                }
                set {
                    this.tEMPGSTEWAYCONSADDRESSField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTEWAYCONSFROMPLACE {
                get {
                    return this.tEMPGSTEWAYCONSFROMPLACEField;
                }
                set {
                    this.tEMPGSTEWAYCONSFROMPLACEField = value;
                }
            }
            
            /// <remarks/>
            public byte TEMPGSTEWAYCONSPINCODENUMBER {
                get {
                    return this.tEMPGSTEWAYCONSPINCODENUMBERField;
                }
                set {
                    this.tEMPGSTEWAYCONSPINCODENUMBERField = value;
                }
            }
            
            /// <remarks/>
            public byte TEMPCONSIGNEEPINCODENUMBER {
                get {
                    return this.tEMPCONSIGNEEPINCODENUMBERField;
                }
                set {
                    this.tEMPCONSIGNEEPINCODENUMBERField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTEWAYCONSPINCODE {
                get {
                    return this.tEMPGSTEWAYCONSPINCODEField;
                }
                set {
                    this.tEMPGSTEWAYCONSPINCODEField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTEWAYCONSTIN {
                get {
                    return this.tEMPGSTEWAYCONSTINField;
                }
                set {
                    this.tEMPGSTEWAYCONSTINField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTEWAYCONSSTATE {
                get {
                    return this.tEMPGSTEWAYCONSSTATEField;
                }
                set {
                    this.tEMPGSTEWAYCONSSTATEField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTEWAYCONSSHIPTOSTATE {
                get {
                    return this.tEMPGSTEWAYCONSSHIPTOSTATEField;
                }
                set {
                    this.tEMPGSTEWAYCONSSHIPTOSTATEField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTEWAYTRANSPORTMODE {
                get {
                    return this.tEMPGSTEWAYTRANSPORTMODEField;
                }
                set {
                    this.tEMPGSTEWAYTRANSPORTMODEField = value;
                }
            }
            
            /// <remarks/>
            public byte TEMPGSTEWAYDISTANCE {
                get {
                    // Adding in code is done in int, so 200 + 100 gives 300. Assigning that back
                    // through this property needs a byte cast, which in an unchecked context
                    // stores 44.
                    return this.tEMPGSTEWAYDISTANCEField;
                }
                set {
                    this.tEMPGSTEWAYDISTANCEField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTEWAYTRANSPORTERNAME {
                get {
                    return this.tEMPGSTEWAYTRANSPORTERNAMEField;
                }
                set {
                    this.tEMPGSTEWAYTRANSPORTERNAMEField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTEWAYVEHICLENUMBER {
                get {
                    return this.tEMPGSTEWAYVEHICLENUMBERField;
                }
                set {
                    this.tEMPGSTEWAYVEHICLENUMBERField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTEWAYTRANSPORTERID {
                get {
                    return this.tEMPGSTEWAYTRANSPORTERIDField;
                }
                set {
                    this.tEMPGSTEWAYTRANSPORTERIDField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTEWAYTRANSPORTERDOCNO {
                get {
                    return this.tEMPGSTEWAYTRANSPORTERDOCNOField;
                }
                set {
                    this.tEMPGSTEWAYTRANSPORTERDOCNOField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTEWAYTRANSPORTERDOCDATE {
                get {
                    return this.tEMPGSTEWAYTRANSPORTERDOCDATEField;
                }
                set {
                    this.tEMPGSTEWAYTRANSPORTERDOCDATEField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTEWAYVEHICLETYPE {
                get {
                    return this.tEMPGSTEWAYVEHICLETYPEField;
                }
                set {
                    this.tEMPGSTEWAYVEHICLETYPEField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTEWAYCONSBILLNUMBER {
                get {
                    return this.tEMPGSTEWAYCONSBILLNUMBERField;
                }
                set {
                    this.tEMPGSTEWAYCONSBILLNUMBERField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTEWAYCONSBILLDATE {
                get {
                    return this.tEMPGSTEWAYCONSBILLDATEField;
                }
                set {
                    this.tEMPGSTEWAYCONSBILLDATEField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPISUSERDEFINEDCLASS {
                get {
                    return this.tEMPISUSERDEFINEDCLASSField;
                }
                set {
                    this.tEMPISUSERDEFINEDCLASSField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPCLASSNATURE {
                get {
                    return this.tEMPCLASSNATUREField;
                }
                set {
                    this.tEMPCLASSNATUREField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTOVRDNINELIGIBLEITC {
                get {
                    return this.tEMPGSTOVRDNINELIGIBLEITCField;
                }
                set {
                    this.tEMPGSTOVRDNINELIGIBLEITCField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTOVRDNISREVCHARGEAPPL {
                get {
                    return this.tEMPGSTOVRDNISREVCHARGEAPPLField;
                }
                set {
                    this.tEMPGSTOVRDNISREVCHARGEAPPLField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTOVRDNTAXABILITY {
                get {
                    return this.tEMPGSTOVRDNTAXABILITYField;
                }
                set {
                    this.tEMPGSTOVRDNTAXABILITYField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTOVRDNISREVCHARGEAPPLSTR {
                get {
                    return this.tEMPGSTOVRDNISREVCHARGEAPPLSTRField;
                }
                set {
                    this.tEMPGSTOVRDNISREVCHARGEAPPLSTRField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTOVRDNINELIGIBLEITCSTR {
                get {
                    return this.tEMPGSTOVRDNINELIGIBLEITCSTRField;
                }
                set {
                    this.tEMPGSTOVRDNINELIGIBLEITCSTRField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTVCHDESTINATIONSTATE {
                get {
                    return this.tEMPGSTVCHDESTINATIONSTATEField;
                }
                set {
                    this.tEMPGSTVCHDESTINATIONSTATEField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTPARTYLEDLOCTYPE {
                get {
                    return this.tEMPGSTPARTYLEDLOCTYPEField;
                }
                set {
                    this.tEMPGSTPARTYLEDLOCTYPEField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTPARTYDEALERTYPE {
                get {
                    return this.tEMPGSTPARTYDEALERTYPEField;
                }
                set {
                    this.tEMPGSTPARTYDEALERTYPEField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTRISCOMMONPARTY {
                get {
                    return this.tEMPGSTRISCOMMONPARTYField;
                }
                set {
                    this.tEMPGSTRISCOMMONPARTYField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTRCOUNTRY {
                get {
                    return this.tEMPGSTRCOUNTRYField;
                }
                set {
                    this.tEMPGSTRCOUNTRYField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTRSTATE {
                get {
                    return this.tEMPGSTRSTATEField;
                }
                set {
                    this.tEMPGSTRSTATEField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTRTIN {
                get {
                    return this.tEMPGSTRTINField;
                }
                set {
                    this.tEMPGSTRTINField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPGSTRDEALERTYPE {
                get {
                    return this.tEMPGSTRDEALERTYPEField;
                }
                set {
                    this.tEMPGSTRDEALERTYPEField = value;
                }
            }
            
            /// <remarks/>
            public object CURRGSTCOUNTRY {
                get {
                    return this.cURRGSTCOUNTRYField;
                }
                set {
                    this.cURRGSTCOUNTRYField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("EXCLUDEDTAXATIONS.LIST")]
            public object EXCLUDEDTAXATIONSLIST {
                // The element name here must match the report exactly, including the dot. The
                // property name alone is not used for binding.
                get {
                    // Returns null when the report had no EXCLUDEDTAXATIONS.LIST element.
                    return this.eXCLUDEDTAXATIONSLISTField;
                }
                set {
                    this.eXCLUDEDTAXATIONSLISTField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("OLDAUDITENTRIES.LIST")]
            public object OLDAUDITENTRIESLIST {
                get {
                    // Returns the single untyped value the serializer stored for
                    // OLDAUDITENTRIES.LIST, or null when the element was missing.
                    return this.oLDAUDITENTRIESLISTField;
                }
                set {
                    this.oLDAUDITENTRIESLISTField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("ACCOUNTAUDITENTRIES.LIST")]
            public object ACCOUNTAUDITENTRIESLIST {
                get {
                    return this.aCCOUNTAUDITENTRIESLISTField;
                }
                set {
                    this.aCCOUNTAUDITENTRIESLISTField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("AUDITENTRIES.LIST")]
            public object AUDITENTRIESLIST {
                get {
                    return this.aUDITENTRIESLISTField;
                }
                set {
                    this.aUDITENTRIESLISTField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("DUTYHEADDETAILS.LIST")]
            public object DUTYHEADDETAILSLIST {
                get {
                    return this.dUTYHEADDETAILSLISTField;
                }
                set {
                    this.dUTYHEADDETAILSLISTField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("SUPPLEMENTARYDUTYHEADDETAILS.LIST")]
            public object SUPPLEMENTARYDUTYHEADDETAILSLIST {
                get {
                    return this.sUPPLEMENTARYDUTYHEADDETAILSLISTField;
                }
                set {
                    this.sUPPLEMENTARYDUTYHEADDETAILSLISTField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("EWAYBILLDETAILS.LIST")]
            public object EWAYBILLDETAILSLIST {
                get {
                    return this.eWAYBILLDETAILSLISTField;
                }
                set {
                    this.eWAYBILLDETAILSLISTField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("INVOICEDELNOTES.LIST")]
            public object INVOICEDELNOTESLIST {
                get {
                    return this.iNVOICEDELNOTESLISTField;
                }
                set {
                    this.iNVOICEDELNOTESLISTField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("INVOICEORDERLIST.LIST")]
            public ENVELOPEBODYTALLYMESSAGEVOUCHERINVOICEORDERLISTLIST INVOICEORDERLISTLIST {
                // The type of this element is the nested order-list class, so its children are
                // parsed by that class's mapping rather than kept as raw content.
                get {
                    // Returns null when the voucher has no INVOICEORDERLIST.LIST element, so
                    // callers must check before reading its members.
                    return this.iNVOICEORDERLISTLISTField;
                }
                set {
                    // Replaces the single order-list object, and only one can be held at a time.
                    // Assigning null leaves the element out on output.
                    this.iNVOICEORDERLISTLISTField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("INVOICEINDENTLIST.LIST")]
            public object INVOICEINDENTLISTLIST {
                get {
                    return this.iNVOICEINDENTLISTLISTField;
                }
                set {
                    this.iNVOICEINDENTLISTLISTField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("ATTENDANCEENTRIES.LIST")]
            public object ATTENDANCEENTRIESLIST {
                get {
                    return this.aTTENDANCEENTRIESLISTField;
                }
                set {
                    this.aTTENDANCEENTRIESLISTField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("ORIGINVOICEDETAILS.LIST")]
            public object ORIGINVOICEDETAILSLIST {
                get {
                    return this.oRIGINVOICEDETAILSLISTField;
                }
                set {
                    this.oRIGINVOICEDETAILSLISTField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("INVOICEEXPORTLIST.LIST")]
            public object INVOICEEXPORTLISTLIST {
                get {
                    return this.iNVOICEEXPORTLISTLISTField;
                }
                set {
                    this.iNVOICEEXPORTLISTLISTField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("LEDGERENTRIES.LIST")]
            public ENVELOPEBODYTALLYMESSAGEVOUCHERLEDGERENTRIESLIST[] LEDGERENTRIESLIST {
                // This setter replaces the whole array. Appending to the array after
                // deserialization requires building a new array.
                get {
                    // Returns the entries in document order, so Length equals the number of
                    // elements: a voucher with three LEDGERENTRIES.LIST elements gives Length 3.
                    return this.lEDGERENTRIESLISTField;
                }
                set {
                    // Assigning an empty array writes no LEDGERENTRIES.LIST elements, so after a
                    // round trip the property reads back as null rather than as an empty array.
                    this.lEDGERENTRIESLISTField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("ALLINVENTORYENTRIES.LIST")]
            public ENVELOPEBODYTALLYMESSAGEVOUCHERALLINVENTORYENTRIESLIST[] ALLINVENTORYENTRIESLIST {
                // This returns the same array instance the serializer filled, so changes made
                // through it affect this voucher.
                get {
                    // Null when the voucher has no inventory entries. Code that only iterates must
                    // guard against null, since the serializer does not create an empty array.
                    return this.aLLINVENTORYENTRIESLISTField;
                }
                set {
                    // Assigning null or an empty array both produce no ALLINVENTORYENTRIES.LIST
                    // elements on output.
                    this.aLLINVENTORYENTRIESLISTField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("PAYROLLMODEOFPAYMENT.LIST")]
            public object PAYROLLMODEOFPAYMENTLIST {
                get {
                    // Returns the untyped content of a single PAYROLLMODEOFPAYMENT.LIST element,
                    // or null when none was present.
                    return this.pAYROLLMODEOFPAYMENTLISTField;
                }
                set {
                    this.pAYROLLMODEOFPAYMENTLISTField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("ATTDRECORDS.LIST")]
            public object ATTDRECORDSLIST {
                get {
                    // Returns the untyped content of a single ATTDRECORDS.LIST element, or null
                    // when the voucher has none.
                    return this.aTTDRECORDSLISTField;
                }
                set {
                    this.aTTDRECORDSLISTField = value;
                }
            }
        }
    }
}
