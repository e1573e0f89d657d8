using System;

namespace BusinessEntity.GSTR2B
{
    /// <summary>
    /// One row per state, naming the purchase ledger to use for each fixed tax-rate slab.
    /// </summary>
    public class GSTR2BPurchaseLedgerSetting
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
