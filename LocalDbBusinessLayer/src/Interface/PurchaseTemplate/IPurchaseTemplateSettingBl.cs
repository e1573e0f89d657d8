/*
 * Stores purchase template settings and their GST ledger settings: one call saves both lists, each
 * list is read back through its own getter, and the only delete method takes no arguments.
 */
using System.Collections.Generic;
using BusinessEntity.PurchaseTemplate;

namespace LocalDbBusinessLayer.Interface.PurchaseTemplate
{
    /// <summary>
    /// Contract for one company's stored purchase template settings.
    /// </summary>
    public interface IPurchaseTemplateSettingBl
    {
        void AddPurchaseTemplateSettings(List<PurchaseTemplateSettings> purchaseTemplateSettingsList, List<PurchaseTemplateGstLedgerSettings> purchaseTemplateGstLedgerSettingsList, string userName);

        void DeletePurchaseTemplateSettings();

        List<PurchaseTemplateGstLedgerSettings> GetPurchaseTemplateGstLedgerSettings();

        List<PurchaseTemplateSettings> GetPurchaseTemplateSettings();
    }
}
