/*
 * Lets the user pick an Amazon payment report (CSV or Excel) and a ledger, then turns the report
 * into bank statement entities for BankOrCashSettlementForm. On load the form makes sure the
 * ledger map has an "ALL" entry, binds the sorted ledger names to the combo and restores the
 * ledger saved earlier for the company. The Load button runs a fixed sequence: company match
 * check, file path check, save the chosen ledger as a field mapping, read the file into a
 * DataTable, group its rows by order id, open the settlement form and close this one.
 */
using BusinessEntity;
using BusinessEntity.ECommerce.Amazon;
using BusinessEntity.Interface;
using BusinessLayer;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using ExcelDataUtility;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Utility;
using Utility.Interface;

namespace JaldeTix.ECommerce.Amazon
{
    public partial class AmazonPaymentProcessingForm : Form
    {
        /// <summary>
        /// The logger
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Dependencies passed in through the constructor; the settlement form opened by
        /// btnLoad_Click receives the same three.
        /// </summary>
        private IEntityMetadata EntityMetadata;
        private IFileUtility FileUtility;
        private IUIHelper UiHelper;

        /// <summary>
        /// Set once in the constructor from the metadata's company; every saved or restored field
        /// mapping is keyed by it.
        /// </summary>
        public Guid CompanyId { get; }

        #region Map Ledgers
        /// <summary>
        /// Ledgers grouped under string keys; this form only reads and fills the "ALL" key. The
        /// empty initializer is replaced by the metadata's map in the constructor.
        /// </summary>
        Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        #endregion

        #region Public Methods & Events

        /// <summary>
        /// Initializes a new instance of the <see cref="AmazonPaymentProcessingForm" /> class.
        /// </summary>
        public AmazonPaymentProcessingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            this.FileUtility = fileUtility;
            this.UiHelper = uiHelper;
            this.EntityMetadata = entityMetadata;

            // Taken before InitializeComponent, so CompanyId and ledgersMap are already set when
            // the Load event later reads them.
            this.CompanyId = this.EntityMetadata.Company.Guid;
            this.ledgersMap = this.EntityMetadata.Ledgers;
            InitializeComponent();
        }

