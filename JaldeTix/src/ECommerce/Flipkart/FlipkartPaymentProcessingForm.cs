/*
 * Lets the user pick a Flipkart payment settlement file (CSV or Excel) and a ledger, then turns
 * each row of the file into a bank statement entry and hands the list to BankOrCashSettlementForm.
 * On load, the form fills the ledger combo from the ledger cache in ledgersMap, fetching all
 * ledgers once if needed, and then reselects the ledger saved for this company. Clicking Load
 * checks that the Tally and PririRa companies match and that a path was entered. It then saves the
 * chosen ledger as the company's mapping, reads the file, builds the entries, opens the settlement
 * form and closes itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BusinessEntity;
using BusinessEntity.ECommerce.Flipkart;
using BusinessEntity.Interface;
using BusinessLayer;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using ExcelDataUtility;
using log4net;
using Utility;
using Utility.Interface;

namespace JaldeTix.ECommerce.Flipkart
{
    public partial class FlipkartPaymentProcessingForm : Form
    {
        public Guid CompanyId { get; }

        /// <summary>
        /// Logger named after the runtime declaring type, so entries from this form are grouped
        /// under its class name.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private IEntityMetadata EntityMetadata;
        private IFileUtility FileUtility;
        private IUIHelper UiHelper;
        /// <summary>
        /// Ledger lists keyed by group; only the "ALL" key is read or filled here, and it feeds the
        /// ledger combo.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// Used in the user-facing texts of the file dialog and the validation message; derived
        /// forms can override it to reuse this flow for another marketplace.
        /// </summary>
        protected virtual String Marketplace => "Flipkart";

        public FlipkartPaymentProcessingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            FileUtility = fileUtility;
            UiHelper = uiHelper;
            EntityMetadata = entityMetadata;
            // CompanyId is fixed here, so mappings saved and read later all belong to the company
            // current when the form was built.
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

        /// <summary>
        /// With showDetailException true the given message is shown; otherwise a generic text
        /// replaces it, as the Load handler's failure path does.
        /// </summary>
        private void ShowErrorMessage(String message, Boolean showDetailException = false)
        {
            try
            {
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

        private DataTable GetDataTableFromFlipkartPaymentFile()
        {
            try
            {
                // The extension alone picks the reader below; the comparison is case-insensitive
                // because the extension is upper-cased first.
                String fileExtension = System.IO.Path.GetExtension(txtFlipkartPaymentFile.Text);

                if (String.IsNullOrWhiteSpace(fileExtension))
                {
                    _logger.Info("File has invalid extension.");
                }

                DataTable dtFlipkartPayment = null;
                switch (fileExtension.ToUpper())
                {
                    case ".XLS":
                    case ".XLSX":
                        ExcelDataHelper dataHelper = new ExcelDataHelper();
                        // For Excel input only the table named "Orders" is used; other sheets in
                        // the workbook are ignored.
                        DataSet dataSetFromExcel = dataHelper.ReadExcelDataV1(txtFlipkartPaymentFile.Text, true);
                        dtFlipkartPayment = dataSetFromExcel.Tables["Orders"];
                        break;
                    case ".CSV":
                        CsvDataHelper csvHelper = new CsvDataHelper();
                        dtFlipkartPayment = csvHelper.ReadExcelData(txtFlipkartPaymentFile.Text);
                        break;
                }

                // The first row of the file holds the real headers, so each non-blank cell becomes
                // its column's name, trimmed and with line breaks removed, e.g. "Order ID\n"
                // becomes "Order ID". Columns whose first-row cell is blank keep their existing
                // name.
                if (dtFlipkartPayment.Rows.Count > 0)
                {
                    DataRow dataRow = dtFlipkartPayment.Rows[0];
                    foreach (DataColumn dataColumn in dtFlipkartPayment.Columns)
                    {
                        if (!String.IsNullOrWhiteSpace(dataRow[dataColumn].ToString()))
                        {
                            dataColumn.ColumnName = dataRow[dataColumn].ToString().Trim();
                            dataColumn.ColumnName = dataColumn.ColumnName.Replace("\n", String.Empty).Trim();
                        }
                    }
                    // Two leading rows are dropped: the header row just consumed and the row after
                    // it, so only order rows remain.
                    dtFlipkartPayment.Rows.RemoveAt(0);
                    dtFlipkartPayment.Rows.RemoveAt(0);
                }
                return dtFlipkartPayment;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting datatable for BankTemplate file. Exception: " + ex.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Delete-then-add leaves exactly the latest mapping set stored for the company. Errors are
        /// shown rather than rethrown, so the Load handler goes on to read the file even when
        /// saving fails.
        /// </summary>
        protected virtual void SaveFlipkartPaymetProcessigSettings(List<FlipkartPaymentSettlementFieldMapping> flipkartPaymentSettlementFieldMappings)
        {
            try
            {
                IUIHelper uIHelper = new UIHelper();
                uIHelper.DeleteFlipkartPaymentSettlementFieldMappings(CompanyId);
                uIHelper.AddFlipkartPaymentSettlementFieldMapping(CompanyId, flipkartPaymentSettlementFieldMappings, Environment.UserName);
            }
            catch (Exception ex)
            {
                String errorMessage = "Exception while handling Load button click event. Exception: " + ex.GetExceptionDetail();
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, true);
            }
        }

        private List<FlipkartPaymentSettlementFieldMapping> GetFlipkartPaymentProcessingsMappings()
        {
            try
            {
                // A single pair maps the key "LedgerName" to the selected ledger; its value is
                // null when nothing is selected.
                List<FlipkartPaymentSettlementFieldMapping> flipkartPaymentMappings = new List<FlipkartPaymentSettlementFieldMapping> 
                {
                    new FlipkartPaymentSettlementFieldMapping("LedgerName", cbLedgerName.SelectedValue?.ToString()),
                };
                return flipkartPaymentMappings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Flipkart payment processing Mappings. Exception: " + ex.GetExceptionDetail());
                throw;
            }
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            try
            {
                // Checks run before anything is saved or read, so a company mismatch or an empty
                // path leaves the stored mapping untouched.
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                if (String.IsNullOrWhiteSpace(txtFlipkartPaymentFile.Text))
                {
                    ShowErrorMessage("Kindly select " + Marketplace + " Payment file.", true);
                    txtFlipkartPaymentFile.Focus();
                    return;
                }

                List<FlipkartPaymentSettlementFieldMapping> flipkartPaymentSettlementFieldMappings = GetFlipkartPaymentProcessingsMappings();
                SaveFlipkartPaymetProcessigSettings(flipkartPaymentSettlementFieldMappings);

                DataTable flipkartPaymentDataTable = GetDataTableFromFlipkartPaymentFile();
                // The combo's text, not its SelectedValue, becomes the ledger name on every entry,
                // so typed text that matches no list item is passed on as is.
                List<BankStatementEntity> bankStatementEntities = GetBankStatementEntities(flipkartPaymentDataTable, this.cbLedgerName.Text);

                BankOrCashSettlementForm bankSettlementForm = new BankOrCashSettlementForm(FileUtility, UiHelper, EntityMetadata, bankStatementEntities);
                bankSettlementForm.Show();
                // This form closes only after the settlement form is shown; on any exception it
                // stays open and shows the detailed message.
                Close();

            }
            catch (Exception ex)
            {
                String errorMessage = "Exception while handling load click event. Exception: " + ex.GetExceptionDetail();
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, true);
            }
        }

        private List<BankStatementEntity> GetBankStatementEntities(DataTable flipkartPaymentDataTable, String ledgerName)
        {
            try
            {
                List<BankStatementEntity> bankStatementEntities = new List<BankStatementEntity>();

                // Grouping by "NEFT ID" only collects the distinct keys, in order of first
                // appearance; the rows themselves are re-scanned below per key.
                var groupedRows = from row in flipkartPaymentDataTable.AsEnumerable()
                                  group row by row.Field<string>("NEFT ID") into rowGroup
                                  select new { TransactionKey = rowGroup.Key };

                foreach (var g in groupedRows)
                {
                    // Rows with a blank or missing NEFT ID form a group that is skipped, so those
                    // rows produce no entries.
                    if (g != null && !String.IsNullOrWhiteSpace(g.TransactionKey))
                    {
                        Boolean isTransactionDateSet = false;
                        // Each key scans every row, so output is grouped by NEFT ID: rows A(N1),
                        // B(N2), C(N1) come out as A, C, B.
                        foreach (DataRow dataRow in flipkartPaymentDataTable.Rows)
                        {
                            if (g.TransactionKey.Equals(dataRow["NEFT ID"].ToString()))
                            {
                                BankStatementEntity bankStatementEntity = new BankStatementEntity();
                                bankStatementEntity.ReferenceNumber = dataRow["Order ID"].ToString();

                                decimal transactionAmount = 0;
                                // A settlement value that fails to parse leaves the deposit at 0
                                // instead of dropping the row.
                                Decimal.TryParse(dataRow["Bank Settlement Value (Rs.) = SUM(J:Q)"].ToString(), out transactionAmount);
                                bankStatementEntity.Deposit = transactionAmount;

                                bankStatementEntity.LedgerName = ledgerName;

                                DateTime transactionDate;
                                // Only the first row of each NEFT group that has an Order ID and a
                                // parseable "Payment Date" gets a date; later rows in the same
                                // group keep the default DateTime value.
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

        private void btnSelectFlipkartPaymentFile_Click(object sender, EventArgs e)
        {
            try
            {
                {
                    // FilterIndex is 1-based, so 2 preselects the Excel filter even though
                    // DefaultExt is csv; CheckFileExists makes the dialog refuse paths that do not
                    // exist.
                    var fd = new OpenFileDialog()
                    {
                        Title = "Browse " + Marketplace + " Payment File",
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
                        // The chosen path is only stored in the text box; the file is not read
                        // until Load is clicked.
                        this.txtFlipkartPaymentFile.Text = fd.FileName;
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while selecting flipkart payment file. Exception: " + ex.GetExceptionDetail();
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, true);
            }
        }

        private void PopulateRequiredLedgers()
        {
            try
            {
                ILedgerBL ledgerBL = new LedgerBL();
                // Ledgers are fetched only when the "ALL" entry is missing, so an entry already
                // present in the map is reused.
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
                // Without an "ALL" entry the combo is bound to an empty list, so the user can
                // still type a ledger name but has nothing to pick.
                if (ledgersMap != null && ledgersMap.ContainsKey("ALL"))
                {
                    ledgerNames = ledgersMap["ALL"].Select(l => l.Name).ToList();
                }
                else
                {
                    ledgerNames = new List<string>();
                }
                // Names are sorted with the default string comparer before binding, so the combo
                // lists them alphabetically regardless of fetch order.
                ledgerNames.Sort();
                this.cbLedgerName.DataSource = ledgerNames;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating fees ledgers. Exception: " + ex.GetExceptionDetail());
                throw;
            }
        }

        private void FlipkartPaymentProcessingForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Order matters: ledgers must be cached before names are bound, and names must be
                // bound before PopulateLedgerName sets SelectedValue, which can only select an
                // item already in the data source.
                this.PopulateRequiredLedgers();
                this.PopulateLedgerNames();
                PopulateLedgerName();
            }
            catch (Exception ex)
            {
                String errorMessage = "Exception while loading the Flipkart Mart Payment Processing Form. Exception: " + ex.GetExceptionDetail();
                _logger.Error(errorMessage);
                // The generic message is shown here, not the detail, and the form closes because
                // it cannot work without its ledger list.
                ShowErrorMessage(errorMessage);
                Close();
            }
        }

        protected virtual void PopulateLedgerName()
        {
            try
            {
                IUIHelper uIHelper = new UIHelper();
                foreach (FlipkartPaymentSettlementFieldMapping flipkartPaymentMapping in uIHelper.GetFlipkartPaymentSettlementFieldMappings(CompanyId))
                {
                    if (flipkartPaymentMapping != null)
                    {
                        // The saved ledger name lives in FlipkartColumnName under the key
                        // "LedgerName"; if several such entries exist, the last one read wins.
                        if (!String.IsNullOrWhiteSpace(flipkartPaymentMapping.FlipkartColumnName) && flipkartPaymentMapping.PririRaColumnName == "LedgerName")
                        {
                            this.cbLedgerName.SelectedValue = flipkartPaymentMapping.FlipkartColumnName;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating flipkart payment processing ledgers. Exception: " + ex.GetExceptionDetail());
                throw;
            }
        }
    }
}
