/*
 * Event data carrying one ledger name, fixed at construction and read-only.
 */
using System;

namespace BusinessEntity
{
    public class LedgerEventArgs : EventArgs
    {
        public string LedgerName { get; }

        public LedgerEventArgs(string ledgerName)
        {
            LedgerName = ledgerName;
        }
    }
}
