/*
 * Maps the accounting-allocation element under each inventory entry of an exported purchase
 * voucher onto properties. XmlSerializer fills these properties during Deserialize and reads them
 * during Serialize. Each property is a plain accessor over one backing field. The setter stores
 * whatever the serializer built, and the getter hands back the same value, with no parsing,
 * defaults or cross-checks of its own. Elements bind by property name, or by an XmlElement
 * attribute where the element name contains a dot. The nested audit-id type reads its TYPE value
 * through an XmlAttribute. The properties do not depend on each other, so they can be read or set
 * in any order.
 */
namespace BusinessEntity.Reports.Purchase
{
    public partial class PurchaseVoucherReportResponse
    {
        public partial class ENVELOPEBODYTALLYMESSAGEVOUCHERALLINVENTORYENTRIESLISTACCOUNTINGALLOCATIONSLIST
        {
            /// <remarks/>
            public object TDSPARTYNAME
            {
                // Each property binds to the child element with exactly its own name, because no
                // attribute renames it. Renaming a property stops that element from being read,
                // and the value stays at its default. Properties typed as object are not parsed
                // into a number, string or date. They hold the raw node content the serializer
                // builds for the element, so check the runtime type before casting.
                get
                {
                    // Hands back the same object reference the setter stored. Changing nodes
                    // inside the returned value therefore changes this entry for every other
                    // holder of that reference, and for the next Serialize.
                    return this.tDSPARTYNAMEField;
                }
                set
                {
                    // Stores the value as given, with no check on its type or content.
                    // XmlSerializer calls this for the element it finds, and assigning here
                    // touches no other property.
                    this.tDSPARTYNAMEField = value;
                }
            }

            /// <remarks/>
            public object VATPARTYORGNAME
            {
                // Untyped like the party name above. When the element is missing from the export
                // the value is null, not an empty string.
                get
                {
                    // A caller that wants text must handle three cases: null when the element is
                    // missing, a node array from a normal read, and any other object that code
                    // assigned through the setter.
                    return this.vATPARTYORGNAMEField;
                }
                set
                {
                    // Any object can be assigned. If code sets a plain string here, Serialize
                    // writes the element with an xsi:type attribute naming the string type. The
                    // output then differs in form from an element that was only read in and
                    // written back.
                    this.vATPARTYORGNAMEField = value;
                }
            }

            /// <remarks/>
            public object XBRLADJTYPE
            {
                get
                {
                    // No default is set here, so a new instance returns null until the serializer
                    // or other code assigns a value.
                    return this.xBRLADJTYPEField;
                }
                set
                {
                    // Setting null drops the element from serialized output, because XmlSerializer
                    // skips a null member that is not marked nullable. It does not write an empty
                    // element instead.
                    this.xBRLADJTYPEField = value;
                }
            }

            /// <remarks/>
            public object VOUCHERFBTCATEGORY
            {
                get
                {
                    // A direct cast such as (string)VOUCHERFBTCATEGORY throws InvalidCastException
                    // when the stored value is a node array. Test with "is XmlNode[]" and join the
                    // InnerText of its nodes instead.
                    return this.vOUCHERFBTCATEGORYField;
                }
                set
                {
                    // The setter accepts node arrays, strings or numbers alike. Readers of this
                    // property can only count on one runtime type if every writer keeps to one.
                    this.vOUCHERFBTCATEGORYField = value;
                }
            }

            /// <remarks/>
            public object TYPEOFTAXPAYMENT
            {
                get
                {
                    // Two allocations read from the same document hold separate node arrays.
                    // Comparing them with == compares references, so it is false even when the
                    // text inside is the same.
                    return this.tYPEOFTAXPAYMENTField;
                }
                set
                {
                    // The serializer does not reject unexpected content for an untyped member. An
                    // element holding child elements instead of text is stored as nodes rather
                    // than failing the read.
                    this.tYPEOFTAXPAYMENTField = value;
                }
            }

            /// <remarks/>
            public object VATCALCULATIONTYPE
            {
                get
                {
                    // Any number in this value stays as text inside nodes, like the other untyped
                    // VAT fields. Convert it explicitly before using it in a calculation.
                    return this.vATCALCULATIONTYPEField;
                }
                set
                {
                    this.vATCALCULATIONTYPEField = value;
                }
            }

