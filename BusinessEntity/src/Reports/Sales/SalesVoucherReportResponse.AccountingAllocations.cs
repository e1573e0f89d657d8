/*
 * Holds one accounting allocation's fields as read from an XML reply, as part of a partial class
 * split across files, plus a small nested type for audit-entry IDs. Each property only passes its
 * value to and from a backing field, so this code does no validation, conversion or defaulting.
 * XmlSerializer does all parsing, guided by each member's declared type and attributes. Members
 * without an attribute bind to an element of the same name, the dotted list elements bind through
 * XmlElementAttribute, and TYPE binds to an XML attribute. The declared type decides what a reply
 * value becomes: object for raw content, string for flags, and byte, sbyte or decimal for numbers.
 */
namespace BusinessEntity.Reports.Sales
{
    public partial class SalesVoucherReportResponse
    {
        public partial class ENVELOPEBODYTALLYMESSAGEVOUCHERALLINVENTORYENTRIESLISTACCOUNTINGALLOCATIONSLIST
        {
            /// <summary>
            /// Typed as object because the serializer maps whatever child content arrives here, so
            /// an empty element may still produce a non-null value; callers must not assume a
            /// string.
            /// </summary>
            public object VOUCHERFBTCATEGORY
            {
                // Returns the stored reference unchanged. A caller that mutates the object it gets
                // here, such as a node array, changes this allocation's own content as well.
                get
                {
                    return vOUCHERFBTCATEGORYField;
                }
                set
                {
                    // Accepts any object with no type check. Code that builds an allocation by
                    // hand may store a string or a number here, so every reader must cope with
                    // either shape.
                    vOUCHERFBTCATEGORYField = value;
                }
            }

            /// <summary>
            /// Binds by default to an element named TYPEOFTAXPAYMENT. If the reply omits that
            /// element, the setter is never called and the field keeps whatever it held before
            /// deserialization.
            /// </summary>
            public object TYPEOFTAXPAYMENT
            {
                get
                {
                    return tYPEOFTAXPAYMENTField;
                }
                set
                {
                    tYPEOFTAXPAYMENTField = value;
                }
            }

            /// <summary>
            /// Like the other object-typed members, check the runtime type before treating this as
            /// text. Calling ToString on a node array returns the array's type name, not the
            /// element's text.
            /// </summary>
            public object VATCALCULATIONTYPE
            {
                get
                {
                    return vATCALCULATIONTYPEField;
                }
                set
                {
                    vATCALCULATIONTYPEField = value;
                }
            }

            /// <summary>
            /// The serializer matches this element name case-sensitively. A reply that spells it in
            /// another case leaves the property unset and raises no error, because unknown elements
            /// are skipped.
            /// </summary>
            public object VATWORKSCONTRACTTYPE
            {
                get
                {
                    return vATWORKSCONTRACTTYPEField;
                }
                set
                {
                    vATWORKSCONTRACTTYPEField = value;
                }
            }

            /// <summary>
            /// Holds descriptive content but is object-typed, so even plain text may not arrive as
            /// a string. A direct cast to string throws InvalidCastException when the runtime type
            /// differs, so convert by inspecting the type first.
            /// </summary>
            public object VATWCDESCRIPTION
            {
                get
                {
                    return vATWCDESCRIPTIONField;
                }
                set
                {
                    vATWCDESCRIPTIONField = value;
                }
            }

            /// <summary>
            /// Only read and written through this pass-through pair. Nothing here derives or checks
            /// a class value, so any rule about which values are allowed must live in the caller.
            /// </summary>
            public object GSTCLASS
            {
                get
                {
                    return gSTCLASSField;
                }
                set
                {
                    gSTCLASSField = value;
                }
            }

            public object SCHVIADJTYPE
            {
                get
                {
                    return sCHVIADJTYPEField;
                }
                set
                {
                    sCHVIADJTYPEField = value;
                }
            }

            /// <summary>
            /// The GSTOVRDN members from here to GSTOVRDNTAXABILITY are independent pass-throughs.
            /// Setting one never clears or updates another, so related values can disagree and
            /// callers must not assume they are consistent.
            /// </summary>
            public object GSTOVRDNCLASSIFICATION
            {
                get
                {
                    return gSTOVRDNCLASSIFICATIONField;
                }
                set
                {
                    gSTOVRDNCLASSIFICATIONField = value;
                }
            }

            public object GSTOVRDNNATURE
            {
                get
                {
                    return gSTOVRDNNATUREField;
                }
                set
                {
                    gSTOVRDNNATUREField = value;
                }
            }

            public object GSTOVRDNINELIGIBLEITC
            {
                get
                {
                    return gSTOVRDNINELIGIBLEITCField;
                }
                set
                {
                    gSTOVRDNINELIGIBLEITCField = value;
                }
            }

            /// <summary>
            /// Its name reads like a yes/no flag, but it is object-typed rather than string like
            /// the flags further down. Its value therefore cannot be compared with a string literal
            /// until its text has been extracted.
            /// </summary>
            public object GSTOVRDNISREVCHARGEAPPL
            {
                get
                {
                    return gSTOVRDNISREVCHARGEAPPLField;
                }
                set
                {
                    gSTOVRDNISREVCHARGEAPPLField = value;
                }
            }

