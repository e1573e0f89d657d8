/*
 * Collects a company's settings for importing a GSTR2 purchase file and then hands the parsed file
 * to a field-mapping form. On load it reads the saved settings, or builds default rows from the
 * tax-rate map, fills the ledger combos and binds two Syncfusion grids to MargSettingsList and
 * MargGstLedgerSettingsList. On Next it stores the grid contents in place of the saved settings
 * and reads the chosen Excel or CSV file into a DataTable. It then works out which local and
 * central tax names the file uses and checks that each has ledgers, a voucher type and a purchase
 * ledger, before opening one of two mapping forms and closing itself. ledgersMap, TaxRatesMap and
 * the two settings lists are state that load fills and the click handlers read and replace.
 */
#region NameSpaces

using BusinessEntity;
using BusinessEntity.ECommerce.Marg;
using BusinessLayer;

using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using JaldeTix.Utility;

using ExcelDataUtility;

using log4net;

using Syncfusion.Data;
using Syncfusion.WinForms.Controls;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.ListView.Enums;

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity.Interface;

using Utility;
using Utility.Interface;

#endregion NameSpaces

namespace JaldeTix.ECommerce.Marg.GSTR2
{
    public partial class MargGstr2IntegrationQuestionnaireForm : Form
    {
        #region Variables

        /// <summary>
        /// Set once in the constructor from the metadata's company; every read, delete and write of
        /// saved settings in this form is keyed by it.
        /// </summary>
        public Guid CompanyId { get; }
        private IEntityMetadata EntityMetadata;
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The constructor replaces this with the metadata's own Ledgers dictionary, so keys that
        /// PopulateRequiredLedgers adds land in that same dictionary object and are seen by
        /// anything else holding it.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// One row per state and tax-rate pair, bound directly to the settings grid; the form-wide
        /// flags are written onto every row on save but read back only from row 0 on load.
        /// </summary>
        public List<MargGSTR2Settings> MargSettingsList { get; set; } = new List<MargGSTR2Settings>();
        /// <summary>
        /// Bound to the GST ledger grid; SaveMargSettings replaces it with the rows read back from
        /// the grid before passing it on.
        /// </summary>
        public List<MargGstLedgerSettings> MargGstLedgerSettingsList = new List<MargGstLedgerSettings>();
        /// <summary>
        /// Holds the full set of per-rate GST rows while the common GST ledger option shows a
        /// single row, so switching back to % wise can restore them; right after load it is the
        /// same list object as MargGstLedgerSettingsList.
        /// </summary>
        public List<MargGstLedgerSettings> InMemoryMargGstLedgerSettings = new List<MargGstLedgerSettings>();
        /// <summary>
        /// Maps a numeric rate to the tax name used in both grids and in validation;
        /// SetLocalAndCentralTaxNames looks it up with whole-number rates computed from the file.
        /// </summary>
        private Dictionary<decimal, string> TaxRatesMap = new Dictionary<decimal, string>();
        /// <summary>
        /// Cached list of purchase child voucher types; filled only when empty, and a single entry
        /// becomes the default voucher type of new rows.
        /// </summary>
        private List<string> purchaseChildVoucherTypes = new List<string>();
        private IFileUtility FileUtility;
        private IUIHelper UiHelper;

        #endregion Variables

        #region Constructors
        /// <summary>
        /// Stores the injected helpers so they can be passed on to the mapping form, and sets
        /// CompanyId and ledgersMap before InitializeComponent; the Load handler wired there runs
        /// later, when the form is shown.
        /// </summary>
        public MargGstr2IntegrationQuestionnaireForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            EntityMetadata = entityMetadata;
            FileUtility = fileUtility;
            UiHelper = uiHelper;
            CompanyId = EntityMetadata.Company.Guid;
            ledgersMap = EntityMetadata.Ledgers;
            InitializeComponent();
        }

        #endregion Constructors

        #region Common Methods

