/*
 * Lets the user set, per company, how rows of an imported sales-with-inventory data table become
 * vouchers, and then turns that table into SalesWithInventoryEntity objects for
 * SalesWithInventoryForm. On load it reads saved settings through UIHelper, or builds default rows
 * per tax rate and state. It fills the ledger combo boxes and binds two grids: GST ledgers per
 * rate, and voucher type and sales ledger per state and rate. The Load button first saves both
 * grids, then copies their rows into the shared SalesWithInventoryTemplateDataSettings. It checks
 * that every rate found in the data has GST ledgers and state rows, and only then converts each
 * data row. The radio buttons switch between one common customer or ledger and per-rate rows,
 * hiding grid columns and trimming the GST grid to one row.
 */
using BusinessEntity.SalesWithInventoryTemplate;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BusinessEntity;
using JaldeTix.Helper;
using JaldeTix.Utility;
using Syncfusion.WinForms.DataGrid;
using JaldeTix.Helper.Interface;
using Syncfusion.WinForms.DataGrid.Enums;

namespace JaldeTix.Tally.Template.SalesWithInventory
{
    public partial class SalesWithInventoryTemplateQuestionnaireForm : Form
    {
        /// <summary>
        /// Gives the company id and the ledger dictionary at construction time, and is passed on
        /// unchanged to SalesWithInventoryForm when loading succeeds.
        /// </summary>
        private BusinessEntity.Interface.IEntityMetadata EntityMetadata;
        private global::Utility.Interface.IFileUtility FileUtility;
        /// <summary>
        /// Passed on to SalesWithInventoryForm together with FileUtility. This form's own reads and
        /// writes of saved settings go through UIHelper instances it creates itself.
        /// </summary>
        private IUIHelper UiHelper;
        /// <summary>
        /// Keys are the PririRaColumnName values and values are data-table column names, possibly
        /// several joined by commas. It stays null until btnLoad_Click builds it.
        /// SetLocalAndCentralTaxNames and the row-conversion methods index it by fixed keys such as
        /// "SGST_Rate", so a missing key throws KeyNotFoundException.
        /// </summary>
        private Dictionary<string, string> SalesWithInventoryTemplateFieldMappingMap;
        /// <summary>
        /// Each catch block below writes the full exception detail here before it rethrows or shows
        /// a message.
        /// </summary>
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Key for reading, deleting and re-adding this company's saved template settings.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// Ledger lists keyed by the fixed names "TaxLedger", "SalesAndExpenseLedger",
        /// "SalesLedger" and "ExpenseLedgers". It takes whatever EntityMetadata.Ledgers returns in
        /// the constructor, and PopulateRequiredLedgers only fetches the keys that are still
        /// absent.
        /// </summary>
        Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// Bound as the data source of dgSettingLayout: one row per state and tax-rate name.
        /// SaveSalesWithInventoryTemplateSettings rebuilds it from the grid's records and stamps
        /// the form-level options on each row.
        /// </summary>
        public List<SalesWithInventoryTemplateSettings> SalesWithInventoryTemplateSettingsList { get; set; } = new List<SalesWithInventoryTemplateSettings>();
        /// <summary>
        /// Bound to dgGstLedgerSetting by PopulateGstLedgerGrid and replaced from the grid's
        /// records on save. btnLoad_Click hands it to SalesWithInventoryTemplateDataSettings, where
        /// validation and GST ledger lookup read it.
        /// </summary>
        public List<SalesWithInventoryTemplateGstLedgerSettings> SalesWithInventoryTemplateGstLedgerSettingsList = new List<SalesWithInventoryTemplateGstLedgerSettings>();
        /// <summary>
        /// Holds the GST rows as they were before the common-GST option trimmed the grid to one
        /// row, so that turning the option off can rebind the full set.
        /// </summary>
        public List<SalesWithInventoryTemplateGstLedgerSettings> InMemorySalesWithInventoryTemplateGstLedgerSettingsList = new List<SalesWithInventoryTemplateGstLedgerSettings>();
        /// <summary>
        /// Maps a total GST rate, such as the doubled SGST rate of a local sale, to the tax-rate
        /// name used in both grids and in the saved settings.
        /// </summary>
        Dictionary<decimal, string> TaxRatesMap = new Dictionary<decimal, string>();
        List<string> salesChildVoucherTypes = new List<string>();
        /// <summary>
        /// Object passed in by the caller. It carries the data table, the field mapping list and
        /// the with-inventory flag. btnLoad_Click writes both settings lists into it before
        /// validation and conversion read them back.
        /// </summary>
        private SalesWithInventoryTemplateDataSettings SalesWithInventoryTemplateDataSettings { get; set; }
        public SalesWithInventoryTemplateQuestionnaireForm(global::Utility.Interface.IFileUtility fileUtility, 
            JaldeTix.Helper.Interface.IUIHelper uiHelper, 
            BusinessEntity.Interface.IEntityMetadata entityMetadata, 
            SalesWithInventoryTemplateDataSettings salesTemplateDataSettings)
        {
            EntityMetadata = entityMetadata;
            FileUtility = fileUtility;
            UiHelper = uiHelper;
            // entityMetadata and its Company must be non-null here, because the company Guid is
            // read before any control exists.
            CompanyId = EntityMetadata.Company.Guid;
            ledgersMap = EntityMetadata.Ledgers;
            SalesWithInventoryTemplateDataSettings = salesTemplateDataSettings;
            // Runs after the fields are set. It wires Load and the control handlers, which read
            // these fields only once the form is shown or the user acts.
            InitializeComponent();
        }

        /// <summary>
        /// With showDetailException false, the caller's message is not shown; the user sees only
        /// the fixed text below. Callers therefore log the detailed message themselves before
        /// calling this.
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
                    MessageBox.Show($"There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while showing error message dialog. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                // A failure to show the dialog is logged and rethrown to the caller's own catch.
                throw;
            }
        }

