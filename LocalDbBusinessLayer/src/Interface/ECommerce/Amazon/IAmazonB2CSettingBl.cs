/*
 * Contract for Amazon B2C settings: one add for both settings and GST ledger lists, one delete,
 * and separate reads per list.
 */
using System.Collections.Generic;
using BusinessEntity.ECommerce.Amazon;

namespace LocalDbBusinessLayer.Interface.ECommerce.Amazon
{
    public interface IAmazonB2CSettingBl
    {
        void AddAmazonB2CSettings(List<AmazonSettings> amazonSettings, List<AmazonGstLedgerSettings> AmazonGstLedgerSettings, string userName);
        void DeleteAmazonB2CSettings();
        List<AmazonSettings> GetAmazonB2CSettings();
        List<AmazonGstLedgerSettings> GetAmazonB2CGstLedgerSettings();
    }
}
