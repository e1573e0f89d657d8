using BusinessEntity.Interface;
using BusinessEntity.JournalByColumnTemplate;
using BusinessEntity.QuickBooks;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility.Interface;

namespace JaldeTix.Tally.Template.JournalByColumn
{
    /// <summary>
    /// Maps the columns of a journal file laid out by column: one row (or several with the same voucher
    /// number) a voucher, and every column that no field is mapped to a ledger, a positive amount a
    /// debit and a negative one a credit. The vouchers then go to the journal by column screen.
    /// </summary>
    public class JournalByColumnTemplateFieldMappingForm : TemplateFieldMappingForm
    {
        public JournalByColumnTemplateFieldMappingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
            : base(fileUtility, uiHelper, entityMetadata, "Journal By Column Template",
                  "Voucher_Number", "Transaction_Date", "Narration")
        {
        }

        protected override List<string> GetTemplateNames()
        {
            return UiHelper.GetJournalByColumnTemplateNames(CompanyId);
        }

        protected override Dictionary<string, string> GetFieldMappings(string templateName)
        {
            return ToFieldMappingMap(UiHelper.GetJournalByColumnTemplateFieldMappings(CompanyId, templateName), m => m.PririRaColumnName, m => m.JournalByColumnTemplateColumnName);
        }

        protected override void SaveFieldMappings(string templateName, Dictionary<string, string> fieldMappings)
        {
            UiHelper.DeleteJournalByColumnTemplateFieldMappings(CompanyId, templateName);
            UiHelper.AddJournalByColumnTemplateFieldMapping(CompanyId, templateName, ToFieldMappingList(fieldMappings), Environment.UserName);
        }

        private static List<JournalByColumnTemplateFieldMapping> ToFieldMappingList(Dictionary<string, string> fieldMappings)
        {
            return fieldMappings.Select(m => new JournalByColumnTemplateFieldMapping { PririRaColumnName = m.Key, JournalByColumnTemplateColumnName = m.Value }).ToList();
        }

        protected override void ShowNextForm(Dictionary<string, string> fieldMappings)
        {
            List<JournalEntity> entities = new List<JournalEntity>();
            ForEachTemplateRow(row =>
            {
                string number = GetValue(row, "Voucher_Number");
                JournalEntity entity = entities.FirstOrDefault(en => en.VoucherNumber == number);
                if (entity == null)
                {
                    entity = new JournalEntity
                    {
                        VoucherNumber = number,
                        TransactionDate = GetDate(row, "Transaction_Date").Value,
                        Narration = GetValue(row, "Narration")
                    };
                    entities.Add(entity);
                }
                foreach (var ledgerAmount in GetLedgerAmounts(row))
                {
                    // A positive amount is a debit and a negative one a credit.
                    entity.JournalLedgerEntities.Add(new JournalLedgerEntity(ledgerAmount.Item1, ledgerAmount.Item2 < 0 ? "Credit" : "Debit", Math.Abs(ledgerAmount.Item2)));
                }
            });
            new JournalByColumnForm(FileUtility, UiHelper, EntityMetadata, entities).Show();
        }
    }
}
