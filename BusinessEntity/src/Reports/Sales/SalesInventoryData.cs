using System;

namespace BusinessEntity.Reports.Sales
{
    /// <summary>
    /// One aggregate row of the sales charts: per item, per customer or per month, so only the
    /// members of its grouping are set.
    /// </summary>
    public class SalesInventoryData
    {
        public string InventoryName { get; set; }
        public string CustomerName { get; set; }
        public DateTime InvoiceDate { get; set; }
        public int TotalQuantity { get; set; }
        public decimal TotalAmount { get; set; }
    }
}
