/*
 * Holds one state's GSTR2A purchase ledger names as six Purchase…Pct strings. CreatedBy and
 * CreatedDate serve as audit fields, and CreatedDate stays DateTime.MinValue until set.
 */
using System;

namespace BusinessEntity.GSTR2A
{
    public class GSTR2APurchaseLedgerSetting
    {
        public string State { get; set; }
        public string Purchase0Pct { get; set; }
        public string Purchase3Pct { get; set; }
        public string Purchase5Pct { get; set; }
        public string Purchase12Pct { get; set; }
        public string Purchase18Pct { get; set; }
        public string Purchase28Pct { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
