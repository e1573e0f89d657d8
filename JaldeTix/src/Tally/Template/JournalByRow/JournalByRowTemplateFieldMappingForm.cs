/*
 * Loads and saves per-company column mappings for a journal file with one ledger line per row,
 * then groups the rows into journal vouchers by voucher number and opens the journal by row
 * screen. The first row of each number supplies the date and narration. Every row, including that
 * first one, adds exactly one ledger line.
 */
using BusinessEntity.Interface;
using BusinessEntity.JournalByRowTemplate;
using BusinessEntity.QuickBooks;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility.Interface;

namespace JaldeTix.Tally.Template.JournalByRow
{
    /// <summary>
    /// Maps the columns of a journal file laid out by row: one row a ledger line with its debit or
    /// credit, the rows with the same voucher number one voucher. The vouchers then go to the journal
    /// by row screen.
    /// </summary>
    public class JournalByRowTemplateFieldMappingForm : TemplateFieldMappingForm
    {
        /// <summary>
        /// These field names are the same strings ShowNextForm reads, so a rename must happen in
        /// both places.
        /// </summary>
        public JournalByRowTemplateFieldMappingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
            : base(fileUtility, uiHelper, entityMetadata, "Journal By Row Template",
                  "Voucher_Number", "Transaction_Date", "Ledger_Name", "Debit", "Credit", "Reference_Number",
                  "Narration")
        {
        }

        protected override List<string> GetTemplateNames()
        {
            return UiHelper.GetJournalByRowTemplateNames(CompanyId);
        }

        protected override Dictionary<string, string> GetFieldMappings(string templateName)
        {
            return ToFieldMappingMap(UiHelper.GetJournalByRowTemplateFieldMappings(CompanyId, templateName), m => m.PririRaColumnName, m => m.JournalByRowTemplateColumnName);
        }

        protected override void SaveFieldMappings(string templateName, Dictionary<string, string> fieldMappings)
        {
            // The delete, keyed only by company and template name, runs before the add so that it
            // cannot reach the mappings just added.
            UiHelper.DeleteJournalByRowTemplateFieldMappings(CompanyId, templateName);
            UiHelper.AddJournalByRowTemplateFieldMapping(CompanyId, templateName, ToFieldMappingList(fieldMappings), Environment.UserName);
        }

        private static List<JournalByRowTemplateFieldMapping> ToFieldMappingList(Dictionary<string, string> fieldMappings)
        {
            return fieldMappings.Select(m => new JournalByRowTemplateFieldMapping { PririRaColumnName = m.Key, JournalByRowTemplateColumnName = m.Value }).ToList();
        }

        protected override void ShowNextForm(Dictionary<string, string> fieldMappings)
        {
            List<JournalEntity> entities = new List<JournalEntity>();
            ForEachTemplateRow(row =>
            {
                string number = GetValue(row, "Voucher_Number");
                // A linear scan of the vouchers built so far; non-adjacent rows with an equal
                // number, or two null numbers, land in one voucher.
                JournalEntity entity = entities.FirstOrDefault(en => en.VoucherNumber == number);
                if (entity == null)
                {
                    // The date takes .Value, so a first row whose date GetDate returns as null
                    // throws InvalidOperationException and stops the build.
                    entity = new JournalEntity { VoucherNumber = number, TransactionDate = GetDate(row, "Transaction_Date").Value, Narration = GetValue(row, "Narration") };
                    entities.Add(entity);
                }
                decimal debit = GetAmount(row, "Debit");
                // Any nonzero Debit, even a negative one, makes a debit line and the Credit column
                // is not read. Example: Debit 500 gives Debit 500; Debit 0 with Credit 300 gives
                // Credit 300; both zero gives a credit line of 0.
                entity.JournalLedgerEntities.Add(new JournalLedgerEntity(GetValue(row, "Ledger_Name"), debit != 0 ? "Debit" : "Credit", debit != 0 ? debit : GetAmount(row, "Credit"))
                {
                    ReferenceNumber = GetValue(row, "Reference_Number")
                });
            });
            new JournalByRowForm(FileUtility, UiHelper, EntityMetadata, entities).Show();
        }
    }
}