            /// <remarks/>
            public object VATWORKSCONTRACTTYPE
            {
                get
                {
                    return this.vATWORKSCONTRACTTYPEField;
                }
                set
                {
                    this.vATWORKSCONTRACTTYPEField = value;
                }
            }

            /// <remarks/>
            public object VATWCDESCRIPTION
            {
                get
                {
                    return this.vATWCDESCRIPTIONField;
                }
                set
                {
                    this.vATWCDESCRIPTIONField = value;
                }
            }

            /// <remarks/>
            public object GSTCLASS
            {
                // Arrives as raw node content, not text. Comparing it to a string literal with
                // Equals never matches until the content is extracted.
                get
                {
                    // Extract the text first, for example by joining the InnerText of each node in
                    // the array. The resulting string can then be compared with ordinary string
                    // equality.
                    return this.gSTCLASSField;
                }
                set
                {
                    // Replacing this value does not update any other GST field, such as the
                    // override classification below. Each is a separate stored value.
                    this.gSTCLASSField = value;
                }
            }

            /// <remarks/>
            public object SCHVIADJTYPE
            {
                get
                {
                    return this.sCHVIADJTYPEField;
                }
                set
                {
                    this.sCHVIADJTYPEField = value;
                }
            }

            /// <remarks/>
            public object GSTOVRDNCLASSIFICATION
            {
                get
                {
                    // The override fields that follow are each stored on their own. An override
                    // classification can be present while the nature, taxability or reverse-charge
                    // fields are null.
                    return this.gSTOVRDNCLASSIFICATIONField;
                }
                set
                {
                    this.gSTOVRDNCLASSIFICATIONField = value;
                }
            }

            /// <remarks/>
            public object GSTOVRDNNATURE
            {
                get
                {
                    return this.gSTOVRDNNATUREField;
                }
                set
                {
                    this.gSTOVRDNNATUREField = value;
                }
            }

            /// <remarks/>
            public object GSTOVRDNINELIGIBLEITC
            {
                get
                {
                    return this.gSTOVRDNINELIGIBLEITCField;
                }
                set
                {
                    this.gSTOVRDNINELIGIBLEITCField = value;
                }
            }

            /// <remarks/>
            public object GSTOVRDNISREVCHARGEAPPL
            {
                get
                {
                    // Not converted to bool. Read the stored nodes as text, and treat null
                    // separately from any text value.
                    return this.gSTOVRDNISREVCHARGEAPPLField;
                }
                set
                {
                    this.gSTOVRDNISREVCHARGEAPPLField = value;
                }
            }

            /// <remarks/>
            public object GSTOVRDNTAXABILITY
            {
                get
                {
                    return this.gSTOVRDNTAXABILITYField;
                }
                set
                {
                    this.gSTOVRDNTAXABILITYField = value;
                }
            }

            /// <remarks/>
            public object VATGOODSNATURE
            {
                get
                {
                    return this.vATGOODSNATUREField;
                }
                set
                {
                    this.vATGOODSNATUREField = value;
                }
            }

            /// <remarks/>
            public object POSPAYMENTTYPE
            {
                get
                {
                    return this.pOSPAYMENTTYPEField;
                }
                set
                {
                    this.pOSPAYMENTTYPEField = value;
                }
            }

            /// <remarks/>
            public object GSTPARTYLEDGER
            {
                get
                {
                    return this.gSTPARTYLEDGERField;
                }
                set
                {
                    this.gSTPARTYLEDGERField = value;
                }
            }

            /// <remarks/>
            public object ORIGPURCHPARTY
            {
                get
                {
                    // ORIGPURCHPARTY, its address, invoice number and note are read as four
                    // independent values. Nothing here requires one of them when another is set.
                    return this.oRIGPURCHPARTYField;
                }
                set
                {
                    this.oRIGPURCHPARTYField = value;
                }
            }

            /// <remarks/>
            public object ORIGPURCHPARTYADDRESS
            {
                get
                {
                    return this.oRIGPURCHPARTYADDRESSField;
                }
                set
                {
                    this.oRIGPURCHPARTYADDRESSField = value;
                }
            }

            /// <remarks/>
            public object ORIGPURCHINVNO
            {
                get
                {
                    return this.oRIGPURCHINVNOField;
                }
                set
                {
                    this.oRIGPURCHINVNOField = value;
                }
            }

            /// <remarks/>
            public object ORIGPURCHNOTE
            {
                get
                {
                    return this.oRIGPURCHNOTEField;
                }
                set
                {
                    this.oRIGPURCHNOTEField = value;
                }
            }

