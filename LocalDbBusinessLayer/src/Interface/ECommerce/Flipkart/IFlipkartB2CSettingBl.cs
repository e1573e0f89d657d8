/*
 * Flipkart B2C settings follow the same pattern: general and GST ledger settings lists are saved
 * together with one user name, then fetched through two separate getters.
 */
using System.Collections.Generic;
using BusinessEntity.ECommerce.Flipkart;

namespace LocalDbBusinessLayer.Interface.ECommerce.Flipkart
{
    /// <summary>
    /// Contract for one company's stored Flipkart B2C settings.
    /// </summary>
    public interface IFlipkartB2CSettingBl
    {
        void AddFlipkartB2CSettings(List<FlipkartSettings> flipkartSettings, List<FlipkartGstLedgerSettings> FlipkartGstLedgerSettings, string userName);

        void DeleteFlipkartB2CSettings();

        List<FlipkartSettings> GetFlipkartB2CSettings();

        List<FlipkartGstLedgerSettings> GetFlipkartB2CGstLedgerSettings();
    }
}
