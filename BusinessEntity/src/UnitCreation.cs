namespace BusinessEntity
{
    /// <summary>
    /// A unit of measure to create, with the outcome of its creation request. Two entries are
    /// equal when their names are equal (ordinal), so a unit listed twice is created once.
    /// </summary>
    public class UnitCreation
    {
        public string Name { get; set; }

        public string FormalName { get; set; }

        public string Code { get; set; }

        public int DecimalPlaces { get; set; }

        public string Status { get; set; }

        public string StatusComments { get; set; }

        public override bool Equals(object obj)
        {
            return obj is UnitCreation other && string.Equals(Name, other.Name);
        }

        public override int GetHashCode()
        {
            return Name == null ? 0 : Name.GetHashCode();
        }
    }
}