            /// <remarks/>
            public string ISDEEMEDPOSITIVE
            {
                // Kept as the element's raw text, not as a bool, so any test must match the
                // exported text exactly, including case. An absent element leaves it null.
                get
                {
                    return this.iSDEEMEDPOSITIVEField;
                }
                set
                {
                    // On Serialize, null leaves the element out while an empty string writes an
                    // empty element. The two ways of clearing the flag therefore produce different
                    // XML.
                    this.iSDEEMEDPOSITIVEField = value;
                }
            }

            /// <remarks/>
            public string LEDGERFROMITEM
            {
                // Same rule as ISDEEMEDPOSITIVE: raw text, compared exactly, null when the element
                // is absent.
                get
                {
                    // Calling a method such as ToUpper on the result without a null check throws
                    // NullReferenceException when the element was absent from the export.
                    return this.lEDGERFROMITEMField;
                }
                set
                {
                    this.lEDGERFROMITEMField = value;
                }
            }

            /// <remarks/>
            public string REMOVEZEROENTRIES
            {
                get
                {
                    // The text is not trimmed or normalised here. A value read with surrounding
                    // spaces keeps them, and an exact comparison against the bare word then fails.
                    return this.rEMOVEZEROENTRIESField;
                }
                set
                {
                    this.rEMOVEZEROENTRIESField = value;
                }
            }

            /// <remarks/>
            public string ISPARTYLEDGER
            {
                get
                {
                    // To turn this flag into a bool, compare it with the exact expected text and
                    // handle null as a case of its own. A null and any non-matching text both fail
                    // that comparison.
                    return this.iSPARTYLEDGERField;
                }
                set
                {
                    this.iSPARTYLEDGERField = value;
                }
            }

            /// <remarks/>
            public string ISLASTDEEMEDPOSITIVE
            {
                // Read separately from ISDEEMEDPOSITIVE. Nothing here keeps the two flags
                // consistent with each other.
                get
                {
                    return this.iSLASTDEEMEDPOSITIVEField;
                }
                set
                {
                    this.iSLASTDEEMEDPOSITIVEField = value;
                }
            }

            /// <remarks/>
            public string ISCAPVATTAXALTERED
            {
                get
                {
                    return this.iSCAPVATTAXALTEREDField;
                }
                set
                {
                    this.iSCAPVATTAXALTEREDField = value;
                }
            }

            /// <remarks/>
            public string ISCAPVATNOTCLAIMED
            {
                get
                {
                    // Read independently of ISCAPVATTAXALTERED. Nothing stops the two from holding
                    // the same or conflicting text.
                    return this.iSCAPVATNOTCLAIMEDField;
                }
                set
                {
                    this.iSCAPVATNOTCLAIMEDField = value;
                }
            }

            /// <remarks/>
            public byte STCRADJPERCENT
            {
                // A byte holds only whole numbers from 0 to 255. The serializer parses it with
                // XmlConvert, so a negative value, a fraction such as 12.5 or anything above 255
                // makes Deserialize throw InvalidOperationException and the whole document is
                // lost. A missing element leaves 0, which cannot be told apart from an explicit
                // zero.
                get
                {
                    // C# does arithmetic on the returned byte as int. A stored 200 times 2 gives
                    // 400 rather than wrapping, and only a cast back to byte would wrap.
                    return this.sTCRADJPERCENTField;
                }
                set
                {
                    // Code can still store a wrapped value. In an unchecked context (byte)300
                    // becomes 44 with no error, while the read path rejects 300 outright.
                    this.sTCRADJPERCENTField = value;
                }
            }

            /// <remarks/>
            public byte ROUNDLIMIT
            {
                // Same byte rule. A fractional limit such as 0.5 cannot be stored, and the read
                // fails.
                get
                {
                    // On Serialize this value is written as whole-number text. A limit read as 1
                    // goes back out as 1, and no fractional limit can ever come from this
                    // property.
                    return this.rOUNDLIMITField;
                }
                set
                {
                    this.rOUNDLIMITField = value;
                }
            }

            /// <remarks/>
            public byte RATEOFADDLVAT
            {
                get
                {
                    // The byte's whole-number limit also applies on read. A rate such as 12.5 in
                    // the export throws rather than being truncated to 12.
                    return this.rATEOFADDLVATField;
                }
                set
                {
                    this.rATEOFADDLVATField = value;
                }
            }

