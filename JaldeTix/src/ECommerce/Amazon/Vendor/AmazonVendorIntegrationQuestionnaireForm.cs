/*
 * Collects the settings for importing a vendor sales file, then checks a chosen file against them
 * before opening the field-mapping form. Load reads the saved settings rows and GST ledger rows
 * for CompanyId, or builds defaults from the tax rate maps, and binds both lists to the two grids.
 * The radio buttons hold form-wide choices that SaveAmazonSettings stamps on every settings row.
 * The GST radio switches the ledger grid between all of its rows and its first row only. Next runs
 * in a fixed order: company match, file path, save, file read, rate extraction, rate-to-ledger
 * checks, row checks, then the mapping form. A failed check shows a message and leaves the form
 * open, while a caught exception is logged and then reported with a generic message.
 */
using BusinessEntity;
using BusinessEntity.ECommerce.Amazon;
using BusinessEntity.Interface;
using BusinessLayer;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using JaldeTix.Utility;
using ExcelDataUtility;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Events;
using Syncfusion.WinForms.DataGrid.Styles;
using Syncfusion.WinForms.ListView;
using Syncfusion.WinForms.ListView.Enums;
using Utility;
using Utility.Interface;

namespace JaldeTix.ECommerce.Amazon.Vendor
{
    /// <summary>
    /// Settings step for a vendor sales import. Form-wide choices are stored on every
    /// AmazonSettings row. Per-rate GST ledgers go in a separate list. Next saves both, checks the
    /// file's rates against them and opens the field-mapping form.
    /// </summary>
    public class AmazonVendorIntegrationQuestionnaireForm : Form
    {
        /// <summary>
        /// Logger for the form's declaring type. Every catch block below writes the full exception
        /// detail here before it rethrows or shows a message.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Each row pairs a state name with a tax rate name and carries a voucher type, a customer
        /// name and a sales ledger. Load fills this list and the settings grid binds to it.
        /// SaveAmazonSettings clears it and refills it from the grid's records.
        /// </summary>
        public List<AmazonSettings> AmazonSettingsList { get; set; } = new List<AmazonSettings>();
        /// <summary>
        /// GST ledger rows, each naming SGST, CGST and IGST ledgers for one rate.
        /// PopulateGstLedgerGrid points this field at the list bound to the GST grid.
        /// SaveAmazonSettings replaces it with a new list read from the grid before saving it and
        /// passing it on.
        /// </summary>
        public List<AmazonGstLedgerSettings> AmazonGstLedgerSettingsList = new List<AmazonGstLedgerSettings>();
        /// <summary>
        /// Holds the full GST row list while common mode shows only the first row.
        /// </summary>
        public List<AmazonGstLedgerSettings> InMemoryAmazonGstLedgerSettings = new List<AmazonGstLedgerSettings>();
        /// <summary>
        /// Ledger lists keyed by string: TaxLedger, SalesAndExpenseLedger, SalesLedger and
        /// ExpenseLedgers. The constructor seeds it from EntityMetadata.Ledgers, and
        /// PopulateRequiredLedgers adds any of those keys that are missing.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// Keyed by percentage as decimal, and the file's int rates are widened to match. This map
        /// has no zero entry; TaxRatesMap includes it.
        /// </summary>
        private Dictionary<decimal, string> TaxRatesWithoutZeroMap = new Dictionary<decimal, string>();
        /// <summary>
        /// Rate percentage to rate name, including the zero rate. It drives the default settings
        /// rows and turns the file's numeric rates into the names that the grid rows are compared
        /// against.
        /// </summary>
        private Dictionary<decimal, string> TaxRatesMap = new Dictionary<decimal, string>();
        /// <summary>
        /// Sales child voucher type names, loaded once per form. When there is exactly one entry,
        /// it becomes the default VoucherType for new rows and for blank saved rows.
        /// </summary>
        private List<string> salesChildVoucherTypes = new List<string>();
        /// <summary>
        /// Key for every settings read, delete and write in this form. It is fixed at construction
        /// from EntityMetadata.Company.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// These three dependencies are passed unchanged to the mapping form. UiHelper is also used
        /// for the company match, while the settings reads and writes each create their own
        /// UIHelper.
        /// </summary>
        private IEntityMetadata EntityMetadata;
        private IFileUtility FileUtility;
        private IUIHelper UiHelper;

        /// <summary>
        /// Designer container. Dispose releases it when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblCommonCustomer;
        private System.Windows.Forms.Label lblAccountingWithInventory;
        private System.Windows.Forms.Label lblDefaultMasterSetting;
        private System.Windows.Forms.RadioButton rbYesCommonCustomers;
        private System.Windows.Forms.RadioButton rbNoCommonCustomers;
        private System.Windows.Forms.Panel panelCommonCustomer;
        private System.Windows.Forms.Panel panelAccoutingWithInventory;
        private System.Windows.Forms.RadioButton rbYesAccountingWithInventory;
        private System.Windows.Forms.RadioButton rbNoAccountingWithInventory;
        private Syncfusion.WinForms.DataGrid.SfDataGrid dgSettingLayout;
        private Syncfusion.WinForms.Controls.SfButton btnNext;
        private Syncfusion.WinForms.Controls.SfButton btnClose;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtAmazonVendorFile;
        private System.Windows.Forms.Button btnSelectAmazonVendorFile;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rbCommonSalesLedger;
        private System.Windows.Forms.RadioButton rbPctWiseSalesLedger;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rbCommonGstLedger;
        private System.Windows.Forms.RadioButton rbPctWiseGstLedger;
        private System.Windows.Forms.Label label3;
        private Syncfusion.WinForms.ListView.SfComboBox cbSalesLedgerNames;
        private Syncfusion.WinForms.DataGrid.SfDataGrid dgGstLedgerSetting;
        private System.Windows.Forms.Label label4;
        private Syncfusion.WinForms.Controls.SfButton btnDeleteGstLedgerSettings;

