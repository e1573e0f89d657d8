/*
 * Maps the many date, name and reference fields of one purchase voucher element onto public
 * read/write properties, so that XmlSerializer can fill them from a voucher report response and
 * write them back out. Every property here passes straight through to its own backing field. The
 * getter returns what the setter last stored, nothing is validated or converted, no property
 * touches another, and calls can come in any order. How a value arrives depends only on its
 * declared type. Three list members are bound to dotted element names, DATE is parsed as an
 * unsigned integer, string members keep the element's text, and object members hold whatever
 * XmlSerializer produces for an untyped element.
 */
using System.Xml.Serialization;

namespace BusinessEntity.Reports.Purchase
{
    public partial class PurchaseVoucherReportResponse
    {
        public partial class ENVELOPEBODYTALLYMESSAGEVOUCHER
        {
            /// <summary>
            /// Element names such as ADDRESS.LIST contain a dot, which a C# identifier cannot, so
            /// the attribute carries the real element name while the property keeps a legal one.
            /// Without the attribute, XmlSerializer would look for an element literally named
            /// ADDRESSLIST. The ADDRESS.LIST content in a response would then be skipped as unknown
            /// and this property left null.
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
                    // If null is stored here, XmlSerializer writes no ADDRESS.LIST element for
                    // this voucher at all. A null member without IsNullable is skipped during
                    // serialization rather than written as an empty tag.
                    this.aDDRESSLISTField = value;
                }
            }

            /// <summary>
            /// This uses the same dotted-name mapping for BASICBUYERADDRESS.LIST. XML element
            /// matching is case-sensitive, so the attribute text must keep exactly the casing the
            /// response uses or the element will not bind.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("BASICBUYERADDRESS.LIST")]
            public ENVELOPEBODYTALLYMESSAGEVOUCHERBASICBUYERADDRESSLIST BASICBUYERADDRESSLIST
            {
                get
                {
                    return this.bASICBUYERADDRESSLISTField;
                }
                set
                {
                    this.bASICBUYERADDRESSLISTField = value;
                }
            }

