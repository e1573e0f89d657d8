/*
 * Maps an XML ENVELOPE document that carries a purchase voucher report onto nested C# objects for
 * XmlSerializer. ENVELOPE is the one nested type marked as an XML root. Reading descends from it
 * into HEADER and BODY, and BODY splits into DESC, which names the current company, and DATA, a
 * list of TALLYMESSAGE entries that each pair a COMPANY block with a VOUCHER. Most nested types
 * keep their values in private fields behind plain get/set properties, with no validation, shared
 * state or required call order. Whatever the serializer reads is stored unchanged. Element names
 * follow property names unless an attribute overrides them, so renaming a property changes which
 * XML it binds to.
 */
using System.Xml.Serialization;

namespace BusinessEntity.Reports.Purchase
{
    #region Class

    public partial class PurchaseVoucherReportResponse
    {
        /// <summary>
        /// The constructor is empty. The outer class has no fields here and serves as the container
        /// whose name qualifies every nested envelope type.
        /// </summary>
        public PurchaseVoucherReportResponse()
        {

        }

        /// <summary>
        /// XmlRoot sets an empty Namespace and IsNullable false. A serializer built for ENVELOPE
        /// therefore expects an unqualified ENVELOPE document element and never writes the root as
        /// xsi:nil. AnonymousType keeps the type from appearing as a named type in generated
        /// schemas. Serializable and DesignerCategory play no part in XmlSerializer's mapping.
        /// </summary>
        [System.Serializable]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
        public class ENVELOPE
        {

            /// <summary>
            /// Stays null when the document has no HEADER element, so callers must null-check it
            /// before reading VERSION or STATUS.
            /// </summary>
            private PurchaseVoucherReportResponse.ENVELOPEHEADER hEADERField;

            /// <summary>
            /// Stays null when BODY is missing, for example in a reply that carries only a header.
            /// Code that walks to DATA has to guard this first.
            /// </summary>
            private PurchaseVoucherReportResponse.ENVELOPEBODY bODYField;

            /// <summary>
            /// No XmlElement attribute is present, so the element name is exactly HEADER. XML names
            /// are case-sensitive, so an element spelled Header would not bind here and the
            /// property would stay null.
            /// </summary>
            public PurchaseVoucherReportResponse.ENVELOPEHEADER HEADER
            {
                get
                {
                    return this.hEADERField;
                }
                set
                {
                    this.hEADERField = value;
                }
            }

            /// <summary>
            /// On serialization this is written after HEADER, because XmlSerializer emits members
            /// in declaration order when no Order is given.
            /// </summary>
            public PurchaseVoucherReportResponse.ENVELOPEBODY BODY
            {
                get
                {
                    return this.bODYField;
                }
                set
                {
                    this.bODYField = value;
                }
            }
        }

        /// <summary>
        /// Both header values are bytes. Their element text must therefore be an integer from 0 to
        /// 255. Text such as 256, -1 or a non-numeric value makes deserialization throw instead of
        /// truncating.
        /// </summary>
        [System.Serializable]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class ENVELOPEHEADER
        {

            /// <summary>
            /// Defaults to 0 when the VERSION element is absent.
            /// </summary>
            private byte vERSIONField;

            /// <summary>
            /// A missing STATUS element leaves 0, which cannot be told apart from an explicit 0 in
            /// the reply. Code that branches on STATUS should keep this in mind.
            /// </summary>
            private byte sTATUSField;

            /// <summary>
            /// Bound to the VERSION child element by name. The byte type limits it to 0 to 255.
            /// </summary>
            public byte VERSION
            {
                get
                {
                    return this.vERSIONField;
                }
                set
                {
                    this.vERSIONField = value;
                }
            }

            /// <summary>
            /// Bound to the STATUS child element. The same byte limit applies, so a status code
            /// above 255 cannot be represented.
            /// </summary>
            public byte STATUS
            {
                get
                {
                    return this.sTATUSField;
                }
                set
                {
                    this.sTATUSField = value;
                }
            }
        }