            /// <summary>
            /// Reading this as text for a decision needs the same extraction as the other raw
            /// members. A null here means the element never reached the setter.
            /// </summary>
            public object GSTOVRDNTAXABILITY
            {
                get
                {
                    return gSTOVRDNTAXABILITYField;
                }
                set
                {
                    gSTOVRDNTAXABILITYField = value;
                }
            }

            public object VATGOODSNATURE
            {
                get
                {
                    return vATGOODSNATUREField;
                }
                set
                {
                    vATGOODSNATUREField = value;
                }
            }

            /// <summary>
            /// Stored as raw object content, with no mapping to any enumeration in this class, so
            /// any interpretation of the value belongs to callers.
            /// </summary>
            public object POSPAYMENTTYPE
            {
                get
                {
                    return pOSPAYMENTTYPEField;
                }
                set
                {
                    pOSPAYMENTTYPEField = value;
                }
            }

            /// <summary>
            /// Holds a ledger name as raw content rather than a string. object.Equals against a
            /// string succeeds only when the stored object is itself that string, so extract the
            /// text before comparing.
            /// </summary>
            public object GSTPARTYLEDGER
            {
                get
                {
                    return gSTPARTYLEDGERField;
                }
                set
                {
                    gSTPARTYLEDGERField = value;
                }
            }

            /// <summary>
            /// The ORIGPURCH members that follow are separate object slots. One may be present
            /// while the others stay unset, so read each with its own null check.
            /// </summary>
            public object ORIGPURCHPARTY
            {
                get
                {
                    return oRIGPURCHPARTYField;
                }
                set
                {
                    oRIGPURCHPARTYField = value;
                }
            }

            public object ORIGPURCHPARTYADDRESS
            {
                get
                {
                    return oRIGPURCHPARTYADDRESSField;
                }
                set
                {
                    oRIGPURCHPARTYADDRESSField = value;
                }
            }

            public object ORIGPURCHINVNO
            {
                get
                {
                    return oRIGPURCHINVNOField;
                }
                set
                {
                    oRIGPURCHINVNOField = value;
                }
            }

            public object ORIGPURCHNOTE
            {
                get
                {
                    return oRIGPURCHNOTEField;
                }
                set
                {
                    oRIGPURCHNOTEField = value;
                }
            }

            /// <summary>
            /// Flags like this one stay as raw strings, so a caller comparing them must match the
            /// exact text the reply carries, case included.
            /// </summary>
            public string ISDEEMEDPOSITIVE
            {
                get
                {
                    return iSDEEMEDPOSITIVEField;
                }
                set
                {
                    iSDEEMEDPOSITIVEField = value;
                }
            }

            /// <summary>
            /// A string flag. An absent element leaves it unset, while an empty element gives an
            /// empty string, so null and empty are different states for callers.
            /// </summary>
            public string LEDGERFROMITEM
            {
                get
                {
                    return lEDGERFROMITEMField;
                }
                set
                {
                    lEDGERFROMITEMField = value;
                }
            }

            /// <summary>
            /// This is a string flag and is only read here; it does not drop any zero-amount rows
            /// from this object.
            /// </summary>
            public string REMOVEZEROENTRIES
            {
                get
                {
                    return rEMOVEZEROENTRIESField;
                }
                set
                {
                    rEMOVEZEROENTRIESField = value;
                }
            }

            /// <summary>
            /// Choosing the party ledger among several allocations needs a text test on this flag
            /// for each allocation. Nothing here computes it from GSTPARTYLEDGER or any other
            /// member.
            /// </summary>
            public string ISPARTYLEDGER
            {
                get
                {
                    return iSPARTYLEDGERField;
                }
                set
                {
                    iSPARTYLEDGERField = value;
                }
            }

            /// <summary>
            /// Stored separately from ISDEEMEDPOSITIVE, and nothing here keeps the two flags in
            /// step, so a reply may set them to any combination.
            /// </summary>
            public string ISLASTDEEMEDPOSITIVE
            {
                get
                {
                    return iSLASTDEEMEDPOSITIVEField;
                }
                set
                {
                    iSLASTDEEMEDPOSITIVEField = value;
                }
            }

            /// <summary>
            /// ISCAPVATTAXALTERED and ISCAPVATNOTCLAIMED are string flags that sit beside the byte
            /// CAPVATTAXRATE and the object-typed CAPVAT amounts further down. Each is set on its
            /// own, and none constrains the others.
            /// </summary>
            public string ISCAPVATTAXALTERED
            {
                get
                {
                    return iSCAPVATTAXALTEREDField;
                }
                set
                {
                    iSCAPVATTAXALTEREDField = value;
                }
            }

            public string ISCAPVATNOTCLAIMED
            {
                get
                {
                    return iSCAPVATNOTCLAIMEDField;
                }
                set
                {
                    iSCAPVATNOTCLAIMEDField = value;
                }
            }

