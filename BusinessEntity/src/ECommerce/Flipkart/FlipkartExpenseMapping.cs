/*
 * Pairs an expense ledger name with a ledger value, both held as strings, together with creation
 * audit fields.
 */
using System;

namespace BusinessEntity.ECommerce.Flipkart
{
    public class FlipkartExpenseMapping
    {
        public string FlipkartExpenseLedgerName { get; set; }
        public string FlipkartExpenseLedgerValue { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }

        public FlipkartExpenseMapping() { }

        /// <summary>
        /// Stores both strings unchecked; CreatedBy stays null and CreatedDate stays
        /// default(DateTime).
        /// </summary>
        public FlipkartExpenseMapping(string flipkartExpenseLedgerName, string flipkartExpenseLedgerValue)
        {
            FlipkartExpenseLedgerName = flipkartExpenseLedgerName;
            FlipkartExpenseLedgerValue = flipkartExpenseLedgerValue;
        }
    }
}
