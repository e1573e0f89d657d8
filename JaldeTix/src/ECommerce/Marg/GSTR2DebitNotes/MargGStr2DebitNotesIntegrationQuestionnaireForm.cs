/*
 * Collects and saves the settings used to import a Marg GSTR2 debit notes file, then reads that
 * file and hands it to a field mapping form. On Load it reads the company's saved rows through
 * UIHelper and fills the tax-rate maps, the voucher types and the ledger lists. It then either
 * seeds default rows or restores the radio buttons from the first saved row, and builds the two
 * grids: dgGstLedgerSetting, bound to MargGstLedgerSettingsList, and dgSettingLayout, bound to
 * MargGSTR2SettingsList. On Next it checks the company match and the file path, and replaces the
 * stored settings with the grid contents. It then reads the file, gathers the SGST and IGST rates
 * it contains and checks that each rate has ledgers and state rows. If those checks pass it opens
 * either the with-inventory or the plain mapping form and closes itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BusinessEntity;
using BusinessEntity.ECommerce.Marg;
using BusinessEntity.Interface;
using BusinessLayer;
using JaldeTix.ECommerce.Marg.GSTR2;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using JaldeTix.Utility;
using ExcelDataUtility;
using log4net;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.ListView.Enums;
using Utility;
using Utility.Interface;

namespace JaldeTix.ECommerce.Marg.GSTR2DebitNotes
{
    public partial class MargGstr2DebitNotesIntegrationQuestionnaireForm : Form
    {
        /// <summary>
        /// Supplies the company whose Guid becomes CompanyId and the ledger map the form starts
        /// from; it is also passed on to the next form.
        /// </summary>
        private IEntityMetadata EntityMetadata;
        private readonly ILog _logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        private IFileUtility FileUtility;
        private IUIHelper UiHelper;
        private List<string> Columns { get; set; } = new List<string>();
        /// <summary>
        /// Ledger lists keyed by category name: "TaxLedger", "PurchaseAndExpenseLedger",
        /// "PurchaseLedger" and "ExpenseLedgers". The constructor replaces this empty initial
        /// dictionary with EntityMetadata.Ledgers, and PopulateRequiredLedgers fills in only the
        /// categories still missing.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// Rows of dgSettingLayout, one per state name and tax rate, each with its voucher type,
        /// optional supplier name and purchase ledger. The form-wide answers are also stored in
        /// every row, and Load reads them back from the first row.
        /// </summary>
        public List<MargGSTR2Settings> MargGSTR2SettingsList { get; set; } = new List<MargGSTR2Settings>();
        /// <summary>
        /// Rows of dgGstLedgerSetting mapping a tax rate to SGST, CGST and IGST ledger names.
        /// PopulateGstLedgerGrid assigns this field and SaveMargGSTR2Settings reassigns it from the
        /// grid before validation uses it.
        /// </summary>
        public List<MargGstLedgerSettings> MargGstLedgerSettingsList = new List<MargGstLedgerSettings>();
        /// <summary>
        /// Full set of GST ledger rows kept aside while common GST ledger mode shows only one row,
        /// so that switching back to % wise can bind the complete list again.
        /// </summary>
        public List<MargGstLedgerSettings> InMemoryMargGstLedgerSettings = new List<MargGstLedgerSettings>();
        /// <summary>
        /// Tax rates without the zero rate, used only to seed the default rows of the GST ledger
        /// grid.
        /// </summary>
        private Dictionary<decimal, string> TaxRatesWithoutZeroMap = new Dictionary<decimal, string>();
        /// <summary>
        /// Tax names keyed by numeric rate. It seeds the state rows, and SetLocalAndCentralTaxNames
        /// looks up the whole-number rates found in the file here; an int key is widened to decimal
        /// for the lookup.
        /// </summary>
        private Dictionary<decimal, string> TaxRatesMap = new Dictionary<decimal, string>();
        private MargGSTR2DataSettings MargDataSettings { get; set; }
        private DataTable MargDataTable { get; set; }
        public Guid CompanyId { get; }
        private Dictionary<string, string> MargFieldMappingMap;
        /// <summary>
        /// Cache of child voucher type names from GetAllDebitNotesChildVouchers. It is filled once
        /// by PopulatePurchaseChildVoucherTypes and decides whether Load can preset a voucher type.
        /// </summary>
        private List<string> creditNotesChildVoucherTypes = new List<string>();

        /// <summary>
        /// Stores the injected helpers and copies the company Guid and ledger map before
        /// InitializeComponent creates the controls and wires their events. The Load handler, which
        /// runs later, relies on these fields being set.
        /// </summary>
        public MargGstr2DebitNotesIntegrationQuestionnaireForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            EntityMetadata = entityMetadata;
            FileUtility = fileUtility;
            UiHelper = uiHelper;
            CompanyId = EntityMetadata.Company.Guid;
            ledgersMap = EntityMetadata.Ledgers;
            InitializeComponent();
        }

        #region Methods

        /// <summary>
        /// With showDetailException true the caller's message is shown as given; otherwise a fixed
        /// text asking the user to contact support is shown. Callers that pass exception details
        /// without the flag therefore only log those details.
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
            catch (Exception exc)
            {
                _logger.Error($"Exception while showing error message dialog. Exception: {ExceptionUtility.GetExceptionDetail(exc)}");
                // A failure to show the dialog is logged and rethrown, so the caller's own catch
                // block or the form's error path handles it.
                throw;
            }
        }

        /// <summary>
        /// Replaces both maps on every call. Load calls it before seeding rows and before
        /// PopulateGstLedgerGrid reads TaxRatesWithoutZeroMap.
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
                _logger.Error($"Exception while setting sales types map. Exception: {ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// Loads a category from LedgerBL only when its key is absent, so categories already in the
        /// map from EntityMetadata are kept as they are. Any failure in the four lookups is logged
        /// and rethrown to the Load handler, which closes the form.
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
                if (!ledgersMap.ContainsKey("PurchaseAndExpenseLedger"))
                {
                    ledgersMap["PurchaseAndExpenseLedger"] = ledgerBl.GetAllPurchaseLedgerNames();
                }
                if (!ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    ledgersMap["PurchaseLedger"] = ledgerBl.GetPurchaseLedgerNames();
                }
                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ledgersMap["ExpenseLedgers"] = ledgerBl.GetAllExpenseLedgers();
                }
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while populating required ledgers. Exception {ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// Binds a sorted list of purchase ledger names to the common purchase ledger combo. If the
        /// map or its "PurchaseLedger" key is missing, an empty list is bound.
        /// </summary>
        private void PopulatePurchaseLedger()
        {
            try
            {
                List<string> purchaseLedgerName = null;

                if (ledgersMap != null && ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    purchaseLedgerName = ledgersMap["PurchaseLedger"].Select(l => l.Name).ToList();
                }
                else
                {
                    purchaseLedgerName = new List<string>();
                }
                purchaseLedgerName.Sort();
                cbPurchaseLedgerNames.DataSource = purchaseLedgerName;
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while populating sales ledgers. Exception: {ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// Same pattern as PopulatePurchaseLedger for the "ExpenseLedgers" category, binding the
        /// sorted names to the shipping expense combo.
        /// </summary>
        private void PopulateExpenseLedger()
        {
            try
            {
                List<string> shippingExpenseLedgerName = null;

                if (ledgersMap != null && ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    shippingExpenseLedgerName = ledgersMap["ExpenseLedgers"].Select(l => l.Name).ToList();
                }
                else
                {
                    shippingExpenseLedgerName = new List<string>();
                }

                shippingExpenseLedgerName.Sort();
                cbExpenseLedgerNames.DataSource = shippingExpenseLedgerName;
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while populating shipping expense ledgers. Exception: {ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// Calls VoucherTypeBL only while the cache is null or empty. A second call reuses a filled
        /// list, while an empty result is fetched again on the next call.
        /// </summary>
        private void PopulatePurchaseChildVoucherTypes()
        {
            try
            {
                if (creditNotesChildVoucherTypes == null || creditNotesChildVoucherTypes.Count == 0)
                {
                    IVoucherTypeBL voucherTypeBl = new VoucherTypeBL();
                    creditNotesChildVoucherTypes = voucherTypeBl.GetAllDebitNotesChildVouchers();
                }
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while populating sales child voucher types. Exception {ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Order matters here: the settings list and the voucher types come first so blank voucher
        /// types can be filled. Ledgers are loaded before the combos bind, radio states are set
        /// before PopulateGstLedgerGrid reads them, and the state grid is built last.
        /// </summary>
        private void MargGSTR2DebitNotesIntegrationQuestionnaireForm_Load(object sender, EventArgs e)
        {
            try
            {
                // A new UIHelper is created for the read instead of the injected UiHelper.
                IUIHelper uiHelper = new UIHelper();
                MargGSTR2SettingsList = uiHelper.GetMargGSTR2DebitNotesSettings(CompanyId);

                SetTaxRatesMap();
                PopulatePurchaseChildVoucherTypes();
                // A voucher type is preset only when exactly one child voucher exists. With none
                // or with several it stays empty, so the user must choose one per row.
                string purchaseChildVoucherType = string.Empty;
                if (creditNotesChildVoucherTypes != null && creditNotesChildVoucherTypes.Count == 1)
                {
                    purchaseChildVoucherType = creditNotesChildVoucherTypes[0];
                }

                if (MargGSTR2SettingsList != null && MargGSTR2SettingsList.Any())
                {
                    foreach (MargGSTR2Settings gstr2Setting in MargGSTR2SettingsList)
                    {
                        // Saved rows keep their own voucher type; only blank ones take the single
                        // child voucher, and only when there is one.
                        if (string.IsNullOrWhiteSpace(gstr2Setting.VoucherType) && !string.IsNullOrWhiteSpace(purchaseChildVoucherType))
                        {
                            gstr2Setting.VoucherType = purchaseChildVoucherType;
                        }
                    }
                }

                // The three calls must stay in this order, because both combos read keys that
                // PopulateRequiredLedgers adds.
                PopulateRequiredLedgers();
                PopulatePurchaseLedger();
                PopulateExpenseLedger();

                // No saved settings: answer Yes to both questions and choose % wise for both
                // ledgers. Checking rbYesCommonSuppliers fires its handler while dgSettingLayout
                // has no columns yet, which is why PopulateMargGSTR2Settings sets the SupplierName
                // column's visibility itself.
                if (MargGSTR2SettingsList == null || !MargGSTR2SettingsList.Any())
                {
                    rbYesCommonSuppliers.Checked = true;
                    rbYesAccountingWithInventory.Checked = true;
                    rbPctWisePurchaseLedger.Checked = true;
                    rbPctWiseGstLedger.Checked = true;
                    // Evaluates to false here, because checking the % wise button clears the
                    // common button in the same panel, so the combo starts disabled.
                    cbPurchaseLedgerNames.Enabled = rbCommonPurchaseLedger.Checked;

                    //Within state
                    foreach (var taxRate in TaxRatesMap.Values)
                    {
                        var margGSTR2Settings = new MargGSTR2Settings();
                        margGSTR2Settings.TaxRate = taxRate;
                        margGSTR2Settings.StateName = "Within State";
                        margGSTR2Settings.VoucherType = purchaseChildVoucherType;
                        MargGSTR2SettingsList.Add(margGSTR2Settings);
                    }

                    //Outside state
                    foreach (var taxRate in TaxRatesMap.Values)
                    {
                        var margGSTR2Settings = new MargGSTR2Settings();
                        margGSTR2Settings.TaxRate = taxRate;
                        margGSTR2Settings.StateName = "Outside State";
                        margGSTR2Settings.VoucherType = purchaseChildVoucherType;
                        MargGSTR2SettingsList.Add(margGSTR2Settings);
                    }
                }
                else
                {
                    // Saved settings exist: the form-wide answers come from the first row only.
                    // SaveMargGSTR2Settings writes the same radio values into every row, so any
                    // row would give the same result.
                    rbYesCommonSuppliers.Checked = MargGSTR2SettingsList[0].IsCommonSupplier;
                    rbYesAccountingWithInventory.Checked = MargGSTR2SettingsList[0].IsAccountingWithInventory;
                    // The No buttons are set explicitly because unchecking a Yes button leaves
                    // neither button of the pair checked.
                    rbNoCommonSuppliers.Checked = !rbYesCommonSuppliers.Checked;
                    rbNoAccountingWithInventory.Checked = !rbYesAccountingWithInventory.Checked;
                    rbCommonPurchaseLedger.Checked = MargGSTR2SettingsList[0].IsCommonPurchaseLedger;
                    rbPctWisePurchaseLedger.Checked = !MargGSTR2SettingsList[0].IsCommonPurchaseLedger;
                    rbCommonGstLedger.Checked = MargGSTR2SettingsList[0].IsCommonGstLedger;
                    rbPctWiseGstLedger.Checked = !MargGSTR2SettingsList[0].IsCommonGstLedger;
                    cbPurchaseLedgerNames.Enabled = rbCommonPurchaseLedger.Checked;
                    // The combo text is set only from a non-blank saved name, so a blank saved
                    // value leaves the combo as binding left it.
                    if (!string.IsNullOrWhiteSpace(MargGSTR2SettingsList[0].PurchaseLedger))
                    {
                        cbPurchaseLedgerNames.Text = MargGSTR2SettingsList[0].PurchaseLedger;
                    }
                    if (!string.IsNullOrWhiteSpace(MargGSTR2SettingsList[0].ShippingExpenseLedgerName))
                    {
                        cbExpenseLedgerNames.Text = MargGSTR2SettingsList[0].ShippingExpenseLedgerName;
                    }
                }

                // Builds the GST ledger grid after the radio states are known, since it reads
                // rbPctWiseGstLedger and rbCommonGstLedger.
                PopulateGstLedgerGrid();
                // Both fields now refer to the same list object, so rows edited in the % wise grid
                // are already in the snapshot that the common/% wise toggle restores.
                InMemoryMargGstLedgerSettings = MargGstLedgerSettingsList;
                PopulateMargGSTR2Settings();
            }
            catch (Exception exc)
            {
                // Any failure while loading is logged in detail, the user sees only the generic
                // message, and the form closes instead of staying half filled.
                var message = $"Exception while loading the marg integration questionnaire Form. Exception: {ExceptionUtility.GetExceptionDetail(exc)}";
                _logger.Error(message);
                ShowErrorMessage(message);
                Close();
            }
        }

        /// <summary>
        /// Adds the five columns of the state grid and binds MargGSTR2SettingsList to it.
        /// AutoGenerateColumns is off, so only these columns appear. It does not clear existing
        /// columns first, so it expects to run once, on Load.
        /// </summary>
        private void PopulateMargGSTR2Settings()
        {
            try
            {
                // Each combo column writes the chosen value into the property named by MappingName
                // on the bound row. DropDownList limits the user to the items supplied by the
                // column's IDataSourceSelector.
                var stateNameColumn = new GridComboBoxColumn()
                {
                    MappingName = "StateName",
                    HeaderText = "States",
                    ValueMember = "StateName",
                    DisplayMember = "StateName",
                    IDataSourceSelector = new StateSelector(),
                    DropDownStyle = DropDownStyle.DropDownList,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend

                };
                dgSettingLayout.Columns.Add(stateNameColumn);

                var taxRatesColumn = new GridComboBoxColumn()
                {
                    MappingName = "TaxRate",
                    HeaderText = "Tax Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxWithZeroRateSelector(),
                    DropDownStyle = DropDownStyle.DropDownList,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                };
                dgSettingLayout.Columns.Add(taxRatesColumn);

                GridComboBoxColumn voucherTypeColumn = new GridComboBoxColumn()
                {
                    MappingName = "VoucherType",
                    HeaderText = "Voucher Type",
                    ValueMember = "VoucherType",
                    DisplayMember = "VoucherType",
                    IDataSourceSelector = new DebitNotesVoucherTypeSelector(),
                    DropDownStyle = DropDownStyle.DropDownList,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                };
                dgSettingLayout.Columns.Add(voucherTypeColumn);

                // Plain text column for a free-typed supplier name.
                GridTextColumn supplierNameColumn = new GridTextColumn()
                {
                    MappingName = "SupplierName",
                    HeaderText = "SupplierName",
                };
                dgSettingLayout.Columns.Add(supplierNameColumn);

                GridComboBoxColumn purchaseLedgerColumn = new GridComboBoxColumn()
                {
                    MappingName = "PurchaseLedger",
                    HeaderText = "Purchase Ledger",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new PurchaseLedgerSelector(),
                    DropDownStyle = DropDownStyle.DropDownList,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                };
                dgSettingLayout.Columns.Add(purchaseLedgerColumn);

                // The supplier name column is shown only when the common supplier answer is Yes;
                // rbYesCommonSuppliers_CheckedChanged keeps it in step later.
                if (dgSettingLayout.Columns != null && dgSettingLayout.Columns["SupplierName"] != null)
                {
                    dgSettingLayout.Columns["SupplierName"].Visible = rbYesCommonSuppliers.Checked;
                }

                dgSettingLayout.AutoSizeColumnsMode = AutoSizeColumnsMode.Fill;
                // The grid edits the objects in this list, and SaveMargGSTR2Settings later
                // collects them again through View.Records.
                dgSettingLayout.DataSource = (MargGSTR2SettingsList);
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while populating marg settings. Exception: {ExceptionUtility.GetExceptionDetail(exc)}");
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
                var message = $"Exception while closing the form. Exception: {ExceptionUtility.GetExceptionDetail(exc)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }
        /// <summary>
        /// Rewrites an Excel sheet read without headers so that its columns carry merged names.
        /// Rows 0-3 are dropped, row 4 is a group header and row 5 a sub-header. After the merge
        /// the first column is removed, the remaining cells of the merged header row become column
        /// names, and that row is deleted.
        /// </summary>
        private void ProcessMargGstr2DataTable(DataTable result)
        {
            try
            {
                // With fewer than six rows the merge is skipped, and the block below takes the
                // first row as-is for the column names.
                if (result.Rows.Count >= 6)
                {
                    int columnCount = result.Columns.Count;
                    DataRow customHeaderRow = result.Rows[4];
                    DataRow mainHeaderRow = result.Rows[5];

                    // Build final headers
                    for (int i = 0; i < columnCount; i++)
                    {
                        // A blank sub-header leaves the column's group cell unchanged and only
                        // logs a warning with the 1-based column number.
                        if (string.IsNullOrWhiteSpace(mainHeaderRow[i].ToString()) && string.IsNullOrWhiteSpace(mainHeaderRow[i].ToString()))
                        {
                            _logger.Warn($"{i + 1} column header is blank.");
                        }
                        else if (!string.IsNullOrWhiteSpace(mainHeaderRow[i].ToString()))
                        {
                            if (!string.IsNullOrWhiteSpace(customHeaderRow[i].ToString()))
                            {
                                // A filled group cell is joined to its sub-header. For example,
                                // "SGST" over "%age" becomes "SGST_%age", which is the column name
                                // SetLocalAndCentralTaxNames reads.
                                customHeaderRow[i] = customHeaderRow[i]?.ToString() + "_" + mainHeaderRow[i].ToString();
                            }
                            else
                            {
                                // A blank group cell, as under merged Excel cells, borrows the
                                // previous column's cell, which the loop may already have
                                // rewritten. For example, "IGST"/"%age" becomes "IGST_%age", and a
                                // next column blank/"Amt" becomes "IGST_%age_Amt".
                                customHeaderRow[i] = customHeaderRow[i - 1]?.ToString() + "_" + mainHeaderRow[i].ToString();
                            }
                        }
                    }
                    // Each RemoveAt(0) shifts the rows up, so four calls drop the original rows
                    // 0-3 and leave the merged header as row 0 and the sub-header as row 1.
                    for (int i = 0; i < 4; i++)
                    {
                        result.Rows.RemoveAt(0);
                    }
                    // Remove the main header row; its text is already merged into the custom header row
                    result.Rows.RemoveAt(1);
                }

                // Runs for short sheets as well as processed ones, and does nothing on an empty
                // table.
                if (result.Rows.Count > 0)
                {
                    // The first column is removed before naming, so the header cells used below
                    // belong to the remaining columns.
                    result.Columns.RemoveAt(0);
                    DataRow headerRow = result.Rows[0];
                    foreach (DataColumn col in result.Columns)
                    {
                        // Each column takes the text of the header row's cell in that column. The
                        // DataTable does not allow two columns with the same name, so repeated
                        // header text fails here and is logged and rethrown.
                        col.ColumnName = headerRow[col].ToString();
                    }
                    // After the first column is removed, the seventh column is renamed
                    // "LocalOrCentral" regardless of its header text, as long as there are at
                    // least seven columns.
                    if (result.Columns.Count >= 7)
                    {
                        result.Columns[6].ColumnName = "LocalOrCentral";
                    }
                    // Drops the header row so that only data rows remain for
                    // SetLocalAndCentralTaxNames and the mapping forms.
                    result.Rows.RemoveAt(0);
                }
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while processing marg gstr1 datatable. Exception: {ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// Chooses a reader by file extension, ignoring case. Excel files use the first table of
        /// the workbook and are passed through ProcessMargGstr2DataTable. CSV files are returned as
        /// read, so their own headers must already include "SGST_%age" and "IGST_%age".
        /// </summary>
        private DataTable ReadMargGstr2File(MargGSTR2DataSettings margGSTR2Settings)
        {
            try
            {
                string fileExt = Path.GetExtension(margGSTR2Settings.MargFileName);

                // A missing extension is only logged. Path.GetExtension then returns an empty
                // string, no case matches, and the method returns null.
                if (string.IsNullOrWhiteSpace(fileExt))
                {
                    _logger.Info("File has invalid extension.");
                }
                DataTable margDataTable = null;
                switch (fileExt.ToUpper())
                {
                    case ".XLS":
                    case ".XLSX":
                        // Only the first sheet is read.
                        margDataTable = new ExcelDataHelper().ReadExcelDataV1(margGSTR2Settings.MargFileName, true).Tables[0];
                        ProcessMargGstr2DataTable(margDataTable);
                        break;
                    case ".CSV":
                        margDataTable = new CsvDataHelper().ReadExcelData(margGSTR2Settings.MargFileName);
                        break;
                }

                return margDataTable;
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while reasing marg gstr1 data file. Exception: {ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// Fills the four caller-owned lists from the file's rates. Local names come from the SGST
        /// column and central names from the IGST column; rates not found in TaxRatesMap go into
        /// the matching invalid list instead. Zero rates are left out of all four lists.
        /// </summary>
        private void SetLocalAndCentralTaxNames(DataTable margDataTable, List<string> localTaxNames, List<string> centralTaxNames, List<int> InvalidLocalTaxRates, List<int> invalidCentralTaxRates)
        {
            try
            {
                HashSet<int> localRates = new HashSet<int>();
                HashSet<int> centralRates = new HashSet<int>();

                foreach (DataRow dr in margDataTable.Rows)
                {
                    var sgStRate = dr["SGST_%age"].ToString();
                    var igsTRate = dr["IGST_%age"].ToString();

                    if (!string.IsNullOrWhiteSpace(sgStRate))
                    {
                        // SGST is half of the total rate, so it is doubled before lookup. For
                        // example, "9" gives 18 and "2.5" gives 5. The cast truncates, so "0.125"
                        // gives 0 and is then skipped as a zero rate.
                        localRates.Add((int)(Convert.ToDouble(sgStRate) * 2));
                    }

                    if (!string.IsNullOrWhiteSpace(igsTRate))
                    {
                        // IGST already carries the full rate; the cast truncates any fraction, so
                        // "18" gives 18 and "2.5" gives 2.
                        centralRates.Add((int)Convert.ToDouble(igsTRate));
                    }
                }

                // The HashSets remove repeats, so each rate is looked up once however many rows
                // contain it.
                foreach (Int32 intLocalTaxRate in localRates)
                {
                    if (intLocalTaxRate != 0)
                    {
                        if (!TaxRatesMap.ContainsKey(intLocalTaxRate))
                        {
                            InvalidLocalTaxRates.Add(intLocalTaxRate);
                            continue;
                        }

                        localTaxNames.Add(TaxRatesMap[intLocalTaxRate]);
                    }
                }

                foreach (Int32 intCentralTaxRate in centralRates)
                {
                    if (intCentralTaxRate != 0)
                    {
                        if (!TaxRatesMap.ContainsKey(intCentralTaxRate))
                        {
                            invalidCentralTaxRates.Add(intCentralTaxRate);
                            continue;
                        }

                        centralTaxNames.Add(TaxRatesMap[intCentralTaxRate]);
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while setting local and central tax rates. Exception: {ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// Returns false and shows the reason for the first problem found. It checks, in this
        /// order: rates the file has but TaxRatesMap lacks, local rates without SGST and CGST
        /// ledgers, and central rates without an IGST ledger. True means every rate in the file is
        /// covered by the GST ledger rows.
        /// </summary>
        private bool ValidateTaxRates(List<string> localTaxNames, List<string> centralTaxNames, List<int> invalidLocalTaxRates, List<int> invalidCentralTaxRates, MargGSTR2DataSettings margGSTR2Settings)
        {
            try
            {
                if (invalidLocalTaxRates != null && invalidLocalTaxRates.Any())
                {
                    string errorMessage = $"Do not find local tax rate name details for rates: " + string.Join(",", invalidLocalTaxRates.ToArray());
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }

                if (invalidCentralTaxRates != null && invalidCentralTaxRates.Any())
                {
                    string errorMessage = $"Do not find central tax rate name details for rates: " + string.Join(",", invalidCentralTaxRates.ToArray());
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }

                foreach (string localTaxName in localTaxNames)
                {
                    MargGstLedgerSettings marGstLedgerSettings = null;

                    // In common GST ledger mode the first GST ledger row serves every rate. Its
                    // TaxRate was blanked by SaveMargGSTR2Settings, so it could not be found by
                    // rate.
                    if (rbCommonGstLedger.Checked)
                    {
                        marGstLedgerSettings = margGSTR2Settings.MargGstLedgerSettingsList[0];

                    }
                    else if (margGSTR2Settings != null && margGSTR2Settings.MargGstLedgerSettingsList != null && margGSTR2Settings.MargGstLedgerSettingsList.Any())
                    {
                        // In % wise mode the row is found by exact string equality between its
                        // TaxRate and the tax name taken from TaxRatesMap; no match gives the
                        // combined CGST/SGST message below.
                        marGstLedgerSettings = margGSTR2Settings.MargGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName));
                    }

                    if (marGstLedgerSettings != null)
                    {
                        if (string.IsNullOrWhiteSpace(marGstLedgerSettings.SGST))
                        {
                            var errorMessage = $"Kindly provide valid SGST Rates for tax rate: " + localTaxName;
                            ShowErrorMessage(errorMessage, true);
                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(marGstLedgerSettings.CGST))
                        {
                            var errorMessage = $"Kindly provide valid CGST Rates for tax rate: " + localTaxName;
                            ShowErrorMessage(errorMessage, true);
                            return false;
                        }
                    }
                    else
                    {
                        var errorMessage = $"Kindly provide valid CGST/SGST Rates for tax rate: " + localTaxName;
                        ShowErrorMessage(errorMessage, true);
                        return false;
                    }
                }

                foreach (string centralTaxName in centralTaxNames)
                {
                    MargGstLedgerSettings marGstLedgerSettings = null;
                    // Same row choice as the local loop, but only the IGST ledger is required for
                    // central rates.
                    if (rbCommonGstLedger.Checked)
                    {
                        marGstLedgerSettings = margGSTR2Settings.MargGstLedgerSettingsList[0];
                    }
                    else if (margGSTR2Settings != null && margGSTR2Settings.MargGstLedgerSettingsList != null && margGSTR2Settings.MargGstLedgerSettingsList.Any())
                    {
                        marGstLedgerSettings = margGSTR2Settings.MargGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName));
                    }
                    if (marGstLedgerSettings != null)
                    {
                        if (string.IsNullOrWhiteSpace(marGstLedgerSettings.IGST))
                        {
                            var errorMessage = $"Kindly provide valid IGST Rates for tax rate: " + centralTaxName;
                            ShowErrorMessage(errorMessage, true);
                            return false;
                        }
                    }
                    else
                    {
                        var errorMessage = $"Kindly provide valid IGST Rates for tax rate: " + centralTaxName;
                        ShowErrorMessage(errorMessage, true);
                        return false;
                    }
                }

                return true;
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while validating tax rates. Exception: {ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// Requires a state row with a voucher type and a purchase ledger for every local rate
        /// under "Within State" and every central rate under "Outside State". "Tax - 0%" is added
        /// to both lists for the duration, so the zero-rate rows are always required. For example,
        /// a file with SGST 9 and IGST 18 checks four rows: two rates times two states.
        /// </summary>
        private bool ValidateMargGSTR2Settings(List<string> localTaxNames, List<string> centralTaxNames, MargGSTR2DataSettings margGSTR2Settings)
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
                    MargGSTR2Settings margSettings = null;

                    if (margGSTR2Settings != null && margGSTR2Settings.MargSettingsList != null && margGSTR2Settings.MargSettingsList.Any())
                    {
                        // The match needs both the tax name and the exact state text that Load
                        // seeds; a row whose state or rate differs in any character is treated as
                        // missing.
                        margSettings = margGSTR2Settings.MargSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName) && m.StateName.Equals("Within State"));
                    }

                    if (margSettings != null)
                    {
                        if (string.IsNullOrWhiteSpace(margSettings.VoucherType))
                        {
                            string errorMessage = $"Kindly provide valid [Within State -  Voucher Type] name for tax rate: " + localTaxName;
                            ShowErrorMessage(errorMessage, true);
                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(margSettings.PurchaseLedger))
                        {
                            string errorMessage = $"Kindly provide valid [Within State - Purchase Ledger] for tax rate: " + localTaxName;
                            ShowErrorMessage(errorMessage, true);
                            return false;
                        }
                    }
                    else
                    {
                        string errorMessage = $"Kindly provide valid Within State Tax Rate: " + localTaxName;
                        ShowErrorMessage(errorMessage, true);
                        return false;
                    }
                }

                foreach (var centralTaxName in centralTaxNames)
                {
                    MargGSTR2Settings margSettings = null;
                    if (margGSTR2Settings != null && margGSTR2Settings.MargSettingsList != null && margGSTR2Settings.MargSettingsList.Any())
                    {
                        margSettings = margGSTR2Settings.MargSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName) && m.StateName.Equals("Outside State"));
                    }

                    if (margSettings != null)
                    {
                        if (string.IsNullOrWhiteSpace(margSettings.VoucherType))
                        {
                            string errorMessage = $"Kindly provide valid [Outside State - Voucher Type] name for tax rate: " + centralTaxName;
                            ShowErrorMessage(errorMessage, true);
                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(margSettings.PurchaseLedger))
                        {
                            string errorMessage = $"Kindly provide valid [Outside State - Purchase Ledger] for tax rate: " + centralTaxName;
                            ShowErrorMessage(errorMessage, true);
                            return false;
                        }
                    }
                    else
                    {
                        string errorMessage = $"Kindly provide valid Outside State Tax Rate: " + centralTaxName;
                        ShowErrorMessage(errorMessage, true);
                        return false;
                    }
                }

                // The added zero-rate name is removed only on success. An early false return
                // leaves it in the lists, which btnNext_Click then discards.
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
                _logger.Error($"Exception while validating marg settings. Exception: {ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                // Uses the injected helper, unlike the settings reads and writes, which create
                // their own UIHelper.
                return UiHelper.IsTallyAndPririRaCompanyMatch();
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while matching Tally and PririRa Company. Exception: {ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// Saving comes before reading and validating the file, so the grid contents are stored
        /// even when a later check fails. Exceptions from any step are logged and shown as the
        /// generic error, and the form stays open.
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

                // Only an empty box is rejected here; an unknown extension is found later by
                // ReadMargGstr2File.
                if (string.IsNullOrWhiteSpace(txtGSTR2DebitNotesFile.Text))
                {
                    ShowErrorMessage("Kindly select Marg GSTR2 file.", true);
                    this.txtGSTR2DebitNotesFile.Focus();
                    return;
                }

                if (SaveMargGSTR2Settings())
                {
                    // Bundles the lists SaveMargGSTR2Settings has just rebuilt with the chosen
                    // path, and this one object is passed on to the validators and the next form.
                    var margGSTR2Settings = new MargGSTR2DataSettings()
                    {
                        MargSettingsList = MargGSTR2SettingsList,
                        MargGstLedgerSettingsList = MargGstLedgerSettingsList,
                        MargFileName = txtGSTR2DebitNotesFile.Text
                    };

                    DataTable margDataTable = ReadMargGstr2File(margGSTR2Settings);

                    List<string> localTaxNames = new List<string>();
                    List<string> centraTaxNames = new List<string>();
                    List<int> invalidLocalTaxRates = new List<int>();
                    List<int> invalidCentralTaxRates = new List<int>();
                    // The four lists start empty and are filled in place; the validators read the
                    // same list objects.
                    SetLocalAndCentralTaxNames(margDataTable, localTaxNames, centraTaxNames, invalidLocalTaxRates, invalidCentralTaxRates);

                    // The && means the state rows are checked only after every rate has its GST
                    // ledgers, so the user sees one message at a time.
                    if (ValidateTaxRates(localTaxNames, centraTaxNames, invalidLocalTaxRates, invalidCentralTaxRates, margGSTR2Settings) && ValidateMargGSTR2Settings(localTaxNames, centraTaxNames, margGSTR2Settings))
                    {
                        // The next form is chosen from the flag stored in the first settings row,
                        // which SaveMargGSTR2Settings just set from the radio button.
                        if (IsAccountingWithInventory(margGSTR2Settings))
                        {
                            var margGstr2FieldMappingForm = new MargGstr2DebitNotesFieldMappingWithInventoryForm(FileUtility, UiHelper, EntityMetadata, margGSTR2Settings, margDataTable);
                            margGstr2FieldMappingForm.Show();
                        }
                        else
                        {
                            var margGstr2FieldMappingForm = new MargGstr2DebitNotesFieldMappingForm(FileUtility, UiHelper, EntityMetadata, margGSTR2Settings, margDataTable);
                            margGstr2FieldMappingForm.Show();
                        }

                        // The mapping form is shown modelessly and this form closes right after.
                        this.Close();
                    }
                }
            }
            catch (Exception exc)
            {
                var message = $"Exception while handling next button click event. Exception: {ExceptionUtility.GetExceptionDetail(exc)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Collects both grids into the shared lists, rejects duplicates, and replaces everything
        /// stored for the company. Returns false after showing a message on a duplicate; by then
        /// MargGstLedgerSettingsList, and for a duplicate state row also MargGSTR2SettingsList, are
        /// already rebuilt but nothing is written.
        /// </summary>
        private bool SaveMargGSTR2Settings()
        {
            try
            {
                MargGstLedgerSettingsList = ReadMargGstLedgerSettings();

                // Only non-blank tax rates are checked, so several rows with no rate pass; a rate
                // entered twice stops the save at its second occurrence.
                var existingTaxNames = new HashSet<string>();
                foreach (var marGstLedgerSettings in MargGstLedgerSettingsList)
                {
                    if (!string.IsNullOrWhiteSpace(marGstLedgerSettings.TaxRate))
                    {
                        if (!existingTaxNames.Contains(marGstLedgerSettings.TaxRate))
                        {
                            existingTaxNames.Add(marGstLedgerSettings.TaxRate);
                        }
                        else
                        {
                            ShowErrorMessage($"{marGstLedgerSettings.TaxRate}:Tax Rate is duplicate. Kindly correct it.", true);
                            return false;
                        }
                    }
                }

                // The state list is cleared and refilled from the grid's records in view order.
                // Each record's form-wide flags, shipping expense ledger and, in common mode,
                // purchase ledger are overwritten on the way.
                var margSettingsRecords = dgSettingLayout.View.Records;
                if (margSettingsRecords != null)
                {
                    MargGSTR2SettingsList.Clear();
                    foreach (var recordEntry in margSettingsRecords)
                    {
                        var margSettingsRecord = recordEntry.Data as MargGSTR2Settings;
                        margSettingsRecord.IsCommonSupplier = rbYesCommonSuppliers.Checked;
                        margSettingsRecord.IsAccountingWithInventory = rbYesAccountingWithInventory.Checked;
                        margSettingsRecord.IsCommonPurchaseLedger = rbCommonPurchaseLedger.Checked;
                        margSettingsRecord.IsCommonGstLedger = rbCommonGstLedger.Checked;
                        margSettingsRecord.ShippingExpenseLedgerName = cbExpenseLedgerNames.Text != null ? cbExpenseLedgerNames.Text.ToString() : string.Empty;
                        // With a common purchase ledger, a selected value in the purchase ledger
                        // combo replaces each row's own ledger.
                        if (rbCommonPurchaseLedger.Checked && cbPurchaseLedgerNames.SelectedValue != null)
                        {
                            margSettingsRecord.PurchaseLedger = cbPurchaseLedgerNames.SelectedValue.ToString();
                        }

                        MargGSTR2SettingsList.Add(margSettingsRecord);
                    }

                    // Key example: two rows with state "Within State" and the same rate give the
                    // same "Within State_<rate>" key, and the second is rejected. Rows with a
                    // blank state or rate are not checked.
                    var existingStateAndTaxRates = new HashSet<string>();
                    foreach (var marGstLedgerSettings in MargGSTR2SettingsList)
                    {
                        if (!string.IsNullOrWhiteSpace(marGstLedgerSettings.StateName) && !string.IsNullOrWhiteSpace(marGstLedgerSettings.TaxRate))
                        {
                            if (!existingStateAndTaxRates.Contains(marGstLedgerSettings.StateName + "_" + marGstLedgerSettings.TaxRate))
                            {
                                existingStateAndTaxRates.Add(marGstLedgerSettings.StateName + "_" + marGstLedgerSettings.TaxRate);
                            }
                            else
                            {
                                ShowErrorMessage($"{marGstLedgerSettings.StateName}-{marGstLedgerSettings.TaxRate}:State Name and Tax Rate combination is duplicate. Kindly correct it.", true);
                                return false;
                            }
                        }
                    }
                }

                // In common GST ledger mode the rate is blanked on every GST ledger row before
                // saving, and ValidateTaxRates then uses the first row for all rates.
                if (rbCommonGstLedger.Checked)
                {
                    foreach (var margGstLedgerSetting in MargGstLedgerSettingsList)
                    {
                        margGstLedgerSetting.TaxRate = string.Empty;
                    }
                }

                IUIHelper uiHelper = new UIHelper();
                // Stored settings are replaced rather than merged: the company's rows are deleted,
                // then the current lists are added with the Windows user name.
                uiHelper.DeleteMargGSTR2DebitNotesSettings(CompanyId);
                uiHelper.AddMargGSTR2DebitNotesSetting(CompanyId, MargGSTR2SettingsList, MargGstLedgerSettingsList, Environment.UserName);
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while saving marg setting. Exception: {ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }

            return true;
        }

        /// <summary>
        /// Reads the flag from the first settings row only; a null bundle or an empty list gives
        /// false, which leads to the form without inventory.
        /// </summary>
        private bool IsAccountingWithInventory(MargGSTR2DataSettings margDataSettings)
        {
            try
            {
                if (margDataSettings != null && margDataSettings.MargSettingsList != null
                    && margDataSettings.MargSettingsList.Any() && margDataSettings.MargSettingsList[0].IsAccountingWithInventory)
                {
                    return true;
                }

                return false;
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while checking is accounting with inventory. Exception: {ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// Returns a new list holding the grid's current row objects in view order, so edits to
        /// them are shared with the bound list. In common GST ledger mode this is only the single
        /// row on show.
        /// </summary>
        private List<MargGstLedgerSettings> ReadMargGstLedgerSettings()
        {
            try
            {
                var margGstLedgerSettingsList = new List<MargGstLedgerSettings>();
                var margSettingsRecords = dgGstLedgerSetting.View.Records;
                if (margSettingsRecords != null)
                {
                    for (int i = 0; i < margSettingsRecords.Count; i++)
                    {
                        margGstLedgerSettingsList.Add(margSettingsRecords[i].Data as MargGstLedgerSettings);
                    }
                }

                return margGstLedgerSettingsList;
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while saving marg setting. Exception: {ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// A CheckedChanged event fires when the button is checked and again when it is unchecked,
        /// so this one handler also covers the user choosing No.
        /// </summary>
        private void rbYesCommonSuppliers_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (dgSettingLayout.Columns != null && dgSettingLayout.Columns["SupplierName"] != null)
                {
                    dgSettingLayout.Columns["SupplierName"].Visible = rbYesCommonSuppliers.Checked;
                }
            }
            catch (Exception exc)
            {
                var message = $"Exception while handling common customer selection changed event. Exception: {ExceptionUtility.GetExceptionDetail(exc)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void btnSelectMargFolder_Click(object sender, EventArgs e)
        {
            try
            {
                var folderBrowserDialog1 = new FolderBrowserDialog();
                folderBrowserDialog1.ShowNewFolderButton = true;

                if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                {
                    txtGSTR2DebitNotesFile.Text = string.Empty;
                }
            }
            catch (Exception exc)
            {
                var message = $"Exception while selecting marg  folder. Exception: {ExceptionUtility.GetExceptionDetail(exc)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Puts the chosen file's full path in the text box. Cancelling leaves the previous path
        /// unchanged.
        /// </summary>
        private void btnSelectMargFile_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                {
                    openFileDialog.Title = "Browse Marg  File";
                    openFileDialog.CheckFileExists = true;
                    openFileDialog.CheckPathExists = true;
                    openFileDialog.DefaultExt = "csv";
                    // FilterIndex is 1-based, so 2 preselects the Excel filter. "*.xls*" also
                    // lists extensions that ReadMargGstr2File does not read.
                    openFileDialog.Filter = "csv files (*.csv)|*.csv|" + "excel files (*.xls,*.xlsx)|*.xls*";
                    openFileDialog.FilterIndex = 2;
                    openFileDialog.RestoreDirectory = true;
                    openFileDialog.ReadOnlyChecked = true;
                    openFileDialog.ShowReadOnly = true;
                }

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    txtGSTR2DebitNotesFile.Text = openFileDialog.FileName;
                }
            }
            catch (Exception exc)
            {
                var message = $"Exception while selecting marg file. Exception: {ExceptionUtility.GetExceptionDetail(exc)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Also fires when the % wise button takes the check, so the combo is enabled exactly while
        /// common mode is selected.
        /// </summary>
        private void rbCommonPurchaseLedger_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                cbPurchaseLedgerNames.Enabled = rbCommonPurchaseLedger.Checked;
            }
            catch (Exception exc)
            {
                var message = $"Exception while handling common sales ledger check changed event. Exception: {ExceptionUtility.GetExceptionDetail(exc)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }

        }

        /// <summary>
        /// Rebuilds the GST ledger grid from scratch: it clears the columns and adds a tax rate
        /// column and three ledger columns. It then binds the saved rows, or seeds defaults when
        /// nothing is saved. The TaxRate column is shown only in % wise mode.
        /// </summary>
        private void PopulateGstLedgerGrid()
        {
            try
            {
                this.dgGstLedgerSetting.Columns.Clear();

                var taxRatesColumn = new GridComboBoxColumn()
                {
                    MappingName = "TaxRate",
                    HeaderText = "Tax Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxRateSelector(),
                    DropDownStyle = DropDownStyle.DropDownList,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                };
                dgGstLedgerSetting.Columns.Add(taxRatesColumn);

                GridComboBoxColumn sgstLedgerColumn = new GridComboBoxColumn()
                {
                    MappingName = "SGST",
                    HeaderText = "SGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = DropDownStyle.DropDownList,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                };
                dgGstLedgerSetting.Columns.Add(sgstLedgerColumn);

                GridComboBoxColumn cgstLedgerColumn = new GridComboBoxColumn()
                {
                    MappingName = "CGST",
                    HeaderText = "CGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = DropDownStyle.DropDownList,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                };
                dgGstLedgerSetting.Columns.Add(cgstLedgerColumn);

                GridComboBoxColumn igstLedgerColumn = new GridComboBoxColumn()
                {
                    MappingName = "IGST",
                    HeaderText = "IGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = DropDownStyle.DropDownList,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                };
                dgGstLedgerSetting.Columns.Add(igstLedgerColumn);



                if (dgGstLedgerSetting.Columns != null && dgGstLedgerSetting.Columns["TaxRate"] != null)
                {
                    dgGstLedgerSetting.Columns["TaxRate"].Visible = rbPctWiseGstLedger.Checked;
                }

                dgGstLedgerSetting.AutoSizeColumnsMode = AutoSizeColumnsMode.Fill;

                // Saved rows are bound as returned, including a saved common-mode row whose rate
                // is blank.
                var margGstLedgerSettingsList = GetMargGstLedgerSettings();
                if (margGstLedgerSettingsList == null || !margGstLedgerSettingsList.Any())
                {
                    // Seeds one row per non-zero rate. In common GST ledger mode the loop stops
                    // after the first row, so only one is shown.
                    foreach (var taxRate in TaxRatesWithoutZeroMap.Values)
                    {
                        var margGstLedgerSetting = new MargGstLedgerSettings();
                        margGstLedgerSetting.TaxRate = taxRate;
                        margGstLedgerSettingsList.Add(margGstLedgerSetting);
                        if (rbCommonGstLedger.Checked)
                        {
                            break;
                        }
                    }
                }
                // The field and the grid share this list, and Load then also makes it the snapshot
                // in InMemoryMargGstLedgerSettings.
                MargGstLedgerSettingsList = margGstLedgerSettingsList;

                dgGstLedgerSetting.DataSource = margGstLedgerSettingsList;
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while populating gst ledger grid. Exception: {ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        private List<MargGstLedgerSettings> GetMargGstLedgerSettings()
        {
            try
            {
                IUIHelper uiHelper = new UIHelper();
                // Creates its own UIHelper instead of using the injected one.
                return uiHelper.GetMargGSTR2DebitNotesGstLedgerSettings(CompanyId);
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while getting marg gst ledger settings. Exception: {ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// Fires on both check and uncheck of the common button. Entering common mode snapshots the
        /// grid rows and shows only the first; leaving it binds the snapshot again. The first row
        /// is the same object in both lists, so edits made in common mode carry over. During Load
        /// this can fire before the columns exist, and the guard then skips it.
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

                        // With zero or one row the binding is left as it is.
                        if (InMemoryMargGstLedgerSettings.Count > 1)
                        {
                            dgGstLedgerSetting.DataSource = new List<MargGstLedgerSettings> { InMemoryMargGstLedgerSettings.First() };
                        }
                    }
                    else
                    {
                        dgGstLedgerSetting.DataSource = InMemoryMargGstLedgerSettings;
                    }
                }
            }
            catch (Exception exc)
            {
                var message = $"Exception while handling common sales ledger check changed event. Exception: {ExceptionUtility.GetExceptionDetail(exc)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void btnDeleteGstLedgerSettings_Click(object sender, EventArgs e)
        {
            try
            {
                // Removes the selected rows from the grid's bound list; the designer enables
                // deleting on this grid. Nothing is stored until Next saves.
                dgGstLedgerSetting.DeleteSelectedRecords();
            }
            catch (Exception exc)
            {
                var message = $"Exception while deleting gst ledger setting record. Exception: {ExceptionUtility.GetExceptionDetail(exc)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Runs on every selection change and, with a common purchase ledger, writes the chosen
        /// name into every settings row. The grid is rebound so it shows the new values.
        /// </summary>
        private void cbPurchaseLedgerNames_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // In % wise mode each row keeps the purchase ledger the user chose in the grid.
                if (!rbCommonPurchaseLedger.Checked)
                {
                    return;
                }
                var selectedPurchaseLedgerName = cbPurchaseLedgerNames.SelectedValue.ToString();
                // Every row gets the same ledger, whatever its state or rate.
                foreach (var margGSTR2Setting in MargGSTR2SettingsList)
                {
                    margGSTR2Setting.PurchaseLedger = selectedPurchaseLedgerName;
                }
                dgSettingLayout.DataSource = MargGSTR2SettingsList;
                dgSettingLayout.Refresh();

            }
            catch (Exception exc)
            {
                var message = $"Exception while handling sales ledger selected index changed. Exception: {ExceptionUtility.GetExceptionDetail(exc)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }
        #endregion

    }
}