            /// <summary>
            /// Byte-typed numeric fields accept only whole numbers from 0 to 255; a negative,
            /// fractional or larger value in the reply makes deserialization fail rather than
            /// clamp.
            /// </summary>
            public byte STCRADJPERCENT
            {
                get
                {
                    return sTCRADJPERCENTField;
                }
                set
                {
                    sTCRADJPERCENTField = value;
                }
            }

            /// <summary>
            /// A missing element leaves this at 0, so a zero here cannot be told apart from an
            /// absent value.
            /// </summary>
            public byte ROUNDLIMIT
            {
                get
                {
                    return rOUNDLIMITField;
                }
                set
                {
                    rOUNDLIMITField = value;
                }
            }

            /// <summary>
            /// A byte rate. A reply value of 12 loads, while 12.5 or 300 stops deserialization with
            /// an exception instead of being rounded.
            /// </summary>
            public byte RATEOFADDLVAT
            {
                get
                {
                    return rATEOFADDLVATField;
                }
                set
                {
                    rATEOFADDLVATField = value;
                }
            }

            /// <summary>
            /// Parsed the same way as RATEOFADDLVAT. A parse failure on either one makes
            /// XmlSerializer.Deserialize throw for the whole reply, not just for this allocation.
            /// </summary>
            public byte RATEOFCESSONVAT
            {
                get
                {
                    return rATEOFCESSONVATField;
                }
                set
                {
                    rATEOFCESSONVATField = value;
                }
            }

            /// <summary>
            /// Rates held in a decimal keep their fractional part, so a reply rate with decimals
            /// deserializes here.
            /// </summary>
            public decimal VATTAXRATE
            {
                get
                {
                    return vATTAXRATEField;
                }
                set
                {
                    vATTAXRATEField = value;
                }
            }

            /// <summary>
            /// Decimal, so a fractional quantity such as 2.75 loads exactly. Moving it into an int
            /// total such as SalesInventoryData.TotalQuantity needs an explicit cast, which
            /// truncates toward zero: (int)2.75m gives 2 and drops the fraction.
            /// </summary>
            public decimal VATITEMQTY
            {
                get
                {
                    return vATITEMQTYField;
                }
                set
                {
                    vATITEMQTYField = value;
                }
            }

            /// <summary>
            /// A count held in a byte: 255 loads, 256 throws, and an absent element never reaches
            /// the setter.
            /// </summary>
            public byte PREVINVTOTALNUM
            {
                get
                {
                    return pREVINVTOTALNUMField;
                }
                set
                {
                    pREVINVTOTALNUMField = value;
                }
            }

            /// <summary>
            /// A byte rate that sits beside the object-typed VATWCDEDUCTIONAMOUNT further down. The
            /// amount is not derived from this rate here, so the two can disagree.
            /// </summary>
            public byte VATWCDEDUCTIONRATE
            {
                get
                {
                    return vATWCDEDUCTIONRATEField;
                }
                set
                {
                    vATWCDEDUCTIONRATEField = value;
                }
            }

            /// <summary>
            /// Also a decimal, so a split rate such as 2.5 loads, and an absent element reads as
            /// 0.
            /// </summary>
            public decimal GSTTAXRATE
            {
                get
                {
                    return gSTTAXRATEField;
                }
                set
                {
                    gSTTAXRATEField = value;
                }
            }

            /// <summary>
            /// A decimal quantity that sits beside the object-typed ORIGINVGOODSVALUE further down.
            /// The quantity can be used in arithmetic directly, while the value has to be parsed
            /// first.
            /// </summary>
            public decimal ORIGINVGOODSQTY
            {
                get
                {
                    return oRIGINVGOODSQTYField;
                }
                set
                {
                    oRIGINVGOODSQTYField = value;
                }
            }

            /// <summary>
            /// Unlike VATTAXRATE and GSTTAXRATE, which are decimal, this rate is a byte. The same
            /// reply text 5.5 loads into those two but makes deserialization fail here.
            /// </summary>
            public byte CAPVATTAXRATE
            {
                get
                {
                    return cAPVATTAXRATEField;
                }
                set
                {
                    cAPVATTAXRATEField = value;
                }
            }

            /// <summary>
            /// AMOUNT is the only strongly typed money field in this class; decimal keeps the exact
            /// figure without binary rounding.
            /// </summary>
            public decimal AMOUNT
            {
                // Returns a copy, since decimal is a value type. Adding to the returned figure
                // does not change the amount this allocation holds.
                get
                {
                    return aMOUNTField;
                }
                set
                {
                    // Stores the figure as given, sign included. Nothing here rounds it or ties
                    // its sign to ISDEEMEDPOSITIVE.
                    aMOUNTField = value;
                }
            }

            /// <summary>
            /// The other amounts stay object-typed, so summing them needs an explicit parse of
            /// whatever the serializer produced.
            /// </summary>
            public object FBTEXEMPTAMOUNT
            {
                get
                {
                    return fBTEXEMPTAMOUNTField;
                }
                set
                {
                    fBTEXEMPTAMOUNTField = value;
                }
            }

