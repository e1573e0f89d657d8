/*
 * Data-layer contract for Flipkart B2C settings and their GST ledger settings: one call saves both
 * lists, and two separate getters read them back.
 */
using System.Collections.Generic;
using BusinessEntity.ECommerce.Flipkart;

namespace LocalDbDataLayer.Interface.ECommerce.Flipkart
{
    /// <summary>
    /// Contract for one company's stored Flipkart B2C settings.
    /// </summary>
    public interface IFlipkartB2CSettingDl
    {
        void AddFlipkartB2CSettings(List<FlipkartSettings> flipkartSettings, List<FlipkartGstLedgerSettings> FlipkartGstLedgerSettings, string userName);

        List<FlipkartSettings> GetFlipkartB2CSettings();

        List<FlipkartGstLedgerSettings> GetFlipkartB2CGstLedgerSettings();

        void DeleteFlipkartB2CSettings();
    }
}
