/*
 * Turns a Marg bank export (CSV or Excel) into a list of BankStatementEntity objects and opens
 * BankOrCashForm with them. The user picks a file, whose path is kept in the text box. Load first
 * checks the company match through UiHelper, then that a path is present. It then calls
 * GetDataTableFromMargBankFile to cut the sheet down to a header-named table, and
 * PopulateBankStatementsFromDataTable to fold it into entities. Helper methods log and rethrow,
 * and the click handlers catch, log and show the detailed message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using BusinessEntity;
using BusinessEntity.Interface;
using JaldeTix.Helper.Interface;
using ExcelDataUtility;
using log4net;
using Syncfusion.WinForms.Controls;
using Utility;
using Utility.Interface;

namespace JaldeTix.ECommerce.Marg.BankTransactions
{
    public class MargBankTransactionsForm : Form
    {
        #region Fields

        /// <summary>
        /// Not read in this form; it is only handed on to BankOrCashForm.
        /// </summary>
        private IEntityMetadata EntityMetadata;

        /// <summary>
        /// Not read in this form; it is only handed on to BankOrCashForm.
        /// </summary>
        private IFileUtility FileUtility;

        /// <summary>
        /// Used for the company match check and also handed on to BankOrCashForm.
        /// </summary>
        private IUIHelper UiHelper;

        /// <summary>
        /// Released by Dispose only when it is not null.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// The logger is named after the declaring type, so every message from this form shares one
        /// logger name.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Fields

        #region Constructors

        /// <summary>
        /// The dependencies are stored before InitializeComponent so they are already set when any
        /// event handler runs.
        /// </summary>
        public MargBankTransactionsForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            FileUtility = fileUtility;
            UiHelper = uiHelper;
            EntityMetadata = entityMetadata;

            InitializeComponent();
        }

        #endregion Constructors

        #region Events

        private void btnSelectMargBankFile_Click(object sender, EventArgs e)
        {
            try
            {
                // FilterIndex is 1-based, so 2 preselects the Excel entry in the filter list even
                // though csv is listed first and is the DefaultExt.
                OpenFileDialog importExcelDialog = new OpenFileDialog
                {
                    Title = "Browse Marg Bank File",
                    CheckFileExists = true,
                    CheckPathExists = true,
                    DefaultExt = "csv",
                    Filter = @"csv files (*.csv)|*.csv|excel files (*.xls,*.xlsx)|*.xls*",
                    FilterIndex = 2,
                    RestoreDirectory = true,
                    ReadOnlyChecked = true,
                    ShowReadOnly = true
                };

                if (importExcelDialog.ShowDialog() == DialogResult.OK)
                {
                    // Only the path is stored here; the file is not opened until Load is clicked.
                    txtMargBankTransactionsTemplateFile.Text = importExcelDialog.FileName;
                }
            }
            catch (Exception exception)
            {
                string message = "Exception while selecting marg bank file. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message, true);
            }
        }

        /// <summary>
        /// The method that handles the show error message at the MessageBox.
        /// </summary>
        /// <param name="message">The message to be shown at the MessageBox.</param>
        /// <param name="showDetailException">The flag that indicates whether to show detail exception messages or not.</param>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                // With false the caller's text is replaced by a generic support message; every
                // call in this form passes true.
                if (showDetailException == true)
                {
                    MessageBox.Show(message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                // Because ShowErrorMessage is called from inside catch blocks, a failure rethrown
                // here leaves the calling click handler unhandled.
                throw;
            }
        }

        /// <summary>
        /// The method that handles the match the tally and cons app company name.
        /// </summary>
        /// <returns>True if both the companies are same.</returns>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                // The comparison itself is done by UiHelper; any exception is logged and rethrown
                // so btnLoad_Click reports it.
                return UiHelper.IsTallyAndPririRaCompanyMatch();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            try
            {
                // The company check runs before the file check, so a mismatch is reported even
                // when no file is selected.
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                if (string.IsNullOrWhiteSpace(txtMargBankTransactionsTemplateFile.Text))
                {
                    ShowErrorMessage("Kindly select Bank file.", true);
                    txtMargBankTransactionsTemplateFile.Focus();

                    return;
                }

                // If reading or converting throws, control jumps to the catch below and
                // BankOrCashForm is not opened; when it succeeds it is shown modeless and this
                // form stays open.
                DataTable margBankDataTable = GetDataTableFromMargBankFile();

                List<BankStatementEntity> bankStatementEntityList = PopulateBankStatementsFromDataTable(margBankDataTable);

                BankOrCashForm bankOrCashForm = new BankOrCashForm(FileUtility, UiHelper, EntityMetadata, bankStatementEntityList);
                bankOrCashForm.Show();
            }
            catch (Exception exception)
            {
                string message = "Exception while handling Load click event. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message, true);
            }
        }

        /// <summary>
        /// The method that handles the populate bank statements from the datatable.
        /// </summary>
        /// <param name="margBankDataTable">The marg bank datatable.</param>
        /// <returns>The list of bank statements.</returns>
        private List<BankStatementEntity> PopulateBankStatementsFromDataTable(DataTable margBankDataTable)
        {
            try
            {
                List<BankStatementEntity> bankStatementEntityList = new List<BankStatementEntity>();

                // previousDate holds the date of the last row added to the list, for rows whose
                // Date cell is blank.
                DateTime previousDate = DateTime.MinValue;
                DateTime transactionDate = DateTime.MinValue;

                BankStatementEntity previousBankStatementEntity = null;
                int rowNumber = 0;

                foreach (DataRow dataRow in margBankDataTable.Rows)
                {
                    // The counter is 1-based and counts every row, including the Total row and
                    // continuation rows.
                    _logger.Info($"Start processing row number: {++rowNumber}");

                    // The Particulars, Date, Debit and Credit names exist only if the header row
                    // renaming in GetDataTableFromMargBankFile produced them; a missing column
                    // makes the DataRow indexer throw.
                    string narration = dataRow["Particulars"].ToString();

                    BankStatementEntity bankStatementEntity = new BankStatementEntity();

                    string dateString = dataRow["Date"].ToString();

                    // A Total row (case-insensitive) ends the conversion, so any rows after it are
                    // ignored.
                    if ("Total".Equals(dateString, StringComparison.CurrentCultureIgnoreCase))
                    {
                        break;
                    }

                    // A blank date reuses previousDate; an unparsable date leaves transactionDate
                    // as DateTime.MinValue, because TryParse sets its out value to the default on
                    // failure.
                    if (string.IsNullOrWhiteSpace(dateString))
                    {
                        transactionDate = previousDate;
                    }
                    else if (!string.IsNullOrWhiteSpace(dateString))
                    {
                        DateTime.TryParse(dateString, out transactionDate);
                    }

                    bankStatementEntity.TransactionDate = transactionDate;

                    // The Debit column fills Deposit and the Credit column fills Withdrawal;
                    // Convert.ToDecimal uses the current culture, and any non-numeric text throws
                    // and aborts the whole load.
                    if (!string.IsNullOrWhiteSpace(dataRow["Debit"].ToString()))
                    {
                        bankStatementEntity.Deposit = Convert.ToDecimal(dataRow["Debit"].ToString());
                    }

                    if (!string.IsNullOrWhiteSpace(dataRow["Credit"].ToString()))
                    {
                        bankStatementEntity.Withdrawal = Convert.ToDecimal(dataRow["Credit"].ToString());
                    }

                    // A row with neither amount is treated as a continuation line: its Particulars
                    // text is appended to the previous entity's Narration with no separator, so
                    // rows "ABC" and "123" add "ABC123". If no entity exists yet, the row is kept
                    // as an entry with no LedgerName.
                    if (!bankStatementEntity.Deposit.HasValue && !bankStatementEntity.Withdrawal.HasValue)
                    {
                        if (previousBankStatementEntity != null)
                        {
                            previousBankStatementEntity.Narration += narration;
                            continue;
                        }
                    }
                    else
                    {
                        bankStatementEntity.LedgerName = narration;
                    }

                    // Only rows actually added to the list update previousDate and
                    // previousBankStatementEntity, so continuation rows never become the target of
                    // later appends.
                    previousDate = transactionDate;
                    previousBankStatementEntity = bankStatementEntity;

                    bankStatementEntityList.Add(bankStatementEntity);
                }

                return bankStatementEntityList;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating bank statements from datatable. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// The method that handles the get datatable from marg bank file.
        /// </summary>
        /// <returns>The datatable.</returns>
        private DataTable GetDataTableFromMargBankFile()
        {
            try
            {
                string extension = Path.GetExtension(txtMargBankTransactionsTemplateFile.Text);
                // A missing extension is only logged and execution goes on.
                if (string.IsNullOrWhiteSpace(extension))
                {
                   _logger.Info("File has invalid extension.");
                }

                DataTable dataTable = null;

                // Matching is case-insensitive through ToUpper. .xls and .xlsx use the first table
                // from the Excel reader, .csv uses the CSV reader, and any other extension leaves
                // dataTable null.
                switch (extension.ToUpper())
                {
                    case ".XLS":
                    case ".XLSX":
                        dataTable = new ExcelDataHelper().ReadExcelDataV1(txtMargBankTransactionsTemplateFile.Text, true).Tables[0];
                        break;

                    case ".CSV":
                        dataTable = new CsvDataHelper().ReadExcelData(txtMargBankTransactionsTemplateFile.Text);

                        break;
                }

                if (dataTable.Columns.Count > 0)
                {
                    // The first column is dropped before the header search, so dataRow[0] below
                    // refers to the file's second column.
                    dataTable.Columns.RemoveAt(0);
                }

                List<DataRow> dataRowListToBeRemoved = new List<DataRow>();

                // Rows before the first row whose first cell is exactly "Date" (case-sensitive)
                // are collected and removed afterwards, since removing rows inside this foreach
                // would break the enumeration. If no such row exists, every row is removed.
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    if ("Date".Equals(dataRow[0].ToString()))
                    {
                        break;
                    }

                    dataRowListToBeRemoved.Add(dataRow);
                }

                foreach (DataRow dataRow in dataRowListToBeRemoved)
                {
                    dataTable.Rows.Remove(dataRow);
                }

                // The header row's non-blank cells become column names and blank cells keep their
                // old names; a repeated header text would make the rename throw because DataTable
                // column names must be unique.
                if (dataTable.Rows.Count > 0)
                {
                    DataRow row = dataTable.Rows[0];
                    foreach (DataColumn column in dataTable.Columns)
                    {
                        if (!string.IsNullOrWhiteSpace(row[column].ToString()))
                        {
                            column.ColumnName = row[column].ToString();
                        }
                    }

                    dataTable.Rows.RemoveAt(0);
                }

                // The row right after the header is always discarded. For example, if the header
                // was the file's fifth row, rows one to four go, the header is consumed, row six
                // is dropped, and data starts at row seven.
                if (dataTable.Rows.Count > 0)
                {
                    dataTable.Rows.RemoveAt(0);
                }

                return dataTable;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting datatable for BankTemplate file. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                // Close raises the usual closing events before the form is disposed.
                Close();
            }
            catch (Exception exception)
            {
                string message = "Exception while handling close click event. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message, true);
            }
        }

        #endregion Events

        #region Methods

        /// <summary>
        /// The designer components are disposed only on explicit disposal, not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Methods

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MargBankTransactionsForm));
            this.btnSelectMargBankFile = new System.Windows.Forms.Button();
            this.txtMargBankTransactionsTemplateFile = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnLoad = new Syncfusion.WinForms.Controls.SfButton();
            this.btnClose = new Syncfusion.WinForms.Controls.SfButton();
            this.SuspendLayout();
            // 
            // btnSelectMargBankFile
            // 
            this.btnSelectMargBankFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectMargBankFile.Location = new System.Drawing.Point(963, 18);
            this.btnSelectMargBankFile.Name = "btnSelectMargBankFile";
            this.btnSelectMargBankFile.Size = new System.Drawing.Size(28, 20);
            this.btnSelectMargBankFile.TabIndex = 104;
            this.btnSelectMargBankFile.Text = "...";
            this.btnSelectMargBankFile.UseVisualStyleBackColor = true;
            this.btnSelectMargBankFile.Click += new System.EventHandler(this.btnSelectMargBankFile_Click);
            // 
            // txtMargBankTransactionsTemplateFile
            // 
            this.txtMargBankTransactionsTemplateFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMargBankTransactionsTemplateFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMargBankTransactionsTemplateFile.Location = new System.Drawing.Point(86, 18);
            this.txtMargBankTransactionsTemplateFile.Name = "txtMargBankTransactionsTemplateFile";
            this.txtMargBankTransactionsTemplateFile.Size = new System.Drawing.Size(871, 23);
            this.txtMargBankTransactionsTemplateFile.TabIndex = 103;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Blue;
            this.label4.Location = new System.Drawing.Point(9, 21);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(71, 17);
            this.label4.TabIndex = 105;
            this.label4.Text = "File Path :";
            // 
            // btnLoad
            // 
            this.btnLoad.AccessibleName = "Button";
            this.btnLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLoad.BackColor = System.Drawing.Color.SlateBlue;
            this.btnLoad.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnLoad.Location = new System.Drawing.Point(844, 58);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(71, 30);
            this.btnLoad.Style.BackColor = System.Drawing.Color.SlateBlue;
            this.btnLoad.Style.DisabledBackColor = System.Drawing.Color.SlateBlue;
            this.btnLoad.Style.DisabledForeColor = System.Drawing.Color.White;
            this.btnLoad.Style.FocusedBackColor = System.Drawing.Color.SlateBlue;
            this.btnLoad.Style.FocusedForeColor = System.Drawing.Color.White;
            this.btnLoad.Style.ForeColor = System.Drawing.Color.White;
            this.btnLoad.Style.HoverBackColor = System.Drawing.Color.SlateBlue;
            this.btnLoad.Style.HoverForeColor = System.Drawing.Color.White;
            this.btnLoad.Style.PressedBackColor = System.Drawing.Color.SlateBlue;
            this.btnLoad.Style.PressedForeColor = System.Drawing.Color.White;
            this.btnLoad.TabIndex = 106;
            this.btnLoad.Text = "Load";
            this.btnLoad.UseVisualStyleBackColor = false;
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleName = "Button";
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnClose.Location = new System.Drawing.Point(920, 58);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(71, 30);
            this.btnClose.TabIndex = 107;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // MargBankTransactionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LemonChiffon;
            this.ClientSize = new System.Drawing.Size(1003, 100);
            this.Controls.Add(this.btnLoad);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSelectMargBankFile);
            this.Controls.Add(this.txtMargBankTransactionsTemplateFile);
            this.Controls.Add(this.label4);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MargBankTransactionsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Marg Bank Transactions Form";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Component Designer generated code

        #region Buttons

        private Button btnSelectMargBankFile;
        private SfButton btnLoad;
        private SfButton btnClose;

        #endregion Buttons

        #region Labels

        private Label label4;

        #endregion Labels

        #region TextBoxes

        /// <summary>
        /// Holds the selected path; it can also be typed into directly, and both the Load check and
        /// GetDataTableFromMargBankFile read it as it stands.
        /// </summary>
        private TextBox txtMargBankTransactionsTemplateFile;

        #endregion TextBoxes
    }
}
