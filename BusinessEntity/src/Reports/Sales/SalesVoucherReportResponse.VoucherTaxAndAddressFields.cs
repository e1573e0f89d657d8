/*
 * Holds tax, payment, registration, shipping, transporter, consignee and voucher-flag values for
 * one voucher inside the sales voucher report response, as plain read/write properties on the
 * nested voucher class. Every property getter returns its own private backing field and every
 * setter overwrites it, with no validation, conversion, locking or side effect, so a value reads
 * back exactly as it was assigned. Most members are typed object, a few are string and one is
 * uint, and that type decides how an XmlSerializer from the imported namespace would read or write
 * each one. No property reads or changes another, so they can be filled and read in any order and
 * any subset may stay unset.
 */
using System.Xml.Serialization;

namespace BusinessEntity.Reports.Sales
{
    public partial class SalesVoucherReportResponse
    {

        public partial class ENVELOPEBODYTALLYMESSAGEVOUCHER
        {

            /// <summary>
            /// Typed object, so the setter accepts anything, including null, a string, a boxed
            /// number or whatever object a deserializer builds for the element. Code that reads it
            /// must test the runtime type first, for example with "as string" or pattern matching,
            /// because a direct cast such as (string)VATCHALLANNUMBER throws InvalidCastException
            /// when another type is stored.
            /// </summary>
            public object VATCHALLANNUMBER
            {
                get
                {
                    // Returns the stored reference itself rather than a copy, so a mutable object
                    // kept here, such as an array, can be changed through either this property or
                    // the caller's own reference, and both see the change.
                    return this.vATCHALLANNUMBERField;
                }
                set
                {
                    // Replaces any earlier value outright, with no comparison, change notification
                    // or null check; assigning twice is harmless and the last assignment wins.
                    this.vATCHALLANNUMBERField = value;
                }
            }

            /// <summary>
            /// A null here means the value was never assigned or was cleared. Under XmlSerializer's
            /// default rules a null reference-type member with no attribute is left out of the
            /// written XML, so an unset property disappears from the output instead of showing up
            /// as an empty element.
            /// </summary>
            public object VATDESIGOFPURCHASER
            {
                get
                {
                    return this.vATDESIGOFPURCHASERField;
                }
                set
                {
                    this.vATDESIGOFPURCHASERField = value;
                }
            }

            /// <summary>
            /// Nothing ties the VAT purchaser properties together: setting VATDESIGOFPURCHASER
            /// neither fills nor clears this one, so any consistency between them has to be kept by
            /// the code that populates the voucher.
            /// </summary>
            public object VATPURCHASERCPTTYPE
            {
                get
                {
                    return this.vATPURCHASERCPTTYPEField;
                }
                set
                {
                    this.vATPURCHASERCPTTYPEField = value;
                }
            }

            /// <summary>
            /// Kept in its own field, separate from VATGOODSRECEIPTNUMBER further down. The two are
            /// never synchronized, so after setting this one, reading the other still returns
            /// whatever that field held, which is null if it was never assigned.
            /// </summary>
            public object VATGOODSRCPTNO
            {
                get
                {
                    return this.vATGOODSRCPTNOField;
                }
                set
                {
                    this.vATGOODSRCPTNOField = value;
                }
            }

            /// <summary>
            /// A plain pass-through like its neighbours; because no attribute renames it, default
            /// XmlSerializer mapping uses the property name itself as the element name, so renaming
            /// the property would change the element it reads and writes.
            /// </summary>
            public object VATPARTYORGNAME
            {
                get
                {
                    return this.vATPARTYORGNAMEField;
                }
                set
                {
                    this.vATPARTYORGNAMEField = value;
                }
            }

            /// <summary>
            /// Independent of PORTNAME and PORTCODE further down; each of the three has its own
            /// field, and setting one leaves the other two as they were.
            /// </summary>
            public object AIRPORTNAME
            {
                get
                {
                    return this.aIRPORTNAMEField;
                }
                set
                {
                    this.aIRPORTNAMEField = value;
                }
            }

            /// <summary>
            /// Stored as given with no format check, so any length or content is accepted;
            /// validating the value is up to the caller.
            /// </summary>
            public object TDNOFAWARDER
            {
                get
                {
                    return this.tDNOFAWARDERField;
                }
                set
                {
                    this.tDNOFAWARDERField = value;
                }
            }

            /// <summary>
            /// ECNUMBER and ECISSUINGAUTHORITY are separate values; nothing here requires one to be
            /// present when the other is, so readers should handle either being null alone.
            /// </summary>
            public object ECNUMBER
            {
                get
                {
                    return this.eCNUMBERField;
                }
                set
                {
                    this.eCNUMBERField = value;
                }
            }

            public object ECISSUINGAUTHORITY
            {
                get
                {
                    return this.eCISSUINGAUTHORITYField;
                }
                set
                {
                    this.eCISSUINGAUTHORITYField = value;
                }
            }

            /// <summary>
            /// Object-typed like most identifiers in this class, so a value set from code as a
            /// number and one filled from XML text can end up as different runtime types; compare
            /// through a common form such as ToString() rather than with reference equality.
            /// </summary>
            public object CONTRACTORTIN
            {
                get
                {
                    return this.cONTRACTORTINField;
                }
                set
                {
                    this.cONTRACTORTINField = value;
                }
            }

            /// <summary>
            /// Holds whatever object is assigned without inspecting it; no encoding or decoding
            /// happens in the property.
            /// </summary>
            public object VATTDSBARCODE
            {
                get
                {
                    return this.vATTDSBARCODEField;
                }
                set
                {
                    this.vATTDSBARCODEField = value;
                }
            }

            /// <summary>
            /// Separate from GSTPYMTMODEOFDEPOSIT further down. The VAT- and GST-prefixed payment
            /// properties each keep their own field, so code that reads one prefix never sees
            /// values written under the other.
            /// </summary>
            public object VATPYMTMODEOFDEPOSIT
            {
                get
                {
                    return this.vATPYMTMODEOFDEPOSITField;
                }
                set
                {
                    this.vATPYMTMODEOFDEPOSITField = value;
                }
            }

            /// <summary>
            /// Pairs by name with the other VATPYMT member above, but the two are independent
            /// fields and either may be null while the other is set.
            /// </summary>
            public object VATPYMTTAXDESC
            {
                get
                {
                    return this.vATPYMTTAXDESCField;
                }
                set
                {
                    this.vATPYMTTAXDESCField = value;
                }
            }

            /// <summary>
            /// Separate from GSTBANKACCOUNTNUMBER in the GST bank block below; there is no fallback
            /// from one to the other when only one is filled.
            /// </summary>
            public object VATBANKACCNUMBER
            {
                get
                {
                    return this.vATBANKACCNUMBERField;
                }
                set
                {
                    this.vATBANKACCNUMBERField = value;
                }
            }

