/*
 * Loads and saves per-company column mappings for a purchase file laid out by column, then folds
 * the rows into purchase vouchers keyed by invoice number and opens the purchase screen. The first
 * row with a given number supplies the header fields. Each row adds its ledger columns to that
 * voucher as tax lines or purchase ledger lines, and adds their amounts to its total.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.PurchaseByColumnTemplate;
using BusinessEntity.QuickBooks;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility.Interface;

namespace JaldeTix.Tally.Template.PurchaseByColumn
{
    /// <summary>
    /// Maps the columns of a purchase file laid out by column: one row (or several with the same
    /// number) a voucher, and every column that no field is mapped to a ledger holding its amount; tax
    /// ledgers become tax lines. The vouchers then go to the purchase screen.
    /// </summary>
    public class PurchaseByColumnTemplateFieldMappingForm : TemplateFieldMappingForm
    {
        /// <summary>
        /// These field names are the same strings ShowNextForm reads, so a rename must happen in
        /// both places.
        /// </summary>
        public PurchaseByColumnTemplateFieldMappingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
            : base(fileUtility, uiHelper, entityMetadata, "Purchase By Column Template",
                  "Voucher_Type", "Invoice_Date", "Invoice_Number", "Supplier_Name", "Supplier_GSTIN",
                  "Place_of_Supply", "Narration")
        {
        }

        protected override List<string> GetTemplateNames()
        {
            return UiHelper.GetPurchaseByColumnTemplateNames(CompanyId);
        }

        protected override Dictionary<string, string> GetFieldMappings(string templateName)
        {
            return ToFieldMappingMap(UiHelper.GetPurchaseByColumnTemplateFieldMappings(CompanyId, templateName), m => m.PririRaColumnName, m => m.PurchaseByColumnTemplateColumnName);
        }

        protected override void SaveFieldMappings(string templateName, Dictionary<string, string> fieldMappings)
        {
            // The delete, keyed only by company and template name, precedes the add; swapping them
            // would let it reach the mappings just added.
            UiHelper.DeletePurchaseByColumnTemplateFieldMappings(CompanyId, templateName);
            UiHelper.AddPurchaseByColumnTemplateFieldMapping(CompanyId, templateName, ToFieldMappingList(fieldMappings), Environment.UserName);
        }

        private static List<PurchaseByColumnTemplateFieldMapping> ToFieldMappingList(Dictionary<string, string> fieldMappings)
        {
            // Dictionary keys become PririRaColumnName and values the template column name,
            // mirroring the selectors used in GetFieldMappings.
            return fieldMappings.Select(m => new PurchaseByColumnTemplateFieldMapping { PririRaColumnName = m.Key, PurchaseByColumnTemplateColumnName = m.Value }).ToList();
        }

        protected override void ShowNextForm(Dictionary<string, string> fieldMappings)
        {
            List<PurchaseEntity> entities = new List<PurchaseEntity>();
            ForEachTemplateRow(row =>
            {
                string number = GetValue(row, "Invoice_Number");
                // The invoice number alone groups rows, so two suppliers' invoices with the same
                // number merge into one voucher under the first row's supplier. Two null numbers
                // also compare equal.
                PurchaseEntity entity = entities.FirstOrDefault(en => en.InvoiceNumber == number);
                if (entity == null)
                {
                    // InvoiceDate takes .Value, so a first row whose date GetDate returns as null
                    // throws InvalidOperationException and stops the build.
                    entity = new PurchaseEntity
                    {
                        VoucherType = GetValue(row, "Voucher_Type"),
                        InvoiceDate = GetDate(row, "Invoice_Date").Value,
                        InvoiceNumber = number,
                        SupplierName = GetValue(row, "Supplier_Name"),
                        SupplierGstIn = GetValue(row, "Supplier_GSTIN"),
                        PlaceOfSupply = GetValue(row, "Place_of_Supply"),
                        Narration = GetValue(row, "Narration")
                    };
                    entities.Add(entity);
                }
                // Example: a row with a non-tax ledger at 1000 and a tax ledger at 120 adds 1120
                // to the total, one purchase line and one tax line. A later row with the same
                // number at 400 raises the total to 1520 with a second purchase line.
                foreach (var ledgerAmount in GetLedgerAmounts(row))
                {
                    // The voucher's total is the sum of its ledger columns, as the next screen checks it.
                    entity.TotalAmount += ledgerAmount.Item2;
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
            });
            new PurchaseForm(FileUtility, UiHelper, EntityMetadata, entities).Show();
        }
    }
}