        private void SetTaxRatesMap()
        {
            try
            {
                // A fresh map from GstRateUtility. Load calls this before building default rows,
                // which need its values, and SetLocalAndCentralTaxNames later looks data rates up
                // in it.
                TaxRatesMap = new GstRateUtility().GetTaxRatesMap();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting SalesWithInventory types map. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        /// <summary>
        /// Fills the ledger dictionary from LedgerBL for each of the four keys it lacks. Keys
        /// already present, for example supplied through EntityMetadata, are left untouched and are
        /// not refetched.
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
                _logger.Error($"Exception while populating required ledgers. Exception {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        private void PopulateSalesLedger()
        {
            try
            {
                // The combo gets a sorted list of ledger names, or an empty list when the
                // "SalesLedger" key or the whole dictionary is missing.
                List<string> cashLedgerNames = null;
                if (ledgersMap != null && ledgersMap.ContainsKey("SalesLedger"))
                {
                    cashLedgerNames = ledgersMap["SalesLedger"].Select(l => l.Name).ToList();
                }
                else
                {
                    cashLedgerNames = new List<string>();
                }
                cashLedgerNames.Sort();
                cbSalesLedgerNames.DataSource = cashLedgerNames;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating sales ledgers. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        /// <summary>
        /// Same pattern as PopulateSalesLedger, using the "ExpenseLedgers" list for the
        /// shipping-expense combo.
        /// </summary>
        private void PopulateShippingExpenseLedger()
        {
            try
            {
                List<string> expenseLedgerNames = null;
                if (ledgersMap != null && ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    expenseLedgerNames = ledgersMap["ExpenseLedgers"].Select(l => l.Name).ToList();
                }
                else
                {
                    expenseLedgerNames = new List<string>();
                }
                expenseLedgerNames.Sort();
                cbExpenseLedgerNames.DataSource = expenseLedgerNames;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating shipping expense ledgers. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        /// <summary>
        /// Same pattern, but the cess combo is filled from the "TaxLedger" list.
        /// </summary>
        private void PopulateCessLedger()
        {
            try
            {
                List<string> cessLedgerNames = null;
                if (ledgersMap != null && ledgersMap.ContainsKey("TaxLedger"))
                {
                    cessLedgerNames = ledgersMap["TaxLedger"].Select(l => l.Name).ToList();
                }
                else
                {
                    cessLedgerNames = new List<string>();
                }
                cessLedgerNames.Sort();
                cbCessLedgerName.DataSource = cessLedgerNames;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating cess ledgers. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        private void PopulateSalesChildVoucherTypes()
        {
            try
            {
                // Voucher types are fetched only while the list is null or empty, so a later call
                // reuses the list already held.
                if (salesChildVoucherTypes == null || salesChildVoucherTypes.Count == 0)
                {
                    BusinessLayer.IVoucherTypeBL voucherTypeBL = new BusinessLayer.VoucherTypeBL();
                    salesChildVoucherTypes = voucherTypeBL.GetAllSalesChildVouchers();
                }

            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating sales child voucher types. Exception {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        /// <summary>
        /// Order matters here. Saved settings and the rate map come first, then voucher types and
        /// ledgers, so the combos have items before their Text is set. The radio buttons are set
        /// before the GST grid is built, because PopulateGstLedgerGrid reads them, and before the
        /// settings grid is built.
        /// </summary>
        private void SalesWithInventoryTemplateQuestionnaireForm_Load(object sender, EventArgs e)
        {
            try
            {
                // A new UIHelper is used for this read; the injected UiHelper is only passed on to
                // the next form.
                IUIHelper uiHelper = new UIHelper();
                SalesWithInventoryTemplateSettingsList = uiHelper.GetSalesWithInventoryTemplateSettings(CompanyId);
                SetTaxRatesMap();

                PopulateSalesChildVoucherTypes();
                string salesChildVoucher = string.Empty;
                // A default voucher type is filled in only when exactly one sales child voucher
                // type exists. With zero or several, new rows start with an empty voucher type for
                // the user to choose.
                if (salesChildVoucherTypes != null && salesChildVoucherTypes.Count == 1)
                {
                    salesChildVoucher = salesChildVoucherTypes[0];
                }

                PopulateRequiredLedgers();
                PopulateSalesLedger();
                PopulateShippingExpenseLedger();
                PopulateCessLedger();

                // With nothing saved for this company, the form starts with a common customer,
                // per-rate sales ledgers and per-rate GST ledgers, and builds default rows.
                if (SalesWithInventoryTemplateSettingsList == null || !SalesWithInventoryTemplateSettingsList.Any())
                {
                    rbYesCommonCustomer.Checked = true;
                    // Checking the per-rate button unchecks rbCommonSalesLedger, which shares
                    // panel1 with it. The line after this therefore disables the sales ledger
                    // combo.
                    rbPctWiseSalesLedger.Checked = true;
                    rbPctWiseGstLedger.Checked = true;
                    cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;

                    // Builds one "Within State" row per tax-rate name and then one "Outside State"
                    // row per name. With three names in TaxRatesMap the grid starts with six rows,
                    // the within-state rows first.
                    foreach (var taxRate in TaxRatesMap.Values)
                    {
                        SalesWithInventoryTemplateSettings templateQuestionnaire = new SalesWithInventoryTemplateSettings();
                        templateQuestionnaire.TaxRate = taxRate;
                        templateQuestionnaire.StateName = "Within State";
                        templateQuestionnaire.VoucherType = salesChildVoucher;
                        SalesWithInventoryTemplateSettingsList.Add(templateQuestionnaire);
                    }

                    foreach (var taxRate in TaxRatesMap.Values)
                    {
                        SalesWithInventoryTemplateSettings templateQuestionnaire = new SalesWithInventoryTemplateSettings();
                        templateQuestionnaire.TaxRate = taxRate;
                        templateQuestionnaire.StateName = "Outside State";
                        templateQuestionnaire.VoucherType = salesChildVoucher;
                        SalesWithInventoryTemplateSettingsList.Add(templateQuestionnaire);
                    }
                }
                else
                {
                    // The first saved row carries the form-level options, because saving stamps
                    // the same options on every row.
                    rbYesCommonCustomer.Checked = SalesWithInventoryTemplateSettingsList[0].IsCommonCustomer;
                    // Unchecking a radio button in code does not check its partner, so each "No"
                    // or per-rate button is set explicitly.
                    rbNoCommonCustomer.Checked = !rbYesCommonCustomer.Checked;
                    rbCommonSalesLedger.Checked = SalesWithInventoryTemplateSettingsList[0].IsCommonSalesLedger;
                    rbPctWiseSalesLedger.Checked = !SalesWithInventoryTemplateSettingsList[0].IsCommonSalesLedger;
                    rbCommonGstLedger.Checked = SalesWithInventoryTemplateSettingsList[0].IsCommonGstLedger;
                    rbPctWiseGstLedger.Checked = !SalesWithInventoryTemplateSettingsList[0].IsCommonGstLedger;
                    cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;
                    // The saved common sales ledger is shown only when the common option is on.
                    // Shipping and cess names are restored whenever they are non-blank.
                    if(rbCommonSalesLedger.Checked && !String.IsNullOrWhiteSpace(SalesWithInventoryTemplateSettingsList[0].SalesLedger))
                    {
                        cbSalesLedgerNames.Text = SalesWithInventoryTemplateSettingsList[0].SalesLedger;    
                    }

                    if(!String.IsNullOrWhiteSpace(SalesWithInventoryTemplateSettingsList[0].ShippingExpenseLedgerName))
                    {
                        cbExpenseLedgerNames.Text = SalesWithInventoryTemplateSettingsList[0].ShippingExpenseLedgerName;
                    }

                    if (!String.IsNullOrWhiteSpace(SalesWithInventoryTemplateSettingsList[0].CessLedgerName))
                    {
                        cbCessLedgerName.Text = SalesWithInventoryTemplateSettingsList[0].CessLedgerName;
                    }
                }

                // After this call the GST field and
                // InMemorySalesWithInventoryTemplateGstLedgerSettingsList refer to the same list.
                // The common-GST handler can then restore it even though the button was set before
                // the grid had columns.
                PopulateGstLedgerGrid();
                InMemorySalesWithInventoryTemplateGstLedgerSettingsList = SalesWithInventoryTemplateGstLedgerSettingsList;

                // The settings grid is built last. Its CustomerName column visibility is set
                // inside that call, since the columns do not exist while the radio buttons are
                // being set above.
                PopulateSalesWithInventoryTemplateSettings();
            }
            catch (Exception ex)
            {
                // Any failure during loading is logged in full; the user sees only the generic
                // error text, and then the form closes.
                string message = $"Exception while loading the sales template questionnaire Form. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}";
                _logger.Error(message);
                this.ShowErrorMessage(message);
                this.Close();
            }
        }

        /// <summary>
        /// Recreates the four GST grid columns and binds either the company's saved GST rows or
        /// default ones. The Tax Rate column is shown only in per-rate mode, since common mode uses
        /// one unlabelled row.
        /// </summary>
        private void PopulateGstLedgerGrid()
        {
            try
            {
                dgGstLedgerSetting.Columns.Clear();
                dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn() { MappingName = "TaxRate", HeaderText = "Tax Rate", ValueMember = "Name", DisplayMember = "Name", IDataSourceSelector = new TaxRateSelector(), DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown, AutoCompleteMode = AutoCompleteMode.SuggestAppend });
                dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn() { MappingName = "SGST", HeaderText = "SGST", ValueMember = "Name", DisplayMember = "Name", IDataSourceSelector = new TaxLedgerSelector(), DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown, AutoCompleteMode = AutoCompleteMode.SuggestAppend });
                dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn() { MappingName = "CGST", HeaderText = "CGST", ValueMember = "Name", DisplayMember = "Name", IDataSourceSelector = new TaxLedgerSelector(), DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown, AutoCompleteMode = AutoCompleteMode.SuggestAppend });
                dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn() { MappingName = "IGST", HeaderText = "IGST", ValueMember = "Name", DisplayMember = "Name", IDataSourceSelector = new TaxLedgerSelector(), DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown, AutoCompleteMode = AutoCompleteMode.SuggestAppend });

                if (dgGstLedgerSetting.Columns != null && dgGstLedgerSetting.Columns["TaxRate"] != null)
                {
                    dgGstLedgerSetting.Columns["TaxRate"].Visible = rbPctWiseGstLedger.Checked;
                }

                dgGstLedgerSetting.AutoSizeColumnsMode = AutoSizeColumnsMode.Fill;
                List<SalesWithInventoryTemplateGstLedgerSettings> salesWithInventoryTemplateGstLedgerSettingsList = GetSalesWithInventoryTemplateGstLedgerSettings();
                if (salesWithInventoryTemplateGstLedgerSettingsList == null || !salesWithInventoryTemplateGstLedgerSettingsList.Any())
                {
                    foreach (var taxRate in TaxRatesMap.Values)
                    {
                        // Default GST rows skip the "Tax - 0%" name, so a zero rate needs no GST
                        // ledgers. In common-GST mode the loop stops after the first non-zero
                        // name, leaving a single row.
                        if (!taxRate.Equals("Tax - 0%"))
                        {
                            SalesWithInventoryTemplateGstLedgerSettings salesWithInventoryTemplateGstLedgerSetting = new SalesWithInventoryTemplateGstLedgerSettings();
                            salesWithInventoryTemplateGstLedgerSetting.TaxRate = taxRate;
                            salesWithInventoryTemplateGstLedgerSettingsList.Add(salesWithInventoryTemplateGstLedgerSetting);
                            if (rbCommonGstLedger.Checked)
                            {
                                break;
                            }
                        }
                    }
                }

                // The field and the grid share this one list, so rows added in the grid can be
                // read back through the grid's records.
                SalesWithInventoryTemplateGstLedgerSettingsList = salesWithInventoryTemplateGstLedgerSettingsList;
                dgGstLedgerSetting.DataSource = salesWithInventoryTemplateGstLedgerSettingsList;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating gst ledger grid. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        /// <summary>
        /// Adds the five settings columns and binds the settings list. It does not clear Columns
        /// first; Load is its only caller here.
        /// </summary>
        private void PopulateSalesWithInventoryTemplateSettings()
        {
            try
            {
                dgSettingLayout.Columns.Add(new GridComboBoxColumn() { MappingName = "StateName", HeaderText = "States", ValueMember = "StateName", DisplayMember = "StateName", IDataSourceSelector = new StateSelector(), DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown, AutoCompleteMode = AutoCompleteMode.SuggestAppend });
                // The Tax Rate selector here differs from the GST grid's, because settings rows
                // also need the zero rate that the GST grid leaves out.
                dgSettingLayout.Columns.Add(new GridComboBoxColumn() { MappingName = "TaxRate", HeaderText = "Tax Rate", ValueMember = "Name", DisplayMember = "Name", IDataSourceSelector = new TaxWithZeroRateSelector(), DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown, AutoCompleteMode = AutoCompleteMode.SuggestAppend });
                dgSettingLayout.Columns.Add(new GridComboBoxColumn() { MappingName = "VoucherType", HeaderText = "Voucher Type", ValueMember = "VoucherType", DisplayMember = "VoucherType", IDataSourceSelector = new SalesVoucherTypeSelector(), DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown, AutoCompleteMode = AutoCompleteMode.SuggestAppend });
                dgSettingLayout.Columns.Add(new GridTextColumn() { MappingName = "CustomerName", HeaderText = "CustomerName" });
                dgSettingLayout.Columns.Add(new GridComboBoxColumn() { MappingName = "SalesLedger",HeaderText = "Sales Ledger", ValueMember = "Name", DisplayMember = "Name", IDataSourceSelector = new SalesLedgerSelector(), DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown, AutoCompleteMode = AutoCompleteMode.SuggestAppend });

                if (dgSettingLayout.Columns != null && dgSettingLayout.Columns["CustomerName"] != null)
                {
                    // CustomerName is only relevant when one common customer applies to all
                    // transactions, so the column is hidden otherwise.
                    dgSettingLayout.Columns["CustomerName"].Visible = rbYesCommonCustomer.Checked;
                }

                dgSettingLayout.AutoSizeColumnsMode = AutoSizeColumnsMode.Fill;
                dgSettingLayout.DataSource = SalesWithInventoryTemplateSettingsList;

            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating sales template settings. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            { 
                this.Close();
            }
            catch (Exception ex)
            {
                string message = $"Exception while closing the form. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}";
                _logger.Error(message);
                this.ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Returns the with-inventory flag from the incoming data settings;
        /// SaveSalesWithInventoryTemplateSettings reads the same flag directly.
        /// </summary>
        private bool IsAccountingWithInventory()
        {
            try
            {
                return SalesWithInventoryTemplateDataSettings.SalesWithInventoryTemplateWithInventory;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while checking is accounting with inventory. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        private void SetLocalAndCentralTaxNames(DataTable salestemplateDataTable, List<string> localTaxNames, List<string> centralTaxNames, List<int> InvalidLocalTaxRates, List<int> invalidCentralTaxRates)
        {
            try
            {
                HashSet<int> localTaxRates = new HashSet<int>();
                HashSet<int> centralTaxRates = new HashSet<int>();
                foreach (DataRow row in salestemplateDataTable.Rows)
                {
                    var sgstRate = row[this.SalesWithInventoryTemplateFieldMappingMap["SGST_Rate"]].ToString();
                    var igstRate = row[this.SalesWithInventoryTemplateFieldMappingMap["IGST_Rate"]].ToString();

                    if (!string.IsNullOrWhiteSpace(sgstRate))
                    {
                        // The int cast drops any fraction after doubling: SGST 2.5 gives 5, and
                        // SGST 0.1 gives 0, which is then skipped as a zero rate.
                        localTaxRates.Add(((int)(Convert.ToDouble(sgstRate) * 2)));
                    }

                    if (!string.IsNullOrWhiteSpace(igstRate))
                    {
                        centralTaxRates.Add(((int)(Convert.ToDouble(igstRate))));
                    }
                }

                // Zero rates are skipped here. ValidateSalesWithInventoryTemplateSettings adds the
                // zero-rate name itself.
                foreach (int localTaxRate in localTaxRates)
                {
                    if (localTaxRate != 0)
                    {
                        // A rate missing from TaxRatesMap is collected as invalid rather than
                        // thrown, so every unknown rate can be reported together.
                        if (!TaxRatesMap.ContainsKey(localTaxRate))
                        {
                            InvalidLocalTaxRates.Add(localTaxRate);
                        }
                        else
                        {
                            localTaxNames.Add(TaxRatesMap[localTaxRate]);
                        }

                    }
                }

                foreach (int centralTaxRate in centralTaxRates)
                {
                    if (centralTaxRate != 0)
                    {
                        if (!TaxRatesMap.ContainsKey(centralTaxRate))
                        {
                            invalidCentralTaxRates.Add(centralTaxRate);
                        }
                        else
                        {
                            centralTaxNames.Add(TaxRatesMap[centralTaxRate]);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting local and central tax rates. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        /// <summary>
        /// Returns false, after showing a detailed message, at the first problem found. The checks
        /// run in this order: unknown local rates, unknown central rates, a local name without both
        /// SGST and CGST ledgers, then a central name without an IGST ledger. For example, invalid
        /// local rates 7 and 11 give a message ending "rates: 7,11".
        /// </summary>
        private bool ValidateTaxRates(List<string> localTaxNames, List<string> centralTaxNames, List<int> invalidLocalTaxRates, List<int> invalidCentralTaxRates,
            SalesWithInventoryTemplateDataSettings salesTemplateDataSettings)
        {
            try
            {
                if (invalidLocalTaxRates != null && invalidLocalTaxRates.Any())
                {
                    string errorMesg = $"Do not find local tax rate name details for rates: {string.Join(",", invalidLocalTaxRates.ToArray())}";
                    this.ShowErrorMessage(errorMesg, true);
                    return false;
                }

                if (invalidCentralTaxRates != null && invalidCentralTaxRates.Any())
                {
                    string errorMesg = $"Do not find central tax rate name details for rates: {string.Join(",", invalidCentralTaxRates.ToArray())}";
                    this.ShowErrorMessage(errorMesg, true);
                    return false;
                }

                foreach (var localTaxName in localTaxNames)
                {
                    SalesWithInventoryTemplateGstLedgerSettings salesWithInventoryTemplateGstLedgerSettings = null;
                    // In common-GST mode the first GST row serves every rate. Its TaxRate was
                    // blanked on save, so a lookup by name would not find it. That first row must
                    // exist when there are rates to check.
                    if (rbCommonGstLedger.Checked)
                    {
                        salesWithInventoryTemplateGstLedgerSettings = salesTemplateDataSettings.SalesWithInventoryTemplateGstLedgerSettingsList[0];
                    }
                    else if (salesTemplateDataSettings != null && salesTemplateDataSettings.SalesWithInventoryTemplateGstLedgerSettingsList != null && salesTemplateDataSettings.SalesWithInventoryTemplateGstLedgerSettingsList.Any())
                    {
                        // In per-rate mode, the GST row whose TaxRate text equals the tax-rate
                        // name is used; no match leads to the CGST/SGST error below.
                        salesWithInventoryTemplateGstLedgerSettings = salesTemplateDataSettings.SalesWithInventoryTemplateGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName));
                    }

                    if (salesWithInventoryTemplateGstLedgerSettings != null)
                    {
                        if (string.IsNullOrWhiteSpace(salesWithInventoryTemplateGstLedgerSettings.SGST))
                        {
                            string errorMessage = $"Kindly provide valid SGST Rates for tax rate: {localTaxName}";
                            this.ShowErrorMessage(errorMessage, true);
                            return false;
                        }
                        else if (string.IsNullOrWhiteSpace(salesWithInventoryTemplateGstLedgerSettings.CGST))
                        {
                            string errorMessage = $"Kindly provide valid CGST Rates for tax rate: {localTaxName}";
                            this.ShowErrorMessage(errorMessage, true);
                            return false;
                        }
                    }
                    else
                    {
                        string errorMessage = $"Kindly provide valid CGST/SGST Rates for tax rate: {localTaxName}";
                        this.ShowErrorMessage(errorMessage, true);
                        return false;
                    }
                }

                foreach (var centralTaxName in centralTaxNames)
                {
                    SalesWithInventoryTemplateGstLedgerSettings salesWithInventoryTemplateGstLedgerSettings = null;
                    if (rbCommonGstLedger.Checked)
                    {
                        salesWithInventoryTemplateGstLedgerSettings = salesTemplateDataSettings.SalesWithInventoryTemplateGstLedgerSettingsList[0];
                    }
                    else if (salesTemplateDataSettings != null && salesTemplateDataSettings.SalesWithInventoryTemplateGstLedgerSettingsList != null && salesTemplateDataSettings.SalesWithInventoryTemplateGstLedgerSettingsList.Any())
                    {
                        salesWithInventoryTemplateGstLedgerSettings = salesTemplateDataSettings.SalesWithInventoryTemplateGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName));
                    }

                    if (salesWithInventoryTemplateGstLedgerSettings != null)
                    {
                        // Outside-state sales only need an IGST ledger, so SGST and CGST are not
                        // checked here.
                        if (string.IsNullOrWhiteSpace(salesWithInventoryTemplateGstLedgerSettings.IGST))
                        {
                            string errorMessage = $"Kindly provide valid IGST Rates for tax rate: {centralTaxName}";
                            this.ShowErrorMessage(errorMessage, true);
                            return false;
                        }
                    }
                    else
                    {
                        string errorMessage = $"Kindly provide valid IGST Rates for tax rate: {centralTaxName}";
                        this.ShowErrorMessage(errorMessage, true);
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while validating tax rates. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        /// <summary>
        /// Requires a "Within State" row for each local name and an "Outside State" row for each
        /// central name, each with a voucher type and a sales ledger. The zero-rate name is added
        /// to both lists for the check, so zero-rated rows must be configured even when no data row
        /// has a zero rate.
        /// </summary>
        private bool ValidateSalesWithInventoryTemplateSettings(List<string> localTaxNames, List<string> centralTaxNames, SalesWithInventoryTemplateDataSettings salesTemplateDataSettings)
        {
            try
            {
                // These lists belong to the caller and are changed in place. The zero-rate name is
                // removed again near the end, but only when all checks pass.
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
                    SalesWithInventoryTemplateSettings salesWithInventoryTemplateSetting = null;
                    if (salesTemplateDataSettings != null && salesTemplateDataSettings.SalesWithInventoryTemplateSettingsList != null && salesTemplateDataSettings.SalesWithInventoryTemplateSettingsList.Any())
                    {
                        // The first row that matches both name and state is used. Saving rejects
                        // duplicate state and rate pairs, so at most one row can match.
                        salesWithInventoryTemplateSetting = salesTemplateDataSettings.SalesWithInventoryTemplateSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName) && m.StateName.Equals("Within State"));
                    }

                    if (salesWithInventoryTemplateSetting != null)
                    {
                        if (string.IsNullOrWhiteSpace(salesWithInventoryTemplateSetting.VoucherType))
                        {
                            string errorMessage = $"Kindly provide valid [Within State -  Voucher Type] name for tax rate: {localTaxName}";
                            this.ShowErrorMessage(errorMessage, true);
                            return false;
                        }
                        else if (string.IsNullOrWhiteSpace(salesWithInventoryTemplateSetting.SalesLedger))
                        {
                            string errorMessage = $"Kindly provide valid [Within State - Sales Ledger] for tax rate: {localTaxName}";
                            this.ShowErrorMessage(errorMessage, true);
                            return false;
                        }
                    }
                    else
                    {
                        // No settings row exists for this state and rate, for example because the
                        // user deleted it from the grid.
                        string errorMessage = $"Kindly provide valid Within State Tax Rate: {localTaxName}";
                        this.ShowErrorMessage(errorMessage, true);
                        return false;
                    }
                }

                foreach (var centralTaxName in centralTaxNames)
                {
                    SalesWithInventoryTemplateSettings salesWithInventoryTemplateSetting = null;
                    if (salesTemplateDataSettings != null && salesTemplateDataSettings.SalesWithInventoryTemplateSettingsList != null && salesTemplateDataSettings.SalesWithInventoryTemplateSettingsList.Any())
                    {
                        salesWithInventoryTemplateSetting = salesTemplateDataSettings.SalesWithInventoryTemplateSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName) && m.StateName.Equals("Outside State"));
                    }

                    if (salesWithInventoryTemplateSetting != null)
                    {
                        if (string.IsNullOrWhiteSpace(salesWithInventoryTemplateSetting.VoucherType))
                        {
                            string errorMessage = $"Kindly provide valid [Outside State - Voucher Type] name for tax rate: {centralTaxName}";
                            this.ShowErrorMessage(errorMessage, true);
                            return false;
                        }
                        else if (string.IsNullOrWhiteSpace(salesWithInventoryTemplateSetting.SalesLedger))
                        {
                            string errorMessage = $"Kindly provide valid [Outside State - Sales Ledger] for tax rate: {centralTaxName}";
                            this.ShowErrorMessage(errorMessage, true);
                            return false;
                        }
                    }
                    else
                    {
                        string errorMessage = $"Kindly provide valid Outside State Tax Rate: {centralTaxName}";
                        this.ShowErrorMessage(errorMessage, true);
                        return false;
                    }
                }

                // Restores the lists as they were passed in, so the zero-rate name does not leak
                // to the caller.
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
                _logger.Error($"Exception while validating sales template settings. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        /// <summary>
        /// Converts every data-table row into an entity through
        /// PopulateSalesWithInventorysListFromSalesWithInventoryTemplateDataTable. It returns the
        /// list only if no row fails.
        /// </summary>
        private List<SalesWithInventoryEntity> GetSalesWithInventoryEntities(SalesWithInventoryTemplateDataSettings salesWithInventoryTemplateDataSettings)
        {
            try
            {
                List<SalesWithInventoryEntity> salesWithInventoryEntities = new List<SalesWithInventoryEntity>();
                PopulateSalesWithInventorysListFromSalesWithInventoryTemplateDataTable(salesWithInventoryTemplateDataSettings.SalesWithInventoryTemplateDataTable, salesWithInventoryEntities);
                return salesWithInventoryEntities;
            }
            catch (global::Utility.ExceptionHelper.TemplateDataLoadException templateException)
            {
                // A row-level TemplateDataLoadException is rethrown as is, so btnLoad_Click can
                // show its message to the user.
                _logger.Error($"Exception while getting sales entities. Excpetion: {(global::Utility.ExceptionUtility.GetExceptionDetail(templateException))}");
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting sales with inventory entities. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        /// <summary>
        /// Returns up to three entries (rate, amount, ledger name) for the row's CGST, SGST and
        /// IGST. A blank or non-numeric cell parses as 0, and a zero rate adds nothing.
        /// </summary>
        private List<(decimal taxRate, decimal taxAmount, string gstLedger)> GetGstLedgersFromSalesWithInventoryTemplateFile(DataRow row)
        {
            try
            {
                List<(decimal, decimal, string)> gstLedgers = new List<(decimal, decimal, string)>();
                decimal.TryParse(row[this.SalesWithInventoryTemplateFieldMappingMap["CGST_Rate"]].ToString(), out decimal cgstRate);
                decimal.TryParse(row[this.SalesWithInventoryTemplateFieldMappingMap["SGST_Rate"]].ToString(), out decimal sgstRate);
                decimal.TryParse(row[this.SalesWithInventoryTemplateFieldMappingMap["IGST_Rate"]].ToString(), out decimal igstRate);
                decimal.TryParse(row[this.SalesWithInventoryTemplateFieldMappingMap["CGST_Value"]].ToString(), out decimal cgstAmount);
                decimal.TryParse(row[this.SalesWithInventoryTemplateFieldMappingMap["SGST_Value"]].ToString(), out decimal sgstAmount);
                decimal.TryParse(row[this.SalesWithInventoryTemplateFieldMappingMap["IGST_Value"]].ToString(), out decimal igstAmount);

                // CGST and SGST are each half the total rate, so they are doubled to match the map
                // keys. With CGST 9 and SGST 9, both look up 18, and each entry keeps 18 as its
                // rate.
                cgstRate = cgstRate * 2;
                sgstRate = sgstRate * 2;

                // A new rate map is built for every row, rather than using the TaxRatesMap field.
                Dictionary<decimal, string> gstRatesMap = new GstRateUtility().GetTaxRatesMap();
                this.AddLedgerUsingSalesWithInventoryTemplateGstLedgerSetting("CGST", gstRatesMap, cgstRate, cgstAmount, gstLedgers);
                this.AddLedgerUsingSalesWithInventoryTemplateGstLedgerSetting("SGST", gstRatesMap, sgstRate, sgstAmount, gstLedgers);
                this.AddLedgerUsingSalesWithInventoryTemplateGstLedgerSetting("IGST", gstRatesMap, igstRate, igstAmount, gstLedgers);
                return gstLedgers;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting marg gst ledger settings. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        /// <summary>
        /// Adds one entry per matching GST settings row, taking the column named by gstType as the
        /// ledger name. Rates of zero or below add nothing. A positive rate missing from the map
        /// throws, and that becomes a row error for the caller.
        /// </summary>
        private void AddLedgerUsingSalesWithInventoryTemplateGstLedgerSetting(string gstType, Dictionary<decimal,string> gstRatesMap, decimal gstRate, decimal gstTaxValue, List<(decimal, decimal, string)> gstLedgers)
        {
            try
            {
                if (gstRate > (decimal)0.0)
                {

                    if (gstRatesMap.ContainsKey(gstRate))
                    {
                        var taxRate = gstRatesMap[gstRate];
                        if (!string.IsNullOrWhiteSpace(taxRate))
                        {
                            // The GST rows come from SalesWithInventoryTemplateDataSettings, which
                            // btnLoad_Click fills before conversion starts.
                            foreach (var setting in SalesWithInventoryTemplateDataSettings.SalesWithInventoryTemplateGstLedgerSettingsList)
                            {
                                // In common-GST mode every GST row matches regardless of its
                                // blanked TaxRate. In per-rate mode, a known rate name with no
                                // matching row adds nothing.
                                if (taxRate.Equals(setting.TaxRate) || SalesWithInventoryTemplateDataSettings.SalesWithInventoryTemplateSettingsList[0].IsCommonGstLedger)
                                {
                                    switch (gstType)
                                    {
                                        case "CGST":
                                            gstLedgers.Add((gstRate, gstTaxValue, setting.CGST));
                                            break;
                                        case "SGST":
                                            gstLedgers.Add((gstRate, gstTaxValue, setting.SGST));
                                            break;
                                        case "IGST":
                                            gstLedgers.Add((gstRate, gstTaxValue, setting.IGST));
                                            break;
                                    }
                                }
                            }

                        }

                    }
                    else
                    {
                        throw new Exception(string.Format("No GST Rate Settings found for: Type: {0} - Rate : {1}", gstType, gstRate));
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while FindSalesWithInventoryTemplateGstLedgerSetting. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        /// <summary>
        /// Chooses the settings row for a data row from its state and its tax-rate name. It throws
        /// when no row matches, so the caller never receives null from here.
        /// </summary>
        private SalesWithInventoryTemplateSettings GetSalesWithInventoryRelatedDataFromSalesWithInventoryTemplateFile(DataRow row)
        {
            try
            {
                string invoiceState = "Within State";
                string invoiceTaxRate = string.Empty;
                decimal.TryParse(row[this.SalesWithInventoryTemplateFieldMappingMap["CGST_Rate"]].ToString(), out decimal cgstRate);
                decimal.TryParse(row[this.SalesWithInventoryTemplateFieldMappingMap["SGST_Rate"]].ToString(), out decimal sgstRate);
                decimal.TryParse(row[this.SalesWithInventoryTemplateFieldMappingMap["IGST_Rate"]].ToString(), out decimal igstRate);
                decimal.TryParse(row[this.SalesWithInventoryTemplateFieldMappingMap["CGST_Value"]].ToString(), out decimal cgstAmount);
                decimal.TryParse(row[this.SalesWithInventoryTemplateFieldMappingMap["SGST_Value"]].ToString(), out decimal sgstAmount);
                decimal.TryParse(row[this.SalesWithInventoryTemplateFieldMappingMap["IGST_Value"]].ToString(), out decimal igstAmount);

                // Any positive IGST rate marks an inter-state sale; otherwise the sale counts as
                // within state, including when all rates are zero.
                invoiceState = igstRate > 0 ? "Outside State" : "Within State";
                cgstRate = cgstRate * 2;
                sgstRate = sgstRate * 2;
                List<decimal> taxrates = new List<decimal>() { cgstRate, sgstRate, igstRate };
                // With all three rates zero, the zero rate itself is looked up, so zero-rated rows
                // can find a zero-rate settings row.
                bool isAllTaxZero = taxrates.All(r => ((decimal)0.0).Equals(r));
                Dictionary<decimal, string> gstRatesMap = new GstRateUtility().GetTaxRatesMap();
                foreach (decimal gstRate in taxrates)
                {
                    // The first non-zero rate that the map knows decides the name. With CGST 9,
                    // SGST 9 and IGST 0 the list is 18, 18, 0, and the name for 18 is taken. With
                    // IGST 18 the list is 0, 0, 18.
                    if (!((decimal)0.0).Equals(gstRate) || isAllTaxZero)
                    {
                        if (gstRatesMap.ContainsKey(gstRate))
                        {
                            invoiceTaxRate = gstRatesMap[gstRate];
                            break;
                        }
                    }
                }

                foreach (var salesSetting in SalesWithInventoryTemplateDataSettings.SalesWithInventoryTemplateSettingsList)
                {
                    if (invoiceState.Equals(salesSetting.StateName) && invoiceTaxRate.Equals(salesSetting.TaxRate))
                    {
                        return salesSetting;
                    }
                }

                // When no rate matched the map, invoiceTaxRate stays empty, and the message shows
                // a blank TaxRate.
                throw new Exception($"SalesWithInventoryTemplate Settings are missing for State: {invoiceState} and TaxRate: {invoiceTaxRate}");
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting sales related data from salesTemplate file. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        /// <summary>
        /// Builds one entity per data row. Voucher type, sales ledger and optional common customer
        /// come from the matching settings row. Taxes come from the GST and cess settings, merged
        /// by ledger name. The mapped columns then fill or extend the text fields, and the total is
        /// computed at the end. Any failure stops the whole load.
        /// </summary>
        private void PopulateSalesWithInventorysListFromSalesWithInventoryTemplateDataTable(DataTable salesTemplatedt, List<SalesWithInventoryEntity> salesWithInventoryEntities)
        {
            // Counts rows from 1, incremented before each row is processed. The catch passes
            // rowNumber + 1, so a failure on the first data row reports 2.
            int rowNumber = 0;
            // Holds the last data column that entered the field switch. A failure during the GST
            // or settings lookups therefore reports a column from the previous row, or an empty
            // string on the first row.
            string lastProcessedColumn = string.Empty;
            try
            {
                //Loop through the dataTable to populate the invoice entities list.
                foreach (DataRow row in salesTemplatedt.Rows)
                {
                    _logger.Info($"rowNumber: {++rowNumber}");
                    SalesWithInventoryEntity salesWithInventoryEntity = new SalesWithInventoryEntity();
                    List<(decimal taxRate, decimal taxAmount, string gstLedger)> gstLedgers = GetGstLedgersFromSalesWithInventoryTemplateFile(row);
                    // Both lookups run before any mapped column is read, so a rate or settings
                    // problem fails the row before its fields are touched.
                    SalesWithInventoryTemplateSettings currentSalesWithInventoryTemplateSetting = GetSalesWithInventoryRelatedDataFromSalesWithInventoryTemplateFile(row);
                    if (currentSalesWithInventoryTemplateSetting != null)
                    {
                        salesWithInventoryEntity.VoucherType = currentSalesWithInventoryTemplateSetting.VoucherType;
                        salesWithInventoryEntity.SalesLedgerName = currentSalesWithInventoryTemplateSetting.SalesLedger;
                        // The settings row's customer name is used only in common-customer mode. A
                        // mapped Customer_Name column is still appended to it further down.
                        if (currentSalesWithInventoryTemplateSetting.IsCommonCustomer)
                        {
                            salesWithInventoryEntity.CustomerName = currentSalesWithInventoryTemplateSetting.CustomerName;
                        }
                    }

                    List<BusinessEntity.QuickBooks.TaxEntity> taxEntities = new List<BusinessEntity.QuickBooks.TaxEntity>();
                    
                    foreach ((decimal taxRate, decimal taxAmount, string taxName) gstLedger in gstLedgers)
                    {
                        decimal taxrate = gstLedger.taxRate;
                        decimal taxAmount = gstLedger.taxAmount;
                        string taxName = gstLedger.taxName;

                        BusinessEntity.QuickBooks.TaxEntity taxEntity = new BusinessEntity.QuickBooks.TaxEntity();
                        taxEntity.TaxRate = taxrate;
                        taxEntity.TaxName = taxName;
                        taxEntity.TaxAmount = taxAmount;
                        taxEntities.Add(taxEntity);
                    }

                    // Cess is added only when a cess ledger was chosen and Cess_Value is mapped.
                    // Unlike the loop below, the mapped value is used as a single column name and
                    // is not split on commas. A blank or non-numeric cell counts as 0.
                    if (currentSalesWithInventoryTemplateSetting != null && 
                        !string.IsNullOrWhiteSpace(currentSalesWithInventoryTemplateSetting.CessLedgerName) && 
                        SalesWithInventoryTemplateFieldMappingMap.ContainsKey("Cess_Value") && 
                        !string.IsNullOrWhiteSpace(SalesWithInventoryTemplateFieldMappingMap["Cess_Value"]))
                    {
                        decimal.TryParse(row[this.SalesWithInventoryTemplateFieldMappingMap["Cess_Value"]].ToString(), out decimal cessValue);
                        taxEntities.Add(new BusinessEntity.QuickBooks.TaxEntity()
                        {
                            TaxName = currentSalesWithInventoryTemplateSetting.CessLedgerName,
                            TaxAmount = cessValue
                        });
                    }

                    // Taxes posting to the same ledger are merged by summing. For example, CGST 90
                    // and SGST 90 both mapped to one ledger give one entry of 180, which keeps the
                    // rate of the first. Entities with a null name never match an existing one, so
                    // they stay separate.
                    foreach (var taxEntity in taxEntities)
                    {
                        bool isExist = false;
                        foreach(var tax in salesWithInventoryEntity.TaxEntities)
                        {
                            if(tax.TaxName != null && tax.TaxName.Equals(taxEntity.TaxName))
                            {
                                isExist = true;
                                tax.TaxAmount += taxEntity.TaxAmount;
                                break;
                            }
                        }

                        if (!isExist)
                        {
                            salesWithInventoryEntity.TaxEntities.Add(taxEntity);
                        }

                    }

                    //Loop through the templateFieldMappingList to populate the invoice entity.
                    foreach (string salesTemplateColName in this.SalesWithInventoryTemplateFieldMappingMap.Keys)
                    {
                        string agentColNamesStr = this.SalesWithInventoryTemplateFieldMappingMap[salesTemplateColName];
                        if (!string.IsNullOrWhiteSpace(agentColNamesStr))
                        {
                            // One template field can draw on several data columns, listed with
                            // commas. Names not present in the table are ignored.
                            string[] agentColNames = agentColNamesStr.Split(',');
                            foreach (string agentColName in agentColNames)
                            {
                                if (!string.IsNullOrWhiteSpace(agentColName) && salesTemplatedt.Columns.Contains(agentColName))
                                {
                                    // Mapping keys that have no case below, such as the GST rate
                                    // and value keys, still update lastProcessedColumn but set
                                    // nothing.
                                    lastProcessedColumn = agentColName;
                                    switch (salesTemplateColName)
                                    {
                                        case "Voucher_Type":
                                            // Text fields concatenate across the mapped columns,
                                            // with a space only when both sides are non-blank.
                                            // Because VoucherType may already hold the settings
                                            // value, a preset "Sales" plus a column value "GST"
                                            // gives "Sales GST".
                                            if (!string.IsNullOrWhiteSpace(salesWithInventoryEntity.VoucherType) && !string.IsNullOrWhiteSpace(row[agentColName].ToString()))
                                            {
                                                salesWithInventoryEntity.VoucherType = salesWithInventoryEntity.VoucherType + " " + row[agentColName].ToString();
                                            }
                                            else
                                            {
                                                salesWithInventoryEntity.VoucherType += row[agentColName].ToString();
                                            }
                                            break;
                                        case "Invoice_Date":
                                            // Date cells go through Convert.ToDateTime, so a blank
                                            // or unparsable date throws. It is then reported as a
                                            // row error naming this column.
                                            salesWithInventoryEntity.InvoiceDate = Convert.ToDateTime(row[agentColName]);
                                            break;
                                        case "Order_Date":
                                            salesWithInventoryEntity.OrderDate = Convert.ToDateTime(row[agentColName]);
                                            break;
                                        case "Order_Id":
                                            if (!string.IsNullOrWhiteSpace(salesWithInventoryEntity.OrderId) && !string.IsNullOrWhiteSpace(row[agentColName].ToString()))
                                            {
                                                salesWithInventoryEntity.OrderId = salesWithInventoryEntity.OrderId + " " + row[agentColName].ToString();
                                            }
                                            else
                                            {
                                                salesWithInventoryEntity.OrderId += row[agentColName].ToString();
                                            }
                                            break;
                                        case "Invoice_Number":
                                            if (!string.IsNullOrWhiteSpace(salesWithInventoryEntity.InvoiceNumber) && !string.IsNullOrWhiteSpace(row[agentColName].ToString()))
                                            {
                                                salesWithInventoryEntity.InvoiceNumber = salesWithInventoryEntity.InvoiceNumber + " " + row[agentColName].ToString();
                                            }
                                            else
                                            {
                                                salesWithInventoryEntity.InvoiceNumber += row[agentColName].ToString();
                                            }
                                            break;
                                        case "Customer_Name":
                                            if (!string.IsNullOrWhiteSpace(salesWithInventoryEntity.CustomerName) && !string.IsNullOrWhiteSpace(row[agentColName].ToString()))
                                            {
                                                salesWithInventoryEntity.CustomerName = salesWithInventoryEntity.CustomerName + " " + row[agentColName].ToString();
                                            }
                                            else
                                            {
                                                salesWithInventoryEntity.CustomerName += row[agentColName].ToString();
                                            }
                                            break;
                                        case "Customer_GSTIN":
                                            if (!string.IsNullOrWhiteSpace(salesWithInventoryEntity.CustomerGstIn) && !string.IsNullOrWhiteSpace(row[agentColName].ToString()))
                                            {
                                                salesWithInventoryEntity.CustomerGstIn = salesWithInventoryEntity.CustomerGstIn + " " + row[agentColName].ToString();
                                            }
                                            else
                                            {
                                                salesWithInventoryEntity.CustomerGstIn += row[agentColName].ToString();

                                            }
                                            break;
                                        case "Place_of_Supply":
                                            if (!string.IsNullOrWhiteSpace(salesWithInventoryEntity.PlaceOfSupply) && !string.IsNullOrWhiteSpace(row[agentColName].ToString()))
                                            {
                                                salesWithInventoryEntity.PlaceOfSupply = salesWithInventoryEntity.PlaceOfSupply + " " + row[agentColName].ToString();
                                            }
                                            else
                                            {
                                                salesWithInventoryEntity.PlaceOfSupply += row[agentColName].ToString();
                                            }
                                            break;
                                        case "Buyer_Name":
                                            if (!string.IsNullOrWhiteSpace(salesWithInventoryEntity.BuyerName) && !string.IsNullOrWhiteSpace(row[agentColName].ToString()))
                                            {
                                                salesWithInventoryEntity.BuyerName = salesWithInventoryEntity.BuyerName + " " + row[agentColName].ToString();
                                            }
                                            else
                                            {
                                                salesWithInventoryEntity.BuyerName += row[agentColName].ToString();
                                            }
                                            break;
                                        case "Buyer_Address1":
                                            if (!string.IsNullOrWhiteSpace(salesWithInventoryEntity.BuyerAddress1) && !string.IsNullOrWhiteSpace(row[agentColName].ToString()))
                                            {
                                                salesWithInventoryEntity.BuyerAddress1 = salesWithInventoryEntity.BuyerAddress1 + " " + row[agentColName].ToString();
                                            }
                                            else
                                            {
                                                salesWithInventoryEntity.BuyerAddress1 += row[agentColName].ToString();
                                            }
                                            break;
                                        case "Buyer_Address2":
                                            if (!string.IsNullOrWhiteSpace(salesWithInventoryEntity.BuyerAddress2) && !string.IsNullOrWhiteSpace(row[agentColName].ToString()))
                                            {
                                                salesWithInventoryEntity.BuyerAddress2 = salesWithInventoryEntity.BuyerAddress2 + " " + row[agentColName].ToString();
                                            }
                                            else
                                            {
                                                salesWithInventoryEntity.BuyerAddress2 += row[agentColName].ToString();

                                            }
                                            break;
                                        case "Narration":
                                            if (!string.IsNullOrWhiteSpace(salesWithInventoryEntity.Narration) && !string.IsNullOrWhiteSpace(row[agentColName].ToString()))
                                            {
                                                salesWithInventoryEntity.Narration = salesWithInventoryEntity.Narration + " " + row[agentColName].ToString();
                                            }
                                            else
                                            {
                                                salesWithInventoryEntity.Narration += row[agentColName].ToString();
                                            }
                                            break;
                                        case "Sales_Ledger_Name":
                                            if (!string.IsNullOrWhiteSpace(salesWithInventoryEntity.SalesLedgerName) && !string.IsNullOrWhiteSpace(row[agentColName].ToString()))
                                            {
                                                salesWithInventoryEntity.SalesLedgerName = salesWithInventoryEntity.SalesLedgerName + " " + row[agentColName].ToString();
                                            }
                                            else
                                            {
                                                salesWithInventoryEntity.SalesLedgerName += row[agentColName].ToString();
                                            }
                                            break;
                                        case "Inventory_Name":
                                            if (!string.IsNullOrWhiteSpace(salesWithInventoryEntity.InventoryName) && !string.IsNullOrWhiteSpace(row[agentColName].ToString()))
                                            {
                                                salesWithInventoryEntity.InventoryName = salesWithInventoryEntity.InventoryName + " " + row[agentColName].ToString();
                                            }
                                            else
                                            {
                                                salesWithInventoryEntity.InventoryName += row[agentColName].ToString();
                                            }
                                            break;
                                        case "HSN_Code":
                                            if (!string.IsNullOrWhiteSpace(salesWithInventoryEntity.HsnCode) && !string.IsNullOrWhiteSpace(row[agentColName].ToString()))
                                            {
                                                salesWithInventoryEntity.HsnCode = salesWithInventoryEntity.HsnCode + " " + row[agentColName].ToString();
                                            }
                                            else
                                            {
                                                salesWithInventoryEntity.HsnCode += row[agentColName].ToString();
                                            }
                                            break;
                                        case "Inventory_Qty":
                                            // Numeric fields parse to 0 on failure. With several
                                            // mapped columns, the last one overwrites the earlier
                                            // ones instead of adding to them.
                                            decimal.TryParse(row[agentColName].ToString(), out decimal qty);
                                            salesWithInventoryEntity.InventoryQty = qty;
                                            break;
                                        case "Inventory_Rate":
                                            decimal.TryParse(row[agentColName].ToString(), out decimal rate);
                                            salesWithInventoryEntity.InventoryRate = rate;
                                            break;
                                        case "Inventory_UOM":
                                            if (!string.IsNullOrWhiteSpace(salesWithInventoryEntity.UnitOfMeasurement) && !string.IsNullOrWhiteSpace(row[agentColName].ToString()))
                                            {
                                                salesWithInventoryEntity.UnitOfMeasurement = salesWithInventoryEntity.UnitOfMeasurement + " " + row[agentColName].ToString();
                                            }
                                            else
                                            {
                                                salesWithInventoryEntity.UnitOfMeasurement += row[agentColName].ToString();
                                            }
                                            break;
                                        case "Discount":
                                            decimal.TryParse(row[agentColName].ToString(), out decimal discount);
                                            salesWithInventoryEntity.Discount = discount;
                                            break;
                                        case "Inventory_Amount":
                                            decimal.TryParse(row[agentColName].ToString(), out decimal amount);
                                            salesWithInventoryEntity.InventoryAmount = amount;
                                            break;
                                    }
                                }
                            }
                        }
                    }
                    // The upload screen checks Total against the item amount and its taxes.
                    salesWithInventoryEntity.TotalAmount = salesWithInventoryEntity.InventoryAmount + salesWithInventoryEntity.TaxEntities.Sum(t => t.TaxAmount);
                    // TotalAmount is the item amount plus the merged taxes: 1000 with two taxes of
                    // 90 gives 1180. Discount is not part of this sum.
                    salesWithInventoryEntities.Add(salesWithInventoryEntity);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating sales entities from salesTemplate dt. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                // Whatever went wrong, the caller receives a TemplateDataLoadException carrying
                // the row number and column recorded above; the original exception is logged only.
                throw new global::Utility.ExceptionHelper.TemplateDataLoadException(rowNumber + 1, lastProcessedColumn);
            }
        }

        private void LoadSalesWithInventoryTemplateFieldMappingMap()
        {
            try
            {
                // The map is rebuilt on each Load click. A repeated PririRaColumnName keeps the
                // last mapping.
                SalesWithInventoryTemplateFieldMappingMap = new Dictionary<string, string>();
                foreach (SalesWithInventoryTemplateFieldMapping mapping in SalesWithInventoryTemplateDataSettings.SalesWithInventoryTemplateFieldMappingList)
                {
                    this.SalesWithInventoryTemplateFieldMappingMap[mapping.PririRaColumnName] = mapping.SalesWithInventoryTemplateColumnName;
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while loading salesWithInventoryTemplate field mapping map. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        /// <summary>
        /// Saves first, so the settings are stored even if a later check fails. The Load button
        /// then builds the field map and copies both lists into the shared data settings, which the
        /// checks and the conversion read. After the two validations and conversion, it opens
        /// SalesWithInventoryForm and closes this form. A false from any step leaves this form
        /// open.
        /// </summary>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            try
            {
                if (SaveSalesWithInventoryTemplateSettings())
                {
                    this.LoadSalesWithInventoryTemplateFieldMappingMap();
                    // These assignments must come before validation: ValidateTaxRates reads the
                    // GST rows from the data settings in common mode, and the row converters read
                    // both lists from it.
                    SalesWithInventoryTemplateDataSettings.SalesWithInventoryTemplateSettingsList = SalesWithInventoryTemplateSettingsList;
                    SalesWithInventoryTemplateDataSettings.SalesWithInventoryTemplateGstLedgerSettingsList = SalesWithInventoryTemplateGstLedgerSettingsList;
                    DataTable SalesTemplateDataTable = SalesWithInventoryTemplateDataSettings.SalesWithInventoryTemplateDataTable;

                    List<string> localTaxNames = new List<string>();
                    List<string> centralTaxNames = new List<string>();
                    List<int> invalidLocalTaxRates = new List<int>();
                    List<int> invalidCentralTaxRates = new List<int>();
                    // The four lists start empty and are filled in place here, then read by both
                    // validations.
                    SetLocalAndCentralTaxNames(SalesTemplateDataTable, localTaxNames, centralTaxNames, invalidLocalTaxRates, invalidCentralTaxRates);

                    if (ValidateTaxRates(localTaxNames, centralTaxNames, invalidLocalTaxRates, invalidCentralTaxRates, this.SalesWithInventoryTemplateDataSettings))
                    {
                        if (ValidateSalesWithInventoryTemplateSettings(localTaxNames, centralTaxNames, SalesWithInventoryTemplateDataSettings))
                        {
                            var salesWithInventoryEntities = GetSalesWithInventoryEntities(SalesWithInventoryTemplateDataSettings);
                            var salesWithInventoryForm = new SalesWithInventoryForm(FileUtility, UiHelper, EntityMetadata, salesWithInventoryEntities);
                            salesWithInventoryForm.Show();
                            this.Close();
                        }
                    }
                }
            }
            catch (global::Utility.ExceptionHelper.TemplateDataLoadException templateException)
            {
                // Row failures show the exception's own message to the user; any other failure
                // shows only the generic text.
                string message = $"Exception while loading the data. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(templateException))}";
                _logger.Error(message);
                string showErrorMessage = $"Exception while loading the data. Exception: {templateException.Message}";
                this.ShowErrorMessage(showErrorMessage, true);
            }
            catch (Exception ex)
            {
                string message = $"Exception while handling next button click event. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}";
                _logger.Error(message);
                this.ShowErrorMessage(message);
            }
        }
        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Reads both grids back and rejects duplicate GST tax rates or duplicate state and rate
        /// pairs, returning false with a detailed message. It stamps the form options on every
        /// settings row, blanks GST tax rates in common mode, and replaces the company's saved
        /// settings. Returns true after storing.
        /// </summary>
        private bool SaveSalesWithInventoryTemplateSettings()
        {
            try
            {
                SalesWithInventoryTemplateGstLedgerSettingsList = this.ReadSalesWithInventoryTemplateGstLedgerSettings();
                HashSet<string> taxRatesSet = new HashSet<string>();
                foreach (SalesWithInventoryTemplateGstLedgerSettings setting in SalesWithInventoryTemplateGstLedgerSettingsList)
                {
                    // Blank tax rates are not checked for duplicates, so several common-mode rows
                    // can pass this check.
                    if(!string.IsNullOrWhiteSpace(setting.TaxRate))
                    {
                        if (!taxRatesSet.Contains(setting.TaxRate))
                        {
                            taxRatesSet.Add(setting.TaxRate);
                        }
                        else
                        {
                            this.ShowErrorMessage($"{setting.TaxRate}:Tax Rate is duplicate. Kindly correct it.", true);
                            return false;
                        }
                    }
                }

                var records = dgSettingLayout.View.Records;

                if (records != null)
                {
                    // The list is rebuilt in the order of the grid view's records. If the view has
                    // no records collection, the list is saved as it stands.
                    SalesWithInventoryTemplateSettingsList.Clear();
                    foreach (var record in records)
                    {
                        var setting = record.Data as SalesWithInventoryTemplateSettings;
                        // The form-level options and the shipping and cess ledger names go on
                        // every row, which is why Load can restore them from the first row alone.
                        setting.IsCommonCustomer = rbYesCommonCustomer.Checked;
                        setting.IsAccountingWithInventory = SalesWithInventoryTemplateDataSettings.SalesWithInventoryTemplateWithInventory;
                        setting.IsCommonSalesLedger = rbCommonSalesLedger.Checked;
                        setting.IsCommonGstLedger = rbCommonGstLedger.Checked;
                        setting.ShippingExpenseLedgerName = cbExpenseLedgerNames.Text != null ? cbExpenseLedgerNames.Text.ToString() : string.Empty;
                        setting.CessLedgerName = cbCessLedgerName.Text != null ? cbCessLedgerName.Text.ToString() : string.Empty;
                        // The common sales ledger overwrites each row's own ledger only when that
                        // option is on and something is selected; otherwise each row keeps the
                        // ledger picked in the grid.
                        if (rbCommonSalesLedger.Checked && cbSalesLedgerNames.SelectedValue != null)
                        {
                            setting.SalesLedger = cbSalesLedgerNames.SelectedValue.ToString();
                        }
                        SalesWithInventoryTemplateSettingsList.Add(setting);
                    }

                    HashSet<string> stateTaxRatesSet = new HashSet<string>();
                    foreach (SalesWithInventoryTemplateSettings setting in SalesWithInventoryTemplateSettingsList)
                    {
                        if (!string.IsNullOrWhiteSpace(setting.StateName) && !string.IsNullOrWhiteSpace(setting.TaxRate))
                        {
                            // The key joins state and name with an underscore, so two "Within
                            // State" rows with the same tax-rate name collide and saving stops.
                            if (!stateTaxRatesSet.Contains(setting.StateName + "_" + setting.TaxRate))
                            {
                                stateTaxRatesSet.Add(setting.StateName + "_" + setting.TaxRate);
                            }
                            else
                            {
                                this.ShowErrorMessage($"{setting.StateName}-{setting.TaxRate}:State Name and Tax Rate combination is duplicate. Kindly correct it.", true);
                                return false;
                            }
                        }
                    }
                }

                // In common-GST mode the single GST row applies to every rate, so its TaxRate is
                // cleared. ValidateTaxRates and
                // AddLedgerUsingSalesWithInventoryTemplateGstLedgerSetting then rely on position
                // or on the common flag instead.
                if (rbCommonGstLedger.Checked)
                {
                    foreach(SalesWithInventoryTemplateGstLedgerSettings setting in SalesWithInventoryTemplateGstLedgerSettingsList)
                    {
                        setting.TaxRate = string.Empty;
                    }
                }

                UIHelper uiHelper = new UIHelper();
                // Saving deletes the company's existing settings and then adds the current lists,
                // recording the Windows user name.
                uiHelper.DeleteSalesWithInventoryTemplateSettings(CompanyId);
                uiHelper.AddSalesWithInventoryTemplateSetting(CompanyId, SalesWithInventoryTemplateSettingsList, SalesWithInventoryTemplateGstLedgerSettingsList, System.Environment.UserName);
                return true;
            }
            catch (Exception ex)
            {
                 _logger.Error($"Exception while saving sales template setting. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        /// <summary>
        /// Returns a new list holding each current grid record's data object, or an empty list when
        /// the view has no records.
        /// </summary>
        private List<SalesWithInventoryTemplateGstLedgerSettings> ReadSalesWithInventoryTemplateGstLedgerSettings()
        {
            try
            {
                List<SalesWithInventoryTemplateGstLedgerSettings> salesWithInventoryTemplateGstLedgerSettingsList = new List<SalesWithInventoryTemplateGstLedgerSettings>();
                var records = dgGstLedgerSetting.View.Records;

                if (records != null)
                {
                    for (int i = 0; i < records.Count; i++)
                    {
                        salesWithInventoryTemplateGstLedgerSettingsList.Add(records[i].Data as SalesWithInventoryTemplateGstLedgerSettings);
                    }
                }

                return salesWithInventoryTemplateGstLedgerSettingsList;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while saving sales template setting. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        /// <summary>
        /// Wired only to the "Yes" button. Its CheckedChanged fires both when it is checked and
        /// when it is unchecked, so choosing "No" also hides the column.
        /// </summary>
        private void rbYesCommonCustomers_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (dgSettingLayout.Columns != null && dgSettingLayout.Columns["CustomerName"] != null)
                {
                    dgSettingLayout.Columns["CustomerName"].Visible = rbYesCommonCustomer.Checked;
                }
            }
            catch (Exception ex)
            {
                string message = $"Exception while handling common supplier selection changed event. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}";
                _logger.Error(message);
                this.ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// The common sales ledger combo is editable only while the common option is on.
        /// </summary>
        private void rbCommonSalesLedger_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;
            }
            catch (Exception ex)
            {
                string message = $"Exception while handling common SalesWithInventory ledger check changed event. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}";
                _logger.Error(message);
                this.ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Saved GST rows for this company; PopulateGstLedgerGrid builds defaults when this returns
        /// none.
        /// </summary>
        private List<SalesWithInventoryTemplateGstLedgerSettings> GetSalesWithInventoryTemplateGstLedgerSettings()
        {
            try
            {
                IUIHelper uiHelper = new UIHelper();
                return uiHelper.GetSalesWithInventoryTemplateGstLedgerSettings(CompanyId);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting sales template gst ledger settings. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        /// <summary>
        /// Hides the Tax Rate column in common-GST mode. Switching to common keeps the full set of
        /// rows in memory and binds only the first when there are several. Switching back rebinds
        /// the kept set. The first row object is shared by both lists, so edits made to it while in
        /// common mode carry over. Rows added while in common mode are not kept.
        /// </summary>
        private void rbCommonGstLedger_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (dgGstLedgerSetting.Columns != null && dgGstLedgerSetting.Columns["TaxRate"] != null)
                {
                    dgGstLedgerSetting.Columns["TaxRate"].Visible = !rbCommonGstLedger.Checked;
                    if(rbCommonGstLedger.Checked)
                    {
                        // Reads the rows as edited so far, so switching back restores the user's
                        // edits as well as the rows.
                        InMemorySalesWithInventoryTemplateGstLedgerSettingsList = this.ReadSalesWithInventoryTemplateGstLedgerSettings();
                        if (InMemorySalesWithInventoryTemplateGstLedgerSettingsList.Count > 1)
                        {
                            dgGstLedgerSetting.DataSource = new List<SalesWithInventoryTemplateGstLedgerSettings>() { InMemorySalesWithInventoryTemplateGstLedgerSettingsList.First() };
                        }
                    }
                    else
                    {
                        dgGstLedgerSetting.DataSource = InMemorySalesWithInventoryTemplateGstLedgerSettingsList;
                    }
                }
            }
            catch (Exception ex)
            {
                string message = $"Exception while handling common SalesWithInventory ledger check changed event. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}";
                _logger.Error(message);
                this.ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Removes the selected rows from the GST grid; the change is stored only when the Load
        /// button saves.
        /// </summary>
        private void btnDeleteGstLedgerSettings_Click(object sender, EventArgs e)
        {
            try
            {
                this.dgGstLedgerSetting.DeleteSelectedRecords();
            }
            catch (Exception ex)
            {
                string message = $"Exception while deleting gst ledger setting record. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}";
                _logger.Error(message);
                this.ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Runs when the common sales ledger selection changes.
        /// </summary>
        private void cbSalesLedgerNames_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // With the common option on, pushes the chosen name onto every settings row.
                if (!rbCommonSalesLedger.Checked || cbSalesLedgerNames.SelectedValue == null)
                {
                    return;
                }
                var selectedSalesLedgerName = cbSalesLedgerNames.SelectedValue.ToString();
                foreach(SalesWithInventoryTemplateSettings salesWithInventoryTemplateSetting in SalesWithInventoryTemplateSettingsList)
                {
                    salesWithInventoryTemplateSetting.SalesLedger = selectedSalesLedgerName;

                }

                // Rebinding and refreshing make the grid show the new ledger name on each row.
                this.dgSettingLayout.DataSource = SalesWithInventoryTemplateSettingsList;
                this.dgSettingLayout.Refresh();

            }
            catch (Exception ex)
            {
                string message = $"Exception while handling SalesWithInventory ledger selected index changed. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}";
                _logger.Error(message);
                this.ShowErrorMessage(message);
            }
        }
    }
}
