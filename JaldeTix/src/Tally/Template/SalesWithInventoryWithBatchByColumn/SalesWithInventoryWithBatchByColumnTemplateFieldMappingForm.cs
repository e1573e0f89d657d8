/*
 * Stores and reloads named column mappings for a sales with inventory with batch file laid out by
 * column, then turns each row into one entity with batch details, tax lines and expense lines.
 * Mapping load and save go through UiHelper for the current CompanyId, converting between stored
 * records and a dictionary keyed by PririRa column name. ShowNextForm reads every row through the
 * base class's row readers and sets each entity's total from its item amount plus all its ledger
 * amounts. The finished list then opens SalesWithInventoryWithBatchForm.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.QuickBooks;
using BusinessEntity.SalesWithInventoryWithBatchByColumnTemplate;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility.Interface;

namespace JaldeTix.Tally.Template.SalesWithInventoryWithBatchByColumn
{
    /// <summary>
    /// Maps the columns of a sales with inventory with batch file laid out by column: one row an item
    /// line of an invoice, and every column that no field is mapped to a ledger holding its amount for
    /// that line; tax ledgers become tax lines, the others expense lines. The lines then go to the
    /// sales with inventory with batch screen.
    /// </summary>
    public class SalesWithInventoryWithBatchByColumnTemplateFieldMappingForm : TemplateFieldMappingForm
    {
        /// <summary>
        /// These names must match the strings ShowNextForm passes to GetValue, GetDate and
        /// GetAmount; a change to one list needs the same change to the other.
        /// </summary>
        public SalesWithInventoryWithBatchByColumnTemplateFieldMappingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
            : base(fileUtility, uiHelper, entityMetadata, "Sales With Inventory With Batch By Column Template",
                  "Voucher_Type", "Invoice_Date", "Invoice_Number", "Order_Id", "Order_Date", "Customer_Name",
                  "Buyer_Name", "Customer_GSTIN", "Place_of_Supply", "Sales_Ledger_Name", "Inventory_Name",
                  "HSN_Code", "Inventory_Qty", "Inventory_Rate", "Inventory_UOM", "Discount", "Inventory_Amount",
                  "Batch_Number", "Godown_Name", "Mfg_Date", "Expiry_Date", "Narration")
        {
        }

        protected override List<string> GetTemplateNames()
        {
            return UiHelper.GetSalesWithInventoryWithBatchByColumnTemplateNames(CompanyId);
        }

        protected override Dictionary<string, string> GetFieldMappings(string templateName)
        {
            // Key is PririRaColumnName and value
            // SalesWithInventoryWithBatchByColumnTemplateColumnName, the reverse of
            // ToFieldMappingList.
            return ToFieldMappingMap(UiHelper.GetSalesWithInventoryWithBatchByColumnTemplateFieldMappings(CompanyId, templateName), m => m.PririRaColumnName, m => m.SalesWithInventoryWithBatchByColumnTemplateColumnName);
        }

        protected override void SaveFieldMappings(string templateName, Dictionary<string, string> fieldMappings)
        {
            // Delete then add, so the saved mappings replace the template's previous set.
            UiHelper.DeleteSalesWithInventoryWithBatchByColumnTemplateFieldMappings(CompanyId, templateName);
            UiHelper.AddSalesWithInventoryWithBatchByColumnTemplateFieldMapping(CompanyId, templateName, ToFieldMappingList(fieldMappings), Environment.UserName);
        }

        private static List<SalesWithInventoryWithBatchByColumnTemplateFieldMapping> ToFieldMappingList(Dictionary<string, string> fieldMappings)
        {
            // One record per dictionary entry; keys are unique, so no PririRa column name repeats.
            return fieldMappings.Select(m => new SalesWithInventoryWithBatchByColumnTemplateFieldMapping { PririRaColumnName = m.Key, SalesWithInventoryWithBatchByColumnTemplateColumnName = m.Value }).ToList();
        }

        protected override void ShowNextForm(Dictionary<string, string> fieldMappings)
        {
            List<SalesWithInventoryWithBatchEntity> entities = new List<SalesWithInventoryWithBatchEntity>();
            // Each row yields one entity; rows sharing an invoice number remain separate lines.
            ForEachTemplateRow(row =>
            {
                // Invoice_Date must yield a date or .Value throws InvalidOperationException. A
                // missing Order_Date becomes DateTime.MinValue, while Mfg_Date and Expiry_Date
                // stay null when absent.
                SalesWithInventoryWithBatchEntity entity = new SalesWithInventoryWithBatchEntity
                {
                    VoucherType = GetValue(row, "Voucher_Type"),
                    InvoiceDate = GetDate(row, "Invoice_Date").Value,
                    InvoiceNumber = GetValue(row, "Invoice_Number"),
                    OrderId = GetValue(row, "Order_Id"),
                    OrderDate = GetDate(row, "Order_Date") ?? default(DateTime),
                    CustomerName = GetValue(row, "Customer_Name"),
                    BuyerName = GetValue(row, "Buyer_Name"),
                    CustomerGstIn = GetValue(row, "Customer_GSTIN"),
                    PlaceOfSupply = GetValue(row, "Place_of_Supply"),
                    SalesLedgerName = GetValue(row, "Sales_Ledger_Name"),
                    InventoryName = GetValue(row, "Inventory_Name"),
                    HsnCode = GetValue(row, "HSN_Code"),
                    InventoryQty = GetAmount(row, "Inventory_Qty"),
                    InventoryRate = GetAmount(row, "Inventory_Rate"),
                    UnitOfMeasurement = GetValue(row, "Inventory_UOM"),
                    Discount = GetAmount(row, "Discount"),
                    InventoryAmount = GetAmount(row, "Inventory_Amount"),
                    Narration = GetValue(row, "Narration"),
                    BatchNumber = GetValue(row, "Batch_Number"),
                    GodownName = GetValue(row, "Godown_Name"),
                    MfgDate = GetDate(row, "Mfg_Date"),
                    ExpiryDate = GetDate(row, "Expiry_Date")
                };
                // Item1 is the ledger name and Item2 its amount on this row.
                var ledgerAmounts = GetLedgerAmounts(row);
                foreach (var ledgerAmount in ledgerAmounts)
                {
                    // Every pair lands in exactly one list, and every pair counts in TotalAmount.
                    // Example: an item amount of 800, a tax ledger of 144 and another ledger of 30
                    // give TotalAmount 974, one tax line and one expense line.
                    if (IsTaxLedger(ledgerAmount.Item1))
                    {
                        entity.TaxEntities.Add(new TaxEntity { TaxName = ledgerAmount.Item1, TaxAmount = ledgerAmount.Item2 });
                    }
                    else
                    {
                        entity.ExpenseEntities.Add(new ExpenseEntity { ExpenseLedgerName = ledgerAmount.Item1, ExpenseAmount = ledgerAmount.Item2 });
                    }
                }
                // The line's total is its item amount and its ledger columns, as the next screen checks it.
                entity.TotalAmount = entity.InventoryAmount + ledgerAmounts.Sum(l => l.Item2);
                // The entity is added only after TotalAmount is set, so every listed line carries
                // its full total.
                entities.Add(entity);
            });
            // The next screen gets the entities in the order ForEachTemplateRow visited the rows;
            // the mapping dictionary is not passed on.
            new SalesWithInventoryWithBatchForm(FileUtility, UiHelper, EntityMetadata, entities).Show();
        }
    }
}
