/*
 * Describes, for XmlSerializer, the shape of one inventory entry inside a purchase voucher
 * response, together with the batch allocations and the accounting allocation nested under it.
 * Deserialization starts at the inventory entry and descends into the BATCHALLOCATIONS.LIST array
 * and the single ACCOUNTINGALLOCATIONS.LIST element. Each public property is filled from the
 * element whose name matches it or its XmlElementAttribute. Members typed as decimal, byte or uint
 * are parsed strictly, so text that does not parse stops the whole load. Object-typed members
 * accept any content and leave conversion to the caller. Every property shown is a plain get/set
 * over a private backing field with no validation, so the objects hold only what the XML supplied
 * or what a caller later assigns.
 */
using System.Xml.Serialization;
using System;

namespace BusinessEntity.Reports.Purchase
{
    public partial class PurchaseVoucherReportResponse
    {
        public partial class ENVELOPEBODYTALLYMESSAGEVOUCHERALLINVENTORYENTRIESLIST
        {
            /// <summary>
            /// Object-typed members like this one accept any content, including an empty element,
            /// without failing deserialization; the value is not a number or string and must be
            /// converted by the caller.
            /// </summary>
            public object GVATEXCISEAMT
            {
                // Returns the stored value exactly as the serializer left it. When the element is
                // absent this is null, so test for null before inspecting the runtime type.
                get
                {
                    return this.gVATEXCISEAMTField;
                }
                set
                {
                    // The public setter is what lets XmlSerializer populate this member during a
                    // read. It performs no checks, so a value assigned in code is written back
                    // unchanged if the object is serialized again.
                    this.gVATEXCISEAMTField = value;
                }
            }

            /// <summary>
            /// Kept as a string because the quantity text can carry a unit after the number, such
            /// as " 10 Nos"; parsing it as a number would need the unit stripped first.
            /// </summary>
            public string ACTUALQTY
            {
                // Returns null when the ACTUALQTY element is absent and an empty string when it is
                // present but blank, so a missing quantity and an empty one can be told apart
                // here.
                get
                {
                    return this.aCTUALQTYField;
                }
                set
                {
                    // No trimming or parsing happens on assignment. The text is stored as the
                    // element held it, so any numeric use must clean it first.
                    this.aCTUALQTYField = value;
                }
            }

            /// <summary>
            /// Same text form as ACTUALQTY; the billed quantity can differ from the actual
            /// quantity, so the two should not be treated as interchangeable.
            /// </summary>
            public string BILLEDQTY
            {
                // Passes through the raw billed quantity text. Comparing it with ACTUALQTY as
                // strings can report a difference when only spacing or formatting differs, so
                // compare parsed values instead.
                get
                {
                    return this.bILLEDQTYField;
                }
                set
                {
                    this.bILLEDQTYField = value;
                }
            }

            /// <summary>
            /// Typed as object rather than string, so unlike ACTUALQTY a text element here does not
            /// reliably arrive as a string. A direct cast to string is not dependable; inspect the
            /// runtime type first.
            /// </summary>
            public object ORIGACTUALQTY
            {
                get
                {
                    return this.oRIGACTUALQTYField;
                }
                set
                {
                    this.oRIGACTUALQTYField = value;
                }
            }

            /// <summary>
            /// The original billed quantity is kept apart from BILLEDQTY; nothing in this class
            /// copies one into the other or keeps them in step.
            /// </summary>
            public object ORIGBILLEDQTY
            {
                get
                {
                    return this.oRIGBILLEDQTYField;
                }
                set
                {
                    this.oRIGBILLEDQTYField = value;
                }
            }

            public object EXCISERETURNINVOICEQTY
            {
                get
                {
                    return this.eXCISERETURNINVOICEQTYField;
                }
                set
                {
                    this.eXCISERETURNINVOICEQTYField = value;
                }
            }

            /// <summary>
            /// Matched by the exact, case-sensitive element name USABLEQTY. An element spelled
            /// differently in the response is treated as unknown and ignored rather than raising an
            /// error, and this member stays null.
            /// </summary>
            public object USABLEQTY
            {
                get
                {
                    return this.uSABLEQTYField;
                }
                set
                {
                    this.uSABLEQTYField = value;
                }
            }

            public object EXCISECREDITPENDINGQTY
            {
                get
                {
                    return this.eXCISECREDITPENDINGQTYField;
                }
                set
                {
                    this.eXCISECREDITPENDINGQTYField = value;
                }
            }

            /// <summary>
            /// Rates on the entry are untyped, so arithmetic needs an explicit conversion. When
            /// converting the text, decimal avoids the binary rounding that double would add to
            /// values such as 0.1.
            /// </summary>
            public object MRPRATE
            {
                get
                {
                    return this.mRPRATEField;
                }
                set
                {
                    this.mRPRATEField = value;
                }
            }

            public object EXCISEMRPRATE
            {
                get
                {
                    return this.eXCISEMRPRATEField;
                }
                set
                {
                    this.eXCISEMRPRATEField = value;
                }
            }

            /// <summary>
            /// ORIGRATE and REVISEDRATE are independent members with no link in this code;
            /// assigning one never updates the other, and either can be present without the other.
            /// </summary>
            public object ORIGRATE
            {
                get
                {
                    return this.oRIGRATEField;
                }
                set
                {
                    this.oRIGRATEField = value;
                }
            }

            public object REVISEDRATE
            {
                get
                {
                    return this.rEVISEDRATEField;
                }
                set
                {
                    this.rEVISEDRATEField = value;
                }
            }

            public object ESCALATIONRATE
            {
                get
                {
                    return this.eSCALATIONRATEField;
                }
                set
                {
                    this.eSCALATIONRATEField = value;
                }
            }

            public object ORIGMRPRATE
            {
                get
                {
                    return this.oRIGMRPRATEField;
                }
                set
                {
                    this.oRIGMRPRATEField = value;
                }
            }

