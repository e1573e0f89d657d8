/*
 * Loads and saves per-company column mappings for a debit notes file laid out by column, then
 * folds the rows into debit note vouchers for the debit notes screen. Rows are matched to a
 * voucher by debit note number. The first row with a given number supplies the header fields.
 * Every row adds its ledger columns to that voucher as tax lines or purchase ledger lines, and
 * adds their amounts to the voucher's running total.
 */
using BusinessEntity;
using BusinessEntity.DebitNotesByColumnTemplate;
using BusinessEntity.Interface;
using BusinessEntity.QuickBooks;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility.Interface;

namespace JaldeTix.Tally.Template.DebitNotesByColumn
{
    /// <summary>
    /// Maps the columns of a debit notes file laid out by column: one row (or several with the same
    /// number) a voucher, and every column that no field is mapped to a ledger holding its amount; tax
    /// ledgers become tax lines. The vouchers then go to the debit notes screen.
    /// </summary>
    public class DebitNotesByColumnTemplateFieldMappingForm : TemplateFieldMappingForm
    {
        /// <summary>
        /// The field names passed to the base are the same strings ShowNextForm reads, so a rename
        /// must happen in both places.
        /// </summary>
        public DebitNotesByColumnTemplateFieldMappingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
            : base(fileUtility, uiHelper, entityMetadata, "Debit Notes By Column Template",
                  "Voucher_Type", "Debit_Note_Date", "Debit_Note_Number", "Invoice_Date", "Invoice_Number",
                  "Supplier_Name", "Supplier_GSTIN", "Place_of_Supply", "Nature_of_Return", "Narration")
        {
        }

        protected override List<string> GetTemplateNames()
        {
            return UiHelper.GetDebitNotesByColumnTemplateNames(CompanyId);
        }

        protected override Dictionary<string, string> GetFieldMappings(string templateName)
        {
            return ToFieldMappingMap(UiHelper.GetDebitNotesByColumnTemplateFieldMappings(CompanyId, templateName), m => m.PririRaColumnName, m => m.DebitNotesByColumnTemplateColumnName);
        }

        protected override void SaveFieldMappings(string templateName, Dictionary<string, string> fieldMappings)
        {
            // The delete, keyed only by company and template name, precedes the add; swapping them
            // would let it reach the mappings just added.
            UiHelper.DeleteDebitNotesByColumnTemplateFieldMappings(CompanyId, templateName);
            UiHelper.AddDebitNotesByColumnTemplateFieldMapping(CompanyId, templateName, ToFieldMappingList(fieldMappings), Environment.UserName);
        }

        private static List<DebitNotesByColumnTemplateFieldMapping> ToFieldMappingList(Dictionary<string, string> fieldMappings)
        {
            // Dictionary keys become PririRaColumnName and values the template column name,
            // mirroring the selectors used in GetFieldMappings.
            return fieldMappings.Select(m => new DebitNotesByColumnTemplateFieldMapping { PririRaColumnName = m.Key, DebitNotesByColumnTemplateColumnName = m.Value }).ToList();
        }

        protected override void ShowNextForm(Dictionary<string, string> fieldMappings)
        {
            List<DebitNotesEntity> entities = new List<DebitNotesEntity>();
            ForEachTemplateRow(row =>
            {
                string number = GetValue(row, "Debit_Note_Number");
                // Each row scans the vouchers built so far, so rows with an equal number join one
                // voucher even when not adjacent, and two null numbers compare equal under ==.
                // Header values on a voucher's later rows are ignored.
                DebitNotesEntity entity = entities.FirstOrDefault(en => en.DebitNoteNumber == number);
                if (entity == null)
                {
                    entity = new DebitNotesEntity
                    {
                        VoucherType = GetValue(row, "Voucher_Type"),
                        DebitNoteDate = GetDate(row, "Debit_Note_Date"),
                        DebitNoteNumber = number,
                        InvoiceDate = GetDate(row, "Invoice_Date"),
                        InvoiceNumber = GetValue(row, "Invoice_Number"),
                        SupplierName = GetValue(row, "Supplier_Name"),
                        SupplierGstIn = GetValue(row, "Supplier_GSTIN"),
                        PlaceOfSupply = GetValue(row, "Place_of_Supply"),
                        NatureOfReturn = GetValue(row, "Nature_of_Return"),
                        Narration = GetValue(row, "Narration")
                    };
                    entities.Add(entity);
                }
                // Example: a row with a non-tax ledger at 2000 and a tax ledger at 360 adds 2360
                // to TotalAmount, one purchase line and one tax line. A later row with the same
                // number and 300 on that ledger brings the total to 2660 and adds a separate
                // purchase line.
                foreach (var ledgerAmount in GetLedgerAmounts(row))
                {
                    // The voucher's total is the sum of its ledger columns, as the next screen checks it.
                    entity.TotalAmount += ledgerAmount.Item2;
                    // IsTaxLedger sees only the ledger name, so the same column is classed the
                    // same way on every row.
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
            new DebitNotesForm(FileUtility, UiHelper, EntityMetadata, entities).Show();
        }
    }
}
