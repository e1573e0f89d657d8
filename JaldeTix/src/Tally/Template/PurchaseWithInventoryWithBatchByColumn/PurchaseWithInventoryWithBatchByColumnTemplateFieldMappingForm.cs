/*
 * Stores and reloads named column mappings for a purchase with inventory with batch file laid out
 * by column, then turns each row of the loaded file into one purchase entity with tax and purchase
 * ledger lines. The overrides read template names and mappings for the current CompanyId through
 * UiHelper. They also replace a template's stored mappings on save and convert between the stored
 * mapping records and a dictionary keyed by PririRa column name. ShowNextForm reads every row
 * through the base class's row readers, using the field names given to the constructor, and passes
 * the finished list to PurchaseWithInventoryWithBatchForm.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.PurchaseWithInventoryWithBatchByColumnTemplate;
using BusinessEntity.QuickBooks;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility.Interface;

namespace JaldeTix.Tally.Template.PurchaseWithInventoryWithBatchByColumn
{
    /// <summary>
    /// Maps the columns of a purchase with inventory with batch file laid out by column: one row an
    /// item line of an invoice, and every column that no field is mapped to a ledger holding its amount
    /// for that line; tax ledgers become tax lines, the others purchase ledger lines. The lines then go
    /// to the purchase with inventory with batch screen.
    /// </summary>
    public class PurchaseWithInventoryWithBatchByColumnTemplateFieldMappingForm : TemplateFieldMappingForm
    {
        /// <summary>
        /// These field names are the same strings ShowNextForm passes to GetValue, GetDate and
        /// GetAmount, so a field renamed or added here must change there too.
        /// </summary>
        public PurchaseWithInventoryWithBatchByColumnTemplateFieldMappingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
            : base(fileUtility, uiHelper, entityMetadata, "Purchase With Inventory With Batch By Column Template",
                  "Voucher_Type", "Invoice_Date", "Invoice_Number", "Supplier_Name", "Supplier_GSTIN",
                  "Place_of_Supply", "Purchase_Ledger_Name", "Inventory_Name", "HSN_Code", "Inventory_Qty",
                  "Inventory_Rate", "Inventory_UOM", "Inventory_Amount", "Batch_Number", "Godown_Name", "Mfg_Date",
                  "Expiry_Date", "Narration")
        {
        }

        protected override List<string> GetTemplateNames()
        {
            return UiHelper.GetPurchaseWithInventoryWithBatchByColumnTemplateNames(CompanyId);
        }

        protected override Dictionary<string, string> GetFieldMappings(string templateName)
        {
            // Each record's PririRaColumnName becomes the key and its file column name the value,
            // the reverse of ToFieldMappingList, so mappings loaded here and saved back keep the
            // same shape.
            return ToFieldMappingMap(UiHelper.GetPurchaseWithInventoryWithBatchByColumnTemplateFieldMappings(CompanyId, templateName), m => m.PririRaColumnName, m => m.PurchaseWithInventoryWithBatchByColumnTemplateColumnName);
        }

        protected override void SaveFieldMappings(string templateName, Dictionary<string, string> fieldMappings)
        {
            // The template's stored mappings are deleted before the current set is added, so a
            // save replaces the set instead of adding to it; Environment.UserName supplies the
            // name of the user running the process.
            UiHelper.DeletePurchaseWithInventoryWithBatchByColumnTemplateFieldMappings(CompanyId, templateName);
            UiHelper.AddPurchaseWithInventoryWithBatchByColumnTemplateFieldMapping(CompanyId, templateName, ToFieldMappingList(fieldMappings), Environment.UserName);
        }

        private static List<PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping> ToFieldMappingList(Dictionary<string, string> fieldMappings)
        {
            // One record per dictionary entry; because dictionary keys are unique, each PririRa
            // column name appears at most once in the saved list.
            return fieldMappings.Select(m => new PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping { PririRaColumnName = m.Key, PurchaseWithInventoryWithBatchByColumnTemplateColumnName = m.Value }).ToList();
        }

        protected override void ShowNextForm(Dictionary<string, string> fieldMappings)
        {
            List<PurchaseWithInventoryWithBatchEntity> entities = new List<PurchaseWithInventoryWithBatchEntity>();
            // Each row becomes its own entity, so rows that share an invoice number stay separate
            // lines here.
            ForEachTemplateRow(row =>
            {
                // Invoice_Date must yield a date, because .Value on an empty nullable throws
                // InvalidOperationException and ends the build. Mfg_Date and Expiry_Date are
                // assigned as nullable and stay null when absent.
                PurchaseWithInventoryWithBatchEntity entity = new PurchaseWithInventoryWithBatchEntity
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
                    BatchNumber = GetValue(row, "Batch_Number"),
                    GodownName = GetValue(row, "Godown_Name"),
                    MfgDate = GetDate(row, "Mfg_Date"),
                    ExpiryDate = GetDate(row, "Expiry_Date")
                };
                // Each pair holds a ledger name in Item1 and that ledger's amount on this row in
                // Item2.
                var ledgerAmounts = GetLedgerAmounts(row);
                foreach (var ledgerAmount in ledgerAmounts)
                {
                    // Each pair goes to exactly one list, yet both kinds count in TotalAmount.
                    // Example: an item amount of 1000, a tax ledger column of 180 and another
                    // ledger column of 50 give TotalAmount 1230, one tax line and one purchase
                    // ledger line.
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
                entities.Add(entity);
            });
            // Only the built entities go on, in the order ForEachTemplateRow visited the rows; the
            // mapping dictionary itself is not passed to the next screen.
            new PurchaseWithInventoryWithBatchForm(FileUtility, UiHelper, EntityMetadata, entities).Show();
        }
    }
}
