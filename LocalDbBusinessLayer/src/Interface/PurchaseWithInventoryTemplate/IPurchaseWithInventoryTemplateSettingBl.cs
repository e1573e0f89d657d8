/*
 * Declares a contract that stores general purchase template settings and their GST ledger settings
 * together in one call, but reads each kind back through its own getter, with one parameterless
 * delete.
 */
using System.Collections.Generic;
using BusinessEntity.PurchaseWithInventoryTemplate;

namespace LocalDbBusinessLayer.Interface.PurchaseWithInventoryTemplate
{
    public interface IPurchaseWithInventoryTemplateSettingBl
    {
        /// <summary>
        /// Both lists arrive with a single user name, so one caller identity covers the whole batch
        /// of both kinds.
        /// </summary>
        void AddPurchaseWithInventoryTemplateSettings(
                                   List<PurchaseWithInventoryTemplateSettings> PurchaseWithInventoryTemplateSettings,
                                   List<PurchaseWithInventoryTemplateGstLedgerSettings> PurchaseWithInventoryTemplateGstLedgerSettings,
                                   string userName);
        List<PurchaseWithInventoryTemplateSettings> GetPurchaseWithInventoryTemplateSettings();
        List<PurchaseWithInventoryTemplateGstLedgerSettings> GetPurchaseWithInventoryTemplateGstLedgerSettings();
        void DeletePurchaseWithInventoryTemplateSettings();
    }
}
