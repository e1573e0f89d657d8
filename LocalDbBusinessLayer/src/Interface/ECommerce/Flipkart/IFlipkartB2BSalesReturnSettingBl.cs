/*
 * Saves general settings and GST ledger settings together in one call, while reading them back
 * takes two separate getters, one for each list type.
 */
using System.Collections.Generic;
using BusinessEntity.ECommerce.Flipkart;

namespace LocalDbBusinessLayer.Interface.ECommerce.Flipkart
{
    /// <summary>
    /// Contract for one company's stored Flipkart B2B sales return settings.
    /// </summary>
    public interface IFlipkartB2BSalesReturnSettingBl
    {
        /// <summary>
        /// A single userName argument goes with both lists in the same save call.
        /// </summary>
        void AddFlipkartB2BSalesReturnSettings(List<FlipkartSettings> flipkartSalesReturnSettings, List<FlipkartGstLedgerSettings> FlipkartGstLedgerSettings, string userName);

        void DeleteFlipkartB2BSalesReturnSettings();

        List<FlipkartSettings> GetFlipkartB2BSalesReturnSettings();

        List<FlipkartGstLedgerSettings> GetFlipkartB2BSalesReturnGstLedgerSettings();
    }
}