            /// <summary>
            /// The rate-of-quantity pair mirrors the rate pair above: original and revised values
            /// are stored side by side with no derivation between them.
            /// </summary>
            public object ORIGRATEOFQTY
            {
                get
                {
                    return this.oRIGRATEOFQTYField;
                }
                set
                {
                    this.oRIGRATEOFQTYField = value;
                }
            }

            public object REVISEDRATEOFQTY
            {
                get
                {
                    return this.rEVISEDRATEOFQTYField;
                }
                set
                {
                    this.rEVISEDRATEOFQTYField = value;
                }
            }

            /// <summary>
            /// The inclusive VAT rate and INCLUSIVETAXVALUE are separate untyped members; this
            /// class does not compute the tax value from the rate.
            /// </summary>
            public object INCLVATRATE
            {
                get
                {
                    return this.iNCLVATRATEField;
                }
                set
                {
                    this.iNCLVATRATEField = value;
                }
            }

            public object INCLUSIVETAXVALUE
            {
                get
                {
                    return this.iNCLUSIVETAXVALUEField;
                }
                set
                {
                    this.iNCLUSIVETAXVALUEField = value;
                }
            }

            /// <summary>
            /// This flag-like member is kept as object and is not converted to bool, so its meaning
            /// comes from the element's text content, which the caller must read and compare.
            /// </summary>
            public object ISINCLTAXRATEFIELDEDITED
            {
                get
                {
                    return this.iSINCLTAXRATEFIELDEDITEDField;
                }
                set
                {
                    this.iSINCLTAXRATEFIELDEDITEDField = value;
                }
            }

            /// <summary>
            /// Whether the stock item exists is reported only as received. Nothing here checks it
            /// against STOCKITEMACTQTY or any other quantity.
            /// </summary>
            public object ISSTOCKITEMEXIST
            {
                get
                {
                    return this.iSSTOCKITEMEXISTField;
                }
                set
                {
                    this.iSSTOCKITEMEXISTField = value;
                }
            }

            public object STOCKITEMACTQTY
            {
                get
                {
                    return this.sTOCKITEMACTQTYField;
                }
                set
                {
                    this.sTOCKITEMACTQTYField = value;
                }
            }

            public object TEMPISEXCISEITEMEXIST
            {
                get
                {
                    return this.tEMPISEXCISEITEMEXISTField;
                }
                set
                {
                    this.tEMPISEXCISEITEMEXISTField = value;
                }
            }

            public object ISEXCISEOVERRIDEDETAILS
            {
                get
                {
                    return this.iSEXCISEOVERRIDEDETAILSField;
                }
                set
                {
                    this.iSEXCISEOVERRIDEDETAILSField = value;
                }
            }

            public object ISALLOCATEDINACCT
            {
                get
                {
                    return this.iSALLOCATEDINACCTField;
                }
                set
                {
                    this.iSALLOCATEDINACCTField = value;
                }
            }

            public object PREVREVISEDRATEPER
            {
                get
                {
                    return this.pREVREVISEDRATEPERField;
                }
                set
                {
                    this.pREVREVISEDRATEPERField = value;
                }
            }

            /// <summary>
            /// The previous stock item name is untyped, unlike the string quantities, so using it
            /// as a lookup key requires reading its text first.
            /// </summary>
            public object PREVSTOCKITEMNAME
            {
                get
                {
                    return this.pREVSTOCKITEMNAMEField;
                }
                set
                {
                    this.pREVSTOCKITEMNAMEField = value;
                }
            }

            public object EXCISECREDITNOTENUMBER
            {
                get
                {
                    return this.eXCISECREDITNOTENUMBERField;
                }
                set
                {
                    this.eXCISECREDITNOTENUMBERField = value;
                }
            }

            public object ORIGCONSUMEQTY
            {
                get
                {
                    return this.oRIGCONSUMEQTYField;
                }
                set
                {
                    this.oRIGCONSUMEQTYField = value;
                }
            }

            public object TEMPSTKBOMQTY
            {
                get
                {
                    return this.tEMPSTKBOMQTYField;
                }
                set
                {
                    this.tEMPSTKBOMQTYField = value;
                }
            }

            /// <summary>
            /// A decimal, so a rate such as "12.5", a negative value or anything above 255 loads. An
            /// empty element makes XmlSerializer throw and the whole response fails to load.
            /// </summary>
            public decimal TEMPRATE
            {
                // A missing TEMPRATE element leaves this at 0, the decimal default, so a zero here
                // may mean either a real zero rate or no element at all.
                get
                {
                    return this.tEMPRATEField;
                }
                set
                {
                    // On read the text is parsed with XML number rules. A sign and a decimal point
                    // are accepted, but a thousands separator as in "1,250.00" or an exponent form
                    // such as "1E2" is rejected and fails the load.
                    this.tEMPRATEField = value;
                }
            }

            public object TEMPVATTRANSNATURE
            {
                get
                {
                    return this.tEMPVATTRANSNATUREField;
                }
                set
                {
                    this.tEMPVATTRANSNATUREField = value;
                }
            }

            /// <summary>
            /// A byte holds only whole numbers from 0 to 255: a fractional or out-of-range rate in
            /// the response stops deserialization of the entire document.
            /// </summary>
            public byte TEMPVATCLSFNRATE
            {
                // Returns 0 both for an explicit "0" and for an absent element, since a byte
                // cannot be null.
                get
                {
                    return this.tEMPVATCLSFNRATEField;
                }
                set
                {
                    // Parsing is whole-number only: "5" loads as 5, while "5.0" or "-5" raise an
                    // error even though both denote small values.
                    this.tEMPVATCLSFNRATEField = value;
                }
            }

            public object TEMPRBVATCLSTAXAMOUNT
            {
                get
                {
                    return this.tEMPRBVATCLSTAXAMOUNTField;
                }
                set
                {
                    this.tEMPRBVATCLSTAXAMOUNTField = value;
                }
            }

