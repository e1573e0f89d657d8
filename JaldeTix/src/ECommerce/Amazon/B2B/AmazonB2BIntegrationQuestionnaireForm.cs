/*
 * Collects a company's B2B import settings, saves them, and checks a chosen B2B report file
 * against them before passing both to the field-mapping form. On load the form reads stored
 * settings, tax-rate maps, sales voucher types and ledger lists. It then either restores saved
 * choices or seeds default rows for every rate, for both Within State and Outside State.
 * dgSettingLayout is bound to AmazonSettingsList and dgGstLedgerSetting to the GST ledger rows,
 * and the form-wide radio choices are copied onto every settings row on save. Next runs a fixed
 * chain (company match, save, read file, derive rates, validate, open mapping form), and any
 * failing step stops it after showing its message.
 */
using BusinessEntity;
using BusinessEntity.ECommerce.Amazon;
using BusinessEntity.Interface;
using BusinessLayer;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using JaldeTix.Utility;
using log4net;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.ListView.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Utility;
using Utility.Interface;

namespace JaldeTix.ECommerce.Amazon.B2B
{
    public partial class AmazonB2BIntegrationQuestionnaireForm : Form
    {
        #region Public Variables/Methods

        /// <summary>
        /// Taken from EntityMetadata.Company in the constructor and used as the key for every
        /// settings read, delete and add through UIHelper.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// Rows shown in dgSettingLayout: one row per state and tax rate, each with voucher type,
        /// customer and sales ledger. Form-wide choices such as IsCommonCustomer are stored on
        /// every row but read back only from index 0.
        /// </summary>
        public List<AmazonSettings> AmazonSettingsList { get; set; } = new List<AmazonSettings>();
        /// <summary>
        /// GST ledger rows (tax rate to SGST, CGST and IGST ledger names) last read from
        /// dgGstLedgerSetting. SaveAmazonSettings replaces this list from the grid before
        /// validation, so it reflects unsaved edits.
        /// </summary>
        public List<AmazonGstLedgerSettings> AmazonGstLedgerSettingsList = new List<AmazonGstLedgerSettings>();
        /// <summary>
        /// Snapshot of the full GST ledger rows, used to restore the grid when the user switches
        /// from common GST ledger back to % wise mode after the grid was cut down to one row.
        /// </summary>
        public List<AmazonGstLedgerSettings> InMemoryAmazonGstLedgerSettings = new List<AmazonGstLedgerSettings>();

        #endregion

        #region Private Variables/Methods

        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Supplies the company and its ledger map, and is passed on unchanged to the mapping form
        /// opened by Next.
        /// </summary>
        private IEntityMetadata EntityMetadata;
        /// <summary>
        /// Cache of ledger lists keyed by category name ("TaxLedger", "SalesLedger",
        /// "ExpenseLedgers", and so on). PopulateRequiredLedgers fills only missing keys, and the
        /// Populate methods read from it to bind the combo boxes.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        private IFileUtility FileUtility;
        private IUIHelper UiHelper;
        /// <summary>
        /// Tax rate names keyed by numeric rate, without the zero rate. It seeds default GST ledger
        /// rows, since a zero rate needs no tax ledger.
        /// </summary>
        private Dictionary<decimal, string> TaxRatesWithoutZeroMap = new Dictionary<decimal, string>();
        /// <summary>
        /// Tax rate names keyed by numeric rate, including zero. It seeds the per-state settings
        /// rows and resolves rates found in the file; an int rate such as 18 converts implicitly to
        /// the decimal key.
        /// </summary>
        private Dictionary<decimal, string> TaxRatesMap = new Dictionary<decimal, string>();
        /// <summary>
        /// Sales voucher type names. When exactly one exists, it is used to fill blank VoucherType
        /// values on load.
        /// </summary>
        private List<string> salesChildVoucherTypes = new List<string>();

        /// <summary>
        /// Stores the injected services and copies the company id and ledger map before
        /// InitializeComponent. The data loading itself waits for the Load event.
        /// </summary>
        public AmazonB2BIntegrationQuestionnaireForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            EntityMetadata = entityMetadata;
            FileUtility = fileUtility;
            UiHelper = uiHelper;
            CompanyId = EntityMetadata.Company.Guid;
            ledgersMap = EntityMetadata.Ledgers;
            InitializeComponent();
        }

