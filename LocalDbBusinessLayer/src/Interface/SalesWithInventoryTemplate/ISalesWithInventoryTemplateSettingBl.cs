/*
 * Declares a contract that adds sales-with-inventory template settings and GST ledger settings in
 * one call, while separate getters return each list and one delete takes no arguments.
 */
using System.Collections.Generic;
using BusinessEntity.SalesWithInventoryTemplate;

namespace LocalDbBusinessLayer.Interface.SalesWithInventoryTemplate
{
    public interface ISalesWithInventoryTemplateSettingBl
    {
        /// <summary>
        /// The two lists and one user name travel together, so a caller must have both kinds ready
        /// before adding.
        /// </summary>
        void AddSalesWithInventoryTemplateSettings(List<SalesWithInventoryTemplateSettings> SalesWithInventoryTemplateSettings,
                                    List<SalesWithInventoryTemplateGstLedgerSettings> SalesWithInventoryTemplateGstLedgerSettings,
                                    string userName);
        List<SalesWithInventoryTemplateSettings> GetSalesWithInventoryTemplateSettings();
        List<SalesWithInventoryTemplateGstLedgerSettings> GetSalesWithInventoryTemplateGstLedgerSettings();
        void DeleteSalesWithInventoryTemplateSettings();
    }
}