            /// <summary>
            /// The element name carries a dot, so it is mapped with XmlElementAttribute; the
            /// property name alone would never match "BATCHALLOCATIONS.LIST" and the batch data
            /// would be skipped without error. An array, so every repeated element is kept in
            /// document order.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("BATCHALLOCATIONS.LIST")]
            public PurchaseVoucherReportResponse.ENVELOPEBODYTALLYMESSAGEVOUCHERALLINVENTORYENTRIESLISTBATCHALLOCATIONSLIST[] BATCHALLOCATIONSLIST
            {
                // Returns the array instance itself, not a copy, so changing an element through
                // the result changes this entry's batch data. It is null until something assigns
                // it.
                get
                {
                    return this.bATCHALLOCATIONSLISTField;
                }
                set
                {
                    // Assigning replaces the whole batch list at once; elements of the previous
                    // array are not merged into the new one.
                    this.bATCHALLOCATIONSLISTField = value;
                }
            }

            /// <summary>
            /// Mapped by explicit element name because of the dot in "ACCOUNTINGALLOCATIONS.LIST";
            /// renaming the attribute argument breaks the match.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("ACCOUNTINGALLOCATIONS.LIST")]
            public PurchaseVoucherReportResponse.ENVELOPEBODYTALLYMESSAGEVOUCHERALLINVENTORYENTRIESLISTACCOUNTINGALLOCATIONSLIST ACCOUNTINGALLOCATIONSLIST
            {
                // A single object rather than an array, so this entry exposes at most one
                // accounting allocation through this member. Further elements with the same name
                // are not gathered into it.
                get
                {
                    return this.aCCOUNTINGALLOCATIONSLISTField;
                }
                set
                {
                    // Assigning null removes the allocation from this entry; any later
                    // serialization then omits the element.
                    this.aCCOUNTINGALLOCATIONSLISTField = value;
                }
            }

            /// <summary>
            /// Typed as object, so XmlSerializer does not bind a structure here; the element's
            /// content is kept as raw XML nodes and any consumer must walk those nodes itself.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("DUTYHEADDETAILS.LIST")]
            public object DUTYHEADDETAILSLIST
            {
                // Null when the element is absent. When present, test the runtime type before
                // treating it as node content, because no structure is bound to it.
                get
                {
                    return this.dUTYHEADDETAILSLISTField;
                }
                set
                {
                    this.dUTYHEADDETAILSLISTField = value;
                }
            }

            /// <summary>
            /// As with the other dotted list names in this class, the attribute argument must match
            /// the element text exactly, dot included; the property name itself plays no part in
            /// the match.
            /// </summary>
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
            /// Declared as one object and not an array, so repeated TAXOBJECTALLOCATIONS.LIST
            /// elements are not collected together here.
            /// </summary>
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
            /// Referenced voucher details stay as raw content, so no voucher lookup or validation
            /// happens during load.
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

            /// <summary>
            /// Excise allocations are kept untyped like the duty head lists, so reading their
            /// amounts requires walking the content by hand.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("EXCISEALLOCATIONS.LIST")]
            public object EXCISEALLOCATIONSLIST
            {
                get
                {
                    return this.eXCISEALLOCATIONSLISTField;
                }
                set
                {
                    this.eXCISEALLOCATIONSLISTField = value;
                }
            }

            /// <summary>
            /// Expense allocations are the last list on the entry. Like the others, this member is
            /// null when the element is missing.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("EXPENSEALLOCATIONS.LIST")]
            public object EXPENSEALLOCATIONSLIST
            {
                get
                {
                    return this.eXPENSEALLOCATIONSLISTField;
                }
                set
                {
                    this.eXPENSEALLOCATIONSLISTField = value;
                }
            }
        }

        /// <summary>
        /// Nested anonymous type: XmlType(AnonymousType = true) keeps the serializer from expecting
        /// a named schema type for this element.
        /// </summary>
        [Serializable]
        [System.ComponentModel.DesignerCategory("code")]
        [XmlType(AnonymousType = true)]
        public class ENVELOPEBODYTALLYMESSAGEVOUCHERALLINVENTORYENTRIESLISTBATCHALLOCATIONSLIST
        {

            /// <summary>
            /// Backing fields are private, so XmlSerializer ignores them. Each is filled only
            /// through the public property below that wraps it, so renaming a field alone changes
            /// nothing in the XML mapping.
            /// </summary>
            private object mFDONField;

            private object oRDERYEARENDField;

            private object tRACKINGYEARENDField;

            private object oRDERPRECLOSUREDATEField;

            private object nARRATIONField;

            /// <summary>
            /// String-typed, so the godown text arrives ready to use. Null means the element was
            /// absent; an empty string means it was present but blank.
            /// </summary>
            private string gODOWNNAMEField;

            private string bATCHNAMEField;

            /// <summary>
            /// The destination godown is untyped even though GODOWNNAME is a string, so the two
            /// cannot be compared directly without reading this one's text.
            /// </summary>
            private object dESTINATIONGODOWNNAMEField;

            private object iNDENTNOField;

            private object oRDERTYPEField;

            private object pARENTITEMField;

            private object oRDERCLOSUREREASONField;

            private object oRDERNOField;

            private object tRACKINGNUMBERField;

            private object dYNAMICCSTNOField;

            private object dYNAMICCSTPARENTITEMField;

            private object sUMDYNAMICCSTNOField;

            private object sUMBATCHNAMEField;

            private object sUMTRACKINGNUMBERField;

            private object sUMORDERNOField;

            private object sUMINDENTNOField;

            /// <summary>
            /// The additional amount stays untyped while AMOUNT is a decimal, so any total that
            /// combines the two needs an explicit conversion of this one.
            /// </summary>
            private object aDDLAMOUNTField;