            /// <summary>
            /// VATBRANCHCODE and VATBRANCHNAME are stored independently, so a code without a name,
            /// or a name without a code, is representable and readers must allow for it.
            /// </summary>
            public object VATBRANCHCODE
            {
                get
                {
                    return this.vATBRANCHCODEField;
                }
                set
                {
                    this.vATBRANCHCODEField = value;
                }
            }

            /// <summary>
            /// Pass-through storage only; no lookup or mapping of the assigned value takes place.
            /// </summary>
            public object VATTRANSSOURCE
            {
                get
                {
                    return this.vATTRANSSOURCEField;
                }
                set
                {
                    this.vATTRANSSOURCEField = value;
                }
            }

            /// <summary>
            /// Independent of REFUNDVOUCHERNUMBER and of the VATCANC-prefixed members below; the
            /// class keeps no link between any of these references.
            /// </summary>
            public object VATPARTYTRANSRETURNNUMBER
            {
                get
                {
                    return this.vATPARTYTRANSRETURNNUMBERField;
                }
                set
                {
                    this.vATPARTYTRANSRETURNNUMBERField = value;
                }
            }

            /// <summary>
            /// Object-typed, so it can hold a compound object as easily as text; since the getter
            /// hands back the same reference, changes made to such an object through the getter
            /// change the stored value too.
            /// </summary>
            public object VATADJADDLDETAILS
            {
                get
                {
                    return this.vATADJADDLDETAILSField;
                }
                set
                {
                    this.vATADJADDLDETAILSField = value;
                }
            }

            public object VATBRANCHNAME
            {
                get
                {
                    return this.vATBRANCHNAMEField;
                }
                set
                {
                    this.vATBRANCHNAMEField = value;
                }
            }

            /// <summary>
            /// Only stores the value given; no comparison of states is performed here, and nothing
            /// here reads PLACEOFSUPPLYSTATE or any other state property.
            /// </summary>
            public object PRIORITYSTATECONFLICT
            {
                get
                {
                    return this.pRIORITYSTATECONFLICTField;
                }
                set
                {
                    this.pRIORITYSTATECONFLICTField = value;
                }
            }

            /// <summary>
            /// Separate from ENTRYCHECKPOSTLOCATION and EXITCHECKPOSTLOCATION further down; the
            /// three checkpost-related values are independent fields.
            /// </summary>
            public object EICHECKPOST
            {
                get
                {
                    return this.eICHECKPOSTField;
                }
                set
                {
                    this.eICHECKPOSTField = value;
                }
            }

            /// <summary>
            /// PORTNAME and PORTCODE are not kept in step; setting a name does not look up or clear
            /// a code, and the reverse also holds.
            /// </summary>
            public object PORTNAME
            {
                get
                {
                    return this.pORTNAMEField;
                }
                set
                {
                    this.pORTNAMEField = value;
                }
            }

            public object PORTCODE
            {
                get
                {
                    return this.pORTCODEField;
                }
                set
                {
                    this.pORTCODEField = value;
                }
            }

            /// <summary>
            /// VATEFORMAPPLICABLE and VATEFORMAPPLICABLENO, just below, are two distinct properties
            /// with distinct fields, not one value in two forms; each has to be set and read on its
            /// own.
            /// </summary>
            public object VATEFORMAPPLICABLE
            {
                get
                {
                    return this.vATEFORMAPPLICABLEField;
                }
                set
                {
                    this.vATEFORMAPPLICABLEField = value;
                }
            }

            public object VATEFORMAPPLICABLENO
            {
                get
                {
                    return this.vATEFORMAPPLICABLENOField;
                }
                set
                {
                    this.vATEFORMAPPLICABLENOField = value;
                }
            }

            /// <summary>
            /// Held as a plain object with no interpretation; the property adds no meaning of its
            /// own to the stored value.
            /// </summary>
            public object VATINCOURSEOF
            {
                get
                {
                    return this.vATINCOURSEOFField;
                }
                set
                {
                    this.vATINCOURSEOFField = value;
                }
            }

            /// <summary>
            /// Typed object rather than DateTime or TimeSpan, so nothing parses or validates a time
            /// here; turning it into a time value is the reader's job and can fail on text in an
            /// unexpected format.
            /// </summary>
            public object VATDISPATCHTIME
            {
                get
                {
                    return this.vATDISPATCHTIMEField;
                }
                set
                {
                    this.vATDISPATCHTIMEField = value;
                }
            }

            /// <summary>
            /// A single value held apart from the TRANSPORTERADDR-prefixed parts further down;
            /// nothing builds this from those parts or splits it into them, so the two forms can
            /// disagree.
            /// </summary>
            public object VATTRANSPORTERADDRESS
            {
                get
                {
                    return this.vATTRANSPORTERADDRESSField;
                }
                set
                {
                    this.vATTRANSPORTERADDRESSField = value;
                }
            }

            /// <summary>
            /// First of the VATCONTRACTEE-prefixed members; TDN, district and name are each stored
            /// alone, with no check that they describe the same party.
            /// </summary>
            public object VATCONTRACTEETDN
            {
                get
                {
                    return this.vATCONTRACTEETDNField;
                }
                set
                {
                    this.vATCONTRACTEETDNField = value;
                }
            }

            /// <summary>
            /// Independent of every other district or city property in the class, such as
            /// TRANSPORTERADDRDIST and CONSIGNEECITY.
            /// </summary>
            public object VATCONTRACTEEDISTRICT
            {
                get
                {
                    return this.vATCONTRACTEEDISTRICTField;
                }
                set
                {
                    this.vATCONTRACTEEDISTRICTField = value;
                }
            }

            /// <summary>
            /// Pass-through; null stays null and is not turned into an empty value.
            /// </summary>
            public object VATCONTRACTEENAME
            {
                get
                {
                    return this.vATCONTRACTEENAMEField;
                }
                set
                {
                    this.vATCONTRACTEENAMEField = value;
                }
            }

            /// <summary>
            /// Stored as whatever object is assigned; if a caller sets a numeric type, any leading
            /// zeros in the original text are already gone before it reaches this field.
            /// </summary>
            public object CONSUMERIDENTIFICATIONNUMBER
            {
                get
                {
                    return this.cONSUMERIDENTIFICATIONNUMBERField;
                }
                set
                {
                    this.cONSUMERIDENTIFICATIONNUMBERField = value;
                }
            }

            /// <summary>
            /// Object-typed handle value kept exactly as assigned; the property neither resolves
            /// nor checks it.
            /// </summary>
            public object STTVCHRHANDLE
            {
                get
                {
                    return this.sTTVCHRHANDLEField;
                }
                set
                {
                    this.sTTVCHRHANDLEField = value;
                }
            }

            /// <summary>
            /// Independent of the other registration-number members such as CONTRACTORTIN and
            /// TRANSPORTLOCALTIN.
            /// </summary>
            public object SRVTREGNUMBER
            {
                get
                {
                    return this.sRVTREGNUMBERField;
                }
                set
                {
                    this.sRVTREGNUMBERField = value;
                }
            }

