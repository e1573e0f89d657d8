/*
 * Defines the storage contract for batch sales-with-inventory template settings, paired with GST
 * ledger settings as in the non-batch settings contract. Both lists and a user name go in through
 * one add call, and each list is read back by its own getter.
 */
using System.Collections.Generic;
using BusinessEntity.SalesWithInventoryWithBatchTemplate;

namespace LocalDbDataLayer.Interface.SalesWithInventoryWithBatchTemplate
{
    public interface ISalesWithInventoryWithBatchTemplateSettingDl
    {
        void AddSalesWithInventoryWithBatchTemplateSettings(
            List<SalesWithInventoryWithBatchTemplateSettings> SalesWithInventoryWithBatchTemplateSettings,
            List<SalesWithInventoryWithBatchTemplateGstLedgerSettings> salesWithInventoryWithBatchTemplateGstLedgerSettings, string userName);

        List<SalesWithInventoryWithBatchTemplateSettings> GetSalesWithInventoryWithBatchTemplateSettings();

        List<SalesWithInventoryWithBatchTemplateGstLedgerSettings> GetSalesWithInventoryWithBatchTemplateGstLedgerSettings();

        /// <summary>
        /// This method takes no arguments, so no single template or user can be singled out for
        /// deletion.
        /// </summary>
        void DeleteSalesWithInventoryWithBatchTemplateSettings();
    }
}
