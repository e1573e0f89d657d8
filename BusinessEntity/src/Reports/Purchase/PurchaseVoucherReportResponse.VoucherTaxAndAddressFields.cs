/*
 * Adds read-write properties to the nested voucher class. Each property keeps its value in one
 * backing field, named after the property with a lowercase first letter and a "Field" suffix. No
 * getter or setter validates, converts, copies or raises notifications, so a later read returns
 * exactly what a caller or deserializer assigned. Most properties are typed object, a group near
 * the end is string and one is uint, and that typing is the only contract they give. The
 * properties share no state and need no call order: each one can be set or read on its own, in any
 * sequence.
 */
namespace BusinessEntity.Reports.Purchase
{
    public partial class PurchaseVoucherReportResponse
    {
        public partial class ENVELOPEBODYTALLYMESSAGEVOUCHER
        {
            /// <summary>
            /// Typed object, so the property takes any value, including null, a string or a nested
            /// object, and the compiler cannot tell a reader what it will get back. Code that uses
            /// it should test the runtime type first, for example with "is string s", because a
            /// direct cast throws InvalidCastException when the stored value has another type.
            /// </summary>
            public object VATPARTYORGTYPE { get => vATPARTYORGTYPEField; set => vATPARTYORGTYPEField = value; }

            /// <summary>
            /// Setting this property leaves VATPARTYORGTYPE and every other member unchanged.
            /// Properties that look related are stored independently, so whoever fills the object
            /// must keep them consistent.
            /// </summary>
            public object VATPARTYTYPE { get => vATPARTYTYPEField; set => vATPARTYTYPEField = value; }

            public object VATCHALLANNUMBER { get => vATCHALLANNUMBERField; set => vATCHALLANNUMBERField = value; }

            public object VATDESIGOFPURCHASER { get => vATDESIGOFPURCHASERField; set => vATDESIGOFPURCHASERField = value; }

            public object VATPURCHASERCPTTYPE { get => vATPURCHASERCPTTYPEField; set => vATPURCHASERCPTTYPEField = value; }

            /// <summary>
            /// Has a different backing field from VATGOODSRECEIPTNUMBER further down. Assigning one
            /// never changes the other, and a reader that checks only one of them can miss a value
            /// stored in the other.
            /// </summary>
            public object VATGOODSRCPTNO { get => vATGOODSRCPTNOField; set => vATGOODSRCPTNOField = value; }

            public object VATPARTYORGNAME { get => vATPARTYORGNAMEField; set => vATPARTYORGNAMEField = value; }

            /// <summary>
            /// AIRPORTNAME, PORTNAME and PORTCODE below are three separate fields. Nothing here
            /// derives a code from a name or checks that the two agree.
            /// </summary>
            public object AIRPORTNAME { get => aIRPORTNAMEField; set => aIRPORTNAMEField = value; }

            public object TDNOFAWARDER { get => tDNOFAWARDERField; set => tDNOFAWARDERField = value; }

            public object ECNUMBER { get => eCNUMBERField; set => eCNUMBERField = value; }

            public object ECISSUINGAUTHORITY { get => eCISSUINGAUTHORITYField; set => eCISSUINGAUTHORITYField = value; }

            public object CONTRACTORTIN { get => cONTRACTORTINField; set => cONTRACTORTINField = value; }

            public object VATTDSBARCODE { get => vATTDSBARCODEField; set => vATTDSBARCODEField = value; }

            public object VATPYMTMODEOFDEPOSIT { get => vATPYMTMODEOFDEPOSITField; set => vATPYMTMODEOFDEPOSITField = value; }

            public object VATPYMTTAXDESC { get => vATPYMTTAXDESCField; set => vATPYMTTAXDESCField = value; }

            /// <summary>
            /// Independent of the GST-prefixed bank properties. Writing a bank account here does
            /// not fill GSTBANKACCOUNTNUMBER, and the reverse is also true.
            /// </summary>
            public object VATBANKACCNUMBER { get => vATBANKACCNUMBERField; set => vATBANKACCNUMBERField = value; }

