using System.Collections.Generic;
using BusinessEntity.ECommerce.Jio;

namespace LocalDbDataLayer.Interface.ECommerce.Jio
{
    /// <summary>
    /// Contract for one company's stored Jio fees ledger mappings.
    /// </summary>
    public interface IJioFeesLedgerMapperDl
    {
        void AddJioFeesLedgerMapper(List<JioFeesMapping> jioFeesMappings, string userName);

        void DeleteJioFeesLedgerMapper();

        List<JioFeesMapping> GetJioFeesLedgerMapper();
    }
}