        /// <summary>
        /// With showDetailException true the caller's text is shown; otherwise a fixed support
        /// message is shown, which is why handlers that pass exception detail without the flag show
        /// users only the generic text while the detail goes to the log.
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
                // The bare throw keeps the original stack trace; the same log-and-rethrow pattern
                // in the helpers below means the calling event handler logs the failure again and
                // shows the message.
                throw;
            }
        }

        private void SetTaxRatesMap()
        {
            try
            {
                // A fresh utility builds the map on each call, so TaxRatesMap is replaced rather
                // than merged.
                var gstRateUtility = new GstRateUtility();
                TaxRatesMap = gstRateUtility.GetTaxRatesMap();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting purchase types map. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Fetches each of four ledger lists only when its key is missing, so lists already present
        /// in the metadata are reused; the keys "PurchaseLedger" and "ExpenseLedgers" are the ones
        /// read by the combo fillers below.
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
                if (!ledgersMap.ContainsKey("PurchaseAndExpenseLedger"))
                {
                    ledgersMap["PurchaseAndExpenseLedger"] = ledgerBL.GetAllPurchaseLedgerNames();
                }

                if (!ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    ledgersMap["PurchaseLedger"] = ledgerBL.GetPurchaseLedgerNames();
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

        private void PopulatePurchaseLedger()
        {
            try
            {
                // A missing map or key gives an empty list, so the combo is bound but offers no
                // ledgers instead of failing.
                List<string> ledgerNames;
                if (ledgersMap != null && ledgersMap.ContainsKey("PurchaseLedger"))
                    ledgerNames = ledgersMap["PurchaseLedger"].Select(l => l.Name).ToList();
                else
                    ledgerNames = new List<string>();
                // Sorted with the default string comparer so the combo lists ledgers
                // alphabetically.
                ledgerNames.Sort();
                cbPurchaseLedgerNames.DataSource = ledgerNames;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating purchase ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        private void PopulateShippingExpenseLedger()
        {
            try
            {
                // Same pattern as the purchase combo, reading the "ExpenseLedgers" key; a missing
                // key binds an empty list.
                List<string> ledgerNames;
                if (ledgersMap != null && ledgersMap.ContainsKey("ExpenseLedgers"))
                    ledgerNames = ledgersMap["ExpenseLedgers"].Select(l => l.Name).ToList();
                else
                    ledgerNames = new List<string>();
                ledgerNames.Sort();
                cbExpenseLedgerNames.DataSource = ledgerNames;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating shipping expense ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        private void PopulatePurchaseChildVoucherTypes()
        {
            try
            {
                // Fetches only when the cache is null or empty, so an empty result is fetched
                // again on the next call.
                if (purchaseChildVoucherTypes == null || purchaseChildVoucherTypes.Count == 0)
                {
                    IVoucherTypeBL voucherTypeBL = new VoucherTypeBL();
                    purchaseChildVoucherTypes = voucherTypeBL.GetAllPurchaseChildVouchers();
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating purchase child voucher types. Exception " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        #endregion Common Methods

        #region Form Event Methods

        /// <summary>
        /// Order matters: the tax-rate map must exist before default rows are built from it, the
        /// combos must be bound before saved ledger names are put into their Text, and the radio
        /// buttons must be set before the two grids are built, because both grid builders read
        /// them.
        /// </summary>
        private void MargIntegrationQuestionnaireForm_Load(object sender, EventArgs e)
        {
            try
            {
                // A new UIHelper is created here rather than using the injected UiHelper field;
                // saved rows for this company are read first.
                IUIHelper uiHelper = new UIHelper();
                MargSettingsList = uiHelper.GetMargGSTR2Settings(CompanyId);

                SetTaxRatesMap();
                PopulatePurchaseChildVoucherTypes();
                // A default voucher type is used only when exactly one purchase child voucher type
                // exists; with two or more, default rows get an empty string and
                // ValidateMargSettings rejects them until the user picks one.
                string voucherType = string.Empty;
                if (purchaseChildVoucherTypes != null && purchaseChildVoucherTypes.Count == 1)
                {
                    voucherType = purchaseChildVoucherTypes[0];
                }
                PopulateRequiredLedgers();
                PopulatePurchaseLedger();
                PopulateShippingExpenseLedger();
                // No saved rows means a first run, so default choices and default rows are set up.
                if (MargSettingsList == null || !MargSettingsList.Any())
                {
                    // Defaults are Yes, Yes, % wise and % wise; neither include-exempted radio is
                    // checked here, so a save made without touching them stores
                    // IncludeExemptedRecords as false.
                    rbYesCommonSuppliers.Checked = true;
                    rbYesAccountingWithInventory.Checked = true;
                    rbPctWisePurchaseLedger.Checked = true;
                    rbPctWiseGstLedger.Checked = true;
                    // Set explicitly because checking % wise does not raise the common purchase
                    // ledger handler when that button was never checked, so the handler would not
                    // disable the combo by itself.
                    cbPurchaseLedgerNames.Enabled = rbCommonPurchaseLedger.Checked;
                    // Builds one row per tax name for each of the two state labels; with five tax
                    // names this gives five "Within State" rows followed by five "Outside State"
                    // rows, ten in all.
                    foreach (var taxName in TaxRatesMap.Values)
                    {
                        MargGSTR2Settings margSettings = new MargGSTR2Settings
                        {
                            TaxRate = taxName,
                            StateName = "Within State",
                            VoucherType = voucherType
                        };
                        MargSettingsList.Add(margSettings);
                    }
                    foreach (var taxName in TaxRatesMap.Values)
                    {
                        MargGSTR2Settings margSettings = new MargGSTR2Settings
                        {
                            TaxRate = taxName,
                            StateName = "Outside State",
                            VoucherType = voucherType
                        };
                        MargSettingsList.Add(margSettings);
                    }
                }
                else
                {
                    // Only row 0 is read for the form-wide flags, since SaveMargSettings writes
                    // the same values onto every row.
                    rbYesCommonSuppliers.Checked = MargSettingsList[0].IsCommonSupplier;
                    rbYesAccountingWithInventory.Checked = MargSettingsList[0].IsAccountingWithInventory;
                    rbYesIncludeExemptedRecords.Checked = MargSettingsList[0].IncludeExemptedRecords;
                    // Each No button is set from its Yes partner because setting a Yes button to
                    // false does not check the other button in its panel.
                    rbNoCommonSuppliers.Checked = !rbYesCommonSuppliers.Checked;
                    rbNoAccountingWithInventory.Checked = !rbYesAccountingWithInventory.Checked;
                    rbNoIncludeExemptedRecords.Checked = !rbYesIncludeExemptedRecords.Checked;
                    rbCommonPurchaseLedger.Checked = MargSettingsList[0].IsCommonPurchaseLedger;
                    rbPctWisePurchaseLedger.Checked = !MargSettingsList[0].IsCommonPurchaseLedger;
                    rbCommonGstLedger.Checked = MargSettingsList[0].IsCommonGstLedger;
                    rbPctWiseGstLedger.Checked = !MargSettingsList[0].IsCommonGstLedger;
                    cbPurchaseLedgerNames.Enabled = rbCommonPurchaseLedger.Checked;
                    // A saved common purchase ledger name is put back into the combo only when it
                    // is not blank; blank names leave the combo's current text.
                    if (!string.IsNullOrWhiteSpace(MargSettingsList[0].PurchaseLedger))
                    {
                        cbPurchaseLedgerNames.Text = MargSettingsList[0].PurchaseLedger;
                    }
                    if (!string.IsNullOrWhiteSpace(MargSettingsList[0].ShippingExpenseLedgerName))
                    {
                        cbExpenseLedgerNames.Text = MargSettingsList[0].ShippingExpenseLedgerName;
                    }
                }

                // The GST grid must be built first because it assigns MargGstLedgerSettingsList;
                // the next line then makes InMemoryMargGstLedgerSettings refer to that same list
                // object, so grid edits show in both until the GST ledger option is toggled.
                PopulateGstLedgerGrid();
                InMemoryMargGstLedgerSettings = MargGstLedgerSettingsList;
                // Built last because it reads rbYesCommonSuppliers to decide whether the
                // SupplierName column is visible.
                PopulateMargSettings();
            }
            catch (Exception exception)
            {
                // Any failure during load is logged with full detail, users see only the generic
                // message, and the form closes.
                string message = "Exception while loading the marg integration questionnaire Form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
                Close();
            }
        }

        /// <summary>
        /// Rebuilds the GST ledger grid with four combo columns, tax rate plus SGST, CGST and IGST
        /// ledgers, each filled by its own selector, then binds saved rows or, when none exist,
        /// default rows built from the tax-rate map.
        /// </summary>
        private void PopulateGstLedgerGrid()
        {
            try
            {
                // Columns are cleared first so a repeated call does not add the four columns
                // twice.
                dgGstLedgerSetting.Columns.Clear();
                dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = nameof(MargGstLedgerSettings.TaxRate),
                    HeaderText = "Tax Rate",
                    ValueMember = nameof(Ledger.Name),
                    DisplayMember = nameof(Ledger.Name),
                    IDataSourceSelector = new TaxRateSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = nameof(MargGstLedgerSettings.SGST),
                    HeaderText = "SGST",
                    ValueMember = nameof(Ledger.Name),
                    DisplayMember = nameof(Ledger.Name),
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });
                dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = nameof(MargGstLedgerSettings.CGST),
                    HeaderText = "CGST",
                    ValueMember = nameof(Ledger.Name),
                    DisplayMember = nameof(Ledger.Name),
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });
                dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = nameof(MargGstLedgerSettings.IGST),
                    HeaderText = "IGST",
                    ValueMember = nameof(Ledger.Name),
                    DisplayMember = nameof(Ledger.Name),
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                if (dgGstLedgerSetting.Columns != null && dgGstLedgerSetting.Columns[nameof(MargGstLedgerSettings.TaxRate)] != null)
                {
                    // The TaxRate column is shown only for % wise GST ledgers;
                    // RbCommonGstLedger_CheckedChanged applies the same rule when the option
                    // changes.
                    dgGstLedgerSetting.Columns[nameof(MargGstLedgerSettings.TaxRate)].Visible = rbPctWiseGstLedger.Checked;
                }
                dgGstLedgerSetting.AutoSizeColumnsMode = AutoSizeColumnsMode.Fill;

                // Saved GST rows for this company are used as they are; default rows are built
                // only when the saved list is empty.
                var margGstLedgerSettingList = GetMargGstLedgerSettings();
                if (margGstLedgerSettingList == null || !margGstLedgerSettingList.Any())
                {
                    foreach (var taxName in TaxRatesMap.Values)
                    {
                        // The "Tax - 0%" name never gets a GST ledger row; every other tax name
                        // gets one, except that with a common GST ledger the loop stops after the
                        // first row added, leaving a single row.
                        if (!taxName.Equals("Tax - 0%"))
                        {
                            MargGstLedgerSettings marg = new MargGstLedgerSettings
                            {
                                TaxRate = taxName
                            };
                            margGstLedgerSettingList.Add(marg);
                            if (rbCommonGstLedger.Checked)
                            {
                                break;
                            }
                        }
                    }
                }
                // The field and the grid share the same list object, so edits made in the grid
                // change the objects in MargGstLedgerSettingsList.
                MargGstLedgerSettingsList = margGstLedgerSettingList;
                dgGstLedgerSetting.DataSource = margGstLedgerSettingList;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating gst ledger grid. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Builds the five settings-grid columns and binds MargSettingsList; unlike the GST grid,
        /// columns are not cleared first, so this is called only once, from load.
        /// </summary>
        private void PopulateMargSettings()
        {
            try
            {
                #region Columns

                // State, tax rate, voucher type and purchase ledger are combo columns whose
                // drop-down items come from their selectors; SupplierName is a plain text column.
                dgSettingLayout.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = nameof(MargGSTR2Settings.StateName),
                    HeaderText = "States",
                    ValueMember = nameof(MargGSTR2Settings.StateName),
                    DisplayMember = nameof(MargGSTR2Settings.StateName),
                    IDataSourceSelector = new StateSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                dgSettingLayout.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = nameof(MargGSTR2Settings.TaxRate),
                    HeaderText = "Tax Rate",
                    ValueMember = nameof(Ledger.Name),
                    DisplayMember = nameof(Ledger.Name),
                    IDataSourceSelector = new TaxWithZeroRateSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                // The voucher type column uses the literal "VoucherType" as both value and display
                // member rather than a nameof expression.
                dgSettingLayout.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = nameof(MargGSTR2Settings.VoucherType),
                    HeaderText = "Voucher Type",
                    ValueMember = "VoucherType",
                    DisplayMember = "VoucherType",
                    IDataSourceSelector = new PurchaseVoucherTypeSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                dgSettingLayout.Columns.Add(new GridTextColumn()
                {
                    MappingName = nameof(MargGSTR2Settings.SupplierName),
                    HeaderText = nameof(MargGSTR2Settings.SupplierName),
                });

                dgSettingLayout.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = nameof(MargGSTR2Settings.PurchaseLedger),
                    HeaderText = "Purchase Ledger",
                    ValueMember = nameof(Ledger.Name),
                    DisplayMember = nameof(Ledger.Name),
                    IDataSourceSelector = new PurchaseLedgerSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });
                if (dgSettingLayout.Columns != null && dgSettingLayout.Columns[nameof(MargGSTR2Settings.SupplierName)] != null)
                {
                    // SupplierName is visible only when common supplier is Yes;
                    // RbYesCommonSuppliers_CheckedChanged keeps this in step afterwards.
                    dgSettingLayout.Columns[nameof(MargGSTR2Settings.SupplierName)].Visible = rbYesCommonSuppliers.Checked;
                }
                dgSettingLayout.AutoSizeColumnsMode = AutoSizeColumnsMode.Fill;

                #endregion Columns

                // The list itself is bound, so edits in the grid change the MargGSTR2Settings
                // objects that SaveMargSettings later reads back through the grid's records.
                dgSettingLayout.DataSource = MargSettingsList;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating marg settings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                // Only this form is closed; nothing is saved.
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
        /// Returns true only when the settings list exists, is not empty and its first row has
        /// IsAccountingWithInventory set; a null or empty list gives false, which selects the
        /// mapping form without inventory.
        /// </summary>
        private bool IsAccountingWithInventory(MargGSTR2DataSettings margGSTR2Settings)
        {
            try
            {
                if (margGSTR2Settings != null && margGSTR2Settings.MargSettingsList != null && margGSTR2Settings.MargSettingsList.Any() && margGSTR2Settings.MargSettingsList[0].IsAccountingWithInventory)
                {
                    return true;
                }
                return false;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while checking is accounting with inventory. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Reshapes a spreadsheet read into a table whose column names come from a two-row header,
        /// so that later code can read columns by names such as "SGST_%age".
        /// </summary>
        private void ProcessMargGstr1DataTable(DataTable result)
        {
            try
            {
                // The header merge runs only when at least six rows exist: rows 0 to 3 are taken
                // as preamble, row 4 as the group header and row 5 as the sub-header.
                if (result.Rows.Count >= 6)
                {
                    int columnCount = result.Columns.Count;
                    DataRow groupHeaderRow = result.Rows[4];
                    DataRow headerRow = result.Rows[5];

                    for (int i = 0; i < columnCount; i++)
                    {
                        if (string.IsNullOrWhiteSpace(headerRow[i].ToString()) && string.IsNullOrWhiteSpace(headerRow[i].ToString()))
                        {
                            // A column with a blank sub-header keeps its group cell as it is and
                            // is only logged, with its 1-based column number.
                            _logger.Warn(string.Format("{0} column header is blank.", i + 1));
                            continue;
                        }
                        if (!string.IsNullOrWhiteSpace(headerRow[i].ToString()))
                        {
                            if (!string.IsNullOrWhiteSpace(groupHeaderRow[i].ToString()))
                            {
                                // A group cell of "SGST" over a sub-header of "%age" becomes
                                // "SGST_%age", the name SetLocalAndCentralTaxNames reads.
                                groupHeaderRow[i] = groupHeaderRow[i]?.ToString() + "_" + headerRow[i].ToString();
                            }
                            else
                            {
                                // A blank group cell is built from the cell to its left, whose
                                // value that column's own step may already have extended.
                                groupHeaderRow[i] = groupHeaderRow[i - 1]?.ToString() + "_" + headerRow[i].ToString();
                            }
                        }
                    }

                    // Dropping row 0 four times removes the preamble, which moves the merged group
                    // header to row 0 and the sub-header to row 1; the next line then drops the
                    // sub-header.
                    for (int i = 0; i < 4; i++)
                    {
                        result.Rows.RemoveAt(0);
                    }
                    result.Rows.RemoveAt(1);
                }
                // Runs whether or not the merge happened, so a table with fewer than six rows
                // still takes its column names from its first row.
                if (result.Rows.Count > 0)
                {
                    // The first column is dropped before renaming, so the header cell of each
                    // remaining column becomes its name.
                    result.Columns.RemoveAt(0);
                    var firstRow = result.Rows[0];
                    foreach (DataColumn dataColumn in result.Columns)
                    {
                        // DataTable throws DuplicateNameException when two header cells carry the
                        // same text; the exception reaches the Next button handler.
                        dataColumn.ColumnName = firstRow[dataColumn].ToString();
                    }
                    if (result.Columns.Count > 6)
                    {
                        // Index 6 is the seventh column left after the first one was dropped,
                        // renamed whatever its header said.
                        result.Columns[6].ColumnName = "LocalOrCentral";
                    }
                    // The header row is removed last, leaving only data rows.
                    result.Rows.RemoveAt(0);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while processing marg gstr1 datatable. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Picks a reader by file extension, compared upper-cased so ".xlsx" and ".XLSX" both
        /// match; only Excel data is reshaped by ProcessMargGstr1DataTable, CSV data is returned as
        /// read, and any other extension returns null.
        /// </summary>
        private DataTable ReadMargGstr1File(MargGSTR2DataSettings margGSTR2Settings)
        {
            try
            {
                string extension = System.IO.Path.GetExtension(margGSTR2Settings.MargFileName);
                if (string.IsNullOrWhiteSpace(extension))
                {
                    _logger.Info("File has invalid extension.");
                }
                DataTable margDataTable = null;
                switch (extension.ToUpper())
                {
                    case ".XLS":
                    case ".XLSX":
                        ExcelDataHelper excelDataHelper = new ExcelDataHelper();
                        // Only the first table of the Excel read is used.
                        margDataTable = excelDataHelper.ReadExcelDataV1(margGSTR2Settings.MargFileName, true).Tables[0];
                        ProcessMargGstr1DataTable(margDataTable);
                        break;

                    case ".CSV":
                        CsvDataHelper csvDataHelper = new CsvDataHelper();
                        margDataTable = csvDataHelper.ReadExcelData(margGSTR2Settings.MargFileName);
                        break;

                    default:
                        break;
                }
                return margDataTable;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while reasing marg gstr1 data file. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Collects the distinct rates used in the file and sorts them into known tax names or
        /// unknown rates, filling the four lists the caller passes in.
        /// </summary>
        private void SetLocalAndCentralTaxNames(DataTable margDataTable, List<string> localTaxNames, List<string> centralTaxNames, List<int> InvalidLocalTaxRates, List<int> invalidCentralTaxRates)
        {
            try
            {
                HashSet<int> localTaxRateSet = new HashSet<int>();
                HashSet<int> centralTaxRateSet = new HashSet<int>();

                foreach (DataRow dataRow in margDataTable.Rows)
                {
                    // DataRow throws ArgumentException if the table has no column of this name,
                    // which ends the Next click with the generic message.
                    var sgstTaxRate = dataRow["SGST_%age"].ToString();
                    var igstTaxRate = dataRow["IGST_%age"].ToString();
                    if (!string.IsNullOrWhiteSpace(sgstTaxRate))
                    {
                        // SGST is half the combined local rate, so it is doubled: an SGST of 9
                        // gives 18 and 2.5 gives 5; the int cast truncates any fraction that
                        // remains.
                        localTaxRateSet.Add((int)(Convert.ToDouble(sgstTaxRate) * 2));
                    }
                    if (!string.IsNullOrWhiteSpace(igstTaxRate))
                    {
                        // IGST already is the full rate and is only truncated, so 18 stays 18; the
                        // HashSets keep each rate once however many rows use it.
                        centralTaxRateSet.Add((int)(Convert.ToDouble(igstTaxRate)));
                    }
                }

                foreach (var taxRate in localTaxRateSet)
                {
                    // Rate 0 is skipped entirely, so it never appears in either the name list or
                    // the invalid list.
                    if (taxRate != 0)
                    {
                        // The int rate converts to decimal for the lookup; a rate with no entry
                        // goes into the invalid list instead of the name list.
                        if (!TaxRatesMap.ContainsKey(taxRate))
                        {
                            InvalidLocalTaxRates.Add(taxRate);
                            continue;
                        }
                        else
                        {
                            localTaxNames.Add(TaxRatesMap[taxRate]);
                        }
                    }
                }

                foreach (var taxRate in centralTaxRateSet)
                {
                    if (taxRate != 0)
                    {
                        if (!TaxRatesMap.ContainsKey(taxRate))
                        {
                            invalidCentralTaxRates.Add(taxRate);
                            continue;
                        }
                        else
                        {
                            centralTaxNames.Add(TaxRatesMap[taxRate]);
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
        /// Stops at the first problem, showing its message and returning false: unknown local
        /// rates, then unknown central rates, then each local name needing SGST and CGST ledgers,
        /// then each central name needing an IGST ledger.
        /// </summary>
        private bool ValidateTaxRates(List<string> localTaxNames, List<string> centralTaxNames, List<int> invalidLocalTaxRates, List<int> invalidCentralTaxRates, MargGSTR2DataSettings margGSTR2Settings)
        {
            try
            {
                if (invalidLocalTaxRates != null && invalidLocalTaxRates.Any())
                {
                    string errorMessage = "Do not find local tax rate name details for rates: " + string.Join(",", invalidLocalTaxRates.ToArray());
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }
                if (invalidCentralTaxRates != null && invalidCentralTaxRates.Any())
                {
                    string errorMessage = "Do not find central tax rate name details for rates: " + string.Join(",", invalidCentralTaxRates.ToArray());
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }
                foreach (var localTaxName in localTaxNames)
                {
                    MargGstLedgerSettings margGstLedgerSettings = null;
                    // With a common GST ledger every tax name is checked against row 0, whatever
                    // its tax rate; SaveMargSettings has just blanked TaxRate on every row in that
                    // mode, so matching by name would find nothing.
                    if (rbCommonGstLedger.Checked)
                    {
                        margGstLedgerSettings = margGSTR2Settings.MargGstLedgerSettingsList[0];
                    }
                    else
                    {
                        if (margGSTR2Settings != null && margGSTR2Settings.MargGstLedgerSettingsList != null && margGSTR2Settings.MargGstLedgerSettingsList.Any())
                        {
                            // In % wise mode the row is matched by an exact, case-sensitive
                            // comparison of the tax name; no matching row is reported as missing
                            // CGST/SGST ledgers.
                            margGstLedgerSettings = margGSTR2Settings.MargGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName));
                        }
                    }
                    if (margGstLedgerSettings != null)
                    {
                        if (string.IsNullOrWhiteSpace(margGstLedgerSettings.SGST))
                        {
                            var message = "Kindly provide valid SGST Rates for tax rate: " + localTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }
                        if (string.IsNullOrWhiteSpace(margGstLedgerSettings.CGST))
                        {
                            var message = "Kindly provide valid CGST Rates for tax rate: " + localTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }
                    }
                    else
                    {
                        var message = "Kindly provide valid CGST/SGST Rates for tax rate: " + localTaxName;
                        ShowErrorMessage(message, true);
                        return false;
                    }
                }
                foreach (var centralTaxName in centralTaxNames)
                {
                    MargGstLedgerSettings margGstLedgerSettings = null;
                    if (rbCommonGstLedger.Checked)
                    {
                        margGstLedgerSettings = margGSTR2Settings.MargGstLedgerSettingsList[0];
                    }
                    else
                    {
                        if (margGSTR2Settings != null && margGSTR2Settings.MargGstLedgerSettingsList != null && margGSTR2Settings.MargGstLedgerSettingsList.Any())
                        {
                            // Central names are matched the same way, but only the IGST ledger is
                            // required.
                            margGstLedgerSettings = margGSTR2Settings.MargGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName));
                        }
                    }
                    if (margGstLedgerSettings != null)
                    {
                        if (string.IsNullOrWhiteSpace(margGstLedgerSettings.IGST))
                        {
                            var message = "Kindly provide valid IGST Rates for tax rate: " + centralTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }
                    }
                    else
                    {
                        var message = "Kindly provide valid IGST Rates for tax rate: " + centralTaxName;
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
        /// Requires, for every local tax name plus "Tax - 0%", a "Within State" row with a voucher
        /// type and a purchase ledger, and the same for central names with an "Outside State" row;
        /// the first gap shows a message and returns false.
        /// </summary>
        private bool ValidateMargSettings(List<string> localTaxNames, List<string> centralTaxNames, MargGSTR2DataSettings margGSTR2Settings)
        {
            try
            {
                // "Tax - 0%" is added because SetLocalAndCentralTaxNames never yields the zero
                // rate, yet both states must still have a row for it; the Contains checks keep it
                // from being added twice.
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
                        // Rows match only on the exact tax name together with the exact state
                        // label "Within State", the label the default rows use.
                        margSettings = margGSTR2Settings.MargSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName) && m.StateName.Equals("Within State"));
                    }
                    if (margSettings != null)
                    {
                        if (string.IsNullOrWhiteSpace(margSettings.VoucherType))
                        {
                            var message = "Kindly provide valid [Within State -  Voucher Type] name for tax rate: " + localTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }
                        if (string.IsNullOrWhiteSpace(margSettings.PurchaseLedger))
                        {
                            var message = "Kindly provide valid [Within State - Purchase Ledger] for tax rate: " + localTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }
                    }
                    else
                    {
                        var message = "Kindly provide valid Within State Tax Rate: " + localTaxName;
                        ShowErrorMessage(message, true);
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
                            var message = "Kindly provide valid [Outside State - Voucher Type] name for tax rate: " + centralTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(margSettings.PurchaseLedger))
                        {
                            var message = "Kindly provide valid [Outside State - Purchase Ledger] for tax rate: " + centralTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }
                    }
                    else
                    {
                        var message = "Kindly provide valid Outside State Tax Rate: " + centralTaxName;
                        ShowErrorMessage(message, true);
                        return false;
                    }
                }
                // On success the added name is removed again, leaving the lists as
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

                _logger.Error("Exception while validating marg settings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                // Uses the injected UiHelper, unlike the save and load helpers, which create a new
                // UIHelper.
                return UiHelper.IsTallyAndPririRaCompanyMatch();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Runs the steps in a fixed order: company check, file path, save, read the file, derive
        /// tax names, validate, then open the next form; each early failure shows its own message
        /// and leaves this form open.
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
                // Only blank text is rejected here; a path typed by hand is not checked for
                // existence before the file is read.
                if (string.IsNullOrWhiteSpace(txtMargGSTR2File.Text))
                {
                    ShowErrorMessage("Kindly select Marg GSTR2 file.", true);
                    txtMargGSTR2File.Focus();
                    return;
                }

                // Settings are stored before the file is read, so they stay saved even when the
                // file later fails validation.
                if (SaveMargSettings())
                {
                    // The bundle refers to the same lists that SaveMargSettings has just rebuilt,
                    // not copies of them.
                    MargGSTR2DataSettings margGSTR2Settings = new MargGSTR2DataSettings
                    {
                        MargSettingsList = this.MargSettingsList,
                        MargGstLedgerSettingsList = this.MargGstLedgerSettingsList,
                        MargFileName = txtMargGSTR2File.Text
                    };

                    DataTable margGstr1Data = ReadMargGstr1File(margGSTR2Settings);
                    List<string> localTaxNames = new List<string>();
                    List<string> centralTaxNames = new List<string>();
                    List<int> invalidLocalTaxRates = new List<int>();
                    List<int> invalidCentralTaxRates = new List<int>();
                    SetLocalAndCentralTaxNames(margGstr1Data, localTaxNames, centralTaxNames, invalidLocalTaxRates, invalidCentralTaxRates);

                    // The && short-circuits, so settings rows are checked only after the tax
                    // ledgers pass.
                    if (ValidateTaxRates(localTaxNames, centralTaxNames, invalidLocalTaxRates, invalidCentralTaxRates, margGSTR2Settings) && ValidateMargSettings(localTaxNames, centralTaxNames, margGSTR2Settings))
                    {
                        if (IsAccountingWithInventory(margGSTR2Settings))
                        {
                            // The mapping form receives the same helpers and metadata together
                            // with the bundle and the parsed table, and is shown non-modally
                            // before this form closes.
                            MargGstr2FieldMappingWithInventoryForm form = new MargGstr2FieldMappingWithInventoryForm(FileUtility, UiHelper, EntityMetadata, margGSTR2Settings, margGstr1Data);
                            form.Show();
                        }
                        else
                        {
                            MargGstr2FieldMappingForm form = new MargGstr2FieldMappingForm(FileUtility, UiHelper, EntityMetadata, margGSTR2Settings, margGstr1Data);
                            form.Show();
                        }
                        Close();
                    }
                }
            }
            catch (Exception exception)
            {
                // Failures rethrown by any helper above end here: the full detail is logged and
                // users see the generic message.
                string message = "Exception while handling next button click event. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Reads both grids back, rejects duplicate tax rates and duplicate state and tax-rate
        /// pairs, stamps the form-wide choices onto every settings row and then replaces the
        /// company's stored settings; it returns false only for a duplicate.
        /// </summary>
        private bool SaveMargSettings()
        {
            try
            {
                MargGstLedgerSettingsList = ReadMargGstLedgerSettings();
                HashSet<string> ledgersSet = new HashSet<string>();

                foreach (MargGstLedgerSettings margGstLedgerSettings in MargGstLedgerSettingsList)
                {
                    // Blank tax rates are skipped, so several blank rows pass while the same
                    // non-blank rate in two rows is rejected.
                    if (!string.IsNullOrWhiteSpace(margGstLedgerSettings.TaxRate))
                    {
                        if (!ledgersSet.Contains(margGstLedgerSettings.TaxRate))
                        {
                            ledgersSet.Add(margGstLedgerSettings.TaxRate);
                            continue;
                        }
                        ShowErrorMessage(margGstLedgerSettings.TaxRate + ":Tax Rate is duplicate. Kindly correct it.", true);
                        return false;
                    }
                }
                var settingsList = dgSettingLayout.View.Records;
                if (settingsList != null)
                {
                    // MargSettingsList is emptied and refilled from the grid's records in view
                    // order, so it matches the grid even when a duplicate check below returns
                    // false.
                    MargSettingsList.Clear();
                    foreach (RecordEntry record in settingsList)
                    {
                        MargGSTR2Settings margGSTR2Setting = record.Data as MargGSTR2Settings;
                        margGSTR2Setting.IsCommonSupplier = rbYesCommonSuppliers.Checked;
                        margGSTR2Setting.IsAccountingWithInventory = rbYesAccountingWithInventory.Checked;
                        margGSTR2Setting.IncludeExemptedRecords = rbYesIncludeExemptedRecords.Checked;
                        margGSTR2Setting.IsCommonPurchaseLedger = rbCommonPurchaseLedger.Checked;
                        margGSTR2Setting.IsCommonGstLedger = rbCommonGstLedger.Checked;
                        // A null combo text is stored as an empty string.
                        margGSTR2Setting.ShippingExpenseLedgerName = cbExpenseLedgerNames.Text != null ? cbExpenseLedgerNames.Text.ToString() : string.Empty;
                        // Only with a common purchase ledger and a selection in the combo does this
                        // overwrite every row's purchase ledger.
                        if (rbCommonPurchaseLedger.Checked && cbPurchaseLedgerNames.SelectedValue != null)
                        {
                            margGSTR2Setting.PurchaseLedger = cbPurchaseLedgerNames.SelectedValue.ToString();
                        }

                        MargSettingsList.Add(margGSTR2Setting);
                    }

                    HashSet<string> stateTaxRateSet = new HashSet<string>();

                    foreach (MargGSTR2Settings margGSTR2Setting in MargSettingsList)
                    {
                        if (!string.IsNullOrWhiteSpace(margGSTR2Setting.StateName) && !string.IsNullOrWhiteSpace(margGSTR2Setting.TaxRate))
                        {
                            // The key joins state and tax name with "_", for example "Within
                            // State_" followed by the tax name; a second row with the same pair is
                            // rejected, while rows with a blank state or tax rate are not checked.
                            if (!stateTaxRateSet.Contains(margGSTR2Setting.StateName + "_" + margGSTR2Setting.TaxRate))
                            {
                                stateTaxRateSet.Add(margGSTR2Setting.StateName + "_" + margGSTR2Setting.TaxRate);
                                continue;
                            }
                            ShowErrorMessage(margGSTR2Setting.StateName + "-" + margGSTR2Setting.TaxRate + ":State Name and Tax Rate combination is duplicate. Kindly correct it.", true);
                            return false;
                        }
                    }
                }

                // In common GST ledger mode every row's TaxRate is blanked before storing; these
                // are the grid's own row objects, so the blank also shows in the grid.
                if (rbCommonGstLedger.Checked)
                {
                    foreach (var ledger in MargGstLedgerSettingsList)
                    {
                        ledger.TaxRate = string.Empty;
                    }
                }
                IUIHelper uiHelper = new UIHelper();
                // Delete and then add, so the company's stored settings are replaced by exactly
                // the current lists, recorded with the Windows user name.
                uiHelper.DeleteMargGSTR2Settings(CompanyId);
                uiHelper.AddMargGSTR2Setting(CompanyId, MargSettingsList, MargGstLedgerSettingsList, Environment.UserName);
                return true;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while saving marg setting. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Returns a new list holding the grid's row objects in view order; the objects themselves
        /// are not copied, so changes made to them also change the grid's data.
        /// </summary>
        private List<MargGstLedgerSettings> ReadMargGstLedgerSettings()
        {
            try
            {
                var listMargGstLedgerSetting = new List<MargGstLedgerSettings>();
                var setLstMargGstLedgerSetting = dgGstLedgerSetting.View.Records;
                if (setLstMargGstLedgerSetting != null)
                {
                    var count = setLstMargGstLedgerSetting.Count;
                    for (int i = 0; i < count; i++)
                    {
                        listMargGstLedgerSetting.Add(setLstMargGstLedgerSetting[i].Data as MargGstLedgerSettings);
                    }
                }
                return listMargGstLedgerSetting;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while saving marg setting. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// CheckedChanged fires both when Yes is checked and when choosing No unchecks it, so the
        /// SupplierName column follows either change; during load this runs before the settings
        /// grid has columns, and PopulateMargSettings applies the same rule itself.
        /// </summary>
        private void RbYesCommonSuppliers_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (dgSettingLayout.Columns != null && dgSettingLayout.Columns[nameof(MargGSTR2Settings.SupplierName)] != null)
                {
                    dgSettingLayout.Columns[nameof(MargGSTR2Settings.SupplierName)].Visible = rbYesCommonSuppliers.Checked;
                }
            }
            catch (Exception exception)
            {

                string message = "Exception while handling common customer selection changed event. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void btnSelectMargGSTR2Folder_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog fdb = new FolderBrowserDialog
                {
                    ShowNewFolderButton = true
                };
                DialogResult dr = fdb.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    txtMargGSTR2File.Text = string.Empty;
                }
            }
            catch (Exception exception)
            {
                string message = "Exception while selecting marg b2b folder. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// FilterIndex is 1-based, so 2 opens the dialog on the Excel filter; the path is set only
        /// on OK, so cancelling keeps the previous path.
        /// </summary>
        private void BtnSelectMargGSTR2File_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog ofdTallyFile = new OpenFileDialog
                {
                    Title = "Browse Marg GSTR2 File",
                    CheckFileExists = true,
                    CheckPathExists = true,
                    DefaultExt = "csv",
                    Filter = "csv files (*.csv)|*.csv|excel files (*.xls,*.xlsx)|*.xls*",
                    FilterIndex = 2,
                    RestoreDirectory = true,
                    ReadOnlyChecked = true,
                    ShowReadOnly = true
                };

                if (ofdTallyFile.ShowDialog() == DialogResult.OK)
                {
                    txtMargGSTR2File.Text = ofdTallyFile.FileName;
                }
            }
            catch (Exception exception)
            {
                string message = "Exception while selecting marg b2b file. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void RbCommonPurchaseLedger_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The common purchase ledger combo can be used only while the common option is
                // checked.
                cbPurchaseLedgerNames.Enabled = rbCommonPurchaseLedger.Checked;
            }
            catch (Exception exception)
            {

                string message = "Exception while handling common purchase ledger check changed event. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private List<MargGstLedgerSettings> GetMargGstLedgerSettings()
        {
            try
            {
                IUIHelper uiHelper = new UIHelper();
                // A new UIHelper reads this company's saved GST ledger rows.
                return uiHelper.GetMargGSTR2GstLedgerSettings(CompanyId);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting marg gst ledger settings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Going to common saves the current rows and shows only the first one; going back rebinds
        /// the saved rows. With five rows, common mode shows row one alone, and switching back
        /// shows all five again, keeping any edits to row one because it is the same object.
        /// </summary>
        private void RbCommonGstLedger_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (dgGstLedgerSetting.Columns != null && dgGstLedgerSetting.Columns[nameof(MargGstLedgerSettings.TaxRate)] != null)
                {
                    dgGstLedgerSetting.Columns[nameof(MargGstLedgerSettings.TaxRate)].Visible = !rbCommonGstLedger.Checked;
                    if (rbCommonGstLedger.Checked)
                    {
                        InMemoryMargGstLedgerSettings = ReadMargGstLedgerSettings();
                        // With zero or one row the grid keeps its current source, since there is
                        // nothing to hide.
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
            catch (Exception exception)
            {
                string message = "Exception while handling common purchase ledger check changed event. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void BtnDeleteGstLedgerSettings_Click(object sender, EventArgs e)
        {
            try
            {
                // Removes the selected rows, which the designer allows through AllowDeleting;
                // SaveMargSettings reads whatever rows remain.
                dgGstLedgerSetting.DeleteSelectedRecords();
            }
            catch (Exception exception)
            {
                string message = "Exception while deleting gst ledger setting record. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void CbPurchaseLedgerNames_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Ignored when nothing is selected or the common purchase ledger option is off, so
                // per-row ledgers are left alone in % wise mode.
                if (cbPurchaseLedgerNames.SelectedValue == null || !rbCommonPurchaseLedger.Checked)
                {
                    return;
                }
                var selectedPurchaseLedger = cbPurchaseLedgerNames.SelectedValue.ToString();
                // Every settings row gets the chosen ledger; rebinding and refreshing the grid
                // make the change visible at once, and SaveMargSettings applies the same overwrite
                // again on save.
                foreach (var margSettings in MargSettingsList)
                {
                    margSettings.PurchaseLedger = selectedPurchaseLedger;
                }
                dgSettingLayout.DataSource = MargSettingsList;
                dgSettingLayout.Refresh();
            }
            catch (Exception exception)
            {
                string message = "Exception while handling purchase ledger selected index changed. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        #endregion Form Event Methods
    }
}
