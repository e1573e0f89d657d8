/*
 * Links a ledger name to a narration text within a PririRaContext, with creator and creation time.
 */
using BusinessEntity.Interface;
using System;

namespace BusinessEntity
{
    public class LedgerNarrationEntity : ILedgerNarrationEntity
    {
        public string LedgerName { get; set; }

        public string Narration { get; set; }

        public PririRaContext PririRaContext { get; set; }

        public string CreatedBy { get; set; }

        public DateTime CreatedDate { get; set; }
    }
}
