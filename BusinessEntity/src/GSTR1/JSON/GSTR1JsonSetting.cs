/*
 * Gathers the GSTR1 JSON file path together with its sales ledger rows and tax ledger rows.
 */
using System.Collections.Generic;

namespace BusinessEntity.GSTR1.JSON
{
    public class GSTR1JsonSetting
    {
        /// <summary>
        /// Both lists start empty instead of null, so callers can add to them or loop over them at
        /// once. The path stays null until it is set.
        /// </summary>
        public GSTR1JsonSetting()
        {
            Gstr1JsonSalesLedgerSettings = new List<GSTR1JsonSalesLedgerSetting>();
            Gstr1JsonTaxLedgerSettings = new List<GSTR1JsonTaxLedgerSetting>();
        }
        public string GSTR1JsonFilePath { get; set; }
        public List<GSTR1JsonSalesLedgerSetting> Gstr1JsonSalesLedgerSettings { get; set; }
        public List<GSTR1JsonTaxLedgerSetting> Gstr1JsonTaxLedgerSettings { get; set; }
    }
}
