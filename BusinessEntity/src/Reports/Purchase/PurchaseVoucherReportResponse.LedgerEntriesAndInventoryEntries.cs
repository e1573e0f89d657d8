/*
 * Describes the objects that XmlSerializer fills when it reads a purchase voucher report. It
 * covers the members of a voucher ledger entry, the bill allocations nested under it, an audit
 * entry id with its TYPE attribute, and the fields and members of an inventory entry. Every
 * accessor only reads or writes its own backing field, so the types share no state and need no
 * call order beyond the serializer filling an instance before callers read it. Members typed byte,
 * sbyte or decimal are parsed while the document is read, and one parse failure aborts the whole
 * Deserialize call. Members typed object or string keep their content as found. A ledger entry
 * reaches its bill allocations through a typed array, and an inventory entry holds batch
 * allocations as an array and accounting allocations as one instance; the other nested lists stay
 * as raw XML.
 */
using System;
using System.Xml.Serialization;

namespace BusinessEntity.Reports.Purchase
{


    public partial class PurchaseVoucherReportResponse
    {

        public partial class ENVELOPEBODYTALLYMESSAGEVOUCHERLEDGERENTRIESLIST
        {

            /// <summary>
            /// This type maps one ledger entry of the voucher. Members typed as object take
            /// whatever XmlSerializer builds for element content it has no type for, typically an
            /// XmlNode array, so callers must inspect the nodes rather than cast to a number or
            /// string.
            /// </summary>
            public object ORIGPURCHVALUE
            {
                // The getter returns the stored reference itself, not a copy. A caller that edits
                // the nodes it receives therefore changes this entry's content as well.
                get
                {
                    return this.oRIGPURCHVALUEField;
                }
                // The setter stores any object without checking it. When the entry is serialized
                // again, a value whose runtime type the serializer was not told about makes
                // Serialize throw InvalidOperationException. A string or number is written with an
                // xsi:type attribute added.
                set
                {
                    this.oRIGPURCHVALUEField = value;
                }
            }

            /// <summary>
            /// Kept as object like the other unmodelled values. Converting it to decimal or string
            /// would change what callers receive from the serializer.
            /// </summary>
            public object SUPPLYMARGVAL
            {
                get
                {
                    return this.sUPPLYMARGVALField;
                }
                set
                {
                    this.sUPPLYMARGVALField = value;
                }
            }

            /// <summary>
            /// The denomination counts are bytes, so an element holding a value above 255, a
            /// negative number or a fraction makes XmlSerializer throw for the whole document, not
            /// just this entry. An absent element leaves 0, which cannot be told apart from an
            /// explicit zero.
            /// </summary>
            public byte DENOMINATIONCOUNT2000X
            {
                get
                {
                    return this.dENOMINATIONCOUNT2000XField;
                }
                set
                {
                    this.dENOMINATIONCOUNT2000XField = value;
                }
            }

            /// <summary>
            /// No XmlElementAttribute renames this member, so the serializer matches it only to an
            /// element spelled DENOMINATIONCOUNT1000X with exactly that case. An element spelled
            /// any other way is skipped as unknown, and the count keeps its default of 0.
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
            /// The text is parsed with invariant XML number rules that allow surrounding white
            /// space but no thousands separator and no decimal point. Text such as 12 loads as 12,
            /// while 1,200 or 12.0 makes Deserialize throw.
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

            /// <summary>
            /// An element that is present but empty is not read as 0. Its empty text fails the byte
            /// parse, and Deserialize throws for the whole document.
            /// </summary>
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
            /// When a count fails to parse, XmlSerializer reports it as an
            /// InvalidOperationException with the parse error as its inner exception, and the
            /// caller gets no partly filled response.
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

            /// <summary>
            /// The setter stores any value from 0 to 255 without further checks. Code that builds
            /// an entry by hand can therefore set any count, and serializing the entry writes that
            /// number unchanged.
            /// </summary>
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

            /// <summary>
            /// Adding two counts in C# promotes byte to int. For example, 200 + 100 yields 300 as
            /// an int rather than wrapping, but casting that total back to byte wraps it to 44.
            /// </summary>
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
            /// Unlike the fixed denomination counts, this stays object, so its content is not
            /// range-checked during deserialization.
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
            /// When the element is absent this stays null. When it is present, its text must be
            /// read from the returned nodes, for example from the InnerText of each node in the
            /// array. A direct cast to string throws InvalidCastException.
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
            /// Child elements nested inside this element remain available as separate XmlElement
            /// nodes in the returned value; they are not merged into one string.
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
            /// The text is not parsed, so any formatting the export used, such as a minus sign or a
            /// thousands separator, passes through unchanged. Arithmetic on it needs the node text
            /// parsed first, and that parse is where a malformed amount will surface.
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
            /// A plain decimal may be assigned here. Serialization then writes the element with an
            /// xsi:type attribute, which differs in form from the markup that was read in.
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

