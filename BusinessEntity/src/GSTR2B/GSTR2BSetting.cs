using System.Collections.Generic;

namespace BusinessEntity.GSTR2B
{
    /// <summary>
    /// The GSTR-2B file and its ledger settings. Both lists start empty.
    /// </summary>
    public class GSTR2BSetting
    {
        public GSTR2BSetting()
        {
            Gstr2BPurchaseLedgerSettings = new List<GSTR2BPurchaseLedgerSetting>();
            Gstr2BTaxLedgerSettings = new List<GSTR2BTaxLedgerSetting>();
        }
        public string GSTR2BFilePath { get; set; }
        public List<GSTR2BPurchaseLedgerSetting> Gstr2BPurchaseLedgerSettings { get; set; }
        public List<GSTR2BTaxLedgerSetting> Gstr2BTaxLedgerSettings { get; set; }
    }
}
