/*
 * Pairs a TCS ledger name with a ledger value, both held as strings, together with creation audit
 * fields.
 */
using System;

namespace BusinessEntity.ECommerce.Jio
{
    public class JioTcsMapping
    {
        public string JioTcsLedgerName { get; set; }
        public string JioTcsLedgerValue { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }

        public JioTcsMapping() { }

        /// <summary>
        /// Stores both strings unchecked; the audit fields keep their defaults.
        /// </summary>
        public JioTcsMapping(string jioTcsLedgerName, string jioTcsLedgerValue)
        {
            JioTcsLedgerName = jioTcsLedgerName;
            JioTcsLedgerValue = jioTcsLedgerValue;
        }
    }
}
