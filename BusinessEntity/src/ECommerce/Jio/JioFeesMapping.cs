/*
 * Pairs a fees ledger name with a ledger value, both held as strings, together with creation audit
 * fields.
 */
using System;

namespace BusinessEntity.ECommerce.Jio
{
    public class JioFeesMapping
    {
        public string JioFeesLedgerName { get; set; }
        public string JioFeesLedgerValue { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }

        public JioFeesMapping() { }

        /// <summary>
        /// Stores both strings unchecked; CreatedBy and CreatedDate keep their defaults.
        /// </summary>
        public JioFeesMapping(string jioFeesLedgerName, string jioFeesLedgerValue)
        {
            JioFeesLedgerName = jioFeesLedgerName;
            JioFeesLedgerValue = jioFeesLedgerValue;
        }
    }
}
