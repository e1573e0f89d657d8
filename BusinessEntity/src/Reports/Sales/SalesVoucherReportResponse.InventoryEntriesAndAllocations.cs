/*
 * Binds part of a sales voucher report reply, read with XmlSerializer, onto nested data classes.
 * An inventory entry holds mostly untyped scalars, a decimal rate, a byte classification rate, an
 * array of batch allocations and a single accounting allocation. That accounting allocation in
 * turn holds an audit-entry-id list object. The properties only get and set their backing fields,
 * so nothing is parsed, checked or reconciled here, and any interpretation falls to the caller.
 * Decimal, byte and uint members are converted while the reply is read, and one bad value makes
 * the whole Deserialize call throw, while string and object members take any text.
 */
using System;
using System.Xml.Serialization;

namespace BusinessEntity.Reports.Sales {
    /// <remarks/>
    public partial class SalesVoucherReportResponse {
        /// <remarks/>
        public partial class ENVELOPEBODYTALLYMESSAGEVOUCHERALLINVENTORYENTRIESLIST {
            
            /// <remarks/>
            public object ORIGACTUALQTY {
                // An object-typed property gets whatever XmlSerializer builds for untyped content,
                // usually an array of XML nodes. Callers must not cast it to string or number
                // directly.
                get {
                    // For a reply containing <ORIGACTUALQTY>12</ORIGACTUALQTY>, this getter hands
                    // back a node array whose one text node holds "12". Getting a number means
                    // reading that node's InnerText and parsing it, and nested child elements
                    // would show up as element nodes in the same array.
                    return this.oRIGACTUALQTYField;
                }
                set {
                    // The setter takes any object. When the entry is serialized again, a plain
                    // string or number stored here is written with an xsi:type attribute naming
                    // its schema type, while an instance of a class XmlSerializer was not told
                    // about makes Serialize throw.
                    this.oRIGACTUALQTYField = value;
                }
            }
            
            /// <remarks/>
            public object ORIGBILLEDQTY {
                get {
                    return this.oRIGBILLEDQTYField;
                }
                set {
                    // This is stored apart from ORIGACTUALQTY, and setting one never touches the
                    // other. Any comparison of the original actual and billed quantities has to
                    // read both and parse them outside this class.
                    this.oRIGBILLEDQTYField = value;
                }
            }
            
            /// <remarks/>
            public object EXCISERETURNINVOICEQTY {
                get {
                    return this.eXCISERETURNINVOICEQTYField;
                }
                set {
                    // The quantity members here are untyped, so quantity text with units or spaces
                    // in it is never converted while loading. It cannot make deserialization fail
                    // the way bad text in TEMPRATE or TEMPVATCLSFNRATE can.
                    this.eXCISERETURNINVOICEQTYField = value;
                }
            }
            
            /// <remarks/>
            public object USABLEQTY {
                get {
                    // USABLEQTY is loaded on its own. Nothing here derives it from the actual,
                    // billed or original quantities, so a reply without this element leaves null
                    // even when those others are present.
                    return this.uSABLEQTYField;
                }
                set {
                    this.uSABLEQTYField = value;
                }
            }
            
            /// <remarks/>
            public object EXCISECREDITPENDINGQTY {
                get {
                    return this.eXCISECREDITPENDINGQTYField;
                }
                set {
                    this.eXCISECREDITPENDINGQTYField = value;
                }
            }
            
            /// <remarks/>
            public object MRPRATE {
                // The rate arrives untyped, so any numeric use needs explicit extraction of the
                // element's inner text and parsing by the caller.
                get {
                    return this.mRPRATEField;
                }
                set {
                    this.mRPRATEField = value;
                }
            }
            
            /// <remarks/>
            public object EXCISEMRPRATE {
                get {
                    // EXCISEMRPRATE and MRPRATE are separate untyped members, and nothing here
                    // keeps them equal or ordered. Code that compares the two must extract and
                    // parse each value itself.
                    return this.eXCISEMRPRATEField;
                }
                set {
                    this.eXCISEMRPRATEField = value;
                }
            }
            
            /// <remarks/>
            public object ORIGRATE {
                get {
                    return this.oRIGRATEField;
                }
                set {
                    this.oRIGRATEField = value;
                }
            }
            
            /// <remarks/>
            public object REVISEDRATE {
                get {
                    return this.rEVISEDRATEField;
                }
                set {
                    // A revised rate does not overwrite ORIGRATE, and both are kept exactly as the
                    // reply gives them. When the reply omits the REVISEDRATE element, this
                    // property stays null rather than falling back to the original rate.
                    this.rEVISEDRATEField = value;
                }
            }
            
            /// <remarks/>
            public object ESCALATIONRATE {
                get {
                    return this.eSCALATIONRATEField;
                }
                set {
                    this.eSCALATIONRATEField = value;
                }
            }
            
            /// <remarks/>
            public object ORIGMRPRATE {
                get {
                    return this.oRIGMRPRATEField;
                }
                set {
                    this.oRIGMRPRATEField = value;
                }
            }
            
            /// <remarks/>
            public object ORIGRATEOFQTY {
                get {
                    return this.oRIGRATEOFQTYField;
                }
                set {
                    this.oRIGRATEOFQTYField = value;
                }
            }
            
            /// <remarks/>
            public object REVISEDRATEOFQTY {
                // This is not tied to REVISEDRATE or to ORIGRATEOFQTY. A reply carrying one of
                // them without the others loads with the missing members left null.
                get {
                    return this.rEVISEDRATEOFQTYField;
                }
                set {
                    this.rEVISEDRATEOFQTYField = value;
                }
            }
            
            /// <remarks/>
            public object INCLVATRATE {
                get {
                    return this.iNCLVATRATEField;
                }
                set {
                    // The inventory entry and each batch allocation have their own INCLVATRATE
                    // member. A value set at entry level does not reach the allocations, and the
                    // allocations' values are not summed into this one.
                    this.iNCLVATRATEField = value;
                }
            }
            
