/*
 * Name and category pair for one cost centre, plain data.
 */
namespace BusinessEntity
{
    public class CostCentre
    {
        public string Name { get; set; }

        public string Category { get; set; }
    }
}