            /// <summary>
            /// An amount held as object. If it is parsed with decimal.Parse under a culture that
            /// uses a dot as the group separator, the text 1.50 is read as 150, so parse such
            /// amounts with the invariant culture.
            /// </summary>
            public object VATASSESSABLEVALUE
            {
                get
                {
                    return vATASSESSABLEVALUEField;
                }
                set
                {
                    vATASSESSABLEVALUEField = value;
                }
            }

            public object VATWCCOSTOFLAND
            {
                get
                {
                    return vATWCCOSTOFLANDField;
                }
                set
                {
                    vATWCCOSTOFLANDField = value;
                }
            }

            public object VATWCDEDLABOURCHARGES
            {
                get
                {
                    return vATWCDEDLABOURCHARGESField;
                }
                set
                {
                    vATWCDEDLABOURCHARGESField = value;
                }
            }

            public object VATWCOTHERDEDUCTIONAMT
            {
                get
                {
                    return vATWCOTHERDEDUCTIONAMTField;
                }
                set
                {
                    vATWCOTHERDEDUCTIONAMTField = value;
                }
            }

            public object VATWCVALUEOFTAXFREEGOODS
            {
                get
                {
                    return vATWCVALUEOFTAXFREEGOODSField;
                }
                set
                {
                    vATWCVALUEOFTAXFREEGOODSField = value;
                }
            }

            public object VATWCOTHERCHARGES
            {
                get
                {
                    return vATWCOTHERCHARGESField;
                }
                set
                {
                    vATWCOTHERCHARGESField = value;
                }
            }

            /// <summary>
            /// One of the VATWC amount members. Each is stored on its own and none is derived from
            /// another, so any total across them has to be computed by the caller.
            /// </summary>
            public object VATWCSUBCONTRACTORAMT
            {
                get
                {
                    return vATWCSUBCONTRACTORAMTField;
                }
                set
                {
                    vATWCSUBCONTRACTORAMTField = value;
                }
            }

            /// <summary>
            /// Has no link to AMOUNT in this code. Setting one leaves the other untouched, and no
            /// difference between them is computed here.
            /// </summary>
            public object PREVAMOUNT
            {
                get
                {
                    return pREVAMOUNTField;
                }
                set
                {
                    pREVAMOUNTField = value;
                }
            }

            /// <summary>
            /// An object-typed total that sits beside the byte count PREVINVTOTALNUM. The count is
            /// ready for arithmetic, while this amount still needs parsing.
            /// </summary>
            public object PREVINVTOTALAMT
            {
                get
                {
                    return pREVINVTOTALAMTField;
                }
                set
                {
                    pREVINVTOTALAMTField = value;
                }
            }

            public object VATWCDEDUCTIONAMOUNT
            {
                get
                {
                    return vATWCDEDUCTIONAMOUNTField;
                }
                set
                {
                    vATWCDEDUCTIONAMOUNTField = value;
                }
            }

            public object ORIGINVGOODSVALUE
            {
                get
                {
                    return oRIGINVGOODSVALUEField;
                }
                set
                {
                    oRIGINVGOODSVALUEField = value;
                }
            }

            public object CENVATCAPTINPUTAMT
            {
                get
                {
                    return cENVATCAPTINPUTAMTField;
                }
                set
                {
                    cENVATCAPTINPUTAMTField = value;
                }
            }

            /// <summary>
            /// Distinct from GSTASSBLVALUE and GSTOVRDNASSESSABLEVALUE further down. The three bind
            /// to separate elements by their exact names, so reading the wrong one gives a
            /// different or absent value.
            /// </summary>
            public object GSTASSESSABLEVALUE
            {
                get
                {
                    return gSTASSESSABLEVALUEField;
                }
                set
                {
                    gSTASSESSABLEVALUEField = value;
                }
            }

            /// <summary>
            /// IGSTLIABILITY, CGSTLIABILITY, SGSTLIABILITY and GSTCESSLIABILITY are each their own
            /// object slot. Adding them takes four separate parses, and an unset one gives no
            /// number to add.
            /// </summary>
            public object IGSTLIABILITY
            {
                get
                {
                    return iGSTLIABILITYField;
                }
                set
                {
                    iGSTLIABILITYField = value;
                }
            }

            public object CGSTLIABILITY
            {
                get
                {
                    return cGSTLIABILITYField;
                }
                set
                {
                    cGSTLIABILITYField = value;
                }
            }

            public object SGSTLIABILITY
            {
                get
                {
                    return sGSTLIABILITYField;
                }
                set
                {
                    sGSTLIABILITYField = value;
                }
            }

            public object GSTCESSLIABILITY
            {
                get
                {
                    return gSTCESSLIABILITYField;
                }
                set
                {
                    gSTCESSLIABILITYField = value;
                }
            }

            public object GSTOVRDNASSESSABLEVALUE
            {
                get
                {
                    return gSTOVRDNASSESSABLEVALUEField;
                }
                set
                {
                    gSTOVRDNASSESSABLEVALUEField = value;
                }
            }

            public object GSTASSBLVALUE
            {
                get
                {
                    return gSTASSBLVALUEField;
                }
                set
                {
                    gSTASSBLVALUEField = value;
                }
            }

