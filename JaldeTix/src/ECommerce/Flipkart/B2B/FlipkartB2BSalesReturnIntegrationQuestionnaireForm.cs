/*
 * Shows a questionnaire window where the user picks a Flipkart B2B sales-return file and sets how
 * its returns map to customers, voucher types and sales and GST ledgers before the field-mapping
 * step. On load it fetches the saved settings, tax-rate maps, credit-note child voucher types and
 * ledger lists. When nothing is saved it seeds default rows, then binds two grids: one row per
 * state and tax rate, and one for GST ledgers. Radio-button handlers show or hide columns, enable
 * the common sales-ledger combo and switch the GST grid between one shared row and per-rate rows.
 * Next saves the settings, reads the file keeping only return rows and collects the tax rates it
 * uses. It then checks that every such rate has ledgers and a voucher type configured, opens the
 * field-mapping form with the data and closes.
 */
#region Using Directives

using BusinessEntity;
using BusinessEntity.ECommerce.Flipkart;
using BusinessEntity.Interface;
using BusinessLayer;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using JaldeTix.Utility;
using ExcelDataUtility;
using Syncfusion.Data;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid.Styles;
using Syncfusion.WinForms.ListView.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.Interface;

#endregion Using Directives

namespace JaldeTix.ECommerce.Flipkart.B2B
{
    public partial class FlipkartB2BSalesReturnIntegrationQuestionnaireForm : Form
    {
        #region Field Declaration

        /// <summary>
        /// Logger named after the declaring type; every catch block in this class writes to it
        /// before rethrowing or showing a message.
        /// </summary>
        private readonly log4net.ILog _logger
                        = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Injected metadata that supplies the company id and the shared ledger dictionary in the
        /// constructor, and is passed on to the field-mapping form.
        /// </summary>
        private IEntityMetadata EntityMetadata;
        /// <summary>
        /// Company whose Flipkart B2B sales-return settings are loaded, deleted and saved; fixed
        /// once in the constructor.
        /// </summary>
        public Guid CompanyId { get; }

        /// <summary>
        /// Ledger lists keyed by category name ("TaxLedger", "SalesLedger" and so on). The
        /// constructor replaces this empty dictionary with the one held by EntityMetadata, so the
        /// keys PopulateRequiredLedgers adds are visible to anything else holding that same
        /// dictionary.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// Rows bound to dgSettingLayout, one per state and tax-rate pair. Load fills it from
        /// storage or with defaults, and SaveFlipkartSettings rebuilds it from the grid view before
        /// persisting.
        /// </summary>
        public List<FlipkartSettings> FlipkartSettingsList { get; set; } = new List<FlipkartSettings>();

        /// <summary>
        /// GST ledger rows currently bound to dgGstLedgerSetting; replaced by PopulateGstLedgerGrid
        /// on load and by SaveFlipkartSettings from the grid before saving.
        /// </summary>
        public List<FlipkartGstLedgerSettings> FlipkartGstLedgerSettingsList = new List<FlipkartGstLedgerSettings>();
        /// <summary>
        /// Holds the full per-rate GST ledger list while the grid shows a single common row, so
        /// switching back to % wise mode can restore all rows.
        /// </summary>
        public List<FlipkartGstLedgerSettings> InMemoryFlipkartGstLedgerSettings = new List<FlipkartGstLedgerSettings>();

        /// <summary>
        /// Rate-to-name map without the zero rate, used to seed default GST ledger rows, since a
        /// zero rate needs no GST ledger.
        /// </summary>
        private Dictionary<decimal, string> TaxRatesWithoutZeroMap = new Dictionary<decimal, string>();
        /// <summary>
        /// Rate-to-name map including zero, used to seed default settings rows and to turn rates
        /// found in the file into tax names.
        /// </summary>
        private Dictionary<decimal, string> TaxRatesMap = new Dictionary<decimal, string>();

        private IFileUtility FileUtility;
        private IUIHelper UiHelper;
        /// <summary>
        /// Credit-note child voucher type names; filled once on load and used to choose a default
        /// voucher type.
        /// </summary>
        private List<string> creditNotesChildVoucherTypes = new List<string>();

        #endregion Field Declaration

        #region Constructor

        /// <summary>
        /// Takes the services it needs from the caller and keeps them for the next form. CompanyId
        /// and ledgersMap are read from the metadata before InitializeComponent, so both are ready
        /// when the designer-wired Load handler runs.
        /// </summary>
        public FlipkartB2BSalesReturnIntegrationQuestionnaireForm(IFileUtility fileUtility,
                                                        IUIHelper uiHelper,
                                                        IEntityMetadata entityMetadata)
        {
            EntityMetadata = entityMetadata;
            FileUtility = fileUtility;
            UiHelper = uiHelper;
            CompanyId = EntityMetadata.Company.Guid;
            ledgersMap = EntityMetadata.Ledgers;

            InitializeComponent();
        }

        #endregion Constructor

        #region Utility Methods

