using System;

namespace BusinessEntity
{
    /// <summary>
    /// A stock item as known to the accounting system. Two items are equal when their names are
    /// equal (ordinal), so a lookup item built from a sheet row matches the stored item whatever
    /// its other values. Lists of them sort by name.
    /// </summary>
    public class StockItem : IComparable<StockItem>
    {
        public StockItem() { }

        public StockItem(string name, string baseUnits, string parent, decimal taxRate)
        {
            Name = name;
            BaseUnits = baseUnits;
            Parent = parent;
            TaxRate = taxRate;
        }

        public string Id { get; set; }

        public string AccountId { get; set; }

        public string Name { get; set; }

        public string BaseUnits { get; set; }

        public string Parent { get; set; }

        public decimal TaxRate { get; set; }

        public string HSNCode { get; set; }

        public override bool Equals(object obj)
        {
            return obj is StockItem other && string.Equals(Name, other.Name);
        }

        public int CompareTo(StockItem other)
        {
            return string.Compare(Name, other?.Name);
        }

        public override int GetHashCode()
        {
            return Name == null ? 0 : Name.GetHashCode();
        }
    }
}