            /// <summary>
            /// Nothing checks that this content is numeric. A document with any text in this
            /// element still loads, and a mismatch appears only when a caller reads the value.
            /// </summary>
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
            /// This flag is held as raw content, unlike the Is* flags of inventory entries, which
            /// are strings. A test for a particular value has to read the node text and compare it,
            /// because the stored object never equals a string.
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
            /// A byte allows only whole values from 0 to 255. A fractional rate in the XML, such as
            /// 12.5, fails deserialization instead of being rounded.
            /// </summary>
            public byte VATASSESMENTATE
            {
                get
                {
                    return this.vATASSESMENTATEField;
                }
                set
                {
                    this.vATASSESMENTATEField = value;
                }
            }

            /// <summary>
            /// Unlike DISCOUNT on inventory entries, which is parsed as decimal, this discount is
            /// not parsed, so its content can never make the load fail.
            /// </summary>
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
            /// The member name mixes upper and lower case, and no XmlElementAttribute renames it,
            /// so the expected element name is exactly PurchaseCESSTAXAMOUNT. An element written
            /// entirely in capitals does not match, and this member stays null.
            /// </summary>
            public object PurchaseCESSTAXAMOUNT
            {
                get
                {
                    return this.PurchaseCESSTAXAMOUNTField;
                }
                set
                {
                    this.PurchaseCESSTAXAMOUNTField = value;
                }
            }

            /// <summary>
            /// A rounding difference can be negative. Held as raw content, it loads whatever its
            /// sign, whereas the byte members of this entry reject any negative text.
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
            /// The dotted names such as "SERVICETAXDETAILS.LIST" are not valid C# identifiers, so
            /// the attribute maps each dotted element onto a property without the dot. Removing the
            /// attribute makes the serializer look for an element named SERVICETAXDETAILSLIST, and
            /// the data is then silently ignored.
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
            /// The attribute supplies the dotted element name. Because the member type is object
            /// rather than a typed class, the bank allocation data inside stays as nodes and is not
            /// split into typed items.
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
            /// This is the only list on a ledger entry with a real type. The property holds an
            /// array, so callers get every bill allocation of the ledger entry in document order.
            /// Renaming or retyping it changes how the element is read.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("BILLALLOCATIONS.LIST")]
            public ENVELOPEBODYTALLYMESSAGEVOUCHERLEDGERENTRIESLISTBILLALLOCATIONSLIST[] BILLALLOCATIONSLIST
            {
                get
                {
                    return this.bILLALLOCATIONSLISTField;
                }
                set
                {
                    this.bILLALLOCATIONSLISTField = value;
                }
            }

            /// <summary>
            /// The serializer matches this name only among the direct children of the ledger entry
            /// element. An INTERESTCOLLECTION.LIST nested inside a bill allocation fills that
            /// allocation's own member, never this one.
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
            /// The audit lists stay opaque. The id wrapper type defined below is not referenced
            /// from this property, so audit ids arrive as raw nodes here.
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
            /// Each audit list member binds a different dotted name. If two members of this type
            /// were given the same element name, the serializer would refuse to build the mapping
            /// and throw before reading any data.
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

            /// <summary>
            /// The entries inside this list are reachable only by walking the returned nodes. No
            /// typed audit entry is created for them.
            /// </summary>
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
            /// Input credit allocations stay as nodes. Any amounts inside them are neither parsed
            /// nor range-checked during loading.
            /// </summary>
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
            /// The serializer compares whole element names, so DUTYHEADDETAILS.LIST never matches
            /// EXCISEDUTYHEADDETAILS.LIST, even though one name ends with the other.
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
            /// Rate details stay raw here, even though several rate values elsewhere in this file
            /// are parsed. Percentages inside this list are therefore not limited to the byte
            /// range.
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
            /// This list is separate from BILLALLOCATIONS.LIST. Only the bill allocations are read
            /// into typed objects; tax bill allocations arrive as raw nodes and must be read from
            /// them.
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
            /// Expense allocations for TDS stay as raw content, so totalling them needs the amounts
            /// parsed from the node text first.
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

            /// <summary>
            /// Referenced voucher details are kept as nodes. Nothing here resolves them to other
            /// voucher objects.
            /// </summary>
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
            /// The advance tax details stay as raw content, like the other lists on this entry
            /// except BILLALLOCATIONS.LIST.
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

