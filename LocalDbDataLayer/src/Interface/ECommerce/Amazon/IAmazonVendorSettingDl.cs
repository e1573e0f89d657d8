/*
 * Data-layer contract for Amazon vendor settings and their GST ledger settings: one call saves
 * both lists, and two separate getters read them back.
 */
using System.Collections.Generic;
using BusinessEntity.ECommerce.Amazon;

namespace LocalDbDataLayer.Interface.ECommerce.Amazon
{
    /// <summary>
    /// Contract for one company's stored Amazon vendor settings.
    /// </summary>
    public interface IAmazonVendorSettingDl
    {
        void AddAmazonVendorSettings(List<AmazonSettings> amazonSettings, List<AmazonGstLedgerSettings> AmazonGstLedgerSettings, string userName);

        List<AmazonSettings> GetAmazonVendorSettings();

        List<AmazonGstLedgerSettings> GetAmazonVendorGstLedgerSettings();

        void DeleteAmazonVendorSettings();
    }
}
