/*
 * Declares a mapping from a source ledger name to a destination ledger name, with audit fields.
 */
using System;

namespace BusinessEntity.Interface
{
    public interface ILedgerMappingEntity
    {
        string SourceLedgerName { get; set; }
        string DestinationLedgerName { get; set; }
        string CreatedBy { get; set; }
        DateTime CreatedDate { get; set; }
    }
}
