/*
 * Collects per-company settings for importing a sales-return data file, checks them against the
 * tax rates in that file, and hands off to a field mapping form. On load it reads saved settings
 * through UIHelper, or builds defaults from the GST rate map. It fills the ledger drop-downs and
 * binds two Syncfusion grids: one holds GST ledger rows per tax rate, the other holds state, tax
 * rate, voucher type, customer and sales ledger rows. The radio buttons hold form-wide choices;
 * they show or hide grid columns and are stamped onto every settings row when saved. Next saves
 * the settings, reads the file, turns its SGST and IGST rate columns into tax-rate names, checks
 * that every rate found has ledger and voucher settings, and opens the inventory or non-inventory
 * mapping form with the data table.
 */
using BusinessEntity;
using BusinessEntity.ECommerce.Jio;
using BusinessEntity.Interface;
using BusinessLayer;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using JaldeTix.Utility;
using ExcelDataUtility;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Data;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using System.Reflection;
using Utility;
using Utility.Interface;

namespace JaldeTix.ECommerce.Jio
{
    public partial class JioSalesReturnIntegrationQuestionnaireForm : Form
    {
        /// <summary>
        /// Logger shared by every catch block below; each block logs the full exception detail
        /// before rethrowing or showing a dialog.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Company metadata given by the caller; it is passed on unchanged to whichever mapping
        /// form Next opens.
        /// </summary>
        private IEntityMetadata EntityMetadata;
        /// <summary>
        /// Ledger lists keyed by category name, such as "TaxLedger", "SalesLedger" and
        /// "ExpenseLedgers". The constructor replaces it with the metadata's dictionary, and
        /// PopulateRequiredLedgers fills in only the keys still missing.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();

        /// <summary>
        /// Only passed on to the mapping form opened from Next.
        /// </summary>
        private IFileUtility FileUtility;

        /// <summary>
        /// Used for the company match check and passed to the mapping form; loading and saving
        /// settings create their own UIHelper instead.
        /// </summary>
        private IUIHelper UiHelper;

        /// <summary>
        /// Company key for loading, deleting and adding saved settings; it is taken from the
        /// metadata at construction and cannot change afterwards.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// entityMetadata must be non-null, because its Company and Ledgers are read before the
        /// designer controls exist. InitializeComponent runs last, so every field is already set
        /// when any control handler can first fire.
        /// </summary>
        public JioSalesReturnIntegrationQuestionnaireForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            this.EntityMetadata = entityMetadata;
            this.FileUtility = fileUtility;
            this.UiHelper = uiHelper;
            this.CompanyId = EntityMetadata.Company.Guid;
            this.ledgersMap = EntityMetadata.Ledgers;
            InitializeComponent();
        }

        /// <summary>
        /// Rows bound to the lower settings grid, one per state name and tax-rate name pair. Load
        /// replaces it with saved rows or defaults, and saving rebuilds it from the grid's records.
        /// </summary>
        public List<JioSalesReturnSettings> JioSalesReturnSettingsList { get; set; } = new List<JioSalesReturnSettings>();
        /// <summary>
        /// GST ledger rows last bound to or read back from the GST ledger grid. This is the list
        /// that gets saved and the list that validation searches by tax-rate name.
        /// </summary>
        public List<JioSalesReturnGstLedgerSettings> JioSalesReturnGstLedgerSettingsList = new List<JioSalesReturnGstLedgerSettings>();
        /// <summary>
        /// Snapshot of the full set of GST ledger rows, kept while common GST ledger mode shows
        /// only one row, so that switching back to % wise can restore them.
        /// </summary>
        public List<JioSalesReturnGstLedgerSettings> InMemoryJioSalesReturnGstLedgerSettings = new List<JioSalesReturnGstLedgerSettings>();

        /// <summary>
        /// Maps a whole-number tax percentage to its tax-rate name, as supplied by GstRateUtility.
        /// SetLocalAndCentralTaxNames turns rates from the file into these keys, and the grids'
        /// TaxRate columns hold the names.
        /// </summary>
        private Dictionary<decimal, string> TaxRatesMap = new Dictionary<decimal, string>();

        /// <summary>
        /// Loaded on demand by PopulateSalesChildVoucherTypes; its only use is to pick a default
        /// voucher type for new settings rows.
        /// </summary>
        private List<string> salesChildVoucherTypes = new List<string>();

