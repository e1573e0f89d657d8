/*
 * Bundles the inputs for a purchase template run: ledger and option lists, a file name, column
 * mappings and a DataTable.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace BusinessEntity.PurchaseTemplate
{
    public class PurchaseTemplateDataSettings
    {
        public List<PurchaseTemplateGstLedgerSettings> PurchaseTemplateGstLedgerSettingsList { get; set; }
        public List<PurchaseTemplateSettings> PurchaseTemplateSettingsList { get; set; }
        public string PurchaseTemplateFileName { get; set; }
        public List<PurchaseTemplateFieldMapping> PurchaseTemplateFieldMappingList { get; set; }
        /// <summary>
        /// The DataTable travels with the settings and stays null until assigned, like the lists.
        /// </summary>
        public DataTable PurchaseTemplateDataTable { get; set; }
        /// <summary>
        /// This Boolean starts false until a caller sets it.
        /// </summary>
        public Boolean PurchaseTemplateWithInventory { get; set; }
    }
}