            /// <remarks/>
            public byte RATEOFCESSONVAT
            {
                get
                {
                    return this.rATEOFCESSONVATField;
                }
                set
                {
                    this.rATEOFCESSONVATField = value;
                }
            }

            /// <remarks/>
            public decimal VATTAXRATE
            {
                // Fractional rates survive the read: both 5 and 12.5 parse.
                get
                {
                    // A decimal keeps the scale it was parsed with. A rate read as 12.50 is
                    // returned as 12.50 and prints both digits, yet still compares equal to 12.5.
                    return this.vATTAXRATEField;
                }
                set
                {
                    // When serialized, the value is written with invariant formatting. 12.5 is
                    // output as 12.5 whatever the culture of the machine.
                    this.vATTAXRATEField = value;
                }
            }

            /// <remarks/>
            public decimal VATITEMQTY
            {
                // A decimal quantity, so an entry with 300 units or a fractional quantity reads as
                // it is.
                get
                {
                    // Quantities are not rounded on read, so 2.375 keeps all three decimals.
                    // Multiplying by a rate in decimal keeps the exact product: 2.375 * 18 gives
                    // 42.750.
                    return this.vATITEMQTYField;
                }
                set
                {
                    this.vATITEMQTYField = value;
                }
            }

            /// <remarks/>
            public byte PREVINVTOTALNUM
            {
                // A byte, so 0 to 255 only. A missing element reads as 0.
                get
                {
                    // Summing several of these counts in an int avoids the 255 ceiling: two counts
                    // of 200 add to 400. Casting that sum back to byte in unchecked code gives
                    // 144.
                    return this.pREVINVTOTALNUMField;
                }
                set
                {
                    this.pREVINVTOTALNUMField = value;
                }
            }

            /// <remarks/>
            public byte VATWCDEDUCTIONRATE
            {
                get
                {
                    // This is another byte rate. Check that an int value lies between 0 and 255
                    // before casting it to byte, because the cast raises no error outside a
                    // checked context.
                    return this.vATWCDEDUCTIONRATEField;
                }
                set
                {
                    this.vATWCDEDUCTIONRATEField = value;
                }
            }

            /// <remarks/>
            public decimal GSTTAXRATE
            {
                // Same decimal rule as the VAT rate: 18, 0.25 and 28.5 all read fine.
                get
                {
                    // Dividing a rate stays exact in decimal: 18 / 2 gives 9 and 28.5 / 2 gives
                    // 14.25, with no binary rounding error.
                    return this.gSTTAXRATEField;
                }
                set
                {
                    this.gSTTAXRATEField = value;
                }
            }

            /// <remarks/>
            public decimal ORIGINVGOODSQTY
            {
                get
                {
                    // Read independently of VATITCQTY-style fields such as VATITEMQTY. No check
                    // ties the original quantity to the current one.
                    return this.oRIGINVGOODSQTYField;
                }
                set
                {
                    this.oRIGINVGOODSQTYField = value;
                }
            }

            /// <remarks/>
            public byte CAPVATTAXRATE
            {
                // Whole-number rate in the range 0 to 255. A missing element reads as 0.
                get
                {
                    return this.cAPVATTAXRATEField;
                }
                set
                {
                    this.cAPVATTAXRATEField = value;
                }
            }

            /// <remarks/>
            public decimal AMOUNT
            {
                // Parsed with invariant culture and without thousands separators. "1234.50" reads,
                // "1,234.50" throws, and "-1500.00" keeps its sign. A missing element gives 0, so
                // an absent amount looks like a zero amount.
                get
                {
                    // Summing amounts of mixed sign keeps the decimal scale: 1500.00 plus -1500.00
                    // gives 0.00, which compares equal to 0.
                    return this.aMOUNTField;
                }
                set
                {
                    // When serialized, the value is written with invariant formatting and keeps
                    // its scale. 1234.50 is written as 1234.50 with no thousands separator, a form
                    // the read path accepts.
                    this.aMOUNTField = value;
                }
            }

            /// <remarks/>
            public object FBTEXEMPTAMOUNT
            {
                // Unlike AMOUNT this is not converted or range-checked. Extract and parse the node
                // content yourself before doing arithmetic.
                get
                {
                    // XmlConvert.ToDecimal on the extracted text applies the same rules as AMOUNT.
                    // "250.75" gives 250.75, and "1,250.75" throws FormatException.
                    return this.fBTEXEMPTAMOUNTField;
                }
                set
                {
                    this.fBTEXEMPTAMOUNTField = value;
                }
            }

