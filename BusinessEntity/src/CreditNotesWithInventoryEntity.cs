/*
 * One credit-note line carrying a single stock item: credit note and original invoice references,
 * order details, customer and buyer, sales ledger, item quantity, rate, unit, discount and amount,
 * plus lists of tax, expense and sales-ledger entries that start empty. Unlike CreditNotesEntity,
 * every date here is a non-nullable DateTime, so an unset date reads as DateTime.MinValue.
 */
using BusinessEntity.QuickBooks;
using System;
using System.Collections.Generic;

namespace BusinessEntity
{
    public class CreditNotesWithInventoryEntity
    {
        public string VoucherType { get; set; }

        public DateTime InvoiceDate { get; set; }

        public DateTime CreditNoteDate { get; set; }

        public DateTime OrderDate { get; set; }

        public string OrderId { get; set; }

        public string CreditNoteNumber { get; set; }

        public string ReferenceNumber { get; set; }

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

        /// <summary>
        /// Quantity, rate, discount and InventoryAmount are stored independently; nothing here
        /// derives the amount or TotalAmount from them.
        /// </summary>
        public decimal InventoryQty { get; set; }

        public decimal InventoryRate { get; set; }

        public string UnitOfMeasurement { get; set; }

        public decimal Discount { get; set; }

        public decimal InventoryAmount { get; set; }

        public decimal TotalAmount { get; set; }

        public string NatureOfReturn { get; set; }

        public List<TaxEntity> TaxEntities { get; set; } = new List<TaxEntity>();

        public List<ExpenseEntity> ExpenseEntities { get; set; } = new List<ExpenseEntity>();

        public List<SalesLedgerEntity> SalesLedgerEntities { get; set; } = new List<SalesLedgerEntity>();
    }
}