            /// <summary>
            /// Plain storage with no restriction on the assigned value; an unrecognised value is
            /// kept just like a recognised one.
            /// </summary>
            public object TAXPAYMENTTYPE
            {
                get
                {
                    return this.tAXPAYMENTTYPEField;
                }
                set
                {
                    this.tAXPAYMENTTYPEField = value;
                }
            }

            /// <summary>
            /// A third challan-number store, separate from VATCHALLANNUMBER at the top and
            /// GSTCHALLANNUMBER below; the three are never merged or cross-checked.
            /// </summary>
            public object STTAXBANKCHALLANNUMBER
            {
                get
                {
                    return this.sTTAXBANKCHALLANNUMBERField;
                }
                set
                {
                    this.sTTAXBANKCHALLANNUMBERField = value;
                }
            }

            /// <summary>
            /// Object-typed and independent of the string flag ISEXCISEVOUCHER near the end of the
            /// class; setting one does not set the other, and they can contradict each other.
            /// </summary>
            public object TYPEOFEXCISEVOUCHER
            {
                get
                {
                    return this.tYPEOFEXCISEVOUCHERField;
                }
                set
                {
                    this.tYPEOFEXCISEVOUCHERField = value;
                }
            }

            /// <summary>
            /// Starts the GSTBANK-prefixed block: name, account number, account type, holder,
            /// branch address, IFSC and MICR codes, plus the branch name a little further down.
            /// Each is its own object field, so a partly filled block is possible and readers must
            /// cope with any member being null.
            /// </summary>
            public object GSTBANKNAME
            {
                get
                {
                    return this.gSTBANKNAMEField;
                }
                set
                {
                    this.gSTBANKNAMEField = value;
                }
            }

            /// <summary>
            /// Kept as an object, so an account number set from text keeps its exact characters,
            /// while one set as a number loses leading zeros; for example text "0042" stays "0042"
            /// but the integer 42 reads back as 42.
            /// </summary>
            public object GSTBANKACCOUNTNUMBER
            {
                get
                {
                    return this.gSTBANKACCOUNTNUMBERField;
                }
                set
                {
                    this.gSTBANKACCOUNTNUMBERField = value;
                }
            }

            public object GSTBANKACCOUNTTYPE
            {
                get
                {
                    return this.gSTBANKACCOUNTTYPEField;
                }
                set
                {
                    this.gSTBANKACCOUNTTYPEField = value;
                }
            }

            /// <summary>
            /// Holder is stored apart from GSTBANKNAME and GSTBANKACCOUNTNUMBER; no consistency
            /// between them is enforced here.
            /// </summary>
            public object GSTBANKACCOUNTHOLDER
            {
                get
                {
                    return this.gSTBANKACCOUNTHOLDERField;
                }
                set
                {
                    this.gSTBANKACCOUNTHOLDERField = value;
                }
            }

            public object GSTBANKBRANCHADDRESS
            {
                get
                {
                    return this.gSTBANKBRANCHADDRESSField;
                }
                set
                {
                    this.gSTBANKBRANCHADDRESSField = value;
                }
            }

            /// <summary>
            /// No length or character check is applied; the code value is stored exactly as
            /// assigned.
            /// </summary>
            public object GSTBANKIFSCCODE
            {
                get
                {
                    return this.gSTBANKIFSCCODEField;
                }
                set
                {
                    this.gSTBANKIFSCCODEField = value;
                }
            }

            public object GSTBANKMICRCODE
            {
                get
                {
                    return this.gSTBANKMICRCODEField;
                }
                set
                {
                    this.gSTBANKMICRCODEField = value;
                }
            }

            /// <summary>
            /// Independent of GSTINSTRUMENTNUMBER and GSTCHALLANNUMBER; each document reference has
            /// its own field.
            /// </summary>
            public object GSTDEBITDOCNUMBER
            {
                get
                {
                    return this.gSTDEBITDOCNUMBERField;
                }
                set
                {
                    this.gSTDEBITDOCNUMBERField = value;
                }
            }

            /// <summary>
            /// Counterpart by name of VATPYMTMODEOFDEPOSIT above, but a separate field that is
            /// never filled from it.
            /// </summary>
            public object GSTPYMTMODEOFDEPOSIT
            {
                get
                {
                    return this.gSTPYMTMODEOFDEPOSITField;
                }
                set
                {
                    this.gSTPYMTMODEOFDEPOSITField = value;
                }
            }

            /// <summary>
            /// Sits apart from the rest of the GSTBANK-prefixed block yet behaves the same:
            /// independent storage with no link to GSTBANKBRANCHADDRESS.
            /// </summary>
            public object GSTBANKBRANCHNAME
            {
                get
                {
                    return this.gSTBANKBRANCHNAMEField;
                }
                set
                {
                    this.gSTBANKBRANCHNAMEField = value;
                }
            }

            public object GSTINSTRUMENTNUMBER
            {
                get
                {
                    return this.gSTINSTRUMENTNUMBERField;
                }
                set
                {
                    this.gSTINSTRUMENTNUMBERField = value;
                }
            }

            /// <summary>
            /// GSTCPINNUMBER and GSTCINNUMBER below are separate values as well, so one GST payment
            /// can carry any combination of challan, CPIN and CIN references, including none.
            /// </summary>
            public object GSTCHALLANNUMBER
            {
                get
                {
                    return this.gSTCHALLANNUMBERField;
                }
                set
                {
                    this.gSTCHALLANNUMBERField = value;
                }
            }

            public object GSTCPINNUMBER
            {
                get
                {
                    return this.gSTCPINNUMBERField;
                }
                set
                {
                    this.gSTCPINNUMBERField = value;
                }
            }

            public object GSTCINNUMBER
            {
                get
                {
                    return this.gSTCINNUMBERField;
                }
                set
                {
                    this.gSTCINNUMBERField = value;
                }
            }

            /// <summary>
            /// Typed object, unlike CONSIGNEEGSTIN further down, which is string-typed; the two
            /// therefore behave differently under deserialization and need different handling when
            /// read, even though both end in GSTIN.
            /// </summary>
            public object ADJPARTYGSTIN
            {
                get
                {
                    return this.aDJPARTYGSTINField;
                }
                set
                {
                    this.aDJPARTYGSTINField = value;
                }
            }

            public object ADJPARTYINVOICENO
            {
                get
                {
                    return this.aDJPARTYINVOICENOField;
                }
                set
                {
                    this.aDJPARTYINVOICENOField = value;
                }
            }

            /// <summary>
            /// Pass-through storage; the property takes no part in any other GST value.
            /// </summary>
            public object GSTMERCHANTID
            {
                get
                {
                    return this.gSTMERCHANTIDField;
                }
                set
                {
                    this.gSTMERCHANTIDField = value;
                }
            }

