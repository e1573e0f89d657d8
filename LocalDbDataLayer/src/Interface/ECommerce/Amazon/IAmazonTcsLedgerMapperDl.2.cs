/*
 * Declares add, read and argument-free delete of Amazon TCS ledger mappings, held as
 * AmazonTcsMapping lists and added with a user name.
 */
using BusinessEntity.ECommerce.Amazon;
using System.Collections.Generic;

namespace LocalDbDataLayer.Interface.ECommerce.Amazon
{
    public interface IAmazonTcsLedgerMapperDl
    {
        void AddAmazonTcsLedgerMapper(List<AmazonTcsMapping> amazonTcsMappings, string userName);

        List<AmazonTcsMapping> GetAmazonTcsLedgerMapper();

        void DeleteAmazonTcsLedgerMapper();
    }
}