            public object VATBRANCHCODE { get => vATBRANCHCODEField; set => vATBRANCHCODEField = value; }

            public object VATTRANSSOURCE { get => vATTRANSSOURCEField; set => vATTRANSSOURCEField = value; }

            public object VATPARTYTRANSRETURNNUMBER { get => vATPARTYTRANSRETURNNUMBERField; set => vATPARTYTRANSRETURNNUMBERField = value; }

            public object VATADJADDLDETAILS { get => vATADJADDLDETAILSField; set => vATADJADDLDETAILSField = value; }

            public object VATBRANCHNAME { get => vATBRANCHNAMEField; set => vATBRANCHNAMEField = value; }

            /// <summary>
            /// Typed object, unlike the string-typed flags near the end of the class. A reader
            /// cannot assume that a text value is stored here.
            /// </summary>
            public object PRIORITYSTATECONFLICT { get => pRIORITYSTATECONFLICTField; set => pRIORITYSTATECONFLICTField = value; }

            public object EICHECKPOST { get => eICHECKPOSTField; set => eICHECKPOSTField = value; }

            public object PORTNAME { get => pORTNAMEField; set => pORTNAMEField = value; }

            public object PORTCODE { get => pORTCODEField; set => pORTCODEField = value; }

            /// <summary>
            /// VATEFORMAPPLICABLE and VATEFORMAPPLICABLENO are stored separately. Setting the
            /// number does not mark the first one as applicable, and clearing the first does not
            /// clear the number.
            /// </summary>
            public object VATEFORMAPPLICABLE { get => vATEFORMAPPLICABLEField; set => vATEFORMAPPLICABLEField = value; }

            public object VATEFORMAPPLICABLENO { get => vATEFORMAPPLICABLENOField; set => vATEFORMAPPLICABLENOField = value; }

            public object VATINCOURSEOF { get => vATINCOURSEOFField; set => vATINCOURSEOFField = value; }

            /// <summary>
            /// Held as object rather than DateTime or TimeSpan. No time parsing happens here, so
            /// every caller must handle the format of whatever was stored.
            /// </summary>
            public object VATDISPATCHTIME { get => vATDISPATCHTIMEField; set => vATDISPATCHTIMEField = value; }

            public object VATTRANSPORTERADDRESS { get => vATTRANSPORTERADDRESSField; set => vATTRANSPORTERADDRESSField = value; }

            public object VATCONTRACTEETDN { get => vATCONTRACTEETDNField; set => vATCONTRACTEETDNField = value; }

            public object VATCONTRACTEEDISTRICT { get => vATCONTRACTEEDISTRICTField; set => vATCONTRACTEEDISTRICTField = value; }

            public object VATCONTRACTEENAME { get => vATCONTRACTEENAMEField; set => vATCONTRACTEENAMEField = value; }

            public object CONSUMERIDENTIFICATIONNUMBER { get => cONSUMERIDENTIFICATIONNUMBERField; set => cONSUMERIDENTIFICATIONNUMBERField = value; }

            public object STTVCHRHANDLE { get => sTTVCHRHANDLEField; set => sTTVCHRHANDLEField = value; }

            public object SRVTREGNUMBER { get => sRVTREGNUMBERField; set => sRVTREGNUMBERField = value; }

            public object TAXPAYMENTTYPE { get => tAXPAYMENTTYPEField; set => tAXPAYMENTTYPEField = value; }

            public object STTAXBANKCHALLANNUMBER { get => sTTAXBANKCHALLANNUMBERField; set => sTTAXBANKCHALLANNUMBERField = value; }

            public object TYPEOFEXCISEVOUCHER { get => tYPEOFEXCISEVOUCHERField; set => tYPEOFEXCISEVOUCHERField = value; }