            /// <summary>
            /// Separate from BASICORDERREF and PARTYINVNO further down; the class keeps three
            /// distinct party or order references without relating them.
            /// </summary>
            public object PARTYORDERNO
            {
                get
                {
                    return this.pARTYORDERNOField;
                }
                set
                {
                    this.pARTYORDERNOField = value;
                }
            }

            /// <summary>
            /// Object-typed, so a structured value can be stored here as easily as text; the
            /// property never looks inside it.
            /// </summary>
            public object GSTITCREVERSALDETAILS
            {
                get
                {
                    return this.gSTITCREVERSALDETAILSField;
                }
                set
                {
                    this.gSTITCREVERSALDETAILSField = value;
                }
            }

            public object GSTNATUREOFRETURN
            {
                get
                {
                    return this.gSTNATUREOFRETURNField;
                }
                set
                {
                    this.gSTNATUREOFRETURNField = value;
                }
            }

            /// <summary>
            /// Independent of GSTNATUREOFRETURN above; neither property limits which values the
            /// other may hold.
            /// </summary>
            public object GSTITCDOCUMENTTYPE
            {
                get
                {
                    return this.gSTITCDOCUMENTTYPEField;
                }
                set
                {
                    this.gSTITCDOCUMENTTYPEField = value;
                }
            }

            public object GSTADDITIONALDETAILS
            {
                get
                {
                    return this.gSTADDITIONALDETAILSField;
                }
                set
                {
                    this.gSTADDITIONALDETAILSField = value;
                }
            }

            /// <summary>
            /// GSTACTIVITYSTATUS, GSTRECONSTATUS and GSTREASONFORREJECTION are three independent
            /// fields; a rejection reason may be present without any status, and the class does not
            /// prevent it.
            /// </summary>
            public object GSTACTIVITYSTATUS
            {
                get
                {
                    return this.gSTACTIVITYSTATUSField;
                }
                set
                {
                    this.gSTACTIVITYSTATUSField = value;
                }
            }

            public object GSTRECONSTATUS
            {
                get
                {
                    return this.gSTRECONSTATUSField;
                }
                set
                {
                    this.gSTRECONSTATUSField = value;
                }
            }

            public object GSTREASONFORREJECTION
            {
                get
                {
                    return this.gSTREASONFORREJECTIONField;
                }
                set
                {
                    this.gSTREASONFORREJECTIONField = value;
                }
            }

            /// <summary>
            /// One of the few string-typed members, so readers can use it without a type test. When
            /// XmlSerializer fills it, a missing element leaves it null while an empty element
            /// gives an empty string, so string.IsNullOrEmpty covers both cases. It is independent
            /// of PLACEOFSUPPLYSTATE and PLACEOFSUPPLYCOUNTRY, which are object-typed.
            /// </summary>
            public string PLACEOFSUPPLY
            {
                get
                {
                    return this.pLACEOFSUPPLYField;
                }
                set
                {
                    this.pLACEOFSUPPLYField = value;
                }
            }

            /// <summary>
            /// Independent of REFUNDVOUCHERNUMBER just below; nothing here links an advance receipt
            /// to a refund voucher.
            /// </summary>
            public object ADVANCERECEIPTNUMBER
            {
                get
                {
                    return this.aDVANCERECEIPTNUMBERField;
                }
                set
                {
                    this.aDVANCERECEIPTNUMBERField = value;
                }
            }

            public object REFUNDVOUCHERNUMBER
            {
                get
                {
                    return this.rEFUNDVOUCHERNUMBERField;
                }
                set
                {
                    this.rEFUNDVOUCHERNUMBERField = value;
                }
            }

            /// <summary>
            /// Typed object rather than decimal, so any arithmetic needs an explicit conversion
            /// such as Convert.ToDecimal, which throws on text that is not a number and on objects
            /// that cannot be converted.
            /// </summary>
            public object URDORIGINALSALEVALUE
            {
                get
                {
                    return this.uRDORIGINALSALEVALUEField;
                }
                set
                {
                    this.uRDORIGINALSALEVALUEField = value;
                }
            }

            /// <summary>
            /// Stored as given; independent of the USEFORTAXUNITTRANSFER flag near the end of the
            /// class.
            /// </summary>
            public object VCHTAXUNIT
            {
                get
                {
                    return this.vCHTAXUNITField;
                }
                set
                {
                    this.vCHTAXUNITField = value;
                }
            }

            /// <summary>
            /// String-typed, so the element text is kept verbatim, with no trimming or case change;
            /// compare it with an explicit StringComparison if case should not matter.
            /// </summary>
            public string CONSIGNEEGSTIN
            {
                get
                {
                    return this.cONSIGNEEGSTINField;
                }
                set
                {
                    this.cONSIGNEEGSTINField = value;
                }
            }

            /// <summary>
            /// Starts the BASIC-prefixed shipping and export block; every member is an independent
            /// field, and all are object-typed except BASICBUYERNAME and the two date-time strings.
            /// </summary>
            public object BASICSHIPPEDBY
            {
                get
                {
                    return this.bASICSHIPPEDBYField;
                }
                set
                {
                    this.bASICSHIPPEDBYField = value;
                }
            }

            public object BASICDESTINATIONCOUNTRY
            {
                get
                {
                    return this.bASICDESTINATIONCOUNTRYField;
                }
                set
                {
                    this.bASICDESTINATIONCOUNTRYField = value;
                }
            }

            /// <summary>
            /// String-typed, unlike its BASIC-prefixed neighbours, so it can be read directly
            /// without a type test; null means it was never assigned.
            /// </summary>
            public string BASICBUYERNAME
            {
                get
                {
                    return this.bASICBUYERNAMEField;
                }
                set
                {
                    this.bASICBUYERNAMEField = value;
                }
            }

            public object BASICPLACEOFRECEIPT
            {
                get
                {
                    return this.bASICPLACEOFRECEIPTField;
                }
                set
                {
                    this.bASICPLACEOFRECEIPTField = value;
                }
            }

            public object BASICSHIPDOCUMENTNO
            {
                get
                {
                    return this.bASICSHIPDOCUMENTNOField;
                }
                set
                {
                    this.bASICSHIPDOCUMENTNOField = value;
                }
            }

            /// <summary>
            /// BASICPORTOFLOADING, BASICPORTOFDISCHARGE and BASICFINALDESTINATION are stored
            /// separately and never compared with one another.
            /// </summary>
            public object BASICPORTOFLOADING
            {
                get
                {
                    return this.bASICPORTOFLOADINGField;
                }
                set
                {
                    this.bASICPORTOFLOADINGField = value;
                }
            }

            public object BASICPORTOFDISCHARGE
            {
                get
                {
                    return this.bASICPORTOFDISCHARGEField;
                }
                set
                {
                    this.bASICPORTOFDISCHARGEField = value;
                }
            }

            public object BASICFINALDESTINATION
            {
                get
                {
                    return this.bASICFINALDESTINATIONField;
                }
                set
                {
                    this.bASICFINALDESTINATIONField = value;
                }
            }

