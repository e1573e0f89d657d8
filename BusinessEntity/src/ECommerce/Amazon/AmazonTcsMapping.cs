/*
 * Pairs a TCS ledger name with a ledger value, both held as strings, together with creation audit
 * fields.
 */
using System;

namespace BusinessEntity.ECommerce.Amazon
{
    public class AmazonTcsMapping
    {
        public string AmazonTcsLedgerName { get; set; }
        public string AmazonTcsLedgerValue { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }

        public AmazonTcsMapping() { }

        /// <summary>
        /// Stores both strings unchecked; CreatedBy and CreatedDate keep their defaults.
        /// </summary>
        public AmazonTcsMapping(string amazonTcsLedgerName, string amazonTcsLedgerValue)
        {
            AmazonTcsLedgerName = amazonTcsLedgerName;
            AmazonTcsLedgerValue = amazonTcsLedgerValue;
        }
    }
}
