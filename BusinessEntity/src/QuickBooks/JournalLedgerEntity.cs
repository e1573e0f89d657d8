/*
 * One ledger line of a journal: ledger name, posting type, amount and an optional reference
 * number.
 */
namespace BusinessEntity.QuickBooks
{
    public class JournalLedgerEntity
    {
        public JournalLedgerEntity(string ledgerName, string postingType, decimal amount)
        {
            LedgerName = ledgerName;
            PostingType = postingType;
            Amount = amount;
        }

        /// <summary>
        /// Chains to the three-argument constructor, then sets ReferenceNumber; with the shorter
        /// constructor it stays null.
        /// </summary>
        public JournalLedgerEntity(string ledgerName, string postingType, decimal amount,
            string referenceNumber) : this(ledgerName, postingType, amount)
        {
            ReferenceNumber = referenceNumber;
        }

        public string LedgerName { get; set; }

        public string PostingType { get; set; }

        public decimal Amount { get; set; }

        public string ReferenceNumber { get; set; }
    }
}
