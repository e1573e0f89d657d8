/*
 * Declares storage for sales template settings paired with their GST ledger settings, with add,
 * read and delete operations.
 */
using System.Collections.Generic;
using BusinessEntity.SalesTemplate;

namespace LocalDbDataLayer.Interface.SalesTemplate
{
    /// <summary>
    /// Contract for one company's stored sales template settings.
    /// </summary>
    public interface ISalesTemplateSettingDl
    {
        /// <summary>
        /// Both lists arrive in one call with the user name, but they come back through two
        /// separate getters.
        /// </summary>
        void AddSalesTemplateSettings(List<SalesTemplateSettings> salesTemplateSettingsList, List<SalesTemplateGstLedgerSettings> salesTemplateGstLedgerSettingsList, string userName);

        void DeleteSalesTemplateSettings();

        List<SalesTemplateGstLedgerSettings> GetSalesTemplateGstLedgerSettings();

        List<SalesTemplateSettings> GetSalesTemplateSettings();
    }
}
