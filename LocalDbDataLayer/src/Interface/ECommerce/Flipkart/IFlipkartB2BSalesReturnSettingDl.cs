/*
 * Stores Flipkart B2B sales return settings and their GST ledger settings, saved together in one
 * call and read back through two getters.
 */
using System.Collections.Generic;
using BusinessEntity.ECommerce.Flipkart;

namespace LocalDbDataLayer.Interface.ECommerce.Flipkart
{
    /// <summary>
    /// Contract for one company's stored Flipkart B2B sales return settings.
    /// </summary>
    public interface IFlipkartB2BSalesReturnSettingDl
    {
        /// <summary>
        /// Sales return settings use the same FlipkartSettings and FlipkartGstLedgerSettings types
        /// as the plain B2B settings.
        /// </summary>
        void AddFlipkartB2BSalesReturnSettings(List<FlipkartSettings> flipkartSalesReturnSettings, List<FlipkartGstLedgerSettings> FlipkartGstLedgerSettings, string userName);

        List<FlipkartSettings> GetFlipkartB2BSalesReturnSettings();

        List<FlipkartGstLedgerSettings> GetFlipkartB2BSalesReturnGstLedgerSettings();

        void DeleteFlipkartB2BSalesReturnSettings();
    }
}