        /// <summary>
        /// Divides the body into DESC, which describes the report context, and DATA, which holds
        /// the returned messages as an array.
        /// </summary>
        [System.Serializable]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class ENVELOPEBODY
        {

            /// <summary>
            /// Null when the body has no DESC element.
            /// </summary>
            private PurchaseVoucherReportResponse.ENVELOPEBODYDESC dESCField;

            /// <summary>
            /// Null when DATA is absent. A DATA element that is present but has no children
            /// produces a zero-length array, so consumers should handle both null and empty.
            /// </summary>
            private PurchaseVoucherReportResponse.ENVELOPEBODYTALLYMESSAGE[] dATAField;

            /// <summary>
            /// Bound to the DESC child element by name.
            /// </summary>
            public PurchaseVoucherReportResponse.ENVELOPEBODYDESC DESC
            {
                get
                {
                    return this.dESCField;
                }
                set
                {
                    this.dESCField = value;
                }
            }

            /// <summary>
            /// XmlArrayItem treats DATA as a wrapper element whose TALLYMESSAGE children become
            /// array entries in document order. For example, a DATA element with three TALLYMESSAGE
            /// children yields an array of length 3. Children with any other name are skipped as
            /// unknown elements. With IsNullable false, null entries are left out on write rather
            /// than emitted as nil elements.
            /// </summary>
            [System.Xml.Serialization.XmlArrayItemAttribute("TALLYMESSAGE", IsNullable = false)]
            public PurchaseVoucherReportResponse.ENVELOPEBODYTALLYMESSAGE[] DATA
            {
                get
                {
                    return this.dATAField;
                }
                set
                {
                    this.dATAField = value;
                }
            }
        }

        /// <summary>
        /// Holds only the STATICVARIABLES block. It exists to mirror the DESC nesting level of the
        /// XML.
        /// </summary>
        [System.Serializable]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class ENVELOPEBODYDESC
        {

            /// <summary>
            /// Null when DESC contains no STATICVARIABLES element, which also makes
            /// SVCURRENTCOMPANY unreachable.
            /// </summary>
            private PurchaseVoucherReportResponse.ENVELOPEBODYDESCSTATICVARIABLES sTATICVARIABLESField;

            /// <summary>
            /// Bound to the STATICVARIABLES child element by name.
            /// </summary>
            public PurchaseVoucherReportResponse.ENVELOPEBODYDESCSTATICVARIABLES STATICVARIABLES
            {
                get
                {
                    return this.sTATICVARIABLESField;
                }
                set
                {
                    this.sTATICVARIABLESField = value;
                }
            }
        }

        /// <summary>
        /// Carries one string value read from the SVCURRENTCOMPANY element.
        /// </summary>
        [System.Serializable]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class ENVELOPEBODYDESCSTATICVARIABLES
        {

            /// <summary>
            /// Null when the element is missing. It is an empty string when the element is present
            /// but has no text.
            /// </summary>
            private string sVCURRENTCOMPANYField;

            /// <summary>
            /// The text is stored as read, with no trimming or lookup against COMPANY blocks in
            /// DATA.
            /// </summary>
            public string SVCURRENTCOMPANY
            {
                get
                {
                    return this.sVCURRENTCOMPANYField;
                }
                set
                {
                    this.sVCURRENTCOMPANYField = value;
                }
            }
        }

        /// <summary>
        /// One entry of the DATA array. A message can carry a COMPANY block, a VOUCHER, or both.
        /// Whichever element is missing leaves its property null, so each entry needs its own null
        /// checks.
        /// </summary>
        [System.Serializable]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class ENVELOPEBODYTALLYMESSAGE
        {

            /// <summary>
            /// Null for messages that carry no COMPANY element.
            /// </summary>
            private PurchaseVoucherReportResponse.ENVELOPEBODYTALLYMESSAGECOMPANY cOMPANYField;

            /// <summary>
            /// Null for messages that carry no VOUCHER element. The VOUCHER type is declared
            /// partial and carries none of the serialization attributes its sibling types use.
            /// </summary>
            private PurchaseVoucherReportResponse.ENVELOPEBODYTALLYMESSAGEVOUCHER vOUCHERField;

            /// <summary>
            /// Bound to the COMPANY child element of TALLYMESSAGE.
            /// </summary>
            public PurchaseVoucherReportResponse.ENVELOPEBODYTALLYMESSAGECOMPANY COMPANY
            {
                get
                {
                    return this.cOMPANYField;
                }
                set
                {
                    this.cOMPANYField = value;
                }
            }

            /// <summary>
            /// Bound to the VOUCHER child element. Its contents are held in the large field set
            /// declared further down.
            /// </summary>
            public PurchaseVoucherReportResponse.ENVELOPEBODYTALLYMESSAGEVOUCHER VOUCHER
            {
                get
                {
                    return this.vOUCHERField;
                }
                set
                {
                    this.vOUCHERField = value;
                }
            }
        }

