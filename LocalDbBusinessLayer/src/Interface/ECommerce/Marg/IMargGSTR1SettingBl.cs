/*
 * Stores Marg GSTR1 settings as two lists, the settings and their GST ledger settings, which one
 * call saves together and two separate getters read back.
 */
using System.Collections.Generic;
using BusinessEntity.ECommerce.Marg;

namespace LocalDbBusinessLayer.Interface.ECommerce.Marg
{
    /// <summary>
    /// Contract for one company's stored Marg GSTR1 settings.
    /// </summary>
    public interface IMargGSTR1SettingBl
    {
        void AddMargGSTR1Settings(List<MargGSTR1Settings> margSettings,List<MargGstLedgerSettings> margGstLedgerSettings, string userName);

        void DeleteMargGSTR1Settings();

        List<MargGSTR1Settings> GetMargGSTR1Settings();

        List<MargGstLedgerSettings> GetMargGSTR1GstLedgerSettings();
    }
}
