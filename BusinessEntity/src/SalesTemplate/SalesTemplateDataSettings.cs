using System.Collections.Generic;
using System.Data;

namespace BusinessEntity.SalesTemplate
{
    /// <summary>
    /// Groups what one import uses: ledger and template settings, column mappings and the loaded
    /// rows. The lists and the table start null.
    /// </summary>
    public class SalesTemplateDataSettings
    {
        public List<SalesTemplateGstLedgerSettings> SalesTemplateGstLedgerSettingsList { get; set; }
        public List<SalesTemplateSettings> SalesTemplateSettingsList { get; set; }
        public List<SalesTemplateFieldMapping> SalesTemplateFieldMappingList { get; set; }
        public DataTable SalesTemplateDataTable { get; set; }
        public bool SalesTemplateWithInventory { get; set; }
    }
}
