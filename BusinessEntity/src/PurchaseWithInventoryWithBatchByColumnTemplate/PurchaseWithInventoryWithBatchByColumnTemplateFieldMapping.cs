/*
 * Pairs a PririRa column name with a column name from the
 * purchase-with-inventory-with-batch-by-column template and adds audit fields.
 */
using System;

namespace BusinessEntity.PurchaseWithInventoryWithBatchByColumnTemplate
{
    public class PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping
    {
        public string PririRaColumnName { get; set; }
        public string PurchaseWithInventoryWithBatchByColumnTemplateColumnName { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping() { }
        /// <summary>
        /// Only the two names are set here, so CreatedBy stays null and CreatedDate stays
        /// DateTime.MinValue until a caller fills them.
        /// </summary>
        public PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping(string pririRaColumnName, string purchaseWithInventoryWithBatchByColumnTemplateColumnName)
        {
            PririRaColumnName = pririRaColumnName;
            PurchaseWithInventoryWithBatchByColumnTemplateColumnName = purchaseWithInventoryWithBatchByColumnTemplateColumnName;
        }
    }
}
