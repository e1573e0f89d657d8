/*
 * Contract for Tally ledger mappings: read the map, delete it, and add a list of mapping entities
 * with a user name.
 */
using System.Collections.Generic;
using BusinessEntity.Interface;

namespace LocalDbBusinessLayer.Interface
{
    public interface ITallyLedgerMappingBl
    {
        List<ILedgerMappingEntity> GetLedgersMap();

        void DeleteLedgersMap();

        void AddLedgersMap(List<ILedgerMappingEntity> ledgerMappingEntities, string userName);
    }
}
