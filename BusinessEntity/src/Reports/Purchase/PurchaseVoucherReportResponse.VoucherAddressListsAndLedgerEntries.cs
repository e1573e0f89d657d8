/*
 * Describes, for XmlSerializer, the shape of a purchase voucher export: name mappings on the
 * voucher element, small entry classes for address lines, buyer address lines, old audit ids and
 * order references, and a large per-ledger-entry class. During Deserialize each element or
 * attribute is matched by name to a property setter. Typed members (decimal, byte, sbyte, uint)
 * parse their text, while object members take whatever structure the serializer builds. The only
 * logic in these members sits in the VAT and GST rate setters. There a byte property and a decimal
 * property share one element, and each setter refreshes the other field, so either can be read
 * after loading.
 */
namespace BusinessEntity.Reports.Purchase
{

    public partial class PurchaseVoucherReportResponse
    {

        public partial class ENVELOPEBODYTALLYMESSAGEVOUCHER {

            /// <summary>
            /// The element name holds a dot, which a C# identifier cannot, so the attribute maps
            /// the XML name onto this property. Renaming the property is harmless, but the string
            /// must match the export exactly or the element is silently skipped.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("GSTEWAYCONSIGNORADDRESS.LIST")]
            public object GSTEWAYCONSIGNORADDRESSLIST {
                // Null until the serializer meets the dotted element. The type is object rather
                // than the address list class declared below, so a consumer gets serializer-built
                // content, not ADDRESS strings, and has to inspect its runtime type.
                get {
                    return this.gSTEWAYCONSIGNORADDRESSLISTField;
                }
                // What is stored governs how the element is written back. Null makes the
                // serializer leave the element out, and an object of a type the serializer was not
                // told about makes Serialize throw.
                set {
                    this.gSTEWAYCONSIGNORADDRESSLISTField = value;
                }
            }
            
            /// <summary>
            /// Same mapping as the consignor list: the attribute string must match the dotted
            /// element name exactly, or the value stays null with no error.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("GSTEWAYCONSIGNEEADDRESS.LIST")]
            public object GSTEWAYCONSIGNEEADDRESSLIST {
                // Filled independently of the consignor list, so an export that carries only one
                // of the two elements leaves the other property null.
                get {
                    return this.gSTEWAYCONSIGNEEADDRESSLISTField;
                }
                // Assigning a plain string here still serializes, but it is written with an
                // xsi:type marker rather than as bare element text.
                set {
                    this.gSTEWAYCONSIGNEEADDRESSLISTField = value;
                }
            }
            
            /// <summary>
            /// Kept as object, so any child structure under this element is accepted without a
            /// typed model. Read it with a type check, not a direct cast.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("TEMPGSTRATEDETAILS.LIST")]
            public object TEMPGSTRATEDETAILSLIST {
                // A single object, not an array, so repeated TEMPGSTRATEDETAILS.LIST elements are
                // not gathered into a collection and only one of them ends up here.
                get {
                    return this.tEMPGSTRATEDETAILSLISTField;
                }
                // Plain assignment with no checks, so code may store any object here. What it
                // stores decides how the element is written back.
                set {
                    this.tEMPGSTRATEDETAILSLISTField = value;
                }
            }
            
            /// <summary>
            /// Read from an attribute on the voucher element itself, not a child element. If the
            /// attribute is absent, the property stays null.
            /// </summary>
            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string REMOTEID {
                // An empty attribute, REMOTEID="", yields an empty string, not null, so a test for
                // a missing id needs to cover both.
                get {
                    return this.rEMOTEIDField;
                }
                // No trimming or validation happens in the setter, so spaces inside the attribute
                // value stay part of the id.
                set {
                    this.rEMOTEIDField = value;
                }
            }
            
            /// <summary>
            /// An attribute like REMOTEID. The text is kept exactly as exported, with no parsing,
            /// so comparisons must match it character for character.
            /// </summary>
            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string VCHKEY {
                get {
                    return this.vCHKEYField;
                }
                // When written back, a null key leaves out the VCHKEY attribute entirely rather
                // than writing an empty one.
                set {
                    this.vCHKEYField = value;
                }
            }
            
            /// <summary>
            /// The voucher type arrives as free text. Any filtering on purchase vouchers has to
            /// compare against the exact exported spelling.
            /// </summary>
            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string VCHTYPE {
                // The attribute name comes from the property name, and XML names are
                // case-sensitive, so only an attribute spelled VCHTYPE fills this property and one
                // spelled vchtype is ignored.
                get {
                    return this.vCHTYPEField;
                }
                set {
                    this.vCHTYPEField = value;
                }
            }
            
            /// <summary>
            /// An attribute string, null when the export leaves it out.
            /// </summary>
            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string ACTION {
                // The attribute carries no explicit name argument, so ACTION maps by the
                // property's own name, just as the other voucher attributes do.
                get {
                    return this.aCTIONField;
                }
                set {
                    this.aCTIONField = value;
                }
            }
            
            /// <summary>
            /// An attribute string, null when the export leaves it out.
            /// </summary>
            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string OBJVIEW {
                // Filled only from the voucher element's own OBJVIEW attribute. A child element of
                // that name would not map here.
                get {
                    return this.oBJVIEWField;
                }
                set {
                    this.oBJVIEWField = value;
                }
            }
        }

