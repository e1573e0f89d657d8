/*
 * Declares a contract that adds batch sales template settings and their GST ledger settings in a
 * single call, then exposes each list through its own getter and clears them with one
 * parameterless delete.
 */
using System.Collections.Generic;
using BusinessEntity.SalesWithInventoryWithBatchTemplate;

namespace LocalDbBusinessLayer.Interface.SalesWithInventoryWithBatchTemplate
{
    public interface ISalesWithInventoryWithBatchTemplateSettingBl
    {
        /// <summary>
        /// One user name covers both lists, so a caller cannot record a different user for each
        /// kind of setting.
        /// </summary>
        void AddSalesWithInventoryWithBatchTemplateSettings(
                                    List<SalesWithInventoryWithBatchTemplateSettings> salesWithInventoryWithBatchTemplateSettings,
                                    List<SalesWithInventoryWithBatchTemplateGstLedgerSettings> salesWithInventoryWithBatchTemplateGstLedgerSettings,
                                    string userName);
        List<SalesWithInventoryWithBatchTemplateSettings> GetSalesWithInventoryWithBatchTemplateSettings();
        List<SalesWithInventoryWithBatchTemplateGstLedgerSettings> GetSalesWithInventoryWithBatchTemplateGstLedgerSettings();
        void DeleteSalesWithInventoryWithBatchTemplateSettings();
    }
}