            /// <summary>
            /// A flag held as text. Compare it against the literal value from the response, because
            /// a value such as "Yes" would fail a bool parse.
            /// </summary>
            private string dYNAMICCSTISCLEAREDField;

            /// <summary>
            /// Decimal, so an empty AMOUNT element cannot be read and raises an error during
            /// deserialization; a missing element leaves it at 0, which is indistinguishable from a
            /// real zero amount.
            /// </summary>
            private decimal aMOUNTField;

            private object aDDLEXPENSEAMOUNTField;

            private object bATCHDIFFVALField;

            /// <summary>
            /// Stored as text for the same reason as on the inventory entry: the quantity may
            /// include its unit.
            /// </summary>
            private string aCTUALQTYField;

            /// <summary>
            /// Billed quantity text for this batch, stored beside the actual quantity with no check
            /// that the two agree.
            /// </summary>
            private string bILLEDQTYField;

            private object oRDERPRECLOSUREQTYField;

            private object oRIGACTUALQTYField;

            private object oRIGBILLEDQTYField;

            private object bATCHPHYSDIFFField;

            private object oRIGRATEField;

            private object rEVISEDRATEField;

            private object eSCALATIONRATEField;

            private object iNCLVATRATEField;

            /// <summary>
            /// Dates and periods in the batch allocation are untyped, so no date parsing happens on
            /// load and a malformed date cannot make deserialization fail.
            /// </summary>
            private object eXPIRYPERIODField;

            private object iNDENTDUEDATEField;

            private object oRDERDUEDATEField;

            private object iNCLUSIVETAXVALUEField;

            /// <summary>
            /// The pre-closed marker stays untyped, so code deciding whether an order line is
            /// closed must read and compare its text itself.
            /// </summary>
            private object iSPRECLOSEDField;

            private object bATCHALLOCBOMNAMEField;

            private object pREVBATCHALLOCBOMNAMEField;

            private object bOMALLOCACCEPTEDField;

            /// <summary>
            /// The base quantity for the bill of materials is untyped like the other BOM members,
            /// unlike the string ACTUALQTY and BILLEDQTY.
            /// </summary>
            private object bATCHALLOCBOMBASEQTYField;

            /// <summary>
            /// Uint range 0 to 4294967295 applies; a larger id or any non-integer text breaks
            /// deserialization.
            /// </summary>
            private uint cOSTTRACKIDField;

            private object iSINCLTAXRATEFIELDEDITEDField;

            /// <summary>
            /// Backing storage for a dotted element. The name mapping lives on the property's
            /// attribute, not on this field.
            /// </summary>
            private object aDDITIONALDETAILSLISTField;

            private object vOUCHERCOMPONENTLISTLISTField;


            public object MFDON
            {
                get
                {
                    // Returns whatever was assigned, or null if the element never appeared in this
                    // batch allocation.
                    return this.mFDONField;
                }
                set
                {
                    this.mFDONField = value;
                }
            }

            public object ORDERYEAREND
            {
                get
                {
                    return this.oRDERYEARENDField;
                }
                set
                {
                    this.oRDERYEARENDField = value;
                }
            }

            public object TRACKINGYEAREND
            {
                get
                {
                    return this.tRACKINGYEARENDField;
                }
                set
                {
                    this.tRACKINGYEARENDField = value;
                }
            }

            public object ORDERPRECLOSUREDATE
            {
                get
                {
                    return this.oRDERPRECLOSUREDATEField;
                }
                set
                {
                    this.oRDERPRECLOSUREDATEField = value;
                }
            }

            public object NARRATION
            {
                get
                {
                    return this.nARRATIONField;
                }
                set
                {
                    this.nARRATIONField = value;
                }
            }

            /// <summary>
            /// Unlike DESTINATIONGODOWNNAME and SUMBATCHNAME, which are untyped, the godown name is
            /// exposed as a string.
            /// </summary>
            public string GODOWNNAME
            {
                get
                {
                    return this.gODOWNNAMEField;
                }
                set
                {
                    this.gODOWNNAMEField = value;
                }
            }

            /// <summary>
            /// The batch name is exposed as plain text. Two allocations with the same text are not
            /// merged or detected here, so duplicates stay as separate array elements.
            /// </summary>
            public string BATCHNAME
            {
                get
                {
                    return this.bATCHNAMEField;
                }
                set
                {
                    this.bATCHNAMEField = value;
                }
            }

            public object DESTINATIONGODOWNNAME
            {
                get
                {
                    return this.dESTINATIONGODOWNNAMEField;
                }
                set
                {
                    this.dESTINATIONGODOWNNAMEField = value;
                }
            }

            public object INDENTNO
            {
                get
                {
                    return this.iNDENTNOField;
                }
                set
                {
                    this.iNDENTNOField = value;
                }
            }

            public object ORDERTYPE
            {
                get
                {
                    return this.oRDERTYPEField;
                }
                set
                {
                    this.oRDERTYPEField = value;
                }
            }

            public object PARENTITEM
            {
                get
                {
                    return this.pARENTITEMField;
                }
                set
                {
                    this.pARENTITEMField = value;
                }
            }

            public object ORDERCLOSUREREASON
            {
                get
                {
                    return this.oRDERCLOSUREREASONField;
                }
                set
                {
                    this.oRDERCLOSUREREASONField = value;
                }
            }

            /// <summary>
            /// Order numbers are untyped, so an order number with leading zeros is not altered by
            /// numeric parsing during load.
            /// </summary>
            public object ORDERNO
            {
                get
                {
                    return this.oRDERNOField;
                }
                set
                {
                    this.oRDERNOField = value;
                }
            }

            public object TRACKINGNUMBER
            {
                get
                {
                    return this.tRACKINGNUMBERField;
                }
                set
                {
                    this.tRACKINGNUMBERField = value;
                }
            }