            public object ORIGINVGOODSTAXVALUE
            {
                get
                {
                    return oRIGINVGOODSTAXVALUEField;
                }
                set
                {
                    oRIGINVGOODSTAXVALUEField = value;
                }
            }

            /// <summary>
            /// Starts another run of VATWC amount members. Like the earlier run, they are
            /// independent object slots, and none is computed from the others.
            /// </summary>
            public object VATWCESTABLISHMENTCOST
            {
                get
                {
                    return vATWCESTABLISHMENTCOSTField;
                }
                set
                {
                    vATWCESTABLISHMENTCOSTField = value;
                }
            }

            public object VATWCCONTRACTORPROFIT
            {
                get
                {
                    return vATWCCONTRACTORPROFITField;
                }
                set
                {
                    vATWCCONTRACTORPROFITField = value;
                }
            }

            public object VATWCPLANNINGDESIGNFEES
            {
                get
                {
                    return vATWCPLANNINGDESIGNFEESField;
                }
                set
                {
                    vATWCPLANNINGDESIGNFEESField = value;
                }
            }

            public object VATWCMACHINERYTOOLSCHARGES
            {
                get
                {
                    return vATWCMACHINERYTOOLSCHARGESField;
                }
                set
                {
                    vATWCMACHINERYTOOLSCHARGESField = value;
                }
            }

            public object VATWCCONSUMABLESCOST
            {
                get
                {
                    return vATWCCONSUMABLESCOSTField;
                }
                set
                {
                    vATWCCONSUMABLESCOSTField = value;
                }
            }

            public object VATEXPAMOUNT
            {
                get
                {
                    return vATEXPAMOUNTField;
                }
                set
                {
                    vATEXPAMOUNTField = value;
                }
            }

            public object VATASSBLVALUE
            {
                get
                {
                    return vATASSBLVALUEField;
                }
                set
                {
                    vATASSBLVALUEField = value;
                }
            }

            public object VATACCEPTEDTAXAMT
            {
                get
                {
                    return vATACCEPTEDTAXAMTField;
                }
                set
                {
                    vATACCEPTEDTAXAMTField = value;
                }
            }

            public object VATACCEPTEDADDLTAXAMT
            {
                get
                {
                    return vATACCEPTEDADDLTAXAMTField;
                }
                set
                {
                    vATACCEPTEDADDLTAXAMTField = value;
                }
            }

            /// <summary>
            /// A raw object amount with no link to the DENOMINATIONCOUNT members below. Their
            /// counts are never checked against it here.
            /// </summary>
            public object CASHRECEIVED
            {
                get
                {
                    return cASHRECEIVEDField;
                }
                set
                {
                    cASHRECEIVEDField = value;
                }
            }

            /// <summary>
            /// The property name is also the element name, because no attribute overrides it.
            /// Correcting the spelling of this property would therefore change the element it binds
            /// to, and the value would stop loading.
            /// </summary>
            public object CAPVATASSEABLEVALUE
            {
                get
                {
                    return cAPVATASSEABLEVALUEField;
                }
                set
                {
                    cAPVATASSEABLEVALUEField = value;
                }
            }

            public object CAPVATTAXVALUE
            {
                get
                {
                    return cAPVATTAXVALUEField;
                }
                set
                {
                    cAPVATTAXVALUEField = value;
                }
            }

            public object ORIGPURCHVALUE
            {
                get
                {
                    return oRIGPURCHVALUEField;
                }
                set
                {
                    oRIGPURCHVALUEField = value;
                }
            }

            public object SUPPLYMARGVAL
            {
                get
                {
                    return sUPPLYMARGVALField;
                }
                set
                {
                    sUPPLYMARGVALField = value;
                }
            }

            /// <summary>
            /// Each denomination count is a byte, so more than 255 notes of one kind in a single
            /// allocation will fail to deserialize.
            /// </summary>
            public byte DENOMINATIONCOUNT2000X
            {
                get
                {
                    return dENOMINATIONCOUNT2000XField;
                }
                set
                {
                    dENOMINATIONCOUNT2000XField = value;
                }
            }

            /// <summary>
            /// Like its neighbours, this count is a byte, but C# adds two bytes as int. Adding two
            /// counts of 200 therefore gives 400 without wrapping, as long as the result is not
            /// stored back into a byte.
            /// </summary>
            public byte DENOMINATIONCOUNT1000X
            {
                get
                {
                    return dENOMINATIONCOUNT1000XField;
                }
                set
                {
                    dENOMINATIONCOUNT1000XField = value;
                }
            }

            public byte DENOMINATIONCOUNT500X
            {
                get
                {
                    return dENOMINATIONCOUNT500XField;
                }
                set
                {
                    dENOMINATIONCOUNT500XField = value;
                }
            }

            public byte DENOMINATIONCOUNT200X
            {
                get
                {
                    return dENOMINATIONCOUNT200XField;
                }
                set
                {
                    dENOMINATIONCOUNT200XField = value;
                }
            }

