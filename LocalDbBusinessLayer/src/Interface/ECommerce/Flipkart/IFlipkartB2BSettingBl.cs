/*
 * Follows the same shape as the sales return settings contract, but for plain Flipkart B2B
 * settings: both lists are written in one call and read back through two getters.
 */
using System.Collections.Generic;
using BusinessEntity.ECommerce.Flipkart;

namespace LocalDbBusinessLayer.Interface.ECommerce.Flipkart
{
    /// <summary>
    /// Contract for one company's stored Flipkart B2B settings.
    /// </summary>
    public interface IFlipkartB2BSettingBl
    {
        void AddFlipkartB2BSettings(List<FlipkartSettings> flipkartSettings, List<FlipkartGstLedgerSettings> FlipkartGstLedgerSettings, string userName);

        void DeleteFlipkartB2BSettings();

        List<FlipkartSettings> GetFlipkartB2BSettings();

        List<FlipkartGstLedgerSettings> GetFlipkartB2BGstLedgerSettings();
    }
}
