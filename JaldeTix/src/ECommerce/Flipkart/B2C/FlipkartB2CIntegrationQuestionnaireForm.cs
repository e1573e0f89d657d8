/*
 * Imports a company's sales-report settings into two editable grids, saves them, and checks them
 * against a chosen report file before opening a field-mapping form. On load, stored rows for
 * CompanyId are fetched, the tax-rate maps and ledger lists are filled, and default rows are built
 * when nothing is stored. The radio buttons are set before PopulateGstLedgerGrid and
 * PopulateFlipkartSettings run, because both read them. Next runs a fixed chain: the company
 * check, the file path check, SaveFlipkartSettings (which rewrites storage), reading and filtering
 * the file, collecting rates with SetLocalAndCentralTaxNames, then ValidateTaxRates and
 * ValidateFlipkartSettings. The two settings lists and InMemoryFlipkartGstLedgerSettings are
 * shared by the grids, the event handlers and the save, and the GST grid swaps between the full
 * list and a one-row list when common GST mode is toggled.
 */
using BusinessEntity;
using BusinessEntity.ECommerce.Flipkart;
using BusinessEntity.Interface;
using BusinessLayer;
using ExcelDataUtility;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using JaldeTix.Utility;
using log4net;
using Syncfusion.Data;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.ListView.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.WinForms.DataGrid;
using Utility;
using Utility.Interface;
using Label = System.Windows.Forms.Label;

namespace JaldeTix.ECommerce.Flipkart.B2C
{
    /// <summary>
    /// Questionnaire screen for the B2C sales report. It loads the company's stored settings or
    /// defaults, lets the user edit them in two grids, saves them, and opens the field-mapping step
    /// with the report filtered to sales.
    /// </summary>
    public class FlipkartB2CIntegrationQuestionnaireForm : Form
    {
        /// <summary>
        /// Supplies the company GUID and the ledger map at construction, and is passed unchanged to
        /// whichever field-mapping form Next opens.
        /// </summary>
        private IEntityMetadata EntityMetadata;

        /// <summary>
        /// The logger is named after the declaring type. Every catch block in this form writes the
        /// exception detail here before it rethrows or shows a message.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set once from the entity metadata. All loads and saves are keyed by it.
        /// </summary>
        public Guid CompanyId { get; }

        /// <summary>
        /// Not read by this form's own logic. It is only handed on to the field-mapping form that
        /// Next opens.
        /// </summary>
        private IFileUtility FileUtility;

        /// <summary>
        /// The injected helper, used for the company match check and passed to the next form.
        /// Loads, saves and the GST ledger fetch each create their own UIHelper instead of using
        /// this one.
        /// </summary>
        private IUIHelper UiHelper;

        /// <summary>
        /// Keyed by ledger group name, such as "SalesLedger" or "TaxLedger". The constructor
        /// replaces this initial empty dictionary with the one taken from the entity metadata, and
        /// PopulateRequiredLedgers adds any missing groups to the dictionary held here.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();

        /// <summary>
        /// Bound to dgSettingLayout. SaveFlipkartSettings clears this same list and refills it from
        /// the grid view, and Next passes the list object itself to the next form.
        /// </summary>
        public List<FlipkartSettings> FlipkartSettingsList { get; set; } = new List<FlipkartSettings>();

        /// <summary>
        /// PopulateGstLedgerGrid binds this list to dgGstLedgerSetting. SaveFlipkartSettings then
        /// replaces it with a new list read from the grid view, so after a save it need not be the
        /// grid's data source object.
        /// </summary>
        public List<FlipkartGstLedgerSettings> FlipkartGstLedgerSettingsList = new List<FlipkartGstLedgerSettings>();

        /// <summary>
        /// Holds the full GST ledger list while the grid shows only the common row.
        /// </summary>
        public List<FlipkartGstLedgerSettings> InMemoryFlipkartGstLedgerSettings = new List<FlipkartGstLedgerSettings>();

        /// <summary>
        /// Keys are numeric rates. Values are the rate names used in settings rows.
        /// </summary>
        private Dictionary<decimal, string> TaxRatesMap = new Dictionary<decimal, string>();

        /// <summary>
        /// Same shape as TaxRatesMap. Within this form it is read only to build the default GST
        /// ledger rows when nothing is stored.
        /// </summary>
        private Dictionary<decimal, string> TaxRatesWithoutZeroMap = new Dictionary<decimal, string>();

        /// <summary>
        /// Cached. See PopulateSalesChildVoucherTypes.
        /// </summary>
        private List<string> salesChildVoucherTypes = new List<string>();

        /// <summary>
        /// The designer container. Dispose releases it when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblCommonCustomer;
        private System.Windows.Forms.Label lblAccountingWithInventory;
        private System.Windows.Forms.Label lblDefaultMasterSetting;
        private System.Windows.Forms.RadioButton rbYesCommonCustomers;
        private System.Windows.Forms.RadioButton rbNoCommonCustomers;
        private System.Windows.Forms.Panel panelCommonCustomer;
        private System.Windows.Forms.Panel panelAccoutingWithInventory;
        private System.Windows.Forms.RadioButton rbYesAccountingWithInventory;
        private System.Windows.Forms.RadioButton rbNoAccountingWithInventory;
        /// <summary>
        /// AutoGenerateColumns is false, so only the five columns that PopulateFlipkartSettings
        /// adds in code appear.
        /// </summary>
        private Syncfusion.WinForms.DataGrid.SfDataGrid dgSettingLayout;
        private Syncfusion.WinForms.Controls.SfButton btnNext;
        private Syncfusion.WinForms.Controls.SfButton btnClose;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtFlipkartB2CFile;
        /// <summary>
        /// Despite the B2B in its name, InitializeComponent wires its Click to
        /// btnSelectFlipkartB2CFile_Click.
        /// </summary>
        private System.Windows.Forms.Button btnSelectFlipkartB2BFile;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rbCommonSalesLedger;
        /// <summary>
        /// Has no CheckedChanged handler of its own. Because it shares panel1 with
        /// rbCommonSalesLedger, checking it unchecks that button, and that button's handler
        /// disables the combo.
        /// </summary>
        private System.Windows.Forms.RadioButton rbPctWiseSalesLedger;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rbCommonGstLedger;
        /// <summary>
        /// Has no handler. Switching to it unchecks rbCommonGstLedger, whose handler restores the
        /// full GST ledger list.
        /// </summary>
        private System.Windows.Forms.RadioButton rbPctWiseGstLedger;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Its data source is the sorted sales ledger names. In common sales ledger mode, a
        /// selection is written into every settings row, both on selection and again on save.
        /// </summary>
        private Syncfusion.WinForms.ListView.SfComboBox cbSalesLedgerNames;
        /// <summary>
        /// This is the only grid with AllowDeleting set in InitializeComponent. Its data source
        /// alternates between the full GST ledger list and a one-row list.
        /// </summary>
        private Syncfusion.WinForms.DataGrid.SfDataGrid dgGstLedgerSetting;
        private System.Windows.Forms.Label label4;
        private Syncfusion.WinForms.Controls.SfButton btnDeleteGstLedgerSettings;

        /// <summary>
        /// Dependencies are stored before InitializeComponent runs. No data is bound here; the
        /// grids and combo are filled by the Load handler.
        /// </summary>
        public FlipkartB2CIntegrationQuestionnaireForm(IFileUtility fileUtility, IUIHelper uiHelper,
            IEntityMetadata entityMetadata)
        {
            EntityMetadata = entityMetadata;
            FileUtility = fileUtility;
            UiHelper = uiHelper;
            // CompanyId has only a getter, so this value is fixed for the form's lifetime and keys
            // every load and save.
            CompanyId = EntityMetadata.Company.Guid;
            // This replaces the field's initial empty dictionary with the ledger map from the
            // metadata. Only missing groups are fetched later.
            ledgersMap = EntityMetadata.Ledgers;
            // Creates the controls and wires the handlers, including Load. Nothing is bound to the
            // grids until the form loads.
            InitializeComponent();
        }