            /// <remarks/>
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

            /// <remarks/>
            public object VATWCCOSTOFLAND
            {
                get
                {
                    // None of the works-contract amounts in this group is derived from the others.
                    // Any total over them must be computed by the caller after parsing each one.
                    return this.vATWCCOSTOFLANDField;
                }
                set
                {
                    this.vATWCCOSTOFLANDField = value;
                }
            }

            /// <remarks/>
            public object VATWCDEDLABOURCHARGES
            {
                get
                {
                    return this.vATWCDEDLABOURCHARGESField;
                }
                set
                {
                    this.vATWCDEDLABOURCHARGESField = value;
                }
            }

            /// <remarks/>
            public object VATWCOTHERDEDUCTIONAMT
            {
                get
                {
                    return this.vATWCOTHERDEDUCTIONAMTField;
                }
                set
                {
                    this.vATWCOTHERDEDUCTIONAMTField = value;
                }
            }

            /// <remarks/>
            public object VATWCVALUEOFTAXFREEGOODS
            {
                get
                {
                    return this.vATWCVALUEOFTAXFREEGOODSField;
                }
                set
                {
                    this.vATWCVALUEOFTAXFREEGOODSField = value;
                }
            }

            /// <remarks/>
            public object VATWCOTHERCHARGES
            {
                get
                {
                    return this.vATWCOTHERCHARGESField;
                }
                set
                {
                    this.vATWCOTHERCHARGESField = value;
                }
            }

            /// <remarks/>
            public object VATWCSUBCONTRACTORAMT
            {
                get
                {
                    return this.vATWCSUBCONTRACTORAMTField;
                }
                set
                {
                    this.vATWCSUBCONTRACTORAMTField = value;
                }
            }

            /// <remarks/>
            public object PREVAMOUNT
            {
                get
                {
                    // Holds whatever the serializer built for this element. It is not linked to
                    // AMOUNT, so changing AMOUNT leaves this value as it was.
                    return this.pREVAMOUNTField;
                }
                set
                {
                    this.pREVAMOUNTField = value;
                }
            }

            /// <remarks/>
            public object PREVINVTOTALAMT
            {
                get
                {
                    return this.pREVINVTOTALAMTField;
                }
                set
                {
                    this.pREVINVTOTALAMTField = value;
                }
            }

            /// <remarks/>
            public object VATWCDEDUCTIONAMOUNT
            {
                get
                {
                    return this.vATWCDEDUCTIONAMOUNTField;
                }
                set
                {
                    this.vATWCDEDUCTIONAMOUNTField = value;
                }
            }

            /// <remarks/>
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

            /// <remarks/>
            public object CENVATCAPTINPUTAMT
            {
                get
                {
                    return this.cENVATCAPTINPUTAMTField;
                }
                set
                {
                    this.cENVATCAPTINPUTAMTField = value;
                }
            }

            /// <remarks/>
            public object GSTASSESSABLEVALUE
            {
                get
                {
                    // GSTASSESSABLEVALUE, GSTOVRDNASSESSABLEVALUE and GSTASSBLVALUE are three
                    // separate elements with separate storage. Reading one never falls back to
                    // another when it is null.
                    return this.gSTASSESSABLEVALUEField;
                }
                set
                {
                    this.gSTASSESSABLEVALUEField = value;
                }
            }

            /// <remarks/>
            public object IGSTLIABILITY
            {
                // Each tax liability is read on its own. Nothing in this class checks that they
                // add up to AMOUNT or to each other.
                get
                {
                    return this.iGSTLIABILITYField;
                }
                set
                {
                    // Setting one liability does not recompute the others. Code that edits the
                    // IGST, CGST or SGST values must keep them consistent itself before writing
                    // the XML back.
                    this.iGSTLIABILITYField = value;
                }
            }

            /// <remarks/>
            public object CGSTLIABILITY
            {
                get
                {
                    return this.cGSTLIABILITYField;
                }
                set
                {
                    this.cGSTLIABILITYField = value;
                }
            }

            /// <remarks/>
            public object SGSTLIABILITY
            {
                get
                {
                    return this.sGSTLIABILITYField;
                }
                set
                {
                    this.sGSTLIABILITYField = value;
                }
            }

