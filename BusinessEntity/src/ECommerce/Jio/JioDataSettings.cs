/*
 * Groups the GST ledger settings, settings and field mappings with a file name and folder name;
 * each list starts as null.
 */
using System.Collections.Generic;

namespace BusinessEntity.ECommerce.Jio
{
    public class JioDataSettings
    {
        public List<JioGstLedgerSettings> JioGstLedgerSettingsList { get; set; }
        public List<JioSettings> JioSettingsList { get; set; }
        public string JioFileName { get; set; }
        public string JioFolderName { get; set; }
        public List<JioFieldMapping> JioFieldMappingList { get; set; }
    }
}