            /// <summary>
            /// OLDAUDITENTRYIDS.LIST is the last member here with an element-name attribute. From
            /// ACTIVETO onward, XmlSerializer uses each property's own name as its element name,
            /// spelled and cased exactly as declared.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("OLDAUDITENTRYIDS.LIST")]
            public ENVELOPEBODYTALLYMESSAGEVOUCHEROLDAUDITENTRYIDSLIST OLDAUDITENTRYIDSLIST
            {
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
            /// ACTIVETO, like most members below, is typed object, so XmlSerializer applies no date
            /// or number conversion. For an element with content and no xsi:type, it stores XML
            /// nodes as an XmlNode array instead of a string, and code that reads the value has to
            /// unwrap those nodes itself.
            /// </summary>
            public object ACTIVETO
            {
                get
                {
                    // This returns exactly what the setter or XmlSerializer stored. To get the
                    // element's text from a deserialized value, read the nodes, for example their
                    // InnerText. Calling ToString on the array gives only its type name.
                    return this.aCTIVETOField;
                }
                set
                {
                    this.aCTIVETOField = value;
                }
            }

            /// <summary>
            /// XmlSerializer calls a setter only for elements it actually finds. If the element is
            /// missing from a response, ALTEREDON keeps its default of null, and the same holds for
            /// every reference-typed member in this class.
            /// </summary>
            public object ALTEREDON
            {
                get
                {
                    return this.aLTEREDONField;
                }
                set
                {
                    this.aLTEREDONField = value;
                }
            }

            /// <summary>
            /// DATE is the only uint member in this class, so XmlSerializer parses its text as
            /// xsd:unsignedInt. For example, &lt;DATE&gt;12345&lt;/DATE&gt; stores 12345. Text
            /// containing letters, separators or a minus sign, or a value above 4294967295, makes
            /// Deserialize throw InvalidOperationException for the whole response, not only for
            /// this field.
            /// </summary>
            public uint DATE
            {
                get
                {
                    // uint is a value type, so a response with no DATE element leaves 0 here. That
                    // result cannot be told apart from an explicit <DATE>0</DATE>.
                    return this.dATEField;
                }
                set
                {
                    // There is no range check, so any value from 0 to 4294967295 is stored as
                    // given and later written out as plain decimal digits.
                    this.dATEField = value;
                }
            }

            /// <summary>
            /// LUTDATEOFISSUE and LUTEXPIRYDATE are read from separate elements into separate
            /// fields. Either one can be set or left null on its own, and nothing here checks that
            /// the expiry comes after the issue.
            /// </summary>
            public object LUTDATEOFISSUE
            {
                get
                {
                    return this.lUTDATEOFISSUEField;
                }
                set
                {
                    this.lUTDATEOFISSUEField = value;
                }
            }

            public object LUTEXPIRYDATE
            {
                get
                {
                    return this.lUTEXPIRYDATEField;
                }
                set
                {
                    this.lUTEXPIRYDATEField = value;
                }
            }

            /// <summary>
            /// BONDDATEOFISSUE keeps the raw element content, like the other object-typed dates.
            /// Whatever date text format the response uses passes through unparsed and cannot make
            /// deserialization fail the way bad DATE text does.
            /// </summary>
            public object BONDDATEOFISSUE
            {
                get
                {
                    return this.bONDDATEOFISSUEField;
                }
                set
                {
                    this.bONDDATEOFISSUEField = value;
                }
            }

            /// <summary>
            /// If a plain string is assigned to BONDEXPIRYDATE and the voucher is serialized, the
            /// element is written with an xsi:type attribute of xsd:string. XmlSerializer records
            /// the runtime type of any object member, so the output differs from an element that
            /// arrived as bare text.
            /// </summary>
            public object BONDEXPIRYDATE
            {
                get
                {
                    return this.bONDEXPIRYDATEField;
                }
                set
                {
                    this.bONDEXPIRYDATEField = value;
                }
            }

            /// <summary>
            /// TAXCHEQUEDATE and the tax cheque and bank members further down each have their own
            /// backing field. Setting one never clears, fills or changes another.
            /// </summary>
            public object TAXCHEQUEDATE
            {
                get
                {
                    return this.tAXCHEQUEDATEField;
                }
                set
                {
                    this.tAXCHEQUEDATEField = value;
                }
            }

            /// <summary>
            /// TAXCHALLANDATE accepts any object. If a DateTime is assigned, it is written as
            /// xsd:dateTime text with an xsi:type marker. If an instance of a type XmlSerializer
            /// does not know is assigned, Serialize throws InvalidOperationException.
            /// </summary>
            public object TAXCHALLANDATE
            {
                get
                {
                    return this.tAXCHALLANDATEField;
                }
                set
                {
                    this.tAXCHALLANDATEField = value;
                }
            }

            /// <summary>
            /// Element names must match property names character for character. If
            /// RECONCILATIONDATE is renamed without adding an XmlElement attribute that carries the
            /// current name, it no longer matches the response element and stays null after every
            /// read.
            /// </summary>
            public object RECONCILATIONDATE
            {
                get
                {
                    return this.rECONCILATIONDATEField;
                }
                set
                {
                    this.rECONCILATIONDATEField = value;
                }
            }

            /// <summary>
            /// FORM16ISSUEDATE begins with a letter and contains only letters and digits. That
            /// makes it a legal XML name and a legal C# identifier, so unlike the dotted list names
            /// it needs no attribute.
            /// </summary>
            public object FORM16ISSUEDATE
            {
                get
                {
                    return this.fORM16ISSUEDATEField;
                }
                set
                {
                    this.fORM16ISSUEDATEField = value;
                }
            }

            /// <summary>
            /// CSTFORMISSUEDATE and CSTFORMRECVDATE are filled independently. The CST form type,
            /// number and series members later in the class are not linked to them by any code
            /// here, so a date may be present while its number is null, or the other way round.
            /// </summary>
            public object CSTFORMISSUEDATE
            {
                get
                {
                    return this.cSTFORMISSUEDATEField;
                }
                set
                {
                    this.cSTFORMISSUEDATEField = value;
                }
            }

            public object CSTFORMRECVDATE
            {
                get
                {
                    return this.cSTFORMRECVDATEField;
                }
                set
                {
                    this.cSTFORMRECVDATEField = value;
                }
            }

            /// <summary>
            /// CERTIFICATEDATE, CERTIFICATETYPE and CERTIFICATENUMBER are serialized as sibling
            /// elements of the voucher, not nested inside one another. Each binds on its own name.
            /// </summary>
            public object CERTIFICATEDATE
            {
                get
                {
                    return this.cERTIFICATEDATEField;
                }
                set
                {
                    this.cERTIFICATEDATEField = value;
                }
            }

            /// <summary>
            /// FBTFROMDATE and FBTTODATE form a range only by their names. Nothing checks that the
            /// start comes before the end, and either may be null while the other holds a value.
            /// </summary>
            public object FBTFROMDATE
            {
                get
                {
                    return this.fBTFROMDATEField;
                }
                set
                {
                    this.fBTFROMDATEField = value;
                }
            }

            public object FBTTODATE
            {
                get
                {
                    return this.fBTTODATEField;
                }
                set
                {
                    this.fBTTODATEField = value;
                }
            }

            /// <summary>
            /// RETURNINVOICEDATE, like every object member, is written back on serialization only
            /// when it is not null. A null value produces no element rather than an empty tag, so a
            /// round trip drops empty fields it never read.
            /// </summary>
            public object RETURNINVOICEDATE
            {
                get
                {
                    return this.rETURNINVOICEDATEField;
                }
                set
                {
                    this.rETURNINVOICEDATEField = value;
                }
            }

            /// <summary>
            /// AGGREMENTORDERDATE is bound by its exact spelling, and so is AGGREMENTORDERNO
            /// further down. Changing either property name changes the element XmlSerializer looks
            /// for.
            /// </summary>
            public object AGGREMENTORDERDATE
            {
                get
                {
                    return this.aGGREMENTORDERDATEField;
                }
                set
                {
                    this.aGGREMENTORDERDATEField = value;
                }
            }

            /// <summary>
            /// GOODSRCPTDATE holds node content, not text. Comparing it with a string through
            /// Equals or == therefore compares against the object held here and does not compare
            /// the element's text.
            /// </summary>
            public object GOODSRCPTDATE
            {
                get
                {
                    return this.gOODSRCPTDATEField;
                }
                set
                {
                    this.gOODSRCPTDATEField = value;
                }
            }

            /// <summary>
            /// BILLOFENTRYDATE and BILLOFENTRYNO come from separate elements. Either can be present
            /// without the other, because each setter runs only when its own element is read.
            /// </summary>
            public object BILLOFENTRYDATE
            {
                get
                {
                    return this.bILLOFENTRYDATEField;
                }
                set
                {
                    this.bILLOFENTRYDATEField = value;
                }
            }

            public object LORRYRECPTDATE
            {
                get
                {
                    return this.lORRYRECPTDATEField;
                }
                set
                {
                    this.lORRYRECPTDATEField = value;
                }
            }

            /// <summary>
            /// Assigning one object member to another shares the reference. For example, setting
            /// TRANSBUYERLANDINGDATE to the value read for TRANSSALELANDINGDATE makes both hold the
            /// same node array, and editing the nodes through one shows up through the other.
            /// </summary>
            public object TRANSSALELANDINGDATE
            {
                get
                {
                    return this.tRANSSALELANDINGDATEField;
                }
                set
                {
                    this.tRANSSALELANDINGDATEField = value;
                }
            }

            public object TRANSBUYERLANDINGDATE
            {
                get
                {
                    return this.tRANSBUYERLANDINGDATEField;
                }
                set
                {
                    this.tRANSBUYERLANDINGDATEField = value;
                }
            }

            public object CREDITLETTERDATE
            {
                get
                {
                    return this.cREDITLETTERDATEField;
                }
                set
                {
                    this.cREDITLETTERDATEField = value;
                }
            }

            /// <summary>
            /// AIRWAYBILLDATE and SHIPPINGBILLDATE have AIRWAYBILLNO and SHIPPINGBILLNO
            /// counterparts near the end of the class. The dates and numbers bind to separate
            /// elements and can disagree without raising any error.
            /// </summary>
            public object AIRWAYBILLDATE
            {
                get
                {
                    return this.aIRWAYBILLDATEField;
                }
                set
                {
                    this.aIRWAYBILLDATEField = value;
                }
            }

            public object SHIPPINGBILLDATE
            {
                get
                {
                    return this.sHIPPINGBILLDATEField;
                }
                set
                {
                    this.sHIPPINGBILLDATEField = value;
                }
            }

            /// <summary>
            /// VATORDERDATE begins a long run of VAT-named dates that, like the rest, store raw
            /// content. None of them is compared with DATE, so a VAT date earlier or later than the
            /// voucher date is kept without complaint.
            /// </summary>
            public object VATORDERDATE
            {
                get
                {
                    return this.vATORDERDATEField;
                }
                set
                {
                    this.vATORDERDATEField = value;
                }
            }

            public object INVDELIVERYDATE
            {
                get
                {
                    return this.iNVDELIVERYDATEField;
                }
                set
                {
                    this.iNVDELIVERYDATEField = value;
                }
            }

            /// <summary>
            /// REFERENCEDATE is typed object while REFERENCE further down is a string. The
            /// reference text arrives ready to use, but its date arrives as nodes, so code that
            /// pairs them needs different handling for each.
            /// </summary>
            public object REFERENCEDATE
            {
                get
                {
                    return this.rEFERENCEDATEField;
                }
                set
                {
                    this.rEFERENCEDATEField = value;
                }
            }

            public object BILLOFLADINGDATE
            {
                get
                {
                    return this.bILLOFLADINGDATEField;
                }
                set
                {
                    this.bILLOFLADINGDATEField = value;
                }
            }

            /// <summary>
            /// Nothing here synchronizes access. VATDEPOSITDATE and every other member read and
            /// write a plain field, so concurrent readers and writers of one instance are not
            /// coordinated by this class.
            /// </summary>
            public object VATDEPOSITDATE
            {
                get
                {
                    return this.vATDEPOSITDATEField;
                }
                set
                {
                    this.vATDEPOSITDATEField = value;
                }
            }

            public object VATDOCUMENTDATE
            {
                get
                {
                    return this.vATDOCUMENTDATEField;
                }
                set
                {
                    this.vATDOCUMENTDATEField = value;
                }
            }

            public object VATCHALLANDATE
            {
                get
                {
                    return this.vATCHALLANDATEField;
                }
                set
                {
                    this.vATCHALLANDATEField = value;
                }
            }

            /// <summary>
            /// ECDATE is matched literally and XML names are case-sensitive. An element spelled
            /// EcDate or ecdate would not bind here and would be skipped as unknown.
            /// </summary>
            public object ECDATE
            {
                get
                {
                    return this.eCDATEField;
                }
                set
                {
                    this.eCDATEField = value;
                }
            }

            public object VATTDSDATE
            {
                get
                {
                    return this.vATTDSDATEField;
                }
                set
                {
                    this.vATTDSDATEField = value;
                }
            }

            public object VATPARTYTRANSRETURNDATE
            {
                get
                {
                    return this.vATPARTYTRANSRETURNDATEField;
                }
                set
                {
                    this.vATPARTYTRANSRETURNDATEField = value;
                }
            }

            /// <summary>
            /// ADJFROMDATE and ADJTODATE are stored independently. If only one element appears, the
            /// other stays null, so code that derives an adjustment span must handle a missing end.
            /// </summary>
            public object ADJFROMDATE
            {
                get
                {
                    return this.aDJFROMDATEField;
                }
                set
                {
                    this.aDJFROMDATEField = value;
                }
            }

            public object ADJTODATE
            {
                get
                {
                    return this.aDJTODATEField;
                }
                set
                {
                    this.aDJTODATEField = value;
                }
            }

            public object VATDDCHEQUEDATE
            {
                get
                {
                    return this.vATDDCHEQUEDATEField;
                }
                set
                {
                    this.vATDDCHEQUEDATEField = value;
                }
            }

            /// <summary>
            /// TAXPAYPERIODFROMDATE and TAXPAYPERIODTODATE follow the same rule: each setter fires
            /// only for its own element, and no ordering between the two values is checked.
            /// </summary>
            public object TAXPAYPERIODFROMDATE
            {
                get
                {
                    return this.tAXPAYPERIODFROMDATEField;
                }
                set
                {
                    this.tAXPAYPERIODFROMDATEField = value;
                }
            }

            public object TAXPAYPERIODTODATE
            {
                get
                {
                    return this.tAXPAYPERIODTODATEField;
                }
                set
                {
                    this.tAXPAYPERIODTODATEField = value;
                }
            }

            public object STTAXCHALLANDATE
            {
                get
                {
                    return this.sTTAXCHALLANDATEField;
                }
                set
                {
                    this.sTTAXCHALLANDATEField = value;
                }
            }

            /// <summary>
            /// If GSTCHALLANDATE or GSTCHALLANEXPIRYDATE were changed to DateTime, XmlSerializer
            /// would parse their text as xsd:dateTime, and any text that does not match would make
            /// the whole read fail. Typed as object, they accept any content.
            /// </summary>
            public object GSTCHALLANDATE
            {
                get
                {
                    return this.gSTCHALLANDATEField;
                }
                set
                {
                    this.gSTCHALLANDATEField = value;
                }
            }

            public object GSTCHALLANEXPIRYDATE
            {
                get
                {
                    return this.gSTCHALLANEXPIRYDATEField;
                }
                set
                {
                    this.gSTCHALLANEXPIRYDATEField = value;
                }
            }

            /// <summary>
            /// ADJPARTYINVOICEDATE, ADJPARTYPAYMENTDATE and PARTYINVDATE further down each have
            /// their own field. None of the three is copied into or checked against the others.
            /// </summary>
            public object ADJPARTYINVOICEDATE
            {
                get
                {
                    return this.aDJPARTYINVOICEDATEField;
                }
                set
                {
                    this.aDJPARTYINVOICEDATEField = value;
                }
            }

            public object ADJPARTYPAYMENTDATE
            {
                get
                {
                    return this.aDJPARTYPAYMENTDATEField;
                }
                set
                {
                    this.aDJPARTYPAYMENTDATEField = value;
                }
            }

            public object PARTYORDERDATE
            {
                get
                {
                    return this.pARTYORDERDATEField;
                }
                set
                {
                    this.pARTYORDERDATEField = value;
                }
            }

            public object ADVANCERECEIPTDATE
            {
                get
                {
                    return this.aDVANCERECEIPTDATEField;
                }
                set
                {
                    this.aDVANCERECEIPTDATEField = value;
                }
            }

            public object REFUNDVOUCHERDATE
            {
                get
                {
                    return this.rEFUNDVOUCHERDATEField;
                }
                set
                {
                    this.rEFUNDVOUCHERDATEField = value;
                }
            }

            public object VATSUBMISSIONDATE
            {
                get
                {
                    return this.vATSUBMISSIONDATEField;
                }
                set
                {
                    this.vATSUBMISSIONDATEField = value;
                }
            }

            public object PARTYINVDATE
            {
                get
                {
                    return this.pARTYINVDATEField;
                }
                set
                {
                    this.pARTYINVDATEField = value;
                }
            }

            public object INSPDOCDATE
            {
                get
                {
                    return this.iNSPDOCDATEField;
                }
                set
                {
                    this.iNSPDOCDATEField = value;
                }
            }

            public object VATCANCINVDATE
            {
                get
                {
                    return this.vATCANCINVDATEField;
                }
                set
                {
                    this.vATCANCINVDATEField = value;
                }
            }

            public object VATGOODSRECEIPTDATE
            {
                get
                {
                    return this.vATGOODSRECEIPTDATEField;
                }
                set
                {
                    this.vATGOODSRECEIPTDATEField = value;
                }
            }

            /// <summary>
            /// VATCSTE1DATE contains a digit inside its name, which XML and C# both allow, so it
            /// binds directly without an attribute.
            /// </summary>
            public object VATCSTE1DATE
            {
                get
                {
                    return this.vATCSTE1DATEField;
                }
                set
                {
                    this.vATCSTE1DATEField = value;
                }
            }

            public object DISPATCHDATE
            {
                get
                {
                    return this.dISPATCHDATEField;
                }
                set
                {
                    this.dISPATCHDATEField = value;
                }
            }

            /// <summary>
            /// AUDITEDON is the last object-typed date in this run. From GUID onward the class
            /// mixes string and object members, and only the string members give ready text.
            /// </summary>
            public object AUDITEDON
            {
                get
                {
                    return this.aUDITEDONField;
                }
                set
                {
                    this.aUDITEDONField = value;
                }
            }

            /// <summary>
            /// GUID is kept as text, not as System.Guid, so XmlSerializer never parses it. Any
            /// value is accepted, with or without braces or hyphens. Two GUID strings compare by
            /// exact characters, so identifiers that differ only in letter case look different.
            /// </summary>
            public string GUID
            {
                get
                {
                    // For string members, an empty <GUID/> element reads as an empty string, while
                    // a missing element leaves null, so the two cases stay distinguishable.
                    return this.gUIDField;
                }
                set
                {
                    this.gUIDField = value;
                }
            }

            /// <summary>
            /// STATENAME is stored as the element's text with no lookup or case change. Comparisons
            /// against fixed state names must therefore match the response's spelling and casing
            /// exactly.
            /// </summary>
            public string STATENAME
            {
                get
                {
                    return this.sTATENAMEField;
                }
                set
                {
                    this.sTATENAMEField = value;
                }
            }

            /// <summary>
            /// No enum restricts GSTREGISTRATIONTYPE. Any text passes deserialization and reaches
            /// callers unchanged, including a value the rest of the program may not expect.
            /// </summary>
            public string GSTREGISTRATIONTYPE
            {
                get
                {
                    return this.gSTREGISTRATIONTYPEField;
                }
                set
                {
                    this.gSTREGISTRATIONTYPEField = value;
                }
            }

            /// <summary>
            /// VATDEALERTYPE is held separately from GSTREGISTRATIONTYPE. Both are strings, and
            /// nothing here keeps them consistent with each other.
            /// </summary>
            public string VATDEALERTYPE
            {
                get
                {
                    return this.vATDEALERTYPEField;
                }
                set
                {
                    this.vATDEALERTYPEField = value;
                }
            }

            /// <summary>
            /// PRICELEVEL, TDSNATUREOFPAYMENT and AUTOCOSTLEVEL are object-typed names. Reading any
            /// of them as text needs the same node unwrapping as the dates above.
            /// </summary>
            public object PRICELEVEL
            {
                get
                {
                    return this.pRICELEVELField;
                }
                set
                {
                    this.pRICELEVELField = value;
                }
            }

            public object TDSNATUREOFPAYMENT
            {
                get
                {
                    return this.tDSNATUREOFPAYMENTField;
                }
                set
                {
                    this.tDSNATUREOFPAYMENTField = value;
                }
            }

            public object AUTOCOSTLEVEL
            {
                get
                {
                    return this.aUTOCOSTLEVELField;
                }
                set
                {
                    this.aUTOCOSTLEVELField = value;
                }
            }

            /// <summary>
            /// NARRATION holds free text but is typed object, so its content arrives as nodes. If
            /// it were typed string, the text would come through directly and an empty element
            /// would read as an empty string.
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

            public object REQUESTORRULE
            {
                get
                {
                    return this.rEQUESTORRULEField;
                }
                set
                {
                    this.rEQUESTORRULEField = value;
                }
            }

            /// <summary>
            /// ALTEREDBY is typed object while PARTYNAME and similar name members below are
            /// strings. Code that builds a display line from them cannot treat all of them alike.
            /// </summary>
            public object ALTEREDBY
            {
                get
                {
                    return this.aLTEREDBYField;
                }
                set
                {
                    this.aLTEREDBYField = value;
                }
            }

            /// <summary>
            /// COUNTRYOFRESIDENCE is a string read verbatim. A missing element leaves null, which
            /// callers formatting addresses must allow for.
            /// </summary>
            public string COUNTRYOFRESIDENCE
            {
                get
                {
                    return this.cOUNTRYOFRESIDENCEField;
                }
                set
                {
                    this.cOUNTRYOFRESIDENCEField = value;
                }
            }

            public object IMPORTEREXPORTERCODE
            {
                get
                {
                    return this.iMPORTEREXPORTERCODEField;
                }
                set
                {
                    this.iMPORTEREXPORTERCODEField = value;
                }
            }

            /// <summary>
            /// PARTYGSTIN gets no format, length or checksum validation. Whatever text the element
            /// carries is stored as is.
            /// </summary>
            public string PARTYGSTIN
            {
                get
                {
                    return this.pARTYGSTINField;
                }
                set
                {
                    this.pARTYGSTINField = value;
                }
            }

            /// <summary>
            /// The element must be named NATUREOFPurchase exactly, with the property's mixed
            /// casing. A response element spelled entirely in capitals would not match, and this
            /// property would stay null.
            /// </summary>
            public object NATUREOFPurchase
            {
                get
                {
                    return this.nATUREOFPurchaseField;
                }
                set
                {
                    this.nATUREOFPurchaseField = value;
                }
            }

            public object EXCISENOTIFICATIONNO
            {
                get
                {
                    return this.eXCISENOTIFICATIONNOField;
                }
                set
                {
                    this.eXCISENOTIFICATIONNOField = value;
                }
            }

            /// <summary>
            /// Although their names end in NUMBER, LUTNUMBER and BONDNUMBER are object-typed.
            /// Numeric text is not converted, and leading zeros in the element are kept inside the
            /// stored nodes.
            /// </summary>
            public object LUTNUMBER
            {
                get
                {
                    return this.lUTNUMBERField;
                }
                set
                {
                    this.lUTNUMBERField = value;
                }
            }

            public object BONDNUMBER
            {
                get
                {
                    return this.bONDNUMBERField;
                }
                set
                {
                    this.bONDNUMBERField = value;
                }
            }

            public object AUTHORITYNAME
            {
                get
                {
                    return this.aUTHORITYNAMEField;
                }
                set
                {
                    this.aUTHORITYNAMEField = value;
                }
            }

            public object AUTHORITYADDRESS
            {
                get
                {
                    return this.aUTHORITYADDRESSField;
                }
                set
                {
                    this.aUTHORITYADDRESSField = value;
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

            public object EXCISEUNITNAME
            {
                get
                {
                    return this.eXCISEUNITNAMEField;
                }
                set
                {
                    this.eXCISEUNITNAMEField = value;
                }
            }

            public object CLASSNAME
            {
                get
                {
                    return this.cLASSNAMEField;
                }
                set
                {
                    this.cLASSNAMEField = value;
                }
            }

            /// <summary>
            /// The four POS ledger members are independent. Nothing checks that only one is filled
            /// or that any of them matches the party ledger.
            /// </summary>
            public object POSCARDLEDGER
            {
                get
                {
                    return this.pOSCARDLEDGERField;
                }
                set
                {
                    this.pOSCARDLEDGERField = value;
                }
            }

            public object POSCASHLEDGER
            {
                get
                {
                    return this.pOSCASHLEDGERField;
                }
                set
                {
                    this.pOSCASHLEDGERField = value;
                }
            }

            public object POSGIFTLEDGER
            {
                get
                {
                    return this.pOSGIFTLEDGERField;
                }
                set
                {
                    this.pOSGIFTLEDGERField = value;
                }
            }

            public object POSCHEQUELEDGER
            {
                get
                {
                    return this.pOSCHEQUELEDGERField;
                }
                set
                {
                    this.pOSCHEQUELEDGERField = value;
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
            /// TDSSECTIONNO and TDSDEDNSTATUS keep raw content, so section codes containing letters
            /// or punctuation pass through without being rejected.
            /// </summary>
            public object TDSSECTIONNO
            {
                get
                {
                    return this.tDSSECTIONNOField;
                }
                set
                {
                    this.tDSSECTIONNOField = value;
                }
            }

            public object TDSDEDNSTATUS
            {
                get
                {
                    return this.tDSDEDNSTATUSField;
                }
                set
                {
                    this.tDSDEDNSTATUSField = value;
                }
            }

            /// <summary>
            /// TAXBANKCHALLANNUMBER and TAXCHALLANBSRCODE are object-typed codes. Their characters
            /// are kept exactly as received, with no numeric parsing that could drop leading zeros.
            /// </summary>
            public object TAXBANKCHALLANNUMBER
            {
                get
                {
                    return this.tAXBANKCHALLANNUMBERField;
                }
                set
                {
                    this.tAXBANKCHALLANNUMBERField = value;
                }
            }

            public object TAXCHALLANBSRCODE
            {
                get
                {
                    return this.tAXCHALLANBSRCODEField;
                }
                set
                {
                    this.tAXCHALLANBSRCODEField = value;
                }
            }

            public object TAXCHEQUENUMBER
            {
                get
                {
                    return this.tAXCHEQUENUMBERField;
                }
                set
                {
                    this.tAXCHEQUENUMBERField = value;
                }
            }

            public object TAXBANKNAME
            {
                get
                {
                    return this.tAXBANKNAMEField;
                }
                set
                {
                    this.tAXBANKNAMEField = value;
                }
            }

            public object TAXBANKBRANCHNAME
            {
                get
                {
                    return this.tAXBANKBRANCHNAMEField;
                }
                set
                {
                    this.tAXBANKBRANCHNAMEField = value;
                }
            }

            /// <summary>
            /// PARTYNAME, PARTYLEDGERNAME and BASICBASEPARTYNAME are separate strings filled from
            /// separate elements. They are not kept in step, so each may differ from the others or
            /// be null on its own.
            /// </summary>
            public string PARTYNAME
            {
                get
                {
                    return this.pARTYNAMEField;
                }
                set
                {
                    this.pARTYNAMEField = value;
                }
            }

            /// <summary>
            /// VOUCHERTYPENAME is plain text. Code that branches on the voucher type has to compare
            /// this string exactly, since no mapping to a fixed set of values exists here.
            /// </summary>
            public string VOUCHERTYPENAME
            {
                get
                {
                    return this.vOUCHERTYPENAMEField;
                }
                set
                {
                    this.vOUCHERTYPENAMEField = value;
                }
            }

            public string REFERENCE
            {
                get
                {
                    return this.rEFERENCEField;
                }
                set
                {
                    this.rEFERENCEField = value;
                }
            }

            /// <summary>
            /// VOUCHERNUMBER is a string. A value such as 00042 keeps its leading zeros, and text
            /// such as A/12 is accepted. Sorting these values sorts text, so 10 comes before 9.
            /// </summary>
            public string VOUCHERNUMBER
            {
                get
                {
                    return this.vOUCHERNUMBERField;
                }
                set
                {
                    this.vOUCHERNUMBERField = value;
                }
            }

            public string PARTYLEDGERNAME
            {
                get
                {
                    return this.pARTYLEDGERNAMEField;
                }
                set
                {
                    this.pARTYLEDGERNAMEField = value;
                }
            }

            public string BASICBASEPARTYNAME
            {
                get
                {
                    return this.bASICBASEPARTYNAMEField;
                }
                set
                {
                    this.bASICBASEPARTYNAMEField = value;
                }
            }

            /// <summary>
            /// BASICVOUCHERCHEQUENAME and BASICVOUCHERCROSSCOMMENT hold node content even though
            /// they look like text fields. Their values must be unwrapped before they are
            /// displayed.
            /// </summary>
            public object BASICVOUCHERCHEQUENAME
            {
                get
                {
                    return this.bASICVOUCHERCHEQUENAMEField;
                }
                set
                {
                    this.bASICVOUCHERCHEQUENAMEField = value;
                }
            }

            public object BASICVOUCHERCROSSCOMMENT
            {
                get
                {
                    return this.bASICVOUCHERCROSSCOMMENTField;
                }
                set
                {
                    this.bASICVOUCHERCROSSCOMMENTField = value;
                }
            }

            public object EXCHGCURRENCYNAME
            {
                get
                {
                    return this.eXCHGCURRENCYNAMEField;
                }
                set
                {
                    this.eXCHGCURRENCYNAMEField = value;
                }
            }

            /// <summary>
            /// SERIALMASTER and SERIALNUMBER are object-typed, so a numeric-looking serial is not
            /// converted. Arithmetic on it needs the text extracted and parsed first.
            /// </summary>
            public object SERIALMASTER
            {
                get
                {
                    return this.sERIALMASTERField;
                }
                set
                {
                    this.sERIALMASTERField = value;
                }
            }

            public object SERIALNUMBER
            {
                get
                {
                    return this.sERIALNUMBERField;
                }
                set
                {
                    this.sERIALNUMBERField = value;
                }
            }

            public object STATADJUSTMENTTYPE
            {
                get
                {
                    return this.sTATADJUSTMENTTYPEField;
                }
                set
                {
                    this.sTATADJUSTMENTTYPEField = value;
                }
            }

            public object STATPAYMENTTYPE
            {
                get
                {
                    return this.sTATPAYMENTTYPEField;
                }
                set
                {
                    this.sTATPAYMENTTYPEField = value;
                }
            }

            public object CONSIGNEEIECODE
            {
                get
                {
                    return this.cONSIGNEEIECODEField;
                }
                set
                {
                    this.cONSIGNEEIECODEField = value;
                }
            }

            public object SUPPLIERIECODE
            {
                get
                {
                    return this.sUPPLIERIECODEField;
                }
                set
                {
                    this.sUPPLIERIECODEField = value;
                }
            }

            public object ARESERIALMASTER
            {
                get
                {
                    return this.aRESERIALMASTERField;
                }
                set
                {
                    this.aRESERIALMASTERField = value;
                }
            }

            public object ARESERIALNUMBER
            {
                get
                {
                    return this.aRESERIALNUMBERField;
                }
                set
                {
                    this.aRESERIALNUMBERField = value;
                }
            }

            /// <summary>
            /// SUMAUTOVCHNUM is kept as raw content. It is not tied to VOUCHERNUMBER, and neither
            /// value updates the other.
            /// </summary>
            public object SUMAUTOVCHNUM
            {
                get
                {
                    return this.sUMAUTOVCHNUMField;
                }
                set
                {
                    this.sUMAUTOVCHNUMField = value;
                }
            }

            public object TAXBANKACCOUNTNUMBER
            {
                get
                {
                    return this.tAXBANKACCOUNTNUMBERField;
                }
                set
                {
                    this.tAXBANKACCOUNTNUMBERField = value;
                }
            }

            /// <summary>
            /// The CST form issue and receive members, meaning type, number and series, each bind
            /// to their own element. A partially filled form stays partially filled after a read.
            /// </summary>
            public object CSTFORMISSUETYPE
            {
                get
                {
                    return this.cSTFORMISSUETYPEField;
                }
                set
                {
                    this.cSTFORMISSUETYPEField = value;
                }
            }

            public object CSTFORMISSUENUMBER
            {
                get
                {
                    return this.cSTFORMISSUENUMBERField;
                }
                set
                {
                    this.cSTFORMISSUENUMBERField = value;
                }
            }

            public object CSTFORMRECVTYPE
            {
                get
                {
                    return this.cSTFORMRECVTYPEField;
                }
                set
                {
                    this.cSTFORMRECVTYPEField = value;
                }
            }

            public object CSTFORMRECVNUMBER
            {
                get
                {
                    return this.cSTFORMRECVNUMBERField;
                }
                set
                {
                    this.cSTFORMRECVNUMBERField = value;
                }
            }

            public object CONSIGNEECSTNUMBER
            {
                get
                {
                    return this.cONSIGNEECSTNUMBERField;
                }
                set
                {
                    this.cONSIGNEECSTNUMBERField = value;
                }
            }

            public object BUYERSCSTNUMBER
            {
                get
                {
                    return this.bUYERSCSTNUMBERField;
                }
                set
                {
                    this.bUYERSCSTNUMBERField = value;
                }
            }

            public object CSTFORMISSUESERIESNUM
            {
                get
                {
                    return this.cSTFORMISSUESERIESNUMField;
                }
                set
                {
                    this.cSTFORMISSUESERIESNUMField = value;
                }
            }

            public object CSTFORMRECVSERIESNUM
            {
                get
                {
                    return this.cSTFORMRECVSERIESNUMField;
                }
                set
                {
                    this.cSTFORMRECVSERIESNUMField = value;
                }
            }

            public object EXCISETREASURYNUMBER
            {
                get
                {
                    return this.eXCISETREASURYNUMBERField;
                }
                set
                {
                    this.eXCISETREASURYNUMBERField = value;
                }
            }

            public object EXCISETREASURYNAME
            {
                get
                {
                    return this.eXCISETREASURYNAMEField;
                }
                set
                {
                    this.eXCISETREASURYNAMEField = value;
                }
            }

            public object CERTIFICATETYPE
            {
                get
                {
                    return this.cERTIFICATETYPEField;
                }
                set
                {
                    this.cERTIFICATETYPEField = value;
                }
            }

            public object CERTIFICATENUMBER
            {
                get
                {
                    return this.cERTIFICATENUMBERField;
                }
                set
                {
                    this.cERTIFICATENUMBERField = value;
                }
            }

            public object AREFORMTYPE
            {
                get
                {
                    return this.aREFORMTYPEField;
                }
                set
                {
                    this.aREFORMTYPEField = value;
                }
            }

            public object DESTINATIONTAXUNIT
            {
                get
                {
                    return this.dESTINATIONTAXUNITField;
                }
                set
                {
                    this.dESTINATIONTAXUNITField = value;
                }
            }

            /// <summary>
            /// FBTPAYMENTTYPE is one of the few string members in this stretch. Its neighbours are
            /// object-typed, so code that reads them together must handle both text and nodes.
            /// </summary>
            public string FBTPAYMENTTYPE
            {
                get
                {
                    return this.fBTPAYMENTTYPEField;
                }
                set
                {
                    this.fBTPAYMENTTYPEField = value;
                }
            }

            public object POSCARDNUMBER
            {
                get
                {
                    return this.pOSCARDNUMBERField;
                }
                set
                {
                    this.pOSCARDNUMBERField = value;
                }
            }

            public object POSCHEQUENUMBER
            {
                get
                {
                    return this.pOSCHEQUENUMBERField;
                }
                set
                {
                    this.pOSCHEQUENUMBERField = value;
                }
            }

            public object POSCHEQUEBANKNAME
            {
                get
                {
                    return this.pOSCHEQUEBANKNAMEField;
                }
                set
                {
                    this.pOSCHEQUEBANKNAMEField = value;
                }
            }

            public object TAXADJUSTMENT
            {
                get
                {
                    return this.tAXADJUSTMENTField;
                }
                set
                {
                    this.tAXADJUSTMENTField = value;
                }
            }

            public object CHALLANTYPE
            {
                get
                {
                    return this.cHALLANTYPEField;
                }
                set
                {
                    this.cHALLANTYPEField = value;
                }
            }

            public object CHEQUEDEPOSITORNAME
            {
                get
                {
                    return this.cHEQUEDEPOSITORNAMEField;
                }
                set
                {
                    this.cHEQUEDEPOSITORNAMEField = value;
                }
            }

            public object EXCISENOTIFICATIONSERIALNO
            {
                get
                {
                    return this.eXCISENOTIFICATIONSERIALNOField;
                }
                set
                {
                    this.eXCISENOTIFICATIONSERIALNOField = value;
                }
            }

            /// <summary>
            /// PERSISTEDVIEW is read as a string, unlike most neighbouring members. An empty
            /// element gives an empty string here rather than node content.
            /// </summary>
            public string PERSISTEDVIEW
            {
                get
                {
                    return this.pERSISTEDVIEWField;
                }
                set
                {
                    this.pERSISTEDVIEWField = value;
                }
            }

            public object EXCISETARIFFTYPE
            {
                get
                {
                    return this.eXCISETARIFFTYPEField;
                }
                set
                {
                    this.eXCISETARIFFTYPEField = value;
                }
            }

            /// <summary>
            /// The LBT registration, zone, category and liability members are independent object
            /// fields. A consignee zone may be set with no supplier zone, and nothing reconciles
            /// them.
            /// </summary>
            public object CONSIGNEELBTREGNNO
            {
                get
                {
                    return this.cONSIGNEELBTREGNNOField;
                }
                set
                {
                    this.cONSIGNEELBTREGNNOField = value;
                }
            }

            public object CONSIGNEELBTZONE
            {
                get
                {
                    return this.cONSIGNEELBTZONEField;
                }
                set
                {
                    this.cONSIGNEELBTZONEField = value;
                }
            }

            public object SUPPLIERLBTREGNNO
            {
                get
                {
                    return this.sUPPLIERLBTREGNNOField;
                }
                set
                {
                    this.sUPPLIERLBTREGNNOField = value;
                }
            }

            public object SUPPLIERLBTZONE
            {
                get
                {
                    return this.sUPPLIERLBTZONEField;
                }
                set
                {
                    this.sUPPLIERLBTZONEField = value;
                }
            }

            public object LBTMAPPEDCATEGORY
            {
                get
                {
                    return this.lBTMAPPEDCATEGORYField;
                }
                set
                {
                    this.lBTMAPPEDCATEGORYField = value;
                }
            }

            public object LBTMAPPEDZONE
            {
                get
                {
                    return this.lBTMAPPEDZONEField;
                }
                set
                {
                    this.lBTMAPPEDZONEField = value;
                }
            }

            public object LBTNATUREOFLIABILITY
            {
                get
                {
                    return this.lBTNATUREOFLIABILITYField;
                }
                set
                {
                    this.lBTNATUREOFLIABILITYField = value;
                }
            }

            /// <summary>
            /// CASHPARTYPAN and CASHPARTYDEDTYPE are stored without any format check. Whatever the
            /// element carries is kept.
            /// </summary>
            public object CASHPARTYPAN
            {
                get
                {
                    return this.cASHPARTYPANField;
                }
                set
                {
                    this.cASHPARTYPANField = value;
                }
            }

            public object CASHPARTYDEDTYPE
            {
                get
                {
                    return this.cASHPARTYDEDTYPEField;
                }
                set
                {
                    this.cASHPARTYDEDTYPEField = value;
                }
            }

            /// <summary>
            /// VCHTAXTYPE, PURPOSEOFPURCHASE and POINTOFTRANSACTION are object-typed classifiers.
            /// Any content passes, and no member here interprets them.
            /// </summary>
            public object VCHTAXTYPE
            {
                get
                {
                    return this.vCHTAXTYPEField;
                }
                set
                {
                    this.vCHTAXTYPEField = value;
                }
            }

            public object PURPOSEOFPURCHASE
            {
                get
                {
                    return this.pURPOSEOFPURCHASEField;
                }
                set
                {
                    this.pURPOSEOFPURCHASEField = value;
                }
            }

            public object POINTOFTRANSACTION
            {
                get
                {
                    return this.pOINTOFTRANSACTIONField;
                }
                set
                {
                    this.pOINTOFTRANSACTIONField = value;
                }
            }

            /// <summary>
            /// The transporter, ship, agent and carrier members are plain object fields. Reading a
            /// voucher fills only those whose elements are present and leaves the rest null.
            /// </summary>
            public object TRANSPORTERNAME
            {
                get
                {
                    return this.tRANSPORTERNAMEField;
                }
                set
                {
                    this.tRANSPORTERNAMEField = value;
                }
            }

            public object TRANSPORTMODE
            {
                get
                {
                    return this.tRANSPORTMODEField;
                }
                set
                {
                    this.tRANSPORTMODEField = value;
                }
            }

            public object AGGREMENTORDERNO
            {
                get
                {
                    return this.aGGREMENTORDERNOField;
                }
                set
                {
                    this.aGGREMENTORDERNOField = value;
                }
            }

            public object FOREIGNSELLERNAME
            {
                get
                {
                    return this.fOREIGNSELLERNAMEField;
                }
                set
                {
                    this.fOREIGNSELLERNAMEField = value;
                }
            }

            public object EXPORTERCOUNTRY
            {
                get
                {
                    return this.eXPORTERCOUNTRYField;
                }
                set
                {
                    this.eXPORTERCOUNTRYField = value;
                }
            }

            /// <summary>
            /// BILLOFENTRYNO keeps raw content, so reference strings with slashes, letters or
            /// leading zeros survive unchanged.
            /// </summary>
            public object BILLOFENTRYNO
            {
                get
                {
                    return this.bILLOFENTRYNOField;
                }
                set
                {
                    this.bILLOFENTRYNOField = value;
                }
            }

            public object GOODSVEHICLENUMBER
            {
                get
                {
                    return this.gOODSVEHICLENUMBERField;
                }
                set
                {
                    this.gOODSVEHICLENUMBERField = value;
                }
            }

            public object SHIPNAME
            {
                get
                {
                    return this.sHIPNAMEField;
                }
                set
                {
                    this.sHIPNAMEField = value;
                }
            }

            public object SHIPAGENTNAME
            {
                get
                {
                    return this.sHIPAGENTNAMEField;
                }
                set
                {
                    this.sHIPAGENTNAMEField = value;
                }
            }

            public object CLEARINGAGENTNAME
            {
                get
                {
                    return this.cLEARINGAGENTNAMEField;
                }
                set
                {
                    this.cLEARINGAGENTNAMEField = value;
                }
            }

            public object LORRYRECPTNO
            {
                get
                {
                    return this.lORRYRECPTNOField;
                }
                set
                {
                    this.lORRYRECPTNOField = value;
                }
            }

            public object CARRIERNAME
            {
                get
                {
                    return this.cARRIERNAMEField;
                }
                set
                {
                    this.cARRIERNAMEField = value;
                }
            }

            /// <summary>
            /// CREDITLETTERREF and CREDITLETTERDATE bind to separate elements. Nothing here
            /// requires both to be present together.
            /// </summary>
            public object CREDITLETTERREF
            {
                get
                {
                    return this.cREDITLETTERREFField;
                }
                set
                {
                    this.cREDITLETTERREFField = value;
                }
            }

            public object AIRWAYBILLNO
            {
                get
                {
                    return this.aIRWAYBILLNOField;
                }
                set
                {
                    this.aIRWAYBILLNOField = value;
                }
            }

            public object SHIPPINGBILLNO
            {
                get
                {
                    return this.sHIPPINGBILLNOField;
                }
                set
                {
                    this.sHIPPINGBILLNOField = value;
                }
            }

            public object FWDAGENTNAME
            {
                get
                {
                    return this.fWDAGENTNAMEField;
                }
                set
                {
                    this.fWDAGENTNAMEField = value;
                }
            }

            public object VATORDERNO
            {
                get
                {
                    return this.vATORDERNOField;
                }
                set
                {
                    this.vATORDERNOField = value;
                }
            }

            public object VATSELLERTIN
            {
                get
                {
                    return this.vATSELLERTINField;
                }
                set
                {
                    this.vATSELLERTINField = value;
                }
            }

            public object TRANSSOURCEPLACE
            {
                get
                {
                    return this.tRANSSOURCEPLACEField;
                }
                set
                {
                    this.tRANSSOURCEPLACEField = value;
                }
            }

            public object TRANSCATEGORY
            {
                get
                {
                    return this.tRANSCATEGORYField;
                }
                set
                {
                    this.tRANSCATEGORYField = value;
                }
            }

            public object VATDOCUMENTTYPE
            {
                get
                {
                    return this.vATDOCUMENTTYPEField;
                }
                set
                {
                    this.vATDOCUMENTTYPEField = value;
                }
            }

            /// <summary>
            /// VATTRANSBILLQTY arrives as nodes, not a number. Arithmetic needs the text extracted
            /// and parsed first, and an absent element leaves null rather than zero.
            /// </summary>
            public object VATTRANSBILLQTY
            {
                get
                {
                    return this.vATTRANSBILLQTYField;
                }
                set
                {
                    this.vATTRANSBILLQTYField = value;
                }
            }

            public object VATTRANSBILLNO
            {
                get
                {
                    return this.vATTRANSBILLNOField;
                }
                set
                {
                    this.vATTRANSBILLNOField = value;
                }
            }

            public object BILLOFLADINGNO
            {
                get
                {
                    return this.bILLOFLADINGNOField;
                }
                set
                {
                    this.bILLOFLADINGNOField = value;
                }
            }

            public object VATPAIDAGAINST
            {
                get
                {
                    return this.vATPAIDAGAINSTField;
                }
                set
                {
                    this.vATPAIDAGAINSTField = value;
                }
            }

            public object VATBANKNAME
            {
                get
                {
                    return this.vATBANKNAMEField;
                }
                set
                {
                    this.vATBANKNAMEField = value;
                }
            }

            public object VATBANKBRANCH
            {
                get
                {
                    return this.vATBANKBRANCHField;
                }
                set
                {
                    this.vATBANKBRANCHField = value;
                }
            }

            public object VATDDCHEQUENO
            {
                get
                {
                    return this.vATDDCHEQUENOField;
                }
                set
                {
                    this.vATDDCHEQUENOField = value;
                }
            }

            public object VATADJUSTMENTTYPE
            {
                get
                {
                    return this.vATADJUSTMENTTYPEField;
                }
                set
                {
                    this.vATADJUSTMENTTYPEField = value;
                }
            }

            public object VATFORMSTATUS
            {
                get
                {
                    return this.vATFORMSTATUSField;
                }
                set
                {
                    this.vATFORMSTATUSField = value;
                }
            }

            public object VATDOCUMENTNUMBER
            {
                get
                {
                    return this.vATDOCUMENTNUMBERField;
                }
                set
                {
                    this.vATDOCUMENTNUMBERField = value;
                }
            }

            /// <summary>
            /// VATSOURCESTATE and VATDESTINATIONSTATE are object-typed, unlike STATENAME, which is
            /// a string. Comparing a state across these members needs the nodes here unwrapped
            /// first.
            /// </summary>
            public object VATSOURCESTATE
            {
                get
                {
                    return this.vATSOURCESTATEField;
                }
                set
                {
                    this.vATSOURCESTATEField = value;
                }
            }

            public object VATDESTINATIONSTATE
            {
                get
                {
                    return this.vATDESTINATIONSTATEField;
                }
                set
                {
                    this.vATDESTINATIONSTATEField = value;
                }
            }

            /// <summary>
            /// Like every setter in this class, this one stores the value exactly as given.
            /// XmlSerializer calls it while reading a voucher only when it meets the
            /// VATDESTINATIONPLACE element, and never when the element is absent.
            /// </summary>
            public object VATDESTINATIONPLACE
            {
                get
                {
                    return this.vATDESTINATIONPLACEField;
                }
                set
                {
                    this.vATDESTINATIONPLACEField = value;
                }
            }
        }
    }
}
