/*
 * Drives a questionnaire screen that decides how rows of a purchase-with-inventory template map to
 * ledgers, then turns the template's data table into purchase entities. On Load the form reads the
 * company's stored settings and fills the ledger combo boxes from cached or fetched ledgers. It
 * then binds two grids: GST ledger rows per tax rate, and state and tax-rate rows with voucher
 * type, supplier and purchase ledger. The Load button saves both grids and copies them into the
 * shared PurchaseWithInventoryTemplateDataSettings, then checks the data table's tax rates against
 * them and builds one entity per data row. Those entities go to a new PurchaseWithInventoryForm
 * and this form closes, while radio-button handlers switch the grids between one common ledger and
 * per-rate rows.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.PurchaseWithInventoryTemplate;
using BusinessEntity.QuickBooks;
using BusinessLayer;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using JaldeTix.Utility;
using log4net;
using QuickBooksBusinessLayer;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.ExceptionHelper;
using Utility.Interface;

namespace JaldeTix.Tally.Template.PurchaseWithInventory
{
    public partial class PurchaseWithInventoryTemplateQuestionnaireForm : Form
    {
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Ledger lists keyed by category name. The constructor takes the dictionary held by
        /// EntityMetadata.Ledgers, so any list PopulateRequiredLedgers adds here lands in that same
        /// dictionary object and is reused by anything else reading it. The keys read in this file
        /// are TaxLedger, PurchaseLedger and ExpenseLedgers.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// Rows bound to the settings grid. Load fills it from storage or with defaults, and
        /// SavePurchaseWithInventoryTemplateSettings rebuilds it from the grid. The Load button
        /// copies it into PurchaseWithInventoryTemplateDataSettings, where the row builders look up
        /// voucher type, purchase ledger, supplier and cess ledger by state and tax-rate name.
        /// </summary>
        public List<PurchaseWithInventoryTemplateSettings> PurchaseWithInventoryTemplateSettingsList { get; set; } = new List<PurchaseWithInventoryTemplateSettings>();
        /// <summary>
        /// GST ledger rows bound to dgGstLedgerSetting. PopulateGstLedgerGrid sets it, Save
        /// replaces it with what the grid holds, and the Load button hands it to
        /// PurchaseWithInventoryTemplateDataSettings for validation and for ledger lookup per data
        /// row.
        /// </summary>
        public List<PurchaseWithInventoryTemplateGstLedgerSettings> PurchaseWithInventoryTemplateGstLedgerSettingsList = new List<PurchaseWithInventoryTemplateGstLedgerSettings>();
        /// <summary>
        /// Snapshot used when toggling the common GST option. Switching to common stores the full
        /// set of rows here, and switching back rebinds the grid to it. Right after Load it refers
        /// to the same list object as the field above.
        /// </summary>
        public List<PurchaseWithInventoryTemplateGstLedgerSettings> InMemoryPurchaseWithInventoryTemplateGstLedgerSettingsList = new List<PurchaseWithInventoryTemplateGstLedgerSettings>();
        /// <summary>
        /// Maps a numeric rate to its tax-rate name and is used for the default rows and for
        /// checking the data table's rates. An int such as 18 finds the key 18 because the int
        /// converts to an equal decimal.
        /// </summary>
        private Dictionary<decimal, string> TaxRatesMap = new Dictionary<decimal, string>();
        /// <summary>
        /// Purchase child voucher type names, fetched once and then kept. When exactly one exists,
        /// it prefills the voucher type of the default settings rows.
        /// </summary>
        private List<string> PurchaseChildVoucherTypes = new List<string>();
        public Guid CompanyId { get; }
        private IEntityMetadata EntityMetadata;
        private IFileUtility FileUtility;
        private IUIHelper UiHelper;
        /// <summary>
        /// Shared settings object from the caller. It supplies the data table, the field mapping
        /// list and the with-inventory flag. On Load it receives the two settings lists, so the
        /// validators and row builders read them from here.
        /// </summary>
        private PurchaseWithInventoryTemplateDataSettings PurchaseWithInventoryTemplateDataSettings { get; set; }
        /// <summary>
        /// Maps each field key, such as SGST_Rate, Invoice_Date or Narration, to a template column
        /// name or a comma-separated list of names. It stays null until the Load button builds it,
        /// so every method that indexes it must run after
        /// LoadPurchaseWithInventoryTemplateFieldMappingMap.
        /// </summary>
        private Dictionary<string, string> PurchaseWithInventoryTemplateFieldMappingMap;

        /// <summary>
        /// Stores the dependencies and reads the company id and the ledger dictionary from
        /// entityMetadata before InitializeComponent. Both are therefore set when the
        /// designer-wired Load event runs later.
        /// </summary>
        public PurchaseWithInventoryTemplateQuestionnaireForm(IFileUtility fileUtility,IUIHelper uiHelper,
            IEntityMetadata entityMetadata,
            PurchaseWithInventoryTemplateDataSettings PurchaseTemplateDataSettings)
        {
            this.EntityMetadata = entityMetadata;
            this.FileUtility = fileUtility;
            this.UiHelper = uiHelper;
            this.CompanyId = this.EntityMetadata.Company.Guid;
            this.ledgersMap = this.EntityMetadata.Ledgers;
            this.PurchaseWithInventoryTemplateDataSettings = PurchaseTemplateDataSettings;
            InitializeComponent();
        }

        /// <summary>
        /// With showDetailException false, the dialog shows a fixed support text and the passed
        /// message is not displayed. Callers that want the user to read the reason pass true.
        /// Callers log the full detail themselves before calling.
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
                _logger.Error($"Exception while showing error message dialog. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Replaces TaxRatesMap with a fresh map from GstRateUtility. Load calls it before building
        /// the default rows and the GST grid, since both iterate the map's names.
        /// SetLocalAndCentralTaxNames later checks data-table rates against this same map.
        /// </summary>
        private void SetTaxRatesMap()
        {
            try
            {
                GstRateUtility GstRateUtility = new GstRateUtility();

                TaxRatesMap = GstRateUtility.GetTaxRatesMap();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting PurchaseWithInventory types map. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
    
        /// <summary>
        /// Fetches only the categories missing from ledgersMap, so ledgers already cached in the
        /// shared dictionary are not fetched again. A failed fetch is logged and rethrown to Load,
        /// which shows the generic error and closes the form.
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                ILedgerBL ledgerBL = new LedgerBL();

                if (!this.ledgersMap.ContainsKey("TaxLedger"))
                {
                    ledgersMap["TaxLedger"] = ledgerBL.GetAllTaxesLedgers();
                }

                if (!this.ledgersMap.ContainsKey("PurchaseAndExpenseLedger"))
                {
                    ledgersMap["PurchaseAndExpenseLedger"] = ledgerBL.GetAllPurchaseLedgerNames();
                }

                if (!this.ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    ledgersMap["PurchaseLedger"] = ledgerBL.GetPurchaseLedgerNames();
                }

                if (!this.ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ledgersMap["ExpenseLedgers"] = ledgerBL.GetAllExpenseLedgers();
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating required ledgers. Exception {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Binds the sorted purchase ledger names to the common-ledger combo box, or an empty list
        /// when the category is absent. Setting DataSource can raise SelectedValueChanged, and that
        /// handler returns at once while the common purchase ledger option is not checked.
        /// </summary>
        private void PopulatePurchaseLedger()
        {
            try
            {
                List<string> LedgerList = null;
                if (ledgersMap != null && ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    LedgerList = ledgersMap["PurchaseLedger"].Select(l => l.Name).ToList();
                }
                else
                {
                    LedgerList = new List<string>();
                }

                LedgerList.Sort();
                cbPurchaseLedgerNames.DataSource = LedgerList;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating Purchase ledgers. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Follows the same pattern as PopulatePurchaseLedger for the shipping expense combo box,
        /// fed from the ExpenseLedgers category. Save later stores the chosen text on every
        /// settings row.
        /// </summary>
        private void PopulateShippingExpenseLedger()
        {
            try
            {
                List<string> LedgerList = null;
                if (ledgersMap != null && ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    LedgerList = ledgersMap["ExpenseLedgers"].Select(l => l.Name).ToList();
                }
                else
                {
                    LedgerList = new List<string>();
                }
                LedgerList.Sort();

                cbExpenseLedgerNames.DataSource = LedgerList;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating shipping expense ledgers. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// The cess combo box lists the TaxLedger category, the same ledgers fetched for tax. Its
        /// text is saved on each settings row as CessLedgerName, and the row builder uses that name
        /// to add a cess tax entry.
        /// </summary>
        private void PopulateCessLedger()
        {
            try
            {
                List<string> LedgerList = null;
                if (ledgersMap != null && ledgersMap.ContainsKey("TaxLedger"))
                {
                    LedgerList = ledgersMap["TaxLedger"].Select(l => l.Name).ToList();
                }
                else
                {
                    LedgerList = new List<string>();
                }
                LedgerList.Sort();

                cbCessLedgerName.DataSource = LedgerList;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating cess ledgers. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Fetches only while the cached list is null or empty, so after a successful fetch later
        /// calls reuse it. An empty result is fetched again on the next call.
        /// </summary>
        private void PopulatePurchaseChildVoucherTypes()
        {
            try
            {
                if (PurchaseChildVoucherTypes == null || PurchaseChildVoucherTypes.Count == 0)
                {
                    IVoucherTypeBL voucherBL = new VoucherTypeBL();

                    this.PurchaseChildVoucherTypes = voucherBL.GetAllPurchaseChildVouchers();
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating Purchase child voucher types. Exception {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// The order of steps matters. Settings and the tax map must exist before defaults are
        /// built. Ledgers must be bound before saved ledger names are written into the combo boxes'
        /// Text. The GST grid must be populated before the snapshot is taken. Any failure shows the
        /// generic message and closes the form.
        /// </summary>
        private void PurchaseWithInventoryTemplateQuestionnaireForm_Load(object sender, EventArgs e)
        {
            try
            {
                IUIHelper uiHelper = new UIHelper();

                // Stored settings for this company. A null or empty result takes the default
                // branch below.
                PurchaseWithInventoryTemplateSettingsList = uiHelper.GetPurchaseWithInventoryTemplateSettings(CompanyId);

                SetTaxRatesMap();

                PopulatePurchaseChildVoucherTypes();

                // Voucher type for the default rows. It stays empty unless exactly one purchase
                // child voucher type exists. With two or more, the user picks one per row, and
                // ValidatePurchaseWithInventoryTemplateSettings refuses the load when a needed row
                // has none.
                string firstPurchaseVoucherType = string.Empty;
                if (this.PurchaseChildVoucherTypes != null && this.PurchaseChildVoucherTypes.Count == 1)
                {
                    firstPurchaseVoucherType = this.PurchaseChildVoucherTypes[0];
                }

                PopulateRequiredLedgers();
                PopulatePurchaseLedger();
                PopulateShippingExpenseLedger();
                PopulateCessLedger();
                // First run for the company: the supplier column is shown, percent-wise purchase
                // and GST ledgers are selected, and the common ledger combo box is disabled to
                // match.
                if (PurchaseWithInventoryTemplateSettingsList == null || !PurchaseWithInventoryTemplateSettingsList.Any())
                {
                    rbYesCommonSupplier.Checked = true;

                    this.rbPctWisePurchaseLedger.Checked = true;
                    this.rbPctWiseGstLedger.Checked = true;

                    this.cbPurchaseLedgerNames.Enabled = this.rbCommonPurchaseLedger.Checked;

                    // Adds two default rows per tax-rate name, one Within State and one Outside
                    // State, so five names in the map give ten rows. These state strings are the
                    // exact values the validator and the row builder compare against, so the
                    // spelling must match theirs.
                    foreach (string taxRate in TaxRatesMap.Values)
                    {
                        PurchaseWithInventoryTemplateSettings PurchaseWithInventorySettings = new PurchaseWithInventoryTemplateSettings();
                        PurchaseWithInventorySettings.TaxRate = taxRate;
                        PurchaseWithInventorySettings.StateName = "Within State";
                        PurchaseWithInventorySettings.VoucherType = firstPurchaseVoucherType;
                        PurchaseWithInventoryTemplateSettingsList.Add(PurchaseWithInventorySettings);
                    }

                    foreach (string taxRate in TaxRatesMap.Values)
                    {
                        PurchaseWithInventoryTemplateSettings PurchaseWithInventorySettings = new PurchaseWithInventoryTemplateSettings();
                        PurchaseWithInventorySettings.TaxRate = taxRate;
                        PurchaseWithInventorySettings.StateName = "Outside State";
                        PurchaseWithInventorySettings.VoucherType = firstPurchaseVoucherType;
                        PurchaseWithInventoryTemplateSettingsList.Add(PurchaseWithInventorySettings);
                    }
                }
                else
                {
                    // Saved flags are read from the first row only. Save writes the same flags to
                    // every row, so any row would give the same answer.
                    this.rbYesCommonSupplier.Checked = PurchaseWithInventoryTemplateSettingsList[0].IsCommonSupplier;
                    this.rbNoCommonSupplier.Checked = !rbYesCommonSupplier.Checked;

                    this.rbCommonPurchaseLedger.Checked = PurchaseWithInventoryTemplateSettingsList[0].IsCommonPurchaseLedger;
                    this.rbPctWisePurchaseLedger.Checked = !PurchaseWithInventoryTemplateSettingsList[0].IsCommonPurchaseLedger;

                    this.rbCommonGstLedger.Checked = PurchaseWithInventoryTemplateSettingsList[0].IsCommonGstLedger;
                    this.rbPctWiseGstLedger.Checked = !PurchaseWithInventoryTemplateSettingsList[0].IsCommonGstLedger;

                    // The purchase ledger combo box is enabled only in common mode, and the saved
                    // name goes into its Text only then. The shipping and cess names are restored
                    // whenever they are non-blank.
                    this.cbPurchaseLedgerNames.Enabled = this.rbCommonPurchaseLedger.Checked;
                    if (rbCommonPurchaseLedger.Checked && !string.IsNullOrWhiteSpace(PurchaseWithInventoryTemplateSettingsList[0].PurchaseLedger))
                    {
                        this.cbPurchaseLedgerNames.Text = PurchaseWithInventoryTemplateSettingsList[0].PurchaseLedger;
                    }
                    if (!string.IsNullOrWhiteSpace(PurchaseWithInventoryTemplateSettingsList[0].ShippingExpenseLedgerName))
                    {
                        this.cbExpenseLedgerNames.Text = PurchaseWithInventoryTemplateSettingsList[0].ShippingExpenseLedgerName;
                    }
                    if (!string.IsNullOrWhiteSpace(PurchaseWithInventoryTemplateSettingsList[0].CessLedgerName))
                    {
                        this.cbCessLedgerName.Text = PurchaseWithInventoryTemplateSettingsList[0].CessLedgerName;
                    }
                }

                // Builds the GST grid after the radio buttons are set, because it reads
                // rbPctWiseGstLedger and rbCommonGstLedger to decide column visibility and how
                // many default rows to create.
                PopulateGstLedgerGrid();

                // Snapshot for the common GST toggle. At this point it is the same list object
                // that is bound to the GST grid.
                this.InMemoryPurchaseWithInventoryTemplateGstLedgerSettingsList = PurchaseWithInventoryTemplateGstLedgerSettingsList;

                // The settings grid is built last, so its SupplierName column visibility follows
                // the supplier choice made above.
                PopulatePurchaseWithInventoryTemplateSettings();
            }
            catch (Exception ex)

            {
                string message = "Exception while loading the Purchase template questionnaire Form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                // No detail flag is passed, so the user sees the fixed support text while the full
                // exception goes to the log. The form then closes because its data could not be
                // set up.
                ShowErrorMessage(message);
                this.Close();
            }
        }

        /// <summary>
        /// Rebuilds the GST grid's four columns from scratch, then binds either the stored GST rows
        /// or, when none are stored, the defaults. Clearing the columns first keeps a repeated call
        /// from stacking duplicate columns.
        /// </summary>
        private void PopulateGstLedgerGrid()
        {
            try
            {
                this.dgGstLedgerSetting.Columns.Clear();

                // Each combo column takes its choices from a selector object. ValueMember and
                // DisplayMember both point at Name, so the cell stores the same text it shows.
                this.dgGstLedgerSetting.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = "TaxRate",
                    HeaderText = "Tax Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxRateSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                this.dgGstLedgerSetting.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = "SGST",
                    HeaderText = "SGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                this.dgGstLedgerSetting.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = "CGST",
                    HeaderText = "CGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                this.dgGstLedgerSetting.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = "IGST",
                    HeaderText = "IGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                // The tax rate column shows only in percent-wise mode. In common mode one row
                // serves every rate, and Save blanks that row's TaxRate.
                if (dgGstLedgerSetting.Columns != null && dgGstLedgerSetting.Columns["TaxRate"] != null)
                {
                    dgGstLedgerSetting.Columns["TaxRate"].Visible = this.rbPctWiseGstLedger.Checked;
                }

                dgGstLedgerSetting.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;

                var PurchaseWithInventoryTemplateGstLedgerSettingsList = GetPurchaseWithInventoryTemplateGstLedgerSettings();

                // When no rows are stored, one row is added per tax-rate name except Tax - 0%,
                // which gets no GST ledgers. In common mode the loop stops after the first
                // non-zero name and leaves a single row.
                if (PurchaseWithInventoryTemplateGstLedgerSettingsList == null || !PurchaseWithInventoryTemplateGstLedgerSettingsList.Any())
                {
                    foreach (var taxRates in TaxRatesMap.Values)
                    {
                        if (!taxRates.Equals("Tax - 0%"))
                        {
                            PurchaseWithInventoryTemplateGstLedgerSettings PurchaseWithInventoryTemplateGstLedgerSettings = new PurchaseWithInventoryTemplateGstLedgerSettings();
                            PurchaseWithInventoryTemplateGstLedgerSettings.TaxRate = taxRates;
                            PurchaseWithInventoryTemplateGstLedgerSettingsList.Add(PurchaseWithInventoryTemplateGstLedgerSettings);
                            if (this.rbCommonGstLedger.Checked)
                            {
                                break;
                            }
                        }
                    }
                }

                // The field and the grid are bound to the same list, so edits to existing rows in
                // the grid change these same objects until Save rereads the grid.
                this.PurchaseWithInventoryTemplateGstLedgerSettingsList = PurchaseWithInventoryTemplateGstLedgerSettingsList;
                this.dgGstLedgerSetting.DataSource = PurchaseWithInventoryTemplateGstLedgerSettingsList;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating gst ledger grid. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Adds the five settings columns and binds the settings list. The columns are added
        /// without clearing first, so this must run once per form instance; Load is its only caller
        /// in this form.
        /// </summary>
        private void PopulatePurchaseWithInventoryTemplateSettings()
        {
            try
            {
                this.dgSettingLayout.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = "StateName",
                    HeaderText = "States",
                    ValueMember = "StateName",
                    DisplayMember = "StateName",
                    IDataSourceSelector = new StateSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                this.dgSettingLayout.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = "TaxRate",
                    HeaderText = "Tax Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxWithZeroRateSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                // The voucher type column names its member through nameof, so renaming the
                // property in PurchaseWithInventoryTemplateSettings keeps this binding in step.
                this.dgSettingLayout.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = "VoucherType",
                    HeaderText = "Voucher Type",
                    ValueMember = nameof(PurchaseWithInventoryTemplateSettings.VoucherType),
                    DisplayMember = nameof(PurchaseWithInventoryTemplateSettings.VoucherType),
                    IDataSourceSelector = new PurchaseVoucherTypeSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                this.dgSettingLayout.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn()
                {
                    MappingName = "SupplierName",
                    HeaderText = "SupplierName"
                });

                this.dgSettingLayout.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = "PurchaseLedger",
                    HeaderText = "Purchase Ledger",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new PurchaseLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                // The supplier column is visible only when a common supplier is chosen. Afterwards
                // rbYesCommonSuppliers_CheckedChanged keeps it in step.
                if (dgSettingLayout.Columns != null && dgSettingLayout.Columns["SupplierName"] != null)
                {
                    dgSettingLayout.Columns["SupplierName"].Visible = rbYesCommonSupplier.Checked;
                }

                this.dgSettingLayout.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;
                this.dgSettingLayout.DataSource = PurchaseWithInventoryTemplateSettingsList;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating Purchase template settings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Closing discards unsaved grid edits. In this form, settings are written to storage only
        /// through the Load button.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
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
        /// Reads the with-inventory flag from the shared settings object. A null settings object
        /// surfaces as a logged and rethrown exception.
        /// </summary>
        private bool IsAccountingWithInventory()
        {
            try
            {
                return PurchaseWithInventoryTemplateDataSettings.PurchaseWithInventoryTemplateWithInventory;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while checking is accounting with inventory. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        private void SetLocalAndCentralTaxNames(DataTable PurchasetemplateDataTable, List<string> localTaxNames, List<string> centralTaxNames,
            List<int> InvalidLocalTaxRates, List<int> invalidCentralTaxRates)
        {
            try
            {
                HashSet<int> localTaxRates = new HashSet<int>();
                HashSet<int> centralTaxRates = new HashSet<int>();

                foreach (DataRow row in PurchasetemplateDataTable.Rows)
                {
                    // Column names come from the mapping map, so the map must be loaded before
                    // this call. A missing SGST_Rate or IGST_Rate key throws KeyNotFoundException.
                    string sGSTRateStr = row[PurchaseWithInventoryTemplateFieldMappingMap["SGST_Rate"]].ToString();
                    string iGSTRateStr = row[PurchaseWithInventoryTemplateFieldMappingMap["IGST_Rate"]].ToString();

                    if (!string.IsNullOrWhiteSpace(sGSTRateStr))
                    {
                        localTaxRates.Add((int)(Convert.ToDouble(sGSTRateStr) * 2));
                    }

                    if (!string.IsNullOrWhiteSpace(iGSTRateStr))
                    {
                        // IGST is already the full central rate, so it is not doubled; a cell of
                        // 12.5 truncates to 12.
                        centralTaxRates.Add((int)Convert.ToDouble(iGSTRateStr));
                    }
                }

                // Each distinct rate is handled once. If SGST 9 appears on many rows, rate 18 is
                // looked up once and its name is added once, or 18 is added once to the invalid
                // list when TaxRatesMap has no such key.
                foreach (int taxRate in localTaxRates)
                {
                    if (taxRate != 0)
                    {
                        if (!TaxRatesMap.ContainsKey(taxRate))
                        {
                            InvalidLocalTaxRates.Add(taxRate);
                        }
                        else
                        {
                            localTaxNames.Add(TaxRatesMap[taxRate]);
                        }
                    }
                }

                foreach (int taxRate in centralTaxRates)
                {
                    if (taxRate != 0)
                    {
                        if (!TaxRatesMap.ContainsKey(taxRate))
                        {
                            invalidCentralTaxRates.Add(taxRate);
                        }
                        else
                        {
                            centralTaxNames.Add(TaxRatesMap[taxRate]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting local and central tax rates. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Checks in this order: unknown local rates, unknown central rates, SGST and CGST ledgers
        /// for each local name, then an IGST ledger for each central name. The first failure shows
        /// its detail and returns false, so one click reports one problem.
        /// </summary>
        private bool ValidateTaxRates(List<string> localTaxNames, List<string> centralTaxNames, List<int> invalidLocalTaxRates,
            List<int> invalidCentralTaxRates, PurchaseWithInventoryTemplateDataSettings PurchaseTemplateDataSettings)
        {
            try
            {
                if (invalidLocalTaxRates != null && invalidLocalTaxRates.Any())
                {
                    string message = "Do not find local tax rate name details for rates: " + String.Join(",", invalidLocalTaxRates.ToArray());
                    ShowErrorMessage(message, true);
                    return false;
                }

                if (invalidCentralTaxRates != null && invalidCentralTaxRates.Any())
                {
                    string message = "Do not find central tax rate name details for rates: " + String.Join(",", invalidCentralTaxRates.ToArray());
                    ShowErrorMessage(message, true);
                    return false;
                }

                foreach (var localTaxName in localTaxNames)
                {
                    PurchaseWithInventoryTemplateGstLedgerSettings PurchaseWithInventoryTemplateGstLedgerSettings = null;
                    // In common mode the first GST row serves every rate. Save has blanked that
                    // row's TaxRate, so a lookup by name would find nothing. Percent-wise mode
                    // matches the row whose TaxRate equals the name, and a missing row fails with
                    // the combined CGST/SGST message.
                    if(rbCommonGstLedger.Checked)
                    {
                        PurchaseWithInventoryTemplateGstLedgerSettings = PurchaseTemplateDataSettings.PurchaseWithInventoryTemplateGstLedgerSettingsList[0];
                    }
                    else if (PurchaseTemplateDataSettings != null && PurchaseTemplateDataSettings.PurchaseWithInventoryTemplateGstLedgerSettingsList != null &&
                        PurchaseTemplateDataSettings.PurchaseWithInventoryTemplateGstLedgerSettingsList.Any())
                    {
                        PurchaseWithInventoryTemplateGstLedgerSettings = PurchaseTemplateDataSettings.PurchaseWithInventoryTemplateGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName));
                    }

                    if (PurchaseWithInventoryTemplateGstLedgerSettings != null)
                    {
                        if (string.IsNullOrWhiteSpace(PurchaseWithInventoryTemplateGstLedgerSettings.SGST))
                        {
                            string message = "Kindly provide valid SGST Rates for tax rate: " + localTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }
                        else if (string.IsNullOrWhiteSpace(PurchaseWithInventoryTemplateGstLedgerSettings.CGST))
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

                // Central rates need only the IGST ledger. A row whose IGST is blank and a missing
                // row both give the same message.
                foreach (var centralTaxName in centralTaxNames)
                {
                    PurchaseWithInventoryTemplateGstLedgerSettings PurchaseWithInventoryTemplateGstLedgerSettings = null;
                    if (rbCommonGstLedger.Checked)
                    {
                        PurchaseWithInventoryTemplateGstLedgerSettings = PurchaseTemplateDataSettings.PurchaseWithInventoryTemplateGstLedgerSettingsList[0];
                    }
                    else if (PurchaseTemplateDataSettings != null && PurchaseTemplateDataSettings.PurchaseWithInventoryTemplateGstLedgerSettingsList != null &&
                       PurchaseTemplateDataSettings.PurchaseWithInventoryTemplateGstLedgerSettingsList.Any())
                    {
                        PurchaseWithInventoryTemplateGstLedgerSettings = PurchaseTemplateDataSettings.PurchaseWithInventoryTemplateGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName));
                    }

                    if (PurchaseWithInventoryTemplateGstLedgerSettings != null)
                    {
                        if (string.IsNullOrWhiteSpace(PurchaseWithInventoryTemplateGstLedgerSettings.IGST))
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
                _logger.Error($"Exception while validating tax rates. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Requires a Within State settings row with voucher type and purchase ledger for each
        /// local name, and an Outside State row for each central name. Tax - 0% is added to both
        /// lists first, so a zero-rate row is demanded for both states even when the data has no
        /// zero rates. The name is removed again on success, so the caller's lists end as they
        /// began.
        /// </summary>
        private bool ValidatePurchaseWithInventoryTemplateSettings(List<string> localTaxNames, List<string> centralTaxNames, PurchaseWithInventoryTemplateDataSettings PurchaseTemplateDataSettings)
        {
            try
            {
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
                    PurchaseWithInventoryTemplateSettings PurchaseWithInventoryTemplateSettings = null;

                    if (PurchaseTemplateDataSettings != null && PurchaseTemplateDataSettings.PurchaseWithInventoryTemplateSettingsList != null &&
                        PurchaseTemplateDataSettings.PurchaseWithInventoryTemplateSettingsList.Any())
                    {
                        // Matching is exact and case-sensitive on both TaxRate and StateName, and
                        // the first matching row is checked. Save has already rejected duplicate
                        // state and rate pairs.
                        PurchaseWithInventoryTemplateSettings = PurchaseTemplateDataSettings.PurchaseWithInventoryTemplateSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName) && m.StateName.Equals("Within State"));
                    }

                    if (PurchaseWithInventoryTemplateSettings != null)
                    {
                        if (string.IsNullOrWhiteSpace(PurchaseWithInventoryTemplateSettings.VoucherType))
                        {
                            string message = "Kindly provide valid [Within State -  Voucher Type] name for tax rate: " + localTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(PurchaseWithInventoryTemplateSettings.PurchaseLedger))
                        {
                            string message = "Kindly provide valid [Within State - Purchase Ledger] for tax rate: " + localTaxName;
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
                    PurchaseWithInventoryTemplateSettings PurchaseWithInventoryTemplateSettings = null;

                    if (PurchaseTemplateDataSettings != null && PurchaseTemplateDataSettings.PurchaseWithInventoryTemplateSettingsList != null &&
                        PurchaseTemplateDataSettings.PurchaseWithInventoryTemplateSettingsList.Any())
                    {
                        PurchaseWithInventoryTemplateSettings = PurchaseTemplateDataSettings.PurchaseWithInventoryTemplateSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName)
                            && m.StateName.Equals("Outside State"));
                    }

                    if (PurchaseWithInventoryTemplateSettings != null)
                    {
                        if (string.IsNullOrWhiteSpace(PurchaseWithInventoryTemplateSettings.VoucherType))
                        {
                            string message = "Kindly provide valid [Outside State - Voucher Type] name for tax rate: " + centralTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(PurchaseWithInventoryTemplateSettings.PurchaseLedger))
                        {
                            string message = "Kindly provide valid [Outside State - Purchase Ledger] for tax rate: " + centralTaxName;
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
                _logger.Error($"Exception while validating Purchase template settings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Builds the entity list for the whole data table. A TemplateDataLoadException from the
        /// row loop is logged and rethrown, so btnLoad_Click can show its message instead of the
        /// generic text.
        /// </summary>
        private List<PurchaseWithInventoryEntity> GetPurchaseWithInventoryEntities(PurchaseWithInventoryTemplateDataSettings PurchaseWithInventoryTemplateDataSettings)
        {
            try
            {
                List<PurchaseWithInventoryEntity> PurchaseWithInventoryEntities = new List<PurchaseWithInventoryEntity>();

                PopulatePurchaseWithInventorysListFromPurchaseWithInventoryTemplateDataTable(PurchaseWithInventoryTemplateDataSettings.PurchaseWithInventoryTemplateDataTable,
                    PurchaseWithInventoryEntities);

                return PurchaseWithInventoryEntities;
            }
            catch (TemplateDataLoadException ex)
            {
                _logger.Error($"Exception while getting sales entities. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting Purchase with inventory entities. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Returns one entry per non-zero GST component of a row, each paired with the ledger from
        /// the GST settings. CGST and SGST rates are doubled before lookup. For example, CGST 9 and
        /// SGST 9 with IGST blank give two entries at rate 18, carrying the CGST and SGST ledgers
        /// of the matching row. That doubled rate is what becomes TaxEntity.TaxRate.
        /// </summary>
        private List<(decimal gstRate, decimal gstValue, string gstLedger)> GetGstLedgersFromPurchaseWithInventoryTemplateFile(DataRow row)
        {
            try
            {
                List<(decimal gstRate, decimal gstValue, string gstLedger)> gstLedgers = new List<(decimal gstRate, decimal gstValue, string gstLedger)>();

                decimal CGSTRate, SGSTRate, IGSTRate, CGSTValue, SGSTValue, IGSTValue;
                // decimal.TryParse leaves 0 when it fails, so blank or non-numeric cells count as
                // no tax for that component and are skipped later.
                decimal.TryParse(row[PurchaseWithInventoryTemplateFieldMappingMap["CGST_Rate"]].ToString(), out CGSTRate);
                decimal.TryParse(row[PurchaseWithInventoryTemplateFieldMappingMap["SGST_Rate"]].ToString(), out SGSTRate);
                decimal.TryParse(row[PurchaseWithInventoryTemplateFieldMappingMap["IGST_Rate"]].ToString(), out IGSTRate);
                decimal.TryParse(row[PurchaseWithInventoryTemplateFieldMappingMap["CGST_Value"]].ToString(), out CGSTValue);
                decimal.TryParse(row[PurchaseWithInventoryTemplateFieldMappingMap["SGST_Value"]].ToString(), out SGSTValue);
                decimal.TryParse(row[PurchaseWithInventoryTemplateFieldMappingMap["IGST_Value"]].ToString(), out IGSTValue);

                CGSTRate *= 2; SGSTRate *= 2;
                var gstSettingsMap = new GstRateUtility().GetTaxRatesMap();
                AddLedgerUsingPurchaseWithInventoryTemplateGstLedgerSetting("CGST", gstSettingsMap, CGSTRate, CGSTValue, gstLedgers);
                AddLedgerUsingPurchaseWithInventoryTemplateGstLedgerSetting("SGST", gstSettingsMap, SGSTRate, SGSTValue, gstLedgers);
                AddLedgerUsingPurchaseWithInventoryTemplateGstLedgerSetting("IGST", gstSettingsMap, IGSTRate, IGSTValue, gstLedgers);

                return gstLedgers;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting marg gst ledger settings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Appends ledgers for one GST type. A rate of 0 or less is ignored, and a positive rate
        /// absent from the map throws and stops the whole load. A matching row contributes its
        /// CGST, SGST or IGST ledger. In common mode the flag from the first settings row makes
        /// every GST row match, because Save blanked their TaxRate. In percent-wise mode, a rate
        /// with no matching row adds nothing and raises no error.
        /// </summary>
        private void AddLedgerUsingPurchaseWithInventoryTemplateGstLedgerSetting(string gstType, Dictionary<decimal, string> gstRatesMap, decimal gstRate,
            decimal gstTaxValue, List<(decimal gstRate, decimal gstValue, string gstLedger)> gstLedgers)
        {
            try
            {
                if (gstRate > 0)
                {
                    if (gstRatesMap.ContainsKey(gstRate))
                    {
                        string taxRate = gstRatesMap[gstRate];
                        if (!string.IsNullOrWhiteSpace(taxRate))
                        {
                            foreach (var settings in PurchaseWithInventoryTemplateDataSettings.PurchaseWithInventoryTemplateGstLedgerSettingsList)
                            {
                                if (taxRate.Equals(settings.TaxRate) || PurchaseWithInventoryTemplateDataSettings.PurchaseWithInventoryTemplateSettingsList[0].IsCommonGstLedger)
                                {
                                    switch (gstType)
                                    {
                                        case "CGST":
                                            {
                                                gstLedgers.Add((gstRate, gstTaxValue, settings.CGST));
                                                break;
                                            }

                                        case "SGST":
                                            {
                                                gstLedgers.Add((gstRate, gstTaxValue, settings.SGST));
                                                break;
                                            }

                                        case "IGST":
                                            {
                                                gstLedgers.Add((gstRate, gstTaxValue, settings.IGST));
                                                break;
                                            }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        throw new Exception($"No GST Rate Settings found for: Type: {gstType} - Rate : {gstRate}");
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while FindPurchaseWithInventoryTemplateGstLedgerSetting. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Picks the settings row for one data row. The state comes from IGST alone. The tax name
        /// comes from the first of CGST times 2, SGST times 2 and IGST that is non-zero and found
        /// in the map. For example, CGST 6, SGST 6 and IGST 0 give Within State and the name for
        /// 12. No match throws, and the message names the state and tax name.
        /// </summary>
        private PurchaseWithInventoryTemplateSettings GetPurchaseWithInventoryRelatedDataFromPurchaseWithInventoryTemplateFile(DataRow row)
        {
            try
            {
                string stateName = "Within State";
                string taxRate = string.Empty;
                

                decimal CGSTRate, SGSTRate, IGSTRate,  CGSTValue, SGSTValue, IGSTValue;
                decimal.TryParse(row[PurchaseWithInventoryTemplateFieldMappingMap["CGST_Rate"]].ToString(), out CGSTRate);
                decimal.TryParse(row[PurchaseWithInventoryTemplateFieldMappingMap["SGST_Rate"]].ToString(), out SGSTRate);
                decimal.TryParse(row[PurchaseWithInventoryTemplateFieldMappingMap["IGST_Rate"]].ToString(), out IGSTRate);
                decimal.TryParse(row[PurchaseWithInventoryTemplateFieldMappingMap["CGST_Value"]].ToString(), out CGSTValue);
                decimal.TryParse(row[PurchaseWithInventoryTemplateFieldMappingMap["SGST_Value"]].ToString(), out SGSTValue);
                decimal.TryParse(row[PurchaseWithInventoryTemplateFieldMappingMap["IGST_Value"]].ToString(), out IGSTValue);


                // A row with IGST 18 is Outside State even if CGST is also filled.
                stateName = IGSTRate > 0 ? "Outside State" : "Within State";

                CGSTRate *= 2; SGSTRate *= 2;

                List<decimal> taxRates = new List<decimal>()
                {
                    CGSTRate, SGSTRate, IGSTRate
                };

                // Without this flag, a row whose rates are all zero would skip every candidate and
                // leave taxRate empty. With it, key 0 is tried.
                bool areAllTaxRatesZero = taxRates.All(r => decimal.Zero.Equals(r));

                var gstSettingsMap = new GstRateUtility().GetTaxRatesMap();
                foreach (var t in taxRates)
                {
                    if (!decimal.Zero.Equals(t) || areAllTaxRatesZero)
                    {
                        if (gstSettingsMap.ContainsKey(t))
                        {
                            taxRate = gstSettingsMap[t];
                            break;
                        }
                    }
                }

                // Returns the first row with the same state and tax name, compared
                // case-sensitively. Otherwise the throw below ends the load.
                foreach (var setting in this.PurchaseWithInventoryTemplateDataSettings.PurchaseWithInventoryTemplateSettingsList)
                {
                    if (stateName.Equals(setting.StateName) && taxRate.Equals(setting.TaxRate))
                    {
                        return setting;
                    }
                }

                throw new Exception("PurchaseWithInventoryTemplate Settings are missing for State: " + stateName + " and TaxRate: " + taxRate);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting Purchase related data from PurchaseTemplate file. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Turns each data row into one entity in four steps: the settings row gives voucher type,
        /// purchase ledger and, with a common supplier, the supplier name; then tax entries are
        /// added; then mapped template columns are applied on top; then the total is set. Any
        /// exception becomes a TemplateDataLoadException carrying rowCounter + 1 and the last
        /// column read. rowCounter is already incremented for the failing row, so a failure on the
        /// first data row reports 2.
        /// </summary>
        private void PopulatePurchaseWithInventorysListFromPurchaseWithInventoryTemplateDataTable(DataTable PurchaseTemplatedt, List<PurchaseWithInventoryEntity> PurchaseWithInventoryEntities)
        {
            int rowCounter = 0;
            string currentDebitFieldName = string.Empty;
            try
            {
                foreach (System.Data.DataRow row in PurchaseTemplatedt.Rows)
                {
                    _logger.Info($"rowNumber: {++rowCounter}");
                    PurchaseWithInventoryEntity PurchaseWithInventoryEntity = new PurchaseWithInventoryEntity();
                    List<(decimal gstRate, decimal gstValue, string gstLedger)> gstLedgers =  GetGstLedgersFromPurchaseWithInventoryTemplateFile(row);
                    PurchaseWithInventoryTemplateSettings PurchaseWithInventoryTemplateSettings = GetPurchaseWithInventoryRelatedDataFromPurchaseWithInventoryTemplateFile(row);
                    if (PurchaseWithInventoryTemplateSettings != null)
                    {
                        PurchaseWithInventoryEntity.VoucherType = PurchaseWithInventoryTemplateSettings.VoucherType;
                        PurchaseWithInventoryEntity.PurchaseLedgerName = PurchaseWithInventoryTemplateSettings.PurchaseLedger;
                        // A supplier name from settings is used only when the common supplier
                        // option was on. The Supplier_Name column below is appended to it, so with
                        // both set the result is the settings name, a space, then the cell text.
                        if (PurchaseWithInventoryTemplateSettings.IsCommonSupplier)
                        {
                            PurchaseWithInventoryEntity.SupplierName = PurchaseWithInventoryTemplateSettings.SupplierName;
                        }
                    }

                    // GST entries become TaxEntity objects named after their ledger, with rate and
                    // amount carried over unchanged.
                    List<BusinessEntity.QuickBooks.TaxEntity> TaxEntities = new List<BusinessEntity.QuickBooks.TaxEntity>();
                    foreach (var gstLedger in gstLedgers)
                    {
                        var gstRate = gstLedger.gstRate;
                        var gstValue = gstLedger.gstValue;
                        string gstLedgerName = gstLedger.gstLedger;
                        BusinessEntity.QuickBooks.TaxEntity TaxEntity = new BusinessEntity.QuickBooks.TaxEntity();
                        TaxEntity.TaxRate = gstRate;
                        TaxEntity.TaxName = gstLedgerName;
                        TaxEntity.TaxAmount = gstValue;
                        TaxEntities.Add(TaxEntity);
                    }
                    
                    // Cess is added only when a cess ledger is set and the mapping names a
                    // Cess_Value column. A blank or non-numeric cell counts as 0. No rate is set on
                    // the cess entry.
                    if (PurchaseWithInventoryTemplateSettings != null &&
                        !string.IsNullOrWhiteSpace(PurchaseWithInventoryTemplateSettings.CessLedgerName) &&
                        PurchaseWithInventoryTemplateFieldMappingMap.ContainsKey("Cess_Value") &&
                        !string.IsNullOrWhiteSpace(PurchaseWithInventoryTemplateFieldMappingMap["Cess_Value"]))
                    {
                        decimal.TryParse(row[PurchaseWithInventoryTemplateFieldMappingMap["Cess_Value"]].ToString(), out decimal cessValue);
                        TaxEntities.Add(new BusinessEntity.QuickBooks.TaxEntity()
                        {
                            TaxName = PurchaseWithInventoryTemplateSettings.CessLedgerName,
                            TaxAmount = cessValue
                        });
                    }

                    // Entries naming the same ledger are merged by summing their amounts, and the
                    // first entry's rate is kept. For example, CGST and SGST mapped to one ledger
                    // at 90 each give a single entry of 180. An incoming entry with a null name
                    // never merges and is added on its own.
                    foreach (BusinessEntity.QuickBooks.TaxEntity TaxEntity in TaxEntities)
                    {
                        bool alreadyExists = false;
                        foreach (var entity in PurchaseWithInventoryEntity.TaxEntities)
                        {
                            if (entity.TaxName != null && entity.TaxName.Equals(TaxEntity.TaxName))
                            {
                                alreadyExists = true;

                                entity.TaxAmount += TaxEntity.TaxAmount;
                                break;
                            }
                        }

                        if (!alreadyExists)
                        {
                            PurchaseWithInventoryEntity.TaxEntities.Add(TaxEntity);
                        }
                    }

                    // A mapping value may list several columns separated by commas, and blank
                    // names or columns missing from the table are skipped. Text fields are joined
                    // with one space when both the current value and the cell are non-blank:
                    // Narration mapped to Remarks,Reference with cells Paid and R1 yields Paid R1.
                    // A blank cell adds nothing.
                    foreach (var key in PurchaseWithInventoryTemplateFieldMappingMap.Keys)
                    {
                        var value = PurchaseWithInventoryTemplateFieldMappingMap[key];
                        if (!string.IsNullOrWhiteSpace(value))
                        {
                            string[] arr = value.Split(',');
                            foreach (string fieldName in arr)
                            {
                                if (!string.IsNullOrWhiteSpace(fieldName) && PurchaseTemplatedt.Columns.Contains(fieldName))
                                {
                                    // Recorded before the switch so that a failing conversion
                                    // reports this column. Keys with no case, such as the GST rate
                                    // and value keys, still update it.
                                    currentDebitFieldName = fieldName;
                                    switch (key)
                                    {
                                        // The cell is appended to the voucher type taken from the
                                        // settings row, so a settings value of Purchase plus a
                                        // cell of GST gives Purchase GST.
                                        case "Voucher_Type":
                                            {
                                                if (!string.IsNullOrWhiteSpace(PurchaseWithInventoryEntity.VoucherType) && !string.IsNullOrWhiteSpace(row[fieldName].ToString()))
                                                {
                                                    PurchaseWithInventoryEntity.VoucherType = PurchaseWithInventoryEntity.VoucherType + " " + row[fieldName].ToString();
                                                }
                                                else
                                                {
                                                    PurchaseWithInventoryEntity.VoucherType += row[fieldName].ToString();
                                                }

                                                break;
                                            }

                                        case "Invoice_Date":
                                            {
                                                // Convert.ToDateTime throws on text it cannot parse
                                                // and on DBNull, which ends the load and reports
                                                // this row and column.
                                                PurchaseWithInventoryEntity.InvoiceDate = Convert.ToDateTime(row[fieldName]);
                                                break;
                                            }

                                        case "Invoice_Number":
                                            {
                                                if (!string.IsNullOrWhiteSpace(PurchaseWithInventoryEntity.InvoiceNumber) && !string.IsNullOrWhiteSpace(row[fieldName].ToString()))
                                                {
                                                    PurchaseWithInventoryEntity.InvoiceNumber = PurchaseWithInventoryEntity.InvoiceNumber + " " + row[fieldName].ToString();
                                                }
                                                else
                                                {
                                                    PurchaseWithInventoryEntity.InvoiceNumber += row[fieldName].ToString();
                                                }

                                                break;
                                            }
                                        case "Supplier_Name":
                                            {
                                                if (!string.IsNullOrWhiteSpace(PurchaseWithInventoryEntity.SupplierName) && !string.IsNullOrWhiteSpace(row[fieldName].ToString()))
                                                {
                                                    PurchaseWithInventoryEntity.SupplierName = PurchaseWithInventoryEntity.SupplierName + " " + row[fieldName].ToString();
                                                }
                                                else
                                                {
                                                    PurchaseWithInventoryEntity.SupplierName += row[fieldName].ToString();
                                                }
                                                break;
                                            }

                                        // GSTIN, place of supply, narration, inventory name, HSN
                                        // code and unit all follow the same space-joining rule as
                                        // the fields above.
                                        case "Supplier_GSTIN":
                                            {
                                                if (!string.IsNullOrWhiteSpace(PurchaseWithInventoryEntity.SupplierGstIn) && !string.IsNullOrWhiteSpace(row[fieldName].ToString()))
                                                {
                                                    PurchaseWithInventoryEntity.SupplierGstIn = PurchaseWithInventoryEntity.SupplierGstIn + " " + row[fieldName].ToString();
                                                }
                                                else
                                                {
                                                    PurchaseWithInventoryEntity.SupplierGstIn += row[fieldName].ToString();
                                                }
                                                break;
                                            }

                                        case "Place_of_Supply":
                                            {
                                                if (!string.IsNullOrWhiteSpace(PurchaseWithInventoryEntity.PlaceOfSupply) && !string.IsNullOrWhiteSpace(row[fieldName].ToString()))
                                                {
                                                    PurchaseWithInventoryEntity.PlaceOfSupply = PurchaseWithInventoryEntity.PlaceOfSupply + " " + row[fieldName].ToString();
                                                }
                                                else
                                                {
                                                    PurchaseWithInventoryEntity.PlaceOfSupply += row[fieldName].ToString();
                                                }
                                                break;
                                            }
                                        case "Narration":
                                            {
                                                if (!string.IsNullOrWhiteSpace(PurchaseWithInventoryEntity.Narration) && !string.IsNullOrWhiteSpace(row[fieldName].ToString()))
                                                {
                                                    PurchaseWithInventoryEntity.Narration = PurchaseWithInventoryEntity.Narration + " " + row[fieldName].ToString();
                                                }
                                                else
                                                {
                                                    PurchaseWithInventoryEntity.Narration += row[fieldName].ToString();
                                                }
                                                break;
                                            }
                                        // Appended to the purchase ledger from the settings row,
                                        // which in common mode is the combo box choice saved onto
                                        // every row.
                                        case "Purchase_Ledger_Name":
                                            {
                                                if (!string.IsNullOrWhiteSpace(PurchaseWithInventoryEntity.PurchaseLedgerName) && !string.IsNullOrWhiteSpace(row[fieldName].ToString()))
                                                {
                                                    PurchaseWithInventoryEntity.PurchaseLedgerName = PurchaseWithInventoryEntity.PurchaseLedgerName + " " + row[fieldName].ToString();
                                                }
                                                else
                                                {
                                                    PurchaseWithInventoryEntity.PurchaseLedgerName += row[fieldName].ToString();
                                                }
                                                break;
                                            }
                                        case "Inventory_Name":
                                            {
                                                if (!string.IsNullOrWhiteSpace(PurchaseWithInventoryEntity.InventoryName) && !string.IsNullOrWhiteSpace(row[fieldName].ToString()))
                                                {
                                                    PurchaseWithInventoryEntity.InventoryName = PurchaseWithInventoryEntity.InventoryName + " " + row[fieldName].ToString();
                                                }
                                                else
                                                {
                                                    PurchaseWithInventoryEntity.InventoryName += row[fieldName].ToString();
                                                }
                                                break;
                                            }
                                        case "HSN_Code":
                                            {
                                                if (!string.IsNullOrWhiteSpace(PurchaseWithInventoryEntity.HsnCode) && !string.IsNullOrWhiteSpace(row[fieldName].ToString()))
                                                {
                                                    PurchaseWithInventoryEntity.HsnCode = PurchaseWithInventoryEntity.HsnCode + " " + row[fieldName].ToString();
                                                }
                                                else
                                                {
                                                    PurchaseWithInventoryEntity.HsnCode += row[fieldName].ToString();
                                                }
                                                break;
                                            }
                                        // Quantity, rate and amount overwrite rather than append.
                                        // When several columns are listed, the last one present
                                        // wins, and a blank or non-numeric cell sets 0.
                                        case "Inventory_Qty":
                                            {
                                                decimal inventoryQty;
                                                decimal.TryParse(row[fieldName].ToString(), out inventoryQty);
                                               
                                                PurchaseWithInventoryEntity.InventoryQty = inventoryQty;
                                                
                                                break;
                                            }
                                        case "Inventory_Rate":
                                            {
                                                decimal inventoryRate;
                                                decimal.TryParse(row[fieldName].ToString(), out inventoryRate);

                                                PurchaseWithInventoryEntity.InventoryRate = inventoryRate;

                                                break;
                                            }
                                        case "Inventory_UOM":
                                            {
                                                if (!string.IsNullOrWhiteSpace(PurchaseWithInventoryEntity.UnitOfMeasurement) && !string.IsNullOrWhiteSpace(row[fieldName].ToString()))
                                                {
                                                    PurchaseWithInventoryEntity.UnitOfMeasurement = PurchaseWithInventoryEntity.UnitOfMeasurement + " " + row[fieldName].ToString();
                                                }
                                                else
                                                {
                                                    PurchaseWithInventoryEntity.UnitOfMeasurement += row[fieldName].ToString();
                                                }
                                                break;
                                            }
                                        case "Inventory_Amount":
                                            {
                                                decimal inventoryAmount;
                                                decimal.TryParse(row[fieldName].ToString(), out inventoryAmount);

                                                PurchaseWithInventoryEntity.InventoryAmount = inventoryAmount;

                                                break;
                                            }
                                    }
                                }
                            }
                        }
                    }
                    // The upload screen checks Total against the item amount and its taxes.
                    PurchaseWithInventoryEntity.TotalAmount = PurchaseWithInventoryEntity.InventoryAmount + PurchaseWithInventoryEntity.TaxEntities.Sum(t => t.TaxAmount);
                    PurchaseWithInventoryEntities.Add(PurchaseWithInventoryEntity);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating Purchase entities from PurchaseTemplate dt. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw new TemplateDataLoadException(rowCounter + 1, currentDebitFieldName);
            }
        }

        /// <summary>
        /// Builds the key-to-column map from the shared settings' mapping list. It must run before
        /// any method that reads data-table columns by key.
        /// </summary>
        private void LoadPurchaseWithInventoryTemplateFieldMappingMap()
        {
            try
            {
                PurchaseWithInventoryTemplateFieldMappingMap = new Dictionary<string, string>();
                foreach (var entity in PurchaseWithInventoryTemplateDataSettings.PurchaseWithInventoryTemplateFieldMappingList)
                {
                    // A later entry with the same PririRaColumnName overwrites an earlier one.
                    // The map is rebuilt on every Load click.
                    PurchaseWithInventoryTemplateFieldMappingMap[entity.PririRaColumnName] = entity.PurchaseWithInventoryTemplateColumnName;
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while loading PurchaseWithInventoryTemplate field mapping map. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Runs the whole hand-off: save settings, build the column map, publish both lists on the
        /// shared settings object, collect and validate rates, build entities, open
        /// PurchaseWithInventoryForm, and close. Settings are stored before validation, so a click
        /// that fails validation still leaves the edited settings saved and keeps the form open for
        /// corrections.
        /// </summary>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            try
            {
                if (SavePurchaseWithInventoryTemplateSettings())
                {
                    LoadPurchaseWithInventoryTemplateFieldMappingMap();
                    // The validators and row builders read these lists from
                    // PurchaseWithInventoryTemplateDataSettings, not from the form's fields, so
                    // the lists must be copied before the checks below.
                    this.PurchaseWithInventoryTemplateDataSettings.PurchaseWithInventoryTemplateSettingsList = PurchaseWithInventoryTemplateSettingsList;
                    this.PurchaseWithInventoryTemplateDataSettings.PurchaseWithInventoryTemplateGstLedgerSettingsList = PurchaseWithInventoryTemplateGstLedgerSettingsList;
                    DataTable PurchasetemplateDataTable = PurchaseWithInventoryTemplateDataSettings.PurchaseWithInventoryTemplateDataTable;

                    List<string> localTaxNames = new List<string>();
                    List<string> centralTaxNames = new List<string>();
                    List<int> invalidLocalTaxRates = new List<int>();
                    List<int> invalidCentralTaxRates = new List<int>();
                    // The four lists start empty and this call fills them. The second validation
                    // runs only when the first passes.
                    SetLocalAndCentralTaxNames(PurchasetemplateDataTable, localTaxNames, centralTaxNames, invalidLocalTaxRates, invalidCentralTaxRates);
                    if (ValidateTaxRates(localTaxNames, centralTaxNames, invalidLocalTaxRates, invalidCentralTaxRates, PurchaseWithInventoryTemplateDataSettings)
                        && ValidatePurchaseWithInventoryTemplateSettings(localTaxNames, centralTaxNames, PurchaseWithInventoryTemplateDataSettings))
                    {
                        var PurchaseWithInventoryEntities = GetPurchaseWithInventoryEntities(PurchaseWithInventoryTemplateDataSettings);

                        PurchaseWithInventoryForm PurWithInvForm = new PurchaseWithInventoryForm(FileUtility, UiHelper, EntityMetadata,
                            PurchaseWithInventoryEntities);
                        PurWithInvForm.Show();

                        this.Close();
                    }
                }
            }
            catch (TemplateDataLoadException ex)
            {
                string message = "Exception while loading the data. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                string message1 = "Exception while loading the data. Exception: " + ex.Message;
                ShowErrorMessage(message1, true);
            }
            catch (Exception ex)
            {
                string message = "Exception while handling next button click event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Reads both grids, rejects duplicates, stamps the shared options onto each settings row
        /// and replaces the company's stored settings. On the first duplicate it shows the reason
        /// and returns false; storage errors are rethrown.
        /// </summary>
        private bool SavePurchaseWithInventoryTemplateSettings()
        {
            try
            {
                this.PurchaseWithInventoryTemplateGstLedgerSettingsList = ReadPurchaseWithInventoryTemplateGstLedgerSettings();
                // A tax-rate name may appear on only one GST row, and two rows with the same name
                // stop the save. Blank names are not counted.
                HashSet<string> taxRates = new HashSet<string>();
                foreach (var PurchaseWithInventoryTemplateGstLedgerSettings in this.PurchaseWithInventoryTemplateGstLedgerSettingsList)
                {
                    if (!string.IsNullOrWhiteSpace(PurchaseWithInventoryTemplateGstLedgerSettings.TaxRate))
                    {
                        if (!taxRates.Contains(PurchaseWithInventoryTemplateGstLedgerSettings.TaxRate))
                        {
                            taxRates.Add(PurchaseWithInventoryTemplateGstLedgerSettings.TaxRate);
                        }
                        else
                        {
                            ShowErrorMessage(PurchaseWithInventoryTemplateGstLedgerSettings.TaxRate + ":Tax Rate is duplicate. Kindly correct it.", true);
                            return false;
                        }
                    }
                }

                // Settings rows are rebuilt from the grid's view records in view order. Each row
                // gets the same supplier, inventory, ledger-mode, shipping and cess values, so
                // later code may read these from the first row.
                var records = this.dgSettingLayout.View.Records;
                if (records != null)
                {
                    PurchaseWithInventoryTemplateSettingsList.Clear();
                    foreach (var record in records)
                    {
                        var PurchaseWithInventorySetting = record.Data as PurchaseWithInventoryTemplateSettings;
                        PurchaseWithInventorySetting.IsCommonSupplier = this.rbYesCommonSupplier.Checked;
                        PurchaseWithInventorySetting.IsAccountingWithInventory = PurchaseWithInventoryTemplateDataSettings.PurchaseWithInventoryTemplateWithInventory;
                        PurchaseWithInventorySetting.IsCommonPurchaseLedger = this.rbCommonPurchaseLedger.Checked;
                        PurchaseWithInventorySetting.IsCommonGstLedger = this.rbCommonGstLedger.Checked;
                        // Shipping and cess store the combo box Text, while the purchase ledger
                        // below uses SelectedValue.
                        PurchaseWithInventorySetting.ShippingExpenseLedgerName = this.cbExpenseLedgerNames.Text != null ? this.cbExpenseLedgerNames.Text.ToString() : string.Empty;
                        PurchaseWithInventorySetting.CessLedgerName = this.cbCessLedgerName.Text != null ? this.cbCessLedgerName.Text.ToString() : string.Empty;
                        // In common purchase mode the combo box choice overrides each row's
                        // ledger. With no selection, the rows keep the ledger they already hold.
                        if (rbCommonPurchaseLedger.Checked && cbPurchaseLedgerNames.SelectedValue != null)
                        {
                            PurchaseWithInventorySetting.PurchaseLedger = cbPurchaseLedgerNames.SelectedValue.ToString();
                        }
                        PurchaseWithInventoryTemplateSettingsList.Add(PurchaseWithInventorySetting);
                    }

                    // The key joins state and name with an underscore, so two rows of Within State
                    // with Tax - 0% are rejected. Rows with a blank state or blank rate are not
                    // checked.
                    HashSet<string> hashSet = new HashSet<string>();
                    foreach (var PurchaseWithInventorySetting in PurchaseWithInventoryTemplateSettingsList)
                    {
                        if (!string.IsNullOrWhiteSpace(PurchaseWithInventorySetting.StateName) && !string.IsNullOrWhiteSpace(PurchaseWithInventorySetting.TaxRate))
                        {
                            if (!hashSet.Contains(PurchaseWithInventorySetting.StateName + "_" + PurchaseWithInventorySetting.TaxRate))
                            {
                                hashSet.Add(PurchaseWithInventorySetting.StateName + "_" + PurchaseWithInventorySetting.TaxRate);
                            }
                            else
                            {
                                ShowErrorMessage(PurchaseWithInventorySetting.StateName + "-" +
                                    PurchaseWithInventorySetting.TaxRate + ":State Name and Tax Rate combination is duplicate. Kindly correct it.", true);
                                return false;
                            }
                        }
                    }
                }

                // In common GST mode the tax-rate names are cleared before storing. Later code in
                // common mode therefore finds the GST ledgers through the first row or the common
                // flag, not by name.
                if(rbCommonGstLedger.Checked)
                {
                    foreach (var PurchaseWithInventoryTemplateGstLedgerSettings in PurchaseWithInventoryTemplateGstLedgerSettingsList)
                    {
                        PurchaseWithInventoryTemplateGstLedgerSettings.TaxRate = string.Empty;
                    }
                }

                // Deleting and then adding replaces every stored setting for the company. The
                // current Windows user name is passed along with the rows.
                IUIHelper UIHelper = new UIHelper();
                UIHelper.DeletePurchaseWithInventoryTemplateSettings(CompanyId);
                UIHelper.AddPurchaseWithInventoryTemplateSetting(CompanyId, PurchaseWithInventoryTemplateSettingsList, PurchaseWithInventoryTemplateGstLedgerSettingsList,
                    Environment.UserName);
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while saving Purchase template setting. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Returns the GST rows in the grid's current view order as a new list of the bound row
        /// objects. The list is empty when the view has no records.
        /// </summary>
        private List<PurchaseWithInventoryTemplateGstLedgerSettings> ReadPurchaseWithInventoryTemplateGstLedgerSettings()
        {
            try
            {
                List<PurchaseWithInventoryTemplateGstLedgerSettings> PurchaseWithInventoryTemplateGstLedgerSettingsList = new List<PurchaseWithInventoryTemplateGstLedgerSettings>();
                var records = this.dgGstLedgerSetting.View.Records;
                if (records != null)
                {
                    for (int i = 0; i < records.Count; i++)
                    {
                        PurchaseWithInventoryTemplateGstLedgerSettingsList.Add(records[i].Data as PurchaseWithInventoryTemplateGstLedgerSettings);
                    }
                }

                return PurchaseWithInventoryTemplateGstLedgerSettingsList;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while saving Purchase template setting. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Runs whenever the Yes button toggles, since unchecking it also raises CheckedChanged.
        /// During Load the button is set before the settings grid has columns, so the null check
        /// makes that early call do nothing. PopulatePurchaseWithInventoryTemplateSettings then
        /// sets the visibility itself.
        /// </summary>
        private void rbYesCommonSuppliers_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (dgSettingLayout.Columns != null && dgSettingLayout.Columns["SupplierName"] != null)
                {
                    dgSettingLayout.Columns["SupplierName"].Visible = rbYesCommonSupplier.Checked;
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while handling common supplier selection changed event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// rbPctWisePurchaseLedger has no handler. This button's CheckedChanged also fires when it
        /// becomes unchecked, so one handler covers both directions.
        /// </summary>
        private void rbCommonPurchaseLedger_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.cbPurchaseLedgerNames.Enabled = this.rbCommonPurchaseLedger.Checked;
            }
            catch (Exception ex)
            {
                string message = "Exception while handling common PurchaseWithInventory ledger check changed event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Loads the stored GST rows for the company. PopulateGstLedgerGrid falls back to defaults
        /// when the result is null or empty.
        /// </summary>
        private List<PurchaseWithInventoryTemplateGstLedgerSettings> GetPurchaseWithInventoryTemplateGstLedgerSettings()
        {
            try
            {
                IUIHelper UIHelper = new UIHelper();
                return UIHelper.GetPurchaseWithInventoryTemplateGstLedgerSettings(CompanyId);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting Purchase template gst ledger settings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Switching to common hides the rate column, saves the current rows into the snapshot and
        /// shows only the first row when there are several. Switching back rebinds the full
        /// snapshot. For example, with three rows, common mode shows row 1 and switching back shows
        /// all three; edits to row 1 in between are kept, because it is the same object. When Load
        /// sets the radio buttons before the grid has columns, the null check skips the call.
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
                        this.InMemoryPurchaseWithInventoryTemplateGstLedgerSettingsList = ReadPurchaseWithInventoryTemplateGstLedgerSettings();
                        if (this.InMemoryPurchaseWithInventoryTemplateGstLedgerSettingsList.Count > 1)
                        {
                            this.dgGstLedgerSetting.DataSource = new List<PurchaseWithInventoryTemplateGstLedgerSettings>() { this.InMemoryPurchaseWithInventoryTemplateGstLedgerSettingsList.First() };
                        }
                    }
                    else
                    {
                        this.dgGstLedgerSetting.DataSource = this.InMemoryPurchaseWithInventoryTemplateGstLedgerSettingsList;
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while handling common PurchaseWithInventory ledger check changed event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Removes the grid's selected rows. The change reaches storage only when the Load button
        /// saves the grid's current records.
        /// </summary>
        private void btnDeleteGstLedgerSettings_Click(object sender, EventArgs e)
        {
            try
            {
                this.dgGstLedgerSetting.DeleteSelectedRecords();
            }
            catch (Exception ex)
            {
                string message = "Exception while deleting gst ledger setting record. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// In common mode, pushes the common ledger into every settings row and rebinds so the
        /// grid shows it. A null selection, or percent-wise mode, leaves the rows untouched.
        /// </summary>
        private void cbPurchaseLedgerNames_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!rbCommonPurchaseLedger.Checked || cbPurchaseLedgerNames.SelectedValue == null)
                {
                    return;
                }

                var purchaseLedger = cbPurchaseLedgerNames.SelectedValue.ToString();
                foreach (var setting in PurchaseWithInventoryTemplateSettingsList)
                {
                    setting.PurchaseLedger = purchaseLedger;
                }
                // Rebinding the same list and refreshing makes the grid redraw ledger cells that
                // were changed in code rather than through the grid.
                dgSettingLayout.DataSource = PurchaseWithInventoryTemplateSettingsList;
                dgSettingLayout.Refresh();
            }
            catch (Exception ex)
            {
                string message = "Exception while handling PurchaseWithInventory ledger selected index changed. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }
    }
}
