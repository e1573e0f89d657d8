/*
 * Holds one sales invoice line as plain settable values with no logic; besides the invoice it
 * carries order, buyer and reference details, and its tax and expense lists start empty instead of
 * null.
 */
using BusinessEntity.QuickBooks;
using System;
using System.Collections.Generic;

namespace BusinessEntity
{
    /// <summary>
    /// One sales invoice line with its stock item; the same shape as
    /// SalesWithInventoryWithBatchEntity without the batch fields.
    /// </summary>
    public class SalesWithInventoryEntity
    {
        public string VoucherType { get; set; }

        /// <summary>
        /// Not nullable, so an unset date is DateTime.MinValue; OrderDate behaves the same way.
        /// </summary>
        public DateTime InvoiceDate { get; set; }

        public DateTime OrderDate { get; set; }

        public string OrderId { get; set; }

        public string InvoiceNumber { get; set; }

        public string CustomerName { get; set; }

        public string CustomerGstIn { get; set; }

        public string PlaceOfSupply { get; set; }

        public string BuyerName { get; set; }

        public string BuyerAddress1 { get; set; }

        public string BuyerAddress2 { get; set; }

        public string Narration { get; set; }

        public string ReferenceNumber { get; set; }

        public string SalesLedgerName { get; set; }

        public string InventoryName { get; set; }

        public string HsnCode { get; set; }

        /// <summary>
        /// Quantity, rate, discount and both amounts are decimals defaulting to zero; nothing here
        /// ties InventoryAmount or TotalAmount to the others, so whoever fills the line must keep
        /// them consistent.
        /// </summary>
        public decimal InventoryQty { get; set; }

        public decimal InventoryRate { get; set; }

        public string UnitOfMeasurement { get; set; }

        public decimal Discount { get; set; }

        public decimal InventoryAmount { get; set; }

        public decimal TotalAmount { get; set; }

        public List<TaxEntity> TaxEntities { get; set; } = new List<TaxEntity>();

        public List<ExpenseEntity> ExpenseEntities { get; set; } = new List<ExpenseEntity>();
    }
}