        /// <summary>
        /// Serializable plus the XmlSerializer attributes let the same type be used for binary and
        /// XML round trips. The designer category stops Visual Studio from opening the class in a
        /// designer view.
        /// </summary>
        [System.SerializableAttribute()]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class ENVELOPEBODYTALLYMESSAGEVOUCHERADDRESSLIST {
            
            /// <summary>
            /// Holds one address line. Several lines come in as several list elements, so callers
            /// must join them in document order.
            /// </summary>
            private string aDDRESSField;
            
            /// <summary>
            /// TYPE text from the address list element's attribute, null when the attribute is
            /// absent.
            /// </summary>
            private string tYPEField;
            
            /// <summary>
            /// Untagged, so it maps to a child element named ADDRESS. Missing text leaves null.
            /// </summary>
            public string ADDRESS {
                // An empty ADDRESS element gives an empty string. A join of address lines keeps it
                // as a blank line unless it is filtered out.
                get {
                    return this.aDDRESSField;
                }
                // The setter stores the text as given, so leading or trailing spaces in the export
                // stay part of the line.
                set {
                    this.aDDRESSField = value;
                }
            }
            
            /// <summary>
            /// TYPE is an attribute on the list element and is kept as raw text.
            /// </summary>
            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string TYPE {
                // Matched only as an attribute on the list element itself. A TYPE child element
                // would not fill it.
                get {
                    return this.tYPEField;
                }
                set {
                    this.tYPEField = value;
                }
            }
        }

        /// <summary>
        /// Same shape as the plain address list, but the element name and property differ, so the
        /// two cannot share one class.
        /// </summary>
        [System.SerializableAttribute()]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class ENVELOPEBODYTALLYMESSAGEVOUCHERBASICBUYERADDRESSLIST {
            
            /// <summary>
            /// One buyer address line per list element. It is null when the element is absent.
            /// </summary>
            private string bASICBUYERADDRESSField;
            
            /// <summary>
            /// Attribute text from the buyer address list element, kept unparsed.
            /// </summary>
            private string tYPEField;
            
            /// <summary>
            /// This property has no XmlElement attribute, so the child element must be named
            /// BASICBUYERADDRESS exactly. An ADDRESS child, as used by the other list class, is
            /// ignored here.
            /// </summary>
            public string BASICBUYERADDRESS {
                get {
                    return this.bASICBUYERADDRESSField;
                }
                // An empty element yields an empty string, and only an absent element leaves null.
                set {
                    this.bASICBUYERADDRESSField = value;
                }
            }
            
            /// <summary>
            /// Raw TYPE attribute of the buyer address list element. It is null when absent and an
            /// empty string when present but blank.
            /// </summary>
            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string TYPE {
                get {
                    return this.tYPEField;
                }
                set {
                    this.tYPEField = value;
                }
            }
        }

        /// <summary>
        /// Each entry carries a single signed-byte identifier.
        /// </summary>
        [System.SerializableAttribute()]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class ENVELOPEBODYTALLYMESSAGEVOUCHEROLDAUDITENTRYIDSLIST {
            
            /// <summary>
            /// sbyte only covers -128 to 127. A value of 128 or more, or any non-integer text,
            /// makes XmlSerializer throw while deserializing, and that aborts the whole document,
            /// not just this field. Missing elements leave 0, which cannot be told apart from a
            /// real 0.
            /// </summary>
            private sbyte oLDAUDITENTRYIDSField;
            
            /// <summary>
            /// Attribute text for the audit id list element. Unlike the id itself, it accepts any
            /// text.
            /// </summary>
            private string tYPEField;
            
            /// <summary>
            /// The element text is parsed as an integer under invariant rules. "-5" loads as -5 and
            /// "+5" loads as 5, while "5.0" throws because no decimal point is allowed.
            /// </summary>
            public sbyte OLDAUDITENTRYIDS {
                get {
                    return this.oLDAUDITENTRYIDSField;
                }
                // A value set in code is written back as plain digits, so -128 round-trips as
                // -128.
                set {
                    this.oLDAUDITENTRYIDSField = value;
                }
            }
            
            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string TYPE {
                get {
                    return this.tYPEField;
                }
                set {
                    this.tYPEField = value;
                }
            }
        }

        /// <summary>
        /// An order reference attached to the voucher. Most members are object because the export
        /// usually sends them empty.
        /// </summary>
        [System.SerializableAttribute()]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class ENVELOPEBODYTALLYMESSAGEVOUCHERINVOICEORDERLISTLIST {
            
            /// <summary>
            /// Untyped, so the certificate date is not converted during loading. Turning it into a
            /// date is left to the consumer.
            /// </summary>
            private object cERTIFICATEDATEField;
            
            /// <summary>
            /// uint accepts 0 to 4294967295, so an eight-digit numeric value fits. Separators or
            /// non-digit text make deserialization throw. An absent element reads as 0.
            /// </summary>
            private uint bASICORDERDATEField;
            
            private object oRDERTYPEField;
            
            private object pARENTITEMField;
            
            private object cERTIFICATETYPEField;
            
            private object cERTIFICATENUMBERField;
            
            /// <summary>
            /// The purchase order number is kept as text, so leading zeros and letters survive.
            /// </summary>
            private string bASICPURCHASEORDERNOField;
            
            /// <summary>
            /// Untyped, so an empty or populated element both arrive as serializer-built objects
            /// rather than strings.
            /// </summary>
            public object CERTIFICATEDATE {
                get {
                    return this.cERTIFICATEDATEField;
                }
                set {
                    this.cERTIFICATEDATEField = value;
                }
            }
            
            /// <summary>
            /// Parsed with invariant rules that allow surrounding whitespace and a leading sign.
            /// Even so, "-1" throws because it falls below zero, and "4294967296" throws because it
            /// exceeds the range.
            /// </summary>
            public uint BASICORDERDATE {
                get {
                    return this.bASICORDERDATEField;
                }
                // A value set in code is always a whole number, so it is written back as plain
                // digits with no separators.
                set {
                    this.bASICORDERDATEField = value;
                }
            }
            
            /// <summary>
            /// The order type's text, if any, is not available as a string. Read it out of the
            /// object the serializer built.
            /// </summary>
            public object ORDERTYPE {
                get {
                    return this.oRDERTYPEField;
                }
                set {
                    this.oRDERTYPEField = value;
                }
            }
            
            public object PARENTITEM {
                get {
                    return this.pARENTITEMField;
                }
                set {
                    this.pARENTITEMField = value;
                }
            }
            
            public object CERTIFICATETYPE {
                get {
                    return this.cERTIFICATETYPEField;
                }
                set {
                    this.cERTIFICATETYPEField = value;
                }
            }
            
            public object CERTIFICATENUMBER {
                get {
                    return this.cERTIFICATENUMBERField;
                }
                set {
                    this.cERTIFICATENUMBERField = value;
                }
            }
            
            /// <summary>
            /// No trimming is applied, so "PO-007 " with a trailing space differs from "PO-007"
            /// when orders are matched.
            /// </summary>
            public string BASICPURCHASEORDERNO {
                get {
                    return this.bASICPURCHASEORDERNOField;
                }
                set {
                    this.bASICPURCHASEORDERNOField = value;
                }
            }
        }