            /// <summary>
            /// This run of GST-prefixed bank properties forms no single record. Each field is set
            /// on its own, so a partly filled set, for example a bank name with no account number,
            /// is possible and must be handled by readers.
            /// </summary>
            public object GSTBANKNAME { get => gSTBANKNAMEField; set => gSTBANKNAMEField = value; }

            public object GSTBANKACCOUNTNUMBER { get => gSTBANKACCOUNTNUMBERField; set => gSTBANKACCOUNTNUMBERField = value; }

            public object GSTBANKACCOUNTTYPE { get => gSTBANKACCOUNTTYPEField; set => gSTBANKACCOUNTTYPEField = value; }

            public object GSTBANKACCOUNTHOLDER { get => gSTBANKACCOUNTHOLDERField; set => gSTBANKACCOUNTHOLDERField = value; }

            public object GSTBANKBRANCHADDRESS { get => gSTBANKBRANCHADDRESSField; set => gSTBANKBRANCHADDRESSField = value; }

            public object GSTBANKIFSCCODE { get => gSTBANKIFSCCODEField; set => gSTBANKIFSCCODEField = value; }

            public object GSTBANKMICRCODE { get => gSTBANKMICRCODEField; set => gSTBANKMICRCODEField = value; }

            public object GSTDEBITDOCNUMBER { get => gSTDEBITDOCNUMBERField; set => gSTDEBITDOCNUMBERField = value; }

            public object GSTPYMTMODEOFDEPOSIT { get => gSTPYMTMODEOFDEPOSITField; set => gSTPYMTMODEOFDEPOSITField = value; }

            public object GSTBANKBRANCHNAME { get => gSTBANKBRANCHNAMEField; set => gSTBANKBRANCHNAMEField = value; }

            public object GSTINSTRUMENTNUMBER { get => gSTINSTRUMENTNUMBERField; set => gSTINSTRUMENTNUMBERField = value; }

            public object GSTCHALLANNUMBER { get => gSTCHALLANNUMBERField; set => gSTCHALLANNUMBERField = value; }

            public object GSTCPINNUMBER { get => gSTCPINNUMBERField; set => gSTCPINNUMBERField = value; }

            public object GSTCINNUMBER { get => gSTCINNUMBERField; set => gSTCINNUMBERField = value; }

            /// <summary>
            /// ADJPARTYGSTIN is typed object, while CONSIGNEEGSTIN below is typed string. Code that
            /// handles both cannot treat them the same way without checking the type.
            /// </summary>
            public object ADJPARTYGSTIN { get => aDJPARTYGSTINField; set => aDJPARTYGSTINField = value; }

            public object ADJPARTYINVOICENO { get => aDJPARTYINVOICENOField; set => aDJPARTYINVOICENOField = value; }

            public object GSTMERCHANTID { get => gSTMERCHANTIDField; set => gSTMERCHANTIDField = value; }

            public object PARTYORDERNO { get => pARTYORDERNOField; set => pARTYORDERNOField = value; }

            public object GSTITCREVERSALDETAILS { get => gSTITCREVERSALDETAILSField; set => gSTITCREVERSALDETAILSField = value; }

            public object GSTNATUREOFRETURN { get => gSTNATUREOFRETURNField; set => gSTNATUREOFRETURNField = value; }

            public object GSTITCDOCUMENTTYPE { get => gSTITCDOCUMENTTYPEField; set => gSTITCDOCUMENTTYPEField = value; }

            public object GSTADDITIONALDETAILS { get => gSTADDITIONALDETAILSField; set => gSTADDITIONALDETAILSField = value; }

            public object GSTACTIVITYSTATUS { get => gSTACTIVITYSTATUSField; set => gSTACTIVITYSTATUSField = value; }

            public object GSTRECONSTATUS { get => gSTRECONSTATUSField; set => gSTRECONSTATUSField = value; }

            public object GSTREASONFORREJECTION { get => gSTREASONFORREJECTIONField; set => gSTREASONFORREJECTIONField = value; }

