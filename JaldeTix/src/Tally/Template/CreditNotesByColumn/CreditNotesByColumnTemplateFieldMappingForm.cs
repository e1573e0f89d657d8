/*
 * Loads and saves per-company column mappings for a credit notes file laid out by column, then
 * folds the file's rows into credit note vouchers for the credit notes screen. Rows are matched to
 * a voucher by credit note number. The first row with a given number sets the header fields. Every
 * row adds its ledger columns to that voucher as tax lines or sales ledger lines, and adds their
 * amounts to the voucher's running total.
 */
using BusinessEntity;
using BusinessEntity.CreditNotesByColumnTemplate;
using BusinessEntity.Interface;
using BusinessEntity.QuickBooks;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility.Interface;

namespace JaldeTix.Tally.Template.CreditNotesByColumn
{
    /// <summary>
    /// Maps the columns of a credit notes file laid out by column: one row (or several with the same
    /// number) a voucher, and every column that no field is mapped to a ledger holding its amount; tax
    /// ledgers become tax lines. The vouchers then go to the credit notes screen.
    /// </summary>
    public class CreditNotesByColumnTemplateFieldMappingForm : TemplateFieldMappingForm
    {
        /// <summary>
        /// The field names passed to the base are the same strings ShowNextForm reads, so a rename
        /// must happen in both places.
        /// </summary>
        public CreditNotesByColumnTemplateFieldMappingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
            : base(fileUtility, uiHelper, entityMetadata, "Credit Notes By Column Template",
                  "Voucher_Type", "Credit_Note_Date", "Credit_Note_Number", "Invoice_Date", "Invoice_Number",
                  "Customer_Name", "Customer_GSTIN", "Place_of_Supply", "Nature_of_Return", "Narration")
        {
        }

        protected override List<string> GetTemplateNames()
        {
            return UiHelper.GetCreditNotesByColumnTemplateNames(CompanyId);
        }

        protected override Dictionary<string, string> GetFieldMappings(string templateName)
        {
            return ToFieldMappingMap(UiHelper.GetCreditNotesByColumnTemplateFieldMappings(CompanyId, templateName), m => m.PririRaColumnName, m => m.CreditNotesByColumnTemplateColumnName);
        }

        protected override void SaveFieldMappings(string templateName, Dictionary<string, string> fieldMappings)
        {
            // The delete, keyed only by company and template name, precedes the add; swapping them
            // would let it reach the mappings just added.
            UiHelper.DeleteCreditNotesByColumnTemplateFieldMappings(CompanyId, templateName);
            UiHelper.AddCreditNotesByColumnTemplateFieldMapping(CompanyId, templateName, ToFieldMappingList(fieldMappings), Environment.UserName);
        }

        private static List<CreditNotesByColumnTemplateFieldMapping> ToFieldMappingList(Dictionary<string, string> fieldMappings)
        {
            // Dictionary keys become PririRaColumnName and values the template column name,
            // mirroring the selectors used in GetFieldMappings.
            return fieldMappings.Select(m => new CreditNotesByColumnTemplateFieldMapping { PririRaColumnName = m.Key, CreditNotesByColumnTemplateColumnName = m.Value }).ToList();
        }

        protected override void ShowNextForm(Dictionary<string, string> fieldMappings)
        {
            List<CreditNotesEntity> entities = new List<CreditNotesEntity>();
            ForEachTemplateRow(row =>
            {
                string number = GetValue(row, "Credit_Note_Number");
                // Each row scans the vouchers built so far, so rows with an equal number join one
                // voucher even when not adjacent, and two null numbers compare equal under ==.
                // Header values on a voucher's later rows are ignored.
                CreditNotesEntity entity = entities.FirstOrDefault(en => en.CreditNoteNumber == number);
                if (entity == null)
                {
                    entity = new CreditNotesEntity
                    {
                        VoucherType = GetValue(row, "Voucher_Type"),
                        CreditNoteDate = GetDate(row, "Credit_Note_Date"),
                        CreditNoteNumber = number,
                        InvoiceDate = GetDate(row, "Invoice_Date"),
                        InvoiceNumber = GetValue(row, "Invoice_Number"),
                        CustomerName = GetValue(row, "Customer_Name"),
                        CustomerGstIn = GetValue(row, "Customer_GSTIN"),
                        PlaceOfSupply = GetValue(row, "Place_of_Supply"),
                        NatureOfReturn = GetValue(row, "Nature_of_Return"),
                        Narration = GetValue(row, "Narration")
                    };
                    entities.Add(entity);
                }
                // Example: a row with a non-tax ledger at 1000 and a tax ledger at 180 adds 1180
                // to TotalAmount, one sales line and one tax line. A later row with the same
                // number and 500 on that non-tax ledger brings the total to 1680 and adds a second
                // sales line rather than merging into the first.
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
                        entity.SalesLedgerEntities.Add(new SalesLedgerEntity(ledgerAmount.Item1, ledgerAmount.Item2));
                    }
                }
            });
            new CreditNotesForm(FileUtility, UiHelper, EntityMetadata, entities).Show();
        }
    }
}
