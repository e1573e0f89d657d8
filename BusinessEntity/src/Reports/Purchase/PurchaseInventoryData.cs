/*
 * Pairs an inventory name with an integer quantity total and a decimal amount total.
 */
namespace BusinessEntity.Reports.Purchase
{
    public class PurchaseInventoryData
    {
        public string InventoryName { get; set; }
        public int TotalQuantity { get; set; }
        public decimal TotalAmount { get; set; }
    }
}