            /// <summary>
            /// One of the few string-typed properties in this block. PLACEOFSUPPLYSTATE and
            /// PLACEOFSUPPLYCOUNTRY further down are object-typed, are stored separately, and are
            /// never derived from this value.
            /// </summary>
            public string PLACEOFSUPPLY { get => pLACEOFSUPPLYField; set => pLACEOFSUPPLYField = value; }

            public object ADVANCERECEIPTNUMBER { get => aDVANCERECEIPTNUMBERField; set => aDVANCERECEIPTNUMBERField = value; }

            public object REFUNDVOUCHERNUMBER { get => rEFUNDVOUCHERNUMBERField; set => rEFUNDVOUCHERNUMBERField = value; }

            /// <summary>
            /// Although the name reads like an amount, the type is object rather than a numeric
            /// type. Arithmetic needs an explicit conversion by the caller, such as decimal.Parse
            /// when a string was stored.
            /// </summary>
            public object URDORIGINALSALEVALUE { get => uRDORIGINALSALEVALUEField; set => uRDORIGINALSALEVALUEField = value; }

            public object VCHTAXUNIT { get => vCHTAXUNITField; set => vCHTAXUNITField = value; }

            /// <summary>
            /// Typed string, so it holds text or null. It is never checked against ADJPARTYGSTIN or
            /// any other party identifier.
            /// </summary>
            public string CONSIGNEEGSTIN { get => cONSIGNEEGSTINField; set => cONSIGNEEGSTINField = value; }

            public object BASICSHIPPEDBY { get => bASICSHIPPEDBYField; set => bASICSHIPPEDBYField = value; }

            public object BASICDESTINATIONCOUNTRY { get => bASICDESTINATIONCOUNTRYField; set => bASICDESTINATIONCOUNTRYField = value; }

            /// <summary>
            /// Typed string, like BASICDATETIMEOFINVOICE and BASICDATETIMEOFREMOVAL below. Other
            /// BASIC-prefixed properties in this run are object.
            /// </summary>
            public string BASICBUYERNAME { get => bASICBUYERNAMEField; set => bASICBUYERNAMEField = value; }

            public object BASICPLACEOFRECEIPT { get => bASICPLACEOFRECEIPTField; set => bASICPLACEOFRECEIPTField = value; }

            public object BASICSHIPDOCUMENTNO { get => bASICSHIPDOCUMENTNOField; set => bASICSHIPDOCUMENTNOField = value; }

            public object BASICPORTOFLOADING { get => bASICPORTOFLOADINGField; set => bASICPORTOFLOADINGField = value; }

            public object BASICPORTOFDISCHARGE { get => bASICPORTOFDISCHARGEField; set => bASICPORTOFDISCHARGEField = value; }

            public object BASICFINALDESTINATION { get => bASICFINALDESTINATIONField; set => bASICFINALDESTINATIONField = value; }

            public object BASICORDERREF { get => bASICORDERREFField; set => bASICORDERREFField = value; }

            public object BASICSHIPVESSELNO { get => bASICSHIPVESSELNOField; set => bASICSHIPVESSELNOField = value; }

            public object BASICBUYERSPurchaseTAXNO { get => bASICBUYERSPurchaseTAXNOField; set => bASICBUYERSPurchaseTAXNOField = value; }

            public object BASICDUEDATEOFPYMT { get => bASICDUEDATEOFPYMTField; set => bASICDUEDATEOFPYMTField = value; }

            public object BASICSERIALNUMINPLA { get => bASICSERIALNUMINPLAField; set => bASICSERIALNUMINPLAField = value; }

            /// <summary>
            /// Stored as string, not DateTime, and not parsed here. Ordering two of these values
            /// with string comparison is lexical, so it matches chronological order only if the
            /// stored format sorts that way.
            /// </summary>
            public string BASICDATETIMEOFINVOICE { get => bASICDATETIMEOFINVOICEField; set => bASICDATETIMEOFINVOICEField = value; }

