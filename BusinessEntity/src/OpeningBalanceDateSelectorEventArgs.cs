/*
 * Event data carrying one chosen opening balance date, held in a public field that handlers can
 * overwrite.
 */
using System;

namespace BusinessEntity
{
    public class OpeningBalanceDateSelectorEventArgs : EventArgs
    {
        public DateTime OpeningBalanceDate;

        public OpeningBalanceDateSelectorEventArgs(DateTime openingBalanceDate)
        {
            OpeningBalanceDate = openingBalanceDate;
        }
    }
}
