/*
 * Stores Shopify B2C settings together with their GST ledger settings: one call saves both lists,
 * and each list comes back through its own getter.
 */
using System.Collections.Generic;
using BusinessEntity.ECommerce.Shopify;

namespace LocalDbBusinessLayer.Interface.ECommerce.Shopify
{
    /// <summary>
    /// Contract for one company's stored Shopify B2C settings.
    /// </summary>
    public interface IShopifyB2CSettingBl
    {
        void AddShopifyB2CSettings(List<ShopifySettings> ShopifySettings, List<ShopifyGstLedgerSettings> ShopifyGstLedgerSettings, string userName);

        void DeleteShopifyB2CSettings();

        List<ShopifySettings> GetShopifyB2CSettings();

        List<ShopifyGstLedgerSettings> GetShopifyB2CGstLedgerSettings();
    }
}