            public string BASICDATETIMEOFREMOVAL { get => bASICDATETIMEOFREMOVALField; set => bASICDATETIMEOFREMOVALField = value; }

            /// <summary>
            /// BUYERADDRESSTYPE, PARTYADDRESSTYPE and MFGRADDRESSTYPE are three independent
            /// object-typed values. Nothing here restricts them to a fixed set.
            /// </summary>
            public object BUYERADDRESSTYPE { get => bUYERADDRESSTYPEField; set => bUYERADDRESSTYPEField = value; }

            public object PARTYADDRESSTYPE { get => pARTYADDRESSTYPEField; set => pARTYADDRESSTYPEField = value; }

            public object MFGRADDRESSTYPE { get => mFGRADDRESSTYPEField; set => mFGRADDRESSTYPEField = value; }

            /// <summary>
            /// The transporter address is split across room, building, road, area, town, district,
            /// state, pin code, phone and fax properties. To build a full address, a caller reads
            /// each one and handles null or non-string values itself; no combined property exists
            /// here.
            /// </summary>
            public object TRANSPORTERADDRROOM { get => tRANSPORTERADDRROOMField; set => tRANSPORTERADDRROOMField = value; }

            public object TRANSPORTERADDRBLDG { get => tRANSPORTERADDRBLDGField; set => tRANSPORTERADDRBLDGField = value; }

            public object TRANSPORTERADDRROAD { get => tRANSPORTERADDRROADField; set => tRANSPORTERADDRROADField = value; }

            public object TRANSPORTERADDRAREA { get => tRANSPORTERADDRAREAField; set => tRANSPORTERADDRAREAField = value; }

            public object TRANSPORTERADDRTOWN { get => tRANSPORTERADDRTOWNField; set => tRANSPORTERADDRTOWNField = value; }

            public object TRANSPORTERADDRDIST { get => tRANSPORTERADDRDISTField; set => tRANSPORTERADDRDISTField = value; }

            public object TRANSPORTERADDRSTATE { get => tRANSPORTERADDRSTATEField; set => tRANSPORTERADDRSTATEField = value; }

            public object TRANSPORTERADDRPINCODE { get => tRANSPORTERADDRPINCODEField; set => tRANSPORTERADDRPINCODEField = value; }

            public object TRANSPORTERADDRPHONE { get => tRANSPORTERADDRPHONEField; set => tRANSPORTERADDRPHONEField = value; }

            public object TRANSPORTERADDRFAX { get => tRANSPORTERADDRFAXField; set => tRANSPORTERADDRFAXField = value; }

            public object TRANSPORTERVEHICLE2 { get => tRANSPORTERVEHICLE2Field; set => tRANSPORTERVEHICLE2Field = value; }

            public object TRANSPORTLOCALTIN { get => tRANSPORTLOCALTINField; set => tRANSPORTLOCALTINField = value; }

            /// <summary>
            /// Typed object. It is not linked to PLACEOFSUPPLYSTATE or CONSIGNEESTATENAME, so the
            /// three state values can differ.
            /// </summary>
            public object VATCFORMISSUESTATE { get => vATCFORMISSUESTATEField; set => vATCFORMISSUESTATEField = value; }

            public object PLACEOFSUPPLYSTATE { get => pLACEOFSUPPLYSTATEField; set => pLACEOFSUPPLYSTATEField = value; }

            public object PLACEOFSUPPLYCOUNTRY { get => pLACEOFSUPPLYCOUNTRYField; set => pLACEOFSUPPLYCOUNTRYField = value; }

            public object EMIRATEPOS { get => eMIRATEPOSField; set => eMIRATEPOSField = value; }

            public object VCHGSTCLASS { get => vCHGSTCLASSField; set => vCHGSTCLASSField = value; }

            public object COSTCENTRENAME { get => cOSTCENTRENAMEField; set => cOSTCENTRENAMEField = value; }

