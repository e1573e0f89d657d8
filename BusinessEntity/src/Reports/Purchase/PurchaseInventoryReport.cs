/*
 * Describes one purchase line as plain properties: voucher and invoice dates, place of supply,
 * decimal quantity, rate and amount, and the inventory name.
 */
using System;

namespace BusinessEntity.Reports.Purchase
{
    public class PurchaseInventoryReport
    {
        public DateTime VoucherDate { get; set; }
        public DateTime InvoiceDate { get; set; }
        public string PlaceOfSupply { get; set; }
        public decimal Quantity { get; set; }
        public decimal Rate { get; set; }
        public decimal Amount { get; set; }
        public string InventoryName { get; set; }
    }
}