        /// <summary>
        /// Wraps the remote company details under a single child element.
        /// </summary>
        [System.Serializable]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class ENVELOPEBODYTALLYMESSAGECOMPANY
        {

            /// <summary>
            /// Declared as a single object rather than an array, so the model holds one
            /// REMOTECMPINFO.LIST per COMPANY.
            /// </summary>
            private PurchaseVoucherReportResponse.ENVELOPEBODYTALLYMESSAGECOMPANYREMOTECMPINFOLIST rEMOTECMPINFOLISTField;

            /// <summary>
            /// XmlElement supplies the real element name because the dot in REMOTECMPINFO.LIST
            /// cannot appear in a C# identifier. Renaming the property leaves the binding intact,
            /// but changing this string breaks it.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("REMOTECMPINFO.LIST")]
            public PurchaseVoucherReportResponse.ENVELOPEBODYTALLYMESSAGECOMPANYREMOTECMPINFOLIST REMOTECMPINFOLIST
            {
                get
                {
                    return this.rEMOTECMPINFOLISTField;
                }
                set
                {
                    this.rEMOTECMPINFOLISTField = value;
                }
            }
        }

        /// <summary>
        /// Groups three child-element strings with one attribute, MERGE, that is read from the
        /// start tag of REMOTECMPINFO.LIST.
        /// </summary>
        [System.Serializable]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class ENVELOPEBODYTALLYMESSAGECOMPANYREMOTECMPINFOLIST
        {

            /// <summary>
            /// Null when NAME is absent. It is an empty string when the NAME element is empty.
            /// </summary>
            private string nAMEField;

            /// <summary>
            /// Filled from REMOTECMPNAME as raw text. Nothing here compares it with NAME.
            /// </summary>
            private string rEMOTECMPNAMEField;

            /// <summary>
            /// Filled from REMOTECMPSTATE as raw text.
            /// </summary>
            private string rEMOTECMPSTATEField;

            /// <summary>
            /// Null when the MERGE attribute is missing from the start tag.
            /// </summary>
            private string mERGEField;

            /// <summary>
            /// Bound to the NAME child element by name.
            /// </summary>
            public string NAME
            {
                get
                {
                    return this.nAMEField;
                }
                set
                {
                    this.nAMEField = value;
                }
            }

            /// <summary>
            /// Bound to the REMOTECMPNAME child element.
            /// </summary>
            public string REMOTECMPNAME
            {
                get
                {
                    return this.rEMOTECMPNAMEField;
                }
                set
                {
                    this.rEMOTECMPNAMEField = value;
                }
            }

            /// <summary>
            /// Bound to the REMOTECMPSTATE child element.
            /// </summary>
            public string REMOTECMPSTATE
            {
                get
                {
                    return this.rEMOTECMPSTATEField;
                }
                set
                {
                    this.rEMOTECMPSTATEField = value;
                }
            }

            /// <summary>
            /// XmlAttribute makes MERGE come from an attribute on the REMOTECMPINFO.LIST tag rather
            /// than from a child element. A child element named MERGE would not bind to this
            /// property. The value stays a string, so no conversion to bool takes place.
            /// </summary>
            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string MERGE
            {
                get
                {
                    return this.mERGEField;
                }
                set
                {
                    this.mERGEField = value;
                }
            }
        }

        public partial class ENVELOPEBODYTALLYMESSAGEVOUCHER
        {

            /// <summary>
            /// Unlike most voucher values, which are plain object, this field and the next two use
            /// dedicated nested list types.
            /// </summary>
            private PurchaseVoucherReportResponse.ENVELOPEBODYTALLYMESSAGEVOUCHERADDRESSLIST aDDRESSLISTField;

            /// <summary>
            /// Typed field for the buyer address list, separate from the general address list
            /// above.
            /// </summary>
            private PurchaseVoucherReportResponse.ENVELOPEBODYTALLYMESSAGEVOUCHERBASICBUYERADDRESSLIST bASICBUYERADDRESSLISTField;

