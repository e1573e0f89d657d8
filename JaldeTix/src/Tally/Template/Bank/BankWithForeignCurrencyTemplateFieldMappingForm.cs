/*
 * Lets a user load or save a named column mapping for a bank file that carries both local and
 * foreign amounts. It then turns each row of the loaded file into one bank statement entry and
 * opens the foreign currency bank or cash screen with them. Saved mappings are read and written
 * per company through UiHelper. They are converted both ways between the stored list and the
 * in-memory dictionary. ShowNextForm runs once a mapping exists and reads the rows through the
 * base form's ForEachTemplateRow and its field readers.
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
    /// Maps the columns of a bank file with foreign currency amounts, one row a transaction, and sends
    /// the rows to the bank or cash with foreign currency screen.
    /// </summary>
    public class BankWithForeignCurrencyTemplateFieldMappingForm : TemplateFieldMappingForm
    {
        /// <summary>
        /// The field names given to the base here are the same strings ShowNextForm reads from each
        /// row, so a field renamed in one list must be renamed in the other.
        /// </summary>
        public BankWithForeignCurrencyTemplateFieldMappingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
            : base(fileUtility, uiHelper, entityMetadata, "Bank With Foreign Currency Template",
                  "Transaction_Date", "Ledger_Name", "Local_Deposit", "Local_Withdrawal", "Foreign_Deposit",
                  "Foreign_Withdrawal", "Foreign_Currency_Symbol", "Cost_Centre", "Narration", "Reference_Number",
                  "Voucher_Number", "Instrument_Number", "Instrument_Date", "Instrument_Bank_Name")
        {
        }

        protected override List<string> GetTemplateNames()
        {
            return UiHelper.GetBankWithForeignCurrencyTemplateNames(CompanyId);
        }

        protected override Dictionary<string, string> GetFieldMappings(string templateName)
        {
            // The stored list is turned into the dictionary form the base form works with;
            // ToFieldMappingList below does the reverse with the same two properties.
            return ToFieldMappingMap(UiHelper.GetBankWithForeignCurrencyTemplateFieldMappings(CompanyId, templateName), m => m.PririRaColumnName, m => m.BankWithForeignCurrencyTemplateColumnName);
        }

        protected override void SaveFieldMappings(string templateName, Dictionary<string, string> fieldMappings)
        {
            // The delete, keyed only by company and template name, runs before the add; in the
            // other order it would also reach the mappings just added.
            UiHelper.DeleteBankWithForeignCurrencyTemplateFieldMappings(CompanyId, templateName);
            UiHelper.AddBankWithForeignCurrencyTemplateFieldMapping(CompanyId, templateName, ToFieldMappingList(fieldMappings), Environment.UserName);
        }

        private static List<BankWithForeignCurrencyTemplateFieldMapping> ToFieldMappingList(Dictionary<string, string> fieldMappings)
        {
            // Each dictionary key becomes PririRaColumnName and each value the template column
            // name, so every PririRaColumnName appears at most once in the saved list.
            return fieldMappings.Select(m => new BankWithForeignCurrencyTemplateFieldMapping { PririRaColumnName = m.Key, BankWithForeignCurrencyTemplateColumnName = m.Value }).ToList();
        }

        protected override void ShowNextForm(Dictionary<string, string> fieldMappings)
        {
            List<BankStatementWithForeignCurrencyEntity> entities = new List<BankStatementWithForeignCurrencyEntity>();
            // Rows are not grouped: each template row yields exactly one entry, in row order, even
            // when two rows look alike.
            ForEachTemplateRow(row =>
            {
                // TransactionDate takes .Value, so a row for which GetDate returns null throws
                // InvalidOperationException and ends the whole build; InstrumentDate keeps the
                // nullable result. The four amounts are read with GetOptionalAmount, not
                // GetAmount.
                BankStatementWithForeignCurrencyEntity entity = new BankStatementWithForeignCurrencyEntity
                {
                    TransactionDate = GetDate(row, "Transaction_Date").Value,
                    LedgerName = GetValue(row, "Ledger_Name"),
                    LocalDeposit = GetOptionalAmount(row, "Local_Deposit"),
                    LocalWithdrawal = GetOptionalAmount(row, "Local_Withdrawal"),
                    ForeignDeposit = GetOptionalAmount(row, "Foreign_Deposit"),
                    ForeignWithdrawal = GetOptionalAmount(row, "Foreign_Withdrawal"),
                    ForeignCurrencySymbol = GetValue(row, "Foreign_Currency_Symbol"),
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
            // The new screen receives the full list; this form does not wait for it to close.
            new BankOrCashWithForeignCurrencyForm(FileUtility, UiHelper, EntityMetadata, entities).Show();
        }
    }
}
