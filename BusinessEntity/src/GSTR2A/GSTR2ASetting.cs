/*
 * Gathers the GSTR2A file path together with its purchase ledger rows and tax ledger rows.
 */
using System.Collections.Generic;

namespace BusinessEntity.GSTR2A
{
    public class GSTR2ASetting
    {
        /// <summary>
        /// Both lists start empty instead of null, so callers can add to them or loop over them at
        /// once. The path stays null until it is set.
        /// </summary>
        public GSTR2ASetting()
        {
            Gstr2APurchaseLedgerSettings = new List<GSTR2APurchaseLedgerSetting>();
            Gstr2ATaxLedgerSettings = new List<GSTR2ATaxLedgerSetting>();
        }
        public string GSTR2AFilePath { get; set; }
        public List<GSTR2APurchaseLedgerSetting> Gstr2APurchaseLedgerSettings { get; set; }
        public List<GSTR2ATaxLedgerSetting> Gstr2ATaxLedgerSettings { get; set; }
    }
}
