using BusinessEntity.ECommerce.Amazon;
using BusinessEntity.Interface;
using BusinessEntity.QuickBooks;
using BusinessLayer;
using ExcelDataUtility;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.Interface;

namespace JaldeTix.ECommerce.Amazon
{
    /// <summary>
    /// Reads Amazon's TCS/TDS report and makes one journal per row: the TCS and TDS ledgers are
    /// debited with the row's amounts and the Amazon party ledger credited with their sum. The
    /// chosen ledgers are kept per company.
    /// </summary>
    public class AmazonTcsTdsProcessingQuestionnaireForm : Form
    {
        #region Data Attribute

        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private IEntityMetadata EntityMetadata;
        private IFileUtility FileUtility;
        private IUIHelper UiHelper;
        public Guid CompanyId { get; }

        #endregion

        public AmazonTcsTdsProcessingQuestionnaireForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            FileUtility = fileUtility;
            UiHelper = uiHelper;
            EntityMetadata = entityMetadata;
            CompanyId = EntityMetadata.Company.Guid;
            InitializeComponent();
        }

        #region Object Event

        private void AmazonTcsTdsProcessingQuestionnaireForm_Load(object sender, EventArgs e)
        {
            try
            {
                List<string> ledgerNames = new LedgerBL().GetAllLedgers().Select(l => l.Name).ToList();
                Dictionary<string, string> saved = UiHelper.GetAmazonTcsLedgerMapper(CompanyId)?.ToDictionary(m => m.AmazonTcsLedgerName, m => m.AmazonTcsLedgerValue) ?? new Dictionary<string, string>();
                foreach (var comboBox in new[] { cbTcsLedger, cbTdsLedger, cbAmazonLedger })
                {
                    comboBox.DataSource = ledgerNames.ToList();
                    if (saved.TryGetValue(comboBox.Name, out string ledgerName))
                        comboBox.SelectedItem = ledgerName;
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while loading the Amazon TCS/TDS questionnaire Form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void btnSelectAmazonTcsTdsFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog { Title = "Browse Amazon TCS/TDS File", CheckFileExists = true, Filter = "csv files (*.csv)|*.csv|excel files (*.xls,*.xlsx)|*.xls*", FilterIndex = 2 };
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.txtAmazonTcsTdsFile.Text = openFileDialog.FileName;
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
                if (string.IsNullOrWhiteSpace(txtAmazonTcsTdsFile.Text))
                {
                    ShowErrorMessage("Kindly select Amazon TCS/TDS file.", true);
                    return;
                }
                var comboBoxes = new[] { cbTcsLedger, cbTdsLedger, cbAmazonLedger };
                if (comboBoxes.Any(c => string.IsNullOrWhiteSpace(c.Text)))
                {
                    ShowErrorMessage("Kindly select the TCS, TDS and Amazon ledgers.", true);
                    return;
                }

                // The saved choice is replaced wholesale: delete first, then add.
                UiHelper.DeleteAmazonTcsLedgerMapper(CompanyId);
                UiHelper.AddAmazonTcsLedgerMapper(CompanyId, comboBoxes.Select(c => new AmazonTcsMapping(c.Name, c.Text)).ToList(), Environment.UserName);

                JournalByRowForm journalForm = new JournalByRowForm(FileUtility, UiHelper, EntityMetadata, GetJournalEntities(ReadAmazonTcsTdsFile()));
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

        private DataTable ReadAmazonTcsTdsFile()
        {
            string extension = System.IO.Path.GetExtension(txtAmazonTcsTdsFile.Text).ToUpper();
            return extension == ".CSV" ? new CsvDataHelper().ReadExcelData(txtAmazonTcsTdsFile.Text) : new ExcelDataHelper().ReadExcelDataV1(txtAmazonTcsTdsFile.Text, true).Tables[0];
        }

        /// <summary>
        /// One journal per row with a TCS or TDS amount; a row with neither is left out.
        /// </summary>
        private List<JournalEntity> GetJournalEntities(DataTable dataTable)
        {
            List<JournalEntity> journalEntities = new List<JournalEntity>();
            foreach (DataRow row in dataTable.Rows)
            {
                decimal.TryParse(row["TCS Amount"].ToString(), out decimal tcsAmount);
                decimal.TryParse(row["TDS Amount"].ToString(), out decimal tdsAmount);
                if (tcsAmount == 0 && tdsAmount == 0)
                    continue;

                JournalEntity journalEntity = new JournalEntity
                {
                    VoucherNumber = row["Invoice Number"].ToString(),
                    TransactionDate = Convert.ToDateTime(row["Invoice Date"]),
                    Narration = "TCS/TDS on Amazon invoice " + row["Invoice Number"],
                    JournalLedgerEntities = new List<JournalLedgerEntity>()
                };
                if (tcsAmount != 0)
                    journalEntity.JournalLedgerEntities.Add(new JournalLedgerEntity(cbTcsLedger.Text, "Dr", tcsAmount));
                if (tdsAmount != 0)
                    journalEntity.JournalLedgerEntities.Add(new JournalLedgerEntity(cbTdsLedger.Text, "Dr", tdsAmount));
                journalEntity.JournalLedgerEntities.Add(new JournalLedgerEntity(cbAmazonLedger.Text, "Cr", tcsAmount + tdsAmount));
                journalEntities.Add(journalEntity);
            }
            return journalEntities;
        }

        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            MessageBox.Show(showDetailException ? message : "There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion

        #region Windows Form Designer generated code

        private TextBox txtAmazonTcsTdsFile;
        private Syncfusion.WinForms.ListView.SfComboBox cbTcsLedger, cbTdsLedger, cbAmazonLedger;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.txtAmazonTcsTdsFile = new TextBox { Name = "txtAmazonTcsTdsFile", Location = new System.Drawing.Point(200, 46), Size = new System.Drawing.Size(420, 24) };
            var btnSelectAmazonTcsTdsFile = new Syncfusion.WinForms.Controls.SfButton { Name = "btnSelectAmazonTcsTdsFile", Text = "Browse", Location = new System.Drawing.Point(630, 44), Size = new System.Drawing.Size(88, 28) };
            btnSelectAmazonTcsTdsFile.Click += new EventHandler(this.btnSelectAmazonTcsTdsFile_Click);
            this.Controls.Add(new Label { AutoSize = true, Text = "Amazon TCS/TDS To Tally", ForeColor = System.Drawing.Color.DarkGreen, Location = new System.Drawing.Point(16, 12) });
            this.Controls.Add(new Label { AutoSize = true, Text = "Amazon TCS/TDS File", ForeColor = System.Drawing.Color.Blue, Location = new System.Drawing.Point(16, 49) });
            this.Controls.Add(this.txtAmazonTcsTdsFile);
            this.Controls.Add(btnSelectAmazonTcsTdsFile);
            string[] labels = { "TCS Ledger", "TDS Ledger", "Amazon Ledger" };
            var comboBoxes = new Syncfusion.WinForms.ListView.SfComboBox[3];
            for (int i = 0; i < 3; i++)
            {
                comboBoxes[i] = new Syncfusion.WinForms.ListView.SfComboBox { Name = labels[i].Replace(" ", string.Empty), Location = new System.Drawing.Point(200, 87 + i * 38), Size = new System.Drawing.Size(420, 28) };
                this.Controls.Add(new Label { AutoSize = true, Text = labels[i], ForeColor = System.Drawing.Color.Blue, Location = new System.Drawing.Point(16, 90 + i * 38) });
                this.Controls.Add(comboBoxes[i]);
            }
            this.cbTcsLedger = comboBoxes[0];
            this.cbTdsLedger = comboBoxes[1];
            this.cbAmazonLedger = comboBoxes[2];
            var btnLoad = new Syncfusion.WinForms.Controls.SfButton { Name = "btnLoad", Text = "Load", Location = new System.Drawing.Point(534, 210), Size = new System.Drawing.Size(88, 32) };
            btnLoad.Style.BackColor = System.Drawing.Color.Green;
            btnLoad.Style.ForeColor = System.Drawing.Color.White;
            btnLoad.Click += new EventHandler(this.btnLoad_Click);
            var btnClose = new Syncfusion.WinForms.Controls.SfButton { Name = "btnClose", Text = "Close", Location = new System.Drawing.Point(630, 210), Size = new System.Drawing.Size(88, 32) };
            btnClose.Click += new EventHandler(this.btnClose_Click);
            this.Controls.Add(btnLoad);
            this.Controls.Add(btnClose);
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(740, 260);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Amazon TCS/TDS To Tally";
            this.Load += new EventHandler(this.AmazonTcsTdsProcessingQuestionnaireForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
