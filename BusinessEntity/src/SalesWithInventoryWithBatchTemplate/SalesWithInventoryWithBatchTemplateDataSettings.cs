/*
 * Gathers the inputs of one batch-template sales import into a single object: GST ledger settings,
 * template settings, column field mappings, the source file name, the loaded rows as a DataTable,
 * and whether inventory is included.
 */
using System.Collections.Generic;

namespace BusinessEntity.SalesWithInventoryWithBatchTemplate
{
    public class SalesWithInventoryWithBatchTemplateDataSettings
    {
        public List<SalesWithInventoryWithBatchTemplateGstLedgerSettings> SalesWithInventoryWithBatchTemplateGstLedgerSettingsList { get; set; }
        public List<SalesWithInventoryWithBatchTemplateSettings> SalesWithInventoryWithBatchTemplateSettingsList { get; set; }
        public string SalesWithInventoryWithBatchTemplateFileName { get; set; }
        public List<SalesWithInventoryWithBatchTemplateFieldMapping> SalesWithInventoryWithBatchTemplateFieldMappingList { get; set; }
        public System.Data.DataTable SalesWithInventoryWithBatchTemplateDataTable { get; set; }
        /// <summary>
        /// Defaults to false when not set.
        /// </summary>
        public bool SalesWithInventoryWithBatchTemplateWithInventory { get; set; }
    }

    

}
