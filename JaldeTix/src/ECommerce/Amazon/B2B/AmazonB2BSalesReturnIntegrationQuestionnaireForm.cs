/*
 * Collects per-company settings for importing an Amazon B2B sales-return file, checks the file's
 * tax rates against them, and then hands the refund rows to a field-mapping form. On load it reads
 * saved settings, or builds default rows for every tax rate both within and outside the state. It
 * then fills the ledger combos and two grids: one maps state and tax rate to voucher type,
 * customer and sales ledger, and the other maps tax rates to SGST, CGST and IGST ledgers.
 * Radio-button handlers switch between common and percent-wise ledgers by hiding columns,
 * re-binding rows or writing one ledger into every row. Next runs a fixed chain: company check,
 * path check, SaveAmazonSettings, reading refund rows, SetLocalAndCentralTaxNames,
 * ValidateTaxRates, ValidateAmazonSettings and the hand-off. Helper methods log and rethrow, so
 * the calling event handler shows one message.
 */
using BusinessEntity.Interface;
using Syncfusion.WinForms.ListView.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using BusinessEntity.ECommerce.Amazon;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.ListView;
using BusinessLayer;
using BusinessEntity;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using ExcelDataUtility;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.XlsIO;
using log4net;
using Utility;
using Utility.Interface;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using JaldeTix.Utility;
using TorbeZaWebClient;
using ZohoResponseEntity;
using ZohoBusinessLayer;
using QuickBooksBusinessLayer;
using TallyServiceLayer;
namespace JaldeTix.ECommerce.Amazon.B2B
{
    public partial class AmazonB2BSalesReturnIntegrationQuestionnaireForm : Form
    {
        /// <summary>
        /// One logger per declaring type; every catch block writes the exception detail here before
        /// rethrowing or showing a dialog.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Supplies the company and any preloaded ledgers, and is passed unchanged to the
        /// field-mapping form that Next opens.
        /// </summary>
        private IEntityMetadata EntityMetadata;
        /// <summary>
        /// Keyed by the category strings "TaxLedger", "SalesAndExpenseLedger", "SalesLedger" and
        /// "ExpenseLedgers"; the populate methods read only those keys. The constructor replaces
        /// this initial empty dictionary with EntityMetadata.Ledgers.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// Rows bound to dgSettingLayout. Load fills them, SaveAmazonSettings rebuilds them from
        /// the grid, and Next passes them on inside AmazonDataSettings.
        /// </summary>
        public List<AmazonSettings> AmazonSettingsList { get; set; } = new List<AmazonSettings>();
        /// <summary>
        /// Rows bound to dgGstLedgerSetting. PopulateGstLedgerGrid assigns the initial list, and
        /// SaveAmazonSettings replaces it with a fresh read of the grid before validating and
        /// storing it.
        /// </summary>
        public List<AmazonGstLedgerSettings> AmazonGstLedgerSettingsList = new List<AmazonGstLedgerSettings>();
        /// <summary>
        /// Holds the full set of GST ledger rows while common GST mode shows only the first row, so
        /// that switching back to percent-wise can restore them all.
        /// </summary>
        public List<AmazonGstLedgerSettings> InMemoryAmazonGstLedgerSettings = new List<AmazonGstLedgerSettings>();
        /// <summary>
        /// Decimal rate mapped to tax name, taken from GetTaxWithoutZeroRatesMap. Its names seed
        /// the default GST ledger rows. It stays empty until SetTaxRatesMap runs during Load.
        /// </summary>
        Dictionary<decimal, string> TaxRatesWithoutZeroMap = new Dictionary<decimal, string>();
        /// <summary>
        /// Decimal rate mapped to tax name. It seeds the default settings rows, and
        /// SetLocalAndCentralTaxNames uses it to turn rates read from the file into the names
        /// stored in each row's TaxRate.
        /// </summary>
        Dictionary<decimal, string> TaxRatesMap = new Dictionary<decimal, string>();
        /// <summary>
        /// Credit-note child voucher type names. They are fetched once, and a single entry becomes
        /// the default voucher type for new or blank rows.
        /// </summary>
        private List<string> creditNotesChildVoucherTypes = new List<string>();
        /// <summary>
        /// Passed through to the field-mapping form; this form does not use it itself.
        /// </summary>
        private IFileUtility FileUtility;
        /// <summary>
        /// Used for the Tally company check and passed on to the next form.
        /// </summary>
        private IUIHelper UiHelper;
        /// <summary>
        /// Fixed at construction; it keys every settings read, delete and add done through
        /// UIHelper.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// EntityMetadata must be non-null with a Company, or the constructor throws before the
        /// controls exist. No settings are loaded here; that waits for the Load event.
        /// </summary>
        public AmazonB2BSalesReturnIntegrationQuestionnaireForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            this.EntityMetadata = entityMetadata;
            this.FileUtility = fileUtility;
            this.UiHelper = uiHelper;
            this.CompanyId = EntityMetadata.Company.Guid;
            this.ledgersMap = EntityMetadata.Ledgers;
            InitializeComponent();
        }

