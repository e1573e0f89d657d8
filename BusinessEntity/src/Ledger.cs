/*
 * Read-side ledger record with parent group, five address lines, pin code, state, country, GST
 * registration type and GSTIN, email, a decimal closing balance and a ZohoAccountType string.
 * Ledgers sort by Name alone.
 */
using System;

namespace BusinessEntity
{
    public class Ledger : IComparable<Ledger>
    {
        public string LedgerId { get; set; }

        public string Name { get; set; }

        public string Parent { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string Address3 { get; set; }

        public string Address4 { get; set; }

        public string Address5 { get; set; }

        public string PinCode { get; set; }

        public string State { get; set; }

        public string Country { get; set; }

        public string GSTRegisterationType { get; set; }

        public string PartyGSTIN { get; set; }

        public string EmailAddress { get; set; }

        public decimal ClosingBalance { get; set; }

        public string ZohoAccountType { get; set; }

        /// <summary>
        /// Culture-sensitive comparison of Name only, so ledgers with equal names compare as 0
        /// whatever their Parent; a null Name throws.
        /// </summary>
        public int CompareTo(Ledger other)
        {
            return Name.CompareTo(other.Name);
        }
    }
}
