/*
 * Pairs a PririRa column name with a purchase-by-column template column name and adds audit
 * fields.
 */
using System;

namespace BusinessEntity.PurchaseByColumnTemplate
{
    public class PurchaseByColumnTemplateFieldMapping
    {
        public string PririRaColumnName { get; set; }
        public string PurchaseByColumnTemplateColumnName { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public PurchaseByColumnTemplateFieldMapping() { }
        /// <summary>
        /// The second parameter is named purchaseTemplateColumnName, but it fills
        /// PurchaseByColumnTemplateColumnName. Only the two names are set.
        /// </summary>
        public PurchaseByColumnTemplateFieldMapping(string pririRaColumnName, string purchaseTemplateColumnName)
        {
            PririRaColumnName = pririRaColumnName;
            PurchaseByColumnTemplateColumnName = purchaseTemplateColumnName;
        }
    }
}
