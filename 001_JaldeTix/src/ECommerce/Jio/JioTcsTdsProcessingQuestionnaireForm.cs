using BusinessEntity.ECommerce.Jio;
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

namespace JaldeTix.ECommerce.Jio
{
    /// <summary>
    /// Reads Jio's TCS/TDS report and makes one journal per row: the TCS and TDS ledgers are
    /// debited with the row's amounts and the Jio party ledger credited with their sum. The
    /// chosen ledgers are kept per company.
    /// </summary>
    public class JioTcsTdsProcessingQuestionnaireForm : Form
    {
        #region Data Attribute

        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private IEntityMetadata EntityMetadata;
        private IFileUtility FileUtility;
        private IUIHelper UiHelper;
        public Guid CompanyId { get; }

        #endregion

        public JioTcsTdsProcessingQuestionnaireForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            FileUtility = fileUtility;
            UiHelper = uiHelper;
            EntityMetadata = entityMetadata;
            CompanyId = EntityMetadata.Company.Guid;
            InitializeComponent();
        }

        #region Object Event

        private void JioTcsTdsProcessingQuestionnaireForm_Load(object sender, EventArgs e)
        {
            try
            {
                List<string> ledgerNames = new LedgerBL().GetAllLedgers().Select(l => l.Name).ToList();
                Dictionary<string, string> saved = UiHelper.GetJioTcsLedgerMapper(CompanyId)?.ToDictionary(m => m.JioTcsLedgerName, m => m.JioTcsLedgerValue) ?? new Dictionary<string, string>();
                foreach (var comboBox in new[] { cbTcsLedger, cbTdsLedger, cbJioLedger })
                {
                    comboBox.DataSource = ledgerNames.ToList();
                    if (saved.TryGetValue(comboBox.Name, out string ledgerName))
                        comboBox.SelectedItem = ledgerName;
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while loading the Jio TCS/TDS questionnaire Form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void btnSelectJioTcsTdsFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog { Title = "Browse Jio TCS/TDS File", CheckFileExists = true, Filter = "csv files (*.csv)|*.csv|excel files (*.xls,*.xlsx)|*.xls*", FilterIndex = 2 };
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.txtJioTcsTdsFile.Text = openFileDialog.FileName;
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
                if (string.IsNullOrWhiteSpace(txtJioTcsTdsFile.Text))
                {
                    ShowErrorMessage("Kindly select Jio TCS/TDS file.", true);
                    return;
                }
                var comboBoxes = new[] { cbTcsLedger, cbTdsLedger, cbJioLedger };
                if (comboBoxes.Any(c => string.IsNullOrWhiteSpace(c.Text)))
                {
                    ShowErrorMessage("Kindly select the TCS, TDS and Jio ledgers.", true);
                    return;
                }

                // The saved choice is replaced wholesale: delete first, then add.
                UiHelper.DeleteJioTcsLedgerMapper(CompanyId);
                UiHelper.AddJioTcsLedgerMapper(CompanyId, comboBoxes.Select(c => new JioTcsMapping(c.Name, c.Text)).ToList(), Environment.UserName);

                JournalByRowForm journalForm = new JournalByRowForm(FileUtility, UiHelper, EntityMetadata, GetJournalEntities(ReadJioTcsTdsFile()));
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

        private DataTable ReadJioTcsTdsFile()
        {
            string extension = System.IO.Path.GetExtension(txtJioTcsTdsFile.Text).ToUpper();
            return extension == ".CSV" ? new CsvDataHelper().ReadExcelData(txtJioTcsTdsFile.Text) : new ExcelDataHelper().ReadExcelDataV1(txtJioTcsTdsFile.Text, true).Tables[0];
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
                    Narration = "TCS/TDS on Jio invoice " + row["Invoice Number"],
                    JournalLedgerEntities = new List<JournalLedgerEntity>()
                };
                if (tcsAmount != 0)
                    journalEntity.JournalLedgerEntities.Add(new JournalLedgerEntity(cbTcsLedger.Text, "Dr", tcsAmount));
                if (tdsAmount != 0)
                    journalEntity.JournalLedgerEntities.Add(new JournalLedgerEntity(cbTdsLedger.Text, "Dr", tdsAmount));
                journalEntity.JournalLedgerEntities.Add(new JournalLedgerEntity(cbJioLedger.Text, "Cr", tcsAmount + tdsAmount));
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

        private TextBox txtJioTcsTdsFile;
        private Syncfusion.WinForms.ListView.SfComboBox cbTcsLedger, cbTdsLedger, cbJioLedger;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.txtJioTcsTdsFile = new TextBox { Name = "txtJioTcsTdsFile", Location = new System.Drawing.Point(200, 46), Size = new System.Drawing.Size(420, 24) };
            var btnSelectJioTcsTdsFile = new Syncfusion.WinForms.Controls.SfButton { Name = "btnSelectJioTcsTdsFile", Text = "Browse", Location = new System.Drawing.Point(630, 44), Size = new System.Drawing.Size(88, 28) };
            btnSelectJioTcsTdsFile.Click += new EventHandler(this.btnSelectJioTcsTdsFile_Click);
            this.Controls.Add(new Label { AutoSize = true, Text = "Jio TCS/TDS To Tally", ForeColor = System.Drawing.Color.DarkGreen, Location = new System.Drawing.Point(16, 12) });
            this.Controls.Add(new Label { AutoSize = true, Text = "Jio TCS/TDS File", ForeColor = System.Drawing.Color.Blue, Location = new System.Drawing.Point(16, 49) });
            this.Controls.Add(this.txtJioTcsTdsFile);
            this.Controls.Add(btnSelectJioTcsTdsFile);
            string[] labels = { "TCS Ledger", "TDS Ledger", "Jio Ledger" };
            var comboBoxes = new Syncfusion.WinForms.ListView.SfComboBox[3];
            for (int i = 0; i < 3; i++)
            {
                comboBoxes[i] = new Syncfusion.WinForms.ListView.SfComboBox { Name = labels[i].Replace(" ", string.Empty), Location = new System.Drawing.Point(200, 87 + i * 38), Size = new System.Drawing.Size(420, 28) };
                this.Controls.Add(new Label { AutoSize = true, Text = labels[i], ForeColor = System.Drawing.Color.Blue, Location = new System.Drawing.Point(16, 90 + i * 38) });
                this.Controls.Add(comboBoxes[i]);
            }
            this.cbTcsLedger = comboBoxes[0];
            this.cbTdsLedger = comboBoxes[1];
            this.cbJioLedger = comboBoxes[2];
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
            this.Text = "Jio TCS/TDS To Tally";
            this.Load += new EventHandler(this.JioTcsTdsProcessingQuestionnaireForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
