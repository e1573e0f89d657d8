/*
 * Pairs a PririRa column name with a column name from the purchase-with-inventory template and
 * adds audit fields.
 */
using System;

namespace BusinessEntity.PurchaseWithInventoryTemplate
{
    public class PurchaseWithInventoryTemplateFieldMapping
    {
        public string PririRaColumnName { get; set; }
        public string PurchaseWithInventoryTemplateColumnName { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public PurchaseWithInventoryTemplateFieldMapping() { }
        public PurchaseWithInventoryTemplateFieldMapping(string pririRaColumnName, string PurchaseWithInventoryTemplateColumnName)
        {
            PririRaColumnName = pririRaColumnName;
            // The parameter has the same name as the property, so the this. prefix is what makes
            // the value reach the property and not the parameter.
            this.PurchaseWithInventoryTemplateColumnName = PurchaseWithInventoryTemplateColumnName;
        }
    }
}
