/*
 * Data-layer contract for Jio sales return settings: one call saves the settings with their GST
 * ledger settings, and two getters read them back.
 */
using System.Collections.Generic;
using BusinessEntity.ECommerce.Jio;

namespace LocalDbDataLayer.Interface.ECommerce.Jio
{
    /// <summary>
    /// Contract for one company's stored Jio sales return settings.
    /// </summary>
    public interface IJioSalesReturnSettingDl
    {
        /// <summary>
        /// The ledger list uses JioSalesReturnGstLedgerSettings, not the JioGstLedgerSettings type
        /// used by IJioSettingDl.
        /// </summary>
        void AddJioSalesReturnSettings(List<JioSalesReturnSettings> JioSalesReturnSettings, List<JioSalesReturnGstLedgerSettings> JioSalesReturnGstLedgerSettings, string userName);

        List<JioSalesReturnSettings> GetJioSalesReturnSettings();

        List<JioSalesReturnGstLedgerSettings> GetJioSalesReturnGstLedgerSettings();

        void DeleteJioSalesReturnSettings();
    }
}
