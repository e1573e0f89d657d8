/*
 * Maps part of an XML sales voucher report onto objects for XmlSerializer: the remaining members
 * of the ledger entry, plus the classes for one old audit entry id, one bill allocation and one
 * inventory entry. Data flows one way while loading. The serializer walks the response XML,
 * creates each nested class when it reaches the element bound to it, and passes parsed values to
 * the property setters. Byte, sbyte and decimal members are converted from text by
 * invariant-culture rules, and bad text there fails the whole load. String members take the text
 * as it is, and object members keep the content unconverted. No member does more than store and
 * return its value, so the calls need no order.
 */
using System.Xml.Serialization;

namespace BusinessEntity.Reports.Sales
{
    public partial class SalesVoucherReportResponse
    {
        public partial class ENVELOPEBODYTALLYMESSAGEVOUCHERLEDGERENTRIESLIST
        {
            /// <summary>
            /// Each denomination count is a byte, so it holds 0 to 255. A count above 255, or a
            /// negative or fractional one, makes deserialization throw.
            /// </summary>
            public byte DENOMINATIONCOUNT2000X
            {
                // The serializer calls the setter only when the element is present. A missing
                // count keeps the default 0, the same as an explicit zero, so this value alone
                // cannot tell the two apart.
                get
                {
                    return this.dENOMINATIONCOUNT2000XField;
                }
                // The byte range is enforced only when text is parsed. Code that assigns a wider
                // number must cast, and an unchecked cast wraps, so (byte)300 stores 44 without
                // any error.
                set
                {
                    this.dENOMINATIONCOUNT2000XField = value;
                }
            }

            /// <summary>
            /// C# promotes byte operands to int, so adding counts of 200 and 100 yields the int
            /// 300. Storing such a sum back into a count needs a cast, and that cast wraps as
            /// described above.
            /// </summary>
            public byte DENOMINATIONCOUNT1000X
            {
                get
                {
                    return this.dENOMINATIONCOUNT1000XField;
                }
                set
                {
                    this.dENOMINATIONCOUNT1000XField = value;
                }
            }

            /// <summary>
            /// The byte parsing reads "12" as 12. "12.0" fails the format check and "256"
            /// overflows, and either one makes the whole response fail to load.
            /// </summary>
            public byte DENOMINATIONCOUNT500X
            {
                get
                {
                    return this.dENOMINATIONCOUNT500XField;
                }
                set
                {
                    this.dENOMINATIONCOUNT500XField = value;
                }
            }

            public byte DENOMINATIONCOUNT200X
            {
                get
                {
                    return this.dENOMINATIONCOUNT200XField;
                }
                set
                {
                    this.dENOMINATIONCOUNT200XField = value;
                }
            }

            /// <summary>
            /// The byte parsing allows whitespace before and after the digits, so " 7 " loads as 7.
            /// Text with letters or a decimal point does not load.
            /// </summary>
            public byte DENOMINATIONCOUNT100X
            {
                get
                {
                    return this.dENOMINATIONCOUNT100XField;
                }
                set
                {
                    this.dENOMINATIONCOUNT100XField = value;
                }
            }

            public byte DENOMINATIONCOUNT50X
            {
                get
                {
                    return this.dENOMINATIONCOUNT50XField;
                }
                set
                {
                    this.dENOMINATIONCOUNT50XField = value;
                }
            }

            public byte DENOMINATIONCOUNT20X
            {
                get
                {
                    return this.dENOMINATIONCOUNT20XField;
                }
                set
                {
                    this.dENOMINATIONCOUNT20XField = value;
                }
            }

            public byte DENOMINATIONCOUNT10X
            {
                get
                {
                    return this.dENOMINATIONCOUNT10XField;
                }
                set
                {
                    this.dENOMINATIONCOUNT10XField = value;
                }
            }

            /// <summary>
            /// A leading sign is accepted, but the result must still fall in 0 to 255. "+5" loads
            /// as 5 and "-1" throws.
            /// </summary>
            public byte DENOMINATIONCOUNT5X
            {
                get
                {
                    return this.dENOMINATIONCOUNT5XField;
                }
                set
                {
                    this.dENOMINATIONCOUNT5XField = value;
                }
            }

            public byte DENOMINATIONCOUNT2X
            {
                get
                {
                    return this.dENOMINATIONCOUNT2XField;
                }
                set
                {
                    this.dENOMINATIONCOUNT2XField = value;
                }
            }

            /// <summary>
            /// Nothing in the class combines these counts. Any total across them has to be computed
            /// by the caller, in int or decimal so the sum does not wrap.
            /// </summary>
            public byte DENOMINATIONCOUNT1X
            {
                get
                {
                    return this.dENOMINATIONCOUNT1XField;
                }
                set
                {
                    this.dENOMINATIONCOUNT1XField = value;
                }
            }

            /// <summary>
            /// Typed object, so the element content is kept as XML nodes rather than converted to a
            /// number. Absence leaves null.
            /// </summary>
            public object DENOMINATIONAMOUNTOTHERS
            {
                get
                {
                    return this.dENOMINATIONAMOUNTOTHERSField;
                }
                set
                {
                    this.dENOMINATIONAMOUNTOTHERSField = value;
                }
            }

            /// <summary>
            /// Even a plain name is held as object. A direct cast to string throws
            /// InvalidCastException whenever the stored runtime type is not string, so test it with
            /// "is" or "as" first.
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

            /// <summary>
            /// Object members are not parsed. Malformed content here never makes the load fail,
            /// unlike the byte members around it.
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
            /// This amount is not decimal, so arithmetic needs the caller to take the text out of
            /// the stored content and parse it. Parse with the invariant culture to match how the
            /// decimal members are read.
            /// </summary>
            public object VATGCCTAXAMOUNT
            {
                get
                {
                    return this.vATGCCTAXAMOUNTField;
                }
                set
                {
                    this.vATGCCTAXAMOUNTField = value;
                }
            }

            /// <summary>
            /// The + operator is not defined on object. Adding this value to GSTDUTYAMOUNT or
            /// another tax amount needs both to be extracted and parsed first.
            /// </summary>
            public object GSTCOMPDUTYAMOUNT
            {
                get
                {
                    return this.gSTCOMPDUTYAMOUNTField;
                }
                set
                {
                    this.gSTCOMPDUTYAMOUNTField = value;
                }
            }

