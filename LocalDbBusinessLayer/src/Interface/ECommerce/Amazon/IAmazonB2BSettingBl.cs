/*
 * Contract for Amazon B2B settings: one add for both settings and GST ledger lists, one delete,
 * and separate reads per list.
 */
using System.Collections.Generic;
using BusinessEntity.ECommerce.Amazon;

namespace LocalDbBusinessLayer.Interface.ECommerce.Amazon
{
    public interface IAmazonB2BSettingBl
    {
        void AddAmazonB2BSettings(List<AmazonSettings> amazonSettings, List<AmazonGstLedgerSettings> AmazonGstLedgerSettings, string userName);
        void DeleteAmazonB2BSettings();
        List<AmazonSettings> GetAmazonB2BSettings();
        List<AmazonGstLedgerSettings> GetAmazonB2BGstLedgerSettings();
    }
}
