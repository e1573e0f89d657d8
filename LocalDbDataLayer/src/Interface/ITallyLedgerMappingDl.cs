/*
 * Declares Tally ledger-mapping storage with read, parameterless delete and add with a user name,
 * using the same members as IZohoLedgerMappingDl.
 */
using BusinessEntity.Interface;
using System.Collections.Generic;

namespace LocalDbDataLayer.Interface
{
    public interface ITallyLedgerMappingDl
    {
        List<ILedgerMappingEntity> GetLedgersMap();

        void DeleteLedgersMap();

        void AddLedgersMap(List<ILedgerMappingEntity> ledgerMappingEntities, string userName);
    }
}
