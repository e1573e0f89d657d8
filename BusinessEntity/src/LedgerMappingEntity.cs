/*
 * Maps a source ledger name to a destination ledger name, with who created the mapping and when.
 */
using BusinessEntity.Interface;
using System;

namespace BusinessEntity
{
    public class LedgerMappingEntity : ILedgerMappingEntity
    {
        public string SourceLedgerName { get; set; }

        public string DestinationLedgerName { get; set; }

        public string CreatedBy { get; set; }

        public DateTime CreatedDate { get; set; }
    }
}