            /// <remarks/>
            public object GSTCESSLIABILITY
            {
                get
                {
                    // Cess is stored apart from the other liabilities. A total tax figure is the
                    // sum of four separately parsed values, and any of them may be null.
                    return this.gSTCESSLIABILITYField;
                }
                set
                {
                    this.gSTCESSLIABILITYField = value;
                }
            }

            /// <remarks/>
            public object GSTOVRDNASSESSABLEVALUE
            {
                get
                {
                    return this.gSTOVRDNASSESSABLEVALUEField;
                }
                set
                {
                    this.gSTOVRDNASSESSABLEVALUEField = value;
                }
            }

            /// <remarks/>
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

            /// <remarks/>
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

            /// <remarks/>
            public object VATWCESTABLISHMENTCOST
            {
                get
                {
                    return this.vATWCESTABLISHMENTCOSTField;
                }
                set
                {
                    this.vATWCESTABLISHMENTCOSTField = value;
                }
            }

            /// <remarks/>
            public object VATWCCONTRACTORPROFIT
            {
                get
                {
                    return this.vATWCCONTRACTORPROFITField;
                }
                set
                {
                    this.vATWCCONTRACTORPROFITField = value;
                }
            }

            /// <remarks/>
            public object VATWCPLANNINGDESIGNFEES
            {
                get
                {
                    return this.vATWCPLANNINGDESIGNFEESField;
                }
                set
                {
                    this.vATWCPLANNINGDESIGNFEESField = value;
                }
            }

            /// <remarks/>
            public object VATWCMACHINERYTOOLSCHARGES
            {
                get
                {
                    return this.vATWCMACHINERYTOOLSCHARGESField;
                }
                set
                {
                    this.vATWCMACHINERYTOOLSCHARGESField = value;
                }
            }

            /// <remarks/>
            public object VATWCCONSUMABLESCOST
            {
                get
                {
                    return this.vATWCCONSUMABLESCOSTField;
                }
                set
                {
                    this.vATWCCONSUMABLESCOSTField = value;
                }
            }

            /// <remarks/>
            public object VATEXPAMOUNT
            {
                get
                {
                    return this.vATEXPAMOUNTField;
                }
                set
                {
                    this.vATEXPAMOUNTField = value;
                }
            }

            /// <remarks/>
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

            /// <remarks/>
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

            /// <remarks/>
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

            /// <remarks/>
            public object CASHRECEIVED
            {
                // Untyped amount. The serializer does no numeric validation, so malformed text
                // reaches callers unchanged.
                get
                {
                    return this.cASHRECEIVEDField;
                }
                set
                {
                    // A decimal can be assigned here, but it is then written with an xsi:type
                    // attribute marking a decimal. That output differs from text that was read in
                    // as nodes.
                    this.cASHRECEIVEDField = value;
                }
            }

            /// <remarks/>
            public object CAPVATASSEABLEVALUE
            {
                get
                {
                    return this.cAPVATASSEABLEVALUEField;
                }
                set
                {
                    this.cAPVATASSEABLEVALUEField = value;
                }
            }

            /// <remarks/>
            public object CAPVATTAXVALUE
            {
                get
                {
                    return this.cAPVATTAXVALUEField;
                }
                set
                {
                    this.cAPVATTAXVALUEField = value;
                }
            }

            /// <remarks/>
            public object ORIGPURCHVALUE
            {
                get
                {
                    return this.oRIGPURCHVALUEField;
                }
                set
                {
                    this.oRIGPURCHVALUEField = value;
                }
            }

            /// <remarks/>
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

            /// <remarks/>
            public byte DENOMINATIONCOUNT2000X
            {
                // Each denomination count is a byte, so at most 255 is allowed per element. A
                // count of 256 makes the whole deserialization throw rather than wrap.
                get
                {
                    // Multiplying the count by 2000 is done in int, so 255 * 2000 gives 510000
                    // without overflow. Only storing that product back in a byte would fail.
                    return this.dENOMINATIONCOUNT2000XField;
                }
                set
                {
                    this.dENOMINATIONCOUNT2000XField = value;
                }
            }

            /// <remarks/>
            public byte DENOMINATIONCOUNT1000X
            {
                get
                {
                    // Adding counts across these properties also runs in int: 255 + 255 gives 510,
                    // a total a byte could not hold.
                    return this.dENOMINATIONCOUNT1000XField;
                }
                set
                {
                    this.dENOMINATIONCOUNT1000XField = value;
                }
            }

            /// <remarks/>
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

            /// <remarks/>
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

