/*
 * Data-layer contract for Flipkart B2B settings and their GST ledger settings: one call saves both
 * lists, and two separate getters read them back.
 */
using System.Collections.Generic;
using BusinessEntity.ECommerce.Flipkart;

namespace LocalDbDataLayer.Interface.ECommerce.Flipkart
{
    /// <summary>
    /// Contract for one company's stored Flipkart B2B settings.
    /// </summary>
    public interface IFlipkartB2BSettingDl
    {
        void AddFlipkartB2BSettings(List<FlipkartSettings> flipkartSettings, List<FlipkartGstLedgerSettings> flipkartGstLedgerSettings, string userName);

        List<FlipkartSettings> GetFlipkartB2BSettings();

        List<FlipkartGstLedgerSettings> GetFlipkartB2BGstLedgerSettings();

        void DeleteFlipkartB2BSettings();
    }
}
