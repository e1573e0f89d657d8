/*
 * Contract for Amazon vendor settings. A single add carries both the settings and GST ledger
 * lists, followed by one delete and a separate getter for each list.
 */
using System.Collections.Generic;
using BusinessEntity.ECommerce.Amazon;

namespace LocalDbBusinessLayer.Interface.ECommerce.Amazon
{
    public interface IAmazonVendorSettingBl
    {
        void AddAmazonVendorSettings(List<AmazonSettings> amazonSettings,
            List<AmazonGstLedgerSettings> AmazonGstLedgerSettings, string userName);

        void DeleteAmazonVendorSettings();
        List<AmazonSettings> GetAmazonVendorSettings();
        List<AmazonGstLedgerSettings> GetAmazonVendorGstLedgerSettings();
    }
}