            /// <remarks/>
            public byte DENOMINATIONCOUNT100X
            {
                // Same 0 to 255 limit as the other denomination counts. Absent means 0.
                get
                {
                    return this.dENOMINATIONCOUNT100XField;
                }
                set
                {
                    this.dENOMINATIONCOUNT100XField = value;
                }
            }

            /// <remarks/>
            public byte DENOMINATIONCOUNT50X
            {
                get
                {
                    // Each count comes from its own element. A missing element for one count reads
                    // as 0 without affecting the others.
                    return this.dENOMINATIONCOUNT50XField;
                }
                set
                {
                    this.dENOMINATIONCOUNT50XField = value;
                }
            }

            /// <remarks/>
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

            /// <remarks/>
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

            /// <remarks/>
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

            /// <remarks/>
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

            /// <remarks/>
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

            /// <remarks/>
            public object DENOMINATIONAMOUNTOTHERS
            {
                // Untyped, unlike the byte counts above, so it is not parsed and has no 255
                // ceiling.
                get
                {
                    return this.dENOMINATIONAMOUNTOTHERSField;
                }
                set
                {
                    this.dENOMINATIONAMOUNTOTHERSField = value;
                }
            }

            /// <remarks/>
            public object CURRPARTYLEDGERNAME
            {
                get
                {
                    // Stored apart from GSTPARTYLEDGER and ORIGPURCHPARTY, and this class never
                    // compares the three names.
                    return this.cURRPARTYLEDGERNAMEField;
                }
                set
                {
                    this.cURRPARTYLEDGERNAMEField = value;
                }
            }

            /// <remarks/>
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

            /// <remarks/>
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

            /// <remarks/>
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

            /// <remarks/>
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

            /// <remarks/>
            public object ISVATADJLEDGER
            {
                get
                {
                    // ISDEEMEDPOSITIVE and ISPARTYLEDGER are strings, but this flag is untyped.
                    // Pull the text out of the stored nodes before any comparison.
                    return this.iSVATADJLEDGERField;
                }
                set
                {
                    this.iSVATADJLEDGERField = value;
                }
            }

            /// <remarks/>
            public byte VATASSESMENTATE
            {
                // Binds only to an element spelled exactly like this property. Changing the
                // spelling without adding an XmlElement attribute would leave it at 0.
                get
                {
                    return this.vATASSESMENTATEField;
                }
                set
                {
                    // The byte rule of the other rates applies here too. An unchecked cast of 256
                    // stores 0, which then looks the same as an absent element.
                    this.vATASSESMENTATEField = value;
                }
            }

            /// <remarks/>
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

            /// <remarks/>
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

            /// <remarks/>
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

            /// <remarks/>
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

            /// <remarks/>
            public object PurchaseCESSTAXAMOUNT
            {
                // XML names are case-sensitive, so this matches only an element with the same
                // mixed-case spelling, not an all-capitals one.
                get
                {
                    return this.PurchaseCESSTAXAMOUNTField;
                }
                set
                {
                    this.PurchaseCESSTAXAMOUNTField = value;
                }
            }

