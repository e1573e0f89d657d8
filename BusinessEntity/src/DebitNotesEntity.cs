/*
 * One debit note without stock lines: supplier header fields, a total, and lists of
 * purchase-ledger and tax entries. Both dates are nullable, so missing dates stay null. The lists
 * start empty rather than null, and TotalAmount is stored as given, not summed from them.
 */
using BusinessEntity.QuickBooks;
using System;
using System.Collections.Generic;

namespace BusinessEntity
{
    public class DebitNotesEntity
    {
        public string VoucherType { get; set; }

        public DateTime? InvoiceDate { get; set; }

        public string InvoiceNumber { get; set; }

        public string SupplierName { get; set; }

        public string SupplierGstIn { get; set; }

        public string PlaceOfSupply { get; set; }

        public string Narration { get; set; }

        public DateTime? DebitNoteDate { get; set; }

        public string DebitNoteNumber { get; set; }

        public string NatureOfReturn { get; set; }

        public decimal TotalAmount { get; set; }

        public List<PurchaseLedgerEntity> PurchaseLedgerEntities { get; set; } = new List<PurchaseLedgerEntity>();

        public List<TaxEntity> TaxEntities { get; set; } = new List<TaxEntity>();
    }
}
