/*
 * Contract for ledger narrations. The add takes a list and user name, while get and delete are
 * scoped by a PririRaContext rather than by user.
 */
using System.Collections.Generic;
using BusinessEntity;
using BusinessEntity.Interface;

namespace LocalDbBusinessLayer.Interface
{
    public interface ILedgerBl
    {
        void AddLedgerNarration(List<ILedgerNarrationEntity> ledgerNarrationEntities, string userName);
        
        List<ILedgerNarrationEntity> GetLedgerNarrations(PririRaContext pririRaContext);
        
        void DeleteLedgerNarration(PririRaContext pririRaContext);
    }
}
