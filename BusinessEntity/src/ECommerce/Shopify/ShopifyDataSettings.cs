/*
 * Bundles the inputs for a Shopify run: ledger and option lists, a file and folder name, and
 * column mappings. No list is created here, so each is null until a caller assigns it.
 */
using System.Collections.Generic;

namespace BusinessEntity.ECommerce.Shopify
{
    public class ShopifyDataSettings
    {
        public List<ShopifyGstLedgerSettings> ShopifyGstLedgerSettingsList { get; set; }
        public List<ShopifySettings> ShopifySettingsList { get; set; }
        public string ShopifyFileName { get; set; }
        public string ShopifyFolderName { get; set; }
        public List<ShopifyFieldMapping> ShopifyFieldMappingList { get; set; }
    }
}
