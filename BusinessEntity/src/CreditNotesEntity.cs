/*
 * One credit note without stock lines: header fields, a total, and lists of sales-ledger and tax
 * entries. Both dates are nullable, so missing dates stay null. The lists start empty rather than
 * null, and TotalAmount is stored as given, not summed from them.
 */
using BusinessEntity.QuickBooks;
using System;
using System.Collections.Generic;

namespace BusinessEntity
{
    public class CreditNotesEntity
    {
        public string VoucherType { get; set; }

        public DateTime? InvoiceDate { get; set; }

        public string InvoiceNumber { get; set; }

        public string CustomerName { get; set; }

        public string CustomerGstIn { get; set; }

        public string PlaceOfSupply { get; set; }

        public string Narration { get; set; }

        public DateTime? CreditNoteDate { get; set; }

        public string CreditNoteNumber { get; set; }

        public string NatureOfReturn { get; set; }

        public decimal TotalAmount { get; set; }

        public List<SalesLedgerEntity> SalesLedgerEntities { get; set; } = new List<SalesLedgerEntity>();

        public List<TaxEntity> TaxEntities { get; set; } = new List<TaxEntity>();
    }
}
