/*
 * Declares Amazon B2C settings storage in which one add call saves general and GST ledger settings
 * with a user name, and two getters return them separately.
 */
using BusinessEntity.ECommerce.Amazon;
using System.Collections.Generic;

namespace LocalDbDataLayer.Interface.ECommerce.Amazon
{
    public interface IAmazonB2CSettingDl
    {
        void AddAmazonB2CSettings(List<AmazonSettings> amazonSettings, List<AmazonGstLedgerSettings> AmazonGstLedgerSettings, string userName);

        List<AmazonSettings> GetAmazonB2CSettings();

        List<AmazonGstLedgerSettings> GetAmazonB2CGstLedgerSettings();

        void DeleteAmazonB2CSettings();
    }
}
