/*
 * One sales voucher: header fields, sales ledger lines, tax lines and a total.
 */
using System;
using System.Collections.Generic;

namespace BusinessEntity.QuickBooks
{
    public class SalesEntity
    {
        public string VoucherType { get; set; }

        /// <summary>
        /// Nullable, so an invoice may carry no date.
        /// </summary>
        public DateTime? InvoiceDate { get; set; }

        public string InvoiceNumber { get; set; }

        public string CustomerName { get; set; }

        public string CustomerGstIn { get; set; }

        public string PlaceOfSupply { get; set; }

        public string Narration { get; set; }

        public List<SalesLedgerEntity> SalesLedgerEntities { get; set; } = new List<SalesLedgerEntity>();

        public List<TaxEntity> TaxEntities { get; set; } = new List<TaxEntity>();

        /// <summary>
        /// Set independently; nothing here sums the ledger or tax lines into it.
        /// </summary>
        public decimal TotalAmount { get; set; }
    }
}