            public object ADDITIONALNARRATION { get => aDDITIONALNARRATIONField; set => aDDITIONALNARRATIONField = value; }

            public object PARTYINVNO { get => pARTYINVNOField; set => pARTYINVNOField = value; }

            public object INSPDOCNO { get => iNSPDOCNOField; set => iNSPDOCNOField = value; }

            public object SETTLEMENTTYPE { get => sETTLEMENTTYPEField; set => sETTLEMENTTYPEField = value; }

            /// <summary>
            /// Like VATDISPATCHTIME, this is object-typed and not parsed, so any time format checks
            /// fall to the reader.
            /// </summary>
            public object VOUCHERTIME { get => vOUCHERTIMEField; set => vOUCHERTIMEField = value; }

            public object HOLDREFERENCE { get => hOLDREFERENCEField; set => hOLDREFERENCEField = value; }

            /// <summary>
            /// The VATCANC-prefixed properties are stored independently. Setting one does not
            /// require or fill the others.
            /// </summary>
            public object VATCANCINVNO { get => vATCANCINVNOField; set => vATCANCINVNOField = value; }

            public object VATCANCPURCTIN { get => vATCANCPURCTINField; set => vATCANCPURCTINField = value; }

            public object VATCANCPURCNAME { get => vATCANCPURCNAMEField; set => vATCANCPURCNAMEField = value; }

            public object VATTYPEOFDEVICE { get => vATTYPEOFDEVICEField; set => vATTYPEOFDEVICEField = value; }

            public object VATBRIEFDESCRIPTION { get => vATBRIEFDESCRIPTIONField; set => vATBRIEFDESCRIPTIONField = value; }

            public object VATDEVICENO { get => vATDEVICENOField; set => vATDEVICENOField = value; }

            public object BUYERPINNUMBER { get => bUYERPINNUMBERField; set => bUYERPINNUMBERField = value; }

            public object VATEXPORTENTRYNO { get => vATEXPORTENTRYNOField; set => vATEXPORTENTRYNOField = value; }

            public object CONSIGNEEPINNUMBER { get => cONSIGNEEPINNUMBERField; set => cONSIGNEEPINNUMBERField = value; }

            public object VATEXEMPTCERTIFICATENO { get => vATEXEMPTCERTIFICATENOField; set => vATEXEMPTCERTIFICATENOField = value; }

            public object VATVEHICLENUMBER { get => vATVEHICLENUMBERField; set => vATVEHICLENUMBERField = value; }

            /// <summary>
            /// Kept apart from VATGOODSRCPTNO above, with its own backing field. The two can hold
            /// different values at the same time.
            /// </summary>
            public object VATGOODSRECEIPTNUMBER { get => vATGOODSRECEIPTNUMBERField; set => vATGOODSRECEIPTNUMBERField = value; }

            public object VATMOBILENUMBER { get => vATMOBILENUMBERField; set => vATMOBILENUMBERField = value; }

            public object VATCSTE1SERIESNO { get => vATCSTE1SERIESNOField; set => vATCSTE1SERIESNOField = value; }

            public object VATCSTE1SERIALNO { get => vATCSTE1SERIALNOField; set => vATCSTE1SERIALNOField = value; }

            public object VATPERMITFORM { get => vATPERMITFORMField; set => vATPERMITFORMField = value; }

            public object VATCERTIFICATENO { get => vATCERTIFICATENOField; set => vATCERTIFICATENOField = value; }

            /// <summary>
            /// Among the consignee properties here, only CONSIGNEESTATENAME is typed string. The
            /// rest are object and need a runtime type check before use.
            /// </summary>
            public object CONSIGNEECIRCLE { get => cONSIGNEECIRCLEField; set => cONSIGNEECIRCLEField = value; }

            public object CONSIGNEECITY { get => cONSIGNEECITYField; set => cONSIGNEECITYField = value; }

            public string CONSIGNEESTATENAME { get => cONSIGNEESTATENAMEField; set => cONSIGNEESTATENAMEField = value; }