            public object BASICORDERREF
            {
                get
                {
                    return this.bASICORDERREFField;
                }
                set
                {
                    this.bASICORDERREFField = value;
                }
            }

            public object BASICSHIPVESSELNO
            {
                get
                {
                    return this.bASICSHIPVESSELNOField;
                }
                set
                {
                    this.bASICSHIPVESSELNOField = value;
                }
            }

            /// <summary>
            /// Separate from BUYERPINNUMBER and the other buyer identifiers further down; each
            /// keeps its own value.
            /// </summary>
            public object BASICBUYERSSALESTAXNO
            {
                get
                {
                    return this.bASICBUYERSSALESTAXNOField;
                }
                set
                {
                    this.bASICBUYERSSALESTAXNOField = value;
                }
            }

            /// <summary>
            /// Object-typed, not DateTime, so no date parsing happens here; a reader that needs a
            /// date must convert it and handle failure.
            /// </summary>
            public object BASICDUEDATEOFPYMT
            {
                get
                {
                    return this.bASICDUEDATEOFPYMTField;
                }
                set
                {
                    this.bASICDUEDATEOFPYMTField = value;
                }
            }

            /// <summary>
            /// Plain storage; nothing numbers or orders these values.
            /// </summary>
            public object BASICSERIALNUMINPLA
            {
                get
                {
                    return this.bASICSERIALNUMINPLAField;
                }
                set
                {
                    this.bASICSERIALNUMINPLAField = value;
                }
            }

            /// <summary>
            /// Kept as text rather than DateTime, so its format is never checked; parsing it with
            /// DateTime.ParseExact or TryParse is left to the caller, and Parse or ParseExact throw
            /// FormatException on text that does not match.
            /// </summary>
            public string BASICDATETIMEOFINVOICE
            {
                get
                {
                    return this.bASICDATETIMEOFINVOICEField;
                }
                set
                {
                    this.bASICDATETIMEOFINVOICEField = value;
                }
            }

            /// <summary>
            /// Same text handling as BASICDATETIMEOFINVOICE, and stored independently, so nothing
            /// ensures removal comes at or after invoice time.
            /// </summary>
            public string BASICDATETIMEOFREMOVAL
            {
                get
                {
                    return this.bASICDATETIMEOFREMOVALField;
                }
                set
                {
                    this.bASICDATETIMEOFREMOVALField = value;
                }
            }

            /// <summary>
            /// BUYERADDRESSTYPE, PARTYADDRESSTYPE and MFGRADDRESSTYPE each hold their own value;
            /// none takes a default from another.
            /// </summary>
            public object BUYERADDRESSTYPE
            {
                get
                {
                    return this.bUYERADDRESSTYPEField;
                }
                set
                {
                    this.bUYERADDRESSTYPEField = value;
                }
            }

            public object PARTYADDRESSTYPE
            {
                get
                {
                    return this.pARTYADDRESSTYPEField;
                }
                set
                {
                    this.pARTYADDRESSTYPEField = value;
                }
            }

            public object MFGRADDRESSTYPE
            {
                get
                {
                    return this.mFGRADDRESSTYPEField;
                }
                set
                {
                    this.mFGRADDRESSTYPEField = value;
                }
            }

            /// <summary>
            /// Starts the TRANSPORTERADDR-prefixed parts: room, building, road, area, town,
            /// district, state, pincode, phone and fax, ten independent object fields that are
            /// never joined into VATTRANSPORTERADDRESS.
            /// </summary>
            public object TRANSPORTERADDRROOM
            {
                get
                {
                    return this.tRANSPORTERADDRROOMField;
                }
                set
                {
                    this.tRANSPORTERADDRROOMField = value;
                }
            }

            public object TRANSPORTERADDRBLDG
            {
                get
                {
                    return this.tRANSPORTERADDRBLDGField;
                }
                set
                {
                    this.tRANSPORTERADDRBLDGField = value;
                }
            }

            public object TRANSPORTERADDRROAD
            {
                get
                {
                    return this.tRANSPORTERADDRROADField;
                }
                set
                {
                    this.tRANSPORTERADDRROADField = value;
                }
            }

            public object TRANSPORTERADDRAREA
            {
                get
                {
                    return this.tRANSPORTERADDRAREAField;
                }
                set
                {
                    this.tRANSPORTERADDRAREAField = value;
                }
            }

            public object TRANSPORTERADDRTOWN
            {
                get
                {
                    return this.tRANSPORTERADDRTOWNField;
                }
                set
                {
                    this.tRANSPORTERADDRTOWNField = value;
                }
            }

            public object TRANSPORTERADDRDIST
            {
                get
                {
                    return this.tRANSPORTERADDRDISTField;
                }
                set
                {
                    this.tRANSPORTERADDRDISTField = value;
                }
            }

            public object TRANSPORTERADDRSTATE
            {
                get
                {
                    return this.tRANSPORTERADDRSTATEField;
                }
                set
                {
                    this.tRANSPORTERADDRSTATEField = value;
                }
            }

            /// <summary>
            /// Text stays as assigned, so a pincode like "0123" keeps its leading zero; if a caller
            /// stores the integer 123 instead, the zero is lost and a string comparison against
            /// "0123" fails.
            /// </summary>
            public object TRANSPORTERADDRPINCODE
            {
                get
                {
                    return this.tRANSPORTERADDRPINCODEField;
                }
                set
                {
                    this.tRANSPORTERADDRPINCODEField = value;
                }
            }

            /// <summary>
            /// Phone and fax below are stored apart, with no format check on either.
            /// </summary>
            public object TRANSPORTERADDRPHONE
            {
                get
                {
                    return this.tRANSPORTERADDRPHONEField;
                }
                set
                {
                    this.tRANSPORTERADDRPHONEField = value;
                }
            }

            public object TRANSPORTERADDRFAX
            {
                get
                {
                    return this.tRANSPORTERADDRFAXField;
                }
                set
                {
                    this.tRANSPORTERADDRFAXField = value;
                }
            }

            /// <summary>
            /// Separate from VATVEHICLENUMBER further down; the class keeps two vehicle references
            /// without linking them.
            /// </summary>
            public object TRANSPORTERVEHICLE2
            {
                get
                {
                    return this.tRANSPORTERVEHICLE2Field;
                }
                set
                {
                    this.tRANSPORTERVEHICLE2Field = value;
                }
            }

            /// <summary>
            /// Independent of CONTRACTORTIN and SRVTREGNUMBER; each registration value has its own
            /// field.
            /// </summary>
            public object TRANSPORTLOCALTIN
            {
                get
                {
                    return this.tRANSPORTLOCALTINField;
                }
                set
                {
                    this.tRANSPORTLOCALTINField = value;
                }
            }

            public object VATCFORMISSUESTATE
            {
                get
                {
                    return this.vATCFORMISSUESTATEField;
                }
                set
                {
                    this.vATCFORMISSUESTATEField = value;
                }
            }

