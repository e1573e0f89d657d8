/*
 * One expense line: a ledger name and its decimal amount.
 */
namespace BusinessEntity
{
    public class ExpenseEntity
    {
        public string ExpenseLedgerName { get; set; }

        public decimal ExpenseAmount { get; set; }
    }
}
