/*
 * Declares storage for purchase-with-inventory template settings paired with their GST ledger
 * settings, with add, read and delete operations.
 */
using System.Collections.Generic;
using BusinessEntity.PurchaseWithInventoryTemplate;

namespace LocalDbDataLayer.Interface.PurchaseWithInventoryTemplate
{
    /// <summary>
    /// Contract for one company's stored purchase with inventory template settings.
    /// </summary>
    public interface IPurchaseWithInventoryTemplateSettingDl
    {
        /// <summary>
        /// Both lists arrive in one call with the user name, but they come back through two
        /// separate getters.
        /// </summary>
        void AddPurchaseWithInventoryTemplateSettings(List<PurchaseWithInventoryTemplateSettings> PurchaseWithInventoryTemplateSettingsList, List<PurchaseWithInventoryTemplateGstLedgerSettings> PurchaseWithInventoryTemplateGstLedgerSettingsList, string userName);

        /// <summary>
        /// Takes no key or filter, so a caller cannot choose which stored entries it affects.
        /// </summary>
        void DeletePurchaseWithInventoryTemplateSettings();

        List<PurchaseWithInventoryTemplateGstLedgerSettings> GetPurchaseWithInventoryTemplateGstLedgerSettings();

        List<PurchaseWithInventoryTemplateSettings> GetPurchaseWithInventoryTemplateSettings();
    }
}
