/*
 * Contract for Zoho ledger mappings, using the same ILedgerMappingEntity type as the Tally
 * contract: add with a user name, delete, and read.
 */
using System.Collections.Generic;
using BusinessEntity.Interface;

namespace LocalDbBusinessLayer.Interface
{
    public interface IZohoLedgerMappingBl
    {
        void AddLedgersMap(List<ILedgerMappingEntity> ledgerMappingEntities, string userName);

        void DeleteLedgersMap();

        List<ILedgerMappingEntity> GetLedgersMap();
    }
}