            public object DYNAMICCSTNO
            {
                get
                {
                    return this.dYNAMICCSTNOField;
                }
                set
                {
                    this.dYNAMICCSTNOField = value;
                }
            }

            public object DYNAMICCSTPARENTITEM
            {
                get
                {
                    return this.dYNAMICCSTPARENTITEMField;
                }
                set
                {
                    this.dYNAMICCSTPARENTITEMField = value;
                }
            }

            /// <summary>
            /// The SUM-prefixed members are separate untyped values received from the response.
            /// This class computes no sums from the other batch fields.
            /// </summary>
            public object SUMDYNAMICCSTNO
            {
                get
                {
                    return this.sUMDYNAMICCSTNOField;
                }
                set
                {
                    this.sUMDYNAMICCSTNOField = value;
                }
            }

            public object SUMBATCHNAME
            {
                get
                {
                    return this.sUMBATCHNAMEField;
                }
                set
                {
                    this.sUMBATCHNAMEField = value;
                }
            }

            public object SUMTRACKINGNUMBER
            {
                get
                {
                    return this.sUMTRACKINGNUMBERField;
                }
                set
                {
                    this.sUMTRACKINGNUMBERField = value;
                }
            }

            public object SUMORDERNO
            {
                get
                {
                    return this.sUMORDERNOField;
                }
                set
                {
                    this.sUMORDERNOField = value;
                }
            }

            public object SUMINDENTNO
            {
                get
                {
                    return this.sUMINDENTNOField;
                }
                set
                {
                    this.sUMINDENTNOField = value;
                }
            }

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
            /// Null when the element is absent, which is distinct from any textual value it may
            /// carry when present.
            /// </summary>
            public string DYNAMICCSTISCLEARED
            {
                get
                {
                    return this.dYNAMICCSTISCLEAREDField;
                }
                set
                {
                    this.dYNAMICCSTISCLEAREDField = value;
                }
            }

            /// <summary>
            /// Reading the amount here is the only numeric value in the batch allocation that
            /// arrives already typed; the rates and other amounts remain raw objects.
            /// </summary>
            public decimal AMOUNT
            {
                // Returns 0 when no AMOUNT element was present. Summing AMOUNT over
                // BATCHALLOCATIONSLIST therefore counts missing amounts as zero: batches of
                // 100.50, absent and 20 total 120.50.
                get
                {
                    return this.aMOUNTField;
                }
                set
                {
                    // The read accepts plain decimal text such as "-1500.75". A magnitude beyond
                    // decimal's range of about 7.9 × 10^28 overflows and stops the load.
                    this.aMOUNTField = value;
                }
            }

            public object ADDLEXPENSEAMOUNT
            {
                get
                {
                    return this.aDDLEXPENSEAMOUNTField;
                }
                set
                {
                    this.aDDLEXPENSEAMOUNTField = value;
                }
            }

            public object BATCHDIFFVAL
            {
                get
                {
                    return this.bATCHDIFFVALField;
                }
                set
                {
                    this.bATCHDIFFVALField = value;
                }
            }

            /// <summary>
            /// Batch quantities are per batch; summing them across batches needs the units removed
            /// and must agree with the entry's own quantity text.
            /// </summary>
            public string ACTUALQTY
            {
                // Returns the raw per-batch quantity text, or null when the batch carries no
                // ACTUALQTY element.
                get
                {
                    return this.aCTUALQTYField;
                }
                set
                {
                    this.aCTUALQTYField = value;
                }
            }

            public string BILLEDQTY
            {
                get
                {
                    return this.bILLEDQTYField;
                }
                set
                {
                    this.bILLEDQTYField = value;
                }
            }

            /// <summary>
            /// Untyped, so a pre-closure quantity in any text form loads without error and must be
            /// parsed by the caller.
            /// </summary>
            public object ORDERPRECLOSUREQTY
            {
                get
                {
                    return this.oRDERPRECLOSUREQTYField;
                }
                set
                {
                    this.oRDERPRECLOSUREQTYField = value;
                }
            }

            public object ORIGACTUALQTY
            {
                get
                {
                    return this.oRIGACTUALQTYField;
                }
                set
                {
                    this.oRIGACTUALQTYField = value;
                }
            }

            public object ORIGBILLEDQTY
            {
                get
                {
                    return this.oRIGBILLEDQTYField;
                }
                set
                {
                    this.oRIGBILLEDQTYField = value;
                }
            }

            /// <summary>
            /// The physical difference is untyped, so it is not reconciled against ACTUALQTY or
            /// BILLEDQTY anywhere in this class.
            /// </summary>
            public object BATCHPHYSDIFF
            {
                get
                {
                    return this.bATCHPHYSDIFFField;
                }
                set
                {
                    this.bATCHPHYSDIFFField = value;
                }
            }

            public object ORIGRATE
            {
                get
                {
                    return this.oRIGRATEField;
                }
                set
                {
                    this.oRIGRATEField = value;
                }
            }

            public object REVISEDRATE
            {
                get
                {
                    return this.rEVISEDRATEField;
                }
                set
                {
                    this.rEVISEDRATEField = value;
                }
            }

            public object ESCALATIONRATE
            {
                get
                {
                    return this.eSCALATIONRATEField;
                }
                set
                {
                    this.eSCALATIONRATEField = value;
                }
            }

            public object INCLVATRATE
            {
                get
                {
                    return this.iNCLVATRATEField;
                }
                set
                {
                    this.iNCLVATRATEField = value;
                }
            }

            /// <summary>
            /// Because the expiry period is untyped, a value in any format loads, and interpreting
            /// it as a duration or a date is left entirely to the caller.
            /// </summary>
            public object EXPIRYPERIOD
            {
                get
                {
                    return this.eXPIRYPERIODField;
                }
                set
                {
                    this.eXPIRYPERIODField = value;
                }
            }

