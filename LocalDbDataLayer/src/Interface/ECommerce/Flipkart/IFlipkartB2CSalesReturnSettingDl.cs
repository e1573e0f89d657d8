/*
 * Stores Flipkart B2C sales return settings and their GST ledger settings, saved together in one
 * call and read back through two getters.
 */
using System.Collections.Generic;
using BusinessEntity.ECommerce.Flipkart;

namespace LocalDbDataLayer.Interface.ECommerce.Flipkart
{
    /// <summary>
    /// Contract for one company's stored Flipkart B2C sales return settings.
    /// </summary>
    public interface IFlipkartB2CSalesReturnSettingDl
    {
        /// <summary>
        /// Sales return settings use the same FlipkartSettings and FlipkartGstLedgerSettings types
        /// as the plain B2C settings.
        /// </summary>
        void AddFlipkartB2CSalesReturnSettings(List<FlipkartSettings> flipkartSalesReturnSettings, List<FlipkartGstLedgerSettings> FlipkartGstLedgerSettings, string userName);

        List<FlipkartSettings> GetFlipkartB2CSalesReturnSettings();

        List<FlipkartGstLedgerSettings> GetFlipkartB2CSalesReturnGstLedgerSettings();

        void DeleteFlipkartB2CSalesReturnSettings();
    }
}
