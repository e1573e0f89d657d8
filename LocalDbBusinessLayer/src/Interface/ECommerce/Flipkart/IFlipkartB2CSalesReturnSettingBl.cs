/*
 * Flipkart B2C sales return settings are written as a pair of lists in one Add call and read back
 * separately, general settings from one getter and GST ledger settings from another.
 */
using System.Collections.Generic;
using BusinessEntity.ECommerce.Flipkart;

namespace LocalDbBusinessLayer.Interface.ECommerce.Flipkart
{
    /// <summary>
    /// Contract for one company's stored Flipkart B2C sales return settings.
    /// </summary>
    public interface IFlipkartB2CSalesReturnSettingBl
    {
        void AddFlipkartB2CSalesReturnSettings(List<FlipkartSettings> flipkartSalesReturnSettings, List<FlipkartGstLedgerSettings> FlipkartGstLedgerSettings, string userName);

        void DeleteFlipkartB2CSalesReturnSettings();

        List<FlipkartSettings> GetFlipkartB2CSalesReturnSettings();

        List<FlipkartGstLedgerSettings> GetFlipkartB2CSalesReturnGstLedgerSettings();
    }
}