            public object EXCISETEMPDUTYVAL
            {
                get
                {
                    return this.eXCISETEMPDUTYVALField;
                }
                set
                {
                    this.eXCISETEMPDUTYVALField = value;
                }
            }

            /// <summary>
            /// The flag is held as object, not as a string like the inventory flags further down.
            /// Comparing it against yes/no text therefore needs its content extracted first.
            /// </summary>
            public object ISVATADJLEDGER
            {
                get
                {
                    return this.iSVATADJLEDGERField;
                }
                set
                {
                    this.iSVATADJLEDGERField = value;
                }
            }

            /// <summary>
            /// Byte, so only whole values 0 to 255 parse. Anything else makes the whole response
            /// fail to load.
            /// </summary>
            public byte VATASSESMENTATE
            {
                // A missing element leaves 0. "18" loads as 18.
                get
                {
                    return this.vATASSESMENTATEField;
                }
                set
                {
                    this.vATASSESMENTATEField = value;
                }
            }

            public object GSTLEDGERDISCOUNT
            {
                get
                {
                    return this.gSTLEDGERDISCOUNTField;
                }
                set
                {
                    this.gSTLEDGERDISCOUNTField = value;
                }
            }

            /// <summary>
            /// Kept unconverted like the other object members, so its type at runtime depends on
            /// what the serializer built from the element content.
            /// </summary>
            public object GVATLEDGEREXCISE
            {
                get
                {
                    return this.gVATLEDGEREXCISEField;
                }
                set
                {
                    this.gVATLEDGEREXCISEField = value;
                }
            }

            public object GSTDUTYAMOUNT
            {
                get
                {
                    return this.gSTDUTYAMOUNTField;
                }
                set
                {
                    this.gSTDUTYAMOUNTField = value;
                }
            }

            public object RBVATTAXAMOUNT
            {
                get
                {
                    return this.rBVATTAXAMOUNTField;
                }
                set
                {
                    this.rBVATTAXAMOUNTField = value;
                }
            }

            /// <summary>
            /// No numeric conversion applies here. A figure in this element adds nothing to the
            /// decimal totals unless a caller parses it.
            /// </summary>
            public object SALESCESSTAXAMOUNT
            {
                get
                {
                    return this.sALESCESSTAXAMOUNTField;
                }
                set
                {
                    this.sALESCESSTAXAMOUNTField = value;
                }
            }

            /// <summary>
            /// Left unparsed like the tax amounts above. The class applies no rounding from it to
            /// any decimal member.
            /// </summary>
            public object INVOICEROUNDINGDIFFVAL
            {
                get
                {
                    return this.iNVOICEROUNDINGDIFFVALField;
                }
                set
                {
                    this.iNVOICEROUNDINGDIFFVALField = value;
                }
            }

            /// <summary>
            /// The element name contains a dot, which no C# identifier allows. The attribute binds
            /// the property to "SERVICETAXDETAILS.LIST". Dropping it silently leaves this null,
            /// because the serializer would then look for "SERVICETAXDETAILSLIST". The same holds
            /// for every ".LIST" mapping below.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("SERVICETAXDETAILS.LIST")]
            public object SERVICETAXDETAILSLIST
            {
                get
                {
                    return this.sERVICETAXDETAILSLISTField;
                }
                set
                {
                    this.sERVICETAXDETAILSLISTField = value;
                }
            }

            /// <summary>
            /// Unlike BILLALLOCATIONSLIST below, this is a single object. Bank allocation content
            /// is never bound to a typed class and stays unconverted.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("BANKALLOCATIONS.LIST")]
            public object BANKALLOCATIONSLIST
            {
                get
                {
                    return this.bANKALLOCATIONSLISTField;
                }
                set
                {
                    this.bANKALLOCATIONSLISTField = value;
                }
            }

