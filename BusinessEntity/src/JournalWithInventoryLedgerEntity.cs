/*
 * One posting line of a journal voucher, optionally carrying stock details; its constructors build
 * on each other in a chain.
 */
namespace BusinessEntity
{
    public class JournalWithInventoryLedgerEntity
    {
        public JournalWithInventoryLedgerEntity()
        {
        }

        /// <summary>
        /// PostingType is a free string; nothing here limits it to particular values.
        /// </summary>
        public JournalWithInventoryLedgerEntity(string ledgerName, string postingType, decimal amount)
        {
            LedgerName = ledgerName;
            PostingType = postingType;
            Amount = amount;
        }

        /// <summary>
        /// Runs the three-argument constructor first, then adds the reference.
        /// </summary>
        public JournalWithInventoryLedgerEntity(string ledgerName, string postingType, decimal amount, string referenceNumber) : this(ledgerName, postingType, amount)
        {
            ReferenceNumber = referenceNumber;
        }

        /// <summary>
        /// Chains through the four-argument constructor, so ledger, posting type, amount and
        /// reference are set before the six stock fields. InventoryAmount is taken as given, not
        /// computed: quantity 2 at rate 50 passed with amount 90 is stored as 90.
        /// </summary>
        public JournalWithInventoryLedgerEntity(string ledgerName, string postingType, decimal amount, string referenceNumber, string inventoryName, string inventoryUnit, decimal inventoryQty, decimal inventoryRate, decimal inventoryAmount, string godownName) : this(ledgerName, postingType, amount, referenceNumber)
        {
            InventoryName = inventoryName;
            InventoryUnit = inventoryUnit;
            InventoryQty = inventoryQty;
            InventoryRate = inventoryRate;
            InventoryAmount = inventoryAmount;
            GodownName = godownName;
        }

        public string LedgerName { get; set; }

        public string PostingType { get; set; }

        public decimal Amount { get; set; }

        public string ReferenceNumber { get; set; }

        public string InventoryName { get; set; }

        public string InventoryUnit { get; set; }

        public string GodownName { get; set; }

        public decimal InventoryQty { get; set; }

        public decimal InventoryRate { get; set; }

        public decimal InventoryAmount { get; set; }
    }
}