            /// <summary>
            /// Assigning a byte through this setter bypasses parsing entirely. Range errors can
            /// only arise when the reply is deserialized, never when code sets the count directly.
            /// </summary>
            public byte DENOMINATIONCOUNT100X
            {
                get
                {
                    return dENOMINATIONCOUNT100XField;
                }
                set
                {
                    dENOMINATIONCOUNT100XField = value;
                }
            }

            public byte DENOMINATIONCOUNT50X
            {
                get
                {
                    return dENOMINATIONCOUNT50XField;
                }
                set
                {
                    dENOMINATIONCOUNT50XField = value;
                }
            }

            public byte DENOMINATIONCOUNT20X
            {
                get
                {
                    return dENOMINATIONCOUNT20XField;
                }
                set
                {
                    dENOMINATIONCOUNT20XField = value;
                }
            }

            public byte DENOMINATIONCOUNT10X
            {
                get
                {
                    return dENOMINATIONCOUNT10XField;
                }
                set
                {
                    dENOMINATIONCOUNT10XField = value;
                }
            }

            public byte DENOMINATIONCOUNT5X
            {
                get
                {
                    return dENOMINATIONCOUNT5XField;
                }
                set
                {
                    dENOMINATIONCOUNT5XField = value;
                }
            }

            public byte DENOMINATIONCOUNT2X
            {
                get
                {
                    return dENOMINATIONCOUNT2XField;
                }
                set
                {
                    dENOMINATIONCOUNT2XField = value;
                }
            }

            public byte DENOMINATIONCOUNT1X
            {
                get
                {
                    return dENOMINATIONCOUNT1XField;
                }
                set
                {
                    dENOMINATIONCOUNT1XField = value;
                }
            }

            /// <summary>
            /// Kept as object, unlike the byte counts above, because it holds an amount rather than
            /// a count.
            /// </summary>
            public object DENOMINATIONAMOUNTOTHERS
            {
                get
                {
                    return dENOMINATIONAMOUNTOTHERSField;
                }
                set
                {
                    dENOMINATIONAMOUNTOTHERSField = value;
                }
            }

            /// <summary>
            /// Raw object content like GSTPARTYLEDGER. Nothing here checks that the two name the
            /// same ledger.
            /// </summary>
            public object CURRPARTYLEDGERNAME
            {
                get
                {
                    return cURRPARTYLEDGERNAMEField;
                }
                set
                {
                    cURRPARTYLEDGERNAMEField = value;
                }
            }

            public object TEMPVATCLASSIFICATION
            {
                get
                {
                    return tEMPVATCLASSIFICATIONField;
                }
                set
                {
                    tEMPVATCLASSIFICATIONField = value;
                }
            }

            public object VATGCCTAXAMOUNT
            {
                get
                {
                    return vATGCCTAXAMOUNTField;
                }
                set
                {
                    vATGCCTAXAMOUNTField = value;
                }
            }

            /// <summary>
            /// Separate from GSTDUTYAMOUNT further down. Each binds to its own element, and neither
            /// is computed from the other.
            /// </summary>
            public object GSTCOMPDUTYAMOUNT
            {
                get
                {
                    return gSTCOMPDUTYAMOUNTField;
                }
                set
                {
                    gSTCOMPDUTYAMOUNTField = value;
                }
            }

            public object EXCISETEMPDUTYVAL
            {
                get
                {
                    return eXCISETEMPDUTYVALField;
                }
                set
                {
                    eXCISETEMPDUTYVALField = value;
                }
            }

            /// <summary>
            /// A flag by name but object-typed, unlike the string flags above. The string
            /// comparison used for those does not work on it directly.
            /// </summary>
            public object ISVATADJLEDGER
            {
                get
                {
                    return iSVATADJLEDGERField;
                }
                set
                {
                    iSVATADJLEDGERField = value;
                }
            }

            /// <summary>
            /// Read as a byte, so it holds whole numbers 0 to 255 only.
            /// </summary>
            public byte VATASSESMENTATE
            {
                get
                {
                    return vATASSESMENTATEField;
                }
                set
                {
                    vATASSESMENTATEField = value;
                }
            }

            public object GSTLEDGERDISCOUNT
            {
                get
                {
                    return gSTLEDGERDISCOUNTField;
                }
                set
                {
                    gSTLEDGERDISCOUNTField = value;
                }
            }

            public object GVATLEDGEREXCISE
            {
                get
                {
                    return gVATLEDGEREXCISEField;
                }
                set
                {
                    gVATLEDGEREXCISEField = value;
                }
            }

            public object GSTDUTYAMOUNT
            {
                get
                {
                    return gSTDUTYAMOUNTField;
                }
                set
                {
                    gSTDUTYAMOUNTField = value;
                }
            }

            public object RBVATTAXAMOUNT
            {
                get
                {
                    return rBVATTAXAMOUNTField;
                }
                set
                {
                    rBVATTAXAMOUNTField = value;
                }
            }

            public object SALESCESSTAXAMOUNT
            {
                get
                {
                    return sALESCESSTAXAMOUNTField;
                }
                set
                {
                    sALESCESSTAXAMOUNTField = value;
                }
            }

