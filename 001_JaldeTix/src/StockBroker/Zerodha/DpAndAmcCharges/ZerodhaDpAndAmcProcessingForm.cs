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

namespace JaldeTix.StockBroker.Zerodha.DpAndAmcCharges
{
    /// <summary>
    /// Reads Zerodha's funds ledger statement and makes one journal per DP charges or AMC row:
    /// its debit is debited to the DP charges or AMC ledger and credited to the Zerodha ledger.
    /// Other rows (settlements, funds added) are left out. The chosen ledgers are kept per company.
    /// </summary>
    public class ZerodhaDpAndAmcProcessingForm : Form
    {
        #region Data Attribute

        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private IEntityMetadata EntityMetadata;
        private IFileUtility FileUtility;
        private IUIHelper UiHelper;
        public Guid CompanyId { get; }

        #endregion

        public ZerodhaDpAndAmcProcessingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            FileUtility = fileUtility;
            UiHelper = uiHelper;
            EntityMetadata = entityMetadata;
            CompanyId = EntityMetadata.Company.Guid;
            InitializeComponent();
        }

        #region Object Event

        private void ZerodhaDpAndAmcProcessingForm_Load(object sender, EventArgs e)
        {
            try
            {
                List<string> ledgerNames = new LedgerBL().GetAllLedgers().Select(l => l.Name).OrderBy(n => n).ToList();
                Dictionary<string, string> saved = UiHelper.GetZerodhaDpAndAmcFieldMappings(CompanyId)?.ToDictionary(m => m.PririRaColumnName, m => m.ZerodhaDpAndAmcColumnName) ?? new Dictionary<string, string>();
                foreach (var comboBox in comboBoxes)
                {
                    comboBox.DataSource = ledgerNames.ToList();
                    if (saved.TryGetValue(comboBox.Name, out string ledgerName))
                        comboBox.SelectedItem = ledgerName;
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while loading the Zerodha DP and AMC Form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void btnSelectZerodhaDpAndAmcFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog { Title = "Browse Zerodha DP and AMC File", CheckFileExists = true, Filter = "excel files (*.xls,*.xlsx)|*.xls*" };
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.txtZerodhaDpAndAmcFile.Text = openFileDialog.FileName;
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
                if (string.IsNullOrWhiteSpace(txtZerodhaDpAndAmcFile.Text) || !System.IO.File.Exists(txtZerodhaDpAndAmcFile.Text))
                {
                    ShowErrorMessage(StringConstant.MissingZerodhaDpAndAmcFileErrorMessage, true);
                    return;
                }
                if (comboBoxes.Any(c => string.IsNullOrWhiteSpace(c.Text)))
                {
                    ShowErrorMessage("Kindly select the Zerodha, DP charges and AMC ledgers.", true);
                    return;
                }

                // The saved choice is replaced wholesale: delete first, then add.
                UiHelper.DeleteZerodhaDpAndAmcFieldMappings(CompanyId);
                UiHelper.AddZerodhaDpAndAmcFieldMapping(CompanyId, comboBoxes.Select(c => new ZerodhaDpAndAmcFieldMapping(c.Name, c.Text)).ToList(), Environment.UserName);

                JournalByRowForm journalForm = new JournalByRowForm(FileUtility, UiHelper, EntityMetadata, GetJournalEntities(new ExcelDataHelper().ReadExcelData(txtZerodhaDpAndAmcFile.Text, false)));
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
                    var chargeComboBox = particulars.ToUpper().Contains(StringConstant.DPSpaceCharges.ToUpper()) ? cbDpCharges : particulars.ToUpper().Contains(StringConstant.AMC) ? cbAmc : null;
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
                            new JournalLedgerEntity(cbZerodhaLedger.Text, StringConstant.Credit, amount),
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

        private TextBox txtZerodhaDpAndAmcFile;
        private Syncfusion.WinForms.ListView.SfComboBox cbZerodhaLedger, cbDpCharges, cbAmc;
        private Syncfusion.WinForms.ListView.SfComboBox[] comboBoxes;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.txtZerodhaDpAndAmcFile = new TextBox { Name = "txtZerodhaDpAndAmcFile", Location = new System.Drawing.Point(200, 46), Size = new System.Drawing.Size(420, 24) };
            var btnSelectZerodhaDpAndAmcFile = new Syncfusion.WinForms.Controls.SfButton { Name = "btnSelectZerodhaDpAndAmcFile", Text = "Browse", Location = new System.Drawing.Point(630, 44), Size = new System.Drawing.Size(88, 28) };
            btnSelectZerodhaDpAndAmcFile.Click += new EventHandler(this.btnSelectZerodhaDpAndAmcFile_Click);
            this.Controls.Add(new Label { AutoSize = true, Text = "Zerodha DP And AMC Charges To Tally", ForeColor = System.Drawing.Color.DarkGreen, Location = new System.Drawing.Point(16, 12) });
            this.Controls.Add(new Label { AutoSize = true, Text = "DP And AMC File", ForeColor = System.Drawing.Color.Blue, Location = new System.Drawing.Point(16, 49) });
            this.Controls.Add(this.txtZerodhaDpAndAmcFile);
            this.Controls.Add(btnSelectZerodhaDpAndAmcFile);
            // Each combo is named by the key its ledger is saved under.
            string[] names = { StringConstant.Zerodha, StringConstant.DpCharges, StringConstant.AMC };
            string[] labels = { "Zerodha Ledger", "DP Charges Ledger", "AMC Ledger" };
            this.comboBoxes = new Syncfusion.WinForms.ListView.SfComboBox[3];
            for (int i = 0; i < 3; i++)
            {
                comboBoxes[i] = new Syncfusion.WinForms.ListView.SfComboBox { Name = names[i], Location = new System.Drawing.Point(200, 87 + i * 38), Size = new System.Drawing.Size(420, 28) };
                this.Controls.Add(new Label { AutoSize = true, Text = labels[i], ForeColor = System.Drawing.Color.Blue, Location = new System.Drawing.Point(16, 90 + i * 38) });
                this.Controls.Add(comboBoxes[i]);
            }
            this.cbZerodhaLedger = comboBoxes[0];
            this.cbDpCharges = comboBoxes[1];
            this.cbAmc = comboBoxes[2];
            var btnLoad = new Syncfusion.WinForms.Controls.SfButton { Name = "btnLoad", Text = "Load", Location = new System.Drawing.Point(534, 210), Size = new System.Drawing.Size(88, 32) };
            btnLoad.Style.BackColor = System.Drawing.Color.Green;
            btnLoad.Style.ForeColor = System.Drawing.Color.White;
            btnLoad.Click += new EventHandler(this.btnLoad_Click);
            var btnClose = new Syncfusion.WinForms.Controls.SfButton { Name = "btnClose", Text = "Close", Location = new System.Drawing.Point(630, 210), Size = new System.Drawing.Size(88, 32) };
            btnClose.Click += new EventHandler(this.btnClose_Click);
            this.Controls.Add(btnLoad);
            this.Controls.Add(btnClose);
            this.BackColor = System.Drawing.Color.Thistle;
            this.ClientSize = new System.Drawing.Size(740, 260);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Zerodha DP And AMC Charges To Tally";
            this.Load += new EventHandler(this.ZerodhaDpAndAmcProcessingForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
