/*
 * Stores Marg GSTR2 settings and their GST ledger settings, saved together by one call and read
 * back by two separate getters.
 */
using System.Collections.Generic;
using BusinessEntity.ECommerce.Marg;

namespace LocalDbBusinessLayer.Interface.ECommerce.Marg
{
    /// <summary>
    /// Contract for one company's stored Marg GSTR2 settings.
    /// </summary>
    public interface IMargGSTR2SettingBl
    {
        /// <summary>
        /// The ledger list uses the same MargGstLedgerSettings type as the Marg GSTR1 setting
        /// contracts.
        /// </summary>
        void AddMargGSTR2Settings(List<MargGSTR2Settings> margSettings,List<MargGstLedgerSettings> margGstLedgerSettings, string userName);

        void DeleteMargGSTR2Settings();

        List<MargGSTR2Settings> GetMargGSTR2Settings();

        List<MargGstLedgerSettings> GetMargGSTR2GstLedgerSettings();
    }
}
