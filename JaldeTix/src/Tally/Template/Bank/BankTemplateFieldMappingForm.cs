/*
 * Bank-file template mapping: the base form handles template choice, column mapping and row
 * reading, and this class supplies the bank template's field names and its storage. Saved mappings
 * are kept per company and template name. When the user continues, each mapped row becomes a bank
 * statement entry, and the list opens the bank or cash voucher screen.
 */
using BusinessEntity;
using BusinessEntity.BankTemplate;
using BusinessEntity.Interface;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility.Interface;

namespace JaldeTix.Tally.Template.Bank
{
    /// <summary>
    /// Maps the columns of a bank file, one row a transaction, and sends the rows to the bank or cash
    /// screen.
    /// </summary>
    public class BankTemplateFieldMappingForm : TemplateFieldMappingForm
    {
        /// <summary>
        /// These names are the mapping keys; ShowNextForm reads values by exactly these strings, so
        /// the two lists must stay in step.
        /// </summary>
        public BankTemplateFieldMappingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
            : base(fileUtility, uiHelper, entityMetadata, "Bank Template",
                  "Transaction_Date", "Ledger_Name", "Deposit", "Withdrawal", "Cost_Centre", "Narration",
                  "Reference_Number", "Voucher_Number", "Instrument_Number", "Instrument_Date", "Instrument_Bank_Name")
        {
        }

        protected override List<string> GetTemplateNames()
        {
            return UiHelper.GetBankTemplateNames(CompanyId);
        }

        protected override Dictionary<string, string> GetFieldMappings(string templateName)
        {
            // Keys are the program's field names and values are the file's column names, the same
            // shape SaveFieldMappings receives.
            return ToFieldMappingMap(UiHelper.GetBankTemplateFieldMappings(CompanyId, templateName), m => m.PririRaColumnName, m => m.BankTemplateColumnName);
        }

        protected override void SaveFieldMappings(string templateName, Dictionary<string, string> fieldMappings)
        {
            // Delete-then-add replaces the template's whole mapping; a field dropped from the
            // dictionary is not kept.
            UiHelper.DeleteBankTemplateFieldMappings(CompanyId, templateName);
            UiHelper.AddBankTemplateFieldMapping(CompanyId, templateName, ToFieldMappingList(fieldMappings), Environment.UserName);
        }

        private static List<BankTemplateFieldMapping> ToFieldMappingList(Dictionary<string, string> fieldMappings)
        {
            return fieldMappings.Select(m => new BankTemplateFieldMapping { PririRaColumnName = m.Key, BankTemplateColumnName = m.Value }).ToList();
        }

        protected override void ShowNextForm(Dictionary<string, string> fieldMappings)
        {
            List<BankStatementEntity> entities = new List<BankStatementEntity>();
            ForEachTemplateRow(row =>
            {
                // Transaction date is unwrapped with .Value, so it is the one date every row
                // needs; instrument date stays nullable, and the deposit and withdrawal amounts
                // may be absent.
                BankStatementEntity entity = new BankStatementEntity
                {
                    TransactionDate = GetDate(row, "Transaction_Date").Value,
                    LedgerName = GetValue(row, "Ledger_Name"),
                    Deposit = GetOptionalAmount(row, "Deposit"),
                    Withdrawal = GetOptionalAmount(row, "Withdrawal"),
                    CostCentre = GetValue(row, "Cost_Centre"),
                    Narration = GetValue(row, "Narration"),
                    ReferenceNumber = GetValue(row, "Reference_Number"),
                    VoucherNumber = GetValue(row, "Voucher_Number"),
                    InstrumentNumber = GetValue(row, "Instrument_Number"),
                    InstrumentDate = GetDate(row, "Instrument_Date"),
                    InstrumentBankName = GetValue(row, "Instrument_Bank_Name")
                };
                entities.Add(entity);
            });
            // Shown non-modally, so this form stays open alongside the voucher screen.
            new BankOrCashForm(FileUtility, UiHelper, EntityMetadata, entities).Show();
        }
    }
}
