/*
 * Groups the GST ledger settings, settings and field mappings with a file name and folder name;
 * each list stays null until it is assigned.
 */
using System.Collections.Generic;

namespace BusinessEntity.ECommerce.Flipkart
{
    public class FlipkartDataSettings
    {
        public List<FlipkartGstLedgerSettings> FlipkartGstLedgerSettingsList { get; set; }
        public List<FlipkartSettings> FlipkartSettingsList { get; set; }
        public string FlipkartFileName { get; set; }
        public string FlipkartFolderName { get; set; }
        public List<FlipkartFieldMapping> FlipkartFieldMappingList { get; set; }
    }
}