            /// <summary>
            /// Typed field for the old audit entry id list.
            /// </summary>
            private PurchaseVoucherReportResponse.ENVELOPEBODYTALLYMESSAGEVOUCHEROLDAUDITENTRYIDSLIST oLDAUDITENTRYIDSLISTField;

            /// <summary>
            /// Declared as object, so it carries no fixed type. Readers must check the runtime type
            /// before treating it as text or a date. The same applies to every object field in this
            /// class.
            /// </summary>
            private object aCTIVETOField;

            private object aLTEREDONField;

            /// <summary>
            /// Held as uint, so DATE must be an unsigned whole number from 0 to 4294967295. Any
            /// separator, sign or letter cannot be represented in this type. An unset value reads
            /// as 0.
            /// </summary>
            private uint dATEField;

            private object lUTDATEOFISSUEField;

            private object lUTEXPIRYDATEField;

            private object bONDDATEOFISSUEField;

            private object bONDEXPIRYDATEField;

            private object tAXCHEQUEDATEField;

            private object tAXCHALLANDATEField;

            private object rECONCILATIONDATEField;

            private object fORM16ISSUEDATEField;

            private object cSTFORMISSUEDATEField;

            private object cSTFORMRECVDATEField;

            private object cERTIFICATEDATEField;

            private object fBTFROMDATEField;

            private object fBTTODATEField;

            private object rETURNINVOICEDATEField;

            private object aGGREMENTORDERDATEField;

            private object gOODSRCPTDATEField;

            private object bILLOFENTRYDATEField;

            private object lORRYRECPTDATEField;

            private object tRANSSALELANDINGDATEField;

            private object tRANSBUYERLANDINGDATEField;

            private object cREDITLETTERDATEField;

            private object aIRWAYBILLDATEField;

            private object sHIPPINGBILLDATEField;

            private object vATORDERDATEField;

            private object iNVDELIVERYDATEField;

            private object rEFERENCEDATEField;

            private object bILLOFLADINGDATEField;

            private object vATDEPOSITDATEField;

            private object vATDOCUMENTDATEField;

            private object vATCHALLANDATEField;

            private object eCDATEField;

            private object vATTDSDATEField;

            private object vATPARTYTRANSRETURNDATEField;

            private object aDJFROMDATEField;

            private object aDJTODATEField;

            private object vATDDCHEQUEDATEField;

            private object tAXPAYPERIODFROMDATEField;

            private object tAXPAYPERIODTODATEField;

            private object sTTAXCHALLANDATEField;

            private object gSTCHALLANDATEField;

            private object gSTCHALLANEXPIRYDATEField;

            private object aDJPARTYINVOICEDATEField;

            private object aDJPARTYPAYMENTDATEField;

            private object pARTYORDERDATEField;

            private object aDVANCERECEIPTDATEField;

            private object rEFUNDVOUCHERDATEField;

            private object vATSUBMISSIONDATEField;

            private object pARTYINVDATEField;

            private object iNSPDOCDATEField;

            private object vATCANCINVDATEField;

            private object vATGOODSRECEIPTDATEField;

            private object vATCSTE1DATEField;

            private object dISPATCHDATEField;

            private object aUDITEDONField;

            /// <summary>
            /// GUID is held as a string, so its text is never parsed or checked against a GUID
            /// format.
            /// </summary>
            private string gUIDField;

            /// <summary>
            /// State name kept as free text. Comparisons depend on exact spelling.
            /// </summary>
            private string sTATENAMEField;

            /// <summary>
            /// GST registration type is kept as its text value rather than as an enum.
            /// </summary>
            private string gSTREGISTRATIONTYPEField;

            private string vATDEALERTYPEField;

            private object pRICELEVELField;

            private object tDSNATUREOFPAYMENTField;

            private object aUTOCOSTLEVELField;

            private object nARRATIONField;

            private object rEQUESTORRULEField;

            private object aLTEREDBYField;

            private string cOUNTRYOFRESIDENCEField;

            private object iMPORTEREXPORTERCODEField;

            /// <summary>
            /// Party GSTIN is a string, so any leading zeros and letters in the value are kept
            /// intact.
            /// </summary>
            private string pARTYGSTINField;

