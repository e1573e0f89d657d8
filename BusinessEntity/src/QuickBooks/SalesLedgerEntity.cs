/*
 * A sales ledger name and amount, both required by the only constructor yet still settable.
 */
namespace BusinessEntity.QuickBooks
{
    public class SalesLedgerEntity
    {
        public SalesLedgerEntity(string salesLedgerName, decimal amount)
        {
            SalesLedgerName = salesLedgerName;
            Amount = amount;
        }

        public string SalesLedgerName { get; set; }

        public decimal Amount { get; set; }
    }
}
