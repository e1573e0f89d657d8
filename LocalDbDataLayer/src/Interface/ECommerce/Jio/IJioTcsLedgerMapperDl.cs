using System.Collections.Generic;
using BusinessEntity.ECommerce.Jio;

namespace LocalDbDataLayer.Interface.ECommerce.Jio
{
    /// <summary>
    /// Contract for one company's stored Jio TCS ledger mappings.
    /// </summary>
    public interface IJioTcsLedgerMapperDl
    {
        void AddJioTcsLedgerMapper(List<JioTcsMapping> jioTcsMappings, string userName);

        void DeleteJioTcsLedgerMapper();

        List<JioTcsMapping> GetJioTcsLedgerMapper();
    }
}
