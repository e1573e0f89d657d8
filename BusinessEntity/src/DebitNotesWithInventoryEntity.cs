/*
 * One debit-note line carrying a single stock item: debit note and original invoice references,
 * order details, supplier and seller, purchase ledger, item quantity, rate, unit, discount and
 * amount, plus lists of tax, expense and purchase-ledger entries that start empty. Unlike
 * DebitNotesEntity, every date here is a non-nullable DateTime, so an unset date reads as
 * DateTime.MinValue.
 */
using BusinessEntity.QuickBooks;
using System;
using System.Collections.Generic;

namespace BusinessEntity
{
    public class DebitNotesWithInventoryEntity
    {
        public string VoucherType { get; set; }

        public DateTime InvoiceDate { get; set; }

        public DateTime DebitNoteDate { get; set; }

        public DateTime OrderDate { get; set; }

        public string OrderId { get; set; }

        public string DebitNoteNumber { get; set; }

        public string ReferenceNumber { get; set; }

        public string InvoiceNumber { get; set; }

        public string SupplierName { get; set; }

        public string SupplierGstIn { get; set; }

        public string PlaceOfSupply { get; set; }

        public string SellerName { get; set; }

        public string SellerAddress1 { get; set; }

        public string SellerAddress2 { get; set; }

        public string Narration { get; set; }

        public string PurchaseLedgerName { get; set; }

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

        public List<PurchaseLedgerEntity> PurchaseLedgerEntities { get; set; } = new List<PurchaseLedgerEntity>();
    }
}
