/*
 * Stores Jio settings: the settings and their GST ledger settings are saved through one call and
 * read back through two separate getters, one per list.
 */
using System.Collections.Generic;
using BusinessEntity.ECommerce.Jio;

namespace LocalDbBusinessLayer.Interface.ECommerce.Jio
{
    /// <summary>
    /// Contract for one company's stored Jio settings.
    /// </summary>
    public interface IJioSettingBl
    {
        void AddJioSettings(List<JioSettings> JioSettings,List<JioGstLedgerSettings> JioGstLedgerSettings, string userName);

        void DeleteJioSettings();

        List<JioSettings> GetJioSettings();

        List<JioGstLedgerSettings> GetJioGstLedgerSettings();
    }
}
