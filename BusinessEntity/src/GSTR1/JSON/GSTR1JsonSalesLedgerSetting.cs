/*
 * Holds one state's GSTR1 JSON sales ledger names as six Sales…Pct strings. CreatedBy and
 * CreatedDate serve as audit fields, and CreatedDate stays DateTime.MinValue until set.
 */
using System;

namespace BusinessEntity.GSTR1.JSON
{
    public class GSTR1JsonSalesLedgerSetting
    {
        public string State { get; set; }
        public string Sales0Pct { get; set; }
        public string Sales3Pct { get; set; }
        public string Sales5Pct { get; set; }
        public string Sales12Pct { get; set; }
        public string Sales18Pct { get; set; }
        public string Sales28Pct { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
