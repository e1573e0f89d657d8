/*
 * Collects the settings needed to import a GSTR1 sales file, saves them for the current company,
 * checks them against the tax rates found in the chosen file, and then passes the settings and the
 * parsed file to one of two field-mapping forms. On load it reads the saved settings and fills the
 * ledger combo boxes from the shared ledgers map. It then either restores the saved radio answers
 * or seeds default rows for every tax rate, within and outside the state. The Next button first
 * saves the grids after duplicate checks, then reads the .xls, .xlsx or .csv file into a DataTable
 * and collects the distinct local and central rates. It opens the next form only if every rate has
 * GST ledgers, a voucher type and a sales ledger. The GST ledger grid switches between one common
 * row and per-rate rows, and InMemoryMargGstLedgerSettings keeps the per-rate rows so they come
 * back when common mode is turned off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BusinessEntity;
using BusinessEntity.ECommerce.Marg;
using BusinessEntity.Interface;
using BusinessLayer;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using JaldeTix.Utility;
using ExcelDataUtility;
using log4net;
using Utility;
using Utility.Interface;

namespace JaldeTix.ECommerce.Marg.GSTR1
{
    public partial class MargGstr1IntegrationQuestionnaireForm : Form
    {
        /// <summary>
        /// Logger named after the declaring type, so log lines from this form carry its class name.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Ledger lists keyed by category name, such as "SalesLedger" and "ExpenseLedgers". The
        /// constructor replaces this with the metadata's own dictionary, so entries added by
        /// PopulateRequiredLedgers land in that same shared object and other users of the metadata
        /// see them too.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// Kept so it can be handed unchanged to whichever field-mapping form btnNext_Click opens.
        /// </summary>
        private IEntityMetadata EntityMetadata;
        /// <summary>
        /// Set once in the constructor from the metadata's company; every read, save and delete of
        /// stored settings is keyed by it.
        /// </summary>
        public Guid CompanyId
        {
            get;
        }

        /// <summary>
        /// Rows bound to dgSettingLayout, one per state and tax-rate pair. Grid edits write
        /// straight into these objects, and SaveMargSettings rebuilds the list from the grid's
        /// records before it is stored.
        /// </summary>
        public List<MargGSTR1Settings> MargSettingsList { get; set; } = new List<MargGSTR1Settings>();
        /// <summary>
        /// GST ledger rows, first the list bound by PopulateGstLedgerGrid and later the rows
        /// SaveMargSettings reads back from the grid; ValidateTaxRates checks them through the
        /// bundle built in btnNext_Click.
        /// </summary>
        public List<MargGstLedgerSettings> MargGstLedgerSettingsList = new List<MargGstLedgerSettings>();
        /// <summary>
        /// Per-rate GST ledger rows kept aside while the grid shows only the single common row, so
        /// switching back to percent-wise mode can restore them.
        /// </summary>
        public List<MargGstLedgerSettings> InMemoryMargGstLedgerSettings = new List<MargGstLedgerSettings>();
        /// <summary>
        /// Maps a numeric rate to the display name used in the TaxRate fields of both grids.
        /// SetLocalAndCentralTaxNames looks it up with int rates, which C# converts implicitly to
        /// decimal keys (for example 18 becomes 18m).
        /// </summary>
        private Dictionary<decimal, string> TaxRatesMap = new Dictionary<decimal, string>();
        /// <summary>
        /// Sales child voucher types from the business layer; when there is exactly one, it becomes
        /// the default voucher type for the seeded rows.
        /// </summary>
        private List<string> salesChildVoucherTypes = new List<string>();
        /// <summary>
        /// File utility passed through to the next form.
        /// </summary>
        private IFileUtility FileUtility;
        /// <summary>
        /// Injected UI helper used for the company check and passed to the next form; loading and
        /// saving settings create their own UIHelper instances instead.
        /// </summary>
        private IUIHelper UiHelper;

        public MargGstr1IntegrationQuestionnaireForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            this.EntityMetadata = entityMetadata;
            this.FileUtility = fileUtility;
            this.UiHelper = uiHelper;
            this.CompanyId = this.EntityMetadata.Company.Guid;
            // The metadata must carry a company and a ledgers dictionary here, because both are
            // read before any control exists.
            this.ledgersMap = this.EntityMetadata.Ledgers;
            // Creates the controls and wires their events; it must run before Load, which reads
            // and sets those controls.
            InitializeComponent();
        }

        /// <summary>
        /// Shows the error message.
        /// </summary>
        /// <param name="message">The message.</param>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                // With the default false, the text passed in is not shown and a fixed generic
                // message appears instead. Catch blocks rely on this so that exception details go
                // only to the log, while validation messages pass true to show their own text.
                if (showDetailException)
                {
                    MessageBox.Show(message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while showing error message dialog. Exception: " +
                    ExceptionUtility.GetExceptionDetail(ex));
                // Rethrows after logging so a failure to show the dialog still reaches the
                // caller's own handler.
                throw;
            }
        }

        /// <summary>
        /// Sets the tax rates map.
        /// </summary>
        private void SetTaxRatesMap()
        {
            try
            {
                // Replaces the whole map. This must run before default rows are seeded in Load and
                // before file rates are looked up in SetLocalAndCentralTaxNames.
                this.TaxRatesMap = new GstRateUtility().GetTaxRatesMap();
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while setting sales types map. Exception: " +
                    ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Populates the required ledgers.
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                // Each of the four categories is fetched only if its key is missing, so ledgers
                // already present in the shared metadata are reused and only absent ones cost a
                // business-layer call.
                ILedgerBL ledgerBL = new LedgerBL();
                if (!this.ledgersMap.ContainsKey("TaxLedger"))
                {
                    this.ledgersMap["TaxLedger"] = ledgerBL.GetAllTaxesLedgers();
                }

                if (!this.ledgersMap.ContainsKey("SalesAndExpenseLedger"))
                {
                    this.ledgersMap["SalesAndExpenseLedger"] = ledgerBL.GetAllSalesLedgerNames();
                }

                if (!this.ledgersMap.ContainsKey("SalesLedger"))
                {
                    this.ledgersMap["SalesLedger"] = ledgerBL.GetSalesLedgerNames();
                }

                if (!this.ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    this.ledgersMap["ExpenseLedgers"] = ledgerBL.GetAllExpenseLedgers();
                }
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while populating required ledgers. Exception " +
                    ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Populates the sales ledger.
        /// </summary>
        private void PopulateSalesLedger()
        {
            try
            {
                List<string> salesLedgers = null;
                // A missing map or key gives an empty list, so the combo box always gets a data
                // source.
                if (this.ledgersMap != null && this.ledgersMap.ContainsKey("SalesLedger"))
                {
                    salesLedgers = this.ledgersMap["SalesLedger"].Select(l => l.Name).ToList();
                }
                else
                {
                    salesLedgers = new List<string>();
                }

                // Sorted in place with the default string comparer, so the names appear
                // alphabetically in the drop-down.
                salesLedgers.Sort();
                // The combo box is bound to plain names, so SelectedValue is the ledger name
                // string that the sales ledger code copies into the rows.
                this.cbSalesLedgerNames.DataSource = salesLedgers;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while populating sales ledgers. Exception: " +
                    ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Populates the shipping expense ledger.
        /// </summary>
        private void PopulateShippingExpenseLedger()
        {
            try
            {
                List<string> salesLedgers = null;
                // Same pattern as PopulateSalesLedger but for the "ExpenseLedgers" category; a
                // missing key leaves the shipping expense combo empty but still bound.
                if (this.ledgersMap != null && this.ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    salesLedgers = this.ledgersMap["ExpenseLedgers"].Select(l => l.Name).ToList();
                }
                else
                {
                    salesLedgers = new List<string>();
                }

                salesLedgers.Sort();
                // The chosen name is later read back through the Text property in
                // SaveMargSettings, not through SelectedValue.
                this.cbExpenseLedgerNames.DataSource = salesLedgers;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while populating shipping expense ledgers. Exception: " +
                    ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Populates the sales child voucher types.
        /// </summary>
        private void PopulateSalesChildVoucherTypes()
        {
            try
            {
                // The list is fetched only while it is null or empty, so an empty result from the
                // business layer is requested again on the next call.
                if (this.salesChildVoucherTypes == null || this.salesChildVoucherTypes.Count == 0)
                {
                    IVoucherTypeBL voucherTypeBL = new VoucherTypeBL();
                    this.salesChildVoucherTypes = voucherTypeBL.GetAllSalesChildVouchers();
                }
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while populating sales child voucher types. Exception " +
                    ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void MargIntegrationQuestionnaireForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Saved settings come from a freshly created UIHelper; a null or empty result is
                // treated below as a first run.
                IUIHelper uIHelper = new UIHelper();
                this.MargSettingsList = uIHelper.GetMargGSTR1Settings(this.CompanyId);
                // The tax map and voucher types are loaded first because the default rows seeded
                // below are built from them.
                this.SetTaxRatesMap();
                this.PopulateSalesChildVoucherTypes();
                string dummyTaxVoucher = string.Empty;
                // A default voucher type is filled only when there is exactly one sales child
                // voucher type. With two or more, it stays empty, and ValidateMargSettings will
                // ask for a voucher type on each used row until the user picks one.
                if (this.salesChildVoucherTypes != null && this.salesChildVoucherTypes.Count == 1)
                {
                    dummyTaxVoucher = this.salesChildVoucherTypes[0];
                }

                // Ledgers are loaded before the combo boxes are filled and before the saved combo
                // text is restored below.
                this.PopulateRequiredLedgers();
                this.PopulateSalesLedger();
                this.PopulateShippingExpenseLedger();
                // First run: pick default answers and seed the settings grid. The include-exempted
                // radios are left unchecked, so that answer saves as false unless the user picks
                // Yes.
                if (this.MargSettingsList == null || !this.MargSettingsList.Any())
                {
                    // Checking Yes here raises rbYesCommonCustomers_CheckedChanged;
                    // PopulateMargSettings sets the CustomerName column's visibility again after
                    // adding it, so the answer still takes effect.
                    rbYesCommonCustomers.Checked = true;
                    rbYesAccountingWithInventory.Checked = true;
                    rbPctWiseSalesLedger.Checked = true;
                    rbPctWiseGstLedger.Checked = true;
                    // Percent-wise was just chosen, so this disables the common sales ledger
                    // combo.
                    this.cbSalesLedgerNames.Enabled = this.rbCommonSalesLedger.Checked;
                    // Two rows are seeded per tax rate: first every rate as "Within State", then
                    // every rate as "Outside State". For example, a map of five rates gives ten
                    // rows. ValidateMargSettings later finds rows by exact tax name and these
                    // exact state strings.
                    foreach (string taxRate in this.TaxRatesMap.Values)
                    {
                        MargGSTR1Settings margGSTR1Settings = new MargGSTR1Settings();
                        margGSTR1Settings.TaxRate = taxRate;
                        margGSTR1Settings.StateName = "Within State";
                        margGSTR1Settings.VoucherType = dummyTaxVoucher;
                        this.MargSettingsList.Add(margGSTR1Settings);
                    }
                    foreach (string taxRate in this.TaxRatesMap.Values)
                    {
                        MargGSTR1Settings margGSTR1Settings = new MargGSTR1Settings();
                        margGSTR1Settings.TaxRate = taxRate;
                        margGSTR1Settings.StateName = "Outside State";
                        margGSTR1Settings.VoucherType = dummyTaxVoucher;
                        this.MargSettingsList.Add(margGSTR1Settings);
                    }
                }
                else
                {
                    // Form-wide answers are read from the first row only; SaveMargSettings writes
                    // the same values onto every row, so any row would give the same answer.
                    rbYesCommonCustomers.Checked = this.MargSettingsList[0].IsCommonCustomer;
                    rbYesAccountingWithInventory.Checked = this.MargSettingsList[0].IsAccountingWithInventory;
                    rbYesIncludeExemptedRecords.Checked = this.MargSettingsList[0].IncludeExemptedRecords;
                    // The No buttons are set explicitly because setting a radio button's Checked
                    // to false does not check its partner. Without this, a saved false would leave
                    // both buttons in the pair unchecked.
                    rbNoCommonCustomers.Checked = !rbYesCommonCustomers.Checked;
                    rbNoAccountingWithInventory.Checked = !rbYesAccountingWithInventory.Checked;
                    rbNoIncludeExemptedRecords.Checked = !rbYesIncludeExemptedRecords.Checked;
                    rbCommonSalesLedger.Checked = this.MargSettingsList[0].IsCommonSalesLedger;
                    rbPctWiseSalesLedger.Checked = !this.MargSettingsList[0].IsCommonSalesLedger;
                    rbCommonGstLedger.Checked = this.MargSettingsList[0].IsCommonGstLedger;
                    rbPctWiseGstLedger.Checked = !this.MargSettingsList[0].IsCommonGstLedger;
                    // The combo box is usable only in common sales ledger mode, matching
                    // rbCommonSalesLedger_CheckedChanged.
                    this.cbSalesLedgerNames.Enabled = this.rbCommonSalesLedger.Checked;
                    // A blank saved name leaves the combo box on whatever binding selected.
                    if (!string.IsNullOrWhiteSpace(this.MargSettingsList[0].SalesLedger))
                    {
                        this.cbSalesLedgerNames.Text = this.MargSettingsList[0].SalesLedger;
                    }

                    if (!string.IsNullOrWhiteSpace(this.MargSettingsList[0].ShippingExpenseLedgerName))
                    {
                        this.cbExpenseLedgerNames.Text = this.MargSettingsList[0].ShippingExpenseLedgerName;
                    }
                }

                // The GST grid is built after the radio answers are restored, because it reads
                // them to decide the TaxRate column's visibility and how many default rows to
                // create.
                this.PopulateGstLedgerGrid();
                // This starts as the same list object the GST grid is bound to, so switching to
                // common mode before any edit has per-rate rows to come back to.
                this.InMemoryMargGstLedgerSettings = this.MargGstLedgerSettingsList;
                // The settings grid is built last, after MargSettingsList has been loaded or
                // seeded and the common-customer answer is known.
                this.PopulateMargSettings();
            }
            catch (Exception ex)
            {
                // Any load failure is logged in full, the user sees only the generic error text,
                // and the form closes.
                string exceptionMessage = "Exception while loading the marg integration questionnaire Form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(exceptionMessage);
                this.ShowErrorMessage(exceptionMessage);
                this.Close();
            }
        }

        private void PopulateGstLedgerGrid()
        {
            try
            {
                // Columns are cleared first so a repeated call does not stack duplicate columns.
                this.dgGstLedgerSetting.Columns.Clear();
                // Each of the four combo columns stores the selected item's Name in the bound
                // property named by MappingName; the selector supplies the drop-down items.
                this.dgGstLedgerSetting.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = "TaxRate",
                    HeaderText = "Tax Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxRateSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend,
                });
                this.dgGstLedgerSetting.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = "SGST",
                    HeaderText = "SGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend,
                });
                this.dgGstLedgerSetting.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = "CGST",
                    HeaderText = "CGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend,
                });
                this.dgGstLedgerSetting.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = "IGST",
                    HeaderText = "IGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend,
                });

                // The TaxRate column is shown only in percent-wise mode, where each row belongs to
                // one rate; rbCommonGstLedger_CheckedChanged keeps this in step later.
                if (this.dgGstLedgerSetting.Columns != null && this.dgGstLedgerSetting.Columns["TaxRate"] != null)
                {
                    this.dgGstLedgerSetting.Columns["TaxRate"].Visible = this.rbPctWiseGstLedger.Checked;
                }

                this.dgGstLedgerSetting.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;
                // Saved GST ledger rows are read from storage on every call; a null or empty
                // result is treated as no saved rows.
                List<MargGstLedgerSettings> margGstLedgerSettings = this.GetMargGstLedgerSettings();
                if (margGstLedgerSettings == null || !margGstLedgerSettings.Any())
                {
                    // No saved rows: one row per tax rate except "Tax - 0%", or just the first
                    // non-zero rate in common mode. For example, rates "Tax - 0%", "Tax - 5%" and
                    // "Tax - 12%" give rows for 5% and 12% in percent-wise mode, but only 5% in
                    // common mode.
                    foreach (string taxRate in this.TaxRatesMap.Values)
                    {
                        if (!taxRate.Equals("Tax - 0%"))
                        {
                            MargGstLedgerSettings margGstLedgerSetting = new MargGstLedgerSettings();
                            margGstLedgerSetting.TaxRate = taxRate;
                            margGstLedgerSettings.Add(margGstLedgerSetting);
                            if (this.rbCommonGstLedger.Checked)
                            {
                                break;
                            }
                        }
                    }
                }

                // The field and the grid share this one list object, so grid edits are visible
                // through the field.
                this.MargGstLedgerSettingsList = margGstLedgerSettings;
                this.dgGstLedgerSetting.DataSource = margGstLedgerSettings;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while populating gst ledger grid. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void PopulateMargSettings()
        {
            try
            {
                // Columns are added without clearing first, so this method expects to run once per
                // form, from Load.
                this.dgSettingLayout.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = "StateName",
                    HeaderText = "States",
                    ValueMember = "StateName",
                    DisplayMember = "StateName",
                    IDataSourceSelector = new StateSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend,
                }
                );
                // The settings grid uses a selector that offers zero-rate entries too, unlike the
                // GST ledger grid.
                this.dgSettingLayout.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = "TaxRate",
                    HeaderText = "Tax Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxWithZeroRateSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend,
                });
                this.dgSettingLayout.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = "VoucherType",
                    HeaderText = "Voucher Type",
                    ValueMember = "VoucherType",
                    DisplayMember = "VoucherType",
                    IDataSourceSelector = new SalesVoucherTypeSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend,
                });
                // Free text, not a drop-down; shown only when a common customer is used.
                this.dgSettingLayout.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn()
                {
                    MappingName = "CustomerName",
                    HeaderText = "CustomerName",
                });
                // Per-row sales ledger. In common sales ledger mode,
                // cbSalesLedgerNames_SelectedValueChanged and SaveMargSettings overwrite it on
                // every row.
                this.dgSettingLayout.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = "SalesLedger",
                    HeaderText = "Sales Ledger",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new SalesLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend,
                });

                // Applies the common-customer answer now that the CustomerName column exists;
                // later toggles go through rbYesCommonCustomers_CheckedChanged.
                if (this.dgSettingLayout.Columns != null && this.dgSettingLayout.Columns["CustomerName"] != null)
                {
                    this.dgSettingLayout.Columns["CustomerName"].Visible = this.rbYesCommonCustomers.Checked;
                }

                this.dgSettingLayout.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;
                // Binds the field's list directly, so cell edits change the MargGSTR1Settings
                // objects in MargSettingsList.
                this.dgSettingLayout.DataSource = this.MargSettingsList;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while populating marg settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Handles the Click event of the btnClose control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                // Closing an unsaved form discards grid edits; nothing is stored until Next runs
                // SaveMargSettings.
                this.Close();
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while closing the form. Exception: " +
                    ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(exceptionMessage);
                this.ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// Determines whether [is accounting with inventory] [the specified marg gSTR1 settings].
        /// </summary>
        /// <param name="margGSTR1Settings">The marg gSTR1 settings.</param>
        /// <returns>
        ///   <c>true</c> if [is accounting with inventory] [the specified marg gSTR1 settings]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsAccountingWithInventory(MargGSTR1DataSettings margGSTR1Settings)
        {
            try
            {
                // Decided by the first settings row only, since every row carries the same answer.
                // A null bundle, null list or empty list gives false, which leads to the
                // non-inventory mapping form.
                if (margGSTR1Settings != null && margGSTR1Settings.MargSettingsList != null
                    && margGSTR1Settings.MargSettingsList.Any() && margGSTR1Settings.MargSettingsList[0].IsAccountingWithInventory)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while checking is accounting with inventory. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Processes the marg gstr1 data table.
        /// </summary>
        /// <param name="result">The result.</param>
        private void ProcessMargGstr1DataTable(System.Data.DataTable result)
        {
            try
            {
                // The spreadsheet layout expected here has at least six rows: row 4 holds the
                // column captions and row 5 the sub-captions beneath them. Shorter tables skip
                // straight to the header step below.
                if (result.Rows.Count >= 6)
                {
                    int columnCount = result.Columns.Count;
                    System.Data.DataRow headerRow = result.Rows[4];
                    System.Data.DataRow headerMappingRow = result.Rows[5];
                    // For each column with a sub-caption, the caption becomes
                    // "caption_subcaption". A blank caption, as under a merged cell, borrows the
                    // caption of the column on its left after that column has itself been
                    // rewritten. For example, captions "SGST" and "" with sub-captions "%age" and
                    // "Amount" give "SGST_%age" and "SGST_%age_Amount".
                    for (int index = 0; index < columnCount; index++)
                    {
                        // Columns whose sub-caption is blank keep their caption unchanged; the
                        // warning names the column by its 1-based position.
                        if (string.IsNullOrWhiteSpace(headerMappingRow[index].ToString()) && string.IsNullOrWhiteSpace(headerMappingRow[index].ToString()))
                        {
                            this._logger.Warn($"{index + 1} column header is blank.");
                            continue;
                        }
                        else if (string.IsNullOrWhiteSpace(headerMappingRow[index].ToString()))
                        {
                            continue;
                        }

                        if (!string.IsNullOrWhiteSpace(headerRow[index].ToString()))
                        {
                            headerRow[index] = headerRow[index]?.ToString() + "_" + headerMappingRow[index].ToString();
                        }
                        else
                        {
                            headerRow[index] = headerRow[index - 1]?.ToString() + "_" + headerMappingRow[index].ToString();
                        }
                    }

                    // Remove first 4 rows.
                    for (int index = 0; index < 4; index++)
                    {
                        // Always removing index 0 four times drops the first four rows, so the
                        // combined header row becomes row 0 and the sub-caption row becomes row 1.
                        result.Rows.RemoveAt(0);
                    }

                    // Drops the sub-caption row, leaving the combined headers directly above the
                    // data.
                    result.Rows.RemoveAt(1);
                }

                // Runs for both the reshaped six-row layout and shorter tables: row 0 is treated
                // as the header row.
                if (result.Rows.Count > 0)
                {
                    // The first column is dropped before naming, so the headers are read from the
                    // remaining columns.
                    result.Columns.RemoveAt(0);
                    System.Data.DataRow headerRow = result.Rows[0];
                    // Each column is renamed to the text in its header cell. DataTable rejects two
                    // columns with the same name, so duplicate header texts make this throw and
                    // the error is logged and rethrown.
                    foreach (System.Data.DataColumn column in result.Columns)
                    {
                        column.ColumnName = headerRow[column].ToString();
                    }

                    // The seventh remaining column (index 6) is renamed "LocalOrCentral" whatever
                    // its header text said.
                    if (result.Columns.Count > 6)
                    {
                        result.Columns[6].ColumnName = "LocalOrCentral";
                    }

                    // The header row is removed last, so the table returned holds data rows only.
                    result.Rows.RemoveAt(0);
                }
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while processing marg gstr1 datatable. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads the marg GSTR1 file.
        /// </summary>
        /// <returns></returns>
        private System.Data.DataTable ReadMargGstr1File(MargGSTR1DataSettings margGSTR1Settings)
        {
            try
            {
                // The file type is chosen from the extension alone; the file contents are not
                // inspected.
                string fileExtension = System.IO.Path.GetExtension(margGSTR1Settings.MargFileName);
                if (string.IsNullOrWhiteSpace(fileExtension))
                {
                    this._logger.Info("File has invalid extension.");
                }

                System.Data.DataTable resultTable = null;
                // ToUpper makes the match case-insensitive, so ".xlsx" and ".XLSX" take the same
                // branch.
                switch (fileExtension.ToUpper())
                {
                    case ".XLS":
                    case ".XLSX":
                        // Only the workbook's first table is used, and it is reshaped so that
                        // columns get names such as "SGST_%age".
                        resultTable = new ExcelDataHelper().ReadExcelDataV1(margGSTR1Settings.MargFileName, true).Tables[0];
                        this.ProcessMargGstr1DataTable(resultTable);
                        break;
                    case ".CSV":
                        // CSV data is returned as the CSV helper reads it, without the header
                        // reshaping used for Excel, so its column names must already match the
                        // ones read later.
                        resultTable = new CsvDataHelper().ReadExcelData(margGSTR1Settings.MargFileName);
                        break;
                }

                // Any other extension reaches here with resultTable still null.
                return resultTable;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while reasing marg gstr1 data file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void SetLocalAndCentralTaxNames(System.Data.DataTable margDataTable, List<string> localTaxNames, List<string> centralTaxNames,
            List<int> InvalidLocalTaxRates, List<int> invalidCentralTaxRates)
        {
            try
            {
                // Sets collapse repeated rates, so each distinct rate is named or reported once
                // however many rows share it.
                HashSet<int> localTaxRates = new HashSet<int>();
                HashSet<int> centralTaxRates = new HashSet<int>();
                foreach (System.Data.DataRow row in margDataTable.Rows)
                {
                    // Every row must have both "SGST_%age" and "IGST_%age" columns; DataRow's
                    // indexer throws for a missing column name, and the error is logged and
                    // rethrown.
                    string sgst = row["SGST_%age"].ToString();
                    string igst = row["IGST_%age"].ToString();
                    if (!string.IsNullOrWhiteSpace(sgst))
                    {
                        localTaxRates.Add((int)(Convert.ToDouble(sgst) * 2));
                    }

                    if (!string.IsNullOrWhiteSpace(igst))
                    {
                        // IGST already is the full central rate and is only truncated; "18" gives
                        // 18 and "0.25" gives 0.
                        centralTaxRates.Add((int)Convert.ToDouble(igst));
                    }
                }

                foreach (int taxRate in localTaxRates)
                {
                    // Zero rates are neither named nor reported here; ValidateMargSettings adds
                    // the "Tax - 0%" rows to its own checks instead.
                    if (taxRate != 0)
                    {
                        // A rate with no entry in the tax map goes to the invalid list for
                        // ValidateTaxRates to report. For example, a file with SGST 14 gives a
                        // local rate of 28, which is invalid unless the map has a key of 28.
                        if (!this.TaxRatesMap.ContainsKey(taxRate))
                        {
                            InvalidLocalTaxRates.Add(taxRate);
                            continue;
                        }

                        localTaxNames.Add(this.TaxRatesMap[taxRate]);
                    }
                }

                foreach (int taxRate in centralTaxRates)
                {
                    if (taxRate != 0)
                    {
                        if (!this.TaxRatesMap.ContainsKey(taxRate))
                        {
                            invalidCentralTaxRates.Add(taxRate);
                            continue;
                        }

                        centralTaxNames.Add(this.TaxRatesMap[taxRate]);
                    }
                }
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while setting local and central tax rates. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private bool ValidateTaxRates(List<string> localTaxNames, List<string> centralTaxNames, List<int> invalidLocalTaxRates, List<int> invalidCentralTaxRates, MargGSTR1DataSettings margGSTR1Settings)
        {
            try
            {
                // Unknown rates are reported before any ledger checks, all in one message such as
                // "5,28". Only local rates are reported when both lists have entries.
                if (invalidLocalTaxRates != null && invalidLocalTaxRates.Any())
                {
                    string invalidRateMessage = "Do not find local tax rate name details for rates: " + string.Join(",", invalidLocalTaxRates.ToArray());
                    this.ShowErrorMessage(invalidRateMessage, true);
                    return false;
                }

                if (invalidCentralTaxRates != null && invalidCentralTaxRates.Any())
                {
                    string invalidRateMessage = "Do not find central tax rate name details for rates: " + string.Join(",", invalidCentralTaxRates.ToArray());
                    this.ShowErrorMessage(invalidRateMessage, true);
                    return false;
                }

                foreach (string localTaxName in localTaxNames)
                {
                    MargGstLedgerSettings margGstLedgerSetting = null;
                    // In common mode the first GST ledger row serves every rate. SaveMargSettings
                    // blanks TaxRate on these rows in that mode, so a lookup by tax name would
                    // find nothing.
                    if (this.rbCommonGstLedger.Checked)
                    {
                        margGstLedgerSetting = margGSTR1Settings.MargGstLedgerSettingsList[0];
                    }
                    else if (margGSTR1Settings != null && margGSTR1Settings.MargGstLedgerSettingsList != null
                        && margGSTR1Settings.MargGstLedgerSettingsList.Any())
                    {
                        // In percent-wise mode the row whose TaxRate equals the rate name exactly
                        // is used; no match means that rate has no ledger row.
                        margGstLedgerSetting = margGSTR1Settings.MargGstLedgerSettingsList
                                                .FirstOrDefault(m => m.TaxRate.Equals(localTaxName));
                    }

                    if (margGstLedgerSetting != null)
                    {
                        // Local rates need both SGST and CGST ledgers named. The loop stops at the
                        // first failing rate, and a false return keeps the user on this form.
                        if (string.IsNullOrWhiteSpace(margGstLedgerSetting.SGST))
                        {
                            string errorMessage = "Kindly provide valid SGST Rates for tax rate: " + localTaxName;
                            this.ShowErrorMessage(errorMessage, true);
                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(margGstLedgerSetting.CGST))
                        {
                            string errorMessage = "Kindly provide valid CGST Rates for tax rate: " + localTaxName;
                            this.ShowErrorMessage(errorMessage, true);
                            return false;
                        }
                    }
                    else
                    {
                        string errorMessage = "Kindly provide valid CGST/SGST Rates for tax rate: " + localTaxName;
                        this.ShowErrorMessage(errorMessage, true);
                        return false;
                    }
                }

                foreach (string centralTaxName in centralTaxNames)
                {
                    MargGstLedgerSettings margGstLedgerSetting = null;
                    if (this.rbCommonGstLedger.Checked)
                    {
                        margGstLedgerSetting = margGSTR1Settings.MargGstLedgerSettingsList[0];
                    }
                    else if (margGSTR1Settings != null && margGSTR1Settings.MargGstLedgerSettingsList != null
                        && margGSTR1Settings.MargGstLedgerSettingsList.Any())
                    {
                        margGstLedgerSetting = margGSTR1Settings.MargGstLedgerSettingsList
                                                .FirstOrDefault(m => m.TaxRate.Equals(centralTaxName));
                    }

                    if (margGstLedgerSetting != null)
                    {
                        // Central rates need only the IGST ledger named.
                        if (string.IsNullOrWhiteSpace(margGstLedgerSetting.IGST))
                        {
                            string errorMessage = "Kindly provide valid IGST Rates for tax rate: " + centralTaxName;
                            this.ShowErrorMessage(errorMessage, true);
                            return false;
                        }
                    }
                    else
                    {
                        string errorMessage = "Kindly provide valid IGST Rates for tax rate: " + centralTaxName;
                        this.ShowErrorMessage(errorMessage, true);
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while validating tax rates. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Validates the GSTR1 File Data.
        /// </summary>
        /// <param name="localTaxNames">The local tax names.</param>
        /// <param name="centralTaxNames">The central tax names.</param>
        /// <param name="margGSTR1Settings">The marg gSTR1 settings.</param>
        /// <returns></returns>
        private bool ValidateMargSettings(List<string> localTaxNames, List<string> centralTaxNames, MargGSTR1DataSettings margGSTR1Settings)
        {
            try
            {
                // "Tax - 0%" is added to both lists, so "Within State" and "Outside State"
                // zero-rate rows are required even when the file contains no zero rates.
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
                    MargGSTR1Settings settings = null;
                    if (margGSTR1Settings != null && margGSTR1Settings.MargSettingsList != null && margGSTR1Settings.MargSettingsList.Any())
                    {
                        // The matching row must have both the tax name and the exact state text
                        // "Within State". SaveMargSettings has already rejected duplicate state
                        // and rate pairs, so at most one row can match.
                        settings = margGSTR1Settings.MargSettingsList.FirstOrDefault(m =>
                        m.TaxRate.Equals(localTaxName) && m.StateName.Equals("Within State"));
                    }

                    if (settings != null)
                    {
                        // Each used local rate needs a voucher type and a sales ledger. The check
                        // stops at the first gap and reports the rate name.
                        if (string.IsNullOrWhiteSpace(settings.VoucherType))
                        {
                            string errorMessage = "Kindly provide valid [Within State -  Voucher Type] name for tax rate: " + localTaxName;
                            this.ShowErrorMessage(errorMessage, true);
                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(settings.SalesLedger))
                        {
                            string errorMessage = "Kindly provide valid [Within State - Sales Ledger] for tax rate: " + localTaxName;
                            this.ShowErrorMessage(errorMessage, true);
                            return false;
                        }
                    }
                    else
                    {
                        string errorMessage = "Kindly provide valid Within State Tax Rate: " + localTaxName;
                        this.ShowErrorMessage(errorMessage, true);
                        return false;
                    }
                }

                foreach (string centralTaxName in centralTaxNames)
                {
                    MargGSTR1Settings settings = null;
                    if (margGSTR1Settings != null && margGSTR1Settings.MargSettingsList != null && margGSTR1Settings.MargSettingsList.Any())
                    {
                        // Central rates are matched against "Outside State" rows, with the same
                        // voucher type and sales ledger checks as above.
                        settings = margGSTR1Settings.MargSettingsList.FirstOrDefault(m =>
                        m.TaxRate.Equals(centralTaxName) && m.StateName.Equals("Outside State"));
                    }

                    if (settings != null)
                    {
                        if (string.IsNullOrWhiteSpace(settings.VoucherType))
                        {
                            string errorMessage = "Kindly provide valid [Outside State - Voucher Type] name for tax rate: " + centralTaxName;
                            this.ShowErrorMessage(errorMessage, true);
                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(settings.SalesLedger))
                        {
                            string errorMessage = "Kindly provide valid [Outside State - Sales Ledger] for tax rate: " + centralTaxName;
                            this.ShowErrorMessage(errorMessage, true);
                            return false;
                        }
                    }
                    else
                    {
                        string errorMessage = "Kindly provide valid Outside State Tax Rate: " + centralTaxName;
                        this.ShowErrorMessage(errorMessage, true);
                        return false;
                    }
                }

                // Takes the added zero-rate name back out on success, so the lists again hold only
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
                this._logger.Error("Exception while validating marg settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Determines whether [is tally and pririra company match].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is tally and pririra company match]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                // Delegates the company check to the injected helper; an exception is logged and
                // rethrown to btnNext_Click's handler.
                return this.UiHelper.IsTallyAndPririRaCompanyMatch();
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while matching Tally and PririRa Company. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Handles the Click event of the btnNext control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                // The company check comes first, so nothing is saved when it fails.
                if (!this.IsTallyAndPririRaCompanyMatch())
                {
                    this.ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // Only a blank path is rejected here; the browse dialog is what checks that a
                // chosen file exists.
                if (string.IsNullOrWhiteSpace(this.txtMargGSTR1File.Text))
                {
                    this.ShowErrorMessage("Kindly select Marg GSTR1 file.", true);
                    this.txtMargGSTR1File.Focus();
                    return;
                }

                // Settings are saved before the file is read, so the user's answers are stored
                // even when the later file checks fail. A false return means a duplicate row was
                // reported, and nothing else happens.
                if (this.SaveMargSettings())
                {
                    // The bundle holds references to the same lists that SaveMargSettings just
                    // rebuilt, so the validators and the next form see exactly what was stored.
                    MargGSTR1DataSettings margGSTR1Settings = new MargGSTR1DataSettings()
                    {
                        MargSettingsList = this.MargSettingsList,
                        MargGstLedgerSettingsList = this.MargGstLedgerSettingsList,
                        MargFileName = this.txtMargGSTR1File.Text
                    };

                    System.Data.DataTable margDataTable = this.ReadMargGstr1File(margGSTR1Settings);
                    List<string> localTaxNames = new List<string>();
                    List<string> centralTaxNames = new List<string>();
                    List<int> InvalidLocalTaxRates = new List<int>();
                    List<int> InvalidCentralTaxRates = new List<int>();
                    // Fills the four empty lists created above with the rate names found in the
                    // file and the rates missing from the tax map.
                    this.SetLocalAndCentralTaxNames(margDataTable, localTaxNames, centralTaxNames, InvalidLocalTaxRates, InvalidCentralTaxRates);

                    // Short-circuit order: settings rows are checked only after every file rate
                    // has known GST ledgers.
                    if (this.ValidateTaxRates(localTaxNames, centralTaxNames, InvalidLocalTaxRates, InvalidCentralTaxRates, margGSTR1Settings)
                        && this.ValidateMargSettings(localTaxNames, centralTaxNames, margGSTR1Settings))
                    {
                        // The first row's accounting-with-inventory answer picks which mapping
                        // form receives the settings and the parsed table.
                        if (this.IsAccountingWithInventory(margGSTR1Settings))
                        {
                            MargGstr1FieldMappingWithInventoryForm margGstr1FieldMappingWithInventoryForm =
                                new MargGstr1FieldMappingWithInventoryForm(this.FileUtility, this.UiHelper, this.EntityMetadata, margGSTR1Settings, margDataTable);
                            // The next form is shown non-modally, and this form closes right
                            // after.
                            margGstr1FieldMappingWithInventoryForm.Show();
                        }
                        else
                        {
                            MargGstr1FieldMappingForm margGstr1FieldMappingForm =
                                new MargGstr1FieldMappingForm(this.FileUtility, this.UiHelper, this.EntityMetadata, margGSTR1Settings, margDataTable);
                            margGstr1FieldMappingForm.Show();
                        }

                        this.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in reading, parsing, validating or saving ends here; the details are
                // logged and the user sees the generic message.
                string exceptionMessage = "Exception while handling next button click event. Exception: " +
                    ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(exceptionMessage);
                this.ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// Shows the success message.
        /// </summary>
        /// <param name="message">The message.</param>
        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Saves the marg settings.
        /// </summary>
        /// <returns></returns>
        private bool SaveMargSettings()
        {
            try
            {
                // The GST ledger rows are taken from the grid's current view, so in common mode
                // this is only the single visible row.
                this.MargGstLedgerSettingsList = this.ReadMargGstLedgerSettings();
                HashSet<string> taxRates = new HashSet<string>();
                foreach (MargGstLedgerSettings margGstLedgerSetting in this.MargGstLedgerSettingsList)
                {
                    // Rows with a blank tax rate are skipped, so in common mode only named rates
                    // are checked for duplicates. For example, two rows both set to "Tax - 5%"
                    // stop the save with a message.
                    if (!string.IsNullOrWhiteSpace(margGstLedgerSetting.TaxRate))
                    {
                        if (!taxRates.Contains(margGstLedgerSetting.TaxRate))
                        {
                            taxRates.Add(margGstLedgerSetting.TaxRate);
                        }
                        else
                        {
                            this.ShowErrorMessage(margGstLedgerSetting.TaxRate + ":Tax Rate is duplicate. Kindly correct it.", true);
                            return false;
                        }
                    }
                }

                // The settings list is rebuilt from the grid's records, in record order, using
                // each record's bound MargGSTR1Settings object.
                Syncfusion.Data.RecordsList settingRows = this.dgSettingLayout.View.Records;
                if (settingRows != null)
                {
                    this.MargSettingsList.Clear();
                    foreach (Syncfusion.Data.RecordEntry entry in settingRows)
                    {
                        MargGSTR1Settings margGSTR1Setting = entry.Data as MargGSTR1Settings;
                        // The form-wide answers are copied onto every row, which is why Load can
                        // read them back from the first row.
                        margGSTR1Setting.IsCommonCustomer = this.rbYesCommonCustomers.Checked;
                        margGSTR1Setting.IsAccountingWithInventory = this.rbYesAccountingWithInventory.Checked;
                        margGSTR1Setting.IncludeExemptedRecords = this.rbYesIncludeExemptedRecords.Checked;
                        margGSTR1Setting.IsCommonSalesLedger = this.rbCommonSalesLedger.Checked;
                        margGSTR1Setting.IsCommonGstLedger = this.rbCommonGstLedger.Checked;
                        // A null combo text is saved as an empty string.
                        margGSTR1Setting.ShippingExpenseLedgerName = this.cbExpenseLedgerNames.Text != null ? this.cbExpenseLedgerNames.Text.ToString() : string.Empty;
                        // In common sales ledger mode, a combo selection overwrites each row's own
                        // sales ledger.
                        if (this.rbCommonSalesLedger.Checked && this.cbSalesLedgerNames.SelectedValue != null)
                        {
                            margGSTR1Setting.SalesLedger = this.cbSalesLedgerNames.SelectedValue.ToString();
                        }

                        this.MargSettingsList.Add(margGSTR1Setting);
                    }

                    // Each state and tax-rate pair may appear once, keyed as "state_rate", for
                    // example "Within State_Tax - 5%". Rows missing either value are skipped.
                    HashSet<string> stateTaxRates = new HashSet<string>();
                    foreach (MargGSTR1Settings margGstLedgerSetting in this.MargSettingsList)
                    {
                        if (!string.IsNullOrWhiteSpace(margGstLedgerSetting.StateName) && !string.IsNullOrWhiteSpace(margGstLedgerSetting.TaxRate))
                        {
                            if (!stateTaxRates.Contains(margGstLedgerSetting.StateName + "_" + margGstLedgerSetting.TaxRate))
                            {
                                stateTaxRates.Add(margGstLedgerSetting.StateName + "_" + margGstLedgerSetting.TaxRate);
                            }
                            else
                            {
                                this.ShowErrorMessage(margGstLedgerSetting.StateName + "-" + margGstLedgerSetting.TaxRate + ":State Name and Tax Rate combination is duplicate. Kindly correct it.", true);
                                return false;
                            }
                        }
                    }
                }

                // In common mode the tax rate is blanked on every GST row before saving, so stored
                // common rows carry no rate, and ValidateTaxRates uses the first row for every
                // rate.
                if (this.rbCommonGstLedger.Checked)
                {
                    foreach (MargGstLedgerSettings margGstLedgerSetting in this.MargGstLedgerSettingsList)
                    {
                        margGstLedgerSetting.TaxRate = string.Empty;
                    }
                }

                IUIHelper uiHelper = new UIHelper();
                // The company's stored settings are deleted and then re-added from both lists, so
                // storage holds only this save, stamped with the Windows user name.
                uiHelper.DeleteMargGSTR1Settings(this.CompanyId);
                uiHelper.AddMargGSTR1Setting(this.CompanyId, this.MargSettingsList, this.MargGstLedgerSettingsList, Environment.UserName);
                return true;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while saving marg setting. Exception: " +
                    ExceptionUtility.GetExceptionDetail(ex));
                // Rethrown so btnNext_Click logs it and shows the generic error.
                throw;
            }
        }

        /// <summary>
        /// Reads the marg gst ledger settings.
        /// </summary>
        /// <returns></returns>
        private List<MargGstLedgerSettings> ReadMargGstLedgerSettings()
        {
            try
            {
                List<MargGstLedgerSettings> margGstLedgerSettings = new List<MargGstLedgerSettings>();
                // Reads from the grid view rather than from a field, so rows added through the
                // grid's add-new row or removed with Delete are included or left out accordingly.
                Syncfusion.Data.RecordsList settingRows = this.dgGstLedgerSetting.View.Records;
                if (settingRows != null)
                {
                    for (int index = 0; index < settingRows.Count; index++)
                    {
                        // Each record's bound object is taken with an as-cast, giving a null entry
                        // for any record that is not a MargGstLedgerSettings.
                        margGstLedgerSettings.Add(settingRows[index].Data as MargGstLedgerSettings);
                    }
                }

                return margGstLedgerSettings;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while saving marg setting. Exception: " +
                    ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the rbYesCommonCustomers control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void rbYesCommonCustomers_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Wired only to the Yes button, but CheckedChanged fires on both check and
                // uncheck, so picking No also comes here and hides the column.
                if (this.dgSettingLayout.Columns != null && this.dgSettingLayout.Columns["CustomerName"] != null)
                {
                    this.dgSettingLayout.Columns["CustomerName"].Visible = this.rbYesCommonCustomers.Checked;
                }
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while handling common customer selection changed event. Exception: " +
                   ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(exceptionMessage);
                this.ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// Handles the Click event of the btnSelectMargGSTR1Folder control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnSelectMargGSTR1Folder_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog
                {
                    ShowNewFolderButton = true
                };
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    this.txtMargGSTR1File.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while selecting marg b2b folder. Exception: " +
                    ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(exceptionMessage);
                this.ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// Handles the Click event of the btnSelectMargGSTR1File control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnSelectMargGSTR1File_Click(object sender, EventArgs e)
        {
            try
            {
                // FilterIndex is 1-based, so 2 preselects the Excel entry; its "*.xls*" pattern
                // matches both .xls and .xlsx. CheckFileExists makes the dialog refuse names of
                // files that do not exist.
                OpenFileDialog dialog = new OpenFileDialog
                {
                    Title = "Browse Marg GSTR1 File",
                    CheckFileExists = true,
                    CheckPathExists = true,
                    DefaultExt = "csv",
                    Filter = "csv files (*.csv)|*.csv|excel files (*.xls,*.xlsx)|*.xls*",
                    FilterIndex = 2,
                    RestoreDirectory = true,
                    ReadOnlyChecked = true,
                    ShowReadOnly = true
                };

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // The path is written only on OK; cancelling leaves the previous path.
                    this.txtMargGSTR1File.Text = dialog.FileName;
                }
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while selecting marg b2b file. Exception: " +
                     ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(exceptionMessage);
                this.ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the rbCommonSalesLedger control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void rbCommonSalesLedger_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Wired only to the Common button; unchecking it when percent-wise is picked also
                // fires, and that disables the combo box.
                this.cbSalesLedgerNames.Enabled = this.rbCommonSalesLedger.Checked;
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while handling common sales ledger check changed event. Exception: " +
                    ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(exceptionMessage);
                this.ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// Gets the marg gst ledger settings.
        /// </summary>
        /// <returns></returns>
        private List<MargGstLedgerSettings> GetMargGstLedgerSettings()
        {
            try
            {
                List<MargGstLedgerSettings> margGstLedgerSettings = new List<MargGstLedgerSettings>();
                IUIHelper uIHelper = new UIHelper();
                // The list created above is replaced by the helper's result; PopulateGstLedgerGrid
                // treats null or empty as no saved rows.
                margGstLedgerSettings = uIHelper.GetMargGSTR1GstLedgerSettings(this.CompanyId);

                return margGstLedgerSettings;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while getting marg gst ledger settings. Exception: " +
                    ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the rbCommonGstLedger control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void rbCommonGstLedger_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Turning common mode on copies the current rows into
                // InMemoryMargGstLedgerSettings and, if there are more than one, shows only the
                // first. Turning it off rebinds the copied rows. For example, three per-rate rows
                // become one visible row and then three again. Because First() returns the same
                // object, edits to the common row show up in the restored list.
                if (this.dgGstLedgerSetting.Columns != null && this.dgGstLedgerSetting.Columns["TaxRate"] != null)
                {
                    this.dgGstLedgerSetting.Columns["TaxRate"].Visible = !this.rbCommonGstLedger.Checked;
                    if (this.rbCommonGstLedger.Checked)
                    {
                        this.InMemoryMargGstLedgerSettings = this.ReadMargGstLedgerSettings();
                        // With zero or one row the data source is left as it is, since there is
                        // nothing to hide.
                        if (this.InMemoryMargGstLedgerSettings.Count > 1)
                        {
                            this.dgGstLedgerSetting.DataSource = new List<MargGstLedgerSettings>() { this.InMemoryMargGstLedgerSettings.First() };
                        }
                    }
                    else
                    {
                        // PopulateGstLedgerGrid applies the same column visibility after building
                        // the columns, so the answer restored during Load takes effect even before
                        // this handler can act.
                        this.dgGstLedgerSetting.DataSource = this.InMemoryMargGstLedgerSettings;
                    }
                }
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while handling common sales ledger check changed event. Exception: " +
                    ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(exceptionMessage);
                this.ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// Handles the Click event of the btnDeleteGstLedgerSettings control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnDeleteGstLedgerSettings_Click(object sender, EventArgs e)
        {
            try
            {
                // The grid allows deleting, so this removes the selected records from the grid;
                // storage changes only when Next saves the remaining records.
                this.dgGstLedgerSetting.DeleteSelectedRecords();
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while deleting gst ledger setting record. Exception: " +
                    ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(exceptionMessage);
                this.ShowErrorMessage(exceptionMessage);
            }
        }

        private void cbSalesLedgerNames_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // A cleared selection, or percent-wise mode, leaves each row's sales ledger as it was.
                if (this.cbSalesLedgerNames.SelectedValue == null || !this.rbCommonSalesLedger.Checked)
                {
                    return;
                }

                // Every settings row, for both states and all rates, gets the same ledger name.
                string selectedValue = this.cbSalesLedgerNames.SelectedValue.ToString();
                foreach (MargGSTR1Settings settings in this.MargSettingsList)
                {
                    settings.SalesLedger = selectedValue;
                }

                // Rebinding the list and refreshing the grid redraws its cells with the new sales
                // ledger values.
                this.dgSettingLayout.DataSource = this.MargSettingsList;
                this.dgSettingLayout.Refresh();
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while handling sales ledger selected index changed. Exception: " +
                     ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(exceptionMessage);
                this.ShowErrorMessage(exceptionMessage);
            }
        }
    }
}