            private object nATUREOFPurchaseField;

            private object eXCISENOTIFICATIONNOField;

            private object lUTNUMBERField;

            private object bONDNUMBERField;

            private object aUTHORITYNAMEField;

            private object aUTHORITYADDRESSField;

            private object tAXUNITNAMEField;

            private object eXCISEUNITNAMEField;

            private object cLASSNAMEField;

            private object pOSCARDLEDGERField;

            private object pOSCASHLEDGERField;

            private object pOSGIFTLEDGERField;

            private object pOSCHEQUELEDGERField;

            private object eXCISECLASSIFICATIONNAMEField;

            private object tDSSECTIONNOField;

            private object tDSDEDNSTATUSField;

            private object tAXBANKCHALLANNUMBERField;

            private object tAXCHALLANBSRCODEField;

            private object tAXCHEQUENUMBERField;

            private object tAXBANKNAMEField;

            private object tAXBANKBRANCHNAMEField;

            /// <summary>
            /// Party name is a string, unlike many neighbouring fields declared as object.
            /// </summary>
            private string pARTYNAMEField;

            private string vOUCHERTYPENAMEField;

            private string rEFERENCEField;

            /// <summary>
            /// Voucher number is a string, so values with prefixes or separators fit. A numeric
            /// type could not hold those.
            /// </summary>
            private string vOUCHERNUMBERField;

            /// <summary>
            /// Party ledger name is text. Nothing here ties it to PARTYNAME or BASICBASEPARTYNAME.
            /// </summary>
            private string pARTYLEDGERNAMEField;

            private string bASICBASEPARTYNAMEField;

            private object bASICVOUCHERCHEQUENAMEField;

            private object bASICVOUCHERCROSSCOMMENTField;

            private object eXCHGCURRENCYNAMEField;

            private object sERIALMASTERField;

            private object sERIALNUMBERField;

            private object sTATADJUSTMENTTYPEField;

            private object sTATPAYMENTTYPEField;

            private object cONSIGNEEIECODEField;

            private object sUPPLIERIECODEField;

            private object aRESERIALMASTERField;

            private object aRESERIALNUMBERField;

            private object sUMAUTOVCHNUMField;

            private object tAXBANKACCOUNTNUMBERField;

            private object cSTFORMISSUETYPEField;

            private object cSTFORMISSUENUMBERField;

            private object cSTFORMRECVTYPEField;

            private object cSTFORMRECVNUMBERField;

            private object cONSIGNEECSTNUMBERField;

            private object bUYERSCSTNUMBERField;

            private object cSTFORMISSUESERIESNUMField;

            private object cSTFORMRECVSERIESNUMField;

            private object eXCISETREASURYNUMBERField;

            private object eXCISETREASURYNAMEField;

            private object cERTIFICATETYPEField;

            private object cERTIFICATENUMBERField;

            private object aREFORMTYPEField;

            private object dESTINATIONTAXUNITField;

            private string fBTPAYMENTTYPEField;

            private object pOSCARDNUMBERField;

            private object pOSCHEQUENUMBERField;

            private object pOSCHEQUEBANKNAMEField;

            private object tAXADJUSTMENTField;

            private object cHALLANTYPEField;

            private object cHEQUEDEPOSITORNAMEField;

            private object eXCISENOTIFICATIONSERIALNOField;

            /// <summary>
            /// Persisted view name is kept as plain text.
            /// </summary>
            private string pERSISTEDVIEWField;

            private object eXCISETARIFFTYPEField;

            private object cONSIGNEELBTREGNNOField;

            private object cONSIGNEELBTZONEField;

            private object sUPPLIERLBTREGNNOField;

            private object sUPPLIERLBTZONEField;

            private object lBTMAPPEDCATEGORYField;

            private object lBTMAPPEDZONEField;

            private object lBTNATUREOFLIABILITYField;

            private object cASHPARTYPANField;

            private object cASHPARTYDEDTYPEField;

            private object vCHTAXTYPEField;

            private object pURPOSEOFPURCHASEField;

            private object pOINTOFTRANSACTIONField;

            private object tRANSPORTERNAMEField;

            private object tRANSPORTMODEField;

            private object aGGREMENTORDERNOField;

            private object fOREIGNSELLERNAMEField;

            private object eXPORTERCOUNTRYField;