            public object INDENTDUEDATE
            {
                get
                {
                    return this.iNDENTDUEDATEField;
                }
                set
                {
                    this.iNDENTDUEDATEField = value;
                }
            }

            public object ORDERDUEDATE
            {
                get
                {
                    return this.oRDERDUEDATEField;
                }
                set
                {
                    this.oRDERDUEDATEField = value;
                }
            }

            public object INCLUSIVETAXVALUE
            {
                get
                {
                    return this.iNCLUSIVETAXVALUEField;
                }
                set
                {
                    this.iNCLUSIVETAXVALUEField = value;
                }
            }

            /// <summary>
            /// Returns the pre-closed indicator as received, or null when it is absent.
            /// </summary>
            public object ISPRECLOSED
            {
                get
                {
                    return this.iSPRECLOSEDField;
                }
                set
                {
                    this.iSPRECLOSEDField = value;
                }
            }

            public object BATCHALLOCBOMNAME
            {
                get
                {
                    return this.bATCHALLOCBOMNAMEField;
                }
                set
                {
                    this.bATCHALLOCBOMNAMEField = value;
                }
            }

            public object PREVBATCHALLOCBOMNAME
            {
                get
                {
                    return this.pREVBATCHALLOCBOMNAMEField;
                }
                set
                {
                    this.pREVBATCHALLOCBOMNAMEField = value;
                }
            }

            public object BOMALLOCACCEPTED
            {
                get
                {
                    return this.bOMALLOCACCEPTEDField;
                }
                set
                {
                    this.bOMALLOCACCEPTEDField = value;
                }
            }

            public object BATCHALLOCBOMBASEQTY
            {
                get
                {
                    return this.bATCHALLOCBOMBASEQTYField;
                }
                set
                {
                    this.bATCHALLOCBOMBASEQTYField = value;
                }
            }

            /// <summary>
            /// An absent element gives 0, so 0 cannot serve as a marker for no id. A negative value
            /// such as "-1" is outside uint and fails the load rather than wrapping.
            /// </summary>
            public uint COSTTRACKID
            {
                get
                {
                    return this.cOSTTRACKIDField;
                }
                set
                {
                    this.cOSTTRACKIDField = value;
                }
            }

            /// <summary>
            /// Same member name as on the inventory entry, but a separate value; the two are not
            /// linked.
            /// </summary>
            public object ISINCLTAXRATEFIELDEDITED
            {
                get
                {
                    return this.iSINCLTAXRATEFIELDEDITEDField;
                }
                set
                {
                    this.iSINCLTAXRATEFIELDEDITEDField = value;
                }
            }

            /// <summary>
            /// Dotted element name mapped explicitly; like other object-typed lists, its content
            /// stays as raw XML nodes.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("ADDITIONALDETAILS.LIST")]
            public object ADDITIONALDETAILSLIST
            {
                // Null when the batch carries no additional details; otherwise inspect the runtime
                // type before use.
                get
                {
                    return this.aDDITIONALDETAILSLISTField;
                }
                set
                {
                    this.aDDITIONALDETAILSLISTField = value;
                }
            }

            /// <summary>
            /// Explicit mapping needed for "VOUCHERCOMPONENTLIST.LIST"; the generated property name
            /// drops the dot.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("VOUCHERCOMPONENTLIST.LIST")]
            public object VOUCHERCOMPONENTLISTLIST
            {
                // Returns the voucher component content unchanged. No component structure is
                // bound, so this class never validates it.
                get
                {
                    return this.vOUCHERCOMPONENTLISTLISTField;
                }
                set
                {
                    this.vOUCHERCOMPONENTLISTLISTField = value;
                }
            }
        }

        [Serializable]
        [System.ComponentModel.DesignerCategory("code")]
        [XmlType(AnonymousType = true)]
        public partial class ENVELOPEBODYTALLYMESSAGEVOUCHERALLINVENTORYENTRIESLISTACCOUNTINGALLOCATIONSLIST
        {

            /// <summary>
            /// Only this list has a concrete type in the accounting allocation; the others are
            /// plain objects.
            /// </summary>
            private PurchaseVoucherReportResponse.ENVELOPEBODYTALLYMESSAGEVOUCHERALLINVENTORYENTRIESLISTACCOUNTINGALLOCATIONSLISTOLDAUDITENTRYIDSLIST oLDAUDITENTRYIDSLISTField;

            /// <summary>
            /// The original purchase invoice date is untyped, so no date format is enforced on
            /// load.
            /// </summary>
            private object oRIGPURCHINVDATEField;

            private object nARRATIONField;

            private object aDDLALLOCTYPEField;

            private object tAXCLASSIFICATIONNAMEField;

            private object nOTIFICATIONSLNOField;

            private object sWIFTCODEField;

            private object rOUNDTYPEField;

            /// <summary>
            /// The only ledger identifier in this allocation that is typed as string; other party
            /// and ledger names further down stay untyped.
            /// </summary>
            private string lEDGERNAMEField;

            private object tAXUNITNAMEField;

            private object sTATNATURENAMEField;

            private object gOODSTYPEField;

            private object mETHODTYPEField;

            /// <summary>
            /// The class rate is untyped while VATTAXRATE and GSTTAXRATE are decimals, so the same
            /// text can load here yet fail in those members.
            /// </summary>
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

            /// <summary>
            /// The GST override members are untyped, so an override flag's text must be read and
            /// compared by the caller; nothing is converted to bool.
            /// </summary>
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
            /// Flags such as this one are kept as the literal text from the response (for example
            /// "Yes" or "No") rather than bool, so comparisons must be on the string.
            /// </summary>
            private string iSDEEMEDPOSITIVEField;

            /// <summary>
            /// Held as text like ISDEEMEDPOSITIVE. A null here means the element was absent, which
            /// is not the same as a negative flag.
            /// </summary>
            private string lEDGERFROMITEMField;