            /// <summary>
            /// Object-typed, while PLACEOFSUPPLY above is a string; they are separate fields, and
            /// setting one leaves the other as it was.
            /// </summary>
            public object PLACEOFSUPPLYSTATE
            {
                get
                {
                    return this.pLACEOFSUPPLYSTATEField;
                }
                set
                {
                    this.pLACEOFSUPPLYSTATEField = value;
                }
            }

            public object PLACEOFSUPPLYCOUNTRY
            {
                get
                {
                    return this.pLACEOFSUPPLYCOUNTRYField;
                }
                set
                {
                    this.pLACEOFSUPPLYCOUNTRYField = value;
                }
            }

            /// <summary>
            /// Stored alongside PLACEOFSUPPLYSTATE and PLACEOFSUPPLYCOUNTRY but never derived from
            /// them.
            /// </summary>
            public object EMIRATEPOS
            {
                get
                {
                    return this.eMIRATEPOSField;
                }
                set
                {
                    this.eMIRATEPOSField = value;
                }
            }

            public object VCHGSTCLASS
            {
                get
                {
                    return this.vCHGSTCLASSField;
                }
                set
                {
                    this.vCHGSTCLASSField = value;
                }
            }

            public object COSTCENTRENAME
            {
                get
                {
                    return this.cOSTCENTRENAMEField;
                }
                set
                {
                    this.cOSTCENTRENAMEField = value;
                }
            }

            /// <summary>
            /// Object-typed, so it can hold text of any length or some other object; the property
            /// never truncates it.
            /// </summary>
            public object ADDITIONALNARRATION
            {
                get
                {
                    return this.aDDITIONALNARRATIONField;
                }
                set
                {
                    this.aDDITIONALNARRATIONField = value;
                }
            }

            public object PARTYINVNO
            {
                get
                {
                    return this.pARTYINVNOField;
                }
                set
                {
                    this.pARTYINVNOField = value;
                }
            }

            public object INSPDOCNO
            {
                get
                {
                    return this.iNSPDOCNOField;
                }
                set
                {
                    this.iNSPDOCNOField = value;
                }
            }

            public object SETTLEMENTTYPE
            {
                get
                {
                    return this.sETTLEMENTTYPEField;
                }
                set
                {
                    this.sETTLEMENTTYPEField = value;
                }
            }

            /// <summary>
            /// Object-typed like VATDISPATCHTIME, so no time parsing or validation occurs; any
            /// conversion belongs to the reader.
            /// </summary>
            public object VOUCHERTIME
            {
                get
                {
                    return this.vOUCHERTIMEField;
                }
                set
                {
                    this.vOUCHERTIMEField = value;
                }
            }

            public object HOLDREFERENCE
            {
                get
                {
                    return this.hOLDREFERENCEField;
                }
                set
                {
                    this.hOLDREFERENCEField = value;
                }
            }

            /// <summary>
            /// Starts the three VATCANC-prefixed members: invoice number, purchaser identifier and
            /// purchaser name, each independent, with no check that they describe one cancelled
            /// invoice.
            /// </summary>
            public object VATCANCINVNO
            {
                get
                {
                    return this.vATCANCINVNOField;
                }
                set
                {
                    this.vATCANCINVNOField = value;
                }
            }

            public object VATCANCPURCTIN
            {
                get
                {
                    return this.vATCANCPURCTINField;
                }
                set
                {
                    this.vATCANCPURCTINField = value;
                }
            }

            public object VATCANCPURCNAME
            {
                get
                {
                    return this.vATCANCPURCNAMEField;
                }
                set
                {
                    this.vATCANCPURCNAMEField = value;
                }
            }

            /// <summary>
            /// VATTYPEOFDEVICE, VATBRIEFDESCRIPTION and VATDEVICENO are kept separately, so any one
            /// of them may be present without the others.
            /// </summary>
            public object VATTYPEOFDEVICE
            {
                get
                {
                    return this.vATTYPEOFDEVICEField;
                }
                set
                {
                    this.vATTYPEOFDEVICEField = value;
                }
            }

            public object VATBRIEFDESCRIPTION
            {
                get
                {
                    return this.vATBRIEFDESCRIPTIONField;
                }
                set
                {
                    this.vATBRIEFDESCRIPTIONField = value;
                }
            }

            public object VATDEVICENO
            {
                get
                {
                    return this.vATDEVICENOField;
                }
                set
                {
                    this.vATDEVICENOField = value;
                }
            }

            /// <summary>
            /// Independent of CONSIGNEEPINNUMBER and CONSIGNEEPINCODE further down; buyer and
            /// consignee identifiers are never copied from one to the other.
            /// </summary>
            public object BUYERPINNUMBER
            {
                get
                {
                    return this.bUYERPINNUMBERField;
                }
                set
                {
                    this.bUYERPINNUMBERField = value;
                }
            }

            public object VATEXPORTENTRYNO
            {
                get
                {
                    return this.vATEXPORTENTRYNOField;
                }
                set
                {
                    this.vATEXPORTENTRYNOField = value;
                }
            }

            public object CONSIGNEEPINNUMBER
            {
                get
                {
                    return this.cONSIGNEEPINNUMBERField;
                }
                set
                {
                    this.cONSIGNEEPINNUMBERField = value;
                }
            }

            /// <summary>
            /// Pass-through storage for the assigned value; nothing checks it against
            /// VATCERTIFICATENO below.
            /// </summary>
            public object VATEXEMPTCERTIFICATENO
            {
                get
                {
                    return this.vATEXEMPTCERTIFICATENOField;
                }
                set
                {
                    this.vATEXEMPTCERTIFICATENOField = value;
                }
            }

            public object VATVEHICLENUMBER
            {
                get
                {
                    return this.vATVEHICLENUMBERField;
                }
                set
                {
                    this.vATVEHICLENUMBERField = value;
                }
            }

            public object VATGOODSRECEIPTNUMBER
            {
                get
                {
                    return this.vATGOODSRECEIPTNUMBERField;
                }
                set
                {
                    this.vATGOODSRECEIPTNUMBERField = value;
                }
            }

            /// <summary>
            /// Separate from CONSIGNEEMOBILENUMBER; each mobile value has its own field.
            /// </summary>
            public object VATMOBILENUMBER
            {
                get
                {
                    return this.vATMOBILENUMBERField;
                }
                set
                {
                    this.vATMOBILENUMBERField = value;
                }
            }

            /// <summary>
            /// VATCSTE1SERIESNO and VATCSTE1SERIALNO are two fields; neither is built from the
            /// other.
            /// </summary>
            public object VATCSTE1SERIESNO
            {
                get
                {
                    return this.vATCSTE1SERIESNOField;
                }
                set
                {
                    this.vATCSTE1SERIESNOField = value;
                }
            }

            public object VATCSTE1SERIALNO
            {
                get
                {
                    return this.vATCSTE1SERIALNOField;
                }
                set
                {
                    this.vATCSTE1SERIALNOField = value;
                }
            }