            private object bILLOFENTRYNOField;

            private object gOODSVEHICLENUMBERField;

            private object sHIPNAMEField;

            private object sHIPAGENTNAMEField;

            private object cLEARINGAGENTNAMEField;

            private object lORRYRECPTNOField;

            private object cARRIERNAMEField;

            private object cREDITLETTERREFField;

            private object aIRWAYBILLNOField;

            private object sHIPPINGBILLNOField;

            private object fWDAGENTNAMEField;

            private object vATORDERNOField;

            private object vATSELLERTINField;

            private object tRANSSOURCEPLACEField;

            private object tRANSCATEGORYField;

            private object vATDOCUMENTTYPEField;

            private object vATTRANSBILLQTYField;

            private object vATTRANSBILLNOField;

            private object bILLOFLADINGNOField;

            private object vATPAIDAGAINSTField;

            private object vATBANKNAMEField;

            private object vATBANKBRANCHField;

            private object vATDDCHEQUENOField;

            private object vATADJUSTMENTTYPEField;

            private object vATFORMSTATUSField;

            private object vATDOCUMENTNUMBERField;

            private object vATSOURCESTATEField;

            private object vATDESTINATIONSTATEField;

            private object vATDESTINATIONPLACEField;

            private object vATPARTYORGTYPEField;

            private object vATPARTYTYPEField;

            private object vATCHALLANNUMBERField;

            private object vATDESIGOFPURCHASERField;

            private object vATPURCHASERCPTTYPEField;

            private object vATGOODSRCPTNOField;

            private object vATPARTYORGNAMEField;

            private object aIRPORTNAMEField;

            private object tDNOFAWARDERField;

            private object eCNUMBERField;

            private object eCISSUINGAUTHORITYField;

            private object cONTRACTORTINField;

            private object vATTDSBARCODEField;

            private object vATPYMTMODEOFDEPOSITField;

            private object vATPYMTTAXDESCField;

            private object vATBANKACCNUMBERField;

            private object vATBRANCHCODEField;

            private object vATTRANSSOURCEField;

            private object vATPARTYTRANSRETURNNUMBERField;

            private object vATADJADDLDETAILSField;

            private object vATBRANCHNAMEField;

            private object pRIORITYSTATECONFLICTField;

            private object eICHECKPOSTField;

            private object pORTNAMEField;

            private object pORTCODEField;

            private object vATEFORMAPPLICABLEField;

            private object vATEFORMAPPLICABLENOField;

            private object vATINCOURSEOFField;

            private object vATDISPATCHTIMEField;

            private object vATTRANSPORTERADDRESSField;

            private object vATCONTRACTEETDNField;

            private object vATCONTRACTEEDISTRICTField;

            private object vATCONTRACTEENAMEField;

            private object cONSUMERIDENTIFICATIONNUMBERField;

            private object sTTVCHRHANDLEField;

            private object sRVTREGNUMBERField;

            private object tAXPAYMENTTYPEField;

            private object sTTAXBANKCHALLANNUMBERField;

            private object tYPEOFEXCISEVOUCHERField;

            private object gSTBANKNAMEField;

            private object gSTBANKACCOUNTNUMBERField;

            private object gSTBANKACCOUNTTYPEField;

            private object gSTBANKACCOUNTHOLDERField;

            private object gSTBANKBRANCHADDRESSField;

            private object gSTBANKIFSCCODEField;

            private object gSTBANKMICRCODEField;

            private object gSTDEBITDOCNUMBERField;

            private object gSTPYMTMODEOFDEPOSITField;

            private object gSTBANKBRANCHNAMEField;

            private object gSTINSTRUMENTNUMBERField;

            private object gSTCHALLANNUMBERField;

            private object gSTCPINNUMBERField;

            private object gSTCINNUMBERField;

            private object aDJPARTYGSTINField;

            private object aDJPARTYINVOICENOField;

            private object gSTMERCHANTIDField;

            private object pARTYORDERNOField;

            private object gSTITCREVERSALDETAILSField;

            private object gSTNATUREOFRETURNField;

            private object gSTITCDOCUMENTTYPEField;

            private object gSTADDITIONALDETAILSField;

            private object gSTACTIVITYSTATUSField;

            private object gSTRECONSTATUSField;

