using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BusinessEntity;
using BusinessEntity.ECommerce.Jio;
using BusinessEntity.Interface;
using BusinessLayer;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using ExcelDataUtility;
using log4net;
using Utility;
using Utility.Interface;

namespace JaldeTix.ECommerce.Jio
{
    public partial class JioPaymentProcessingForm : Form
    {
        public Guid CompanyId { get; }

        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private IEntityMetadata EntityMetadata;
        private IFileUtility FileUtility;
        private IUIHelper UiHelper;
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();

        public JioPaymentProcessingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            FileUtility = fileUtility;
            UiHelper = uiHelper;
            EntityMetadata = entityMetadata;
            // entityMetadata.Company must be non-null. It is read before InitializeComponent.
            CompanyId = EntityMetadata.Company.Guid;
            ledgersMap = EntityMetadata.Ledgers;
            InitializeComponent();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                String errorMessage = "Exception while handling close click event. Exception: " + ex.GetExceptionDetail();
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, true);
            }
        }

        private void ShowErrorMessage(String message, Boolean showDetailException = false)
        {
            try
            {
                // Without the detail flag, the caller's message is replaced by a generic one.
                if (showDetailException)
                {
                    MessageBox.Show(message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing error message dialog. Exception: " + ex.GetExceptionDetail());
                // A failure to show the dialog is logged and rethrown to the caller.
                throw;
            }
        }

        private Boolean IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return this.UiHelper.IsTallyAndPririRaCompanyMatch();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: " + ex.GetExceptionDetail());
                throw;
            }
        }

        private DataTable GetDataTableFromJioPaymentFile()
        {
            try
            {
                String fileExtension = System.IO.Path.GetExtension(txtJioPaymentFile.Text);

                if (String.IsNullOrWhiteSpace(fileExtension))
                {
                    _logger.Info("File has invalid extension.");
                }

                DataTable dtJioPayment = null;
                // Only .xls, .xlsx and .csv are read, in any letter case. Any other extension
                // leaves the table null.
                switch (fileExtension.ToUpper())
                {
                    case ".XLS":
                    case ".XLSX":
                        ExcelDataHelper dataHelper = new ExcelDataHelper();
                        DataSet dataSetFromExcel = dataHelper.ReadExcelDataV1(txtJioPaymentFile.Text, true);
                        // Only the sheet named "Orders" is used from the workbook.
                        dtJioPayment = dataSetFromExcel.Tables["Orders"];
                        break;
                    case ".CSV":
                        CsvDataHelper csvHelper = new CsvDataHelper();
                        dtJioPayment = csvHelper.ReadExcelData(txtJioPaymentFile.Text);
                        break;
                }

                // Row 0 holds the real headers, so each column is renamed from its non-blank cell,
                // trimmed, with line breaks removed. Later lookups such as "NEFT ID" and "Bank
                // Settlement Value (Rs.) = SUM(J:Q)" must match these renamed headers exactly.
                if (dtJioPayment.Rows.Count > 0)
                {
                    DataRow dataRow = dtJioPayment.Rows[0];
                    foreach (DataColumn dataColumn in dtJioPayment.Columns)
                    {
                        if (!String.IsNullOrWhiteSpace(dataRow[dataColumn].ToString()))
                        {
                            dataColumn.ColumnName = dataRow[dataColumn].ToString().Trim();
                            dataColumn.ColumnName = dataColumn.ColumnName.Replace("\n", String.Empty).Trim();
                        }
                    }
                    // Both calls remove the first row, so the header row and the row after it are
                    // both dropped. The table needs at least two rows here whenever it has any.
                    dtJioPayment.Rows.RemoveAt(0);
                    dtJioPayment.Rows.RemoveAt(0);
                }
                return dtJioPayment;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting datatable for BankTemplate file. Exception: " + ex.GetExceptionDetail());
                throw;
            }
        }

        private void SaveJioPaymetProcessigSettings(List<JioPaymentSettlementFieldMapping> jioPaymentSettlementFieldMappings)
        {
            try
            {
                IUIHelper uIHelper = new UIHelper();
                // Delete then add replaces every stored mapping for this company with the given
                // list.
                uIHelper.DeleteJioPaymentSettlementFieldMappings(CompanyId);
                uIHelper.AddJioPaymentSettlementFieldMapping(CompanyId, jioPaymentSettlementFieldMappings, Environment.UserName);
            }
            catch (Exception ex)
            {
                String errorMessage = "Exception while handling Load button click event. Exception: " + ex.GetExceptionDetail();
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, true);
            }
        }

        private List<JioPaymentSettlementFieldMapping> GetJioPaymentProcessingsMappings()
        {
            try
            {
                List<JioPaymentSettlementFieldMapping> jioPaymentMappings = new List<JioPaymentSettlementFieldMapping> 
                {
                    new JioPaymentSettlementFieldMapping("LedgerName", cbLedgerName.SelectedValue?.ToString()),
                };
                return jioPaymentMappings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Jio payment processing Mappings. Exception: " + ex.GetExceptionDetail());
                throw;
            }
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            try
            {
                // The company check runs before the file check, so a mismatch is reported even
                // when no file is chosen.
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                if (String.IsNullOrWhiteSpace(txtJioPaymentFile.Text))
                {
                    ShowErrorMessage("Kindly select Jio Payment file.", true);
                    txtJioPaymentFile.Focus();
                    return;
                }

                // The ledger choice is saved before the file is read, so it persists even if
                // reading the file fails.
                List<JioPaymentSettlementFieldMapping> jioPaymentSettlementFieldMappings = GetJioPaymentProcessingsMappings();
                // Save errors are shown inside this call but do not stop the load.
                SaveJioPaymetProcessigSettings(jioPaymentSettlementFieldMappings);

                DataTable jioPaymentDataTable = GetDataTableFromJioPaymentFile();
                // The entries take the combo's displayed text, while the saved setting takes
                // SelectedValue.
                List<BankStatementEntity> bankStatementEntities = GetBankStatementEntities(jioPaymentDataTable, this.cbLedgerName.Text);

                BankOrCashSettlementForm bankSettlementForm = new BankOrCashSettlementForm(FileUtility, UiHelper, EntityMetadata, bankStatementEntities);
                bankSettlementForm.Show();
                // The settlement form is shown before this form closes.
                Close();

            }
            catch (Exception ex)
            {
                String errorMessage = "Exception while handling load click event. Exception: " + ex.GetExceptionDetail();
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, true);
            }
        }

        private List<BankStatementEntity> GetBankStatementEntities(DataTable jioPaymentDataTable, String ledgerName)
        {
            try
            {
                List<BankStatementEntity> bankStatementEntities = new List<BankStatementEntity>();

                // Rows are grouped by transfer ID. The groups come out in order of first
                // appearance, and each group keeps the file's row order.
                var groupedRows = from row in jioPaymentDataTable.AsEnumerable()
                                  group row by row.Field<string>("NEFT ID") into rowGroup
                                  select new { TransactionKey = rowGroup.Key };

                foreach (var g in groupedRows)
                {
                    // Rows with a blank or missing NEFT ID produce no entry at all.
                    if (g != null && !String.IsNullOrWhiteSpace(g.TransactionKey))
                    {
                        // Within one transfer, only the first row that has an Order ID and a
                        // parsable Payment Date gets a TransactionDate. The other entries keep the
                        // entity's default.
                        Boolean isTransactionDateSet = false;
                        // Each group rescans every row, so the work grows as groups times rows.
                        foreach (DataRow dataRow in jioPaymentDataTable.Rows)
                        {
                            // A DBNull cell becomes an empty string and never matches a non-blank
                            // key.
                            if (g.TransactionKey.Equals(dataRow["NEFT ID"].ToString()))
                            {
                                BankStatementEntity bankStatementEntity = new BankStatementEntity();
                                bankStatementEntity.ReferenceNumber = dataRow["Order ID"].ToString();

                                decimal transactionAmount = 0;
                                // An unparsable or empty amount leaves the deposit at 0. Parsing
                                // uses the current culture.
                                Decimal.TryParse(dataRow["Bank Settlement Value (Rs.) = SUM(J:Q)"].ToString(), out transactionAmount);
                                bankStatementEntity.Deposit = transactionAmount;

                                bankStatementEntity.LedgerName = ledgerName;

                                DateTime transactionDate;
                                if (!String.IsNullOrWhiteSpace(bankStatementEntity.ReferenceNumber) && isTransactionDateSet == false && DateTime.TryParse(dataRow["Payment Date"].ToString(), out transactionDate))
                                {
                                    bankStatementEntity.TransactionDate = transactionDate;
                                    isTransactionDateSet = true;
                                }

                                bankStatementEntities.Add(bankStatementEntity);
                            }
                        }
                    }
                }

                return bankStatementEntities;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting bank statement Entities. Exception: " + ex.GetExceptionDetail());
                throw;
            }
        }

        private void btnSelectJioPaymentFile_Click(object sender, EventArgs e)
        {
            try
            {
                {
                    var fd = new OpenFileDialog()
                    {
                        Title = "Browse Jio Payment File",
                        CheckFileExists = true,
                        CheckPathExists = true,
                        DefaultExt = "csv",
                        Filter = "csv files (*.csv)|*.csv|excel files (*.xls,*.xlsx)|*.xls*",
                        FilterIndex = 2,
                        RestoreDirectory = true,
                        ReadOnlyChecked = true,
                        ShowReadOnly = true
                    };

                    if (fd.ShowDialog() == DialogResult.OK)
                    {
                        this.txtJioPaymentFile.Text = fd.FileName;
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while selecting jio payment file. Exception: " + ex.GetExceptionDetail();
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, true);
            }
        }

        private void PopulateRequiredLedgers()
        {
            try
            {
                ILedgerBL ledgerBL = new LedgerBL();
                // The ledger list is fetched only when the map lacks the "ALL" key.
                if (!ledgersMap.ContainsKey("ALL"))
                {
                    ledgersMap["ALL"] = ledgerBL.GetAllLedgers();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating required ledgers. Exception " + ex.GetExceptionDetail());
                throw;
            }
        }

        private void PopulateLedgerNames()
        {
            try
            {
                List<String> ledgerNames = null;
                if (ledgersMap != null && ledgersMap.ContainsKey("ALL"))
                {
                    ledgerNames = ledgersMap["ALL"].Select(l => l.Name).ToList();
                }
                else
                {
                    ledgerNames = new List<string>();
                }
                // The names are sorted with the default string comparer before binding.
                ledgerNames.Sort();
                this.cbLedgerName.DataSource = ledgerNames;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating fees ledgers. Exception: " + ex.GetExceptionDetail());
                throw;
            }
        }

        private void JioPaymentProcessingForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Order matters here: ledgers must be loaded, then the combo filled, and only then
                // is the saved selection applied, because SelectedValue needs the list in place.
                this.PopulateRequiredLedgers();
                this.PopulateLedgerNames();
                PopulateLedgerName();
            }
            catch (Exception ex)
            {
                String errorMessage = "Exception while loading the Jio Mart Payment Processing Form. Exception: " + ex.GetExceptionDetail();
                _logger.Error(errorMessage);
                // On load failure the generic message is shown instead of the detail, and the form
                // closes.
                ShowErrorMessage(errorMessage);
                Close();
            }
        }

        private void PopulateLedgerName()
        {
            try
            {
                IUIHelper uIHelper = new UIHelper();
                foreach (JioPaymentSettlementFieldMapping jioPaymentMapping in uIHelper.GetJioPaymentSettlementFieldMappings(CompanyId))
                {
                    if (jioPaymentMapping != null)
                    {
                        // The saved ledger name is read from JioColumnName of the
                        // "LedgerName" mapping. If several match, the last one wins.
                        if (!String.IsNullOrWhiteSpace(jioPaymentMapping.JioColumnName) && jioPaymentMapping.PririRaColumnName == "LedgerName")
                        {
                            this.cbLedgerName.SelectedValue = jioPaymentMapping.JioColumnName;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating jio payment processing ledgers. Exception: " + ex.GetExceptionDetail());
                throw;
            }
        }
    }
}
