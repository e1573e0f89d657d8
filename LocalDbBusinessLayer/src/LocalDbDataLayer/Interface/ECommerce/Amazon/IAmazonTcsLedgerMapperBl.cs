/*
 * Declares a contract for marketplace TCS ledger mappings: a list is added under a user name, read
 * back whole, and deleted without arguments.
 */
using BusinessEntity.ECommerce.Amazon;
using System.Collections.Generic;

namespace LocalDbDataLayer.Interface.ECommerce.Amazon
{
    public interface IAmazonTcsLedgerMapperBl
    {
        void AddAmazonTcsLedgerMapper(List<AmazonTcsMapping> amazonTcsMappings, string userName);
        List<AmazonTcsMapping> GetAmazonTcsLedgerMapper();
        void DeleteAmazonTcsLedgerMapper();
    }
}
