/*
 * Collects per-company settings for importing sales rows that carry inventory and batch data, then
 * turns the loaded DataTable into SalesWithInventoryWithBatchEntity objects and opens
 * SalesWithInventoryWithBatchForm. On Load, saved settings are read through UIHelper, or default
 * rows are seeded for each tax rate name for both "Within State" and "Outside State"; ledger
 * combos and two grids are then bound. The Load button runs a fixed chain: save the grids, build
 * the field mapping map, scan the data for tax rates, check the GST ledger rows and the state/tax
 * rows, then convert each DataRow. Every row is matched to a settings row by state and tax rate
 * name, so the settings lists, TaxRatesMap and the field mapping map must all be filled before
 * conversion starts.
 */
using BusinessEntity;
using BusinessEntity.QuickBooks;
using BusinessEntity.Interface;
using BusinessEntity.SalesWithInventoryWithBatchTemplate;
using BusinessLayer;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using JaldeTix.Utility;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.ExceptionHelper;
using Utility.Interface;
using System.Reflection;

namespace JaldeTix.Tally.Template.SalesWithInventoryWithBatch
{
    public partial class SalesWithInventoryWithBatchTemplateQuestionnaireForm : Form
    {
        /// <summary>
        /// Logger named after the declaring type. Every method below logs through it before
        /// rethrowing or showing an error.
        /// </summary>
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Source of the company id and the ledger dictionary. It is also handed on, unchanged, to
        /// the next form.
        /// </summary>
        private IEntityMetadata EntityMetadata;
        /// <summary>
        /// Ledger lists keyed by category name. The keys read in this file are "TaxLedger",
        /// "SalesLedger" and "ExpenseLedgers". The constructor replaces this starting dictionary
        /// with EntityMetadata.Ledgers, and PopulateRequiredLedgers then adds only the keys that
        /// are still missing.
        /// </summary>
        Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// Rows bound to dgSettingLayout. Each row gives the voucher type, sales ledger and
        /// customer for one state and tax rate pair. Load either reads it from storage or seeds it.
        /// SaveSalesWithInventoryWithBatchTemplateSettings rebuilds it from the grid's records.
        /// </summary>
        public List<SalesWithInventoryWithBatchTemplateSettings> SalesWithInventoryWithBatchTemplateSettingsList { get; set; } = new List<SalesWithInventoryWithBatchTemplateSettings>();
        /// <summary>
        /// Rows bound to dgGstLedgerSetting, each naming the SGST, CGST and IGST ledgers for one
        /// tax rate name. It is replaced with the grid's current rows on every save.
        /// </summary>
        public List<SalesWithInventoryWithBatchTemplateGstLedgerSettings> SalesWithInventoryWithBatchTemplateGstLedgerSettingsList = new List<SalesWithInventoryWithBatchTemplateGstLedgerSettings>();
        /// <summary>
        /// Snapshot of the GST grid rows, used to restore them when the user leaves common GST
        /// ledger mode. Load sets it to the same list object as the field above.
        /// </summary>
        public List<SalesWithInventoryWithBatchTemplateGstLedgerSettings> InMemorySalesWithInventoryWithBatchTemplateGstLedgerSettingsList = new List<SalesWithInventoryWithBatchTemplateGstLedgerSettings>();

        /// <summary>
        /// Maps a numeric GST rate to its tax rate name, for example a key of 0 to "Tax - 0%". Tax
        /// rate names in both grids and in the saved settings are compared against these values,
        /// never against the numbers.
        /// </summary>
        Dictionary<decimal, string> TaxRatesMap = new Dictionary<decimal, string>();

        /// <summary>
        /// Company key passed to every UIHelper read, delete and add call, so settings are stored
        /// per company.
        /// </summary>
        public Guid CompanyId { get; }
        IFileUtility FileUtility;
        IUIHelper UiHelper;

        /// <summary>
        /// Sales child voucher type names, fetched once. When there is exactly one, it becomes the
        /// default voucher type of seeded rows.
        /// </summary>
        List<string> salesChildVoucherTypes = new List<string>();

        /// <summary>
        /// Settings passed in by the caller: the DataTable to import, the field mapping list and
        /// the with-inventory flag. btnLoad_Click copies the saved settings lists into it before
        /// validation, because the validation and conversion methods read from here.
        /// </summary>
        SalesWithInventoryWithBatchTemplateDataSettings SalesWithInventoryWithBatchTemplateDataSettings { get; set; }

        /// <summary>
        /// Maps a field key such as "SGST_Rate" to the DataTable column name, or to several names
        /// separated by commas. It stays null until btnLoad_Click builds it, so any method that
        /// reads it must run after that step.
        /// </summary>
        Dictionary<string, string> SalesWithInventoryWithBatchTemplateFieldMappingMap;

        /// <summary>
        /// Stores dependencies before InitializeComponent wires the event handlers. EntityMetadata
        /// and its Company must be non-null, or the constructor throws. All data loading waits for
        /// the Load event.
        /// </summary>
        public SalesWithInventoryWithBatchTemplateQuestionnaireForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, SalesWithInventoryWithBatchTemplateDataSettings salesTemplateDataSettings)
        {
            EntityMetadata = entityMetadata;
            FileUtility = fileUtility;
            UiHelper = uiHelper;
            CompanyId = EntityMetadata.Company.Guid;
            ledgersMap = EntityMetadata.Ledgers;
            SalesWithInventoryWithBatchTemplateDataSettings = salesTemplateDataSettings;
            InitializeComponent();
        }

