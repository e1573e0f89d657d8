/*
 * Pairs a TCS ledger name with a ledger value, both held as strings, together with creation audit
 * fields.
 */
using System;

namespace BusinessEntity.ECommerce.Flipkart
{
    public class FlipkartTcsMapping
    {
        public string FlipkartTcsLedgerName { get; set; }
        public string FlipkartTcsLedgerValue { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }

        public FlipkartTcsMapping() { }

        /// <summary>
        /// Stores both strings unchecked; CreatedBy and CreatedDate keep their defaults.
        /// </summary>
        public FlipkartTcsMapping(string flipkartTcsLedgerName, string flipkartTcsLedgerValue)
        {
            FlipkartTcsLedgerName = flipkartTcsLedgerName;
            FlipkartTcsLedgerValue = flipkartTcsLedgerValue;
        }
    }
}