            public object VATPERMITFORM
            {
                get
                {
                    return this.vATPERMITFORMField;
                }
                set
                {
                    this.vATPERMITFORMField = value;
                }
            }

            public object VATCERTIFICATENO
            {
                get
                {
                    return this.vATCERTIFICATENOField;
                }
                set
                {
                    this.vATCERTIFICATENOField = value;
                }
            }

            /// <summary>
            /// Starts the CONSIGNEE-prefixed address members; all are object-typed except
            /// CONSIGNEESTATENAME, which is a string.
            /// </summary>
            public object CONSIGNEECIRCLE
            {
                get
                {
                    return this.cONSIGNEECIRCLEField;
                }
                set
                {
                    this.cONSIGNEECIRCLEField = value;
                }
            }

            public object CONSIGNEECITY
            {
                get
                {
                    return this.cONSIGNEECITYField;
                }
                set
                {
                    this.cONSIGNEECITYField = value;
                }
            }

            /// <summary>
            /// String-typed among object-typed neighbours, so it can be read without a type test;
            /// it is independent of DELIVERYSTATE and PLACEOFSUPPLYSTATE.
            /// </summary>
            public string CONSIGNEESTATENAME
            {
                get
                {
                    return this.cONSIGNEESTATENAMEField;
                }
                set
                {
                    this.cONSIGNEESTATENAMEField = value;
                }
            }

            public object CONSIGNEEPINCODE
            {
                get
                {
                    return this.cONSIGNEEPINCODEField;
                }
                set
                {
                    this.cONSIGNEEPINCODEField = value;
                }
            }

            public object CONSIGNEEMOBILENUMBER
            {
                get
                {
                    return this.cONSIGNEEMOBILENUMBERField;
                }
                set
                {
                    this.cONSIGNEEMOBILENUMBERField = value;
                }
            }

            public object CONSIGNEEOTHERS
            {
                get
                {
                    return this.cONSIGNEEOTHERSField;
                }
                set
                {
                    this.cONSIGNEEOTHERSField = value;
                }
            }

            /// <summary>
            /// Stored as given; no address-format check is applied.
            /// </summary>
            public object CONSIGNEEMAIL
            {
                get
                {
                    return this.cONSIGNEEMAILField;
                }
                set
                {
                    this.cONSIGNEEMAILField = value;
                }
            }

            /// <summary>
            /// Starts the DELIVERY-prefixed members; they are separate from the CONSIGNEE-prefixed
            /// ones, so a consignee and a delivery location can differ and nothing keeps them the
            /// same.
            /// </summary>
            public object DELIVERYCITY
            {
                get
                {
                    return this.dELIVERYCITYField;
                }
                set
                {
                    this.dELIVERYCITYField = value;
                }
            }

            public object DELIVERYPINCODE
            {
                get
                {
                    return this.dELIVERYPINCODEField;
                }
                set
                {
                    this.dELIVERYPINCODEField = value;
                }
            }

            public object DELIVERYOTHERS
            {
                get
                {
                    return this.dELIVERYOTHERSField;
                }
                set
                {
                    this.dELIVERYOTHERSField = value;
                }
            }

            public object DELIVERYSTATE
            {
                get
                {
                    return this.dELIVERYSTATEField;
                }
                set
                {
                    this.dELIVERYSTATEField = value;
                }
            }

            /// <summary>
            /// DISPATCHCITY and DISPATCHPINCODE are independent of the DELIVERY-prefixed members
            /// above, so dispatch and delivery values never fill each other.
            /// </summary>
            public object DISPATCHCITY
            {
                get
                {
                    return this.dISPATCHCITYField;
                }
                set
                {
                    this.dISPATCHCITYField = value;
                }
            }

            public object DISPATCHPINCODE
            {
                get
                {
                    return this.dISPATCHPINCODEField;
                }
                set
                {
                    this.dISPATCHPINCODEField = value;
                }
            }

            /// <summary>
            /// Stored alone; the checkpost locations below are separate fields.
            /// </summary>
            public object DESTINATIONPERMITNUMBER
            {
                get
                {
                    return this.dESTINATIONPERMITNUMBERField;
                }
                set
                {
                    this.dESTINATIONPERMITNUMBERField = value;
                }
            }

            public object ENTRYCHECKPOSTLOCATION
            {
                get
                {
                    return this.eNTRYCHECKPOSTLOCATIONField;
                }
                set
                {
                    this.eNTRYCHECKPOSTLOCATIONField = value;
                }
            }

            public object EXITCHECKPOSTLOCATION
            {
                get
                {
                    return this.eXITCHECKPOSTLOCATIONField;
                }
                set
                {
                    this.eXITCHECKPOSTLOCATIONField = value;
                }
            }

            /// <summary>
            /// Last object-typed member before the string-typed block that follows; pass-through
            /// like the rest.
            /// </summary>
            public object VATTDSDEDUCTORNAME
            {
                get
                {
                    return this.vATTDSDEDUCTORNAMEField;
                }
                set
                {
                    this.vATTDSDEDUCTORNAMEField = value;
                }
            }

            /// <summary>
            /// Begins the run of string-typed members that lasts to the end of the class, apart
            /// from EFFECTIVEDATE, which is uint.
            /// </summary>
            public string ENTEREDBY
            {
                get
                {
                    return this.eNTEREDBYField;
                }
                set
                {
                    this.eNTEREDBYField = value;
                }
            }

            public string VOUCHERTYPEORIGNAME
            {
                get
                {
                    return this.vOUCHERTYPEORIGNAMEField;
                }
                set
                {
                    this.vOUCHERTYPEORIGNAMEField = value;
                }
            }

            /// <summary>
            /// A quantity difference kept as text, not a number; any arithmetic needs parsing, for
            /// example decimal.Parse, which throws FormatException on text that is not numeric.
            /// </summary>
            public string DIFFACTUALQTY
            {
                get
                {
                    return this.dIFFACTUALQTYField;
                }
                set
                {
                    this.dIFFACTUALQTYField = value;
                }
            }

            public string ISMSTFROMSYNC
            {
                get
                {
                    return this.iSMSTFROMSYNCField;
                }
                set
                {
                    this.iSMSTFROMSYNCField = value;
                }
            }

            /// <summary>
            /// Flag-like members from here on store the element text verbatim instead of converting
            /// it to bool, so tests must compare strings; the case-sensitivity of that comparison
            /// is chosen by the caller.
            /// </summary>
            public string ASORIGINAL
            {
                get
                {
                    return this.aSORIGINALField;
                }
                set
                {
                    this.aSORIGINALField = value;
                }
            }

            public string AUDITED
            {
                get
                {
                    return this.aUDITEDField;
                }
                set
                {
                    this.aUDITEDField = value;
                }
            }

            public string FORJOBCOSTING
            {
                get
                {
                    return this.fORJOBCOSTINGField;
                }
                set
                {
                    this.fORJOBCOSTINGField = value;
                }
            }

