using System.Collections.Generic;
using System.Data;

namespace BusinessEntity.SalesWithInventoryTemplate
{
    /// <summary>
    /// Groups what one import uses: ledger and template settings, column mappings and the loaded
    /// rows. The lists and the table start null.
    /// </summary>
    public class SalesWithInventoryTemplateDataSettings
    {
        public List<SalesWithInventoryTemplateGstLedgerSettings> SalesWithInventoryTemplateGstLedgerSettingsList { get; set; }
        public List<SalesWithInventoryTemplateSettings> SalesWithInventoryTemplateSettingsList { get; set; }
        public List<SalesWithInventoryTemplateFieldMapping> SalesWithInventoryTemplateFieldMappingList { get; set; }
        public DataTable SalesWithInventoryTemplateDataTable { get; set; }
        public bool SalesWithInventoryTemplateWithInventory { get; set; }
    }
}
