/*
 * Maps an ENVELOPE XML document, holding a header and a body of voucher messages, onto nested
 * classes so that XmlSerializer can turn the document into objects and back. Data flows down from
 * ENVELOPE, the only class here marked as an XML root. HEADER carries two byte values, and BODY
 * carries a DESC block naming the current company plus a DATA array of TALLYMESSAGE entries. Each
 * entry may hold a COMPANY block, whose REMOTECMPINFO.LIST element gives remote company details,
 * and a VOUCHER block backed by a partial class with a long set of private fields of mixed types.
 * The classes share no state and need no call order: each object holds what is read for its
 * element, and absent elements leave their members at null or zero.
 */
namespace BusinessEntity.Reports.Sales
{
    public partial class SalesVoucherReportResponse
    {
        /// <summary>
        /// The outer class declares no fields of its own here, so a new instance starts empty. The
        /// mapped types are nested inside it and are reached as SalesVoucherReportResponse.ENVELOPE
        /// and so on. ENVELOPE is the one of them carrying XmlRoot.
        /// </summary>
        public SalesVoucherReportResponse() { }

        /// <summary>
        /// XmlRoot with an empty Namespace makes the serializer expect and write a root element
        /// named ENVELOPE in no XML namespace. A root with another name or with a namespace makes
        /// Deserialize throw InvalidOperationException. AnonymousType keeps the class from
        /// appearing as a named type in a generated schema. IsNullable = false means a null root is
        /// not written with an xsi:nil marker. Serializable and DesignerCategory affect only
        /// runtime binary serialization and design-time tooling, not the XML mapping.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
        [System.Serializable()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class ENVELOPE
        {
            /// <summary>
            /// Stays null when the input has no HEADER element, so readers must check it before
            /// touching VERSION or STATUS.
            /// </summary>
            private ENVELOPEHEADER hEADERField;

            /// <summary>
            /// Stays null when BODY is missing. An empty BODY element instead yields an object
            /// whose DESC and DATA are both null.
            /// </summary>
            private ENVELOPEBODY bODYField;

            /// <summary>
            /// Mapped to a child element named HEADER, taken from the property name since no
            /// XmlElement attribute renames it. The setter is needed because XmlSerializer only
            /// fills public properties it can both read and write.
            /// </summary>
            public ENVELOPEHEADER HEADER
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
            /// The same naming rule gives the BODY child element. Assigning a new value replaces
            /// the whole body, including every message in DATA.
            /// </summary>
            public ENVELOPEBODY BODY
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
        /// Has no constructor of its own. The implicit public parameterless one is what
        /// XmlSerializer uses to create it while reading HEADER.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.Serializable()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class ENVELOPEHEADER
        {
            /// <summary>
            /// Parsed as an unsigned byte, so the element text must be a whole number from 0 to
            /// 255. For example, "1" gives 1, while "256", "-1" or "1.0" make Deserialize throw
            /// InvalidOperationException. A missing VERSION element leaves 0, which cannot be told
            /// apart from an explicit 0.
            /// </summary>
            private byte vERSIONField;

            /// <summary>
            /// Follows the same byte rules as VERSION: whole numbers from 0 to 255 only, and 0 when
            /// the element is absent.
            /// </summary>
            private byte sTATUSField;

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
        /// Groups the descriptive block and the list of messages. Neither member is required; the
        /// serializer fills whichever of DESC and DATA appears in the input.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.Serializable()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class ENVELOPEBODY
        {
            private ENVELOPEBODYDESC dESCField;

            /// <summary>
            /// Filled with an array built from the TALLYMESSAGE children in document order. A
            /// missing DATA element leaves it null, while a DATA element with no children yields an
            /// empty array. Loops over it therefore need a null check.
            /// </summary>
            private ENVELOPEBODYTALLYMESSAGE[] dATAField;

            /// <summary>
            /// Bound to a DESC child element and left null when BODY has none.
            /// </summary>
            public ENVELOPEBODYDESC DESC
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
            /// XmlArrayItem makes DATA a wrapper element in which each TALLYMESSAGE child becomes
            /// one array entry. For example, DATA holding two TALLYMESSAGE elements and one element
            /// with another name gives an array of length 2, with the other element skipped as
            /// unknown. IsNullable = false means a null entry is written without an xsi:nil marker.
            /// </summary>
            [System.Xml.Serialization.XmlArrayItemAttribute("TALLYMESSAGE", IsNullable = false)]
            public ENVELOPEBODYTALLYMESSAGE[] DATA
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
        /// Wraps only STATICVARIABLES. The XML nests that block one level below DESC, and in this
        /// mapping each XML level needs its own class.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.Serializable()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class ENVELOPEBODYDESC
        {
            private ENVELOPEBODYDESCSTATICVARIABLES sTATICVARIABLESField;

            /// <summary>
            /// Bound to a STATICVARIABLES child of DESC, and null when DESC has no such child.
            /// </summary>
            public ENVELOPEBODYDESCSTATICVARIABLES STATICVARIABLES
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

        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.Serializable()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class ENVELOPEBODYDESCSTATICVARIABLES
        {
            /// <summary>
            /// Read as plain text with no validation. An empty SVCURRENTCOMPANY element gives an
            /// empty string, and a missing one leaves null.
            /// </summary>
            private string sVCURRENTCOMPANYField;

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
        /// One entry of DATA. COMPANY and VOUCHER are independent: an entry can carry either, both
        /// or neither, and each absent one stays null, so code walking DATA has to check both.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.Serializable()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class ENVELOPEBODYTALLYMESSAGE
        {
            private ENVELOPEBODYTALLYMESSAGECOMPANY cOMPANYField;

            private ENVELOPEBODYTALLYMESSAGEVOUCHER vOUCHERField;

            /// <summary>
            /// Bound to a COMPANY child element of the message.
            /// </summary>
            public ENVELOPEBODYTALLYMESSAGECOMPANY COMPANY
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
            /// Bound to a VOUCHER child element, and read into the partial class with the long
            /// field list below.
            /// </summary>
            public ENVELOPEBODYTALLYMESSAGEVOUCHER VOUCHER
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
        /// Holds only the remote company information block of a message, and is null in a message
        /// without a COMPANY element.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.Serializable()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class ENVELOPEBODYTALLYMESSAGECOMPANY
        {
            private ENVELOPEBODYTALLYMESSAGECOMPANYREMOTECMPINFOLIST rEMOTECMPINFOLISTField;

            /// <summary>
            /// XmlElement supplies the XML name REMOTECMPINFO.LIST, because a dot cannot appear in
            /// a C# identifier. Without this attribute the serializer would look for an element
            /// named REMOTECMPINFOLIST and leave the property null.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("REMOTECMPINFO.LIST")]
            public ENVELOPEBODYTALLYMESSAGECOMPANYREMOTECMPINFOLIST REMOTECMPINFOLIST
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
        /// Three child elements map to strings, and one XML attribute maps to MERGE. All four are
        /// kept exactly as text, so any check on their content is left to the code that reads them.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.Serializable()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class ENVELOPEBODYTALLYMESSAGECOMPANYREMOTECMPINFOLIST
        {
            /// <summary>
            /// Each of these strings stays null when its element or attribute is absent, and
            /// becomes an empty string when the element is present but empty.
            /// </summary>
            private string nAMEField;

            private string rEMOTECMPNAMEField;

            private string rEMOTECMPSTATEField;

            private string mERGEField;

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
            /// REMOTECMPNAME and REMOTECMPSTATE are stored separately from NAME, and nothing here
            /// requires them to agree.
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
            /// XmlAttribute reads MERGE from an attribute on the REMOTECMPINFO.LIST element itself
            /// rather than from a child element, so a child element named MERGE would be ignored.
            /// The value stays a string and is not converted to a boolean, so comparisons must
            /// match its exact text and case.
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

        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.Serializable()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public partial class ENVELOPEBODYTALLYMESSAGEVOUCHER
        {
            /// <summary>
            /// Backs the ADDRESSLIST property at the end of the class. It is null when no
            /// ADDRESS.LIST element was read.
            /// </summary>
            private ENVELOPEBODYTALLYMESSAGEVOUCHERADDRESSLIST aDDRESSLISTField;
            /// <summary>
            /// These list fields are typed with their own nested classes, so their contents have a
            /// fixed shape, unlike the many fields declared as object.
            /// </summary>
            private ENVELOPEBODYTALLYMESSAGEVOUCHERBASICBUYERADDRESSLIST bASICBUYERADDRESSLISTField;
            private ENVELOPEBODYTALLYMESSAGEVOUCHEROLDAUDITENTRYIDSLIST oLDAUDITENTRYIDSLISTField;
            /// <summary>
            /// Fields declared as object carry no shape of their own. A stored value must have its
            /// runtime type tested before use, and a direct cast to a specific type throws
            /// InvalidCastException when the value is of another type.
            /// </summary>
            private object aCTIVETOField;
            private object aLTEREDONField;
            /// <summary>
            /// Held as an unsigned 32-bit number rather than a DateTime, so no calendar rules
            /// apply. Any whole number from 0 to 4,294,967,295 fits, a negative value cannot, and
            /// ordering two of these values compares only their numbers.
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
            /// Kept as a string rather than System.Guid, so its format is never checked and any
            /// text, including an empty string, can be stored.
            /// </summary>
            private string gUIDField;
            /// <summary>
            /// These are free text and are not tied to any fixed list of values in this class.
            /// </summary>
            private string sTATENAMEField;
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
            /// Free text with no length or pattern check applied here.
            /// </summary>
            private string pARTYGSTINField;
            private object nATUREOFSALESField;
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
            /// The party, voucher type, reference, number and ledger names are plain strings.
            /// Ordinary equality on them is exact and case-sensitive.
            /// </summary>
            private string pARTYNAMEField;
            private string vOUCHERTYPENAMEField;
            private string rEFERENCEField;
            /// <summary>
            /// Held as a string rather than a number, so values with letters or leading zeros keep
            /// their form. Sorting them is textual, so "10" sorts before "9".
            /// </summary>
            private string vOUCHERNUMBERField;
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
            /// <summary>
            /// Unlike the object fields around it, this one is typed string, so its text can be
            /// read without a cast.
            /// </summary>
            private string fBTPAYMENTTYPEField;
            private object pOSCARDNUMBERField;
            private object pOSCHEQUENUMBERField;
            private object pOSCHEQUEBANKNAMEField;
            private object tAXADJUSTMENTField;
            private object cHALLANTYPEField;
            private object cHEQUEDEPOSITORNAMEField;
            private object eXCISENOTIFICATIONSERIALNOField;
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
            private string pLACEOFSUPPLYField;
            private object aDVANCERECEIPTNUMBERField;
            private object rEFUNDVOUCHERNUMBERField;
            private object uRDORIGINALSALEVALUEField;
            private object vCHTAXUNITField;
            /// <summary>
            /// The consignee's number is free text, and no comparison with pARTYGSTINField is made
            /// here.
            /// </summary>
            private string cONSIGNEEGSTINField;
            private object bASICSHIPPEDBYField;
            private object bASICDESTINATIONCOUNTRYField;
            private string bASICBUYERNAMEField;
            private object bASICPLACEOFRECEIPTField;
            private object bASICSHIPDOCUMENTNOField;
            private object bASICPORTOFLOADINGField;
            private object bASICPORTOFDISCHARGEField;
            private object bASICFINALDESTINATIONField;
            private object bASICORDERREFField;
            private object bASICSHIPVESSELNOField;
            private object bASICBUYERSSALESTAXNOField;
            private object bASICDUEDATEOFPYMTField;
            private object bASICSERIALNUMINPLAField;
            /// <summary>
            /// The invoice and removal date-times are strings, whereas dATEField and
            /// eFFECTIVEDATEField are numbers. Nothing here converts between the two forms, so
            /// comparing them needs explicit parsing.
            /// </summary>
            private string bASICDATETIMEOFINVOICEField;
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
            /// From here, a long run of indicator fields is typed string rather than bool. Each
            /// keeps the exact text it was given, so a test must compare that text, and a value in
            /// a different case or spelling will not match.
            /// </summary>
            private string eNTEREDBYField;
            private string vOUCHERTYPEORIGNAMEField;
            private string dIFFACTUALQTYField;
            private string iSMSTFROMSYNCField;
            private string aSORIGINALField;
            private string aUDITEDField;
            private string fORJOBCOSTINGField;
            private string iSOPTIONALField;
            /// <summary>
            /// Another unsigned 32-bit number like dATEField. The two are separate fields, and
            /// nothing here keeps them equal or in any order.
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
            private string iSDECLAREDTOCUSTOMSField;
            private string iSSERVICETAXOVERRIDDENField;
            private string iSISDVOUCHERField;
            private string iSEXCISEOVERRIDDENField;
            private string iSEXCISESUPPLYVCHField;
            private string iSGSTOVERRIDDENField;
            private string gSTNOTEXPORTEDField;
            private string iGNOREGSTINVALIDATIONField;
            private string iSVATPRINCIPALACCOUNTField;
            private string iSBOENOTAPPLICABLEField;
            private string iSSHIPPINGWITHINSTATEField;
            private string iSOVERSEASTOURISTTRANSField;
            private string iSDESIGNATEDZONEPARTYField;
            /// <summary>
            /// The cancelled, void, on-hold and deleted indicators sit side by side as independent
            /// strings, so setting one changes none of the others.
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
            private string iSVOIDField;
            private string iSONHOLDField;
            private string oRDERLINESTATUSField;
            private string vATISAGNSTCANCSALESField;
            private string vATISPURCEXEMPTEDField;
            private string iSVATRESTAXINVOICEField;
            private string vATISASSESABLECALCVCHField;
            private string iSVATDUTYPAIDField;
            private string iSDELIVERYSAMEASCONSIGNEEField;
            private string iSDISPATCHSAMEASCONSIGNORField;
            private string iSDELETEDField;
            private string cHANGEVCHMODEField;
            /// <summary>
            /// ALTERID and MASTERID are uint, so they accept any non-negative whole number up to
            /// 4,294,967,295. VOUCHERKEY uses ulong and accepts any non-negative whole
            /// number up to about 1.8e19.
            /// </summary>
            private uint aLTERIDField;
            private uint mASTERIDField;
            /// <summary>
            /// For example, 5,000,000,000 fits in this ulong but is larger than the uint fields
            /// above can hold.
            /// </summary>
            private ulong vOUCHERKEYField;
            /// <summary>
            /// These three are bytes, so each holds only whole numbers from 0 to 255. A fractional
            /// figure such as 2.5 cannot be stored in them.
            /// </summary>
            private byte eCFEERATEField;
            private byte vATCONSIGNMENTNOField;
            private byte vATTDSRATEField;
            /// <summary>
            /// Amount-like fields here are object rather than decimal, so no numeric range or
            /// precision is imposed. Arithmetic on them first needs the stored value converted to a
            /// number.
            /// </summary>
            private object bONDAMOUNTField;
            private object pOSCASHRECEIVEDField;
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
            private object eXCHGRATEField;
            private object pROCESSINGDURATIONField;
            private object tEMPGSTEWAYCONSIGNORADDRESSTYPEField;
            private object tEMPGSTEWAYCONSIGNEEADDRESSTYPEField;
            private object eIDEFAULTLED_ISZRBASICSERVICEField;
            private object pREVBOMNAMEField;
            private object cURBOMNAMEField;
            private object cOMMONNATUREOFPAYMENTField;
            private object tEMPISVCHSUPPLFILLEDField;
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
            /// Two more byte fields in the middle of the object-typed block, each limited to whole
            /// numbers from 0 to 255.
            /// </summary>
            private byte eIDEFAULTLED_CLASSRATEField;
            private byte eIDEFAULTLED_CLASSADDLRATEField;
            private object tEMPVATCLASSIFICATIONField;
            private object iSATTDDATAPRESERVEDField;
            private object tEMPGSTEWAYBILLNUMBERField;
            private object tEMPGSTEWAYBILLDATEField;
            private object tEMPGSTEWAYSUBTYPEField;
            private object tEMPGSTEWAYDOCUMENTTYPEField;
            private object tEMPGSTEWAYSTATUSField;
            private object tEMPGSTEWAYCONSIGNORField;
            private object tEMPGSTEWAYCONSIGNORADDRESSField;
            private object tEMPGSTEWAYFROMPLACEField;
            /// <summary>
            /// Byte-typed, so each holds 0 to 255. Assigning a wider integer needs an explicit
            /// conversion, and a checked conversion of a value such as 400 throws
            /// OverflowException.
            /// </summary>
            private byte tEMPCONSIGNORPINCODENUMBERField;
            private byte tEMPGSTEWAYPINCODENUMBERField;
            private object tEMPGSTEWAYPINCODEField;
            private object tEMPGSTEWAYCONSIGNORTINField;
            private object tEMPGSTEWAYCONSIGNORSTATEField;
            private object tEMPGSTEWAYCONSSHIPFROMSTATEField;
            private object tEMPGSTEWAYCONSIGNEEField;
            private object tEMPGSTEWAYCONSADDRESSField;
            private object tEMPGSTEWAYCONSFROMPLACEField;
            /// <summary>
            /// The same byte limit applies to these two fields: 255 is the largest value either can
            /// hold.
            /// </summary>
            private byte tEMPGSTEWAYCONSPINCODENUMBERField;
            private byte tEMPCONSIGNEEPINCODENUMBERField;
            private object tEMPGSTEWAYCONSPINCODEField;
            private object tEMPGSTEWAYCONSTINField;
            private object tEMPGSTEWAYCONSSTATEField;
            private object tEMPGSTEWAYCONSSHIPTOSTATEField;
            private object tEMPGSTEWAYTRANSPORTMODEField;
            /// <summary>
            /// Also a byte, so 255 is the largest value it can hold, and 300, for instance, cannot
            /// be stored.
            /// </summary>
            private byte tEMPGSTEWAYDISTANCEField;
            private object tEMPGSTEWAYTRANSPORTERNAMEField;
            private object tEMPGSTEWAYVEHICLENUMBERField;
            private object tEMPGSTEWAYTRANSPORTERIDField;
            private object tEMPGSTEWAYTRANSPORTERDOCNOField;
            private object tEMPGSTEWAYTRANSPORTERDOCDATEField;
            private object tEMPGSTEWAYVEHICLETYPEField;
            private object tEMPGSTEWAYCONSBILLNUMBERField;
            private object tEMPGSTEWAYCONSBILLDATEField;
            private object tEMPISUSERDEFINEDCLASSField;
            private object tEMPCLASSNATUREField;
            private object tEMPGSTOVRDNINELIGIBLEITCField;
            private object tEMPGSTOVRDNISREVCHARGEAPPLField;
            private object tEMPGSTOVRDNTAXABILITYField;
            private object tEMPGSTOVRDNISREVCHARGEAPPLSTRField;
            private object tEMPGSTOVRDNINELIGIBLEITCSTRField;
            private object tEMPGSTVCHDESTINATIONSTATEField;
            private object tEMPGSTPARTYLEDLOCTYPEField;
            private object tEMPGSTPARTYDEALERTYPEField;
            private object tEMPGSTRISCOMMONPARTYField;
            private object tEMPGSTRCOUNTRYField;
            private object tEMPGSTRSTATEField;
            private object tEMPGSTRTINField;
            private object tEMPGSTRDEALERTYPEField;
            private object cURRGSTCOUNTRYField;
            /// <summary>
            /// These list-named fields are typed object and hold whatever is assigned. In this run,
            /// only the three fields with specific types have a fixed structure.
            /// </summary>
            private object eXCLUDEDTAXATIONSLISTField;
            private object oLDAUDITENTRIESLISTField;
            private object aCCOUNTAUDITENTRIESLISTField;
            private object aUDITENTRIESLISTField;
            private object dUTYHEADDETAILSLISTField;
            private object sUPPLEMENTARYDUTYHEADDETAILSLISTField;
            private object eWAYBILLDETAILSLISTField;
            private object iNVOICEDELNOTESLISTField;
            /// <summary>
            /// Typed with its own nested class, so its shape is fixed. It is null when no such list
            /// was set.
            /// </summary>
            private ENVELOPEBODYTALLYMESSAGEVOUCHERINVOICEORDERLISTLIST iNVOICEORDERLISTLISTField;
            private object iNVOICEINDENTLISTLISTField;
            private object aTTENDANCEENTRIESLISTField;
            private object oRIGINVOICEDETAILSLISTField;
            private object iNVOICEEXPORTLISTLISTField;
            /// <summary>
            /// An array, where null and empty are distinct states. Leaving it unset gives null,
            /// while a zero-length array has Length 0, so code should check for null before reading
            /// Length.
            /// </summary>
            private ENVELOPEBODYTALLYMESSAGEVOUCHERLEDGERENTRIESLIST[] lEDGERENTRIESLISTField;
            /// <summary>
            /// Follows the same array rules as the ledger entries above, for inventory entries.
            /// </summary>
            private ENVELOPEBODYTALLYMESSAGEVOUCHERALLINVENTORYENTRIESLIST[] aLLINVENTORYENTRIESLISTField;
            private object pAYROLLMODEOFPAYMENTLISTField;
            private object aTTDRECORDSLISTField;
            private object gSTEWAYCONSIGNORADDRESSLISTField;
            private object gSTEWAYCONSIGNEEADDRESSLISTField;
            private object tEMPGSTRATEDETAILSLISTField;
            /// <summary>
            /// The remote id, key, type, action and view are plain strings. This key is text while
            /// vOUCHERKEYField is a ulong, and nothing keeps the two in step.
            /// </summary>
            private string rEMOTEIDField;
            private string vCHKEYField;
            private string vCHTYPEField;
            private string aCTIONField;
            private string oBJVIEWField;

            /// <summary>
            /// XmlElement gives the XML name ADDRESS.LIST, which cannot be written as a C#
            /// identifier. Without it the serializer would look for ADDRESSLIST and leave this
            /// property null.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("ADDRESS.LIST")]
            public ENVELOPEBODYTALLYMESSAGEVOUCHERADDRESSLIST ADDRESSLIST
            {
                get
                {
                    return this.aDDRESSLISTField;
                }
                set
                {
                    this.aDDRESSLISTField = value;
                }
            }
        }
    }
}
