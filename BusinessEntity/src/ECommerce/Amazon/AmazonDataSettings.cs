/*
 * Groups the GST ledger settings, settings and field mappings with a file name and folder name;
 * each list stays null until it is assigned.
 */
using System.Collections.Generic;

namespace BusinessEntity.ECommerce.Amazon
{
    public class AmazonDataSettings
    {
        public List<AmazonGstLedgerSettings> AmazonGstLedgerSettingsList { get; set; }
        public List<AmazonSettings> AmazonSettingsList { get; set; }
        public string AmazonFileName { get; set; }
        public string AmazonFolderName { get; set; }
        public List<AmazonFieldMapping> AmazonFieldMappingList { get; set; }
    }
}