        /// <summary>
        /// Shows the given message only when showDetailException is true; otherwise it shows a
        /// fixed text asking the user to contact support. Validation calls pass true so the user
        /// sees what to correct. Exception handlers pass only the detailed text, so that text
        /// reaches the log but not the dialog.
        /// </summary>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                if (showDetailException == true)
                    MessageBox.Show(message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                    MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                // If the dialog itself cannot be shown, the failure is logged and rethrown to the
                // caller.
                _logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Replaces TaxRatesMap with a fresh map from GstRateUtility. Load calls it before it
        /// builds default settings rows and the GST grid, because both loop over the map's values.
        /// </summary>
        private void SetTaxRatesMap()
        {
            try
            {
                GstRateUtility gstRateUtility = new GstRateUtility();
                TaxRatesMap = gstRateUtility.GetTaxRatesMap();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting sales types map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fetches each ledger category from LedgerBL only when ledgersMap lacks that key, so lists
        /// already present in the metadata are reused rather than reloaded. It must run before
        /// PopulateSalesLedger and PopulateShippingExpenseLedger, which read "SalesLedger" and
        /// "ExpenseLedgers".
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                ILedgerBL ledgerBL = new LedgerBL();


                if (ledgersMap.ContainsKey("TaxLedger") == false)
                {
                    ledgersMap["TaxLedger"] = ledgerBL.GetAllTaxesLedgers();
                }

                if (ledgersMap.ContainsKey("SalesAndExpenseLedger") == false)
                {
                    ledgersMap["SalesAndExpenseLedger"] = ledgerBL.GetAllSalesLedgerNames();
                }

                if (ledgersMap.ContainsKey("SalesLedger") == false)
                {
                    ledgersMap["SalesLedger"] = ledgerBL.GetSalesLedgerNames();
                }

                if (ledgersMap.ContainsKey("ExpenseLedgers") == false)
                {
                    ledgersMap["ExpenseLedgers"] = ledgerBL.GetAllExpenseLedgers();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating required ledgers. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Binds the names from the "SalesLedger" list to the common sales ledger combo; with no
        /// such key, the combo gets an empty list. Binding may raise SelectedValueChanged, whose
        /// handler does nothing unless common sales ledger mode is checked, and on load it is not
        /// yet checked.
        /// </summary>
        private void PopulateSalesLedger()
        {
            try
            {
                List<string> salesLedgerNames = null;

                if (ledgersMap != null && ledgersMap.ContainsKey("SalesLedger"))
                {
                    salesLedgerNames = ledgersMap["SalesLedger"].Select(l => l.Name).ToList();
                }
                else
                {
                    salesLedgerNames = new List<string>();
                }

                // Uses the default string comparer, so the drop-down lists the names
                // alphabetically.
                salesLedgerNames.Sort();
                cbSalesLedgerNames.DataSource = salesLedgerNames;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating sales ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Works like PopulateSalesLedger but uses the "ExpenseLedgers" list and the shipping
        /// expense combo. That combo has no change handler; its text is read only when saving.
        /// </summary>
        private void PopulateShippingExpenseLedger()
        {
            try
            {
                List<string> salesLedgerNames = null;

                if (ledgersMap != null && ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    salesLedgerNames = ledgersMap["ExpenseLedgers"].Select(l => l.Name).ToList();
                }
                else
                {
                    salesLedgerNames = new List<string>();
                }

                salesLedgerNames.Sort();
                cbExpenseLedgerNames.DataSource = salesLedgerNames;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating shipping expense ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void PopulateSalesChildVoucherTypes()
        {
            try
            {
                // Queries VoucherTypeBL only when the list is null or empty. A company with no
                // sales child voucher types therefore queries again on every call.
                if (salesChildVoucherTypes == null || salesChildVoucherTypes.Count == 0)
                {
                    IVoucherTypeBL voucherTypeBL = new VoucherTypeBL();
                    salesChildVoucherTypes = voucherTypeBL.GetAllSalesChildVouchers();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating sales child voucher types. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The order of steps matters. Saved settings and the tax-rate map come first, because
        /// defaults are built from the map. Ledgers are loaded before saved ledger names are
        /// written into the combos. The radio buttons are set before PopulateGstLedgerGrid and
        /// PopulateJioSalesReturnSettings, which read them to choose columns and rows. Any
        /// exception is logged, the generic error dialog is shown and the form is closed.
        /// </summary>
        private void JioSalesIntegrationQuestionnaireForm_Load(object sender, EventArgs e)
        {
            try
            {
                IUIHelper utility = new UIHelper();
                JioSalesReturnSettingsList = utility.GetJioSalesReturnSettings(CompanyId);

                SetTaxRatesMap();

                PopulateSalesChildVoucherTypes();

                string defaultSalesVoucherType = string.Empty;

                // A default voucher type is picked only when exactly one sales child voucher type
                // exists. With none or several, new rows start with an empty voucher type, which
                // ValidateJioSalesReturnSettings rejects for any rate found in the file.
                if (salesChildVoucherTypes != null && salesChildVoucherTypes.Count == 1)
                {
                    defaultSalesVoucherType = salesChildVoucherTypes[0];
                }

                PopulateRequiredLedgers();

                PopulateSalesLedger();

                PopulateShippingExpenseLedger();

                // No saved settings: start with Yes for common customer and for inventory, % wise
                // for both ledgers, and two rows per tax-rate name. For example, with four names
                // in TaxRatesMap the grid gets eight rows: four "Within State" rows followed by
                // four "Outside State" rows.
                if (JioSalesReturnSettingsList == null || JioSalesReturnSettingsList.Any() == false)
                {
                    rbYesCommonCustomers.Checked = true;
                    rbYesAccountingWithInventory.Checked = true;
                    rbPctWiseSalesLedger.Checked = true;
                    rbPctWiseGstLedger.Checked = true;

                    // This is false here, because % wise sales ledger was just chosen, so the
                    // common sales ledger combo starts disabled.
                    cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;

                    foreach (var taxRateValue in TaxRatesMap.Values)
                    {
                        JioSalesReturnSettings jioSalesReturnSettings = new JioSalesReturnSettings();
                        jioSalesReturnSettings.TaxRate = taxRateValue;
                        jioSalesReturnSettings.StateName = "Within State";
                        jioSalesReturnSettings.VoucherType = defaultSalesVoucherType;
                        JioSalesReturnSettingsList.Add(jioSalesReturnSettings);
                    }


                    foreach (var taxRateValue in TaxRatesMap.Values)
                    {
                        JioSalesReturnSettings jioSalesReturnSettings = new JioSalesReturnSettings();
                        jioSalesReturnSettings.TaxRate = taxRateValue;
                        jioSalesReturnSettings.StateName = "Outside State";
                        jioSalesReturnSettings.VoucherType = defaultSalesVoucherType;
                        JioSalesReturnSettingsList.Add(jioSalesReturnSettings);
                    }
                }
                else
                {
                    // Saved settings: the form-wide choices are read from the first row only,
                    // since SaveJioSalesReturnSettings stamps the same flags onto every row. Both
                    // buttons of each pair are set explicitly, because a saved value can be false,
                    // and unchecking a Yes button does not check its No partner.
                    rbYesCommonCustomers.Checked = JioSalesReturnSettingsList[0].IsCommonCustomer;
                    rbYesAccountingWithInventory.Checked = JioSalesReturnSettingsList[0].IsAccountingWithInventory;

                    rbNoCommonCustomers.Checked = !rbYesCommonCustomers.Checked;
                    rbNoAccountingWithInventory.Checked = !rbYesAccountingWithInventory.Checked;

                    rbCommonSalesLedger.Checked = JioSalesReturnSettingsList[0].IsCommonSalesLedger;
                    rbPctWiseSalesLedger.Checked = !JioSalesReturnSettingsList[0].IsCommonSalesLedger;

                    rbCommonGstLedger.Checked = JioSalesReturnSettingsList[0].IsCommonGstLedger;
                    rbPctWiseGstLedger.Checked = !JioSalesReturnSettingsList[0].IsCommonGstLedger;

                    cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;

                    // If setting the text selects this ledger while common sales ledger mode is
                    // checked, the change handler also writes it to every settings row.
                    if (string.IsNullOrWhiteSpace(JioSalesReturnSettingsList[0].SalesLedger) == false)
                    {
                        cbSalesLedgerNames.Text = JioSalesReturnSettingsList[0].SalesLedger;
                    }

                    if (string.IsNullOrWhiteSpace(JioSalesReturnSettingsList[0].ShippingExpenseLedgerName) == false)
                    {
                        cbExpenseLedgerNames.Text = JioSalesReturnSettingsList[0].ShippingExpenseLedgerName;
                    }
                }

                // Runs after the radio buttons are set, so the TaxRate column visibility and the
                // number of default rows follow the chosen GST ledger mode.
                PopulateGstLedgerGrid();

                // Both fields now refer to the list bound to the GST grid, so a later switch back
                // from common mode rebinds the full set of rows.
                InMemoryJioSalesReturnGstLedgerSettings = JioSalesReturnGstLedgerSettingsList;

                PopulateJioSalesReturnSettings();

            }
            catch (Exception ex)
            {
                var message = "Exception while loading the jio integration questionnaire Form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
                // Closes the form after any load failure, so a partly populated form is not left
                // open.
                this.Close();
            }
        }

        /// <summary>
        /// Rebuilds the GST ledger grid from scratch. It clears the columns, adds a TaxRate combo
        /// column and SGST, CGST and IGST ledger combo columns, each filling its drop-down from its
        /// selector object, and then binds saved rows or defaults. Clearing first keeps the columns
        /// from doubling if the method runs again.
        /// </summary>
        private void PopulateGstLedgerGrid()
        {
            try
            {
                this.dgGstLedgerSetting.Columns.Clear();

                this.dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "TaxRate",
                    HeaderText = "Tax Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxRateSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                this.dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "SGST",
                    HeaderText = "SGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                this.dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "CGST",
                    HeaderText = "CGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                this.dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "IGST",
                    HeaderText = "IGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                if (dgGstLedgerSetting.Columns != null && dgGstLedgerSetting.Columns["TaxRate"] != null)
                {
                    // TaxRate is hidden in common GST ledger mode, where one row serves every
                    // rate; rbCommonGstLedger_CheckedChanged later toggles the same column.
                    dgGstLedgerSetting.Columns["TaxRate"].Visible = rbPctWiseGstLedger.Checked;
                }

                dgGstLedgerSetting.AutoSizeColumnsMode = AutoSizeColumnsMode.Fill;

                // Saved rows for this company come from UIHelper; when there are none, default
                // rows are added to the returned list.
                List<JioSalesReturnGstLedgerSettings> jioSalesReturnGstLedgerSettingsList = GetJioSalesReturnGstLedgerSettings();

                if (jioSalesReturnGstLedgerSettingsList == null || jioSalesReturnGstLedgerSettingsList.Any() == false)
                {
                    // Default rows: one per non-zero tax-rate name, because zero-rated lines need
                    // no GST ledger, and SetLocalAndCentralTaxNames skips zero rates too. In
                    // common mode the loop stops after the first non-zero name, which leaves a
                    // single row.
                    foreach (var taxRateValue in TaxRatesMap.Values)
                    {
                        if (taxRateValue.Equals("Tax - 0%"))
                        {
                            continue;
                        }

                        JioSalesReturnGstLedgerSettings jioSalesReturnGstLedgerSettings = new JioSalesReturnGstLedgerSettings();
                        jioSalesReturnGstLedgerSettings.TaxRate = taxRateValue;
                        jioSalesReturnGstLedgerSettingsList.Add(jioSalesReturnGstLedgerSettings);

                        if (rbCommonGstLedger.Checked)
                        {
                            break;
                        }
                    }
                }

                // The field and the grid share this list, so grid edits show through
                // JioSalesReturnGstLedgerSettingsList until Next replaces it with rows read back
                // from the grid.
                JioSalesReturnGstLedgerSettingsList = jioSalesReturnGstLedgerSettingsList;
                dgGstLedgerSetting.DataSource = jioSalesReturnGstLedgerSettingsList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating gst ledger grid. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Adds the settings grid columns and binds JioSalesReturnSettingsList. Unlike
        /// PopulateGstLedgerGrid it does not clear the columns first, and load is its only caller.
        /// CustomerName is a plain text column; every other column fills its drop-down from a
        /// selector object.
        /// </summary>
        private void PopulateJioSalesReturnSettings()
        {
            try
            {
                this.dgSettingLayout.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "StateName",
                    HeaderText = "States",
                    ValueMember = "StateName",
                    DisplayMember = "StateName",
                    IDataSourceSelector = new StateSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                this.dgSettingLayout.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "TaxRate",
                    HeaderText = "Tax Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxWithZeroRateSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                this.dgSettingLayout.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "VoucherType",
                    HeaderText = "Voucher Type",
                    ValueMember = "VoucherType",
                    DisplayMember = "VoucherType",
                    IDataSourceSelector = new CreditNotesVoucherTypeSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                this.dgSettingLayout.Columns.Add(new GridTextColumn()
                {
                    MappingName = "CustomerName",
                    HeaderText = "CustomerName",
                });

                this.dgSettingLayout.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "SalesLedger",
                    HeaderText = "Sales Ledger",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new SalesLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                // Visibility is applied again here because load checked rbYesCommonCustomers
                // before this column was added.
                if (dgSettingLayout.Columns != null && dgSettingLayout.Columns["CustomerName"] != null)
                {
                    dgSettingLayout.Columns["CustomerName"].Visible = rbYesCommonCustomers.Checked;
                }

                dgSettingLayout.AutoSizeColumnsMode = AutoSizeColumnsMode.Fill;

                dgSettingLayout.DataSource = JioSalesReturnSettingsList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating jio settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Closes without saving; settings are written only by Next.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                var message = "Exception while closing the form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Returns true only when the settings list has at least one row and that first row is
        /// flagged for inventory. Null or empty input gives false, which opens the non-inventory
        /// mapping form. The first row stands for all of them, since saving sets the flag on every
        /// row from the radio button.
        /// </summary>
        private bool IsAccountingWithInventory(JioSalesReturnDataSettings jioSalesReturnDataSettings)
        {
            try
            {
                if (jioSalesReturnDataSettings != null && jioSalesReturnDataSettings.JioSalesReturnSettingsList != null && jioSalesReturnDataSettings.JioSalesReturnSettingsList.Any() && jioSalesReturnDataSettings.JioSalesReturnSettingsList[0].IsAccountingWithInventory)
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
        /// Picks a reader by file extension, compared in upper case so ".Xlsx" and ".XLSX" both
        /// match. Excel files give the first table of the dataset returned by ExcelDataHelper; CSV
        /// files give the table from CsvDataHelper. Any other extension, including none, leaves the
        /// result null, and a blank extension is also logged.
        /// </summary>
        private DataTable ReadJioFile(JioSalesReturnDataSettings jioSettings)
        {
            try
            {
                var extensionName = Path.GetExtension(jioSettings.JioFileName);

                if (string.IsNullOrWhiteSpace(extensionName))
                {
                    _logger.Info("File has invalid extension.");
                }

                DataTable jioDataTable = null;

                switch (extensionName.ToUpper())
                {
                    case ".XLS":
                    case ".XLSX":
                        jioDataTable = new ExcelDataHelper().ReadExcelDataV1(jioSettings.JioFileName, true).Tables[0];
                        break;
                    case ".CSV":
                        jioDataTable = new CsvDataHelper().ReadExcelData(jioSettings.JioFileName);
                        break;
                }

                return jioDataTable;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while reasing jio  data file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Collects the distinct GST rates in the file and maps them to tax-rate names. Because
        /// CGST equals SGST, doubling the SGST rate gives the combined local rate: "9" gives 18 and
        /// "2.5" gives 5. IGST is already the full rate. The int cast truncates, so "2.75" doubled
        /// is 5.5 and becomes 5. Blank cells are skipped, and the HashSets keep each rate once no
        /// matter how many rows carry it.
        /// </summary>
        private void SetLocalAndCentralTaxNames(DataTable jioDataTable, List<string> localTaxNames, List<string> centralTaxNames, List<int> InvalidLocalTaxRates, List<int> invalidCentralTaxRates)
        {
            try
            {
                HashSet<int> localTaxRates = new HashSet<int>();
                HashSet<int> centralTaxRates = new HashSet<int>();
                foreach (DataRow row in jioDataTable.Rows)
                {
                    var sgstRate = row["SGST Rate (or UTGST as applicable)"].ToString();
                    var igstRate = row["IGST Rate"].ToString();

                    if (string.IsNullOrWhiteSpace(sgstRate) == false)
                    {
                        localTaxRates.Add((int)(Convert.ToDouble(sgstRate) * 2));
                    }

                    if (string.IsNullOrWhiteSpace(igstRate) == false)
                    {
                        centralTaxRates.Add((int)Convert.ToDouble(igstRate));
                    }
                }

                // Zero is skipped here; ValidateJioSalesReturnSettings adds the zero-rate name
                // back by itself. Rates missing from TaxRatesMap go to the invalid list so the
                // caller can report them all at once. The int converts implicitly to the map's
                // decimal key.
                foreach (var localTaxRateValue in localTaxRates)
                {
                    if (localTaxRateValue == 0)
                    {
                        continue;
                    }

                    if (TaxRatesMap.ContainsKey(localTaxRateValue) == false)
                    {
                        InvalidLocalTaxRates.Add(localTaxRateValue);
                    }
                    else
                    {
                        localTaxNames.Add(TaxRatesMap[localTaxRateValue]);
                    }
                }

                // Same rule for IGST rates: zero is skipped, unknown rates are collected as
                // invalid, and known rates give central tax-rate names.
                foreach (var centralTaxRateValue in centralTaxRates)
                {
                    if (centralTaxRateValue == 0)
                    {
                        continue;
                    }

                    if (TaxRatesMap.ContainsKey(centralTaxRateValue) == false)
                    {
                        invalidCentralTaxRates.Add(centralTaxRateValue);
                    }
                    else
                    {
                        centralTaxNames.Add(TaxRatesMap[centralTaxRateValue]);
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
        /// Checks that the GST ledger rows cover every rate in the file. Unknown rates fail first,
        /// with all of them listed. After that, each local name needs a row with SGST and CGST
        /// ledgers, and each central name needs a row with an IGST ledger. Checking stops at the
        /// first problem, shows it in detail and returns false.
        /// </summary>
        private bool ValidateTaxRates(List<string> localTaxNames, List<string> centralTaxNames, List<int> invalidLocalTaxRates, List<int> invalidCentralTaxRates, JioSalesReturnDataSettings jioSalesReturnSettings)
        {
            try
            {
                if (invalidLocalTaxRates != null && invalidLocalTaxRates.Any())
                {
                    var message = "Do not find local tax rate name details for rates: " + string.Join(",", invalidLocalTaxRates.ToArray());
                    ShowErrorMessage(message, true);
                    return false;
                }

                if (invalidCentralTaxRates != null && invalidCentralTaxRates.Any())
                {
                    var message = "Do not find central tax rate name details for rates: " + string.Join(",", invalidCentralTaxRates.ToArray());
                    ShowErrorMessage(message, true);
                    return false;
                }

                foreach (var localTaxName in localTaxNames)
                {
                    JioSalesReturnGstLedgerSettings jioSalesReturnGstLedgerSetting = null;

                    // In common mode the first row serves every rate. It is taken by position, not
                    // by name, because SaveJioSalesReturnSettings blanked its TaxRate. In % wise
                    // mode the row is found by exact tax-rate name; no match means the rate has no
                    // ledger row.
                    if (rbCommonGstLedger.Checked)
                    {
                        jioSalesReturnGstLedgerSetting = jioSalesReturnSettings.JioSalesReturnGstLedgerSettingsList[0];
                    }
                    else
                    {
                        if (jioSalesReturnSettings != null && jioSalesReturnSettings.JioSalesReturnGstLedgerSettingsList != null && jioSalesReturnSettings.JioSalesReturnGstLedgerSettingsList.Any())
                        {
                            jioSalesReturnGstLedgerSetting = jioSalesReturnSettings.JioSalesReturnGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName));
                        }
                    }

                    if (jioSalesReturnGstLedgerSetting != null)
                    {
                        if (string.IsNullOrWhiteSpace(jioSalesReturnGstLedgerSetting.SGST))
                        {
                            var message = "Kindly provide valid SGST Rates for tax rate: " + localTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(jioSalesReturnGstLedgerSetting.CGST))
                        {
                            var message = "Kindly provide valid CGST Rates for tax rate: " + localTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }
                    }
                    else
                    {
                        var message = "Kindly provide valid CGST/SGST Rates for tax rate: " + localTaxName;
                        ShowErrorMessage(message, true);
                        return false;
                    }
                }

                foreach (var centralTaxName in centralTaxNames)
                {
                    JioSalesReturnGstLedgerSettings jioSalesReturnGstLedgerSetting = null;

                    // Same lookup for central names, which only need an IGST ledger.
                    if (rbCommonGstLedger.Checked)
                    {
                        jioSalesReturnGstLedgerSetting = jioSalesReturnSettings.JioSalesReturnGstLedgerSettingsList[0];
                    }
                    else
                    {
                        if (jioSalesReturnSettings != null && jioSalesReturnSettings.JioSalesReturnGstLedgerSettingsList != null && jioSalesReturnSettings.JioSalesReturnGstLedgerSettingsList.Any())
                        {
                            jioSalesReturnGstLedgerSetting = jioSalesReturnSettings.JioSalesReturnGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName));
                        }
                    }

                    if (jioSalesReturnGstLedgerSetting != null)
                    {
                        if (string.IsNullOrWhiteSpace(jioSalesReturnGstLedgerSetting.IGST))
                        {
                            var message = "Kindly provide valid IGST Rates for tax rate: " + centralTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }
                    }
                    else
                    {
                        var message = "Kindly provide valid IGST Rates for tax rate: " + centralTaxName;
                        ShowErrorMessage(message, true);
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validating tax rates. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Checks that the settings grid has a usable row for every rate in the file: a "Within
        /// State" row for each local name and an "Outside State" row for each central name, each
        /// with a voucher type and a sales ledger. The name "Tax - 0%" is first added to both
        /// lists, so both states need a zero-rate row even when the file has no zero rates.
        /// </summary>
        private bool ValidateJioSalesReturnSettings(List<string> localTaxNames, List<string> centralTaxNames, JioSalesReturnDataSettings jioSalesReturnDataSettings)
        {
            try
            {
                if (localTaxNames.Contains("Tax - 0%") == false)
                {
                    localTaxNames.Add("Tax - 0%");
                }

                if (centralTaxNames.Contains("Tax - 0%") == false)
                {
                    centralTaxNames.Add("Tax - 0%");
                }

                foreach (var localTaxName in localTaxNames)
                {
                    JioSalesReturnSettings jioSalesReturnSetting = null;

                    if (jioSalesReturnDataSettings != null && jioSalesReturnDataSettings.JioSalesReturnSettingsList != null && jioSalesReturnDataSettings.JioSalesReturnSettingsList.Any())
                    {
                        // Matching uses the exact tax-rate name and the exact state name, so a row
                        // whose state differs in spelling does not count.
                        jioSalesReturnSetting = jioSalesReturnDataSettings.JioSalesReturnSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName) && m.StateName.Equals("Within State"));
                    }

                    if (jioSalesReturnSetting != null)
                    {
                        if (string.IsNullOrWhiteSpace(jioSalesReturnSetting.VoucherType))
                        {
                            var message = "Kindly provide valid [Within State -  Voucher Type] name for tax rate: " + localTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(jioSalesReturnSetting.SalesLedger))
                        {
                            var message = "Kindly provide valid [Within State - Sales Ledger] for tax rate: " + localTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }
                    }
                    else
                    {
                        var message = "Kindly provide valid Within State Tax Rate: " + localTaxName;
                        ShowErrorMessage(message, true);
                        return false;
                    }
                }

                foreach (var centralTaxName in centralTaxNames)
                {
                    JioSalesReturnSettings jioSalesReturnSetting = null;

                    if (jioSalesReturnDataSettings != null && jioSalesReturnDataSettings.JioSalesReturnSettingsList != null && jioSalesReturnDataSettings.JioSalesReturnSettingsList.Any())
                    {
                        jioSalesReturnSetting = jioSalesReturnDataSettings.JioSalesReturnSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName) && m.StateName.Equals("Outside State"));
                    }

                    if (jioSalesReturnSetting != null)
                    {
                        if (string.IsNullOrWhiteSpace(jioSalesReturnSetting.VoucherType))
                        {
                            var message = "Kindly provide valid [Outside State - Voucher Type] name for tax rate: " + centralTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(jioSalesReturnSetting.SalesLedger))
                        {
                            var message = "Kindly provide valid [Outside State - Sales Ledger] for tax rate: " + centralTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }
                    }
                    else
                    {
                        var message = "Kindly provide valid Outside State Tax Rate: " + centralTaxName;
                        ShowErrorMessage(message, true);
                        return false;
                    }
                }

                // The zero-rate name is removed only on success. After a false return the lists
                // still hold it, but btnNext_Click does not use them after a failed check.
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
                _logger.Error("Exception while validating jio settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Delegates the company match check to UiHelper; an exception is logged and rethrown, so
        /// btnNext_Click's handler shows the generic error.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return UiHelper.IsTallyAndPririRaCompanyMatch();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The company must match and a file must be chosen before anything is saved. Settings are
        /// saved before the file is read, so they stay saved even when the file later fails
        /// validation. The GST ledger check runs first, and because of the &amp;&amp; the settings
        /// rows are checked only if it passes. On success the mapping form is shown modelessly and
        /// this form closes; on failure this form stays open for corrections.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                if (IsTallyAndPririRaCompanyMatch() == false)
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }
                if (string.IsNullOrWhiteSpace(txtJioFile.Text))
                {
                    ShowErrorMessage("Kindly select Jio file.", true);
                    txtJioFile.Focus();
                    return;
                }

                if (SaveJioSalesReturnSettings())
                {
                    // Bundles the lists just rebuilt by SaveJioSalesReturnSettings with the file
                    // path; the same object goes to both checks and to the mapping form.
                    JioSalesReturnDataSettings jioSalesReturnDataSettings = new JioSalesReturnDataSettings()
                    {
                        JioSalesReturnSettingsList = JioSalesReturnSettingsList,
                        JioSalesReturnGstLedgerSettingsList = JioSalesReturnGstLedgerSettingsList,
                        JioFileName = txtJioFile.Text
                    };

                    DataTable jioDataTable = ReadJioFile(jioSalesReturnDataSettings);

                    List<string> localTaxNames = new List<string>();
                    List<string> centralTaxNames = new List<string>();

                    List<int> InvalidLocalTaxRates = new List<int>();
                    List<int> invalidCentralTaxRates = new List<int>();

                    // The four lists start empty and are filled as output parameters.
                    SetLocalAndCentralTaxNames(jioDataTable, localTaxNames, centralTaxNames, InvalidLocalTaxRates, invalidCentralTaxRates);

                    if (ValidateTaxRates(localTaxNames, centralTaxNames, InvalidLocalTaxRates, invalidCentralTaxRates, jioSalesReturnDataSettings) && ValidateJioSalesReturnSettings(localTaxNames, centralTaxNames, jioSalesReturnDataSettings))
                    {
                        if (IsAccountingWithInventory(jioSalesReturnDataSettings))
                        {
                            JioSalesReturnFieldMappingWithInventoryForm jioSalesReturnFieldMappingWithInventoryForm = new JioSalesReturnFieldMappingWithInventoryForm(FileUtility, UiHelper, EntityMetadata, jioSalesReturnDataSettings, jioDataTable);
                            jioSalesReturnFieldMappingWithInventoryForm.Show();
                        }
                        else
                        {
                            JioSalesReturnFieldMappingForm jioSalesReturnFieldMappingForm = new JioSalesReturnFieldMappingForm(FileUtility, UiHelper, EntityMetadata, jioSalesReturnDataSettings, jioDataTable);
                            jioSalesReturnFieldMappingForm.Show();
                        }

                        this.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                var message = "Exception while handling next button click event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Reads both grids back, rejects duplicates, stamps the form-wide choices onto each
        /// settings row and replaces the company's saved settings. It returns false after showing
        /// the first duplicate found; exceptions are logged and rethrown to btnNext_Click.
        /// </summary>
        private bool SaveJioSalesReturnSettings()
        {
            try
            {
                JioSalesReturnGstLedgerSettingsList = ReadJioSalesReturnGstLedgerSettings();
                // Rows with a blank tax rate are ignored, so several of them pass; two rows with
                // the same rate name fail.
                HashSet<string> taxRates = new HashSet<string>();
                foreach (var setting in JioSalesReturnGstLedgerSettingsList)
                {
                    if (string.IsNullOrWhiteSpace(setting.TaxRate) == false)
                    {
                        if (taxRates.Contains(setting.TaxRate) == false)
                        {
                            taxRates.Add(setting.TaxRate);
                        }
                        else
                        {
                            ShowErrorMessage(setting.TaxRate + ":Tax Rate is duplicate. Kindly correct it.", true);
                            return false;
                        }
                    }
                }
                // Records come from the grid view, so rows entered through the grid's add-new row
                // are included.
                RecordsList recordsList = this.dgSettingLayout.View.Records;

                if (recordsList != null)
                {
                    JioSalesReturnSettingsList.Clear();

                    foreach (RecordEntry record in recordsList)
                    {
                        JioSalesReturnSettings jioSalesReturnSettings = record.Data as JioSalesReturnSettings;

                        // Every row receives the same radio choices, which is why load and
                        // IsAccountingWithInventory read only the first row.
                        jioSalesReturnSettings.IsCommonCustomer = rbYesCommonCustomers.Checked;
                        jioSalesReturnSettings.IsAccountingWithInventory = rbYesAccountingWithInventory.Checked;
                        jioSalesReturnSettings.IsCommonSalesLedger = rbCommonSalesLedger.Checked;
                        jioSalesReturnSettings.IsCommonGstLedger = rbCommonGstLedger.Checked;

                        // The same shipping expense ledger name goes on every row; empty combo
                        // text saves an empty name.
                        jioSalesReturnSettings.ShippingExpenseLedgerName = cbExpenseLedgerNames.Text != null ? cbExpenseLedgerNames.Text.ToString() : string.Empty;

                        // In common sales ledger mode the selected ledger overrides each row's
                        // own; with nothing selected, the rows keep what they had.
                        if (rbCommonSalesLedger.Checked && cbSalesLedgerNames.SelectedValue != null)
                        {
                            jioSalesReturnSettings.SalesLedger = cbSalesLedgerNames.SelectedValue.ToString();
                        }

                        JioSalesReturnSettingsList.Add(jioSalesReturnSettings);
                    }

                    // The key joins state and rate with an underscore. The same rate may appear
                    // once under each state but not twice under one state. Rows missing either
                    // part are not checked.
                    HashSet<string> stateNameTaxRate = new HashSet<string>();
                    foreach (var setting in JioSalesReturnSettingsList)
                    {
                        if (string.IsNullOrWhiteSpace(setting.StateName) == false && string.IsNullOrWhiteSpace(setting.TaxRate) == false)
                        {
                            if (stateNameTaxRate.Contains(setting.StateName + "_" + setting.TaxRate) == false)
                            {
                                stateNameTaxRate.Add(setting.StateName + "_" + setting.TaxRate);
                            }
                            else
                            {
                                ShowErrorMessage(setting.StateName + "-" + setting.TaxRate + ":State Name and Tax Rate combination is duplicate. Kindly correct it.", true);
                                return false;
                            }
                        }
                    }
                }


                // In common GST ledger mode the tax rates are blanked before saving, because the
                // single row serves all rates; ValidateTaxRates then reads that row by position.
                if (rbCommonGstLedger.Checked)
                {
                    foreach (var jioSetting in JioSalesReturnGstLedgerSettingsList)
                    {
                        jioSetting.TaxRate = string.Empty;
                    }
                }

                // Delete, then add: the company's saved settings are replaced as a whole rather
                // than merged, and the new rows are recorded with the Windows user name.
                IUIHelper uiHelper = new UIHelper();
                uiHelper.DeleteJioSalesReturnSettings(CompanyId);

                uiHelper.AddJioSalesReturnSetting(CompanyId, JioSalesReturnSettingsList, JioSalesReturnGstLedgerSettingsList, Environment.UserName);

                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving jio setting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Builds a new list holding the Data of each record in the GST grid view, in view order;
        /// an empty view gives an empty list.
        /// </summary>
        private List<JioSalesReturnGstLedgerSettings> ReadJioSalesReturnGstLedgerSettings()
        {

            try
            {
                List<JioSalesReturnGstLedgerSettings> jioSalesReturnGstLedgerSettingsList = new List<JioSalesReturnGstLedgerSettings>();

                RecordsList recordsList = this.dgGstLedgerSetting.View.Records;

                if (recordsList != null)
                {
                    for (int i = 0; i < recordsList.Count; i++)
                    {
                        jioSalesReturnGstLedgerSettingsList.Add(recordsList[i].Data as JioSalesReturnGstLedgerSettings);
                    }
                }

                return jioSalesReturnGstLedgerSettingsList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving jio setting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Shows the CustomerName column only when common customer is Yes. The handler fires on
        /// both check and uncheck, since choosing No unchecks Yes within the same panel.
        /// </summary>
        private void rbYesCommonCustomers_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (dgSettingLayout.Columns != null && dgSettingLayout.Columns["CustomerName"] != null)
                {
                    dgSettingLayout.Columns["CustomerName"].Visible = rbYesCommonCustomers.Checked;
                }
            }
            catch (Exception ex)
            {
                var message = "Exception while handling common customer selection changed event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void btnSelectJioFolder_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog()
                {
                    ShowNewFolderButton = true
                };

                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    txtJioFile.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                var message = "Exception while selecting jio b2b folder. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// FilterIndex is one-based, so the dialog opens on the Excel filter, and "*.xls*" matches
        /// both .xls and .xlsx. Only the chosen path is stored here; the file is read when Next is
        /// clicked.
        /// </summary>
        private void btnSelectJioFile_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog()
                {
                    Title = "Browse Jio  File",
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
                    txtJioFile.Text = openFileDialog.FileName;
                }

            }
            catch (Exception ex)
            {
                var message = "Exception while selecting jio b2b file. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// The common sales ledger combo can be used only while common mode is checked.
        /// </summary>
        private void rbCommonSalesLedger_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;
            }
            catch (Exception ex)
            {
                var message = "Exception while handling common sales ledger check changed event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Loads the company's saved GST ledger rows through a new UIHelper; the result of the call
        /// replaces the empty list created first.
        /// </summary>
        private List<JioSalesReturnGstLedgerSettings> GetJioSalesReturnGstLedgerSettings()
        {
            try
            {
                List<JioSalesReturnGstLedgerSettings> jioSalesReturnGstLedgerSettingsList = new List<JioSalesReturnGstLedgerSettings>();

                IUIHelper utility = new UIHelper();
                jioSalesReturnGstLedgerSettingsList = utility.GetJioSalesReturnGstLedgerSettings(CompanyId);

                return jioSalesReturnGstLedgerSettingsList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting jio gst ledger settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Switching to common GST ledger mode hides TaxRate, copies every grid row into
        /// InMemoryJioSalesReturnGstLedgerSettings and, when there are several rows, binds only the
        /// first. Switching back rebinds that copy, so the rows hidden in common mode return. The
        /// handler fires on both check and uncheck, because checking the % wise button unchecks
        /// this one.
        /// </summary>
        private void rbCommonGstLedger_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (dgGstLedgerSetting.Columns != null && dgGstLedgerSetting.Columns["TaxRate"] != null)
                {
                    dgGstLedgerSetting.Columns["TaxRate"].Visible = !rbCommonGstLedger.Checked;

                    if (rbCommonGstLedger.Checked)
                    {
                        InMemoryJioSalesReturnGstLedgerSettings = ReadJioSalesReturnGstLedgerSettings();

                        // With one row or none, the grid keeps its current source.
                        if (InMemoryJioSalesReturnGstLedgerSettings.Count > 1)
                        {
                            dgGstLedgerSetting.DataSource = new List<JioSalesReturnGstLedgerSettings>() { InMemoryJioSalesReturnGstLedgerSettings.First() };
                        }

                    }
                    else
                    {
                        dgGstLedgerSetting.DataSource = InMemoryJioSalesReturnGstLedgerSettings;
                    }
                }
            }
            catch (Exception ex)
            {
                var message = "Exception while handling common sales ledger check changed event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Removes the selected rows from the GST grid. The change reaches the saved settings only
        /// when Next reads the grid back.
        /// </summary>
        private void btnDeleteGstLedgerSettings_Click(object sender, EventArgs e)
        {
            try
            {
                this.dgGstLedgerSetting.DeleteSelectedRecords();
            }
            catch (Exception ex)
            {
                var message = "Exception while deleting gst ledger setting record. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void cbSalesLedgerNames_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Without a selection, or outside common mode, nothing changes, so sales ledgers
                // chosen per row in % wise mode are not overwritten by the combo.
                if (cbSalesLedgerNames.SelectedValue == null || !rbCommonSalesLedger.Checked)
                {
                    return;
                }

                var salesLedgerValue = cbSalesLedgerNames.SelectedValue.ToString();

                // In common sales ledger mode the chosen ledger is written to every settings row.
                // The grid is then rebound so the new values show.
                foreach (var jioSalesReturnSettings in JioSalesReturnSettingsList)
                {
                    jioSalesReturnSettings.SalesLedger = salesLedgerValue;
                }

                dgSettingLayout.DataSource = JioSalesReturnSettingsList;
                this.dgSettingLayout.Refresh();
            }
            catch (Exception ex)
            {
                var message = "Exception while handling sales ledger selected index changed. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }
    }
}
