/*
 * Pairs a PririRa column name with a column name from the purchase-with-inventory-by-column
 * template and adds audit fields.
 */
using System;

namespace BusinessEntity.PurchaseWithInventoryByColumnTemplate
{
    public class PurchaseWithInventoryByColumnTemplateFieldMapping
    {
        public string PririRaColumnName { get; set; }
        public string PurchaseWithInventoryByColumnTemplateColumnName { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public PurchaseWithInventoryByColumnTemplateFieldMapping() { }
        /// <summary>
        /// Only the two names are set here, so CreatedBy stays null and CreatedDate stays
        /// DateTime.MinValue.
        /// </summary>
        public PurchaseWithInventoryByColumnTemplateFieldMapping(string pririRaColumnName, string purchaseWithInventoryByColumnTemplateColumnName)
        {
            PririRaColumnName = pririRaColumnName;
            PurchaseWithInventoryByColumnTemplateColumnName = purchaseWithInventoryByColumnTemplateColumnName;
        }
    }
}