        /// <summary>
        /// Shows an error dialog. When showDetailException is true the caller's text is shown;
        /// otherwise a fixed generic text is shown. Validation failures pass true so the user sees
        /// what to correct, while the catch blocks of the event handlers pass false and the
        /// detailed text goes only to the log.
        /// </summary>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                if (showDetailException)
                {
                    MessageBox.Show($"{message}", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show($"There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception exc)
            {
                // A failure while showing the dialog is logged and rethrown, so it reaches the
                // caller's catch.
                _logger.Error($"Exception while showing error message dialog. Exception: { ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// Loads both rate maps from GstRateUtility. Load must call this before seeding default
        /// rows or building the GST grid, because both loops read these maps.
        /// </summary>
        private void SetTaxRatesMap()
        {
            try
            {
                TaxRatesWithoutZeroMap = new GstRateUtility().GetTaxWithoutZeroRatesMap();
                TaxRatesMap = new GstRateUtility().GetTaxRatesMap();
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while setting sales types map. Exception: { ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// Fills in only the ledger categories that are missing from the shared dictionary, one
        /// business-layer call per missing key. Categories already present, such as those supplied
        /// through EntityMetadata, are left untouched, so calling this again costs nothing.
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
            catch (Exception exc)
            {
                _logger.Error($"Exception while populating required ledgers. Exception { ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// Binds the common sales-ledger combo to the names of the "SalesLedger" ledgers in
        /// alphabetical order. When that key is absent the combo gets an empty list rather than
        /// null, so binding still succeeds.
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
            catch (Exception exc)
            {
                _logger.Error($"Exception while populating sales ledgers. Exception: { ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// Fetches the credit-note child voucher types only when the list is empty, so a list
        /// filled earlier is reused without another business-layer call.
        /// </summary>
        private void PopulateSalesChildVoucherTypes()
        {
            try
            {
                if (creditNotesChildVoucherTypes == null || creditNotesChildVoucherTypes.Count == 0)
                {
                    IVoucherTypeBL voucherTypeBL = new VoucherTypeBL();
                    creditNotesChildVoucherTypes = voucherTypeBL.GetAllCreditNotesChildVouchers();
                }
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while populating sales child voucher types. Exception { ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        #endregion Utility Methods

        #region Events

        /// <summary>
        /// Load handler wired by the designer. Order matters: saved settings and rate maps first,
        /// then voucher types and ledgers, then the radio buttons. The GST grid is built after the
        /// radios because its TaxRate column visibility and default rows depend on the GST mode.
        /// The settings grid is built last, so it binds the final list and takes the customer
        /// column visibility from the chosen customer option.
        /// </summary>
        private void FlipkartIntegrationQuestionnaireForm_Load(object sender, EventArgs e)
        {
            try
            {
                IUIHelper UiHelper = new UIHelper();
                // A null or empty result from storage means first use for this company; the
                // defaults branch below handles that case.
                FlipkartSettingsList = UiHelper.GetFlipkartB2BSalesReturnSettings(CompanyId);

                SetTaxRatesMap();

                PopulateSalesChildVoucherTypes();
                // Stays empty unless exactly one credit-note child voucher type exists. With two
                // or more the user must choose per row, and ValidateFlipkartSettings rejects any
                // row left blank.
                string defaultVoucherType = string.Empty;

                if (creditNotesChildVoucherTypes != null && creditNotesChildVoucherTypes.Count == 1)
                {
                    // Assigning the default voucher type
                    defaultVoucherType = creditNotesChildVoucherTypes[0];
                }

                // Saved rows whose voucher type is blank get the single default, so a company with
                // one credit-note type needs no manual entry.
                if (FlipkartSettingsList != null && FlipkartSettingsList.Any())
                {
                    foreach (FlipkartSettings flipkartSetting in FlipkartSettingsList)
                    {
                        // Assigning default voucher type to existing records
                        if (string.IsNullOrWhiteSpace(flipkartSetting.VoucherType) 
                            && !string.IsNullOrWhiteSpace(defaultVoucherType))
                        {
                            flipkartSetting.VoucherType = defaultVoucherType;
                        }
                    }
                }

                PopulateRequiredLedgers();
                PopulateSalesLedger();

                // First-use defaults: Yes for common customer and accounting with inventory, %
                // wise for both ledger options, and the combo disabled to match. Two rows are
                // seeded for each rate in TaxRatesMap, "Within State" rows first and then "Outside
                // State" rows, so a map of 5 rates gives 10 rows.
                if (FlipkartSettingsList == null || !FlipkartSettingsList.Any())
                {
                    rbYesCommonCustomers.Checked = true;
                    rbYesAccountingWithInventory.Checked = true;
                    rbPctWiseSalesLedger.Checked = true;
                    rbPctWiseGstLedger.Checked = true;
                    cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;

                    foreach (string taxRate in TaxRatesMap.Values)
                    {
                        FlipkartSettings flipkartSettings = new FlipkartSettings();
                        flipkartSettings.TaxRate = taxRate;
                        flipkartSettings.StateName = "Within State";
                        flipkartSettings.VoucherType = defaultVoucherType;
                        FlipkartSettingsList.Add(flipkartSettings);
                    }

                    foreach (string taxRate in TaxRatesMap.Values)
                    {
                        FlipkartSettings flipkartSettings = new FlipkartSettings();
                        flipkartSettings.TaxRate = taxRate;
                        flipkartSettings.StateName = "Outside State";
                        flipkartSettings.VoucherType = defaultVoucherType;
                        FlipkartSettingsList.Add(flipkartSettings);
                    }
                }
                else
                {
                    // Saved mode flags are read from the first row only; SaveFlipkartSettings
                    // writes the same flags to every row, so the first row stands for all.
                    rbYesCommonCustomers.Checked = FlipkartSettingsList[0].IsCommonCustomer;
                    rbYesAccountingWithInventory.Checked = FlipkartSettingsList[0].IsAccountingWithInventory;
                    // Setting a radio button to false does not check its partner, so each No
                    // button is set explicitly; without this, a saved false would leave the pair
                    // with nothing selected.
                    rbNoCommonCustomers.Checked = !rbYesCommonCustomers.Checked;
                    rbNoAccountingWithInventory.Checked = !rbYesAccountingWithInventory.Checked;
                    rbCommonSalesLedger.Checked = FlipkartSettingsList[0].IsCommonSalesLedger;
                    rbPctWiseSalesLedger.Checked = !FlipkartSettingsList[0].IsCommonSalesLedger;
                    rbCommonGstLedger.Checked = FlipkartSettingsList[0].IsCommonGstLedger;
                    rbPctWiseGstLedger.Checked = !FlipkartSettingsList[0].IsCommonGstLedger;
                    cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;

                    // The combo text is only restored when a sales ledger was saved, so a blank
                    // value does not replace the combo's current text.
                    if (!string.IsNullOrWhiteSpace(FlipkartSettingsList[0].SalesLedger))
                    {
                        cbSalesLedgerNames.Text = FlipkartSettingsList[0].SalesLedger;
                    }
                }

                // The GST grid binds a list it loads or builds itself, and the same reference is
                // kept as the in-memory copy. rbCommonGstLedger_CheckedChanged restores it when
                // the user switches back to % wise mode.
                PopulateGstLedgerGrid();
                InMemoryFlipkartGstLedgerSettings = FlipkartGstLedgerSettingsList;

                PopulateFlipkartSettings();
            }
            catch (Exception exc)
            {
                // Any load failure is logged in detail, the user sees the generic message, and the
                // form closes instead of staying half built.
                string message = $"Exception while loading the flipkart integration questionnaire Form. Exception: { ExceptionUtility.GetExceptionDetail(exc)}";
                _logger.Error(message);
                ShowErrorMessage(message);
                Close();
            }
        }

        /// <summary>
        /// Adds the five columns of the settings grid and binds FlipkartSettingsList. The designer
        /// turns off AutoGenerateColumns, so only these columns show. Dropdown options come from
        /// the selector objects, and DropDown style lets the user type as well as pick.
        /// </summary>
        private void PopulateFlipkartSettings()
        {
            try
            {
                dgSettingLayout.Columns.Add(new GridComboBoxColumn()
                                            {
                                                MappingName = nameof(FlipkartSettings.StateName),
                                                HeaderText = "States",
                                                ValueMember = nameof(FlipkartSettings.StateName),
                                                DisplayMember = nameof(FlipkartSettings.StateName),
                                                IDataSourceSelector = new StateSelector(),
                                                DropDownStyle = DropDownStyle.DropDown,
                                                AutoCompleteMode = AutoCompleteMode.SuggestAppend
                                            });

                dgSettingLayout.Columns.Add(new GridComboBoxColumn()
                                            {
                                                MappingName = nameof(FlipkartSettings.TaxRate),
                                                HeaderText = "Tax Rate",
                                                ValueMember = nameof(Ledger.Name),
                                                DisplayMember = nameof(Ledger.Name),
                                                IDataSourceSelector = new TaxWithZeroRateSelector(),
                                                DropDownStyle = DropDownStyle.DropDown,
                                                AutoCompleteMode = AutoCompleteMode.SuggestAppend
                                            });

                dgSettingLayout.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = nameof(FlipkartSettings.VoucherType),
                    HeaderText = "Voucher Type",
                    ValueMember = nameof(FlipkartSettings.VoucherType),
                    DisplayMember = nameof(FlipkartSettings.VoucherType),
                    IDataSourceSelector = new CreditNotesVoucherTypeSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                dgSettingLayout.Columns.Add(new GridTextColumn()
                {
                    MappingName = nameof(FlipkartSettings.CustomerName),
                    HeaderText = "CustomerName"
                });

                dgSettingLayout.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = nameof(FlipkartSettings.SalesLedger),
                    HeaderText = "Sales Ledger",
                    ValueMember = nameof(Ledger.Name),
                    DisplayMember = nameof(Ledger.Name),
                    IDataSourceSelector = new SalesLedgerSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                // Applies the customer column visibility here because the radio handler ran during
                // Load before this column existed.
                if (dgSettingLayout.Columns != null && dgSettingLayout.Columns[nameof(FlipkartSettings.CustomerName)] != null)
                {
                    dgSettingLayout.Columns[nameof(FlipkartSettings.CustomerName)].Visible = rbYesCommonCustomers.Checked;
                }

                dgSettingLayout.AutoSizeColumnsMode = AutoSizeColumnsMode.Fill;
                // The grid binds the list object itself, so cell edits change these
                // FlipkartSettings objects in place; SaveFlipkartSettings reads them back through
                // the view.
                dgSettingLayout.DataSource = FlipkartSettingsList;
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while populating flipkart settings. Exception: { ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception exc)
            {
                string message = $"Exception while closing the form. Exception: { ExceptionUtility.GetExceptionDetail(exc)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Loads the chosen file into a DataTable and keeps only rows whose "Event Type" is
        /// "Return". Excel files are read from the sheet named "Sales Report", and CSV files
        /// through CsvDataHelper. The extension check ignores case, so ".Xlsx" and ".CSV" both
        /// match.
        /// </summary>
        private DataTable ReadFlipkartB2BSalesReturnFile(FlipkartDataSettings flipkartDataSettings)
        {
            try
            {
                string extension = Path.GetExtension(flipkartDataSettings.FlipkartFileName);

                // A blank extension is only logged here; the switch below then decides whether any
                // reader applies.
                if (string.IsNullOrWhiteSpace(extension))
                {
                    _logger.Info($"File has invalid extension.");
                }

                DataTable dataTable = null;

                switch (extension.ToUpper())
                {
                    case ".XLS":
                    case ".XLSX":
                        dataTable = new ExcelDataHelper().ReadExcelData(flipkartDataSettings.FlipkartFileName, true).Tables["Sales Report"];
                        break;

                    case ".CSV":
                        dataTable = new CsvDataHelper().ReadExcelData(flipkartDataSettings.FlipkartFileName);
                        break;
                }

                // Rows to drop are collected first and removed in a second loop, because removing
                // rows while enumerating dataTable.Rows would throw.
                List<DataRow> dataRowsToRemove = new List<DataRow>();
                foreach (DataRow datarow in dataTable.Rows)
                {
                    // The cell object is compared to the string "Return" with string equality, so
                    // the match is exact and case-sensitive; any other event type or a non-string
                    // cell value marks the row for removal.
                    if (!"Return".Equals(datarow["Event Type"]))
                    {
                        dataRowsToRemove.Add(datarow);
                    }
                }

                foreach (DataRow datarow in dataRowsToRemove)
                {
                    dataTable.Rows.Remove(datarow);
                }

                return dataTable;
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while getting datatable for flipkart file. Exception: { ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// Scans every return row and sorts its tax rates into names for local supply (SGST plus
        /// CGST) and central supply (IGST). Names go into the caller's lists; rates with no entry
        /// in TaxRatesMap go into the invalid lists. Zero rates are skipped entirely, and each
        /// distinct rate is handled once because the rates are gathered in hash sets first.
        /// </summary>
        private void SetLocalAndCentralTaxNames(DataTable flipkartDataTable,
                                                List<string> localTaxNames,
                                                List<string> centralTaxNames,
                                                List<int> InvalidLocalTaxRates,
                                                List<int> invalidCentralTaxRates)
        {
            try
            {
                HashSet<int> localTaxRates = new HashSet<int>();
                HashSet<int> centralTaxRates = new HashSet<int>();
                foreach (DataRow datarow in flipkartDataTable.Rows)
                {
                    // A blank rate cell means that tax does not apply to the row, so it adds
                    // nothing to either set.
                    string sgstRate = datarow["SGST Rate (or UTGST as applicable)"].ToString();
                    string igstRate = datarow["Igst Rate"].ToString();

                    if (!string.IsNullOrWhiteSpace(sgstRate))
                    {
                        // The file gives the SGST half of the local rate, so it is doubled to get
                        // the full GST rate before lookup. For example, SGST 9 gives 18 and SGST
                        // 2.5 gives 5. The cast truncates, so SGST 2.75 gives 5.5 and then 5.
                        localTaxRates.Add((int)(Convert.ToDouble(sgstRate) * 2));
                    }

                    if (!string.IsNullOrWhiteSpace(igstRate))
                    {
                        // IGST already carries the full rate, so it is used as is after truncation
                        // to int; "18" gives 18.
                        centralTaxRates.Add((int)Convert.ToDouble(igstRate));
                    }
                }

                foreach (int localTaxRate in localTaxRates)
                {
                    if (localTaxRate != 0)
                    {
                        // The int rate widens to decimal for the lookup in the decimal-keyed map.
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
            catch (Exception exc)
            {
                _logger.Error($"Exception while setting local and central tax rates. Exception: { ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// Checks that every tax rate found in the file can be posted. Unknown rates fail first,
        /// local rates before central ones. Then each local name needs a GST ledger row with both
        /// SGST and CGST filled, and each central name needs a row with IGST filled. The first
        /// problem shows a specific message and returns false.
        /// </summary>
        private bool ValidateTaxRates(List<string> localTaxNames,
                                    List<string> centralTaxNames,
                                    List<int> invalidLocalTaxRates,
                                    List<int> invalidCentralTaxRates,
                                    FlipkartDataSettings flipkartGSTR1Settings)

        {
            try
            {
                if (invalidLocalTaxRates != null && invalidLocalTaxRates.Any())
                {
                    // Lists every unknown rate at once, for example "12,28", so the user can fix
                    // them all together.
                    string message = $"Do not find local tax rate name details for rates: " + string.Join(",", invalidLocalTaxRates.ToArray());
                    ShowErrorMessage(message, true);
                    return false;
                }

                if (invalidCentralTaxRates != null && invalidCentralTaxRates.Any())
                {
                    string message = $"Do not find central tax rate name details for rates: " + string.Join(",", invalidCentralTaxRates.ToArray());
                    ShowErrorMessage(message, true);
                    return false;
                }

                foreach (string localTaxName in localTaxNames)
                {
                    FlipkartGstLedgerSettings flipkartGstLedgerSetting = null;

                    // In common GST mode the first ledger row serves every rate, because
                    // SaveFlipkartSettings clears the TaxRate of every GST row in that mode and no
                    // per-name match could succeed.
                    if (rbCommonGstLedger.Checked)
                    {
                        flipkartGstLedgerSetting = flipkartGSTR1Settings.FlipkartGstLedgerSettingsList[0];
                    }
                    else if (flipkartGSTR1Settings != null &&
                             flipkartGSTR1Settings.FlipkartGstLedgerSettingsList != null &&
                            flipkartGSTR1Settings.FlipkartGstLedgerSettingsList.Any())
                    {
                        // In % wise mode the row is found by exact tax-name match; a name with no
                        // row falls through to the missing-row message below.
                        flipkartGstLedgerSetting = flipkartGSTR1Settings.FlipkartGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName));
                    }

                    if (flipkartGstLedgerSetting != null)
                    {
                        if (string.IsNullOrWhiteSpace(flipkartGstLedgerSetting.SGST))
                        {
                            string message = $"Kindly provide valid SGST Rates for tax rate: " + localTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(flipkartGstLedgerSetting.CGST))
                        {
                            string message = $"Kindly provide valid CGST Rates for tax rate: " + localTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }
                    }
                    else
                    {
                        string message = $"Kindly provide valid CGST/SGST Rates for tax rate: " + localTaxName;
                        ShowErrorMessage(message, true);
                        return false;
                    }
                }

                // Central supply needs only the IGST ledger; SGST and CGST of that row are not
                // checked here.
                foreach (string centralTaxName in centralTaxNames)
                {
                    FlipkartGstLedgerSettings flipkartGstLedgerSetting = null;

                    if (rbCommonGstLedger.Checked)
                    {
                        flipkartGstLedgerSetting = flipkartGSTR1Settings.FlipkartGstLedgerSettingsList[0];
                    }
                    else if (flipkartGSTR1Settings != null &&
                            flipkartGSTR1Settings.FlipkartGstLedgerSettingsList != null &&
                            flipkartGSTR1Settings.FlipkartGstLedgerSettingsList.Any())
                    {
                        flipkartGstLedgerSetting = flipkartGSTR1Settings.FlipkartGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName));
                    }

                    if (flipkartGstLedgerSetting != null)
                    {
                        if (string.IsNullOrWhiteSpace(flipkartGstLedgerSetting.IGST))
                        {
                            string message = $"Kindly provide valid IGST Rates for tax rate: " + centralTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }
                    }
                    else
                    {
                        string message = $"Kindly provide valid IGST Rates for tax rate: " + centralTaxName;
                        ShowErrorMessage(message, true);
                        return false;
                    }
                }

                return true;
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while validating tax rates. Exception: { ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// Checks that every tax name in use has a settings row for the matching state, "Within
        /// State" for local names and "Outside State" for central names, with both voucher type and
        /// sales ledger filled. The zero-rate name is added to both lists for the check, so
        /// zero-rate rows for both states are always required even when the file has no zero-rate
        /// returns.
        /// </summary>
        private bool ValidateFlipkartSettings(List<string> localTaxNames,
                                            List<string> centralTaxNames,
                                            FlipkartDataSettings flipkartGSTR1Settings)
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
                    FlipkartSettings flipkartSetting = null;

                    if (flipkartGSTR1Settings != null &&
                        flipkartGSTR1Settings.FlipkartSettingsList != null &&
                        flipkartGSTR1Settings.FlipkartSettingsList.Any())
                    {
                        // The state strings must match exactly those seeded on load ("Within
                        // State" and "Outside State"); a row with any other state text is not
                        // matched.
                        flipkartSetting = flipkartGSTR1Settings.FlipkartSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName) && m.StateName.Equals("Within State"));
                    }

                    if (flipkartSetting != null)
                    {
                        if (string.IsNullOrWhiteSpace(flipkartSetting.VoucherType))
                        {
                            string message = $"Kindly provide valid [Within State -  Voucher Type] name for tax rate: " + localTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(flipkartSetting.SalesLedger))
                        {
                            string message = $"Kindly provide valid [Within State - Sales Ledger] for tax rate: " + localTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }
                    }
                    else
                    {
                        string message = $"Kindly provide valid Within State Tax Rate: " + localTaxName;
                        ShowErrorMessage(message, true);
                        return false;
                    }
                }

                foreach (string centralTaxName in centralTaxNames)
                {
                    FlipkartSettings flipkartSetting = null;

                    if (flipkartGSTR1Settings != null &&
                        flipkartGSTR1Settings.FlipkartSettingsList != null &&
                        flipkartGSTR1Settings.FlipkartSettingsList.Any())
                    {
                        flipkartSetting = flipkartGSTR1Settings.FlipkartSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName) && m.StateName.Equals("Outside State"));
                    }

                    if (flipkartSetting != null)
                    {
                        if (string.IsNullOrWhiteSpace(flipkartSetting.VoucherType))
                        {
                            string message = $"Kindly provide valid [Outside State - Voucher Type] name for tax rate: " + centralTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(flipkartSetting.SalesLedger))
                        {
                            string message = $"Kindly provide valid [Outside State - Sales Ledger] for tax rate: " + centralTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }
                    }
                    else
                    {
                        string message = $"Kindly provide valid Outside State Tax Rate: " + centralTaxName;
                        ShowErrorMessage(message, true);
                        return false;
                    }
                }

                // On success the zero-rate name is removed again, so the caller's lists hold only
                // the tax names found in the file.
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
            catch (Exception exc)
            {
                _logger.Error($"Exception while validating flipkart settings. Exception: { ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// Asks the injected UI helper whether the company open in Tally matches the one loaded in
        /// PririRa; btnNext_Click refuses to continue when they differ.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return this.UiHelper.IsTallyAndPririRaCompanyMatch();
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while matching Tally and PririRa Company. Exception: { ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// Next runs in a fixed order: company match, then file path, then save, then read the
        /// file, gather rates and validate. The save runs before the file is read, so the grid
        /// choices are stored even if validation later fails. Only when both validations pass does
        /// it open the field-mapping form with the settings and the filtered table and close this
        /// form.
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

                if (string.IsNullOrWhiteSpace(txtFlipkartB2BSalesReturnFile.Text))
                {
                    ShowErrorMessage("Kindly select Flipkart B2B Sales Return File", true);
                    txtFlipkartB2BSalesReturnFile.Focus();
                    return;
                }

                if (SaveFlipkartSettings())
                {
                    // Bundles the lists just rebuilt by SaveFlipkartSettings with the file path;
                    // the same object feeds reading, both validations and the next form.
                    FlipkartDataSettings flipkartDataSettings = new FlipkartDataSettings()
                                                                {
                                                                    FlipkartSettingsList = FlipkartSettingsList,
                                                                    FlipkartGstLedgerSettingsList = FlipkartGstLedgerSettingsList,
                                                                    FlipkartFileName = txtFlipkartB2BSalesReturnFile.Text
                                                                };

                    DataTable flipkartDataTable = ReadFlipkartB2BSalesReturnFile(flipkartDataSettings);

                    List<string> localTaxNames = new List<string>();
                    List<string> centralTaxNames = new List<string>();
                    // Filled by SetLocalAndCentralTaxNames through the arguments; empty lists mean
                    // every rate was found or no rates were present.
                    List<int> InvalidLocalTaxRates = new List<int>();
                    List<int> invalidCentralTaxRates = new List<int>();
                    SetLocalAndCentralTaxNames(flipkartDataTable, localTaxNames, centralTaxNames, InvalidLocalTaxRates, invalidCentralTaxRates);

                    // The && means ValidateFlipkartSettings runs only after the GST ledger check
                    // passes, so the user sees one problem at a time.
                    if (ValidateTaxRates(localTaxNames, centralTaxNames, InvalidLocalTaxRates, invalidCentralTaxRates, flipkartDataSettings)
                        && ValidateFlipkartSettings(localTaxNames, centralTaxNames, flipkartDataSettings))
                    {
                        // Depends on the flag SaveFlipkartSettings just wrote from the inventory
                        // radio button onto every row.
                        if (IsAccountingWithInventory(flipkartDataSettings))
                        {
                            FlipkartB2BSalesReturnFieldMappingWithInventoryForm flipkartIntegrationFieldMappingWithInventoryForm = new FlipkartB2BSalesReturnFieldMappingWithInventoryForm(FileUtility, UiHelper, EntityMetadata, flipkartDataSettings, flipkartDataTable);
                            flipkartIntegrationFieldMappingWithInventoryForm.Show();
                        }
                        else
                        {
                            FlipkartB2BSalesReturnFieldMappingWithInventoryForm FlipkartB2BSalesReturnFieldMappingWithInventoryForm = new FlipkartB2BSalesReturnFieldMappingWithInventoryForm(FileUtility, UiHelper, EntityMetadata, flipkartDataSettings, flipkartDataTable);
                            FlipkartB2BSalesReturnFieldMappingWithInventoryForm.Show();
                        }

                        // This window closes only after the next form is shown; on any validation
                        // failure it stays open for corrections.
                        this.Close();
                    }
                }
            }
            catch (Exception exc)
            {
                string message = $"Exception while handling next button click event. Exception: { ExceptionUtility.GetExceptionDetail(exc)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show($"{message}", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Reads both grids, rejects duplicates, stamps the current radio choices onto every
        /// settings row, then replaces this company's stored settings with a delete followed by an
        /// add. It returns false after showing a message on the first duplicate; storage errors are
        /// logged and rethrown to btnNext_Click.
        /// </summary>
        private bool SaveFlipkartSettings()
        {
            try
            {
                FlipkartGstLedgerSettingsList = ReadFlipkartGstLedgerSettings();
                HashSet<string> TaxRatesInGstLedgerSetting = new HashSet<string>();
                // Blank tax rates are skipped, so in common GST mode, or for a new empty row,
                // several rows with no rate never count as duplicates. Two rows both naming the
                // same rate do.
                foreach (FlipkartGstLedgerSettings flipkartGstLedgerSettings in FlipkartGstLedgerSettingsList)
                {
                    if (!string.IsNullOrWhiteSpace(flipkartGstLedgerSettings.TaxRate))
                    {
                        if (!TaxRatesInGstLedgerSetting.Contains(flipkartGstLedgerSettings.TaxRate))
                        {
                            TaxRatesInGstLedgerSetting.Add(flipkartGstLedgerSettings.TaxRate);
                        }
                        else
                        {
                            ShowErrorMessage($"{flipkartGstLedgerSettings.TaxRate}:Tax Rate is duplicate. Kindly correct it.", true);
                            return false;
                        }
                    }
                }

                RecordsList records = dgSettingLayout.View.Records;
                if (records != null)
                {
                    // The list is rebuilt from the grid view's records in view order, so rows
                    // added through the add-new row are included.
                    FlipkartSettingsList.Clear();

                    foreach (RecordEntry record in records)
                    {
                        // The mode flags are written to every row, not just the first, so any row
                        // read back on load or by IsAccountingWithInventory carries them.
                        FlipkartSettings flipkartSettings = record.Data as FlipkartSettings;
                        flipkartSettings.IsCommonCustomer = rbYesCommonCustomers.Checked;
                        flipkartSettings.IsAccountingWithInventory = rbYesAccountingWithInventory.Checked;
                        flipkartSettings.IsCommonSalesLedger = rbCommonSalesLedger.Checked;
                        flipkartSettings.IsCommonGstLedger = rbCommonGstLedger.Checked;
                        // In common sales-ledger mode the combo's selected value is written to
                        // every row.
                        if (rbCommonSalesLedger.Checked && cbSalesLedgerNames.SelectedValue != null)
                        {
                            flipkartSettings.SalesLedger = cbSalesLedgerNames.SelectedValue.ToString();
                        }
                        FlipkartSettingsList.Add(flipkartSettings);
                    }

                    // The key joins state and rate with an underscore, such as "Within State_"
                    // followed by the rate name. A second row with the same pair stops the save,
                    // while rows missing either value are not checked.
                    HashSet<string> stateAndTaxRates = new HashSet<string>();

                    foreach (FlipkartSettings flipkartSetting in FlipkartSettingsList)
                    {
                        if (!string.IsNullOrWhiteSpace(flipkartSetting.StateName) && !string.IsNullOrWhiteSpace(flipkartSetting.TaxRate))
                        {
                            if (!stateAndTaxRates.Contains(flipkartSetting.StateName + "_" + flipkartSetting.TaxRate))
                            {
                                stateAndTaxRates.Add(flipkartSetting.StateName + "_" + flipkartSetting.TaxRate);
                            }
                            else
                            {
                                ShowErrorMessage($"{flipkartSetting.StateName + "-" + flipkartSetting.TaxRate}:State Name and Tax Rate combination is duplicate. Kindly correct it.", true);
                                return false;
                            }
                        }
                    }
                }

                // In common GST mode one row applies to all rates, so every GST row's TaxRate is
                // blanked before saving.
                if (rbCommonGstLedger.Checked)
                {
                    foreach (FlipkartGstLedgerSettings flipkartGstLedgerSettings in FlipkartGstLedgerSettingsList)
                    {
                        flipkartGstLedgerSettings.TaxRate = string.Empty;
                    }
                }

                IUIHelper uiHelper = new UIHelper();
                // Existing settings are deleted before the new set is added, so stored data always
                // matches the grids and no stale rows remain; Environment.UserName is stored with
                // them.
                uiHelper.DeleteFlipkartB2BSalesReturnSettings(CompanyId);
                uiHelper.AddFlipkartB2BSalesReturnSetting(CompanyId, FlipkartSettingsList, FlipkartGstLedgerSettingsList, Environment.UserName);
                return true;
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while saving flipkart setting. Exception: { ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// True only when the settings list has rows and the first row's inventory flag is set; a
        /// null or empty list gives false.
        /// </summary>
        private bool IsAccountingWithInventory(FlipkartDataSettings flipkartDataSettings)
        {
            try
            {
                if (flipkartDataSettings != null &&
                    flipkartDataSettings.FlipkartSettingsList != null &&
                    flipkartDataSettings.FlipkartSettingsList.Any())
                {
                    if (flipkartDataSettings.FlipkartSettingsList[0].IsAccountingWithInventory)
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while checking is accounting with inventory. Exception: { ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// Copies the data objects behind the GST grid's current view records into a new list. The
        /// objects are the same ones the grid edits, so later changes to them, such as
        /// SaveFlipkartSettings blanking TaxRate, affect the rows the grid shows.
        /// </summary>
        private List<FlipkartGstLedgerSettings> ReadFlipkartGstLedgerSettings()
        {
            try
            {
                List<FlipkartGstLedgerSettings> flipkartGstLedgerSettings = new List<FlipkartGstLedgerSettings>();

                RecordsList records = dgGstLedgerSetting.View.Records;

                if (records != null)
                {
                    for (int i = 0; i < records.Count; i++)
                    {
                        flipkartGstLedgerSettings.Add(records[i].Data as FlipkartGstLedgerSettings);
                    }
                }
                return flipkartGstLedgerSettings;
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while saving flipkart setting. Exception: { ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// The customer name column is shown only when common customer is Yes. Only the Yes button
        /// is wired, but it fires on both check and uncheck, so choosing No also hides the column.
        /// The guard covers calls made during Load before the column is added.
        /// </summary>
        private void rbYesCommonCustomers_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (dgSettingLayout.Columns != null && dgSettingLayout.Columns[nameof(FlipkartSettings.CustomerName)] != null)
                {
                    dgSettingLayout.Columns[nameof(FlipkartSettings.CustomerName)].Visible = rbYesCommonCustomers.Checked;
                }
            }
            catch (Exception exc)
            {
                string message = $"Exception while handling common customer selection changed event. Exception: { ExceptionUtility.GetExceptionDetail(exc)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void btnSelectFlipkartB2BSalesReturnFolder_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                folderBrowserDialog.ShowNewFolderButton = true;

                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    txtFlipkartB2BSalesReturnFile.Text = string.Empty;
                }
            }
            catch (Exception exc)
            {
                string message = $"Exception while selecting flipkart b2b folder. Exception: { ExceptionUtility.GetExceptionDetail(exc)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Lets the user browse for the sales-return file; the chosen path goes into the text box
        /// that btnNext_Click checks and ReadFlipkartB2BSalesReturnFile reads. Both filters are
        /// offered and FilterIndex 2 opens on the Excel filter.
        /// </summary>
        private void btnSelectFlipkartB2BSalesReturnFile_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog()
                                                {
                                                    Title = "Browse Flipkart B2B File",
                                                    CheckFileExists = true,
                                                    CheckPathExists = true,

                                                    DefaultExt = "csv",
                                                    Filter = "csv files (*.csv)|*.csv|excel files (*.xls,*.xlsx)|*.xls*",

                                                    FilterIndex = 2,
                                                    RestoreDirectory = true,
                                                    ReadOnlyChecked = true,
                                                    ShowReadOnly = true
                                                };

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    this.txtFlipkartB2BSalesReturnFile.Text = openFileDialog.FileName;
                }
            }
            catch (Exception exc)
            {
                string message = $"Exception while selecting flipkart b2b file. Exception: { ExceptionUtility.GetExceptionDetail(exc)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// The combo is usable only in common sales-ledger mode; the handler also runs when the
        /// button is unchecked, so choosing % wise disables it.
        /// </summary>
        private void rbCommonSalesLedger_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;
            }
            catch (Exception exc)
            {
                string message = $"Exception while handling common sales ledger check changed event. Exception: { ExceptionUtility.GetExceptionDetail(exc)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Rebuilds the GST grid columns from scratch and binds the company's saved GST ledger
        /// rows. When nothing is saved, one row is seeded per non-zero rate, or just the first row
        /// in common mode, where the tax rate does not matter. The bound list also becomes
        /// FlipkartGstLedgerSettingsList.
        /// </summary>
        private void PopulateGstLedgerGrid()
        {
            try
            {
                // Clearing first means calling this again does not add duplicate columns.
                dgGstLedgerSetting.Columns.Clear();
                dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = nameof(FlipkartGstLedgerSettings.TaxRate),
                    HeaderText = "Tax Rate",
                    ValueMember = nameof(Ledger.Name),
                    DisplayMember = nameof(Ledger.Name),
                    IDataSourceSelector = new TaxRateSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = nameof(FlipkartGstLedgerSettings.SGST),
                    HeaderText = "SGST",
                    ValueMember = nameof(Ledger.Name),
                    DisplayMember = nameof(Ledger.Name),
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = nameof(FlipkartGstLedgerSettings.CGST),
                    HeaderText = "CGST",
                    ValueMember = nameof(Ledger.Name),
                    DisplayMember = nameof(Ledger.Name),
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = nameof(FlipkartGstLedgerSettings.IGST),
                    HeaderText = "IGST",
                    ValueMember = nameof(Ledger.Name),
                    DisplayMember = nameof(Ledger.Name),
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                // The TaxRate column is shown only in % wise mode, since in common mode one row
                // covers every rate.
                if (dgGstLedgerSetting.Columns != null && dgGstLedgerSetting.Columns[nameof(FlipkartGstLedgerSettings.TaxRate)] != null)
                {
                    dgGstLedgerSetting.Columns[nameof(FlipkartGstLedgerSettings.TaxRate)].Visible = rbPctWiseGstLedger.Checked;
                }

                dgGstLedgerSetting.AutoSizeColumnsMode = AutoSizeColumnsMode.Fill;

                List<FlipkartGstLedgerSettings> flipkartGstLedgerSetting = GetFlipkartGstLedgerSettings();
                if (flipkartGstLedgerSetting == null || !flipkartGstLedgerSetting.Any())
                {
                    foreach (string taxRate in TaxRatesWithoutZeroMap.Values)
                    {
                        FlipkartGstLedgerSettings newFlipkartGstLedgerSettings = new FlipkartGstLedgerSettings();
                        newFlipkartGstLedgerSettings.TaxRate = taxRate;
                        flipkartGstLedgerSetting.Add(newFlipkartGstLedgerSettings);

                        if (rbCommonGstLedger.Checked)
                        {
                            // Only one default row is required
                            break;
                        }
                    }
                }

                FlipkartGstLedgerSettingsList = flipkartGstLedgerSetting;
                dgGstLedgerSetting.DataSource = flipkartGstLedgerSetting;
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while populating gst ledger grid. Exception: { ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// Loads the saved GST ledger rows for CompanyId through a new UIHelper;
        /// PopulateGstLedgerGrid treats an empty result as first use.
        /// </summary>
        private List<FlipkartGstLedgerSettings> GetFlipkartGstLedgerSettings()
        {
            try
            {
                List<FlipkartGstLedgerSettings> flipkartGstLedgerSettings = new List<FlipkartGstLedgerSettings>();
                IUIHelper UiHelper = new UIHelper();
                flipkartGstLedgerSettings = UiHelper.GetFlipkartB2BSalesReturnGstLedgerSettings(CompanyId);
                return flipkartGstLedgerSettings;
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while getting flipkart gst ledger settings. Exception: { ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// Switches the GST grid between modes. Entering common mode stashes all current rows and,
        /// when there are two or more, shows only the first. Leaving it rebinds the stashed list.
        /// The first row is the same object in both lists, so edits made in common mode carry over.
        /// The guard skips everything during Load before the grid columns exist.
        /// </summary>
        private void rbCommonGstLedger_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (dgGstLedgerSetting.Columns != null && dgGstLedgerSetting.Columns[nameof(FlipkartGstLedgerSettings.TaxRate)] != null)
                {
                    dgGstLedgerSetting.Columns[nameof(FlipkartGstLedgerSettings.TaxRate)].Visible = !rbCommonGstLedger.Checked;
                    if (rbCommonGstLedger.Checked)
                    {
                        InMemoryFlipkartGstLedgerSettings = ReadFlipkartGstLedgerSettings();
                        if (InMemoryFlipkartGstLedgerSettings.Count > 1)
                        {
                            // A new one-item list is bound instead of trimming the stash, so the
                            // other rows survive for a later switch back to % wise mode.
                            dgGstLedgerSetting.DataSource = new List<FlipkartGstLedgerSettings>() { InMemoryFlipkartGstLedgerSettings.First() };
                        }
                    }
                    else
                    {
                        dgGstLedgerSetting.DataSource = InMemoryFlipkartGstLedgerSettings;
                    }
                }
            }
            catch (Exception exc)
            {
                string message = $"Exception while handling common sales ledger check changed event. Exception: { ExceptionUtility.GetExceptionDetail(exc)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Removes the selected rows from the GST grid, which the designer allows through
        /// AllowDeleting; ReadFlipkartGstLedgerSettings then sees only the remaining rows.
        /// </summary>
        private void btnDeleteGstLedgerSettings_Click(object sender, EventArgs e)
        {
            try
            {
                dgGstLedgerSetting.DeleteSelectedRecords();
            }
            catch (Exception exc)
            {
                string message = $"Exception while deleting gst ledger setting record. Exception: { ExceptionUtility.GetExceptionDetail(exc)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// In common sales-ledger mode, the chosen ledger name is copied into every settings row
        /// and the grid is rebound and refreshed to show it. When the mode is % wise the handler
        /// returns at once, so per-row choices are left alone.
        /// </summary>
        private void cbSalesLedgerNames_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!rbCommonSalesLedger.Checked)
                {
                    return;
                }
                string salesLedgerName = cbSalesLedgerNames.SelectedValue.ToString();

                foreach (FlipkartSettings flipkartSetting in FlipkartSettingsList)
                {
                    flipkartSetting.SalesLedger = salesLedgerName;
                }

                dgSettingLayout.DataSource = FlipkartSettingsList;
                dgSettingLayout.Refresh();
            }
            catch (Exception exc)
            {
                string message = $"Exception while handling sales ledger selected index changed. Exception: { ExceptionUtility.GetExceptionDetail(exc)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        #endregion Events
    }
}
