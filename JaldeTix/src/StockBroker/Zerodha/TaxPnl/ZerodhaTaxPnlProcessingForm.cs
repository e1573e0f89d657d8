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

namespace JaldeTix.StockBroker.Zerodha.TaxPnl
{
    /// <summary>
    /// Reads Zerodha's tax profit and loss report and makes one journal per trade with a profit or
    /// loss: a profit is debited to the securities ledger and credited to the intraday, short
    /// term or long term capital gain ledger by the period of holding (Intraday, up to 365 days,
    /// more); a loss the other way round. The chosen ledgers are kept per company.
    /// </summary>
    public class ZerodhaTaxPnlProcessingForm : LedgerFileProcessingForm
    {
        public ZerodhaTaxPnlProcessingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
            : base(fileUtility, uiHelper, entityMetadata, "Zerodha Tax PnL To Tally", "Tax PnL File", StringConstant.MissingZerodhaTaxPnlFileErrorMessage,
                  new[] { "LedgerName", StringConstant.Intraday, StringConstant.ShortUnderScoreTermUnderScoreCapitalUnderScoreGaiin, StringConstant.LongUnderScoreTermUnderScoreCapitalUnderScoreGain },
                  new[] { "Securities Ledger", "Intraday Ledger", "Short Term Capital Gain Ledger", "Long Term Capital Gain Ledger" })
        {
            this.BackColor = System.Drawing.Color.Pink;
        }

        protected override Dictionary<string, string> GetSavedLedgers() =>
            UiHelper.GetZerodhaTaxPnlFieldMappings(CompanyId)?.ToDictionary(m => m.PririRaColumnName, m => m.ZerodhaTaxPnlColumnName);

        protected override void SaveLedgers()
        {
            UiHelper.DeleteZerodhaTaxPnlFieldMappings(CompanyId);
            UiHelper.AddZerodhaTaxPnlFieldMapping(CompanyId, comboBoxes.Select(c => new ZerodhaTaxPnlFieldMapping(c.Name, c.Text)).ToList(), Environment.UserName);
        }

        protected override Form GetVoucherForm(string fileName) =>
            new JournalByRowForm(FileUtility, UiHelper, EntityMetadata, GetJournalEntities(new ExcelDataHelper().ReadExcelData(fileName, false)));

        /// <summary>
        /// The rows under each row that has a Symbol cell (the report repeats its header per
        /// section); a row without a symbol or with no profit is left out.
        /// </summary>
        private List<JournalEntity> GetJournalEntities(DataSet dataSet)
        {
            List<JournalEntity> journalEntities = new List<JournalEntity>();
            foreach (DataTable table in dataSet.Tables)
            {
                Dictionary<string, int> columns = null;
                foreach (DataRow row in table.Rows)
                {
                    if (row.ItemArray.Any(c => StringConstant.Symbol.Equals(c?.ToString().Trim())))
                    {
                        columns = table.Columns.Cast<DataColumn>().Where(c => !string.IsNullOrWhiteSpace(row[c].ToString())).GroupBy(c => row[c].ToString().Trim()).ToDictionary(g => g.Key, g => g.First().Ordinal);
                        continue;
                    }
                    if (columns == null || string.IsNullOrWhiteSpace(row[columns[StringConstant.Symbol]].ToString()))
                        continue;
                    decimal profit = ToDecimal(row[columns[StringConstant.Profit]]);
                    if (profit == 0)
                        continue;

                    string holding = row[columns[StringConstant.PeriodSpaceofSpaceHolding]].ToString().Trim();
                    decimal days = ToDecimal(holding);
                    var gainComboBox = StringConstant.Intraday.Equals(holding, StringComparison.OrdinalIgnoreCase) || days == 0 ? comboBoxes[1] : days > 365 ? comboBoxes[3] : comboBoxes[2];
                    object exitDate = row[columns[StringConstant.ExitSpaceDate]];
                    journalEntities.Add(new JournalEntity
                    {
                        VoucherNumber = string.Empty,
                        TransactionDate = exitDate is DateTime date ? date : Convert.ToDateTime(exitDate),
                        Narration = row[columns[StringConstant.Symbol]].ToString().Trim(),
                        JournalLedgerEntities = new List<JournalLedgerEntity>
                        {
                            new JournalLedgerEntity(comboBoxes[0].Text, profit > 0 ? StringConstant.Debit : StringConstant.Credit, Math.Abs(profit)),
                            new JournalLedgerEntity(gainComboBox.Text, profit > 0 ? StringConstant.Credit : StringConstant.Debit, Math.Abs(profit)),
                        }
                    });
                }
            }
            return journalEntities;
        }
    }
}
