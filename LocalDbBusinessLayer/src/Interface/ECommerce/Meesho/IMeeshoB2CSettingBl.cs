/*
 * Stores Meesho B2C settings together with their GST ledger settings: one call saves both lists,
 * and two separate getters return them.
 */
using System.Collections.Generic;
using BusinessEntity.ECommerce.Meesho;

namespace LocalDbBusinessLayer.Interface.ECommerce.Meesho
{
    /// <summary>
    /// Contract for one company's stored Meesho B2C settings.
    /// </summary>
    public interface IMeeshoB2CSettingBl
    {
        void AddMeeshoB2CSettings(List<MeeshoSettings> meeshoSettings, List<MeeshoGstLedgerSettings> meeshoGstLedgerSettings, string userName);

        void DeleteMeeshoB2CSettings();

        List<MeeshoSettings> GetMeeshoB2CSettings();

        List<MeeshoGstLedgerSettings> GetMeeshoB2CGstLedgerSettings();
    }
}
