/*
 * One purchase invoice without stock lines: supplier header, a stored total, and lists of
 * purchase-ledger and tax entries that start empty. InvoiceDate is non-nullable, so an unset date
 * reads as DateTime.MinValue.
 */
using BusinessEntity.QuickBooks;
using System;
using System.Collections.Generic;

namespace BusinessEntity
{
    public class PurchaseEntity
    {
        public string VoucherType { get; set; }

        public DateTime InvoiceDate { get; set; }

        public string InvoiceNumber { get; set; }

        public string SupplierName { get; set; }

        public string SupplierGstIn { get; set; }

        public string PlaceOfSupply { get; set; }

        public string Narration { get; set; }

        public decimal TotalAmount { get; set; }

        public List<PurchaseLedgerEntity> PurchaseLedgerEntities { get; set; } = new List<PurchaseLedgerEntity>();

        public List<TaxEntity> TaxEntities { get; set; } = new List<TaxEntity>();
    }
}
