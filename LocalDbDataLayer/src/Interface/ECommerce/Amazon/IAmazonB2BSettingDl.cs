/*
 * Declares Amazon B2B settings storage in which one add call saves general and GST ledger settings
 * together with a user name, while two getters read them back separately.
 */
using BusinessEntity.ECommerce.Amazon;
using System.Collections.Generic;

namespace LocalDbDataLayer.Interface.ECommerce.Amazon
{
    public interface IAmazonB2BSettingDl
    {
        void AddAmazonB2BSettings(List<AmazonSettings> amazonSettings, List<AmazonGstLedgerSettings> AmazonGstLedgerSettings, string userName);

        List<AmazonSettings> GetAmazonB2BSettings();

        List<AmazonGstLedgerSettings> GetAmazonB2BGstLedgerSettings();

        void DeleteAmazonB2BSettings();
    }
}