            public string ISOPTIONAL
            {
                get
                {
                    return this.iSOPTIONALField;
                }
                set
                {
                    this.iSOPTIONALField = value;
                }
            }

            /// <summary>
            /// The only value-type member, so it is never null and starts at 0 when unset.
            /// XmlSerializer writes value-type members every time unless a matching ShouldSerialize
            /// or Specified member says otherwise, and on reading, text outside 0 to 4294967295,
            /// such as -1 or 4294967296, makes Deserialize throw InvalidOperationException.
            /// </summary>
            public uint EFFECTIVEDATE
            {
                get
                {
                    return this.eFFECTIVEDATEField;
                }
                set
                {
                    this.eFFECTIVEDATEField = value;
                }
            }

            /// <summary>
            /// Begins the USEFOR-prefixed string flags; each is independent, so several can hold
            /// the same text at once and no exclusivity is enforced.
            /// </summary>
            public string USEFOREXCISE
            {
                get
                {
                    return this.uSEFOREXCISEField;
                }
                set
                {
                    this.uSEFOREXCISEField = value;
                }
            }

            public string ISFORJOBWORKIN
            {
                get
                {
                    return this.iSFORJOBWORKINField;
                }
                set
                {
                    this.iSFORJOBWORKINField = value;
                }
            }

            public string ALLOWCONSUMPTION
            {
                get
                {
                    return this.aLLOWCONSUMPTIONField;
                }
                set
                {
                    this.aLLOWCONSUMPTIONField = value;
                }
            }

            public string USEFORINTEREST
            {
                get
                {
                    return this.uSEFORINTERESTField;
                }
                set
                {
                    this.uSEFORINTERESTField = value;
                }
            }

            public string USEFORGAINLOSS
            {
                get
                {
                    return this.uSEFORGAINLOSSField;
                }
                set
                {
                    this.uSEFORGAINLOSSField = value;
                }
            }

            public string USEFORGODOWNTRANSFER
            {
                get
                {
                    return this.uSEFORGODOWNTRANSFERField;
                }
                set
                {
                    this.uSEFORGODOWNTRANSFERField = value;
                }
            }

            public string USEFORCOMPOUND
            {
                get
                {
                    return this.uSEFORCOMPOUNDField;
                }
                set
                {
                    this.uSEFORCOMPOUNDField = value;
                }
            }

            public string USEFORSERVICETAX
            {
                get
                {
                    return this.uSEFORSERVICETAXField;
                }
                set
                {
                    this.uSEFORSERVICETAXField = value;
                }
            }

            /// <summary>
            /// String flag independent of the object-typed TYPEOFEXCISEVOUCHER earlier in the
            /// class; the two can disagree.
            /// </summary>
            public string ISEXCISEVOUCHER
            {
                get
                {
                    return this.iSEXCISEVOUCHERField;
                }
                set
                {
                    this.iSEXCISEVOUCHERField = value;
                }
            }

            public string EXCISETAXOVERRIDE
            {
                get
                {
                    return this.eXCISETAXOVERRIDEField;
                }
                set
                {
                    this.eXCISETAXOVERRIDEField = value;
                }
            }

            public string USEFORTAXUNITTRANSFER
            {
                get
                {
                    return this.uSEFORTAXUNITTRANSFERField;
                }
                set
                {
                    this.uSEFORTAXUNITTRANSFERField = value;
                }
            }

            public string IGNOREPOSVALIDATION
            {
                get
                {
                    return this.iGNOREPOSVALIDATIONField;
                }
                set
                {
                    this.iGNOREPOSVALIDATIONField = value;
                }
            }

            public string EXCISEOPENING
            {
                get
                {
                    return this.eXCISEOPENINGField;
                }
                set
                {
                    this.eXCISEOPENINGField = value;
                }
            }

            public string USEFORFINALPRODUCTION
            {
                get
                {
                    return this.uSEFORFINALPRODUCTIONField;
                }
                set
                {
                    this.uSEFORFINALPRODUCTIONField = value;
                }
            }

            /// <summary>
            /// ISTDSOVERRIDDEN, ISTCSOVERRIDDEN, ISVATOVERRIDDEN and ISSERVICETAXOVERRIDDEN are
            /// separate strings; setting one override flag leaves the others untouched.
            /// </summary>
            public string ISTDSOVERRIDDEN
            {
                get
                {
                    return this.iSTDSOVERRIDDENField;
                }
                set
                {
                    this.iSTDSOVERRIDDENField = value;
                }
            }

            public string ISTCSOVERRIDDEN
            {
                get
                {
                    return this.iSTCSOVERRIDDENField;
                }
                set
                {
                    this.iSTCSOVERRIDDENField = value;
                }
            }

            public string ISTDSTCSCASHVCH
            {
                get
                {
                    return this.iSTDSTCSCASHVCHField;
                }
                set
                {
                    this.iSTDSTCSCASHVCHField = value;
                }
            }

            public string INCLUDEADVPYMTVCH
            {
                get
                {
                    return this.iNCLUDEADVPYMTVCHField;
                }
                set
                {
                    this.iNCLUDEADVPYMTVCHField = value;
                }
            }

            public string ISSUBWORKSCONTRACT
            {
                get
                {
                    return this.iSSUBWORKSCONTRACTField;
                }
                set
                {
                    this.iSSUBWORKSCONTRACTField = value;
                }
            }

            public string ISVATOVERRIDDEN
            {
                get
                {
                    return this.iSVATOVERRIDDENField;
                }
                set
                {
                    this.iSVATOVERRIDDENField = value;
                }
            }

            public string IGNOREORIGVCHDATE
            {
                get
                {
                    return this.iGNOREORIGVCHDATEField;
                }
                set
                {
                    this.iGNOREORIGVCHDATEField = value;
                }
            }

            /// <summary>
            /// ISVATPAIDATCUSTOMS and ISDECLAREDTOCUSTOMS are stored independently, so no
            /// combination of the two is rejected.
            /// </summary>
            public string ISVATPAIDATCUSTOMS
            {
                get
                {
                    return this.iSVATPAIDATCUSTOMSField;
                }
                set
                {
                    this.iSVATPAIDATCUSTOMSField = value;
                }
            }

            public string ISDECLAREDTOCUSTOMS
            {
                get
                {
                    return this.iSDECLAREDTOCUSTOMSField;
                }
                set
                {
                    this.iSDECLAREDTOCUSTOMSField = value;
                }
            }

            public string ISSERVICETAXOVERRIDDEN
            {
                get
                {
                    return this.iSSERVICETAXOVERRIDDENField;
                }
                set
                {
                    this.iSSERVICETAXOVERRIDDENField = value;
                }
            }

            /// <summary>
            /// Last member of the class, a string flag stored verbatim like the others; null means
            /// it was never assigned.
            /// </summary>
            public string ISISDVOUCHER
            {
                get
                {
                    return this.iSISDVOUCHERField;
                }
                set
                {
                    this.iSISDVOUCHERField = value;
                }
            }
        }
    }
}
