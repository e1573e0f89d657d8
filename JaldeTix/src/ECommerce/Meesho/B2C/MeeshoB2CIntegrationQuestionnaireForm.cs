/*
 * A form that gathers a company's import settings for a B2C order file, saves them, checks the
 * chosen file against them and then opens a field-mapping form. On Load it reads saved settings
 * through UIHelper, or seeds one row per tax rate for "Within State" and "Outside State". It fills
 * the ledger combo boxes from ledgersMap and binds two grids: settings rows in MeeshoSettingsList
 * and GST ledger rows in MeeshoGstLedgerSettingsList. Next checks the company match and the file
 * path, then saves the grids with SaveMeeshoSettings. Only after that does it read the file, split
 * its rates into local and central names, and validate those names against both grids.
 * IsSalesReturn is fixed at construction and selects which stored settings, voucher types and
 * mapping form are used.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.ECommerce.Meesho;
using BusinessLayer;
using DeviceManagerUtility;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using ExcelDataUtility;
using log4net;
using Utility;
using Utility.Interface;

namespace JaldeTix.ECommerce.Meesho.B2C
{
    public partial class MeeshoB2CIntegrationQuestionnaireForm : Form
    {
        #region Private Property

        /// <summary>
        /// A single logger for the class. Every catch block writes the full exception detail here
        /// before it either rethrows or shows a dialog.
        /// </summary>
        private static readonly ILog _logger =
            LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Supplies the company Guid and the ledger map in the constructor, and is passed unchanged
        /// to the field-mapping form.
        /// </summary>
        private IEntityMetadata EntityMetadata;

        /// <summary>
        /// Maps a ledger category key ("TaxLedger", "SalesAndExpenseLedger", "SalesLedger",
        /// "ExpenseLedgers") to its ledgers. The constructor replaces this empty initial dictionary
        /// with EntityMetadata.Ledgers, and PopulateRequiredLedgers adds only the keys that are
        /// still missing.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();

        /// <summary>
        /// Not read by this form itself. It is only handed on to the field-mapping form.
        /// </summary>
        private IFileUtility FileUtility;

        /// <summary>
        /// Used for the company-match check and passed to the mapping form. Loading, saving and
        /// reading GST settings each create a fresh UIHelper instead.
        /// </summary>
        private IUIHelper UiHelper;

        #endregion

        #region Public Property

        /// <summary>
        /// Read once from EntityMetadata.Company.Guid. Together with IsSalesReturn it keys every
        /// settings read, delete and add.
        /// </summary>
        public Guid CompanyId { get; }

        /// <summary>
        /// Data source of dgSettingLayout. Its rows carry StateName, TaxRate, VoucherType,
        /// CustomerName and SalesLedger, and SaveMeeshoSettings copies the form-wide radio and
        /// combo choices onto each row, so Load can read those choices back from the first row.
        /// </summary>
        public List<MeeshoSettings> MeeshoSettingsList { get; set; } = new List<MeeshoSettings>();

        /// <summary>
        /// Rows of TaxRate plus SGST, CGST and IGST ledger names. PopulateGstLedgerGrid replaces
        /// the list on load, SaveMeeshoSettings replaces it from the grid's records, and
        /// btnNext_Click passes it on after saving.
        /// </summary>
        public List<MeeshoGstLedgerSettings> MeeshoGstLedgerSettingsList = new List<MeeshoGstLedgerSettings>();

        /// <summary>
        /// Holds the full per-rate GST rows while common GST mode shows only the first row, so
        /// switching back to % wise can show all of them again.
        /// </summary>
        public List<MeeshoGstLedgerSettings> InMemoryMeeshoGstLedgerSettings = new List<MeeshoGstLedgerSettings>();

        /// <summary>
        /// Tax rate names keyed by decimal rate, without the zero rate. Its values seed the GST
        /// ledger grid when nothing has been saved yet.
        /// </summary>
        private Dictionary<decimal, string> TaxRatesWithoutZeroMap = new Dictionary<decimal, string>();
        /// <summary>
        /// Tax rate names keyed by decimal rate, including zero. Its values seed the settings rows,
        /// and SetLocalAndCentralTaxNames uses it to turn the integer rates read from the file into
        /// names; an int key such as 18 converts implicitly to 18m.
        /// </summary>
        private Dictionary<decimal, string> TaxRatesMap = new Dictionary<decimal, string>();
        /// <summary>
        /// Child voucher types, filled once by PopulateSalesChildVoucherTypes. When there is
        /// exactly one, Load uses it as the default VoucherType.
        /// </summary>
        private List<string> salesChildVoucherTypes = new List<string>();

        /// <summary>
        /// Set for the sales return import: its settings and mapping are kept apart from the sales
        /// import's, its voucher types are credit notes and its report becomes credit notes.
        /// </summary>
        private readonly bool IsSalesReturn;

        #endregion

        #region Public Constructor

        /// <summary>
        /// Stores the dependencies and reads the company and ledgers before InitializeComponent.
        /// isSalesReturn defaults to false, which gives the sales import.
        /// </summary>
        public MeeshoB2CIntegrationQuestionnaireForm(global::Utility.Interface.IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, bool isSalesReturn = false)
        {
            IsSalesReturn = isSalesReturn;
            EntityMetadata = entityMetadata;
            FileUtility = fileUtility;
            UiHelper = uiHelper;
            // EntityMetadata.Company must be non-null here, or the constructor throws before the
            // form is built.
            CompanyId = EntityMetadata.Company.Guid;
            ledgersMap = EntityMetadata.Ledgers;
            // InitializeComponent wires the Load handler, which runs only when the form is shown.
            // By then CompanyId, ledgersMap and IsSalesReturn are already set.
            InitializeComponent();
        }
        #endregion

        #region Private Method
        /// <summary>
        /// With showDetailException false, a fixed generic text is shown and the message argument
        /// is not displayed. Handlers that catch exceptions pass their detail with false, so that
        /// detail reaches only the log, while validation messages pass true and are shown verbatim.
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
            catch (System.Exception exception)
            {
                _logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                // If the dialog itself fails, the error is logged and rethrown to the caller.
                throw;
            }
        }

        /// <summary>
        /// Both maps must be filled before Load seeds the settings rows, before
        /// PopulateGstLedgerGrid seeds GST rows, and before SetLocalAndCentralTaxNames looks up
        /// file rates.
        /// </summary>
        private void SetTaxRatesMap()
        {
            try
            {
                TaxRatesWithoutZeroMap = new JaldeTix.Utility.GstRateUtility().GetTaxWithoutZeroRatesMap();
                TaxRatesMap = new JaldeTix.Utility.GstRateUtility().GetTaxRatesMap();
            }
            catch (System.Exception ex)
            {
                _logger.Error("Exception while setting sales types map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Queries LedgerBL only for categories absent from ledgersMap, so ledgers the metadata
        /// already supplied are not fetched again. It must run before PopulateSalesLedger and
        /// PopulateExpenseLedger, which read the "SalesLedger" and "ExpenseLedgers" keys.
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
            catch (System.Exception ex)
            {
                _logger.Error("Exception while populating required ledgers. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Binds the sales ledger names, sorted with the default string comparer, to the common
        /// sales ledger combo. If the key is missing, the combo gets an empty list, and duplicate
        /// names are kept.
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
                cbSalesLedgerNames.DataSource = salesLedgerNames;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating sales ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Builds one sorted list of expense ledger names and binds that same list instance to both
        /// the shipping expense combo and the gift wrap combo. A missing key gives both combos an
        /// empty list.
        /// </summary>
        private void PopulateExpenseLedger()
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
                cbGiftWrapLedgerName.DataSource = expenseLedgerNames;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating shipping expense ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Queries only while the cached list is null or empty, so an empty result is fetched again
        /// on the next call. IsSalesReturn chooses credit-note child vouchers instead of sales
        /// child vouchers.
        /// </summary>
        private void PopulateSalesChildVoucherTypes()
        {
            try
            {
                if (salesChildVoucherTypes == null || salesChildVoucherTypes.Count == 0)
                {
                    IVoucherTypeBL voucherTypeBL = new VoucherTypeBL();
                    salesChildVoucherTypes = IsSalesReturn ? voucherTypeBL.GetAllCreditNotesChildVouchers() : voucherTypeBL.GetAllSalesChildVouchers();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating sales child voucher types. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Loads the Meesho Integration Questionnaire Form
        /// </summary>
        /// <param name="sender">Instance of Meesho Integration Questionnaire Form</param>
        /// <param name="e">Event argument</param>
        private void MeeshoIntegrationQuestionnaireForm_Load(object sender, EventArgs e)
        {
            try
            {
                IUIHelper uiHelper = new UIHelper();
                // Loads the saved rows for this company and for the current mode, sales or sales
                // return. A null or empty result sends Load down the seeding path below.
                MeeshoSettingsList = uiHelper.GetMeeshoB2CSettings(CompanyId, IsSalesReturn);
                //get tax rates maps
                SetTaxRatesMap();
                //populate sales child voucher types
                PopulateSalesChildVoucherTypes();
                // A default applies only when exactly one child voucher type exists. For example,
                // {"Sales"} gives "Sales", while zero types or two types leave the default empty,
                // so the user picks the type per row in the grid.
                string defaultVoucher = string.Empty;
                if (salesChildVoucherTypes != null && salesChildVoucherTypes.Count == 1)
                {
                    defaultVoucher = salesChildVoucherTypes[0];
                }
                // populate voucherType in Meesho Setting List, if it is not there.
                if (MeeshoSettingsList != null && MeeshoSettingsList.Any())
                {
                    // Saved rows with a blank VoucherType take the default when there is one. Rows
                    // that already have a type are left as they are.
                    foreach (MeeshoSettings meeshoSetting in MeeshoSettingsList)
                    {
                        if (string.IsNullOrWhiteSpace(meeshoSetting.VoucherType) && !string.IsNullOrWhiteSpace(defaultVoucher))
                        {
                            meeshoSetting.VoucherType = defaultVoucher;
                        }
                    }
                }

                ///populate required Ledgers.
                PopulateRequiredLedgers();
                //populate Sales Ledger
                PopulateSalesLedger();
                // populate shipping expense ledger
                PopulateExpenseLedger();
                // With no saved rows, the form defaults to Yes, Yes, % wise sales ledger and %
                // wise GST ledger. It then seeds rows in the settings list.
                if (MeeshoSettingsList == null || !MeeshoSettingsList.Any())
                {
                    if (MeeshoSettingsList == null)
                    {
                        MeeshoSettingsList = new List<MeeshoSettings>();
                    }
                    // Checking Yes raises rbYesCommonCustomers_CheckedChanged.
                    // PopulateMeeshoSettings sets the CustomerName column's visibility again once
                    // the column exists, so this choice still takes effect.
                    rbYesCommonCustomers.Checked = true;
                    rbYesAccountingWithInventory.Checked = true;
                    rbPctWiseSalesLedger.Checked = true;
                    rbPctWiseGstLedger.Checked = true;
                    // Enabled is false here, because the common sales ledger option was just left
                    // unchecked.
                    cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;

                    //map tax rates to meesho settings records
                    foreach (string taxRate in TaxRatesMap.Values)
                    {
                        MeeshoSettings meeshoSetting = new MeeshoSettings();
                        meeshoSetting.TaxRate = taxRate;
                        meeshoSetting.StateName = "Within State";
                        meeshoSetting.VoucherType = defaultVoucher;
                        MeeshoSettingsList.Add(meeshoSetting);
                    }
                    foreach (string taxRate in TaxRatesMap.Values)
                    {
                        MeeshoSettings meeshoSetting = new MeeshoSettings();
                        meeshoSetting.TaxRate = taxRate;
                        meeshoSetting.StateName = "Outside State";
                        meeshoSetting.VoucherType = defaultVoucher;
                        MeeshoSettingsList.Add(meeshoSetting);
                    }
                }
                else
                {
                    // Form-wide choices are read from the first saved row only. SaveMeeshoSettings
                    // writes the same values onto every row, so any row would hold them.
                    rbYesCommonCustomers.Checked = MeeshoSettingsList[0].IsCommonCustomer;
                    rbYesAccountingWithInventory.Checked = MeeshoSettingsList[0].IsAccountingWithInventory;

                    // Setting Yes to false does not check No, so No is set explicitly; otherwise
                    // both buttons would be left unchecked.
                    rbNoCommonCustomers.Checked = !rbYesCommonCustomers.Checked;
                    rbNoAccountingWithInventory.Checked = !rbYesAccountingWithInventory.Checked;

                    rbCommonSalesLedger.Checked = MeeshoSettingsList[0].IsCommonSalesLedger;
                    rbPctWiseSalesLedger.Checked = !MeeshoSettingsList[0].IsCommonSalesLedger;

                    rbCommonGstLedger.Checked = MeeshoSettingsList[0].IsCommonGstLedger;
                    rbPctWiseGstLedger.Checked = !MeeshoSettingsList[0].IsCommonGstLedger;

                    // Set again after the radio buttons were restored, so the combo's enabled
                    // state matches the restored sales ledger mode.
                    cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;
                    // Each saved ledger name is restored to its combo only when it is not blank.
                    if (!string.IsNullOrWhiteSpace(MeeshoSettingsList[0].SalesLedger))
                    {
                        cbSalesLedgerNames.Text = MeeshoSettingsList[0].SalesLedger;
                    }
                    if (!string.IsNullOrWhiteSpace(MeeshoSettingsList[0].ShippingExpenseLedgerName))
                    {
                        cbExpenseLedgerNames.Text = MeeshoSettingsList[0].ShippingExpenseLedgerName;
                    }
                    if (!string.IsNullOrWhiteSpace(MeeshoSettingsList[0].GiftWrapExpenseLedgerName))
                    {
                        cbGiftWrapLedgerName.Text = MeeshoSettingsList[0].GiftWrapExpenseLedgerName;
                    }
                }
                // The GST grid is built first, so that InMemoryMeeshoGstLedgerSettings refers to
                // the list just loaded; this is the same list object, not a copy. The settings
                // grid is built last, after all radio buttons hold their final state.
                PopulateGstLedgerGrid();
                InMemoryMeeshoGstLedgerSettings = MeeshoGstLedgerSettingsList;
                PopulateMeeshoSettings();
            }
            catch (Exception exception)
            {
                // Any failure during load is logged with its detail, shown only as the generic
                // message, and the form closes.
                string errorMessage = "Exception while loading the meesho integration questionnaire Form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
                this.Close();
            }
        }

        /// <summary>
        /// Adds five columns whose MappingName values must match MeeshoSettings property names,
        /// then binds the list. The designer sets AutoGenerateColumns to false, so only these
        /// columns appear, and the selector classes supply each drop-down's items. The method adds
        /// columns without clearing first, and in the shown code it is called only from Load.
        /// </summary>
        private void PopulateMeeshoSettings()
        {
            try
            {
                Syncfusion.WinForms.DataGrid.GridComboBoxColumn stateNameCmbColumn = new Syncfusion.WinForms.DataGrid.GridComboBoxColumn();
                stateNameCmbColumn.MappingName = "StateName";
                stateNameCmbColumn.HeaderText = "States";
                stateNameCmbColumn.ValueMember = "StateName";
                stateNameCmbColumn.DisplayMember = "StateName";
                stateNameCmbColumn.IDataSourceSelector = new StateSelector();
                stateNameCmbColumn.DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown;
                stateNameCmbColumn.AutoCompleteMode = AutoCompleteMode.SuggestAppend;

                dgSettingLayout.Columns.Add(stateNameCmbColumn);

                Syncfusion.WinForms.DataGrid.GridComboBoxColumn taxRateCmbColumn = new Syncfusion.WinForms.DataGrid.GridComboBoxColumn();
                taxRateCmbColumn.MappingName = "TaxRate";
                taxRateCmbColumn.HeaderText = "Tax Rate";
                taxRateCmbColumn.ValueMember = "Name";
                taxRateCmbColumn.DisplayMember = "Name";
                taxRateCmbColumn.IDataSourceSelector = new TaxWithZeroRateSelector();
                taxRateCmbColumn.DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown;
                taxRateCmbColumn.AutoCompleteMode = AutoCompleteMode.SuggestAppend;

                dgSettingLayout.Columns.Add(taxRateCmbColumn);

                Syncfusion.WinForms.DataGrid.GridComboBoxColumn voucherTypeCmbColumn = new Syncfusion.WinForms.DataGrid.GridComboBoxColumn();
                voucherTypeCmbColumn.MappingName = "VoucherType";
                voucherTypeCmbColumn.HeaderText = "Voucher Type";
                voucherTypeCmbColumn.ValueMember = "VoucherType";
                voucherTypeCmbColumn.DisplayMember = "VoucherType";
                // The cast gives the conditional expression a common type, IDataSourceSelector,
                // because the two selector classes differ.
                voucherTypeCmbColumn.IDataSourceSelector = IsSalesReturn ? new CreditNotesVoucherTypeSelector() : (Syncfusion.WinForms.DataGrid.IDataSourceSelector)new SalesVoucherTypeSelector();
                voucherTypeCmbColumn.DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown;
                voucherTypeCmbColumn.AutoCompleteMode = AutoCompleteMode.SuggestAppend;

                dgSettingLayout.Columns.Add(voucherTypeCmbColumn);

                Syncfusion.WinForms.DataGrid.GridTextColumn customerNameCmbColumn = new Syncfusion.WinForms.DataGrid.GridTextColumn();
                customerNameCmbColumn.MappingName = "CustomerName";
                customerNameCmbColumn.HeaderText = "CustomerName";

                dgSettingLayout.Columns.Add(customerNameCmbColumn);

                Syncfusion.WinForms.DataGrid.GridComboBoxColumn salesLedgerCmbColumn = new Syncfusion.WinForms.DataGrid.GridComboBoxColumn();
                salesLedgerCmbColumn.MappingName = "SalesLedger";
                salesLedgerCmbColumn.HeaderText = "Sales Ledger";
                salesLedgerCmbColumn.ValueMember = "Name";
                salesLedgerCmbColumn.DisplayMember = "Name";
                salesLedgerCmbColumn.IDataSourceSelector = new SalesLedgerSelector();
                salesLedgerCmbColumn.DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown;
                salesLedgerCmbColumn.AutoCompleteMode = AutoCompleteMode.SuggestAppend;

                dgSettingLayout.Columns.Add(salesLedgerCmbColumn);

                // The CustomerName column is visible only when a common customer (Yes) is chosen.
                // rbYesCommonCustomers_CheckedChanged applies the same rule later.
                if ((dgSettingLayout.Columns != null) && (dgSettingLayout.Columns["CustomerName"] != null))
                {
                    dgSettingLayout.Columns["CustomerName"].Visible = rbYesCommonCustomers.Checked ? true : false;
                }

                dgSettingLayout.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;
                // The DataSource is set last, so the columns already exist when rows bind.
                dgSettingLayout.DataSource = MeeshoSettingsList;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating meesho settings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Closes without saving anything; the settings are saved only through Next.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception exception)
            {
                string errorMessage = "Exception while closing the form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Chooses a reader by file extension, upper-casing it so ".Csv" and ".CSV" match the same
        /// way. .xls and .xlsx take the first table from ExcelDataHelper, and .csv uses
        /// CsvDataHelper. Rows are then filtered by order status.
        /// </summary>
        private DataTable ReadMeeshoB2CFile(MeeshoDataSettings meeshoDataSettings)
        {
            try
            {
                String extension = System.IO.Path.GetExtension(meeshoDataSettings.MeeshoFileName);
                // A blank extension is only logged here, and execution continues to the switch.
                if (string.IsNullOrWhiteSpace(extension))
                {
                    _logger.Info("File has invalid extension.");
                }
                DataTable dataTable = null;
                switch (extension.ToUpper())
                {
                    case ".XLS":
                    case ".XLSX":
                        dataTable = new ExcelDataHelper().ReadExcelDataV2(meeshoDataSettings.MeeshoFileName, true).Tables[0];
                        break;
                    case ".CSV":
                        dataTable = new CsvDataHelper().ReadExcelData(meeshoDataSettings.MeeshoFileName);
                        break;
                }
                List<DataRow> dataRowsToBeRemoved = new List<DataRow>();
                // Rows to drop are collected first and removed afterwards, because removing from
                // Rows inside this foreach would break the enumeration. Since !IsSalesReturn is
                // tested first, a return file is never asked for an order_status column.
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // Only rows whose order_status is exactly "Shipped" or "Delivered" are kept.
                    // The match is case-sensitive, and a blank or non-text cell is dropped, so no
                    // other order status reaches tax validation or field mapping. A sales return
                    // report is all returns, and every row of it is kept.
                    if (!IsSalesReturn && !("Shipped".Equals(dataRow["order_status"]) || "Delivered".Equals(dataRow["order_status"])))
                    {
                        dataRowsToBeRemoved.Add(dataRow);
                    }
                }
                foreach (DataRow dataRow in dataRowsToBeRemoved)
                {
                    dataTable.Rows.Remove(dataRow);
                }
                return dataTable;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting datatable for meesho file. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// In one pass, sorts each row's gst_rate into local or central by comparing state with
        /// reseller_state exactly; a blank state goes to central. The HashSets keep each rate once
        /// per side. For example, rows (MH,MH,18), (MH,KA,18) and (KA,KA,5) give local {18,5} and
        /// central {18}.
        /// </summary>
        private void SetLocalAndCentralTaxNames(DataTable meeshoDataTable, List<string> localTaxNames, List<string> centralTaxNames, List<int> InvalidLocalTaxRates, List<int> invalidCentralTaxRates)
        {
            try
            {
                HashSet<int> localTaxRates = new HashSet<int>();
                HashSet<int> centralTaxRates = new HashSet<int>();

                foreach (DataRow dataRow in meeshoDataTable.Rows)
                {
                    string state = dataRow["state"].ToString();
                    string resellerState = dataRow["reseller_state"].ToString();

                    ///get GstRate
                    string taxRateString = dataRow["gst_rate"].ToString();
                    if (!string.IsNullOrWhiteSpace(state) && state.Equals(resellerState))
                    {
                        // The rate is parsed as a double and then truncated to int, so "18" and
                        // "18.0" both give 18 and "2.5" gives 2. A blank or non-numeric gst_rate
                        // throws FormatException, which is logged here and rethrown.
                        localTaxRates.Add((int)Convert.ToDouble(taxRateString));
                    }
                    else
                    {
                        centralTaxRates.Add((int)Convert.ToDouble(taxRateString));
                    }
                }
                // Zero is skipped, so it is neither named nor reported as invalid;
                // ValidateMeeshoSettings adds the zero name itself. Every other rate becomes a
                // name from TaxRatesMap, or goes to the invalid list when the map lacks it.
                foreach (int localTaxRateint in localTaxRates)
                {
                    if (localTaxRateint != 0)
                    {
                        if (!TaxRatesMap.ContainsKey(localTaxRateint))
                        {
                            InvalidLocalTaxRates.Add(localTaxRateint);
                        }
                        else
                        {
                            localTaxNames.Add(TaxRatesMap[localTaxRateint]);
                        }
                    }
                }
                foreach (int centralTaxRateInt in centralTaxRates)
                {
                    if (centralTaxRateInt != 0)
                    {
                        if (!TaxRatesMap.ContainsKey(centralTaxRateInt))
                        {
                            invalidCentralTaxRates.Add(centralTaxRateInt);
                        }
                        else
                        {
                            centralTaxNames.Add(TaxRatesMap[centralTaxRateInt]);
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
        /// Returns false at the first failure and shows a specific message for it. Unknown local
        /// rates are reported first, then unknown central rates, then missing SGST and CGST ledgers
        /// for local names, then missing IGST ledgers for central names.
        /// </summary>
        private bool ValidateTaxRates(List<string> localTaxNames, List<string> centralTaxNames, List<int> invalidLocalTaxRates, List<int> invalidCentralTaxRates, MeeshoDataSettings meeshoGSTR1Settings)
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
                    MeeshoGstLedgerSettings ledgerSetting = null;
                    if (rbCommonGstLedger.Checked)
                    {
                        // In common GST mode, SaveMeeshoSettings has just blanked TaxRate on every
                        // GST row, so a match by rate would fail. Every name is therefore checked
                        // against the first row instead.
                        ledgerSetting = meeshoGSTR1Settings.MeeshoGstLedgerSettingsList[0];
                    }
                    else if (meeshoGSTR1Settings != null && meeshoGSTR1Settings.MeeshoGstLedgerSettingsList != null
                        && meeshoGSTR1Settings.MeeshoGstLedgerSettingsList.Any())
                    {
                        // In % wise mode, the row is matched by an exact, case-sensitive
                        // comparison of TaxRate with the name. A name with no row fails with the
                        // combined CGST/SGST message.
                        ledgerSetting = meeshoGSTR1Settings.MeeshoGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName));
                    }
                    if (ledgerSetting != null)
                    {
                        if (string.IsNullOrWhiteSpace(ledgerSetting.SGST))
                        {
                            string message = "Kindly provide valid SGST Rates for tax rate: " + localTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }
                        else if (string.IsNullOrWhiteSpace(ledgerSetting.CGST))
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
                // Central (inter-state) names need only an IGST ledger. SGST and CGST are not
                // checked for them.
                foreach (string centralTaxName in centralTaxNames)
                {
                    MeeshoGstLedgerSettings ledgerSetting = null;
                    if (rbCommonGstLedger.Checked)
                    {
                        ledgerSetting = meeshoGSTR1Settings.MeeshoGstLedgerSettingsList[0];
                    }
                    else if (meeshoGSTR1Settings != null && meeshoGSTR1Settings.MeeshoGstLedgerSettingsList != null
                        && meeshoGSTR1Settings.MeeshoGstLedgerSettingsList.Any())
                    {
                        ledgerSetting = meeshoGSTR1Settings.MeeshoGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName));
                    }
                    if (ledgerSetting != null)
                    {
                        if (string.IsNullOrWhiteSpace(ledgerSetting.IGST))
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
                _logger.Error("Exception while validating tax rates. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Requires, for every local name, a row with that TaxRate and StateName "Within State",
        /// and for every central name a row with "Outside State". Each such row needs a VoucherType
        /// and then a SalesLedger, and the first gap shows a message and returns false.
        /// </summary>
        private bool ValidateMeeshoSettings(List<string> localTaxNames, List<string> centralTaxNames, MeeshoDataSettings meeshoGSTR1Settings)
        {
            try
            {
                // "Tax - 0%" is added to both lists, so a zero-rate row on each side is always
                // required, even when the file has no zero-rate rows. For example, local {18} is
                // checked as the 18 name plus "Tax - 0%".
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
                    MeeshoSettings meeshoSettings = null;
                    if (meeshoGSTR1Settings != null && meeshoGSTR1Settings.MeeshoSettingsList != null
                        && meeshoGSTR1Settings.MeeshoSettingsList.Any())
                    {
                        meeshoSettings = meeshoGSTR1Settings.MeeshoSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName) && m.StateName.Equals("Within State"));
                    }
                    if (meeshoSettings != null)
                    {
                        if (string.IsNullOrWhiteSpace(meeshoSettings.VoucherType))
                        {
                            string message = "Kindly provide valid [Within State -  Voucher Type] name for tax rate: " + localTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }
                        else if (string.IsNullOrWhiteSpace(meeshoSettings.SalesLedger))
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
                    MeeshoSettings meeshoSettings = null;
                    if (meeshoGSTR1Settings != null && meeshoGSTR1Settings.MeeshoSettingsList != null
                        && meeshoGSTR1Settings.MeeshoSettingsList.Any())
                    {
                        meeshoSettings = meeshoGSTR1Settings.MeeshoSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName) && m.StateName.Equals("Outside State"));
                    }
                    if (meeshoSettings != null)
                    {
                        // nullable check
                        if (string.IsNullOrWhiteSpace(meeshoSettings.VoucherType))
                        {
                            string message = "Kindly provide valid [Outside State - Voucher Type] name for tax rate: " + centralTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }
                        else if (string.IsNullOrWhiteSpace(meeshoSettings.SalesLedger))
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

                //below code is for backward compatibility as we are going to remove manual tax rate selection.
                if (localTaxNames.Contains("Tax - 0%"))
                {
                    // On success the zero name is removed again, so the lists go back to the names
                    // SetLocalAndCentralTaxNames produced. On a false return it stays, but the
                    // lists are locals of btnNext_Click and are discarded.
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
                _logger.Error("Exception while validating meesho settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads the flag from the first settings row, which SaveMeeshoSettings copied from the
        /// radio button onto every row. A null or empty list gives false.
        /// </summary>
        private bool IsAccountingWithInventory(MeeshoDataSettings meeshoDataSettings)
        {
            try
            {
                if (meeshoDataSettings != null && meeshoDataSettings.MeeshoSettingsList != null &&
                    meeshoDataSettings.MeeshoSettingsList.Any() && meeshoDataSettings.MeeshoSettingsList[0].IsAccountingWithInventory)
                {
                    return true;
                }
                return false;
            }
            catch (System.Exception ex)
            {
                _logger.Error("Exception while checking is accounting with inventory. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Delegates the company-match check to the injected UiHelper. Any exception is logged and
        /// rethrown to btnNext_Click, which reports it.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return UiHelper.IsTallyAndPririRaCompanyMatch();
            }
            catch (System.Exception ex)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The order is: company match, file path, then save. Settings are therefore saved before
        /// the file is read, and stay saved even if the file later fails validation. A false return
        /// from SaveMeeshoSettings means it has already shown its duplicate message.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                }
                else if (string.IsNullOrWhiteSpace(txtMeeshoB2CFile.Text))
                {
                    ShowErrorMessage("Kindly select Meesho B2C File", true);
                    txtMeeshoB2CFile.Focus();
                }
                else if (SaveMeeshoSettings())
                {
                    // Built after SaveMeeshoSettings, because saving replaces
                    // MeeshoGstLedgerSettingsList. This object holds references to the lists as
                    // they were just saved.
                    MeeshoDataSettings meeshoDataSettings = new MeeshoDataSettings()
                    {
                        MeeshoSettingsList = MeeshoSettingsList,
                        MeeshoGstLedgerSettingsList = MeeshoGstLedgerSettingsList,
                        MeeshoFileName = txtMeeshoB2CFile.Text
                    };
                    DataTable meeshoDataTable = ReadMeeshoB2CFile(meeshoDataSettings);

                    List<string> localTaxNames = new List<string>();
                    List<string> centralTaxNames = new List<string>();
                    List<int> invalidLocalTaxRates = new List<int>();
                    List<int> invalidCentralTaxRates = new List<int>();
                    // The four lists start empty and are filled in place by the call. They then
                    // flow into both validators.
                    SetLocalAndCentralTaxNames(meeshoDataTable, localTaxNames, centralTaxNames, invalidLocalTaxRates, invalidCentralTaxRates);
                    // The && short-circuits, so ValidateMeeshoSettings runs only after the GST
                    // ledger checks pass. Each validator shows its own message when it fails.
                    if (ValidateTaxRates(localTaxNames, centralTaxNames, invalidLocalTaxRates, invalidCentralTaxRates, meeshoDataSettings) &&
                        ValidateMeeshoSettings(localTaxNames, centralTaxNames, meeshoDataSettings))
                    {
                        if (IsAccountingWithInventory(meeshoDataSettings))
                        {
                            // IsSalesReturn selects the sales-return subclass. The mapping form
                            // receives the settings and the table already filtered by
                            // ReadMeeshoB2CFile.
                            MeeshoB2CFieldMappingWithInventoryForm meeshoB2CFieldMappingForm = IsSalesReturn ? new MeeshoB2CSalesReturnFieldMappingWithInventoryForm(FileUtility, UiHelper, EntityMetadata, meeshoDataSettings, meeshoDataTable) : new MeeshoB2CFieldMappingWithInventoryForm(FileUtility, UiHelper, EntityMetadata, meeshoDataSettings, meeshoDataTable);
                            meeshoB2CFieldMappingForm.Show();
                        }
                        else
                        {
                            MeeshoB2CFieldMappingWithInventoryForm meeshoB2CFieldMappingForm = IsSalesReturn ? new MeeshoB2CSalesReturnFieldMappingWithInventoryForm(FileUtility, UiHelper, EntityMetadata, meeshoDataSettings, meeshoDataTable) : new MeeshoB2CFieldMappingWithInventoryForm(FileUtility, UiHelper, EntityMetadata, meeshoDataSettings, meeshoDataTable);
                            meeshoB2CFieldMappingForm.Show();
                        }
                        // Show does not block, so this form closes as soon as the mapping form
                        // opens.
                        this.Close();
                    }
                }
            }
            catch (Exception exception)
            {
                string errorMessage = "Exception while handling next button click event. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Reads both grids back into the lists, rejects duplicates, blanks GST TaxRate values in
        /// common GST mode, then deletes and re-adds the stored rows for this company and mode,
        /// recording Environment.UserName. It returns false only on a duplicate, before anything is
        /// written.
        /// </summary>
        private bool SaveMeeshoSettings()
        {
            try
            {
                // GST rows with a blank TaxRate are not checked for duplicates. Two rows with the
                // same rate name, compared exactly, stop the save.
                MeeshoGstLedgerSettingsList = ReadMeeshoGstLedgerSettings();
                HashSet<string> hashMeeshoGstLedgerRate = new HashSet<string>();
                foreach (MeeshoGstLedgerSettings meeshoGstLedgerSetting in MeeshoGstLedgerSettingsList)
                {
                    if (!string.IsNullOrWhiteSpace(meeshoGstLedgerSetting.TaxRate))
                    {
                        if (!hashMeeshoGstLedgerRate.Contains(meeshoGstLedgerSetting.TaxRate))
                        {
                            hashMeeshoGstLedgerRate.Add(meeshoGstLedgerSetting.TaxRate);
                        }
                        else
                        {
                            ShowErrorMessage(meeshoGstLedgerSetting.TaxRate + ":Tax Rate is duplicate. Kindly correct it.", true);
                            return false;
                        }
                    }
                }
                // The settings list is rebuilt from the grid's view records, so rows added through
                // "Add New Row" are included.
                var Records = dgSettingLayout.View.Records;
                if (Records != null)
                {
                    MeeshoSettingsList.Clear();
                    foreach (Syncfusion.Data.RecordEntry record in Records)
                    {
                        // The grid is bound to a List of MeeshoSettings, so each record's Data is
                        // one of those row objects.
                        MeeshoSettings meeshoSetting = (record.Data as MeeshoSettings);
                        // Every row gets the same form-wide flags and expense ledger names; Load
                        // and IsAccountingWithInventory read them back from the first row.
                        meeshoSetting.IsCommonCustomer = rbYesCommonCustomers.Checked;
                        meeshoSetting.IsAccountingWithInventory = rbYesAccountingWithInventory.Checked;
                        meeshoSetting.IsCommonSalesLedger = rbCommonSalesLedger.Checked;
                        meeshoSetting.IsCommonGstLedger = rbCommonGstLedger.Checked;
                        meeshoSetting.ShippingExpenseLedgerName = cbExpenseLedgerNames.Text != null ? cbExpenseLedgerNames.Text.ToString() : string.Empty;
                        meeshoSetting.GiftWrapExpenseLedgerName = cbGiftWrapLedgerName.Text != null ? cbGiftWrapLedgerName.Text.ToString() : string.Empty;
                        // SalesLedger is overwritten only when the common sales ledger option is
                        // checked and the box has a selection. Otherwise each row keeps its grid
                        // value.
                        if (rbCommonSalesLedger.Checked && cbSalesLedgerNames.SelectedValue != null)
                        {
                            meeshoSetting.SalesLedger = cbSalesLedgerNames.SelectedValue.ToString();
                        }
                        MeeshoSettingsList.Add(meeshoSetting);
                    }
                    // Rows with a blank StateName or TaxRate are skipped. Otherwise the key is
                    // StateName + "_" + TaxRate; two "Within State" rows for the same rate give
                    // the same key and stop the save. The list has already been rebuilt at this
                    // point, but nothing is written.
                    HashSet<string> hashStateRateCombination = new HashSet<string>();
                    foreach (MeeshoSettings meeshoSetting in MeeshoSettingsList)
                    {
                        if (!string.IsNullOrWhiteSpace(meeshoSetting.StateName) && !string.IsNullOrWhiteSpace(meeshoSetting.TaxRate))
                        {
                            if (!hashStateRateCombination.Contains(meeshoSetting.StateName + "_" + meeshoSetting.TaxRate))
                            {
                                hashStateRateCombination.Add(meeshoSetting.StateName + "_" + meeshoSetting.TaxRate);
                            }
                            else
                            {
                                ShowErrorMessage(meeshoSetting.StateName + "-" + meeshoSetting.TaxRate + ":State Name and Tax Rate combination is duplicate. Kindly correct it.", true);
                                return false;
                            }
                        }
                    }
                }
                //This is user decision to provide common Gst ledger in the case if ledgers are based on tax rates then no point to put tax rate specific GST settings.
                //So remove tax rate as part of gst ledger setting if user provide common gst ledger,
                if (rbCommonGstLedger.Checked)
                {
                    foreach (MeeshoGstLedgerSettings meeshoGstLedgerSetting in MeeshoGstLedgerSettingsList)
                    {
                        // Common GST mode uses one ledger set for all rates, so the saved rows
                        // carry no rate. ValidateTaxRates relies on this by taking the first row
                        // in that mode.
                        meeshoGstLedgerSetting.TaxRate = string.Empty;
                    }
                }
                IUIHelper uiHelper = new UIHelper();
                // Stored rows for this company and mode are deleted first, then the current lists
                // are added. This keeps exactly one saved set per company for sales and one for
                // sales return.
                uiHelper.DeleteMeeshoB2CSettings(CompanyId, IsSalesReturn);
                uiHelper.AddMeeshoB2CSetting(CompanyId, MeeshoSettingsList, MeeshoGstLedgerSettingsList, Environment.UserName, IsSalesReturn);
                return true;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while saving meesho setting. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Returns a new list holding the grid's row objects in view order. It is empty when the
        /// view has no records. SaveMeeshoSettings and the common GST toggle both use it.
        /// </summary>
        private List<MeeshoGstLedgerSettings> ReadMeeshoGstLedgerSettings()
        {
            try
            {
                List<MeeshoGstLedgerSettings> meeshoGstLedgerSettingsList = new List<MeeshoGstLedgerSettings>();
                var Records = dgGstLedgerSetting.View.Records;

                if (Records != null)
                {
                    for (int i = 0; i < Records.Count; i++)
                    {
                        meeshoGstLedgerSettingsList.Add(Records[i].Data as MeeshoGstLedgerSettings);
                    }
                }
                return meeshoGstLedgerSettingsList;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while saving meesho setting. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Wired only to the Yes button, but Yes and No share a panel, so checking No unchecks Yes
        /// and also raises this handler. CustomerName is shown only while Yes is checked.
        /// </summary>
        private void rbYesCommonCustomers_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if ((dgSettingLayout.Columns != null) && (dgSettingLayout.Columns["CustomerName"] != null))
                {
                    dgSettingLayout.Columns["CustomerName"].Visible = rbYesCommonCustomers.Checked ? true : false;
                }
            }
            catch (Exception exception)
            {
                string errorMessage = "Exception while handling common customer selection changed event. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        private void btnSelectMeeshoB2CFolder_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                folderBrowserDialog.ShowNewFolderButton = true;
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    txtMeeshoB2CFile.Text = string.Empty;
                }
            }
            catch (System.Exception exception)
            {
                string errorMessage = "Exception while selecting meesho B2C folder. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Browse and select the Meesho B2C file
        /// </summary>
        /// <param name="sender">Instance of Browse Button(1)</param>
        /// <param name="e">Event argument</param>
        private void btnSelectMeeshoB2CFile_Click(object sender, EventArgs e)
        {
            // The first filter, .csv, is the default, and "*.xls*" covers both .xls and .xlsx. The
            // text box changes only when the dialog returns OK, so cancelling keeps the earlier
            // path.
            try
            {
                OpenFileDialog meeshoOpenFileDialog1 = new OpenFileDialog();
                meeshoOpenFileDialog1.Title = "Browse Meesho B2C File";
                meeshoOpenFileDialog1.CheckFileExists = true;
                meeshoOpenFileDialog1.CheckPathExists = true;
                meeshoOpenFileDialog1.DefaultExt = "csv";
                meeshoOpenFileDialog1.Filter = "csv files (*.csv)|*.csv|excel files (*.xls,*.xlsx)|*.xls*";
                meeshoOpenFileDialog1.FilterIndex = 1;
                meeshoOpenFileDialog1.RestoreDirectory = true;
                meeshoOpenFileDialog1.ReadOnlyChecked = true;
                meeshoOpenFileDialog1.ShowReadOnly = true;
                if (meeshoOpenFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    txtMeeshoB2CFile.Text = meeshoOpenFileDialog1.FileName;
                }
            }
            catch (System.Exception exception)
            {
                string errorMessage = "Exception while selecting meesho B2C file. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Wired only to the Common button, but checking % wise unchecks Common and raises this
        /// too, so the combo is enabled exactly while Common is checked.
        /// </summary>
        private void rbCommonSalesLedger_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;
            }
            catch (Exception exception)
            {
                string errorMessage = "Exception while handling common sales ledger check changed event. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Clears the columns and rebuilds four combo columns: TaxRate from TaxRateSelector, and
        /// SGST, CGST and IGST from TaxLedgerSelector. It then binds the saved GST rows, or seeds
        /// new ones when none are saved.
        /// </summary>
        private void PopulateGstLedgerGrid()
        {
            try
            {
                dgGstLedgerSetting.Columns.Clear();

                Syncfusion.WinForms.DataGrid.GridComboBoxColumn taxRateCmbColumn = new Syncfusion.WinForms.DataGrid.GridComboBoxColumn();
                taxRateCmbColumn.MappingName = "TaxRate";
                taxRateCmbColumn.HeaderText = "Tax Rate";
                taxRateCmbColumn.ValueMember = "Name";
                taxRateCmbColumn.DisplayMember = "Name";
                taxRateCmbColumn.IDataSourceSelector = new TaxRateSelector();
                taxRateCmbColumn.DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown;
                taxRateCmbColumn.AutoCompleteMode = AutoCompleteMode.SuggestAppend;

                dgGstLedgerSetting.Columns.Add(taxRateCmbColumn);

                Syncfusion.WinForms.DataGrid.GridComboBoxColumn sgstCmbColumn = new Syncfusion.WinForms.DataGrid.GridComboBoxColumn();
                sgstCmbColumn.MappingName = "SGST";
                sgstCmbColumn.HeaderText = "SGST";
                sgstCmbColumn.ValueMember = "Name";
                sgstCmbColumn.DisplayMember = "Name";
                sgstCmbColumn.IDataSourceSelector = new TaxLedgerSelector();
                sgstCmbColumn.DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown;
                sgstCmbColumn.AutoCompleteMode = AutoCompleteMode.SuggestAppend;

                dgGstLedgerSetting.Columns.Add(sgstCmbColumn);

                Syncfusion.WinForms.DataGrid.GridComboBoxColumn cgstCmbColumn = new Syncfusion.WinForms.DataGrid.GridComboBoxColumn();
                cgstCmbColumn.MappingName = "CGST";
                cgstCmbColumn.HeaderText = "CGST";
                cgstCmbColumn.ValueMember = "Name";
                cgstCmbColumn.DisplayMember = "Name";
                cgstCmbColumn.IDataSourceSelector = new TaxLedgerSelector();
                cgstCmbColumn.DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown;
                cgstCmbColumn.AutoCompleteMode = AutoCompleteMode.SuggestAppend;

                dgGstLedgerSetting.Columns.Add(cgstCmbColumn);

                Syncfusion.WinForms.DataGrid.GridComboBoxColumn igstCmbColumn = new Syncfusion.WinForms.DataGrid.GridComboBoxColumn();
                igstCmbColumn.MappingName = "IGST";
                igstCmbColumn.HeaderText = "IGST";
                igstCmbColumn.ValueMember = "Name";
                igstCmbColumn.DisplayMember = "Name";
                igstCmbColumn.IDataSourceSelector = new TaxLedgerSelector();
                igstCmbColumn.DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown;
                igstCmbColumn.AutoCompleteMode = AutoCompleteMode.SuggestAppend;

                dgGstLedgerSetting.Columns.Add(igstCmbColumn);
                if ((dgGstLedgerSetting.Columns != null) && (dgGstLedgerSetting.Columns["TaxRate"] != null))
                {
                    // The TaxRate column is shown only in % wise GST mode; in common mode one row
                    // serves every rate.
                    dgGstLedgerSetting.Columns["TaxRate"].Visible = rbPctWiseGstLedger.Checked ? true : false;
                }

                dgGstLedgerSetting.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;

                List<MeeshoGstLedgerSettings> meeshoGstLedgerSettingList = GetMeeshoGstLedgerSettings();
                if (meeshoGstLedgerSettingList == null || !meeshoGstLedgerSettingList.Any())
                {
                    if (meeshoGstLedgerSettingList == null)
                    {
                        meeshoGstLedgerSettingList = new List<MeeshoGstLedgerSettings>();
                    }
                    // Seeding uses only non-zero rate names. In % wise mode each name gets a row,
                    // so 5 non-zero rates give 5 rows; in common mode the loop stops after the
                    // first row.
                    foreach (string taxRate in TaxRatesWithoutZeroMap.Values)
                    {
                        MeeshoGstLedgerSettings meeshoGstLedgerSetting = new MeeshoGstLedgerSettings();
                        meeshoGstLedgerSetting.TaxRate = taxRate;
                        meeshoGstLedgerSettingList.Add(meeshoGstLedgerSetting);
                        if (rbCommonGstLedger.Checked)
                        {
                            break;
                        }
                    }
                }
                // MeeshoGstLedgerSettingsList and the grid's DataSource refer to the same list, so
                // edits in the grid appear in the list.
                MeeshoGstLedgerSettingsList = meeshoGstLedgerSettingList;
                dgGstLedgerSetting.DataSource = meeshoGstLedgerSettingList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating gst ledger grid. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads the saved GST rows for this company and mode through a fresh UIHelper.
        /// PopulateGstLedgerGrid treats a null and an empty result the same way.
        /// </summary>
        private List<MeeshoGstLedgerSettings> GetMeeshoGstLedgerSettings()
        {
            try
            {
                List<MeeshoGstLedgerSettings> meeshoGstLedgerSettingList = new List<MeeshoGstLedgerSettings>();
                IUIHelper uiHelper = new UIHelper();
                meeshoGstLedgerSettingList = uiHelper.GetMeeshoB2CGstLedgerSettings(CompanyId, IsSalesReturn);
                return meeshoGstLedgerSettingList;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting meesho gst ledger settings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Fires both when Common is checked and when % wise is checked, because checking % wise
        /// unchecks Common. It does nothing unless the TaxRate column exists.
        /// </summary>
        private void rbCommonGstLedger_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if ((dgGstLedgerSetting.Columns != null) && (dgGstLedgerSetting.Columns["TaxRate"] != null))
                {
                    dgGstLedgerSetting.Columns["TaxRate"].Visible = rbCommonGstLedger.Checked ? false : true;

                    if (rbCommonGstLedger.Checked)
                    {
                        // Snapshots all current rows before narrowing the grid. With 5 rows, the
                        // grid then shows only the first; the other 4 are off the grid, so
                        // SaveMeeshoSettings reads only that one row.
                        InMemoryMeeshoGstLedgerSettings = ReadMeeshoGstLedgerSettings();
                        if (InMemoryMeeshoGstLedgerSettings.Count > 1)
                        {
                            // When there is one row or none, the grid keeps its current source.
                            dgGstLedgerSetting.DataSource = new List<MeeshoGstLedgerSettings>() { InMemoryMeeshoGstLedgerSettings.First() };
                        }
                    }
                    else
                    {
                        // Back in % wise mode, the snapshot is shown again. Its first entry is the
                        // same object that was edited in common mode, so those edits remain.
                        dgGstLedgerSetting.DataSource = InMemoryMeeshoGstLedgerSettings;
                    }
                }
            }
            catch (Exception exception)
            {
                string errorMessage = "Exception while handling common sales ledger check changed event. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        private void btnDeleteGstLedgerSettings_Click(object sender, EventArgs e)
        {
            try
            {
                // Removes the selected rows from the view; the designer sets AllowDeleting.
                // SaveMeeshoSettings reads only the remaining records, so the deletion is saved
                // only on Next.
                dgGstLedgerSetting.DeleteSelectedRecords();
            }
            catch (Exception exception)
            {
                string errorMessage = "Exception while deleting gst ledger setting record. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// In common sales ledger mode, a change of the common sales ledger overwrites SalesLedger
        /// on every settings row, then rebinds the grid to show it.
        /// </summary>
        private void cbSalesLedgerNames_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // In % wise mode, the per-row ledgers chosen in the grid are left untouched.
                if (!rbCommonSalesLedger.Checked)
                {
                    return;
                }
                // The combo is bound to a List of strings, so SelectedValue is the chosen ledger
                // name.
                string salesLedgerSelectedQuestionnaire = cbSalesLedgerNames.SelectedValue.ToString();
                foreach (MeeshoSettings meeshoSetting in MeeshoSettingsList)
                {
                    meeshoSetting.SalesLedger = salesLedgerSelectedQuestionnaire;
                }
                // Rebinding the same list and calling Refresh redraws the grid with the
                // overwritten SalesLedger values.
                dgSettingLayout.DataSource = MeeshoSettingsList;
                dgSettingLayout.Refresh();
            }
            catch (System.Exception exception)
            {
                string errorMessage = "Exception while handling sales ledger selected index changed. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        #endregion
    }
}
