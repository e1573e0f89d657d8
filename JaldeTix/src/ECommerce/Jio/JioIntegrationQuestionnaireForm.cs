/*
 * Collects per-company import settings and then reads a chosen CSV or Excel file of sales rows.
 * The settings cover whether customers, sales ledgers and GST ledgers are common or set per tax
 * rate, the shipping expense ledger, and one row per state name and tax-rate name. On load it
 * reads the stored settings for CompanyId through UIHelper, builds default rows from the tax-rate
 * map when none exist, and binds the lists to two Syncfusion grids. On Next it saves the grid
 * contents, reads the file, collects the tax rates used in it, and checks that each rate has GST
 * ledgers and a voucher type and sales ledger. If all checks pass, it opens one of two
 * field-mapping forms, chosen by the inventory flag. Handlers share state through the settings
 * lists and TaxRatesMap, so the order of steps in the Load handler matters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity.ECommerce.Jio;
using Syncfusion.WinForms.DataGrid;
using Utility;

namespace JaldeTix.ECommerce.Jio
{
    /// <summary>
    /// The grids are bound directly to the list objects held in this form's fields. Editing a grid
    /// cell therefore changes those objects in place, and SaveJioSettings reads them back from the
    /// grid views.
    /// </summary>
    public class JioIntegrationQuestionnaireForm : Form
    {
        /// <summary>
        /// Catch blocks throughout the form write the full exception detail here before they
        /// rethrow or show a dialog.
        /// </summary>
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Taken from EntityMetadata in the constructor. It keys every load, delete and add of
        /// settings done through UIHelper.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// Rows of dgSettingLayout, one per state name and tax-rate name pair. With no stored data,
        /// the Load handler builds two rows per tax rate: one "Within State" and one "Outside
        /// State".
        /// </summary>
        public List<JioSettings> JioSettingsList { get; set; } = new List<JioSettings>();
        /// <summary>
        /// Rows of dgGstLedgerSetting. This list is replaced twice: by PopulateGstLedgerGrid with
        /// stored or default rows, and by SaveJioSettings with whatever the grid view holds when
        /// Next is pressed.
        /// </summary>
        public List<JioGstLedgerSettings> JioGstLedgerSettingsList = new List<JioGstLedgerSettings>();
        /// <summary>
        /// Snapshot of the per-rate GST rows. It lets dgGstLedgerSetting show all of them again
        /// after the common GST ledger option is switched off.
        /// </summary>
        public List<JioGstLedgerSettings> InMemoryJioGstLedgerSettings = new List<JioGstLedgerSettings>();
        /// <summary>
        /// Maps a numeric tax rate to its tax-rate name. SetLocalAndCentralTaxNames looks up file
        /// rates by their whole-number value as a decimal key. The names are what the tax-rate
        /// columns and the "Tax - 0%" checks compare against.
        /// </summary>
        Dictionary<decimal, string> TaxRatesMap = new Dictionary<decimal, string>();
        private BusinessEntity.Interface.IEntityMetadata EntityMetadata;
        private global::Utility.Interface.IFileUtility FileUtility;
        private JaldeTix.Helper.Interface.IUIHelper UiHelper;
        /// <summary>
        /// Ledger lists keyed by "TaxLedger", "SalesAndExpenseLedger", "SalesLedger" and
        /// "ExpenseLedgers". Keys missing from EntityMetadata are filled in by
        /// PopulateRequiredLedgers.
        /// </summary>
        private Dictionary<string, List<BusinessEntity.Ledger>> ledgersMap = new Dictionary<string, List<BusinessEntity.Ledger>>();
        /// <summary>
        /// Cached list of sales child voucher types. It is filled at most once per non-empty
        /// result, by PopulateSalesChildVoucherTypes.
        /// </summary>
        List<string> salesChildVoucherTypes = new List<string>();


        /// <summary>
        /// Stores the injected helpers and takes the company id and ledger map from the metadata
        /// before building the controls. The metadata must therefore have Company and Ledgers
        /// available when the form is created.
        /// </summary>
        public JioIntegrationQuestionnaireForm(global::Utility.Interface.IFileUtility fileUtility,JaldeTix.Helper.Interface.IUIHelper uiHelper, BusinessEntity.Interface.IEntityMetadata entityMetadata)
        {
            EntityMetadata = entityMetadata;
            FileUtility = fileUtility;
            UiHelper = uiHelper;
            CompanyId = EntityMetadata.Company.Guid;
            ledgersMap = EntityMetadata.Ledgers;
            InitializeComponent();
        }

        /// <summary>
        /// When showDetailException is false, the user sees only a fixed generic text while the
        /// detailed message goes to the log. Validation failures pass true so the user sees the
        /// specific reason, while unexpected exceptions pass false.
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
                    MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing error message dialog. Exception: "
                    + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Loads the rate-to-name map. It must run before the default rows are built in the Load
        /// handler and before any file rates are matched.
        /// </summary>
        private void SetTaxRatesMap()
        {
            try
            {
                TaxRatesMap = new JaldeTix.Utility.GstRateUtility().GetTaxRatesMap();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting sales types map. Exception: "
                    + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Each of the four ledger lists is queried only when its key is missing. An existing
        /// entry, even an empty list, is kept as is and is not reloaded.
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                BusinessLayer.ILedgerBL ledgerBL = new BusinessLayer.LedgerBL();
                if (!ledgersMap.ContainsKey("TaxLedger"))
                {
                    ledgersMap["TaxLedger"] = ledgerBL.GetAllTaxesLedgers();
                }
                if (!ledgersMap.ContainsKey("SalesAndExpenseLedger"))
                {
                    ledgersMap["SalesAndExpenseLedger"] = ledgerBL.GetAllSalesLedgerNames();
                }
                if (!ledgersMap.ContainsKey("SalesLedger"))
                {
                    ledgersMap["SalesLedger"] = ledgerBL.GetSalesLedgerNames();
                }
                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ledgersMap["ExpenseLedgers"] = ledgerBL.GetAllExpenseLedgers();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating required ledgers. Exception "
                    + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Fills the common sales ledger combo with the names from the "SalesLedger" entry. It gets
        /// an empty list when that key is absent, so the combo always receives a non-null source.
        /// </summary>
        private void PopulateSalesLedger()
        {
            try
            {
                List<string> salesLedgerNames = null;
                if (ledgersMap != null && ledgersMap.ContainsKey("SalesLedger"))
                {
                    salesLedgerNames = ledgersMap["SalesLedger"]
                        .Select(l => l.Name).ToList();
                }
                else
                {
                    salesLedgerNames = new List<string>();
                }
                // Sorted with the default string comparer, so the combo lists names alphabetically
                // whatever order the ledger query returned.
                salesLedgerNames.Sort();
                cbSalesLedgerNames.DataSource = salesLedgerNames;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating sales ledgers. Exception: "
                    + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Same pattern as PopulateSalesLedger, but reads the "ExpenseLedgers" entry into the
        /// shipping expense combo.
        /// </summary>
        private void PopulateShippingExpenseLedger()
        {
            try
            {
                List<string> shippingExpenseLedgers = null;
                if (ledgersMap != null && ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    shippingExpenseLedgers = ledgersMap["ExpenseLedgers"]
                        .Select(l => l.Name).ToList();
                }
                else
                {
                    shippingExpenseLedgers = new List<string>();
                }
                shippingExpenseLedgers.Sort();
                cbExpenseLedgerNames.DataSource = shippingExpenseLedgers;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating shipping expense ledgers. Exception: "
                    + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Queries voucher types only while the cache is null or empty. After a non-empty result,
        /// repeat calls do nothing.
        /// </summary>
        private void PopulateSalesChildVoucherTypes()
        {
            try
            {
                if (salesChildVoucherTypes == null || salesChildVoucherTypes.Count == 0)
                {
                    BusinessLayer.IVoucherTypeBL voucherTypeBL = new BusinessLayer.VoucherTypeBL();
                    salesChildVoucherTypes = voucherTypeBL.GetAllSalesChildVouchers();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating sales child voucher types. Exception "
                    + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Order matters here. The tax map and voucher types come first so the default rows can use
        /// them. The radio buttons are set before the GST grid is built, because
        /// PopulateGstLedgerGrid reads them to decide column visibility and how many default rows
        /// to make. Any exception is logged, reported generically, and closes the form.
        /// </summary>
        private void JioIntegrationQuestionnaireForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Uses a fresh UIHelper rather than the injected UiHelper field, which is only
                // used for the company match check.
                JaldeTix.Helper.Interface.IUIHelper uiHelper = new JaldeTix.Helper.UIHelper();
                JioSettingsList = uiHelper.GetJioSettings(CompanyId);
                SetTaxRatesMap();
                PopulateSalesChildVoucherTypes();
                string defaultSalesChildVoucherType = string.Empty;
                // A default voucher type is filled in only when exactly one sales child voucher
                // type exists. With zero or several, the default rows keep an empty voucher type
                // for the user to pick.
                if(salesChildVoucherTypes != null && salesChildVoucherTypes.Count ==1)
                {
                    defaultSalesChildVoucherType = salesChildVoucherTypes[0];
                }
                // Ledgers are loaded before the two combos are bound, because those combos read
                // from ledgersMap.
                PopulateRequiredLedgers();
                PopulateSalesLedger();
                PopulateShippingExpenseLedger();
                // No stored settings: this branch picks the first-use defaults and builds the
                // default rows.
                if (JioSettingsList == null || !JioSettingsList.Any())
                {
                    // Setting Checked raises the wired CheckedChanged handlers. At this point
                    // neither grid has columns, so their null-column guards make them do nothing.
                    rbYesCommonCustomers.Checked = true;
                    rbYesAccountingWithInventory.Checked = true;
                    rbPctWiseSalesLedger.Checked = true;
                    rbPctWiseGstLedger.Checked = true;
                    // Disabled here because the percentage-wise sales ledger option was just
                    // selected above.
                    cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;
                    // For example, a map with five rates yields five "Within State" rows here and
                    // five "Outside State" rows in the next loop. That makes ten grid rows, each
                    // with the default voucher type.
                    foreach (var taxRate in TaxRatesMap.Values)
                    {
                        BusinessEntity.ECommerce.Jio.JioSettings jioSetting = new BusinessEntity.ECommerce.Jio.JioSettings();
                        jioSetting.TaxRate = taxRate;
                        jioSetting.StateName = "Within State";
                        jioSetting.VoucherType = defaultSalesChildVoucherType;
                        JioSettingsList.Add(jioSetting);
                    }
                    foreach (var taxRate in TaxRatesMap.Values)
                    {
                        BusinessEntity.ECommerce.Jio.JioSettings jioSetting = new BusinessEntity.ECommerce.Jio.JioSettings();
                        jioSetting.TaxRate = taxRate;
                        jioSetting.StateName = "Outside State";
                        jioSetting.VoucherType = defaultSalesChildVoucherType;
                        JioSettingsList.Add(jioSetting);
                    }
                }
                else
                {
                    // Global flags are read from the first row only. SaveJioSettings stamps the
                    // same flag values onto every row, so any row would give the same answer.
                    rbYesCommonCustomers.Checked = JioSettingsList[0].IsCommonCustomer;
                    rbYesAccountingWithInventory.Checked = JioSettingsList[0].IsAccountingWithInventory;
                    // The "No" buttons are set explicitly as the complement of the stored "Yes"
                    // values, so both buttons in each pair reflect the saved state.
                    rbNoCommonCustomers.Checked = !rbYesCommonCustomers.Checked;
                    rbNoAccountingWithInventory.Checked = !rbYesAccountingWithInventory.Checked;
                    rbCommonSalesLedger.Checked = JioSettingsList[0].IsCommonSalesLedger;
                    rbPctWiseSalesLedger.Checked = !JioSettingsList[0].IsCommonSalesLedger;
                    rbCommonGstLedger.Checked = JioSettingsList[0].IsCommonGstLedger;
                    rbPctWiseGstLedger.Checked = !JioSettingsList[0].IsCommonGstLedger;
                    cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;
                    // Only a non-blank stored name overwrites the combo text. If this changes the
                    // combo selection while the common sales ledger option is on, the
                    // SelectedValueChanged handler copies that name onto every settings row.
                    if (!string.IsNullOrWhiteSpace(JioSettingsList[0].SalesLedger))
                    {
                        cbSalesLedgerNames.Text = JioSettingsList[0].SalesLedger;
                    }
                    if (!string.IsNullOrWhiteSpace(JioSettingsList[0].ShippingExpenseLedgerName))
                    {
                        cbExpenseLedgerNames.Text = JioSettingsList[0].ShippingExpenseLedgerName;
                    }
                }
                // Runs after the radio buttons are final, since the default GST rows and the Tax
                // Rate column visibility depend on the common GST ledger choice.
                PopulateGstLedgerGrid();
                // Takes the snapshot now, so toggling the common GST option before any edits can
                // restore the loaded rows.
                InMemoryJioGstLedgerSettings = JioGstLedgerSettingsList;
                PopulateJioSettings();
            }
            catch (Exception ex)
            {
                // The detailed text is logged, but ShowErrorMessage is called without the detail
                // flag, so the user sees only the generic message before the form closes.
                var message = "Exception while loading the jio integration questionnaire Form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
                this.Close();
            }
        }
        /// <summary>
        /// Rebuilds the four GST grid columns and binds the stored GST ledger rows to the grid.
        /// When nothing is stored, it binds default rows made from the non-zero tax rates instead.
        /// The bound list is also kept in JioGstLedgerSettingsList.
        /// </summary>
        private void PopulateGstLedgerGrid()
        {
            try
            {
                // Clearing first means the grid ends up with exactly the four columns added below,
                // even if this method runs again.
                dgGstLedgerSetting.Columns.Clear();

                GridComboBoxColumn taxRateColumn = new GridComboBoxColumn();
                // MappingName ties each column to the property of the same name on
                // JioGstLedgerSettings. Renaming that property would also need the column lookups
                // by "TaxRate" string elsewhere in this form to change.
                taxRateColumn.MappingName = nameof(JioGstLedgerSettings.TaxRate);
                taxRateColumn.HeaderText = "Tax Rate";
                taxRateColumn.ValueMember = "Name";
                taxRateColumn.DisplayMember = "Name";
                taxRateColumn.IDataSourceSelector = new JaldeTix.Helper.TaxRateSelector();
                taxRateColumn.DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown;
                taxRateColumn.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                dgGstLedgerSetting.Columns.Add(taxRateColumn);

                GridComboBoxColumn sgstLedgerColumn = new GridComboBoxColumn();
                sgstLedgerColumn.MappingName = nameof(JioGstLedgerSettings.SGST);
                sgstLedgerColumn.HeaderText = "SGST";
                sgstLedgerColumn.ValueMember = "Name";
                sgstLedgerColumn.DisplayMember = "Name";
                sgstLedgerColumn.IDataSourceSelector = new JaldeTix.Helper.TaxLedgerSelector();
                sgstLedgerColumn.DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown;
                sgstLedgerColumn.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                dgGstLedgerSetting.Columns.Add(sgstLedgerColumn);

                GridComboBoxColumn cgstLedgerColumn = new GridComboBoxColumn();
                cgstLedgerColumn.MappingName = nameof(JioGstLedgerSettings.CGST);
                cgstLedgerColumn.HeaderText = "CGST";
                cgstLedgerColumn.ValueMember = "Name";
                cgstLedgerColumn.DisplayMember = "Name";
                cgstLedgerColumn.IDataSourceSelector = new JaldeTix.Helper.TaxLedgerSelector();
                cgstLedgerColumn.DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown;
                cgstLedgerColumn.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                dgGstLedgerSetting.Columns.Add(cgstLedgerColumn);

                GridComboBoxColumn igstLedgerColumn = new GridComboBoxColumn();
                igstLedgerColumn.MappingName = nameof(JioGstLedgerSettings.IGST);
                igstLedgerColumn.HeaderText = "IGST";
                igstLedgerColumn.ValueMember = "Name";
                igstLedgerColumn.DisplayMember = "Name";
                igstLedgerColumn.IDataSourceSelector = new JaldeTix.Helper.TaxLedgerSelector();
                igstLedgerColumn.DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown;
                igstLedgerColumn.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                dgGstLedgerSetting.Columns.Add(igstLedgerColumn);

                // The Tax Rate column is shown only in percentage-wise mode. In common mode a
                // single row serves every rate, so there is no rate to choose.
                if (dgGstLedgerSetting.Columns != null && dgGstLedgerSetting.Columns[nameof(JioGstLedgerSettings.TaxRate)] != null)
                {
                    dgGstLedgerSetting.Columns[nameof(JioGstLedgerSettings.TaxRate)].Visible = rbPctWiseGstLedger.Checked;
                }

                dgGstLedgerSetting.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;
                List<JioGstLedgerSettings> jioGstLedgerSettingsList = GetJioGstLedgerSettings();
                // The helper may return null or an empty list; either case falls through to
                // building defaults.
                if (jioGstLedgerSettingsList == null || !jioGstLedgerSettingsList.Any())
                {
                    foreach (var taxRate in TaxRatesMap.Values)
                    {
                        // The zero rate gets no GST ledger row. ValidateTaxRates never asks for
                        // one, because SetLocalAndCentralTaxNames drops zero rates.
                        if (!taxRate.Equals("Tax - 0%"))
                        {
                            BusinessEntity.ECommerce.Jio.JioGstLedgerSettings jioGstLedgerSetting = new BusinessEntity.ECommerce.Jio.JioGstLedgerSettings();
                            jioGstLedgerSetting.TaxRate = taxRate;
                            jioGstLedgerSettingsList.Add(jioGstLedgerSetting);
                            // In common mode only the first non-zero rate produces a row. For
                            // example, with rates 0, 5, 12 and 18 the grid gets one row for 5
                            // instead of three rows.
                            if (rbCommonGstLedger.Checked)
                            {
                                break;
                            }
                        }
                    }
                }
                JioGstLedgerSettingsList = jioGstLedgerSettingsList;
                dgGstLedgerSetting.DataSource = jioGstLedgerSettingsList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating gst ledger grid. Exception: "
                    + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Adds the five columns of the settings grid and binds JioSettingsList to it. Columns are
        /// added without clearing, so calling this a second time would add a second set.
        /// </summary>
        private void PopulateJioSettings()
        {
            try
            {
                GridComboBoxColumn stateNameColumn = new GridComboBoxColumn();
                stateNameColumn.MappingName = nameof(JioSettings.StateName);
                stateNameColumn.HeaderText = "States";
                stateNameColumn.ValueMember = "StateName";
                stateNameColumn.DisplayMember = "StateName";
                stateNameColumn.IDataSourceSelector = new JaldeTix.Helper.StateSelector();
                stateNameColumn.DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown;
                stateNameColumn.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                dgSettingLayout.Columns.Add(stateNameColumn);
                GridComboBoxColumn taxRateColumn = new GridComboBoxColumn();
                taxRateColumn.MappingName = nameof(JioSettings.TaxRate);
                taxRateColumn.HeaderText = "Tax Rate";
                taxRateColumn.ValueMember = "Name";
                taxRateColumn.DisplayMember = "Name";
                taxRateColumn.IDataSourceSelector = new JaldeTix.Helper.TaxWithZeroRateSelector();
                taxRateColumn.DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown;
                taxRateColumn.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                dgSettingLayout.Columns.Add(taxRateColumn);
                GridComboBoxColumn voucherTypeColumn = new GridComboBoxColumn();
                voucherTypeColumn.MappingName = nameof(JioSettings.VoucherType);
                voucherTypeColumn.HeaderText = "Voucher Type";
                voucherTypeColumn.ValueMember = nameof(JioSettings.VoucherType);
                voucherTypeColumn.DisplayMember = nameof(JioSettings.VoucherType);
                voucherTypeColumn.IDataSourceSelector = new JaldeTix.Helper.SalesVoucherTypeSelector();
                voucherTypeColumn.DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown;
                voucherTypeColumn.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                dgSettingLayout.Columns.Add(voucherTypeColumn);
                GridTextColumn customerColumn = new GridTextColumn();
                customerColumn.MappingName = nameof(JioSettings.CustomerName);
                customerColumn.HeaderText = "CustomerName";
                dgSettingLayout.Columns.Add(customerColumn);
                GridComboBoxColumn salesLedgerColumn = new GridComboBoxColumn();
                salesLedgerColumn.MappingName = nameof(JioSettings.SalesLedger);
                salesLedgerColumn.HeaderText = "Sales Ledger";
                salesLedgerColumn.ValueMember = "Name";
                salesLedgerColumn.DisplayMember = "Name";
                salesLedgerColumn.IDataSourceSelector = new JaldeTix.Helper.SalesLedgerSelector();
                salesLedgerColumn.DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown;
                salesLedgerColumn.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                dgSettingLayout.Columns.Add(salesLedgerColumn);
                // The customer name column is visible only when the common customer option is
                // "Yes". rbYesCommonCustomers_CheckedChanged keeps it in step with later changes.
                if (dgSettingLayout.Columns != null && dgSettingLayout.Columns[nameof(JioSettings.CustomerName)] != null)
                {
                    dgSettingLayout.Columns[nameof(JioSettings.CustomerName)].Visible = rbYesCommonCustomers.Checked;
                }
                dgSettingLayout.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;
                // Binds the list itself, so grid edits change the JioSettings objects in
                // JioSettingsList.
                dgSettingLayout.DataSource = JioSettingsList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating jio settings. Exception: "
                    + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Closing is the only step here; any exception from it is logged and reported generically.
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
        /// Returns true only when the settings have at least one row and the first row's
        /// IsAccountingWithInventory is set. Null settings, a null list and an empty list all give
        /// false.
        /// </summary>
        bool IsAccountingWithInventory(JioDataSettings jioSettings)
        {
            try
            {
                if (jioSettings != null && jioSettings.JioSettingsList != null && jioSettings.JioSettingsList.Any() && jioSettings.JioSettingsList[0].IsAccountingWithInventory)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while checking is accounting with inventory. Exception: "
                    + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Chooses the reader by file extension, compared case-insensitively. Excel files yield the
        /// first table of the returned data set, while CSV files go through CsvDataHelper.
        /// </summary>
        DataTable ReadJioFile(BusinessEntity.ECommerce.Jio.JioDataSettings jioSettings)
        {
            try
            {
                string extension = System.IO.Path.GetExtension(jioSettings.JioFileName);
                if (string.IsNullOrWhiteSpace(extension))
                {
                    _logger.Info("File has invalid extension.");
                }
                DataTable jioData = null;
                // Any extension other than .xls, .xlsx or .csv matches no case, so the method
                // returns null.
                switch (extension.ToUpper())
                {
                    case ".XLS":
                    case ".XLSX":
                        jioData = new ExcelDataUtility.ExcelDataHelper().ReadExcelDataV1(jioSettings.JioFileName, true).Tables[0];

                        break;
                    case ".CSV":
                        jioData = new ExcelDataUtility.CsvDataHelper().ReadExcelData(jioSettings.JioFileName);
                        break;
                }
                return jioData;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while reasing jio  data file. Exception: "
                    + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Collects the distinct tax rates used in the file and turns them into tax-rate names.
        /// Results go into the four caller-supplied lists. A local rate is the SGST rate doubled,
        /// and a central rate is the IGST rate. Rates missing from TaxRatesMap go to the invalid
        /// lists, and zero rates are dropped.
        /// </summary>
        private void SetLocalAndCentralTaxNames(DataTable jioDataTable, List<string> localTaxNames,
            List<string> centralTaxNames, List<int> InvalidLocalTaxRates, List<int> invalidCentralTaxRates)
        {
            try
            {
                HashSet<int> localTaxRates = new HashSet<int> { };
                HashSet<int> CentralTaxRates = new HashSet<int> { };
                foreach (DataRow jioRecord in jioDataTable.Rows)
                {
                    // The file must contain columns with exactly these two header texts. Otherwise
                    // the DataRow indexer throws and the caller reports the error.
                    string sgstRateValue = jioRecord["SGST Rate (or UTGST as applicable)"].ToString();
                    string igstRateValue = jioRecord["IGST Rate"].ToString();
                    if (!string.IsNullOrWhiteSpace(sgstRateValue))
                    {
                        // Doubling the SGST share gives the combined local rate used as the map
                        // key. For example, SGST 9 becomes 18 and SGST 2.5 becomes 5. The int cast
                        // truncates, so SGST 0.125 gives 0.25 and then 0, which is skipped below.
                        localTaxRates.Add((int)(Convert.ToDouble(sgstRateValue) * 2));
                    }
                    if (!string.IsNullOrWhiteSpace(igstRateValue))
                    {
                        // IGST already carries the full rate, so it is only truncated. For
                        // example, 18.0 gives 18.
                        CentralTaxRates.Add((int)Convert.ToDouble(igstRateValue));
                    }
                }
                foreach (var localTaxRate in localTaxRates)
                {
                    // Zero rates are skipped here. ValidateJioSettings adds the zero-rate name
                    // itself so that zero-rate rows are still checked.
                    if (localTaxRate != 0)
                    {
                        // The HashSet means each distinct rate is looked up once. A file with a
                        // thousand 18% rows adds a single name or a single invalid entry.
                        if (!TaxRatesMap.ContainsKey(Convert.ToDecimal(localTaxRate)))
                        {
                            InvalidLocalTaxRates.Add(localTaxRate);
                        }
                        else
                        {
                            localTaxNames.Add(TaxRatesMap[Convert.ToDecimal(localTaxRate)]);
                        }
                    }
                }
                foreach (var centralTaxRate in CentralTaxRates)
                {
                    if (centralTaxRate != 0)
                    {
                        if (!TaxRatesMap.ContainsKey(Convert.ToDecimal(centralTaxRate)))
                        {
                            invalidCentralTaxRates.Add(centralTaxRate);
                        }
                        else
                        {
                            centralTaxNames.Add(TaxRatesMap[Convert.ToDecimal(centralTaxRate)]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting local and central tax rates. Exception: "
                    + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Stops at the first problem, shows a detailed message, and returns false. It first
        /// rejects any rate missing from the tax map. It then requires SGST and CGST ledgers for
        /// every local rate and an IGST ledger for every central rate. Returns true only when all
        /// checks pass.
        /// </summary>
        bool ValidateTaxRates(List<string> localTaxNames, List<string> centralTaxNames,
            List<int> invalidLocalTaxRates, List<int> invalidCentralTaxRates,
            BusinessEntity.ECommerce.Jio.JioDataSettings jioSettings)
        {
            try
            {
                // Unknown rates are reported before any ledger checks. For example, invalid local
                // rates 7 and 11 produce the text "...for rates: 7,11".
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
                foreach (var localTaxName in localTaxNames)
                {
                    BusinessEntity.ECommerce.Jio.JioGstLedgerSettings jioGstLedgerSetting = null;
                    // In common mode the first GST row serves every rate, since SaveJioSettings
                    // has blanked its tax rate and there is nothing to match by name.
                    if (rbCommonGstLedger.Checked)
                    {
                        jioGstLedgerSetting = jioSettings.JioGstLedgerSettingsList[0];
                    }
                    else
                    if (jioSettings != null && jioSettings.JioGstLedgerSettingsList != null &&
                        jioSettings.JioGstLedgerSettingsList.Any())
                    {
                        // In percentage-wise mode the row must carry exactly the same tax-rate
                        // name. No match leads to the "CGST/SGST" message below.
                        jioGstLedgerSetting = jioSettings.JioGstLedgerSettingsList.
                            FirstOrDefault(m => m.TaxRate.Equals(localTaxName));
                    }
                    if (jioGstLedgerSetting != null)
                    {
                        // SGST is checked before CGST, so a row missing both reports only SGST.
                        if (string.IsNullOrWhiteSpace(jioGstLedgerSetting.SGST))
                        {
                            string message = "Kindly provide valid SGST Rates for tax rate: " + localTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }
                        else if (string.IsNullOrWhiteSpace(jioGstLedgerSetting.CGST))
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
                // Central rates need only the IGST ledger. The lookup rules are the same as for
                // local rates.
                foreach (var centralTaxName in centralTaxNames)
                {
                    BusinessEntity.ECommerce.Jio.JioGstLedgerSettings jioGstLedgerSetting = null;
                    if (rbCommonGstLedger.Checked)
                    {
                        jioGstLedgerSetting = jioSettings.JioGstLedgerSettingsList[0];
                    }
                    else
                    if (jioSettings != null && jioSettings.JioGstLedgerSettingsList != null &&
                        jioSettings.JioGstLedgerSettingsList.Any())
                    {
                        jioGstLedgerSetting = jioSettings.JioGstLedgerSettingsList.
                            FirstOrDefault(m => m.TaxRate.Equals(centralTaxName));
                    }
                    if (jioGstLedgerSetting != null)
                    {
                        if (string.IsNullOrWhiteSpace(jioGstLedgerSetting.IGST))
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
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validating tax rates. Exception: "
                    + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Requires, for every local rate name plus the zero rate, a "Within State" settings row
        /// with a voucher type and a sales ledger. It requires the same for central rate names with
        /// "Outside State". It stops at the first gap and returns false after a detailed message.
        /// </summary>
        bool ValidateJioSettings(List<string> localTaxNames, List<string> centralTaxNames, BusinessEntity.ECommerce.Jio.JioDataSettings jioDataSettings)
        {
            try
            {
                // The zero rate is added so that zero-rate rows must be fully set up even though
                // SetLocalAndCentralTaxNames never lists it.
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
                    BusinessEntity.ECommerce.Jio.JioSettings jioSetting = null;
                    if (jioDataSettings != null && jioDataSettings.JioSettingsList != null &&
                        jioDataSettings.JioSettingsList.Any())
                    {
                        // Matches on both tax-rate name and the exact state text. A row for the
                        // same rate with a different state name does not count.
                        jioSetting = jioDataSettings.JioSettingsList.
                            FirstOrDefault(m => m.TaxRate.Equals(localTaxName) && m.StateName.Equals("Within State"));
                    }
                    if (jioSetting != null)
                    {
                        if (string.IsNullOrWhiteSpace(jioSetting.VoucherType))
                        {
                            string message = "Kindly provide valid [Within State -  Voucher Type] name for tax rate: " + localTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }
                        else if (string.IsNullOrWhiteSpace(jioSetting.SalesLedger))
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
                foreach (var centralTaxName in centralTaxNames)
                {
                    BusinessEntity.ECommerce.Jio.JioSettings jioSetting = null;
                    if (jioDataSettings != null && jioDataSettings.JioSettingsList != null &&
                        jioDataSettings.JioSettingsList.Any())
                    {
                        jioSetting = jioDataSettings.JioSettingsList.
                            FirstOrDefault(m => m.TaxRate.Equals(centralTaxName) && m.StateName.Equals("Outside State"));
                    }
                    if (jioSetting != null)
                    {
                        if (string.IsNullOrWhiteSpace(jioSetting.VoucherType))
                        {
                            string message = "Kindly provide valid [Outside State - Voucher Type] name for tax rate: " + centralTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }
                        else if (string.IsNullOrWhiteSpace(jioSetting.SalesLedger))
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
                // Takes the added zero-rate name back out on success, so the caller's lists hold
                // only the rates found in the file.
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
                _logger.Error("Exception while validating jio settings. Exception: "
                    + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Uses the injected UiHelper. A false result blocks Next before anything is saved.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return UiHelper.IsTallyAndPririRaCompanyMatch();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: "
                    + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Flow: company check, file path check, save settings, read the file, validate rates and
        /// settings, then open the mapping form. Each failed step shows a message and leaves this
        /// form open; only full success closes it.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                // Checked first, so nothing is saved when the companies do not match.
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }
                // Only blankness is checked here. Whether the file exists and has a known
                // extension is left to ReadJioFile.
                if (string.IsNullOrWhiteSpace(txtJioFile.Text))
                {
                    ShowErrorMessage("Kindly select Jio file.", true);
                    txtJioFile.Focus();
                    return;
                }
                // Settings are saved before the file is read and validated. A later validation
                // failure therefore leaves the newly saved settings stored.
                bool status = SaveJioSettings();
                if (status)
                {
                    // The new object holds the same list instances as this form, not copies. The
                    // mapping forms receive exactly the rows that were just saved.
                    BusinessEntity.ECommerce.Jio.JioDataSettings jioSettings = new BusinessEntity.ECommerce.Jio.JioDataSettings()
                    {
                        JioSettingsList = JioSettingsList,
                        JioGstLedgerSettingsList = JioGstLedgerSettingsList,
                        JioFileName = txtJioFile.Text
                    };
                    DataTable jioDataTable = ReadJioFile(jioSettings);
                    List<string> localTaxNames = new List<string>();
                    List<string> centralTaxNames = new List<string>();
                    List<int> invalidLocalTaxRates = new List<int>();
                    List<int> invalidCentralTaxRates = new List<int>();
                    // Fills the four empty lists in place; ValidateTaxRates and
                    // ValidateJioSettings then read them.
                    SetLocalAndCentralTaxNames(jioDataTable, localTaxNames, centralTaxNames, invalidLocalTaxRates, invalidCentralTaxRates);
                    // The && short-circuits, so settings rows are checked only after every file
                    // rate has its GST ledgers.
                    if (ValidateTaxRates(localTaxNames, centralTaxNames, invalidLocalTaxRates, invalidCentralTaxRates, jioSettings)
                        && ValidateJioSettings(localTaxNames, centralTaxNames, jioSettings))
                    {
                        // The first settings row's inventory flag decides which mapping form
                        // opens; both forms receive the same settings and file table.
                        if (IsAccountingWithInventory(jioSettings))
                        {
                            JioFieldMappingWithInventoryForm jioFieldMappingWithInventoryForm = new JioFieldMappingWithInventoryForm(FileUtility, UiHelper, EntityMetadata, jioSettings, jioDataTable);
                            jioFieldMappingWithInventoryForm.Show();
                        }
                        else
                        {
                            JioFieldMappingForm jioFieldMappingForm = new JioFieldMappingForm(FileUtility, UiHelper, EntityMetadata, jioSettings, jioDataTable);
                            jioFieldMappingForm.Show();
                        }
                        // Closes this form only after the mapping form is shown.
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
        /// Reads both grids back into the lists and rejects duplicate GST tax rates and duplicate
        /// state and tax-rate pairs. It stamps the global radio and combo choices onto every
        /// settings row, then replaces the company's stored settings. Returns false after a
        /// detailed message on a duplicate, and true once saved.
        /// </summary>
        private bool SaveJioSettings()
        {
            try
            {
                // Taken from the grid view, so rows added through the grid's new row or removed
                // with Delete are reflected here.
                JioGstLedgerSettingsList = ReadJioGstLedgerSettings();
                HashSet<string> taxRates = new HashSet<string>();
                // Blank tax rates are ignored in the duplicate check. In common mode, several
                // blank rows do not conflict.
                foreach (var JioGstLedgerSettings in JioGstLedgerSettingsList)
                {
                    if (!string.IsNullOrWhiteSpace(JioGstLedgerSettings.TaxRate))
                    {
                        if (!taxRates.Contains(JioGstLedgerSettings.TaxRate))
                        {
                            taxRates.Add(JioGstLedgerSettings.TaxRate);
                        }
                        else
                        {
                            ShowErrorMessage(JioGstLedgerSettings.TaxRate + ":Tax Rate is duplicate. Kindly correct it.", true);
                            return false;
                        }
                    }
                }
                // View records are read rather than the bound list, because they include rows the
                // user added in the grid.
                var records = dgSettingLayout.View.Records;
                if (records != null)
                {
                    JioSettingsList.Clear();
                    foreach (Syncfusion.Data.RecordEntry record in records)
                    {
                        BusinessEntity.ECommerce.Jio.JioSettings jioSetting = record.Data as BusinessEntity.ECommerce.Jio.JioSettings;
                        // Every row gets the same global flag values. This is why the Load handler
                        // can restore the flags from the first row alone.
                        jioSetting.IsCommonCustomer = rbYesCommonCustomers.Checked;
                        jioSetting.IsAccountingWithInventory = rbYesAccountingWithInventory.Checked;
                        jioSetting.IsCommonSalesLedger = rbCommonSalesLedger.Checked;
                        jioSetting.IsCommonGstLedger = rbCommonGstLedger.Checked;
                        // The shipping expense ledger is the combo text, so a typed name not in
                        // the list is saved as typed.
                        jioSetting.ShippingExpenseLedgerName = cbExpenseLedgerNames.Text != null ? cbExpenseLedgerNames.Text.ToString() : string.Empty;
                        // In common sales ledger mode the combo choice overrides each row's sales
                        // ledger. In percentage-wise mode, each row keeps the value chosen in the
                        // grid.
                        if (rbCommonSalesLedger.Checked && cbSalesLedgerNames.SelectedValue != null)
                        {
                            jioSetting.SalesLedger = cbSalesLedgerNames.SelectedValue.ToString();
                        }
                        JioSettingsList.Add(jioSetting);
                    }
                    // Pairs are joined with an underscore as a key. For example, "Within State"
                    // with a tax-rate name T gives "Within State_T". A second row with the same
                    // key is rejected.
                    HashSet<string> stateTaxRates = new HashSet<string>();
                    foreach (var jioSetting in JioSettingsList)
                    {
                        if (!string.IsNullOrWhiteSpace(jioSetting.StateName) && !string.IsNullOrWhiteSpace(jioSetting.TaxRate))
                        {
                            if (!stateTaxRates.Contains(jioSetting.StateName + "_" + jioSetting.TaxRate))
                            {
                                stateTaxRates.Add(jioSetting.StateName + "_" + jioSetting.TaxRate);
                            }
                            else
                            {
                                ShowErrorMessage(jioSetting.StateName + "-" + jioSetting.TaxRate + ":State Name and Tax Rate combination is duplicate. Kindly correct it.", true);
                                return false;
                            }
                        }
                    }
                }
                // In common mode the GST rows are saved with a blank tax rate. That blank rate is
                // why ValidateTaxRates uses the first row instead of matching by name.
                if (rbCommonGstLedger.Checked)
                {
                    foreach (var jioGstLedgerSetting in JioGstLedgerSettingsList)
                    {
                        jioGstLedgerSetting.TaxRate = string.Empty;
                    }
                }
                JaldeTix.Helper.UIHelper uiHelper = new JaldeTix.Helper.UIHelper();
                // All stored settings for the company are deleted and then re-added from the
                // current lists, so the saved set always matches what is on screen.
                uiHelper.DeleteJioSettings(CompanyId);
                uiHelper.AddJioSetting(CompanyId, JioSettingsList, JioGstLedgerSettingsList, Environment.UserName);
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving jio setting. Exception: "
                    + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Copies the GST grid view's current rows, in view order, into a new list of the same
        /// objects. An empty grid gives an empty list, not null.
        /// </summary>
        private List<JioGstLedgerSettings> ReadJioGstLedgerSettings()
        {
            try
            {
                List<JioGstLedgerSettings> jioGstLedgerSettingsList = new List<JioGstLedgerSettings>();
                var records = dgGstLedgerSetting.View.Records;
                if (records != null)
                {
                    for (int i = 0; i < records.Count; i++)
                    {
                        jioGstLedgerSettingsList.Add(records[i].Data as JioGstLedgerSettings);
                    }
                }
                return jioGstLedgerSettingsList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving jio setting. Exception: "
                    + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Shows or hides the customer name column as the common customer "Yes" option changes. The
        /// guard keeps it silent until PopulateJioSettings has added the columns.
        /// </summary>
        private void rbYesCommonCustomers_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (dgSettingLayout.Columns != null && dgSettingLayout.Columns[nameof(BusinessEntity.ECommerce.Jio.JioSettings.CustomerName)] != null)
                {
                    dgSettingLayout.Columns[nameof(BusinessEntity.ECommerce.Jio.JioSettings.CustomerName)].Visible = rbYesCommonCustomers.Checked;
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
                FolderBrowserDialog fbdPath = new System.Windows.Forms.FolderBrowserDialog()
                {
                    ShowNewFolderButton = true

                };
                if (fbdPath.ShowDialog() == DialogResult.OK)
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
        /// FilterIndex is 1-based, so 2 preselects the Excel filter, whose "*.xls*" pattern matches
        /// both .xls and .xlsx. Only a confirmed choice replaces the path text.
        /// </summary>
        private void btnSelectJioFile_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog fileOpenDialog = new OpenFileDialog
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
                var result = fileOpenDialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    txtJioFile.Text = fileOpenDialog.FileName;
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
        /// CheckedChanged fires on both check and uncheck, so the sales ledger combo stays enabled
        /// only while the common sales ledger option is selected.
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
        /// Returns the helper's result directly. That result may be null, which
        /// PopulateGstLedgerGrid treats the same as empty.
        /// </summary>
        private List<JioGstLedgerSettings> GetJioGstLedgerSettings()
        {
            try
            {
                List<JioGstLedgerSettings> jioGstLedgerSettingsList = new List<JioGstLedgerSettings>();
                JaldeTix.Helper.UIHelper uIHelper = new JaldeTix.Helper.UIHelper();
                jioGstLedgerSettingsList = uIHelper.GetJioGstLedgerSettings(CompanyId);
                return jioGstLedgerSettingsList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting jio gst ledger settings. Exception: "
                    + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fires on both check and uncheck of the common GST option. It hides or shows the Tax Rate
        /// column and swaps the grid source between a one-row list and the full snapshot. It does
        /// nothing until PopulateGstLedgerGrid has created the columns.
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
                        // Snapshots the grid's current rows before narrowing the view, so edits
                        // made in percentage-wise mode survive the switch.
                        InMemoryJioGstLedgerSettings = ReadJioGstLedgerSettings();
                        // For example, with four rows the grid switches to a new list holding only
                        // the first row object. With one row the source is left as it is.
                        if(InMemoryJioGstLedgerSettings.Count > 1)
                        {
                            // The single shown row is the same object as the first snapshot entry.
                            // Edits made to it in common mode therefore remain when the full
                            // snapshot is restored.
                            dgGstLedgerSetting.DataSource = new List<JioGstLedgerSettings>() { InMemoryJioGstLedgerSettings.First() };
                        }
                    }
                    else
                    {
                        // Restores the full per-rate rows from the snapshot taken when common mode
                        // was switched on, or from the load-time list.
                        dgGstLedgerSetting.DataSource = InMemoryJioGstLedgerSettings;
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
        /// Removes the selected rows from the GST grid, which allows deleting. The removal is
        /// stored only when Next runs SaveJioSettings.
        /// </summary>
        private void btnDeleteGstLedgerSettings_Click(object sender, EventArgs e)
        {
            try
            {
                dgGstLedgerSetting.DeleteSelectedRecords();
            }
            catch (Exception ex)
            {
                var message = "Exception while deleting gst ledger setting record. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// In common sales ledger mode, copies the chosen name onto every settings row, then
        /// rebinds and refreshes the grid to show it. For example, choosing ledger L sets
        /// SalesLedger to L on all ten default rows. It is ignored in percentage-wise mode or when
        /// nothing is selected.
        /// </summary>
        private void cbSalesLedgerNames_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!rbCommonSalesLedger.Checked || cbSalesLedgerNames.SelectedValue == null)
                {
                    return;
                }
                string salesLedgerName = cbSalesLedgerNames.SelectedValue.ToString();
                foreach (var jioSetting in JioSettingsList)
                {
                    jioSetting.SalesLedger = salesLedgerName;
                }
                dgSettingLayout.DataSource = JioSettingsList;
                dgSettingLayout.Refresh();
            }
            catch (Exception ex)
            {
                var message = "Exception while handling sales ledger selected index changed. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Container for designer components; Dispose releases it only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblCommonCustomer;
        private System.Windows.Forms.Label lblAccountingWithInventory;
        private System.Windows.Forms.Label lblDefaultMasterSetting;
        private System.Windows.Forms.RadioButton rbYesCommonCustomers;
        private System.Windows.Forms.RadioButton rbNoCommonCustomers;
        private System.Windows.Forms.Panel panelCommonCustomer;
        private System.Windows.Forms.Panel panelAccoutingWithInventory;
        private System.Windows.Forms.RadioButton rbYesAccountingWithInventory;
        private System.Windows.Forms.RadioButton rbNoAccountingWithInventory;
        private Syncfusion.WinForms.DataGrid.SfDataGrid dgSettingLayout;
        private Syncfusion.WinForms.Controls.SfButton btnNext;
        private Syncfusion.WinForms.Controls.SfButton btnClose;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtJioFile;
        private System.Windows.Forms.Button btnSelectJioFile;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rbCommonSalesLedger;
        private System.Windows.Forms.RadioButton rbPctWiseSalesLedger;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rbCommonGstLedger;
        private System.Windows.Forms.RadioButton rbPctWiseGstLedger;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Common sales ledger picker. It is enabled only while rbCommonSalesLedger is checked, and
        /// its choice is copied onto every settings row.
        /// </summary>
        private Syncfusion.WinForms.ListView.SfComboBox cbSalesLedgerNames;
        private Syncfusion.WinForms.DataGrid.SfDataGrid dgGstLedgerSetting;
        private System.Windows.Forms.Label label4;
        private Syncfusion.WinForms.Controls.SfButton btnDeleteGstLedgerSettings;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// Shipping expense ledger picker. Its text is stored on every settings row by
        /// SaveJioSettings.
        /// </summary>
        private Syncfusion.WinForms.ListView.SfComboBox cbExpenseLedgerNames;

        /// <summary>
        /// Disposes designer components only on an explicit dispose, then lets the base form
        /// release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and wires the handlers for Load, Next, Close, file
        /// browse, GST row delete, and the three option changes. Each Yes/No or
        /// common/percentage-wise pair shares its own panel, so WinForms keeps the pair mutually
        /// exclusive. Both grids have AutoGenerateColumns off, so their columns come only from
        /// PopulateGstLedgerGrid and PopulateJioSettings.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JioIntegrationQuestionnaireForm));
            this.lblCommonCustomer = new System.Windows.Forms.Label();
            this.lblAccountingWithInventory = new System.Windows.Forms.Label();
            this.lblDefaultMasterSetting = new System.Windows.Forms.Label();
            this.rbYesCommonCustomers = new System.Windows.Forms.RadioButton();
            this.rbNoCommonCustomers = new System.Windows.Forms.RadioButton();
            this.panelCommonCustomer = new System.Windows.Forms.Panel();
            this.panelAccoutingWithInventory = new System.Windows.Forms.Panel();
            this.rbYesAccountingWithInventory = new System.Windows.Forms.RadioButton();
            this.rbNoAccountingWithInventory = new System.Windows.Forms.RadioButton();
            this.dgSettingLayout = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            this.btnNext = new Syncfusion.WinForms.Controls.SfButton();
            this.btnClose = new Syncfusion.WinForms.Controls.SfButton();
            this.label1 = new System.Windows.Forms.Label();
            this.txtJioFile = new System.Windows.Forms.TextBox();
            this.btnSelectJioFile = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rbCommonSalesLedger = new System.Windows.Forms.RadioButton();
            this.rbPctWiseSalesLedger = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbCommonGstLedger = new System.Windows.Forms.RadioButton();
            this.rbPctWiseGstLedger = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.cbSalesLedgerNames = new Syncfusion.WinForms.ListView.SfComboBox();
            this.dgGstLedgerSetting = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            this.label4 = new System.Windows.Forms.Label();
            this.btnDeleteGstLedgerSettings = new Syncfusion.WinForms.Controls.SfButton();
            this.label5 = new System.Windows.Forms.Label();
            this.cbExpenseLedgerNames = new Syncfusion.WinForms.ListView.SfComboBox();
            this.panelCommonCustomer.SuspendLayout();
            this.panelAccoutingWithInventory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgSettingLayout)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbSalesLedgerNames)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgGstLedgerSetting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbExpenseLedgerNames)).BeginInit();
            this.SuspendLayout();
            // 
            // lblCommonCustomer
            // 
            this.lblCommonCustomer.AutoSize = true;
            this.lblCommonCustomer.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCommonCustomer.ForeColor = System.Drawing.Color.Blue;
            this.lblCommonCustomer.Location = new System.Drawing.Point(26, 56);
            this.lblCommonCustomer.Name = "lblCommonCustomer";
            this.lblCommonCustomer.Size = new System.Drawing.Size(255, 17);
            this.lblCommonCustomer.TabIndex = 0;
            this.lblCommonCustomer.Text = "Common Customer for all transactions?";
            // 
            // lblAccountingWithInventory
            // 
            this.lblAccountingWithInventory.AutoSize = true;
            this.lblAccountingWithInventory.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAccountingWithInventory.ForeColor = System.Drawing.Color.Blue;
            this.lblAccountingWithInventory.Location = new System.Drawing.Point(457, 54);
            this.lblAccountingWithInventory.Name = "lblAccountingWithInventory";
            this.lblAccountingWithInventory.Size = new System.Drawing.Size(176, 17);
            this.lblAccountingWithInventory.TabIndex = 1;
            this.lblAccountingWithInventory.Text = "Accounting with Inventory?";
            // 
            // lblDefaultMasterSetting
            // 
            this.lblDefaultMasterSetting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lblDefaultMasterSetting.AutoSize = true;
            this.lblDefaultMasterSetting.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDefaultMasterSetting.ForeColor = System.Drawing.Color.Blue;
            this.lblDefaultMasterSetting.Location = new System.Drawing.Point(26, 425);
            this.lblDefaultMasterSetting.Name = "lblDefaultMasterSetting";
            this.lblDefaultMasterSetting.Size = new System.Drawing.Size(148, 17);
            this.lblDefaultMasterSetting.TabIndex = 2;
            this.lblDefaultMasterSetting.Text = "Default Master Setting";
            // 
            // rbYesCommonCustomers
            // 
            this.rbYesCommonCustomers.AutoSize = true;
            this.rbYesCommonCustomers.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbYesCommonCustomers.ForeColor = System.Drawing.Color.Green;
            this.rbYesCommonCustomers.Location = new System.Drawing.Point(3, 5);
            this.rbYesCommonCustomers.Name = "rbYesCommonCustomers";
            this.rbYesCommonCustomers.Size = new System.Drawing.Size(50, 21);
            this.rbYesCommonCustomers.TabIndex = 3;
            this.rbYesCommonCustomers.TabStop = true;
            this.rbYesCommonCustomers.Text = "Yes";
            this.rbYesCommonCustomers.UseVisualStyleBackColor = true;
            this.rbYesCommonCustomers.CheckedChanged += new System.EventHandler(this.rbYesCommonCustomers_CheckedChanged);
            // 
            // rbNoCommonCustomers
            // 
            this.rbNoCommonCustomers.AutoSize = true;
            this.rbNoCommonCustomers.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbNoCommonCustomers.ForeColor = System.Drawing.Color.Red;
            this.rbNoCommonCustomers.Location = new System.Drawing.Point(59, 5);
            this.rbNoCommonCustomers.Name = "rbNoCommonCustomers";
            this.rbNoCommonCustomers.Size = new System.Drawing.Size(44, 21);
            this.rbNoCommonCustomers.TabIndex = 4;
            this.rbNoCommonCustomers.TabStop = true;
            this.rbNoCommonCustomers.Text = "No";
            this.rbNoCommonCustomers.UseVisualStyleBackColor = true;
            // 
            // panelCommonCustomer
            // 
            this.panelCommonCustomer.Controls.Add(this.rbYesCommonCustomers);
            this.panelCommonCustomer.Controls.Add(this.rbNoCommonCustomers);
            this.panelCommonCustomer.Location = new System.Drawing.Point(287, 49);
            this.panelCommonCustomer.Name = "panelCommonCustomer";
            this.panelCommonCustomer.Size = new System.Drawing.Size(111, 29);
            this.panelCommonCustomer.TabIndex = 5;
            // 
            // panelAccoutingWithInventory
            // 
            this.panelAccoutingWithInventory.Controls.Add(this.rbYesAccountingWithInventory);
            this.panelAccoutingWithInventory.Controls.Add(this.rbNoAccountingWithInventory);
            this.panelAccoutingWithInventory.Location = new System.Drawing.Point(718, 47);
            this.panelAccoutingWithInventory.Name = "panelAccoutingWithInventory";
            this.panelAccoutingWithInventory.Size = new System.Drawing.Size(111, 29);
            this.panelAccoutingWithInventory.TabIndex = 6;
            // 
            // rbYesAccountingWithInventory
            // 
            this.rbYesAccountingWithInventory.AutoSize = true;
            this.rbYesAccountingWithInventory.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbYesAccountingWithInventory.ForeColor = System.Drawing.Color.Green;
            this.rbYesAccountingWithInventory.Location = new System.Drawing.Point(3, 5);
            this.rbYesAccountingWithInventory.Name = "rbYesAccountingWithInventory";
            this.rbYesAccountingWithInventory.Size = new System.Drawing.Size(50, 21);
            this.rbYesAccountingWithInventory.TabIndex = 5;
            this.rbYesAccountingWithInventory.TabStop = true;
            this.rbYesAccountingWithInventory.Text = "Yes";
            this.rbYesAccountingWithInventory.UseVisualStyleBackColor = true;
            // 
            // rbNoAccountingWithInventory
            // 
            this.rbNoAccountingWithInventory.AutoSize = true;
            this.rbNoAccountingWithInventory.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbNoAccountingWithInventory.ForeColor = System.Drawing.Color.Red;
            this.rbNoAccountingWithInventory.Location = new System.Drawing.Point(59, 5);
            this.rbNoAccountingWithInventory.Name = "rbNoAccountingWithInventory";
            this.rbNoAccountingWithInventory.Size = new System.Drawing.Size(44, 21);
            this.rbNoAccountingWithInventory.TabIndex = 6;
            this.rbNoAccountingWithInventory.TabStop = true;
            this.rbNoAccountingWithInventory.Text = "No";
            this.rbNoAccountingWithInventory.UseVisualStyleBackColor = true;
            // 
            // dgSettingLayout
            // 
            this.dgSettingLayout.AccessibleName = "Table";
            this.dgSettingLayout.AddNewRowPosition = Syncfusion.WinForms.DataGrid.Enums.RowPosition.FixedBottom;
            this.dgSettingLayout.AddNewRowText = "Add New Row";
            this.dgSettingLayout.AllowResizingColumns = true;
            this.dgSettingLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgSettingLayout.AutoGenerateColumns = false;
            this.dgSettingLayout.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;
            this.dgSettingLayout.Location = new System.Drawing.Point(29, 445);
            this.dgSettingLayout.Name = "dgSettingLayout";
            this.dgSettingLayout.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            this.dgSettingLayout.Size = new System.Drawing.Size(1131, 84);
            this.dgSettingLayout.Style.HeaderStyle.Font.Bold = true;
            this.dgSettingLayout.TabIndex = 15;
            // 
            // btnNext
            // 
            this.btnNext.AccessibleName = "Button";
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnNext.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnNext.ForeColor = System.Drawing.Color.White;
            this.btnNext.Location = new System.Drawing.Point(1012, 535);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(71, 33);
            this.btnNext.Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnNext.Style.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnNext.Style.DisabledForeColor = System.Drawing.Color.White;
            this.btnNext.Style.FocusedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnNext.Style.FocusedForeColor = System.Drawing.Color.White;
            this.btnNext.Style.ForeColor = System.Drawing.Color.White;
            this.btnNext.Style.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnNext.Style.HoverForeColor = System.Drawing.Color.White;
            this.btnNext.Style.PressedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnNext.Style.PressedForeColor = System.Drawing.Color.White;
            this.btnNext.TabIndex = 16;
            this.btnNext.Text = "Next";
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleName = "Button";
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnClose.Location = new System.Drawing.Point(1089, 535);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(71, 33);
            this.btnClose.TabIndex = 17;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Blue;
            this.label1.Location = new System.Drawing.Point(26, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 17);
            this.label1.TabIndex = 40;
            this.label1.Text = "File Path:";
            // 
            // txtJioFile
            // 
            this.txtJioFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtJioFile.Location = new System.Drawing.Point(117, 12);
            this.txtJioFile.Name = "txtJioFile";
            this.txtJioFile.Size = new System.Drawing.Size(822, 23);
            this.txtJioFile.TabIndex = 1;
            // 
            // btnSelectJioFile
            // 
            this.btnSelectJioFile.Location = new System.Drawing.Point(946, 12);
            this.btnSelectJioFile.Name = "btnSelectJioFile";
            this.btnSelectJioFile.Size = new System.Drawing.Size(28, 22);
            this.btnSelectJioFile.TabIndex = 2;
            this.btnSelectJioFile.Text = "...";
            this.btnSelectJioFile.UseVisualStyleBackColor = true;
            this.btnSelectJioFile.Click += new System.EventHandler(this.btnSelectJioFile_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Blue;
            this.label2.Location = new System.Drawing.Point(26, 96);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(92, 17);
            this.label2.TabIndex = 46;
            this.label2.Text = "Sales Ledger";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbCommonSalesLedger);
            this.panel1.Controls.Add(this.rbPctWiseSalesLedger);
            this.panel1.Location = new System.Drawing.Point(287, 96);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(346, 29);
            this.panel1.TabIndex = 7;
            // 
            // rbCommonSalesLedger
            // 
            this.rbCommonSalesLedger.AutoSize = true;
            this.rbCommonSalesLedger.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbCommonSalesLedger.ForeColor = System.Drawing.Color.Black;
            this.rbCommonSalesLedger.Location = new System.Drawing.Point(166, 5);
            this.rbCommonSalesLedger.Name = "rbCommonSalesLedger";
            this.rbCommonSalesLedger.Size = new System.Drawing.Size(173, 21);
            this.rbCommonSalesLedger.TabIndex = 8;
            this.rbCommonSalesLedger.TabStop = true;
            this.rbCommonSalesLedger.Text = "Common  Sales Ledger";
            this.rbCommonSalesLedger.UseVisualStyleBackColor = true;
            this.rbCommonSalesLedger.CheckedChanged += new System.EventHandler(this.rbCommonSalesLedger_CheckedChanged);
            // 
            // rbPctWiseSalesLedger
            // 
            this.rbPctWiseSalesLedger.AutoSize = true;
            this.rbPctWiseSalesLedger.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbPctWiseSalesLedger.ForeColor = System.Drawing.Color.Black;
            this.rbPctWiseSalesLedger.Location = new System.Drawing.Point(3, 5);
            this.rbPctWiseSalesLedger.Name = "rbPctWiseSalesLedger";
            this.rbPctWiseSalesLedger.Size = new System.Drawing.Size(157, 21);
            this.rbPctWiseSalesLedger.TabIndex = 7;
            this.rbPctWiseSalesLedger.TabStop = true;
            this.rbPctWiseSalesLedger.Text = "% wise Sales Ledger";
            this.rbPctWiseSalesLedger.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rbCommonGstLedger);
            this.panel2.Controls.Add(this.rbPctWiseGstLedger);
            this.panel2.Location = new System.Drawing.Point(287, 135);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(346, 29);
            this.panel2.TabIndex = 47;
            // 
            // rbCommonGstLedger
            // 
            this.rbCommonGstLedger.AutoSize = true;
            this.rbCommonGstLedger.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbCommonGstLedger.ForeColor = System.Drawing.Color.Black;
            this.rbCommonGstLedger.Location = new System.Drawing.Point(166, 3);
            this.rbCommonGstLedger.Name = "rbCommonGstLedger";
            this.rbCommonGstLedger.Size = new System.Drawing.Size(163, 21);
            this.rbCommonGstLedger.TabIndex = 11;
            this.rbCommonGstLedger.TabStop = true;
            this.rbCommonGstLedger.Text = "Common GST Ledger";
            this.rbCommonGstLedger.UseVisualStyleBackColor = true;
            this.rbCommonGstLedger.CheckedChanged += new System.EventHandler(this.rbCommonGstLedger_CheckedChanged);
            // 
            // rbPctWiseGstLedger
            // 
            this.rbPctWiseGstLedger.AutoSize = true;
            this.rbPctWiseGstLedger.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbPctWiseGstLedger.ForeColor = System.Drawing.Color.Black;
            this.rbPctWiseGstLedger.Location = new System.Drawing.Point(3, 3);
            this.rbPctWiseGstLedger.Name = "rbPctWiseGstLedger";
            this.rbPctWiseGstLedger.Size = new System.Drawing.Size(151, 21);
            this.rbPctWiseGstLedger.TabIndex = 10;
            this.rbPctWiseGstLedger.TabStop = true;
            this.rbPctWiseGstLedger.Text = "% wise GST Ledger";
            this.rbPctWiseGstLedger.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Blue;
            this.label3.Location = new System.Drawing.Point(26, 135);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(86, 17);
            this.label3.TabIndex = 48;
            this.label3.Text = "GST Ledger";
            // 
            // cbSalesLedgerNames
            // 
            this.cbSalesLedgerNames.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbSalesLedgerNames.Location = new System.Drawing.Point(639, 96);
            this.cbSalesLedgerNames.Name = "cbSalesLedgerNames";
            this.cbSalesLedgerNames.Size = new System.Drawing.Size(216, 29);
            this.cbSalesLedgerNames.Style.TokenStyle.CloseButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.cbSalesLedgerNames.TabIndex = 9;
            this.cbSalesLedgerNames.SelectedValueChanged += new System.EventHandler(this.cbSalesLedgerNames_SelectedValueChanged);
            // 
            // dgGstLedgerSetting
            // 
            this.dgGstLedgerSetting.AccessibleName = "Table";
            this.dgGstLedgerSetting.AddNewRowPosition = Syncfusion.WinForms.DataGrid.Enums.RowPosition.FixedBottom;
            this.dgGstLedgerSetting.AddNewRowText = "Add New Row";
            this.dgGstLedgerSetting.AllowDeleting = true;
            this.dgGstLedgerSetting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgGstLedgerSetting.AutoGenerateColumns = false;
            this.dgGstLedgerSetting.Location = new System.Drawing.Point(29, 249);
            this.dgGstLedgerSetting.Name = "dgGstLedgerSetting";
            this.dgGstLedgerSetting.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            this.dgGstLedgerSetting.Size = new System.Drawing.Size(1131, 170);
            this.dgGstLedgerSetting.Style.HeaderStyle.Font.Bold = true;
            this.dgGstLedgerSetting.TabIndex = 14;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Blue;
            this.label4.Location = new System.Drawing.Point(26, 226);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(134, 17);
            this.label4.TabIndex = 51;
            this.label4.Text = "GST Ledger Setting";
            // 
            // btnDeleteGstLedgerSettings
            // 
            this.btnDeleteGstLedgerSettings.AccessibleName = "Button";
            this.btnDeleteGstLedgerSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeleteGstLedgerSettings.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnDeleteGstLedgerSettings.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnDeleteGstLedgerSettings.ForeColor = System.Drawing.Color.White;
            this.btnDeleteGstLedgerSettings.Location = new System.Drawing.Point(1089, 210);
            this.btnDeleteGstLedgerSettings.Name = "btnDeleteGstLedgerSettings";
            this.btnDeleteGstLedgerSettings.Size = new System.Drawing.Size(71, 33);
            this.btnDeleteGstLedgerSettings.Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnDeleteGstLedgerSettings.Style.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnDeleteGstLedgerSettings.Style.DisabledForeColor = System.Drawing.Color.White;
            this.btnDeleteGstLedgerSettings.Style.FocusedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnDeleteGstLedgerSettings.Style.FocusedForeColor = System.Drawing.Color.White;
            this.btnDeleteGstLedgerSettings.Style.ForeColor = System.Drawing.Color.White;
            this.btnDeleteGstLedgerSettings.Style.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnDeleteGstLedgerSettings.Style.HoverForeColor = System.Drawing.Color.White;
            this.btnDeleteGstLedgerSettings.Style.PressedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnDeleteGstLedgerSettings.Style.PressedForeColor = System.Drawing.Color.White;
            this.btnDeleteGstLedgerSettings.TabIndex = 13;
            this.btnDeleteGstLedgerSettings.Text = "Delete";
            this.btnDeleteGstLedgerSettings.UseVisualStyleBackColor = false;
            this.btnDeleteGstLedgerSettings.Click += new System.EventHandler(this.btnDeleteGstLedgerSettings_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.Blue;
            this.label5.Location = new System.Drawing.Point(26, 177);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(170, 17);
            this.label5.TabIndex = 53;
            this.label5.Text = "Shipping Expense Ledger";
            // 
            // cbExpenseLedgerNames
            // 
            this.cbExpenseLedgerNames.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbExpenseLedgerNames.Location = new System.Drawing.Point(287, 177);
            this.cbExpenseLedgerNames.Name = "cbExpenseLedgerNames";
            this.cbExpenseLedgerNames.Size = new System.Drawing.Size(346, 29);
            this.cbExpenseLedgerNames.Style.TokenStyle.CloseButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.cbExpenseLedgerNames.TabIndex = 12;
            // 
            // JioIntegrationQuestionnaireForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Snow;
            this.ClientSize = new System.Drawing.Size(1172, 571);
            this.Controls.Add(this.cbExpenseLedgerNames);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.btnDeleteGstLedgerSettings);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.dgGstLedgerSetting);
            this.Controls.Add(this.cbSalesLedgerNames);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnSelectJioFile);
            this.Controls.Add(this.txtJioFile);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.dgSettingLayout);
            this.Controls.Add(this.panelAccoutingWithInventory);
            this.Controls.Add(this.panelCommonCustomer);
            this.Controls.Add(this.lblDefaultMasterSetting);
            this.Controls.Add(this.lblAccountingWithInventory);
            this.Controls.Add(this.lblCommonCustomer);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "JioIntegrationQuestionnaireForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Jio Integration Questionnaire Form";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.JioIntegrationQuestionnaireForm_Load);
            this.panelCommonCustomer.ResumeLayout(false);
            this.panelCommonCustomer.PerformLayout();
            this.panelAccoutingWithInventory.ResumeLayout(false);
            this.panelAccoutingWithInventory.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgSettingLayout)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbSalesLedgerNames)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgGstLedgerSetting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbExpenseLedgerNames)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
