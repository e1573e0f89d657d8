using System;

namespace BusinessEntity.Reports.Sales
{
    /// <summary>
    /// One sales voucher inventory line per row, with its voucher's date and party.
    /// </summary>
    public class SalesInventoryReport
    {
        public DateTime VoucherDate { get; set; }
        public DateTime InvoiceDate { get; set; }
        public string CustomerName { get; set; }
        public string InventoryName { get; set; }
        public decimal Quantity { get; set; }
        public decimal Rate { get; set; }
        public decimal Amount { get; set; }
    }
}
