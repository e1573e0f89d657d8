using BusinessEntity.Interface;
using BusinessEntity.QuickBooks;
using BusinessEntity.StockMarket.Zerodha;
using BusinessLayer;
using ExcelDataUtility;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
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
    public class ZerodhaTaxPnlProcessingForm : Form
    {
        #region Data Attribute

        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private IEntityMetadata EntityMetadata;
        private IFileUtility FileUtility;
        private IUIHelper UiHelper;
        public Guid CompanyId { get; }

        #endregion

        public ZerodhaTaxPnlProcessingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            FileUtility = fileUtility;
            UiHelper = uiHelper;
            EntityMetadata = entityMetadata;
            CompanyId = EntityMetadata.Company.Guid;
            InitializeComponent();
        }

        #region Object Event

        private void ZerodhaTaxPnlProcessingForm_Load(object sender, EventArgs e)
        {
            try
            {
                List<string> ledgerNames = new LedgerBL().GetAllLedgers().Select(l => l.Name).OrderBy(n => n).ToList();
                Dictionary<string, string> saved = UiHelper.GetZerodhaTaxPnlFieldMappings(CompanyId)?.ToDictionary(m => m.PririRaColumnName, m => m.ZerodhaTaxPnlColumnName) ?? new Dictionary<string, string>();
                foreach (var comboBox in comboBoxes)
                {
                    comboBox.DataSource = ledgerNames.ToList();
                    if (saved.TryGetValue(comboBox.Name, out string ledgerName))
                        comboBox.SelectedItem = ledgerName;
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while loading the Zerodha tax pnl Form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void btnSelectZerodhaTaxPnlFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog { Title = "Browse Zerodha Tax Pnl File", CheckFileExists = true, Filter = "excel files (*.xls,*.xlsx)|*.xls*" };
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.txtZerodhaTaxPnlFile.Text = openFileDialog.FileName;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            try
            {
                if (!UiHelper.IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }
                if (string.IsNullOrWhiteSpace(txtZerodhaTaxPnlFile.Text) || !System.IO.File.Exists(txtZerodhaTaxPnlFile.Text))
                {
                    ShowErrorMessage(StringConstant.MissingZerodhaTaxPnlFileErrorMessage, true);
                    return;
                }
                if (comboBoxes.Any(c => string.IsNullOrWhiteSpace(c.Text)))
                {
                    ShowErrorMessage("Kindly select the securities and capital gain ledgers.", true);
                    return;
                }

                // The saved choice is replaced wholesale: delete first, then add.
                UiHelper.DeleteZerodhaTaxPnlFieldMappings(CompanyId);
                UiHelper.AddZerodhaTaxPnlFieldMapping(CompanyId, comboBoxes.Select(c => new ZerodhaTaxPnlFieldMapping(c.Name, c.Text)).ToList(), Environment.UserName);

                JournalByRowForm journalForm = new JournalByRowForm(FileUtility, UiHelper, EntityMetadata, GetJournalEntities(new ExcelDataHelper().ReadExcelData(txtZerodhaTaxPnlFile.Text, false)));
                journalForm.Show();
                this.Close();
            }
            catch (Exception ex)
            {
                string message = "Exception while handling Load button click event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, true);
            }
        }

        #endregion

        #region Private Methods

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
                    var gainComboBox = StringConstant.Intraday.Equals(holding, StringComparison.OrdinalIgnoreCase) || days == 0 ? cbIntraday : days > 365 ? cbLongTerm : cbShortTerm;
                    object exitDate = row[columns[StringConstant.ExitSpaceDate]];
                    journalEntities.Add(new JournalEntity
                    {
                        VoucherNumber = string.Empty,
                        TransactionDate = exitDate is DateTime date ? date : Convert.ToDateTime(exitDate),
                        Narration = row[columns[StringConstant.Symbol]].ToString().Trim(),
                        JournalLedgerEntities = new List<JournalLedgerEntity>
                        {
                            new JournalLedgerEntity(cbLedgerName.Text, profit > 0 ? StringConstant.Debit : StringConstant.Credit, Math.Abs(profit)),
                            new JournalLedgerEntity(gainComboBox.Text, profit > 0 ? StringConstant.Credit : StringConstant.Debit, Math.Abs(profit)),
                        }
                    });
                }
            }
            return journalEntities;
        }

        private static decimal ToDecimal(object value)
        {
            if (value is double number)
                return Convert.ToDecimal(number);
            decimal.TryParse(value?.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out decimal result);
            return result;
        }

        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            MessageBox.Show(showDetailException ? message : "There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion

        #region Windows Form Designer generated code

        private TextBox txtZerodhaTaxPnlFile;
        private Syncfusion.WinForms.ListView.SfComboBox cbLedgerName, cbIntraday, cbShortTerm, cbLongTerm;
        private Syncfusion.WinForms.ListView.SfComboBox[] comboBoxes;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.txtZerodhaTaxPnlFile = new TextBox { Name = "txtZerodhaTaxPnlFile", Location = new System.Drawing.Point(200, 46), Size = new System.Drawing.Size(420, 24) };
            var btnSelectZerodhaTaxPnlFile = new Syncfusion.WinForms.Controls.SfButton { Name = "btnSelectZerodhaTaxPnlFile", Text = "Browse", Location = new System.Drawing.Point(630, 44), Size = new System.Drawing.Size(88, 28) };
            btnSelectZerodhaTaxPnlFile.Click += new EventHandler(this.btnSelectZerodhaTaxPnlFile_Click);
            this.Controls.Add(new Label { AutoSize = true, Text = "Zerodha Tax PnL To Tally", ForeColor = System.Drawing.Color.DarkGreen, Location = new System.Drawing.Point(16, 12) });
            this.Controls.Add(new Label { AutoSize = true, Text = "Tax PnL File", ForeColor = System.Drawing.Color.Blue, Location = new System.Drawing.Point(16, 49) });
            this.Controls.Add(this.txtZerodhaTaxPnlFile);
            this.Controls.Add(btnSelectZerodhaTaxPnlFile);
            // Each combo is named by the key its ledger is saved under.
            string[] names = { "LedgerName", StringConstant.Intraday, StringConstant.ShortUnderScoreTermUnderScoreCapitalUnderScoreGaiin, StringConstant.LongUnderScoreTermUnderScoreCapitalUnderScoreGain };
            string[] labels = { "Securities Ledger", "Intraday Ledger", "Short Term Capital Gain Ledger", "Long Term Capital Gain Ledger" };
            this.comboBoxes = new Syncfusion.WinForms.ListView.SfComboBox[4];
            for (int i = 0; i < 4; i++)
            {
                comboBoxes[i] = new Syncfusion.WinForms.ListView.SfComboBox { Name = names[i], Location = new System.Drawing.Point(200, 87 + i * 38), Size = new System.Drawing.Size(420, 28) };
                this.Controls.Add(new Label { AutoSize = true, Text = labels[i], ForeColor = System.Drawing.Color.Blue, Location = new System.Drawing.Point(16, 90 + i * 38) });
                this.Controls.Add(comboBoxes[i]);
            }
            this.cbLedgerName = comboBoxes[0];
            this.cbIntraday = comboBoxes[1];
            this.cbShortTerm = comboBoxes[2];
            this.cbLongTerm = comboBoxes[3];
            var btnLoad = new Syncfusion.WinForms.Controls.SfButton { Name = "btnLoad", Text = "Load", Location = new System.Drawing.Point(534, 248), Size = new System.Drawing.Size(88, 32) };
            btnLoad.Style.BackColor = System.Drawing.Color.Green;
            btnLoad.Style.ForeColor = System.Drawing.Color.White;
            btnLoad.Click += new EventHandler(this.btnLoad_Click);
            var btnClose = new Syncfusion.WinForms.Controls.SfButton { Name = "btnClose", Text = "Close", Location = new System.Drawing.Point(630, 248), Size = new System.Drawing.Size(88, 32) };
            btnClose.Click += new EventHandler(this.btnClose_Click);
            this.Controls.Add(btnLoad);
            this.Controls.Add(btnClose);
            this.BackColor = System.Drawing.Color.Pink;
            this.ClientSize = new System.Drawing.Size(740, 298);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Zerodha Tax PnL To Tally";
            this.Load += new EventHandler(this.ZerodhaTaxPnlProcessingForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
