/*
 * Collects a company's sales import settings, saves them, checks an imported sales table against
 * them and turns its rows into SalesEntity objects for SalesForm. When the form loads, it reads
 * saved settings through UIHelper or seeds defaults, fills the ledger combos, then binds the GST
 * ledger grid and the state/tax-rate layout grid; both grids read the radio buttons, so they are
 * built after the buttons are set. The Load button saves both grids, builds
 * SalesTemplateFieldMappingMap and copies both settings lists into SalesTemplateDataSettings. It
 * then validates the table's tax rates and only after that converts rows, because the row readers
 * depend on that map and those lists.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.QuickBooks;
using BusinessEntity.SalesTemplate;
using BusinessLayer;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using JaldeTix.Utility;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Utility;
using Utility.ExceptionHelper;
using Utility.Interface;

namespace JaldeTix.Tally.Template.Sales
{
    public partial class SalesTemplateQuestionnaireForm : Form
    {
        /// <summary>
        /// Set once from EntityMetadata.Company.Guid; every read, delete and add of settings
        /// through UIHelper in this form is keyed by it.
        /// </summary>
        public Guid CompanyId { get; }
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// EntityMetadata supplies CompanyId and the ledger map here, and all three services are
        /// handed on to SalesForm after conversion; the settings reads and writes in this form
        /// create their own UIHelper instead of using UiHelper.
        /// </summary>
        private IEntityMetadata EntityMetadata;
        private IFileUtility FileUtility;
        private IUIHelper UiHelper;
        /// <summary>
        /// Maps each fixed field key such as "SGST_Rate", "Invoice_Number" or "Cess_Value" to the
        /// imported table's column name; a value may list several columns separated by commas. It
        /// stays null until LoadSalesTemplateFieldMappingMap runs in btnLoad_Click, so every row
        /// reader has to be called after that.
        /// </summary>
        private Dictionary<string, string> SalesTemplateFieldMappingMap;
        /// <summary>
        /// Ledger lists by category key. The constructor replaces this empty dictionary with
        /// EntityMetadata.Ledgers, and PopulateRequiredLedgers only fills keys that are absent from
        /// it.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();

        /// <summary>
        /// Rows of dgSettingLayout, one per state and tax rate name; SaveSalesTemplateSettings
        /// rebuilds it from the grid's records before it is stored and copied into
        /// SalesTemplateDataSettings.
        /// </summary>
        public List<SalesTemplateSettings> SalesTemplateSettingsList { get; set; } = new List<SalesTemplateSettings>();
        /// <summary>
        /// Rows of dgGstLedgerSetting; first set by PopulateGstLedgerGrid, then replaced with the
        /// grid's current records by SaveSalesTemplateSettings.
        /// </summary>
        public List<SalesTemplateGstLedgerSettings> SalesTemplateGstLedgerSettingsList = new List<SalesTemplateGstLedgerSettings>();
        /// <summary>
        /// Snapshot of the rate-wise GST rows, kept while the grid shows a single row in common
        /// mode, so that switching back to rate-wise mode can rebind the full list.
        /// </summary>
        public List<SalesTemplateGstLedgerSettings> InMemorySalesTemplateGstLedgerSettingsList = new List<SalesTemplateGstLedgerSettings>();

        /// <summary>
        /// Full GST rate to tax rate display name, from GstRateUtility. Lookups use the combined
        /// rate, so a 9 SGST or CGST rate is doubled to 18 before it is looked up.
        /// </summary>
        private Dictionary<decimal,string> TaxRatesMap = new Dictionary<decimal, string>();
        /// <summary>
        /// Sales child voucher type names, fetched once by PopulateSalesChildVoucherTypes and used
        /// to pick a default voucher type for seeded rows.
        /// </summary>
        private List<string> salesChildVoucherTypes = new List<string>();
        /// <summary>
        /// Brings in the imported DataTable, the field mapping list and the inventory flag;
        /// btnLoad_Click writes the saved settings lists into it, and
        /// AddLedgerUsingSalesTemplateGstLedgerSetting and GetSalesRelatedDataFromSalesTemplateFile
        /// read the lists from it rather than from this form's own fields.
        /// </summary>
        private SalesTemplateDataSettings SalesTemplateDataSettings { get; set; }

        /// <summary>
        /// Stores the dependencies before InitializeComponent; nothing here touches controls, and
        /// all data loading waits for the Load event.
        /// </summary>
        public SalesTemplateQuestionnaireForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, SalesTemplateDataSettings salesTemplateDataSettings)
        {
            EntityMetadata = entityMetadata;
            FileUtility = fileUtility;
            UiHelper = uiHelper;
            CompanyId = EntityMetadata.Company.Guid;
            ledgersMap = EntityMetadata.Ledgers;
            SalesTemplateDataSettings = salesTemplateDataSettings;
            InitializeComponent();
        }

        /// <summary>
        /// With showDetailException false the given message is not shown; the user sees a fixed
        /// text asking them to contact support, while callers log the detail themselves. A failure
        /// of MessageBox itself is logged and rethrown.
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
        /// Replaces TaxRatesMap with a fresh map; the Load handler calls it before seeding default
        /// rows from the map's values.
        /// </summary>
        private void SetTaxRatesMap()
        {
            try
            {
                TaxRatesMap = new GstRateUtility().GetTaxRatesMap();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting Sales types map. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Fetches each ledger category through LedgerBL only when its key is missing, so ledgers
        /// already supplied through EntityMetadata.Ledgers are reused. "TaxLedger" feeds the cess
        /// combo, "SalesLedger" feeds the common sales ledger combo and "ExpenseLedgers" feeds the
        /// shipping expense combo.
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                ILedgerBL ledgerBL = new LedgerBL();
                if(!ledgersMap.ContainsKey("TaxLedger"))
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
                _logger.Error($"Exception while populating required ledgers. Exception {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Binds the sorted sales ledger names to the common sales ledger combo; a null map or
        /// missing key gives an empty list instead of an error.
        /// </summary>
        private void PopulateSalesLedger()
        {
            try
            {
                List<string> salesLegerNames = null;
                if (ledgersMap != null && ledgersMap.ContainsKey("SalesLedger"))
                {
                    salesLegerNames = ledgersMap["SalesLedger"].Select(l => l.Name).ToList();
                }
                else
                {
                    salesLegerNames = new List<string>();
                }
                salesLegerNames.Sort();
                cbSalesLedgerNames.DataSource = salesLegerNames;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating sales ledgers. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Same pattern as PopulateSalesLedger, using the "ExpenseLedgers" entry for the shipping
        /// expense combo; with no entry the combo is bound to an empty list.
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
                _logger.Error($"Exception while populating shipping expense ledgers. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Cess ledger choices come from the "TaxLedger" entry, sorted by name; with no entry the
        /// combo is bound to an empty list.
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
                _logger.Error($"Exception while populating cess ledgers. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Queries VoucherTypeBL only while the list is null or empty, so later calls reuse the
        /// first result.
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
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating sales child voucher types. Exception {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Order matters: voucher types and tax rates are needed to seed default rows, the ledger
        /// combos are bound before saved names are written into their Text, and both grids are
        /// built after the radio buttons are set because they read them. Any failure is logged, the
        /// generic error is shown and the form closes.
        /// </summary>
        private void SalesTemplateQuestionnaireForm_Load(object sender, EventArgs e)
        {
            try
            {
                IUIHelper uiHelper = new UIHelper();
                SalesTemplateSettingsList = uiHelper.GetSalesTemplateSettings(CompanyId);
                SetTaxRatesMap();
                PopulateSalesChildVoucherTypes();
                // A default voucher type is filled in only when exactly one sales child voucher
                // type exists; with none or several, seeded rows keep an empty type, which
                // ValidateSalesTemplateSettings rejects until the user picks one.
                string defaultVoucherType = string.Empty;
                if(salesChildVoucherTypes != null && salesChildVoucherTypes.Count == 1)
                {
                    defaultVoucherType = salesChildVoucherTypes[0];
                }
                PopulateRequiredLedgers();
                PopulateSalesLedger();
                PopulateShippingExpenseLedger();
                PopulateCessLedger();
                // With no saved settings the defaults are common customer, rate-wise sales ledger
                // and rate-wise GST ledger, and the layout is seeded with every tax rate name
                // twice: first all Within State rows, then all Outside State rows. For example,
                // five rates in TaxRatesMap give ten rows.
                if (SalesTemplateSettingsList == null || SalesTemplateSettingsList.Any() == false)
                {
                    rbYesCommonCustomer.Checked = true;
                    rbPctWiseSalesLedger.Checked = true;
                    rbPctWiseGstLedger.Checked = true;
                    // The combo is usable only in common sales ledger mode, which these defaults
                    // leave off.
                    cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;
                    foreach (string taxRate in TaxRatesMap.Values)
                    {
                        SalesTemplateSettings template = new SalesTemplateSettings();
                        template.TaxRate = taxRate;
                        template.StateName = "Within State";
                        template.VoucherType = defaultVoucherType;
                        SalesTemplateSettingsList.Add(template);
                    }
                    foreach (string taxRate in TaxRatesMap.Values)
                    {
                        SalesTemplateSettings template = new SalesTemplateSettings();
                        template.TaxRate = taxRate;
                        template.StateName = "Outside State";
                        template.VoucherType = defaultVoucherType;
                        SalesTemplateSettingsList.Add(template);
                    }
                }
                else
                {
                    // Mode flags and ledger names are read from the first row only;
                    // SaveSalesTemplateSettings stamps the same flags and shipping and cess ledger
                    // names onto every row, so any row would give the same values.
                    rbYesCommonCustomer.Checked = SalesTemplateSettingsList[0].IsCommonCustomer;
                    // Setting one radio button to false does not check its partner, so No is set
                    // explicitly to leave exactly one of the pair checked.
                    rbNoCommonCustomer.Checked = !rbYesCommonCustomer.Checked;
                    rbCommonSalesLedger.Checked = SalesTemplateSettingsList[0].IsCommonSalesLedger;
                    rbPctWiseSalesLedger.Checked = !SalesTemplateSettingsList[0].IsCommonSalesLedger;
                    rbCommonGstLedger.Checked = SalesTemplateSettingsList[0].IsCommonGstLedger;
                    rbPctWiseGstLedger.Checked = !SalesTemplateSettingsList[0].IsCommonGstLedger;
                    cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;
                    // The saved sales ledger is shown in the combo only in common mode, where
                    // SaveSalesTemplateSettings wrote the combo's value onto every row.
                    if (rbCommonSalesLedger.Checked && !string.IsNullOrWhiteSpace(SalesTemplateSettingsList[0].SalesLedger))
                    {
                        cbSalesLedgerNames.Text = SalesTemplateSettingsList[0].SalesLedger;
                    }
                    if (!string.IsNullOrWhiteSpace(SalesTemplateSettingsList[0].ShippingExpenseLedgerName))
                    {
                        cbExpenseLedgerNames.Text = SalesTemplateSettingsList[0].ShippingExpenseLedgerName;
                    }
                    if (!string.IsNullOrWhiteSpace(SalesTemplateSettingsList[0].CessLedgerName))
                    {
                        cbCessLedgerName.Text = SalesTemplateSettingsList[0].CessLedgerName;
                    }
                }

                // PopulateGstLedgerGrid reads the GST radio buttons and
                // PopulateSalesTemplateSettings reads the customer radio buttons, so both run
                // after the branch above; the snapshot starts out as the same list object the GST
                // grid is bound to.
                PopulateGstLedgerGrid();
                InMemorySalesTemplateGstLedgerSettingsList = SalesTemplateGstLedgerSettingsList;
                PopulateSalesTemplateSettings();
            }
            catch (Exception ex)
            {
                // ShowErrorMessage is called without the detail flag, so the user sees only the
                // generic text before the form closes.
                string exceptionMessage = $"Exception while loading the sales template questionnaire Form. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
                Close();
            }
        }

        /// <summary>
        /// Rebuilds the GST ledger grid with a tax rate name column plus SGST, CGST and IGST ledger
        /// columns, each a drop-down list filled by its selector. The tax rate column is hidden in
        /// common GST mode, where one row serves all rates.
        /// </summary>
        private void PopulateGstLedgerGrid()
        {
            try
            {
                this.dgGstLedgerSetting.Columns.Clear();
                this.dgGstLedgerSetting.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = "TaxRate",
                    HeaderText = "Tax Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxRateSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDownList,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                this.dgGstLedgerSetting.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = "SGST",
                    HeaderText = "SGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDownList,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                this.dgGstLedgerSetting.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = "CGST",
                    HeaderText = "CGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDownList,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                this.dgGstLedgerSetting.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = "IGST",
                    HeaderText = "IGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDownList,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                if (this.dgGstLedgerSetting.Columns != null && this.dgGstLedgerSetting.Columns["TaxRate"] != null)
                {
                    this.dgGstLedgerSetting.Columns["TaxRate"].Visible = rbPctWiseGstLedger.Checked;
                }
                this.dgGstLedgerSetting.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;

                // Saved GST rows are used as they are. When there are none, one row is seeded per
                // non-zero tax rate name, or just the first non-zero one in common mode. The zero
                // rate is skipped, which matches ValidateTaxRates and
                // AddLedgerUsingSalesTemplateGstLedgerSetting, since neither looks up a GST ledger
                // for a zero rate.
                var gstItemsList = GetSalesTemplateGstLedgerSettings();
                if (gstItemsList == null || gstItemsList.Any() == false)
                {
                    foreach (string taxRate in TaxRatesMap.Values)
                    {
                        if (!(taxRate.Equals("Tax - 0%")))
                        {
                            SalesTemplateGstLedgerSettings gstItems = new SalesTemplateGstLedgerSettings();
                            gstItems.TaxRate = taxRate;
                            gstItemsList.Add(gstItems);
                            if (rbCommonGstLedger.Checked)
                            {
                                break;
                            }
                        }
                    }
                }
                // The field and the grid's data source are the same list object, so edits made in
                // the grid change the field's rows.
                SalesTemplateGstLedgerSettingsList = gstItemsList;
                this.dgGstLedgerSetting.DataSource = gstItemsList;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating gst ledger grid. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Builds the layout grid's columns and binds SalesTemplateSettingsList. Columns are added
        /// without clearing, and the only caller is the Load handler. State, tax rate (including
        /// the zero rate), voucher type and sales ledger are drop-downs; customer name is free
        /// text.
        /// </summary>
        private void PopulateSalesTemplateSettings()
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
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDownList,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });
                this.dgSettingLayout.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = "TaxRate",
                    HeaderText = "Tax Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxWithZeroRateSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDownList,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });
                this.dgSettingLayout.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = "VoucherType",
                    HeaderText = "Voucher Type",
                    ValueMember = "VoucherType",
                    DisplayMember = "VoucherType",
                    IDataSourceSelector = new SalesVoucherTypeSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDownList,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });
                this.dgSettingLayout.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn()
                {
                    MappingName = "CustomerName",
                    HeaderText = "CustomerName"
                });
                this.dgSettingLayout.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = "SalesLedger",
                    HeaderText = "Sales Ledger",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new SalesLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDownList,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                // The customer name column shows only when Yes is chosen for common customer; that
                // row's value is copied onto each invoice during conversion.
                if (this.dgSettingLayout.Columns != null && this.dgSettingLayout.Columns["CustomerName"] != null)
                {
                    this.dgSettingLayout.Columns["CustomerName"].Visible = rbYesCommonCustomer.Checked;
                }
                this.dgSettingLayout.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;

                dgSettingLayout.DataSource = SalesTemplateSettingsList;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating sales template settings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Closes without saving; settings reach the store only through the Load button.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                string exceptionMessage = $"Exception while closing the form. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// Reports the inventory flag from the data settings passed into the constructor.
        /// </summary>
        private bool IsAccountingWithInventory()
        {
            try
            {
                return SalesTemplateDataSettings.SalesTemplateWithInventory;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while checking is accounting with inventory. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        private void SetLocalAndCentralTaxNames(DataTable salestemplateDataTable, List<string> localTaxNames, List<string> centralTaxNames, List<int> InvalidLocalTaxRates, List<int> invalidCentralTaxRates)
        {
            try
            {
                HashSet<int> localTaxRates = new HashSet<int>(); ;
                HashSet<int> centralTaxRates = new HashSet<int>();
                foreach (DataRow row in salestemplateDataTable.Rows)
                {
                    string sgstRateStr = row[this.SalesTemplateFieldMappingMap["SGST_Rate"]].ToString();
                    string igstRateStr = row[this.SalesTemplateFieldMappingMap["IGST_Rate"]].ToString();
                    if (!string.IsNullOrWhiteSpace(sgstRateStr))
                    {
                        localTaxRates.Add((int)(Convert.ToDouble(sgstRateStr) * 2));
                    }
                    if (!string.IsNullOrWhiteSpace(igstRateStr))
                    {
                        centralTaxRates.Add((int)Convert.ToDouble(igstRateStr));
                    }
                }
                // The int rate converts implicitly to the map's decimal key, so 18 finds the entry
                // for 18.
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
        /// Checks that every rate found in the data has GST ledgers. Unknown rates fail first,
        /// local before central; then each local name needs SGST and CGST ledgers and each central
        /// name needs an IGST ledger. In common mode the first GST row serves every name; otherwise
        /// the row whose TaxRate equals the name is used. The first problem is shown in detail, and
        /// false stops the Load click.
        /// </summary>
        private bool ValidateTaxRates(List<string> localTaxNames, List<string> centralTaxNames, List<int> invalidLocalTaxRates, List<int> invalidCentralTaxRates,
            SalesTemplateDataSettings salesTemplateDataSettings)
        {
            try
            {
                if (invalidLocalTaxRates != null && invalidLocalTaxRates.Any())
                {
                    var message = $"Do not find local tax rate name details for rates: " + string.Join(",", invalidLocalTaxRates.ToArray());
                    this.ShowErrorMessage(message, true);
                    return false;
                }
                else if (invalidCentralTaxRates != null && invalidCentralTaxRates.Any())
                {
                    var message = $"Do not find central tax rate name details for rates: " + string.Join(",", invalidCentralTaxRates.ToArray());
                    this.ShowErrorMessage(message, true);
                    return false;
                }
                foreach (var localTaxName in localTaxNames)
                {
                    SalesTemplateGstLedgerSettings salesTemplateGstLedgerSettings = null;
                    // Common mode ignores TaxRate because SaveSalesTemplateSettings blanked it on
                    // every GST row before storing.
                    if (rbCommonGstLedger.Checked)
                    {
                        salesTemplateGstLedgerSettings = salesTemplateDataSettings.SalesTemplateGstLedgerSettingsList[0];
                    }
                    else if (salesTemplateDataSettings != null && salesTemplateDataSettings.SalesTemplateGstLedgerSettingsList != null && salesTemplateDataSettings.SalesTemplateGstLedgerSettingsList.Any())
                    {
                        salesTemplateGstLedgerSettings = salesTemplateDataSettings.SalesTemplateGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName));
                    }
                    if (salesTemplateGstLedgerSettings != null)
                    {
                        if (string.IsNullOrWhiteSpace(salesTemplateGstLedgerSettings.SGST))
                        {
                            var message = $"Kindly provide valid SGST Rates for tax rate: " + localTaxName;
                            this.ShowErrorMessage(message, true);
                            return false;
                        }
                        else if (string.IsNullOrWhiteSpace(salesTemplateGstLedgerSettings.CGST))
                        {
                            var message = $"Kindly provide valid CGST Rates for tax rate: " + localTaxName;
                            this.ShowErrorMessage(message, true);
                            return false;
                        }
                    }
                    else
                    {
                        var message = $"Kindly provide valid CGST/SGST Rates for tax rate: " + localTaxName;
                        this.ShowErrorMessage(message, true);
                        return false;
                    }
                }
                foreach (var centralTaxName in centralTaxNames)
                {
                    SalesTemplateGstLedgerSettings salesTemplateGstLedgerSettings = null;
                    if (rbCommonGstLedger.Checked)
                    {
                        salesTemplateGstLedgerSettings = salesTemplateDataSettings.SalesTemplateGstLedgerSettingsList[0];
                    }
                    else if (salesTemplateDataSettings != null && salesTemplateDataSettings.SalesTemplateGstLedgerSettingsList != null && salesTemplateDataSettings.SalesTemplateGstLedgerSettingsList.Any())
                    {
                        salesTemplateGstLedgerSettings = salesTemplateDataSettings.SalesTemplateGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName));
                    }
                    if (salesTemplateGstLedgerSettings != null)
                    {
                        if (string.IsNullOrWhiteSpace(salesTemplateGstLedgerSettings.IGST))
                        {
                            var message = $"Kindly provide valid IGST Rates for tax rate: " + centralTaxName;
                            this.ShowErrorMessage(message, true);
                            return false;
                        }
                    }
                    else
                    {
                        var message = $"Kindly provide valid IGST Rates for tax rate: " + centralTaxName;
                        this.ShowErrorMessage(message, true);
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
        /// Checks that the layout grid covers every rate in the data: each local name needs a
        /// Within State row and each central name an Outside State row, each with a voucher type
        /// and a sales ledger. The zero rate name is added to both lists first, so zero-rated rows
        /// must be set for both states even when the data has none.
        /// </summary>
        private bool ValidateSalesTemplateSettings(List<string> localTaxNames, List<string> centralTaxNames, SalesTemplateDataSettings salesTemplateDataSettings)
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
                    SalesTemplateSettings salesTemplateSettings = null;
                    if (salesTemplateDataSettings != null && salesTemplateDataSettings.SalesTemplateSettingsList != null && salesTemplateDataSettings.SalesTemplateSettingsList.Any())
                    {
                        // FirstOrDefault takes the first match; SaveSalesTemplateSettings has
                        // already rejected duplicate state and rate pairs, so at most one row
                        // matches.
                        salesTemplateSettings = salesTemplateDataSettings.SalesTemplateSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName) && m.StateName.Equals("Within State"));
                    }
                    if (salesTemplateSettings != null)
                    {
                        if (string.IsNullOrWhiteSpace(salesTemplateSettings.VoucherType))
                        {
                            var message = $"Kindly provide valid [Within State -  Voucher Type] name for tax rate: " + localTaxName;
                            this.ShowErrorMessage(message, true);
                            return false;
                        }
                        else if (string.IsNullOrWhiteSpace(salesTemplateSettings.SalesLedger))
                        {
                            var message = $"Kindly provide valid [Within State - Sales Ledger] for tax rate: " + localTaxName;
                            this.ShowErrorMessage(message, true);
                            return false;
                        }
                    }
                    else
                    {
                        var message = $"Kindly provide valid Within State Tax Rate: " + localTaxName;
                        this.ShowErrorMessage(message, true);
                        return false;
                    }
                }
                foreach (var centralTaxName in centralTaxNames)
                {
                    SalesTemplateSettings salesTemplateSettings = null;
                    if (salesTemplateDataSettings != null && salesTemplateDataSettings.SalesTemplateSettingsList != null && salesTemplateDataSettings.SalesTemplateSettingsList.Any())
                    {
                        salesTemplateSettings = salesTemplateDataSettings.SalesTemplateSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName) && m.StateName.Equals("Outside State"));
                    }
                    if (salesTemplateSettings != null)
                    {
                        if (string.IsNullOrWhiteSpace(salesTemplateSettings.VoucherType))
                        {
                            var message = $"Kindly provide valid [Outside State - Voucher Type] name for tax rate: " + centralTaxName;
                            this.ShowErrorMessage(message, true);
                            return false;
                        }
                        else if (string.IsNullOrWhiteSpace(salesTemplateSettings.SalesLedger))
                        {
                            var message = $"Kindly provide valid [Outside State - Sales Ledger] for tax rate: " + centralTaxName;
                            this.ShowErrorMessage(message, true);
                            return false;
                        }
                    }
                    else
                    {
                        var message = $"Kindly provide valid Outside State Tax Rate: " + centralTaxName;
                        this.ShowErrorMessage(message, true);
                        return false;
                    }
                }
                // The zero rate name is taken out again, but only on the success path; the lists
                // belong to btnLoad_Click and are dropped after it.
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
                _logger.Error($"Exception while validating sales template settings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Converts every row of the imported table. A TemplateDataLoadException is logged and
        /// rethrown unchanged, so btnLoad_Click can show its own message.
        /// </summary>
        private List<SalesEntity> GetSalesEntities(SalesTemplateDataSettings salesTemplateDataSettings)
        {
            try
            {
                List<SalesEntity> salesEntities = new List<SalesEntity>();
                PopulateSalesListFromSalesTemplateDataTable(salesTemplateDataSettings.SalesTemplateDataTable, salesEntities);
                return salesEntities;
            }
            catch(TemplateDataLoadException tdlle)
            {
                _logger.Error($"Exception while getting sales entities. Excpetion: {ExceptionUtility.GetExceptionDetail(tdlle)}");
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting sales with inventory entities. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Returns one (rate, tax value, ledger name) tuple per GST part with a rate above zero.
        /// Cells that fail to parse count as 0. CGST and SGST are doubled to match the full-rate
        /// keys, and the doubled rate ends up in TaxEntity.TaxRate. Example: CGST 9 with value 90,
        /// SGST 9 with value 90 and a blank IGST give (18, 90, CGST ledger) and (18, 90, SGST
        /// ledger), taken from the GST row whose TaxRate is the map's name for 18.
        /// </summary>
        private List<(decimal, decimal, string)> GetGstLedgersFromSalesTemplateFile(DataRow row)
        {
            try
            {
                List<(decimal, decimal, string)> gstLedgers = new List<(decimal, decimal, string)>();

                decimal.TryParse(row[this.SalesTemplateFieldMappingMap["CGST_Rate"]].ToString(), out decimal gstCgstTaxRate);
                decimal.TryParse(row[this.SalesTemplateFieldMappingMap["SGST_Rate"]].ToString(), out decimal gstSgstTaxRate);
                decimal.TryParse(row[this.SalesTemplateFieldMappingMap["IGST_Rate"]].ToString(), out decimal gstIgstTaxRate);

                decimal.TryParse(row[this.SalesTemplateFieldMappingMap["CGST_Value"]].ToString(), out decimal gstCgstTaxValue);
                decimal.TryParse(row[this.SalesTemplateFieldMappingMap["SGST_Value"]].ToString(), out decimal gstSgstTaxValue);
                decimal.TryParse(row[this.SalesTemplateFieldMappingMap["IGST_Value"]].ToString(), out decimal gstIgstTaxValue);

                gstCgstTaxRate *= 2;
                gstSgstTaxRate *= 2;

                // A fresh map from GstRateUtility is used here instead of TaxRatesMap.
                Dictionary<decimal, string> gstRatesMap = new GstRateUtility().GetTaxRatesMap();

                AddLedgerUsingSalesTemplateGstLedgerSetting("CGST", gstRatesMap, gstCgstTaxRate, gstCgstTaxValue, gstLedgers);
                AddLedgerUsingSalesTemplateGstLedgerSetting("SGST", gstRatesMap, gstSgstTaxRate, gstSgstTaxValue, gstLedgers);
                AddLedgerUsingSalesTemplateGstLedgerSetting("IGST", gstRatesMap, gstIgstTaxRate, gstIgstTaxValue, gstLedgers);

                return gstLedgers;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting marg gst ledger settings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Adds nothing for a zero or negative rate, and throws for a positive rate missing from
        /// the map. Otherwise every GST row whose TaxRate equals the rate's name adds a tuple with
        /// that row's ledger for gstType. When the first settings row has IsCommonGstLedger, every
        /// GST row matches regardless of name. An unknown gstType adds nothing.
        /// </summary>
        private void AddLedgerUsingSalesTemplateGstLedgerSetting(string gstType, Dictionary<decimal, string> gstRatesMap, decimal gstRate, decimal gstTaxValue, List<(decimal, decimal, string)> gstLedgers)
        {
            try
            {
                if (gstRate > 0)
                {
                    if (gstRatesMap.ContainsKey(gstRate))
                    {
                        var taxRate = gstRatesMap[gstRate];
                        if (!string.IsNullOrWhiteSpace(taxRate))
                        {
                            foreach (var salesTemplateGstLedgerSetting in SalesTemplateDataSettings.SalesTemplateGstLedgerSettingsList)
                            {
                                if (taxRate.Equals(salesTemplateGstLedgerSetting.TaxRate) || SalesTemplateDataSettings.SalesTemplateSettingsList[0].IsCommonGstLedger)
                                {
                                    switch (gstType)
                                    {
                                        case "CGST":
                                            {
                                                gstLedgers.Add((gstRate, gstTaxValue, salesTemplateGstLedgerSetting.CGST));
                                                break;
                                            }
                                        case "SGST":
                                            {
                                                gstLedgers.Add((gstRate, gstTaxValue, salesTemplateGstLedgerSetting.SGST));
                                                break;
                                            }
                                        case "IGST":
                                            {
                                                gstLedgers.Add((gstRate, gstTaxValue, salesTemplateGstLedgerSetting.IGST));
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
                _logger.Error($"Exception while FindSalesTemplateGstLedgerSetting. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Picks the layout row for a data row. IGST above 0 means Outside State, otherwise Within
        /// State. The rate name comes from the first of CGST, SGST and IGST (the first two doubled)
        /// that is non-zero and in the map. Example: IGST 12 with the other rates blank gives
        /// Outside State and the name for 12. If all are blank, the result is Within State and the
        /// name for 0. When no row matches, the method throws, naming the state and rate.
        /// </summary>
        private SalesTemplateSettings GetSalesRelatedDataFromSalesTemplateFile(DataRow row)
        {
            try
            {
                string stateName = "Within State";
                string taxRateName = string.Empty;

                decimal.TryParse(row[this.SalesTemplateFieldMappingMap["CGST_Rate"]].ToString(), out decimal gstCgstTaxRate);
                decimal.TryParse(row[this.SalesTemplateFieldMappingMap["SGST_Rate"]].ToString(), out decimal gstSgstTaxRate);
                decimal.TryParse(row[this.SalesTemplateFieldMappingMap["IGST_Rate"]].ToString(), out decimal gstIgstTaxRate);

                decimal.TryParse(row[this.SalesTemplateFieldMappingMap["CGST_Value"]].ToString(), out decimal gstCgstTaxValue);
                decimal.TryParse(row[this.SalesTemplateFieldMappingMap["SGST_Value"]].ToString(), out decimal gstSgstTaxValue);
                decimal.TryParse(row[this.SalesTemplateFieldMappingMap["IGST_Value"]].ToString(), out decimal gstIgstTaxValue);

                if(gstIgstTaxRate > 0)
                {
                    stateName = "Outside State";
                }
                gstCgstTaxRate *= 2;
                gstSgstTaxRate *= 2;
                List<decimal> gstTaxRates = new List<decimal>() { gstCgstTaxRate, gstSgstTaxRate, gstIgstTaxRate };

                // isTaxBlank lets the loop below look up the zero key when every rate is zero;
                // otherwise zero rates are skipped.
                bool isTaxBlank = gstTaxRates.All(r => decimal.Zero.Equals(r));

                Dictionary<decimal, string> gstRatesMap = new GstRateUtility().GetTaxRatesMap();
                foreach (decimal gstTaxRate in gstTaxRates)
                {
                    if (!decimal.Zero.Equals(gstTaxRate) || isTaxBlank)
                    {
                        if (gstRatesMap.ContainsKey(gstTaxRate))
                        {
                            taxRateName = gstRatesMap[gstTaxRate];
                            break;
                        }
                    }
                }

                // If no rate was found in the map, taxRateName stays empty and only a row with an
                // empty TaxRate can match.
                foreach (var salesTemplateSetting in SalesTemplateDataSettings.SalesTemplateSettingsList)
                {
                    if (stateName.Equals(salesTemplateSetting.StateName) && taxRateName.Equals(salesTemplateSetting.TaxRate))
                    {
                        return salesTemplateSetting;
                    }
                }
                throw new Exception("SalesTemplate Settings are missing for State: " + stateName + " and TaxRate: " + taxRateName);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting sales related data from salesTemplate file. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Builds SalesEntity objects, merging rows that share an invoice number into one entity.
        /// For each row, the matched settings add the taxable amount to the total and to the sales
        /// ledger entry of the same name; GST tuples and cess become tax entities merged by name;
        /// then mapped columns fill the invoice fields. Example: two rows of invoice A1 on one
        /// ledger, taxable 100 and 50 with CGST/SGST 9+9 and 4.5+4.5, give one entity with ledger
        /// amount 150, each tax 13.5 and total 177.
        /// </summary>
        private void PopulateSalesListFromSalesTemplateDataTable(DataTable salesTemplatedt, List<SalesEntity> salesEntities)
        {
            // rowNumber is 1-based after the increment below; columnNameForDebugging holds the
            // last mapped column read, for the exception raised on failure.
            int rowNumber = 0;
            string columnNameForDebugging = string.Empty;
            try
            {
                foreach (DataRow row in salesTemplatedt.Rows)
                {
                    _logger.Info($"rowNumber: {++rowNumber}");
                    SalesEntity salesEntity = new SalesEntity();
                    bool isDublicateEntity = false;
                    // Each existing entity's invoice number is set only by the mapping loop at the
                    // end of its row, so the Invoice_Number mapping is what lets later rows find
                    // earlier ones.
                    foreach (var existingSalesEntity in salesEntities)
                    {
                        if (existingSalesEntity.InvoiceNumber != null && existingSalesEntity.InvoiceNumber.Equals(row[this.SalesTemplateFieldMappingMap["Invoice_Number"]].ToString()))
                        {
                            isDublicateEntity = true;
                            salesEntity = existingSalesEntity;
                            break;
                        }
                    }
                    var gstLedgers = GetGstLedgersFromSalesTemplateFile(row);
                    var salesSettings = GetSalesRelatedDataFromSalesTemplateFile(row);
                    if (salesSettings != null)
                    {
                        // Only the first row of an invoice sets the voucher type from settings; a
                        // mapped Voucher_Type column, read later in the loop below, overwrites it
                        // on every row.
                        if (string.IsNullOrWhiteSpace(salesEntity.VoucherType))
                        {
                            salesEntity.VoucherType = salesSettings.VoucherType;
                        }
                        decimal.TryParse(row[this.SalesTemplateFieldMappingMap["Taxable_Amount"]].ToString(), out decimal taxableAmount);
                        salesEntity.TotalAmount += taxableAmount;
                        bool isLedgerExist = false;
                        foreach (var existingSalesLedger in salesEntity.SalesLedgerEntities)
                        {
                            if (existingSalesLedger.SalesLedgerName != null && existingSalesLedger.SalesLedgerName.Equals(salesSettings.SalesLedger))
                            {
                                isLedgerExist = true;
                                existingSalesLedger.Amount += taxableAmount;
                                break;
                            }
                        }
                        if (!isLedgerExist)
                        {
                            salesEntity.SalesLedgerEntities.Add(new SalesLedgerEntity(salesSettings.SalesLedger, taxableAmount));
                        }
                        // In common customer mode the name comes from the layout row, but a mapped
                        // Customer_Name column present in the table still overwrites it in the
                        // loop below.
                        if (salesSettings.IsCommonCustomer)
                        {
                            salesEntity.CustomerName = salesSettings.CustomerName;
                        }
                    }
                    List<TaxEntity> taxEntities = new List<TaxEntity>();
                    foreach (var gstLedger in gstLedgers)
                    {
                        decimal gstRate = gstLedger.Item1;
                        decimal gstTaxvalue = gstLedger.Item2;
                        string taxName = gstLedger.Item3;
                        TaxEntity taxEntity = new TaxEntity();
                        taxEntity.TaxRate = gstRate;
                        taxEntity.TaxName = taxName;
                        taxEntity.TaxAmount = gstTaxvalue;
                        taxEntities.Add(taxEntity);
                    }

                    // Cess is added only when the matched layout row names a cess ledger and
                    // Cess_Value is mapped to a non-blank column; it is added with no tax rate.
                    if(salesSettings != null && !string.IsNullOrWhiteSpace(salesSettings.CessLedgerName)
                        && SalesTemplateFieldMappingMap.ContainsKey("Cess_Value") && !string.IsNullOrWhiteSpace(SalesTemplateFieldMappingMap["Cess_Value"]))
                    {
                        // An empty or non-numeric cell counts as 0.
                        decimal.TryParse(row[this.SalesTemplateFieldMappingMap["Cess_Value"]].ToString(), out decimal cessValue);
                        taxEntities.Add(new TaxEntity() { TaxName = salesSettings.CessLedgerName, TaxAmount = cessValue });
                    }

                    foreach (var taxEntity in taxEntities)
                    {
                        // Tax amounts count toward TotalAmount, so the total is the taxable amount
                        // plus every GST and cess value. Taxes with the same ledger name add
                        // together, so if CGST and SGST point at one ledger they become a single
                        // entry.
                        salesEntity.TotalAmount += taxEntity.TaxAmount;
                        bool isDublicateTaxEntity = false;
                        foreach (var existingTaxEntity in salesEntity.TaxEntities)
                        {
                            if (existingTaxEntity.TaxName != null && existingTaxEntity.TaxName.Equals(taxEntity.TaxName))
                            {
                                isDublicateTaxEntity = true;
                                existingTaxEntity.TaxAmount += taxEntity.TaxAmount;
                                break;
                            }
                        }
                        if (!isDublicateTaxEntity)
                        {
                            salesEntity.TaxEntities.Add(taxEntity);
                        }
                    }

                    // Each mapped column present in the table is copied into the entity. A key
                    // mapped to several comma-separated columns writes each in turn, so for
                    // single-valued fields the last column wins, while Narration concatenates
                    // them, also across rows of the same invoice. Keys missing from the switch are
                    // ignored here.
                    foreach (var pririRaColumn in this.SalesTemplateFieldMappingMap.Keys)
                    {
                        string salesTemplateColumns = this.SalesTemplateFieldMappingMap[pririRaColumn];
                        if (!string.IsNullOrWhiteSpace(salesTemplateColumns))
                        {
                            foreach (var salesTemplateColumn in salesTemplateColumns.Split(','))
                            {
                                if (!string.IsNullOrWhiteSpace(salesTemplateColumn) && salesTemplatedt.Columns.Contains(salesTemplateColumn))
                                {
                                    columnNameForDebugging = salesTemplateColumn;
                                    switch (pririRaColumn)
                                    {
                                        case "Voucher_Type":
                                            {
                                                salesEntity.VoucherType = row[salesTemplateColumn].ToString();
                                                break;
                                            }
                                        case "Invoice_Date":
                                            {
                                                // Convert.ToDateTime throws on an unparseable or
                                                // DBNull value, which ends the whole load through
                                                // the catch below.
                                                salesEntity.InvoiceDate = new DateTime?(Convert.ToDateTime(row[salesTemplateColumn]));
                                                break;
                                            }
                                        case "Invoice_Number":
                                            {
                                                salesEntity.InvoiceNumber = row[salesTemplateColumn].ToString();
                                                break;
                                            }
                                        case "Customer_Name":
                                            {
                                                salesEntity.CustomerName = row[salesTemplateColumn].ToString();
                                                break;
                                            }
                                        case "Customer_GSTIN":
                                            {
                                                salesEntity.CustomerGstIn = row[salesTemplateColumn].ToString();
                                                break;
                                            }
                                        case "Place_of_Supply":
                                            {
                                                salesEntity.PlaceOfSupply = row[salesTemplateColumn].ToString();
                                                break;
                                            }
                                        case "Narration":
                                            {
                                                salesEntity.Narration += row[salesTemplateColumn].ToString();
                                                break;
                                            }
                                    }
                                }
                            }

                        }
                    }
                    // Merged rows changed the existing entity in place, so only a new invoice is
                    // appended.
                    if (!isDublicateEntity)
                    {
                        salesEntities.Add(salesEntity);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating sales entities from salesTemplate dt. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                // Every failure becomes a TemplateDataLoadException carrying rowNumber + 1 and the
                // last mapped column, so a failure on the first data row reports 2. Failures in
                // the GST and settings lookups happen before the mapping loop, so the column
                // reported is the one from the previous row, or empty on the first row.
                throw new TemplateDataLoadException(rowNumber + 1, columnNameForDebugging);
            }

        }

        /// <summary>
        /// Rebuilt on each Load click from SalesTemplateDataSettings.SalesTemplateFieldMappingList;
        /// when two mappings share a key, the later one wins.
        /// </summary>
        private void LoadSalesTemplateFieldMappingMap()
        {
            try
            {
                this.SalesTemplateFieldMappingMap = new Dictionary<string, string>();
                foreach (var mapping in SalesTemplateDataSettings.SalesTemplateFieldMappingList)
                {
                    this.SalesTemplateFieldMappingMap[mapping.PririRaColumnName] = mapping.SalesTemplateColumnName;
                }
            }
            catch (Exception e)
            {
                this._logger.Error($"Exception while loading salesTemplate field mapping map. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Steps run in a fixed order. Saving comes first, so settings are stored even if a later
        /// validation fails. Next come the field map and copying both settings lists into
        /// SalesTemplateDataSettings, since validation and row conversion read them from there.
        /// Only when both validations pass are the rows converted, SalesForm shown and this form
        /// closed.
        /// </summary>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            try
            {
                if (SaveSalesTemplateSettings())
                {
                    this.LoadSalesTemplateFieldMappingMap();
                    this.SalesTemplateDataSettings.SalesTemplateSettingsList = this.SalesTemplateSettingsList;
                    this.SalesTemplateDataSettings.SalesTemplateGstLedgerSettingsList = this.SalesTemplateGstLedgerSettingsList;
                    DataTable salesTemplateDataTable = this.SalesTemplateDataSettings.SalesTemplateDataTable;

                    List<string> localTaxNames = new List<string>();
                    List<string> centralTaxNames = new List<string>();
                    List<int> invalidLocalTaxRates = new List<int>();
                    List<int> invalidCentralTaxRates = new List<int>();

                    SetLocalAndCentralTaxNames(salesTemplateDataTable, localTaxNames, centralTaxNames, invalidLocalTaxRates, invalidCentralTaxRates);
                    if (ValidateTaxRates(localTaxNames, centralTaxNames, invalidLocalTaxRates, invalidCentralTaxRates, this.SalesTemplateDataSettings))
                    {
                        if (ValidateSalesTemplateSettings(localTaxNames, centralTaxNames, this.SalesTemplateDataSettings))
                        {
                            var salesEntities = this.GetSalesEntities(SalesTemplateDataSettings);
                            var salesForm = new SalesForm(this.FileUtility, this.UiHelper, this.EntityMetadata, salesEntities);
                            salesForm.Show();
                            this.Close();
                        }
                    }
                }
            }
            catch(TemplateDataLoadException tdlle)
            {
                // A row conversion failure is shown in detail with the exception's own message;
                // other failures show only the generic text.
                string exceptionMessage = $"Exception while loading the data. Exception: {ExceptionUtility.GetExceptionDetail(tdlle)}";
                _logger.Error(exceptionMessage);
                var message = $"Exception while loading the data. Exception: {tdlle.Message}";
                this.ShowErrorMessage(message, true);
            }
            catch (Exception ex)
            {
                string exceptionMessage = $"Exception while handling next button click event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Reads both grids, rejects duplicates, stamps the form-wide choices onto each layout row
        /// and replaces the company's stored settings. Returns false, with nothing stored, on a
        /// duplicate GST tax rate name or a duplicate state and rate pair; blank rates are not
        /// checked for duplicates. Storage deletes the company's settings, then adds the current
        /// ones under Environment.UserName.
        /// </summary>
        private bool SaveSalesTemplateSettings()
        {
            try
            {
                SalesTemplateGstLedgerSettingsList = ReadSalesTemplateGstLedgerSettings();
                var salesTemplateGstLedgerSettingsTaxRateTitles = new HashSet<string>();
                foreach (var salesTemplateGstLedgerSettings in SalesTemplateGstLedgerSettingsList)
                {
                    if (!string.IsNullOrWhiteSpace(salesTemplateGstLedgerSettings.TaxRate))
                    {
                        if (!salesTemplateGstLedgerSettingsTaxRateTitles.Contains(salesTemplateGstLedgerSettings.TaxRate))
                        {
                            salesTemplateGstLedgerSettingsTaxRateTitles.Add(salesTemplateGstLedgerSettings.TaxRate);
                        }
                        else
                        {
                            ShowErrorMessage(salesTemplateGstLedgerSettings.TaxRate + ":Tax Rate is duplicate. Kindly correct it.", true);
                            return false;
                        }
                    }
                }
                // Layout rows are taken from the grid's view records, and each record's data is
                // cast back to SalesTemplateSettings and updated in place.
                Syncfusion.Data.RecordsList records = this.dgSettingLayout.View.Records;
                if (records != null)
                {
                    SalesTemplateSettingsList.Clear();
                    foreach (Syncfusion.Data.RecordEntry record in records)
                    {
                        var item = (record.Data as SalesTemplateSettings);
                        // Form-wide choices go onto every row, which is why the Load handler can
                        // read them back from the first row.
                        item.IsCommonCustomer = rbYesCommonCustomer.Checked;
                        item.IsAccountingWithInventory = SalesTemplateDataSettings.SalesTemplateWithInventory;
                        item.IsCommonSalesLedger = rbCommonSalesLedger.Checked;
                        item.IsCommonGstLedger = rbCommonGstLedger.Checked;
                        item.ShippingExpenseLedgerName = cbExpenseLedgerNames.Text != null ? cbExpenseLedgerNames.Text.ToString() : string.Empty;
                        item.CessLedgerName = cbCessLedgerName.Text != null ? cbCessLedgerName.Text.ToString() : string.Empty;
                        // In common mode, the common sales ledger overwrites each row's ledger
                        // whenever the combo has a selected value.
                        if (rbCommonSalesLedger.Checked && cbSalesLedgerNames.SelectedValue != null)
                        {
                            item.SalesLedger = cbSalesLedgerNames.SelectedValue.ToString();
                        }
                        SalesTemplateSettingsList.Add(item);
                    }
                    // The key is the state and rate name joined by an underscore; for example, two
                    // "Within State" rows with the same rate give the same key and stop the save.
                    HashSet<string> templateSettingsStateTaxRatesMap = new HashSet<string>();
                    foreach (var item in SalesTemplateSettingsList)
                    {
                        if (!string.IsNullOrWhiteSpace(item.StateName) && !string.IsNullOrWhiteSpace(item.TaxRate))
                        {
                            if (!templateSettingsStateTaxRatesMap.Contains(item.StateName + "_" + item.TaxRate))
                            {
                                templateSettingsStateTaxRatesMap.Add(item.StateName + "_" + item.TaxRate);
                            }
                            else
                            {
                                ShowErrorMessage(item.StateName + "-"+ item.TaxRate + ":State Name and Tax Rate combination is duplicate. Kindly correct it.", true);
                                return false;
                            }
                        }
                    }
                }
                // In common GST mode the rate names are blanked before storing; ValidateTaxRates
                // then uses the first GST row and AddLedgerUsingSalesTemplateGstLedgerSetting
                // matches on the common flag, so neither needs a rate name.
                if (rbCommonGstLedger.Checked)
                {
                    foreach(var salesTemplateGstLedgerItem in SalesTemplateGstLedgerSettingsList)
                    {
                        salesTemplateGstLedgerItem.TaxRate = string.Empty;
                    }
                }
                IUIHelper uiHelper = new UIHelper();
                uiHelper.DeleteSalesTemplateSettings(CompanyId);
                uiHelper.AddSalesTemplateSetting(CompanyId, SalesTemplateSettingsList, SalesTemplateGstLedgerSettingsList, Environment.UserName);
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while saving sales template setting. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Returns the GST grid's rows in view order, cast back to SalesTemplateGstLedgerSettings;
        /// an empty grid gives an empty list.
        /// </summary>
        private List<SalesTemplateGstLedgerSettings> ReadSalesTemplateGstLedgerSettings()
        {
            try
            {
                List<SalesTemplateGstLedgerSettings> salesTemplateGstLedgerSettingsList = new List<SalesTemplateGstLedgerSettings>();
                var records = this.dgGstLedgerSetting.View.Records;
                if (records != null)
                {
                    for (int i = 0; i < records.Count; i++)
                    {
                        salesTemplateGstLedgerSettingsList.Add((records[i].Data as SalesTemplateGstLedgerSettings));
                    }
                }
                return salesTemplateGstLedgerSettingsList;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while saving sales template setting. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// CheckedChanged fires when Yes is either checked or unchecked, so this one handler covers
        /// both answers. The column check means nothing happens before
        /// PopulateSalesTemplateSettings has added the column, as when the Load handler sets the
        /// buttons.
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
            catch (Exception ex)
            {
                string exceptionMessage = $"Exception while handling common supplier selection changed event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }
        /// <summary>
        /// Fires on both check and uncheck, so the common sales ledger combo is enabled only while
        /// common mode is chosen.
        /// </summary>
        private void rbCommonSalesLedger_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;
            }
            catch (Exception ex)
            {
                string exceptionMessage = $"Exception while handling common Sales ledger check changed event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }
        /// <summary>
        /// Reads the saved GST rows for CompanyId through a new UIHelper.
        /// </summary>
        private List<SalesTemplateGstLedgerSettings> GetSalesTemplateGstLedgerSettings()
        {
            try
            {
                IUIHelper uiHelper = new UIHelper();
                return uiHelper.GetSalesTemplateGstLedgerSettings(CompanyId);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting sales template gst ledger settings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Hides the tax rate column in common mode. Switching to common mode snapshots the grid's
        /// rows into InMemorySalesTemplateGstLedgerSettingsList and, when there are several, shows
        /// only the first; switching back rebinds the snapshot. The row shown is the same object as
        /// the snapshot's first row, so its edits carry over. Before the GST grid is built the
        /// column is absent and nothing happens.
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
                        InMemorySalesTemplateGstLedgerSettingsList = ReadSalesTemplateGstLedgerSettings();
                        if(InMemorySalesTemplateGstLedgerSettingsList.Count > 1)
                        {
                            dgGstLedgerSetting.DataSource = new List<SalesTemplateGstLedgerSettings> { InMemorySalesTemplateGstLedgerSettingsList.First() };
                        }
                    }
                    else
                    {
                        dgGstLedgerSetting.DataSource = InMemorySalesTemplateGstLedgerSettingsList;
                    }
                }
            }
            catch (Exception ex)
            {
                string exceptionMessage = $"Exception while handling common Sales ledger check changed event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// Removes the selected rows from the grid only; stored settings change when
        /// SaveSalesTemplateSettings reads the grid on the Load click.
        /// </summary>
        private void btnDeleteGstLedgerSettings_Click(object sender, EventArgs e)
        {
            try
            {
                this.dgGstLedgerSetting.DeleteSelectedRecords();
            }
            catch (Exception ex)
            {
                string exceptionMessage = $"Exception while deleting gst ledger setting record. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// Ignored in rate-wise mode, where each row keeps its own sales ledger.
        /// </summary>
        private void cbSalesLedgerNames_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!rbCommonSalesLedger.Checked)
                {
                    return;
                }
                var salesLedger = cbSalesLedgerNames.SelectedValue.ToString();
                // In common mode, every settings row takes the chosen common sales ledger.
                foreach (var salesTemplateSettings in SalesTemplateSettingsList)
                {
                    salesTemplateSettings.SalesLedger = salesLedger;
                }
                // Rebinding and refreshing make the grid show the new ledger on every row.
                dgSettingLayout.DataSource = SalesTemplateSettingsList;
                this.dgSettingLayout.Refresh();
            }
            catch (Exception ex)
            {
                string exceptionMessage = $"Exception while handling Sales ledger selected index changed. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }
    }
}