        /// <summary>
        /// Shows an error dialog. When showDetailException is false, the caller's message is
        /// replaced by a generic support text, so the detail reaches only the log written by the
        /// caller.
        /// </summary>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                if (showDetailException)
                {
                    // Detailed mode is used for validation messages the user can act on, such as a
                    // duplicate tax rate or a missing ledger.
                    MessageBox.Show(message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // Used by every catch in the event handlers, so the user never sees exception
                    // text.
                    MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                // A failure of the dialog itself is logged and rethrown, so it surfaces through
                // the caller's handler.
                _logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Must run before PopulateGstLedgerGrid and before the default settings rows are built,
        /// since both enumerate these maps.
        /// </summary>
        private void SetTaxRatesMap()
        {
            try
            {
                // Two separate GstRateUtility instances fill the two maps.
                this.TaxRatesWithoutZeroMap = new GstRateUtility().GetTaxWithoutZeroRatesMap();
                this.TaxRatesMap = new GstRateUtility().GetTaxRatesMap();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting sales types map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fetches a ledger category from LedgerBL only when that key is missing, so ledgers
        /// already supplied through EntityMetadata are reused and each call to the business layer
        /// happens at most once per form.
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                ILedgerBL _ledgerBL = new LedgerBL();

                if (!this.ledgersMap.ContainsKey("TaxLedger"))
                {
                    // Tax ledgers; not read by any method in this class.
                    this.ledgersMap["TaxLedger"] = _ledgerBL.GetAllTaxesLedgers();
                }

                if (!this.ledgersMap.ContainsKey("SalesAndExpenseLedger"))
                {
                    // Stored under its own key; no method in this class reads it.
                    this.ledgersMap["SalesAndExpenseLedger"] = _ledgerBL.GetAllSalesLedgerNames();
                }

                if (!this.ledgersMap.ContainsKey("SalesLedger"))
                {
                    // Read by PopulateSalesLedger for the common sales ledger combo.
                    this.ledgersMap["SalesLedger"] = _ledgerBL.GetSalesLedgerNames();
                }

                if (!this.ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    // Read by PopulateExpenseLedger for both the shipping and gift-wrap combos.
                    this.ledgersMap["ExpenseLedgers"] = _ledgerBL.GetAllExpenseLedgers();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating required ledgers. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Binds the sorted sales ledger names to the common sales ledger combo. If the map has no
        /// "SalesLedger" key, the combo gets an empty list.
        /// </summary>
        private void PopulateSalesLedger()
        {
            try
            {
                var ledgerNamesList = new List<string>();
                if (this.ledgersMap != null && this.ledgersMap.ContainsKey("SalesLedger"))
                {
                    // Only the Name of each Ledger is kept, so the combo's selected value is a
                    // plain string.
                    ledgerNamesList = this.ledgersMap["SalesLedger"].Select(l => l.Name).ToList();
                }
                else
                {
                    ledgerNamesList = new List<string>();
                }

                // Sorted in place with the default string comparer before binding.
                ledgerNamesList.Sort();

                // Binding may raise SelectedValueChanged. During Load the common sales ledger
                // radio is not yet checked, so the handler returns without touching any row.
                cbSalesLedgerNames.DataSource = ledgerNamesList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating sales ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Binds one sorted list of expense ledger names to both the shipping and gift-wrap combos.
        /// A missing "ExpenseLedgers" key leaves both empty.
        /// </summary>
        private void PopulateExpenseLedger()
        {
            try
            {
                var ledgerNamesList = new List<string>();
                if (this.ledgersMap != null && this.ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ledgerNamesList = this.ledgersMap["ExpenseLedgers"].Select(l => l.Name).ToList();
                }
                else
                {
                    ledgerNamesList = new List<string>();
                }

                ledgerNamesList.Sort();

                // The same list object is assigned as the data source of both combos.
                cbExpenseLedgerNames.DataSource = ledgerNamesList;
                cbGiftWrapLedgerName.DataSource = ledgerNamesList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating shipping expense ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fetches credit-note child voucher types only while the list is null or empty, so later
        /// calls reuse the first result.
        /// </summary>
        private void PopulateSalesChildVoucherTypes()
        {
            try
            {
                if (this.creditNotesChildVoucherTypes == null || creditNotesChildVoucherTypes.Count == 0)
                {
                    IVoucherTypeBL voucherTypeBL = new VoucherTypeBL();
                    this.creditNotesChildVoucherTypes = voucherTypeBL.GetAllCreditNotesChildVouchers();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating sales child voucher types. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// The order of steps matters here. The maps and voucher types load first because the
        /// defaults use them. The radio buttons are set before PopulateGstLedgerGrid and
        /// PopulateAmazonSettings because both read them.
        /// </summary>
        private void AmazonIntegrationQuestionnaireForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Saved settings for this company. An empty or null result leads to the
                // default-building branch below.
                IUIHelper uiHelper = new UIHelper();
                this.AmazonSettingsList = uiHelper.GetAmazonB2BSalesReturnSettings(this.CompanyId);
                this.SetTaxRatesMap();
                this.PopulateSalesChildVoucherTypes();
                // The default stays empty unless exactly one credit-note child type exists. With
                // none or several, the user must pick one, and ValidateAmazonSettings rejects a
                // blank voucher type.
                var creditNotesDefaultChildVoucherType = String.Empty;
                if (creditNotesChildVoucherTypes != null && this.creditNotesChildVoucherTypes.Count == 1)
                {
                    creditNotesDefaultChildVoucherType = this.creditNotesChildVoucherTypes[0];
                }

                if (this.AmazonSettingsList != null && this.AmazonSettingsList.Any())
                {
                    // Saved rows with a blank voucher type take the single default. Rows that
                    // already have a voucher type keep it.
                    foreach(var purchasesSettings in AmazonSettingsList)
                    {
                        if (string.IsNullOrWhiteSpace(purchasesSettings.VoucherType) && !string.IsNullOrWhiteSpace(creditNotesDefaultChildVoucherType))
                        {
                            purchasesSettings.VoucherType = creditNotesDefaultChildVoucherType;
                        }
                    }
                }

                // Ledger lists must be loaded before the combos are bound and before saved names
                // are typed into them.
                this.PopulateRequiredLedgers();
                this.PopulateSalesLedger();
                this.PopulateExpenseLedger();
                if (this.AmazonSettingsList != null && this.AmazonSettingsList.Any())
                {
                    // Flags come from the first row only. SaveAmazonSettings writes the same flags
                    // into every row, so the first row speaks for all of them.
                    this.rbYesCommonCustomers.Checked = this.AmazonSettingsList[0].IsCommonCustomer;
                    this.rbYesAccountingWithInventory.Checked = this.AmazonSettingsList[0].IsAccountingWithInventory;
                    // The No buttons are set explicitly so that one button of each pair is always
                    // checked, even when the Yes value is false.
                    this.rbNoCommonCustomers.Checked = !this.rbYesCommonCustomers.Checked;
                    this.rbNoAccountingWithInventory.Checked = !this.rbYesAccountingWithInventory.Checked;
                    this.rbCommonSalesLedger.Checked = this.AmazonSettingsList[0].IsCommonSalesLedger;
                    this.rbPctWiseSalesLedger.Checked = !this.AmazonSettingsList[0].IsCommonSalesLedger;
                    this.rbCommonGstLedger.Checked = this.AmazonSettingsList[0].IsCommonGstLedger;
                    this.rbPctWiseGstLedger.Checked = !this.AmazonSettingsList[0].IsCommonGstLedger;
                    // The common sales ledger combo is editable only in common mode, both here and
                    // in rbCommonSalesLedger_CheckedChanged.
                    this.cbSalesLedgerNames.Enabled = this.rbCommonSalesLedger.Checked;
                    if (!String.IsNullOrWhiteSpace(this.AmazonSettingsList[0].SalesLedger))
                    {
                        // In common mode, if setting Text or the data source changes the selected
                        // value, cbSalesLedgerNames_SelectedValueChanged writes it into every loaded row.
                        this.cbSalesLedgerNames.Text = this.AmazonSettingsList[0].SalesLedger;
                    }
                    // Saved names are set as Text; a name that is no longer in the expense ledger
                    // list is still put into the combo as text.
                    if (!String.IsNullOrWhiteSpace(this.AmazonSettingsList[0].ShippingExpenseLedgerName))
                    {
                        this.cbExpenseLedgerNames.Text = this.AmazonSettingsList[0].ShippingExpenseLedgerName;
                    }

                    if (!String.IsNullOrWhiteSpace(this.AmazonSettingsList[0].GiftWrapExpenseLedgerName))
                    {
                        this.cbGiftWrapLedgerName.Text = this.AmazonSettingsList[0].GiftWrapExpenseLedgerName;
                    }

                }
                else
                {
                    // New company defaults: common customer, accounting with inventory, and
                    // percent-wise sales and GST ledgers.
                    this.rbYesCommonCustomers.Checked = true;
                    this.rbYesAccountingWithInventory.Checked = true;
                    this.rbPctWiseSalesLedger.Checked = true;
                    this.rbPctWiseGstLedger.Checked = true;
                    // Percent-wise was just chosen, so this disables the combo.
                    this.cbSalesLedgerNames.Enabled = this.rbCommonSalesLedger.Checked;
                    // One "Within State" row is built per tax rate name. With five rates in
                    // TaxRatesMap, this loop and the next make ten rows, all within-state rows
                    // first.
                    foreach (var taxRate in this.TaxRatesMap.Values)
                    {
                        var amazonSetting = new AmazonSettings();
                        amazonSetting.TaxRate = taxRate;
                        // These state strings must match exactly the ones ValidateAmazonSettings
                        // and the duplicate check compare against, because both use case-sensitive
                        // Equals.
                        amazonSetting.StateName = "Within State";
                        amazonSetting.VoucherType = creditNotesDefaultChildVoucherType;
                        this.AmazonSettingsList.Add(amazonSetting);
                    }

                    // A matching "Outside State" row is built for each rate, so every rate has a
                    // row for both states.
                    foreach (var taxRate in this.TaxRatesMap.Values)
                    {
                        var amazonSetting = new AmazonSettings();
                        amazonSetting.TaxRate = taxRate;
                        amazonSetting.StateName = "Outside State";
                        amazonSetting.VoucherType = creditNotesDefaultChildVoucherType;
                        this.AmazonSettingsList.Add(amazonSetting);
                    }
                }
                // Reads rbCommonGstLedger and rbPctWiseGstLedger, which is why it runs after the
                // radio buttons are set.
                this.PopulateGstLedgerGrid();
                // Takes the same list reference that PopulateGstLedgerGrid bound to the grid, so
                // the common GST toggle can restore it.
                this.InMemoryAmazonGstLedgerSettings = AmazonGstLedgerSettingsList;
                // Runs last so the CustomerName column's visibility reflects the final
                // common-customer choice.
                this.PopulateAmazonSettings();
            }
            catch (Exception ex)
            {
                // Any failure during load is logged and the form closes. Because
                // showDetailException defaults to false, the user sees only the generic text.
                string exceptionMessage = "Exception while loading the amazon integration questionnaire Form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                this.ShowErrorMessage(exceptionMessage);
                this.Close();
            }
        }

        /// <summary>
        /// Adds the five columns of the state and tax-rate settings grid and binds
        /// AmazonSettingsList. With AutoGenerateColumns off in the designer, these are the only
        /// columns shown. It is called once from Load.
        /// </summary>
        private void PopulateAmazonSettings()
        {
            try
            {
                // Each MappingName must equal an AmazonSettings property name for the cell to read
                // and write that property. The IDataSourceSelector supplies each combo cell's
                // list.
                dgSettingLayout.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "StateName",
                    HeaderText = "States",
                    ValueMember = "StateName",
                    DisplayMember = "StateName",
                    IDataSourceSelector = new Helper.StateSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend
                });
                dgSettingLayout.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "TaxRate",
                    HeaderText = "Tax Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new Helper.TaxWithZeroRateSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend
                });
                dgSettingLayout.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "VoucherType",
                    HeaderText = "Voucher Type",
                    ValueMember = "VoucherType",
                    DisplayMember = "VoucherType",
                    IDataSourceSelector = new Helper.CreditNotesVoucherTypeSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend
                });
                // A plain text column; customer names are typed rather than picked.
                dgSettingLayout.Columns.Add(new GridTextColumn()
                {
                    MappingName = "CustomerName",
                    HeaderText = "CustomerName",
                });
                dgSettingLayout.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "SalesLedger",
                    HeaderText = "Sales Ledger",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new Helper.SalesLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend
                });
                // The customer column is shown only when "Common Customer" is Yes.
                // rbYesCommonCustomers_CheckedChanged keeps this in step afterwards.
                if (this.dgSettingLayout.Columns != null && this.dgSettingLayout.Columns["CustomerName"] != null)
                {
                    this.dgSettingLayout.Columns["CustomerName"].Visible = this.rbYesCommonCustomers.Checked;
                }
                this.dgSettingLayout.AutoSizeColumnsMode = AutoSizeColumnsMode.Fill;
                // The grid binds the same list that Load built and that
                // cbSalesLedgerNames_SelectedValueChanged updates.
                this.dgSettingLayout.DataSource = this.AmazonSettingsList;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while populating amazon settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Closes without saving; only Next stores settings.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while closing the form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                this.ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// Returns only the "Refund" rows of the chosen .xls, .xlsx or .csv file.
        /// </summary>
        private DataTable ReadAmazonB2BSalesReturnFile(AmazonDataSettings amazonDataSettings)
        {
            try
            {
                // The extension decides which reader is used. An empty extension is only logged,
                // so execution continues with no matching reader.
                string extension = System.IO.Path.GetExtension(amazonDataSettings.AmazonFileName);

                if (String.IsNullOrWhiteSpace(extension))
                {
                    _logger.Info("File has invalid extension.");
                }

                DataTable tbl = null;

                // Upper-casing makes ".csv", ".Csv" and ".CSV" all match. Any other extension
                // leaves tbl null, and the loop below then throws. That exception is logged,
                // rethrown and shown generically by btnNext_Click.
                switch (extension.ToUpper())
                {
                    case ".XLS":
                    case ".XLSX":
                        // Takes the first table of the DataSet the Excel helper returns.
                        tbl = new ExcelDataHelper().ReadExcelData(amazonDataSettings.AmazonFileName, true).Tables[0];
                        break;
                    case ".CSV":
                        tbl = new CsvDataHelper().ReadExcelData(amazonDataSettings.AmazonFileName);
                        break;
                }

                // Rows are collected first and removed in a second loop, because removing from
                // DataTable.Rows inside its own foreach invalidates the enumerator.
                var deleteRows = new List<DataRow>();

                foreach (DataRow row in tbl.Rows)
                {
                    // "Refund".Equals(object) is true only for a string value with exactly that
                    // case-sensitive text. DBNull and every other transaction type are dropped.
                    // The "Transaction Type" column must exist, or the indexer throws.
                    if (!"Refund".Equals(row["Transaction Type"]))
                    {
                        deleteRows.Add(row);
                    }
                }

                foreach (DataRow row in deleteRows)
                {
                    tbl.Rows.Remove(row);
                }

                // All columns are kept; only the row set is reduced to refunds. This table later
                // goes to SetLocalAndCentralTaxNames and the field-mapping form.
                return tbl;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting datatable for amazon file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fills the four caller-owned lists from the file's "Sgst Rate" and "Igst Rate" columns.
        /// Rates that have a name in TaxRatesMap go to the name lists, and rates without one go to
        /// the invalid lists. A row can add to both the local and the central side.
        /// </summary>
        private void SetLocalAndCentralTaxNames(DataTable amazonDataTable, List<string> localTaxNames, List<string> centralTaxNames, List<int> InvalidLocalTaxRates, List<int> invalidCentralTaxRates)
        {
            try
            {
                // HashSets collapse repeats, so a hundred rows at the same rate yield one entry
                // and one name.
                var localIgstAmounts = new HashSet<int>();
                var centralIgstAmounts = new HashSet<int>();
                foreach (DataRow row in amazonDataTable.Rows)
                {
                    // A DBNull cell converts to an empty string, so blank cells are skipped by the
                    // checks below. Both columns must exist, or the indexer throws.
                    var sgstRate = row["Sgst Rate"].ToString();
                    var igstRate = row["Igst Rate"].ToString();
                    if (!String.IsNullOrWhiteSpace(sgstRate))
                    {
                        localIgstAmounts.Add((Int32)(Convert.ToDouble(sgstRate) * 2 * 100));
                    }
                    if (!String.IsNullOrWhiteSpace(igstRate))
                    {
                        // IGST is already the full rate, so 0.18 also becomes 18. Within and
                        // outside state rows therefore land on the same keys.
                        centralIgstAmounts.Add((Int32)(Convert.ToDouble(igstRate) * 100));
                    }
                }

                foreach (var igstAmount in localIgstAmounts)
                {
                    // Zero amounts are skipped. Zero-rate rows are still demanded by
                    // ValidateAmazonSettings, which adds "Tax - 0%" to both lists itself.
                    if (igstAmount != 0)
                    {
                        // The int is widened to decimal for the lookup. A computed 18 with no key
                        // of 18 in TaxRatesMap is recorded as invalid and later shown as "18" in
                        // the error message.
                        if (!TaxRatesMap.ContainsKey(igstAmount))
                        {
                            InvalidLocalTaxRates.Add(igstAmount);
                        }
                        else
                        {
                            localTaxNames.Add(TaxRatesMap[igstAmount]);
                        }
                    }
                }
                // Same resolution for the central (IGST) amounts, feeding the central lists.
                foreach (var igstAmount in centralIgstAmounts)
                {
                    if (igstAmount != 0)
                    {
                        if (!TaxRatesMap.ContainsKey(igstAmount))
                        {
                            invalidCentralTaxRates.Add(igstAmount);
                        }
                        else
                        {
                            centralTaxNames.Add(TaxRatesMap[igstAmount]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting local and central tax rates. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Returns false at the first problem, after showing a detailed message. Unknown local
        /// rates are reported before unknown central ones, and both are checked before any ledger
        /// is checked.
        /// </summary>
        private bool ValidateTaxRates(List<string> localTaxNames, List<string> centralTaxNames, List<int> invalidLocalTaxRates, List<int> invalidCentralTaxRates, AmazonDataSettings amazonGSTR1Settings)
        {
            try
            {
                if (invalidLocalTaxRates != null && invalidLocalTaxRates.Any())
                {
                    var message = "Do not find local tax rate name details for rates: " + String.Join(",", invalidLocalTaxRates.ToArray());

                    this.ShowErrorMessage(message, true);
                    return false;
                }

                if (invalidCentralTaxRates != null && invalidCentralTaxRates.Any())
                {
                    var message = "Do not find central tax rate name details for rates: " + String.Join(",", invalidCentralTaxRates.ToArray());

                    this.ShowErrorMessage(message, true);
                    return false;
                }

                // Each local rate needs both an SGST and a CGST ledger. In common GST mode the
                // first GST row serves every rate, so its blank TaxRate, set by
                // SaveAmazonSettings, does not matter.
                foreach (var localTaxName in localTaxNames)
                {
                    AmazonGstLedgerSettings ledgerSetting = null;
                    if (this.rbCommonGstLedger.Checked)
                    {
                        ledgerSetting = amazonGSTR1Settings.AmazonGstLedgerSettingsList[0];
                    }
                    else if (amazonGSTR1Settings != null && amazonGSTR1Settings.AmazonGstLedgerSettingsList != null && amazonGSTR1Settings.AmazonGstLedgerSettingsList.Any())
                    {
                        // In percent-wise mode the row is matched by the exact tax name that
                        // TaxRatesMap produced, for example the name stored for 18.
                        ledgerSetting = amazonGSTR1Settings.AmazonGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName));
                    }
                    if (ledgerSetting != null)
                    {
                        if (String.IsNullOrWhiteSpace(ledgerSetting.SGST))
                        {
                            var message = "Kindly provide valid SGST Rates for tax rate: " + localTaxName;
                            this.ShowErrorMessage(message, true);
                            return false;
                        }
                        if (String.IsNullOrWhiteSpace(ledgerSetting.CGST))
                        {
                            var message = "Kindly provide valid CGST Rates for tax rate: " + localTaxName;
                            this.ShowErrorMessage(message, true);
                            return false;
                        }
                    }
                    else
                    {
                        // No GST row exists for this rate, which happens in percent-wise mode when
                        // the user deleted it or never added it.
                        var message = "Kindly provide valid CGST/SGST Rates for tax rate: " + localTaxName;
                        this.ShowErrorMessage(message, true);
                        return false;
                    }
                }

                // Central rates need only the IGST ledger; SGST and CGST are not checked on this
                // side.
                foreach (var centralTaxName in centralTaxNames)
                {
                    AmazonGstLedgerSettings ledgerSetting = null;
                    if (this.rbCommonGstLedger.Checked)
                    {
                        ledgerSetting = amazonGSTR1Settings.AmazonGstLedgerSettingsList[0];
                    }
                    else if (amazonGSTR1Settings != null && amazonGSTR1Settings.AmazonGstLedgerSettingsList != null && amazonGSTR1Settings.AmazonGstLedgerSettingsList.Any())
                    {
                        ledgerSetting = amazonGSTR1Settings.AmazonGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName));
                    }
                    if (ledgerSetting != null)
                    {
                        if (String.IsNullOrWhiteSpace(ledgerSetting.IGST))
                        {
                            var message = "Kindly provide valid IGST Rates for tax rate: " + centralTaxName;
                            this.ShowErrorMessage(message, true);
                            return false;
                        }
                    }
                    else
                    {
                        var message = "Kindly provide valid IGST Rates for tax rate: " + centralTaxName;
                        this.ShowErrorMessage(message, true);
                        return false;
                    }
                }

                // All rates found in the file have their ledgers, so settings validation can
                // follow.
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validating tax rates. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Checks that every local rate has a "Within State" row and every central rate an "Outside
        /// State" row, each with a voucher type and a sales ledger. The zero rate is added to both
        /// lists first, so zero-rate rows are always required even when the file has none.
        /// </summary>
        private bool ValidateAmazonSettings(List<string> localTaxNames, List<string> centralTaxNames, AmazonDataSettings amazonGSTR1Settings)
        {
            try
            {
                // "Tax - 0%" must match exactly the TaxRate text that the zero-rate rows carry.
                if (!localTaxNames.Contains("Tax - 0%"))
                {
                    localTaxNames.Add("Tax - 0%");
                }

                if (!centralTaxNames.Contains("Tax - 0%"))
                {
                    centralTaxNames.Add("Tax - 0%");
                }

                foreach (var localTaxName in localTaxNames)
                {
                    AmazonSettings setting = null;
                    if (amazonGSTR1Settings != null && amazonGSTR1Settings.AmazonSettingsList != null && amazonGSTR1Settings.AmazonSettingsList.Any())
                    {
                        // Both TaxRate and StateName are compared case-sensitively, so the state
                        // strings must match the ones Load used for the default rows.
                        setting = amazonGSTR1Settings.AmazonSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName) && m.StateName.Equals("Within State"));
                    }
                    if (setting != null)
                    {
                        // A voucher type can be blank when several credit-note types exist and no
                        // default was applied at load.
                        if (String.IsNullOrWhiteSpace(setting.VoucherType))
                        {
                            var message = "Kindly provide valid [Within State -  Voucher Type] name for tax rate: " + localTaxName;
                            this.ShowErrorMessage(message, true);
                            return false;
                        }
                        if (String.IsNullOrWhiteSpace(setting.SalesLedger))
                        {
                            var message = "Kindly provide valid [Within State - Sales Ledger] for tax rate: " + localTaxName;
                            this.ShowErrorMessage(message, true);
                            return false;
                        }
                    }
                    else
                    {
                        // The file uses a rate for which no within-state row exists, for example
                        // after the user deleted that row.
                        var message = "Kindly provide valid Within State Tax Rate: " + localTaxName;
                        this.ShowErrorMessage(message, true);
                        return false;
                    }
                }

                foreach (var centralTaxName in centralTaxNames)
                {
                    AmazonSettings setting = null;
                    if (amazonGSTR1Settings != null && amazonGSTR1Settings.AmazonSettingsList != null && amazonGSTR1Settings.AmazonSettingsList.Any())
                    {
                        setting = amazonGSTR1Settings.AmazonSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName) && m.StateName.Equals("Outside State"));
                    }
                    if (setting != null)
                    {
                        if (String.IsNullOrWhiteSpace(setting.VoucherType))
                        {
                            var message = "Kindly provide valid [Outside State - Voucher Type] name for tax rate: " + centralTaxName;
                            this.ShowErrorMessage(message, true);
                            return false;
                        }
                        if (String.IsNullOrWhiteSpace(setting.SalesLedger))
                        {
                            var message = "Kindly provide valid [Outside State - Sales Ledger] for tax rate: " + centralTaxName;
                            this.ShowErrorMessage(message, true);
                            return false;
                        }
                    }
                    else
                    {
                        var message = "Kindly provide valid Outside State Tax Rate: " + centralTaxName;
                        this.ShowErrorMessage(message, true);
                        return false;
                    }
                }

                // Removes the temporary zero-rate entry so the caller's lists hold only rates
                // found in the file. An early false return leaves the entry in place;
                // btnNext_Click returns right away in that case.
                if (localTaxNames.Contains("Tax - 0%"))
                {
                    localTaxNames.Remove("Tax - 0%");
                }

                if (centralTaxNames.Contains("Tax - 0%"))
                {
                    centralTaxNames.Remove("Tax - 0%");
                }
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validating amazon settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Delegates to the injected UiHelper. An exception is logged and rethrown to
        /// btnNext_Click, which shows the generic error.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return this.UiHelper.IsTallyAndPririRaCompanyMatch();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Each step gates the next: company match, file path, save, read, tax-name collection, two
        /// validations and then the hand-off. A false result or a shown error stops the chain and
        /// leaves the form open.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                // The company check runs before anything is saved or read.
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    this.ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }
                // Focus returns to the path box so the user can type or browse.
                if (String.IsNullOrWhiteSpace(this.txtAmazonB2BSalesReturnFile.Text))
                {
                    this.ShowErrorMessage("Kindly select Amazon B2B Sales Return File", true);
                    this.txtAmazonB2BSalesReturnFile.Focus();
                    return;
                }
                // Settings are stored before the file is read. A later validation failure
                // therefore still leaves the newly entered settings saved.
                if (this.SaveAmazonSettings())
                {
                    // The bundle carries the saved settings rows, the GST rows and the path.
                    // ValidateTaxRates, ValidateAmazonSettings and the next form read from it.
                    AmazonDataSettings amazonDataSettings = new AmazonDataSettings();
                    amazonDataSettings.AmazonSettingsList = this.AmazonSettingsList;
                    amazonDataSettings.AmazonGstLedgerSettingsList = this.AmazonGstLedgerSettingsList;
                    amazonDataSettings.AmazonFileName = this.txtAmazonB2BSalesReturnFile.Text;
                    // Only refund rows remain in the table; an unreadable file or unknown
                    // extension throws into the catch below.
                    DataTable dataTable = this.ReadAmazonB2BSalesReturnFile(amazonDataSettings);

                    List<string> localTaxNames = new List<string>();
                    List<string> centralTaxNames = new List<string>();
                    List<int> invalidLocalTaxRates = new List<int>();
                    List<int> invalidCentralTaxRates = new List<int>();

                    // The four lists are filled in place and then read by both validations.
                    this.SetLocalAndCentralTaxNames(dataTable, localTaxNames, centralTaxNames, invalidLocalTaxRates, invalidCentralTaxRates);

                    var arevalidTaxRates = this.ValidateTaxRates(localTaxNames, centralTaxNames, invalidLocalTaxRates, invalidCentralTaxRates, amazonDataSettings);
                    if (!arevalidTaxRates)
                    {
                        return;
                    }

                    // Runs only after the tax-rate check, so every name passed here already
                    // resolved through TaxRatesMap.
                    var isSettingValid = this.ValidateAmazonSettings(localTaxNames, centralTaxNames, amazonDataSettings);
                    if (!isSettingValid)
                    {
                        return;
                    }

                    // The flag comes from the first settings row, which SaveAmazonSettings set
                    // from the inventory radio button.
                    if (IsAccountingWithInventory(amazonDataSettings))
                    {
                        // The mapping form gets the same services and metadata plus the filtered
                        // refund table and the saved settings.
                        AmazonB2BSalesReturnFieldMappingWithInventoryForm amazonB2BSalesReturnFieldMappingWithInventoryForm = new AmazonB2BSalesReturnFieldMappingWithInventoryForm(this.FileUtility, this.UiHelper, this.EntityMetadata, amazonDataSettings, dataTable);
                        amazonB2BSalesReturnFieldMappingWithInventoryForm.Show();                        
                    }
                    else
                    {
                        AmazonB2BSalesReturnFieldMappingWithInventoryForm amazonB2BSalesReturnFieldMappingWithInventoryForm = new AmazonB2BSalesReturnFieldMappingWithInventoryForm(this.FileUtility, this.UiHelper, this.EntityMetadata, amazonDataSettings, dataTable);
                        amazonB2BSalesReturnFieldMappingWithInventoryForm.Show();
                    }
                    // This form closes once the mapping form is shown; Show is called without an
                    // owner, so the new form stays open.
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                // Unexpected exceptions from any step are logged in full, while the user sees only
                // the generic message.
                string exceptionMessage = "Exception while handling next button click event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                this.ShowErrorMessage(exceptionMessage, false);
            }
        }

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Reads both grids, rejects duplicate keys with a detailed message and no save, then
        /// replaces the stored settings for the company. It returns true once the store calls
        /// finish; exceptions go to the caller.
        /// </summary>
        private bool SaveAmazonSettings()
        {
            try
            {
                // The field is replaced with the current grid rows, so rows added or deleted in
                // the GST grid are included.
                AmazonGstLedgerSettingsList = this.ReadAmazonGstLedgerSettings();
                // TaxRate is compared with the default case-sensitive comparer. Rows with a blank
                // TaxRate are ignored, and two rows both set to "Tax - 18%" are rejected.
                var duplicateGstLedgerSettings = new HashSet<string>();
                foreach(var ledgerSetting in this.AmazonGstLedgerSettingsList)
                {
                    if(!String.IsNullOrWhiteSpace(ledgerSetting.TaxRate))
                    {
                        if (!duplicateGstLedgerSettings.Contains(ledgerSetting.TaxRate))
                        {
                            duplicateGstLedgerSettings.Add(ledgerSetting.TaxRate);
                        }
                        else
                        {
                            this.ShowErrorMessage(ledgerSetting.TaxRate + ":Tax Rate is duplicate. Kindly correct it.", true);
                            return false;
                        }
                    }
                }
                // Reads the grid's view records, so edits and rows added through the "Add New Row"
                // line are picked up.
                var recordList = dgSettingLayout.View.Records;
                if (recordList != null)
                {
                    // The list is rebuilt from the grid's records in view order.
                    AmazonSettingsList.Clear();
                    foreach (var record in recordList)
                    {
                        var amazonSetting = record.Data as AmazonSettings;
                        // Every row gets the same global flags, which is why Load and
                        // IsAccountingWithInventory can read only the first row.
                        amazonSetting.IsCommonCustomer = rbYesCommonCustomers.Checked;
                        amazonSetting.IsAccountingWithInventory = rbYesAccountingWithInventory.Checked;
                        amazonSetting.IsCommonSalesLedger = rbCommonSalesLedger.Checked;
                        amazonSetting.IsCommonGstLedger = rbCommonGstLedger.Checked;
                        // A null Text is stored as an empty string rather than null.
                        amazonSetting.ShippingExpenseLedgerName = this.cbExpenseLedgerNames.Text != null ? cbExpenseLedgerNames.Text.ToString() : String.Empty;
                        amazonSetting.GiftWrapExpenseLedgerName = this.cbGiftWrapLedgerName.Text != null ? cbGiftWrapLedgerName.Text.ToString() : String.Empty;

                        // In common sales ledger mode, when the combo has a value, it overwrites
                        // SalesLedger on every row.
                        if (this.rbCommonSalesLedger.Checked && this.cbSalesLedgerNames.SelectedValue != null)
                        {
                            amazonSetting.SalesLedger = this.cbSalesLedgerNames.SelectedValue.ToString();
                        }
                        AmazonSettingsList.Add(amazonSetting);
                    }

                    // The key joins state and rate, for example "Within State_Tax - 18%", so the
                    // same rate may appear once per state but not twice for one state.
                    var duplicateSettings = new HashSet<string>();
                    foreach (var amazonSettings in this.AmazonSettingsList)
                    {
                        if (!String.IsNullOrWhiteSpace(amazonSettings.StateName) && !String.IsNullOrWhiteSpace(amazonSettings.TaxRate))
                        {
                            if (!duplicateSettings.Contains(amazonSettings.StateName + "_" + amazonSettings.TaxRate))
                            {
                                duplicateSettings.Add(amazonSettings.StateName + "_" + amazonSettings.TaxRate);
                            }
                            else
                            {
                                this.ShowErrorMessage(amazonSettings.StateName + "-" + amazonSettings.TaxRate + ":State Name and Tax Rate combination is duplicate. Kindly correct it.", true);
                                return false;
                            }
                        }
                    }
                }

                // In common GST mode the single GST row applies to every rate, so its TaxRate is
                // cleared before storing. ValidateTaxRates takes the first row in that mode and
                // never matches on TaxRate.
                if (rbCommonGstLedger.Checked)
                {
                    foreach(var ledgerDetails in this.AmazonGstLedgerSettingsList)
                    {
                        ledgerDetails.TaxRate = String.Empty;
                    }
                }

                IUIHelper uiHelper = new UIHelper();
                // Deleting before adding makes the stored settings for this company exactly the
                // rows now in the grids.
                uiHelper.DeleteAmazonB2BSalesReturnSettings(this.CompanyId);

                // The current Windows user name is stored with the settings.
                uiHelper.AddAmazonB2BSalesReturnSetting(this.CompanyId, AmazonSettingsList, this.AmazonGstLedgerSettingsList, Environment.UserName);
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving amazon setting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// True only when the first settings row says accounting with inventory. A null bundle, a
        /// null list or an empty list gives false.
        /// </summary>
        private bool IsAccountingWithInventory(AmazonDataSettings amazonDataSettings)
        {
            try
            {
                if (amazonDataSettings != null && amazonDataSettings.AmazonSettingsList != null && amazonDataSettings.AmazonSettingsList.Any() && amazonDataSettings.AmazonSettingsList[0].IsAccountingWithInventory)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while checking is accounting with inventory. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Copies the GST grid's current records, in view order, into a new list. The row objects
        /// are the ones the grid shows, so changes to them also show in the grid.
        /// </summary>
        private List<AmazonGstLedgerSettings> ReadAmazonGstLedgerSettings()
        {
            try
            {
                List<AmazonGstLedgerSettings> amazonGstLedgerSettingsList = new List<AmazonGstLedgerSettings>();
                var recordList = dgGstLedgerSetting.View.Records;
                if (recordList != null)
                {
                    for (int i = 0; i < recordList.Count; i++)
                    {
                        amazonGstLedgerSettingsList.Add(recordList[i].Data as AmazonGstLedgerSettings);
                    }
                }
                return amazonGstLedgerSettingsList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving amazon setting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Only the Yes button is wired. Since both buttons share a panel, choosing No also
        /// unchecks Yes, so this one handler covers both choices. During Load it can fire before
        /// the columns exist, and the check then skips the column.
        /// </summary>
        private void rbYesCommonCustomers_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.dgSettingLayout.Columns != null && this.dgSettingLayout.Columns["CustomerName"] != null)
                {
                    this.dgSettingLayout.Columns["CustomerName"].Visible = rbYesCommonCustomers.Checked;
                }
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while handling common customer selection changed event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                this.ShowErrorMessage(exceptionMessage, false);
            }
        }

        private void btnSelectAmazonB2BSalesReturnFolder_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                folderBrowserDialog.ShowNewFolderButton = true;
                DialogResult amazonB2BSalesReturnFolderBrowserResult = folderBrowserDialog.ShowDialog();
                if (amazonB2BSalesReturnFolderBrowserResult == DialogResult.OK)
                {
                    this.txtAmazonB2BSalesReturnFile.Text = String.Empty;
                }
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while selecting amazon b2b folder. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                this.ShowErrorMessage(exceptionMessage, false);
            }
        }

        /// <summary>
        /// Puts the chosen file's full path into the path box; Cancel leaves the existing text as
        /// it was.
        /// </summary>
        private void btnSelectAmazonB2BSalesReturnFile_Click(object sender, EventArgs e)
        {
            try
            {

                // FilterIndex 1 opens with the CSV filter. The *.xls* pattern lists any extension
                // that starts with .xls, while ReadAmazonB2BSalesReturnFile matches only .XLS,
                // .XLSX and .CSV.
                OpenFileDialog amazonB2BSalesReturnFileBrowser = new OpenFileDialog()
                {
                    Title = "Browse Amazon B2B File",
                    CheckFileExists = true,
                    CheckPathExists = true,
                    DefaultExt = "csv",
                    Filter = "csv files (*.csv)|*.csv|excel files (*.xls,*.xlsx)|*.xls*",
                    FilterIndex = 1,
                    RestoreDirectory = true,
                    ReadOnlyChecked = true,
                    ShowReadOnly = true
                };

                if (amazonB2BSalesReturnFileBrowser.ShowDialog() == DialogResult.OK)
                {
                    this.txtAmazonB2BSalesReturnFile.Text = amazonB2BSalesReturnFileBrowser.FileName;
                }
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while selecting amazon b2b file. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                this.ShowErrorMessage(exceptionMessage, false);
            }

        }

        /// <summary>
        /// Wired only on the Common button; choosing "% wise" unchecks it and fires the same event,
        /// which disables the combo.
        /// </summary>
        private void rbCommonSalesLedger_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while handling common sales ledger check changed event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                this.ShowErrorMessage(exceptionMessage, false);
            }
        }

        /// <summary>
        /// Clears the columns first so a repeated call does not add duplicates. Then it adds the
        /// tax-rate and three ledger columns and binds either the saved GST rows or freshly built
        /// defaults.
        /// </summary>
        private void PopulateGstLedgerGrid()
        {
            try
            {
                this.dgGstLedgerSetting.Columns.Clear();

                // MappingName values must match the AmazonGstLedgerSettings property names read by
                // ValidateTaxRates.
                this.dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "TaxRate",
                    HeaderText = "Tax Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new Helper.TaxRateSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend
                });
                this.dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "SGST",
                    HeaderText = "SGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new Helper.TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend
                });
                this.dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "CGST",
                    HeaderText = "CGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new Helper.TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend
                });
                this.dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "IGST",
                    HeaderText = "IGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new Helper.TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend
                });
                // The tax-rate column is hidden in common mode because one row then serves every
                // rate.
                if (this.dgGstLedgerSetting.Columns != null && this.dgGstLedgerSetting.Columns["TaxRate"] != null)
                {
                    this.dgGstLedgerSetting.Columns["TaxRate"].Visible = this.rbPctWiseGstLedger.Checked;
                }
                this.dgGstLedgerSetting.AutoSizeColumnsMode = AutoSizeColumnsMode.Fill;
                // Saved GST rows for this company; when none exist, defaults are built below.
                var amazonGstLedgerSettings = this.GetAmazonGstLedgerSettings();
                if(amazonGstLedgerSettings == null || amazonGstLedgerSettings.Count == 0)
                {
                    // One default row is built per non-zero tax name. In common mode the break
                    // keeps only the first, so the grid starts with a single row.
                    foreach(var taxRate in this.TaxRatesWithoutZeroMap.Values)
                    {
                        AmazonGstLedgerSettings amazonGstLedgerSetting = new AmazonGstLedgerSettings();
                        amazonGstLedgerSetting.TaxRate = taxRate;
                        amazonGstLedgerSettings.Add(amazonGstLedgerSetting);
                        if(rbCommonGstLedger.Checked)
                        {
                            break;
                        }
                    }
                }
                // The field and the grid share this list, and Load then gives the same reference
                // to InMemoryAmazonGstLedgerSettings.
                AmazonGstLedgerSettingsList = amazonGstLedgerSettings;
                this.dgGstLedgerSetting.DataSource = amazonGstLedgerSettings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating gst ledger grid. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Reads the stored GST ledger rows for CompanyId through a new UIHelper; failures are
        /// logged and rethrown into Load.
        /// </summary>
        private List<AmazonGstLedgerSettings> GetAmazonGstLedgerSettings()
        {
            try
            {
                IUIHelper uiHelper = new UIHelper();
                return uiHelper.GetAmazonB2BSalesReturnGstLedgerSettings(this.CompanyId);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting amazon gst ledger settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Switching to common saves the current rows to InMemoryAmazonGstLedgerSettings and shows
        /// only the first. Switching back re-binds the saved list, so the other rates' rows
        /// reappear. Fires for both buttons, since they share a panel.
        /// </summary>
        private void rbCommonGstLedger_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.dgGstLedgerSetting.Columns != null && this.dgGstLedgerSetting.Columns["TaxRate"] != null)
                {
                    this.dgGstLedgerSetting.Columns["TaxRate"].Visible = !rbCommonGstLedger.Checked;
                    if (rbCommonGstLedger.Checked)
                    {
                        InMemoryAmazonGstLedgerSettings = ReadAmazonGstLedgerSettings();
                        // With zero or one row the grid is left bound as it is; there is nothing
                        // to hide.
                        if (InMemoryAmazonGstLedgerSettings.Count > 1)
                        {
                            // The single shown row is the same object as the first entry of the
                            // saved list, so edits to it survive the switch back. With four rows,
                            // the user sees row one; returning shows all four, including that
                            // edit.
                            this.dgGstLedgerSetting.DataSource = new List<AmazonGstLedgerSettings>() { InMemoryAmazonGstLedgerSettings.First() };
                        }
                    }
                    else
                    {
                        // Any row added while in common mode belongs to the one-row list and is
                        // not part of this list.
                        this.dgGstLedgerSetting.DataSource = InMemoryAmazonGstLedgerSettings;
                    }
                }
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while handling common sales ledger check changed event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                this.ShowErrorMessage(exceptionMessage, false);
            }
        }

        /// <summary>
        /// Removes the selected rows from the GST grid (deleting is enabled in the designer). They
        /// drop out of the store at the next save because SaveAmazonSettings reads the grid.
        /// </summary>
        private void btnDeleteGstLedgerSettings_Click(object sender, EventArgs e)
        {
            try
            {
                this.dgGstLedgerSetting.DeleteSelectedRecords();
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while deleting gst ledger setting record. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                this.ShowErrorMessage(exceptionMessage, false);
            }
        }
        /// <summary>
        /// Runs for every selected-value change, including those caused by binding and by Load
        /// setting Text, but acts only in common mode.
        /// </summary>
        private void cbSalesLedgerNames_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // In common sales ledger mode, the chosen ledger is written into every settings
                // row, whichever tax rate or state the row has.
                if (!this.rbCommonSalesLedger.Checked)
                {
                    return;
                }
                // Every loaded row gets the same ledger, whatever its state or tax rate, so
                // ValidateAmazonSettings then finds a sales ledger on each row.
                var value = cbSalesLedgerNames.SelectedValue.ToString();
                foreach (var record in this.AmazonSettingsList)
                {
                    record.SalesLedger = value;
                }
                // The list is re-bound and the grid refreshed so the rows show the new SalesLedger
                // values.
                this.dgSettingLayout.DataSource = this.AmazonSettingsList;
                this.dgSettingLayout.Refresh();
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while handling sales ledger selected index changed. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                this.ShowErrorMessage(exceptionMessage, false);
            }
        }
    }
}