        /// <summary>
        /// Handles the Click event of the btnClose control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception exception)
            {
                var exceptionString = "Exception while handling close click event. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionString);
                // Passes true so the user sees the detailed exception text rather than the generic
                // support message.
                ShowErrorMessage(exceptionString, true);
            }
        }

        /// <summary>
        /// Show error messages for exceptions
        /// </summary>
        /// <param name="message">Exception Messages</param>
        /// <param name="showDetailException">Show Detail Error Exception</param>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                // With showDetailException false the given message is not shown at all, only a
                // fixed text; the form's Load handler relies on that default.
                if (showDetailException) { MessageBox.Show(message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                else { MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error); }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                // Rethrown after logging so the calling handler's own catch still runs.
                throw;
            }
        }

        /// <summary>
        /// Determines whether [is tally and pririra company match].
        /// </summary>
        /// <returns><c>true</c> if [is tally and pririra company match]; otherwise, <c>false</c>.</returns>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                // btnLoad_Click stops before saving or reading anything when this returns false.
                return this.UiHelper.IsTallyAndPririRaCompanyMatch();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Gets the Amazon payment data table.
        /// </summary>
        /// <returns>DataTable.</returns>
        private DataTable GetDataTableFromAmazonPaymentFile()
        {
            try
            {
                // The extension is taken from whatever path is in the text box, typed or picked
                // through the dialog.
                var fileExtension = System.IO.Path.GetExtension(this.txtAmazonPaymentFile.Text);
                if (String.IsNullOrWhiteSpace(fileExtension))
                {
                    // A blank extension is only logged; execution continues and falls to the
                    // default branch below.
                    _logger.Info("File has invalid extension.");
                }
                DataTable dataTable = null;
                // Upper-casing makes the match case-insensitive, so "report.Csv" gives ".CSV". Any
                // other extension, such as ".txt", leaves dataTable null.
                switch (fileExtension.ToUpper())
                {
                    case ".XLS":
                    case ".XLSX":
                        // Only the first table the helper returns is used, so for a workbook only
                        // its first sheet's data reaches the grouping.
                        dataTable = new ExcelDataHelper().ReadExcelDataV1(this.txtAmazonPaymentFile.Text, true).Tables[0];
                        break;
                    case ".CSV":
                        dataTable = new CsvDataHelper().ReadExcelData(this.txtAmazonPaymentFile.Text);
                        break;
                    default:
                        break;
                }

                return dataTable;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting datatable for BankTemplate file. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Saves the Amazon payment processing settings.
        /// </summary>
        /// <param name="amazonPaymentSettlementFieldMappings">The Amazon payment settlement field mappings.</param>
        private void SaveAmazonPaymetProcessigSettings(List<AmazonPaymentSettlementFieldMapping> amazonPaymentSettlementFieldMappings)
        {
            try
            {
                // A new UIHelper is created here rather than using the injected UiHelper.
                IUIHelper uiHelper = new UIHelper();
                // Deleting before adding leaves the company with only the new set of mappings;
                // reversing the two calls would remove the pairs just added.
                uiHelper.DeleteAmazonPaymentSettlementFieldMappings(this.CompanyId);
                // Each saved pair is stamped with the current Windows user name.
                uiHelper.AddAmazonPaymentSettlementFieldMapping(this.CompanyId, amazonPaymentSettlementFieldMappings, Environment.UserName);
            }
            catch (Exception exception)
            {
                // Failures are shown but not rethrown, so btnLoad_Click goes on to read the file
                // even when saving the settings failed.
                var exceptionString = "Exception while handling Load button click event. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionString);
                ShowErrorMessage(exceptionString, true);
            }
        }

        /// <summary>
        /// Gets the Amazon payment processing mappings.
        /// </summary>
        /// <returns>List&lt;AmazonPaymentSettlementFieldMapping&gt;.</returns>
        private List<AmazonPaymentSettlementFieldMapping> GetAmazonPaymentProcessingsMappings()
        {
            try
            {
                // Only one pair is saved. When nothing is selected, SelectedValue is null and the
                // ?. operator stores null as the value.
                return new List<AmazonPaymentSettlementFieldMapping>()
                {
                    new AmazonPaymentSettlementFieldMapping("LedgerName", cbLedgerName.SelectedValue?.ToString()),
                };
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting Amazon payment processing Mappings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Handles the Click event of the btnLoad control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            try
            {
                // Checked first so a company mismatch aborts before any settings are written.
                if(!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // Only blankness is checked here; whether the file exists is left to the dialog
                // and the file readers.
                if (string.IsNullOrWhiteSpace(this.txtAmazonPaymentFile.Text))
                {
                    ShowErrorMessage("Kindly select Amazon Payment file.", true);
                    this.txtAmazonPaymentFile.Focus();
                    return;
                }

                var amazonPaymentSettlementFieldMappings = GetAmazonPaymentProcessingsMappings();
                // Settings are saved before the file is read, so the ledger choice persists even
                // when reading or grouping fails later.
                SaveAmazonPaymetProcessigSettings(amazonPaymentSettlementFieldMappings);

                var amazonPaymentDataTable = GetDataTableFromAmazonPaymentFile();
                // The ledger name comes from the combo's Text, while the saved mapping uses
                // SelectedValue; the two can differ if the user types a name that is not in the
                // list.
                var bankStatementEntities = GetBankStatementEntities(amazonPaymentDataTable, this.cbLedgerName.Text);

                var voucherSettlementForm = new BankOrCashSettlementForm(this.FileUtility, this.UiHelper, this.EntityMetadata, bankStatementEntities);
                voucherSettlementForm.Show();
                // Show is modeless, so this form can close at once while the settlement form stays
                // open.
                this.Close();
            }
            catch (Exception exception)
            {
                var exceptionString = "Exception while handling load click event. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionString);
                ShowErrorMessage(exceptionString, true);
            }
        }

        /// <summary>
        /// Gets the Bank Statement Entities
        /// </summary>
        /// <param name="amazonPaymentDataTable">DataTable</param>
        /// <param name="ledgerName">Ledger Name</param>
        private List<BankStatementEntity> GetBankStatementEntities(DataTable amazonPaymentDataTable, string ledgerName)
        {
            try
            {
                var bankStatementEntities = new List<BankStatementEntity>();

                // Rows are changed in place in the DataTable before grouping, so every blank order
                // id falls into one "Reserve Balance" group and the date lookup below can match
                // those rows too.
                foreach (DataRow drRow in amazonPaymentDataTable.Rows)
                {
                    if (String.IsNullOrWhiteSpace(drRow["order-id"].ToString()))
                    {
                        drRow["order-id"] = "Reserve Balance";
                    }
                }

                // Each distinct order id gives one entity. The amounts come as numbers from a
                // workbook and as text from a CSV report. Empty cells come through as null, and
                // Convert.ToDecimal turns null into 0.
                var bankPaymentSummaries = from r in amazonPaymentDataTable.AsEnumerable()
                    group r by r.Field<string>("order-id") into g
                    select new
                    {
                        // The group key becomes the entity's reference, so reserve rows appear
                        // with the reference "Reserve Balance".
                        ReferenceNumber = g.Key,
                        PriceTotalAmount = g.Sum(r => Convert.ToDecimal(r.Field<object>("price-amount"))),
                        ItemsRelatedFeeTotalAmount = g.Sum(r => Convert.ToDecimal(r.Field<object>("item-related-fee-amount"))),
                        MiscFeeTotalAmount = g.Sum(r => Convert.ToDecimal(r.Field<object>("misc-fee-amount"))),
                        OtherFeeTotalAmount = g.Sum(r => Convert.ToDecimal(r.Field<object>("other-fee-amount"))),
                        DirectPaymentTotalAmount = g.Sum(r => Convert.ToDecimal(r.Field<object>("direct-payment-amount"))),
                        OtherTotalAmount = g.Sum(r => Convert.ToDecimal(r.Field<object>("other-amount"))),
                    };

                foreach (var item in bankPaymentSummaries)
                {
                    var bankStatementEntity = new BankStatementEntity();
                    bankStatementEntity.ReferenceNumber = item.ReferenceNumber;
                    // Deposit is the signed sum of all six totals; for example, price 500 and
                    // item-related fee -75 with the other columns empty give 500 - 75 = 425.
                    bankStatementEntity.Deposit = item.PriceTotalAmount + item.ItemsRelatedFeeTotalAmount + item.MiscFeeTotalAmount + item.OtherFeeTotalAmount + item.DirectPaymentTotalAmount + item.OtherTotalAmount;
                    // Every entity gets the same ledger name, the one shown in the combo.
                    bankStatementEntity.LedgerName = ledgerName;
                    if (!string.IsNullOrWhiteSpace(bankStatementEntity.ReferenceNumber))
                    {
                        // A linear scan over all rows for each group, looking for the first row
                        // that carries this order id.
                        foreach (DataRow drRow in amazonPaymentDataTable.Rows)
                        {
                            if (bankStatementEntity.ReferenceNumber.Equals(drRow["order-id"].ToString()))
                            {
                                // Only the first matching row's deposit-date is tried, using the
                                // current culture. If it does not parse, the loop still stops and
                                // TransactionDate keeps its default, even when a later row of the
                                // same order has a valid date.
                                if(!DateTime.TryParse(drRow["deposit-date"].ToString(), out DateTime transactionDate))
                                {
                                    break;
                                }
                                else
                                {
                                  bankStatementEntity.TransactionDate = transactionDate;
                                  break;
                                }
                            }
                        }
                    }
                    // Entities are added whether or not a date was found.
                    bankStatementEntities.Add(bankStatementEntity);
                }

                return bankStatementEntities;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting bank statement Entities. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Handles the Click event of the btnSelectAmazonPaymentFile control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnSelectAmazonPaymentFile_Click(object sender, EventArgs e)
        {
            try
            {
                // FilterIndex is 1-based, so 2 opens the dialog on the Excel filter; the "*.xls*"
                // pattern matches both .xls and .xlsx.
                OpenFileDialog openFileDialog = new OpenFileDialog
                {
                    Title = "Browse Amazon Payment File",
                    CheckFileExists = true,
                    CheckPathExists = true,
                    DefaultExt = "csv",
                    Filter = "csv files (*.csv)|*.csv|excel files (*.xls,*.xlsx)|*.xls*",
                    FilterIndex = 2,
                    RestoreDirectory = true,
                    ReadOnlyChecked = true,
                    ShowReadOnly = true
                };

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Only the path is stored; nothing is read until Load is clicked.
                    this.txtAmazonPaymentFile.Text = openFileDialog.FileName;
                }
            }
            catch (Exception exception)
            {
                var exceptionString = "Exception while selecting amazon payment file. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionString);
                ShowErrorMessage(exceptionString, true);
            }
        }

        /// <summary>
        /// Populates the required ledgers.
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                ILedgerBL ledgerBL = new LedgerBL();
                // Ledgers are fetched only when "ALL" is absent, so an entry already in the
                // metadata's map is reused without another fetch.
                if (this.ledgersMap.ContainsKey("ALL") == false)
                {
                    this.ledgersMap["ALL"] = ledgerBL.GetAllLedgers();
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating required ledgers. Exception " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Populates the ledger names.
        /// </summary>
        private void PopulateLedgerNames()
        {
            try
            {
                List<string> ledgerNames;
                // A null map or a missing "ALL" key gives an empty combo rather than an exception.
                if (this.ledgersMap != null && this.ledgersMap.ContainsKey("ALL"))
                {
                    ledgerNames = this.ledgersMap["ALL"].Select(l => l.Name).ToList();
                }
                else
                {
                    ledgerNames = new List<string>();
                }
                ledgerNames.Sort();
                // Binding a plain string list makes each item's SelectedValue the ledger name
                // itself, which PopulateLedgerName and GetAmazonPaymentProcessingsMappings rely
                // on.
                this.cbLedgerName.DataSource = ledgerNames;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating fees ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        private void AmazonPaymentProcessingForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Order matters: the "ALL" entry must exist before names are bound, and names must
                // be bound before the saved selection is restored, since SelectedValue can only
                // match an item already in the list.
                PopulateRequiredLedgers();
                PopulateLedgerNames();
                PopulateLedgerName();
            }
            catch (Exception exception)
            {
                var exceptionString = "Exception while loading the Amazon Mart Payment Processing Form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionString);
                // Uses the generic message, then closes the form because the combo may be left
                // unfilled.
                ShowErrorMessage(exceptionString);
                this.Close();
            }
        }

        private void PopulateLedgerName()
        {
            try
            {
                // Mappings are read by the same CompanyId under which
                // SaveAmazonPaymetProcessigSettings writes them.
                var amazonPaymentSettlementFieldMappings = new UIHelper().GetAmazonPaymentSettlementFieldMappings(this.CompanyId);
                foreach (var amazonPaymentSettlementFieldMapping in amazonPaymentSettlementFieldMappings)
                {
                    // Null entries are skipped; when several entries carry "LedgerName", the last
                    // one in the returned order wins.
                    if (amazonPaymentSettlementFieldMapping != null && !string.IsNullOrWhiteSpace(amazonPaymentSettlementFieldMapping.AmazonColumnName))
                    {
                        // Saved pairs carry the ledger name in AmazonColumnName under the
                        // PririRaColumnName "LedgerName". A blank saved value is skipped, which
                        // leaves the combo at its default.
                        if(amazonPaymentSettlementFieldMapping.PririRaColumnName == "LedgerName")
                            this.cbLedgerName.SelectedValue = amazonPaymentSettlementFieldMapping.AmazonColumnName;
                    }
                }
            }
            catch (Exception exception)
            {
                // Rethrown so the Load handler shows its message and closes the form.
                _logger.Error("Exception while populating amazon payment processing ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        #endregion
    }
}
