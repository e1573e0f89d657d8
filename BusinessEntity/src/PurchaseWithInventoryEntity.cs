/*
 * Holds one purchase invoice line as plain settable values with no logic, so whoever fills it
 * decides every value; the tax and ledger lists start empty instead of null, so an untouched
 * entity can be appended to straight away.
 */
using BusinessEntity.QuickBooks;
using System;
using System.Collections.Generic;

namespace BusinessEntity
{
    /// <summary>
    /// One purchase invoice line with its stock item; the same shape as
    /// PurchaseWithInventoryWithBatchEntity without the batch fields.
    /// </summary>
    public class PurchaseWithInventoryEntity
    {
        public string VoucherType { get; set; }

        /// <summary>
        /// Not nullable, so a line whose date was never set carries DateTime.MinValue.
        /// </summary>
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

        public decimal Discount { get; set; }

        public decimal InventoryAmount { get; set; }

        public decimal TotalAmount { get; set; }

        /// <summary>
        /// Starts empty so tax lines can be added without a null check; a line with no tax simply
        /// leaves it empty.
        /// </summary>
        public List<TaxEntity> TaxEntities { get; set; } = new List<TaxEntity>();

        public List<PurchaseLedgerEntity> PurchaseLedgerEntities { get; set; } = new List<PurchaseLedgerEntity>();
    }
}
