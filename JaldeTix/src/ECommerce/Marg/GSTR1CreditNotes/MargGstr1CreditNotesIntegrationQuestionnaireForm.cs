/*
 * Collects the answers needed to import a Marg GSTR1 credit notes export: the file path, yes/no
 * choices, sales and GST ledger modes, a shipping expense ledger, and two editable grids. On load,
 * the company's saved settings are read, ledger lists are filled, default rows are seeded when
 * nothing is saved, and both grids are bound straight to the shared lists MargGSTR1SettingsList
 * and MargGstLedgerSettingsList. On Next, the form checks the company and the path, then writes
 * the grid contents back to storage, replacing what was there. It then reads and reshapes the
 * file, turns its SGST and IGST percentages into tax names, and checks each name against the
 * grids. If everything passes, it opens one of two field-mapping forms with the settings and the
 * table, then closes itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BusinessEntity;
using BusinessEntity.ECommerce.Marg;
using BusinessEntity.Interface;
using BusinessLayer;
using JaldeTix.ECommerce.Marg.GSTR1;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using JaldeTix.Utility;
using ExcelDataUtility;
using log4net;
using Syncfusion.Data;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Utility;
using Utility.Interface;
using IEntityMetadata = BusinessEntity.Interface.IEntityMetadata;
using DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle;

namespace JaldeTix.ECommerce.Marg.GSTR1CreditNotes
{
    public partial class MargGstr1CreditNotesIntegrationQuestionnaireForm : Form
    {
        #region Private Variables

        /// <summary>
        /// Every catch block in this form logs here first, then either rethrows to its caller or,
        /// in event handlers, shows a message.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Private Properties

        /// <summary>
        /// Passed unchanged to the next field-mapping form. The constructor reads the company id
        /// and the ledger dictionary from it.
        /// </summary>
        private IEntityMetadata EntityMetadata { get; }

        /// <summary>
        /// Not used inside this form; it is only handed on to the field-mapping form opened from
        /// Next.
        /// </summary>
        private IFileUtility FileUtility { get; }

        /// <summary>
        /// Used for the company match check and handed on. Settings load, save and delete calls
        /// create their own UIHelper instead.
        /// </summary>
        private IUIHelper UiHelper { get; }
        private MargGSTR1DataSettings MargDataSettings { get; set; }
        private DataTable MargDataTable { get; set; }
        /// <summary>
        /// Set once in the constructor from the metadata's company. Every settings load, delete and
        /// insert in this form is keyed by it.
        /// </summary>
        public Guid CompanyId { get; }
        private Dictionary<string, string> MargFieldMappingMap { get; set; }
        private List<string> Columns { get; set; } = new List<string>();

        /// <summary>
        /// Ledger lists keyed by category text. The constructor replaces this empty dictionary with
        /// the metadata's dictionary. On load, PopulateRequiredLedgers adds only the categories
        /// that are missing, and the two combo boxes read the SalesLedger and ExpenseLedgers
        /// entries.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// Rows bound to dgSettingLayout, one per state name and tax name pair. The first row also
        /// carries the form-wide flags, which Load reads back and Save stamps onto every row.
        /// </summary>
        public List<MargGSTR1Settings> MargGSTR1SettingsList { get; set; } = new List<MargGSTR1Settings>();
        /// <summary>
        /// Rows bound to dgGstLedgerSetting. PopulateGstLedgerGrid assigns this list, and
        /// SaveMargGSTR1Settings replaces it with a fresh list read from the grid's records.
        /// </summary>
        public List<MargGstLedgerSettings> MargGstLedgerSettingsList = new List<MargGstLedgerSettings>();

        /// <summary>
        /// Keeps the full % wise row list while common GST mode shows only one row, so switching
        /// back to % wise can rebind every row.
        /// </summary>
        public List<MargGstLedgerSettings> InMemoryMargGstLedgerSettings = new List<MargGstLedgerSettings>();

        /// <summary>
        /// Both maps go from a decimal rate to a tax name. This one seeds the default GST ledger
        /// rows.
        /// </summary>
        private Dictionary<decimal, string> TaxRatesWithoutZeroMap = new Dictionary<decimal, string>();
        /// <summary>
        /// Seeds the default settings rows and turns the integer rates taken from the file into tax
        /// names. An int key such as 18 is looked up as 18m.
        /// </summary>
        private Dictionary<decimal, string> TaxRatesMap = new Dictionary<decimal, string>();

        /// <summary>
        /// Loaded at most once per non-empty result. When it holds exactly one entry, that entry
        /// becomes the default voucher type for rows.
        /// </summary>
        private List<string> creditNotesChildVoucherTypes = new List<string>();
        #endregion

        #region Constructor

        /// <summary>
        /// Reads the company id and ledger dictionary from the metadata before InitializeComponent
        /// runs, so the metadata and its Company must be non-null. The form's Load handler does the
        /// rest of the setup.
        /// </summary>
        public MargGstr1CreditNotesIntegrationQuestionnaireForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            EntityMetadata = entityMetadata;
            FileUtility = fileUtility;
            UiHelper = uiHelper;
            CompanyId = EntityMetadata.Company.Guid;
            ledgersMap = EntityMetadata.Ledgers;
            InitializeComponent();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Passing true shows the given text, which is how validation failures reach the user.
        /// Passing false shows a fixed text asking the user to contact support, while the caller
        /// has already logged the detailed message.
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
            catch (Exception ex)
            {
                _logger.Error($"Exception while showing error message dialog. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Both maps are rebuilt from a new GstRateUtility on each call. Load calls this before
        /// seeding rows, and the file's rates are later translated through TaxRatesMap, which this
        /// call filled.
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
                _logger.Error($"Exception while setting sales types map. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }

        }

        /// <summary>
        /// Fills each of the four categories from LedgerBL only when its key is absent. Ledgers
        /// already present in the metadata's dictionary are kept as they are and are not fetched
        /// again.
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                ILedgerBL ledgerBl = new LedgerBL();

                if (!ledgersMap.ContainsKey("TaxLedger"))
                {
                    ledgersMap["TaxLedger"] = ledgerBl.GetAllTaxesLedgers();
                }

                if (!ledgersMap.ContainsKey("SalesAndExpenseLedger"))
                {
                    ledgersMap["SalesAndExpenseLedger"] = ledgerBl.GetAllSalesLedgerNames();
                }

                if (!ledgersMap.ContainsKey("SalesLedger"))
                {
                    ledgersMap["SalesLedger"] = ledgerBl.GetSalesLedgerNames();
                }

                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ledgersMap["ExpenseLedgers"] = ledgerBl.GetAllExpenseLedgers();
                }

            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating required ledgers. Exception {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }

        }

        /// <summary>
        /// Builds the list of names for the common sales ledger combo. A missing key gives an empty
        /// list, so the combo gets an empty source rather than null. Sorting uses the default
        /// string comparer.
        /// </summary>
        private void PopulateSalesLedger()
        {
            try
            {
                List<string> ledgers = null;
                if (ledgersMap != null && ledgersMap.ContainsKey("SalesLedger"))
                {
                    ledgers = ledgersMap["SalesLedger"].Select(l => l.Name).ToList();
                }
                else
                {
                    ledgers = new List<string>();
                }
                ledgers.Sort();
                cbSalesLedgerNames.DataSource = ledgers;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating sales ledgers. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Same steps as PopulateSalesLedger, but for the shipping expense ledger combo, using the
        /// ExpenseLedgers entry.
        /// </summary>
        private void PopulateExpenseLedger()
        {
            try
            {
                List<string> ledgers = null;
                if (ledgersMap != null && ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ledgers = ledgersMap["ExpenseLedgers"].Select(l => l.Name).ToList();
                }
                else
                {
                    ledgers = new List<string>();
                }
                ledgers.Sort();
                cbExpenseLedgerNames.DataSource = ledgers;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating shipping expense ledgers. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Queries VoucherTypeBL only while the cached list is null or empty. An empty result
        /// therefore leads to a new query on the next call.
        /// </summary>
        private void PopulateSalesChildVoucherTypes()
        {
            try
            {
                if (creditNotesChildVoucherTypes == null || creditNotesChildVoucherTypes.Count == 0)
                {
                    IVoucherTypeBL voucherTypeBl = new VoucherTypeBL();
                    creditNotesChildVoucherTypes = voucherTypeBl.GetAllCreditNotesChildVouchers();
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating sales child voucher types. Exception {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Order matters here. Saved rows are read first, then the tax maps and voucher types, then
        /// the ledger lists. Radio states follow, then the GST grid, and the settings grid comes
        /// last so its CustomerName column can read the common customer answer. Any exception is
        /// logged, a generic message is shown, and the form closes.
        /// </summary>
        private void MargGSTR1CreditNotesIntegrationQuestionnaireForm_Load(object sender, EventArgs e)
        {
            try
            {
                IUIHelper uiHelper = new UIHelper();
                MargGSTR1SettingsList = uiHelper.GetMargGSTR1CreditNotesSettings(CompanyId);

                SetTaxRatesMap();
                PopulateSalesChildVoucherTypes();

                // A default is picked only when exactly one credit-note child voucher type exists.
                // With zero or several types it stays empty, and the user picks one per row.
                string voucherType=String.Empty;
                if(creditNotesChildVoucherTypes!=null && creditNotesChildVoucherTypes.Count == 1)
                {
                    voucherType = creditNotesChildVoucherTypes[0];
                }
                if(MargGSTR1SettingsList!=null && MargGSTR1SettingsList.Any())
                {
                    foreach(var setting in MargGSTR1SettingsList)
                    {
                        // Saved rows whose voucher type is blank take the single default. Rows
                        // with a value keep it.
                        if(string.IsNullOrWhiteSpace(setting.VoucherType) && !string.IsNullOrWhiteSpace(voucherType))
                        {
                            setting.VoucherType= voucherType;
                        }
                    }
                }

                PopulateRequiredLedgers();

                PopulateSalesLedger();

                PopulateExpenseLedger();


                // First use for this company. The defaults are Yes for both questions and % wise
                // for both ledger modes, and two rows are seeded per rate, Within State ones
                // first. With five rates in TaxRatesMap, the grid starts with ten rows: five
                // Within State, then five Outside State.
                if (MargGSTR1SettingsList==null || MargGSTR1SettingsList.Any() == false)
                {
                    rbYesCommonCustomers.Checked = true;
                    rbYesAccountingWithInventory.Checked = true;
                    rbPctWiseSalesLedger.Checked = true;
                    rbPctWiseGstLedger.Checked= true;
                    // The combo is usable only in common sales ledger mode, so with % wise
                    // selected it starts disabled.
                    cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;

                    foreach (var taxRate in TaxRatesMap.Values)
                    {
                        var setting = new MargGSTR1Settings();
                        setting.TaxRate = taxRate;
                        setting.StateName = "Within State";
                        setting.VoucherType = voucherType;
                        MargGSTR1SettingsList.Add(setting);
                    }

                    foreach (var taxRate in TaxRatesMap.Values)
                    {
                        var setting = new MargGSTR1Settings();
                        setting.TaxRate = taxRate;
                        setting.StateName = "Outside State";
                        setting.VoucherType = voucherType;
                        MargGSTR1SettingsList.Add(setting);
                    }
                }
                else
                {
                    // Form-wide answers come from the first saved row only. Save writes the same
                    // flag values onto every row, so any row would give the same answers.
                    rbYesCommonCustomers.Checked = MargGSTR1SettingsList[0].IsCommonCustomer;
                    rbYesAccountingWithInventory.Checked = MargGSTR1SettingsList[0].IsAccountingWithInventory;
                    // Setting a Yes button to false does not check its sibling, so the No buttons
                    // are set explicitly. Without this, neither button in a pair would show as
                    // selected.
                    rbNoCommonCustomers.Checked = !rbYesCommonCustomers.Checked;
                    rbNoAccountingWithInventory.Checked = !rbYesAccountingWithInventory.Checked;
                    rbCommonSalesLedger.Checked = MargGSTR1SettingsList[0].IsCommonSalesLedger;
                    rbPctWiseSalesLedger.Checked = !MargGSTR1SettingsList[0].IsCommonSalesLedger;
                    rbCommonGstLedger.Checked = MargGSTR1SettingsList[0].IsCommonGstLedger;
                    rbPctWiseGstLedger.Checked = !MargGSTR1SettingsList[0].IsCommonGstLedger;
                    cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;

                    // The saved ledger name is shown only when it is non-blank. Otherwise the
                    // combo keeps its default text.
                    if(!string.IsNullOrWhiteSpace(MargGSTR1SettingsList[0].SalesLedger))
                    {
                        cbSalesLedgerNames.Text=MargGSTR1SettingsList[0].SalesLedger;
                    }

                    if(!string.IsNullOrWhiteSpace(MargGSTR1SettingsList[0].ShippingExpenseLedgerName))
                    {
                        cbExpenseLedgerNames.Text=MargGSTR1SettingsList[0].ShippingExpenseLedgerName;
                    }

                }

                // Must run before the next line. PopulateGstLedgerGrid assigns
                // MargGstLedgerSettingsList, and the in-memory reference has to point at that
                // bound list.
                PopulateGstLedgerGrid();

                // Both fields now refer to the same list object, so edits made in the % wise grid
                // are visible through InMemoryMargGstLedgerSettings.
                InMemoryMargGstLedgerSettings = MargGstLedgerSettingsList;
                PopulateMargGSTR1Settings();
            }
            catch (Exception ex)
            {
                string message = $"Exception while loading the marg integration questionnaire Form. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message,false);
                Close();
            }
        }

        /// <summary>
        /// Adds five columns whose MappingName must match MargGSTR1Settings property names. Each
        /// combo column gets its per-row choices from a selector class, and TaxRate stores a tax
        /// name string taken from the Name member. Columns are added without being cleared first,
        /// so this runs once, from Load. The grid is bound straight to MargGSTR1SettingsList, so
        /// cell edits change those row objects.
        /// </summary>
        private void PopulateMargGSTR1Settings()
        {
            try
            {
                dgSettingLayout.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "StateName",
                    HeaderText = "States",
                    ValueMember = "StateName",
                    DisplayMember = "StateName",
                    IDataSourceSelector = new StateSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });

                dgSettingLayout.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "TaxRate",
                    HeaderText = "Tax Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxWithZeroRateSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });

                dgSettingLayout.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "VoucherType",
                    HeaderText = "Voucher Type",
                    ValueMember = "VoucherType",
                    DisplayMember = "VoucherType",
                    IDataSourceSelector = new CreditNotesVoucherTypeSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });

                dgSettingLayout.Columns.Add(new GridTextColumn()
                {
                    MappingName = "CustomerName",
                    HeaderText = "CustomerName"
                });

                dgSettingLayout.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "SalesLedger",
                    HeaderText = "Sales Ledger",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new SalesLedgerSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });

                // Visibility is set here as well as in the common-customer handler, because the
                // radio button was checked during Load before this column existed.
                if (dgSettingLayout.Columns != null && dgSettingLayout.Columns["CustomerName"] != null)
                {
                    dgSettingLayout.Columns["CustomerName"].Visible = rbYesCommonCustomers.Checked;
                }

                dgSettingLayout.AutoSizeColumnsMode = AutoSizeColumnsMode.Fill;
                dgSettingLayout.DataSource = MargGSTR1SettingsList;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating marg settings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }

        }

        /// <summary>
        /// Closing here does not save anything. Settings are written only by the Next button.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                string message = $"Exception while closing the form. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message,false);
            }
        }

        /// <summary>
        /// Reshapes an Excel export in place. When there are at least six rows, rows 4 and 5
        /// (counted from 0) are two header rows, and they are merged into row 4. A non-blank lower
        /// cell is appended to its upper cell, or, when the upper cell is blank, to the previous
        /// column's already merged header. For example, uppers "IGST" and blank over lowers "%age"
        /// and "Amt" give "IGST_%age" and "IGST_%age_Amt". Columns with a blank lower cell keep
        /// their upper text.
        /// </summary>
        private void ProcessMargGstr1DataTable(DataTable result)
        {
            try
            {
                if (result.Rows.Count >= 6)
                {
                    var columnCount = result.Columns.Count;
                    var headerRow1 = result.Rows[4];
                    var headerRow2 = result.Rows[5];
                    for (int i = 0; i < columnCount; i++)
                    {
                        if (string.IsNullOrWhiteSpace(headerRow2[i].ToString()) && string.IsNullOrWhiteSpace(headerRow2[i].ToString()))
                        {
                            _logger.Warn($"{i + 1} column header is blank.");
                        }
                        else if (!string.IsNullOrWhiteSpace(headerRow2[i].ToString()))
                        {
                            if (!string.IsNullOrWhiteSpace(headerRow1[i].ToString()))
                            {
                                headerRow1[i] += "_" + headerRow2[i];
                            }
                            else
                            {
                                headerRow1[i] = headerRow1[i - 1] + "_" + headerRow2[i];
                            }
                        }
                    }

                    // Removing four leading rows moves the merged header to row 0 and the lower
                    // header to row 1, which the next line removes.
                    for (int i = 0; i < 4; i++)
                    {
                        result.Rows.RemoveAt(0);
                    }
                    result.Rows.RemoveAt(1);

                }

                // With fewer than six rows, the first row is taken as the header as is. The first
                // column is dropped, and the others are renamed from the header row's text.
                // Repeated header text makes the rename throw, which is logged and rethrown.
                if (result.Rows.Count > 0)
                {
                    result.Columns.RemoveAt(0);

                    var headerRow = result.Rows[0];
                    foreach (DataColumn column in result.Columns)
                    {
                        column.ColumnName = headerRow[column].ToString();
                    }

                    // The seventh remaining column is renamed LocalOrCentral whatever its header
                    // said.
                    if (result.Columns.Count > 6)
                    {
                        result.Columns[6].ColumnName = "LocalOrCentral";
                    }
                    // Removed last, because the names above are read from this row.
                    result.Rows.RemoveAt(0);
                }

            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while processing marg gstr1 datatable. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Picks a reader by file extension, compared in upper case, so ".xlsx" and ".XLSX" both
        /// match. Excel files read the first sheet and are reshaped by ProcessMargGstr1DataTable.
        /// CSV files are returned as read, without reshaping. Any other extension leaves the result
        /// null.
        /// </summary>
        private DataTable ReadMargGstr1File(MargGSTR1DataSettings margGSTR1Settings)
        {
            try
            {
                string fileExtension = System.IO.Path.GetExtension(margGSTR1Settings.MargFileName);
                if (string.IsNullOrWhiteSpace(fileExtension))
                {
                    _logger.Info("File has invalid extension.");
                }

                DataTable result = null;
                switch (fileExtension.ToUpper())
                {
                    case ".XLS":
                    case ".XLSX":
                        result = new ExcelDataHelper().ReadExcelDataV1(margGSTR1Settings.MargFileName, true).Tables[0];
                        ProcessMargGstr1DataTable(result);
                        break;
                    case ".CSV":
                        result = new CsvDataHelper().ReadExcelData(margGSTR1Settings.MargFileName);
                        break;
                }

                return result;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while reasing marg gstr1 data file. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Requires the columns "SGST_%age" and "IGST_%age", which the header merge produces from
        /// the file. Each distinct rate is looked up once in TaxRatesMap. Known rates add their
        /// names to the name lists, unknown rates go to the invalid lists, and zero rates go to
        /// neither.
        /// </summary>
        private void SetLocalAndCentralTaxNames(DataTable margDataTable, List<string> localTaxNames, List<string> centralTaxNames, List<int> InvalidLocalTaxRates, List<int> invalidCentralTaxRates)
        {
            try
            {
                HashSet<int> localTaxRates = new HashSet<int>();
                HashSet<int> centralTaxRates = new HashSet<int>();

                foreach (DataRow row in margDataTable.Rows)
                {
                    var localTaxRateText = row["SGST_%age"].ToString();
                    var centralTaxRateText = row["IGST_%age"].ToString();

                    if (!string.IsNullOrWhiteSpace(localTaxRateText))
                    {
                        localTaxRates.Add((int)(Convert.ToDouble(localTaxRateText) * 2));
                    }

                    if (!string.IsNullOrWhiteSpace(centralTaxRateText))
                    {
                        // IGST already carries the full rate, so it is only truncated. For
                        // example, IGST 18 gives 18.
                        centralTaxRates.Add((int)(Convert.ToDouble(centralTaxRateText)));
                    }
                }

                foreach (var localTaxRate in localTaxRates)
                {
                    // Zero-rated lines need no tax ledger. The zero rate is checked separately in
                    // ValidateMargGSTR1Settings.
                    if (localTaxRate == 0) continue;

                    if (!TaxRatesMap.ContainsKey(localTaxRate))
                    {
                        InvalidLocalTaxRates.Add(localTaxRate);
                    }
                    else
                    {
                        localTaxNames.Add(TaxRatesMap[localTaxRate]);
                    }
                }

                foreach (var centralTaxRate in centralTaxRates)
                {
                    if (centralTaxRate == 0) continue;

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
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting local and central tax rates. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Stops at the first problem, shows a detailed message, and returns false. Unknown rates
        /// are checked first, then GST ledger rows. Each within-state name needs a row with both
        /// SGST and CGST ledgers, and each outside-state name needs a row with an IGST ledger.
        /// </summary>
        private bool ValidateTaxRates(List<string> localTaxNames, List<string> centralTaxNames, List<int> invalidLocalTaxRates, List<int> invalidCentralTaxRates, MargGSTR1DataSettings margGSTR1Settings)
        {
            try
            {

                if (invalidLocalTaxRates != null && invalidLocalTaxRates.Any())
                {
                    var message = $"Do not find local tax rate name details for rates: {string.Join(",", invalidLocalTaxRates.ToArray())}";
                    ShowErrorMessage(message,true);
                    return false;
                }

                if (invalidCentralTaxRates != null && invalidCentralTaxRates.Any())
                {
                    var message = $"Do not find central tax rate name details for rates: {string.Join(",", invalidCentralTaxRates.ToArray())}";
                    ShowErrorMessage(message,true);
                    return false;
                }

                foreach (var localTaxName in localTaxNames)
                {
                    MargGstLedgerSettings taxLedgerSetting = null;

                    // In common GST mode, the single first row covers every rate. Its TaxRate was
                    // blanked during save, so it cannot be matched by name.
                    if (rbCommonGstLedger.Checked)
                    {
                        taxLedgerSetting = margGSTR1Settings.MargGstLedgerSettingsList[0];
                    }
                    else if (margGSTR1Settings != null && margGSTR1Settings.MargGstLedgerSettingsList != null && margGSTR1Settings.MargGstLedgerSettingsList.Any())
                    {
                        // In % wise mode, the row is matched by exact tax name. If no row matches,
                        // the else branch below reports the name.
                        taxLedgerSetting = margGSTR1Settings.MargGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName));
                    }

                    if (taxLedgerSetting != null)
                    {
                        if (string.IsNullOrWhiteSpace(taxLedgerSetting.SGST))
                        {
                            var message = $"Kindly provide valid SGST Rates for tax rate: {localTaxName}";
                            ShowErrorMessage(message, true);
                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(taxLedgerSetting.CGST))
                        {
                            var message = $"Kindly provide valid CGST Rates for tax rate: {localTaxName}";
                            ShowErrorMessage(message, true);
                            return false;
                        }
                    }
                    else
                    {
                        var message = $"Kindly provide valid CGST/SGST Rates for tax rate: {localTaxName}";
                        ShowErrorMessage(message, true);
                        return false;
                    }
                }

                foreach (var centralTaxName in centralTaxNames)
                {
                    MargGstLedgerSettings taxLedgerSetting = null;

                    // Same rule as the within-state loop. The common row serves every rate, and %
                    // wise mode matches by name.
                    if (rbCommonGstLedger.Checked)
                    {
                        taxLedgerSetting = margGSTR1Settings.MargGstLedgerSettingsList[0];
                    }
                    else if (margGSTR1Settings != null && margGSTR1Settings.MargGstLedgerSettingsList != null && margGSTR1Settings.MargGstLedgerSettingsList.Any())
                    {
                        taxLedgerSetting = margGSTR1Settings.MargGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName));
                    }

                    if (taxLedgerSetting != null)
                    {
                        if (string.IsNullOrWhiteSpace(taxLedgerSetting.IGST))
                        {
                            var message = $"Kindly provide valid IGST Rates for tax rate: {centralTaxName}";
                            ShowErrorMessage(message, true);
                            return false;
                        }
                    }
                    else
                    {
                        var message = $"Kindly provide valid IGST Rates for tax rate: {centralTaxName}";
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
        /// Adds "Tax - 0%" to both lists for the checks, so a zero-rate row is always required for
        /// both states even when the file has no zero-rate lines. Each name needs a settings row
        /// with that TaxRate and the matching StateName, plus a non-blank voucher type and sales
        /// ledger. On success the zero names are removed again, so the caller's lists hold only
        /// rates found in the file.
        /// </summary>
        private bool ValidateMargGSTR1Settings(List<string> localTaxNames, List<string> centralTaxNames, MargGSTR1DataSettings margGSTR1Settings)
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
                    MargGSTR1Settings taxLedgerSetting = null;

                    if (margGSTR1Settings != null && margGSTR1Settings.MargSettingsList != null && margGSTR1Settings.MargSettingsList.Any())
                    {
                        // Within-state rows match on the exact text "Within State", which is the
                        // text seeded on load.
                        taxLedgerSetting = margGSTR1Settings.MargSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName) && m.StateName.Equals("Within State"));
                    }

                    if (taxLedgerSetting != null)
                    {
                        if (string.IsNullOrWhiteSpace(taxLedgerSetting.VoucherType))
                        {
                            var message = $"Kindly provide valid [Within State -  Voucher Type] name for tax rate: {localTaxName}";
                            ShowErrorMessage(message, true);
                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(taxLedgerSetting.SalesLedger))
                        {
                            var message = $"Kindly provide valid [Within State - Sales Ledger] for tax rate: {localTaxName}";
                            ShowErrorMessage(message, true);
                            return false;
                        }
                    }
                    else
                    {
                        var message = $"Kindly provide valid Within State Tax Rate: {localTaxName}";
                        ShowErrorMessage(message, true);
                        return false;
                    }
                }

                foreach (var centralTaxName in centralTaxNames)
                {
                    MargGSTR1Settings taxLedgerSetting = null;

                    if (margGSTR1Settings != null && margGSTR1Settings.MargSettingsList != null && margGSTR1Settings.MargSettingsList.Any())
                    {
                        // Outside-state rows match on the exact text "Outside State", which is the
                        // text seeded on load.
                        taxLedgerSetting = margGSTR1Settings.MargSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName) && m.StateName.Equals("Outside State"));
                    }

                    if (taxLedgerSetting != null)
                    {
                        if (string.IsNullOrWhiteSpace(taxLedgerSetting.VoucherType))
                        {
                            var message = $"Kindly provide valid [Outside State - Voucher Type] name for tax rate: {centralTaxName}";
                            ShowErrorMessage(message, true);
                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(taxLedgerSetting.SalesLedger))
                        {
                            var message = $"Kindly provide valid [Outside State - Sales Ledger] for tax rate: {centralTaxName}";
                            ShowErrorMessage(message, true);
                            return false;
                        }
                    }
                    else
                    {
                        var message = $"Kindly provide valid Outside State Tax Rate: {centralTaxName}";
                        ShowErrorMessage(message, true);
                        return false;
                    }
                }

                // Reached only after every check passed. On a false return the zero names stay in
                // the lists, but the caller stops at that point.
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
                _logger.Error($"Exception while validating marg settings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }

        }

        /// <summary>
        /// Exceptions from UiHelper are logged and rethrown, and btnNext_Click reports them with
        /// its generic message.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return UiHelper.IsTallyAndPririRaCompanyMatch();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while matching Tally and PririRa Company. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }

        }
        /// <summary>
        /// Order: company check, path check, save, read the file, derive tax names, validate, open
        /// the next form, close this one. Settings are saved before the file is read, so they
        /// persist even when a later check fails. Any exception shows the generic message and keeps
        /// this form open.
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

                if(string.IsNullOrWhiteSpace(txtGSTR1CreditNotesFile.Text))
                {
                    ShowErrorMessage("Kindly select Marg GSTR1 file.", true);
                    txtGSTR1CreditNotesFile.Focus();
                    return;
                }


                // A false result means a duplicate row was found, and the message for it has
                // already been shown.
                if (SaveMargGSTR1Settings())
                {
                    // Holds the same list objects that the grids are bound to, and the next form
                    // receives these same objects.
                    MargGSTR1DataSettings margGSTR1Settings = new MargGSTR1DataSettings()
                    {
                        MargSettingsList = MargGSTR1SettingsList,
                        MargGstLedgerSettingsList = MargGstLedgerSettingsList,
                        MargFileName = txtGSTR1CreditNotesFile.Text,
                    };

                    // Requires SaveMargGSTR1Settings to have run, since it refreshed both lists
                    // from the grids.
                    var result = ReadMargGstr1File(margGSTR1Settings);

                    List<string> localTaxNames = new List<string>();
                    List<string> centralTaxNames = new List<string>();
                    List<int> invalidLocalTaxRates = new List<int>();
                    List<int> invalidCentralTaxRates = new List<int>();

                    SetLocalAndCentralTaxNames(result, localTaxNames, centralTaxNames, invalidLocalTaxRates, invalidCentralTaxRates);

                    // The && keeps the second check, which edits the name lists, from running once
                    // the first one fails.
                    if (ValidateTaxRates(localTaxNames, centralTaxNames, invalidLocalTaxRates, invalidCentralTaxRates, margGSTR1Settings)
                        && ValidateMargGSTR1Settings(localTaxNames, centralTaxNames, margGSTR1Settings))
                    {
                        // The choice comes from the first row's flag, which the save step set from
                        // rbYesAccountingWithInventory.
                        if (IsAccountingWithInventory(margGSTR1Settings))
                        {
                            // The field-mapping form is opened modeless, and this form closes
                            // right after opening it.
                            MargGstr1CreditNotesFieldMappingWithInventoryForm form = new JaldeTix.ECommerce.Marg.GSTR1.MargGstr1CreditNotesFieldMappingWithInventoryForm(FileUtility, UiHelper, EntityMetadata, margGSTR1Settings, result);
                            form.Show();
                        }
                        else
                        {
                            MargGstr1CreditNotesFieldMappingForm form = new JaldeTix.ECommerce.Marg.GSTR1.MargGstr1CreditNotesFieldMappingForm(FileUtility, UiHelper, EntityMetadata, margGSTR1Settings, result);
                            form.Show();
                        }

                        Close();
                    }
                }

            }
            catch (Exception ex)
            {
                string message = $"Exception while handling next button click event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message,false);
            }
        }

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Reads both grids back into the lists, checks for duplicates, adds the form-wide values
        /// to every row, and stores everything for the company. Returns false after showing a
        /// message when a duplicate is found. The stored settings are deleted and then re-added, so
        /// what is saved always replaces the old rows rather than merging with them.
        /// </summary>
        private bool SaveMargGSTR1Settings()
        {
            try
            {
                MargGstLedgerSettingsList = ReadMargGstLedgerSettings();

                // Only non-blank tax names count. Two GST ledger rows with the same name fail,
                // while any number of blank rows pass.
                HashSet<string> mappedGstLedgerTaxRateName = new HashSet<string>();
                foreach (var record in MargGstLedgerSettingsList)
                {
                    if (!string.IsNullOrWhiteSpace(record.TaxRate))
                    {
                        if (!mappedGstLedgerTaxRateName.Contains(record.TaxRate))
                        {
                            mappedGstLedgerTaxRateName.Add(record.TaxRate);
                            continue;
                        }
                        else
                        {
                            ShowErrorMessage($"{record.TaxRate}:Tax Rate is duplicate. Kindly correct it.",true);
                            return false;
                        }

                    }

                }

                RecordsList records = dgSettingLayout.View.Records;
                if (records != null)
                {
                    // The list is emptied and refilled from the grid's records in view order, so
                    // MargGSTR1SettingsList keeps the same list object.
                    MargGSTR1SettingsList.Clear();
                    foreach (Syncfusion.Data.RecordEntry record in records)
                    {
                        MargGSTR1Settings recordData = record.Data as MargGSTR1Settings;
                        recordData.IsCommonCustomer = rbYesCommonCustomers.Checked;
                        recordData.IsAccountingWithInventory = rbYesAccountingWithInventory.Checked;
                        recordData.IsCommonSalesLedger = rbCommonSalesLedger.Checked;
                        recordData.IsCommonGstLedger =  rbCommonGstLedger.Checked;
                        // The expense ledger text is stored on every row. Load reads it back from
                        // the first row.
                        recordData.ShippingExpenseLedgerName = cbExpenseLedgerNames.Text != null ? cbExpenseLedgerNames.Text.ToString() : string.Empty;
                        // In common mode, the selected combo value overwrites every row's ledger.
                        // In % wise mode, or with nothing selected, each row keeps the ledger
                        // edited in the grid.
                        if (rbCommonSalesLedger.Checked && cbSalesLedgerNames.SelectedValue != null)
                        {
                            recordData.SalesLedger = cbSalesLedgerNames.SelectedValue.ToString();
                        }
                        
                        MargGSTR1SettingsList.Add(recordData);
                        
                    }

                    // The key is state and tax name joined by "_". For example, two rows with
                    // "Within State" and the same tax name T both give "Within State_T", and the
                    // second fails. Rows with a blank state or rate are not checked.
                    HashSet<string> mappedTaxNameWithStateName= new HashSet<string>();
                    foreach(var record in MargGSTR1SettingsList)
                    {
                        if(!string.IsNullOrWhiteSpace(record.StateName) && !string.IsNullOrWhiteSpace(record.TaxRate))
                        {
                            if(!mappedTaxNameWithStateName.Contains(record.StateName+"_"+record.TaxRate))
                            {
                                mappedTaxNameWithStateName.Add(record.StateName + "_" + record.TaxRate);
                                continue;
                            }
                            else
                            {
                                ShowErrorMessage($"{record.StateName}-{record.TaxRate}:State Name and Tax Rate combination is duplicate. Kindly correct it.", true);
                                return false;
                            }
                      
                        }

                    }
                }

                // In common mode, the single row applies to all rates, so its tax name is cleared
                // after the duplicate check. ValidateTaxRates then reads this row by index 0.
                if(rbCommonGstLedger.Checked)
                {
                    foreach (var record in MargGstLedgerSettingsList)
                    {
                        record.TaxRate= string.Empty;
                    }
                }


                IUIHelper uiHelper = new UIHelper();
                uiHelper.DeleteMargGSTR1CreditNotesSettings(CompanyId);
                // The current Windows user name is stored with the new rows.
                uiHelper.AddMargGSTR1CreditNotesSetting(CompanyId, MargGSTR1SettingsList, MargGstLedgerSettingsList, Environment.UserName);
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while saving marg setting. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
}

        /// <summary>
        /// Returns false for a null or empty list. Otherwise it reads the flag from the first row,
        /// which save copied onto every row.
        /// </summary>
        private bool IsAccountingWithInventory(MargGSTR1DataSettings margDataSettings)
        {
            try
            {
                if (margDataSettings != null && margDataSettings.MargSettingsList != null && margDataSettings.MargSettingsList.Any() && margDataSettings.MargSettingsList[0].IsAccountingWithInventory)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while checking is accounting with inventory. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }

        }

        /// <summary>
        /// Returns a new list built from the GST grid's records in view order. It is empty when the
        /// view has no records, and the "as" cast gives null for a record whose data is another
        /// type.
        /// </summary>
        private List<MargGstLedgerSettings> ReadMargGstLedgerSettings()
        {
            try
            {
                List<MargGstLedgerSettings> margGstLedgerSettingsList = new List<MargGstLedgerSettings>();
                RecordsList records = dgGstLedgerSetting.View.Records;
                if (records != null)
                {
                    for (var i = 0; i < records.Count; i++)
                    {
                        margGstLedgerSettingsList.Add(records[i].Data as MargGstLedgerSettings);
                    }
                }
                return margGstLedgerSettingsList;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while saving marg setting. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }

        }

        /// <summary>
        /// Shows the CustomerName column only when a common customer is chosen. The handler also
        /// runs when Load sets the radio button.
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
                string message = $"Exception while handling common customer selection changed event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message,false);
            }
        }

        private void btnSelectMargFolder_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog f = new FolderBrowserDialog() { ShowNewFolderButton = true };

                if (f.ShowDialog() == DialogResult.OK)
                {
                    txtGSTR1CreditNotesFile.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                string message = $"Exception while selecting marg  folder. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message,false);
            }
        }

        /// <summary>
        /// Filter index 2, counted from 1, preselects the Excel filter, and "*.xls*" matches both
        /// .xls and .xlsx. Cancelling the dialog leaves the current path unchanged.
        /// </summary>
        private void btnSelectMargFile_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog f = new OpenFileDialog
                {
                    Title = "Browse Marg  File",
                    CheckFileExists = true,
                    CheckPathExists = true,
                    DefaultExt = "csv",
                    Filter = "csv files (*.csv)|*.csv|excel files (*.xls,*.xlsx)|*.xls*",
                    FilterIndex = 2,
                    RestoreDirectory = true,
                    ReadOnlyChecked = true,
                    ShowReadOnly = true
                };
                if (f.ShowDialog() == DialogResult.OK)
                {
                    txtGSTR1CreditNotesFile.Text = f.FileName;
                }
            }
            catch (Exception ex)
            {
                string message = $"Exception while selecting marg file. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message,false);
            }
        }

        /// <summary>
        /// Only the common radio button is wired, and choosing % wise unchecks it, so this one
        /// handler covers both directions.
        /// </summary>
        private void rbCommonSalesLedger_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;

            }
            catch (Exception ex)
            {
                string message = $"Exception while handling common sales ledger check changed event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message,false);
            }
        }

        /// <summary>
        /// Clears the columns first, then adds TaxRate, which takes its choices from
        /// TaxRateSelector, and the SGST, CGST and IGST columns, which take ledger choices from
        /// TaxLedgerSelector. TaxRate is shown only in % wise mode. Saved rows are used when there
        /// are any. The resulting list becomes both MargGstLedgerSettingsList and the grid's
        /// source.
        /// </summary>
        private void PopulateGstLedgerGrid()
        {
            try
            {
                dgGstLedgerSetting.Columns.Clear();

                dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "TaxRate",
                    HeaderText = "Tax Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxRateSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });

                dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "SGST",
                    HeaderText = "SGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });

                dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "CGST",
                    HeaderText = "CGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });

                dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "IGST",
                    HeaderText = "IGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });

                if (dgGstLedgerSetting.Columns != null && dgGstLedgerSetting.Columns["TaxRate"] != null)
                {
                    dgGstLedgerSetting.Columns["TaxRate"].Visible = rbPctWiseGstLedger.Checked;
                }

                dgGstLedgerSetting.AutoSizeColumnsMode = AutoSizeColumnsMode.Fill;

                var settings = GetMargGstLedgerSettings();
                if (settings == null || !settings.Any())
                {
                    // Default rows use the rates without zero. In common mode, the loop stops
                    // after the first row. For example, with four rates, % wise mode seeds four
                    // rows and common mode seeds one.
                    foreach (var taxRate in TaxRatesWithoutZeroMap.Values)
                    {
                        var margGstLedgerSetting = new MargGstLedgerSettings();
                        margGstLedgerSetting.TaxRate = taxRate;
                        settings.Add(margGstLedgerSetting);
                        if (rbCommonGstLedger.Checked)
                        {
                            break;
                        }
                    }
                }

                MargGstLedgerSettingsList = settings;
                dgGstLedgerSetting.DataSource = settings;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating gst ledger grid. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }

        }

        /// <summary>
        /// Reads the company's saved GST ledger rows through a new UIHelper.
        /// </summary>
        private List<MargGstLedgerSettings> GetMargGstLedgerSettings()
        {
            try
            {
                IUIHelper uiHelper = new UIHelper();
                return uiHelper.GetMargGSTR1CreditNotesGstLedgerSettings(CompanyId);

            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting marg gst ledger settings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }

        }

        /// <summary>
        /// Runs on both check and uncheck, because choosing % wise unchecks this button. In common
        /// mode, the current rows are saved and only the first is shown. Switching back rebinds the
        /// saved list, so the hidden rows return. The shown row is the same object as the first
        /// saved element, so edits made to it in common mode are kept.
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
                        InMemoryMargGstLedgerSettings = ReadMargGstLedgerSettings();
                        // With one row or none, the current binding already shows at most one row,
                        // so it is left unchanged.
                        if (InMemoryMargGstLedgerSettings.Count > 1)
                        {
                            dgGstLedgerSetting.DataSource = new List<MargGstLedgerSettings>() { InMemoryMargGstLedgerSettings.First() };
                        }

                    }
                    else
                    {
                        dgGstLedgerSetting.DataSource = InMemoryMargGstLedgerSettings;
                    }
                }
            }
            catch (Exception ex)
            {
                string message = $"Exception while handling common sales ledger check changed event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message,false);
            }
        }

        /// <summary>
        /// Deletion works because the designer sets AllowDeleting on this grid. It removes the
        /// selected records from the bound list.
        /// </summary>
        private void btnDeleteGstLedgerSettings_Click(object sender, EventArgs e)
        {
            try
            {
                dgGstLedgerSetting.DeleteSelectedRecords();
            }
            catch (Exception ex)
            {
                string message = $"Exception while deleting gst ledger setting record. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message,false);
            }
        }

        private void cbSalesLedgerNames_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Rows are left untouched in % wise mode.
                if (!rbCommonSalesLedger.Checked)
                {
                    return;
                }

                // The same ledger name goes to every settings row. The grid is then rebound and
                // refreshed so the new values appear in the cells.
                string selectedItem = cbSalesLedgerNames.SelectedValue.ToString();

                foreach(var settings in MargGSTR1SettingsList)
                {
                    settings.SalesLedger = selectedItem;
                }

                dgSettingLayout.DataSource = MargGSTR1SettingsList;
                dgSettingLayout.Refresh();

            }
            catch (Exception ex)
            {
                string message = $"Exception while handling sales ledger selected index changed. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message,false);
            }
        }

        #endregion
    }
}
