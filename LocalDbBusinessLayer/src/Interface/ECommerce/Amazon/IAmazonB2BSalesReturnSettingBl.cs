/*
 * Contract for Amazon B2B sales-return settings. Adding takes the settings and GST ledger lists
 * together, while reading them back takes two separate calls.
 */
using System.Collections.Generic;
using BusinessEntity.ECommerce.Amazon;

namespace LocalDbBusinessLayer.Interface.ECommerce.Amazon
{
    public interface IAmazonB2BSalesReturnSettingBl
    {
        void AddAmazonB2BSalesReturnSettings(List<AmazonSettings> amazonSalesReturnSettings,
            List<AmazonGstLedgerSettings> AmazonGstLedgerSettings, string userName);

        void DeleteAmazonB2BSalesReturnSettings();
        List<AmazonSettings> GetAmazonB2BSalesReturnSettings();
        List<AmazonGstLedgerSettings> GetAmazonB2BSalesReturnGstLedgerSettings();
    }
}
