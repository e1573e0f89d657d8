/*
 * One sales invoice line for a single batch-tracked stock item: order and invoice header, customer
 * and buyer details, sales ledger, item quantity, rate, unit, discount and amount, plus batch,
 * godown and lists of tax, expense and sales-ledger entries that start empty.
 */
using BusinessEntity.QuickBooks;
using System;
using System.Collections.Generic;

namespace BusinessEntity
{
    public class SalesWithInventoryWithBatchEntity
    {
        public string VoucherType { get; set; }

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

        public string SalesLedgerName { get; set; }

        public string InventoryName { get; set; }

        public string HsnCode { get; set; }

        public decimal InventoryQty { get; set; }

        public decimal InventoryRate { get; set; }

        public string UnitOfMeasurement { get; set; }

        /// <summary>
        /// Discount and InventoryAmount are both stored as given; no code here applies the discount
        /// to quantity times rate.
        /// </summary>
        public decimal Discount { get; set; }
        public decimal InventoryAmount { get; set; }

        public decimal TotalAmount { get; set; }

        public string ReferenceNumber { get; set; }
        /// <summary>
        /// MfgDate and ExpiryDate are nullable, unlike InvoiceDate and OrderDate, which read as
        /// DateTime.MinValue when unset.
        /// </summary>
        public DateTime? MfgDate { get; set; }

        public DateTime? ExpiryDate { get; set; }

        public string BatchNumber { get; set; }

        public string GodownName { get; set; }

        public List<TaxEntity> TaxEntities { get; set; } = new List<TaxEntity>();

        public List<ExpenseEntity> ExpenseEntities { get; set; } = new List<ExpenseEntity>();

        public List<SalesLedgerEntity> SalesLedgerEntities { get; set; } = new List<SalesLedgerEntity>();
    }
}
