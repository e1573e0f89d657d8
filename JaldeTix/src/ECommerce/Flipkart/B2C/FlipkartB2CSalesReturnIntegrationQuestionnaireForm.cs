/*
 * Collects the settings for importing B2C sales returns from a marketplace file. These settings
 * are the voucher type and sales ledger for each state and tax-rate pair, and the SGST, CGST and
 * IGST ledgers for each tax rate. On load the form reads the company's stored rows through
 * Helper.UIHelper, builds default rows when none are stored, and binds two Syncfusion grids:
 * dgSettingLayout for state rows and dgGstLedgerSetting for GST ledger rows. On Next it saves both
 * grids, reads the chosen CSV or Excel file keeping only return rows, and turns the rates found
 * into tax names. It checks that every name has matching GST and state rows, then opens the field
 * mapping form with the filtered table. The lists, the rate maps and _ledgersMap are shared
 * fields, and load must fill the rate maps before either grid is built.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;

using BusinessEntity;
using BusinessEntity.ECommerce.Flipkart;
using BusinessEntity.Interface;
using BusinessLayer;

using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using JaldeTix.Utility;

using log4net;

using Syncfusion.Data;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.ListView;
using Syncfusion.WinForms.ListView.Enums;

using Utility;
using Utility.Interface;

namespace JaldeTix.ECommerce.Flipkart.B2C
{
    public partial class FlipkartB2CSalesReturnIntegrationQuestionnaireForm : Form
    {
        #region Logger Config

        /// <summary>
        /// Named after the form's type. Every catch block in the form logs through it before
        /// rethrowing or showing a message.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Private Members

        /// <summary>
        /// Supplies the company and the ledger map in the constructor, and is handed on to the
        /// mapping form that Next opens.
        /// </summary>
        private IEntityMetadata EntityMetadata;

        /// <summary>
        /// Only stored here and passed to the mapping form.
        /// </summary>
        private global::Utility.Interface.IFileUtility FileUtility;

        /// <summary>
        /// The injected helper is used for the company check. Reads and saves of stored settings
        /// create a new Helper.UIHelper each time instead.
        /// </summary>
        private IUIHelper UiHelper;

        /// <summary>
        /// Captured once in the constructor. Every read, delete and add of stored settings is keyed
        /// by it through CompanyId.
        /// </summary>
        private Guid _companyId;

        /// <summary>
        /// Keyed by ledger category strings such as "TaxLedger" and "SalesLedger". The constructor
        /// replaces this empty dictionary with whatever EntityMetadata.Ledgers returns, and
        /// PopulateRequiredLedgers fills in any categories that are missing.
        /// </summary>
        private Dictionary<String, List<Ledger>> _ledgersMap = new Dictionary<string, List<Ledger>>();

        #endregion

        #region Public Members

        /// <summary>
        /// One row per state and tax rate. It is bound to dgSettingLayout, rebuilt from the grid's
        /// records when saving, and passed to the mapping form.
        /// </summary>
        public List<FlipkartSettings> FlipkartSettingsList { get; set; } = new List<FlipkartSettings>();
        /// <summary>
        /// GST ledger rows. PopulateGstLedgerGrid points it at the list bound to
        /// dgGstLedgerSetting, and SaveFlipkartSettings replaces it with the grid's current records
        /// before validation reads it.
        /// </summary>
        public List<FlipkartGstLedgerSettings> FlipkartGstLedgerSettingsList = new List<FlipkartGstLedgerSettings>();

        /// <summary>
        /// Holds every GST row while common-ledger mode shows only the first one in the grid, so
        /// that switching back to per-rate can put all of them back.
        /// </summary>
        public List<FlipkartGstLedgerSettings> InMemoryFlipkartGstLedgerSettings = new List<FlipkartGstLedgerSettings>();

        #endregion

        #region Constructor

        /// <summary>
        /// entityMetadata and its Company are read straight away, so both must be non-null when the
        /// form is built.
        /// </summary>
        public FlipkartB2CSalesReturnIntegrationQuestionnaireForm(global::Utility.Interface.IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            this.EntityMetadata = entityMetadata;
            this.FileUtility = fileUtility;

            this.UiHelper = uiHelper;

            _companyId = EntityMetadata.Company.Guid;
            _ledgersMap = this.EntityMetadata.Ledgers;

            InitializeComponent();
        }

        #region Public Properties

        /// <summary>
        /// The key used for every storage call in the form, fixed for the form's lifetime.
        /// </summary>
        public Guid CompanyId
        {
            get
            {
                return _companyId;
            }
        }

        #endregion

        #endregion

        #region Private Methods

        /// <summary>
        /// Both maps are keyed by decimal rate with a display name as the value, and SetTaxRatesMap
        /// fills them on load. This map seeds the default GST ledger rows. The full map seeds the
        /// default state rows and turns the rates read from the file into names.
        /// </summary>
        private Dictionary<decimal, string> TaxRatesWithoutZeroMap = new Dictionary<decimal, string>();
        private Dictionary<decimal, string> TaxRatesMap = new Dictionary<decimal, string>();

        #region Utility Method

        /// <summary>
        /// When showDetailException is true, the given text is shown. Otherwise, a generic support
        /// message is shown instead of exception detail.
        /// </summary>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                if (showDetailException)
                {
                    MessageBox.Show(message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // The generic text is the default. Validation paths pass true so the user
                    // reads the exact problem, while exception handlers usually keep the default
                    // and leave the exception detail in the log.
                    MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // A failure to show the dialog is rethrown. When this is called from an event
                // handler's catch block, the exception leaves that handler.
                throw;
            }
        }

        /// <summary>
        /// Replaces both maps outright, so a second call discards their earlier contents. Each map
        /// comes from its own GstRateUtility instance.
        /// </summary>
        private void SetTaxRatesMap()
        {
            try
            {
                this.TaxRatesWithoutZeroMap = new GstRateUtility().GetTaxWithoutZeroRatesMap();
                this.TaxRatesMap = new GstRateUtility().GetTaxRatesMap();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting sales types map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Each category is fetched from a new LedgerBL. Readers must use the same key strings; for
        /// example, PopulateSalesLedger reads "SalesLedger".
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                ILedgerBL ledgerBL = new LedgerBL();

                // Each ledger list is loaded only when its key is missing, so lists already
                // present in the map are reused.
                if (!_ledgersMap.ContainsKey("TaxLedger"))
                {
                    _ledgersMap["TaxLedger"] = ledgerBL.GetAllTaxesLedgers();
                }

                if (!_ledgersMap.ContainsKey("SalesAndExpenseLedger"))
                {
                    _ledgersMap["SalesAndExpenseLedger"] = ledgerBL.GetAllSalesLedgerNames();
                }

                if (!_ledgersMap.ContainsKey("SalesLedger"))
                {
                    _ledgersMap["SalesLedger"] = ledgerBL.GetSalesLedgerNames();
                }

                if (!_ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    _ledgersMap["ExpenseLedgers"] = ledgerBL.GetAllExpenseLedgers();
                }

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating required ledgers. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Must run after PopulateRequiredLedgers, which ensures the "SalesLedger" key whenever the
        /// map is not null. Load applies the saved common ledger afterwards by setting the combo
        /// text.
        /// </summary>
        private void PopulateSalesLedger()
        {
            try
            {
                List<string> salesLedgerNames = null;

                if (_ledgersMap != null && _ledgersMap.ContainsKey("SalesLedger"))
                {
                    // Only the Name of each ledger reaches the combo, so the combo's items and
                    // SelectedValue are plain strings.
                    salesLedgerNames = _ledgersMap["SalesLedger"].Select(l => l.Name).ToList();
                }
                else
                {
                    salesLedgerNames = new List<string>();
                }
                // The names are sorted so the combo lists them alphabetically. With no
                // "SalesLedger" entry, the combo gets an empty list.
                salesLedgerNames.Sort();

                // Setting DataSource can change SelectedValue.
                // cbSalesLedgerNames_SelectedValueChanged returns early unless a common sales
                // ledger is checked, so per-rate rows are not overwritten.
                this.cbSalesLedgerNames.DataSource = salesLedgerNames;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating sales ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Names of credit-note child voucher types. Load uses them to choose a default voucher
        /// type only when exactly one exists.
        /// </summary>
        private List<string> creditNotesChildVoucherTypes = new List<string>();
        private void PopulateSalesChildVoucherTypes()
        {
            try
            {
                // The list is fetched once per form. An empty result is fetched again on the next
                // call.
                if (creditNotesChildVoucherTypes == null || creditNotesChildVoucherTypes.Count == 0)
                {
                    IVoucherTypeBL voucherTypeBL = new VoucherTypeBL();
                    // A null result is tolerated. Load checks for null before reading the list,
                    // and the next call fetches again.
                    creditNotesChildVoucherTypes = voucherTypeBL.GetAllCreditNotesChildVouchers();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating sales child voucher types. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The order matters. Stored rows are read first, then voucher defaults, ledgers, the
        /// default rows or the restored radio choices, then the GST grid and finally the state
        /// grid. Any exception is logged, a generic message is shown and the form closes.
        /// </summary>
        private void FlipkartIntegrationQuestionnaireForm_Load(object sender, EventArgs e)
        {
            try
            {
                IUIHelper uiHelper = new Helper.UIHelper();
                // The list read here becomes the data source of dgSettingLayout later, in
                // PopulateFlipkartSettings.
                this.FlipkartSettingsList = uiHelper.GetFlipkartB2CSalesReturnSettings(CompanyId);

                SetTaxRatesMap();

                PopulateSalesChildVoucherTypes();

                string optionalCreditNotesChildVoucherTypeName = string.Empty;
                // With zero or several voucher types the default stays empty, so rows without a
                // voucher type stay blank until the user picks one.
                if (creditNotesChildVoucherTypes != null && creditNotesChildVoucherTypes.Count == 1)
                {
                    optionalCreditNotesChildVoucherTypeName = creditNotesChildVoucherTypes[0];

                }

                if (FlipkartSettingsList != null && FlipkartSettingsList.Any())
                {
                    foreach (FlipkartSettings flipkartSetting in FlipkartSettingsList)
                    {
                        // A saved row with no voucher type gets one only when exactly one
                        // credit-note child voucher type exists.
                        if (string.IsNullOrWhiteSpace(flipkartSetting.VoucherType) &&
                            !string.IsNullOrWhiteSpace(optionalCreditNotesChildVoucherTypeName))
                        {
                            flipkartSetting.VoucherType = optionalCreditNotesChildVoucherTypeName;
                        }
                    }
                }

                // Ledgers load after the voucher defaults and before the sales ledger combo, which
                // reads the "SalesLedger" entry.
                PopulateRequiredLedgers();
                PopulateSalesLedger();

                if (this.FlipkartSettingsList == null || !this.FlipkartSettingsList.Any())
                {
                    // With nothing stored, the defaults are common customers, inventory
                    // accounting, per-rate sales ledgers and per-rate GST ledgers.
                    rbYesCommonCustomers.Checked = true;
                    rbYesAccountingWithInventory.Checked = true;

                    rbPctWiseSalesLedger.Checked = true;
                    rbPctWiseGstLedger.Checked = true;
                    // The combo follows rbCommonSalesLedger here, as
                    // rbCommonSalesLedger_CheckedChanged does later.
                    cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;

                    // The defaults list all rates, zero included, first as Within State rows, then
                    // as Outside State rows.
                    foreach (string taxRate in TaxRatesMap.Values)
                    {
                        FlipkartSettings withInStateFlipkartSetting = new FlipkartSettings();
                        withInStateFlipkartSetting.TaxRate = taxRate;
                        withInStateFlipkartSetting.StateName = "Within State";
                        withInStateFlipkartSetting.VoucherType = optionalCreditNotesChildVoucherTypeName;

                        // With N entries in TaxRatesMap, the two loops build 2N rows. For example,
                        // 6 rates give 6 Within State rows followed by 6 Outside State rows.
                        this.FlipkartSettingsList.Add(withInStateFlipkartSetting);
                    }

                    foreach (string taxRate in TaxRatesMap.Values)
                    {
                        FlipkartSettings outsideStateFlipkartSetting = new FlipkartSettings();
                        outsideStateFlipkartSetting.TaxRate = taxRate;
                        outsideStateFlipkartSetting.StateName = "Outside State";
                        outsideStateFlipkartSetting.VoucherType = optionalCreditNotesChildVoucherTypeName;

                        this.FlipkartSettingsList.Add(outsideStateFlipkartSetting);
                    }
                }
                else
                {
                    // Form-level choices are restored from the first saved row, since saving
                    // writes the same flags to every row.
                    rbYesCommonCustomers.Checked = this.FlipkartSettingsList[0].IsCommonCustomer;
                    rbYesAccountingWithInventory.Checked = this.FlipkartSettingsList[0].IsAccountingWithInventory;
                    // Each No button is written as the negation of its Yes button, so both buttons
                    // of each pair are set from the stored flags.
                    rbNoCommonCustomers.Checked = !rbYesCommonCustomers.Checked;
                    rbNoAccountingWithInventory.Checked = !rbYesAccountingWithInventory.Checked;

                    rbCommonSalesLedger.Checked = this.FlipkartSettingsList[0].IsCommonSalesLedger;
                    rbPctWiseSalesLedger.Checked = !this.FlipkartSettingsList[0].IsCommonSalesLedger;

                    rbCommonGstLedger.Checked = this.FlipkartSettingsList[0].IsCommonGstLedger;
                    rbPctWiseGstLedger.Checked = !this.FlipkartSettingsList[0].IsCommonGstLedger;

                    cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;
                    if (!string.IsNullOrWhiteSpace(this.FlipkartSettingsList[0].SalesLedger))
                    {
                        // Writes the first row's ledger name into the combo text. When a common
                        // ledger is saved it is copied onto every row, so the first row holds it.
                        // A blank name leaves the combo as PopulateSalesLedger left it.
                        cbSalesLedgerNames.Text = this.FlipkartSettingsList[0].SalesLedger;
                    }
                }

                // This must run after the radio buttons are set, because the visibility of the tax
                // rate column and the number of default rows both read them. SetTaxRatesMap must
                // also have run, for TaxRatesWithoutZeroMap.
                PopulateGstLedgerGrid();

                // This points at the same list the GST grid is bound to. Switching to per-rate
                // before ever choosing common therefore shows the loaded rows.
                InMemoryFlipkartGstLedgerSettings = this.FlipkartGstLedgerSettingsList;

                // The state grid's columns are built here, once, after the settings list has its
                // final rows.
                PopulateFlipkartSettings();
            }
            catch (Exception ex)
            {
                string message = "Exception while loading the flipkart integration questionnaire Form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);

                ShowErrorMessage(message);

                // The form closes after a load failure, so a half-filled questionnaire is never
                // left open for saving.
                this.Close();
            }
        }

        /// <summary>
        /// Adds five columns without clearing existing ones, unlike PopulateGstLedgerGrid, and is
        /// called only from load. Each MappingName must match a FlipkartSettings property, since
        /// the grid binds cells by that name. The drop-down items come from each column's selector.
        /// </summary>
        private void PopulateFlipkartSettings()
        {
            try
            {
                //State column
                dgSettingLayout.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "StateName",
                    HeaderText = "States",
                    ValueMember = "StateName",
                    DisplayMember = "StateName",
                    IDataSourceSelector = new StateSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                //TaxRate column
                dgSettingLayout.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "TaxRate",
                    HeaderText = "Tax Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxWithZeroRateSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                //SalesVoucherType column
                dgSettingLayout.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "VoucherType",
                    HeaderText = "Voucher Type",
                    ValueMember = "VoucherType",
                    DisplayMember = "VoucherType",
                    IDataSourceSelector = new CreditNotesVoucherTypeSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                //Customer Name Column
                dgSettingLayout.Columns.Add(new GridTextColumn()
                {
                    MappingName = "CustomerName",
                    HeaderText = "CustomerName",
                });

                //SalesLedger column
                dgSettingLayout.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "SalesLedger",
                    HeaderText = "Sales Ledger",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new SalesLedgerSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                if (dgSettingLayout.Columns != null && dgSettingLayout.Columns["CustomerName"] != null)
                {
                    // The Customer Name column is shown only when a common customer is chosen.
                    dgSettingLayout.Columns["CustomerName"].Visible = rbYesCommonCustomers.Checked;
                }

                //Auto Size Column
                dgSettingLayout.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;

                // Bound after the columns and their visibility are set. Cell edits go into this
                // list's objects, which SaveFlipkartSettings later reads back from View.Records.
                dgSettingLayout.DataSource = this.FlipkartSettingsList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating flipkart settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                // Closing saves nothing, so edits since the last Next are lost.
                this.Close();
            }
            catch (Exception ex)
            {
                string message = "Exception while closing the form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);

                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// The reader is picked by extension and compared in upper case, so ".xlsx" and ".XLSX"
        /// both match. The "Event Type" column must exist in the table, because a missing column
        /// makes the DataRow indexer throw. That exception is logged and rethrown to btnNext_Click.
        /// </summary>
        private DataTable ReadFlipkartB2CSalesReturnFile(FlipkartDataSettings flipkartDataSettings)
        {
            try
            {
                string fileExtension = Path.GetExtension(flipkartDataSettings.FlipkartFileName);
                if (string.IsNullOrWhiteSpace(fileExtension))
                {
                     _logger.Info("File has invalid extension." );
                    
                }

                DataTable dataTable = null;
                switch (fileExtension.ToUpper())
                {
                    case ".XLS":
                    case ".XLSX":
                        // For Excel files, only the sheet named "Sales Report" is used. CSV files
                        // are read as a single table.
                        dataTable = new ExcelDataUtility.ExcelDataHelper().ReadExcelData(flipkartDataSettings.FlipkartFileName, true).Tables["Sales Report"];
                        break;
                    case ".CSV":
                        dataTable = new ExcelDataUtility.CsvDataHelper().ReadExcelData(flipkartDataSettings.FlipkartFileName);
                        break;
                }

                // Rows are collected first and removed afterwards, because removing from Rows
                // while enumerating it would break the foreach.
                List<System.Data.DataRow> tobeRemoved = new List<System.Data.DataRow>();
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // Only rows whose "Event Type" cell equals the string "Return" are kept. The
                    // comparison is case-sensitive, and empty or non-string cells are removed.
                    if (!"Return".Equals(dataRow["Event Type"]))
                    {
                        tobeRemoved.Add(dataRow);
                    }
                }

                foreach (DataRow row in tobeRemoved)
                {
                    dataTable.Rows.Remove(row);
                }

                return dataTable;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting datatable for flipkart file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void SetLocalAndCentralTaxNames(DataTable flipkartDataTable, List<string> localTaxNames, List<string> centralTaxNames, List<int> InvalidLocalTaxRates, List<int> invalidCentralTaxRates)
        {
            try
            {
                // The sets hold each distinct rate once, so each rate is validated and named once
                // however many return rows carry it.
                HashSet<int> localTaxRates = new HashSet<int>();
                HashSet<int> centralTaxRates = new HashSet<int>();

                foreach (DataRow row in flipkartDataTable.Rows)
                {
                    // A DBNull cell turns into an empty string through ToString, so empty cells
                    // fall into the blank checks below and are skipped.
                    string localTaxRate = row["SGST Rate (or UTGST as applicable)"].ToString();

                    string centralTaxRate = row["Igst Rate"].ToString();

                    if (!string.IsNullOrWhiteSpace(localTaxRate))
                    {
                        // SGST is half of the total GST rate, so the cell is doubled before the
                        // lookup in TaxRatesMap. For example, an SGST rate of 9 gives 18 and 2.5
                        // gives 5. The int cast truncates, so any fraction left after doubling is
                        // dropped.
                        localTaxRates.Add((int)(Convert.ToDouble(localTaxRate) * 2));
                    }

                    if (!string.IsNullOrWhiteSpace(centralTaxRate))
                    {
                        // IGST already carries the full rate, so it is only truncated to an int,
                        // not doubled. The int converts implicitly to the decimal keys of
                        // TaxRatesMap.
                        centralTaxRates.Add((int)(Convert.ToDouble(centralTaxRate)));
                    }
                }

                // HashSet order is not defined, so the order of names, and of the rates in error
                // messages, does not follow the file. For example, SGST cells of 9 and 2.5 give
                // the rates 18 and 5, in either order.
                foreach (int localTaxRate in localTaxRates)
                {
                    // Zero rates are skipped here. The 0% rows are always required by
                    // ValidateFlipkartSettings, which adds "Tax - 0%" itself.
                    if (localTaxRate == 0) continue;
                    // A rate missing from the map is collected instead of thrown, so
                    // ValidateTaxRates can report all unknown rates in one message.
                    if (!this.TaxRatesMap.ContainsKey(localTaxRate))
                    {
                        InvalidLocalTaxRates.Add(localTaxRate);
                    }
                    else
                    {
                        localTaxNames.Add(TaxRatesMap[localTaxRate]);
                    }
                }

                foreach (int centralTaxRate in centralTaxRates)
                {
                    if (centralTaxRate == 0) continue;

                    if (!this.TaxRatesMap.ContainsKey(centralTaxRate))
                    {
                        invalidCentralTaxRates.Add(centralTaxRate);
                    }
                    else
                    {
                        centralTaxNames.Add(TaxRatesMap[centralTaxRate]);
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
        /// Unknown rates are reported before any ledger check. Local names are checked before
        /// central ones, and the first failure shows a message and stops with false.
        /// </summary>
        private bool ValidateTaxRates(List<string> localTaxNames, List<string> centralTaxNames, List<int> invalidLocalTaxRates, List<int> invalidCentralTaxRates, FlipkartDataSettings flipkartGSTR1Settings)
        {
            try
            {
                // The rates are joined with commas. For example, unknown local rates 14 and 22
                // produce "...for rates: 14,22".
                if (invalidLocalTaxRates != null && invalidLocalTaxRates.Any())
                {
                    string message = "Do not find local tax rate name details for rates: " + string.Join(",", invalidLocalTaxRates.ToArray());

                    ShowErrorMessage(message, true);
                    return false;
                }

                if (invalidCentralTaxRates != null && invalidCentralTaxRates.Any())
                {
                    string message = "Do not find central tax rate name details for rates: " + string.Join(",", invalidCentralTaxRates.ToArray());

                    ShowErrorMessage(message, true);
                    return false;
                }

                foreach (string localTaxName in localTaxNames)
                {
                    FlipkartGstLedgerSettings flipkartGstLedgerSetting = null;
                    if (rbCommonGstLedger.Checked)
                    {
                        // With a common GST ledger, the first GST row serves every tax rate and
                        // its own tax rate is not compared.
                        flipkartGstLedgerSetting = flipkartGSTR1Settings.FlipkartGstLedgerSettingsList[0];
                    }
                    else if (flipkartGSTR1Settings != null && flipkartGSTR1Settings.FlipkartGstLedgerSettingsList != null && flipkartGSTR1Settings.FlipkartGstLedgerSettingsList.Any())
                    {
                        // Matching is exact, case-sensitive string equality between the GST row's
                        // TaxRate and the name taken from TaxRatesMap. The drop-down values must
                        // therefore be those same names.
                        flipkartGstLedgerSetting = flipkartGSTR1Settings.FlipkartGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName));
                    }

                    if (flipkartGstLedgerSetting != null)
                    {
                        // A local name needs both an SGST and a CGST ledger, and SGST is checked
                        // first.
                        if (string.IsNullOrWhiteSpace(flipkartGstLedgerSetting.SGST))
                        {
                            string message = "Kindly provide valid SGST Rates for tax rate: " + localTaxName;

                            ShowErrorMessage(message, true);
                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(flipkartGstLedgerSetting.CGST))
                        {
                            string message = "Kindly provide valid CGST Rates for tax rate: " + localTaxName;

                            ShowErrorMessage(message, true);
                            return false;
                        }
                    }
                    else
                    {
                        string message = "Kindly provide valid CGST/SGST Rates for tax rate: " + localTaxName;

                        ShowErrorMessage(message, true);
                        return false;
                    }
                }


                foreach (string centralTaxName in centralTaxNames)
                {

                    FlipkartGstLedgerSettings flipkartGstLedgerSetting = null;
                    if (rbCommonGstLedger.Checked)
                    {
                        // The same common-ledger rule applies on the central side. Here only the
                        // IGST ledger is required.
                        flipkartGstLedgerSetting = flipkartGSTR1Settings.FlipkartGstLedgerSettingsList[0];
                    }
                    else if (flipkartGSTR1Settings != null && flipkartGSTR1Settings.FlipkartGstLedgerSettingsList != null && flipkartGSTR1Settings.FlipkartGstLedgerSettingsList.Any())
                    {
                        flipkartGstLedgerSetting = flipkartGSTR1Settings.FlipkartGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName));
                    }

                    if (flipkartGstLedgerSetting != null)
                    {
                        if (string.IsNullOrWhiteSpace(flipkartGstLedgerSetting.IGST))
                        {
                            string message = "Kindly provide valid IGST Rates for tax rate: " + centralTaxName;

                            ShowErrorMessage(message, true);
                            return false;
                        }

                    }
                    else
                    {
                        string message = "Kindly provide valid IGST Rates for tax rate: " + centralTaxName;

                        ShowErrorMessage(message, true);
                        return false;
                    }

                }


                // True means every nonzero rate in the file has the ledgers it needs. Zero rates
                // were dropped earlier, so a file with only 0% rows passes with no GST check.
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validating tax rates. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Checks that each tax name has a state row with a voucher type and a sales ledger. Local
        /// names are checked against Within State rows and central names against Outside State
        /// rows. The caller's lists are changed in place. On a false return the added "Tax - 0%"
        /// stays in them, which does not matter because btnNext_Click builds fresh lists on each
        /// click.
        /// </summary>
        private bool ValidateFlipkartSettings(List<string> localTaxNames, List<string> centralTaxNames, FlipkartDataSettings flipkartGSTR1Settings)
        {
            try
            {
                // "Tax - 0%" is added for the checks below so that the Within State and Outside
                // State rows for zero tax must always be filled. It is removed again before a true
                // return.
                if (!localTaxNames.Contains("Tax - 0%"))
                {
                    localTaxNames.Add("Tax - 0%");
                }

                if (!centralTaxNames.Contains("Tax - 0%"))
                {
                    centralTaxNames.Add("Tax - 0%");
                }

                foreach (string localTaxName in localTaxNames)
                {
                    FlipkartSettings flipkartSettings = null;

                    if (flipkartGSTR1Settings != null && flipkartGSTR1Settings.FlipkartSettingsList != null && flipkartGSTR1Settings.FlipkartSettingsList.Any())
                    {
                        // Rows are matched by the exact tax name and the literal "Within State",
                        // the same text the form load writes into default rows.
                        flipkartSettings = flipkartGSTR1Settings.FlipkartSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName) && m.StateName.Equals("Within State"));
                    }

                    if (flipkartSettings != null)
                    {
                        // The voucher type is checked before the sales ledger, so a row missing
                        // both reports only the voucher type.
                        if (string.IsNullOrWhiteSpace(flipkartSettings.VoucherType))
                        {
                            string message = "Kindly provide valid [Within State -  Voucher Type] name for tax rate: " + localTaxName;

                            ShowErrorMessage(message, true);
                            return false;
                        }
                        if (string.IsNullOrWhiteSpace(flipkartSettings.SalesLedger))
                        {
                            string message = "Kindly provide valid [Within State - Sales Ledger] for tax rate: " + localTaxName;

                            ShowErrorMessage(message, true);
                            return false;
                        }

                    }
                    else
                    {
                        string message = "Kindly provide valid Within State Tax Rate: " + localTaxName;

                        ShowErrorMessage(message, true);
                        return false;
                    }
                }

                // For example, a file with IGST 12 only is checked for an Outside State row for
                // that name and for "Tax - 0%", and for a Within State row for "Tax - 0%".
                foreach (string centralTaxName in centralTaxNames)
                {

                    FlipkartSettings flipkartSettings = null;

                    if (flipkartGSTR1Settings != null && flipkartGSTR1Settings.FlipkartSettingsList != null && flipkartGSTR1Settings.FlipkartSettingsList.Any())
                    {
                        // Same as the local check, but against rows whose state is the literal
                        // "Outside State".
                        flipkartSettings = flipkartGSTR1Settings.FlipkartSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName) && m.StateName.Equals("Outside State"));
                    }

                    if (flipkartSettings != null)
                    {
                        if (string.IsNullOrWhiteSpace(flipkartSettings.VoucherType))
                        {
                            string message = "Kindly provide valid [Outside State - Voucher Type] name for tax rate: " + centralTaxName;

                            ShowErrorMessage(message, true);
                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(flipkartSettings.SalesLedger))
                        {
                            string message = "Kindly provide valid [Outside State - Sales Ledger] for tax rate: " + centralTaxName;

                            ShowErrorMessage(message, true);
                            return false;
                        }
                    }
                    else
                    {
                        string message = "Kindly provide valid Outside State Tax Rate: " + centralTaxName;

                        ShowErrorMessage(message, true);
                        return false;
                    }
                }

                // After success the lists are back to the names the file produced, ready for any
                // caller that reads them again.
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
                _logger.Error("Exception while validating flipkart settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                // The check is delegated to the injected helper. Its exceptions are logged here
                // and then reach btnNext_Click's handler.
                return this.UiHelper.IsTallyAndPririRaCompanyMatch();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// A mismatch or a missing file stops before anything is saved. After saving, the step
        /// reads the file, validates, and only then opens the mapping form. Any exception shows the
        /// generic message and leaves this form open.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                // The company check runs first so nothing is saved or read for a mismatched
                // company.
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // Only emptiness is checked here. The extension and the file contents are checked
                // while reading.
                if (string.IsNullOrWhiteSpace(this.txtFlipkartB2CSalesReturnFile.Text))
                {
                    this.ShowErrorMessage("Kindly select Flipkart B2C Sales Return File", true);
                    this.txtFlipkartB2CSalesReturnFile.Focus();
                    return;
                }

                // The settings are saved before the file is read and checked, so they stay stored
                // even when a validation below stops the step.
                if (SaveFlipkartSettings())
                {
                    // FlipkartGstLedgerSettingsList is read after SaveFlipkartSettings has
                    // replaced it with the grid rows, so it holds what the user entered. With a
                    // common GST ledger, those rows have their tax rate already blanked.
                    FlipkartDataSettings flipkartDataSettings = new FlipkartDataSettings()
                    {
                        FlipkartSettingsList = this.FlipkartSettingsList,
                        FlipkartGstLedgerSettingsList = this.FlipkartGstLedgerSettingsList,
                        FlipkartFileName = txtFlipkartB2CSalesReturnFile.Text
                    };

                    // A file that cannot be read throws into the catch below. The settings saved
                    // above remain stored.
                    DataTable flipkartDataTable = ReadFlipkartB2CSalesReturnFile(flipkartDataSettings);

                    // Fresh lists on each click, so names from an earlier attempt never carry
                    // over.
                    List<string> localTaxNames = new List<string>();
                    List<string> centralTaxNames = new List<string>();

                    List<int> InvalidLocalTaxRates = new List<int>();
                    List<int> invalidCentralTaxRates = new List<int>();

                    SetLocalAndCentralTaxNames(flipkartDataTable, localTaxNames, centralTaxNames, InvalidLocalTaxRates, invalidCentralTaxRates);

                    // The && order matters. Unknown rates and GST ledgers are checked first, and
                    // the per-state voucher and sales-ledger rows are checked only when that
                    // passes.
                    if (ValidateTaxRates(localTaxNames, centralTaxNames, InvalidLocalTaxRates, invalidCentralTaxRates, flipkartDataSettings) &&
                        ValidateFlipkartSettings(localTaxNames, centralTaxNames, flipkartDataSettings))
                    {
                        if (IsAccountingWithInventory(flipkartDataSettings))
                        {
                            // The mapping form gets the saved settings and the filtered return
                            // table. Show is modeless, so the code goes straight on to Close
                            // below.
                            FlipkartB2CSalesReturnFieldMappingWithInventoryForm flipkartB2BFieldMappingForm = new FlipkartB2CSalesReturnFieldMappingWithInventoryForm(this.FileUtility, this.UiHelper, this.EntityMetadata, flipkartDataSettings, flipkartDataTable);
                            flipkartB2BFieldMappingForm.Show();
                        }
                        else
                        {
                            FlipkartB2CSalesReturnFieldMappingWithInventoryForm flipkartB2BFieldMappingForm = new FlipkartB2CSalesReturnFieldMappingWithInventoryForm(this.FileUtility, this.UiHelper, this.EntityMetadata, flipkartDataSettings, flipkartDataTable);
                            flipkartB2BFieldMappingForm.Show();
                        }

                        // The questionnaire closes only after the mapping form has been shown. On
                        // any validation failure it stays open for correction.
                        this.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while handling next button click event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);

                // false selects the generic message, so the exception detail goes only to the log.
                ShowErrorMessage(message, false);
            }
        }

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Returns false only for a duplicate, after showing which one; storage errors throw. The
        /// order is to read the GST grid, check GST duplicates, rebuild the state rows with the
        /// form flags, check state duplicates, blank GST rates in common mode, and finally replace
        /// the stored settings.
        /// </summary>
        private bool SaveFlipkartSettings()
        {
            try
            {
                // The list holds the grid's own row objects, so later changes to them also show in
                // the grid.
                this.FlipkartGstLedgerSettingsList = ReadFlipkartGstLedgerSettings();

                // Blank tax rates are ignored, so several blank GST rows pass. The first repeated
                // non-blank rate stops the save.
                HashSet<string> taxRates = new HashSet<string>();
                foreach (FlipkartGstLedgerSettings flipkartGSTR1Setting in this.FlipkartGstLedgerSettingsList)
                {
                    if (!string.IsNullOrWhiteSpace(flipkartGSTR1Setting.TaxRate))
                    {
                        if (!taxRates.Contains(flipkartGSTR1Setting.TaxRate))
                        {
                            taxRates.Add(flipkartGSTR1Setting.TaxRate);
                        }
                        else
                        {
                            // For example, two GST rows that both have the same rate X stop the
                            // save with "X:Tax Rate is duplicate. Kindly correct it."
                            this.ShowErrorMessage(flipkartGSTR1Setting.TaxRate + ":Tax Rate is duplicate. Kindly correct it.", true);
                            return false;
                        }
                    }
                }

                // The list is rebuilt from the grid's view records, so rows added or edited in the
                // grid are what get saved, in view order.
                RecordsList records = dgSettingLayout.View.Records;
                if (records != null)
                {
                    this.FlipkartSettingsList.Clear();
                    foreach (RecordEntry record in records)
                    {
                        FlipkartSettings flipkartSettings = record.Data as FlipkartSettings;

                        // Every row gets the same form-level flags. Form load later reads them
                        // back from the first row only.
                        flipkartSettings.IsCommonCustomer = this.rbYesCommonCustomers.Checked;
                        flipkartSettings.IsAccountingWithInventory = this.rbYesAccountingWithInventory.Checked;

                        flipkartSettings.IsCommonSalesLedger = this.rbCommonSalesLedger.Checked;
                        flipkartSettings.IsCommonGstLedger = this.rbCommonGstLedger.Checked;

                        // When a common sales ledger is checked and the combo has a selection, it
                        // overwrites SalesLedger on every row.
                        if (this.rbCommonSalesLedger.Checked && cbSalesLedgerNames.SelectedValue != null)
                        {
                            // The combo is bound to plain strings, so SelectedValue is the ledger
                            // name itself.
                            flipkartSettings.SalesLedger = cbSalesLedgerNames.SelectedValue.ToString();
                        }

                        this.FlipkartSettingsList.Add(flipkartSettings);
                    }

                    // The key joins state and tax name with "_", for example "Within State" + "_"
                    // + a tax name. Rows with a blank state or rate are not checked for
                    // duplicates.
                    HashSet<string> stateNameAndTaxNames = new HashSet<string>();

                    foreach (FlipkartSettings flipkartSettings in this.FlipkartSettingsList)
                    {
                        if (!string.IsNullOrWhiteSpace(flipkartSettings.StateName) && !string.IsNullOrWhiteSpace(flipkartSettings.TaxRate))
                        {

                            if (!stateNameAndTaxNames.Contains(flipkartSettings.StateName + "_" + flipkartSettings.TaxRate))
                            {
                                // The key joins the state, "_" and the tax name. Two rows both
                                // marked "Outside State" with the same tax name stop the save at
                                // the second of them.
                                stateNameAndTaxNames.Add(flipkartSettings.StateName + "_" + flipkartSettings.TaxRate);
                            }
                            else
                            {
                                this.ShowErrorMessage(flipkartSettings.StateName + "-" + flipkartSettings.TaxRate + ":State Name and Tax Rate combination is duplicate. Kindly correct it.", true);
                                return false;
                            }
                        }
                    }
                }


                // This runs after the duplicate check. With a common GST ledger, the saved rows
                // carry no tax rate, and the same objects are also passed on to the next form.
                if (this.rbCommonGstLedger.Checked)
                {
                    foreach (FlipkartGstLedgerSettings flipkartGstLedgerSettings in this.FlipkartGstLedgerSettingsList)
                    {
                        flipkartGstLedgerSettings.TaxRate = string.Empty;
                    }
                }

                IUIHelper uiHelper = new Helper.UIHelper();
                // Saving replaces the company's stored settings: all are deleted, then the current
                // rows and GST rows are added.
                uiHelper.DeleteFlipkartB2CSalesReturnSettings(CompanyId);
                // Environment.UserName, the signed-in account's name, is recorded with the saved
                // rows.
                uiHelper.AddFlipkartB2CSalesReturnSetting(CompanyId, this.FlipkartSettingsList, this.FlipkartGstLedgerSettingsList, Environment.UserName);
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving flipkart setting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads the flag that SaveFlipkartSettings copied from rbYesAccountingWithInventory onto
        /// every row.
        /// </summary>
        private bool IsAccountingWithInventory(FlipkartDataSettings flipkartDataSettings)
        {

            try
            {
                // Inventory mode is read from the first row. An empty or missing list means false.
                if (flipkartDataSettings != null && flipkartDataSettings.FlipkartSettingsList != null &&
                                flipkartDataSettings.FlipkartSettingsList.Any() &&
                                flipkartDataSettings.FlipkartSettingsList[0].IsAccountingWithInventory)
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
        /// Collects the grid's current records in view order, using the bound row objects rather
        /// than copies. It is used by saving and by the switch to a common GST ledger. When there
        /// are no records, it returns an empty list.
        /// </summary>
        private List<FlipkartGstLedgerSettings> ReadFlipkartGstLedgerSettings()
        {
            try
            {

                List<FlipkartGstLedgerSettings> flipkartGstLedgerSettingsList = new List<FlipkartGstLedgerSettings>();
                RecordsList records = dgGstLedgerSetting.View.Records;

                if (records != null)
                {

                    for (int i = 0; i < records.Count; i++)
                    {
                        flipkartGstLedgerSettingsList.Add(records[i].Data as FlipkartGstLedgerSettings);
                    }
                }

                return flipkartGstLedgerSettingsList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving flipkart setting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Only toggles the column. The saved IsCommonCustomer flag is read from this radio button
        /// when saving.
        /// </summary>
        private void rbYesCommonCustomers_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The same column guard applies here, since CheckedChanged can fire before
                // PopulateFlipkartSettings adds the columns.
                if (dgSettingLayout.Columns != null && dgSettingLayout.Columns["CustomerName"] != null)
                {
                    dgSettingLayout.Columns["CustomerName"].Visible = rbYesCommonCustomers.Checked;
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while handling common customer selection changed event. Exception: " + ExceptionUtility.GetExceptionDetail(ex); ;
                _logger.Error(message);

                ShowErrorMessage(message);
            }
        }

        private void btnSelectFlipkartB2CSalesReturnFolder_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog folderDlg = new FolderBrowserDialog
                {
                    ShowNewFolderButton = true
                };

                if (folderDlg.ShowDialog() == DialogResult.OK)
                {
                    txtFlipkartB2CSalesReturnFile.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while selecting flipkart b2b folder. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);

                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// FilterIndex counts from 1, so 2 preselects the Excel entry even though DefaultExt is
        /// csv. The "*.xls*" pattern matches both .xls and .xlsx.
        /// </summary>
        private void btnSelectFlipkartB2CSalesReturnFile_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog openFileDlg = new OpenFileDialog
                {
                    Title = "Browse Flipkart B2C File",
                    CheckFileExists = true,
                    CheckPathExists = true,
                    DefaultExt = "csv",
                    Filter = "csv files (*.csv)|*.csv|excel files (*.xls,*.xlsx)|*.xls*",
                    FilterIndex = 2,
                    RestoreDirectory = true,
                    ReadOnlyChecked = true,
                    ShowReadOnly = true
                };

                if (openFileDlg.ShowDialog() == DialogResult.OK)
                {
                    // The full path is kept, and Next reads it from the text box.
                    this.txtFlipkartB2CSalesReturnFile.Text = openFileDlg.FileName;
                }


            }
            catch (Exception ex)
            {
                string message = "Exception while selecting flipkart b2b file. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);

                ShowErrorMessage(message);
            }
        }

        private void rbCommonSalesLedger_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Only the combo's enabled state changes. Ledgers already copied into rows stay
                // when switching back to per-rate.
                cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;
            }
            catch (Exception ex)
            {
                string message = "Exception while handling common sales ledger check changed event. Exception: " + ExceptionUtility.GetExceptionDetail(ex); ;
                _logger.Error(message);

                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Clears and rebuilds four columns, loads the stored GST rows, and falls back to default
        /// rows when none are stored. FlipkartGstLedgerSettingsList and the grid end up sharing the
        /// same list. The SGST, CGST and IGST columns all take their items from TaxLedgerSelector.
        /// </summary>
        private void PopulateGstLedgerGrid()
        {
            try
            {
                dgGstLedgerSetting.Columns.Clear();
                //TaxRate column
                dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "TaxRate",
                    HeaderText = "Tax Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxRateSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                //SGST column
                dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "SGST",
                    HeaderText = "SGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                //CGST column
                dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "CGST",
                    HeaderText = "CGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                //IGST column
                dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "IGST",
                    HeaderText = "IGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                if (dgGstLedgerSetting.Columns != null && dgGstLedgerSetting.Columns["TaxRate"] != null)
                {
                    // The Tax Rate column is shown only for per-rate GST ledgers. With a common
                    // ledger, one row covers all rates.
                    dgGstLedgerSetting.Columns["TaxRate"].Visible = rbPctWiseGstLedger.Checked;
                }

                dgGstLedgerSetting.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;

                List<FlipkartGstLedgerSettings> flipkartGstLedgerSettingsList = GetFlipkartGstLedgerSettings();
                // With nothing stored, one blank row is made per nonzero rate. If a common GST
                // ledger is checked, only the first row is made.
                if (flipkartGstLedgerSettingsList == null || flipkartGstLedgerSettingsList.Count <= 0)
                {
                    // For example, with 5 nonzero rates, per-rate mode gets 5 blank rows. Common
                    // mode gets 1 row carrying the first rate in map order, and that rate is
                    // blanked when saving.
                    foreach (string taxRate in TaxRatesWithoutZeroMap.Values)
                    {
                        FlipkartGstLedgerSettings flipkartGstLedgerSetting = new FlipkartGstLedgerSettings();
                        flipkartGstLedgerSetting.TaxRate = taxRate;
                        flipkartGstLedgerSettingsList.Add(flipkartGstLedgerSetting);

                        if (rbCommonGstLedger.Checked)
                        {
                            break;
                        }
                    }
                }

                this.FlipkartGstLedgerSettingsList = flipkartGstLedgerSettingsList;

                // Binding the same list that the field points to keeps edits in the grid visible
                // through FlipkartGstLedgerSettingsList.
                dgGstLedgerSetting.DataSource = flipkartGstLedgerSettingsList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating gst ledger grid. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns what the helper returns for the company. The empty list created first is
        /// overwritten by that result.
        /// </summary>
        private List<FlipkartGstLedgerSettings> GetFlipkartGstLedgerSettings()
        {
            try
            {
                List<FlipkartGstLedgerSettings> flipkartGstLedgerSettingsList = new List<FlipkartGstLedgerSettings>();
                IUIHelper uiHelper = new Helper.UIHelper();
                flipkartGstLedgerSettingsList = uiHelper.GetFlipkartB2CSalesReturnGstLedgerSettings(CompanyId);

                return flipkartGstLedgerSettingsList;

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting flipkart gst ledger settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// CheckedChanged fires both when the button is checked and when it is unchecked, so this
        /// one handler covers both directions.
        /// </summary>
        private void rbCommonGstLedger_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // During form load, this handler can run before PopulateGstLedgerGrid has added
                // columns. The null check then skips it.
                if (dgGstLedgerSetting.Columns != null && dgGstLedgerSetting.Columns["TaxRate"] != null)
                {
                    dgGstLedgerSetting.Columns["TaxRate"].Visible = !rbCommonGstLedger.Checked;

                    if (rbCommonGstLedger.Checked)
                    {
                        // Switching to common keeps a snapshot of all GST rows and shows only the
                        // first. Edits to that row are made on the same object, so they survive
                        // switching back.
                        InMemoryFlipkartGstLedgerSettings = ReadFlipkartGstLedgerSettings();
                        // For example, with 5 rows, the snapshot keeps all 5 and the grid shows
                        // only row 1. Switching back shows all 5 again, including any edits made
                        // to row 1.
                        if (InMemoryFlipkartGstLedgerSettings.Count > 1)
                        {
                            // When there is one row or none, the grid source is left as it is.
                            this.dgGstLedgerSetting.DataSource = new List<FlipkartGstLedgerSettings>() { InMemoryFlipkartGstLedgerSettings.First() };
                        }
                    }
                    else
                    {
                        // Switching back to per-rate restores the last snapshot, not a fresh read
                        // from storage.
                        this.dgGstLedgerSetting.DataSource = InMemoryFlipkartGstLedgerSettings;
                    }

                }
            }
            catch (Exception ex)
            {
                string message = "Exception while handling common sales ledger check changed event. Exception: " + ExceptionUtility.GetExceptionDetail(ex); ;
                _logger.Error(message);

                ShowErrorMessage(message);
            }
        }

        private void btnDeleteGstLedgerSettings_Click(object sender, EventArgs e)
        {
            try
            {
                // Removes the selected rows from the grid's records, which is what
                // SaveFlipkartSettings reads. Storage changes only when Next saves.
                this.dgGstLedgerSetting.DeleteSelectedRecords();
            }
            catch (Exception ex)
            {
                string message = "Exception while deleting gst ledger setting record. Exception: " + ExceptionUtility.GetExceptionDetail(ex); ;
                _logger.Error(message);

                ShowErrorMessage(message);
            }
        }

        private void cbSalesLedgerNames_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // A per-rate sales ledger leaves each row's own ledger alone, so changes to the
                // combo are ignored in that mode.
                if (cbSalesLedgerNames.SelectedValue == null || !rbCommonSalesLedger.Checked)
                {
                    return;
                }

                string value = cbSalesLedgerNames.SelectedValue.ToString();

                foreach (FlipkartSettings flipkartSettings in this.FlipkartSettingsList)
                {
                    // The selected ledger is copied into every row, and the grid is rebound so the
                    // rows show it.
                    flipkartSettings.SalesLedger = value;
                }

                // The same list is bound again and refreshed so the grid redraws the rows with the
                // new ledger.
                this.dgSettingLayout.DataSource = this.FlipkartSettingsList;
                this.dgSettingLayout.Refresh();
            }
            catch (Exception ex)
            {
                string message = "Exception while handling sales ledger selected index changed. Exception: " + ExceptionUtility.GetExceptionDetail(ex); ;
                _logger.Error(message);

                ShowErrorMessage(message);
            }
        }
    }
}
