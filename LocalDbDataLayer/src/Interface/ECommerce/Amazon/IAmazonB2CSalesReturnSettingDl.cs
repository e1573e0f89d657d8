/*
 * Declares Amazon B2C sales-return settings storage: general and GST ledger settings go into a
 * single add call with a user name, and are read back through two separate getters.
 */
using BusinessEntity.ECommerce.Amazon;
using System.Collections.Generic;

namespace LocalDbDataLayer.Interface.ECommerce.Amazon
{
    public interface IAmazonB2CSalesReturnSettingDl
    {
        void AddAmazonB2CSalesReturnSettings(List<AmazonSettings> amazonSettings, List<AmazonGstLedgerSettings> AmazonGstLedgerSettings, string userName);

        List<AmazonSettings> GetAmazonB2CSalesReturnSettings();

        List<AmazonGstLedgerSettings> GetAmazonB2CSalesReturnGstLedgerSettings();

        /// <summary>
        /// Has no parameters, so no separate delete exists for the GST ledger part alone.
        /// </summary>
        void DeleteAmazonB2CSalesReturnSettings();
    }
}
