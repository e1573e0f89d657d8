/*
 * Collects the settings for importing an Amazon B2C sales return file. The user picks a CSV or
 * Excel file, answers yes/no and common-versus-percentage-wise questions, and fills two grids: one
 * maps state and tax rate to voucher type and sales ledger, the other maps tax rates to SGST, CGST
 * and IGST ledgers. Load pulls saved settings, tax-rate maps, credit-note voucher types and ledger
 * lists, and seeds default grid rows when nothing is saved. Next saves the settings, reads the
 * file keeping only refund rows, works out which tax rates the file uses, and checks each has the
 * ledgers and voucher types it needs. When every check passes it opens the field-mapping form with
 * the settings and the filtered table and closes itself; radio choices, combo boxes and grid rows
 * are shared state that the handlers read and write directly.
 */
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BusinessEntity.ECommerce.Amazon;
using JaldeTix.Helper;
using log4net;
using Syncfusion.WinForms.Controls;
using Syncfusion.WinForms.DataGrid;
using Utility;
using BusinessLayer;
using ExcelDataUtility;
using static BusinessEntity.ECommerce.Amazon.AmazonSettings;
using static BusinessEntity.ECommerce.Amazon.AmazonGstLedgerSettings;
using BusinessEntity;
using BusinessEntity.Interface;
using Syncfusion.Data;
using Syncfusion.WinForms.Input;
using Syncfusion.WinForms.ListView.Enums;
using Syncfusion.WinForms.ListView;
using Utility.Interface;
using JaldeTix.Utility;

namespace JaldeTix.ECommerce.Amazon.B2C
{
    public partial class AmazonB2CSalesReturnIntegrationQuestionnaireForm : Form
    {
        /// <summary>
        /// Supplies the company, whose Guid becomes CompanyId, and the ledger map; it is also
        /// passed on unchanged to the field-mapping form.
        /// </summary>
        private IEntityMetadata EntityMetadata;
        private readonly ILog _logger =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Ledger lists keyed by category name ("TaxLedger", "SalesAndExpenseLedger",
        /// "SalesLedger", "ExpenseLedgers"). The constructor replaces this empty map with the one
        /// from EntityMetadata, and PopulateRequiredLedgers fills any category still missing.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// Rows of the state and tax-rate grid. The grid is bound to this list, and
        /// SaveAmazonSettings rebuilds it from the grid's records before storing.
        /// </summary>
        public List<AmazonSettings> AmazonSettingsList { get; set; } = new List<AmazonSettings>();
        /// <summary>
        /// Rows shown in the GST ledger grid. PopulateGstLedgerGrid sets it at load, and
        /// SaveAmazonSettings replaces it with whatever the grid holds at save time.
        /// </summary>
        public List<AmazonGstLedgerSettings> AmazonGstLedgerSettingsList = new List<AmazonGstLedgerSettings>();
        /// <summary>
        /// Holds the percentage-wise GST ledger rows while the common GST ledger option shows only
        /// one row, so that switching back can restore them.
        /// </summary>
        public List<AmazonGstLedgerSettings> InMemoryAmazonGstLedgerSettings = new List<AmazonGstLedgerSettings>();
        /// <summary>
        /// Maps a tax-rate key to a tax name, leaving out the zero rate. It is used to seed one GST
        /// ledger row per non-zero rate.
        /// </summary>
        private Dictionary<decimal, string> TaxRatesWithoutZeroMap = new Dictionary<decimal, string>();
        /// <summary>
        /// Maps a tax-rate key to a tax name, including zero. It seeds the state grid and turns the
        /// rates found in the file into tax names.
        /// </summary>
        private Dictionary<decimal, string> TaxRatesMap = new Dictionary<decimal, string>();
        /// <summary>
        /// Credit-note voucher types used to choose a default. The list is loaded once and reused
        /// while it is non-empty.
        /// </summary>
        private List<string> creditNotesChildVoucherTypes = new List<string>();
        private IFileUtility FileUtility;
        private IUIHelper UiHelper;
        /// <summary>
        /// Set once in the constructor from the company in EntityMetadata; every load, delete and
        /// save of settings is scoped by it.
        /// </summary>
        public Guid CompanyId { get; }

        /// <summary>
        /// Stores the dependencies and takes the company and ledger map from entityMetadata before
        /// InitializeComponent builds the controls. No settings or lookup data are read until the
        /// Load event.
        /// </summary>
        public AmazonB2CSalesReturnIntegrationQuestionnaireForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            this.EntityMetadata = entityMetadata;
            FileUtility = fileUtility;
            UiHelper = uiHelper;
            CompanyId = EntityMetadata.Company.Guid;
            this.ledgersMap = EntityMetadata.Ledgers;
            InitializeComponent();
        }