            /// <summary>
            /// A rounding difference kept as raw content. Nothing here applies it to AMOUNT or
            /// relates it to ROUNDLIMIT.
            /// </summary>
            public object INVOICEROUNDINGDIFFVAL
            {
                get
                {
                    return iNVOICEROUNDINGDIFFVALField;
                }
                set
                {
                    iNVOICEROUNDINGDIFFVALField = value;
                }
            }

            /// <summary>
            /// The attribute maps the dotted XML element name onto a legal C# identifier; renaming
            /// the property is harmless, but changing the attribute text breaks the match and
            /// leaves the value null.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("SERVICETAXDETAILS.LIST")]
            public object SERVICETAXDETAILSLIST
            {
                get
                {
                    return sERVICETAXDETAILSLISTField;
                }
                set
                {
                    sERVICETAXDETAILSLISTField = value;
                }
            }

            /// <summary>
            /// As above, the dotted element name comes only from the attribute, so the attribute
            /// text must match the reply exactly.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("BANKALLOCATIONS.LIST")]
            public object BANKALLOCATIONSLIST
            {
                get
                {
                    return bANKALLOCATIONSLISTField;
                }
                set
                {
                    bANKALLOCATIONSLISTField = value;
                }
            }

            /// <summary>
            /// Because this is a single object property and not a collection, a reply with several
            /// BILLALLOCATIONS.LIST elements does not yield a list. Only one element's content ends
            /// up in this slot.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("BILLALLOCATIONS.LIST")]
            public object BILLALLOCATIONSLIST
            {
                get
                {
                    return bILLALLOCATIONSLISTField;
                }
                set
                {
                    bILLALLOCATIONSLISTField = value;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute("INTERESTCOLLECTION.LIST")]
            public object INTERESTCOLLECTIONLIST
            {
                get
                {
                    return iNTERESTCOLLECTIONLISTField;
                }
                set
                {
                    iNTERESTCOLLECTIONLISTField = value;
                }
            }

            /// <summary>
            /// Left as object, so nested content is not bound to a typed class here even though a
            /// typed audit-ID class exists below.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("OLDAUDITENTRIES.LIST")]
            public object OLDAUDITENTRIESLIST
            {
                get
                {
                    return oLDAUDITENTRIESLISTField;
                }
                set
                {
                    oLDAUDITENTRIESLISTField = value;
                }
            }

            /// <summary>
            /// Bound through its attribute like the other .LIST members. As an object it keeps the
            /// nested content unparsed, so reading fields inside it means walking that content by
            /// hand.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("ACCOUNTAUDITENTRIES.LIST")]
            public object ACCOUNTAUDITENTRIESLIST
            {
                get
                {
                    return aCCOUNTAUDITENTRIESLISTField;
                }
                set
                {
                    aCCOUNTAUDITENTRIESLISTField = value;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute("AUDITENTRIES.LIST")]
            public object AUDITENTRIESLIST
            {
                get
                {
                    return aUDITENTRIESLISTField;
                }
                set
                {
                    aUDITENTRIESLISTField = value;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute("INPUTCRALLOCS.LIST")]
            public object INPUTCRALLOCSLIST
            {
                get
                {
                    return iNPUTCRALLOCSLISTField;
                }
                set
                {
                    iNPUTCRALLOCSLISTField = value;
                }
            }

            /// <summary>
            /// DUTYHEADDETAILSLIST and EXCISEDUTYHEADDETAILSLIST have similar names but bind to two
            /// different dotted elements. Each attribute text selects its own element, so swapping
            /// the two strings would silently swap their contents.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("DUTYHEADDETAILS.LIST")]
            public object DUTYHEADDETAILSLIST
            {
                get
                {
                    return dUTYHEADDETAILSLISTField;
                }
                set
                {
                    dUTYHEADDETAILSLISTField = value;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute("EXCISEDUTYHEADDETAILS.LIST")]
            public object EXCISEDUTYHEADDETAILSLIST
            {
                get
                {
                    return eXCISEDUTYHEADDETAILSLISTField;
                }
                set
                {
                    eXCISEDUTYHEADDETAILSLISTField = value;
                }
            }

