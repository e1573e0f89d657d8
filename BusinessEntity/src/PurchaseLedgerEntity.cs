/*
 * One purchase ledger allocation: a ledger name and its amount, both required by the only
 * constructor.
 */
namespace BusinessEntity
{
    public class PurchaseLedgerEntity
    {
        public PurchaseLedgerEntity(string purchaseLedgerName, decimal amount)
        {
            PurchaseLedgerName = purchaseLedgerName;
            Amount = amount;
        }

        public string PurchaseLedgerName { get; set; }

        public decimal Amount { get; set; }
    }
}
