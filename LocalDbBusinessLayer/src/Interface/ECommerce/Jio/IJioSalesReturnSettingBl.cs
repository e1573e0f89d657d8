/*
 * Stores Jio sales return settings: one call saves the settings together with their GST ledger
 * settings, and two separate getters read each list back.
 */
using System.Collections.Generic;
using BusinessEntity.ECommerce.Jio;

namespace LocalDbBusinessLayer.Interface.ECommerce.Jio
{
    /// <summary>
    /// Contract for one company's stored Jio sales return settings.
    /// </summary>
    public interface IJioSalesReturnSettingBl
    {
        /// <summary>
        /// Both lists and the user name are passed in a single call.
        /// </summary>
        void AddJioSalesReturnSettings(List<JioSalesReturnSettings> JioSalesReturnSettings, List<JioSalesReturnGstLedgerSettings> JioGstLedgerSettings, string userName);

        void DeleteJioSalesReturnSettings();

        List<JioSalesReturnSettings> GetJioSalesReturnSettings();

        List<JioSalesReturnGstLedgerSettings> GetJioSalesReturnGstLedgerSettings();
    }
}