            public object CONSIGNEEPINCODE { get => cONSIGNEEPINCODEField; set => cONSIGNEEPINCODEField = value; }

            public object CONSIGNEEMOBILENUMBER { get => cONSIGNEEMOBILENUMBERField; set => cONSIGNEEMOBILENUMBERField = value; }

            public object CONSIGNEEOTHERS { get => cONSIGNEEOTHERSField; set => cONSIGNEEOTHERSField = value; }

            public object CONSIGNEEMAIL { get => cONSIGNEEMAILField; set => cONSIGNEEMAILField = value; }

            /// <summary>
            /// The DELIVERY-prefixed and DISPATCH-prefixed location properties are separate fields.
            /// The class does not copy one set into the other or compare them.
            /// </summary>
            public object DELIVERYCITY { get => dELIVERYCITYField; set => dELIVERYCITYField = value; }

            public object DELIVERYPINCODE { get => dELIVERYPINCODEField; set => dELIVERYPINCODEField = value; }

            public object DELIVERYOTHERS { get => dELIVERYOTHERSField; set => dELIVERYOTHERSField = value; }

            public object DELIVERYSTATE { get => dELIVERYSTATEField; set => dELIVERYSTATEField = value; }

            public object DISPATCHCITY { get => dISPATCHCITYField; set => dISPATCHCITYField = value; }

            public object DISPATCHPINCODE { get => dISPATCHPINCODEField; set => dISPATCHPINCODEField = value; }

            public object DESTINATIONPERMITNUMBER { get => dESTINATIONPERMITNUMBERField; set => dESTINATIONPERMITNUMBERField = value; }

            public object ENTRYCHECKPOSTLOCATION { get => eNTRYCHECKPOSTLOCATIONField; set => eNTRYCHECKPOSTLOCATIONField = value; }

            public object EXITCHECKPOSTLOCATION { get => eXITCHECKPOSTLOCATIONField; set => eXITCHECKPOSTLOCATIONField = value; }

            public object VATTDSDEDUCTORNAME { get => vATTDSDEDUCTORNAMEField; set => vATTDSDEDUCTORNAMEField = value; }

            /// <summary>
            /// From here to the end of the class, every property is typed string except
            /// EFFECTIVEDATE, which is uint.
            /// </summary>
            public string ENTEREDBY { get => eNTEREDBYField; set => eNTEREDBYField = value; }

            public string VOUCHERTYPEORIGNAME { get => vOUCHERTYPEORIGNAMEField; set => vOUCHERTYPEORIGNAMEField = value; }

            public string DIFFACTUALQTY { get => dIFFACTUALQTYField; set => dIFFACTUALQTYField = value; }

            /// <summary>
            /// This flag-like value is held as string and never converted to bool. Callers must
            /// compare its text exactly, including casing. A null or empty value counts as neither
            /// true nor false here.
            /// </summary>
            public string ISMSTFROMSYNC { get => iSMSTFROMSYNCField; set => iSMSTFROMSYNCField = value; }

            public string ASORIGINAL { get => aSORIGINALField; set => aSORIGINALField = value; }

            public string AUDITED { get => aUDITEDField; set => aUDITEDField = value; }

            public string FORJOBCOSTING { get => fORJOBCOSTINGField; set => fORJOBCOSTINGField = value; }

            public string ISOPTIONAL { get => iSOPTIONALField; set => iSOPTIONALField = value; }

            /// <summary>
            /// The only uint property in this block. It has no null state, cannot hold a negative
            /// number, and its largest value is 4294967295. No date conversion is done here, so
            /// readers decide how to interpret the number.
            /// </summary>
            public uint EFFECTIVEDATE { get => eFFECTIVEDATEField; set => eFFECTIVEDATEField = value; }

