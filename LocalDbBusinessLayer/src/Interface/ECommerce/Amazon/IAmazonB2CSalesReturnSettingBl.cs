/*
 * Contract for Amazon B2C sales-return settings. Adding takes the settings and GST ledger lists
 * together, and reading them back takes two separate calls.
 */
using System.Collections.Generic;
using BusinessEntity.ECommerce.Amazon;

namespace LocalDbBusinessLayer.Interface.ECommerce.Amazon
{
    public interface IAmazonB2CSalesReturnSettingBl
    {
        void AddAmazonB2CSalesReturnSettings(List<AmazonSettings> AmazonB2CSalesReturnSettings,
            List<AmazonGstLedgerSettings> AmazonGstLedgerSettings, string userName);

        void DeleteAmazonB2CSalesReturnSettings();
        List<AmazonSettings> GetAmazonB2CSalesReturnSettings();
        List<AmazonGstLedgerSettings> GetAmazonB2CSalesReturnGstLedgerSettings();
    }
}
