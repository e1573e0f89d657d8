/*
 * Pairs a PririRa column name with a Shopify column name and adds audit fields.
 */
using System;

namespace BusinessEntity.ECommerce.Shopify
{
    public class ShopifyFieldMapping
    {
        public string PririRaColumnName { get; set; }
        public string ShopifyColumnName { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public ShopifyFieldMapping() { }
        public ShopifyFieldMapping(string pririRaColumnName, string ShopifyColumnName)
        {
            PririRaColumnName = pririRaColumnName;
            // The parameter has the same name as the property, so the this. prefix is what makes
            // the value reach the property.
            this.ShopifyColumnName = ShopifyColumnName;
        }
    }
}
