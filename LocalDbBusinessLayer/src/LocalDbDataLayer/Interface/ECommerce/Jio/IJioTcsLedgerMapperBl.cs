/*
 * Declares a contract for marketplace TCS ledger mappings, with a list added under a user name,
 * returned whole, and deleted without a selector.
 */
using BusinessEntity.ECommerce.Jio;
using System.Collections.Generic;

namespace LocalDbDataLayer.Interface.ECommerce.Jio
{
    public interface IJioTcsLedgerMapperBl
    {
        void AddJioTcsLedgerMapper(List<JioTcsMapping> jioTcsMappings, string userName);
        List<JioTcsMapping> GetJioTcsLedgerMapper();
        void DeleteJioTcsLedgerMapper();
    }
}
