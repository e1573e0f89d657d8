/*
 * Bundles the inputs for a purchase-with-inventory template run: ledger and option lists, a file
 * name, column mappings and a DataTable.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace BusinessEntity.PurchaseWithInventoryTemplate
{
    public class PurchaseWithInventoryTemplateDataSettings
    {
        public List<PurchaseWithInventoryTemplateGstLedgerSettings> PurchaseWithInventoryTemplateGstLedgerSettingsList { get; set; }
        public List<PurchaseWithInventoryTemplateSettings> PurchaseWithInventoryTemplateSettingsList { get; set; }
        public string PurchaseWithInventoryTemplateFileName { get; set; }
        public List<PurchaseWithInventoryTemplateFieldMapping> PurchaseWithInventoryTemplateFieldMappingList { get; set; }
        /// <summary>
        /// The DataTable travels with the settings and stays null until assigned, like the lists.
        /// </summary>
        public DataTable PurchaseWithInventoryTemplateDataTable { get; set; }
        /// <summary>
        /// This Boolean starts false until a caller sets it, even though the type is already the
        /// with-inventory variant.
        /// </summary>
        public Boolean PurchaseWithInventoryTemplateWithInventory { get; set; }
    }
}
