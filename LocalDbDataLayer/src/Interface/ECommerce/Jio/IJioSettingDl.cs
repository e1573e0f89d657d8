/*
 * Data-layer contract for Jio settings: the settings and their GST ledger settings are saved in
 * one call and read back through two getters.
 */
using System.Collections.Generic;
using BusinessEntity.ECommerce.Jio;

namespace LocalDbDataLayer.Interface.ECommerce.Jio
{
    /// <summary>
    /// Contract for one company's stored Jio settings.
    /// </summary>
    public interface IJioSettingDl
    {
        void AddJioSettings(List<JioSettings> JioSettings, List<JioGstLedgerSettings> JioGstLedgerSettings, string userName);

        List<JioSettings> GetJioSettings();

        List<JioGstLedgerSettings> GetJioGstLedgerSettings();

        void DeleteJioSettings();
    }
}
