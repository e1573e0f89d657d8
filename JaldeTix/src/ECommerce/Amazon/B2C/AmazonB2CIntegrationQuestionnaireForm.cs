/*
 * Collects the settings for importing a B2C sales file and checks them against that file before
 * passing control to the field-mapping form. On load it reads the company's saved settings, the
 * GST rate maps, the sales child voucher types and the ledger lists. It then sets the radio
 * buttons and combo boxes and fills two grids, creating default rows when nothing has been saved.
 * Next saves the grid contents through UIHelper by deleting and then re-adding them, and reads the
 * file, keeping only Shipment rows. It derives the tax rate names found in the file and checks
 * that each has GST ledgers, plus a voucher type and sales ledger in its state group, before
 * opening AmazonB2CFieldMappingWithInventoryForm with the settings and the filtered table. Radio
 * button handlers keep column visibility and the GST grid's rows in step with the chosen modes.
 */
using BusinessEntity.ECommerce.Amazon;

namespace JaldeTix.ECommerce.Amazon.B2C
{
    using BusinessEntity;
    using BusinessEntity.Interface;
    using BusinessLayer;
    using ExcelDataUtility;
    using JaldeTix.Helper;
    using JaldeTix.Helper.Interface;
    using JaldeTix.Utility;
    using log4net;
    using Syncfusion.WinForms.DataGrid;
    using Syncfusion.WinForms.Controls;
    using Syncfusion.WinForms.DataGrid.Enums;
    using Syncfusion.WinForms.DataGrid.Events;
    using Syncfusion.WinForms.DataGrid.Styles;
    using Syncfusion.WinForms.Input;
    using Syncfusion.WinForms.Input.Enums;
    using Syncfusion.WinForms.ListView.Enums;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using utility = global::Utility;
    using Syncfusion.Drawing;
    using System.IO;
    using Syncfusion.WinForms.ListView;

    public partial class AmazonB2CIntegrationQuestionnaireForm : Form
    {
        #region Property

        /// <summary>
        /// Logger for this class; every catch block writes the exception detail here before
        /// rethrowing or showing a message.
        /// </summary>
        private ILog _Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Rows bound to the settings grid. Each row pairs a state group and a tax rate with a
        /// voucher type, customer and sales ledger, and also carries the form-wide answers, which
        /// Load and IsAccountingWithInventory read back from the first row alone.
        /// </summary>
        public List<AmazonSettings> AmazonSettingsList { get; set; } = new List<AmazonSettings>();
        /// <summary>
        /// GST ledger rows currently bound to the GST grid. PopulateGstLedgerGrid replaces this
        /// list, and SaveAmazonSettings replaces it again from the grid's records.
        /// </summary>
        public List<AmazonGstLedgerSettings> AmazonGstLedgerSettingsList = new List<AmazonGstLedgerSettings>();
        /// <summary>
        /// Holds the full set of GST rows while common GST mode shows only one, so switching back
        /// to % wise mode can rebind every row. At load it is the same list instance as
        /// AmazonGstLedgerSettingsList.
        /// </summary>
        public List<AmazonGstLedgerSettings> InMemoryAmazonGstLedgerSettings = new List<AmazonGstLedgerSettings>();
        /// <summary>
        /// Company key read once from the entity metadata; every load and save through UIHelper is
        /// scoped to it.
        /// </summary>
        public Guid CompanyId { get; }
        private IEntityMetadata EntityMetadata;
        /// <summary>
        /// Ledger lists by category key: "TaxLedger", "SalesAndExpenseLedger", "SalesLedger" and
        /// "ExpenseLedgers". It starts as the metadata's map, and PopulateRequiredLedgers fills
        /// only the keys that are still missing.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        private utility.Interface.IFileUtility FileUtility;
        private IUIHelper UiHelper;
        /// <summary>
        /// Tax rate names keyed by numeric rate, leaving out zero. It is used to create default GST
        /// ledger rows; SetLocalAndCentralTaxNames also skips zero, so no GST row is ever checked
        /// for it.
        /// </summary>
        private Dictionary<Decimal, string> TaxRatesWithoutZeroMap = new Dictionary<decimal, string>();
        /// <summary>
        /// Full tax rate map including zero. It creates the default settings rows and turns the
        /// rates found in the file into tax names.
        /// </summary>
        private Dictionary<Decimal, string> TaxRatesMap = new Dictionary<decimal, string>();
        /// <summary>
        /// Sales child voucher type names, kept after the first fetch. When exactly one exists, it
        /// becomes the default voucher type for rows that have none.
        /// </summary>
        private List<string> salesChildVoucherTypes = new List<string>();
        #endregion

        #region Constructor
        
        /// <summary>
        /// The three dependencies are kept so they can be passed on to the field-mapping form.
        /// entityMetadata must carry a Company, because CompanyId and the ledger map are read from
        /// it before InitializeComponent runs.
        /// </summary>
        public AmazonB2CIntegrationQuestionnaireForm(utility.Interface.IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            this.EntityMetadata = entityMetadata;
            this.FileUtility = fileUtility;
            this.UiHelper = uiHelper;
            this.CompanyId = EntityMetadata.Company.Guid;
            this.ledgersMap = this.EntityMetadata.Ledgers;
            InitializeComponent();
        }

        #endregion

        #region Functions

        /// <summary>
        /// Shows either the given message or a fixed generic one. Validation failures pass true so
        /// the user sees the specific problem. The catch blocks pass false, so exception details go
        /// only to the log while the user sees the generic text.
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
                // If the dialog itself fails, the failure is logged and rethrown to the caller.
                this._Logger.Error("Exception while showing error message dialog. Exception: " + utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }


        /// <summary>
        /// Both maps come from GstRateUtility. They must be set before default rows are created or
        /// file rates are looked up, which is why Load calls this early.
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
                this._Logger.Error("Exception while setting sales types map. Exception: " + utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Each category is fetched from LedgerBL only if it is absent, so lists already in the map
        /// are reused and repeated calls do not query again. PopulateSalesLedger and
        /// PopulateExpenseLedger read these keys afterwards.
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
            catch (Exception ex)
            {
                this._Logger.Error("Exception while populating required ledgers. Exception " + utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Binds the sales ledger names, sorted alphabetically, to the common sales ledger combo
        /// box. A missing map or key binds an empty list instead of failing.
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

                // Sorts in place a new list made by ToList, so the ledger lists stored in the map
                // keep their own order.
                salesLedgerNames.Sort();
                this.cbSalesLedgerNames.DataSource = salesLedgerNames;
            }
            catch (Exception ex)
            {
                this._Logger.Error("Exception while populating sales ledgers. Exception: " + utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Follows the same pattern as PopulateSalesLedger, but for the "ExpenseLedgers" key.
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
                this.cbExpenseLedgerNames.DataSource = expenseLedgerNames;
                // The shipping and gift wrap combo boxes share one sorted list, so they offer
                // identical choices.
                this.cbGiftWrapLedgerName.DataSource = expenseLedgerNames;
            }
            catch (Exception ex)
            {
                this._Logger.Error("Exception while populating shipping expense ledgers. Exception: " + utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fetches only when the cached list is null or empty, so a form instance asks
        /// VoucherTypeBL once unless that call returned nothing.
        /// </summary>
        private void PopulateSalesChildVoucherTypes()
        {
            try
            {
                if (this.salesChildVoucherTypes == null || this.salesChildVoucherTypes.Count == 0)
                {
                    IVoucherTypeBL voucherTypeBL = new VoucherTypeBL();
                    this.salesChildVoucherTypes = voucherTypeBL.GetAllSalesChildVouchers();
                }
            }
            catch (Exception ex)
            {
                this._Logger.Error("Exception while populating sales child voucher types. Exception " + utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Order matters here. Saved settings and tax maps come first because the default rows,
        /// radio states and both grids are built from them, and ledgers are loaded before the combo
        /// boxes bind. Any failure is logged, a generic message is shown and the form closes.
        /// </summary>
        private void AmazonIntegrationQuestionnaireForm_Load(object sender, EventArgs e)
        {
            try
            {
                // A new UIHelper is created here rather than the injected UiHelper being used;
                // saved settings are read for this company only.
                IUIHelper uiHelper = new UIHelper();
                this.AmazonSettingsList = uiHelper.GetAmazonB2CSettings(this.CompanyId);
                this.SetTaxRatesMap();
                this.PopulateSalesChildVoucherTypes();
                string defaultVoucherType = string.Empty;
                // A default voucher type is chosen only when the company has exactly one sales
                // child voucher type. With none or several, the default stays empty and the user
                // picks one per row.
                if (this.salesChildVoucherTypes != null && this.salesChildVoucherTypes.Count == 1)
                {
                    defaultVoucherType = this.salesChildVoucherTypes[0];
                }

                if (AmazonSettingsList != null && AmazonSettingsList.Any())
                {
                    // Saved rows without a voucher type take the default, so with a single voucher
                    // type the column need not be filled by hand.
                    foreach(AmazonSettings amazonSetting in AmazonSettingsList)
                    {
                        if (string.IsNullOrWhiteSpace(amazonSetting.VoucherType) && !string.IsNullOrWhiteSpace(defaultVoucherType))
                        {
                            amazonSetting.VoucherType = defaultVoucherType;
                        }
                    }
                }
                this.PopulateRequiredLedgers();
                this.PopulateSalesLedger();
                this.PopulateExpenseLedger();
                // With no saved settings, the radio buttons get their default answers and a row is
                // created for each tax rate in each of the two state groups. With 5 rates in
                // TaxRatesMap, that gives 5 "Within State" rows followed by 5 "Outside State"
                // rows.
                if (this.AmazonSettingsList == null || !this.AmazonSettingsList.Any())
                {
                    this.rbYesCommonCustomers.Checked = true;
                    this.rbYesAccountingWithInventory.Checked = true;
                    this.rbPctWiseSalesLedger.Checked = true;
                    this.rbPctWiseGstLedger.Checked = true;
                    // The combo box is enabled only in common sales ledger mode. % wise was just
                    // selected, so here it ends up disabled.
                    this.cbSalesLedgerNames.Enabled = this.rbCommonSalesLedger.Checked;
                    foreach (string item in this.TaxRatesMap.Values)
                    {
                        AmazonSettings amazonSettings = new AmazonSettings();
                        amazonSettings.TaxRate = item;
                        // ValidateAmazonSettings matches these state group strings exactly, so the
                        // two places must use the same text.
                        amazonSettings.StateName = "Within State";
                        amazonSettings.VoucherType = defaultVoucherType;
                        this.AmazonSettingsList.Add(amazonSettings);
                    }

                    foreach (string item in this.TaxRatesMap.Values)
                    {
                        AmazonSettings amazonSettings = new AmazonSettings();
                        amazonSettings.TaxRate = item;
                        amazonSettings.StateName = "Outside State";
                        amazonSettings.VoucherType = defaultVoucherType;
                        this.AmazonSettingsList.Add(amazonSettings);
                    }
                }
                else
                {
                    // With saved settings, the form-wide answers come from the first row only;
                    // this works because SaveAmazonSettings writes the same flags to every row.
                    // Each No button is set explicitly to the inverse of its Yes button.
                    this.rbYesCommonCustomers.Checked = this.AmazonSettingsList[0].IsCommonCustomer;
                    this.rbYesAccountingWithInventory.Checked = this.AmazonSettingsList[0].IsAccountingWithInventory;
                    this.rbNoCommonCustomers.Checked = !this.rbYesCommonCustomers.Checked;
                    this.rbNoAccountingWithInventory.Checked = !this.rbYesAccountingWithInventory.Checked;

                    this.rbCommonSalesLedger.Checked = this.AmazonSettingsList[0].IsCommonSalesLedger;
                    this.rbPctWiseSalesLedger.Checked = !this.AmazonSettingsList[0].IsCommonSalesLedger;
                    this.rbCommonGstLedger.Checked = this.AmazonSettingsList[0].IsCommonGstLedger;
                    this.rbPctWiseGstLedger.Checked = !this.AmazonSettingsList[0].IsCommonGstLedger;
                    this.cbSalesLedgerNames.Enabled = this.rbCommonSalesLedger.Checked;
                    // Combo box texts are restored only when a value was saved; otherwise they
                    // keep their initial state.
                    if(!string.IsNullOrWhiteSpace(this.AmazonSettingsList[0].SalesLedger))
                    {
                        this.cbSalesLedgerNames.Text = this.AmazonSettingsList[0].SalesLedger;
                    }

                    if (!string.IsNullOrWhiteSpace(this.AmazonSettingsList[0].ShippingExpenseLedgerName))
                    {
                        this.cbExpenseLedgerNames.Text = this.AmazonSettingsList[0].ShippingExpenseLedgerName;
                    }

                    if (!string.IsNullOrWhiteSpace(this.AmazonSettingsList[0].GiftWrapExpenseLedgerName))
                    {
                        this.cbGiftWrapLedgerName.Text = this.AmazonSettingsList[0].GiftWrapExpenseLedgerName;
                    }
                }

                // The GST grid is built after the radio buttons are set, because its TaxRate
                // column visibility and the number of default rows depend on the GST ledger mode.
                this.PopulateGstLedgerGrid();
                // Both fields now point to one list instance, so switching to common GST mode and
                // back restores the rows loaded here.
                this.InMemoryAmazonGstLedgerSettings = this.AmazonGstLedgerSettingsList;
                // The settings grid is built last because its CustomerName column visibility
                // depends on the common customer answer set above.
                this.PopulateAmazonSettings();
            }
            catch (Exception ex)
            {
                string message = "Exception while loading the amazon integration questionnaire Form. Exception: " + utility.ExceptionUtility.GetExceptionDetail(ex);
                _Logger.Error(message);
                this.ShowErrorMessage(message);
                this.Close();
            }
        }

        /// <summary>
        /// Adds the five columns of the settings grid and binds AmazonSettingsList to it. Each
        /// MappingName names the AmazonSettings property that the cell edits, and each selector
        /// supplies that cell's drop-down items. Load calls this once.
        /// </summary>
        private void PopulateAmazonSettings()
        {
            try
            {
                // StateName is the field that ValidateAmazonSettings and the duplicate check in
                // SaveAmazonSettings both read.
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

                // Tax rate choices here include zero, unlike the GST grid. ValidateAmazonSettings
                // always requires a "Tax - 0%" row with a voucher type and sales ledger in both
                // state groups.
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

                dgSettingLayout.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "VoucherType",
                    HeaderText = "Voucher Type",
                    ValueMember = "VoucherType",
                    DisplayMember = "VoucherType",
                    IDataSourceSelector = new SalesVoucherTypeSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                // Free-text customer column, shown only while a common customer is used.
                dgSettingLayout.Columns.Add(new GridTextColumn()
                {
                    MappingName = "CustomerName",
                    HeaderText = "CustomerName"
                });

                // Per-row sales ledger. In common sales ledger mode,
                // cbSalesLedgerNames_SelectedValueChanged and SaveAmazonSettings overwrite it on
                // every row.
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

                if (this.dgSettingLayout.Columns != null && this.dgSettingLayout.Columns["CustomerName"] != null)
                {
                    this.dgSettingLayout.Columns["CustomerName"].Visible = this.rbYesCommonCustomers.Checked;
                }
                this.dgSettingLayout.AutoSizeColumnsMode = AutoSizeColumnsMode.Fill;
                // The grid edits this list's objects directly, and SaveAmazonSettings later reads
                // them back through the grid view's records.
                this.dgSettingLayout.DataSource = this.AmazonSettingsList;
            }
            catch (Exception ex)
            {
                this._Logger.Error("Exception while populating amazon settings. Exception: " + utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch(Exception ex)
            {
                string message = "Exception while closing the form. Exception: " + utility.ExceptionUtility.GetExceptionDetail(ex);
                _Logger.Error(message);
                this.ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Reads the selected file into a DataTable and keeps only the rows whose "Transaction
        /// Type" is exactly "Shipment". Excel files go through ExcelDataHelper and only the first
        /// table of the returned DataSet is used; CSV files go through CsvDataHelper.
        /// </summary>
        private DataTable ReadAmazonB2CFile(AmazonDataSettings amazonDataSettings)
        {
            try
            {
                string fileExtension = Path.GetExtension(amazonDataSettings.AmazonFileName);
                // An empty extension is only logged here; the switch below then matches none of
                // its cases.
                if (string.IsNullOrWhiteSpace(fileExtension))
                {
                    _Logger.Info("File has invalid extension.");
                }

                DataTable amazonDataTable = null;
                // The extension is upper-cased before matching, so ".csv", ".Csv" and ".CSV" all
                // take the CSV branch.
                switch (fileExtension.ToUpper())
                {
                    case ".XLS":
                    case ".XLSX":
                        ExcelDataHelper excelDataHelper = new ExcelDataHelper();
                        DataSet dataSet = excelDataHelper.ReadExcelData(amazonDataSettings.AmazonFileName, true);
                        amazonDataTable = dataSet.Tables[0];
                        break;
                    case ".CSV":
                        CsvDataHelper csvDataHelper = new CsvDataHelper();
                        amazonDataTable = csvDataHelper.ReadExcelData(amazonDataSettings.AmazonFileName);
                        break;
                }

                // Rows to drop are gathered first and removed in a second loop, because removing
                // from Rows while a foreach enumerates it would throw.
                List<DataRow> invalidAmazonB2CRows = new List<DataRow>();
                foreach (DataRow dataRow in amazonDataTable.Rows)
                {
                    // The match is exact and case-sensitive, and a "Transaction Type" column must
                    // exist or the indexer throws and the error is logged and rethrown. Equals is
                    // called on the literal, so a DBNull cell simply fails the match and its row
                    // is dropped.
                    if(!("Shipment".Equals(dataRow["Transaction Type"])))
                    {
                        invalidAmazonB2CRows.Add(dataRow);
                    }
                }

                foreach(DataRow dataRow in invalidAmazonB2CRows)
                {
                    amazonDataTable.Rows.Remove(dataRow);
                }

                return amazonDataTable;
            }
            catch(Exception ex)
            {
                this._Logger.Error("Exception while getting datatable for amazon file. Exception: " + utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Collects the distinct tax rates in the file and turns each into a tax rate name through
        /// TaxRatesMap, filling the four lists the caller owns. Intra-state rates come from "Sgst
        /// Rate" and inter-state rates from "Igst Rate"; blank cells are skipped.
        /// </summary>
        private void SetLocalAndCentralTaxNames(DataTable amazonDataTable, 
            List<string> localTaxNames, 
            List<string> centralTaxNames, 
            List<int> InvalidLocalTaxRates,
            List<int> invalidCentralTaxRates)
        {
            try
            {
                HashSet<int> localTaxRates = new HashSet<int>();
                HashSet<int> centralTaxRates = new HashSet<int>();

                foreach (DataRow dataRow in amazonDataTable.Rows)
                {
                    string localTaxRateText = dataRow["Sgst Rate"].ToString();
                    string centralTaxRateText = dataRow["Igst Rate"].ToString();
                    if (!string.IsNullOrWhiteSpace(localTaxRateText))
                    {
                        localTaxRates.Add((int)(Convert.ToDouble(localTaxRateText) * 2 * 100));
                    }

                    if (!string.IsNullOrWhiteSpace(centralTaxRateText))
                    {
                        // IGST is already the full rate, so it is only scaled by 100 and
                        // truncated.
                        centralTaxRates.Add((int)(Convert.ToDouble(centralTaxRateText) * 100));
                    }
                }

                // The HashSets mean each rate is looked up once, however many rows share it. Zero
                // is skipped, so zero rates reach neither the name lists nor the invalid lists.
                foreach(int localTaxRate in localTaxRates)
                {
                    if(localTaxRate != 0)
                    {
                        // The int key converts implicitly to the decimal key of TaxRatesMap. A
                        // rate with no entry is reported back in the invalid list instead of
                        // throwing.
                        if(!this.TaxRatesMap.ContainsKey(localTaxRate))
                        {
                            InvalidLocalTaxRates.Add(localTaxRate);
                        }
                        else
                        {
                            localTaxNames.Add(this.TaxRatesMap[localTaxRate]);
                        }
                    }
                }

                foreach(int centralTaxRate in centralTaxRates)
                {
                    if(centralTaxRate != 0)
                    {
                        if(!this.TaxRatesMap.ContainsKey(centralTaxRate))
                        {
                            invalidCentralTaxRates.Add(centralTaxRate);
                        }
                        else
                        {
                            centralTaxNames.Add(this.TaxRatesMap[centralTaxRate]);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                this._Logger.Error("Exception while setting local and central tax rates. Exception: " + utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Shows the first problem it finds and returns false. Unknown local rates are reported
        /// before unknown central rates; then each local tax name must have SGST and CGST ledgers
        /// and each central name an IGST ledger. It returns true only when every check passes.
        /// </summary>
        private bool ValidateTaxRates(List<string> localTaxNames, List<string> centralTaxNames, List<int> invalidLocalTaxRates, List<int> invalidCentralTaxRates, AmazonDataSettings amazonGSTR1Settings)
        {
            try
            {
                if (invalidLocalTaxRates != null && invalidLocalTaxRates.Any())
                {
                    // The rates listed are the scaled integer keys, so an SGST cell of 0.065 with
                    // no map entry is reported as 13.
                    string message = "Do not find local tax rate name details for rates: " + string.Join(",", invalidLocalTaxRates.ToArray());
                    this.ShowErrorMessage(message, true);

                    return false;
                }
                else if (invalidCentralTaxRates != null && invalidCentralTaxRates.Any())
                {
                    string message = "Do not find central tax rate name details for rates: " + string.Join(",", invalidCentralTaxRates.ToArray());
                    this.ShowErrorMessage(message, true);

                    return false;
                }

                foreach(string localTaxName in localTaxNames)
                {
                    AmazonGstLedgerSettings localTaxGstLedgerSetting = null;
                    // In common GST mode, SaveAmazonSettings has blanked every TaxRate, so
                    // matching by name would find nothing; the first GST row serves every rate
                    // instead. This relies on the GST grid holding at least one row.
                    if (this.rbCommonGstLedger.Checked)
                    {
                        localTaxGstLedgerSetting = amazonGSTR1Settings.AmazonGstLedgerSettingsList[0];
                    }
                    else
                    {
                        if (amazonGSTR1Settings != null && amazonGSTR1Settings.AmazonGstLedgerSettingsList != null && amazonGSTR1Settings.AmazonGstLedgerSettingsList.Any())
                        {
                            // In % wise mode the row is matched by its exact tax rate name.
                            // SaveAmazonSettings has already rejected duplicate rates, so at most
                            // one row matches.
                            localTaxGstLedgerSetting = amazonGSTR1Settings.AmazonGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName));
                        }
                    }

                    if (localTaxGstLedgerSetting != null)
                    {
                        // SGST is checked before CGST, so a row missing both reports only SGST.
                        if (string.IsNullOrWhiteSpace(localTaxGstLedgerSetting.SGST))
                        {
                            string message = "Kindly provide valid SGST Rates for tax rate: " + localTaxName;
                            this.ShowErrorMessage(message, true);

                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(localTaxGstLedgerSetting.CGST))
                        {
                            string message = "Kindly provide valid CGST Rates for tax rate: " + localTaxName;
                            this.ShowErrorMessage(message, true);

                            return false;
                        }
                    }
                    else
                    {
                        // Reached when no GST row exists for this rate at all.
                        string message = "Kindly provide valid CGST/SGST Rates for tax rate: " + localTaxName;
                        this.ShowErrorMessage(message, true);

                        return false;
                    }
                }

                foreach (string centralTaxName in centralTaxNames)
                {
                    AmazonGstLedgerSettings centralTaxGstLedgerSetting = null;
                    // Uses the same choice between common and % wise mode as the local loop above.
                    if (this.rbCommonGstLedger.Checked)
                    {
                        centralTaxGstLedgerSetting = amazonGSTR1Settings.AmazonGstLedgerSettingsList[0];
                    }
                    else
                    {
                        if (amazonGSTR1Settings != null && amazonGSTR1Settings.AmazonGstLedgerSettingsList != null && amazonGSTR1Settings.AmazonGstLedgerSettingsList.Any())
                        {
                            centralTaxGstLedgerSetting = amazonGSTR1Settings.AmazonGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName));
                        }
                    }

                    if (centralTaxGstLedgerSetting != null)
                    {
                        if (string.IsNullOrWhiteSpace(centralTaxGstLedgerSetting.IGST))
                        {
                            string message = "Kindly provide valid IGST Rates for tax rate: " + centralTaxName;
                            this.ShowErrorMessage(message, true);

                            return false;
                        }
                    }
                    else
                    {
                        string message = "Kindly provide valid IGST Rates for tax rate: " + centralTaxName;
                        this.ShowErrorMessage(message, true);

                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                this._Logger.Error("Exception while validating tax rates. Exception: " + utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Requires a settings row for each local tax name in the "Within State" group and each
        /// central name in the "Outside State" group, each with a voucher type and sales ledger.
        /// "Tax - 0%" is added to both lists first, so zero-rated rows are required in both groups
        /// even when the file has none. The lists are the caller's and are changed in place.
        /// </summary>
        private bool ValidateAmazonSettings(List<string> localTaxNames, List<string> centralTaxNames, AmazonDataSettings amazonGSTR1Settings)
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

                foreach (string localTaxName in localTaxNames)
                {
                    AmazonSettings withInStateSettings = null;
                    if (amazonGSTR1Settings != null && amazonGSTR1Settings.AmazonSettingsList != null && amazonGSTR1Settings.AmazonSettingsList.Any())
                    {
                        // State and tax rate must both match exactly; "Within State" is the string
                        // Load uses when it creates the rows.
                        withInStateSettings = amazonGSTR1Settings.AmazonSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName) && m.StateName.Equals("Within State"));
                    }


                    if (withInStateSettings != null)
                    {
                        // Voucher type is checked before sales ledger, so only the first gap in a
                        // row is reported.
                        if (string.IsNullOrWhiteSpace(withInStateSettings.VoucherType))
                        {
                            string message = "Kindly provide valid [Within State -  Voucher Type] name for tax rate: " + localTaxName;
                            this.ShowErrorMessage(message, true);

                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(withInStateSettings.SalesLedger))
                        {
                            string message = "Kindly provide valid [Within State - Sales Ledger] for tax rate: " + localTaxName;
                            this.ShowErrorMessage(message, true);

                            return false;
                        }
                    }
                    else
                    {
                        string message = "Kindly provide valid Within State Tax Rate: " + localTaxName;
                        this.ShowErrorMessage(message, true);

                        return false;
                    }
                }

                foreach (string centralTaxName in centralTaxNames)
                {
                    AmazonSettings outStateSettings = null;
                    if (amazonGSTR1Settings != null && amazonGSTR1Settings.AmazonSettingsList != null && amazonGSTR1Settings.AmazonSettingsList.Any())
                    {
                        // Same lookup as the local loop, against the "Outside State" group.
                        outStateSettings = amazonGSTR1Settings.AmazonSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName) && m.StateName.Equals("Outside State"));
                    }


                    if (outStateSettings != null)
                    {
                        if (string.IsNullOrWhiteSpace(outStateSettings.VoucherType))
                        {
                            string message = "Kindly provide valid [Outside State - Voucher Type] name for tax rate: " + centralTaxName;
                            this.ShowErrorMessage(message, true);

                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(outStateSettings.SalesLedger))
                        {
                            string message = "Kindly provide valid [Outside State - Sales Ledger] for tax rate: " + centralTaxName;
                            this.ShowErrorMessage(message, true);

                            return false;
                        }
                    }
                    else
                    {
                        string message = "Kindly provide valid Outside State Tax Rate: " + centralTaxName;
                        this.ShowErrorMessage(message, true);

                        return false;
                    }
                }

                // Removing the temporary zero entries leaves the lists as
                // SetLocalAndCentralTaxNames built them.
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
                this._Logger.Error("Exception while validating amazon settings. Exception: " + utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads the inventory flag from the first settings row, which carries the same flags as
        /// every row. Null or empty settings count as false.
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
                this._Logger.Error("Exception while checking is accounting with inventory. Exception: " + utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Delegates to the injected UiHelper. An exception is logged and rethrown, so
        /// btnNext_Click shows the generic error.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return UiHelper.IsTallyAndPririRaCompanyMatch();
            }
            catch(Exception ex)
            {
                this._Logger.Error("Exception while matching Tally and PririRa Company. Exception: " + utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }


        /// <summary>
        /// Steps run in a fixed order: company check, file path check, saving the settings, reading
        /// and filtering the file, deriving tax names, validating GST ledgers and then the
        /// per-state settings, and finally opening the field-mapping form. Each failed check shows
        /// a message and returns, leaving this form open.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                if(!this.IsTallyAndPririRaCompanyMatch())
                {
                    this.ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                if (string.IsNullOrWhiteSpace(this.txtAmazonB2CFile.Text))
                {
                    this.ShowErrorMessage("Kindly select Amazon B2C File", true);
                    this.txtAmazonB2CFile.Focus();

                    return;
                }

                // Settings are saved before the file is read and validated, so they stay stored
                // even when a later check stops the flow. A false return means a duplicate was
                // found and nothing was saved.
                if (this.SaveAmazonSettings())
                {
                    // Takes the same list instances that SaveAmazonSettings just rebuilt,
                    // including GST rows whose TaxRate was blanked in common mode.
                    AmazonDataSettings amazonGSTR1Settings = new AmazonDataSettings()
                    {
                        AmazonSettingsList = this.AmazonSettingsList,
                        AmazonGstLedgerSettingsList = this.AmazonGstLedgerSettingsList,
                        AmazonFileName = this.txtAmazonB2CFile.Text
                    };

                    DataTable amazonDataTable = this.ReadAmazonB2CFile(amazonGSTR1Settings);
                    List<string> localTaxNames = new List<string>();
                    List<string> centralTaxNames = new List<string>();
                    List<int> invalidLocalTaxRates = new List<int>();
                    List<int> invalidCentralTaxRates = new List<int>();
                    // This call fills the four lists, which the two validators then read.
                    this.SetLocalAndCentralTaxNames(amazonDataTable, localTaxNames, centralTaxNames, invalidLocalTaxRates, invalidCentralTaxRates);
                    if (ValidateTaxRates(localTaxNames, centralTaxNames, invalidLocalTaxRates, invalidCentralTaxRates, amazonGSTR1Settings) == false)
                    {
                        return;
                    }

                    if (ValidateAmazonSettings(localTaxNames, centralTaxNames, amazonGSTR1Settings) == false)
                    {
                        return;
                    }

                    if (this.IsAccountingWithInventory(amazonGSTR1Settings))
                    {
                        // The next form receives the settings and the filtered table and is shown
                        // without blocking; this form then closes.
                        AmazonB2CFieldMappingWithInventoryForm questionnaireForm = new AmazonB2CFieldMappingWithInventoryForm(FileUtility, this.UiHelper, this.EntityMetadata, amazonGSTR1Settings, amazonDataTable);
                        questionnaireForm.Show();
                    }
                    else
                    {
                        AmazonB2CFieldMappingWithInventoryForm questionnaireForm = new AmazonB2CFieldMappingWithInventoryForm(FileUtility, this.UiHelper, this.EntityMetadata, amazonGSTR1Settings, amazonDataTable);
                        questionnaireForm.Show();
                    }

                    this.Close();
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while handling next button click event. Exception: " + utility.ExceptionUtility.GetExceptionDetail(ex);
                _Logger.Error(message);
                // Exception details go to the log, while the user sees the generic message.
                this.ShowErrorMessage(message);
            }
        }

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Checks and stores the grid contents, returning false at the first duplicate without
        /// saving anything. GST rows are read first, and their non-blank tax rates must be unique.
        /// The settings list is then rebuilt from the grid, stamped with the form-wide answers and
        /// checked for unique state and tax rate pairs. Storage is replaced wholesale: the
        /// company's settings are deleted, then the current lists are added with the Windows user
        /// name.
        /// </summary>
        private bool SaveAmazonSettings()
        {
            try
            {
                this.AmazonGstLedgerSettingsList = this.ReadAmazonGstLedgerSettings();
                HashSet<string> taxRates = new HashSet<string>();
                foreach (AmazonGstLedgerSettings amazonGstLedgerSettings in this.AmazonGstLedgerSettingsList)
                {
                    if (!string.IsNullOrWhiteSpace(amazonGstLedgerSettings.TaxRate))
                    {
                        if (!taxRates.Contains(amazonGstLedgerSettings.TaxRate))
                        {
                            taxRates.Add(amazonGstLedgerSettings.TaxRate);
                        }
                        else
                        {
                            this.ShowErrorMessage(amazonGstLedgerSettings.TaxRate + ":Tax Rate is duplicate. Kindly correct it.", true);
                            return false;
                        }
                    }
                }

                // Records reflects the rows the settings grid currently shows, in grid order.
                Syncfusion.Data.RecordsList records = this.dgSettingLayout.View.Records;
                if (records != null)
                {
                    // The list is cleared and refilled from the records, so it ends up holding
                    // exactly the grid's rows in grid order.
                    this.AmazonSettingsList.Clear();
                    foreach (Syncfusion.Data.RecordEntry record in records)
                    {
                        AmazonSettings amazonSettings = record.Data as AmazonSettings;
                        // Every row gets the same form-wide flags and expense ledger names, which
                        // is why Load and IsAccountingWithInventory can read them from the first
                        // row alone.
                        amazonSettings.IsCommonCustomer = this.rbYesCommonCustomers.Checked;
                        amazonSettings.IsAccountingWithInventory = this.rbYesAccountingWithInventory.Checked;
                        amazonSettings.IsCommonSalesLedger = this.rbCommonSalesLedger.Checked;
                        amazonSettings.IsCommonGstLedger = this.rbCommonGstLedger.Checked;
                        amazonSettings.ShippingExpenseLedgerName = this.cbExpenseLedgerNames.Text != null ? this.cbExpenseLedgerNames.Text.ToString() : string.Empty;
                        amazonSettings.GiftWrapExpenseLedgerName = this.cbGiftWrapLedgerName.Text != null ? this.cbGiftWrapLedgerName.Text.ToString() : string.Empty;
                        // In common sales ledger mode, the combo box value replaces each row's
                        // ledger; with no selection, the per-row values stay.
                        if (this.rbCommonSalesLedger.Checked && this.cbSalesLedgerNames.SelectedValue != null)
                        {
                            amazonSettings.SalesLedger = this.cbSalesLedgerNames.SelectedValue.ToString();
                        }

                        this.AmazonSettingsList.Add(amazonSettings);
                    }

                    HashSet<string> localTaxTaxRates = new HashSet<string>();
                    foreach (AmazonSettings amazonSettings in this.AmazonSettingsList)
                    {
                        // Rows with a blank state or tax rate are skipped by this check. Two
                        // "Within State" rows with the same rate produce the same key, "Within
                        // State_" followed by that rate, and the second one stops the save.
                        if (!string.IsNullOrWhiteSpace(amazonSettings.StateName) && !string.IsNullOrWhiteSpace(amazonSettings.TaxRate))
                        {
                            if (!localTaxTaxRates.Contains(amazonSettings.StateName + "_" + amazonSettings.TaxRate))
                            {
                                localTaxTaxRates.Add(amazonSettings.StateName + "_" + amazonSettings.TaxRate);
                            }
                            else
                            {
                                this.ShowErrorMessage(amazonSettings.StateName + "-" + amazonSettings.TaxRate + ":State Name and Tax Rate combination is duplicate. Kindly correct it.", true);
                                return false;
                            }
                        }
                    }
                }

                // In common GST mode the tax rate is blanked on each row before storage;
                // ValidateTaxRates therefore takes the first row instead of matching by rate.
                if (this.rbCommonGstLedger.Checked)
                {
                    foreach (AmazonGstLedgerSettings amazonGstLedgerSettings in this.AmazonGstLedgerSettingsList)
                    {
                        amazonGstLedgerSettings.TaxRate = string.Empty;
                    }
                }

                IUIHelper uiHelper = new UIHelper();
                // Delete then add, so storage ends up holding exactly the current lists. Any
                // exception from either call is logged and rethrown to btnNext_Click.
                uiHelper.DeleteAmazonB2CSettings(this.CompanyId);
                uiHelper.AddAmazonB2CSetting(this.CompanyId, this.AmazonSettingsList, this.AmazonGstLedgerSettingsList, Environment.UserName);

                return true;
            }
            catch (Exception ex)
            {
                this._Logger.Error("Exception while saving amazon setting. Exception: " + utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns a new list holding the records' data objects in grid order. Because the cast is
        /// to a reference type, these are the same instances the grid edits, not copies.
        /// </summary>
        private List<AmazonGstLedgerSettings> ReadAmazonGstLedgerSettings()
        {
            try
            {
                List<AmazonGstLedgerSettings> amazonGstLedgerSettingList = new List<AmazonGstLedgerSettings>();
                Syncfusion.Data.RecordsList records = this.dgGstLedgerSetting.View.Records;
                if (records != null)
                {
                    for (int index = 0; index < records.Count; index++)
                    {
                        amazonGstLedgerSettingList.Add(records[index].Data as AmazonGstLedgerSettings);
                    }
                }

                return amazonGstLedgerSettingList;
            }
            catch (Exception ex)
            {
                this._Logger.Error("Exception while saving amazon setting. Exception: " + utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }


        /// <summary>
        /// Shows the CustomerName column only while the common customer answer is Yes. The event
        /// also fires when No is picked, because both buttons share a panel. The lookup is guarded
        /// because Load sets this button before PopulateAmazonSettings adds the columns.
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
            catch (Exception ex)
            {
                string message = "Exception while handling common customer selection changed event. Exception: " + utility.ExceptionUtility.GetExceptionDetail(ex);
                _Logger.Error(message);
                this.ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Opens a folder picker and, when the user confirms, clears the file path text box.
        /// </summary>
        private void btnSelectAmazonB2CFolder_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                folderBrowserDialog.ShowNewFolderButton = true;
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    this.txtAmazonB2CFile.Text = string.Empty;
                }
            }
            catch(Exception ex)
            {
                string message = "Exception while selecting amazon B2C folder. Exception: " + utility.ExceptionUtility.GetExceptionDetail(ex);
                _Logger.Error(message);
                this.ShowErrorMessage(message);
            }
        }

        private void btnSelectAmazonB2CFile_Click(object sender, EventArgs e)
        {
            try
            {
                // The filter lists CSV first (FilterIndex 1) and Excel second; "*.xls*" matches
                // both .xls and .xlsx, the other two extensions that ReadAmazonB2CFile handles.
                // CheckFileExists means only an existing file can be confirmed.
                OpenFileDialog openFile = new OpenFileDialog
                {
                    Title = "Browse Amazon B2C File",
                    CheckFileExists = true,
                    CheckPathExists = true,
                    DefaultExt = "csv",
                    Filter = "csv files (*.csv)|*.csv|excel files (*.xls,*.xlsx)|*.xls*",
                    FilterIndex = 1,
                    RestoreDirectory = true,
                    ReadOnlyChecked = true,
                    ShowReadOnly = true
                };

                if (openFile.ShowDialog() == DialogResult.OK)
                {
                    // Only the path is stored here; btnNext_Click opens and reads the file later.
                    this.txtAmazonB2CFile.Text = openFile.FileName;
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while selecting amazon B2C file. Exception: " + utility.ExceptionUtility.GetExceptionDetail(ex);
                _Logger.Error(message);
                this.ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Also fires when % wise is chosen, because both radio buttons sit in panel1 and
        /// unchecking this one raises the event too.
        /// </summary>
        private void rbCommonSalesLedger_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.cbSalesLedgerNames.Enabled = this.rbCommonSalesLedger.Checked;
            }
            catch(Exception ex)
            {
                string message = "Exception while handling common sales ledger check changed event. Exception: " + utility.ExceptionUtility.GetExceptionDetail(ex);
                _Logger.Error(message);
                this.ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Rebuilds the GST grid's four columns, clearing them first so repeated calls do not
        /// duplicate them. It loads the company's saved GST rows, creates default rows when none
        /// exist, then stores the result as the current GST list and binds it to the grid.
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

                // The SGST, CGST and IGST cells each pick a ledger name through the same tax
                // ledger selector; ValidateTaxRates checks that these names are not blank.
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
                    // The tax rate column shows only in % wise mode; in common mode a single row
                    // serves every rate.
                    this.dgGstLedgerSetting.Columns["TaxRate"].Visible = this.rbPctWiseGstLedger.Checked;
                }

                this.dgGstLedgerSetting.AutoSizeColumnsMode = AutoSizeColumnsMode.Fill;
                List<AmazonGstLedgerSettings> amazonGstLedgerSettings = this.GetAmazonGstLedgerSettings();
                // Creates one row per nonzero rate, or a single row in common GST mode because of
                // the break. With 4 nonzero rates, % wise mode gives 4 rows and common mode gives
                // 1. Rows are added to the list returned by GetAmazonGstLedgerSettings, so it must
                // be an empty, non-null list when nothing is saved.
                if(amazonGstLedgerSettings == null || !amazonGstLedgerSettings.Any())
                {
                    foreach (string taxRate in this.TaxRatesWithoutZeroMap.Values)
                    {
                        AmazonGstLedgerSettings amazonGstLedgerLedger = new AmazonGstLedgerSettings();
                        amazonGstLedgerLedger.TaxRate = taxRate;
                        amazonGstLedgerSettings.Add(amazonGstLedgerLedger);
                        if (this.rbCommonGstLedger.Checked)
                        {
                            break;
                        }
                    }
                }

                this.AmazonGstLedgerSettingsList = amazonGstLedgerSettings;
                this.dgGstLedgerSetting.DataSource = amazonGstLedgerSettings;

            }
            catch (Exception ex)
            {
                this._Logger.Error("Exception while populating gst ledger grid. Exception: " + utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads the company's saved GST ledger rows through a new UIHelper.
        /// </summary>
        private List<AmazonGstLedgerSettings> GetAmazonGstLedgerSettings()
        {
            try
            {
                IUIHelper uiHelper = new UIHelper();
                return uiHelper.GetAmazonB2CGstLedgerSettings(this.CompanyId);
            }
            catch(Exception ex)
            {
                this._Logger.Error("Exception while getting amazon gst ledger settings. Exception: " + utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Switches between one shared GST row and per-rate rows. Entering common mode stores all
        /// current rows and, when there are several, shows only the first; leaving it rebinds the
        /// stored rows. Since those are the same objects, edits to the first row carry over. The
        /// event fires on both check and uncheck, because both buttons share panel2.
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
                        this.InMemoryAmazonGstLedgerSettings = this.ReadAmazonGstLedgerSettings();
                        if (this.InMemoryAmazonGstLedgerSettings.Count > 1)
                        {
                            // The grid is bound to a new one-item list, while
                            // InMemoryAmazonGstLedgerSettings still holds every row.
                            this.dgGstLedgerSetting.DataSource = new List<AmazonGstLedgerSettings>() { this.InMemoryAmazonGstLedgerSettings.First() };
                        }
                    }
                    else
                    {
                        this.dgGstLedgerSetting.DataSource = this.InMemoryAmazonGstLedgerSettings;
                    }
                }
            }
            catch(Exception ex)
            {
                string message = "Exception while handling common sales ledger check changed event. Exception: " + utility.ExceptionUtility.GetExceptionDetail(ex);
                _Logger.Error(message);
                this.ShowErrorMessage(message);
            }
        }

        private void btnDeleteGstLedgerSettings_Click(object sender, EventArgs e)
        {
            try
            {
                // Removes the selected GST rows; the grid has AllowDeleting set. The change
                // reaches storage only when Next saves the settings.
                this.dgGstLedgerSetting.DeleteSelectedRecords();
            }
            catch(Exception ex)
            {
                string message = "Exception while deleting gst ledger setting record. Exception: " + utility.ExceptionUtility.GetExceptionDetail(ex);
                _Logger.Error(message);
                this.ShowErrorMessage(message);
            }
        }

        private void cbSalesLedgerNames_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // In common sales ledger mode every settings row receives the chosen ledger; the
                // grid is rebound and refreshed so the new values show.
                if (!this.rbCommonSalesLedger.Checked)
                {
                    return;
                }

                string selectedSalesLedgerName = this.cbSalesLedgerNames.SelectedValue.ToString();
                // Writes into AmazonSettingsList, the list the settings grid is bound to;
                // SaveAmazonSettings stamps the same combo value again when saving.
                foreach(AmazonSettings amazonSettings in this.AmazonSettingsList)
                {
                    amazonSettings.SalesLedger = selectedSalesLedgerName;
                }

                this.dgSettingLayout.DataSource = this.AmazonSettingsList;
                this.dgSettingLayout.Refresh();
            }
            catch (Exception ex)
            {
                string message = "Exception while handling sales ledger selected index changed. Exception: " + utility.ExceptionUtility.GetExceptionDetail(ex);
                _Logger.Error(message);
                this.ShowErrorMessage(message);
            }
        }

        #endregion
    }
}