        /// <summary>
        /// With showDetailException false, the given message is not shown and a generic text
        /// appears instead. Callers log the detail themselves. If the dialog itself fails, the
        /// error is logged and rethrown.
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
                    MessageBox.Show( "There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fills both rate maps from GstRateUtility, replacing the field instances. TaxRatesMap is
        /// used for the default settings rows and for rate-name lookup in
        /// SetLocalAndCentralTaxNames.
        /// </summary>
        private void SetTaxRatesMap()
        {
            try
            {
                TaxRatesWithoutZeroMap = new GstRateUtility().GetTaxWithoutZeroRatesMap();
                // The full map includes the zero rate. Its values are the rate names, such as "Tax
                // - 0%", that settings rows and validation compare as exact strings.
                TaxRatesMap = new GstRateUtility().GetTaxRatesMap();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting sales types map. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Each ledger group is fetched only when the map lacks its key, so groups already supplied
        /// by the entity metadata are not fetched again.
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                // Ledger lookups use a LedgerBL created here, not the injected helper.
                ILedgerBL ledgerBl = new LedgerBL();
                if (!ledgersMap.ContainsKey("TaxLedger"))
                {
                    // Tax ledgers are stored under "TaxLedger". Within this form, only the
                    // "SalesLedger" group is read back, by PopulateSalesLedger.
                    ledgersMap["TaxLedger"] = ledgerBl.GetAllTaxesLedgers();
                }

                if (!ledgersMap.ContainsKey("SalesAndExpenseLedger"))
                {
                    ledgersMap["SalesAndExpenseLedger"] = ledgerBl.GetAllSalesLedgerNames();
                }

                if (!ledgersMap.ContainsKey("SalesLedger"))
                {
                    // PopulateSalesLedger reads this group to fill the common sales ledger combo,
                    // so this method must run before it.
                    ledgersMap["SalesLedger"] = ledgerBl.GetSalesLedgerNames();
                }

                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ledgersMap["ExpenseLedgers"] = ledgerBl.GetAllExpenseLedgers();
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating required ledgers. Exception " +
                              ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        private void PopulateSalesLedger()
        {
            try
            {
                // Names come from the "SalesLedger" group and are sorted. With no such group, the
                // combo gets an empty list.
                List<string> salesLedgers = null;
                if (ledgersMap != null && ledgersMap.ContainsKey("SalesLedger"))
                {
                    // Only each ledger's Name is kept. Duplicate names stay duplicated in the
                    // combo.
                    salesLedgers = ledgersMap["SalesLedger"].Select(l => l.Name).ToList();
                }
                else
                {
                    salesLedgers = new List<string>();
                }

                // List<string>.Sort with no comparer uses the default, culture-sensitive string
                // comparison.
                salesLedgers.Sort();
                // Setting the data source can raise SelectedValueChanged. During Load,
                // rbCommonSalesLedger is not yet checked at this point, so that handler returns
                // without touching the rows.
                this.cbSalesLedgerNames.DataSource = salesLedgers;

            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating sales ledgers. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        private void PopulateSalesChildVoucherTypes()
        {
            try
            {
                // The voucher types are fetched once and cached. An empty result is fetched again
                // on the next call.
                if (salesChildVoucherTypes == null || salesChildVoucherTypes.Count == 0)
                {
                    IVoucherTypeBL voucherType = new VoucherTypeBL();
                    // Within this form the list is read only by Load, which uses it to choose a
                    // default voucher type.
                    salesChildVoucherTypes = voucherType.GetAllSalesChildVouchers();
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating sales child voucher types. Exception " +
                              ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// 
        /// This method handles the form load events
        /// 
        /// </summary>
        /// 
        /// <param name="sender">
        /// System generated arguments 
        /// </param>
        /// 
        /// <param name="e">
        /// System generated arguments 
        /// </param>
        private void FlipkartIntegrationQuestionnaireForm_Load(object sender, EventArgs e)
        {
            try
            {
                // A new UIHelper is created here rather than using the injected one.
                IUIHelper helper = new UIHelper();
                // Stored rows for this company. An empty result takes the default branch further
                // down.
                FlipkartSettingsList = helper.GetFlipkartB2CSettings(CompanyId);
                // The rate maps must be set before the default rows and grids below are built from
                // them.
                SetTaxRatesMap();
                // Must run before the default voucher type is chosen below, because the choice
                // depends on how many types this returns.
                PopulateSalesChildVoucherTypes();
                string defaultSalesVoucherType = string.Empty;
                // A voucher type is filled in by default only when exactly one sales child voucher
                // type exists. With none or several, the user must choose one.
                if (salesChildVoucherTypes != null && salesChildVoucherTypes.Count == 1)
                {
                    // Example: if the only sales child voucher type is "Sales Online", every
                    // default row and every stored row with a blank voucher type gets "Sales
                    // Online".
                    defaultSalesVoucherType = salesChildVoucherTypes[0];
                }

                if (FlipkartSettingsList != null && FlipkartSettingsList.Any())
                {
                    // The default is applied only to stored rows that have no voucher type. Other
                    // rows keep their saved value.
                    foreach (FlipkartSettings flipkartSettings in FlipkartSettingsList)
                    {
                        // The check against a blank default keeps rows unchanged when no single
                        // voucher type exists.
                        if (string.IsNullOrWhiteSpace(flipkartSettings.VoucherType) &&
                            !string.IsNullOrWhiteSpace(defaultSalesVoucherType))
                        {
                            flipkartSettings.VoucherType = defaultSalesVoucherType;
                        }
                    }
                }

                // Ledgers are loaded after the settings and before the sales ledger combo, which
                // reads the "SalesLedger" group.
                PopulateRequiredLedgers();
                this.PopulateSalesLedger();

                if (FlipkartSettingsList == null || !FlipkartSettingsList.Any()) // If list not present then use default selections
                {
                    // Checking a Yes button unchecks its No partner in the same panel, so the No
                    // buttons need no separate setting in this branch.
                    this.rbYesCommonCustomers.Checked = true;
                    this.rbYesAccountingWithInventory.Checked = true;
                    this.rbPctWiseSalesLedger.Checked = true;
                    // Because % wise is checked, rbCommonGstLedger stays unchecked, so
                    // PopulateGstLedgerGrid adds one default row per nonzero rate and shows the
                    // Tax Rate column.
                    this.rbPctWiseGstLedger.Checked = true;
                    // rbCommonSalesLedger is unchecked here, so the combo starts disabled.
                    this.cbSalesLedgerNames.Enabled = this.rbCommonSalesLedger.Checked;

                    // Adds one row per rate for each state. The state names must match "Within
                    // State" and "Outside State" exactly, because ValidateFlipkartSettings looks
                    // them up by those strings. These rows use the full rate map, while the GST
                    // ledger grid defaults use the map without zero.
                    foreach (string taxRate in this.TaxRatesMap.Values)
                    {
                        FlipkartSettings flipkartSettings = new FlipkartSettings();
                        flipkartSettings.TaxRate = taxRate;
                        flipkartSettings.StateName = "Within State";
                        // When no single default exists, this is an empty string, which
                        // ValidateFlipkartSettings treats as a missing voucher type.
                        flipkartSettings.VoucherType = defaultSalesVoucherType;
                        // Example: with five rate names the two loops add ten rows, five for each
                        // state name.
                        FlipkartSettingsList.Add(flipkartSettings);
                    }

                    foreach (string taxRate in this.TaxRatesMap.Values)
                    {
                        FlipkartSettings flipkartSettings = new FlipkartSettings();
                        flipkartSettings.TaxRate = taxRate;
                        flipkartSettings.StateName = "Outside State";
                        flipkartSettings.VoucherType = defaultSalesVoucherType;
                        FlipkartSettingsList.Add(flipkartSettings);
                    }
                }
                else
                {
                    // Page-level choices are read from the first stored row only.
                    // SaveFlipkartSettings writes the same values to every row.
                    this.rbYesCommonCustomers.Checked =
                        FlipkartSettingsList[0].IsCommonCustomer; //Common customer
                    this.rbYesAccountingWithInventory.Checked =
                        FlipkartSettingsList[0].IsAccountingWithInventory; //Accounting with inventory
                    // Needed when the stored flag is false. Unchecking Yes does not check No on
                    // its own, so without this line neither button would be checked.
                    this.rbNoCommonCustomers.Checked = !this.rbYesCommonCustomers.Checked;
                    this.rbNoAccountingWithInventory.Checked = !this.rbYesAccountingWithInventory.Checked;

                    this.rbCommonSalesLedger.Checked = FlipkartSettingsList[0].IsCommonSalesLedger; // Is common sales ledger marked
                    // Set explicitly for the same reason. A false stored flag would otherwise
                    // leave both buttons unchecked.
                    this.rbPctWiseSalesLedger.Checked = !FlipkartSettingsList[0].IsCommonSalesLedger;

                    this.rbCommonGstLedger.Checked = FlipkartSettingsList[0].IsCommonGstLedger; // Is common gst ledger marked
                    this.rbPctWiseGstLedger.Checked = !FlipkartSettingsList[0].IsCommonGstLedger;

                    // Mirrors what rbCommonSalesLedger_CheckedChanged does, in case the stored
                    // value did not change the button's state and so raised no event.
                    this.cbSalesLedgerNames.Enabled = this.rbCommonSalesLedger.Checked; // Is common sales ledger marked
                    if (!String.IsNullOrWhiteSpace(FlipkartSettingsList[0].SalesLedger))
                    {
                        // The ledger is matched by text against the sorted names that
                        // PopulateSalesLedger loaded earlier in this method.
                        this.cbSalesLedgerNames.Text = FlipkartSettingsList[0].SalesLedger;
                    }
                }

                // The GST ledger grid is built after the radio buttons are set. It reads
                // rbCommonGstLedger to decide how many default rows to add, and rbPctWiseGstLedger
                // to decide whether the Tax Rate column is visible.
                PopulateGstLedgerGrid();
                // The full GST ledger list is kept so that switching from common back to % wise
                // can restore it.
                this.InMemoryFlipkartGstLedgerSettings = FlipkartGstLedgerSettingsList;
                // The settings grid is built last, after the radio buttons have decided whether
                // the customer column is shown.
                PopulateFlipkartSettings();
            }
            catch (Exception exception)
            {
                string message = "Exception while loading the flipkart integration questionnaire Form. Exception: " +
                                 ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                // The user sees only the generic message, while the detail goes to the log. The
                // form is then closed.
                ShowErrorMessage(message);
                this.Close();
            }
        }

        /// <summary>
        /// 
        /// This methods gets flipkart setting list and populates it on the flipkart setting grid 
        /// 
        /// </summary>
        private void PopulateFlipkartSettings()
        {
            try
            {
                // Columns are added without clearing the grid, so calling this again would
                // duplicate them. Combo columns take their choices from the selector classes.
                this.dgSettingLayout.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = "StateName",
                    HeaderText = "States",
                    ValueMember = "StateName",
                    DisplayMember = "StateName",
                    IDataSourceSelector = new StateSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                // Rows in this grid carry the zero rate, which ValidateFlipkartSettings always
                // requires for both state names.
                this.dgSettingLayout.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = "TaxRate",
                    HeaderText = "Tax Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxWithZeroRateSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });


                // ValidateFlipkartSettings requires a voucher type on the Within State row for
                // each local rate and on the Outside State row for each central rate.
                this.dgSettingLayout.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = "VoucherType",
                    HeaderText = "Voucher Type",
                    ValueMember = "VoucherType",
                    DisplayMember = "VoucherType",
                    IDataSourceSelector = new SalesVoucherTypeSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                // A plain text column, so any customer name can be typed. Nothing on this form
                // validates it.
                this.dgSettingLayout.Columns.Add(new GridTextColumn
                {
                    MappingName = "CustomerName",
                    HeaderText = "CustomerName"
                });

                // The per-row sales ledger. In common sales ledger mode, the combo's value
                // overwrites this in every row, both when it is selected and on save.
                this.dgSettingLayout.Columns.Add(new GridComboBoxColumn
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
                    // The customer column is shown only when a common customer is chosen.
                    // rbYesCommonCustomers_CheckedChanged keeps it in step afterwards.
                    this.dgSettingLayout.Columns["CustomerName"].Visible = this.rbYesCommonCustomers.Checked;
                }

                // Fill mode stretches the columns across the grid width, including when the
                // customer column is hidden.
                dgSettingLayout.AutoSizeColumnsMode = AutoSizeColumnsMode.Fill;
                // Grid edits write to the bound FlipkartSettings objects, which
                // SaveFlipkartSettings later reads back through the view's records.
                this.dgSettingLayout.DataSource = this.FlipkartSettingsList;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating flipkart settings. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// 
        /// This method handles the close event
        /// 
        /// </summary>
        /// 
        /// <param name="sender">
        /// System generated arguments 
        /// </param>
        /// 
        /// <param name="e">
        /// System generated arguments 
        /// </param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                // Closing saves nothing. Grid edits since the last Next are dropped.
                this.Close();
            }
            catch (Exception exception)
            {
                string message = "Exception while closing the form. Exception: " +
                                 ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Returns the report's rows as a table, reduced to sale events only. The table is handed
        /// both to SetLocalAndCentralTaxNames and to the field-mapping form.
        /// </summary>
        private DataTable ReadFlipkartB2CFile(FlipkartDataSettings flipkartDataSettings)
        {
            try
            {
                // Path.GetExtension returns an empty string when the name has no extension.
                string extension = System.IO.Path.GetExtension(flipkartDataSettings.FlipkartFileName);

                if (string.IsNullOrWhiteSpace(extension))
                {
                    _logger.Info("File has invalid extension.");
                }

                DataTable flipkartDataTable = null;
                // Matching uses the upper-cased extension, so ".Csv" and ".xlsx" both match. For
                // Excel, only the sheet named "Sales Report" is used. The CSV reader takes the
                // whole file.
                switch (extension.ToUpper())
                {
                    case ".XLS":
                    case ".XLSX":
                        flipkartDataTable = new ExcelDataHelper()
                            .ReadExcelData(flipkartDataSettings.FlipkartFileName, true).Tables["Sales Report"];
                        break;
                    case ".CSV":
                        // CsvDataHelper returns the table directly, with no sheet lookup.
                        flipkartDataTable = new CsvDataHelper().ReadExcelData(flipkartDataSettings.FlipkartFileName);
                        break;
                }

                var rowsToBeRemoved = new List<DataRow>();
                // Rows are collected first and removed in a second loop, because removing from
                // Rows while enumerating it throws. Only rows whose Event Type is exactly the
                // string "Sale" are kept. A null or DBNull value, or a different casing, is
                // removed.
                foreach (DataRow dataRow in flipkartDataTable.Rows)
                {
                    if (!"Sale".Equals(dataRow["Event Type"]))
                    {
                        rowsToBeRemoved.Add(dataRow);
                    }
                }

                // Example: from rows with Event Type "Sale", "Return" and "Sale", the "Return" row
                // is removed and the two sales keep their order.
                foreach (DataRow dataRow in rowsToBeRemoved)
                {
                    flipkartDataTable.Rows.Remove(dataRow);
                }

                return flipkartDataTable;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting datatable for flipkart file. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Fills the four caller-owned lists in place and returns nothing. The rate columns are
        /// read by the exact header names below.
        /// </summary>
        private void SetLocalAndCentralTaxNames(DataTable flipkartDataTable, List<string> localTaxNames,
            List<string> centralTaxNames, List<int> InvalidLocalTaxRates, List<int> invalidCentralTaxRates)
        {
            try
            {
                // The sets keep each rate once, however many rows carry it, so each rate is
                // checked and named once.
                HashSet<int> localTaxRates = new HashSet<int>();
                HashSet<int> centralTaxRates = new HashSet<int>();

                foreach (DataRow flipkartDataRow in flipkartDataTable.Rows)
                {
                    // ToString on a DBNull cell gives an empty string, so blank cells fail the
                    // whitespace check below and are skipped.
                    string stateGstAmt = flipkartDataRow["SGST Rate (or UTGST as applicable)"].ToString();
                    string interStateIgstAmt = flipkartDataRow["Igst Rate"].ToString();

                    if (!string.IsNullOrWhiteSpace(stateGstAmt))
                    {
                        // The report gives SGST as half of the local rate, the other half being an
                        // equal CGST, so it is doubled to get the combined rate used as the map
                        // key. Example: SGST 9 becomes 18 and SGST 2.5 becomes 5. The int cast
                        // drops any fraction left after doubling, so SGST 0.125 gives 0.25, which
                        // becomes 0.
                        localTaxRates.Add((int) (Convert.ToDouble(stateGstAmt) * 2));
                    }

                    if (!string.IsNullOrWhiteSpace(interStateIgstAmt))
                    {
                        // IGST is already the full rate, so it is used as it is. The int cast
                        // truncates, so 0.25 becomes 0 and 12.5 becomes 12.
                        centralTaxRates.Add((int) (Convert.ToDouble(interStateIgstAmt)));
                    }
                }

                // A zero rate is skipped here. It is neither reported as invalid nor added to the
                // names, so ValidateTaxRates never asks for GST ledgers for it. The int rate
                // converts to decimal for the lookup, because the map keys are decimal.
                foreach (var localTaxRate in localTaxRates)
                {
                    if (localTaxRate != 0)
                    {
                        if (!this.TaxRatesMap.ContainsKey(localTaxRate))
                        {
                            // Example: an SGST of 3.5 doubles to 7. If the map has no key 7, then
                            // 7 is reported as invalid and no name is added for it.
                            InvalidLocalTaxRates.Add(localTaxRate);
                        }
                        else
                        {
                            // Each distinct nonzero rate adds its name once. The resulting order
                            // is the set's enumeration order.
                            localTaxNames.Add(TaxRatesMap[localTaxRate]);
                        }
                    }
                }

                foreach (var centralTaxRate in centralTaxRates)
                {
                    if (centralTaxRate != 0)
                    {
                        if (!this.TaxRatesMap.ContainsKey(centralTaxRate))
                        {
                            // Central and local rates are looked up in the same map, so one rate
                            // can be valid for both.
                            invalidCentralTaxRates.Add(centralTaxRate);
                        }
                        else
                        {
                            // The name for, say, IGST 18 is the same name that a local SGST of 9
                            // produces. ValidateTaxRates then checks different ledger columns for
                            // each list.
                            centralTaxNames.Add(TaxRatesMap[centralTaxRate]);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting local and central tax rates. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Checks run in this order: any unknown local rate, any unknown central rate, then SGST
        /// and CGST ledgers for each local rate, then an IGST ledger for each central rate. The
        /// first failure shows its message and returns false.
        /// </summary>
        private bool ValidateTaxRates(List<string> localTaxNames, List<string> centralTaxNames,
            List<int> invalidLocalTaxRates, List<int> invalidCentralTaxRates,
            FlipkartDataSettings flipkartGSTR1Settings)
        {
            try
            {
                if (invalidLocalTaxRates != null && invalidLocalTaxRates.Any())
                {
                    // All unknown rates are listed at once, comma-separated. For example, rates 7
                    // and 11 give "...for rates: 7,11".
                    string message = "Do not find local tax rate name details for rates: " +
                                     string.Join(",", invalidLocalTaxRates.ToArray());
                    ShowErrorMessage(message, true);
                    return false;
                }

                // Central rates are reported only after no local rate is unknown, so one click
                // never shows both messages.
                if (invalidCentralTaxRates != null && invalidCentralTaxRates.Any())
                {
                    string message = "Do not find central tax rate name details for rates: " +
                                     string.Join(",", invalidCentralTaxRates.ToArray());
                    ShowErrorMessage(message, true);
                    return false;
                }

                // Local rates need both SGST and CGST ledgers on their row.
                foreach (string localTaxName in localTaxNames)
                {
                    FlipkartGstLedgerSettings flipkartGstLedgerSettings = null;
                    // In common mode the first GST ledger row serves every rate, whatever its
                    // TaxRate holds.
                    if (rbCommonGstLedger.Checked) // fetch the common gst ledger
                    {
                        flipkartGstLedgerSettings = flipkartGSTR1Settings.FlipkartGstLedgerSettingsList[0];
                    }
                    else if (flipkartGSTR1Settings != null && flipkartGSTR1Settings.FlipkartGstLedgerSettingsList !=
                             null &&
                             flipkartGSTR1Settings.FlipkartGstLedgerSettingsList.Any())
                    {
                        // Otherwise the row is found by an exact, case-sensitive match of its
                        // TaxRate with the rate name. No match fails the check.
                        flipkartGstLedgerSettings =
                            flipkartGSTR1Settings.FlipkartGstLedgerSettingsList.FirstOrDefault(m =>
                                m.TaxRate.Equals(localTaxName));
                    }

                    // A missing row and a row with blank ledgers give different messages, so the
                    // user can tell which to fix.
                    if (flipkartGstLedgerSettings != null)
                    {
                        if (string.IsNullOrWhiteSpace(flipkartGstLedgerSettings.SGST))
                        {
                            string message = "Kindly provide valid SGST Rates for tax rate: " + localTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(flipkartGstLedgerSettings.CGST))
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

                // Central rates need only the IGST ledger. SGST and CGST on the same row are not
                // checked in this loop.
                foreach (string centralTaxName in centralTaxNames)
                {
                    FlipkartGstLedgerSettings flipkartGstLedgerSettings = null;
                    // As with local rates, common mode takes the first row for every central rate.
                    if (rbCommonGstLedger.Checked) // fetch the common gst ledger
                    {
                        flipkartGstLedgerSettings = flipkartGSTR1Settings.FlipkartGstLedgerSettingsList[0];
                    }
                    else if (flipkartGSTR1Settings != null && flipkartGSTR1Settings.FlipkartGstLedgerSettingsList !=
                             null &&
                             flipkartGSTR1Settings.FlipkartGstLedgerSettingsList.Any())
                    {
                        flipkartGstLedgerSettings =
                            flipkartGSTR1Settings.FlipkartGstLedgerSettingsList.FirstOrDefault(m =>
                                m.TaxRate.Equals(centralTaxName));
                    }

                    if (flipkartGstLedgerSettings != null)
                    {
                        if (string.IsNullOrWhiteSpace(flipkartGstLedgerSettings.IGST))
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

                // Reached only when every collected rate has a usable ledger row. A file whose
                // rates are all zero, or that has no sale rows, adds no names and passes.
                return true;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while validating tax rates. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Each local rate needs a Within State row and each central rate needs an Outside State
        /// row, both with a voucher type and a sales ledger. Lookup is by exact string match on the
        /// rate name and the state name.
        /// </summary>
        private bool ValidateFlipkartSettings(List<string> localTaxNames, List<string> centralTaxNames,
            FlipkartDataSettings flipkartGSTR1Settings)
        {
            try
            {
                // The zero rate is added for this check only. As a result, a zero-rate row with a
                // voucher type and a sales ledger is always required for both Within State and
                // Outside State, even when the file has no zero-rated sale.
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
                    FlipkartSettings flipkartSettings = null;
                    // In this form, the settings list passed in is never null, because
                    // btnNext_Click sets it from FlipkartSettingsList.
                    if (flipkartGSTR1Settings != null && flipkartGSTR1Settings.FlipkartSettingsList != null &&
                        flipkartGSTR1Settings.FlipkartSettingsList.Any())
                    {
                        // The match is exact and case-sensitive on both the rate name and the
                        // state name. The first matching row is used.
                        flipkartSettings =
                            flipkartGSTR1Settings.FlipkartSettingsList.FirstOrDefault(m =>
                                m.TaxRate.Equals(localTaxName) &&
                                m.StateName.Equals("Within State"));
                    }

                    if (flipkartSettings != null)
                    {
                        if (string.IsNullOrWhiteSpace(flipkartSettings.VoucherType))
                        {
                            string message = "Kindly provide valid [Within State -  Voucher Type] name for tax rate: " +
                                             localTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }

                        // The sales ledger may have been filled by the common sales ledger combo
                        // during save.
                        if (string.IsNullOrWhiteSpace(flipkartSettings.SalesLedger))
                        {
                            string message =
                                "Kindly provide valid [Within State - Sales Ledger] for tax rate: " + localTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }
                    }
                    else
                    {
                        // There is no Within State row for this rate at all, for example because
                        // its row was deleted from the grid.
                        string message = "Kindly provide valid Within State Tax Rate: " + localTaxName;
                        ShowErrorMessage(message, true);
                        return false;
                    }
                }

                foreach (string centralTaxName in centralTaxNames)
                {
                    FlipkartSettings flipkartSettings = null;
                    if (flipkartGSTR1Settings != null && flipkartGSTR1Settings.FlipkartSettingsList != null &&
                        flipkartGSTR1Settings.FlipkartSettingsList.Any())
                    {
                        // Same lookup as above, for the other state name.
                        flipkartSettings =
                            flipkartGSTR1Settings.FlipkartSettingsList.FirstOrDefault(m =>
                                m.TaxRate.Equals(centralTaxName) &&
                                m.StateName.Equals("Outside State"));
                    }

                    if (flipkartSettings != null)
                    {
                        if (string.IsNullOrWhiteSpace(flipkartSettings.VoucherType))
                        {
                            string message = "Kindly provide valid [Outside State - Voucher Type] name for tax rate: " +
                                             centralTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(flipkartSettings.SalesLedger))
                        {
                            string message =
                                "Kindly provide valid [Outside State - Sales Ledger] for tax rate: " + centralTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }
                    }
                    else
                    {
                        // The same message shape as for Within State, so the user can tell which
                        // state's row is missing.
                        string message = "Kindly provide valid Outside State Tax Rate: " + centralTaxName;
                        ShowErrorMessage(message, true);
                        return false;
                    }
                }

                // The zero rate is taken out again before returning true. On a false return it is
                // left in the lists.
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
                _logger.Error("Exception while validating flipkart settings. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Delegates to the injected helper. Any exception is logged here and rethrown to
        /// btnNext_Click, which shows the generic message.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return UiHelper.IsTallyAndPririRaCompanyMatch();
            }
            catch (Exception exception)
            {
                this._logger.Error("Exception while matching Tally and PririRa Company. Exception: " +
                                   ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Steps run in order: company match, file chosen, save, read file, collect rates,
        /// validate. The next form is opened and this one closed only when both validations pass.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                // This check runs first, so nothing is saved or read when the companies differ.
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }
                
                // Only a blank path is rejected here. A path typed by hand is used as it is when
                // the file is read.
                if (string.IsNullOrWhiteSpace(this.txtFlipkartB2CFile.Text))
                {
                    ShowErrorMessage("Kindly select Flipkart B2C File", true);
                    // Focus goes back to the path box so the user can type a path or browse for
                    // one.
                    this.txtFlipkartB2CFile.Focus();
                    return;
                }

                // A false result means a duplicate was found and already reported, and the method
                // then ends with no file read.
                if (SaveFlipkartSettings())
                {
                    // The data settings hold the form's own list objects, not copies, so later
                    // changes to those lists are seen by the next form.
                    FlipkartDataSettings flipkartDataSettings = new FlipkartDataSettings()
                    {
                        FlipkartSettingsList = this.FlipkartSettingsList,
                        FlipkartGstLedgerSettingsList = this.FlipkartGstLedgerSettingsList,
                        FlipkartFileName = this.txtFlipkartB2CFile.Text
                    };
                    // Returns only sale rows, and this same table is given to the next form.
                    DataTable flipkartDataTable = ReadFlipkartB2CFile(flipkartDataSettings);

                    // These lists start empty and are filled in place by
                    // SetLocalAndCentralTaxNames. ValidateFlipkartSettings may also add and remove
                    // the zero rate name.
                    List<string> localTaxNames = new List<string>();
                    List<string> centralTaxNames = new List<string>();
                    List<int> InvalidLocalTaxRates = new List<int>();
                    List<int> invalidCentralTaxRates = new List<int>();

                    SetLocalAndCentralTaxNames(flipkartDataTable, localTaxNames, centralTaxNames,
                        InvalidLocalTaxRates,
                        invalidCentralTaxRates);

                    // The && short-circuits, so settings rows are checked only after every rate
                    // has GST ledgers. Each validator shows only its own first failure.
                    if (ValidateTaxRates(localTaxNames, centralTaxNames, InvalidLocalTaxRates, invalidCentralTaxRates,
                        flipkartDataSettings)
                        &&
                        ValidateFlipkartSettings(localTaxNames, centralTaxNames, flipkartDataSettings))
                    {
                        // The mapping form is chosen from the first settings row, which
                        // SaveFlipkartSettings has just stamped with the current radio button
                        // state.
                        if (IsAccountingWithInventory(flipkartDataSettings))
                        {
                            FlipkartB2CFieldMappingWithInventoryForm flipkartB2CFieldMappingWithInventoryForm =
                                new FlipkartB2CFieldMappingWithInventoryForm(FileUtility, UiHelper, EntityMetadata,
                                    flipkartDataSettings, flipkartDataTable);
                            // Shown modeless, with the same dependencies, the data settings and
                            // the filtered table. This form then closes.
                            flipkartB2CFieldMappingWithInventoryForm.Show();
                        }
                        else
                        {
                            FlipkartB2CFieldMappingForm
                                flipkartB2CFieldMappingForm =
                                    new FlipkartB2CFieldMappingForm(FileUtility, UiHelper, EntityMetadata,
                                        flipkartDataSettings, flipkartDataTable);
                            flipkartB2CFieldMappingForm.Show();
                        }

                        // Reached only after one of the mapping forms has been shown. On any
                        // validation failure, the form stays open with the settings already saved.
                        this.Close();
                    }
                }
            }
            catch (Exception exception)
            {
                string message = "Exception while handling next button click event. Exception: " +
                                 ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                // Any unexpected failure leaves this form open and shows the generic text, while
                // the detail goes to the log.
                ShowErrorMessage(message);
            }
        }

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// This method will save the flipkart settings in the database
        /// </summary>
        /// <returns>
        /// Returns true if page can be closed otherwise returns false
        /// </returns>
        private bool SaveFlipkartSettings()
        {
            try
            {
                // The GST ledger settings are read from the grid, so only the rows the grid
                // currently shows are checked and saved.
                FlipkartGstLedgerSettingsList = ReadFlipkartGstLedgerSettings();
                // Example: rate values "Tax - 5%", "" and "Tax - 5%" stop the save at the third
                // row with a duplicate message. The blank row is ignored.
                HashSet<string> gstLedgerTaxRates = new HashSet<string>();
                // Blank rates are skipped. The first duplicate non-blank rate stops the save with
                // a message.
                foreach (FlipkartGstLedgerSettings flipkartGstLedgerSettings in this.FlipkartGstLedgerSettingsList)
                {
                    if (!string.IsNullOrWhiteSpace(flipkartGstLedgerSettings.TaxRate))
                    {
                        if (!gstLedgerTaxRates.Contains(flipkartGstLedgerSettings.TaxRate))
                        {
                            gstLedgerTaxRates.Add(flipkartGstLedgerSettings.TaxRate);
                        }
                        else
                        {
                            this.ShowErrorMessage(flipkartGstLedgerSettings.TaxRate +
                                                  ":Tax Rate is duplicate. Kindly correct it.", true);
                            return false;
                        }
                    }
                }

                // The grid's view is read rather than the bound list, so rows come in the view's
                // order.
                RecordsList records = this.dgSettingLayout.View.Records;
                // When the view has no records list, FlipkartSettingsList is saved unchanged,
                // without the stamping or the duplicate check.
                if (records != null)
                {
                    // The list is rebuilt from the grid's view, so rows added or edited in the
                    // grid are kept. The page-level choices are stamped on every row. Load and
                    // IsAccountingWithInventory read them from the first row only.
                    FlipkartSettingsList.Clear();
                    foreach (RecordEntry item in records)
                    {
                        FlipkartSettings flipkartSettings = item.Data as FlipkartSettings;
                        // Stamping every row lets any single row carry the page choices, though
                        // Load and IsAccountingWithInventory read only the first.
                        flipkartSettings.IsCommonCustomer = this.rbYesCommonCustomers.Checked;
                        flipkartSettings.IsAccountingWithInventory = this.rbYesAccountingWithInventory.Checked;
                        flipkartSettings.IsCommonSalesLedger = this.rbCommonSalesLedger.Checked;
                        flipkartSettings.IsCommonGstLedger = this.rbCommonGstLedger.Checked;

                        // In common sales ledger mode, the combo's selection overwrites every
                        // row's sales ledger.
                        if (this.rbCommonSalesLedger.Checked && this.cbSalesLedgerNames.SelectedValue != null)
                        {
                            // With no combo selection, each row keeps its own sales ledger even in
                            // common mode.
                            flipkartSettings.SalesLedger = this.cbSalesLedgerNames.SelectedValue.ToString();
                        }

                        FlipkartSettingsList.Add(flipkartSettings);
                    }

                    HashSet<string> stateWithTaxRates = new HashSet<string>();
                    foreach (FlipkartSettings flipkartSettings in this.FlipkartSettingsList)
                    {
                        // Duplicate checking happens after the list has been rebuilt, so a failure
                        // still leaves the list holding the stamped rows, though nothing is
                        // written to storage.
                        if (!string.IsNullOrWhiteSpace(flipkartSettings.StateName) &&
                            !string.IsNullOrWhiteSpace(flipkartSettings.TaxRate))
                        {
                            // The key is the state and the rate joined by "_", for example "Within
                            // State_Tax - 0%". Rows missing either part are not checked and are
                            // saved as they are.
                            if (!stateWithTaxRates.Contains(flipkartSettings.StateName + "_" + flipkartSettings.TaxRate))
                            {
                                stateWithTaxRates.Add(flipkartSettings.StateName + "_" + flipkartSettings.TaxRate);
                            }
                            else
                            {
                                // Example: two rows with state "Outside State" and rate "Tax -
                                // 12%" show "Outside State-Tax - 12%:State Name and Tax Rate
                                // combination is duplicate...".
                                this.ShowErrorMessage(
                                    flipkartSettings.StateName + "-" + flipkartSettings.TaxRate +
                                    ":State Name and Tax Rate combination is duplicate. Kindly correct it.", true);
                                return false;
                            }
                        }
                    }
                }

                // In common mode the rate on each GST ledger row is blanked before saving, so the
                // saved row belongs to no rate. ValidateTaxRates then uses the first row for every
                // rate. This runs after the duplicate check, so blanked rates are never compared.
                if (rbCommonGstLedger.Checked)
                {
                    foreach (FlipkartGstLedgerSettings flipkartGstLedgerSettings in this.FlipkartGstLedgerSettingsList)
                    {
                        flipkartGstLedgerSettings.TaxRate = string.Empty;
                    }
                }

                // The stored settings for the company are deleted and the whole set is written
                // again, so rows removed from the grids are dropped from storage. Saving happens
                // here, before btnNext_Click reads and validates the file, so the settings stay
                // stored even if that validation later fails.
                IUIHelper UiHelper = new UIHelper();
                // Deleting before adding means that a failure in the add, which is logged and
                // rethrown, leaves the company with no stored rows.
                UiHelper.DeleteFlipkartB2CSettings(this.CompanyId);
                // The rows are stored with Environment.UserName, the user name of the current
                // login.
                UiHelper.AddFlipkartB2CSetting(this.CompanyId, this.FlipkartSettingsList,
                    this.FlipkartGstLedgerSettingsList,
                    Environment.UserName);
                // True tells btnNext_Click to go on to reading the file. Storage has already been
                // replaced at this point.
                return true;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while saving flipkart setting. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Reads the flag from the first row only. No settings means false.
        /// </summary>
        private bool IsAccountingWithInventory(FlipkartDataSettings flipkartDataSettings)
        {
            try
            {
                // Relies on SaveFlipkartSettings having stamped every row, so the first row stands
                // for the page.
                if (flipkartDataSettings != null && flipkartDataSettings.FlipkartSettingsList != null &&
                    flipkartDataSettings.FlipkartSettingsList.Any() &&
                    flipkartDataSettings.FlipkartSettingsList[0].IsAccountingWithInventory)
                {
                    return true;
                }

                return false;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while checking is accounting with inventory. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Returns a new list of the rows the grid view shows, in view order, including rows added
        /// through the add-new row. An empty grid gives an empty list.
        /// </summary>
        private List<FlipkartGstLedgerSettings> ReadFlipkartGstLedgerSettings()
        {
            try
            {
                // This local variable shares its name with the field but is a new list. The field
                // is not changed here.
                List<FlipkartGstLedgerSettings> FlipkartGstLedgerSettingsList = new List<FlipkartGstLedgerSettings>();
                RecordsList records = this.dgGstLedgerSetting.View.Records;
                if (records != null)
                {
                    // Records are read by index in view order. Each record's Data is cast to the
                    // settings type.
                    for (int i = 0; i < records.Count; i++)
                    {
                        FlipkartGstLedgerSettingsList.Add(records[i].Data as FlipkartGstLedgerSettings);
                    }
                }

                return FlipkartGstLedgerSettingsList;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while saving flipkart setting. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Wired only to the Yes button. Clicking No unchecks Yes, so the event still fires for
        /// both choices.
        /// </summary>
        private void rbYesCommonCustomers_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The column exists only after PopulateFlipkartSettings has run late in Load.
                if (this.dgSettingLayout.Columns != null && this.dgSettingLayout.Columns["CustomerName"] != null)
                {
                    this.dgSettingLayout.Columns["CustomerName"].Visible = this.rbYesCommonCustomers.Checked;
                }
            }
            catch (Exception exception)
            {
                string message = "Exception while handling common customer selection changed event. Exception: " +
                                 ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void btnSelectFlipkartB2CFolder_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog folderBrowseDialog = new FolderBrowserDialog
                {
                    ShowNewFolderButton = true
                };

                if (folderBrowseDialog.ShowDialog() == DialogResult.OK)
                {
                    this.txtFlipkartB2CFile.Text = string.Empty;
                }
            }
            catch (Exception exception)
            {
                string message = "Exception while selecting flipkart B2C folder. Exception: " +
                                 ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void btnSelectFlipkartB2CFile_Click(object sender, EventArgs e)
        {
            try
            {
                // FilterIndex is 1-based, so 2 preselects the Excel filter. The pattern "*.xls*"
                // matches both .xls and .xlsx.
                OpenFileDialog openFileDialog = new OpenFileDialog
                {
                    Title = "Browse Flipkart B2C File",
                    CheckFileExists = true,
                    CheckPathExists = true,
                    DefaultExt = "csv",
                    Filter = "csv files (*.csv)|*.csv|excel files (*.xls,*.xlsx)|*.xls*",
                    FilterIndex = 2,
                    RestoreDirectory = true,
                    ReadOnlyChecked = true,
                    ShowReadOnly = true
                };

                // If the dialog is cancelled, the previous path is kept.
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // The full path is stored in the text box, and btnNext_Click and
                    // ReadFlipkartB2CFile read it from there.
                    this.txtFlipkartB2CFile.Text = openFileDialog.FileName;
                }
            }
            catch (Exception exception)
            {
                string message = "Exception while selecting flipkart B2C file. Exception: " +
                                 ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void rbCommonSalesLedger_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The combo is usable only in common sales ledger mode. Checking % wise unchecks
                // this button, which raises the event and disables the combo.
                this.cbSalesLedgerNames.Enabled = this.rbCommonSalesLedger.Checked;
            }
            catch (Exception exception)
            {
                string message = "Exception while handling common sales ledger check changed event. Exception: " +
                                 ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Columns are cleared first, so calling this again does not add them twice.
        /// </summary>
        private void PopulateGstLedgerGrid()
        {
            try
            {
                this.dgGstLedgerSetting.Columns.Clear();

                // The rate column uses TaxRateSelector, a different selector from the one in the
                // settings grid's rate column.
                this.dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = "TaxRate",
                    HeaderText = "Tax Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxRateSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                // SGST, CGST and IGST are all picked through TaxLedgerSelector. ValidateTaxRates
                // requires SGST and CGST for local rates and IGST for central rates.
                this.dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = "SGST",
                    HeaderText = "SGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                this.dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = "CGST",
                    HeaderText = "CGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                this.dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn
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
                    // The Tax Rate column is shown only in % wise mode, because in common mode one
                    // row serves every rate.
                    this.dgGstLedgerSetting.Columns["TaxRate"].Visible = this.rbPctWiseGstLedger.Checked;
                }

                dgGstLedgerSetting.AutoSizeColumnsMode = AutoSizeColumnsMode.Fill;

                // Stored rows keep their stored rate values, which are blank when they were saved
                // in common mode.
                List<FlipkartGstLedgerSettings> flipkartGstLedgerSettingsList = GetFlipkartGstLedgerSettings();

                // When nothing is stored for the company, one row is offered per nonzero rate. In
                // common mode only the first such rate is added.
                if (flipkartGstLedgerSettingsList == null || !flipkartGstLedgerSettingsList.Any())
                {
                    // Example: if the map without zero holds five rates, % wise mode gets five
                    // rows, and common mode gets one row holding the first rate.
                    foreach (string taxRate in TaxRatesWithoutZeroMap.Values)
                    {
                        FlipkartGstLedgerSettings flipkartGstLedgerSettings = new FlipkartGstLedgerSettings();
                        flipkartGstLedgerSettings.TaxRate = taxRate;
                        flipkartGstLedgerSettingsList.Add(flipkartGstLedgerSettings);
                        if (rbCommonGstLedger.Checked)
                        {
                            break;
                        }
                    }
                }

                // The field and the grid share this list.
                this.FlipkartGstLedgerSettingsList = flipkartGstLedgerSettingsList;
                this.dgGstLedgerSetting.DataSource = flipkartGstLedgerSettingsList;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating gst ledger grid. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Loads the stored GST ledger rows for CompanyId through a new UIHelper. The empty list
        /// created first is replaced by the call's result.
        /// </summary>
        private List<FlipkartGstLedgerSettings> GetFlipkartGstLedgerSettings()
        {
            try
            {
                List<FlipkartGstLedgerSettings> flipkartGstLedgerSettingsList = new List<FlipkartGstLedgerSettings>();
                IUIHelper UiHelper = new UIHelper();
                flipkartGstLedgerSettingsList = UiHelper.GetFlipkartB2CGstLedgerSettings(this.CompanyId);

                return flipkartGstLedgerSettingsList;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting flipkart gst ledger settings. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        private void rbCommonGstLedger_CheckedChanged(object sender, EventArgs e)
        {
            // Only rbCommonGstLedger is wired to this handler. It runs when the button is checked
            // and when it is unchecked, so it covers both directions of the switch.
            try
            {
                // The Tax Rate column exists only after PopulateGstLedgerGrid has run during Load.
                if (this.dgGstLedgerSetting.Columns != null && this.dgGstLedgerSetting.Columns["TaxRate"] != null)
                {
                    // Hidden in common mode, because SaveFlipkartSettings blanks the rate on every
                    // row in that mode anyway.
                    this.dgGstLedgerSetting.Columns["TaxRate"].Visible = !this.rbCommonGstLedger.Checked;
                    if (rbCommonGstLedger.Checked)
                    {
                        // The grid is read before it is narrowed to one row, so edits made in %
                        // wise mode are kept for switching back. With one row or none, the grid is
                        // left as it is.
                        InMemoryFlipkartGstLedgerSettings = ReadFlipkartGstLedgerSettings();
                        // Example: with four rows, the grid is bound to a new one-row list holding
                        // the first row, and the other three remain only in
                        // InMemoryFlipkartGstLedgerSettings.
                        if (InMemoryFlipkartGstLedgerSettings.Count > 1)
                        {
                            this.dgGstLedgerSetting.DataSource = new List<FlipkartGstLedgerSettings>()
                            {
                                InMemoryFlipkartGstLedgerSettings.First()
                            };
                        }
                    }
                    else
                    {
                        // This restores the list read on the last switch to common mode, or the
                        // list bound at load.
                        this.dgGstLedgerSetting.DataSource = InMemoryFlipkartGstLedgerSettings;
                    }
                }
            }
            catch (Exception exception)
            {
                string message = "Exception while handling common sales ledger check changed event. Exception: " +
                                 ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void btnDeleteGstLedgerSettings_Click(object sender, EventArgs e)
        {
            try
            {
                // This removes rows from the grid only. Storage changes on the next save.
                this.dgGstLedgerSetting.DeleteSelectedRecords();
            }
            catch (Exception exception)
            {
                string message = "Exception while deleting gst ledger setting record. Exception: " +
                                 ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void cbSalesLedgerNames_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Returns early in % wise mode, so per-row ledgers are not overwritten, and also
                // when the selection is cleared.
                if (this.cbSalesLedgerNames.SelectedValue == null || !this.rbCommonSalesLedger.Checked)
                {
                    return;
                }

                // The picked ledger is applied to every settings row at once.
                string selectedSalesLedgerName = this.cbSalesLedgerNames.SelectedValue.ToString();
                foreach (FlipkartSettings flipkartSettings in this.FlipkartSettingsList)
                {
                    // This writes to the list objects directly, so the change reaches the grid
                    // only through the rebind below.
                    flipkartSettings.SalesLedger = selectedSalesLedgerName;
                }

                // List<T> raises no change notifications, so the grid is rebound and refreshed to
                // show the new values.
                dgSettingLayout.DataSource = this.FlipkartSettingsList;
                dgSettingLayout.Refresh();
            }
            catch (Exception exception)
            {
                string message = "Exception while handling sales ledger selected index changed. Exception: " +
                                 ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// On explicit disposal, the designer container is released first, then the base form
        /// disposes its own controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds every control, sets layout and styles, and wires the handlers. Only
        /// rbYesCommonCustomers, rbCommonSalesLedger and rbCommonGstLedger have CheckedChanged
        /// handlers. The file button is wired to btnSelectFlipkartB2CFile_Click, and the form's
        /// Load event runs FlipkartIntegrationQuestionnaireForm_Load, where all data binding
        /// happens.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblCommonCustomer = new System.Windows.Forms.Label();
            this.lblAccountingWithInventory = new System.Windows.Forms.Label();
            this.lblDefaultMasterSetting = new System.Windows.Forms.Label();
            this.rbYesCommonCustomers = new System.Windows.Forms.RadioButton();
            this.rbNoCommonCustomers = new System.Windows.Forms.RadioButton();
            this.panelCommonCustomer = new System.Windows.Forms.Panel();
            this.panelAccoutingWithInventory = new System.Windows.Forms.Panel();
            this.rbYesAccountingWithInventory = new System.Windows.Forms.RadioButton();
            this.rbNoAccountingWithInventory = new System.Windows.Forms.RadioButton();
            this.dgSettingLayout = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            this.btnNext = new Syncfusion.WinForms.Controls.SfButton();
            this.btnClose = new Syncfusion.WinForms.Controls.SfButton();
            this.label1 = new System.Windows.Forms.Label();
            this.txtFlipkartB2CFile = new System.Windows.Forms.TextBox();
            this.btnSelectFlipkartB2BFile = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rbCommonSalesLedger = new System.Windows.Forms.RadioButton();
            this.rbPctWiseSalesLedger = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbCommonGstLedger = new System.Windows.Forms.RadioButton();
            this.rbPctWiseGstLedger = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.cbSalesLedgerNames = new Syncfusion.WinForms.ListView.SfComboBox();
            this.dgGstLedgerSetting = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            this.label4 = new System.Windows.Forms.Label();
            this.btnDeleteGstLedgerSettings = new Syncfusion.WinForms.Controls.SfButton();
            this.panelCommonCustomer.SuspendLayout();
            this.panelAccoutingWithInventory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgSettingLayout)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbSalesLedgerNames)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgGstLedgerSetting)).BeginInit();
            this.SuspendLayout();
            // 
            // lblCommonCustomer
            // 
            this.lblCommonCustomer.AutoSize = true;
            this.lblCommonCustomer.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCommonCustomer.ForeColor = System.Drawing.Color.Blue;
            this.lblCommonCustomer.Location = new System.Drawing.Point(26, 56);
            this.lblCommonCustomer.Name = "lblCommonCustomer";
            this.lblCommonCustomer.Size = new System.Drawing.Size(255, 17);
            this.lblCommonCustomer.TabIndex = 0;
            this.lblCommonCustomer.Text = "Common Customer for all transactions?";
            // 
            // lblAccountingWithInventory
            // 
            this.lblAccountingWithInventory.AutoSize = true;
            this.lblAccountingWithInventory.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAccountingWithInventory.ForeColor = System.Drawing.Color.Blue;
            this.lblAccountingWithInventory.Location = new System.Drawing.Point(457, 54);
            this.lblAccountingWithInventory.Name = "lblAccountingWithInventory";
            this.lblAccountingWithInventory.Size = new System.Drawing.Size(176, 17);
            this.lblAccountingWithInventory.TabIndex = 1;
            this.lblAccountingWithInventory.Text = "Accounting with Inventory?";
            // 
            // lblDefaultMasterSetting
            // 
            this.lblDefaultMasterSetting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lblDefaultMasterSetting.AutoSize = true;
            this.lblDefaultMasterSetting.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDefaultMasterSetting.ForeColor = System.Drawing.Color.Blue;
            this.lblDefaultMasterSetting.Location = new System.Drawing.Point(26, 383);
            this.lblDefaultMasterSetting.Name = "lblDefaultMasterSetting";
            this.lblDefaultMasterSetting.Size = new System.Drawing.Size(148, 17);
            this.lblDefaultMasterSetting.TabIndex = 2;
            this.lblDefaultMasterSetting.Text = "Default Master Setting";
            // 
            // rbYesCommonCustomers
            // 
            this.rbYesCommonCustomers.AutoSize = true;
            this.rbYesCommonCustomers.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbYesCommonCustomers.ForeColor = System.Drawing.Color.Green;
            this.rbYesCommonCustomers.Location = new System.Drawing.Point(3, 5);
            this.rbYesCommonCustomers.Name = "rbYesCommonCustomers";
            this.rbYesCommonCustomers.Size = new System.Drawing.Size(50, 21);
            this.rbYesCommonCustomers.TabIndex = 3;
            this.rbYesCommonCustomers.TabStop = true;
            this.rbYesCommonCustomers.Text = "Yes";
            this.rbYesCommonCustomers.UseVisualStyleBackColor = true;
            this.rbYesCommonCustomers.CheckedChanged += new System.EventHandler(this.rbYesCommonCustomers_CheckedChanged);
            // 
            // rbNoCommonCustomers
            // 
            this.rbNoCommonCustomers.AutoSize = true;
            this.rbNoCommonCustomers.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbNoCommonCustomers.ForeColor = System.Drawing.Color.Red;
            this.rbNoCommonCustomers.Location = new System.Drawing.Point(59, 5);
            this.rbNoCommonCustomers.Name = "rbNoCommonCustomers";
            this.rbNoCommonCustomers.Size = new System.Drawing.Size(44, 21);
            this.rbNoCommonCustomers.TabIndex = 4;
            this.rbNoCommonCustomers.TabStop = true;
            this.rbNoCommonCustomers.Text = "No";
            this.rbNoCommonCustomers.UseVisualStyleBackColor = true;
            // 
            // panelCommonCustomer
            // 
            this.panelCommonCustomer.Controls.Add(this.rbYesCommonCustomers);
            this.panelCommonCustomer.Controls.Add(this.rbNoCommonCustomers);
            this.panelCommonCustomer.Location = new System.Drawing.Point(287, 49);
            this.panelCommonCustomer.Name = "panelCommonCustomer";
            this.panelCommonCustomer.Size = new System.Drawing.Size(111, 29);
            this.panelCommonCustomer.TabIndex = 5;
            // 
            // panelAccoutingWithInventory
            // 
            this.panelAccoutingWithInventory.Controls.Add(this.rbYesAccountingWithInventory);
            this.panelAccoutingWithInventory.Controls.Add(this.rbNoAccountingWithInventory);
            this.panelAccoutingWithInventory.Location = new System.Drawing.Point(718, 47);
            this.panelAccoutingWithInventory.Name = "panelAccoutingWithInventory";
            this.panelAccoutingWithInventory.Size = new System.Drawing.Size(111, 29);
            this.panelAccoutingWithInventory.TabIndex = 6;
            // 
            // rbYesAccountingWithInventory
            // 
            this.rbYesAccountingWithInventory.AutoSize = true;
            this.rbYesAccountingWithInventory.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbYesAccountingWithInventory.ForeColor = System.Drawing.Color.Green;
            this.rbYesAccountingWithInventory.Location = new System.Drawing.Point(3, 5);
            this.rbYesAccountingWithInventory.Name = "rbYesAccountingWithInventory";
            this.rbYesAccountingWithInventory.Size = new System.Drawing.Size(50, 21);
            this.rbYesAccountingWithInventory.TabIndex = 3;
            this.rbYesAccountingWithInventory.TabStop = true;
            this.rbYesAccountingWithInventory.Text = "Yes";
            this.rbYesAccountingWithInventory.UseVisualStyleBackColor = true;
            // 
            // rbNoAccountingWithInventory
            // 
            this.rbNoAccountingWithInventory.AutoSize = true;
            this.rbNoAccountingWithInventory.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbNoAccountingWithInventory.ForeColor = System.Drawing.Color.Red;
            this.rbNoAccountingWithInventory.Location = new System.Drawing.Point(59, 5);
            this.rbNoAccountingWithInventory.Name = "rbNoAccountingWithInventory";
            this.rbNoAccountingWithInventory.Size = new System.Drawing.Size(44, 21);
            this.rbNoAccountingWithInventory.TabIndex = 4;
            this.rbNoAccountingWithInventory.TabStop = true;
            this.rbNoAccountingWithInventory.Text = "No";
            this.rbNoAccountingWithInventory.UseVisualStyleBackColor = true;
            // 
            // dgSettingLayout
            // 
            this.dgSettingLayout.AccessibleName = "Table";
            this.dgSettingLayout.AddNewRowPosition = Syncfusion.WinForms.DataGrid.Enums.RowPosition.Bottom;
            this.dgSettingLayout.AddNewRowText = "Add New Row";
            this.dgSettingLayout.AllowResizingColumns = true;
            this.dgSettingLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgSettingLayout.AutoGenerateColumns = false;
            this.dgSettingLayout.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;
            this.dgSettingLayout.Location = new System.Drawing.Point(29, 403);
            this.dgSettingLayout.Name = "dgSettingLayout";
            this.dgSettingLayout.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            this.dgSettingLayout.Size = new System.Drawing.Size(1131, 201);
            this.dgSettingLayout.Style.HeaderStyle.Font.Bold = true;
            this.dgSettingLayout.TabIndex = 7;
            // 
            // btnNext
            // 
            this.btnNext.AccessibleName = "Button";
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.BackColor = System.Drawing.Color.DarkBlue;
            this.btnNext.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnNext.ForeColor = System.Drawing.Color.White;
            this.btnNext.Location = new System.Drawing.Point(1012, 610);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(71, 33);
            this.btnNext.Style.BackColor = System.Drawing.Color.DarkBlue;
            this.btnNext.Style.DisabledBackColor = System.Drawing.Color.DarkBlue;
            this.btnNext.Style.DisabledForeColor = System.Drawing.Color.White;
            this.btnNext.Style.FocusedBackColor = System.Drawing.Color.DarkBlue;
            this.btnNext.Style.FocusedForeColor = System.Drawing.Color.White;
            this.btnNext.Style.ForeColor = System.Drawing.Color.White;
            this.btnNext.Style.HoverBackColor = System.Drawing.Color.DarkBlue;
            this.btnNext.Style.HoverForeColor = System.Drawing.Color.White;
            this.btnNext.Style.PressedBackColor = System.Drawing.Color.DarkBlue;
            this.btnNext.Style.PressedForeColor = System.Drawing.Color.White;
            this.btnNext.TabIndex = 39;
            this.btnNext.Text = "Next";
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleName = "Button";
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnClose.Location = new System.Drawing.Point(1089, 610);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(71, 33);
            this.btnClose.TabIndex = 38;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Blue;
            this.label1.Location = new System.Drawing.Point(26, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 17);
            this.label1.TabIndex = 40;
            this.label1.Text = "File Path:";
            // 
            // txtFlipkartB2CFile
            // 
            this.txtFlipkartB2CFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFlipkartB2CFile.Location = new System.Drawing.Point(117, 12);
            this.txtFlipkartB2CFile.Name = "txtFlipkartB2CFile";
            this.txtFlipkartB2CFile.Size = new System.Drawing.Size(822, 23);
            this.txtFlipkartB2CFile.TabIndex = 41;
            // 
            // btnSelectFlipkartB2BFile
            // 
            this.btnSelectFlipkartB2BFile.Location = new System.Drawing.Point(946, 12);
            this.btnSelectFlipkartB2BFile.Name = "btnSelectFlipkartB2BFile";
            this.btnSelectFlipkartB2BFile.Size = new System.Drawing.Size(28, 22);
            this.btnSelectFlipkartB2BFile.TabIndex = 45;
            this.btnSelectFlipkartB2BFile.Text = "...";
            this.btnSelectFlipkartB2BFile.UseVisualStyleBackColor = true;
            this.btnSelectFlipkartB2BFile.Click += new System.EventHandler(this.btnSelectFlipkartB2CFile_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Blue;
            this.label2.Location = new System.Drawing.Point(26, 96);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(92, 17);
            this.label2.TabIndex = 46;
            this.label2.Text = "Sales Ledger";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbCommonSalesLedger);
            this.panel1.Controls.Add(this.rbPctWiseSalesLedger);
            this.panel1.Location = new System.Drawing.Point(287, 96);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(346, 29);
            this.panel1.TabIndex = 7;
            // 
            // rbCommonSalesLedger
            // 
            this.rbCommonSalesLedger.AutoSize = true;
            this.rbCommonSalesLedger.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbCommonSalesLedger.ForeColor = System.Drawing.Color.Black;
            this.rbCommonSalesLedger.Location = new System.Drawing.Point(166, 5);
            this.rbCommonSalesLedger.Name = "rbCommonSalesLedger";
            this.rbCommonSalesLedger.Size = new System.Drawing.Size(173, 21);
            this.rbCommonSalesLedger.TabIndex = 3;
            this.rbCommonSalesLedger.TabStop = true;
            this.rbCommonSalesLedger.Text = "Common  Sales Ledger";
            this.rbCommonSalesLedger.UseVisualStyleBackColor = true;
            this.rbCommonSalesLedger.CheckedChanged += new System.EventHandler(this.rbCommonSalesLedger_CheckedChanged);
            // 
            // rbPctWiseSalesLedger
            // 
            this.rbPctWiseSalesLedger.AutoSize = true;
            this.rbPctWiseSalesLedger.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbPctWiseSalesLedger.ForeColor = System.Drawing.Color.Black;
            this.rbPctWiseSalesLedger.Location = new System.Drawing.Point(3, 5);
            this.rbPctWiseSalesLedger.Name = "rbPctWiseSalesLedger";
            this.rbPctWiseSalesLedger.Size = new System.Drawing.Size(157, 21);
            this.rbPctWiseSalesLedger.TabIndex = 4;
            this.rbPctWiseSalesLedger.TabStop = true;
            this.rbPctWiseSalesLedger.Text = "% wise Sales Ledger";
            this.rbPctWiseSalesLedger.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rbCommonGstLedger);
            this.panel2.Controls.Add(this.rbPctWiseGstLedger);
            this.panel2.Location = new System.Drawing.Point(287, 135);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(346, 29);
            this.panel2.TabIndex = 47;
            // 
            // rbCommonGstLedger
            // 
            this.rbCommonGstLedger.AutoSize = true;
            this.rbCommonGstLedger.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbCommonGstLedger.ForeColor = System.Drawing.Color.Black;
            this.rbCommonGstLedger.Location = new System.Drawing.Point(166, 3);
            this.rbCommonGstLedger.Name = "rbCommonGstLedger";
            this.rbCommonGstLedger.Size = new System.Drawing.Size(163, 21);
            this.rbCommonGstLedger.TabIndex = 3;
            this.rbCommonGstLedger.TabStop = true;
            this.rbCommonGstLedger.Text = "Common GST Ledger";
            this.rbCommonGstLedger.UseVisualStyleBackColor = true;
            this.rbCommonGstLedger.CheckedChanged += new System.EventHandler(this.rbCommonGstLedger_CheckedChanged);
            // 
            // rbPctWiseGstLedger
            // 
            this.rbPctWiseGstLedger.AutoSize = true;
            this.rbPctWiseGstLedger.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbPctWiseGstLedger.ForeColor = System.Drawing.Color.Black;
            this.rbPctWiseGstLedger.Location = new System.Drawing.Point(3, 3);
            this.rbPctWiseGstLedger.Name = "rbPctWiseGstLedger";
            this.rbPctWiseGstLedger.Size = new System.Drawing.Size(151, 21);
            this.rbPctWiseGstLedger.TabIndex = 4;
            this.rbPctWiseGstLedger.TabStop = true;
            this.rbPctWiseGstLedger.Text = "% wise GST Ledger";
            this.rbPctWiseGstLedger.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Blue;
            this.label3.Location = new System.Drawing.Point(26, 135);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(86, 17);
            this.label3.TabIndex = 48;
            this.label3.Text = "GST Ledger";
            // 
            // cbSalesLedgerNames
            // 
            this.cbSalesLedgerNames.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbSalesLedgerNames.Location = new System.Drawing.Point(639, 96);
            this.cbSalesLedgerNames.Name = "cbSalesLedgerNames";
            this.cbSalesLedgerNames.Size = new System.Drawing.Size(216, 29);
            this.cbSalesLedgerNames.Style.TokenStyle.CloseButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.cbSalesLedgerNames.TabIndex = 49;
            this.cbSalesLedgerNames.SelectedValueChanged += new System.EventHandler(this.cbSalesLedgerNames_SelectedValueChanged);
            // 
            // dgGstLedgerSetting
            // 
            this.dgGstLedgerSetting.AccessibleName = "Table";
            this.dgGstLedgerSetting.AddNewRowPosition = Syncfusion.WinForms.DataGrid.Enums.RowPosition.Bottom;
            this.dgGstLedgerSetting.AddNewRowText = "Add New Row";
            this.dgGstLedgerSetting.AllowDeleting = true;
            this.dgGstLedgerSetting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgGstLedgerSetting.AutoGenerateColumns = false;
            this.dgGstLedgerSetting.Location = new System.Drawing.Point(29, 206);
            this.dgGstLedgerSetting.Name = "dgGstLedgerSetting";
            this.dgGstLedgerSetting.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            this.dgGstLedgerSetting.Size = new System.Drawing.Size(1131, 170);
            this.dgGstLedgerSetting.Style.HeaderStyle.Font.Bold = true;
            this.dgGstLedgerSetting.TabIndex = 50;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Blue;
            this.label4.Location = new System.Drawing.Point(26, 183);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(134, 17);
            this.label4.TabIndex = 51;
            this.label4.Text = "GST Ledger Setting";
            // 
            // btnDeleteGstLedgerSettings
            // 
            this.btnDeleteGstLedgerSettings.AccessibleName = "Button";
            this.btnDeleteGstLedgerSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeleteGstLedgerSettings.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnDeleteGstLedgerSettings.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnDeleteGstLedgerSettings.ForeColor = System.Drawing.Color.White;
            this.btnDeleteGstLedgerSettings.Location = new System.Drawing.Point(1089, 167);
            this.btnDeleteGstLedgerSettings.Name = "btnDeleteGstLedgerSettings";
            this.btnDeleteGstLedgerSettings.Size = new System.Drawing.Size(71, 33);
            this.btnDeleteGstLedgerSettings.Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnDeleteGstLedgerSettings.Style.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnDeleteGstLedgerSettings.Style.DisabledForeColor = System.Drawing.Color.White;
            this.btnDeleteGstLedgerSettings.Style.FocusedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnDeleteGstLedgerSettings.Style.FocusedForeColor = System.Drawing.Color.White;
            this.btnDeleteGstLedgerSettings.Style.ForeColor = System.Drawing.Color.White;
            this.btnDeleteGstLedgerSettings.Style.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnDeleteGstLedgerSettings.Style.HoverForeColor = System.Drawing.Color.White;
            this.btnDeleteGstLedgerSettings.Style.PressedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnDeleteGstLedgerSettings.Style.PressedForeColor = System.Drawing.Color.White;
            this.btnDeleteGstLedgerSettings.TabIndex = 52;
            this.btnDeleteGstLedgerSettings.Text = "Delete";
            this.btnDeleteGstLedgerSettings.UseVisualStyleBackColor = false;
            this.btnDeleteGstLedgerSettings.Click += new System.EventHandler(this.btnDeleteGstLedgerSettings_Click);
            // 
            // FlipkartB2CIntegrationQuestionnaireForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(1172, 646);
            this.Controls.Add(this.btnDeleteGstLedgerSettings);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.dgGstLedgerSetting);
            this.Controls.Add(this.cbSalesLedgerNames);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnSelectFlipkartB2BFile);
            this.Controls.Add(this.txtFlipkartB2CFile);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.dgSettingLayout);
            this.Controls.Add(this.panelAccoutingWithInventory);
            this.Controls.Add(this.panelCommonCustomer);
            this.Controls.Add(this.lblDefaultMasterSetting);
            this.Controls.Add(this.lblAccountingWithInventory);
            this.Controls.Add(this.lblCommonCustomer);
            this.Name = "FlipkartB2CIntegrationQuestionnaireForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Flipkart B2C Integration Questionnaire Form";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FlipkartIntegrationQuestionnaireForm_Load);
            this.panelCommonCustomer.ResumeLayout(false);
            this.panelCommonCustomer.PerformLayout();
            this.panelAccoutingWithInventory.ResumeLayout(false);
            this.panelAccoutingWithInventory.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgSettingLayout)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbSalesLedgerNames)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgGstLedgerSetting)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
