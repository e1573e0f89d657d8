/*
 * One journal voucher: number, date, narration and a list of ledger postings that starts empty, so
 * lines can be added straight away.
 */
using System;
using System.Collections.Generic;

namespace BusinessEntity
{
    public class JournalWithInventoryEntity
    {
        public string VoucherNumber { get; set; }

        public DateTime TransactionDate { get; set; }

        public string Narration { get; set; }

        public List<JournalWithInventoryLedgerEntity> JournalWithInventoryLedgerEntities { get; set; } = new List<JournalWithInventoryLedgerEntity>();
    }
}