            /// <summary>
            /// The only typed list on the ledger entry. An array, so when the element repeats,
            /// each occurrence is collected in document order. It stays null when there are none.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("BILLALLOCATIONS.LIST")]
            public ENVELOPEBODYTALLYMESSAGEVOUCHERLEDGERENTRIESLISTBILLALLOCATIONSLIST[] BILLALLOCATIONSLIST
            {
                // The getter returns the array reference itself, so changing an element through it
                // changes this entry. It is null when no bill allocation element appeared, and a
                // foreach over null throws NullReferenceException.
                get
                {
                    return this.bILLALLOCATIONSLISTField;
                }
                set
                {
                    // The setter accepts null or an empty array. Both mean no allocations to a
                    // reader, but only the empty array can be iterated without a null check.
                    this.bILLALLOCATIONSLISTField = value;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute("INTERESTCOLLECTION.LIST")]
            public object INTERESTCOLLECTIONLIST
            {
                // The same element name is mapped again on the bill allocation class below. The
                // two bindings are separate, and each takes the element at its own nesting level.
                get
                {
                    return this.iNTERESTCOLLECTIONLISTField;
                }
                set
                {
                    this.iNTERESTCOLLECTIONLISTField = value;
                }
            }

            /// <summary>
            /// As object, the audit entry content is not bound to the OLDAUDITENTRYIDS class, which
            /// holds a typed id and a TYPE attribute.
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

            [System.Xml.Serialization.XmlElementAttribute("ACCOUNTAUDITENTRIES.LIST")]
            public object ACCOUNTAUDITENTRIESLIST
            {
                // XML names match case-sensitively. ACCOUNTAUDITENTRIES.LIST binds here, while any
                // other spelling or casing is not bound to this member and leaves it null.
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
                // Three audit lists sit on this entry, OLDAUDITENTRIES, ACCOUNTAUDITENTRIES and
                // AUDITENTRIES. Each is bound to its own exact element name, and none of them is
                // typed.
                get
                {
                    return this.aUDITENTRIESLISTField;
                }
                set
                {
                    this.aUDITENTRIESLISTField = value;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute("INPUTCRALLOCS.LIST")]
            public object INPUTCRALLOCSLIST
            {
                get
                {
                    return this.iNPUTCRALLOCSLISTField;
                }
                set
                {
                    this.iNPUTCRALLOCSLISTField = value;
                }
            }

            /// <summary>
            /// DUTYHEADDETAILS.LIST and EXCISEDUTYHEADDETAILS.LIST are distinct names. An element
            /// matching one fills only that member and leaves the other null.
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

            [System.Xml.Serialization.XmlElementAttribute("EXCISEDUTYHEADDETAILS.LIST")]
            public object EXCISEDUTYHEADDETAILSLIST
            {
                get
                {
                    return this.eXCISEDUTYHEADDETAILSLISTField;
                }
                set
                {
                    this.eXCISEDUTYHEADDETAILSLISTField = value;
                }
            }

            /// <summary>
            /// Rate details stay unconverted. Any rate inside them is read neither as byte nor as
            /// decimal, so none of the byte range limits apply.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("RATEDETAILS.LIST")]
            public object RATEDETAILSLIST
            {
                get
                {
                    return this.rATEDETAILSLISTField;
                }
                set
                {
                    this.rATEDETAILSLISTField = value;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute("SUMMARYALLOCS.LIST")]
            public object SUMMARYALLOCSLIST
            {
                get
                {
                    return this.sUMMARYALLOCSLISTField;
                }
                set
                {
                    this.sUMMARYALLOCSLISTField = value;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute("STPYMTDETAILS.LIST")]
            public object STPYMTDETAILSLIST
            {
                get
                {
                    return this.sTPYMTDETAILSLISTField;
                }
                set
                {
                    this.sTPYMTDETAILSLISTField = value;
                }
            }

            /// <summary>
            /// Bound by its exact dotted name like the other lists. Its content is not checked
            /// against any type.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("EXCISEPAYMENTALLOCATIONS.LIST")]
            public object EXCISEPAYMENTALLOCATIONSLIST
            {
                get
                {
                    return this.eXCISEPAYMENTALLOCATIONSLISTField;
                }
                set
                {
                    this.eXCISEPAYMENTALLOCATIONSLISTField = value;
                }
            }

            /// <summary>
            /// Only the exact name BILLALLOCATIONS.LIST fills the typed array above.
            /// TAXBILLALLOCATIONS.LIST lands here and is not converted to bill allocation objects.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("TAXBILLALLOCATIONS.LIST")]
            public object TAXBILLALLOCATIONSLIST
            {
                get
                {
                    return this.tAXBILLALLOCATIONSLISTField;
                }
                set
                {
                    this.tAXBILLALLOCATIONSLISTField = value;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute("TAXOBJECTALLOCATIONS.LIST")]
            public object TAXOBJECTALLOCATIONSLIST
            {
                get
                {
                    return this.tAXOBJECTALLOCATIONSLISTField;
                }
                set
                {
                    this.tAXOBJECTALLOCATIONSLISTField = value;
                }
            }

            /// <summary>
            /// Kept as object, so expense allocation content is available to callers only in
            /// unconverted form.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("TDSEXPENSEALLOCATIONS.LIST")]
            public object TDSEXPENSEALLOCATIONSLIST
            {
                get
                {
                    return this.tDSEXPENSEALLOCATIONSLISTField;
                }
                set
                {
                    this.tDSEXPENSEALLOCATIONSLISTField = value;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute("VATSTATUTORYDETAILS.LIST")]
            public object VATSTATUTORYDETAILSLIST
            {
                get
                {
                    return this.vATSTATUTORYDETAILSLISTField;
                }
                set
                {
                    this.vATSTATUTORYDETAILSLISTField = value;
                }
            }

            /// <summary>
            /// Same dotted-name binding. A missing element leaves null, and a present one holds
            /// whatever content object the serializer built.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("COSTTRACKALLOCATIONS.LIST")]
            public object COSTTRACKALLOCATIONSLIST
            {
                get
                {
                    return this.cOSTTRACKALLOCATIONSLISTField;
                }
                set
                {
                    this.cOSTTRACKALLOCATIONSLISTField = value;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute("REFVOUCHERDETAILS.LIST")]
            public object REFVOUCHERDETAILSLIST
            {
                get
                {
                    return this.rEFVOUCHERDETAILSLISTField;
                }
                set
                {
                    this.rEFVOUCHERDETAILSLISTField = value;
                }
            }

            /// <summary>
            /// Invoice-wise details are not typed. Callers that need their values must walk the
            /// stored content themselves.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("INVOICEWISEDETAILS.LIST")]
            public object INVOICEWISEDETAILSLIST
            {
                get
                {
                    return this.iNVOICEWISEDETAILSLISTField;
                }
                set
                {
                    this.iNVOICEWISEDETAILSLISTField = value;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute("VATITCDETAILS.LIST")]
            public object VATITCDETAILSLIST
            {
                get
                {
                    return this.vATITCDETAILSLISTField;
                }
                set
                {
                    this.vATITCDETAILSLISTField = value;
                }
            }

            /// <summary>
            /// Last mapped list of the ledger entry. Like most of the lists above, it is bound by
            /// exact name and not converted.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("ADVANCETAXDETAILS.LIST")]
            public object ADVANCETAXDETAILSLIST
            {
                get
                {
                    return this.aDVANCETAXDETAILSLISTField;
                }
                set
                {
                    this.aDVANCETAXDETAILSLISTField = value;
                }
            }
        }

        [System.SerializableAttribute()]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public partial class ENVELOPEBODYTALLYMESSAGEVOUCHERLEDGERENTRIESLISTOLDAUDITENTRYIDSLIST
        {
            /// <summary>
            /// Read from the child element of the same name. As an sbyte it holds only -128 to 127,
            /// so a larger id makes deserialization throw instead of being truncated.
            /// </summary>
            private sbyte oLDAUDITENTRYIDSField;

            /// <summary>
            /// XmlAttribute makes this read from the TYPE attribute on the enclosing element, not
            /// from a child element. An absent attribute leaves it null.
            /// </summary>
            private string tYPEField;

            /// <summary>
            /// Unlike the byte members, sbyte accepts negatives. "-3" loads as -3 and "127" loads,
            /// while "128" throws. A missing child element leaves 0.
            /// </summary>
            public sbyte OLDAUDITENTRYIDS
            {
                get
                {
                    return this.oLDAUDITENTRYIDSField;
                }
                set
                {
                    this.oLDAUDITENTRYIDSField = value;
                }
            }

            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string TYPE
            {
                // The attribute text is stored exactly as it appeared, including its case.
                // Comparisons against it must match that text.
                get
                {
                    return this.tYPEField;
                }
                set
                {
                    this.tYPEField = value;
                }
            }
        }

        [System.SerializableAttribute()]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public partial class ENVELOPEBODYTALLYMESSAGEVOUCHERLEDGERENTRIESLISTBILLALLOCATIONSLIST
        {
            /// <summary>
            /// One bill allocation under a ledger entry. The class maps an anonymous schema type,
            /// so it has no XML type name of its own and is matched only by the element name its
            /// parent declares.
            /// </summary>
            private object yEARENDField;

            /// <summary>
            /// A plain string. An empty NAME element yields an empty string while a missing one
            /// leaves null, so a null check alone misses the empty case.
            /// </summary>
            private string nAMEField;

            /// <summary>
            /// The credit period is not parsed as a number or a date. Any text loads, and callers
            /// convert it if they need it.
            /// </summary>
            private object bILLCREDITPERIODField;

            private object tDSDEDUCTEESECTIONNUMBERField;

            private object tDSLEDGERNCField;

            private object sERVICETAXLEDGERField;

            /// <summary>
            /// There is no enum, so any bill type text loads. Comparisons must match it exactly,
            /// and ordinal string equality is case-sensitive.
            /// </summary>
            private string bILLTYPEField;

            private object sUMNAMEField;

            /// <summary>
            /// The flag is a string and the rate beside it is a byte. A missing rate reads 0
            /// whatever this flag says, so callers need to read both together.
            /// </summary>
            private string tDSDEDUCTEEISSPECIALRATEField;

            /// <summary>
            /// A byte rate parses only whole numbers from 0 to 255. A value such as 7.5 or a
            /// negative figure makes the whole document fail to deserialize.
            /// </summary>
            private byte tDSDEDUCTEESPECIALRATEField;

            /// <summary>
            /// Decimal parsing accepts a leading minus sign, so the sign of the allocation is kept.
            /// Empty text in this element fails to parse as a decimal.
            /// </summary>
            private decimal aMOUNTField;

            /// <summary>
            /// Backing value for the dotted INTERESTCOLLECTION.LIST element. It holds content only
            /// when that element appears inside this bill allocation.
            /// </summary>
            private object iNTERESTCOLLECTIONLISTField;

            /// <summary>
            /// Backing value for STBILLCATEGORIES.LIST. It stays null when the element is absent.
            /// </summary>
            private object sTBILLCATEGORIESLISTField;

            /// <summary>
            /// Year-end content is held unconverted. No boolean or date parsing is applied, so
            /// unusual text never fails the load.
            /// </summary>
            public object YEAREND
            {
                get
                {
                    return this.yEARENDField;
                }
                set
                {
                    this.yEARENDField = value;
                }
            }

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
            /// The credit period comes back as object. A cast to int or string fails unless the
            /// runtime type matches.
            /// </summary>
            public object BILLCREDITPERIOD
            {
                get
                {
                    return this.bILLCREDITPERIODField;
                }
                set
                {
                    this.bILLCREDITPERIODField = value;
                }
            }

            public object TDSDEDUCTEESECTIONNUMBER
            {
                get
                {
                    return this.tDSDEDUCTEESECTIONNUMBERField;
                }
                set
                {
                    this.tDSDEDUCTEESECTIONNUMBERField = value;
                }
            }

            /// <summary>
            /// Kept as object like the other ledger and section references here. It is not linked
            /// to any ledger entry object.
            /// </summary>
            public object TDSLEDGERNC
            {
                get
                {
                    return this.tDSLEDGERNCField;
                }
                set
                {
                    this.tDSLEDGERNCField = value;
                }
            }

            public object SERVICETAXLEDGER
            {
                get
                {
                    return this.sERVICETAXLEDGERField;
                }
                set
                {
                    this.sERVICETAXLEDGERField = value;
                }
            }

            public string BILLTYPE
            {
                get
                {
                    return this.bILLTYPEField;
                }
                set
                {
                    this.bILLTYPEField = value;
                }
            }

            public object SUMNAME
            {
                get
                {
                    return this.sUMNAMEField;
                }
                set
                {
                    this.sUMNAMEField = value;
                }
            }

            public string TDSDEDUCTEEISSPECIALRATE
            {
                get
                {
                    return this.tDSDEDUCTEEISSPECIALRATEField;
                }
                set
                {
                    this.tDSDEDUCTEEISSPECIALRATEField = value;
                }
            }

            /// <summary>
            /// "10" loads as 10, and a missing element leaves 0. Because of the byte type, any text
            /// that is not a whole number from 0 to 255 aborts the whole document, not only this
            /// allocation.
            /// </summary>
            public byte TDSDEDUCTEESPECIALRATE
            {
                get
                {
                    return this.tDSDEDUCTEESPECIALRATEField;
                }
                set
                {
                    this.tDSDEDUCTEESPECIALRATEField = value;
                }
            }

            /// <summary>
            /// XmlConvert reads decimals with invariant rules and no group separators or exponent.
            /// "-1500.50" loads as -1500.50, while "1,500.50" and "1.5E3" both throw. A missing
            /// element leaves 0.
            /// </summary>
            public decimal AMOUNT
            {
                get
                {
                    return this.aMOUNTField;
                }
                // Decimal keeps exact base-ten cents, so 0.1m + 0.2m equals 0.3m exactly when
                // allocation amounts are summed.
                set
                {
                    this.aMOUNTField = value;
                }
            }

            /// <summary>
            /// The dotted name "INTERESTCOLLECTION.LIST" cannot be a C# identifier, so the element
            /// name is mapped here. Without the attribute the serializer expects
            /// "INTERESTCOLLECTIONLIST" and this stays null.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("INTERESTCOLLECTION.LIST")]
            public object INTERESTCOLLECTIONLIST
            {
                get
                {
                    return this.iNTERESTCOLLECTIONLISTField;
                }
                set
                {
                    this.iNTERESTCOLLECTIONLISTField = value;
                }
            }

            /// <summary>
            /// Bound through its dotted name, and stored without conversion like the other lists on
            /// this class.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("STBILLCATEGORIES.LIST")]
            public object STBILLCATEGORIESLIST
            {
                get
                {
                    return this.sTBILLCATEGORIESLISTField;
                }
                set
                {
                    this.sTBILLCATEGORIESLISTField = value;
                }
            }
        }

        [System.SerializableAttribute()]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public partial class ENVELOPEBODYTALLYMESSAGEVOUCHERALLINVENTORYENTRIESLIST
        {
            /// <summary>
            /// One inventory line of the voucher. Many members are typed object: the serializer
            /// does not convert their text to a number or date, so callers must inspect the node
            /// content themselves.
            /// </summary>
            private object oRIGINVOICEDATEField;

            /// <summary>
            /// The sales invoice date is held as object, not DateTime. Its format is never checked
            /// during loading.
            /// </summary>
            private object oRIGSALESINVDATEField;

            private object dESCRIPTIONField;

            /// <summary>
            /// Among the descriptive members from the original invoice date down to ADDLAMOUNT,
            /// only the stock item name is a string. An empty element gives "" and a missing one
            /// gives null.
            /// </summary>
            private string sTOCKITEMNAMEField;

            private object sTATNATURENAMEField;

            private object eXCISECLASSIFICATIONNAMEField;

            private object iSZRBASICSERVICEField;

            /// <summary>
            /// Tariff content stays unconverted. Callers that group or compare by tariff must first
            /// extract the text.
            /// </summary>
            private object eXCISETARIFFField;

            private object eXCISEEXEMPTIONField;

            private object tRADERCNSALESNUMBERField;

            private object bASICPACKAGEMARKSField;

            /// <summary>
            /// The package count is not numeric here. "3" and "three" both load, and callers decide
            /// how to parse it.
            /// </summary>
            private object bASICNUMPACKAGESField;

            private object sDTAXCLASSIFICATIONNAMEField;

            private object nATUREOFCOMPONENTField;

            private object cOMPONENTLISTTYPEField;

            private object dISPLAYNATUREOFCOMPONENTField;

            private object bOMNAMEField;

            private object oRIGINVOICENUMBERField;

            private object oRIGINVOICEBOOKNAMEField;

            private object oRIGSALESINVNOField;

            private object eXCISERETURNINVOICENOField;

            private object rEASONOFREJECTIONField;

            private object eXCISECREDITPARTYField;

            private object eXCISECREDITSTKITEMField;

            private object eXCISECREDITCATEGORYField;

            private object tRADERSUPPLIERINVOICENOField;

            private object eXCISESALESINVOICENOField;

            /// <summary>
            /// Unlike AMOUNT further down, the additional amount is object. It is not included in
            /// any decimal arithmetic without parsing.
            /// </summary>
            private object aDDLAMOUNTField;

            /// <summary>
            /// The yes/no style flags are strings, not bool. XmlSerializer's bool parsing accepts
            /// only true, false, 1 and 0, so any other text would throw there.
            /// </summary>
            private string iSDEEMEDPOSITIVEField;

            /// <summary>
            /// A string like the other flags. An empty element gives "" and a missing one null, and
            /// both differ from explicit yes/no text.
            /// </summary>
            private string iSLASTDEEMEDPOSITIVEField;

            private string iSAUTONEGATEField;

            private string iSCUSTOMSCLEARANCEField;

            private string iSTRACKCOMPONENTField;

            private string iSTRACKPRODUCTIONField;

            /// <summary>
            /// Primary-item text is stored exactly as received, so any check on it is the caller's
            /// own text comparison.
            /// </summary>
            private string iSPRIMARYITEMField;

            private string iSSCRAPField;

            /// <summary>
            /// Kept as raw text. Any unit or separator in the value reaches callers unparsed, and
            /// they must split and parse it themselves.
            /// </summary>
            private string rATEField;

            /// <summary>
            /// The discount, VAT rate and original goods quantity are decimal, so 0.5 or 300.5 loads.
            /// The rate and duty fields after them are bytes and accept only integers 0 to 255. A
            /// fractional percentage or negative value there throws during deserialization.
            /// </summary>
            private decimal dISCOUNTField;

            /// <summary>
            /// Read with invariant decimal rules. "12.5" loads as 12.5, while "12,5" throws because
            /// a comma is not accepted as a separator.
            /// </summary>
            private decimal vATTAXRATEField;

            /// <summary>
            /// Quantity members here use three types: this one is decimal, the original actual and
            /// billed quantities are object, and ACTUALQTY and BILLEDQTY are strings.
            /// </summary>
            private decimal oRIGINVGOODSQTYField;

            /// <summary>
            /// A byte. "3" loads, while "3.5" or "-3" aborts the whole load.
            /// </summary>
            private byte eXCISEMRPABATEMENTField;

            private byte aDDLCOSTPERCField;

            private byte rEVISEDRATEOFDUTYField;

            private byte oRIGRATEOFDUTYField;

            private byte oRIGMRPABATEMENTField;

            private byte eXCISERETURNDUTYRATEField;

            private byte gVATEXCISERATEField;

            /// <summary>
            /// Decimal, so fractional and negative line amounts keep full precision, unlike the
            /// byte rates above.
            /// </summary>
            private decimal aMOUNTField;

            /// <summary>
            /// Assessable values are held as object. They do not take part in decimal sums unless
            /// extracted and parsed by the caller.
            /// </summary>
            private object eXCISEASSESSABLEVALUEField;

            private object vATASSESSABLEVALUEField;

            private object oRIGINVGOODSVALUEField;

            private object gSTASSBLVALUEField;

            private object oRIGINVGOODSTAXVALUEField;

            private object vATASSBLVALUEField;

            private object vATACCEPTEDTAXAMTField;

            private object vATACCEPTEDADDLTAXAMTField;

            private object gVATEXCISEAMTField;

            /// <summary>
            /// Both quantities stay strings, so any unit text in them is not stripped. Numeric work
            /// needs explicit parsing.
            /// </summary>
            private string aCTUALQTYField;

            private string bILLEDQTYField;

            /// <summary>
            /// Unlike ACTUALQTY, which is a string, the original actual quantity is object, so
            /// reading it as text needs a type check.
            /// </summary>
            private object oRIGACTUALQTYField;

            private object oRIGBILLEDQTYField;

            private object eXCISERETURNINVOICEQTYField;

            private object uSABLEQTYField;

            private object eXCISECREDITPENDINGQTYField;

            private object mRPRATEField;

            private object eXCISEMRPRATEField;

            private object oRIGRATEField;

            private object rEVISEDRATEField;

            private object eSCALATIONRATEField;

            private object oRIGMRPRATEField;

            private object oRIGRATEOFQTYField;

            private object rEVISEDRATEOFQTYField;

            /// <summary>
            /// The inclusive VAT rate is object, while VATTAXRATE is decimal, so the two cannot be
            /// compared directly without converting this one.
            /// </summary>
            private object iNCLVATRATEField;

            private object iNCLUSIVETAXVALUEField;

            private object iSINCLTAXRATEFIELDEDITEDField;

            private object iSSTOCKITEMEXISTField;

            private object sTOCKITEMACTQTYField;

            private object tEMPISEXCISEITEMEXISTField;

            private object iSEXCISEOVERRIDEDETAILSField;

            private object iSALLOCATEDINACCTField;

            private object pREVREVISEDRATEPERField;

            private object pREVSTOCKITEMNAMEField;

            private object eXCISECREDITNOTENUMBERField;

            private object oRIGCONSUMEQTYField;

            private object tEMPSTKBOMQTYField;

            /// <summary>
            /// A decimal, so a fractional temporary rate such as 7.25 loads.
            /// </summary>
            private decimal tEMPRATEField;

            private object tEMPVATTRANSNATUREField;

            /// <summary>
            /// Unlike tEMPRATE above, this is a byte, so "12.5" here throws while "12" loads.
            /// </summary>
            private byte tEMPVATCLSFNRATEField;

            private object tEMPRBVATCLSTAXAMOUNTField;

            /// <summary>
            /// Typed members whose element is absent stay null, so callers should check before
            /// dereferencing.
            /// </summary>
            private ENVELOPEBODYTALLYMESSAGEVOUCHERALLINVENTORYENTRIESLISTBATCHALLOCATIONSLIST[] bATCHALLOCATIONSLISTField;

            /// <summary>
            /// A single reference, not an array. One accounting allocation object is held, unlike
            /// the batch allocation array above.
            /// </summary>
            private ENVELOPEBODYTALLYMESSAGEVOUCHERALLINVENTORYENTRIESLISTACCOUNTINGALLOCATIONSLIST aCCOUNTINGALLOCATIONSLISTField;

            /// <summary>
            /// Duty head details are object on the inventory entry as on the ledger entry, so
            /// neither level binds them to a type.
            /// </summary>
            private object dUTYHEADDETAILSLISTField;

            private object sUPPLEMENTARYDUTYHEADDETAILSLISTField;

            private object tAXOBJECTALLOCATIONSLISTField;

            private object rEFVOUCHERDETAILSLISTField;

            /// <summary>
            /// Excise allocation content is stored unconverted, and a missing element leaves null.
            /// </summary>
            private object eXCISEALLOCATIONSLISTField;

            private object eXPENSEALLOCATIONSLISTField;

            /// <summary>
            /// Not a DateTime, so no date format is enforced. Unexpected date text never fails the
            /// load, but the caller must parse it.
            /// </summary>
            public object ORIGINVOICEDATE
            {
                get
                {
                    return this.oRIGINVOICEDATEField;
                }
                set
                {
                    this.oRIGINVOICEDATEField = value;
                }
            }

            public object ORIGSALESINVDATE
            {
                get
                {
                    return this.oRIGSALESINVDATEField;
                }
                set
                {
                    this.oRIGSALESINVDATEField = value;
                }
            }

            public object DESCRIPTION
            {
                get
                {
                    return this.dESCRIPTIONField;
                }
                set
                {
                    this.dESCRIPTIONField = value;
                }
            }

            /// <summary>
            /// Returns the stored string as it is. An empty string and null mean different things,
            /// as noted for the field.
            /// </summary>
            public string STOCKITEMNAME
            {
                get
                {
                    return this.sTOCKITEMNAMEField;
                }
                set
                {
                    this.sTOCKITEMNAMEField = value;
                }
            }

            public object STATNATURENAME
            {
                get
                {
                    return this.sTATNATURENAMEField;
                }
                set
                {
                    this.sTATNATURENAMEField = value;
                }
            }

            public object EXCISECLASSIFICATIONNAME
            {
                get
                {
                    return this.eXCISECLASSIFICATIONNAMEField;
                }
                set
                {
                    this.eXCISECLASSIFICATIONNAMEField = value;
                }
            }

            public object ISZRBASICSERVICE
            {
                get
                {
                    return this.iSZRBASICSERVICEField;
                }
                set
                {
                    this.iSZRBASICSERVICEField = value;
                }
            }

            public object EXCISETARIFF
            {
                get
                {
                    return this.eXCISETARIFFField;
                }
                set
                {
                    this.eXCISETARIFFField = value;
                }
            }

            public object EXCISEEXEMPTION
            {
                get
                {
                    return this.eXCISEEXEMPTIONField;
                }
                set
                {
                    this.eXCISEEXEMPTIONField = value;
                }
            }

            public object TRADERCNSALESNUMBER
            {
                get
                {
                    return this.tRADERCNSALESNUMBERField;
                }
                set
                {
                    this.tRADERCNSALESNUMBERField = value;
                }
            }

            public object BASICPACKAGEMARKS
            {
                get
                {
                    return this.bASICPACKAGEMARKSField;
                }
                set
                {
                    this.bASICPACKAGEMARKSField = value;
                }
            }

            /// <summary>
            /// The package count stays unparsed, so any numeric check is the caller's job.
            /// </summary>
            public object BASICNUMPACKAGES
            {
                get
                {
                    return this.bASICNUMPACKAGESField;
                }
                set
                {
                    this.bASICNUMPACKAGESField = value;
                }
            }

            public object SDTAXCLASSIFICATIONNAME
            {
                get
                {
                    return this.sDTAXCLASSIFICATIONNAMEField;
                }
                set
                {
                    this.sDTAXCLASSIFICATIONNAMEField = value;
                }
            }

            public object NATUREOFCOMPONENT
            {
                get
                {
                    return this.nATUREOFCOMPONENTField;
                }
                set
                {
                    this.nATUREOFCOMPONENTField = value;
                }
            }

            public object COMPONENTLISTTYPE
            {
                get
                {
                    return this.cOMPONENTLISTTYPEField;
                }
                set
                {
                    this.cOMPONENTLISTTYPEField = value;
                }
            }

            public object DISPLAYNATUREOFCOMPONENT
            {
                get
                {
                    return this.dISPLAYNATUREOFCOMPONENTField;
                }
                set
                {
                    this.dISPLAYNATUREOFCOMPONENTField = value;
                }
            }

            public object BOMNAME
            {
                get
                {
                    return this.bOMNAMEField;
                }
                set
                {
                    this.bOMNAMEField = value;
                }
            }

            /// <summary>
            /// The original invoice number is held as object. Numeric-looking text is not
            /// converted, so leading zeros in the content are kept.
            /// </summary>
            public object ORIGINVOICENUMBER
            {
                get
                {
                    return this.oRIGINVOICENUMBERField;
                }
                set
                {
                    this.oRIGINVOICENUMBERField = value;
                }
            }

            public object ORIGINVOICEBOOKNAME
            {
                get
                {
                    return this.oRIGINVOICEBOOKNAMEField;
                }
                set
                {
                    this.oRIGINVOICEBOOKNAMEField = value;
                }
            }

            public object ORIGSALESINVNO
            {
                get
                {
                    return this.oRIGSALESINVNOField;
                }
                set
                {
                    this.oRIGSALESINVNOField = value;
                }
            }

            public object EXCISERETURNINVOICENO
            {
                get
                {
                    return this.eXCISERETURNINVOICENOField;
                }
                set
                {
                    this.eXCISERETURNINVOICENOField = value;
                }
            }

            public object REASONOFREJECTION
            {
                get
                {
                    return this.rEASONOFREJECTIONField;
                }
                set
                {
                    this.rEASONOFREJECTIONField = value;
                }
            }

            public object EXCISECREDITPARTY
            {
                get
                {
                    return this.eXCISECREDITPARTYField;
                }
                set
                {
                    this.eXCISECREDITPARTYField = value;
                }
            }

            public object EXCISECREDITSTKITEM
            {
                get
                {
                    return this.eXCISECREDITSTKITEMField;
                }
                set
                {
                    this.eXCISECREDITSTKITEMField = value;
                }
            }

            public object EXCISECREDITCATEGORY
            {
                get
                {
                    return this.eXCISECREDITCATEGORYField;
                }
                set
                {
                    this.eXCISECREDITCATEGORYField = value;
                }
            }

            public object TRADERSUPPLIERINVOICENO
            {
                get
                {
                    return this.tRADERSUPPLIERINVOICENOField;
                }
                set
                {
                    this.tRADERSUPPLIERINVOICENOField = value;
                }
            }

            public object EXCISESALESINVOICENO
            {
                get
                {
                    return this.eXCISESALESINVOICENOField;
                }
                set
                {
                    this.eXCISESALESINVOICENOField = value;
                }
            }

            /// <summary>
            /// Returns the unconverted additional amount. It is not added into AMOUNT.
            /// </summary>
            public object ADDLAMOUNT
            {
                get
                {
                    return this.aDDLAMOUNTField;
                }
                set
                {
                    this.aDDLAMOUNTField = value;
                }
            }

            /// <summary>
            /// Compare with care: ordinal string equality is case-sensitive, so "Yes" and "yes" are
            /// not equal unless a case-insensitive comparer is used.
            /// </summary>
            public string ISDEEMEDPOSITIVE
            {
                get
                {
                    return this.iSDEEMEDPOSITIVEField;
                }
                set
                {
                    this.iSDEEMEDPOSITIVEField = value;
                }
            }

            public string ISLASTDEEMEDPOSITIVE
            {
                get
                {
                    return this.iSLASTDEEMEDPOSITIVEField;
                }
                set
                {
                    this.iSLASTDEEMEDPOSITIVEField = value;
                }
            }

            /// <summary>
            /// Any text loads. Unlike a bool member, no value here can make deserialization fail.
            /// </summary>
            public string ISAUTONEGATE
            {
                get
                {
                    return this.iSAUTONEGATEField;
                }
                set
                {
                    this.iSAUTONEGATEField = value;
                }
            }

            public string ISCUSTOMSCLEARANCE
            {
                get
                {
                    return this.iSCUSTOMSCLEARANCEField;
                }
                set
                {
                    this.iSCUSTOMSCLEARANCEField = value;
                }
            }

            public string ISTRACKCOMPONENT
            {
                get
                {
                    return this.iSTRACKCOMPONENTField;
                }
                set
                {
                    this.iSTRACKCOMPONENTField = value;
                }
            }

            public string ISTRACKPRODUCTION
            {
                get
                {
                    return this.iSTRACKPRODUCTIONField;
                }
                set
                {
                    this.iSTRACKPRODUCTIONField = value;
                }
            }

            public string ISPRIMARYITEM
            {
                get
                {
                    return this.iSPRIMARYITEMField;
                }
                set
                {
                    this.iSPRIMARYITEMField = value;
                }
            }

            public string ISSCRAP
            {
                get
                {
                    return this.iSSCRAPField;
                }
                set
                {
                    this.iSSCRAPField = value;
                }
            }

            /// <summary>
            /// decimal.Parse(string) on this text uses the current culture unless a culture is
            /// passed. That differs from the invariant parsing the serializer applies to the
            /// decimal members.
            /// </summary>
            public string RATE
            {
                get
                {
                    return this.rATEField;
                }
                set
                {
                    this.rATEField = value;
                }
            }

            /// <summary>
            /// Any decimal percentage, so a discount of 2.5 loads as 2.5.
            /// </summary>
            public decimal DISCOUNT
            {
                get
                {
                    return this.dISCOUNTField;
                }
                set
                {
                    this.dISCOUNTField = value;
                }
            }

            /// <summary>
            /// Holds the parsed decimal rate. A missing element leaves 0, the same as an explicit
            /// zero rate.
            /// </summary>
            public decimal VATTAXRATE
            {
                get
                {
                    return this.vATTAXRATEField;
                }
                set
                {
                    this.vATTAXRATEField = value;
                }
            }

            /// <summary>
            /// Read with invariant rules, so "2.500" loads as 2.500 and keeps its trailing zeros in
            /// the decimal scale.
            /// </summary>
            public decimal ORIGINVGOODSQTY
            {
                get
                {
                    return this.oRIGINVGOODSQTYField;
                }
                set
                {
                    this.oRIGINVGOODSQTYField = value;
                }
            }

            /// <summary>
            /// Byte: "40" loads as 40, and "40.5" throws.
            /// </summary>
            public byte EXCISEMRPABATEMENT
            {
                get
                {
                    return this.eXCISEMRPABATEMENTField;
                }
                set
                {
                    this.eXCISEMRPABATEMENTField = value;
                }
            }

            /// <summary>
            /// Byte percentage. "5" loads, and a fractional percentage aborts the load.
            /// </summary>
            public byte ADDLCOSTPERC
            {
                get
                {
                    return this.aDDLCOSTPERCField;
                }
                set
                {
                    this.aDDLCOSTPERCField = value;
                }
            }

            /// <summary>
            /// Revised and original duty rates are both bytes, so comparing them is a plain integer
            /// comparison.
            /// </summary>
            public byte REVISEDRATEOFDUTY
            {
                get
                {
                    return this.rEVISEDRATEOFDUTYField;
                }
                set
                {
                    this.rEVISEDRATEOFDUTYField = value;
                }
            }

            /// <summary>
            /// A missing original rate reads 0. A comparison with the revised rate then treats it
            /// as a real zero rate.
            /// </summary>
            public byte ORIGRATEOFDUTY
            {
                get
                {
                    return this.oRIGRATEOFDUTYField;
                }
                set
                {
                    this.oRIGRATEOFDUTYField = value;
                }
            }

            public byte ORIGMRPABATEMENT
            {
                get
                {
                    return this.oRIGMRPABATEMENTField;
                }
                set
                {
                    this.oRIGMRPABATEMENTField = value;
                }
            }

            public byte EXCISERETURNDUTYRATE
            {
                get
                {
                    return this.eXCISERETURNDUTYRATEField;
                }
                set
                {
                    this.eXCISERETURNDUTYRATEField = value;
                }
            }

            /// <summary>
            /// Byte like the other duty rates, so only whole values from 0 to 255 load.
            /// </summary>
            public byte GVATEXCISERATE
            {
                get
                {
                    return this.gVATEXCISERATEField;
                }
                set
                {
                    this.gVATEXCISERATEField = value;
                }
            }

            /// <summary>
            /// Decimal keeps the sign and fractional part of the line value.
            /// </summary>
            public decimal AMOUNT
            {
                // A missing element leaves 0m. Summing lines with decimal addition keeps exact
                // cents, so 10.10m + 20.20m gives 30.30m.
                get
                {
                    return this.aMOUNTField;
                }
                set
                {
                    this.aMOUNTField = value;
                }
            }

            /// <summary>
            /// Returns the unconverted assessable value. It is not derived from AMOUNT or the rate.
            /// </summary>
            public object EXCISEASSESSABLEVALUE
            {
                get
                {
                    return this.eXCISEASSESSABLEVALUEField;
                }
                set
                {
                    this.eXCISEASSESSABLEVALUEField = value;
                }
            }

            public object VATASSESSABLEVALUE
            {
                get
                {
                    return this.vATASSESSABLEVALUEField;
                }
                set
                {
                    this.vATASSESSABLEVALUEField = value;
                }
            }

            public object ORIGINVGOODSVALUE
            {
                get
                {
                    return this.oRIGINVGOODSVALUEField;
                }
                set
                {
                    this.oRIGINVGOODSVALUEField = value;
                }
            }

            public object GSTASSBLVALUE
            {
                get
                {
                    return this.gSTASSBLVALUEField;
                }
                set
                {
                    this.gSTASSBLVALUEField = value;
                }
            }

            public object ORIGINVGOODSTAXVALUE
            {
                get
                {
                    return this.oRIGINVGOODSTAXVALUEField;
                }
                set
                {
                    this.oRIGINVGOODSTAXVALUEField = value;
                }
            }

            public object VATASSBLVALUE
            {
                get
                {
                    return this.vATASSBLVALUEField;
                }
                set
                {
                    this.vATASSBLVALUEField = value;
                }
            }

            public object VATACCEPTEDTAXAMT
            {
                get
                {
                    return this.vATACCEPTEDTAXAMTField;
                }
                set
                {
                    this.vATACCEPTEDTAXAMTField = value;
                }
            }

            public object VATACCEPTEDADDLTAXAMT
            {
                get
                {
                    return this.vATACCEPTEDADDLTAXAMTField;
                }
                set
                {
                    this.vATACCEPTEDADDLTAXAMTField = value;
                }
            }

            /// <summary>
            /// The excise amount is object, while the excise rate above is a byte, so the two
            /// cannot be multiplied or compared without conversion.
            /// </summary>
            public object GVATEXCISEAMT
            {
                get
                {
                    return this.gVATEXCISEAMTField;
                }
                set
                {
                    this.gVATEXCISEAMTField = value;
                }
            }

            /// <summary>
            /// String, so empty or unit-bearing text deserializes without error. Callers must parse
            /// it.
            /// </summary>
            public string ACTUALQTY
            {
                // The stored text comes back unchanged. Any unit or spacing it carries reaches the
                // caller as it was.
                get
                {
                    return this.aCTUALQTYField;
                }
                set
                {
                    this.aCTUALQTYField = value;
                }
            }

            /// <summary>
            /// Compared as strings, "10" and "10.00" differ even when numerically equal. Parse both
            /// quantities before comparing billed with actual.
            /// </summary>
            public string BILLEDQTY
            {
                get
                {
                    return this.bILLEDQTYField;
                }
                // Stores the text without checks. A value set here is kept exactly as given.
                set
                {
                    this.bILLEDQTYField = value;
                }
            }
        }
    }
}