        /// <summary>
        /// Shows message only when showDetailException is true; otherwise it shows a fixed support
        /// notice. Catch blocks in UI handlers pass the full exception text without the flag, so
        /// users see the notice while the detail goes only to the log.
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
                _logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Loads both rate maps from GstRateUtility. It must run before the default rows are built
        /// on load and before SetLocalAndCentralTaxNames looks rates up.
        /// </summary>
        private void SetTaxRatesMap()
        {
            try
            {
                TaxRatesWithoutZeroMap = new GstRateUtility().GetTaxWithoutZeroRatesMap();
                TaxRatesMap = new GstRateUtility().GetTaxRatesMap();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting sales types map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fetches each ledger category from LedgerBL only when its key is absent, so lists already
        /// present in ledgersMap are reused. The keys set here are the ones PopulateSalesLedger and
        /// PopulateExpenseLedger read.
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                var ledgerBL = new LedgerBL();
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
                _logger.Error("Exception while populating required ledgers. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Binds the sorted names of "SalesLedger" entries to the common sales ledger combo. A
        /// missing key yields an empty list, so the combo is bound but has no items.
        /// </summary>
        private void PopulateSalesLedger()
        {
            try
            {
                List<string> salesLedgerName;
                if (ledgersMap != null && ledgersMap.ContainsKey("SalesLedger"))
                {
                    salesLedgerName = ledgersMap["SalesLedger"]
                    .Select(l => l.Name)
                    .ToList();
                }
                else
                {
                    salesLedgerName = new List<string>();
                }
                salesLedgerName.Sort();
                cbSalesLedgerNames.DataSource = salesLedgerName;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating sales ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Binds one sorted name list from "ExpenseLedgers" to both the shipping and gift wrap
        /// combos. The two controls share the same list instance as their data source.
        /// </summary>
        private void PopulateExpenseLedger()
        {
            try
            {
                List<string> expenseLedgerName;
                if (ledgersMap != null && ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    expenseLedgerName = ledgersMap["ExpenseLedgers"]
                        .Select(l => l.Name)
                        .ToList();
                }
                else
                {
                    expenseLedgerName = new List<string>();
                }
                expenseLedgerName.Sort();
                cbExpenseLedgerNames.DataSource = expenseLedgerName;
                cbGiftWrapLedgerName.DataSource = expenseLedgerName;

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating shipping expense ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fetches voucher types only when the list is null or empty, so a repeat call keeps the
        /// list it already has.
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
                _logger.Error("Exception while populating sales child voucher types. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion

        #region UI Events

        /// <summary>
        /// Load order matters: the settings and tax maps come first, then voucher types, then
        /// ledgers, so that the combos have data before saved text is assigned. The GST grid must
        /// be built before InMemoryAmazonGstLedgerSettings is taken from it. Any exception is
        /// logged, the generic error is shown, and the form closes.
        /// </summary>
        private void AmazonIntegrationQuestionnaireForm_Load(object sender, EventArgs e)
        {
            try
            {
                IUIHelper uiHelper = new UIHelper();
                AmazonSettingsList = uiHelper.GetAmazonB2BSettings(CompanyId);
                SetTaxRatesMap();
                PopulateSalesChildVoucherTypes();
                string defaultVoucherType = string.Empty;
                // A default voucher type is chosen only when there is exactly one candidate. With
                // zero or several, it stays the empty string and saved rows are left as they are.
                if (salesChildVoucherTypes != null && salesChildVoucherTypes.Count == 1)
                {
                    defaultVoucherType = salesChildVoucherTypes[0];
                }

                if(AmazonSettingsList != null && AmazonSettingsList.Any())
                {
                    foreach (AmazonSettings record in AmazonSettingsList)
                    {
                        if (string.IsNullOrWhiteSpace(record.VoucherType) && !string.IsNullOrWhiteSpace(defaultVoucherType))
                        {
                            record.VoucherType = defaultVoucherType;
                        }
                    }
                }
                PopulateRequiredLedgers();
                PopulateSalesLedger();
                PopulateExpenseLedger();
                // No saved settings: the defaults are Yes for common customer and inventory, and %
                // wise for sales and GST ledgers. One row is added per rate for each state, so a
                // map with 5 rates gives 10 rows, Within State first.
                if (AmazonSettingsList == null || !AmazonSettingsList.Any())
                {
                    if (AmazonSettingsList == null)
                    {
                        AmazonSettingsList = new List<AmazonSettings>();
                    }

                    rbYesCommonCustomers.Checked = true;
                    rbYesAccountingWithInventory.Checked = true;

                    rbPctWiseSalesLedger.Checked = true;
                    rbPctWiseGstLedger.Checked = true;

                    // In % wise mode the common sales ledger combo is disabled, because each row
                    // chooses its own ledger in the grid.
                    cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;

                    foreach (string taxRate in TaxRatesMap.Values)
                    {
                        AmazonSettings amazonSetting = new AmazonSettings();
                        amazonSetting.TaxRate = taxRate;
                        amazonSetting.StateName = "Within State";
                        amazonSetting.VoucherType = defaultVoucherType;
                        AmazonSettingsList.Add(amazonSetting);
                    }
                    foreach (string taxRate in TaxRatesMap.Values)
                    {
                        AmazonSettings amazonSetting = new AmazonSettings();
                        amazonSetting.TaxRate = taxRate;
                        amazonSetting.StateName = "Outside State";
                        amazonSetting.VoucherType = defaultVoucherType;
                        AmazonSettingsList.Add(amazonSetting);
                    }

                }
                else
                {
                    // Restores form-wide choices from the first saved row only. Both radios of
                    // each pair are set explicitly, so the restored state does not depend on which
                    // radio the designer left checked.
                    rbYesCommonCustomers.Checked = AmazonSettingsList[0].IsCommonCustomer;
                    rbYesAccountingWithInventory.Checked = AmazonSettingsList[0].IsAccountingWithInventory;
                    rbNoCommonCustomers.Checked = !rbYesCommonCustomers.Checked;
                    rbNoAccountingWithInventory.Checked = !rbYesAccountingWithInventory.Checked;

                    rbCommonSalesLedger.Checked = AmazonSettingsList[0].IsCommonSalesLedger;
                    rbPctWiseSalesLedger.Checked = !AmazonSettingsList[0].IsCommonSalesLedger;

                    rbCommonGstLedger.Checked = AmazonSettingsList[0].IsCommonGstLedger;
                    rbPctWiseGstLedger.Checked = !AmazonSettingsList[0].IsCommonGstLedger;


                    cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;
                    // Saved ledger names are applied as combo text only when non-blank. Otherwise
                    // the combo keeps whatever the data binding selected.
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

                // Runs after the GST radio buttons are set, because it reads rbPctWiseGstLedger
                // and rbCommonGstLedger to decide TaxRate column visibility and how many default
                // rows to seed.
                PopulateGstLedgerGrid();

                // Keeps the full GST row list so that rbCommonGstLedger_CheckedChanged can restore
                // it when switching back to % wise mode.
                InMemoryAmazonGstLedgerSettings = AmazonGstLedgerSettingsList;

                PopulateAmazonSettings();

            }
            catch (Exception ex)
            {
                String errorMsg = "Exception while loading the amazon integration questionnaire Form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMsg);
                ShowErrorMessage(errorMsg);
                this.Close();
            }
        }

        /// <summary>
        /// Adds the five columns of the settings grid and then binds AmazonSettingsList. Columns
        /// are appended without a Clear, unlike PopulateGstLedgerGrid, so a second call would add a
        /// second set. The combo columns take their item lists from the selector classes, and their
        /// ValueMember must match a property on those items.
        /// </summary>
        private void PopulateAmazonSettings()
        {
            try
            {
                dgSettingLayout.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = "StateName",
                    HeaderText = "States",
                    ValueMember = "StateName",
                    DisplayMember = "StateName",
                    IDataSourceSelector = new StateSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                dgSettingLayout.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = "TaxRate",
                    HeaderText = "Tax Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxWithZeroRateSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                dgSettingLayout.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = "VoucherType",
                    HeaderText = "Voucher Type",
                    ValueMember = "VoucherType",
                    DisplayMember = "VoucherType",
                    IDataSourceSelector = new SalesVoucherTypeSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                dgSettingLayout.Columns.Add(new GridTextColumn
                {
                    MappingName = "CustomerName",
                    HeaderText = "CustomerName"
                });

                dgSettingLayout.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = "SalesLedger",
                    HeaderText = "Sales Ledger",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new SalesLedgerSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                // The CustomerName column is shown only when a common customer is chosen.
                // rbYesCommonCustomers_CheckedChanged keeps it in step after load.
                if (dgSettingLayout.Columns != null && dgSettingLayout.Columns["CustomerName"] != null)
                {
                    dgSettingLayout.Columns["CustomerName"].Visible = rbYesCommonCustomers.Checked;
                }
                dgSettingLayout.AutoSizeColumnsMode = AutoSizeColumnsMode.Fill;
                // Binding comes after the columns, because AutoGenerateColumns is false in the
                // designer and only these columns are shown.
                dgSettingLayout.DataSource = AmazonSettingsList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating amazon settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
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
                String errorMsg = "Exception while closing the form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMsg);
                ShowErrorMessage(errorMsg);
            }
        }

        /// <summary>
        /// Reads the selected file into a DataTable by extension, compared case-insensitively
        /// through ToUpper. For .XLS and .XLSX the first table of the returned set is used; .CSV
        /// goes through CsvDataHelper. Only rows whose "Transaction Type" equals "Shipment" exactly
        /// are kept.
        /// </summary>
        private DataTable ReadAmazonB2BFile(AmazonDataSettings amazonDataSettings)
        {
            try
            {
                string file_ext = Path.GetExtension(amazonDataSettings.AmazonFileName);
                if (string.IsNullOrWhiteSpace(file_ext))
                {
                    _logger.Info("File has invalid extension.");
                }

                DataTable amazonB2BRecordsDataTable = null;
                switch (file_ext.ToUpper())
                {
                    case ".XLS":
                    case ".XLSX":
                        amazonB2BRecordsDataTable = new ExcelDataUtility.ExcelDataHelper().ReadExcelData(amazonDataSettings.AmazonFileName, true).Tables[0];
                        break;
                    case ".CSV":
                        amazonB2BRecordsDataTable = new ExcelDataUtility.CsvDataHelper().ReadExcelData(amazonDataSettings.AmazonFileName);
                        break;
                }

                // Rows are collected first and removed afterwards, because removing from Rows
                // while a foreach enumerates it throws InvalidOperationException.
                List<DataRow> rowsToDelete = new List<DataRow>();
                foreach (DataRow row in amazonB2BRecordsDataTable.Rows)
                {
                    // String.Equals against the cell object is case-sensitive, and a DBNull cell
                    // never matches, so such rows are dropped.
                    if (!"Shipment".Equals(row["Transaction Type"]))
                    {
                        rowsToDelete.Add(row);
                    }
                }

                foreach (DataRow row in rowsToDelete)
                {
                    amazonB2BRecordsDataTable.Rows.Remove(row);
                }

                return amazonB2BRecordsDataTable;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting datatable for amazon file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Turns the file's per-row rates into distinct tax rate names and fills the four
        /// caller-supplied lists. Local rates come from "Sgst Rate" doubled, since SGST is half of
        /// the combined rate; central rates come from "Igst Rate". For example, Sgst Rate 0.09
        /// gives 0.09 × 2 × 100, about 18, and Igst Rate 0.18 gives about 18. The cast to int
        /// truncates toward zero, and the HashSets keep each rate once.
        /// </summary>
        private void SetLocalAndCentralTaxNames(DataTable amazonDataTable, List<string> localTaxNames, List<string> centralTaxNames, List<int> InvalidLocalTaxRates, List<int> invalidCentralTaxRates)
        {
            try
            {
                HashSet<int> localTaxRates = new HashSet<int>();
                HashSet<int> centralTaxRate = new HashSet<int>();
                foreach (DataRow row in amazonDataTable.Rows)
                {
                    string sgstRate = row["Sgst Rate"].ToString();
                    string igstRate = row["Igst Rate"].ToString();

                    if (!string.IsNullOrWhiteSpace(sgstRate))
                    {
                        localTaxRates.Add((int)(Convert.ToDouble(sgstRate) * 2 * 100));
                    }
                    if (!string.IsNullOrWhiteSpace(igstRate))
                    {
                        centralTaxRate.Add((int)(Convert.ToDouble(igstRate) * 100));
                    }
                }

                // Zero rates are skipped here; ValidateAmazonSettings adds the zero-rate name
                // separately. Rates missing from TaxRatesMap go to the invalid list, which
                // ValidateTaxRates reports before anything else.
                foreach (int taxRate in localTaxRates)
                {
                    if (taxRate == 0)
                    {
                        continue;
                    }
                    if (!TaxRatesMap.ContainsKey(taxRate))
                    {
                        InvalidLocalTaxRates.Add(taxRate);
                    }
                    else
                    {
                        localTaxNames.Add(TaxRatesMap[taxRate]);
                    }
                }

                foreach (int taxRate in centralTaxRate)
                {
                    if (taxRate == 0)
                    {
                        continue;
                    }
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
            catch (Exception ex)
            {
                _logger.Error("Exception while setting local and central tax rates. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Checks that every tax rate used by the file has the GST ledgers it needs. Unknown rates
        /// are reported first; then each local rate must have both SGST and CGST ledgers, and each
        /// central rate an IGST ledger. In common GST mode the first ledger row serves every rate;
        /// otherwise the row is matched by its TaxRate name. The first failure shows a detailed
        /// message and returns false.
        /// </summary>
        private bool ValidateTaxRates(List<string> localTaxNames, List<string> centralTaxNames, List<int> invalidLocalTaxRates, List<int> invalidCentralTaxRates, AmazonDataSettings amazonGSTR1Settings)
        {
            try
            {
                if (invalidLocalTaxRates != null && invalidLocalTaxRates.Any())
                {
                    string errorMsg = "Do not find local tax rate name details for rates: " + string.Join(",", invalidLocalTaxRates.ToArray());
                    ShowErrorMessage(errorMsg, true);
                    return false;
                }

                if (invalidCentralTaxRates != null && invalidCentralTaxRates.Any())
                {
                    string errorMsg = "Do not find central tax rate name details for rates: " + string.Join(",", invalidCentralTaxRates.ToArray());
                    ShowErrorMessage(errorMsg, true);
                    return false;
                }

                // Local (intra-state) sales split tax into SGST and CGST, so both ledger names are
                // required for each local rate name.
                foreach (string localTaxName in localTaxNames)
                {

                    AmazonGstLedgerSettings gstLedgerSetting = null;
                    if (rbCommonGstLedger.Checked)
                    {
                        gstLedgerSetting = amazonGSTR1Settings.AmazonGstLedgerSettingsList[0];
                    }
                    else if (amazonGSTR1Settings != null && amazonGSTR1Settings.AmazonGstLedgerSettingsList != null && amazonGSTR1Settings.AmazonGstLedgerSettingsList.Any())
                    {
                        gstLedgerSetting = amazonGSTR1Settings.AmazonGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName));
                    }
                    if (gstLedgerSetting != null)
                    {
                        if (string.IsNullOrWhiteSpace(gstLedgerSetting.SGST))
                        {
                            string errorMsg = "Kindly provide valid SGST Rates for tax rate: " + localTaxName;
                            ShowErrorMessage(errorMsg, true);
                            return false;
                        }
                        if (string.IsNullOrWhiteSpace(gstLedgerSetting.CGST))
                        {
                            string errorMsg = "Kindly provide valid CGST Rates for tax rate: " + localTaxName;
                            ShowErrorMessage(errorMsg, true);
                            return false;
                        }
                    }
                    else
                    {
                        string errorMsg = "Kindly provide valid CGST/SGST Rates for tax rate: " + localTaxName;
                        ShowErrorMessage(errorMsg, true);
                        return false;
                    }

                }

                // Central (inter-state) sales carry only IGST, so only that ledger is checked.
                foreach (string centralTaxName in centralTaxNames)
                {

                    AmazonGstLedgerSettings gstLedgerSetting = null;
                    if (rbCommonGstLedger.Checked)
                    {
                        gstLedgerSetting = amazonGSTR1Settings.AmazonGstLedgerSettingsList[0];
                    }
                    else if (amazonGSTR1Settings != null && amazonGSTR1Settings.AmazonGstLedgerSettingsList != null && amazonGSTR1Settings.AmazonGstLedgerSettingsList.Any())
                    {
                        gstLedgerSetting = amazonGSTR1Settings.AmazonGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName));
                    }
                    if (gstLedgerSetting != null)
                    {
                        if (string.IsNullOrWhiteSpace(gstLedgerSetting.IGST))
                        {
                            string errorMsg = "Kindly provide valid IGST Rates for tax rate: " + centralTaxName;
                            ShowErrorMessage(errorMsg, true);
                            return false;
                        }
                    }
                    else
                    {
                        string errorMsg = "Kindly provide valid IGST Rates for tax rate: " + centralTaxName;
                        ShowErrorMessage(errorMsg, true);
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
        /// Checks that every rate used by the file has a settings row for its state with a voucher
        /// type and sales ledger. Local names must match a "Within State" row and central names an
        /// "Outside State" row, each compared by exact string Equals.
        /// </summary>
        private bool ValidateAmazonSettings(List<string> localTaxNames, List<string> centralTaxNames, AmazonDataSettings amazonGSTR1Settings)
        {
            try
            {
                // "Tax - 0%" is added to both lists so that zero-rated lines, which
                // SetLocalAndCentralTaxNames skips, still require a configured row for each state.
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

                    AmazonSettings mode = null;
                    if (amazonGSTR1Settings != null && amazonGSTR1Settings.AmazonSettingsList != null && amazonGSTR1Settings.AmazonSettingsList.Any())
                    {
                        mode = amazonGSTR1Settings.AmazonSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName) && m.StateName.Equals("Within State"));
                    }
                    if (mode != null)
                    {
                        if (string.IsNullOrWhiteSpace(mode.VoucherType))
                        {
                            string errorMsg = "Kindly provide valid [Within State -  Voucher Type] name for tax rate: " + localTaxName;
                            ShowErrorMessage(errorMsg, true);
                            return false;
                        }
                        if (string.IsNullOrWhiteSpace(mode.SalesLedger))
                        {
                            string errorMsg = "Kindly provide valid [Within State - Sales Ledger] for tax rate: " + localTaxName;
                            ShowErrorMessage(errorMsg, true);
                            return false;
                        }
                    }
                    else
                    {
                        string errorMsg = "Kindly provide valid Within State Tax Rate: " + localTaxName;
                        ShowErrorMessage(errorMsg, true);
                        return false;
                    }

                }

                foreach (string centralTaxName in centralTaxNames)
                {

                    AmazonSettings mode = null;
                    if (amazonGSTR1Settings != null && amazonGSTR1Settings.AmazonSettingsList != null && amazonGSTR1Settings.AmazonSettingsList.Any())
                    {
                        mode = amazonGSTR1Settings.AmazonSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName) && m.StateName.Equals("Outside State"));
                    }
                    if (mode != null)
                    {
                        if (string.IsNullOrWhiteSpace(mode.VoucherType))
                        {
                            string errorMsg = "Kindly provide valid [Outside State - Voucher Type] name for tax rate: " + centralTaxName;
                            ShowErrorMessage(errorMsg, true);
                            return false;
                        }
                        if (string.IsNullOrWhiteSpace(mode.SalesLedger))
                        {
                            string errorMsg = "Kindly provide valid [Outside State - Sales Ledger] for tax rate: " + centralTaxName;
                            ShowErrorMessage(errorMsg, true);
                            return false;
                        }
                    }
                    else
                    {
                        string errorMsg = "Kindly provide valid Outside State Tax Rate: " + centralTaxName;
                        ShowErrorMessage(errorMsg, true);
                        return false;
                    }

                }
                // The zero-rate name is removed again on success, so the lists handed on hold only
                // the rates found in the file.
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
        /// Thin wrapper around UiHelper that logs and rethrows, so btnNext_Click's catch reports
        /// any failure.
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
        /// Each gate returns early with a message: company match, file chosen, settings saved, file
        /// read, rates validated, per-state rows validated. SaveAmazonSettings runs before the file
        /// is read, so the settings are stored even when a later validation fails. On success the
        /// mapping form is shown non-modally and this form closes.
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
                if (string.IsNullOrWhiteSpace(txtAmazonB2BFile.Text))
                {
                    ShowErrorMessage("Kindly select Amazon B2B File", true);
                    txtAmazonB2BFile.Focus();
                    return;
                }
                if (SaveAmazonSettings())
                {
                    // One settings object carries the lists and file name through the validations
                    // and into the mapping form. It holds the same list instances this form uses.
                    var amazonGSTR1Settings = new AmazonDataSettings
                    {
                        AmazonSettingsList = AmazonSettingsList,
                        AmazonGstLedgerSettingsList = AmazonGstLedgerSettingsList,
                        AmazonFileName = txtAmazonB2BFile.Text
                    };
                    DataTable amazonDataTable = ReadAmazonB2BFile(amazonGSTR1Settings);

                    // Output lists filled by SetLocalAndCentralTaxNames and then read by both
                    // validators.
                    List<string> localTaxNames = new List<string>();
                    List<string> centralTaxNames = new List<string>();
                    List<int> InvalidLocalTaxRates = new List<int>();
                    List<int> invalidCentralTaxRates = new List<int>();
                    SetLocalAndCentralTaxNames(amazonDataTable, localTaxNames, centralTaxNames, InvalidLocalTaxRates, invalidCentralTaxRates); ;
                    if (ValidateTaxRates(localTaxNames, centralTaxNames, InvalidLocalTaxRates, invalidCentralTaxRates, amazonGSTR1Settings))
                    {
                        if (ValidateAmazonSettings(localTaxNames, centralTaxNames, amazonGSTR1Settings))
                        {

                            if (IsAccountingWithInventory(amazonGSTR1Settings))
                            {
                                AmazonB2BFieldMappingWithInventoryForm amazonB2BFieldMappingForm = new AmazonB2BFieldMappingWithInventoryForm(FileUtility, UiHelper, EntityMetadata, amazonGSTR1Settings, amazonDataTable);
                                amazonB2BFieldMappingForm.Show();
                            }
                            else
                            {
                                AmazonB2BFieldMappingWithInventoryForm amazonB2BFieldMappingForm = new AmazonB2BFieldMappingWithInventoryForm(FileUtility, UiHelper, EntityMetadata, amazonGSTR1Settings, amazonDataTable);
                                amazonB2BFieldMappingForm.Show();
                            }
                            this.Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMsg = "Exception while handling next button click event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMsg);
                ShowErrorMessage(errorMsg);
            }
        }

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Reads both grids, checks for duplicates, applies the form-wide choices to every row, and
        /// replaces the stored settings for the company. It returns false without saving when a
        /// duplicate is found, and rethrows storage errors to the caller.
        /// </summary>
        private bool SaveAmazonSettings()
        {
            try
            {
                AmazonGstLedgerSettingsList = ReadAmazonGstLedgerSettings();
                HashSet<string> taxRatesSet = new HashSet<string>(); ;
                // Blank tax rates are ignored, so several blank GST rows pass. A repeated
                // non-blank rate stops the save.
                foreach (AmazonGstLedgerSettings record in AmazonGstLedgerSettingsList)
                {
                    if (!string.IsNullOrWhiteSpace(record.TaxRate))
                    {
                        if (!taxRatesSet.Contains(record.TaxRate))
                        {
                            taxRatesSet.Add(record.TaxRate);
                        }
                        else
                        {
                            ShowErrorMessage(record.TaxRate + ":Tax Rate is duplicate. Kindly correct it.", true);
                            return false;
                        }
                    }
                }

                var entries = dgSettingLayout.View.Records;

                if (entries != null)
                {
                    // AmazonSettingsList is rebuilt from the grid's view records, so it holds
                    // exactly the rows shown, including ones added through the grid's add-new row.
                    AmazonSettingsList.Clear();
                    foreach (var row in entries)
                    {
                        AmazonSettings amazonSetting = row.Data as AmazonSettings;
                        // Form-wide choices are written onto every row, because storage keeps only
                        // row records and load reads these flags back from row 0.
                        amazonSetting.IsCommonCustomer = rbYesCommonCustomers.Checked;
                        amazonSetting.IsAccountingWithInventory = rbYesAccountingWithInventory.Checked;
                        amazonSetting.IsCommonSalesLedger = rbCommonSalesLedger.Checked;
                        amazonSetting.IsCommonGstLedger = rbCommonGstLedger.Checked;
                        amazonSetting.ShippingExpenseLedgerName = cbExpenseLedgerNames.Text != null ? cbExpenseLedgerNames.Text.ToString() : string.Empty;
                        amazonSetting.GiftWrapExpenseLedgerName = cbGiftWrapLedgerName.Text != null ? cbGiftWrapLedgerName.Text.ToString() : string.Empty;
                        // In common mode the combo's selected ledger overwrites each row's
                        // SalesLedger; in % wise mode each row keeps the ledger chosen in the
                        // grid.
                        if (rbCommonSalesLedger.Checked && cbSalesLedgerNames.SelectedValue != null)
                        {
                            amazonSetting.SalesLedger = cbSalesLedgerNames.SelectedValue.ToString();
                        }
                        AmazonSettingsList.Add(amazonSetting);
                    }

                    // The key is state name plus "_" plus rate name. For example, two "Within
                    // State" rows with the same rate produce the same key and stop the save. Rows
                    // with a blank state or rate are not checked.
                    HashSet<string> set = new HashSet<string>();
                    foreach (var setting in AmazonSettingsList)
                    {
                        if(!string.IsNullOrWhiteSpace(setting.StateName) && !string.IsNullOrWhiteSpace(setting.TaxRate))
                        {
                            if(!set.Contains(setting.StateName + "_" + setting.TaxRate))
                            {
                                set.Add(setting.StateName + "_" + setting.TaxRate);
                            }
                            else
                            {
                                ShowErrorMessage(setting.StateName + "-" + setting.TaxRate  + ":State Name and Tax Rate combination is duplicate. Kindly correct it.", true);
                                return false;
                            }
                        }
                    }
                }

                // In common GST mode the single ledger row is saved with an empty TaxRate, since
                // it applies to every rate.
                if (rbCommonGstLedger.Checked)
                {
                    foreach (AmazonGstLedgerSettings record in AmazonGstLedgerSettingsList)
                    {
                        record.TaxRate = string.Empty;
                    }
                }

                // Existing settings are deleted first and the new lists are added afterwards, so
                // storage ends with exactly the current grid contents and the current user's name.
                IUIHelper uiHelper = new UIHelper();
                uiHelper.DeleteAmazonB2BSettings(CompanyId);
                uiHelper.AddAmazonB2BSetting(CompanyId, AmazonSettingsList, AmazonGstLedgerSettingsList, Environment.UserName);
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving amazon setting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads the inventory flag from the first settings row; null or empty settings give false.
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
        /// Returns the bound objects of each view record in display order, including in-grid edits.
        /// No records give an empty list, never null.
        /// </summary>
        private List<AmazonGstLedgerSettings> ReadAmazonGstLedgerSettings()
        {
            try
            {
                List<AmazonGstLedgerSettings> amazonGstLedgerSettingsList = new List<AmazonGstLedgerSettings>();
                var entries = dgGstLedgerSetting.View.Records;
                if (entries != null)
                {
                    for (int count = 0; count < entries.Count; count++)
                    {
                        amazonGstLedgerSettingsList.Add(entries[count].Data as AmazonGstLedgerSettings);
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
        /// Runs when either radio of the pair changes, since the Yes radio changes Checked both
        /// ways. It also fires on load before the grid has columns, hence the lookup guard.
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
                string errorMsg = "Exception while handling common customer selection changed event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMsg);
                ShowErrorMessage(errorMsg);
            }
        }

        private void btnSelectAmazonB2BFolder_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog folderDialog = new FolderBrowserDialog();
                folderDialog.ShowNewFolderButton = true;
                DialogResult result = folderDialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    txtAmazonB2BFile.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                string errorMsg = "Exception while selecting amazon b2b folder. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMsg);
                ShowErrorMessage(errorMsg);
            }
        }

        /// <summary>
        /// The CSV filter comes first and is the default. The text box changes only on OK, so a
        /// cancelled dialog keeps the previous path.
        /// </summary>
        private void btnSelectAmazonB2BFile_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog amazonB2BFileBrowser = new OpenFileDialog();
                amazonB2BFileBrowser.Title = "Browse Amazon B2B File";
                amazonB2BFileBrowser.CheckFileExists = true;
                amazonB2BFileBrowser.CheckPathExists = true;
                amazonB2BFileBrowser.DefaultExt = "csv";
                amazonB2BFileBrowser.Filter = "csv files (*.csv)|*.csv|excel files (*.xls,*.xlsx)|*.xls*";
                amazonB2BFileBrowser.FilterIndex = 1;
                amazonB2BFileBrowser.RestoreDirectory = true;
                amazonB2BFileBrowser.ReadOnlyChecked = true;
                amazonB2BFileBrowser.ShowReadOnly = true;
                if (amazonB2BFileBrowser.ShowDialog() == DialogResult.OK)
                {
                    txtAmazonB2BFile.Text = amazonB2BFileBrowser.FileName;
                }
            }
            catch (Exception ex)
            {
                string errorMsg = "Exception while selecting amazon b2b file. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMsg);
                ShowErrorMessage(errorMsg);
            }
        }

        /// <summary>
        /// Enables the common sales ledger combo only in common mode. Unchecking this radio turns
        /// it off again.
        /// </summary>
        private void rbCommonSalesLedger_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;
            }
            catch (Exception ex)
            {
                string errorMsg = "Exception while handling common sales ledger check changed event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMsg);
                ShowErrorMessage(errorMsg);
            }
        }

        /// <summary>
        /// Rebuilds the GST ledger grid: four columns, with the TaxRate column shown only in % wise
        /// mode. It then binds the stored rows or seeds defaults. The result is also stored in
        /// AmazonGstLedgerSettingsList, so Load can snapshot it.
        /// </summary>
        private void PopulateGstLedgerGrid()
        {
            try
            {
                dgGstLedgerSetting.Columns.Clear();

                dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = "TaxRate",
                    HeaderText = "Tax Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxRateSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = "SGST",
                    HeaderText = "SGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = "CGST",
                    HeaderText = "CGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn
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
                    dgGstLedgerSetting.Columns["TaxRate"].Visible = rbPctWiseGstLedger.Checked;
                }
                dgGstLedgerSetting.AutoSizeColumnsMode = AutoSizeColumnsMode.Fill;

                List<AmazonGstLedgerSettings> amazonGstLedgerSettings = GetAmazonGstLedgerSettings();

                // With no stored rows, one row per non-zero rate is seeded. In common mode the
                // loop stops after the first row, so a single row holds the ledgers used for every
                // rate.
                if (amazonGstLedgerSettings == null || !amazonGstLedgerSettings.Any())
                {
                    if (amazonGstLedgerSettings == null)
                    {
                        amazonGstLedgerSettings = new List<AmazonGstLedgerSettings>();
                    }
                    foreach (string taxRate in TaxRatesWithoutZeroMap.Values)
                    {
                        AmazonGstLedgerSettings amazonGstLedgerSetting = new AmazonGstLedgerSettings();
                        amazonGstLedgerSetting.TaxRate = taxRate;
                        amazonGstLedgerSettings.Add(amazonGstLedgerSetting);
                        if (rbCommonGstLedger.Checked)
                        {
                            break;
                        }
                    }
                }

                AmazonGstLedgerSettingsList = amazonGstLedgerSettings;
                dgGstLedgerSetting.DataSource = amazonGstLedgerSettings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating gst ledger grid. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Loads the stored GST ledger rows for CompanyId. PopulateGstLedgerGrid treats both null
        /// and empty as nothing stored.
        /// </summary>
        private List<AmazonGstLedgerSettings> GetAmazonGstLedgerSettings()
        {
            try
            {
                var uiHelper = new UIHelper();
                return uiHelper.GetAmazonB2BGstLedgerSettings(CompanyId);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting amazon gst ledger settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Switching to common mode snapshots the current grid rows and shows only the first one,
        /// so the same object is edited and its changes carry back. Switching to % wise restores
        /// the snapshot. For example, four rows become one and then return as four. The handler
        /// fires both ways because the radio's Checked changes in both directions.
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
                        InMemoryAmazonGstLedgerSettings = ReadAmazonGstLedgerSettings();
                        if (InMemoryAmazonGstLedgerSettings.Count > 1)
                        {
                            dgGstLedgerSetting.DataSource = new List<AmazonGstLedgerSettings> { InMemoryAmazonGstLedgerSettings.First() };
                        }
                    }
                    else
                    {
                        dgGstLedgerSetting.DataSource = InMemoryAmazonGstLedgerSettings;
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMsg = "Exception while handling common sales ledger check changed event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMsg);
                ShowErrorMessage(errorMsg);
            }
        }

        /// <summary>
        /// Removes the selected rows through the grid, which has AllowDeleting set. Rows are read
        /// back by ReadAmazonGstLedgerSettings only when saving.
        /// </summary>
        private void btnDeleteGstLedgerSettings_Click(object sender, EventArgs e)
        {
            try
            {
                dgGstLedgerSetting.DeleteSelectedRecords();
            }
            catch (Exception ex)
            {
                string errorMsg = "Exception while deleting gst ledger setting record. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMsg);
                ShowErrorMessage(errorMsg);
            }
        }

        /// <summary>
        /// Ignored in % wise mode, where each row keeps its own ledger.
        /// </summary>
        private void cbSalesLedgerNames_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!rbCommonSalesLedger.Checked)
                {
                    return;
                }
                string selectedSalesLedger = cbSalesLedgerNames.SelectedValue.ToString();
                // In common mode the chosen ledger is applied to every row, for both states and all rates.
                foreach (var settings in AmazonSettingsList)
                {
                    settings.SalesLedger = selectedSalesLedger;
                }

                // Rebinding and refreshing make the grid show the new ledger on every row.
                dgSettingLayout.DataSource = AmazonSettingsList;
                dgSettingLayout.Refresh();
            }
            catch (Exception ex)
            {
                string errorMsg = "Exception while handling sales ledger selected index changed. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMsg);
                ShowErrorMessage(errorMsg);
            }
        }

        #endregion
    }
}
