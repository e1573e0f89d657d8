/*
 * Groups the sales-return GST ledger settings, settings and field mappings with a file name and
 * folder name; each list starts as null.
 */
using System.Collections.Generic;

namespace BusinessEntity.ECommerce.Jio
{
    public class JioSalesReturnDataSettings
    {
        public List<JioSalesReturnGstLedgerSettings> JioSalesReturnGstLedgerSettingsList { get; set; }
        public List<JioSalesReturnSettings> JioSalesReturnSettingsList { get; set; }
        /// <summary>
        /// These two properties have the same names as in JioDataSettings.
        /// </summary>
        public string JioFileName { get; set; }
        public string JioFolderName { get; set; }
        public List<JioSalesReturnFieldMapping> JioSalesReturnFieldMappingList { get; set; }
    }
}
