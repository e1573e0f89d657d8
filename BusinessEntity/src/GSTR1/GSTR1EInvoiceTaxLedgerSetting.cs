/*
 * Holds GSTR1 e-invoice tax ledger names for one TaxType as five Rate…Pct strings and a Cess
 * string. CreatedBy and CreatedDate serve as audit fields.
 */
using System;

namespace BusinessEntity.GSTR1
{
    public class GSTR1EInvoiceTaxLedgerSetting
    {
        public string TaxType { get; set; }
        public string Rate3Pct { get; set; }
        public string Rate5Pct { get; set; }
        public string Rate12Pct { get; set; }
        public string Rate18Pct { get; set; }
        public string Rate28Pct { get; set; }
        public string Cess { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
