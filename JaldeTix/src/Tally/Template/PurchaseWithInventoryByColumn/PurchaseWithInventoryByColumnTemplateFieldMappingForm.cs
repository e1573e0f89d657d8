/*
 * Loads and saves per-company column mappings for a purchase with inventory file laid out by
 * column, then builds one item line per row and opens the purchase with inventory screen with
 * them. Each row's ledger columns are attached to that same line as tax lines or purchase ledger
 * lines. They are then added to the item amount to give the line's total.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.PurchaseWithInventoryByColumnTemplate;
using BusinessEntity.QuickBooks;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility.Interface;

namespace JaldeTix.Tally.Template.PurchaseWithInventoryByColumn
{
    /// <summary>
    /// Maps the columns of a purchase with inventory file laid out by column: one row an item line of
    /// an invoice, and every column that no field is mapped to a ledger holding its amount for that
    /// line; tax ledgers become tax lines, the others purchase ledger lines. The lines then go to the
    /// purchase with inventory screen.
    /// </summary>
    public class PurchaseWithInventoryByColumnTemplateFieldMappingForm : TemplateFieldMappingForm
    {
        /// <summary>
        /// These field names are the same strings ShowNextForm reads, so a rename must happen in
        /// both places.
        /// </summary>
        public PurchaseWithInventoryByColumnTemplateFieldMappingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
            : base(fileUtility, uiHelper, entityMetadata, "Purchase With Inventory By Column Template",
                  "Voucher_Type", "Invoice_Date", "Invoice_Number", "Supplier_Name", "Supplier_GSTIN",
                  "Place_of_Supply", "Purchase_Ledger_Name", "Inventory_Name", "HSN_Code", "Inventory_Qty",
                  "Inventory_Rate", "Inventory_UOM", "Inventory_Amount", "Discount", "Narration")
        {
        }

        protected override List<string> GetTemplateNames()
        {
            return UiHelper.GetPurchaseWithInventoryByColumnTemplateNames(CompanyId);
        }

        protected override Dictionary<string, string> GetFieldMappings(string templateName)
        {
            return ToFieldMappingMap(UiHelper.GetPurchaseWithInventoryByColumnTemplateFieldMappings(CompanyId, templateName), m => m.PririRaColumnName, m => m.PurchaseWithInventoryByColumnTemplateColumnName);
        }

        protected override void SaveFieldMappings(string templateName, Dictionary<string, string> fieldMappings)
        {
            // The delete, keyed only by company and template name, precedes the add; swapping them
            // would let it reach the mappings just added.
            UiHelper.DeletePurchaseWithInventoryByColumnTemplateFieldMappings(CompanyId, templateName);
            UiHelper.AddPurchaseWithInventoryByColumnTemplateFieldMapping(CompanyId, templateName, ToFieldMappingList(fieldMappings), Environment.UserName);
        }

        private static List<PurchaseWithInventoryByColumnTemplateFieldMapping> ToFieldMappingList(Dictionary<string, string> fieldMappings)
        {
            // Dictionary keys become PririRaColumnName and values the template column name,
            // mirroring the selectors used in GetFieldMappings.
            return fieldMappings.Select(m => new PurchaseWithInventoryByColumnTemplateFieldMapping { PririRaColumnName = m.Key, PurchaseWithInventoryByColumnTemplateColumnName = m.Value }).ToList();
        }

        protected override void ShowNextForm(Dictionary<string, string> fieldMappings)
        {
            List<PurchaseWithInventoryEntity> entities = new List<PurchaseWithInventoryEntity>();
            // No grouping happens: rows sharing an invoice number stay separate entries, each
            // carrying its own copy of the header fields.
            ForEachTemplateRow(row =>
            {
                // InvoiceDate takes .Value, so any row whose date GetDate returns as null throws
                // InvalidOperationException and stops the build. Quantity, rate, amount and
                // discount are each read with GetAmount.
                PurchaseWithInventoryEntity entity = new PurchaseWithInventoryEntity
                {
                    VoucherType = GetValue(row, "Voucher_Type"),
                    InvoiceDate = GetDate(row, "Invoice_Date").Value,
                    InvoiceNumber = GetValue(row, "Invoice_Number"),
                    SupplierName = GetValue(row, "Supplier_Name"),
                    SupplierGstIn = GetValue(row, "Supplier_GSTIN"),
                    PlaceOfSupply = GetValue(row, "Place_of_Supply"),
                    PurchaseLedgerName = GetValue(row, "Purchase_Ledger_Name"),
                    InventoryName = GetValue(row, "Inventory_Name"),
                    HsnCode = GetValue(row, "HSN_Code"),
                    InventoryQty = GetAmount(row, "Inventory_Qty"),
                    InventoryRate = GetAmount(row, "Inventory_Rate"),
                    UnitOfMeasurement = GetValue(row, "Inventory_UOM"),
                    InventoryAmount = GetAmount(row, "Inventory_Amount"),
                    Narration = GetValue(row, "Narration"),
                    Discount = GetAmount(row, "Discount")
                };
                // Example: InventoryAmount 2000, a non-tax ledger at 100 and a tax ledger at 378
                // give one purchase line, one tax line and a TotalAmount of 2478.
                var ledgerAmounts = GetLedgerAmounts(row);
                foreach (var ledgerAmount in ledgerAmounts)
                {
                    // IsTaxLedger sees only the ledger name, so a column is classed the same way
                    // on every row.
                    if (IsTaxLedger(ledgerAmount.Item1))
                    {
                        entity.TaxEntities.Add(new TaxEntity { TaxName = ledgerAmount.Item1, TaxAmount = ledgerAmount.Item2 });
                    }
                    else
                    {
                        entity.PurchaseLedgerEntities.Add(new PurchaseLedgerEntity(ledgerAmount.Item1, ledgerAmount.Item2));
                    }
                }
                // The line's total is its item amount and its ledger columns, as the next screen checks it.
                entity.TotalAmount = entity.InventoryAmount + ledgerAmounts.Sum(l => l.Item2);
                // Discount is kept on the entry but takes no part in TotalAmount, which is set
                // from the item amount and ledger columns only.
                entities.Add(entity);
            });
            new PurchaseWithInventoryForm(FileUtility, UiHelper, EntityMetadata, entities).Show();
        }
    }
}
