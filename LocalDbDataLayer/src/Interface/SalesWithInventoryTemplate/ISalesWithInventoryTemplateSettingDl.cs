/*
 * Defines the storage contract for sales-with-inventory template settings, which are paired with a
 * second list of GST ledger settings. A single add call takes both lists plus a user name, while
 * each list is read back through its own getter.
 */
using System.Collections.Generic;
using BusinessEntity.SalesWithInventoryTemplate;

namespace LocalDbDataLayer.Interface.SalesWithInventoryTemplate
{
    public interface ISalesWithInventoryTemplateSettingDl
    {
        /// <summary>
        /// Both lists and the user name arrive in one call, because the contract has no separate
        /// add for the GST ledger settings.
        /// </summary>
        void AddSalesWithInventoryTemplateSettings(
            List<SalesWithInventoryTemplateSettings> SalesWithInventoryTemplateSettings,
            List<SalesWithInventoryTemplateGstLedgerSettings> SalesWithInventoryTemplateGstLedgerSettings, string userName);

        List<SalesWithInventoryTemplateSettings> GetSalesWithInventoryTemplateSettings();

        List<SalesWithInventoryTemplateGstLedgerSettings> GetSalesWithInventoryTemplateGstLedgerSettings();

        /// <summary>
        /// There is no delete for the GST ledger settings alone, so this parameterless method is
        /// the only removal the contract offers.
        /// </summary>
        void DeleteSalesWithInventoryTemplateSettings();
    }
}
