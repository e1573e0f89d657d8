/*
 * Declares storage for purchase template settings paired with their GST ledger settings, with add,
 * read and delete operations.
 */
using System.Collections.Generic;
using BusinessEntity.PurchaseTemplate;

namespace LocalDbDataLayer.Interface.PurchaseTemplate
{
    /// <summary>
    /// Contract for one company's stored purchase template settings.
    /// </summary>
    public interface IPurchaseTemplateSettingDl
    {
        /// <summary>
        /// Both lists arrive in one call with the user name, but they come back through two
        /// separate getters.
        /// </summary>
        void AddPurchaseTemplateSettings(List<PurchaseTemplateSettings> purchaseTemplateSettingsList, List<PurchaseTemplateGstLedgerSettings> purchaseTemplateGstLedgerSettingsList, string userName);

        void DeletePurchaseTemplateSettings();

        List<PurchaseTemplateGstLedgerSettings> GetPurchaseTemplateGstLedgerSettings();

        List<PurchaseTemplateSettings> GetPurchaseTemplateSettings();
    }
}
