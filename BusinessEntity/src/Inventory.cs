/*
 * Stock item record whose rate, amount and number are all kept as unparsed strings.
 */
namespace BusinessEntity
{
    public class Inventory
    {
        public string InventoryName { get; set; }

        public string InventoryRate { get; set; }

        public string InventoryAmount { get; set; }

        public string InventoryNumber { get; set; }
    }
}
