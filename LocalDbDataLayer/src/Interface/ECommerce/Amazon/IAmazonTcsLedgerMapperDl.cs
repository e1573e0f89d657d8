/*
 * Contract for appending, clearing and reading one company's Amazon TCS ledger pairs;
 * AmazonTcsLedgerMapperDl implements it over SQLite.
 */
using BusinessEntity.ECommerce.Amazon;
using System.Collections.Generic;

namespace LocalDbDataLayer.Interface.ECommerce.Amazon
{
    public interface IAmazonTcsLedgerMapperDl
    {
        void AddAmazonTcsLedgerMapper(List<AmazonTcsMapping> amazonTcsMappings, string userName);

        void DeleteAmazonTcsLedgerMapper();

        List<AmazonTcsMapping> GetAmazonTcsLedgerMapper();
    }
}
