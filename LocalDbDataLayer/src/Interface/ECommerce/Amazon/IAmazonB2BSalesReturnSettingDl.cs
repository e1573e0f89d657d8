/*
 * Declares local storage for Amazon B2B sales-return settings: one add call takes both the general
 * settings and the GST ledger settings with a user name, while reading uses two separate getters.
 */
using BusinessEntity.ECommerce.Amazon;
using System.Collections.Generic;

namespace LocalDbDataLayer.Interface.ECommerce.Amazon
{
    public interface IAmazonB2BSalesReturnSettingDl
    {
        void AddAmazonB2BSalesReturnSettings(List<AmazonSettings> amazonSettings, List<AmazonGstLedgerSettings> AmazonGstLedgerSettings, string userName);

        List<AmazonSettings> GetAmazonB2BSalesReturnSettings();

        List<AmazonGstLedgerSettings> GetAmazonB2BSalesReturnGstLedgerSettings();

        /// <summary>
        /// Takes no arguments and has no GST-specific counterpart, unlike the two getters.
        /// </summary>
        void DeleteAmazonB2BSalesReturnSettings();
    }
}
