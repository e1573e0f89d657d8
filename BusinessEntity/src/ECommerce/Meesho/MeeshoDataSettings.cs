/*
 * Groups the GST ledger settings, settings and field mappings with a file name and folder name;
 * each list stays null until it is assigned.
 */
using System.Collections.Generic;

namespace BusinessEntity.ECommerce.Meesho
{
    public class MeeshoDataSettings
    {
        public List<MeeshoGstLedgerSettings> MeeshoGstLedgerSettingsList { get; set; }
        public List<MeeshoSettings> MeeshoSettingsList { get; set; }
        public string MeeshoFileName { get; set; }
        public string MeeshoFolderName { get; set; }
        public List<MeeshoFieldMapping> MeeshoFieldMappingList { get; set; }
    }
}
