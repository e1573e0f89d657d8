/*
 * A journal voucher: number, date, narration and its ledger lines.
 */
using System;
using System.Collections.Generic;

namespace BusinessEntity.QuickBooks
{
    public class JournalEntity
    {
        /// <summary>
        /// Starts empty, so lines can be added without creating the list first.
        /// </summary>
        public List<JournalLedgerEntity> JournalLedgerEntities { get; set; } = new List<JournalLedgerEntity>();

        public string VoucherNumber { get; set; }

        public DateTime TransactionDate { get; set; }

        public string Narration { get; set; }
    }
}
