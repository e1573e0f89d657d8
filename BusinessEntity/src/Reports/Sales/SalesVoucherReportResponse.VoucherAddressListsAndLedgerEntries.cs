/*
 * Declares XmlSerializer mapping types for a voucher document: attribute-bound properties on the
 * voucher class, small holders that pair one child element with a TYPE attribute, an invoice order
 * record and a large ledger-entry record. Each property is a plain get/set pair over a private
 * field with no validation or derived values, so data moves only between XML text and these fields
 * during Deserialize and Serialize. A member's CLR type decides what text it accepts. String and
 * object members take anything, while byte, sbyte, uint and decimal members must parse, and one
 * unparsable value fails the whole Deserialize call.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace BusinessEntity.Reports.Sales
{
    public partial class SalesVoucherReportResponse
    {
        public partial class ENVELOPEBODYTALLYMESSAGEVOUCHER
        {
            /// <summary>
            /// The element name contains a dot, which a C# identifier cannot, so this attribute is
            /// what binds the GSTEWAYCONSIGNEEADDRESS.LIST element. Without it the serializer would
            /// look for GSTEWAYCONSIGNEEADDRESSLIST, would ignore the real element as unknown, and
            /// the property would stay null. Because the type is object, no number or text type is
            /// imposed on the content, so callers must check the runtime type of whatever is stored
            /// before using it.
            /// </summary>
            [XmlElement("GSTEWAYCONSIGNEEADDRESS.LIST")]
            public object GSTEWAYCONSIGNEEADDRESSLIST
            {
                get { return gSTEWAYCONSIGNEEADDRESSLISTField; }
                set { gSTEWAYCONSIGNEEADDRESSLISTField = value; }
            }

            /// <summary>
            /// This works the same way as the consignee address list: the dotted element name needs
            /// the explicit attribute, and the object type leaves the content unconverted. A
            /// voucher without this element leaves the property null rather than empty.
            /// </summary>
            [XmlElement("TEMPGSTRATEDETAILS.LIST")]
            public object TEMPGSTRATEDETAILSLIST
            {
                get { return tEMPGSTRATEDETAILSLISTField; }
                set { tEMPGSTRATEDETAILSLISTField = value; }
            }

            /// <summary>
            /// XmlAttribute binds REMOTEID to an attribute on the voucher element itself, not to a
            /// child element. If the attribute is missing, the property stays null.
            /// </summary>
            [XmlAttribute]
            public string REMOTEID
            {
                get { return rEMOTEIDField; }
                set { rEMOTEIDField = value; }
            }

            /// <summary>
            /// VCHKEY is read as raw attribute text with no format check, so any string round-trips
            /// unchanged through Serialize.
            /// </summary>
            [XmlAttribute]
            public string VCHKEY
            {
                get { return vCHKEYField; }
                set { vCHKEYField = value; }
            }

            /// <summary>
            /// Attribute names are matched case-sensitively against the property name, so an
            /// attribute spelled vchtype would not bind and VCHTYPE would stay null.
            /// </summary>
            [XmlAttribute]
            public string VCHTYPE
            {
                get { return vCHTYPEField; }
                set { vCHTYPEField = value; }
            }

            /// <summary>
            /// ACTION is kept as text only. Nothing here checks it against a set of allowed values,
            /// so code that branches on it must compare the exact string.
            /// </summary>
            [XmlAttribute]
            public string ACTION
            {
                get { return aCTIONField; }
                set { aCTIONField = value; }
            }

            /// <summary>
            /// An empty attribute value gives an empty string, while a missing attribute gives
            /// null. Callers that need to tell the two apart should test for null first.
            /// </summary>
            [XmlAttribute]
            public string OBJVIEW
            {
                get { return oBJVIEWField; }
                set { oBJVIEWField = value; }
            }
        }

        /// <summary>
        /// AnonymousType = true gives this type no named schema type of its own, so the serializer
        /// places it only where a property of this type puts it, and its class name never appears
        /// in the XML. DesignerCategory("code") makes design-time tools open the class as code
        /// rather than in a designer.
        /// </summary>
        [Serializable]
        [DesignerCategory("code")]
        [XmlType(AnonymousType = true)]
        public class ENVELOPEBODYTALLYMESSAGEVOUCHERADDRESSLIST
        {
            private string aDDRESSField;
            private string tYPEField;

            /// <summary>
            /// There is no XmlElement attribute, so this property binds to a child element named
            /// exactly ADDRESS. The whole text becomes one string: an empty element gives an empty
            /// string, and a missing element leaves null.
            /// </summary>
            public string ADDRESS
            {
                get { return aDDRESSField; }
                set { aDDRESSField = value; }
            }

            /// <summary>
            /// TYPE is read from an attribute on the element this object was created for, beside
            /// the ADDRESS child rather than inside it.
            /// </summary>
            [XmlAttribute]
            public string TYPE
            {
                get { return tYPEField; }
                set { tYPEField = value; }
            }
        }

        /// <summary>
        /// This holder has the same shape as the address holder, but it binds a child element named
        /// BASICBUYERADDRESS. The two types are not interchangeable, because each one picks up only
        /// its own element name.
        /// </summary>
        [Serializable]
        [DesignerCategory("code")]
        [XmlType(AnonymousType = true)]
        public class ENVELOPEBODYTALLYMESSAGEVOUCHERBASICBUYERADDRESSLIST
        {
            private string bASICBUYERADDRESSField;
            private string tYPEField;

            /// <summary>
            /// Any text loads here, including an empty string. A missing element leaves null, so
            /// callers should check for null before trimming or splitting.
            /// </summary>
            public string BASICBUYERADDRESS
            {
                get { return bASICBUYERADDRESSField; }
                set { bASICBUYERADDRESSField = value; }
            }

            [XmlAttribute]
            public string TYPE
            {
                get { return tYPEField; }
                set { tYPEField = value; }
            }
        }

        /// <summary>
        /// This holder pairs a signed byte with the same TYPE attribute pattern that the address
        /// holders use.
        /// </summary>
        [Serializable]
        [DesignerCategory("code")]
        [XmlType(AnonymousType = true)]
        public class ENVELOPEBODYTALLYMESSAGEVOUCHEROLDAUDITENTRYIDSLIST
        {
            private sbyte oLDAUDITENTRYIDSField;
            private string tYPEField;

            /// <summary>
            /// sbyte accepts only whole numbers from -128 to 127. Text such as -1 loads, but 200,
            /// 1.5 or an empty element makes Deserialize throw. A missing element leaves 0, which
            /// cannot be told apart from an explicit 0.
            /// </summary>
            public sbyte OLDAUDITENTRYIDS
            {
                get { return oLDAUDITENTRYIDSField; }
                set { oLDAUDITENTRYIDSField = value; }
            }

            [XmlAttribute]
            public string TYPE
            {
                get { return tYPEField; }
                set { tYPEField = value; }
            }
        }

        /// <summary>
        /// This is a flat record with no attributes: every property binds to a child element of the
        /// same name, matched case-sensitively.
        /// </summary>
        [Serializable]
        [DesignerCategory("code")]
        [XmlType(AnonymousType = true)]
        public class ENVELOPEBODYTALLYMESSAGEVOUCHERINVOICEORDERLISTLIST
        {
            private object cERTIFICATEDATEField;
            private uint bASICORDERDATEField;
            private object oRDERTYPEField;
            private object pARENTITEMField;
            private object cERTIFICATETYPEField;
            private object cERTIFICATENUMBERField;
            private string bASICPURCHASEORDERNOField;

            /// <summary>
            /// CERTIFICATEDATE is typed as object, so no date or text parsing happens here. Its
            /// stored value must be checked by runtime type before any date handling.
            /// </summary>
            public object CERTIFICATEDATE
            {
                get { return cERTIFICATEDATEField; }
                set { cERTIFICATEDATEField = value; }
            }

            /// <summary>
            /// This is read as an unsigned 32-bit whole number. The text must be plain digits no
            /// larger than 4294967295; a minus sign, separators or an empty element make
            /// Deserialize throw. A missing element leaves 0.
            /// </summary>
            public uint BASICORDERDATE
            {
                get { return bASICORDERDATEField; }
                set { bASICORDERDATEField = value; }
            }

            /// <summary>
            /// ORDERTYPE, PARENTITEM and the two certificate properties below are all typed as
            /// object. Their element content is stored without conversion, and an absent element
            /// leaves null.
            /// </summary>
            public object ORDERTYPE
            {
                get { return oRDERTYPEField; }
                set { oRDERTYPEField = value; }
            }

            public object PARENTITEM
            {
                get { return pARENTITEMField; }
                set { pARENTITEMField = value; }
            }

            public object CERTIFICATETYPE
            {
                get { return cERTIFICATETYPEField; }
                set { cERTIFICATETYPEField = value; }
            }

            public object CERTIFICATENUMBER
            {
                get { return cERTIFICATENUMBERField; }
                set { cERTIFICATENUMBERField = value; }
            }

            /// <summary>
            /// The purchase order number is kept as text, so leading zeros survive: "0042" stays
            /// "0042", where a numeric type would turn it into 42.
            /// </summary>
            public string BASICPURCHASEORDERNO
            {
                get { return bASICPURCHASEORDERNOField; }
                set { bASICPURCHASEORDERNOField = value; }
            }
        }

        [Serializable]
        [DesignerCategory("code")]
        [XmlType(AnonymousType = true)]
        public partial class ENVELOPEBODYTALLYMESSAGEVOUCHERLEDGERENTRIESLIST
        {
            /// <summary>
            /// This is the only non-list field in the class typed with a nested class instead of
            /// object, string or a number, so its content is bound to that type's own members.
            /// </summary>
            private ENVELOPEBODYTALLYMESSAGEVOUCHERLEDGERENTRIESLISTOLDAUDITENTRYIDSLIST oLDAUDITENTRYIDSLISTField;
            /// <summary>
            /// The object-typed fields that follow hold element content without conversion. Each
            /// one defaults to null when its element is absent, so readers must null-check it and
            /// test its runtime type.
            /// </summary>
            private object oRIGPURCHINVDATEField;
            private object nARRATIONField;
            private object aDDLALLOCTYPEField;
            private object tAXCLASSIFICATIONNAMEField;
            private object nOTIFICATIONSLNOField;
            private object sWIFTCODEField;
            /// <summary>
            /// ROUNDTYPE and LEDGERNAME are among the few descriptive fields typed as string rather
            /// than object, so their text reaches callers directly.
            /// </summary>
            private string rOUNDTYPEField;
            private string lEDGERNAMEField;
            private object tAXUNITNAMEField;
            private object sTATNATURENAMEField;
            private object gOODSTYPEField;
            private object mETHODTYPEField;
            private object cLASSRATEField;
            private object sTATCLASSIFICATIONNAMEField;
            private object eXCISECLASSIFICATIONNAMEField;
            private object iSZRBASICSERVICEField;
            private object vATCOMMODITYNAMEField;
            private object sCHEDULEField;
            private object sCHEDULESERIALNUMBERField;
            private object vATCOMMODITYCODEField;
            private object vATSUBCOMMODITYCODEField;
            private object vATTRADENAMEField;
            private object vATMAJORCOMMODITYNAMEField;
            private object tDSPARTYNAMEField;
            private object vATPARTYORGNAMEField;
            private object xBRLADJTYPEField;
            private object vOUCHERFBTCATEGORYField;
            private object tYPEOFTAXPAYMENTField;
            private object vATCALCULATIONTYPEField;
            private object vATWORKSCONTRACTTYPEField;
            private object vATWCDESCRIPTIONField;
            private object gSTCLASSField;
            private object sCHVIADJTYPEField;
            private object gSTOVRDNCLASSIFICATIONField;
            private object gSTOVRDNNATUREField;
            private object gSTOVRDNINELIGIBLEITCField;
            private object gSTOVRDNISREVCHARGEAPPLField;
            private object gSTOVRDNTAXABILITYField;
            private object vATGOODSNATUREField;
            private object pOSPAYMENTTYPEField;
            private object gSTPARTYLEDGERField;
            private object oRIGPURCHPARTYField;
            private object oRIGPURCHPARTYADDRESSField;
            private object oRIGPURCHINVNOField;
            private object oRIGPURCHNOTEField;
            /// <summary>
            /// These flag fields are strings, not bool, so whatever text the element holds is kept
            /// as it is. Code that tests a flag must compare exact text, and a missing element
            /// gives null.
            /// </summary>
            private string iSDEEMEDPOSITIVEField;
            private string lEDGERFROMITEMField;
            private string rEMOVEZEROENTRIESField;
            private string iSPARTYLEDGERField;
            private string iSLASTDEEMEDPOSITIVEField;
            private string iSCAPVATTAXALTEREDField;
            private string iSCAPVATNOTCLAIMEDField;
            /// <summary>
            /// Byte fields accept whole numbers from 0 to 255 only. For example, 18 loads, but
            /// 12.5, 300 or -1 makes the entire Deserialize call throw, not just this member.
            /// </summary>
            private byte sTCRADJPERCENTField;
            private byte rOUNDLIMITField;
            private byte rATEOFADDLVATField;
            private byte rATEOFCESSONVATField;
            private decimal vATTAXRATEField;
            private decimal vATITEMQTYField;
            private byte pREVINVTOTALNUMField;
            private byte vATWCDEDUCTIONRATEField;
            private decimal gSTTAXRATEField;
            private decimal oRIGINVGOODSQTYField;
            private byte cAPVATTAXRATEField;
            /// <summary>
            /// AMOUNT is the only decimal in this group; the other amount-like fields around it are
            /// object or string.
            /// </summary>
            private decimal aMOUNTField;
            private object fBTEXEMPTAMOUNTField;
            private object vATASSESSABLEVALUEField;
            private object vATWCCOSTOFLANDField;
            private object vATWCDEDLABOURCHARGESField;
            private object vATWCOTHERDEDUCTIONAMTField;
            private object vATWCVALUEOFTAXFREEGOODSField;
            private object vATWCOTHERCHARGESField;
            private object vATWCSUBCONTRACTORAMTField;
            private object pREVAMOUNTField;
            private object pREVINVTOTALAMTField;
            private object vATWCDEDUCTIONAMOUNTField;
            private object oRIGINVGOODSVALUEField;
            private object cENVATCAPTINPUTAMTField;
            private object gSTASSESSABLEVALUEField;
            private object iGSTLIABILITYField;
            private object cGSTLIABILITYField;
            private object sGSTLIABILITYField;
            private object gSTCESSLIABILITYField;
            private object gSTOVRDNASSESSABLEVALUEField;
            private object gSTASSBLVALUEField;
            private object oRIGINVGOODSTAXVALUEField;
            private object vATWCESTABLISHMENTCOSTField;
            private object vATWCCONTRACTORPROFITField;
            private object vATWCPLANNINGDESIGNFEESField;
            private object vATWCMACHINERYTOOLSCHARGESField;
            private object vATWCCONSUMABLESCOSTField;
            /// <summary>
            /// vATEXPAMOUNTField is held as a string, so unlike the decimal AMOUNT it never fails
            /// to parse. Callers must convert it themselves before doing arithmetic.
            /// </summary>
            private string vATEXPAMOUNTField;
            private object vATASSBLVALUEField;
            private object vATACCEPTEDTAXAMTField;
            private object vATACCEPTEDADDLTAXAMTField;
            private object cASHRECEIVEDField;
            private object cAPVATASSEABLEVALUEField;
            private object cAPVATTAXVALUEField;
            private object oRIGPURCHVALUEField;
            private object sUPPLYMARGVALField;
            /// <summary>
            /// There is one byte counter per denomination field, eleven in all, and each is limited
            /// to 0 to 255. In the default unchecked context, count += 1 at 255 wraps to 0 without
            /// an error.
            /// </summary>
            private byte dENOMINATIONCOUNT2000XField;
            private byte dENOMINATIONCOUNT1000XField;
            private byte dENOMINATIONCOUNT500XField;
            private byte dENOMINATIONCOUNT200XField;
            private byte dENOMINATIONCOUNT100XField;
            private byte dENOMINATIONCOUNT50XField;
            private byte dENOMINATIONCOUNT20XField;
            private byte dENOMINATIONCOUNT10XField;
            private byte dENOMINATIONCOUNT5XField;
            private byte dENOMINATIONCOUNT2XField;
            private byte dENOMINATIONCOUNT1XField;
            /// <summary>
            /// This field is typed as object, unlike the byte counters above it, so it has no
            /// numeric range and no conversion is applied.
            /// </summary>
            private object dENOMINATIONAMOUNTOTHERSField;
            private object cURRPARTYLEDGERNAMEField;
            private object tEMPVATCLASSIFICATIONField;
            private object vATGCCTAXAMOUNTField;
            private object gSTCOMPDUTYAMOUNTField;
            private object eXCISETEMPDUTYVALField;
            private object iSVATADJLEDGERField;
            private byte vATASSESMENTATEField;
            private object gSTLEDGERDISCOUNTField;
            private object gVATLEDGEREXCISEField;
            private object gSTDUTYAMOUNTField;
            private object rBVATTAXAMOUNTField;
            private object sALESCESSTAXAMOUNTField;
            private object iNVOICEROUNDINGDIFFVALField;
            /// <summary>
            /// Most list-style fields here are typed as object. Each one is null until assigned,
            /// and its content has no element type that the compiler knows.
            /// </summary>
            private object sERVICETAXDETAILSLISTField;
            private object bANKALLOCATIONSLISTField;
            /// <summary>
            /// This is the only array-typed field in the class. It stays null until assigned, so
            /// readers must check for null before iterating; an empty array and a missing list are
            /// different states.
            /// </summary>
            private ENVELOPEBODYTALLYMESSAGEVOUCHERLEDGERENTRIESLISTBILLALLOCATIONSLIST[] bILLALLOCATIONSLISTField;
            private object iNTERESTCOLLECTIONLISTField;
            private object oLDAUDITENTRIESLISTField;
            private object aCCOUNTAUDITENTRIESLISTField;
            private object aUDITENTRIESLISTField;
            private object iNPUTCRALLOCSLISTField;
            private object dUTYHEADDETAILSLISTField;
            private object eXCISEDUTYHEADDETAILSLISTField;
            private object rATEDETAILSLISTField;
            private object sUMMARYALLOCSLISTField;
            private object sTPYMTDETAILSLISTField;
            private object eXCISEPAYMENTALLOCATIONSLISTField;
            private object tAXBILLALLOCATIONSLISTField;
            private object tAXOBJECTALLOCATIONSLISTField;
            private object tDSEXPENSEALLOCATIONSLISTField;
            private object vATSTATUTORYDETAILSLISTField;
            private object cOSTTRACKALLOCATIONSLISTField;
            private object rEFVOUCHERDETAILSLISTField;
            private object iNVOICEWISEDETAILSLISTField;
            private object vATITCDETAILSLISTField;
            private object aDVANCETAXDETAILSLISTField;

            /// <summary>
            /// The dotted element name needs this attribute to bind. Because the property is a
            /// single typed object rather than an array, the content maps onto that nested type's
            /// own members instead of staying raw.
            /// </summary>
            [XmlElement("OLDAUDITENTRYIDS.LIST")]
            public ENVELOPEBODYTALLYMESSAGEVOUCHERLEDGERENTRIESLISTOLDAUDITENTRYIDSLIST OLDAUDITENTRYIDSLIST
            {
                get { return oLDAUDITENTRYIDSLISTField; }
                set { oLDAUDITENTRYIDSLISTField = value; }
            }

            /// <summary>
            /// This date-like value is typed as object, so no date parsing happens on load. It must
            /// be converted by the caller after checking its runtime type.
            /// </summary>
            public object ORIGPURCHINVDATE
            {
                get { return oRIGPURCHINVDATEField; }
                set { oRIGPURCHINVDATEField = value; }
            }

            public object NARRATION
            {
                get { return nARRATIONField; }
                set { nARRATIONField = value; }
            }

            public object ADDLALLOCTYPE
            {
                get { return aDDLALLOCTYPEField; }
                set { aDDLALLOCTYPEField = value; }
            }

            public object TAXCLASSIFICATIONNAME
            {
                get { return tAXCLASSIFICATIONNAMEField; }
                set { tAXCLASSIFICATIONNAMEField = value; }
            }

            public object NOTIFICATIONSLNO
            {
                get { return nOTIFICATIONSLNOField; }
                set { nOTIFICATIONSLNOField = value; }
            }

            public object SWIFTCODE
            {
                get { return sWIFTCODEField; }
                set { sWIFTCODEField = value; }
            }

            /// <summary>
            /// ROUNDTYPE is plain text and paired with the byte ROUNDLIMIT below. Neither is
            /// checked against the other here, so any combination loads.
            /// </summary>
            public string ROUNDTYPE
            {
                get { return rOUNDTYPEField; }
                set { rOUNDTYPEField = value; }
            }

            /// <summary>
            /// LEDGERNAME is stored exactly as the element text, with no trimming or case change.
            /// Lookups that match it against other names must allow for that.
            /// </summary>
            public string LEDGERNAME
            {
                get { return lEDGERNAMEField; }
                set { lEDGERNAMEField = value; }
            }

            public object TAXUNITNAME
            {
                get { return tAXUNITNAMEField; }
                set { tAXUNITNAMEField = value; }
            }

            public object STATNATURENAME
            {
                get { return sTATNATURENAMEField; }
                set { sTATNATURENAMEField = value; }
            }

            public object GOODSTYPE
            {
                get { return gOODSTYPEField; }
                set { gOODSTYPEField = value; }
            }

            public object METHODTYPE
            {
                get { return mETHODTYPEField; }
                set { mETHODTYPEField = value; }
            }

            public object CLASSRATE
            {
                get { return cLASSRATEField; }
                set { cLASSRATEField = value; }
            }

            public object STATCLASSIFICATIONNAME
            {
                get { return sTATCLASSIFICATIONNAMEField; }
                set { sTATCLASSIFICATIONNAMEField = value; }
            }

            public object EXCISECLASSIFICATIONNAME
            {
                get { return eXCISECLASSIFICATIONNAMEField; }
                set { eXCISECLASSIFICATIONNAMEField = value; }
            }

            public object ISZRBASICSERVICE
            {
                get { return iSZRBASICSERVICEField; }
                set { iSZRBASICSERVICEField = value; }
            }

            public object VATCOMMODITYNAME
            {
                get { return vATCOMMODITYNAMEField; }
                set { vATCOMMODITYNAMEField = value; }
            }

            public object SCHEDULE
            {
                get { return sCHEDULEField; }
                set { sCHEDULEField = value; }
            }

            public object SCHEDULESERIALNUMBER
            {
                get { return sCHEDULESERIALNUMBERField; }
                set { sCHEDULESERIALNUMBERField = value; }
            }

            public object VATCOMMODITYCODE
            {
                get { return vATCOMMODITYCODEField; }
                set { vATCOMMODITYCODEField = value; }
            }

            public object VATSUBCOMMODITYCODE
            {
                get { return vATSUBCOMMODITYCODEField; }
                set { vATSUBCOMMODITYCODEField = value; }
            }

            public object VATTRADENAME
            {
                get { return vATTRADENAMEField; }
                set { vATTRADENAMEField = value; }
            }

            public object VATMAJORCOMMODITYNAME
            {
                get { return vATMAJORCOMMODITYNAMEField; }
                set { vATMAJORCOMMODITYNAMEField = value; }
            }

            public object TDSPARTYNAME
            {
                get { return tDSPARTYNAMEField; }
                set { tDSPARTYNAMEField = value; }
            }

            public object VATPARTYORGNAME
            {
                get { return vATPARTYORGNAMEField; }
                set { vATPARTYORGNAMEField = value; }
            }

            public object XBRLADJTYPE
            {
                get { return xBRLADJTYPEField; }
                set { xBRLADJTYPEField = value; }
            }

            public object VOUCHERFBTCATEGORY
            {
                get { return vOUCHERFBTCATEGORYField; }
                set { vOUCHERFBTCATEGORYField = value; }
            }

            public object TYPEOFTAXPAYMENT
            {
                get { return tYPEOFTAXPAYMENTField; }
                set { tYPEOFTAXPAYMENTField = value; }
            }

            public object VATCALCULATIONTYPE
            {
                get { return vATCALCULATIONTYPEField; }
                set { vATCALCULATIONTYPEField = value; }
            }

            public object VATWORKSCONTRACTTYPE
            {
                get { return vATWORKSCONTRACTTYPEField; }
                set { vATWORKSCONTRACTTYPEField = value; }
            }

            public object VATWCDESCRIPTION
            {
                get { return vATWCDESCRIPTIONField; }
                set { vATWCDESCRIPTIONField = value; }
            }

            public object GSTCLASS
            {
                get { return gSTCLASSField; }
                set { gSTCLASSField = value; }
            }

            public object SCHVIADJTYPE
            {
                get { return sCHVIADJTYPEField; }
                set { sCHVIADJTYPEField = value; }
            }

            public object GSTOVRDNCLASSIFICATION
            {
                get { return gSTOVRDNCLASSIFICATIONField; }
                set { gSTOVRDNCLASSIFICATIONField = value; }
            }

            public object GSTOVRDNNATURE
            {
                get { return gSTOVRDNNATUREField; }
                set { gSTOVRDNNATUREField = value; }
            }

            public object GSTOVRDNINELIGIBLEITC
            {
                get { return gSTOVRDNINELIGIBLEITCField; }
                set { gSTOVRDNINELIGIBLEITCField = value; }
            }

            public object GSTOVRDNISREVCHARGEAPPL
            {
                get { return gSTOVRDNISREVCHARGEAPPLField; }
                set { gSTOVRDNISREVCHARGEAPPLField = value; }
            }

            public object GSTOVRDNTAXABILITY
            {
                get { return gSTOVRDNTAXABILITYField; }
                set { gSTOVRDNTAXABILITYField = value; }
            }

            public object VATGOODSNATURE
            {
                get { return vATGOODSNATUREField; }
                set { vATGOODSNATUREField = value; }
            }

            public object POSPAYMENTTYPE
            {
                get { return pOSPAYMENTTYPEField; }
                set { pOSPAYMENTTYPEField = value; }
            }

            public object GSTPARTYLEDGER
            {
                get { return gSTPARTYLEDGERField; }
                set { gSTPARTYLEDGERField = value; }
            }

            public object ORIGPURCHPARTY
            {
                get { return oRIGPURCHPARTYField; }
                set { oRIGPURCHPARTYField = value; }
            }

            public object ORIGPURCHPARTYADDRESS
            {
                get { return oRIGPURCHPARTYADDRESSField; }
                set { oRIGPURCHPARTYADDRESSField = value; }
            }

            public object ORIGPURCHINVNO
            {
                get { return oRIGPURCHINVNOField; }
                set { oRIGPURCHINVNOField = value; }
            }

            public object ORIGPURCHNOTE
            {
                get { return oRIGPURCHNOTEField; }
                set { oRIGPURCHNOTEField = value; }
            }

            /// <summary>
            /// This flag is kept as a string, so it holds exactly the text found in the element. A
            /// missing element gives null, which differs from an empty string for an empty element.
            /// </summary>
            public string ISDEEMEDPOSITIVE
            {
                get { return iSDEEMEDPOSITIVEField; }
                set { iSDEEMEDPOSITIVEField = value; }
            }

            /// <summary>
            /// LEDGERFROMITEM and the flag properties that follow behave the same way as
            /// ISDEEMEDPOSITIVE: raw text in and raw text out, with no bool conversion.
            /// </summary>
            public string LEDGERFROMITEM
            {
                get { return lEDGERFROMITEMField; }
                set { lEDGERFROMITEMField = value; }
            }

            public string REMOVEZEROENTRIES
            {
                get { return rEMOVEZEROENTRIESField; }
                set { rEMOVEZEROENTRIESField = value; }
            }

            public string ISPARTYLEDGER
            {
                get { return iSPARTYLEDGERField; }
                set { iSPARTYLEDGERField = value; }
            }

            public string ISLASTDEEMEDPOSITIVE
            {
                get { return iSLASTDEEMEDPOSITIVEField; }
                set { iSLASTDEEMEDPOSITIVEField = value; }
            }

            public string ISCAPVATTAXALTERED
            {
                get { return iSCAPVATTAXALTEREDField; }
                set { iSCAPVATTAXALTEREDField = value; }
            }

            public string ISCAPVATNOTCLAIMED
            {
                get { return iSCAPVATNOTCLAIMEDField; }
                set { iSCAPVATNOTCLAIMEDField = value; }
            }

            /// <summary>
            /// As a byte this property accepts only whole numbers from 0 to 255. A missing element
            /// leaves 0, which looks the same as an explicit zero.
            /// </summary>
            public byte STCRADJPERCENT
            {
                get { return sTCRADJPERCENTField; }
                set { sTCRADJPERCENTField = value; }
            }

            /// <summary>
            /// ROUNDLIMIT must be a whole number from 0 to 255. For example, 1 loads, while 0.5
            /// makes the whole Deserialize call throw.
            /// </summary>
            public byte ROUNDLIMIT
            {
                get { return rOUNDLIMITField; }
                set { rOUNDLIMITField = value; }
            }

            /// <summary>
            /// RATEOFADDLVAT and RATEOFCESSONVAT are bytes: whole numbers from 0 to 255 only, with
            /// 0 when the element is absent.
            /// </summary>
            public byte RATEOFADDLVAT
            {
                get { return rATEOFADDLVATField; }
                set { rATEOFADDLVATField = value; }
            }

            public byte RATEOFCESSONVAT
            {
                get { return rATEOFCESSONVATField; }
                set { rATEOFCESSONVATField = value; }
            }

            /// <summary>
            /// VATTAXRATE is a decimal, so a rate like 12.5 in the XML is read as it is.
            /// </summary>
            public decimal VATTAXRATE
            {
                get { return vATTAXRATEField; }
                set { vATTAXRATEField = value; }
            }

            /// <summary>
            /// Quantities here are decimal values, so a count of 256 or more, or a fractional
            /// quantity, reads as it is.
            /// </summary>
            public decimal VATITEMQTY
            {
                get { return vATITEMQTYField; }
                set { vATITEMQTYField = value; }
            }

            /// <summary>
            /// PREVINVTOTALNUM is a byte, so its values range from 0 to 255. Text outside that
            /// range, or text with a fraction, fails the whole load.
            /// </summary>
            public byte PREVINVTOTALNUM
            {
                get { return pREVINVTOTALNUMField; }
                set { pREVINVTOTALNUMField = value; }
            }

            /// <summary>
            /// VATWCDEDUCTIONRATE is a byte and accepts whole numbers only. For example, 5 loads,
            /// but 5.5 does not.
            /// </summary>
            public byte VATWCDEDUCTIONRATE
            {
                get { return vATWCDEDUCTIONRATEField; }
                set { vATWCDEDUCTIONRATEField = value; }
            }

            /// <summary>
            /// GSTTAXRATE is a decimal too. For example, "18", "18.00" and "2.5" all parse.
            /// </summary>
            public decimal GSTTAXRATE
            {
                get { return gSTTAXRATEField; }
                set { gSTTAXRATEField = value; }
            }

            /// <summary>
            /// ORIGINVGOODSQTY is a decimal, so a quantity above 255 or with a fraction loads.
            /// </summary>
            public decimal ORIGINVGOODSQTY
            {
                get { return oRIGINVGOODSQTYField; }
                set { oRIGINVGOODSQTYField = value; }
            }

            /// <summary>
            /// CAPVATTAXRATE is a byte, so it follows the same whole-number range of 0 to 255 as
            /// the other byte rates rather than the decimal rules of VATTAXRATE and GSTTAXRATE.
            /// </summary>
            public byte CAPVATTAXRATE
            {
                get { return cAPVATTAXRATEField; }
                set { cAPVATTAXRATEField = value; }
            }

            /// <summary>
            /// The decimal is parsed with invariant rules: an optional leading minus, digits and
            /// one decimal point. For example, -1180.00 becomes -1180.00m and keeps its trailing
            /// zeros, while 1,180.00, an exponent or an empty element makes Deserialize throw. A
            /// missing element leaves 0.
            /// </summary>
            public decimal AMOUNT
            {
                get { return aMOUNTField; }
                set { aMOUNTField = value; }
            }

            /// <summary>
            /// Although it is an amount, this property is typed as object, so it is never parsed as
            /// a number. Callers must convert it themselves after checking its runtime type.
            /// </summary>
            public object FBTEXEMPTAMOUNT
            {
                get { return fBTEXEMPTAMOUNTField; }
                set { fBTEXEMPTAMOUNTField = value; }
            }

            public object VATASSESSABLEVALUE
            {
                get { return vATASSESSABLEVALUEField; }
                set { vATASSESSABLEVALUEField = value; }
            }

            public object VATWCCOSTOFLAND
            {
                get { return vATWCCOSTOFLANDField; }
                set { vATWCCOSTOFLANDField = value; }
            }

            public object VATWCDEDLABOURCHARGES
            {
                get { return vATWCDEDLABOURCHARGESField; }
                set { vATWCDEDLABOURCHARGESField = value; }
            }

            public object VATWCOTHERDEDUCTIONAMT
            {
                get { return vATWCOTHERDEDUCTIONAMTField; }
                set { vATWCOTHERDEDUCTIONAMTField = value; }
            }

            public object VATWCVALUEOFTAXFREEGOODS
            {
                get { return vATWCVALUEOFTAXFREEGOODSField; }
                set { vATWCVALUEOFTAXFREEGOODSField = value; }
            }

            public object VATWCOTHERCHARGES
            {
                get { return vATWCOTHERCHARGESField; }
                set { vATWCOTHERCHARGESField = value; }
            }

            public object VATWCSUBCONTRACTORAMT
            {
                get { return vATWCSUBCONTRACTORAMTField; }
                set { vATWCSUBCONTRACTORAMTField = value; }
            }

            public object PREVAMOUNT
            {
                get { return pREVAMOUNTField; }
                set { pREVAMOUNTField = value; }
            }

            public object PREVINVTOTALAMT
            {
                get { return pREVINVTOTALAMTField; }
                set { pREVINVTOTALAMTField = value; }
            }

            public object VATWCDEDUCTIONAMOUNT
            {
                get { return vATWCDEDUCTIONAMOUNTField; }
                set { vATWCDEDUCTIONAMOUNTField = value; }
            }

            public object ORIGINVGOODSVALUE
            {
                get { return oRIGINVGOODSVALUEField; }
                set { oRIGINVGOODSVALUEField = value; }
            }

            public object CENVATCAPTINPUTAMT
            {
                get { return cENVATCAPTINPUTAMTField; }
                set { cENVATCAPTINPUTAMTField = value; }
            }

            public object GSTASSESSABLEVALUE
            {
                get { return gSTASSESSABLEVALUEField; }
                set { gSTASSESSABLEVALUEField = value; }
            }

            /// <summary>
            /// IGSTLIABILITY, CGSTLIABILITY, SGSTLIABILITY and GSTCESSLIABILITY are all typed as
            /// object, so summing them needs an explicit conversion of each value first.
            /// </summary>
            public object IGSTLIABILITY
            {
                get { return iGSTLIABILITYField; }
                set { iGSTLIABILITYField = value; }
            }

            public object CGSTLIABILITY
            {
                get { return cGSTLIABILITYField; }
                set { cGSTLIABILITYField = value; }
            }

            public object SGSTLIABILITY
            {
                get { return sGSTLIABILITYField; }
                set { sGSTLIABILITYField = value; }
            }

            public object GSTCESSLIABILITY
            {
                get { return gSTCESSLIABILITYField; }
                set { gSTCESSLIABILITYField = value; }
            }

            public object GSTOVRDNASSESSABLEVALUE
            {
                get { return gSTOVRDNASSESSABLEVALUEField; }
                set { gSTOVRDNASSESSABLEVALUEField = value; }
            }

            public object GSTASSBLVALUE
            {
                get { return gSTASSBLVALUEField; }
                set { gSTASSBLVALUEField = value; }
            }

            public object ORIGINVGOODSTAXVALUE
            {
                get { return oRIGINVGOODSTAXVALUEField; }
                set { oRIGINVGOODSTAXVALUEField = value; }
            }

            public object VATWCESTABLISHMENTCOST
            {
                get { return vATWCESTABLISHMENTCOSTField; }
                set { vATWCESTABLISHMENTCOSTField = value; }
            }

            public object VATWCCONTRACTORPROFIT
            {
                get { return vATWCCONTRACTORPROFITField; }
                set { vATWCCONTRACTORPROFITField = value; }
            }

            public object VATWCPLANNINGDESIGNFEES
            {
                get { return vATWCPLANNINGDESIGNFEESField; }
                set { vATWCPLANNINGDESIGNFEESField = value; }
            }

            public object VATWCMACHINERYTOOLSCHARGES
            {
                get { return vATWCMACHINERYTOOLSCHARGESField; }
                set { vATWCMACHINERYTOOLSCHARGESField = value; }
            }

            public object VATWCCONSUMABLESCOST
            {
                get { return vATWCCONSUMABLESCOSTField; }
                set { vATWCCONSUMABLESCOSTField = value; }
            }

            /// <summary>
            /// VATEXPAMOUNT is text, so a value such as 1,180.00 loads without error here, unlike
            /// the decimal AMOUNT. Any arithmetic needs a parse by the caller.
            /// </summary>
            public string VATEXPAMOUNT
            {
                get { return vATEXPAMOUNTField; }
                set { vATEXPAMOUNTField = value; }
            }

            public object VATASSBLVALUE
            {
                get { return vATASSBLVALUEField; }
                set { vATASSBLVALUEField = value; }
            }

            public object VATACCEPTEDTAXAMT
            {
                get { return vATACCEPTEDTAXAMTField; }
                set { vATACCEPTEDTAXAMTField = value; }
            }

            public object VATACCEPTEDADDLTAXAMT
            {
                get { return vATACCEPTEDADDLTAXAMTField; }
                set { vATACCEPTEDADDLTAXAMTField = value; }
            }

            /// <summary>
            /// CASHRECEIVED is typed as object and holds the element content unconverted; it is
            /// null when the element is absent.
            /// </summary>
            public object CASHRECEIVED
            {
                get { return cASHRECEIVEDField; }
                set { cASHRECEIVEDField = value; }
            }

            public object CAPVATASSEABLEVALUE
            {
                get { return cAPVATASSEABLEVALUEField; }
                set { cAPVATASSEABLEVALUEField = value; }
            }

            public object CAPVATTAXVALUE
            {
                get { return cAPVATTAXVALUEField; }
                set { cAPVATTAXVALUEField = value; }
            }

            public object ORIGPURCHVALUE
            {
                get { return oRIGPURCHVALUEField; }
                set { oRIGPURCHVALUEField = value; }
            }

            /// <summary>
            /// SUPPLYMARGVAL, like the other value properties typed as object above it, is stored
            /// without numeric conversion and must be type-checked before use.
            /// </summary>
            public object SUPPLYMARGVAL
            {
                get { return sUPPLYMARGVALField; }
                set { sUPPLYMARGVALField = value; }
            }
        }
    }
}