            private string rEMOVEZEROENTRIESField;

            /// <summary>
            /// The party-ledger marker is text, so telling a party ledger from a tax or expense
            /// ledger means comparing this string.
            /// </summary>
            private string iSPARTYLEDGERField;

            private string iSLASTDEEMEDPOSITIVEField;

            private string iSCAPVATTAXALTEREDField;

            private string iSCAPVATNOTCLAIMEDField;

            /// <summary>
            /// The byte fields in this block all share one rule: integer text from 0 to 255 only;
            /// an empty element or a fractional rate makes the load fail.
            /// </summary>
            private byte sTCRADJPERCENTField;

            private byte rOUNDLIMITField;

            private byte rATEOFADDLVATField;

            private byte rATEOFCESSONVATField;

            /// <summary>
            /// Unlike the byte rates around it, VAT tax rate is decimal, so "12.5" loads here while
            /// the same text in RATEOFADDLVAT would fail.
            /// </summary>
            private decimal vATTAXRATEField;

            /// <summary>
            /// A decimal quantity, unlike the text quantities on entries and batches, so a unit
            /// suffix in this element would fail the load.
            /// </summary>
            private decimal vATITEMQTYField;

            private byte pREVINVTOTALNUMField;

            private byte vATWCDEDUCTIONRATEField;

            /// <summary>
            /// A tax rate with a fractional part, such as "2.5", is held as a decimal and loads as
            /// it is.
            /// </summary>
            private decimal gSTTAXRATEField;

            /// <summary>
            /// Original invoice goods quantity is also decimal; an absent element reads as 0.
            /// </summary>
            private decimal oRIGINVGOODSQTYField;

            /// <summary>
            /// A byte, while GSTTAXRATE is decimal: "28" loads in both, but "2.5" loads only in
            /// GSTTAXRATE and fails here.
            /// </summary>
            private byte cAPVATTAXRATEField;

            /// <summary>
            /// The ledger amount is a decimal; its sign is kept as sent, so debit and credit sides
            /// can appear as negative and positive values.
            /// </summary>
            private decimal aMOUNTField;

            /// <summary>
            /// The remaining amounts in this allocation are untyped, unlike AMOUNT, so only AMOUNT
            /// can be summed directly.
            /// </summary>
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

            /// <summary>
            /// The IGST, CGST, SGST and cess liabilities are separate untyped members. No total is
            /// formed here, so any sum must convert each one.
            /// </summary>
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

            private object vATEXPAMOUNTField;

            private object vATASSBLVALUEField;

            private object vATACCEPTEDTAXAMTField;

            private object vATACCEPTEDADDLTAXAMTField;

            /// <summary>
            /// Cash received is untyped and is not derived from the denomination counts below.
            /// </summary>
            private object cASHRECEIVEDField;

            private object cAPVATASSEABLEVALUEField;

            private object cAPVATTAXVALUEField;

            private object oRIGPURCHVALUEField;

            private object sUPPLYMARGVALField;

            /// <summary>
            /// Denomination counts are bytes, so a count above 255 for any note value stops the
            /// response from loading.
            /// </summary>
            private byte dENOMINATIONCOUNT2000XField;

            /// <summary>
            /// The counts are stored but never multiplied out. A caller totalling cash does it by
            /// hand, for example 2 notes in the 2000 slot and 3 in the 500 slot give 2 × 2000 + 3 ×
            /// 500 = 5500.
            /// </summary>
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
            /// The amount for other denominations is untyped, so it cannot be added to the byte
            /// counts without conversion.
            /// </summary>
            private object dENOMINATIONAMOUNTOTHERSField;

            private object cURRPARTYLEDGERNAMEField;

            private object tEMPVATCLASSIFICATIONField;

            private object vATGCCTAXAMOUNTField;

            private object gSTCOMPDUTYAMOUNTField;

            private object eXCISETEMPDUTYVALField;

            private object iSVATADJLEDGERField;

            /// <summary>
            /// Same byte constraint; empty text here is also rejected.
            /// </summary>
            private byte vATASSESMENTATEField;

            private object gSTLEDGERDISCOUNTField;

            private object gVATLEDGEREXCISEField;

            private object gSTDUTYAMOUNTField;

            private object rBVATTAXAMOUNTField;

            /// <summary>
            /// The field name's casing differs from the others, but fields are private and do not
            /// affect which XML element is matched; only the public property names and attributes
            /// do.
            /// </summary>
            private object PurchaseCESSTAXAMOUNTField;

            /// <summary>
            /// The invoice rounding difference is untyped and is not applied to AMOUNT by this
            /// class.
            /// </summary>
            private object iNVOICEROUNDINGDIFFVALField;

            /// <summary>
            /// The list backing fields from here on hold untyped content, so none of these lists is
            /// bound to a structure during load.
            /// </summary>
            private object sERVICETAXDETAILSLISTField;

            private object bANKALLOCATIONSLISTField;

            private object bILLALLOCATIONSLISTField;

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

            /// <summary>
            /// The cost-tracking allocations list has no link to COSTTRACKID on batch allocations;
            /// any matching of the two is up to the caller.
            /// </summary>
            private object cOSTTRACKALLOCATIONSLISTField;

            private object rEFVOUCHERDETAILSLISTField;

            private object iNVOICEWISEDETAILSLISTField;

            private object vATITCDETAILSLISTField;

            private object aDVANCETAXDETAILSLISTField;


            /// <summary>
            /// Mapped with an explicit name because of the dot in "OLDAUDITENTRYIDS.LIST"; a single
            /// instance, so repeated elements keep only the last one.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("OLDAUDITENTRYIDS.LIST")]
            public PurchaseVoucherReportResponse.ENVELOPEBODYTALLYMESSAGEVOUCHERALLINVENTORYENTRIESLISTACCOUNTINGALLOCATIONSLISTOLDAUDITENTRYIDSLIST OLDAUDITENTRYIDSLIST
            {
                // Returns the single old audit entry id object, or null when the element is
                // absent.
                get
                {
                    return this.oLDAUDITENTRYIDSLISTField;
                }
                set
                {
                    this.oLDAUDITENTRYIDSLISTField = value;
                }
            }