            /// <summary>
            /// Rate details arrive here as raw nested content and are not copied into VATTAXRATE,
            /// GSTTAXRATE or any other rate member. Those bind only to their own top-level
            /// elements.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("RATEDETAILS.LIST")]
            public object RATEDETAILSLIST
            {
                get
                {
                    return rATEDETAILSLISTField;
                }
                set
                {
                    rATEDETAILSLISTField = value;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute("SUMMARYALLOCS.LIST")]
            public object SUMMARYALLOCSLIST
            {
                get
                {
                    return sUMMARYALLOCSLISTField;
                }
                set
                {
                    sUMMARYALLOCSLISTField = value;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute("STPYMTDETAILS.LIST")]
            public object STPYMTDETAILSLIST
            {
                get
                {
                    return sTPYMTDETAILSLISTField;
                }
                set
                {
                    sTPYMTDETAILSLISTField = value;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute("EXCISEPAYMENTALLOCATIONS.LIST")]
            public object EXCISEPAYMENTALLOCATIONSLIST
            {
                get
                {
                    return eXCISEPAYMENTALLOCATIONSLISTField;
                }
                set
                {
                    eXCISEPAYMENTALLOCATIONSLISTField = value;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute("TAXBILLALLOCATIONS.LIST")]
            public object TAXBILLALLOCATIONSLIST
            {
                get
                {
                    return tAXBILLALLOCATIONSLISTField;
                }
                set
                {
                    tAXBILLALLOCATIONSLISTField = value;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute("TAXOBJECTALLOCATIONS.LIST")]
            public object TAXOBJECTALLOCATIONSLIST
            {
                get
                {
                    return tAXOBJECTALLOCATIONSLISTField;
                }
                set
                {
                    tAXOBJECTALLOCATIONSLISTField = value;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute("TDSEXPENSEALLOCATIONS.LIST")]
            public object TDSEXPENSEALLOCATIONSLIST
            {
                get
                {
                    return tDSEXPENSEALLOCATIONSLISTField;
                }
                set
                {
                    tDSEXPENSEALLOCATIONSLISTField = value;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute("VATSTATUTORYDETAILS.LIST")]
            public object VATSTATUTORYDETAILSLIST
            {
                get
                {
                    return vATSTATUTORYDETAILSLISTField;
                }
                set
                {
                    vATSTATUTORYDETAILSLISTField = value;
                }
            }

            /// <summary>
            /// A new .LIST member needs an attribute carrying the exact dotted element name.
            /// Without one, the serializer looks for an element named like the property, without
            /// the dot, and the reply's element is skipped.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("COSTTRACKALLOCATIONS.LIST")]
            public object COSTTRACKALLOCATIONSLIST
            {
                get
                {
                    return cOSTTRACKALLOCATIONSLISTField;
                }
                set
                {
                    cOSTTRACKALLOCATIONSLISTField = value;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute("REFVOUCHERDETAILS.LIST")]
            public object REFVOUCHERDETAILSLIST
            {
                get
                {
                    return rEFVOUCHERDETAILSLISTField;
                }
                set
                {
                    rEFVOUCHERDETAILSLISTField = value;
                }
            }

            /// <summary>
            /// When an allocation is serialized, each non-null .LIST slot is written back under its
            /// dotted name, because the same attribute controls both reading and writing.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("INVOICEWISEDETAILS.LIST")]
            public object INVOICEWISEDETAILSLIST
            {
                get
                {
                    return iNVOICEWISEDETAILSLISTField;
                }
                set
                {
                    iNVOICEWISEDETAILSLISTField = value;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute("VATITCDETAILS.LIST")]
            public object VATITCDETAILSLIST
            {
                get
                {
                    return vATITCDETAILSLISTField;
                }
                set
                {
                    vATITCDETAILSLISTField = value;
                }
            }

            /// <summary>
            /// The last of the .LIST slots. The serializer sets it only when the matching element
            /// is present, and nothing here supplies a default.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("ADVANCETAXDETAILS.LIST")]
            public object ADVANCETAXDETAILSLIST
            {
                get
                {
                    return aDVANCETAXDETAILSLISTField;
                }
                set
                {
                    aDVANCETAXDETAILSLISTField = value;
                }
            }
        }

        /// <summary>
        /// AnonymousType marks this as the type of an inline element with no named schema type of
        /// its own.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class ENVELOPEBODYTALLYMESSAGEVOUCHERALLINVENTORYENTRIESLISTACCOUNTINGALLOCATIONSLISTOLDAUDITENTRYIDSLIST
        {

            /// <summary>
            /// sbyte allows -128 to 127, so IDs outside that range, or non-integer text, make
            /// deserialization throw.
            /// </summary>
            private sbyte oLDAUDITENTRYIDSField;

            /// <summary>
            /// Holds the TYPE attribute text. It has no initializer, so it starts null.
            /// </summary>
            private string tYPEField;

            /// <summary>
            /// Binds to a child element named OLDAUDITENTRYIDS. The field has no initializer, so an
            /// absent element leaves 0, while a present value of 127 loads and 128 throws.
            /// </summary>
            public sbyte OLDAUDITENTRYIDS
            {
                // Returns the sbyte by value. Arithmetic on it widens to int implicitly, so adding
                // 1 to 127 gives 128 without wrapping unless the result is cast back to sbyte.
                get
                {
                    return oLDAUDITENTRYIDSField;
                }
                set
                {
                    oLDAUDITENTRYIDSField = value;
                }
            }

            /// <summary>
            /// Read from an XML attribute on the element, not from a child element; moving it to an
            /// element would leave it null.
            /// </summary>
            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string TYPE
            {
                // If the attribute is missing from the element, this returns null, because the
                // serializer sets the field only when the attribute is there.
                get
                {
                    return tYPEField;
                }
                set
                {
                    // Stores any text as given, with no check against a list of known values, so
                    // an unexpected TYPE value loads without error.
                    tYPEField = value;
                }
            }

        }
    }
}
