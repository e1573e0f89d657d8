using BusinessEntity.Interface;
using BusinessEntity.QuickBooks;
using BusinessEntity.StockMarket.Zerodha;
using ExcelDataUtility;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.Interface;

namespace JaldeTix.StockBroker.Zerodha.DpAndAmcCharges
{
    /// <summary>
    /// Reads Zerodha's funds ledger statement and makes one journal per DP charges or AMC row:
    /// its debit is debited to the DP charges or AMC ledger and credited to the Zerodha ledger.
    /// Other rows (settlements, funds added) are left out. The chosen ledgers are kept per company.
    /// </summary>
    public class ZerodhaDpAndAmcProcessingForm : LedgerFileProcessingForm
    {
        public ZerodhaDpAndAmcProcessingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
            : base(fileUtility, uiHelper, entityMetadata, "Zerodha DP And AMC Charges To Tally", "DP And AMC File", StringConstant.MissingZerodhaDpAndAmcFileErrorMessage,
                  new[] { StringConstant.Zerodha, StringConstant.DpCharges, StringConstant.AMC },
                  new[] { "Zerodha Ledger", "DP Charges Ledger", "AMC Ledger" })
        {
            this.BackColor = System.Drawing.Color.Thistle;
        }

        protected override Dictionary<string, string> GetSavedLedgers() =>
            UiHelper.GetZerodhaDpAndAmcFieldMappings(CompanyId)?.ToDictionary(m => m.PririRaColumnName, m => m.ZerodhaDpAndAmcColumnName);

        protected override void SaveLedgers()
        {
            UiHelper.DeleteZerodhaDpAndAmcFieldMappings(CompanyId);
            UiHelper.AddZerodhaDpAndAmcFieldMapping(CompanyId, comboBoxes.Select(c => new ZerodhaDpAndAmcFieldMapping(c.Name, c.Text)).ToList(), Environment.UserName);
        }

        protected override Form GetVoucherForm(string fileName) =>
            new JournalByRowForm(FileUtility, UiHelper, EntityMetadata, GetJournalEntities(new ExcelDataHelper().ReadExcelData(fileName, false)));

        /// <summary>
        /// The rows under the row that has a Posting Date cell; a row is a DP charge when its
        /// particulars hold "DP Charges", else an AMC when they hold "AMC" (any case).
        /// </summary>
        private List<JournalEntity> GetJournalEntities(DataSet dataSet)
        {
            List<JournalEntity> journalEntities = new List<JournalEntity>();
            foreach (DataTable table in dataSet.Tables)
            {
                Dictionary<string, int> columns = null;
                foreach (DataRow row in table.Rows)
                {
                    if (row.ItemArray.Any(c => StringConstant.PostingSpaceDate.Equals(c?.ToString().Trim())))
                    {
                        columns = table.Columns.Cast<DataColumn>().Where(c => !string.IsNullOrWhiteSpace(row[c].ToString())).GroupBy(c => row[c].ToString().Trim()).ToDictionary(g => g.Key, g => g.First().Ordinal);
                        continue;
                    }
                    if (columns == null)
                        continue;
                    string particulars = row[columns[StringConstant.Particulars]].ToString().Trim();
                    var chargeComboBox = particulars.ToUpper().Contains(StringConstant.DPSpaceCharges.ToUpper()) ? comboBoxes[1] : particulars.ToUpper().Contains(StringConstant.AMC) ? comboBoxes[2] : null;
                    decimal amount = ToDecimal(row[columns[StringConstant.Debit]]);
                    if (chargeComboBox == null || amount == 0)
                        continue;

                    object postingDate = row[columns[StringConstant.PostingSpaceDate]];
                    journalEntities.Add(new JournalEntity
                    {
                        VoucherNumber = string.Empty,
                        TransactionDate = postingDate is DateTime date ? date : Convert.ToDateTime(postingDate),
                        Narration = particulars,
                        JournalLedgerEntities = new List<JournalLedgerEntity>
                        {
                            new JournalLedgerEntity(chargeComboBox.Text, StringConstant.Debit, amount),
                            new JournalLedgerEntity(comboBoxes[0].Text, StringConstant.Credit, amount),
                        }
                    });
                }
            }
            return journalEntities;
        }
    }
}