            /// <remarks/>
            public object INVOICEROUNDINGDIFFVAL
            {
                get
                {
                    // Parse this untyped value, keeping any sign, before combining it with AMOUNT.
                    // Nothing here applies it to AMOUNT.
                    return this.iNVOICEROUNDINGDIFFVALField;
                }
                set
                {
                    this.iNVOICEROUNDINGDIFFVALField = value;
                }
            }

            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("SERVICETAXDETAILS.LIST")]
            public object SERVICETAXDETAILSLIST
            {
                // The exported element name contains a dot, which a C# identifier cannot hold, so
                // the attribute supplies the real name. Without it the serializer would look for
                // SERVICETAXDETAILSLIST and the value would stay null. The string must match the
                // export exactly, while the property name itself can change.
                get
                {
                    return this.sERVICETAXDETAILSLISTField;
                }
                set
                {
                    // The whole nested list is stored as one untyped value. Its entries are not
                    // mapped to typed classes and must be walked as nodes.
                    this.sERVICETAXDETAILSLISTField = value;
                }
            }

            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("BANKALLOCATIONS.LIST")]
            public object BANKALLOCATIONSLIST
            {
                // Same dotted-name mapping. Editing the attribute string breaks binding even if
                // the property name stays.
                get
                {
                    return this.bANKALLOCATIONSLISTField;
                }
                set
                {
                    this.bANKALLOCATIONSLISTField = value;
                }
            }

            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("BILLALLOCATIONS.LIST")]
            public object BILLALLOCATIONSLIST
            {
                // When this class is serialized, elements are written in property declaration
                // order. Moving a property changes the order of the output.
                get
                {
                    return this.bILLALLOCATIONSLISTField;
                }
                set
                {
                    this.bILLALLOCATIONSLISTField = value;
                }
            }

            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("INTERESTCOLLECTION.LIST")]
            public object INTERESTCOLLECTIONLIST
            {
                get
                {
                    // Null means no element of this name was found. The same holds for each dotted
                    // list property that follows.
                    return this.iNTERESTCOLLECTIONLISTField;
                }
                set
                {
                    this.iNTERESTCOLLECTIONLISTField = value;
                }
            }

            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("OLDAUDITENTRIES.LIST")]
            public object OLDAUDITENTRIESLIST
            {
                get
                {
                    // Because this property is typed as object, it never yields an instance of the
                    // typed audit-id class declared below. Only a member of that class's type
                    // would.
                    return this.oLDAUDITENTRIESLISTField;
                }
                set
                {
                    this.oLDAUDITENTRIESLISTField = value;
                }
            }

            /// <remarks/>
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

            /// <remarks/>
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

            /// <remarks/>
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

            /// <remarks/>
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

            /// <remarks/>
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

            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("RATEDETAILS.LIST")]
            public object RATEDETAILSLIST
            {
                get
                {
                    // Rate details arrive here as nodes, separate from the decimal GSTTAXRATE and
                    // VATTAXRATE above. Nothing here reconciles them.
                    return this.rATEDETAILSLISTField;
                }
                set
                {
                    this.rATEDETAILSLISTField = value;
                }
            }

            /// <remarks/>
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

            /// <remarks/>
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

            /// <remarks/>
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

            /// <remarks/>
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

            /// <remarks/>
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

            /// <remarks/>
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

            /// <remarks/>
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

            /// <remarks/>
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

            /// <remarks/>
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

            /// <remarks/>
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

            /// <remarks/>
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

            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("ADVANCETAXDETAILS.LIST")]
            public object ADVANCETAXDETAILSLIST
            {
                get
                {
                    // Declared last, so on Serialize this element is written after every other
                    // allocation element of the entry.
                    return this.aDVANCETAXDETAILSLISTField;
                }
                set
                {
                    this.aDVANCETAXDETAILSLISTField = value;
                }
            }
        }

        /// <summary>
        /// AnonymousType means this type gets no named schema type of its own and appears only
        /// inline under its parent element. Serializable affects runtime serialization only, not
        /// how XmlSerializer maps the type.
        /// </summary>
        [System.Serializable]
        [System.ComponentModel.DesignerCategory("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class ENVELOPEBODYTALLYMESSAGEVOUCHERALLINVENTORYENTRIESLISTACCOUNTINGALLOCATIONSLISTOLDAUDITENTRYIDSLIST
        {

            /// <summary>
            /// An sbyte holds -128 to 127. Negative ids such as -1 fit, but 128 or more makes
            /// deserialization throw. It stays 0 when the element is absent.
            /// </summary>
            private sbyte oLDAUDITENTRYIDSField;

            /// <summary>
            /// Backing field for the TYPE attribute. It starts null and stays null until the
            /// serializer reads the attribute or code sets it.
            /// </summary>
            private string tYPEField;

            /// <remarks/>
            public sbyte OLDAUDITENTRYIDS
            {
                get
                {
                    // Arithmetic on the returned sbyte runs in int. Adding two ids of 127 gives
                    // 254 rather than wrapping, until the sum is cast back to sbyte.
                    return this.oLDAUDITENTRYIDSField;
                }
                set
                {
                    // An unchecked cast lets code store an out-of-range id without error:
                    // (sbyte)200 becomes -56.
                    this.oLDAUDITENTRYIDSField = value;
                }
            }

            /// <remarks/>
            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string TYPE
            {
                // Read from an attribute on the element, not from a child element. It is null when
                // the attribute is missing.
                get
                {
                    // Check for null before calling string methods on the result.
                    return this.tYPEField;
                }
                set
                {
                    // On Serialize, null leaves the attribute out while an empty string writes
                    // TYPE with an empty value. The two produce different XML.
                    this.tYPEField = value;
                }
            }
        }
    }
}