            private object gSTREASONFORREJECTIONField;

            /// <summary>
            /// Place of supply is a string, while PLACEOFSUPPLYSTATE and PLACEOFSUPPLYCOUNTRY
            /// further down are object.
            /// </summary>
            private string pLACEOFSUPPLYField;

            private object aDVANCERECEIPTNUMBERField;

            private object rEFUNDVOUCHERNUMBERField;

            private object uRDORIGINALSALEVALUEField;

            private object vCHTAXUNITField;

            /// <summary>
            /// Consignee GSTIN is held as text, the same way as PARTYGSTIN.
            /// </summary>
            private string cONSIGNEEGSTINField;

            private object bASICSHIPPEDBYField;

            private object bASICDESTINATIONCOUNTRYField;

            /// <summary>
            /// Buyer name is one of the few BASIC-prefixed values typed as string. The rest are
            /// object.
            /// </summary>
            private string bASICBUYERNAMEField;

            private object bASICPLACEOFRECEIPTField;

            private object bASICSHIPDOCUMENTNOField;

            private object bASICPORTOFLOADINGField;

            private object bASICPORTOFDISCHARGEField;

            private object bASICFINALDESTINATIONField;

            private object bASICORDERREFField;

            private object bASICSHIPVESSELNOField;

            private object bASICBUYERSPurchaseTAXNOField;

            private object bASICDUEDATEOFPYMTField;

            private object bASICSERIALNUMINPLAField;

            /// <summary>
            /// Invoice date-time is held as a string, unlike DATE. Its text is kept as received
            /// with no parsing or range limit.
            /// </summary>
            private string bASICDATETIMEOFINVOICEField;

            /// <summary>
            /// Removal date-time uses the same string handling as the invoice date-time above.
            /// </summary>
            private string bASICDATETIMEOFREMOVALField;

            private object bUYERADDRESSTYPEField;

            private object pARTYADDRESSTYPEField;

            private object mFGRADDRESSTYPEField;

            private object tRANSPORTERADDRROOMField;

            private object tRANSPORTERADDRBLDGField;

            private object tRANSPORTERADDRROADField;

            private object tRANSPORTERADDRAREAField;

            private object tRANSPORTERADDRTOWNField;

            private object tRANSPORTERADDRDISTField;

            private object tRANSPORTERADDRSTATEField;

            private object tRANSPORTERADDRPINCODEField;

            private object tRANSPORTERADDRPHONEField;

            private object tRANSPORTERADDRFAXField;

            private object tRANSPORTERVEHICLE2Field;

            private object tRANSPORTLOCALTINField;

            private object vATCFORMISSUESTATEField;

            private object pLACEOFSUPPLYSTATEField;

            private object pLACEOFSUPPLYCOUNTRYField;

            private object eMIRATEPOSField;

            private object vCHGSTCLASSField;

            private object cOSTCENTRENAMEField;

            private object aDDITIONALNARRATIONField;

            private object pARTYINVNOField;

            private object iNSPDOCNOField;

            private object sETTLEMENTTYPEField;

            private object vOUCHERTIMEField;

            private object hOLDREFERENCEField;

            private object vATCANCINVNOField;

            private object vATCANCPURCTINField;

            private object vATCANCPURCNAMEField;

            private object vATTYPEOFDEVICEField;

            private object vATBRIEFDESCRIPTIONField;

            private object vATDEVICENOField;

            private object bUYERPINNUMBERField;

            private object vATEXPORTENTRYNOField;

            private object cONSIGNEEPINNUMBERField;

            private object vATEXEMPTCERTIFICATENOField;

            private object vATVEHICLENUMBERField;

            private object vATGOODSRECEIPTNUMBERField;

            private object vATMOBILENUMBERField;

            private object vATCSTE1SERIESNOField;

            private object vATCSTE1SERIALNOField;

            private object vATPERMITFORMField;

            private object vATCERTIFICATENOField;

            private object cONSIGNEECIRCLEField;

            private object cONSIGNEECITYField;

            /// <summary>
            /// Consignee state name is typed string, while the other consignee fields nearby are
            /// object.
            /// </summary>
            private string cONSIGNEESTATENAMEField;

            private object cONSIGNEEPINCODEField;

            private object cONSIGNEEMOBILENUMBERField;

            private object cONSIGNEEOTHERSField;