            /// <summary>
            /// Returns the original invoice date as received, with no conversion to DateTime.
            /// </summary>
            public object ORIGPURCHINVDATE
            {
                get
                {
                    return this.oRIGPURCHINVDATEField;
                }
                set
                {
                    this.oRIGPURCHINVDATEField = value;
                }
            }

            /// <summary>
            /// Same element name as NARRATION on batch allocations, but a separate member of a
            /// separate class, so the two narrations are independent.
            /// </summary>
            public object NARRATION
            {
                get
                {
                    return this.nARRATIONField;
                }
                set
                {
                    this.nARRATIONField = value;
                }
            }

            /// <summary>
            /// The allocation type is untyped, so selecting allocations by type requires reading
            /// each value's text content.
            /// </summary>
            public object ADDLALLOCTYPE
            {
                get
                {
                    return this.aDDLALLOCTYPEField;
                }
                set
                {
                    this.aDDLALLOCTYPEField = value;
                }
            }

            public object TAXCLASSIFICATIONNAME
            {
                get
                {
                    return this.tAXCLASSIFICATIONNAMEField;
                }
                set
                {
                    this.tAXCLASSIFICATIONNAMEField = value;
                }
            }

            public object NOTIFICATIONSLNO
            {
                get
                {
                    return this.nOTIFICATIONSLNOField;
                }
                set
                {
                    this.nOTIFICATIONSLNOField = value;
                }
            }

            /// <summary>
            /// Untyped, so an empty or malformed code loads without error.
            /// </summary>
            public object SWIFTCODE
            {
                get
                {
                    return this.sWIFTCODEField;
                }
                set
                {
                    this.sWIFTCODEField = value;
                }
            }

            /// <summary>
            /// The round type is untyped while ROUNDLIMIT is a byte, so a fractional limit paired
            /// with this type cannot be held.
            /// </summary>
            public object ROUNDTYPE
            {
                get
                {
                    return this.rOUNDTYPEField;
                }
                set
                {
                    this.rOUNDTYPEField = value;
                }
            }

            /// <summary>
            /// The ledger name is the plain text of the element; it is not trimmed or checked, so
            /// lookups by name must match the response exactly.
            /// </summary>
            public string LEDGERNAME
            {
                // Returns null when no LEDGERNAME element was present, so guard against null
                // before using it as a key.
                get
                {
                    return this.lEDGERNAMEField;
                }
                set
                {
                    this.lEDGERNAMEField = value;
                }
            }

            public object TAXUNITNAME
            {
                get
                {
                    return this.tAXUNITNAMEField;
                }
                set
                {
                    this.tAXUNITNAMEField = value;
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

            public object GOODSTYPE
            {
                get
                {
                    return this.gOODSTYPEField;
                }
                set
                {
                    this.gOODSTYPEField = value;
                }
            }

            public object METHODTYPE
            {
                get
                {
                    return this.mETHODTYPEField;
                }
                set
                {
                    this.mETHODTYPEField = value;
                }
            }

            /// <summary>
            /// Returns the class rate in raw form; convert it with decimal parsing rather than a
            /// byte conversion, since rates can be fractional.
            /// </summary>
            public object CLASSRATE
            {
                get
                {
                    return this.cLASSRATEField;
                }
                set
                {
                    this.cLASSRATEField = value;
                }
            }

            public object STATCLASSIFICATIONNAME
            {
                get
                {
                    return this.sTATCLASSIFICATIONNAMEField;
                }
                set
                {
                    this.sTATCLASSIFICATIONNAMEField = value;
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

            /// <summary>
            /// The flag is returned as received; no boolean conversion takes place.
            /// </summary>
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

            public object VATCOMMODITYNAME
            {
                get
                {
                    return this.vATCOMMODITYNAMEField;
                }
                set
                {
                    this.vATCOMMODITYNAMEField = value;
                }
            }

            public object SCHEDULE
            {
                get
                {
                    return this.sCHEDULEField;
                }
                set
                {
                    this.sCHEDULEField = value;
                }
            }

            /// <summary>
            /// The schedule serial number is untyped, so a serial such as "007" keeps its leading
            /// zeros instead of being read as 7.
            /// </summary>
            public object SCHEDULESERIALNUMBER
            {
                get
                {
                    return this.sCHEDULESERIALNUMBERField;
                }
                set
                {
                    this.sCHEDULESERIALNUMBERField = value;
                }
            }

            /// <summary>
            /// The commodity code is also untyped, so codes with leading zeros or letters load
            /// unchanged.
            /// </summary>
            public object VATCOMMODITYCODE
            {
                get
                {
                    return this.vATCOMMODITYCODEField;
                }
                set
                {
                    this.vATCOMMODITYCODEField = value;
                }
            }

            public object VATSUBCOMMODITYCODE
            {
                get
                {
                    return this.vATSUBCOMMODITYCODEField;
                }
                set
                {
                    this.vATSUBCOMMODITYCODEField = value;
                }
            }

            public object VATTRADENAME
            {
                get
                {
                    return this.vATTRADENAMEField;
                }
                set
                {
                    this.vATTRADENAMEField = value;
                }
            }

            /// <summary>
            /// The major commodity name is the last VAT member; like the other commodity names it
            /// stays untyped and needs its text read before use.
            /// </summary>
            public object VATMAJORCOMMODITYNAME
            {
                get
                {
                    return this.vATMAJORCOMMODITYNAMEField;
                }
                set
                {
                    this.vATMAJORCOMMODITYNAMEField = value;
                }
            }
        }
    }
}