            /// <remarks/>
            public object INCLUSIVETAXVALUE {
                // This stays untyped; no numeric conversion happens during deserialization, so a
                // malformed value here cannot fail the load.
                get {
                    return this.iNCLUSIVETAXVALUEField;
                }
                set {
                    this.iNCLUSIVETAXVALUEField = value;
                }
            }
            
            /// <remarks/>
            public object ISINCLTAXRATEFIELDEDITED {
                get {
                    // Flags such as this one arrive as node arrays rather than bools, so "Yes",
                    // "No" or any other spelling loads without error. The caller decides what
                    // counts as true, and an absent element leaves null, which is distinct from an
                    // explicit "No".
                    return this.iSINCLTAXRATEFIELDEDITEDField;
                }
                set {
                    this.iSINCLTAXRATEFIELDEDITEDField = value;
                }
            }
            
            /// <remarks/>
            public object ISSTOCKITEMEXIST {
                get {
                    // This flag loads independently of the stock item name and of every quantity
                    // on the entry. Nothing in this class checks it against them.
                    return this.iSSTOCKITEMEXISTField;
                }
                set {
                    this.iSSTOCKITEMEXISTField = value;
                }
            }
            
            /// <remarks/>
            public object STOCKITEMACTQTY {
                get {
                    // STOCKITEMACTQTY is not linked to ORIGACTUALQTY or to the ACTUALQTY strings
                    // on the batch allocations. None of these values is derived from the others
                    // here.
                    return this.sTOCKITEMACTQTYField;
                }
                set {
                    this.sTOCKITEMACTQTYField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPISEXCISEITEMEXIST {
                get {
                    return this.tEMPISEXCISEITEMEXISTField;
                }
                set {
                    this.tEMPISEXCISEITEMEXISTField = value;
                }
            }
            
            /// <remarks/>
            public object ISEXCISEOVERRIDEDETAILS {
                get {
                    return this.iSEXCISEOVERRIDEDETAILSField;
                }
                set {
                    this.iSEXCISEOVERRIDEDETAILSField = value;
                }
            }
            
            /// <remarks/>
            public object ISALLOCATEDINACCT {
                get {
                    // This flag and ACCOUNTINGALLOCATIONSLIST are loaded independently. Code
                    // deciding whether an accounting allocation exists must check that property
                    // for null rather than rely on this flag alone.
                    return this.iSALLOCATEDINACCTField;
                }
                set {
                    this.iSALLOCATEDINACCTField = value;
                }
            }
            
            /// <remarks/>
            public object PREVREVISEDRATEPER {
                get {
                    // Previous-value members such as this one and PREVSTOCKITEMNAME are kept as
                    // the reply gives them. Assigning a new current rate or item name does not
                    // move the old value into them.
                    return this.pREVREVISEDRATEPERField;
                }
                set {
                    this.pREVREVISEDRATEPERField = value;
                }
            }
            
            /// <remarks/>
            public object PREVSTOCKITEMNAME {
                get {
                    // This name is untyped, unlike the string names on the batch allocation.
                    // String comparison first requires taking the text out of the returned nodes,
                    // because Equals between a node array and a string is false.
                    return this.pREVSTOCKITEMNAMEField;
                }
                set {
                    this.pREVSTOCKITEMNAMEField = value;
                }
            }
            
            /// <remarks/>
            public object EXCISECREDITNOTENUMBER {
                get {
                    return this.eXCISECREDITNOTENUMBERField;
                }
                set {
                    this.eXCISECREDITNOTENUMBERField = value;
                }
            }
            
            /// <remarks/>
            public object ORIGCONSUMEQTY {
                get {
                    return this.oRIGCONSUMEQTYField;
                }
                set {
                    this.oRIGCONSUMEQTYField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPSTKBOMQTY {
                get {
                    // These quantities are untyped and unconnected to BATCHALLOCBOMBASEQTY on the
                    // batch allocations. No BOM figures are totalled or cross-checked here.
                    return this.tEMPSTKBOMQTYField;
                }
                set {
                    this.tEMPSTKBOMQTYField = value;
                }
            }
            
            /// <remarks/>
            public decimal TEMPRATE {
                // A decimal, so a rate in the reply such as "12.5", "-1" or "300" loads as it is.
                get {
                    // XmlSerializer converts this with invariant decimal rules: a leading sign,
                    // one decimal point and surrounding white space are accepted. An exponent such
                    // as "1.5E2" or a separator such as "1,200" makes the whole reply fail to
                    // load. A missing element leaves 0, and trailing zeros are kept, so "12.50"
                    // reads back as 12.50.
                    return this.tEMPRATEField;
                }
                set {
                    // A value beyond the decimal range, around 7.9E28 in size, throws during
                    // loading rather than being clipped.
                    this.tEMPRATEField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPVATTRANSNATURE {
                get {
                    return this.tEMPVATTRANSNATUREField;
                }
                set {
                    this.tEMPVATTRANSNATUREField = value;
                }
            }
            
            /// <remarks/>
            public byte TEMPVATCLSFNRATE {
                // The byte range of 0 to 255 applies here as well. Any fractional or negative
                // classification rate aborts deserialization of the entire reply.
                get {
                    // The byte conversion also rejects a whole number written with a decimal
                    // point, so "12.0" fails while "12" loads. When the element is missing the
                    // property keeps 0, which looks the same as a classification rate of zero.
                    return this.tEMPVATCLSFNRATEField;
                }
                set {
                    this.tEMPVATCLSFNRATEField = value;
                }
            }
            
            /// <remarks/>
            public object TEMPRBVATCLSTAXAMOUNT {
                get {
                    // This tax amount is untyped, so a fractional or negative amount loads even
                    // when the byte rate beside it would fail. The two are never multiplied or
                    // checked against each other here.
                    return this.tEMPRBVATCLSTAXAMOUNTField;
                }
                set {
                    this.tEMPRBVATCLSTAXAMOUNTField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("BATCHALLOCATIONS.LIST")]
            public ENVELOPEBODYTALLYMESSAGEVOUCHERALLINVENTORYENTRIESLISTBATCHALLOCATIONSLIST[] BATCHALLOCATIONSLIST {
                // This is an array, so when an entry carries several batch allocation elements,
                // each one is kept in document order. It stays null when there are none.
                get {
                    // With XmlElement on an array, the batch allocation elements sit directly
                    // inside the entry with no wrapper element. An entry holding three
                    // BATCHALLOCATIONS.LIST siblings gives an array of length 3. Loops over the
                    // array must guard for null first, because foreach over a null array throws.
                    return this.bATCHALLOCATIONSLISTField;
                }
                set {
                    // On serialization each array item is written as its own BATCHALLOCATIONS.LIST
                    // element. Setting the property to null writes no such element at all.
                    this.bATCHALLOCATIONSLISTField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("ACCOUNTINGALLOCATIONS.LIST")]
            public ENVELOPEBODYTALLYMESSAGEVOUCHERALLINVENTORYENTRIESLISTACCOUNTINGALLOCATIONSLIST ACCOUNTINGALLOCATIONSLIST {
                // Holds null when the entry has no accounting allocation element, so ledger, tax
                // and amount lookups through this property must check for null first.
                get {
                    // This member is a single object and not an array. If an entry has more than
                    // one ACCOUNTINGALLOCATIONS.LIST element, only the first is bound, and the
                    // later ones are treated as unknown elements and skipped.
                    return this.aCCOUNTINGALLOCATIONSLISTField;
                }
                set {
                    this.aCCOUNTINGALLOCATIONSLISTField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("DUTYHEADDETAILS.LIST")]
            public object DUTYHEADDETAILSLIST {
                // The dotted element name is bound through the attribute. Its content stays
                // untyped, so nested detail is only reachable as raw XML nodes.
                get {
                    return this.dUTYHEADDETAILSLISTField;
                }
                set {
                    // The entry's DUTYHEADDETAILS.LIST is separate from the member bound to the
                    // same element name on the accounting allocation. Values at one level are
                    // never merged into the other.
                    this.dUTYHEADDETAILSLISTField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("SUPPLEMENTARYDUTYHEADDETAILS.LIST")]
            public object SUPPLEMENTARYDUTYHEADDETAILSLIST {
                get {
                    // SUPPLEMENTARYDUTYHEADDETAILS.LIST is a different element name from
                    // DUTYHEADDETAILS.LIST. Each gets its own member, and one never receives
                    // content placed under the other.
                    return this.sUPPLEMENTARYDUTYHEADDETAILSLISTField;
                }
                set {
                    this.sUPPLEMENTARYDUTYHEADDETAILSLISTField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("TAXOBJECTALLOCATIONS.LIST")]
            public object TAXOBJECTALLOCATIONSLIST {
                get {
                    return this.tAXOBJECTALLOCATIONSLISTField;
                }
                set {
                    this.tAXOBJECTALLOCATIONSLISTField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("REFVOUCHERDETAILS.LIST")]
            public object REFVOUCHERDETAILSLIST {
                get {
                    // REFVOUCHERDETAILS.LIST exists on both the entry and the accounting
                    // allocation. Each level receives only the element found directly inside its
                    // own XML element.
                    return this.rEFVOUCHERDETAILSLISTField;
                }
                set {
                    this.rEFVOUCHERDETAILSLISTField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("EXCISEALLOCATIONS.LIST")]
            public object EXCISEALLOCATIONSLIST {
                get {
                    return this.eXCISEALLOCATIONSLISTField;
                }
                set {
                    this.eXCISEALLOCATIONSLISTField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("EXPENSEALLOCATIONS.LIST")]
            public object EXPENSEALLOCATIONSLIST {
                get {
                    // Each list member here is typed as object, so its contents are kept as nodes
                    // and never validated. Changing one to a concrete class makes XmlSerializer
                    // convert the nested elements at load time. A value that then fails conversion
                    // would abort the whole reply instead of sitting in a node array.
                    return this.eXPENSEALLOCATIONSLISTField;
                }
                set {
                    this.eXPENSEALLOCATIONSLISTField = value;
                }
            }
        }
        
        /// <remarks/>
        [System.SerializableAttribute()]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class ENVELOPEBODYTALLYMESSAGEVOUCHERALLINVENTORYENTRIESLISTBATCHALLOCATIONSLIST {
            
            /// <summary>
            /// Child elements are matched by name, with no XmlElement Order set. Element names the
            /// class does not declare are skipped without error, so a misspelt property name leaves
            /// its member null or zero instead of failing the load.
            /// </summary>
            private object mFDONField;
            
            private object oRDERYEARENDField;
            
            private object tRACKINGYEARENDField;
            
            private object oRDERPRECLOSUREDATEField;
            
            private object nARRATIONField;
            
            /// <summary>
            /// Warehouse and batch names are typed as string, unlike most members, so they can be
            /// compared directly. An empty element such as &lt;GODOWNNAME/&gt; yields an empty
            /// string.
            /// </summary>
            private string gODOWNNAMEField;
            
            private string bATCHNAMEField;
            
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
            /// ADDLAMOUNT stays untyped while AMOUNT is a decimal. A malformed additional amount
            /// loads quietly, but a malformed AMOUNT fails the whole reply, so code adding the two
            /// must parse ADDLAMOUNT itself.
            /// </summary>
            private object aDDLAMOUNTField;
            
            private string dYNAMICCSTISCLEAREDField;
            
            /// <summary>
            /// A missing AMOUNT element leaves this at 0, which cannot be told apart from an
            /// explicit zero amount.
            /// </summary>
            private decimal aMOUNTField;
            
            private object aDDLEXPENSEAMOUNTField;
            
            private object bATCHDIFFVALField;
            
            /// <summary>
            /// The quantity is kept as raw text and is not parsed here, so any unit suffix in the
            /// reply stays in the string and must be split off by the caller before arithmetic.
            /// </summary>
            private string aCTUALQTYField;
            
            private string bILLEDQTYField;
            
            private object oRDERPRECLOSUREQTYField;
            
            private object oRIGACTUALQTYField;
            
            private object oRIGBILLEDQTYField;
            
            private object bATCHPHYSDIFFField;
            
            private object oRIGRATEField;
            
            private object rEVISEDRATEField;
            
            private object eSCALATIONRATEField;
            
            private object iNCLVATRATEField;
            
            private object eXPIRYPERIODField;
            
            private object iNDENTDUEDATEField;
            
            private object oRDERDUEDATEField;
            
            private object iNCLUSIVETAXVALUEField;
            
            private object iSPRECLOSEDField;
            
            private object bATCHALLOCBOMNAMEField;
            
            private object pREVBATCHALLOCBOMNAMEField;
            
            private object bOMALLOCACCEPTEDField;
            
            private object bATCHALLOCBOMBASEQTYField;
            
            /// <summary>
            /// The uint typing takes a tracking id from 0 to 4294967295, so an id past 255 loads.
            /// </summary>
            private uint cOSTTRACKIDField;
            
            private object iSINCLTAXRATEFIELDEDITEDField;
            
            private object aDDITIONALDETAILSLISTField;
            
            private object vOUCHERCOMPONENTLISTLISTField;
            
            /// <remarks/>
            public object MFDON {
                get {
                    return this.mFDONField;
                }
                set {
                    this.mFDONField = value;
                }
            }
            
            /// <remarks/>
            public object ORDERYEAREND {
                get {
                    return this.oRDERYEARENDField;
                }
                set {
                    this.oRDERYEARENDField = value;
                }
            }
            
            /// <remarks/>
            public object TRACKINGYEAREND {
                get {
                    return this.tRACKINGYEARENDField;
                }
                set {
                    this.tRACKINGYEARENDField = value;
                }
            }
            
            /// <remarks/>
            public object ORDERPRECLOSUREDATE {
                get {
                    return this.oRDERPRECLOSUREDATEField;
                }
                set {
                    this.oRDERPRECLOSUREDATEField = value;
                }
            }
            
            /// <remarks/>
            public object NARRATION {
                get {
                    return this.nARRATIONField;
                }
                set {
                    this.nARRATIONField = value;
                }
            }
            
            /// <remarks/>
            public string GODOWNNAME {
                // Null when the element is absent. No trimming or normalisation is applied, so
                // comparisons against warehouse names must match the reply text exactly.
                get {
                    return this.gODOWNNAMEField;
                }
                set {
                    this.gODOWNNAMEField = value;
                }
            }
            
            /// <remarks/>
            public string BATCHNAME {
                // The batch name is kept as the reply gives it. It stays null when the allocation
                // has no batch element.
                get {
                    return this.bATCHNAMEField;
                }
                set {
                    this.bATCHNAMEField = value;
                }
            }
            
            /// <remarks/>
            public object DESTINATIONGODOWNNAME {
                get {
                    return this.dESTINATIONGODOWNNAMEField;
                }
                set {
                    this.dESTINATIONGODOWNNAMEField = value;
                }
            }
            
            /// <remarks/>
            public object INDENTNO {
                get {
                    // Order and indent identifiers are untyped, so an identifier such as "007"
                    // keeps its leading zeros in the node text. Grouping allocations by order
                    // means extracting that text, not comparing the objects.
                    return this.iNDENTNOField;
                }
                set {
                    this.iNDENTNOField = value;
                }
            }
            
            /// <remarks/>
            public object ORDERTYPE {
                get {
                    return this.oRDERTYPEField;
                }
                set {
                    this.oRDERTYPEField = value;
                }
            }
            
            /// <remarks/>
            public object PARENTITEM {
                get {
                    // PARENTITEM and DYNAMICCSTPARENTITEM are separate untyped members. Neither
                    // links the allocation to another entry object, so resolving a parent needs a
                    // lookup by the extracted text.
                    return this.pARENTITEMField;
                }
                set {
                    this.pARENTITEMField = value;
                }
            }
            
            /// <remarks/>
            public object ORDERCLOSUREREASON {
                get {
                    return this.oRDERCLOSUREREASONField;
                }
                set {
                    this.oRDERCLOSUREREASONField = value;
                }
            }
            
            /// <remarks/>
            public object ORDERNO {
                get {
                    return this.oRDERNOField;
                }
                set {
                    this.oRDERNOField = value;
                }
            }
            
            /// <remarks/>
            public object TRACKINGNUMBER {
                get {
                    return this.tRACKINGNUMBERField;
                }
                set {
                    this.tRACKINGNUMBERField = value;
                }
            }
            
            /// <remarks/>
            public object DYNAMICCSTNO {
                get {
                    return this.dYNAMICCSTNOField;
                }
                set {
                    this.dYNAMICCSTNOField = value;
                }
            }
            
            /// <remarks/>
            public object DYNAMICCSTPARENTITEM {
                get {
                    return this.dYNAMICCSTPARENTITEMField;
                }
                set {
                    this.dYNAMICCSTPARENTITEMField = value;
                }
            }
            
            /// <remarks/>
            public object SUMDYNAMICCSTNO {
                get {
                    return this.sUMDYNAMICCSTNOField;
                }
                set {
                    this.sUMDYNAMICCSTNOField = value;
                }
            }
            
            /// <remarks/>
            public object SUMBATCHNAME {
                get {
                    // BATCHNAME is a string but SUMBATCHNAME is untyped, so comparing them means
                    // reading node text on one side and a plain string on the other. Neither value
                    // is built from the other here, and the same holds for the other SUM members
                    // and their counterparts.
                    return this.sUMBATCHNAMEField;
                }
                set {
                    this.sUMBATCHNAMEField = value;
                }
            }
            
            /// <remarks/>
            public object SUMTRACKINGNUMBER {
                get {
                    return this.sUMTRACKINGNUMBERField;
                }
                set {
                    this.sUMTRACKINGNUMBERField = value;
                }
            }
            
            /// <remarks/>
            public object SUMORDERNO {
                get {
                    return this.sUMORDERNOField;
                }
                set {
                    this.sUMORDERNOField = value;
                }
            }
            
            /// <remarks/>
            public object SUMINDENTNO {
                get {
                    return this.sUMINDENTNOField;
                }
                set {
                    this.sUMINDENTNOField = value;
                }
            }
            
            /// <remarks/>
            public object ADDLAMOUNT {
                get {
                    return this.aDDLAMOUNTField;
                }
                set {
                    this.aDDLAMOUNTField = value;
                }
            }
            
            /// <remarks/>
            public string DYNAMICCSTISCLEARED {
                // The flag is held as raw text, not a bool. Any parsing of yes/no values is left
                // to the caller.
                get {
                    return this.dYNAMICCSTISCLEAREDField;
                }
                set {
                    this.dYNAMICCSTISCLEAREDField = value;
                }
            }
            
            /// <remarks/>
            public decimal AMOUNT {
                // The text must be a plain invariant-format number, for example "-1250.50". Text
                // with thousands separators or a currency symbol fails deserialization.
                get {
                    return this.aMOUNTField;
                }
                set {
                    // This class defines no Specified or ShouldSerialize member for AMOUNT, so
                    // XmlSerializer always writes it. An allocation built in code without setting
                    // an amount goes out as an AMOUNT element of 0.
                    this.aMOUNTField = value;
                }
            }
            
            /// <remarks/>
            public object ADDLEXPENSEAMOUNT {
                get {
                    return this.aDDLEXPENSEAMOUNTField;
                }
                set {
                    this.aDDLEXPENSEAMOUNTField = value;
                }
            }
            
            /// <remarks/>
            public object BATCHDIFFVAL {
                get {
                    // BATCHDIFFVAL and BATCHPHYSDIFF are untyped and are not computed here. No
                    // subtraction of ACTUALQTY from BILLEDQTY, or of any amounts, produces them.
                    return this.bATCHDIFFVALField;
                }
                set {
                    this.bATCHDIFFVALField = value;
                }
            }
            
            /// <remarks/>
            public string ACTUALQTY {
                // Null when the element is absent. Callers must treat null separately from an
                // empty string.
                get {
                    return this.aCTUALQTYField;
                }
                set {
                    // On serialization a null quantity is left out entirely, while an empty string
                    // still writes an empty ACTUALQTY element. The two cases therefore stay
                    // distinguishable in the written XML as well.
                    this.aCTUALQTYField = value;
                }
            }
            
            /// <remarks/>
            public string BILLEDQTY {
                // The billed quantity may differ from ACTUALQTY. The two are stored independently
                // and are never reconciled here.
                get {
                    return this.bILLEDQTYField;
                }
                set {
                    this.bILLEDQTYField = value;
                }
            }
            
            /// <remarks/>
            public object ORDERPRECLOSUREQTY {
                get {
                    return this.oRDERPRECLOSUREQTYField;
                }
                set {
                    this.oRDERPRECLOSUREQTYField = value;
                }
            }
            
            /// <remarks/>
            public object ORIGACTUALQTY {
                get {
                    // ORIGACTUALQTY is untyped while ACTUALQTY is a string. Text in this element
                    // comes back as a node array, whereas ACTUALQTY text comes back as a plain
                    // string.
                    return this.oRIGACTUALQTYField;
                }
                set {
                    this.oRIGACTUALQTYField = value;
                }
            }
            
            /// <remarks/>
            public object ORIGBILLEDQTY {
                get {
                    return this.oRIGBILLEDQTYField;
                }
                set {
                    this.oRIGBILLEDQTYField = value;
                }
            }
            
            /// <remarks/>
            public object BATCHPHYSDIFF {
                get {
                    return this.bATCHPHYSDIFFField;
                }
                set {
                    this.bATCHPHYSDIFFField = value;
                }
            }
            
            /// <remarks/>
            public object ORIGRATE {
                get {
                    // The batch allocation keeps its own ORIGRATE, REVISEDRATE and ESCALATIONRATE.
                    // They are not inherited from the rates on the owning inventory entry and are
                    // null when the allocation's element lacks them.
                    return this.oRIGRATEField;
                }
                set {
                    this.oRIGRATEField = value;
                }
            }
            
            /// <remarks/>
            public object REVISEDRATE {
                get {
                    return this.rEVISEDRATEField;
                }
                set {
                    this.rEVISEDRATEField = value;
                }
            }
            
            /// <remarks/>
            public object ESCALATIONRATE {
                get {
                    return this.eSCALATIONRATEField;
                }
                set {
                    this.eSCALATIONRATEField = value;
                }
            }
            
            /// <remarks/>
            public object INCLVATRATE {
                get {
                    return this.iNCLVATRATEField;
                }
                set {
                    this.iNCLVATRATEField = value;
                }
            }
            
            /// <remarks/>
            public object EXPIRYPERIOD {
                get {
                    // Period and due-date members are untyped, so no date parsing happens while
                    // loading, and a date in any format, or unparsable text, loads. The caller
                    // must parse the value and decide what a failure means.
                    return this.eXPIRYPERIODField;
                }
                set {
                    this.eXPIRYPERIODField = value;
                }
            }
            
            /// <remarks/>
            public object INDENTDUEDATE {
                get {
                    return this.iNDENTDUEDATEField;
                }
                set {
                    this.iNDENTDUEDATEField = value;
                }
            }
            
            /// <remarks/>
            public object ORDERDUEDATE {
                get {
                    return this.oRDERDUEDATEField;
                }
                set {
                    this.oRDERDUEDATEField = value;
                }
            }
            
            /// <remarks/>
            public object INCLUSIVETAXVALUE {
                get {
                    return this.iNCLUSIVETAXVALUEField;
                }
                set {
                    this.iNCLUSIVETAXVALUEField = value;
                }
            }
            
            /// <remarks/>
            public object ISPRECLOSED {
                get {
                    // ISPRECLOSED is untyped while DYNAMICCSTISCLEARED on this class is a string.
                    // The two flags are therefore read differently: node text here, a plain string
                    // there.
                    return this.iSPRECLOSEDField;
                }
                set {
                    this.iSPRECLOSEDField = value;
                }
            }
            
            /// <remarks/>
            public object BATCHALLOCBOMNAME {
                get {
                    return this.bATCHALLOCBOMNAMEField;
                }
                set {
                    this.bATCHALLOCBOMNAMEField = value;
                }
            }
            
            /// <remarks/>
            public object PREVBATCHALLOCBOMNAME {
                get {
                    return this.pREVBATCHALLOCBOMNAMEField;
                }
                set {
                    this.pREVBATCHALLOCBOMNAMEField = value;
                }
            }
            
            /// <remarks/>
            public object BOMALLOCACCEPTED {
                get {
                    return this.bOMALLOCACCEPTEDField;
                }
                set {
                    this.bOMALLOCACCEPTEDField = value;
                }
            }
            
            /// <remarks/>
            public object BATCHALLOCBOMBASEQTY {
                get {
                    return this.bATCHALLOCBOMBASEQTYField;
                }
                set {
                    this.bATCHALLOCBOMBASEQTYField = value;
                }
            }
            
            /// <remarks/>
            public uint COSTTRACKID {
                get {
                    // The uint conversion rejects both "-1" and "7.0", and either one in the reply
                    // makes the whole load throw. A missing element leaves 0.
                    return this.cOSTTRACKIDField;
                }
                set {
                    // As with AMOUNT, nothing here suppresses output of this value type.
                    // Serialization always writes COSTTRACKID, using 0 when the property was never
                    // set.
                    this.cOSTTRACKIDField = value;
                }
            }
            
            /// <remarks/>
            public object ISINCLTAXRATEFIELDEDITED {
                get {
                    return this.iSINCLTAXRATEFIELDEDITEDField;
                }
                set {
                    this.iSINCLTAXRATEFIELDEDITEDField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("ADDITIONALDETAILS.LIST")]
            public object ADDITIONALDETAILSLIST {
                get {
                    // ADDITIONALDETAILS.LIST binds through XmlElement because a C# name cannot
                    // contain a dot. Without the attribute, the serializer would look for an
                    // element named exactly like the property and leave this null.
                    return this.aDDITIONALDETAILSLISTField;
                }
                set {
                    this.aDDITIONALDETAILSLISTField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("VOUCHERCOMPONENTLIST.LIST")]
            public object VOUCHERCOMPONENTLISTLIST {
                get {
                    // Matching uses the attribute text VOUCHERCOMPONENTLIST.LIST, not the property
                    // name, so renaming the property does not change which element is bound.
                    return this.vOUCHERCOMPONENTLISTLISTField;
                }
                set {
                    this.vOUCHERCOMPONENTLISTLISTField = value;
                }
            }
        }
        
        /// <remarks/>
        [System.SerializableAttribute()]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public partial class ENVELOPEBODYTALLYMESSAGEVOUCHERALLINVENTORYENTRIESLISTACCOUNTINGALLOCATIONSLIST {
            
            /// <summary>
            /// This is the only nested list in the class with a concrete type; every other list
            /// field stays untyped.
            /// </summary>
            private ENVELOPEBODYTALLYMESSAGEVOUCHERALLINVENTORYENTRIESLISTACCOUNTINGALLOCATIONSLISTOLDAUDITENTRYIDSLIST oLDAUDITENTRYIDSLISTField;
            
            /// <summary>
            /// Most scalar members in this class are untyped, but string flags, byte rates and
            /// counts, and decimal rates and amounts sit among them. The byte and decimal members
            /// are converted during loading, and a conversion failure in any of them aborts the
            /// whole reply, not just this allocation.
            /// </summary>
            private object oRIGPURCHINVDATEField;
            
            private object nARRATIONField;
            
            private object aDDLALLOCTYPEField;
            
            private object tAXCLASSIFICATIONNAMEField;
            
            private object nOTIFICATIONSLNOField;
            
            private object sWIFTCODEField;
            
            private object rOUNDTYPEField;
            
            /// <summary>
            /// This is the only field that identifies which ledger the allocation posts to. It is
            /// null when the element is absent.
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
            
            /// <summary>
            /// The GST override members are untyped and independent of GSTTAXRATE. No override
            /// value is applied to that rate or to AMOUNT here.
            /// </summary>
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
            /// Yes/no flags in this block are kept as strings, so deserialization never fails on
            /// their spelling; interpretation is left to the caller.
            /// </summary>
            private string iSDEEMEDPOSITIVEField;
            
            /// <summary>
            /// These string flags take any text. An empty element loads as "", which differs from a
            /// missing element, which leaves null.
            /// </summary>
            private string lEDGERFROMITEMField;
            
            private string rEMOVEZEROENTRIESField;
            
            private string iSPARTYLEDGERField;
            
            private string iSLASTDEEMEDPOSITIVEField;
            
            private string iSCAPVATTAXALTEREDField;
            
            private string iSCAPVATNOTCLAIMEDField;
            
            /// <summary>
            /// From here the byte fields accept only whole values from 0 to 255. A byte-typed rate
            /// with a fraction, such as 2.5, makes deserialization of the whole reply throw.
            /// </summary>
            private byte sTCRADJPERCENTField;
            
            /// <summary>
            /// ROUNDLIMIT is a byte while ROUNDTYPE is untyped. A bad limit fails the whole load,
            /// but a bad round type loads and is left to the caller.
            /// </summary>
            private byte rOUNDLIMITField;
            
            private byte rATEOFADDLVATField;
            
            private byte rATEOFCESSONVATField;
            
            /// <summary>
            /// The VAT rate is a decimal, so a fractional percentage such as 12.5 loads.
            /// </summary>
            private decimal vATTAXRATEField;
            
            /// <summary>
            /// The item quantity is a decimal, so a quantity above 255 or with a fraction loads.
            /// </summary>
            private decimal vATITEMQTYField;
            
            /// <summary>
            /// An invoice count above 255 fails deserialization.
            /// </summary>
            private byte pREVINVTOTALNUMField;
            
            /// <summary>
            /// This deduction rate is a byte, while VATWCDEDUCTIONAMOUNT is untyped. The amount is
            /// never computed from the rate here.
            /// </summary>
            private byte vATWCDEDUCTIONRATEField;
            
            /// <summary>
            /// The GST rate is held as a decimal, so a split rate such as 2.5 loads as it is.
            /// </summary>
            private decimal gSTTAXRATEField;
            
            /// <summary>
            /// Goods quantity is a decimal, so a quantity above 255 or with a fraction loads.
            /// </summary>
            private decimal oRIGINVGOODSQTYField;
            
            /// <summary>
            /// CAPVATTAXRATE is a byte although VATTAXRATE and GSTTAXRATE are decimals. A
            /// fractional rate loads in those two but fails here, aborting the entire reply.
            /// </summary>
            private byte cAPVATTAXRATEField;
            
            /// <summary>
            /// A missing AMOUNT element leaves 0 here. Signs in the reply are kept as given, so
            /// debit and credit direction is carried by the sign or by the deemed-positive flag,
            /// and is never normalised.
            /// </summary>
            private decimal aMOUNTField;
            
            /// <summary>
            /// Apart from AMOUNT, the amount and value members from here on are untyped, so they
            /// accept any text and must be parsed by the caller. A total over them gets none of the
            /// conversion that AMOUNT gets.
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
            /// IGST, CGST, SGST and cess liabilities are held separately and untyped, and no
            /// combined liability is kept. A caller wanting a total must parse and add each one and
            /// decide how to treat a null member.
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
            
            private object cASHRECEIVEDField;
            
            private object cAPVATASSEABLEVALUEField;
            
            private object cAPVATTAXVALUEField;
            
            private object oRIGPURCHVALUEField;
            
            private object sUPPLYMARGVALField;
            
            /// <summary>
            /// Each note-count field is a byte, so a count above 255 for one denomination fails
            /// deserialization.
            /// </summary>
            private byte dENOMINATIONCOUNT2000XField;
            
            private byte dENOMINATIONCOUNT1000XField;
            
            private byte dENOMINATIONCOUNT500XField;
            
            private byte dENOMINATIONCOUNT200XField;
            
            /// <summary>
            /// When a count element is missing, its field stays 0, so an absent denomination and an
            /// explicit zero count look the same after loading.
            /// </summary>
            private byte dENOMINATIONCOUNT100XField;
            
            private byte dENOMINATIONCOUNT50XField;
            
            private byte dENOMINATIONCOUNT20XField;
            
            private byte dENOMINATIONCOUNT10XField;
            
            private byte dENOMINATIONCOUNT5XField;
            
            private byte dENOMINATIONCOUNT2XField;
            
            /// <summary>
            /// This is the last count field. Any denomination outside the listed ones goes to
            /// DENOMINATIONAMOUNTOTHERS as an amount, not as a count.
            /// </summary>
            private byte dENOMINATIONCOUNT1XField;
            
            /// <summary>
            /// Unlike the counts, DENOMINATIONAMOUNTOTHERS is untyped. It takes fractional or large
            /// values without failing the load and needs parsing before it can be added to
            /// anything.
            /// </summary>
            private object dENOMINATIONAMOUNTOTHERSField;
            
            private object cURRPARTYLEDGERNAMEField;
            
            private object tEMPVATCLASSIFICATIONField;
            
            private object vATGCCTAXAMOUNTField;
            
            private object gSTCOMPDUTYAMOUNTField;
            
            private object eXCISETEMPDUTYVALField;
            
            /// <summary>
            /// ISVATADJLEDGER is untyped while ISDEEMEDPOSITIVE and ISPARTYLEDGER are strings, so
            /// flags in this class come back in two different forms.
            /// </summary>
            private object iSVATADJLEDGERField;
            
            /// <summary>
            /// A byte field, so only whole values from 0 to 255 load.
            /// </summary>
            private byte vATASSESMENTATEField;
            
            private object gSTLEDGERDISCOUNTField;
            
            private object gVATLEDGEREXCISEField;
            
            private object gSTDUTYAMOUNTField;
            
            private object rBVATTAXAMOUNTField;
            
            private object sALESCESSTAXAMOUNTField;
            
            private object iNVOICEROUNDINGDIFFVALField;
            
            /// <summary>
            /// These list fields are untyped; their nested content is kept as raw XML nodes, or
            /// null when absent.
            /// </summary>
            private object sERVICETAXDETAILSLISTField;
            
            /// <summary>
            /// Bank and bill allocations are kept as raw nodes. Code reading bill references must
            /// walk the child element nodes itself, since no typed class describes them.
            /// </summary>
            private object bANKALLOCATIONSLISTField;
            
            private object bILLALLOCATIONSLISTField;
            
            private object iNTERESTCOLLECTIONLISTField;
            
            /// <summary>
            /// OLDAUDITENTRIES.LIST stays untyped even though OLDAUDITENTRYIDS.LIST has a concrete
            /// class. The two are bound to different element names and are unrelated here.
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
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("OLDAUDITENTRYIDS.LIST")]
            public ENVELOPEBODYTALLYMESSAGEVOUCHERALLINVENTORYENTRIESLISTACCOUNTINGALLOCATIONSLISTOLDAUDITENTRYIDSLIST OLDAUDITENTRYIDSLIST {
                // Null when the element is absent; check for null before reading the id list.
                get {
                    return this.oLDAUDITENTRYIDSLISTField;
                }
                set {
                    // Assigning null here drops the OLDAUDITENTRYIDS.LIST element from serialized
                    // output, since XmlSerializer writes nothing for a null reference member that
                    // is not marked nullable.
                    this.oLDAUDITENTRYIDSLISTField = value;
                }
            }
            
            /// <remarks/>
            public object ORIGPURCHINVDATE {
                get {
                    // The original purchase invoice date is kept as node text. No date format is
                    // enforced when loading, so any text passes through.
                    return this.oRIGPURCHINVDATEField;
                }
                set {
                    this.oRIGPURCHINVDATEField = value;
                }
            }
            
            /// <remarks/>
            public object NARRATION {
                get {
                    // This NARRATION belongs to the accounting allocation and is separate from the
                    // batch allocation's NARRATION. Neither is copied from the other.
                    return this.nARRATIONField;
                }
                set {
                    this.nARRATIONField = value;
                }
            }
            
            /// <remarks/>
            public object ADDLALLOCTYPE {
                get {
                    return this.aDDLALLOCTYPEField;
                }
                set {
                    this.aDDLALLOCTYPEField = value;
                }
            }
            
            /// <remarks/>
            public object TAXCLASSIFICATIONNAME {
                // This is untyped, so a classification name must be read from the node content and
                // not from a cast.
                get {
                    return this.tAXCLASSIFICATIONNAMEField;
                }
                set {
                    this.tAXCLASSIFICATIONNAMEField = value;
                }
            }
            
            /// <remarks/>
            public object NOTIFICATIONSLNO {
                get {
                    return this.nOTIFICATIONSLNOField;
                }
                set {
                    this.nOTIFICATIONSLNOField = value;
                }
            }
            
            /// <remarks/>
            public object SWIFTCODE {
                get {
                    return this.sWIFTCODEField;
                }
                set {
                    this.sWIFTCODEField = value;
                }
            }
            
            /// <remarks/>
            public object ROUNDTYPE {
                get {
                    return this.rOUNDTYPEField;
                }
                set {
                    this.rOUNDTYPEField = value;
                }
            }
            
            /// <remarks/>
            public string LEDGERNAME {
                // Null when the allocation has no ledger element. Matching against ledger masters
                // must use the exact reply text.
                get {
                    return this.lEDGERNAMEField;
                }
                set {
                    // Setting a name here does not check it against any ledger list, and whatever
                    // string is assigned is written back out. A null value leaves the LEDGERNAME
                    // element out of serialized output.
                    this.lEDGERNAMEField = value;
                }
            }
            
            /// <remarks/>
            public object TAXUNITNAME {
                get {
                    return this.tAXUNITNAMEField;
                }
                set {
                    this.tAXUNITNAMEField = value;
                }
            }
            
            /// <remarks/>
            public object STATNATURENAME {
                get {
                    return this.sTATNATURENAMEField;
                }
                set {
                    this.sTATNATURENAMEField = value;
                }
            }
            
            /// <remarks/>
            public object GOODSTYPE {
                get {
                    return this.gOODSTYPEField;
                }
                set {
                    this.gOODSTYPEField = value;
                }
            }
            
            /// <remarks/>
            public object METHODTYPE {
                get {
                    return this.mETHODTYPEField;
                }
                set {
                    this.mETHODTYPEField = value;
                }
            }
            
            /// <remarks/>
            public object CLASSRATE {
                // The class rate stays untyped, unlike the decimal VATTAXRATE and GSTTAXRATE, so
                // a fractional value here does not fail the load either.
                get {
                    return this.cLASSRATEField;
                }
                set {
                    this.cLASSRATEField = value;
                }
            }
            
            /// <remarks/>
            public object STATCLASSIFICATIONNAME {
                get {
                    return this.sTATCLASSIFICATIONNAMEField;
                }
                set {
                    this.sTATCLASSIFICATIONNAMEField = value;
                }
            }
            
            /// <remarks/>
            public object EXCISECLASSIFICATIONNAME {
                get {
                    return this.eXCISECLASSIFICATIONNAMEField;
                }
                set {
                    this.eXCISECLASSIFICATIONNAMEField = value;
                }
            }
            
            /// <remarks/>
            public object ISZRBASICSERVICE {
                get {
                    return this.iSZRBASICSERVICEField;
                }
                set {
                    this.iSZRBASICSERVICEField = value;
                }
            }
            
            /// <remarks/>
            public object VATCOMMODITYNAME {
                get {
                    return this.vATCOMMODITYNAMEField;
                }
                set {
                    this.vATCOMMODITYNAMEField = value;
                }
            }
            
            /// <remarks/>
            public object SCHEDULE {
                get {
                    return this.sCHEDULEField;
                }
                set {
                    this.sCHEDULEField = value;
                }
            }
            
            /// <remarks/>
            public object SCHEDULESERIALNUMBER {
                get {
                    // The serial number is untyped, so "01" and "1" stay different texts. Any
                    // numeric comparison between them is the caller's choice.
                    return this.sCHEDULESERIALNUMBERField;
                }
                set {
                    this.sCHEDULESERIALNUMBERField = value;
                }
            }
            
            /// <remarks/>
            public object VATCOMMODITYCODE {
                get {
                    // Commodity codes are untyped, so a code such as "0401" keeps its leading zero
                    // in the node text. Converting it to a number would lose that zero.
                    return this.vATCOMMODITYCODEField;
                }
                set {
                    this.vATCOMMODITYCODEField = value;
                }
            }
            
            /// <remarks/>
            public object VATSUBCOMMODITYCODE {
                get {
                    return this.vATSUBCOMMODITYCODEField;
                }
                set {
                    this.vATSUBCOMMODITYCODEField = value;
                }
            }
            
            /// <remarks/>
            public object VATTRADENAME {
                get {
                    return this.vATTRADENAMEField;
                }
                set {
                    this.vATTRADENAMEField = value;
                }
            }
            
            /// <remarks/>
            public object VATMAJORCOMMODITYNAME {
                get {
                    return this.vATMAJORCOMMODITYNAMEField;
                }
                set {
                    this.vATMAJORCOMMODITYNAMEField = value;
                }
            }
            
            /// <remarks/>
            public object TDSPARTYNAME {
                get {
                    // Party names on the allocation are untyped, so TDSPARTYNAME and
                    // VATPARTYORGNAME come back as node arrays, not as plain strings like
                    // LEDGERNAME.
                    return this.tDSPARTYNAMEField;
                }
                set {
                    this.tDSPARTYNAMEField = value;
                }
            }
            
            /// <remarks/>
            public object VATPARTYORGNAME {
                get {
                    return this.vATPARTYORGNAMEField;
                }
                set {
                    this.vATPARTYORGNAMEField = value;
                }
            }
            
            /// <remarks/>
            public object XBRLADJTYPE {
                get {
                    // Like the other classification members, this adjustment type is untyped, so
                    // any text loads and its meaning is left to the caller.
                    return this.xBRLADJTYPEField;
                }
                set {
                    this.xBRLADJTYPEField = value;
                }
            }
        }
    }
}
