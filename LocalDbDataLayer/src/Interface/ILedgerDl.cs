/*
 * Declares ledger-narration storage in which a list is added with a user name, while reading and
 * deleting both take a PririRaContext instead of a user name.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using System.Collections.Generic;

namespace LocalDbDataLayer.Interface
{
    public interface ILedgerDl
    {
        void AddLedgerNarration(List<ILedgerNarrationEntity> ledgerNarrationEntities, string userName);
        List<ILedgerNarrationEntity> GetLedgerNarrations(PririRaContext pririRaContext);
        void DeleteLedgerNarration(PririRaContext pririRaContext);
    }
}