        /// <summary>
        /// Shows the given message only when showDetailException is true; otherwise it shows a
        /// fixed text asking the user to contact support, so callers that pass false keep the
        /// detail only in the log. A failure to show the dialog is logged and rethrown.
        /// </summary>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                if (showDetailException)
                {
                    MessageBox.Show(message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Fills both tax-rate maps from GstRateUtility. It must run before the grids are seeded,
        /// because both seeding loops and SetLocalAndCentralTaxNames read these maps.
        /// </summary>
        private void SetTaxRatesMap()
        {
            try
            {
                TaxRatesWithoutZeroMap = new GstRateUtility().GetTaxWithoutZeroRatesMap();
                TaxRatesMap = new GstRateUtility().GetTaxRatesMap();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting sales types map. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Fetches a ledger category from LedgerBL only when the map lacks that key. Lists already
        /// present are reused, so a second call fetches nothing.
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
            catch (Exception e)
            {
                _logger.Error("Exception while populating required ledgers. Exception " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Binds an alphabetically sorted list of sales ledger names to the common sales ledger
        /// combo. With no map or no "SalesLedger" key the combo gets an empty list.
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

                salesLedgerNames.Sort();

                this.cbSalesLedgerNames.DataSource = salesLedgerNames;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while populating sales ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Binds one sorted list of expense ledger names to both the shipping and the gift wrap
        /// combo, so both offer the same choices. With no "ExpenseLedgers" key both get an empty
        /// list.
        /// </summary>
        private void PopulateExpenseLedger()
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

                this.cbExpenseLedgerNames.DataSource = ledgerNames;
                this.cbGiftWrapLedgerName.DataSource = ledgerNames;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while populating shipping expense ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Loads the credit-note child voucher types only when the field is null or empty, so a
        /// non-empty list, once loaded, is not fetched again.
        /// </summary>
        private void PopulateCreditNotesChildVoucherTypes()
        {
            try
            {
                if (this.creditNotesChildVoucherTypes == null || this.creditNotesChildVoucherTypes.Count == 0)
                {
                    IVoucherTypeBL voucherTypeBL = new VoucherTypeBL();
                    this.creditNotesChildVoucherTypes = voucherTypeBL.GetAllCreditNotesChildVouchers();
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while populating sales child voucher types. Exception " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Runs in a fixed order: saved settings and lookup data first, then ledger lists and combo
        /// sources, then radio and combo values, then the GST grid, and last the state grid. Any
        /// exception is logged, the generic error dialog is shown and the form closes.
        /// </summary>
        private void AmazonIntegrationQuestionnaireForm_Load(object sender, EventArgs e)
        {
            try
            {
                IUIHelper uiHelper = new UIHelper();

                // Saved rows for this company; an empty result leads to the default rows built
                // below.
                AmazonSettingsList = uiHelper.GetAmazonB2CSalesReturnSettings(this.CompanyId);

                SetTaxRatesMap();
                PopulateCreditNotesChildVoucherTypes();

                // A default voucher type exists only when there is exactly one credit-note child
                // type. With zero or several types it stays empty, and rows keep a blank voucher
                // type for the user to fill.
                string defaultCreditNotesVoucherTypes = string.Empty;
                if (creditNotesChildVoucherTypes != null && creditNotesChildVoucherTypes.Count == 1)
                {
                    defaultCreditNotesVoucherTypes = creditNotesChildVoucherTypes[0];
                }

                // Saved rows with a blank voucher type get the single default, if there is one;
                // rows that already name a type keep it.
                if (this.AmazonSettingsList != null && this.AmazonSettingsList.Any())
                {
                    foreach (AmazonSettings amazonSettings in this.AmazonSettingsList)
                    {
                        if (string.IsNullOrWhiteSpace(amazonSettings.VoucherType) && !string.IsNullOrWhiteSpace(defaultCreditNotesVoucherTypes))
                        {
                            amazonSettings.VoucherType = defaultCreditNotesVoucherTypes;
                        }
                    }
                }

                if (this.AmazonSettingsList != null && this.AmazonSettingsList.Any())
                {
                    foreach (AmazonSettings amazonSettings in this.AmazonSettingsList)
                    {
                        if (string.IsNullOrWhiteSpace(amazonSettings.VoucherType) && !string.IsNullOrWhiteSpace(defaultCreditNotesVoucherTypes))
                        {
                            amazonSettings.VoucherType = defaultCreditNotesVoucherTypes;
                        }
                    }
                }

                // The ledger lists must be in the map before the combo boxes are bound from it.
                PopulateRequiredLedgers();
                PopulateSalesLedger();
                PopulateExpenseLedger();
                // With no saved rows the form starts with Yes for both questions and
                // percentage-wise sales and GST ledgers. The sales ledger combo starts disabled
                // because the common option is off.
                if (AmazonSettingsList == null || !AmazonSettingsList.Any())
                {
                    this.rbYesCommonCustomers.Checked = true;
                    this.rbYesAccountingWithInventory.Checked = true;
                    this.rbPctWiseSalesLedger.Checked = true;
                    this.rbPctWiseGstLedger.Checked = true;
                    this.cbSalesLedgerNames.Enabled = this.rbCommonSalesLedger.Checked;

                    // Adds one Within State row per tax rate, then one Outside State row per rate,
                    // in the map's order. For example, a map of five rates gives ten rows, each
                    // with the default voucher type.
                    foreach (string taxRate in TaxRatesMap.Values)
                    {
                        AmazonSettings amazonSetting = new AmazonSettings();
                        amazonSetting.TaxRate = taxRate;
                        amazonSetting.StateName = "Within State";
                        amazonSetting.VoucherType = defaultCreditNotesVoucherTypes;
                        AmazonSettingsList.Add(amazonSetting);
                    }

                    foreach (string taxRate in TaxRatesMap.Values)
                    {
                        AmazonSettings amazonSetting = new AmazonSettings();
                        amazonSetting.TaxRate = taxRate;
                        amazonSetting.StateName = "Outside State";
                        amazonSetting.VoucherType = defaultCreditNotesVoucherTypes;
                        AmazonSettingsList.Add(amazonSetting);
                    }
                }
                else
                {
                    // Saved rows all carry the same flags, because SaveAmazonSettings writes the
                    // same radio values onto each, so the first row stands for all. Each No button
                    // is set as the opposite of its Yes button.
                    this.rbYesCommonCustomers.Checked = AmazonSettingsList[0].IsCommonCustomer;
                    this.rbYesAccountingWithInventory.Checked = AmazonSettingsList[0].IsAccountingWithInventory;
                    this.rbNoCommonCustomers.Checked = !this.rbYesCommonCustomers.Checked;
                    this.rbNoAccountingWithInventory.Checked = !this.rbYesAccountingWithInventory.Checked;
                    this.rbCommonSalesLedger.Checked = AmazonSettingsList[0].IsCommonSalesLedger;
                    this.rbPctWiseSalesLedger.Checked = !AmazonSettingsList[0].IsCommonSalesLedger;
                    this.rbCommonGstLedger.Checked = AmazonSettingsList[0].IsCommonGstLedger;
                    this.rbPctWiseGstLedger.Checked = !AmazonSettingsList[0].IsCommonGstLedger;
                    this.cbSalesLedgerNames.Enabled = this.rbCommonSalesLedger.Checked;
                    // A combo is set only when the first row names a ledger, so a blank saved
                    // value leaves that combo's default selection.
                    if (!string.IsNullOrWhiteSpace(AmazonSettingsList[0].SalesLedger))
                    {
                        cbSalesLedgerNames.Text = AmazonSettingsList[0].SalesLedger;
                    }

                    if (!string.IsNullOrWhiteSpace(AmazonSettingsList[0].ShippingExpenseLedgerName))
                    {
                        cbExpenseLedgerNames.Text = AmazonSettingsList[0].ShippingExpenseLedgerName;
                    }

                    if (!string.IsNullOrWhiteSpace(AmazonSettingsList[0].GiftWrapExpenseLedgerName))
                    {
                        cbGiftWrapLedgerName.Text = AmazonSettingsList[0].GiftWrapExpenseLedgerName;
                    }
                }

                // The GST grid is filled after the radio buttons are set, because it reads
                // rbPctWiseGstLedger and rbCommonGstLedger to pick the visible columns and the
                // number of seeded rows.
                PopulateGstLedgerGrid();

                // Keeps the loaded GST rows as the list to restore if the user turns the common
                // GST ledger option on and then off again.
                this.InMemoryAmazonGstLedgerSettings = AmazonGstLedgerSettingsList;

                // The state grid is built last so that its CustomerName column picks up the common
                // customer choice made above.
                PopulateAmazonSettings();
            }
            catch (Exception exception)
            {
                string message = "Exception while loading the amazon integration questionnaire Form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
                Close();
            }
        }

        /// <summary>
        /// Adds the five grid columns and binds the grid to AmazonSettingsList. The designer turns
        /// AutoGenerateColumns off, so only these columns appear.
        /// </summary>
        private void PopulateAmazonSettings()
        {
            try
            {
                // Each combo column takes its drop-down items from a selector object and reads and
                // writes the named property of the row, so a choice lands directly on the bound
                // AmazonSettings object.
                this.dgSettingLayout.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "StateName",
                    HeaderText = "States",
                    ValueMember = "StateName",
                    DisplayMember = "StateName",
                    IDataSourceSelector = new StateSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                this.dgSettingLayout.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "TaxRate",
                    HeaderText = "Tax Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxWithZeroRateSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                this.dgSettingLayout.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "VoucherType",
                    HeaderText = "Voucher Type",
                    ValueMember = "VoucherType",
                    DisplayMember = "VoucherType",
                    IDataSourceSelector = new CreditNotesVoucherTypeSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                this.dgSettingLayout.Columns.Add(new GridTextColumn()
                {
                    MappingName = "CustomerName",
                    HeaderText = "CustomerName"
                });

                this.dgSettingLayout.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "SalesLedger",
                    HeaderText = "Sales Ledger",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new SalesLedgerSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                // Load checks the radio buttons before these columns exist, so the visibility is
                // set here, once the CustomerName column has been added.
                if (this.dgSettingLayout.Columns != null && this.dgSettingLayout.Columns["CustomerName"] != null)
                {
                    this.dgSettingLayout.Columns["CustomerName"].Visible = this.rbYesCommonCustomers.Checked;
                }

                this.dgSettingLayout.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;

                this.dgSettingLayout.DataSource = this.AmazonSettingsList;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while populating amazon settings. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception exception)
            {
                string message = "Exception while closing the form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Reads the chosen file into a table by extension, ignoring case. .xls and .xlsx files go
        /// through ExcelDataHelper, which takes the first table of the result; .csv files go
        /// through CsvDataHelper.
        /// </summary>
        private DataTable ReadAmazonB2CSalesReturnFile(AmazonDataSettings amazonDataSettings)
        {
            try
            {
                string fileExtension = Path.GetExtension(amazonDataSettings.AmazonFileName);

                if (string.IsNullOrWhiteSpace(fileExtension))
                {
                    _logger.Info("File has invalid extension.");
                }

                DataTable datatable = null;

                switch (fileExtension.ToUpper())
                {
                    case ".XLS":
                    case ".XLSX":
                        datatable = new ExcelDataHelper().ReadExcelData(amazonDataSettings.AmazonFileName, true).Tables[0];
                        break;
                    case ".CSV":
                        datatable = new CsvDataHelper().ReadExcelData(amazonDataSettings.AmazonFileName);
                        break;
                }

                // Rows are gathered first and removed in a second loop, because removing rows from
                // a DataRowCollection while a foreach is enumerating it throws.
                List<DataRow> rowsWithShippingAsTransactionType = new List<DataRow>();
                foreach (DataRow dataRow in datatable.Rows)
                {
                    // Only rows whose "Transaction Type" is exactly "Refund" are kept.
                    // string.Equals(object) is false for DBNull and for any other value, so blank
                    // rows and all other types are dropped, and the match is case-sensitive.
                    if (!"Refund".Equals(dataRow["Transaction Type"]))
                    {
                        rowsWithShippingAsTransactionType.Add(dataRow);
                    }
                }
                foreach (DataRow rowWithShippingAsTransactionType in rowsWithShippingAsTransactionType)
                {
                    datatable.Rows.Remove(rowWithShippingAsTransactionType);
                }

                // The returned table holds only refund rows, and btnNext_Click passes this same
                // table to the mapping form.
                return datatable;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting datatable for amazon file. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Scans every row's "Sgst Rate" and "Igst Rate" cells and fills the four caller-owned
        /// lists: tax names for rates found in TaxRatesMap, and raw rate keys for those not found.
        /// Blank cells, including DBNull whose ToString is empty, are skipped.
        /// </summary>
        private void SetLocalAndCentralTaxNames(DataTable amazonDataTable, List<string> localTaxNames, List<string> centralTaxNames,
            List<int> InvalidLocalTaxRates, List<int> invalidCentralTaxRates)
        {
            try
            {
                // The sets collapse repeated rates, so each distinct rate is looked up once,
                // however many rows use it.
                HashSet<int> localTaxRates = new HashSet<int>();
                HashSet<int> centralTaxRates = new HashSet<int>();
                foreach (DataRow dataRow in amazonDataTable.Rows)
                {
                    string localTaxRateString = dataRow["Sgst Rate"].ToString();

                    string centralTaxRateString = dataRow["Igst Rate"].ToString();

                    if (!string.IsNullOrWhiteSpace(localTaxRateString))
                    {
                        localTaxRates.Add((int)(Convert.ToDouble(localTaxRateString) * 2 * 100));
                    }

                    if (!string.IsNullOrWhiteSpace(centralTaxRateString))
                    {
                        centralTaxRates.Add((int)(Convert.ToDouble(centralTaxRateString) * 100));
                    }
                }

                // A zero key is never reported as invalid and never added as a name;
                // ValidateAmazonSettings adds the zero-rate name itself.
                foreach (int localTaxRate in localTaxRates)
                {
                    if (localTaxRate != 0)
                    {
                        // TaxRatesMap has decimal keys, so the int key is widened to decimal for
                        // the lookup.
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

                foreach (int centraltaxRate in centralTaxRates)
                {
                    if (centraltaxRate != 0)
                    {
                        if (!TaxRatesMap.ContainsKey(centraltaxRate))
                        {
                            invalidCentralTaxRates.Add(centraltaxRate);
                        }
                        else
                        {
                            centralTaxNames.Add(TaxRatesMap[centraltaxRate]);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting local and central tax rates. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Shows the first problem it finds and returns false. It checks, in order: any unknown
        /// local rate, any unknown central rate, a GST ledger row with SGST and CGST for each local
        /// tax name, then a row with IGST for each central tax name. It returns true only when all
        /// pass.
        /// </summary>
        private bool ValidateTaxRates(List<string> localTaxNames, List<string> centralTaxNames,
            List<int> invalidLocalTaxRates, List<int> invalidCentralTaxRates,
            AmazonDataSettings amazonGSTR1Settings)
        {
            try
            {
                // All unknown rates of one kind are listed in a single message as their integer
                // keys, for example 1800.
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
                    AmazonGstLedgerSettings amazonGstLedgerSetting = null;

                    // With the common GST ledger option, every tax name is checked against the
                    // first GST ledger row, whose TaxRate SaveAmazonSettings has blanked.
                    // Otherwise the row's TaxRate must equal the tax name exactly.
                    if (this.rbCommonGstLedger.Checked)
                    {
                        amazonGstLedgerSetting = amazonGSTR1Settings.AmazonGstLedgerSettingsList[0];
                    }
                    else if (amazonGSTR1Settings != null && amazonGSTR1Settings.AmazonGstLedgerSettingsList != null && amazonGSTR1Settings.AmazonGstLedgerSettingsList.Any())
                    {
                        amazonGstLedgerSetting = amazonGSTR1Settings.AmazonGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName));
                    }

                    // A local name passes only if its row has both an SGST and a CGST ledger; with
                    // no matching row, the combined CGST/SGST message is shown.
                    if (amazonGstLedgerSetting != null)
                    {
                        if (string.IsNullOrWhiteSpace(amazonGstLedgerSetting.SGST))
                        {
                            string message = "Kindly provide valid SGST Rates for tax rate: " + localTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(amazonGstLedgerSetting.CGST))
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

                // Central names need only the IGST ledger of their row, and a missing row and a
                // blank IGST show the same message.
                foreach (string centralTaxName in centralTaxNames)
                {
                    AmazonGstLedgerSettings amazonGstLedgerSetting = null;
                    if (this.rbCommonGstLedger.Checked)
                    {
                        amazonGstLedgerSetting = amazonGSTR1Settings.AmazonGstLedgerSettingsList[0];
                    }
                    else if (amazonGSTR1Settings != null && amazonGSTR1Settings.AmazonGstLedgerSettingsList != null && amazonGSTR1Settings.AmazonGstLedgerSettingsList.Any())
                    {
                        amazonGstLedgerSetting = amazonGSTR1Settings.AmazonGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName));
                    }

                    if (amazonGstLedgerSetting != null)
                    {
                        if (string.IsNullOrWhiteSpace(amazonGstLedgerSetting.IGST))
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
            catch (Exception e)
            {
                _logger.Error("Exception while validating tax rates. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Checks the state grid rows for every tax name used in the file. Each local name needs a
        /// Within State row and each central name an Outside State row, each with a voucher type
        /// and a sales ledger. The zero-rate name is added to both lists for this check, so
        /// zero-rate rows are required for both states.
        /// </summary>
        private bool ValidateAmazonSettings(List<string> localTaxNames, List<string> centralTaxNames,
            AmazonDataSettings amazonGSTR1Settings)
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

                // Matching is exact and case-sensitive on both TaxRate and StateName, and the
                // first matching row is the one checked; SaveAmazonSettings has already rejected
                // repeated non-blank state and rate pairs.
                foreach (string localTaxName in localTaxNames)
                {
                    AmazonSettings amazonSetting = null;
                    if (amazonGSTR1Settings != null && amazonGSTR1Settings.AmazonSettingsList != null && amazonGSTR1Settings.AmazonSettingsList.Any())
                    {
                        amazonSetting = amazonGSTR1Settings.AmazonSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName)
                            && m.StateName.Equals("Within State"));
                    }

                    if (amazonSetting != null)
                    {
                        if (string.IsNullOrWhiteSpace(amazonSetting.VoucherType))
                        {
                            string message = "Kindly provide valid [Within State -  Voucher Type] name for tax rate: " + localTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }
                        if (string.IsNullOrWhiteSpace(amazonSetting.SalesLedger))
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
                    AmazonSettings amazonSetting = null;
                    if (amazonGSTR1Settings != null && amazonGSTR1Settings.AmazonSettingsList != null && amazonGSTR1Settings.AmazonSettingsList.Any())
                    {
                        amazonSetting = amazonGSTR1Settings.AmazonSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName)
                            && m.StateName.Equals("Outside State"));
                    }

                    if (amazonSetting != null)
                    {
                        if (string.IsNullOrWhiteSpace(amazonSetting.VoucherType))
                        {
                            string message = "Kindly provide valid [Outside State - Voucher Type] name for tax rate: " + centralTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }
                        if (string.IsNullOrWhiteSpace(amazonSetting.SalesLedger))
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

                // On a true return the lists no longer contain "Tax - 0%", even if the caller had
                // put it there. On a false return, the entry added above stays in them.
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
            catch (Exception e)
            {
                _logger.Error("Exception while validating amazon settings. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Reads the flag from the first settings row only; null settings, a null list or an empty
        /// list count as false.
        /// </summary>
        private bool IsAccountingWithInventory(AmazonDataSettings amazonDataSettings)
        {
            try
            {
                if (amazonDataSettings != null && amazonDataSettings.AmazonSettingsList != null 
                    && amazonDataSettings.AmazonSettingsList.Any() && amazonDataSettings.AmazonSettingsList[0].IsAccountingWithInventory)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while checking is accounting with inventory. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Wraps UiHelper's company check so that a failure is logged before it is rethrown to
        /// btnNext_Click.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return UiHelper.IsTallyAndPririRaCompanyMatch();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Runs the whole import step. Each guard shows its own message and leaves the form open,
        /// and any exception is logged and reported with the generic dialog.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                if (string.IsNullOrWhiteSpace(this.txtAmazonB2CSalesReturnFile.Text))
                {
                    ShowErrorMessage("Kindly select Amazon B2C Sales Return File", true);
                    this.txtAmazonB2CSalesReturnFile.Focus();
                    return;
                }

                // Settings are saved before the file is read and checked, so a later validation
                // failure still leaves the new grid values stored. A false return here means a
                // duplicate was found and nothing was stored.
                if (SaveAmazonSettings())
                {
                    // Bundles the just-saved lists with the file path; the same object is
                    // validated and then handed to the mapping form.
                    AmazonDataSettings amazonGSTR1Settings = new AmazonDataSettings()
                    {
                        AmazonSettingsList = AmazonSettingsList,
                        AmazonGstLedgerSettingsList = AmazonGstLedgerSettingsList,
                        AmazonFileName = this.txtAmazonB2CSalesReturnFile.Text
                    };

                    DataTable amazonDataTable = ReadAmazonB2CSalesReturnFile(amazonGSTR1Settings);
                    List<string> localTaxNames = new List<string>();
                    List<string> centralTaxNames = new List<string>();
                    List<int> invalidLocalTaxRates = new List<int>();
                    List<int> invalidCentralTaxRates = new List<int>();

                    SetLocalAndCentralTaxNames(amazonDataTable, localTaxNames, centralTaxNames, invalidLocalTaxRates, invalidCentralTaxRates);

                    // Because of the &&, ValidateAmazonSettings runs only when the tax-rate check
                    // passes; only then does the mapping form open and this form close.
                    if (ValidateTaxRates(localTaxNames, centralTaxNames, invalidLocalTaxRates, invalidCentralTaxRates, amazonGSTR1Settings)
                        && ValidateAmazonSettings(localTaxNames, centralTaxNames, amazonGSTR1Settings))
                    {
                        if (IsAccountingWithInventory(amazonGSTR1Settings))
                        {
                            AmazonB2CSalesReturnFieldMappingWithInventoryForm amazonFieldMappingForm = new AmazonB2CSalesReturnFieldMappingWithInventoryForm(FileUtility, UiHelper, EntityMetadata, amazonGSTR1Settings, amazonDataTable);
                            amazonFieldMappingForm.Show();
                        }
                        else
                        {
                            AmazonB2CSalesReturnFieldMappingWithInventoryForm amazonFieldMappingForm = new AmazonB2CSalesReturnFieldMappingWithInventoryForm(FileUtility, UiHelper, EntityMetadata, amazonGSTR1Settings, amazonDataTable);
                            amazonFieldMappingForm.Show();
                        }
                        // The mapping form is shown modeless with Show, and this form closes right
                        // after it.
                        Close();
                    }
                }
            }
            catch (Exception exception)
            {
                string message = "Exception while handling next button click event. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Validates and stores both grids. It rejects a repeated non-blank GST tax rate, copies
        /// the radio and combo choices onto every state row, rejects a repeated state and tax-rate
        /// pair, then replaces the company's stored settings. On the first duplicate it shows a
        /// message, stores nothing and returns false.
        /// </summary>
        private bool SaveAmazonSettings()
        {
            try
            {
                AmazonGstLedgerSettingsList = ReadAmazonGstLedgerSettings();
                // Blank tax rates are skipped, so several rows without a rate pass. In common GST
                // mode the TaxRate column is hidden, but rates already present in the rows are
                // still checked.
                HashSet<string> existingTaxRates = new HashSet<string>();
                foreach (AmazonGstLedgerSettings settings in AmazonGstLedgerSettingsList)
                {
                    if (!string.IsNullOrWhiteSpace(settings.TaxRate))
                    {

                        if (!existingTaxRates.Contains(settings.TaxRate))
                        {
                            existingTaxRates.Add(settings.TaxRate);
                        }
                        else
                        {
                            this.ShowErrorMessage(settings.TaxRate + ":Tax Rate is duplicate. Kindly correct it.", true);
                            return false;
                        }
                    }
                }

                // Each record's data object gets the form-wide choices written onto it, so every
                // saved row carries the same customer, inventory, ledger-mode and expense-ledger
                // values.
                RecordsList recordsList = this.dgSettingLayout.View.Records;
                if (recordsList != null)
                {
                    AmazonSettingsList.Clear();
                    foreach (RecordEntry recordEntry in recordsList)
                    {
                        AmazonSettings amazonSettings = recordEntry.Data as AmazonSettings;
                        amazonSettings.IsCommonCustomer = this.rbYesCommonCustomers.Checked;
                        amazonSettings.IsAccountingWithInventory = this.rbYesAccountingWithInventory.Checked;
                        amazonSettings.IsCommonSalesLedger = this.rbCommonSalesLedger.Checked;
                        amazonSettings.IsCommonGstLedger = this.rbCommonGstLedger.Checked;
                        amazonSettings.ShippingExpenseLedgerName = this.cbExpenseLedgerNames.Text != null ? this.cbExpenseLedgerNames.Text.ToString() : string.Empty;
                        amazonSettings.GiftWrapExpenseLedgerName = this.cbGiftWrapLedgerName.Text != null ? this.cbGiftWrapLedgerName.Text.ToString() : string.Empty;

                        // A row's own sales ledger is overwritten only in common sales ledger
                        // mode, and only when the combo has a selection; in percentage-wise mode
                        // each row keeps the ledger picked in the grid.
                        if (this.rbCommonSalesLedger.Checked && this.cbSalesLedgerNames.SelectedValue != null)
                        {
                            amazonSettings.SalesLedger = this.cbSalesLedgerNames.SelectedValue.ToString();
                        }

                        AmazonSettingsList.Add(amazonSettings);
                    }

                    // The key joins state and rate with an underscore, for example "Within
                    // State_Tax - 0%"; rows lacking either part are not checked.
                    HashSet<string> existingStateTaxRatesCombination = new HashSet<string>();
                    foreach (AmazonSettings settings in AmazonSettingsList)
                    {
                        if (!string.IsNullOrWhiteSpace(settings.StateName) && !string.IsNullOrWhiteSpace(settings.TaxRate))
                        {
                            if (!existingStateTaxRatesCombination.Contains(settings.StateName + "_" + settings.TaxRate))
                            {
                                existingStateTaxRatesCombination.Add(settings.StateName + "_" + settings.TaxRate);
                            }
                            else
                            {
                                this.ShowErrorMessage(settings.StateName + "-" + settings.TaxRate + ":State Name and Tax Rate combination is duplicate. Kindly correct it.", true);
                                return false;
                            }
                        }
                    }
                }

                // In common GST ledger mode, tax rates are blanked on every GST row before
                // storing, so the stored rows carry ledgers only; ValidateTaxRates then uses the
                // first row for all rates.
                if (this.rbCommonGstLedger.Checked)
                {
                    foreach(AmazonGstLedgerSettings ledgerSetting in this.AmazonGstLedgerSettingsList)
                    {
                        ledgerSetting.TaxRate = string.Empty;
                    }
                }

                // Stored settings for the company are deleted and the current lists added, stamped
                // with the Windows user name, so the store holds what the grids showed.
                IUIHelper uiHelper = new UIHelper();
                uiHelper.DeleteAmazonB2CSalesReturnSettings(this.CompanyId);
                uiHelper.AddAmazonB2CSalesReturnSetting(CompanyId, AmazonSettingsList, AmazonGstLedgerSettingsList, Environment.UserName);
                return true;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while saving amazon setting. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Returns the data object of each record in the GST grid's view, in view order; with no
        /// view records it returns an empty list.
        /// </summary>
        private List<AmazonGstLedgerSettings> ReadAmazonGstLedgerSettings()
        {
            try
            {
                List<AmazonGstLedgerSettings> list = new List<AmazonGstLedgerSettings>();
                RecordsList recordsList = this.dgGstLedgerSetting.View.Records;
                if (recordsList != null)
                {
                    for (int index = 0; index < recordsList.Count; index++)
                    {
                        list.Add(recordsList[index].Data as AmazonGstLedgerSettings);
                    }
                }
                return list;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while saving amazon setting. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Shows the CustomerName column only when a common customer is chosen. The guard lets the
        /// handler do nothing when it fires during Load, before PopulateAmazonSettings has added
        /// the column.
        /// </summary>
        private void rbYesCommonCustomers_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.dgSettingLayout.Columns != null && this.dgSettingLayout.Columns["CustomerName"] != null)
                {
                    this.dgSettingLayout.Columns["CustomerName"].Visible = this.rbYesCommonCustomers.Checked;
                }
            }
            catch (Exception exception)
            {
                string message = "Exception while handling common customer selection changed event. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void btnSelectAmazonB2CSalesReturnFolder_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                folderBrowserDialog.ShowNewFolderButton = true;
                DialogResult result = folderBrowserDialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    this.txtAmazonB2CSalesReturnFile.Text = string.Empty;
                }
            }
            catch (Exception exception)
            {
                string message = "Exception while selecting amazon B2C folder. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Lets the user pick a CSV or Excel file that must exist, with the CSV filter selected
        /// first. The chosen path replaces the text box content, while Cancel leaves it unchanged.
        /// </summary>
        private void btnSelectAmazonB2CSalesReturnFile_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog browseFileDialog = new OpenFileDialog();
                browseFileDialog.Title = "Browse Amazon B2C File";
                browseFileDialog.CheckFileExists = true;
                browseFileDialog.CheckPathExists = true;
                browseFileDialog.DefaultExt = "csv";
                browseFileDialog.Filter = "csv files (*.csv)|*.csv|excel files (*.xls,*.xlsx)|*.xls*";
                browseFileDialog.FilterIndex = 1;
                browseFileDialog.RestoreDirectory = true;
                browseFileDialog.ReadOnlyChecked = true;
                browseFileDialog.ShowReadOnly = true;
                if (browseFileDialog.ShowDialog() == DialogResult.OK)
                {
                    this.txtAmazonB2CSalesReturnFile.Text = browseFileDialog.FileName;
                }
            }
            catch (Exception exception)
            {
                string message = "Exception while selecting amazon B2C file. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// The common sales ledger combo is usable only while the common option is checked.
        /// </summary>
        private void rbCommonSalesLedger_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                cbSalesLedgerNames.Enabled = this.rbCommonSalesLedger.Checked;
            }
            catch (Exception exception)
            {
                string message = "Exception while handling common sales ledger check changed event. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Rebuilds the GST ledger grid from scratch: four combo columns, with TaxRate hidden in
        /// common mode, then rows from storage or, if none are stored, seeded rows. The list bound
        /// to the grid also becomes AmazonGstLedgerSettingsList.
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
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                this.dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "SGST",
                    HeaderText = "SGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                this.dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "CGST",
                    HeaderText = "CGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                this.dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "IGST",
                    HeaderText = "IGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                if (this.dgGstLedgerSetting.Columns != null && this.dgGstLedgerSetting.Columns["TaxRate"] != null)
                {
                    this.dgGstLedgerSetting.Columns["TaxRate"].Visible = this.rbPctWiseGstLedger.Checked;
                }

                this.dgGstLedgerSetting.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;

                List<AmazonGstLedgerSettings> amazonGstLedgerSettings = GetAmazonGstLedgerSettings();

                if (amazonGstLedgerSettings == null || !amazonGstLedgerSettings.Any())
                {
                    // In percentage-wise mode this seeds one row per non-zero tax rate. In common
                    // mode the loop stops after the first rate, so the grid starts with a single
                    // row.
                    foreach (string taxRate in TaxRatesWithoutZeroMap.Values)
                    {
                        AmazonGstLedgerSettings amazonSetting = new AmazonGstLedgerSettings();
                        amazonSetting.TaxRate = taxRate;
                        amazonGstLedgerSettings.Add(amazonSetting);
                        if (this.rbCommonGstLedger.Checked)
                        {
                            break;
                        }
                    }
                }

                this.AmazonGstLedgerSettingsList = amazonGstLedgerSettings;
                this.dgGstLedgerSetting.DataSource = amazonGstLedgerSettings;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while populating gst ledger grid. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Loads the saved GST ledger rows for the company through a new UIHelper.
        /// </summary>
        private List<AmazonGstLedgerSettings> GetAmazonGstLedgerSettings()
        {
            try
            {
                List<AmazonGstLedgerSettings> amazonGstLedgerSettings = new List<AmazonGstLedgerSettings>();
                IUIHelper uiHelper = new UIHelper();
                amazonGstLedgerSettings = uiHelper.GetAmazonB2CSalesReturnGstLedgerSettings(this.CompanyId);
                return amazonGstLedgerSettings;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting amazon gst ledger settings. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Switching to common mode saves the current rows as InMemoryAmazonGstLedgerSettings and,
        /// if there are two or more, binds the grid to a new list holding only the first; one or no
        /// rows leave the grid as it is. Switching back rebinds the saved rows, so edits made to
        /// that first row in common mode appear there too, since it is the same object.
        /// </summary>
        private void rbCommonGstLedger_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.dgGstLedgerSetting.Columns != null && this.dgGstLedgerSetting.Columns["TaxRate"] != null)
                {
                    this.dgGstLedgerSetting.Columns["TaxRate"].Visible = !this.rbCommonGstLedger.Checked;

                    if (this.rbCommonGstLedger.Checked)
                    {
                        this.InMemoryAmazonGstLedgerSettings = ReadAmazonGstLedgerSettings();
                        if (this.InMemoryAmazonGstLedgerSettings.Count > 1)
                        {
                            List<AmazonGstLedgerSettings> amazonGstLedgerSettings = new List<AmazonGstLedgerSettings>();
                            amazonGstLedgerSettings.Add(this.InMemoryAmazonGstLedgerSettings.First());
                            this.dgGstLedgerSetting.DataSource = amazonGstLedgerSettings;
                        }
                    }
                    else
                    {
                        this.dgGstLedgerSetting.DataSource = this.InMemoryAmazonGstLedgerSettings;
                    }
                }
            }
            catch (Exception exception)
            {
                string message = "Exception while handling common sales ledger check changed event. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Removes the selected rows of the GST grid; the designer enables deleting on this grid.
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
        /// In common sales ledger mode, writes the chosen ledger onto every state row and rebinds
        /// the grid so the Sales Ledger column shows it. In percentage-wise mode it does nothing.
        /// </summary>
        private void cbSalesLedgerNames_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!this.rbCommonSalesLedger.Checked)
                {
                    return;
                }
                string salesLedger = this.cbSalesLedgerNames.SelectedValue.ToString();
                foreach (AmazonSettings amazonSettings in this.AmazonSettingsList)
                {
                    amazonSettings.SalesLedger = salesLedger;
                }
                this.dgSettingLayout.DataSource = this.AmazonSettingsList;
                this.dgSettingLayout.Refresh();
            }
            catch (Exception exception)
            {
                string message = "Exception while handling sales ledger selected index changed. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }
    }
}