        /// <summary>
        /// Maps one old audit entry id together with its TYPE attribute. AnonymousType means the
        /// type has no named XML schema type of its own.
        /// </summary>
        [System.SerializableAttribute()]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class ENVELOPEBODYTALLYMESSAGEVOUCHERLEDGERENTRIESLISTOLDAUDITENTRYIDSLIST
        {

            /// <summary>
            /// No XmlTextAttribute marks this member, so the id is read from a child element named
            /// OLDAUDITENTRYIDS inside the list element, not from the list element's own text.
            /// </summary>
            private sbyte oLDAUDITENTRYIDSField;

            /// <summary>
            /// The attribute value is stored as text with no parsing, so any TYPE string loads.
            /// </summary>
            private string tYPEField;

            /// <summary>
            /// sbyte limits the id to -128 through 127. An id outside that range throws during
            /// deserialization.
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

            /// <summary>
            /// Read from an XML attribute of the element, not from a child element. It stays null
            /// when the attribute is absent.
            /// </summary>
            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string TYPE
            {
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

        /// <summary>
        /// Maps one bill allocation under a ledger entry. NAME, BILLTYPE and AMOUNT are the typed
        /// values; the remaining members stay as raw XML content.
        /// </summary>
        [System.SerializableAttribute()]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class ENVELOPEBODYTALLYMESSAGEVOUCHERLEDGERENTRIESLISTBILLALLOCATIONSLIST
        {

            /// <summary>
            /// Held as raw content, so its text is not parsed as any type during loading and cannot
            /// make the load fail.
            /// </summary>
            private object yEARENDField;

            /// <summary>
            /// The bill name is null when the element is absent and an empty string when the
            /// element is empty, so code reading it has to handle both cases.
            /// </summary>
            private string nAMEField;

            private object bILLCREDITPERIODField;

            private object tDSDEDUCTEESECTIONNUMBERField;

            private object tDSLEDGERNCField;

            private object sERVICETAXLEDGERField;

            /// <summary>
            /// The text is kept exactly as exported, and nothing limits it to a fixed set of
            /// values. A comparison must match the case and spelling used in the input.
            /// </summary>
            private string bILLTYPEField;

            private object sUMNAMEField;

            private string tDSDEDUCTEEISSPECIALRATEField;

            /// <summary>
            /// Defaults to 0 when the element is missing, so a zero special rate and an absent one
            /// look the same to a caller.
            /// </summary>
            private byte tDSDEDUCTEESPECIALRATEField;

            /// <summary>
            /// decimal keeps amounts exact, with no binary floating point rounding. XmlSerializer
            /// parses the value using invariant XML number rules, so a thousands separator or a
            /// currency symbol in the text causes an exception.
            /// </summary>
            private decimal aMOUNTField;

            private object iNTERESTCOLLECTIONLISTField;

            private object sTBILLCATEGORIESLISTField;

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
            /// The credit period is not parsed into a number or a date. Any arithmetic on it needs
            /// the node text read first.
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
            /// The TDS and service tax ledger references of a bill stay as raw content; nothing
            /// here resolves them to a ledger.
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

            /// <summary>
            /// Kept as a string because XmlSerializer's bool accepts only true, false, 1 and 0.
            /// Flag text in any other form would fail if this were typed as bool.
            /// </summary>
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
            /// The byte range 0 to 255 applies. A fractional special rate cannot be read into this
            /// member.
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
            /// When the element is missing, AMOUNT stays 0m. An empty element fails to parse as a
            /// decimal.
            /// </summary>
            public decimal AMOUNT
            {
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
            /// This element name also appears on the ledger entry. Each occurrence is mapped
            /// separately by the class that contains it.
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
            /// This dotted list name is bound on the bill allocation only, so it fills only when
            /// the element is a direct child of a bill allocation.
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
            /// These fields belong to one inventory line of the voucher. The typed members
            /// (strings, bytes and decimal) are the values read directly. Everything typed object
            /// holds raw XML nodes.
            /// </summary>
            private object oRIGINVOICEDATEField;

            /// <summary>
            /// The field name mixes case, like the property that uses it. The matching element name
            /// has to use exactly that mix of capitals and lower case.
            /// </summary>
            private object oRIGPurchaseINVDATEField;

            private object dESCRIPTIONField;

            /// <summary>
            /// The stock item name is one of the few typed values on the line. It is null when the
            /// element is absent and keeps the exported spelling otherwise.
            /// </summary>
            private string sTOCKITEMNAMEField;

            private object sTATNATURENAMEField;

            private object eXCISECLASSIFICATIONNAMEField;

            private object iSZRBASICSERVICEField;

            private object eXCISETARIFFField;

            private object eXCISEEXEMPTIONField;

            private object tRADERCNPurchaseNUMBERField;

            private object bASICPACKAGEMARKSField;

            /// <summary>
            /// The package count is held as object, so unlike the byte members it has no 0 to 255
            /// limit and no default of 0; an absent element leaves it null.
            /// </summary>
            private object bASICNUMPACKAGESField;

            private object sDTAXCLASSIFICATIONNAMEField;

            private object nATUREOFCOMPONENTField;

            private object cOMPONENTLISTTYPEField;

            private object dISPLAYNATUREOFCOMPONENTField;

            private object bOMNAMEField;

            private object oRIGINVOICENUMBERField;

            private object oRIGINVOICEBOOKNAMEField;

            private object oRIGPurchaseINVNOField;

            private object eXCISERETURNINVOICENOField;

            private object rEASONOFREJECTIONField;

            private object eXCISECREDITPARTYField;

            private object eXCISECREDITSTKITEMField;

            private object eXCISECREDITCATEGORYField;

            private object tRADERSUPPLIERINVOICENOField;

            private object eXCISEPurchaseINVOICENOField;

            private object aDDLAMOUNTField;

            /// <summary>
            /// The Is* flags are strings for the same reason as on bill allocations: they are not
            /// limited to XmlSerializer's boolean forms.
            /// </summary>
            private string iSDEEMEDPOSITIVEField;

            private string iSLASTDEEMEDPOSITIVEField;

            private string iSAUTONEGATEField;

            private string iSCUSTOMSCLEARANCEField;

            private string iSTRACKCOMPONENTField;

            private string iSTRACKPRODUCTIONField;

            private string iSPRIMARYITEMField;

            private string iSSCRAPField;

            /// <summary>
            /// RATE is a string rather than a number, so text that mixes a value with a unit
            /// survives deserialization. Callers must parse it themselves.
            /// </summary>
            private string rATEField;

            /// <summary>
            /// DISCOUNT and VATTAXRATE are decimal, so a fractional percentage loads. The rate and
            /// percentage bytes that follow accept only whole numbers from 0 to 255. A fractional
            /// percentage there makes the whole document fail to load.
            /// </summary>
            private decimal dISCOUNTField;

            private decimal vATTAXRATEField;

            /// <summary>
            /// The original goods quantity is a decimal, so it may pass 255 or carry a fraction.
            /// </summary>
            private decimal oRIGINVGOODSQTYField;

            private byte eXCISEMRPABATEMENTField;

            private byte aDDLCOSTPERCField;

            private byte rEVISEDRATEOFDUTYField;

            private byte oRIGRATEOFDUTYField;

            private byte oRIGMRPABATEMENTField;

            private byte eXCISERETURNDUTYRATEField;

            private byte gVATEXCISERATEField;

            /// <summary>
            /// The line amount parses the same way as the bill allocation amount. A missing element
            /// gives 0m, and an empty element throws.
            /// </summary>
            private decimal aMOUNTField;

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
            /// Quantities are strings, so text that combines a number with its unit stays intact.
            /// Summing quantities requires parsing them first.
            /// </summary>
            private string aCTUALQTYField;

            private string bILLEDQTYField;

            /// <summary>
            /// The original quantities are raw content, while ACTUALQTY and BILLEDQTY are strings.
            /// Comparing an original quantity with a current one needs the node text read first.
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

            private object iNCLVATRATEField;

            private object iNCLUSIVETAXVALUEField;

            /// <summary>
            /// This flag is raw content, unlike the Is* string flags declared above, so it has to
            /// be read through its nodes.
            /// </summary>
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
            /// TEMPRATE is a decimal, so any rate loads. TEMPVATCLSFNRATE shares the byte range
            /// limits of the other rates.
            /// </summary>
            private decimal tEMPRATEField;

            private object tEMPVATTRANSNATUREField;

            private byte tEMPVATCLSFNRATEField;

            private object tEMPRBVATCLSTAXAMOUNTField;

            /// <summary>
            /// Batch and accounting allocations carry their own generated types, unlike the other
            /// lists here, which stay as raw XML.
            /// </summary>
            private ENVELOPEBODYTALLYMESSAGEVOUCHERALLINVENTORYENTRIESLISTBATCHALLOCATIONSLIST[] bATCHALLOCATIONSLISTField;

            /// <summary>
            /// A single instance, not an array, so this field holds one accounting allocation
            /// object, while batch allocations above can hold many.
            /// </summary>
            private ENVELOPEBODYTALLYMESSAGEVOUCHERALLINVENTORYENTRIESLISTACCOUNTINGALLOCATIONSLIST aCCOUNTINGALLOCATIONSLISTField;

            private object dUTYHEADDETAILSLISTField;

            private object sUPPLEMENTARYDUTYHEADDETAILSLISTField;

            private object tAXOBJECTALLOCATIONSLISTField;

            private object rEFVOUCHERDETAILSLISTField;

            private object eXCISEALLOCATIONSLISTField;

            private object eXPENSEALLOCATIONSLISTField;

            /// <summary>
            /// Dates are not parsed into DateTime, so any date layout in the export loads.
            /// Converting one needs a parse with a format chosen by the caller.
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

            /// <summary>
            /// As with the field, only an element spelled ORIGPurchaseINVDATE in this exact case
            /// fills this member; any other casing leaves it null.
            /// </summary>
            public object ORIGPurchaseINVDATE
            {
                get
                {
                    return this.oRIGPurchaseINVDATEField;
                }
                set
                {
                    this.oRIGPurchaseINVDATEField = value;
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

            /// <summary>
            /// The mixed-case name is matched exactly, so an all-capital element name in the input
            /// is skipped and this member stays null.
            /// </summary>
            public object TRADERCNPurchaseNUMBER
            {
                get
                {
                    return this.tRADERCNPurchaseNUMBERField;
                }
                set
                {
                    this.tRADERCNPurchaseNUMBERField = value;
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
            /// Invoice numbers stay raw even when they look numeric, so leading zeros and letters
            /// in the number are kept as they appear.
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

            public object ORIGPurchaseINVNO
            {
                get
                {
                    return this.oRIGPurchaseINVNOField;
                }
                set
                {
                    this.oRIGPurchaseINVNOField = value;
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

            public object EXCISEPurchaseINVOICENO
            {
                get
                {
                    return this.eXCISEPurchaseINVOICENOField;
                }
                set
                {
                    this.eXCISEPurchaseINVOICENOField = value;
                }
            }

            /// <summary>
            /// Unlike AMOUNT, which is parsed as decimal and can fail the load, this additional
            /// amount stays raw and never fails. Adding the two first needs this one's text parsed.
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
            /// The field behind this property is a string, so any value from the XML is accepted as
            /// written. Comparisons against it depend on the exact casing in the export.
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

            /// <summary>
            /// Held apart from ISDEEMEDPOSITIVE. Nothing here ties the two flags together or checks
            /// that they agree.
            /// </summary>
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

            /// <summary>
            /// Like every Is* string here, an absent flag gives null rather than any negative
            /// value, so a test must decide how to treat null.
            /// </summary>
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
            /// The field behind this property is a string and is returned unchanged. Numeric use
            /// needs a parse that tolerates the export's formatting.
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
            /// A decimal rate loads with its fraction. For example, 12.5 arrives as 12.5, while the
            /// same text in the byte VATASSESMENTATE of a ledger entry makes the load fail.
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
            /// Parsed as decimal while ACTUALQTY and BILLEDQTY remain strings, so this text must be
            /// a bare number. A unit appended to it makes the load fail.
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
            /// A whole abatement such as 40 loads as 40. The value is held only as read; nothing
            /// here applies it to any rate or amount.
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
            /// Any whole number from 0 to 255 loads, so a percentage above 100 is accepted as read.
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
            /// The revised and original duty rates are separate bytes. Nothing here derives one
            /// from the other or compares them.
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
            /// Shares the byte rules of the other rates: whole numbers from 0 to 255, with 0 when
            /// the element is absent.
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
            /// The decimal keeps exact values; for example, 1234.50 keeps its scale and serializes
            /// back as 1234.50.
            /// </summary>
            public decimal AMOUNT
            {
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
            /// Assessable values stay raw even though AMOUNT above is decimal. A caller comparing
            /// the two must parse this text and allow for its formatting.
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

            /// <summary>
            /// The original goods value is raw content, while ORIGINVGOODSQTY is parsed as decimal,
            /// so only the quantity can fail the load.
            /// </summary>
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

            /// <summary>
            /// Tax amounts on the line stay as raw XML content, so they are not checked as numbers
            /// during deserialization.
            /// </summary>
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

            /// <summary>
            /// The additional accepted tax stays raw like the accepted tax above. Summing the two
            /// needs both node texts parsed.
            /// </summary>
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
        }
    }


}
