/*
 * Maps one voucher element of an XML report response onto a flat set of properties that
 * XmlSerializer fills and writes by element name. Each property passes straight through to its
 * backing field, so the serializer's reads and writes happen with no conversion, validation or
 * side effect in this code. Two list elements whose names contain dots are bound through
 * XmlElement attributes. Every other property binds to an element spelled exactly like the
 * property, so renaming a property silently stops that element from being read. Only DATE is
 * numeric, while most members are object and a smaller group string, and that type decides how far
 * the serializer interprets each element's content.
 */
using System.Xml.Serialization;

namespace BusinessEntity.Reports.Sales
{
    public partial class SalesVoucherReportResponse
    {
        public partial class ENVELOPEBODYTALLYMESSAGEVOUCHER
        {
            /// <summary>
            /// A dot cannot appear in a C# identifier, so the attribute supplies the real element
            /// name. Without it the serializer would look for an element named
            /// BASICBUYERADDRESSLIST, and this property would never be set from the response. The
            /// member's type is a class rather than object, so the serializer descends into the
            /// element and fills that class's own members instead of keeping the raw content.
            /// </summary>
            [XmlElement("BASICBUYERADDRESS.LIST")]
            public ENVELOPEBODYTALLYMESSAGEVOUCHERBASICBUYERADDRESSLIST BASICBUYERADDRESSLIST { get { return bASICBUYERADDRESSLISTField; } set { bASICBUYERADDRESSLISTField = value; } }

