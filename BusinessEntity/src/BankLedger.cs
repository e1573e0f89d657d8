/*
 * Name and parent pair that sorts by Name using culture-sensitive string comparison; a null Name
 * throws when compared.
 */
using System;

namespace BusinessEntity
{
    public class BankLedger : IComparable<BankLedger>
    {
        public string Name { get; set; }
        public string Parent { get; set; }
        public int CompareTo(BankLedger other)
        {
            return Name.CompareTo(other.Name);
        }
    }
}