        [System.SerializableAttribute()]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public partial class ENVELOPEBODYTALLYMESSAGEVOUCHERLEDGERENTRIESLIST {
            
            /// <summary>
            /// The only typed nested list besides bill allocations. Its own class defines the
            /// shape.
            /// </summary>
            private PurchaseVoucherReportResponse.ENVELOPEBODYTALLYMESSAGEVOUCHERLEDGERENTRIESLISTOLDAUDITENTRYIDSLIST oLDAUDITENTRYIDSLISTField;
            
            private object oRIGPURCHINVDATEField;
            
            private object nARRATIONField;
            
            private object aDDLALLOCTYPEField;
            
            /// <summary>
            /// Untyped like most descriptive fields on the entry, so its content is not parsed
            /// during loading.
            /// </summary>
            private object tAXCLASSIFICATIONNAMEField;
            
            private object nOTIFICATIONSLNOField;
            
            private object sWIFTCODEField;
            
            /// <summary>
            /// The rounding type is kept as raw text, with no enum mapping, so unknown values never
            /// fail parsing.
            /// </summary>
            private string rOUNDTYPEField;
            
            /// <summary>
            /// The ledger name is the main grouping key for reports. It is compared as exported
            /// text, and it is null when the element is missing.
            /// </summary>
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
            /// The flag fields are kept as strings, not bool. XmlSerializer would only accept
            /// "true"/"false"/"1"/"0" for a bool, so any other spelling of the flag would break
            /// deserialization.
            /// </summary>
            private string iSDEEMEDPOSITIVEField;
            
            private string lEDGERFROMITEMField;
            
            private string rEMOVEZEROENTRIESField;
            
            private string iSPARTYLEDGERField;
            
            private string iSLASTDEEMEDPOSITIVEField;
            
            private string iSCAPVATTAXALTEREDField;
            
            private string iSCAPVATNOTCLAIMEDField;
            
            /// <summary>
            /// Every byte rate or count below accepts only whole numbers from 0 to 255. A
            /// fractional rate such as 12.5, a negative value or anything above 255 throws during
            /// Deserialize and fails the entire voucher batch, except that the VAT and GST rates
            /// are read through decimal properties and so accept fractions. An absent element
            /// reads as 0.
            /// </summary>
            private byte sTCRADJPERCENTField;
            
            /// <summary>
            /// The rounding limit must be a whole number in byte range. A limit written as "1.00"
            /// throws, even though it equals 1.
            /// </summary>
            private byte rOUNDLIMITField;
            
            private byte rATEOFADDLVATField;
            
            private byte rATEOFCESSONVATField;
            
            /// <summary>
            /// The whole-number copy of the VAT rate. The two VAT rate setters keep it equal to the
            /// truncated decimal field.
            /// </summary>
            private byte vATTAXRATEField;
            
            /// <summary>
            /// The VAT rate as exported, fractions included. The serializer fills it through
            /// VATTAXRATEDECIMAL.
            /// </summary>
            private decimal vATTAXRATEDecimalField;
            
            /// <summary>
            /// Quantity kept as decimal, so a fractional quantity such as 2.5 loads. An empty
            /// element still throws, because empty text is not a number.
            /// </summary>
            private decimal vATITEMQTYField;
            
            private byte pREVINVTOTALNUMField;
            
            private byte vATWCDEDUCTIONRATEField;
            
            /// <summary>
            /// GST counterpart of vATTAXRATEField: the truncated whole-number rate, rewritten
            /// whenever either GST setter runs.
            /// </summary>
            private byte gSTTAXRATEField;
            
            /// <summary>
            /// The full GST rate including fractions. For 2.5 this field holds 2.5 while the byte
            /// field beside it holds 2.
            /// </summary>
            private decimal gSTTAXRATEDecimalField;
            
            /// <summary>
            /// A decimal quantity like VATITEMQTY, so fractions load and a missing element leaves
            /// 0.
            /// </summary>
            private decimal oRIGINVGOODSQTYField;
            
            private byte cAPVATTAXRATEField;
            
            /// <summary>
            /// decimal keeps the exported amount exactly, with no binary rounding. Because decimal
            /// cannot be null, a missing AMOUNT element yields 0, indistinguishable from a true
            /// zero amount.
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
            /// Unlike the neighbouring amounts, this one is a string, so it holds the exported text
            /// as-is without numeric parsing.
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
            /// The denomination counts are bytes, so a count of 256 or more notes of one
            /// denomination makes deserialization throw.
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
            
            private object dENOMINATIONAMOUNTOTHERSField;
            
            private object cURRPARTYLEDGERNAMEField;
            
            private object tEMPVATCLASSIFICATIONField;
            
            private object vATGCCTAXAMOUNTField;
            
            private object gSTCOMPDUTYAMOUNTField;
            
            private object eXCISETEMPDUTYVALField;
            
            private object iSVATADJLEDGERField;
            
            /// <summary>
            /// Another byte field with the same 0 to 255 limit and the same 0-when-missing rule.
            /// </summary>
            private byte vATASSESMENTATEField;
            
            private object gSTLEDGERDISCOUNTField;
            
            private object gVATLEDGEREXCISEField;
            
            private object gSTDUTYAMOUNTField;
            
            private object rBVATTAXAMOUNTField;
            
            private object PurchaseCESSTAXAMOUNTField;
            
            private object iNVOICEROUNDINGDIFFVALField;
            
            private object sERVICETAXDETAILSLISTField;
            
            private object bANKALLOCATIONSLISTField;
            
            /// <summary>
            /// A typed bill allocation list. Every other list on the entry is object and holds raw
            /// serializer content.
            /// </summary>
            private PurchaseVoucherReportResponse.ENVELOPEBODYTALLYMESSAGEVOUCHERLEDGERENTRIESLISTBILLALLOCATIONSLIST[] bILLALLOCATIONSLISTField;
            
            private object iNTERESTCOLLECTIONLISTField;
            
            /// <summary>
            /// Raw content of the old audit entries list. It is a separate field from the typed
            /// oLDAUDITENTRYIDSLISTField.
            /// </summary>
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
            /// Maps the dotted element name. A single property, not an array, so when the export
            /// repeats this element the entry keeps just one of them.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("OLDAUDITENTRYIDS.LIST")]
            public PurchaseVoucherReportResponse.ENVELOPEBODYTALLYMESSAGEVOUCHERLEDGERENTRIESLISTOLDAUDITENTRYIDSLIST OLDAUDITENTRYIDSLIST {
                // Null when the element is absent. When present, the serializer builds the nested
                // class and fills its members from the element's children and attributes.
                get {
                    return this.oLDAUDITENTRYIDSLISTField;
                }
                set {
                    this.oLDAUDITENTRYIDSLISTField = value;
                }
            }
            
            /// <summary>
            /// The untyped fields here arrive as serializer-built objects for whatever content the
            /// element has, or null when it is absent. Convert them explicitly before any numeric
            /// or date use.
            /// </summary>
            public object ORIGPURCHINVDATE {
                get {
                    return this.oRIGPURCHINVDATEField;
                }
                set {
                    this.oRIGPURCHINVDATEField = value;
                }
            }
            
            /// <summary>
            /// Narration is untyped, so free text with any characters loads, but it is not a
            /// string. Take its text out of the stored object before display.
            /// </summary>
            public object NARRATION {
                get {
                    return this.nARRATIONField;
                }
                set {
                    this.nARRATIONField = value;
                }
            }
            
            public object ADDLALLOCTYPE {
                get {
                    return this.aDDLALLOCTYPEField;
                }
                set {
                    this.aDDLALLOCTYPEField = value;
                }
            }
            
            public object TAXCLASSIFICATIONNAME {
                get {
                    return this.tAXCLASSIFICATIONNAMEField;
                }
                set {
                    this.tAXCLASSIFICATIONNAMEField = value;
                }
            }
            
            public object NOTIFICATIONSLNO {
                get {
                    return this.nOTIFICATIONSLNOField;
                }
                set {
                    this.nOTIFICATIONSLNOField = value;
                }
            }
            
            public object SWIFTCODE {
                get {
                    return this.sWIFTCODEField;
                }
                set {
                    this.sWIFTCODEField = value;
                }
            }
            
            /// <summary>
            /// Raw rounding text, null when absent.
            /// </summary>
            public string ROUNDTYPE {
                get {
                    return this.rOUNDTYPEField;
                }
                set {
                    this.rOUNDTYPEField = value;
                }
            }
            
            /// <summary>
            /// The ledger name exactly as exported. Report grouping depends on exact text,
            /// including case and spacing.
            /// </summary>
            public string LEDGERNAME {
                // An empty LEDGERNAME element gives an empty string. Grouping on this value puts
                // it apart from entries whose element is missing, which read as null.
                get {
                    return this.lEDGERNAMEField;
                }
                set {
                    this.lEDGERNAMEField = value;
                }
            }
            
            public object TAXUNITNAME {
                get {
                    return this.tAXUNITNAMEField;
                }
                set {
                    this.tAXUNITNAMEField = value;
                }
            }
            
            public object STATNATURENAME {
                get {
                    return this.sTATNATURENAMEField;
                }
                set {
                    this.sTATNATURENAMEField = value;
                }
            }
            
            public object GOODSTYPE {
                get {
                    return this.gOODSTYPEField;
                }
                set {
                    this.gOODSTYPEField = value;
                }
            }
            
            public object METHODTYPE {
                get {
                    return this.mETHODTYPEField;
                }
                set {
                    this.mETHODTYPEField = value;
                }
            }
            
            public object CLASSRATE {
                get {
                    return this.cLASSRATEField;
                }
                set {
                    this.cLASSRATEField = value;
                }
            }
            
            public object STATCLASSIFICATIONNAME {
                get {
                    return this.sTATCLASSIFICATIONNAMEField;
                }
                set {
                    this.sTATCLASSIFICATIONNAMEField = value;
                }
            }
            
            public object EXCISECLASSIFICATIONNAME {
                get {
                    return this.eXCISECLASSIFICATIONNAMEField;
                }
                set {
                    this.eXCISECLASSIFICATIONNAMEField = value;
                }
            }
            
            /// <summary>
            /// Named like a flag, but untyped, unlike the string flags further down. Compare its
            /// content only after extracting the text.
            /// </summary>
            public object ISZRBASICSERVICE {
                get {
                    return this.iSZRBASICSERVICEField;
                }
                set {
                    this.iSZRBASICSERVICEField = value;
                }
            }
            
            public object VATCOMMODITYNAME {
                get {
                    return this.vATCOMMODITYNAMEField;
                }
                set {
                    this.vATCOMMODITYNAMEField = value;
                }
            }
            
            public object SCHEDULE {
                get {
                    return this.sCHEDULEField;
                }
                set {
                    this.sCHEDULEField = value;
                }
            }
            
            public object SCHEDULESERIALNUMBER {
                get {
                    return this.sCHEDULESERIALNUMBERField;
                }
                set {
                    this.sCHEDULESERIALNUMBERField = value;
                }
            }
            
            public object VATCOMMODITYCODE {
                get {
                    return this.vATCOMMODITYCODEField;
                }
                set {
                    this.vATCOMMODITYCODEField = value;
                }
            }
            
            public object VATSUBCOMMODITYCODE {
                get {
                    return this.vATSUBCOMMODITYCODEField;
                }
                set {
                    this.vATSUBCOMMODITYCODEField = value;
                }
            }
            
            public object VATTRADENAME {
                get {
                    return this.vATTRADENAMEField;
                }
                set {
                    this.vATTRADENAMEField = value;
                }
            }
            
            public object VATMAJORCOMMODITYNAME {
                get {
                    return this.vATMAJORCOMMODITYNAMEField;
                }
                set {
                    this.vATMAJORCOMMODITYNAMEField = value;
                }
            }
            
            public object TDSPARTYNAME {
                get {
                    return this.tDSPARTYNAMEField;
                }
                set {
                    this.tDSPARTYNAMEField = value;
                }
            }
            
            public object VATPARTYORGNAME {
                get {
                    return this.vATPARTYORGNAMEField;
                }
                set {
                    this.vATPARTYORGNAMEField = value;
                }
            }
            
            public object XBRLADJTYPE {
                get {
                    return this.xBRLADJTYPEField;
                }
                set {
                    this.xBRLADJTYPEField = value;
                }
            }
            
            public object VOUCHERFBTCATEGORY {
                get {
                    return this.vOUCHERFBTCATEGORYField;
                }
                set {
                    this.vOUCHERFBTCATEGORYField = value;
                }
            }
            
            public object TYPEOFTAXPAYMENT {
                get {
                    return this.tYPEOFTAXPAYMENTField;
                }
                set {
                    this.tYPEOFTAXPAYMENTField = value;
                }
            }
            
            public object VATCALCULATIONTYPE {
                get {
                    return this.vATCALCULATIONTYPEField;
                }
                set {
                    this.vATCALCULATIONTYPEField = value;
                }
            }
            
            public object VATWORKSCONTRACTTYPE {
                get {
                    return this.vATWORKSCONTRACTTYPEField;
                }
                set {
                    this.vATWORKSCONTRACTTYPEField = value;
                }
            }
            
            public object VATWCDESCRIPTION {
                get {
                    return this.vATWCDESCRIPTIONField;
                }
                set {
                    this.vATWCDESCRIPTIONField = value;
                }
            }
            
            public object GSTCLASS {
                get {
                    return this.gSTCLASSField;
                }
                set {
                    this.gSTCLASSField = value;
                }
            }
            
            public object SCHVIADJTYPE {
                get {
                    return this.sCHVIADJTYPEField;
                }
                set {
                    this.sCHVIADJTYPEField = value;
                }
            }
            
            public object GSTOVRDNCLASSIFICATION {
                get {
                    return this.gSTOVRDNCLASSIFICATIONField;
                }
                set {
                    this.gSTOVRDNCLASSIFICATIONField = value;
                }
            }
            
            public object GSTOVRDNNATURE {
                get {
                    return this.gSTOVRDNNATUREField;
                }
                set {
                    this.gSTOVRDNNATUREField = value;
                }
            }
            
            public object GSTOVRDNINELIGIBLEITC {
                get {
                    return this.gSTOVRDNINELIGIBLEITCField;
                }
                set {
                    this.gSTOVRDNINELIGIBLEITCField = value;
                }
            }
            
            public object GSTOVRDNISREVCHARGEAPPL {
                get {
                    return this.gSTOVRDNISREVCHARGEAPPLField;
                }
                set {
                    this.gSTOVRDNISREVCHARGEAPPLField = value;
                }
            }
            
            public object GSTOVRDNTAXABILITY {
                get {
                    return this.gSTOVRDNTAXABILITYField;
                }
                set {
                    this.gSTOVRDNTAXABILITYField = value;
                }
            }
            
            public object VATGOODSNATURE {
                get {
                    return this.vATGOODSNATUREField;
                }
                set {
                    this.vATGOODSNATUREField = value;
                }
            }
            
            public object POSPAYMENTTYPE {
                get {
                    return this.pOSPAYMENTTYPEField;
                }
                set {
                    this.pOSPAYMENTTYPEField = value;
                }
            }
            
            /// <summary>
            /// Untyped, unlike LEDGERNAME, so matching it against a ledger name needs its text
            /// extracted first.
            /// </summary>
            public object GSTPARTYLEDGER {
                get {
                    return this.gSTPARTYLEDGERField;
                }
                set {
                    this.gSTPARTYLEDGERField = value;
                }
            }
            
            public object ORIGPURCHPARTY {
                get {
                    return this.oRIGPURCHPARTYField;
                }
                set {
                    this.oRIGPURCHPARTYField = value;
                }
            }
            
            /// <summary>
            /// A single object member, not an array of the address list classes above, so it gives
            /// no per-line access to an address.
            /// </summary>
            public object ORIGPURCHPARTYADDRESS {
                get {
                    return this.oRIGPURCHPARTYADDRESSField;
                }
                set {
                    this.oRIGPURCHPARTYADDRESSField = value;
                }
            }
            
            public object ORIGPURCHINVNO {
                get {
                    return this.oRIGPURCHINVNOField;
                }
                set {
                    this.oRIGPURCHINVNOField = value;
                }
            }
            
            public object ORIGPURCHNOTE {
                get {
                    return this.oRIGPURCHNOTEField;
                }
                set {
                    this.oRIGPURCHNOTEField = value;
                }
            }
            
            /// <summary>
            /// Flag text is kept verbatim. Checks must compare against the exported spelling rather
            /// than parse a bool.
            /// </summary>
            public string ISDEEMEDPOSITIVE {
                // Returns exactly what was exported. A check for one spelling treats every other
                // spelling, empty text and null alike, as not matching.
                get {
                    return this.iSDEEMEDPOSITIVEField;
                }
                set {
                    this.iSDEEMEDPOSITIVEField = value;
                }
            }
            
            /// <summary>
            /// An empty LEDGERFROMITEM element gives an empty string and an absent one gives null.
            /// Both fail an equality check against a specific flag value.
            /// </summary>
            public string LEDGERFROMITEM {
                get {
                    return this.lEDGERFROMITEMField;
                }
                set {
                    this.lEDGERFROMITEMField = value;
                }
            }
            
            /// <summary>
            /// Kept as text, so a blank element and an absent one stay distinguishable as an empty
            /// string versus null.
            /// </summary>
            public string REMOVEZEROENTRIES {
                get {
                    return this.rEMOVEZEROENTRIESField;
                }
                set {
                    this.rEMOVEZEROENTRIESField = value;
                }
            }
            
            /// <summary>
            /// The comparison is on the raw string, and string.Equals with default options is
            /// case-sensitive, so flag texts that differ only in case do not match.
            /// </summary>
            public string ISPARTYLEDGER {
                get {
                    return this.iSPARTYLEDGERField;
                }
                set {
                    this.iSPARTYLEDGERField = value;
                }
            }
            
            public string ISLASTDEEMEDPOSITIVE {
                get {
                    return this.iSLASTDEEMEDPOSITIVEField;
                }
                set {
                    this.iSLASTDEEMEDPOSITIVEField = value;
                }
            }
            
            public string ISCAPVATTAXALTERED {
                get {
                    return this.iSCAPVATTAXALTEREDField;
                }
                set {
                    this.iSCAPVATTAXALTEREDField = value;
                }
            }
            
            public string ISCAPVATNOTCLAIMED {
                get {
                    return this.iSCAPVATNOTCLAIMEDField;
                }
                set {
                    this.iSCAPVATNOTCLAIMEDField = value;
                }
            }
            
            /// <summary>
            /// A byte percentage: whole numbers from 0 to 255 only, and 0 when missing.
            /// </summary>
            public byte STCRADJPERCENT {
                get {
                    return this.sTCRADJPERCENTField;
                }
                set {
                    this.sTCRADJPERCENTField = value;
                }
            }
            
            /// <summary>
            /// Maps straight to a byte with no decimal companion, so the limit must be written as
            /// an integer between 0 and 255.
            /// </summary>
            public byte ROUNDLIMIT {
                get {
                    return this.rOUNDLIMITField;
                }
                set {
                    this.rOUNDLIMITField = value;
                }
            }
            
            /// <summary>
            /// An additional VAT rate of 12.5 cannot load here, unlike VATTAXRATE, because this
            /// element maps straight to a byte with no decimal companion.
            /// </summary>
            public byte RATEOFADDLVAT {
                get {
                    return this.rATEOFADDLVATField;
                }
                set {
                    this.rATEOFADDLVATField = value;
                }
            }
            
            /// <summary>
            /// Same byte rules as the other cess and additional rates: "4" loads, while "4.0" and
            /// "-4" both throw.
            /// </summary>
            public byte RATEOFCESSONVAT {
                get {
                    return this.rATEOFCESSONVATField;
                }
                set {
                    this.rATEOFCESSONVATField = value;
                }
            }
            
            /// <summary>
            /// The whole-number part of the VAT rate, from 0 to 255. The exported value is read
            /// through VATTAXRATEDECIMAL, so a fractional rate loads.
            /// </summary>
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public byte VATTAXRATE {
                // Returns the truncated copy. After loading "12.5", this reads 12 while
                // VATTAXRATEDECIMAL reads 12.5.
                get {
                    return this.vATTAXRATEField;
                }
                // Setting the byte also overwrites the decimal, so a stored fraction is lost. With
                // 12.5 loaded, assigning 12 leaves both properties at 12, and serialization writes
                // 12.
                set {
                    this.vATTAXRATEField = value;
                    // Widening a byte to decimal never fails, so this half of the sync cannot
                    // throw.
                    this.vATTAXRATEDecimalField = value;
                }
            }
            
            /// <summary>
            /// This member claims the VATTAXRATE element. The serializer ignores the byte property,
            /// so the element text is parsed as decimal here.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("VATTAXRATE")]
            public decimal VATTAXRATEDECIMAL {
                get {
                    return this.vATTAXRATEDecimalField;
                }
                // The serializer calls this with the parsed rate, so this setter is where the byte
                // copy is derived during load.
                set {
                    this.vATTAXRATEDecimalField = value;
                    // The explicit cast truncates toward zero: 12.5 gives 12, 0.75 gives 0 and
                    // -0.5 gives 0. A value of 256 or more, or -1 or less, makes the cast throw
                    // OverflowException, which fails the load even though the decimal itself
                    // parsed.
                    this.vATTAXRATEField = (byte)value;
                }
            }
            
            /// <summary>
            /// Parsed by invariant decimal rules. "10.500" loads, but a thousands separator as in
            /// "1,000" or an exponent as in "1E3" throws.
            /// </summary>
            public decimal VATITEMQTY {
                get {
                    return this.vATITEMQTYField;
                }
                set {
                    this.vATITEMQTYField = value;
                }
            }
            
            /// <summary>
            /// A running invoice count above 255 throws during load, so 255 is the largest count
            /// this property can carry.
            /// </summary>
            public byte PREVINVTOTALNUM {
                get {
                    return this.pREVINVTOTALNUMField;
                }
                set {
                    this.pREVINVTOTALNUMField = value;
                }
            }
            
            /// <summary>
            /// The works-contract deduction rate has no decimal companion, so only whole
            /// percentages from 0 to 255 load.
            /// </summary>
            public byte VATWCDEDUCTIONRATE {
                get {
                    return this.vATWCDEDUCTIONRATEField;
                }
                set {
                    this.vATWCDEDUCTIONRATEField = value;
                }
            }
            
            /// <summary>
            /// The whole-number part of the GST rate. The exported value, such as 18 or 2.5, is
            /// read through GSTTAXRATEDECIMAL, so a fractional rate loads.
            /// </summary>
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public byte GSTTAXRATE {
                // Reads the whole-number part only: an exported 2.5 reads here as 2, and 0.25
                // reads as 0.
                get {
                    return this.gSTTAXRATEField;
                }
                // Assigning here replaces any fractional GST rate. Writing 18 sets the decimal to
                // 18 too, so the next serialization emits 18.
                set {
                    this.gSTTAXRATEField = value;
                    // Implicit byte-to-decimal widening, which leaves the decimal with no
                    // fractional digits.
                    this.gSTTAXRATEDecimalField = value;
                }
            }
            
            /// <summary>
            /// Named GSTTAXRATE in XML, so this decimal property is what the serializer reads and
            /// writes for the GST rate.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("GSTTAXRATE")]
            public decimal GSTTAXRATEDECIMAL {
                get {
                    return this.gSTTAXRATEDecimalField;
                }
                set {
                    this.gSTTAXRATEDecimalField = value;
                    // The same truncating cast as the VAT setter: 28 stays 28, 2.5 becomes 2, and
                    // 300 throws OverflowException.
                    this.gSTTAXRATEField = (byte)value;
                }
            }
            
            /// <summary>
            /// A negative quantity such as -3 loads, since decimal parsing allows a leading sign.
            /// An empty element throws.
            /// </summary>
            public decimal ORIGINVGOODSQTY {
                get {
                    return this.oRIGINVGOODSQTYField;
                }
                set {
                    this.oRIGINVGOODSQTYField = value;
                }
            }
            
            /// <summary>
            /// Unlike the VAT and GST rates, CAPVATTAXRATE has no decimal companion, so "5.5"
            /// throws while "5" loads.
            /// </summary>
            public byte CAPVATTAXRATE {
                get {
                    return this.cAPVATTAXRATEField;
                }
                set {
                    this.cAPVATTAXRATEField = value;
                }
            }
            
            /// <summary>
            /// The ledger amount as decimal. Missing reads as 0, and non-numeric text throws for
            /// the whole document.
            /// </summary>
            public decimal AMOUNT {
                // A negative amount such as "-1500.00" parses as -1500.00, with its sign kept
                // exactly as exported.
                get {
                    return this.aMOUNTField;
                }
                // A value set in code is written back in invariant form with a dot as the decimal
                // separator, whatever the current culture.
                set {
                    this.aMOUNTField = value;
                }
            }
            
            /// <summary>
            /// Untyped amount: the value is not a decimal, so convert it explicitly and handle null
            /// for an absent element.
            /// </summary>
            public object FBTEXEMPTAMOUNT {
                get {
                    return this.fBTEXEMPTAMOUNTField;
                }
                set {
                    this.fBTEXEMPTAMOUNTField = value;
                }
            }
            
            public object VATASSESSABLEVALUE {
                // Passing this object straight to Convert.ToDecimal does not parse the element
                // text. Pull the text out of the stored object first.
                get {
                    return this.vATASSESSABLEVALUEField;
                }
                set {
                    this.vATASSESSABLEVALUEField = value;
                }
            }
            
            public object VATWCCOSTOFLAND {
                get {
                    return this.vATWCCOSTOFLANDField;
                }
                set {
                    this.vATWCCOSTOFLANDField = value;
                }
            }
            
            public object VATWCDEDLABOURCHARGES {
                get {
                    return this.vATWCDEDLABOURCHARGESField;
                }
                set {
                    this.vATWCDEDLABOURCHARGESField = value;
                }
            }
            
            public object VATWCOTHERDEDUCTIONAMT {
                get {
                    return this.vATWCOTHERDEDUCTIONAMTField;
                }
                set {
                    this.vATWCOTHERDEDUCTIONAMTField = value;
                }
            }
            
            public object VATWCVALUEOFTAXFREEGOODS {
                get {
                    return this.vATWCVALUEOFTAXFREEGOODSField;
                }
                set {
                    this.vATWCVALUEOFTAXFREEGOODSField = value;
                }
            }
            
            public object VATWCOTHERCHARGES {
                get {
                    return this.vATWCOTHERCHARGESField;
                }
                set {
                    this.vATWCOTHERCHARGESField = value;
                }
            }
            
            public object VATWCSUBCONTRACTORAMT {
                get {
                    return this.vATWCSUBCONTRACTORAMTField;
                }
                set {
                    this.vATWCSUBCONTRACTORAMTField = value;
                }
            }
            
            /// <summary>
            /// Untyped, so comparing it with AMOUNT first means extracting and parsing its text,
            /// since the two are not the same type.
            /// </summary>
            public object PREVAMOUNT {
                get {
                    return this.pREVAMOUNTField;
                }
                set {
                    this.pREVAMOUNTField = value;
                }
            }
            
            public object PREVINVTOTALAMT {
                get {
                    return this.pREVINVTOTALAMTField;
                }
                set {
                    this.pREVINVTOTALAMTField = value;
                }
            }
            
            public object VATWCDEDUCTIONAMOUNT {
                get {
                    return this.vATWCDEDUCTIONAMOUNTField;
                }
                set {
                    this.vATWCDEDUCTIONAMOUNTField = value;
                }
            }
            
            public object ORIGINVGOODSVALUE {
                get {
                    return this.oRIGINVGOODSVALUEField;
                }
                set {
                    this.oRIGINVGOODSVALUEField = value;
                }
            }
            
            public object CENVATCAPTINPUTAMT {
                get {
                    return this.cENVATCAPTINPUTAMTField;
                }
                set {
                    this.cENVATCAPTINPUTAMTField = value;
                }
            }
            
            /// <summary>
            /// The assessable value stays object. Any arithmetic with AMOUNT needs a checked
            /// conversion first.
            /// </summary>
            public object GSTASSESSABLEVALUE {
                get {
                    return this.gSTASSESSABLEVALUEField;
                }
                set {
                    this.gSTASSESSABLEVALUEField = value;
                }
            }
            
            /// <summary>
            /// The IGST, CGST, SGST and cess liabilities are untyped, so totals built from them
            /// must convert each value and treat null as absent.
            /// </summary>
            public object IGSTLIABILITY {
                get {
                    return this.iGSTLIABILITYField;
                }
                set {
                    this.iGSTLIABILITYField = value;
                }
            }
            
            public object CGSTLIABILITY {
                get {
                    return this.cGSTLIABILITYField;
                }
                set {
                    this.cGSTLIABILITYField = value;
                }
            }
            
            /// <summary>
            /// Equality between two of these untyped liability values compares object references.
            /// So == on two loaded values is false even when their texts match.
            /// </summary>
            public object SGSTLIABILITY {
                get {
                    return this.sGSTLIABILITYField;
                }
                set {
                    this.sGSTLIABILITYField = value;
                }
            }
            
            public object GSTCESSLIABILITY {
                get {
                    return this.gSTCESSLIABILITYField;
                }
                set {
                    this.gSTCESSLIABILITYField = value;
                }
            }
            
            public object GSTOVRDNASSESSABLEVALUE {
                get {
                    return this.gSTOVRDNASSESSABLEVALUEField;
                }
                set {
                    this.gSTOVRDNASSESSABLEVALUEField = value;
                }
            }
            
            /// <summary>
            /// A separate element from GSTASSESSABLEVALUE. Each is read on its own, and neither is
            /// derived from the other.
            /// </summary>
            public object GSTASSBLVALUE {
                get {
                    return this.gSTASSBLVALUEField;
                }
                set {
                    this.gSTASSBLVALUEField = value;
                }
            }
            
            public object ORIGINVGOODSTAXVALUE {
                get {
                    return this.oRIGINVGOODSTAXVALUEField;
                }
                set {
                    this.oRIGINVGOODSTAXVALUEField = value;
                }
            }
            
            public object VATWCESTABLISHMENTCOST {
                get {
                    return this.vATWCESTABLISHMENTCOSTField;
                }
                set {
                    this.vATWCESTABLISHMENTCOSTField = value;
                }
            }
            
            public object VATWCCONTRACTORPROFIT {
                get {
                    return this.vATWCCONTRACTORPROFITField;
                }
                set {
                    this.vATWCCONTRACTORPROFITField = value;
                }
            }
            
            public object VATWCPLANNINGDESIGNFEES {
                get {
                    return this.vATWCPLANNINGDESIGNFEESField;
                }
                set {
                    this.vATWCPLANNINGDESIGNFEESField = value;
                }
            }
            
            public object VATWCMACHINERYTOOLSCHARGES {
                get {
                    return this.vATWCMACHINERYTOOLSCHARGESField;
                }
                set {
                    this.vATWCMACHINERYTOOLSCHARGESField = value;
                }
            }
            
            public object VATWCCONSUMABLESCOST {
                get {
                    return this.vATWCCONSUMABLESCOSTField;
                }
                set {
                    this.vATWCCONSUMABLESCOSTField = value;
                }
            }
            
            /// <summary>
            /// Kept as a string, unlike the other amounts. Parse it explicitly and expect empty or
            /// null.
            /// </summary>
            public string VATEXPAMOUNT {
                // Because the text is kept as is, a value such as "1,234.50" loads here without
                // error, whereas the same text in AMOUNT would fail the whole document.
                get {
                    return this.vATEXPAMOUNTField;
                }
                set {
                    this.vATEXPAMOUNTField = value;
                }
            }
            
            /// <summary>
            /// Distinct from VATASSESSABLEVALUE above. The two are filled from different elements,
            /// and nothing here keeps them in step.
            /// </summary>
            public object VATASSBLVALUE {
                get {
                    return this.vATASSBLVALUEField;
                }
                set {
                    this.vATASSBLVALUEField = value;
                }
            }
            
            public object VATACCEPTEDTAXAMT {
                get {
                    return this.vATACCEPTEDTAXAMTField;
                }
                set {
                    this.vATACCEPTEDTAXAMTField = value;
                }
            }
            
            public object VATACCEPTEDADDLTAXAMT {
                get {
                    return this.vATACCEPTEDADDLTAXAMTField;
                }
                set {
                    this.vATACCEPTEDADDLTAXAMTField = value;
                }
            }
            
            /// <summary>
            /// Untyped cash value, null when absent, so a total over entries has to skip nulls.
            /// </summary>
            public object CASHRECEIVED {
                get {
                    return this.cASHRECEIVEDField;
                }
                set {
                    this.cASHRECEIVEDField = value;
                }
            }
            
            /// <summary>
            /// The property name is also the element name the serializer expects, so the export
            /// must use this exact spelling.
            /// </summary>
            public object CAPVATASSEABLEVALUE {
                get {
                    return this.cAPVATASSEABLEVALUEField;
                }
                set {
                    this.cAPVATASSEABLEVALUEField = value;
                }
            }
            
            /// <summary>
            /// Untyped, unlike CAPVATTAXRATE, so its text is not parsed during loading and cannot
            /// fail on format.
            /// </summary>
            public object CAPVATTAXVALUE {
                get {
                    return this.cAPVATTAXVALUEField;
                }
                set {
                    this.cAPVATTAXVALUEField = value;
                }
            }
            
        }
    }
}