            /// <summary>
            /// Same binding pattern as the buyer address list: the dotted element name lives only
            /// in the attribute. When the element is missing from the response the setter is never
            /// called, and the getter returns whatever the backing field already holds.
            /// </summary>
            [XmlElement("OLDAUDITENTRYIDS.LIST")]
            public ENVELOPEBODYTALLYMESSAGEVOUCHEROLDAUDITENTRYIDSLIST OLDAUDITENTRYIDSLIST { get { return oLDAUDITENTRYIDSLISTField; } set { oLDAUDITENTRYIDSLISTField = value; } }
            /// <summary>
            /// Object-typed members are not converted to string, number or date by the serializer,
            /// so a consumer has to check the runtime type before using the value, and a direct
            /// cast to string is not a safe assumption. Because no format is imposed, odd or empty
            /// content in these elements does not stop deserialization. On output a null object
            /// member is left out of the XML, so an element absent on input stays absent on a round
            /// trip.
            /// </summary>
            public object ACTIVETO { get { return aCTIVETOField; } set { aCTIVETOField = value; } }
            public object ALTEREDON { get { return aLTEREDONField; } set { aLTEREDONField = value; } }
            /// <summary>
            /// DATE is the only numeric member here, so the serializer parses its text as an
            /// unsigned 32-bit integer. Text "123" yields 123, while "-1", "1.5", an empty element,
            /// letters or a value above 4294967295 make Deserialize throw InvalidOperationException
            /// for the whole document, not just for this member. Changing this type to object or
            /// string removes that failure but also removes the numeric value callers may rely on.
            /// </summary>
            public uint DATE { get { return dATEField; } set { dATEField = value; } }
            /// <summary>
            /// This member and every date-named member below it down to AUDITEDON are object-typed,
            /// unlike DATE. None of them is parsed, so their format is never checked here, and any
            /// comparison or arithmetic on them needs the caller to convert the content first.
            /// </summary>
            public object LUTDATEOFISSUE { get { return lUTDATEOFISSUEField; } set { lUTDATEOFISSUEField = value; } }
            public object LUTEXPIRYDATE { get { return lUTEXPIRYDATEField; } set { lUTEXPIRYDATEField = value; } }
            public object BONDDATEOFISSUE { get { return bONDDATEOFISSUEField; } set { bONDDATEOFISSUEField = value; } }
            public object BONDEXPIRYDATE { get { return bONDEXPIRYDATEField; } set { bONDEXPIRYDATEField = value; } }
            public object TAXCHEQUEDATE { get { return tAXCHEQUEDATEField; } set { tAXCHEQUEDATEField = value; } }
            public object TAXCHALLANDATE { get { return tAXCHALLANDATEField; } set { tAXCHALLANDATEField = value; } }
            public object RECONCILATIONDATE { get { return rECONCILATIONDATEField; } set { rECONCILATIONDATEField = value; } }
            public object FORM16ISSUEDATE { get { return fORM16ISSUEDATEField; } set { fORM16ISSUEDATEField = value; } }
            public object CSTFORMISSUEDATE { get { return cSTFORMISSUEDATEField; } set { cSTFORMISSUEDATEField = value; } }
            public object CSTFORMRECVDATE { get { return cSTFORMRECVDATEField; } set { cSTFORMRECVDATEField = value; } }
            public object CERTIFICATEDATE { get { return cERTIFICATEDATEField; } set { cERTIFICATEDATEField = value; } }
            /// <summary>
            /// The FBT from and to dates are independent elements; nothing here checks that the
            /// start precedes the end or that both are present together.
            /// </summary>
            public object FBTFROMDATE { get { return fBTFROMDATEField; } set { fBTFROMDATEField = value; } }
            public object FBTTODATE { get { return fBTTODATEField; } set { fBTTODATEField = value; } }
            public object RETURNINVOICEDATE { get { return rETURNINVOICEDATEField; } set { rETURNINVOICEDATEField = value; } }
            public object AGGREMENTORDERDATE { get { return aGGREMENTORDERDATEField; } set { aGGREMENTORDERDATEField = value; } }
            public object GOODSRCPTDATE { get { return gOODSRCPTDATEField; } set { gOODSRCPTDATEField = value; } }
            public object BILLOFENTRYDATE { get { return bILLOFENTRYDATEField; } set { bILLOFENTRYDATEField = value; } }
            public object LORRYRECPTDATE { get { return lORRYRECPTDATEField; } set { lORRYRECPTDATEField = value; } }
            public object TRANSSALELANDINGDATE { get { return tRANSSALELANDINGDATEField; } set { tRANSSALELANDINGDATEField = value; } }
            public object TRANSBUYERLANDINGDATE { get { return tRANSBUYERLANDINGDATEField; } set { tRANSBUYERLANDINGDATEField = value; } }
            public object CREDITLETTERDATE { get { return cREDITLETTERDATEField; } set { cREDITLETTERDATEField = value; } }
            public object AIRWAYBILLDATE { get { return aIRWAYBILLDATEField; } set { aIRWAYBILLDATEField = value; } }
            public object SHIPPINGBILLDATE { get { return sHIPPINGBILLDATEField; } set { sHIPPINGBILLDATEField = value; } }
            public object VATORDERDATE { get { return vATORDERDATEField; } set { vATORDERDATEField = value; } }
            public object INVDELIVERYDATE { get { return iNVDELIVERYDATEField; } set { iNVDELIVERYDATEField = value; } }
            /// <summary>
            /// REFERENCEDATE is object while the REFERENCE text further down is string, so the two
            /// halves of one reference come back in different forms and need different handling.
            /// </summary>
            public object REFERENCEDATE { get { return rEFERENCEDATEField; } set { rEFERENCEDATEField = value; } }
            public object BILLOFLADINGDATE { get { return bILLOFLADINGDATEField; } set { bILLOFLADINGDATEField = value; } }
            public object VATDEPOSITDATE { get { return vATDEPOSITDATEField; } set { vATDEPOSITDATEField = value; } }
            public object VATDOCUMENTDATE { get { return vATDOCUMENTDATEField; } set { vATDOCUMENTDATEField = value; } }
            public object VATCHALLANDATE { get { return vATCHALLANDATEField; } set { vATCHALLANDATEField = value; } }
            public object ECDATE { get { return eCDATEField; } set { eCDATEField = value; } }
            public object VATTDSDATE { get { return vATTDSDATEField; } set { vATTDSDATEField = value; } }
            public object VATPARTYTRANSRETURNDATE { get { return vATPARTYTRANSRETURNDATEField; } set { vATPARTYTRANSRETURNDATEField = value; } }
            /// <summary>
            /// Same rule as the other from/to pairs: each bound is stored on its own and no
            /// ordering between them is enforced.
            /// </summary>
            public object ADJFROMDATE { get { return aDJFROMDATEField; } set { aDJFROMDATEField = value; } }
            public object ADJTODATE { get { return aDJTODATEField; } set { aDJTODATEField = value; } }
            public object VATDDCHEQUEDATE { get { return vATDDCHEQUEDATEField; } set { vATDDCHEQUEDATEField = value; } }
            /// <summary>
            /// The tax payment period bounds follow the same unchecked pairing as the other from/to
            /// dates.
            /// </summary>
            public object TAXPAYPERIODFROMDATE { get { return tAXPAYPERIODFROMDATEField; } set { tAXPAYPERIODFROMDATEField = value; } }
            public object TAXPAYPERIODTODATE { get { return tAXPAYPERIODTODATEField; } set { tAXPAYPERIODTODATEField = value; } }
            public object STTAXCHALLANDATE { get { return sTTAXCHALLANDATEField; } set { sTTAXCHALLANDATEField = value; } }
            public object GSTCHALLANDATE { get { return gSTCHALLANDATEField; } set { gSTCHALLANDATEField = value; } }
            public object GSTCHALLANEXPIRYDATE { get { return gSTCHALLANEXPIRYDATEField; } set { gSTCHALLANEXPIRYDATEField = value; } }
            public object ADJPARTYINVOICEDATE { get { return aDJPARTYINVOICEDATEField; } set { aDJPARTYINVOICEDATEField = value; } }
            public object ADJPARTYPAYMENTDATE { get { return aDJPARTYPAYMENTDATEField; } set { aDJPARTYPAYMENTDATEField = value; } }
            public object PARTYORDERDATE { get { return pARTYORDERDATEField; } set { pARTYORDERDATEField = value; } }
            public object ADVANCERECEIPTDATE { get { return aDVANCERECEIPTDATEField; } set { aDVANCERECEIPTDATEField = value; } }
            public object REFUNDVOUCHERDATE { get { return rEFUNDVOUCHERDATEField; } set { rEFUNDVOUCHERDATEField = value; } }
            public object VATSUBMISSIONDATE { get { return vATSUBMISSIONDATEField; } set { vATSUBMISSIONDATEField = value; } }
            public object PARTYINVDATE { get { return pARTYINVDATEField; } set { pARTYINVDATEField = value; } }
            public object INSPDOCDATE { get { return iNSPDOCDATEField; } set { iNSPDOCDATEField = value; } }
            public object VATCANCINVDATE { get { return vATCANCINVDATEField; } set { vATCANCINVDATEField = value; } }
            public object VATGOODSRECEIPTDATE { get { return vATGOODSRECEIPTDATEField; } set { vATGOODSRECEIPTDATEField = value; } }
            public object VATCSTE1DATE { get { return vATCSTE1DATEField; } set { vATCSTE1DATEField = value; } }
            public object DISPATCHDATE { get { return dISPATCHDATEField; } set { dISPATCHDATEField = value; } }
            /// <summary>
            /// Last of the object-typed date members. An empty AUDITEDON element and a missing one
            /// may reach callers differently, since only a present element invokes the setter.
            /// </summary>
            public object AUDITEDON { get { return aUDITEDONField; } set { aUDITEDONField = value; } }
            /// <summary>
            /// GUID is kept as text rather than System.Guid, so a malformed identifier is stored as
            /// is and never fails deserialization. Callers that need a Guid value must parse it
            /// themselves and handle the failure case.
            /// </summary>
            public string GUID { get { return gUIDField; } set { gUIDField = value; } }
            /// <summary>
            /// This is the first of the string members. An empty element gives an empty string,
            /// while a missing element leaves the setter uncalled, so null and "" mean different
            /// things to a caller.
            /// </summary>
            public string STATENAME { get { return sTATENAMEField; } set { sTATENAMEField = value; } }
            public string GSTREGISTRATIONTYPE { get { return gSTREGISTRATIONTYPEField; } set { gSTREGISTRATIONTYPEField = value; } }
            public string VATDEALERTYPE { get { return vATDEALERTYPEField; } set { vATDEALERTYPEField = value; } }
            public object PRICELEVEL { get { return pRICELEVELField; } set { pRICELEVELField = value; } }
            public object TDSNATUREOFPAYMENT { get { return tDSNATUREOFPAYMENTField; } set { tDSNATUREOFPAYMENTField = value; } }
            public object AUTOCOSTLEVEL { get { return aUTOCOSTLEVELField; } set { aUTOCOSTLEVELField = value; } }
            public object NARRATION { get { return nARRATIONField; } set { nARRATIONField = value; } }
            public object REQUESTORRULE { get { return rEQUESTORRULEField; } set { rEQUESTORRULEField = value; } }
            public object ALTEREDBY { get { return aLTEREDBYField; } set { aLTEREDBYField = value; } }
            public string COUNTRYOFRESIDENCE { get { return cOUNTRYOFRESIDENCEField; } set { cOUNTRYOFRESIDENCEField = value; } }
            public object IMPORTEREXPORTERCODE { get { return iMPORTEREXPORTERCODEField; } set { iMPORTEREXPORTERCODEField = value; } }
            /// <summary>
            /// The party registration number is taken verbatim as a string; no length, character or
            /// checksum rule is applied in this code.
            /// </summary>
            public string PARTYGSTIN { get { return pARTYGSTINField; } set { pARTYGSTINField = value; } }
            public object NATUREOFSALES { get { return nATUREOFSALESField; } set { nATUREOFSALESField = value; } }
            public object EXCISENOTIFICATIONNO { get { return eXCISENOTIFICATIONNOField; } set { eXCISENOTIFICATIONNOField = value; } }
            public object LUTNUMBER { get { return lUTNUMBERField; } set { lUTNUMBERField = value; } }
            public object BONDNUMBER { get { return bONDNUMBERField; } set { bONDNUMBERField = value; } }
            public object AUTHORITYNAME { get { return aUTHORITYNAMEField; } set { aUTHORITYNAMEField = value; } }
            public object AUTHORITYADDRESS { get { return aUTHORITYADDRESSField; } set { aUTHORITYADDRESSField = value; } }
            public object TAXUNITNAME { get { return tAXUNITNAMEField; } set { tAXUNITNAMEField = value; } }
            public object EXCISEUNITNAME { get { return eXCISEUNITNAMEField; } set { eXCISEUNITNAMEField = value; } }
            public object CLASSNAME { get { return cLASSNAMEField; } set { cLASSNAMEField = value; } }
            public object POSCARDLEDGER { get { return pOSCARDLEDGERField; } set { pOSCARDLEDGERField = value; } }
            public object POSCASHLEDGER { get { return pOSCASHLEDGERField; } set { pOSCASHLEDGERField = value; } }
            public object POSGIFTLEDGER { get { return pOSGIFTLEDGERField; } set { pOSGIFTLEDGERField = value; } }
            public object POSCHEQUELEDGER { get { return pOSCHEQUELEDGERField; } set { pOSCHEQUELEDGERField = value; } }
            public object EXCISECLASSIFICATIONNAME { get { return eXCISECLASSIFICATIONNAMEField; } set { eXCISECLASSIFICATIONNAMEField = value; } }
            public object TDSSECTIONNO { get { return tDSSECTIONNOField; } set { tDSSECTIONNOField = value; } }
            public object TDSDEDNSTATUS { get { return tDSDEDNSTATUSField; } set { tDSDEDNSTATUSField = value; } }
            public object TAXBANKCHALLANNUMBER { get { return tAXBANKCHALLANNUMBERField; } set { tAXBANKCHALLANNUMBERField = value; } }
            public object TAXCHALLANBSRCODE { get { return tAXCHALLANBSRCODEField; } set { tAXCHALLANBSRCODEField = value; } }
            public object TAXCHEQUENUMBER { get { return tAXCHEQUENUMBERField; } set { tAXCHEQUENUMBERField = value; } }
            public object TAXBANKNAME { get { return tAXBANKNAMEField; } set { tAXBANKNAMEField = value; } }
            public object TAXBANKBRANCHNAME { get { return tAXBANKBRANCHNAMEField; } set { tAXBANKBRANCHNAMEField = value; } }
            /// <summary>
            /// PARTYNAME, PARTYLEDGERNAME and BASICBASEPARTYNAME are separate elements. Nothing
            /// here keeps them equal, so each reflects only its own element in the response.
            /// </summary>
            public string PARTYNAME { get { return pARTYNAMEField; } set { pARTYNAMEField = value; } }
            public string VOUCHERTYPENAME { get { return vOUCHERTYPENAMEField; } set { vOUCHERTYPENAMEField = value; } }
            /// <summary>
            /// REFERENCE is string while its date is object; see REFERENCEDATE above.
            /// </summary>
            public string REFERENCE { get { return rEFERENCEField; } set { rEFERENCEField = value; } }
            /// <summary>
            /// The voucher number is a string, so leading zeros and non-digit characters survive:
            /// "007" stays "007" and "A/12" is accepted. Making it numeric like DATE would drop the
            /// zeros and turn such values into deserialization failures.
            /// </summary>
            public string VOUCHERNUMBER { get { return vOUCHERNUMBERField; } set { vOUCHERNUMBERField = value; } }
            public string PARTYLEDGERNAME { get { return pARTYLEDGERNAMEField; } set { pARTYLEDGERNAMEField = value; } }
            public string BASICBASEPARTYNAME { get { return bASICBASEPARTYNAMEField; } set { bASICBASEPARTYNAMEField = value; } }
            /// <summary>
            /// From here object-typed members resume, with the same unparsed content and
            /// null-omission rules as the earlier object members.
            /// </summary>
            public object BASICVOUCHERCHEQUENAME { get { return bASICVOUCHERCHEQUENAMEField; } set { bASICVOUCHERCHEQUENAMEField = value; } }
            public object BASICVOUCHERCROSSCOMMENT { get { return bASICVOUCHERCROSSCOMMENTField; } set { bASICVOUCHERCROSSCOMMENTField = value; } }
            public object EXCHGCURRENCYNAME { get { return eXCHGCURRENCYNAMEField; } set { eXCHGCURRENCYNAMEField = value; } }
            public object SERIALMASTER { get { return sERIALMASTERField; } set { sERIALMASTERField = value; } }
            public object SERIALNUMBER { get { return sERIALNUMBERField; } set { sERIALNUMBERField = value; } }
            public object STATADJUSTMENTTYPE { get { return sTATADJUSTMENTTYPEField; } set { sTATADJUSTMENTTYPEField = value; } }
            public object STATPAYMENTTYPE { get { return sTATPAYMENTTYPEField; } set { sTATPAYMENTTYPEField = value; } }
            public object CONSIGNEEIECODE { get { return cONSIGNEEIECODEField; } set { cONSIGNEEIECODEField = value; } }
            public object SUPPLIERIECODE { get { return sUPPLIERIECODEField; } set { sUPPLIERIECODEField = value; } }
            public object ARESERIALMASTER { get { return aRESERIALMASTERField; } set { aRESERIALMASTERField = value; } }
            public object ARESERIALNUMBER { get { return aRESERIALNUMBERField; } set { aRESERIALNUMBERField = value; } }
            /// <summary>
            /// SUMAUTOVCHNUM is object despite its numeric-looking name, so any count it carries is
            /// not parsed here.
            /// </summary>
            public object SUMAUTOVCHNUM { get { return sUMAUTOVCHNUMField; } set { sUMAUTOVCHNUMField = value; } }
            public object TAXBANKACCOUNTNUMBER { get { return tAXBANKACCOUNTNUMBERField; } set { tAXBANKACCOUNTNUMBERField = value; } }
            public object CSTFORMISSUETYPE { get { return cSTFORMISSUETYPEField; } set { cSTFORMISSUETYPEField = value; } }
            public object CSTFORMISSUENUMBER { get { return cSTFORMISSUENUMBERField; } set { cSTFORMISSUENUMBERField = value; } }
            public object CSTFORMRECVTYPE { get { return cSTFORMRECVTYPEField; } set { cSTFORMRECVTYPEField = value; } }
            public object CSTFORMRECVNUMBER { get { return cSTFORMRECVNUMBERField; } set { cSTFORMRECVNUMBERField = value; } }
            public object CONSIGNEECSTNUMBER { get { return cONSIGNEECSTNUMBERField; } set { cONSIGNEECSTNUMBERField = value; } }
            public object BUYERSCSTNUMBER { get { return bUYERSCSTNUMBERField; } set { bUYERSCSTNUMBERField = value; } }
            public object CSTFORMISSUESERIESNUM { get { return cSTFORMISSUESERIESNUMField; } set { cSTFORMISSUESERIESNUMField = value; } }
            public object CSTFORMRECVSERIESNUM { get { return cSTFORMRECVSERIESNUMField; } set { cSTFORMRECVSERIESNUMField = value; } }
            public object EXCISETREASURYNUMBER { get { return eXCISETREASURYNUMBERField; } set { eXCISETREASURYNUMBERField = value; } }
            public object EXCISETREASURYNAME { get { return eXCISETREASURYNAMEField; } set { eXCISETREASURYNAMEField = value; } }
            public object CERTIFICATETYPE { get { return cERTIFICATETYPEField; } set { cERTIFICATETYPEField = value; } }
            public object CERTIFICATENUMBER { get { return cERTIFICATENUMBERField; } set { cERTIFICATENUMBERField = value; } }
            public object AREFORMTYPE { get { return aREFORMTYPEField; } set { aREFORMTYPEField = value; } }
            public object DESTINATIONTAXUNIT { get { return dESTINATIONTAXUNITField; } set { dESTINATIONTAXUNITField = value; } }
            /// <summary>
            /// FBTPAYMENTTYPE is one of the few string members among objects. Switching a member
            /// between string and object changes the runtime type callers receive, so every
            /// consumer of it has to change too.
            /// </summary>
            public string FBTPAYMENTTYPE { get { return fBTPAYMENTTYPEField; } set { fBTPAYMENTTYPEField = value; } }
            public object POSCARDNUMBER { get { return pOSCARDNUMBERField; } set { pOSCARDNUMBERField = value; } }
            public object POSCHEQUENUMBER { get { return pOSCHEQUENUMBERField; } set { pOSCHEQUENUMBERField = value; } }
            public object POSCHEQUEBANKNAME { get { return pOSCHEQUEBANKNAMEField; } set { pOSCHEQUEBANKNAMEField = value; } }
            public object TAXADJUSTMENT { get { return tAXADJUSTMENTField; } set { tAXADJUSTMENTField = value; } }
            public object CHALLANTYPE { get { return cHALLANTYPEField; } set { cHALLANTYPEField = value; } }
            public object CHEQUEDEPOSITORNAME { get { return cHEQUEDEPOSITORNAMEField; } set { cHEQUEDEPOSITORNAMEField = value; } }
            public object EXCISENOTIFICATIONSERIALNO { get { return eXCISENOTIFICATIONSERIALNOField; } set { eXCISENOTIFICATIONSERIALNOField = value; } }
            /// <summary>
            /// PERSISTEDVIEW is string, so its value comes back as plain text that callers can
            /// compare directly, while the surrounding members still need a runtime type check.
            /// </summary>
            public string PERSISTEDVIEW { get { return pERSISTEDVIEWField; } set { pERSISTEDVIEWField = value; } }
            public object EXCISETARIFFTYPE { get { return eXCISETARIFFTYPEField; } set { eXCISETARIFFTYPEField = value; } }
            public object CONSIGNEELBTREGNNO { get { return cONSIGNEELBTREGNNOField; } set { cONSIGNEELBTREGNNOField = value; } }
            public object CONSIGNEELBTZONE { get { return cONSIGNEELBTZONEField; } set { cONSIGNEELBTZONEField = value; } }
            public object SUPPLIERLBTREGNNO { get { return sUPPLIERLBTREGNNOField; } set { sUPPLIERLBTREGNNOField = value; } }
            public object SUPPLIERLBTZONE { get { return sUPPLIERLBTZONEField; } set { sUPPLIERLBTZONEField = value; } }
            public object LBTMAPPEDCATEGORY { get { return lBTMAPPEDCATEGORYField; } set { lBTMAPPEDCATEGORYField = value; } }
            public object LBTMAPPEDZONE { get { return lBTMAPPEDZONEField; } set { lBTMAPPEDZONEField = value; } }
            public object LBTNATUREOFLIABILITY { get { return lBTNATUREOFLIABILITYField; } set { lBTNATUREOFLIABILITYField = value; } }
            public object CASHPARTYPAN { get { return cASHPARTYPANField; } set { cASHPARTYPANField = value; } }
            public object CASHPARTYDEDTYPE { get { return cASHPARTYDEDTYPEField; } set { cASHPARTYDEDTYPEField = value; } }
            public object VCHTAXTYPE { get { return vCHTAXTYPEField; } set { vCHTAXTYPEField = value; } }
            public object PURPOSEOFPURCHASE { get { return pURPOSEOFPURCHASEField; } set { pURPOSEOFPURCHASEField = value; } }
            public object POINTOFTRANSACTION { get { return pOINTOFTRANSACTIONField; } set { pOINTOFTRANSACTIONField = value; } }
            public object TRANSPORTERNAME { get { return tRANSPORTERNAMEField; } set { tRANSPORTERNAMEField = value; } }
            public object TRANSPORTMODE { get { return tRANSPORTMODEField; } set { tRANSPORTMODEField = value; } }
            public object AGGREMENTORDERNO { get { return aGGREMENTORDERNOField; } set { aGGREMENTORDERNOField = value; } }
            public object FOREIGNSELLERNAME { get { return fOREIGNSELLERNAMEField; } set { fOREIGNSELLERNAMEField = value; } }
            public object EXPORTERCOUNTRY { get { return eXPORTERCOUNTRYField; } set { eXPORTERCOUNTRYField = value; } }
            public object BILLOFENTRYNO { get { return bILLOFENTRYNOField; } set { bILLOFENTRYNOField = value; } }
            public object GOODSVEHICLENUMBER { get { return gOODSVEHICLENUMBERField; } set { gOODSVEHICLENUMBERField = value; } }
            public object SHIPNAME { get { return sHIPNAMEField; } set { sHIPNAMEField = value; } }
            public object SHIPAGENTNAME { get { return sHIPAGENTNAMEField; } set { sHIPAGENTNAMEField = value; } }
            public object CLEARINGAGENTNAME { get { return cLEARINGAGENTNAMEField; } set { cLEARINGAGENTNAMEField = value; } }
            public object LORRYRECPTNO { get { return lORRYRECPTNOField; } set { lORRYRECPTNOField = value; } }
            public object CARRIERNAME { get { return cARRIERNAMEField; } set { cARRIERNAMEField = value; } }
            public object CREDITLETTERREF { get { return cREDITLETTERREFField; } set { cREDITLETTERREFField = value; } }
            public object AIRWAYBILLNO { get { return aIRWAYBILLNOField; } set { aIRWAYBILLNOField = value; } }
            public object SHIPPINGBILLNO { get { return sHIPPINGBILLNOField; } set { sHIPPINGBILLNOField = value; } }
            public object FWDAGENTNAME { get { return fWDAGENTNAMEField; } set { fWDAGENTNAMEField = value; } }
            public object VATORDERNO { get { return vATORDERNOField; } set { vATORDERNOField = value; } }
            public object VATSELLERTIN { get { return vATSELLERTINField; } set { vATSELLERTINField = value; } }
            public object TRANSSOURCEPLACE { get { return tRANSSOURCEPLACEField; } set { tRANSSOURCEPLACEField = value; } }
            public object TRANSCATEGORY { get { return tRANSCATEGORYField; } set { tRANSCATEGORYField = value; } }
            public object VATDOCUMENTTYPE { get { return vATDOCUMENTTYPEField; } set { vATDOCUMENTTYPEField = value; } }
            /// <summary>
            /// VATTRANSBILLQTY is object, so a quantity is not parsed as a number; totals built
            /// from it depend on the caller's own conversion and its handling of empty or
            /// non-numeric content.
            /// </summary>
            public object VATTRANSBILLQTY { get { return vATTRANSBILLQTYField; } set { vATTRANSBILLQTYField = value; } }
            public object VATTRANSBILLNO { get { return vATTRANSBILLNOField; } set { vATTRANSBILLNOField = value; } }
            public object BILLOFLADINGNO { get { return bILLOFLADINGNOField; } set { bILLOFLADINGNOField = value; } }
            public object VATPAIDAGAINST { get { return vATPAIDAGAINSTField; } set { vATPAIDAGAINSTField = value; } }
            public object VATBANKNAME { get { return vATBANKNAMEField; } set { vATBANKNAMEField = value; } }
            public object VATBANKBRANCH { get { return vATBANKBRANCHField; } set { vATBANKBRANCHField = value; } }
            public object VATDDCHEQUENO { get { return vATDDCHEQUENOField; } set { vATDDCHEQUENOField = value; } }
            public object VATADJUSTMENTTYPE { get { return vATADJUSTMENTTYPEField; } set { vATADJUSTMENTTYPEField = value; } }
            public object VATFORMSTATUS { get { return vATFORMSTATUSField; } set { vATFORMSTATUSField = value; } }
            public object VATDOCUMENTNUMBER { get { return vATDOCUMENTNUMBERField; } set { vATDOCUMENTNUMBERField = value; } }
            public object VATSOURCESTATE { get { return vATSOURCESTATEField; } set { vATSOURCESTATEField = value; } }
            public object VATDESTINATIONSTATE { get { return vATDESTINATIONSTATEField; } set { vATDESTINATIONSTATEField = value; } }
            public object VATDESTINATIONPLACE { get { return vATDESTINATIONPLACEField; } set { vATDESTINATIONPLACEField = value; } }
            public object VATPARTYORGTYPE { get { return vATPARTYORGTYPEField; } set { vATPARTYORGTYPEField = value; } }
            /// <summary>
            /// Last of the flat members. Each is bound only by its exact property name and type, so
            /// adding a member here means choosing its type by how much parsing and failure the
            /// response can tolerate.
            /// </summary>
            public object VATPARTYTYPE { get { return vATPARTYTYPEField; } set { vATPARTYTYPEField = value; } }
        }
    }
}
