/*
 * Declares Zoho ledger-mapping storage with the same members as the Tally interface: read,
 * parameterless delete, and add with a user name.
 */
using BusinessEntity.Interface;
using System.Collections.Generic;

namespace LocalDbDataLayer.Interface
{
    public interface IZohoLedgerMappingDl
    {
        List<ILedgerMappingEntity> GetLedgersMap();

        void DeleteLedgersMap();

        void AddLedgersMap(List<ILedgerMappingEntity> ledgerMappingEntities, string userName);
    }
}