            private object cONSIGNEEMAILField;

            private object dELIVERYCITYField;

            private object dELIVERYPINCODEField;

            private object dELIVERYOTHERSField;

            private object dELIVERYSTATEField;

            private object dISPATCHCITYField;

            private object dISPATCHPINCODEField;

            private object dESTINATIONPERMITNUMBERField;

            private object eNTRYCHECKPOSTLOCATIONField;

            private object eXITCHECKPOSTLOCATIONField;

            private object vATTDSDEDUCTORNAMEField;

            /// <summary>
            /// Entered-by is stored as text. Nothing in this class checks it.
            /// </summary>
            private string eNTEREDBYField;

            private string vOUCHERTYPEORIGNAMEField;

            /// <summary>
            /// From here to ISDECLAREDTOCUSTOMS, the yes/no style values are strings rather than
            /// bool. Their text stays exactly as received, so comparisons must match that text, and
            /// no true/false conversion happens here.
            /// </summary>
            private string dIFFACTUALQTYField;

            private string iSMSTFROMSYNCField;

            private string aSORIGINALField;

            private string aUDITEDField;

            private string fORJOBCOSTINGField;

            private string iSOPTIONALField;

            /// <summary>
            /// EFFECTIVEDATE shares DATE's uint handling. It takes unsigned whole numbers up to
            /// 4294967295 and reads as 0 when unset.
            /// </summary>
            private uint eFFECTIVEDATEField;

            private string uSEFOREXCISEField;

            private string iSFORJOBWORKINField;

            private string aLLOWCONSUMPTIONField;

            private string uSEFORINTERESTField;

            private string uSEFORGAINLOSSField;

            private string uSEFORGODOWNTRANSFERField;

            private string uSEFORCOMPOUNDField;

            private string uSEFORSERVICETAXField;

            private string iSEXCISEVOUCHERField;

            private string eXCISETAXOVERRIDEField;

            private string uSEFORTAXUNITTRANSFERField;

            private string iGNOREPOSVALIDATIONField;

            private string eXCISEOPENINGField;

            private string uSEFORFINALPRODUCTIONField;

            private string iSTDSOVERRIDDENField;

            private string iSTCSOVERRIDDENField;

            private string iSTDSTCSCASHVCHField;

            private string iNCLUDEADVPYMTVCHField;

            private string iSSUBWORKSCONTRACTField;

            private string iSVATOVERRIDDENField;

            private string iGNOREORIGVCHDATEField;

            private string iSVATPAIDATCUSTOMSField;

            /// <summary>
            /// This is the last of the string flag fields that begin at DIFFACTUALQTY.
            /// </summary>
            private string iSDECLAREDTOCUSTOMSField;

            /// <summary>
            /// As uint, this takes 0 to 4294967295. A larger id in the reply fails deserialization
            /// rather than wrapping.
            /// </summary>

            /// <summary>
            /// Same uint range limit as ALTERID.
            /// </summary>












            private object gSTEWAYCONSIGNORADDRESSLISTField;

            /// <summary>
            /// The consignee e-way address list is object-typed like its consignor counterpart.
            /// Unlike ADDRESSLIST, it has no dedicated list type.
            /// </summary>
            private object gSTEWAYCONSIGNEEADDRESSLISTField;

            /// <summary>
            /// The temporary GST rate detail list is also untyped object.
            /// </summary>
            private object tEMPGSTRATEDETAILSLISTField;

            /// <summary>
            /// REMOTEID is a string, so its length and characters are not limited the way the uint
            /// fields are.
            /// </summary>
            private string rEMOTEIDField;

            /// <summary>
            /// The voucher key is held as text with no numeric conversion.
            /// </summary>
            private string vCHKEYField;

            /// <summary>
            /// The voucher type is text. It sits alongside VOUCHERTYPENAME and VOUCHERTYPEORIGNAME
            /// with nothing here linking the three.
            /// </summary>
            private string vCHTYPEField;

            /// <summary>
            /// The action value is kept as raw text. Nothing in this class interprets it.
            /// </summary>
            private string aCTIONField;

            /// <summary>
            /// The object view value is kept as raw text, in the same way as PERSISTEDVIEW.
            /// </summary>
            private string oBJVIEWField;
        }
    }
    #endregion
}
