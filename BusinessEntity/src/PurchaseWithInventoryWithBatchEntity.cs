/*
 * One purchase invoice line for a single stock item tracked by batch: supplier header, purchase
 * ledger, item name, HsnCode, quantity, rate, unit and amount, plus batch number, godown and lists
 * of tax and purchase-ledger entries that start empty. InventoryAmount and TotalAmount are stored
 * as given, not derived here.
 */
using BusinessEntity.QuickBooks;
using System;
using System.Collections.Generic;

namespace BusinessEntity
{
    public class PurchaseWithInventoryWithBatchEntity 
    {
        public string VoucherType { get; set; }

        public DateTime InvoiceDate { get; set; }

        public string InvoiceNumber { get; set; }

        public string SupplierName { get; set; }

        public string SupplierGstIn { get; set; }

        public string PlaceOfSupply { get; set; }

        public string Narration { get; set; }

        public string PurchaseLedgerName { get; set; }

        public string InventoryName { get; set; }

        public string HsnCode { get; set; }
        public decimal InventoryQty { get; set; }

        public decimal InventoryRate { get; set; }

        public string UnitOfMeasurement { get; set; }

        public decimal InventoryAmount { get; set; }

        public decimal TotalAmount { get; set; }

        /// <summary>
        /// MfgDate and ExpiryDate are nullable, so items without them stay null; nothing here
        /// checks that one falls before the other.
        /// </summary>
        public DateTime? MfgDate { get; set; }

        public DateTime? ExpiryDate { get; set; }

        public string BatchNumber { get; set; }

        public string GodownName { get; set; }

        public List<TaxEntity> TaxEntities { get; set; } = new List<TaxEntity>();

        public List<PurchaseLedgerEntity> PurchaseLedgerEntities { get; set; } = new List<PurchaseLedgerEntity>();
    }
}