            /// <summary>
            /// Like the other USEFOR- and IS-prefixed properties below, this is plain text. Setting
            /// it changes no behaviour inside this class; any effect depends only on code that
            /// reads it.
            /// </summary>
            public string USEFOREXCISE { get => uSEFOREXCISEField; set => uSEFOREXCISEField = value; }

            public string ISFORJOBWORKIN { get => iSFORJOBWORKINField; set => iSFORJOBWORKINField = value; }

            public string ALLOWCONSUMPTION { get => aLLOWCONSUMPTIONField; set => aLLOWCONSUMPTIONField = value; }

            public string USEFORINTEREST { get => uSEFORINTERESTField; set => uSEFORINTERESTField = value; }

            public string USEFORGAINLOSS { get => uSEFORGAINLOSSField; set => uSEFORGAINLOSSField = value; }

            public string USEFORGODOWNTRANSFER { get => uSEFORGODOWNTRANSFERField; set => uSEFORGODOWNTRANSFERField = value; }

            public string USEFORCOMPOUND { get => uSEFORCOMPOUNDField; set => uSEFORCOMPOUNDField = value; }

            public string USEFORSERVICETAX { get => uSEFORSERVICETAXField; set => uSEFORSERVICETAXField = value; }

            public string ISEXCISEVOUCHER { get => iSEXCISEVOUCHERField; set => iSEXCISEVOUCHERField = value; }

            public string EXCISETAXOVERRIDE { get => eXCISETAXOVERRIDEField; set => eXCISETAXOVERRIDEField = value; }

            public string USEFORTAXUNITTRANSFER { get => uSEFORTAXUNITTRANSFERField; set => uSEFORTAXUNITTRANSFERField = value; }

            /// <summary>
            /// Assigning this property does not turn any validation on or off inside this class.
            /// The getter and setter only store and return the string.
            /// </summary>
            public string IGNOREPOSVALIDATION { get => iGNOREPOSVALIDATIONField; set => iGNOREPOSVALIDATIONField = value; }

            public string EXCISEOPENING { get => eXCISEOPENINGField; set => eXCISEOPENINGField = value; }

            public string USEFORFINALPRODUCTION { get => uSEFORFINALPRODUCTIONField; set => uSEFORFINALPRODUCTIONField = value; }

            /// <summary>
            /// ISTDSOVERRIDDEN, ISTCSOVERRIDDEN and ISVATOVERRIDDEN each have their own backing
            /// field. They can disagree, and no code here reconciles them.
            /// </summary>
            public string ISTDSOVERRIDDEN { get => iSTDSOVERRIDDENField; set => iSTDSOVERRIDDENField = value; }

            public string ISTCSOVERRIDDEN { get => iSTCSOVERRIDDENField; set => iSTCSOVERRIDDENField = value; }

            public string ISTDSTCSCASHVCH { get => iSTDSTCSCASHVCHField; set => iSTDSTCSCASHVCHField = value; }

            public string INCLUDEADVPYMTVCH { get => iNCLUDEADVPYMTVCHField; set => iNCLUDEADVPYMTVCHField = value; }

            public string ISSUBWORKSCONTRACT { get => iSSUBWORKSCONTRACTField; set => iSSUBWORKSCONTRACTField = value; }

            public string ISVATOVERRIDDEN { get => iSVATOVERRIDDENField; set => iSVATOVERRIDDENField = value; }

            public string IGNOREORIGVCHDATE { get => iGNOREORIGVCHDATEField; set => iGNOREORIGVCHDATEField = value; }

            public string ISVATPAIDATCUSTOMS { get => iSVATPAIDATCUSTOMSField; set => iSVATPAIDATCUSTOMSField = value; }

            /// <summary>
            /// The last property of this block, and another string flag with no parsing. The class
            /// ends without a constructor, so each field keeps its language default until something
            /// assigns it.
            /// </summary>
            public string ISDECLAREDTOCUSTOMS { get => iSDECLAREDTOCUSTOMSField; set => iSDECLAREDTOCUSTOMSField = value; }
        }
    }
}
