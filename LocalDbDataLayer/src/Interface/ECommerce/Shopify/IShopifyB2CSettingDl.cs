/*
 * Declares storage for B2C settings and their GST ledger settings; one call saves both lists under
 * a user name, and two getters return them separately.
 */
using System.Collections.Generic;
using BusinessEntity.ECommerce.Shopify;

namespace LocalDbDataLayer.Interface.ECommerce.Shopify
{
    /// <summary>
    /// Contract for one company's stored Shopify B2C settings.
    /// </summary>
    public interface IShopifyB2CSettingDl
    {
        void AddShopifyB2CSettings(List<ShopifySettings> ShopifySettings, List<ShopifyGstLedgerSettings> ShopifyGstLedgerSettings, string userName);

        List<ShopifySettings> GetShopifyB2CSettings();

        List<ShopifyGstLedgerSettings> GetShopifyB2CGstLedgerSettings();

        /// <summary>
        /// Takes no key or filter, so a caller cannot choose which stored entries it affects.
        /// </summary>
        void DeleteShopifyB2CSettings();
    }
}
