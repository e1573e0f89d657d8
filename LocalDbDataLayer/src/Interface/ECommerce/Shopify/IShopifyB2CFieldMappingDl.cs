using System.Collections.Generic;
using BusinessEntity.ECommerce.Shopify;

namespace LocalDbDataLayer.Interface.ECommerce.Shopify
{
    /// <summary>
    /// Contract for one company's stored Shopify B2C field mappings.
    /// </summary>
    public interface IShopifyB2CFieldMappingDl
    {
        void AddShopifyB2CFieldMapping(List<ShopifyFieldMapping> ShopifyFieldMappings, string userName);

        void DeleteShopifyB2CFieldMappings();

        List<ShopifyFieldMapping> GetShopifyB2CFieldMappings();
    }
}
