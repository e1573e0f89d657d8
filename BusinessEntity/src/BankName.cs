/*
 * Wraps one bank name set by the constructor; instances sort by Bank with culture-sensitive
 * comparison, and a null Bank throws.
 */
using System;

namespace BusinessEntity
{
    public class BankName : IComparable<BankName>
    {
        public BankName(string bank)
        {
            Bank = bank;
        }

        public string Bank { get; set; }
        public int CompareTo(BankName other)
        {
            return Bank.CompareTo(other.Bank);
        }
    }
}