        /// <summary>
        /// EntityMetadata and its Company are dereferenced here, so both must be set.
        /// </summary>
        public AmazonVendorIntegrationQuestionnaireForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            EntityMetadata = entityMetadata;
            FileUtility = fileUtility;
            UiHelper = uiHelper;
            CompanyId = EntityMetadata.Company.Guid;
            ledgersMap = EntityMetadata.Ledgers;
            // InitializeComponent runs after the fields are set, so the handlers it wires can
            // already use them. No data is loaded here; loading waits for the Load event.
            InitializeComponent();
        }
        /// <summary>
        /// The given text is shown only when showDetailException is true. Otherwise a generic
        /// support message appears, and callers log the detail first.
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
                // A failure to show the dialog is logged and then rethrown, so the calling
                // method's catch block receives it.
                _logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Both maps come from one GstRateUtility and replace the empty dictionaries from the field
        /// initialisers. Code that reads either map before Load calls this method sees it empty.
        /// </summary>
        private void SetTaxRatesMap()
        {
            try
            {
                GstRateUtility gstRateUtility = new GstRateUtility();
                TaxRatesWithoutZeroMap = gstRateUtility.GetTaxWithoutZeroRatesMap();
                TaxRatesMap = gstRateUtility.GetTaxRatesMap();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting sales types map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        private void PopulateRequiredLedgers()
        {
            try
            {
                // Of the four keys filled here, this class reads back only SalesLedger, for the
                // common sales combo, and ExpenseLedgers.
                ILedgerBL ledgerBl = new LedgerBL();
                // Only missing keys are loaded, so ledgers already in the map are reused and not
                // queried again.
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
                _logger.Error("Exception while populating required ledgers. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void PopulateSalesLedger()
        {
            try
            {
                List<string> ledgerColl = null;
                // With no "SalesLedger" entry the combo gets an empty list.
                if (ledgersMap != null && ledgersMap.ContainsKey("SalesLedger"))
                {
                    ledgerColl = ledgersMap["SalesLedger"].Select(l => l.Name).ToList();
                }
                else
                {
                    ledgerColl = new List<string>();
                }

                // Names are sorted with the default string comparer before binding, so the combo
                // lists them alphabetically whatever order the ledgers came in.
                ledgerColl.Sort();
                // If binding raises SelectedValueChanged during Load, that handler returns early,
                // because rbCommonSalesLedger is not yet checked at this point.
                cbSalesLedgerNames.DataSource = ledgerColl;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating sales ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void PopulateExpenseLedger()
        {
            try
            {
                List<string> ledgerColl = null;
                if (ledgersMap != null && ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ledgerColl = ledgersMap["ExpenseLedgers"].Select(l => l.Name).ToList();
                }
                else
                {
                    ledgerColl = new List<string>();
                }

                ledgerColl.Sort();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating shipping expense ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        private void PopulateSalesChildVoucherTypes()
        {
            try
            {
                // Queried once. A later call queries again only if the list is null or empty.
                if (salesChildVoucherTypes == null || salesChildVoucherTypes.Count == 0)
                {
                    IVoucherTypeBL voucherTypeBl = new VoucherTypeBL();
                    salesChildVoucherTypes = voucherTypeBl.GetAllSalesChildVouchers();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating sales child voucher types. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        private void AmazonIntegrationQuestionnaireForm_Load(object sender, EventArgs e)
        {
            try
            {
                IUIHelper uiHelper = new UIHelper();
                // The saved rows read here decide, further down, whether default rows are built or
                // the radio buttons are restored from the first row.
                AmazonSettingsList = uiHelper.GetAmazonVendorSettings(CompanyId);
                // The tax maps must be filled before the default rows and the GST grid are built
                // from them.
                SetTaxRatesMap();
                PopulateSalesChildVoucherTypes();
                string voucherType = string.Empty;
                // A default voucher type is picked only when exactly one sales child voucher type
                // exists. Otherwise it stays empty and the user must choose.
                if (salesChildVoucherTypes != null && salesChildVoucherTypes.Count == 1)
                {
                    voucherType = salesChildVoucherTypes[0];
                }

                if (AmazonSettingsList != null && AmazonSettingsList.Any())
                {
                    foreach (AmazonSettings amazonSetting in AmazonSettingsList)
                    {
                        // Saved voucher types are kept; only blank ones get the default.
                        if (string.IsNullOrWhiteSpace(amazonSetting.VoucherType) && !string.IsNullOrWhiteSpace(voucherType))
                        {
                            amazonSetting.VoucherType = voucherType;
                        }
                    }
                }

                // Ledgers are loaded before the radio buttons are set, so the sales combo already
                // has its items when a saved SalesLedger name is written to its Text.
                PopulateRequiredLedgers();
                PopulateSalesLedger();
                PopulateExpenseLedger();
                // Default rows are built only when nothing is saved for the company. A null result
                // is first replaced with an empty list so that the rows below can be added to it.
                if (AmazonSettingsList == null || AmazonSettingsList.Any() == false)
                {
                    if (AmazonSettingsList == null)
                    {
                        AmazonSettingsList = new List<AmazonSettings>();
                    }

                    // Setting these raises the CheckedChanged handlers before the grids have
                    // columns. The handlers' column checks let that pass.
                    rbYesCommonCustomers.Checked = true;
                    // The inventory panel is disabled in the designer, so for a new setup this
                    // default is the value that gets saved.
                    rbYesAccountingWithInventory.Checked = true;
                    rbPctWiseSalesLedger.Checked = true;
                    rbPctWiseGstLedger.Checked = true;
                    cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;
                    // Two default rows are added per rate, one per state, including the zero rate.
                    // Five rates in TaxRatesMap give ten rows.
                    foreach (string taxRateName in TaxRatesMap.Values)
                    {
                        AmazonSettings amazonSetting = new AmazonSettings();
                        amazonSetting.TaxRate = taxRateName;
                        amazonSetting.StateName = "Within State";
                        amazonSetting.VoucherType = voucherType;
                        AmazonSettingsList.Add(amazonSetting);
                    }

                    foreach (string taxRateName in TaxRatesMap.Values)
                    {
                        AmazonSettings amazonSetting = new AmazonSettings();
                        amazonSetting.TaxRate = taxRateName;
                        amazonSetting.StateName = "Outside State";
                        amazonSetting.VoucherType = voucherType;
                        AmazonSettingsList.Add(amazonSetting);
                    }
                }
                else
                {
                    // Form-wide choices are read from the first saved row. SaveAmazonSettings
                    // writes the same values to every row.
                    rbYesCommonCustomers.Checked = AmazonSettingsList[0].IsCommonCustomer;
                    rbYesAccountingWithInventory.Checked = AmazonSettingsList[0].IsAccountingWithInventory;
                    // The No buttons are set explicitly. No radio starts checked in the designer,
                    // so a saved false on Yes would otherwise leave both buttons of the pair
                    // unchecked.
                    rbNoCommonCustomers.Checked = !rbYesCommonCustomers.Checked;
                    rbNoAccountingWithInventory.Checked = !rbYesAccountingWithInventory.Checked;
                    rbCommonSalesLedger.Checked = AmazonSettingsList[0].IsCommonSalesLedger;
                    rbPctWiseSalesLedger.Checked = !AmazonSettingsList[0].IsCommonSalesLedger;
                    rbCommonGstLedger.Checked = AmazonSettingsList[0].IsCommonGstLedger;
                    rbPctWiseGstLedger.Checked = !AmazonSettingsList[0].IsCommonGstLedger;
                    // Set directly because the CheckedChanged handler fires only when
                    // rbCommonSalesLedger changes state, and a saved false leaves it unchanged
                    // from its unchecked start.
                    cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;
                    if (!string.IsNullOrWhiteSpace(AmazonSettingsList[0].SalesLedger))
                    {
                        // The saved common ledger is shown through Text. SaveAmazonSettings and
                        // the combo handler read SelectedValue instead.
                        cbSalesLedgerNames.Text = AmazonSettingsList[0].SalesLedger;
                    }
                }

                // The GST grid is built after the radio buttons are set, because its default row
                // count and rate column depend on rbCommonGstLedger.
                PopulateGstLedgerGrid();
                // Both names refer to the same list until the GST mode is switched.
                InMemoryAmazonGstLedgerSettings = AmazonGstLedgerSettingsList;
                // PopulateAmazonSettings adds its columns without clearing them first, unlike
                // PopulateGstLedgerGrid, so it must run only once per form.
                PopulateAmazonSettings();
            }
            catch (Exception ex)
            {
                string message = "Exception while loading the amazon integration questionnaire Form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                // Detail goes to the log only. The user sees the generic message and the form
                // closes.
                ShowErrorMessage(message);
                this.Close();
            }
        }

        private void PopulateAmazonSettings()
        {
            try
            {
                // Columns are added in code because the designer turns off auto-generation. Each
                // combo takes its choices from its selector.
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

                // The cell stores the chosen item's Name. That value must equal a TaxRatesMap name
                // exactly for ValidateAmazonSettings to find the row.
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

                // Here the value and display members are VoucherType, so the selector's items are
                // matched on that property rather than on Name.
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

                // Free text that is shown only in common customer mode. Nothing in this class
                // checks its content.
                dgSettingLayout.Columns.Add(new GridTextColumn
                {
                    MappingName = "CustomerName",
                    HeaderText = "CustomerName"
                });

                // In common sales ledger mode these cells are overwritten from the combo, both
                // when the selection changes and on save, so any per-row edits are replaced.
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

                if (this.dgSettingLayout.Columns != null && this.dgSettingLayout.Columns["CustomerName"] != null)
                {
                    // CustomerName shows only when a common customer is used. The Yes radio's
                    // handler keeps it in step afterwards.
                    this.dgSettingLayout.Columns["CustomerName"].Visible = rbYesCommonCustomers.Checked;
                }

                dgSettingLayout.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;
                // The grid binds this list instance itself, so SaveAmazonSettings and the combo
                // handler change the rows it shows.
                dgSettingLayout.DataSource = AmazonSettingsList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating amazon settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Closing discards unsaved edits in both grids. Only Next writes settings.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                string message = "Exception while closing the form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private DataTable ReadAmazonVendorFile(AmazonDataSettings amazonDataSettings)
        {
            try
            {
                // Path.GetExtension returns an empty string for a name without an extension. That
                // case is only logged here and then matches no case in the switch.
                string extension = Path.GetExtension(amazonDataSettings.AmazonFileName);
                if (string.IsNullOrWhiteSpace(extension))
                {
                    _logger.Info("File has invalid extension.");
                }

                DataTable dtFile = null;
                // Any other extension, including none, falls through and returns null.
                switch (extension.ToUpper())
                {
                    case ".XLS":
                    case ".XLSX":
                        ExcelDataHelper excelHelper = new ExcelDataHelper();
                        var ds = excelHelper.ReadExcelData(amazonDataSettings.AmazonFileName, true);
                        // Only the first sheet of a workbook is read.
                        dtFile = ds.Tables[0];
                        break;
                    case ".CSV":
                        CsvDataHelper csvDataHandler = new CsvDataHelper();
                        // The CSV helper returns a single table directly, while the Excel helper
                        // returns a DataSet.
                        dtFile = csvDataHandler.ReadExcelData(amazonDataSettings.AmazonFileName);
                        break;
                }
                return dtFile;
                
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting datatable for amazon file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void SetLocalAndCentralTaxNames(DataTable amazonDataTable, List<string> localTaxNames, List<string> centralTaxNames, List<int> InvalidLocalTaxRates, List<int> invalidCentralTaxRates)
        {
            try
            {
                // The sets collapse repeated rates, so a file with a thousand rows at 18%
                // contributes one name to each list.
                HashSet<int> localTaxRates = new HashSet<int>();
                HashSet<int> centralTaxRates = new HashSet<int>();

                foreach (DataRow ledgerRow in amazonDataTable.Rows)
                {
                    decimal centralTaxRatevalue;
                    // Rates come from the "GST Rate" column with any "%" removed, so "18%" gives
                    // 18. A blank or unparseable cell leaves the value at 0, which the loops below
                    // skip. A missing column throws and reaches the catch below.
                    decimal.TryParse(ledgerRow["GST Rate"].ToString().Replace("%", string.Empty), out centralTaxRatevalue);
                    // The cast drops any fraction, so "12.5%" is looked up as 12. Every row feeds
                    // both sets with the same value, so each rate in the file is checked for both
                    // within-state and outside-state handling.
                    localTaxRates.Add((int) centralTaxRatevalue);
                    centralTaxRates.Add((int) centralTaxRatevalue);
                }

                foreach (int taxrate in localTaxRates)
                {
                    // Zero is left out here. The zero-rate rows are required separately by
                    // ValidateAmazonSettings.
                    if (taxrate != 0)
                    {
                        // The int rate is widened to decimal for the lookup. A rate with no entry
                        // is collected for the error message rather than dropped.
                        if (!TaxRatesMap.ContainsKey(taxrate))
                        {
                            InvalidLocalTaxRates.Add(taxrate);
                            continue;
                        }

                        // Names are added in the set's enumeration order, and that order decides
                        // which rate the first validation message names.
                        localTaxNames.Add(TaxRatesMap[taxrate]);
                    }
                }

                // This applies the same filter to the second set. Both sets were filled
                // identically, so the two name lists match each other, and so do the two
                // invalid-rate lists.
                foreach (int taxrate in centralTaxRates)
                {
                    if (taxrate != 0)
                    {
                        if (!TaxRatesMap.ContainsKey(taxrate))
                        {
                            invalidCentralTaxRates.Add(taxrate);
                            continue;
                        }

                        centralTaxNames.Add(TaxRatesMap[taxrate]);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting local and central tax rates. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private bool ValidateTaxRates(List<string> localTaxNames, List<string> centralTaxNames, List<int> invalidLocalTaxRates,
            List<int> invalidCentralTaxRates, AmazonDataSettings amazonGSTR1Settings)
        {
            try
            {
                // Rates unknown to TaxRatesMap are reported before any ledger check, so the user
                // sees every unmatched rate at once.
                if (invalidLocalTaxRates != null && invalidLocalTaxRates.Any())
                {
                    string message = "Do not find local tax rate name details for rates: " + string.Join(",",
                                         invalidLocalTaxRates.ToArray());
                    ShowErrorMessage(message, true);
                    return false;
                }

                if (invalidCentralTaxRates != null && invalidCentralTaxRates.Any())
                {
                    string message = "Do not find central tax rate name details for rates: " + string.Join(",",
                                         invalidCentralTaxRates.ToArray());
                    ShowErrorMessage(message, true);
                    return false;
                }

                // Within-state rates need both SGST and CGST ledgers. Outside-state rates need
                // only IGST. Checking stops at the first gap and shows one message.
                foreach (string localTaxName in localTaxNames)
                {
                    AmazonGstLedgerSettings amazonGstLedgerSetting = null;
                    // In common mode the first GST row stands for every rate and its TaxRate is
                    // not compared. That list is therefore expected to hold at least one row.
                    if (rbCommonGstLedger.Checked)
                    {
                        amazonGstLedgerSetting = amazonGSTR1Settings.AmazonGstLedgerSettingsList[0];
                    }
                    else if (amazonGSTR1Settings != null && amazonGSTR1Settings.AmazonGstLedgerSettingsList != null && amazonGSTR1Settings.AmazonGstLedgerSettingsList.Any())
                    {
                        // Percentage-wise mode matches by exact, case-sensitive rate name. A rate
                        // with no matching row fails with the combined CGST/SGST message.
                        amazonGstLedgerSetting = amazonGSTR1Settings.AmazonGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName));
                    }

                    // A row that is found must name both ledgers. SGST is checked before CGST, so
                    // a row missing both reports SGST.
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

                foreach (string centralTaxName in centralTaxNames)
                {
                    AmazonGstLedgerSettings amazonGstLedgerSetting = null;
                    if (rbCommonGstLedger.Checked)
                    {
                        amazonGstLedgerSetting = amazonGSTR1Settings.AmazonGstLedgerSettingsList[0];
                    }
                    else if (amazonGSTR1Settings != null && amazonGSTR1Settings.AmazonGstLedgerSettingsList != null && amazonGSTR1Settings.AmazonGstLedgerSettingsList.Any())
                    {
                        amazonGstLedgerSetting = amazonGSTR1Settings.AmazonGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName));
                    }

                    if (amazonGstLedgerSetting != null)
                    {
                        // Outside-state rates need only IGST; the SGST and CGST values on the row
                        // are not looked at here.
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

                // Reached only when every listed name found a row with the ledgers it needs. Empty
                // name lists pass at once, for example for a file whose rows are all zero-rated.
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validating tax rates. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private bool ValidateAmazonSettings(List<string> localTaxNames, List<string> centralTaxNames,
            AmazonDataSettings amazonGSTR1Settings)
        {
            try
            {
                // "Tax - 0%" is added so the zero rate always needs a Within State and an Outside
                // State row, even when the file has no zero-rated lines. This relies on the
                // zero-rate name in TaxRatesMap being exactly "Tax - 0%".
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
                    AmazonSettings amazonSetting = null;
                    if (amazonGSTR1Settings != null && amazonGSTR1Settings.AmazonSettingsList != null && amazonGSTR1Settings.AmazonSettingsList.Any())
                    {
                        // The state text must match the literal written by the load defaults
                        // exactly. A row typed in under another state name is not found here.
                        amazonSetting = amazonGSTR1Settings.AmazonSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName) && m.StateName.Equals("Within State"));
                    }

                    if (amazonSetting != null)
                    {
                        // Voucher type is checked before sales ledger, so a row with neither
                        // reports the voucher type.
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
                        // Shown when no row pairs the rate name with Within State. For example, if
                        // the file's 18 maps to a name that the grid has only under Outside State,
                        // this message names that rate.
                        string message = "Kindly provide valid Within State Tax Rate: " + localTaxName;
                        ShowErrorMessage(message, true);
                        return false;
                    }
                }

                // The outside-state pass mirrors the within-state one with the literal Outside
                // State. The zero name added above is required here as well.
                foreach (string centralTaxName in centralTaxNames)
                {
                    AmazonSettings amazonSetting = null;
                    if (amazonGSTR1Settings != null && amazonGSTR1Settings.AmazonSettingsList != null && amazonGSTR1Settings.AmazonSettingsList.Any())
                    {
                        amazonSetting = amazonGSTR1Settings.AmazonSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName) && m.StateName.Equals("Outside State"));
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

                // Removing the added name leaves the caller's lists as SetLocalAndCentralTaxNames
                // built them. This runs only on success; the early returns leave the name in
                // place.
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

        private bool IsAccountingWithInventory(AmazonDataSettings amazonDataSettings)
        {
            try
            {
                if (amazonDataSettings != null && amazonDataSettings.AmazonSettingsList != null && amazonDataSettings.AmazonSettingsList.Any())
                {
                    // Only the first row is read, since the flag is stamped on every row. The
                    // result is false when there are no rows.
                    AmazonSettings amazonSetting = amazonDataSettings.AmazonSettingsList[0];
                    if (amazonSetting.IsAccountingWithInventory)
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                 _logger.Error("Exception while checking is accounting with inventory. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {

                // Uses the injected UiHelper, unlike the settings reads and writes, which create
                // their own UIHelper. An exception is logged and rethrown to btnNext_Click.
                return UiHelper.IsTallyAndPririRaCompanyMatch();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                // The company match is checked first, so nothing is saved against a mismatched
                // company.
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // Only a blank path is rejected here. Whether the file exists or has a readable
                // extension is found out only after the settings are saved.
                if (string.IsNullOrWhiteSpace(txtAmazonVendorFile.Text))
                {
                    ShowErrorMessage("Kindly select Amazon Vendor File", true);
                    txtAmazonVendorFile.Focus();
                    return;
                }

                // Settings are persisted before the file is read and checked. They stay saved even
                // when a rate check below fails and the form stays open.
                var isSaveSettings = SaveAmazonSettings();
                if (isSaveSettings)
                {
                    // The object carries the same list instances that the save just wrote, so the
                    // mapping form receives the rows as saved. In common GST mode that includes
                    // the blanked TaxRate.
                    AmazonDataSettings amazonDataSettings = new AmazonDataSettings
                    {
                        AmazonSettingsList = AmazonSettingsList,
                        AmazonGstLedgerSettingsList = AmazonGstLedgerSettingsList,
                        AmazonFileName = txtAmazonVendorFile.Text
                    };
                    // This table is also handed to the mapping form, so the file is read only once
                    // per Next.
                    DataTable dataTable = ReadAmazonVendorFile(amazonDataSettings);
                    List<string> localTaxNames = new List<string>();
                    List<string> centralTaxNames = new List<string>();
                    List<int> invalidLocalTaxRates = new List<int>();
                    List<int> invalidCentralTaxRates = new List<int>();
                    // The call fills the four lists in place. ValidateTaxRates checks the two
                    // invalid-rate lists before any ledger.
                    SetLocalAndCentralTaxNames(dataTable, localTaxNames, centralTaxNames, invalidLocalTaxRates, invalidCentralTaxRates);
                    bool isTaxRateValid = ValidateTaxRates(localTaxNames, centralTaxNames, invalidLocalTaxRates, invalidCentralTaxRates, amazonDataSettings);
                    // The && stops after a failed rate check, so the user gets one message, never
                    // two.
                    bool isAmazonSettingsValid = isTaxRateValid && ValidateAmazonSettings(localTaxNames, centralTaxNames, amazonDataSettings);
                    if (isTaxRateValid && isAmazonSettingsValid)
                    {
                        if (IsAccountingWithInventory(amazonDataSettings))
                        {
                            AmazonVendorFieldMappingWithInventoryForm amazonSettingForm = new AmazonVendorFieldMappingWithInventoryForm(FileUtility, UiHelper, EntityMetadata, amazonDataSettings, dataTable);
                            amazonSettingForm.Show();
                        }
                        else
                        {
                            AmazonVendorFieldMappingWithInventoryForm amazonSettingForm = new AmazonVendorFieldMappingWithInventoryForm(FileUtility, UiHelper, EntityMetadata, amazonDataSettings, dataTable);
                            amazonSettingForm.Show();
                        }

                        // This form closes only after the mapping form is shown. On any failed
                        // check it stays open with the user's edits.
                        this.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while handling next button click event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                // The user sees the generic message, and the form stays open with its edits.
                ShowErrorMessage(message);
            }
        }

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private bool SaveAmazonSettings()
        {
            try
            {
                // The GST grid is read and checked for duplicate rates before the settings grid is
                // read.
                AmazonGstLedgerSettingsList = ReadAmazonGstLedgerSettings();
                // Holds the rate names seen so far. A second row with the same name, such as two
                // rows both set to the 18% name, stops the save.
                HashSet<string> amazonGstLedgerTaxRates = new HashSet<string>();
                foreach (var amazonGstLedger in AmazonGstLedgerSettingsList)
                {
                    // Blank rates are skipped, which lets the single common-mode row pass.
                    if (!string.IsNullOrWhiteSpace(amazonGstLedger.TaxRate))
                    {
                        if (!amazonGstLedgerTaxRates.Contains(amazonGstLedger.TaxRate))
                        {
                            amazonGstLedgerTaxRates.Add(amazonGstLedger.TaxRate);
                        }
                        else
                        {
                            ShowErrorMessage(amazonGstLedger.TaxRate + ":Tax Rate is duplicate. Kindly correct it.", true);
                            return false;
                        }
                    }   
                }

                var recordList = dgSettingLayout.View.Records;
                if (recordList != null)
                {
                    // The list is rebuilt from the grid's current records, so rows the user added
                    // or removed are picked up.
                    AmazonSettingsList.Clear();
                    foreach (var dataRecord in recordList)
                    {
                        // Each record's Data is the bound row object, so the stamping below edits
                        // the same objects that the grid shows.
                        AmazonSettings amazonSetting = dataRecord.Data as AmazonSettings;
                        // The form-wide choices are stamped onto every row. On load they are read
                        // back from the first row only.
                        amazonSetting.IsCommonCustomer = rbYesCommonCustomers.Checked;
                        amazonSetting.IsAccountingWithInventory = rbYesAccountingWithInventory.Checked;
                        amazonSetting.IsCommonSalesLedger = rbCommonSalesLedger.Checked;
                        amazonSetting.IsCommonGstLedger = rbCommonGstLedger.Checked;

                        // In common sales ledger mode, the combo's ledger is copied onto every row.
                        if (rbCommonSalesLedger.Checked && cbSalesLedgerNames.SelectedValue != null)
                        {
                            // The combo is bound to a list of strings, so SelectedValue.ToString()
                            // gives the ledger name itself.
                            amazonSetting.SalesLedger = cbSalesLedgerNames.SelectedValue.ToString();
                        }

                        AmazonSettingsList.Add(amazonSetting);
                    }

                    HashSet<string> amazonSettings = new HashSet<string>();
                    foreach (var amazonSetting in AmazonSettingsList)
                    {
                        if (!string.IsNullOrWhiteSpace(amazonSetting.StateName) && !string.IsNullOrWhiteSpace(amazonSetting.TaxRate))
                        {
                            // The key joins state and rate name with "_": "Within State" and a
                            // rate name R give "Within State_R". Rows missing either part are not
                            // checked.
                            if (!amazonSettings.Contains(amazonSetting.StateName + "_" + amazonSetting.TaxRate))
                            {
                                amazonSettings.Add(amazonSetting.StateName + "_" + amazonSetting.TaxRate);
                            }
                            else
                            {
                                ShowErrorMessage(amazonSetting.StateName + "-" + amazonSetting.TaxRate + ":State Name and Tax Rate combination is duplicate. Kindly correct it.", true);
                                return false;
                            }
                        }
                    }
                }

                // This runs after the duplicate check, so the blanked rate cannot clash there. The
                // common row is stored with an empty TaxRate, and ValidateTaxRates reads it by
                // position, not by rate.
                if (rbCommonGstLedger.Checked)
                {
                    foreach (var amazonGstLedgerSetting in AmazonGstLedgerSettingsList)
                    {
                        amazonGstLedgerSetting.TaxRate = string.Empty;
                    }
                }

                IUIHelper uiHelper = new UIHelper();
                // Existing settings for the company are deleted and the full current set is
                // written, with the Windows user name recorded.
                uiHelper.DeleteAmazonVendorSettings(CompanyId);
                uiHelper.AddAmazonVendorSetting(CompanyId, AmazonSettingsList, AmazonGstLedgerSettingsList, Environment.UserName);

                // Every validation failure above returns false before the delete, so a rejected
                // save leaves the stored settings as they were.
                return true;
            }
            catch (Exception ex)
            {
                
                _logger.Error("Exception while saving amazon setting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private List<AmazonGstLedgerSettings> ReadAmazonGstLedgerSettings()
        {
            try
            {
                // A new list is returned on each call, but it holds the same row objects the grid
                // shows. Edits to those objects are therefore shared with the grid's source.
                List<AmazonGstLedgerSettings> amazonGstLedgerSettingsList = new List<AmazonGstLedgerSettings>();
                var recordList = dgGstLedgerSetting.View.Records;
                if (recordList != null)
                {
                    for (int index = 0; index < recordList.Count; index++)
                    {
                        // Rows come back in view order. The first one is the row common mode uses.
                        amazonGstLedgerSettingsList.Add(recordList[index].Data as AmazonGstLedgerSettings);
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

        private void rbYesCommonCustomers_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Only the Yes button is wired. Choosing No unchecks Yes in the same panel, which
                // also raises this handler.
                if (this.dgSettingLayout.Columns != null && this.dgSettingLayout.Columns["CustomerName"] != null)
                {
                    this.dgSettingLayout.Columns["CustomerName"].Visible = rbYesCommonCustomers.Checked;
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while handling common customer selection changed event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void btnSelectAmazonVendorFolder_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog folderDlg = new FolderBrowserDialog();
                folderDlg.ShowNewFolderButton = true;
                DialogResult result = folderDlg.ShowDialog();
                if (result == DialogResult.OK)
                {
                    txtAmazonVendorFile.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while selecting amazon Vendor folder. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void btnSelectAmazonVendorFile_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog dlgOpen = new OpenFileDialog();
                dlgOpen.Title = "Browse Amazon Vendor File";
                // The dialog accepts only existing files, so a browsed path exists when it is
                // picked. A path typed into the text box is not checked until the file is read.
                dlgOpen.CheckFileExists = true;
                dlgOpen.CheckPathExists = true;
                dlgOpen.DefaultExt = "csv";
                // "*.xls*" matches both .xls and .xlsx. FilterIndex 1 opens on CSV.
                dlgOpen.Filter = "csv files (*.csv)|*.csv|excel files (*.xls,*.xlsx)|*.xls*";
                dlgOpen.FilterIndex = 1;
                dlgOpen.RestoreDirectory = true;
                // The read-only box is shown and ticked, but its state is never read back.
                dlgOpen.ReadOnlyChecked = true;
                dlgOpen.ShowReadOnly = true;

                DialogResult result = dlgOpen.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // Only an OK result replaces the path; cancelling keeps the previous text.
                    txtAmazonVendorFile.Text = dlgOpen.FileName;
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while selecting amazon Vendor file. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void rbCommonSalesLedger_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Only the Common button is wired, so choosing % wise arrives here too and
                // disables the combo. Rows keep the ledger names already pushed to them.
                cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;
            }
            catch (Exception ex)
            {
                string message = "Exception while handling common sales ledger check changed event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void PopulateGstLedgerGrid()
        {
            try
            {
                // Columns are cleared first so a repeat call does not add the four columns twice.
                this.dgGstLedgerSetting.Columns.Clear();
                // TaxRate cells store the rate Name. ValidateTaxRates compares that name exactly
                // with names taken from TaxRatesMap.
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

                // SGST, CGST and IGST use the same selector type, with a separate instance for
                // each column.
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

                if (this.dgGstLedgerSetting.Columns != null && this.dgGstLedgerSetting.Columns["TaxRate"] != null)
                {
                    // At load this follows the radio state already set by the Load handler.
                    this.dgGstLedgerSetting.Columns["TaxRate"].Visible = rbPctWiseGstLedger.Checked;
                }

                dgGstLedgerSetting.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;
                // Saved rows for the company are read here. A row saved in common mode has a blank
                // TaxRate, because SaveAmazonSettings clears it. With four non-zero rates in the
                // map, the default is four rows in % wise mode and one in common mode.
                var gstLedgerCOllection = GetAmazonGstLedgerSettings();
                // Defaults are built only when nothing is saved. Saved rows are shown unchanged.
                if (gstLedgerCOllection == null || gstLedgerCOllection.Any() == false)
                {
                    if (gstLedgerCOllection == null)
                    {
                        gstLedgerCOllection = new List<AmazonGstLedgerSettings>();
                    }

                    // Zero gets no GST row, since zero rates never reach the GST ledger checks.
                    foreach (string taxrateName in TaxRatesWithoutZeroMap.Values)
                    {
                        AmazonGstLedgerSettings amazonGstLedgerSetting = new AmazonGstLedgerSettings();
                        amazonGstLedgerSetting.TaxRate = taxrateName;
                        gstLedgerCOllection.Add(amazonGstLedgerSetting);
                        // In common mode only the first non-zero rate gets a row, giving one row
                        // in total.
                        if (rbCommonGstLedger.Checked)
                        {
                            break;
                        }
                    }
                }
                // The field and the grid share one list, which Load then also assigns to
                // InMemoryAmazonGstLedgerSettings.
                AmazonGstLedgerSettingsList = gstLedgerCOllection;
                dgGstLedgerSetting.DataSource = gstLedgerCOllection;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating gst ledger grid. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private List<AmazonGstLedgerSettings> GetAmazonGstLedgerSettings()
        {
            try
            {
                var gstLedgerCOllection = new List<AmazonGstLedgerSettings>();
                IUIHelper uiHelper = new UIHelper();
                // The empty list created above is replaced by the helper's result. The caller
                // accepts both null and empty as meaning nothing is saved.
                gstLedgerCOllection = uiHelper.GetAmazonVendorGstLedgerSettings(CompanyId);
                return gstLedgerCOllection;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting amazon gst ledger settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void rbCommonGstLedger_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Only the Common button is wired; checking % wise unchecks Common, so both
                // directions arrive here.
                if (this.dgGstLedgerSetting.Columns != null && this.dgGstLedgerSetting.Columns["TaxRate"] != null)
                {
                    // The rate column is hidden in common mode because the single row covers all
                    // rates.
                    this.dgGstLedgerSetting.Columns["TaxRate"].Visible = !rbCommonGstLedger.Checked;
                    if (rbCommonGstLedger.Checked)
                    {
                        // The full grid is copied aside before the grid is cut to its first row,
                        // so switching back restores the other rows. The first row is the same
                        // object in both lists, so edits made to it in common mode carry over.
                        InMemoryAmazonGstLedgerSettings = ReadAmazonGstLedgerSettings();
                        // With zero or one row the grid source is left as is.
                        if (InMemoryAmazonGstLedgerSettings.Count > 1)
                        {
                            List<AmazonGstLedgerSettings> list = new List<AmazonGstLedgerSettings> { InMemoryAmazonGstLedgerSettings.First() };
                            dgGstLedgerSetting.DataSource = list;
                        }
                    }
                    else
                    {
                        // Rows added while in common mode are not in this copy, so they leave the
                        // view here.
                        dgGstLedgerSetting.DataSource = InMemoryAmazonGstLedgerSettings;
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while handling common sales ledger check changed event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void btnDeleteGstLedgerSettings_Click(object sender, EventArgs e)
        {
            try
            {
                // Removed rows drop out of the view records, so ReadAmazonGstLedgerSettings no
                // longer returns them.
                this.dgGstLedgerSetting.DeleteSelectedRecords();
            }
            catch (Exception ex)
            {
                string message = "Exception while deleting gst ledger setting record. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void cbSalesLedgerNames_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // In common sales ledger mode, the new ledger is pushed to every settings row.
                if (!rbCommonSalesLedger.Checked)
                {
                    return;
                }

                // The name goes onto every row in the list, across both states and all rates, so
                // ten default rows all receive the same ledger.
                var ledgerName = cbSalesLedgerNames.SelectedValue.ToString();
                foreach (var amazonSetting in AmazonSettingsList)
                {
                    amazonSetting.SalesLedger = ledgerName;
                }

                // Rebinding and refreshing redraw the grid with the changed row values.
                dgSettingLayout.DataSource = AmazonSettingsList;
                dgSettingLayout.Refresh();
            }
            catch (Exception ex)
            {
                string message = "Exception while handling sales ledger selected index changed. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Disposes the designer container only on Dispose(true). The grids and buttons sit in the
        /// form's Controls collection, and the base call releases them.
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
        /// Builds and lays out the controls and wires nine handlers: Load, four button clicks,
        /// three CheckedChanged events and the combo's SelectedValueChanged. Only one radio button
        /// of each pair is wired, no radio button starts checked, and the inventory panel is
        /// disabled. Both grids turn off column auto-generation and show an add-new row at the
        /// bottom, and only the GST grid allows deleting.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AmazonVendorIntegrationQuestionnaireForm));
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
            this.txtAmazonVendorFile = new System.Windows.Forms.TextBox();
            this.btnSelectAmazonVendorFile = new System.Windows.Forms.Button();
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
            this.lblDefaultMasterSetting.Location = new System.Drawing.Point(26, 381);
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
            this.panelAccoutingWithInventory.Enabled = false;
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
            this.dgSettingLayout.Size = new System.Drawing.Size(1131, 183);
            this.dgSettingLayout.Style.HeaderStyle.Font.Bold = true;
            this.dgSettingLayout.TabIndex = 7;
            // 
            // btnNext
            // 
            this.btnNext.AccessibleName = "Button";
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnNext.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnNext.ForeColor = System.Drawing.Color.White;
            this.btnNext.Location = new System.Drawing.Point(1012, 592);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(71, 33);
            this.btnNext.Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnNext.Style.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnNext.Style.DisabledForeColor = System.Drawing.Color.White;
            this.btnNext.Style.FocusedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnNext.Style.FocusedForeColor = System.Drawing.Color.White;
            this.btnNext.Style.ForeColor = System.Drawing.Color.White;
            this.btnNext.Style.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnNext.Style.HoverForeColor = System.Drawing.Color.White;
            this.btnNext.Style.PressedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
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
            this.btnClose.Location = new System.Drawing.Point(1089, 592);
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
            // txtAmazonVendorFile
            // 
            this.txtAmazonVendorFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtAmazonVendorFile.Location = new System.Drawing.Point(117, 12);
            this.txtAmazonVendorFile.Name = "txtAmazonVendorFile";
            this.txtAmazonVendorFile.Size = new System.Drawing.Size(822, 23);
            this.txtAmazonVendorFile.TabIndex = 41;
            // 
            // btnSelectAmazonVendorFile
            // 
            this.btnSelectAmazonVendorFile.Location = new System.Drawing.Point(946, 12);
            this.btnSelectAmazonVendorFile.Name = "btnSelectAmazonVendorFile";
            this.btnSelectAmazonVendorFile.Size = new System.Drawing.Size(28, 22);
            this.btnSelectAmazonVendorFile.TabIndex = 45;
            this.btnSelectAmazonVendorFile.Text = "...";
            this.btnSelectAmazonVendorFile.UseVisualStyleBackColor = true;
            this.btnSelectAmazonVendorFile.Click += new System.EventHandler(this.btnSelectAmazonVendorFile_Click);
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
            this.dgGstLedgerSetting.Location = new System.Drawing.Point(29, 208);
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
            this.label4.Location = new System.Drawing.Point(26, 185);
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
            this.btnDeleteGstLedgerSettings.Location = new System.Drawing.Point(1089, 169);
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
            // AmazonVendorIntegrationQuestionnaireForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Cornsilk;
            this.ClientSize = new System.Drawing.Size(1172, 637);
            this.Controls.Add(this.btnDeleteGstLedgerSettings);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.dgGstLedgerSetting);
            this.Controls.Add(this.cbSalesLedgerNames);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnSelectAmazonVendorFile);
            this.Controls.Add(this.txtAmazonVendorFile);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.dgSettingLayout);
            this.Controls.Add(this.panelAccoutingWithInventory);
            this.Controls.Add(this.panelCommonCustomer);
            this.Controls.Add(this.lblDefaultMasterSetting);
            this.Controls.Add(this.lblAccountingWithInventory);
            this.Controls.Add(this.lblCommonCustomer);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AmazonVendorIntegrationQuestionnaireForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Amazon Vendor Integration Questionnaire Form";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.AmazonIntegrationQuestionnaireForm_Load);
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