        /// <summary>
        /// With showDetailException false the caller's text is replaced by a generic support
        /// message, so exception details only reach the log. Validation messages pass true so the
        /// user sees which rate or row is wrong.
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
            catch (Exception exception)
            {
                _logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Replaces TaxRatesMap with a fresh map from GstRateUtility. Load calls it before seeding
        /// rows, because seeding iterates the map's values.
        /// </summary>
        private void SetTaxRatesMap()
        {
            try
            {
                GstRateUtility gstRateUtility = new GstRateUtility();
                TaxRatesMap = gstRateUtility.GetTaxRatesMap();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting SalesWithInventoryWithBatch types map. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Fetches each ledger category only if its key is missing, so ledgers already supplied
        /// through EntityMetadata are not queried again. It must run before the three
        /// Populate…Ledger methods, which otherwise bind empty lists.
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                ILedgerBL ledgerBL = new LedgerBL();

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
            catch (Exception exception)
            {
                _logger.Error("Exception while populating required ledgers. Exception " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Binds the sales ledger combo to the names under "SalesLedger", sorted with the default
        /// string comparer. A missing key binds an empty list instead of throwing.
        /// </summary>
        private void PopulateSalesLedger()
        {
            try
            {
                List<string> ledgerNames = null;
                if (ledgersMap != null && ledgersMap.ContainsKey("SalesLedger"))
                {
                    ledgerNames = ledgersMap["SalesLedger"].Select(l => l.Name).ToList();
                }
                else
                {
                    ledgerNames = new List<string>();
                }
                ledgerNames.Sort();
                cbSalesLedgerNames.DataSource = ledgerNames;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating sales ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Same pattern as PopulateSalesLedger, but for the shipping expense combo and the
        /// "ExpenseLedgers" key.
        /// </summary>
        private void PopulateShippingExpenseLedger()
        {
            try
            {
                List<string> ledgerNames = null;
                if (ledgersMap != null && ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ledgerNames = ledgersMap["ExpenseLedgers"].Select(l => l.Name).ToList();
                }
                else
                {
                    ledgerNames = new List<string>();
                }
                ledgerNames.Sort();
                cbExpenseLedgerNames.DataSource = ledgerNames;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating shipping expense ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// The cess combo lists the tax ledgers under "TaxLedger", the same category used for GST
        /// ledgers, sorted by name.
        /// </summary>
        private void PopulateCessLedger()
        {
            try
            {
                List<string> ledgerNames = null;
                if (ledgersMap != null && ledgersMap.ContainsKey("TaxLedger"))
                {
                    ledgerNames = ledgersMap["TaxLedger"].Select(l => l.Name).ToList();
                }
                else
                {
                    ledgerNames = new List<string>();
                }
                ledgerNames.Sort();
                cbCessLedgerName.DataSource = ledgerNames;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating cess ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Queries voucher types only while the list is null or empty. A company with no sales
        /// child vouchers is therefore queried again on every call.
        /// </summary>
        private void PopulateSalesChildVoucherTypes()
        {
            try
            {
                if (salesChildVoucherTypes == null || salesChildVoucherTypes.Count == 0)
                {
                    IVoucherTypeBL voucherTypeBL = new VoucherTypeBL();
                    salesChildVoucherTypes = voucherTypeBL.GetAllSalesChildVouchers();
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating sales child voucher types. Exception " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// The order of steps matters. Saved settings are read first, and the branch below depends
        /// on them. The tax map and voucher types must exist before any defaults are seeded. The
        /// ledger combos must be bound before saved names are written into their Text. The GST grid
        /// must be filled before its list is snapshotted. The settings grid comes last because its
        /// column visibility reads the radio buttons. Any failure is logged, the generic error is
        /// shown and the form closes.
        /// </summary>
        private void SalesWithInventoryWithBatchTemplateQuestionnaireForm_Load(object sender, EventArgs e)
        {
            try
            {
                IUIHelper uIHelper = new UIHelper();
                SalesWithInventoryWithBatchTemplateSettingsList = uIHelper.GetSalesWithInventoryWithBatchTemplateSettings(CompanyId);

                SetTaxRatesMap();
                PopulateSalesChildVoucherTypes();

                string voucherName = string.Empty;
                // A default voucher type is used only when exactly one sales child voucher exists.
                // With two or more, seeded rows keep an empty voucher type, which
                // ValidateSalesWithInventoryWithBatchTemplateSettings later rejects until the user
                // picks one.
                if(salesChildVoucherTypes != null && salesChildVoucherTypes.Count == 1)
                {
                    voucherName = salesChildVoucherTypes[0];
                }

                PopulateRequiredLedgers();
                PopulateSalesLedger();
                PopulateShippingExpenseLedger();
                PopulateCessLedger();
                // With no saved rows this is a first run. The defaults are common customer, % wise
                // sales ledger and % wise GST ledger, and the sales ledger combo is disabled
                // because common sales ledger is unchecked.
                if (SalesWithInventoryWithBatchTemplateSettingsList == null || !SalesWithInventoryWithBatchTemplateSettingsList.Any())
                {
                    rbYesCommonCustomer.Checked = true;
                    rbPctWiseSalesLedger.Checked = true;
                    rbPctWiseGstLedger.Checked = true;
                    cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;
                    // Seeds one row per tax rate name for "Within State" and then the same names
                    // for "Outside State". A map with 5 names therefore gives 10 rows. These state
                    // strings must match those used in validation and row matching exactly.
                    foreach (string taxRate in TaxRatesMap.Values)
                    {
                        SalesWithInventoryWithBatchTemplateSettings settings = new SalesWithInventoryWithBatchTemplateSettings();
                        settings.TaxRate = taxRate;
                        settings.StateName = "Within State";
                        settings.VoucherType = voucherName;
                        SalesWithInventoryWithBatchTemplateSettingsList.Add(settings);
                    }

                    foreach (string taxRate in TaxRatesMap.Values)
                    {
                        SalesWithInventoryWithBatchTemplateSettings settings = new SalesWithInventoryWithBatchTemplateSettings();
                        settings.TaxRate = taxRate;
                        settings.StateName = "Outside State";
                        settings.VoucherType = voucherName;
                        SalesWithInventoryWithBatchTemplateSettingsList.Add(settings);
                    }
                }
                else
                {                    
                    // Save stamps the same flags and ledger names on every row, so the first saved
                    // row is enough to restore the radio buttons and combos. Setting Checked here
                    // can raise the CheckedChanged handlers before either grid has its columns.
                    rbYesCommonCustomer.Checked = SalesWithInventoryWithBatchTemplateSettingsList[0].IsCommonCustomer;
                    rbNoCommonCustomer.Checked = !rbYesCommonCustomer.Checked;
                    rbCommonSalesLedger.Checked = SalesWithInventoryWithBatchTemplateSettingsList[0].IsCommonSalesLedger;
                    rbPctWiseSalesLedger.Checked = !SalesWithInventoryWithBatchTemplateSettingsList[0].IsCommonSalesLedger;
                    rbCommonGstLedger.Checked = SalesWithInventoryWithBatchTemplateSettingsList[0].IsCommonGstLedger;
                    rbPctWiseGstLedger.Checked = !SalesWithInventoryWithBatchTemplateSettingsList[0].IsCommonGstLedger;
                    cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;
                    if (rbCommonSalesLedger.Checked)
                    {
                        // The saved sales ledger is put back into the combo only in common sales
                        // ledger mode. In % wise mode each row keeps its own ledger.
                        if (!string.IsNullOrWhiteSpace(SalesWithInventoryWithBatchTemplateSettingsList[0].SalesLedger))
                        {
                            cbSalesLedgerNames.Text = SalesWithInventoryWithBatchTemplateSettingsList[0].SalesLedger;
                        }
                    }
                    if (!string.IsNullOrWhiteSpace(SalesWithInventoryWithBatchTemplateSettingsList[0].ShippingExpenseLedgerName))
                    {
                        cbExpenseLedgerNames.Text = SalesWithInventoryWithBatchTemplateSettingsList[0].ShippingExpenseLedgerName;
                    }

                    if (!string.IsNullOrWhiteSpace(SalesWithInventoryWithBatchTemplateSettingsList[0].CessLedgerName))
                    {
                        cbCessLedgerName.Text = SalesWithInventoryWithBatchTemplateSettingsList[0].CessLedgerName;
                    }
                }

                PopulateGstLedgerGrid();

                // Both fields now point at the same list object, so switching to common GST mode
                // and back starts from the rows just loaded.
                InMemorySalesWithInventoryWithBatchTemplateGstLedgerSettingsList = SalesWithInventoryWithBatchTemplateGstLedgerSettingsList;

                PopulateSalesWithInventoryWithBatchTemplateSettings();
            }
            catch (Exception exception)
            {
                string message = "Exception while loading the sales template questionnaire Form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
                this.Close();
            }
        }

        /// <summary>
        /// Rebuilds the four GST grid columns, then binds either the saved GST rows or freshly
        /// seeded ones. The TaxRate column is shown only in % wise mode, because in common mode a
        /// single row serves every rate.
        /// </summary>
        private void PopulateGstLedgerGrid()
        {
            try
            {
                this.dgGstLedgerSetting.Columns.Clear();
                this.dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = "TaxRate",
                    HeaderText = "Tax Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxRateSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });
                this.dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = "SGST",
                    HeaderText = "SGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });
                this.dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = "CGST",
                    HeaderText = "CGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });
                this.dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = "IGST",
                    HeaderText = "IGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });
                // rbPctWiseGstLedger and rbCommonGstLedger share a panel, so this test and the
                // handler's test of !rbCommonGstLedger.Checked give the same result.
                if (this.dgGstLedgerSetting.Columns != null && this.dgGstLedgerSetting.Columns["TaxRate"] != null)
                {
                    this.dgGstLedgerSetting.Columns["TaxRate"].Visible = rbPctWiseGstLedger.Checked;
                }
                this.dgGstLedgerSetting.AutoSizeColumnsMode = AutoSizeColumnsMode.Fill;


                // Saved rows are read through UIHelper for this company. If there are any, they
                // are bound as they are and no defaults are added.
                List<SalesWithInventoryWithBatchTemplateGstLedgerSettings> sourceList = GetSalesWithInventoryWithBatchTemplateGstLedgerSettings();

                if (sourceList == null || !sourceList.Any())
                {
                    if (sourceList == null)
                    {
                        sourceList = new List<SalesWithInventoryWithBatchTemplateGstLedgerSettings>();
                    }
                    // Seeds a row for each non-zero tax rate name. Zero-rate names are skipped
                    // because zero rates are never checked for GST ledgers. In common mode the
                    // loop stops after the first non-zero name. For example, with names for 0, 5
                    // and 12 percent, % wise mode gives two rows and common mode gives one.
                    foreach (string taxRateName in TaxRatesMap.Values)
                    {
                        if (!taxRateName.Equals("Tax - 0%"))
                        {
                            var gstLedgerSetting = new SalesWithInventoryWithBatchTemplateGstLedgerSettings();
                            gstLedgerSetting.TaxRate = taxRateName;
                            sourceList.Add(gstLedgerSetting);
                            if (rbCommonGstLedger.Checked)
                            {
                                break;
                            }
                        }
                    }
                }

                // The field and the grid share one list, so
                // ReadSalesWithInventoryWithBatchTemplateGstLedgerSettings later sees edits made
                // through the grid.
                SalesWithInventoryWithBatchTemplateGstLedgerSettingsList = sourceList;
                this.dgGstLedgerSetting.DataSource = sourceList;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating gst ledger grid. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Appends the five settings grid columns without clearing existing ones, so it is called
        /// once, from Load. Combo columns take their choices from the selector classes.
        /// </summary>
        private void PopulateSalesWithInventoryWithBatchTemplateSettings()
        {
            try
            {
                this.dgSettingLayout.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = "StateName",
                    HeaderText = "States",
                    ValueMember = "StateName",
                    DisplayMember = "StateName",
                    IDataSourceSelector = new StateSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });

                this.dgSettingLayout.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = "TaxRate",
                    HeaderText = "Tax Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxWithZeroRateSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });

                this.dgSettingLayout.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = "VoucherType",
                    HeaderText = "Voucher Type",
                    ValueMember = "VoucherType",
                    DisplayMember = "VoucherType",
                    IDataSourceSelector = new SalesVoucherTypeSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });

                this.dgSettingLayout.Columns.Add(new GridTextColumn
                {
                    MappingName = "CustomerName",
                    HeaderText = "CustomerName",
                });

                this.dgSettingLayout.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = "SalesLedger",
                    HeaderText = "Sales Ledger",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new SalesLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });

                // The CustomerName column is shown only in common customer mode. Row conversion
                // reads CustomerName from these settings only in that mode.
                if (this.dgSettingLayout.Columns != null && this.dgSettingLayout.Columns["CustomerName"] != null)
                {
                    this.dgSettingLayout.Columns["CustomerName"].Visible = rbYesCommonCustomer.Checked;
                }
                this.dgSettingLayout.AutoSizeColumnsMode = AutoSizeColumnsMode.Fill;

                // Binds the same list object that Save later clears and refills.
                this.dgSettingLayout.DataSource = SalesWithInventoryWithBatchTemplateSettingsList;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating sales template settings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception exception)
            {
                string message = "Exception while closing the form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Returns the with-inventory flag from the supplied data settings. It throws if those
        /// settings are null.
        /// </summary>
        private bool IsAccountingWithInventory()
        {
            try
            {
                return SalesWithInventoryWithBatchTemplateDataSettings.SalesWithInventoryWithBatchTemplateWithInventory;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while checking is accounting with inventory. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        private void SetLocalAndCentralTaxNames(DataTable salestemplateDataTable, List<string> localTaxNames, List<string> centralTaxNames, List<int> InvalidLocalTaxRates, List<int> invalidCentralTaxRates)
        {
            try
            {
                HashSet<int> localTaxRates = new HashSet<int>();
                HashSet<int> centralTaxRates = new HashSet<int>();

                foreach (DataRow dataRow in salestemplateDataTable.Rows)
                {
                    string sgstRate = dataRow[SalesWithInventoryWithBatchTemplateFieldMappingMap["SGST_Rate"]].ToString();
                    string igstRate = dataRow[SalesWithInventoryWithBatchTemplateFieldMappingMap["IGST_Rate"]].ToString();

                    if (!string.IsNullOrWhiteSpace(sgstRate))
                    {
                        // Doubling SGST gives the total intra-state rate, since CGST and SGST
                        // normally carry equal halves. That total is the form in which TaxRatesMap
                        // keys rates.
                        localTaxRates.Add((int)(Convert.ToDouble(sgstRate) * 2));
                    }

                    if (!string.IsNullOrWhiteSpace(igstRate))
                    {
                        centralTaxRates.Add((int)Convert.ToDouble(igstRate));
                    }
                }

                // Rate 0 is never added to either result list, so zero-rate rows need no GST
                // ledgers. ValidateSalesWithInventoryWithBatchTemplateSettings adds the zero-rate
                // name itself.
                foreach (int localTaxRate in localTaxRates)
                {
                    if (localTaxRate != 0)
                    {
                        // The int rate is converted to decimal for the lookup. Rates with no name
                        // are returned to the caller, which stops the load and shows them to the
                        // user.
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
            catch (Exception exception)
            {
                _logger.Error("Exception while setting local and central tax rates. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Stops at the first problem, shows a detailed message and returns false. Unmapped rates
        /// are reported before any ledger check. Each local rate then needs non-blank SGST and CGST
        /// ledgers, and each central rate needs a non-blank IGST ledger.
        /// </summary>
        private bool ValidateTaxRates(List<string> localTaxNames, List<string> centralTaxNames, List<int> invalidLocalTaxRates, List<int> invalidCentralTaxRates, SalesWithInventoryWithBatchTemplateDataSettings salesTemplateDataSettings)
        {
            try
            {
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
                    SalesWithInventoryWithBatchTemplateGstLedgerSettings gstLedgerSetting = null;
                    // In common mode Save has blanked every GST row's TaxRate, so matching by name
                    // would fail. The first GST row is used for all rates instead, and an empty
                    // GST list makes this index throw.
                    if (rbCommonGstLedger.Checked)
                    {
                        gstLedgerSetting = salesTemplateDataSettings.SalesWithInventoryWithBatchTemplateGstLedgerSettingsList[0];
                    }
                    else if (salesTemplateDataSettings != null && salesTemplateDataSettings.SalesWithInventoryWithBatchTemplateGstLedgerSettingsList != null && salesTemplateDataSettings.SalesWithInventoryWithBatchTemplateGstLedgerSettingsList.Any())
                    {
                        // In % wise mode the GST row is found by exact tax rate name. If no row
                        // has that name, the else branch below rejects the rate.
                        gstLedgerSetting = salesTemplateDataSettings.SalesWithInventoryWithBatchTemplateGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName));
                    }
                    if (gstLedgerSetting != null)
                    {
                        if (string.IsNullOrWhiteSpace(gstLedgerSetting.SGST))
                        {
                            string message = "Kindly provide valid SGST Rates for tax rate: " + localTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(gstLedgerSetting.CGST))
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

                // Central (IGST) rates are checked the same way, but only the IGST ledger is
                // required.
                foreach (string centralTaxName in centralTaxNames)
                {
                    SalesWithInventoryWithBatchTemplateGstLedgerSettings gstLedgerSetting = null;
                    if (rbCommonGstLedger.Checked)
                    {
                        gstLedgerSetting = salesTemplateDataSettings.SalesWithInventoryWithBatchTemplateGstLedgerSettingsList[0];
                    }
                    else if (salesTemplateDataSettings != null && salesTemplateDataSettings.SalesWithInventoryWithBatchTemplateGstLedgerSettingsList != null && salesTemplateDataSettings.SalesWithInventoryWithBatchTemplateGstLedgerSettingsList.Any())
                    {
                        gstLedgerSetting = salesTemplateDataSettings.SalesWithInventoryWithBatchTemplateGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName));
                    }
                    if (gstLedgerSetting != null)
                    {
                        if (string.IsNullOrWhiteSpace(gstLedgerSetting.IGST))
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
            catch (Exception exception)
            {
                _logger.Error("Exception while validating tax rates. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Each tax rate name found in the data needs a settings row for the matching state, with a
        /// non-blank voucher type and sales ledger. Local names need "Within State" rows and
        /// central names need "Outside State" rows. The first failure shows a message and returns
        /// false.
        /// </summary>
        private bool ValidateSalesWithInventoryWithBatchTemplateSettings(List<string> localTaxNames, List<string> centralTaxNames, SalesWithInventoryWithBatchTemplateDataSettings salesTemplateDataSettings)
        {
            try
            {
                // "Tax - 0%" is added to both lists for the duration of the check, so zero-rate
                // rows always need Within State and Outside State settings. On success it is
                // removed again. On a false return it stays in the lists, which the caller then
                // discards.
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
                    SalesWithInventoryWithBatchTemplateSettings salesTemplateSettings = null;
                    if (salesTemplateDataSettings != null && salesTemplateDataSettings.SalesWithInventoryWithBatchTemplateSettingsList != null && salesTemplateDataSettings.SalesWithInventoryWithBatchTemplateSettingsList.Any())
                    {
                        // Matching uses the exact TaxRate and StateName strings. The TaxRate must
                        // equal a TaxRatesMap value, as it does for seeded rows.
                        salesTemplateSettings = salesTemplateDataSettings.SalesWithInventoryWithBatchTemplateSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName) && m.StateName.Equals("Within State"));
                    }
                    if (salesTemplateSettings != null)
                    {
                        if(string.IsNullOrWhiteSpace(salesTemplateSettings.VoucherType))
                        {
                            string message = "Kindly provide valid [Within State -  Voucher Type] name for tax rate: " + localTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(salesTemplateSettings.SalesLedger))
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
                foreach (string centralTaxName in centralTaxNames)
                {
                    SalesWithInventoryWithBatchTemplateSettings salesTemplateSettings = null;
                    if (salesTemplateDataSettings != null && salesTemplateDataSettings.SalesWithInventoryWithBatchTemplateSettingsList != null && salesTemplateDataSettings.SalesWithInventoryWithBatchTemplateSettingsList.Any())
                    {
                        salesTemplateSettings = salesTemplateDataSettings.SalesWithInventoryWithBatchTemplateSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName) && m.StateName.Equals("Outside State"));
                    }

                    if (salesTemplateSettings != null)
                    {
                        if (string.IsNullOrWhiteSpace(salesTemplateSettings.VoucherType))
                        {
                            string message = "Kindly provide valid [Outside State - Voucher Type] name for tax rate: " + centralTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(salesTemplateSettings.SalesLedger))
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

                // Removing the zero-rate name leaves the caller's lists as
                // SetLocalAndCentralTaxNames produced them.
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
            catch (Exception exception)
            {
                _logger.Error("Exception while validating sales template settings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Converts every row of the supplied DataTable. TemplateDataLoadException is logged under
        /// its own message and rethrown unchanged, so btnLoad_Click can show its text to the user.
        /// </summary>
        private List<SalesWithInventoryWithBatchEntity> GetSalesWithInventoryWithBatchEntities(SalesWithInventoryWithBatchTemplateDataSettings salesWithInventoryWithBatchTemplateDataSettings)
        {
            try
            {
                List<SalesWithInventoryWithBatchEntity> salesWithInventoryWithBatchEntities = new List<SalesWithInventoryWithBatchEntity>();
                PopulateSalesWithInventoryWithBatchsListFromSalesWithInventoryWithBatchTemplateDataTable(salesWithInventoryWithBatchTemplateDataSettings.SalesWithInventoryWithBatchTemplateDataTable, salesWithInventoryWithBatchEntities);
                return salesWithInventoryWithBatchEntities;
            }
            catch (TemplateDataLoadException templateDataLoadException)
            {
                _logger.Error("Exception while getting sales entities. Excpetion: " + ExceptionUtility.GetExceptionDetail(templateDataLoadException));
                throw;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting sales with inventory entities. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Returns one (rate, amount, ledger name) tuple per GST ledger applied to a row. Blank or
        /// non-numeric rates and values parse to 0. CGST and SGST rates are doubled before lookup,
        /// so CGST 9 is stored in its tuple as 18, not 9.
        /// </summary>
        private List<(decimal, decimal, string)> GetGstLedgersFromSalesWithInventoryWithBatchTemplateFile(DataRow row)
        {
            try
            {
                List<(decimal, decimal, string)> gstLedgers = new List<(decimal, decimal, string)>();
                decimal.TryParse(row[SalesWithInventoryWithBatchTemplateFieldMappingMap["CGST_Rate"]].ToString(), out decimal CGST_Rate);
                decimal.TryParse(row[SalesWithInventoryWithBatchTemplateFieldMappingMap["SGST_Rate"]].ToString(), out decimal SGST_Rate);
                decimal.TryParse(row[SalesWithInventoryWithBatchTemplateFieldMappingMap["IGST_Rate"]].ToString(), out decimal IGST_Rate);

                decimal.TryParse(row[SalesWithInventoryWithBatchTemplateFieldMappingMap["CGST_Value"]].ToString(), out decimal CGST_Value);
                decimal.TryParse(row[SalesWithInventoryWithBatchTemplateFieldMappingMap["SGST_Value"]].ToString(), out decimal SGST_Value);
                decimal.TryParse(row[SalesWithInventoryWithBatchTemplateFieldMappingMap["IGST_Value"]].ToString(), out decimal IGST_Value);

                // Turns each half rate into the combined rate used as the map key. Decimal
                // equality ignores trailing zeros, so "9.00" doubled to 18.00 still matches a key
                // of 18.
                CGST_Rate *= 2;
                SGST_Rate *= 2;

                // A new map is fetched from GstRateUtility for each row rather than reusing
                // TaxRatesMap.
                Dictionary<decimal, string> gstRatesMap = new GstRateUtility().GetTaxRatesMap();

                // All three types are tried for every row. A rate of 0 adds nothing, so an
                // intra-state row usually yields CGST and SGST tuples and an inter-state row an
                // IGST tuple.
                AddLedgerUsingSalesWithInventoryWithBatchTemplateGstLedgerSetting("CGST", gstRatesMap, CGST_Rate, CGST_Value, gstLedgers);
                AddLedgerUsingSalesWithInventoryWithBatchTemplateGstLedgerSetting("SGST", gstRatesMap, SGST_Rate, SGST_Value, gstLedgers);
                AddLedgerUsingSalesWithInventoryWithBatchTemplateGstLedgerSetting("IGST", gstRatesMap, IGST_Rate, IGST_Value, gstLedgers);

                return gstLedgers;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting marg gst ledger settings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Adds the ledger for one GST type, read from each GST settings row that matches the
        /// rate's name. A rate of 0 adds nothing. A positive rate missing from the map throws with
        /// the type and rate in the message. Example: a combined CGST rate of 18 whose name matches
        /// a GST row with CGST ledger L adds (18, value, L).
        /// </summary>
        void AddLedgerUsingSalesWithInventoryWithBatchTemplateGstLedgerSetting(string gstType, Dictionary<decimal,string> gstRatesMap, decimal gstRate, decimal gstTaxValue, List<(decimal,decimal, string)> gstLedgers)
        {
            try
            {
                if (gstRate > 0)
                {
                    if (gstRatesMap.ContainsKey(gstRate))
                    {
                        string taxRateName = gstRatesMap[gstRate];
                        if (!string.IsNullOrWhiteSpace(taxRateName))
                        {
                            foreach (SalesWithInventoryWithBatchTemplateGstLedgerSettings ledgerSetting in SalesWithInventoryWithBatchTemplateDataSettings.SalesWithInventoryWithBatchTemplateGstLedgerSettingsList)
                            {
                                // In common GST mode every GST row matches, because Save blanked
                                // their TaxRate. The common grid normally holds one row, so one
                                // tuple is added. The mode is read from the first settings row,
                                // which Save gives the same flag as every other row.
                                if (taxRateName.Equals(ledgerSetting.TaxRate) || SalesWithInventoryWithBatchTemplateDataSettings.SalesWithInventoryWithBatchTemplateSettingsList[0].IsCommonGstLedger)
                                {
                                    switch (gstType)
                                    {
                                        case "CGST":
                                            gstLedgers.Add((gstRate, gstTaxValue, ledgerSetting.CGST));
                                            break;
                                        case "SGST":
                                            gstLedgers.Add((gstRate, gstTaxValue, ledgerSetting.SGST));
                                            break;
                                        case "IGST":
                                            gstLedgers.Add((gstRate, gstTaxValue, ledgerSetting.IGST));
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
            catch (Exception exception)
            {
                _logger.Error("Exception while FindSalesWithInventoryWithBatchTemplateGstLedgerSetting. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// Picks the settings row for a data row by state and tax rate name. The state is "Outside
        /// State" when IGST is positive and "Within State" otherwise. The name comes from the first
        /// of doubled CGST, doubled SGST and IGST that is non-zero and found in the map. Example:
        /// CGST 2.5, SGST 2.5, IGST 0 gives Within State with rates [5, 5, 0], so the name for 5 is
        /// used. If no row matches, it throws.
        /// </summary>
        private SalesWithInventoryWithBatchTemplateSettings GetSalesWithInventoryWithBatchRelatedDataFromSalesWithInventoryWithBatchTemplateFile(DataRow row)
        {
            try
            {
                string stateName = "Within State";
                string taxRateName = string.Empty;

                decimal.TryParse(row[SalesWithInventoryWithBatchTemplateFieldMappingMap["CGST_Rate"]].ToString(), out decimal CGST_Rate);
                decimal.TryParse(row[SalesWithInventoryWithBatchTemplateFieldMappingMap["SGST_Rate"]].ToString(), out decimal SGST_Rate);
                decimal.TryParse(row[SalesWithInventoryWithBatchTemplateFieldMappingMap["IGST_Rate"]].ToString(), out decimal IGST_Rate);

                decimal.TryParse(row[SalesWithInventoryWithBatchTemplateFieldMappingMap["CGST_Value"]].ToString(), out decimal CGST_Value);
                decimal.TryParse(row[SalesWithInventoryWithBatchTemplateFieldMappingMap["SGST_Value"]].ToString(), out decimal SGST_Value);
                decimal.TryParse(row[SalesWithInventoryWithBatchTemplateFieldMappingMap["IGST_Value"]].ToString(), out decimal IGST_Value);

                if (IGST_Rate > 0)
                {
                    stateName = "Outside State";
                }

                CGST_Rate *= 2;
                SGST_Rate *= 2;

                List<decimal> taxRates = new List<decimal>() { CGST_Rate, SGST_Rate, IGST_Rate };

                // When all three rates are zero, the zero rate itself is looked up. This is how
                // zero-tax rows reach the "Tax - 0%" settings rows that validation requires.
                bool hasZeroTax = taxRates.All(r => decimal.Zero.Equals(r));

                Dictionary<decimal, string> gstRatesMap = new GstRateUtility().GetTaxRatesMap();

                foreach (var taxRate in taxRates)
                {
                    if (!decimal.Zero.Equals(taxRate) || hasZeroTax)
                    {
                        if (gstRatesMap.ContainsKey(taxRate))
                        {
                            taxRateName = gstRatesMap[taxRate];
                            break;
                        }
                    }
                }

                // The first settings row that matches is returned. Save rejects duplicate state
                // and tax rate pairs, so at most one row can match.
                foreach (SalesWithInventoryWithBatchTemplateSettings settings in SalesWithInventoryWithBatchTemplateDataSettings.SalesWithInventoryWithBatchTemplateSettingsList)
                {
                    if (stateName.Equals(settings.StateName) && taxRateName.Equals(settings.TaxRate))
                    {
                        return settings;

                    }
                }
                throw new Exception("SalesWithInventoryWithBatchTemplate Settings are missing for State: " + stateName + " and TaxRate: " + taxRateName);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting sales related data from salesTemplate file. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Builds one entity per DataRow. The settings, GST ledgers and field mapping map are
        /// applied in turn. Any exception is logged and replaced by a TemplateDataLoadException
        /// holding a row number and the last column name reached.
        /// </summary>
        private void PopulateSalesWithInventoryWithBatchsListFromSalesWithInventoryWithBatchTemplateDataTable(DataTable salesTemplatedt, List<SalesWithInventoryWithBatchEntity> salesWithInventoryWithBatchEntities)
        {
            // rowNumber is incremented before each row is processed, so it holds the 1-based index
            // of the row being handled. A failure on the third DataRow reports 4 to
            // TemplateDataLoadException.
            int rowNumber = 0;
            // Updated only inside the mapping loop. A failure before that loop reports the column
            // from the previous row, or an empty string on the first row.
            string columnName = string.Empty;

            try
            {
                foreach (DataRow row in salesTemplatedt.Rows)
                {
                    _logger.Info($"rowNumber: {++rowNumber}");
                    SalesWithInventoryWithBatchEntity salesWithInventoryWithBatchEntity = new SalesWithInventoryWithBatchEntity();

                    List<(decimal, decimal, string)> gstLedgers = GetGstLedgersFromSalesWithInventoryWithBatchTemplateFile(row);

                    SalesWithInventoryWithBatchTemplateSettings salesTemplateSettings = GetSalesWithInventoryWithBatchRelatedDataFromSalesWithInventoryWithBatchTemplateFile(row);
                    if (salesTemplateSettings != null)
                    {
                        salesWithInventoryWithBatchEntity.VoucherType = salesTemplateSettings.VoucherType;
                        salesWithInventoryWithBatchEntity.SalesLedgerName = salesTemplateSettings.SalesLedger;
                        // Customer name is taken from the settings only in common customer mode. A
                        // mapped Customer_Name column is still appended afterwards, so a settings
                        // name "A" and a cell "B" give "A B".
                        if (salesTemplateSettings.IsCommonCustomer)
                        {
                            salesWithInventoryWithBatchEntity.CustomerName = salesTemplateSettings.CustomerName;
                        }
                    }

                    List<TaxEntity> taxEntities = new List<TaxEntity>();

                    // Each GST tuple becomes a TaxEntity. The rate kept for CGST and SGST is the
                    // doubled combined rate.
                    foreach ((decimal tax_rate, decimal tax_amount, string tax_name) in gstLedgers)
                    {
                        TaxEntity taxEntity = new TaxEntity();
                        taxEntity.TaxRate = tax_rate;
                        taxEntity.TaxName = tax_name;
                        taxEntity.TaxAmount = tax_amount;
                        taxEntities.Add(taxEntity);
                    }

                    // Cess is added only when the matched settings name a cess ledger and the
                    // field mapping has a non-blank Cess_Value column. A blank or non-numeric cell
                    // counts as 0.
                    if (salesTemplateSettings != null && !string.IsNullOrWhiteSpace(salesTemplateSettings.CessLedgerName) && SalesWithInventoryWithBatchTemplateFieldMappingMap.ContainsKey("Cess_Value") && !string.IsNullOrWhiteSpace(SalesWithInventoryWithBatchTemplateFieldMappingMap["Cess_Value"]))
                    {
                        decimal.TryParse(row[SalesWithInventoryWithBatchTemplateFieldMappingMap["Cess_Value"]].ToString(), out decimal cessValue);
                        taxEntities.Add(new TaxEntity { TaxName = salesTemplateSettings.CessLedgerName, TaxAmount = cessValue });
                    }

                    // Taxes are merged by ledger name, so two taxes posted to the same ledger are
                    // summed into one entity, which keeps the first one's rate. For example, CGST
                    // 90 and SGST 90 both mapped to ledger L leave one L entity of 180.
                    foreach (TaxEntity taxEntity in taxEntities)
                    {
                        bool isTaxEntityFound = false;
                        foreach (TaxEntity eachTaxEntity in salesWithInventoryWithBatchEntity.TaxEntities)
                        {
                            if (eachTaxEntity.TaxName != null && eachTaxEntity.TaxName.Equals(taxEntity.TaxName))
                            {
                                isTaxEntityFound = true;
                                eachTaxEntity.TaxAmount += taxEntity.TaxAmount;
                                break;
                            }
                        }
                        if (!isTaxEntityFound)
                        {
                            salesWithInventoryWithBatchEntity.TaxEntities.Add(taxEntity);
                        }
                    }

                    // Each field key may map to several comma-separated columns. Only columns
                    // present in the DataTable are read, and keys not listed in the switch are
                    // ignored.
                    foreach (string key in SalesWithInventoryWithBatchTemplateFieldMappingMap.Keys)
                    {
                        string value = SalesWithInventoryWithBatchTemplateFieldMappingMap[key];
                        if (!string.IsNullOrWhiteSpace(value))
                        {
                            foreach (string subValue in value.Split(','))
                            {
                                if (!string.IsNullOrWhiteSpace(subValue) && salesTemplatedt.Columns.Contains(subValue))
                                {
                                    columnName = subValue;

                                    switch (key)
                                    {
                                        case "Voucher_Type":
                                            // Text fields are built by concatenation. Settings
                                            // values such as VoucherType come first, then each
                                            // non-blank cell is joined with a single space.
                                            // Example: Buyer_Address1 mapped to "Addr,City" with
                                            // cells "12 Road" and "North" gives "12 Road North".
                                            // When the current value is blank, the cell is
                                            // appended with no separator.
                                            if (!string.IsNullOrWhiteSpace(salesWithInventoryWithBatchEntity.VoucherType) && !string.IsNullOrWhiteSpace(row[subValue].ToString()))
                                            {
                                                salesWithInventoryWithBatchEntity.VoucherType = salesWithInventoryWithBatchEntity.VoucherType + " " + row[subValue].ToString();
                                            }
                                            else
                                            {
                                                salesWithInventoryWithBatchEntity.VoucherType += row[subValue].ToString();
                                            }
                                            break;
                                        case "Invoice_Date":
                                            // Date fields use Convert.ToDateTime, so a blank or
                                            // unparseable cell throws. That becomes a
                                            // TemplateDataLoadException naming this column.
                                            salesWithInventoryWithBatchEntity.InvoiceDate = Convert.ToDateTime(row[subValue]);
                                            break;
                                        case "Order_Date":
                                            salesWithInventoryWithBatchEntity.OrderDate = Convert.ToDateTime(row[subValue]);
                                            break;
                                        case "Order_Id":
                                            if (!string.IsNullOrWhiteSpace(salesWithInventoryWithBatchEntity.OrderId) && !string.IsNullOrWhiteSpace(row[subValue].ToString()))
                                            {
                                                salesWithInventoryWithBatchEntity.OrderId = salesWithInventoryWithBatchEntity.OrderId + " " + row[subValue].ToString();
                                            }
                                            else
                                            {
                                                salesWithInventoryWithBatchEntity.OrderId += row[subValue].ToString();
                                            }
                                            break;
                                        case "Invoice_Number":
                                            if (!string.IsNullOrWhiteSpace(salesWithInventoryWithBatchEntity.InvoiceNumber) && !string.IsNullOrWhiteSpace(row[subValue].ToString()))
                                            {
                                                salesWithInventoryWithBatchEntity.InvoiceNumber = salesWithInventoryWithBatchEntity.InvoiceNumber + " " + row[subValue].ToString();
                                            }
                                            else
                                            {
                                                salesWithInventoryWithBatchEntity.InvoiceNumber += row[subValue].ToString();
                                            }
                                            break;
                                        case "Customer_Name":
                                            if (!string.IsNullOrWhiteSpace(salesWithInventoryWithBatchEntity.CustomerName) && !string.IsNullOrWhiteSpace(row[subValue].ToString()))
                                            {
                                                salesWithInventoryWithBatchEntity.CustomerName = salesWithInventoryWithBatchEntity.CustomerName + " " + row[subValue].ToString();
                                            }
                                            else
                                            {
                                                salesWithInventoryWithBatchEntity.CustomerName += row[subValue].ToString();
                                            }
                                            break;
                                        case "Customer_GSTIN":
                                            if (!string.IsNullOrWhiteSpace(salesWithInventoryWithBatchEntity.CustomerGstIn) && !string.IsNullOrWhiteSpace(row[subValue].ToString()))
                                            {
                                                salesWithInventoryWithBatchEntity.CustomerGstIn = salesWithInventoryWithBatchEntity.CustomerGstIn + " " + row[subValue].ToString();
                                            }
                                            else
                                            {
                                                salesWithInventoryWithBatchEntity.CustomerGstIn += row[subValue].ToString();
                                            }
                                            break;
                                        case "Place_of_Supply":
                                            if (!string.IsNullOrWhiteSpace(salesWithInventoryWithBatchEntity.PlaceOfSupply) && !string.IsNullOrWhiteSpace(row[subValue].ToString()))
                                            {
                                                salesWithInventoryWithBatchEntity.PlaceOfSupply = salesWithInventoryWithBatchEntity.PlaceOfSupply + " " + row[subValue].ToString();
                                            }
                                            else
                                            {
                                                salesWithInventoryWithBatchEntity.PlaceOfSupply += row[subValue].ToString();
                                            }
                                            break;
                                        case "Buyer_Name":
                                            if (!string.IsNullOrWhiteSpace(salesWithInventoryWithBatchEntity.BuyerName) && !string.IsNullOrWhiteSpace(row[subValue].ToString()))
                                            {
                                                salesWithInventoryWithBatchEntity.BuyerName = salesWithInventoryWithBatchEntity.BuyerName + " " + row[subValue].ToString();
                                            }
                                            else
                                            {
                                                salesWithInventoryWithBatchEntity.BuyerName += row[subValue].ToString();
                                            }
                                            break;
                                        case "Buyer_Address1":
                                            if (!string.IsNullOrWhiteSpace(salesWithInventoryWithBatchEntity.BuyerAddress1) && !string.IsNullOrWhiteSpace(row[subValue].ToString()))
                                            {
                                                salesWithInventoryWithBatchEntity.BuyerAddress1 = salesWithInventoryWithBatchEntity.BuyerAddress1 + " " + row[subValue].ToString();
                                            }
                                            else
                                            {
                                                salesWithInventoryWithBatchEntity.BuyerAddress1 += row[subValue].ToString();
                                            }
                                            break;
                                        case "Buyer_Address2":
                                            if (!string.IsNullOrWhiteSpace(salesWithInventoryWithBatchEntity.BuyerAddress2) && !string.IsNullOrWhiteSpace(row[subValue].ToString()))
                                            {
                                                salesWithInventoryWithBatchEntity.BuyerAddress2 = salesWithInventoryWithBatchEntity.BuyerAddress2 + " " + row[subValue].ToString();
                                            }
                                            else
                                            {
                                                salesWithInventoryWithBatchEntity.BuyerAddress2 += row[subValue].ToString();
                                            }
                                            break;
                                        case "Narration":
                                            if (!string.IsNullOrWhiteSpace(salesWithInventoryWithBatchEntity.Narration) && !string.IsNullOrWhiteSpace(row[subValue].ToString()))
                                            {
                                                salesWithInventoryWithBatchEntity.Narration = salesWithInventoryWithBatchEntity.Narration + " " + row[subValue].ToString();
                                            }
                                            else
                                            {
                                                salesWithInventoryWithBatchEntity.Narration += row[subValue].ToString();
                                            }
                                            break;
                                        case "Sales_Ledger_Name":
                                            if (!string.IsNullOrWhiteSpace(salesWithInventoryWithBatchEntity.SalesLedgerName) && !string.IsNullOrWhiteSpace(row[subValue].ToString()))
                                            {
                                                salesWithInventoryWithBatchEntity.SalesLedgerName = salesWithInventoryWithBatchEntity.SalesLedgerName + " " + row[subValue].ToString();
                                            }
                                            else
                                            {
                                                salesWithInventoryWithBatchEntity.SalesLedgerName += row[subValue].ToString();
                                            }
                                            break;
                                        case "Inventory_Name":
                                            if (!string.IsNullOrWhiteSpace(salesWithInventoryWithBatchEntity.InventoryName) && !string.IsNullOrWhiteSpace(row[subValue].ToString()))
                                            {
                                                salesWithInventoryWithBatchEntity.InventoryName = salesWithInventoryWithBatchEntity.InventoryName + " " + row[subValue].ToString();
                                            }
                                            else
                                            {
                                                salesWithInventoryWithBatchEntity.InventoryName += row[subValue].ToString();
                                            }
                                            break;
                                        case "HSN_Code":
                                            if (!string.IsNullOrWhiteSpace(salesWithInventoryWithBatchEntity.HsnCode) && !string.IsNullOrWhiteSpace(row[subValue].ToString()))
                                            {
                                                salesWithInventoryWithBatchEntity.HsnCode = salesWithInventoryWithBatchEntity.HsnCode + " " + row[subValue].ToString();
                                            }
                                            else
                                            {
                                                salesWithInventoryWithBatchEntity.HsnCode += row[subValue].ToString();
                                            }
                                            break;
                                        case "Inventory_Qty":
                                            // Numeric fields use TryParse, so a bad cell becomes 0
                                            // instead of failing. With several mapped columns, the
                                            // last one read wins.
                                            decimal.TryParse(row[subValue].ToString(), out decimal inventoryQty);
                                            salesWithInventoryWithBatchEntity.InventoryQty = inventoryQty;
                                            break;
                                        case "Inventory_Rate":
                                            decimal.TryParse(row[subValue].ToString(), out decimal inventoryRate);
                                            salesWithInventoryWithBatchEntity.InventoryRate = inventoryRate;
                                            break;
                                        case "Inventory_UOM":
                                            if (!string.IsNullOrWhiteSpace(salesWithInventoryWithBatchEntity.UnitOfMeasurement) && !string.IsNullOrWhiteSpace(row[subValue].ToString()))
                                            {
                                                salesWithInventoryWithBatchEntity.UnitOfMeasurement = salesWithInventoryWithBatchEntity.UnitOfMeasurement + " " + row[subValue].ToString();
                                            }
                                            else
                                            {
                                                salesWithInventoryWithBatchEntity.UnitOfMeasurement += row[subValue].ToString();
                                            }
                                            break;
                                        case "Discount":
                                            decimal.TryParse(row[subValue].ToString(), out decimal discount);
                                            salesWithInventoryWithBatchEntity.Discount = discount;
                                            break;
                                        case "Inventory_Amount":
                                            decimal.TryParse(row[subValue].ToString(), out decimal inventoryAmount);
                                            salesWithInventoryWithBatchEntity.InventoryAmount = inventoryAmount;
                                            break;
                                        case "Batch_Number":
                                            if (!string.IsNullOrWhiteSpace(salesWithInventoryWithBatchEntity.BatchNumber) && !string.IsNullOrWhiteSpace(row[subValue].ToString()))
                                            {
                                                salesWithInventoryWithBatchEntity.BatchNumber = salesWithInventoryWithBatchEntity.BatchNumber + " " + row[subValue].ToString();
                                            }
                                            else
                                            {
                                                salesWithInventoryWithBatchEntity.BatchNumber += row[subValue].ToString();
                                            }
                                            break;
                                        case "Godown_Name":
                                            if (!string.IsNullOrWhiteSpace(salesWithInventoryWithBatchEntity.GodownName) && !string.IsNullOrWhiteSpace(row[subValue].ToString()))
                                            {
                                                salesWithInventoryWithBatchEntity.GodownName = salesWithInventoryWithBatchEntity.GodownName + " " + row[subValue].ToString();
                                            }
                                            else
                                            {
                                                salesWithInventoryWithBatchEntity.GodownName += row[subValue].ToString();
                                            }
                                            break;
                                        case "Expiry_Date":
                                            salesWithInventoryWithBatchEntity.ExpiryDate = Convert.ToDateTime(row[subValue]);
                                            break;
                                        case "Mfg_Date":
                                            salesWithInventoryWithBatchEntity.MfgDate = Convert.ToDateTime(row[subValue]);
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                        }
                    }
                    // The upload screen checks Total against the item amount and its taxes.
                    salesWithInventoryWithBatchEntity.TotalAmount = salesWithInventoryWithBatchEntity.InventoryAmount + salesWithInventoryWithBatchEntity.TaxEntities.Sum(t => t.TaxAmount);
                    // Rows are added in DataTable order, and one failure stops the whole
                    // conversion with no partial result returned.
                    salesWithInventoryWithBatchEntities.Add(salesWithInventoryWithBatchEntity);
                }

            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating sales entities from salesTemplate dt. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                // Only the row number and column reach the caller. The original exception detail
                // is in the log line above.
                throw new TemplateDataLoadException(rowNumber + 1, columnName);
            }
        }

        /// <summary>
        /// Rebuilds the map from the data settings' field mapping list, keyed by PririRaColumnName.
        /// A repeated key keeps the last mapping in the list.
        /// </summary>
        private void LoadSalesWithInventoryWithBatchTemplateFieldMappingMap()
        {
            try
            {
                SalesWithInventoryWithBatchTemplateFieldMappingMap = new Dictionary<string, string>();
                foreach (SalesWithInventoryWithBatchTemplateFieldMapping fieldMapping in SalesWithInventoryWithBatchTemplateDataSettings.SalesWithInventoryWithBatchTemplateFieldMappingList)
                {
                    SalesWithInventoryWithBatchTemplateFieldMappingMap[fieldMapping.PririRaColumnName] = fieldMapping.SalesWithInventoryWithBatchTemplateColumnName;
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while loading salesWithInventoryWithBatchTemplate field mapping map. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Save runs first, so the grids are persisted even if later validation fails and the form
        /// stays open. Only a full pass through all checks and conversion opens
        /// SalesWithInventoryWithBatchForm and closes this form.
        /// </summary>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            try
            {
                if (SaveSalesWithInventoryWithBatchTemplateSettings())
                {
                    // The map must be built before SetLocalAndCentralTaxNames and the row
                    // conversion, which both index it.
                    LoadSalesWithInventoryWithBatchTemplateFieldMappingMap();
                    // The validators and row conversion read the lists from the data settings
                    // object, so the lists just saved are copied there first.
                    SalesWithInventoryWithBatchTemplateDataSettings.SalesWithInventoryWithBatchTemplateSettingsList = SalesWithInventoryWithBatchTemplateSettingsList;
                    SalesWithInventoryWithBatchTemplateDataSettings.SalesWithInventoryWithBatchTemplateGstLedgerSettingsList = SalesWithInventoryWithBatchTemplateGstLedgerSettingsList;
                    DataTable dataTable = SalesWithInventoryWithBatchTemplateDataSettings.SalesWithInventoryWithBatchTemplateDataTable;

                    List<string> localTaxNames = new List<string>();
                    List<string> centralTaxNames = new List<string>();
                    List<int> InvalidLocalTaxRates = new List<int>();
                    List<int> invalidCentralTaxRates = new List<int>();

                    // Fills the four lists passed in. The two validators below then read them in
                    // order.
                    SetLocalAndCentralTaxNames(dataTable, localTaxNames, centralTaxNames, InvalidLocalTaxRates, invalidCentralTaxRates);
                    if (ValidateTaxRates(localTaxNames, centralTaxNames, InvalidLocalTaxRates, invalidCentralTaxRates, SalesWithInventoryWithBatchTemplateDataSettings))
                    {
                        if(ValidateSalesWithInventoryWithBatchTemplateSettings(localTaxNames, centralTaxNames, SalesWithInventoryWithBatchTemplateDataSettings))
                        {
                            List<SalesWithInventoryWithBatchEntity> salesWithInventoryWithBatchEntities = GetSalesWithInventoryWithBatchEntities(SalesWithInventoryWithBatchTemplateDataSettings);
                            // The entities and the same helpers and metadata are passed to the
                            // next form, which is shown modelessly before this one closes.
                            SalesWithInventoryWithBatchForm SalesWithInventoryWithBatchForm = new SalesWithInventoryWithBatchForm(FileUtility, UiHelper, EntityMetadata, salesWithInventoryWithBatchEntities);
                            SalesWithInventoryWithBatchForm.Show();
                            this.Close();
                        }
                    }
                }
            }
            catch (TemplateDataLoadException templateLoadException)
            {
                // For load exceptions the full detail goes to the log and only the exception's
                // Message is shown. That message carries the row and column.
                string message = "Exception while loading the data. Exception: " + ExceptionUtility.GetExceptionDetail(templateLoadException);
                _logger.Error(message);
                string message1 = "Exception while loading the data. Exception: " + templateLoadException.Message;
                ShowErrorMessage(message1, true);
            }
            catch (Exception exception)
            {
                // Any other failure is logged in full and shown as the generic support message.
                string message = "Exception while handling next button click event. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Shows an information box titled "Success".
        /// </summary>
        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Reads both grids, rejects duplicates, stamps the form-wide choices onto every settings
        /// row and then replaces the company's stored settings. It returns false, without storing
        /// anything, on the first duplicate. Exceptions are logged and rethrown.
        /// </summary>
        private bool SaveSalesWithInventoryWithBatchTemplateSettings()
        {
            try
            {
                SalesWithInventoryWithBatchTemplateGstLedgerSettingsList = this.ReadSalesWithInventoryWithBatchTemplateGstLedgerSettings();
                // Duplicate GST rows are detected by tax rate name, and blank names are not
                // checked. Two rows both named with the same rate stop the save.
                HashSet<string> TaxRateSet = new HashSet<string>();
                foreach (SalesWithInventoryWithBatchTemplateGstLedgerSettings gstLedgerSetting in SalesWithInventoryWithBatchTemplateGstLedgerSettingsList)
                {
                    if (!string.IsNullOrWhiteSpace(gstLedgerSetting.TaxRate))
                    {
                        if (!TaxRateSet.Contains(gstLedgerSetting.TaxRate))
                        {
                            TaxRateSet.Add(gstLedgerSetting.TaxRate);
                        }
                        else
                        {
                            ShowErrorMessage(gstLedgerSetting.TaxRate + ":Tax Rate is duplicate. Kindly correct it.", true);
                            return false;
                        }
                    }
                }

                // Rows come from the grid view, so rows added through "Add New Row" are included
                // and deleted rows are left out.
                RecordsList recordsList = this.dgSettingLayout.View.Records;
                if (recordsList != null)
                {
                    SalesWithInventoryWithBatchTemplateSettingsList.Clear();
                    foreach (var record in recordsList)
                    {
                        var salesWithInventoryWithBatchTemplateSetting = record.Data as SalesWithInventoryWithBatchTemplateSettings;
                        // These options apply to the whole form but are stored on every row, which
                        // is why Load can restore them from the first row alone.
                        salesWithInventoryWithBatchTemplateSetting.IsCommonCustomer = this.rbYesCommonCustomer.Checked;
                        // The with-inventory flag comes from the supplied data settings, not from
                        // any control on this form.
                        salesWithInventoryWithBatchTemplateSetting.IsAccountingWithInventory = SalesWithInventoryWithBatchTemplateDataSettings.SalesWithInventoryWithBatchTemplateWithInventory;
                        salesWithInventoryWithBatchTemplateSetting.IsCommonSalesLedger = this.rbCommonSalesLedger.Checked;
                        salesWithInventoryWithBatchTemplateSetting.IsCommonGstLedger = this.rbCommonGstLedger.Checked;
                        salesWithInventoryWithBatchTemplateSetting.ShippingExpenseLedgerName = this.cbExpenseLedgerNames.Text != null ? this.cbExpenseLedgerNames.Text.ToString() : string.Empty;
                        salesWithInventoryWithBatchTemplateSetting.CessLedgerName = this.cbCessLedgerName.Text != null ? this.cbCessLedgerName.Text.ToString() : string.Empty;
                        // The common sales ledger is copied to every row whenever the combo has a
                        // selected value. This happens only when the common sales ledger option is checked.
                        if(rbCommonSalesLedger.Checked && cbSalesLedgerNames.SelectedValue != null)
                        {
                            salesWithInventoryWithBatchTemplateSetting.SalesLedger = cbSalesLedgerNames.SelectedValue.ToString();
                        }
                        

                        // The list is rebuilt in the grid's view order.
                        SalesWithInventoryWithBatchTemplateSettingsList.Add(salesWithInventoryWithBatchTemplateSetting);
                    }


                    // Each state and tax rate pair may appear once. Two "Within State" rows with
                    // the same rate are rejected, since row matching would only ever use the
                    // first.
                    HashSet<string> stateTaxRateSet = new HashSet<string>();
                    foreach (SalesWithInventoryWithBatchTemplateSettings settings in SalesWithInventoryWithBatchTemplateSettingsList)
                    {
                        if (!string.IsNullOrWhiteSpace(settings.StateName) && !string.IsNullOrWhiteSpace(settings.TaxRate))
                        {
                            if (!stateTaxRateSet.Contains(settings.StateName + "_" + settings.TaxRate))
                            {
                                stateTaxRateSet.Add(settings.StateName + "_" + settings.TaxRate);
                            }
                            else
                            {
                                ShowErrorMessage(settings.StateName + "-" + settings.TaxRate + ":State Name and Tax Rate combination is duplicate. Kindly correct it.", true);
                                return false;
                            }
                        }
                    }
                }
                // In common GST mode the one GST row covers every rate, so its name is blanked
                // before storing. Validation and ledger lookup then use the first row without
                // matching by name.
                if (this.rbCommonGstLedger.Checked)
                {
                    foreach (SalesWithInventoryWithBatchTemplateGstLedgerSettings gstLedgerSetting in SalesWithInventoryWithBatchTemplateGstLedgerSettingsList)
                    {
                        gstLedgerSetting.TaxRate = string.Empty;
                    }
                }

                // Stored settings for the company are deleted and the new lists added, with the
                // current Windows user name recorded. The two calls are separate, so an add that
                // fails happens after the delete has already run.
                IUIHelper uiHelper = new UIHelper();
                uiHelper.DeleteSalesWithInventoryWithBatchTemplateSettings(CompanyId);
                uiHelper.AddSalesWithInventoryWithBatchTemplateSetting(CompanyId, SalesWithInventoryWithBatchTemplateSettingsList, SalesWithInventoryWithBatchTemplateGstLedgerSettingsList, Environment.UserName);

                return true;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while saving sales template setting. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Returns the data object of each record in the GST grid's view, in view order. The as
        /// cast gives null for any record whose data is another type.
        /// </summary>
        private List<SalesWithInventoryWithBatchTemplateGstLedgerSettings> ReadSalesWithInventoryWithBatchTemplateGstLedgerSettings()
        {
            try
            {
                List<SalesWithInventoryWithBatchTemplateGstLedgerSettings> myGstNetTemplateGstLedgerSettingsList = new List<SalesWithInventoryWithBatchTemplateGstLedgerSettings>();

                RecordsList recordsList = this.dgGstLedgerSetting.View.Records;
                if (recordsList != null)
                {
                    for (int i = 0; i < recordsList.Count; i++)
                    {
                        myGstNetTemplateGstLedgerSettingsList.Add(recordsList[i].Data as SalesWithInventoryWithBatchTemplateGstLedgerSettings);
                    }
                }
                return myGstNetTemplateGstLedgerSettingsList;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while saving sales template setting. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Only this button is wired, but choosing No unchecks Yes in the same panel and raises
        /// this handler too. The CustomerName column is hidden in both directions as needed.
        /// </summary>
        private void rbYesCommonCustomers_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.dgSettingLayout.Columns != null && this.dgSettingLayout.Columns["CustomerName"] != null)
                {
                    this.dgSettingLayout.Columns["CustomerName"].Visible = rbYesCommonCustomer.Checked;
                }
            }
            catch (Exception exception)
            {
                string message = "Exception while handling common supplier selection changed event. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// The sales ledger combo can be edited only in common sales ledger mode.
        /// </summary>
        private void rbCommonSalesLedger_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;
            }
            catch (Exception exception)
            {
                string message = "Exception while handling common SalesWithInventoryWithBatch ledger check changed event. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }
        /// <summary>
        /// Returns the GST rows stored for this company, as UIHelper supplies them.
        /// PopulateGstLedgerGrid seeds defaults when the result is null or empty.
        /// </summary>
        private List<SalesWithInventoryWithBatchTemplateGstLedgerSettings> GetSalesWithInventoryWithBatchTemplateGstLedgerSettings()
        {
            try
            {
                List<SalesWithInventoryWithBatchTemplateGstLedgerSettings> gstLedgerSettinglist = new List<SalesWithInventoryWithBatchTemplateGstLedgerSettings>();

                IUIHelper uiHelper = new UIHelper();
                gstLedgerSettinglist = uiHelper.GetSalesWithInventoryWithBatchTemplateGstLedgerSettings(CompanyId);
                return gstLedgerSettinglist;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting sales template gst ledger settings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// Raised on both transitions because the two GST radio buttons share a panel. Entering
        /// common mode snapshots the current rows and, when there are several, shows only the
        /// first. Leaving it rebinds the snapshot. The first row object is shared with the
        /// snapshot, so edits to it carry over, but rows added in common mode are not in the
        /// snapshot.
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
                        InMemorySalesWithInventoryWithBatchTemplateGstLedgerSettingsList = this.ReadSalesWithInventoryWithBatchTemplateGstLedgerSettings();
                        if(InMemorySalesWithInventoryWithBatchTemplateGstLedgerSettingsList.Count > 1)
                        {
                            this.dgGstLedgerSetting.DataSource = new List<SalesWithInventoryWithBatchTemplateGstLedgerSettings>()
                            {
                                InMemorySalesWithInventoryWithBatchTemplateGstLedgerSettingsList.First()
                            };
                        }                        
                    }
                    else
                    {
                        this.dgGstLedgerSetting.DataSource = InMemorySalesWithInventoryWithBatchTemplateGstLedgerSettingsList;
                    }
                }
            }
            catch (Exception exception)
            {
                string message = "Exception while handling common SalesWithInventoryWithBatch ledger check changed event. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Deletes the selected rows from the GST grid, which allows deleting. They vanish from the
        /// view's records, so the next Save does not store them.
        /// </summary>
        private void btnDeleteGstLedgerSettings_Click(object sender, EventArgs e)
        {
            try
            {
                this.dgGstLedgerSetting.DeleteSelectedRecords();
            }
            catch (Exception exception)
            {
                string message = "Exception while deleting gst ledger setting record. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Only acts in common sales ledger mode. Choosing a ledger writes it into every settings
        /// row, then rebinds and refreshes the settings grid so the change is visible.
        /// </summary>
        private void cbSalesLedgerNames_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!rbCommonSalesLedger.Checked)
                {
                    return;
                }
                var ledgerName = cbSalesLedgerNames.SelectedValue.ToString();
                // In common mode, picking a sales ledger overwrites the sales ledger of every
                // settings row.
                foreach (SalesWithInventoryWithBatchTemplateSettings settings in SalesWithInventoryWithBatchTemplateSettingsList)
                {
                    settings.SalesLedger = ledgerName;
                }
                dgSettingLayout.DataSource = SalesWithInventoryWithBatchTemplateSettingsList;
                dgSettingLayout.Refresh();
            }
            catch (Exception exception)
            {
                string message = "Exception while handling SalesWithInventoryWithBatch ledger selected index changed. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }
    }
}
