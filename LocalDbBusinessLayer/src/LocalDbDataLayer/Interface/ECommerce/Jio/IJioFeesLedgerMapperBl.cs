/*
 * Declares a contract for marketplace fee ledger mappings: a list is added with a user name,
 * returned whole, and cleared without arguments.
 */
using BusinessEntity.ECommerce.Jio;
using System.Collections.Generic;

namespace LocalDbDataLayer.Interface.ECommerce.Jio
{
    public interface IJioFeesLedgerMapperBl
    {
        void AddJioFeesLedgerMapper(List<JioFeesMapping> jioFeesMappings, string userName);
        List<JioFeesMapping> GetJioFeesLedgerMapper();
        void DeleteJioFeesLedgerMapper();
    }
}
