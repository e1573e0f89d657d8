/*
 * Holds and checks the settings used to turn a B2B sales file into accounting entries. The
 * settings are four yes/no choices, a grid of state, tax rate, voucher type and sales ledger rows,
 * and a grid of SGST, CGST and IGST ledgers for each tax rate. On load, saved settings for
 * CompanyId are fetched through UIHelper, or default rows are built from the tax rate maps, and
 * then both grids are bound. Next saves the settings, reads the file, keeps only "Sale" rows,
 * turns their rate columns into tax rate names and checks that each name has ledgers and a voucher
 * type. It then opens one of two field mapping forms, chosen by the inventory flag, and closes
 * itself. The grids are bound to the same lists that are saved, so grid edits and these lists
 * share the same objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utility;
using BusinessEntity.ECommerce.Flipkart;
using System.Data;
using System.IO;
using Syncfusion.Data;
using JaldeTix.Helper;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.Data.Extensions;
using System.Reflection;
using BusinessEntity;
using log4net;
using JaldeTix.Helper.Interface;
using BusinessLayer;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.ListView.Enums;
using BusinessEntity.Interface;
using ExcelDataUtility;
using JaldeTix.Utility;
using Utility.Interface;

namespace JaldeTix.ECommerce.Flipkart.B2B
{
    public partial class FlipkartB2BIntegrationQuestionnaireForm : Form
    {
        /// <summary>
        /// Every catch block in this form logs through this log4net logger before it rethrows or
        /// shows a message.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Keys are the categories "TaxLedger", "SalesAndExpenseLedger", "SalesLedger" and
        /// "ExpenseLedgers". The constructor replaces this initial empty dictionary with
        /// EntityMetadata.Ledgers, and PopulateRequiredLedgers adds any missing categories to that
        /// dictionary.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string,List<Ledger>>();
        /// <summary>
        /// Not used by this form except to pass it on to whichever field mapping form Next opens.
        /// </summary>
        private global::Utility.Interface.IFileUtility FileUtility;
        /// <summary>
        /// Rows of dgSettingLayout, which is bound to this list. SaveFlipkartSettings clears it and
        /// refills it from the grid's records before it is saved and handed to the mapping form.
        /// </summary>
        public List<FlipkartSettings> FlipkartSettingsList { get; set; } = new List<FlipkartSettings>();
        /// <summary>
        /// Replaced by PopulateGstLedgerGrid on load and by SaveFlipkartSettings from the grid's
        /// records, so at save time it holds what the GST grid shows.
        /// </summary>
        public List<FlipkartGstLedgerSettings> FlipkartGstLedgerSettingsList = new List<FlipkartGstLedgerSettings>();
        /// <summary>
        /// While the common GST ledger option shows a single row, this keeps the full per-rate list
        /// so that switching back to "% wise" restores every row with its edits.
        /// </summary>
        public List<FlipkartGstLedgerSettings> InMemoryFlipkartGstLedgerSettings = new List<FlipkartGstLedgerSettings>();
        /// <summary>
        /// Keyed by numeric rate and giving the rate's name. This map leaves out the zero rate and
        /// seeds one default GST ledger row per rate.
        /// </summary>
        Dictionary<decimal, string> TaxRatesWithoutZeroMap = new Dictionary<decimal, string>();
        /// <summary>
        /// Same as above but including zero. SetLocalAndCentralTaxNames looks up the integer rates
        /// it derives, and an int key converts to decimal implicitly, so 18 finds the entry 18m.
        /// </summary>
        Dictionary<decimal, string> TaxRatesMap = new Dictionary<decimal, string>();
        private IEntityMetadata EntityMetadata;
        private IUIHelper UiHelper;
        /// <summary>
        /// Filled once from the voucher type business layer, and used to choose a default voucher
        /// type when exactly one exists.
        /// </summary>
        List<String> salesChildVoucherTypes = new List<string>();

        /// <summary>
        /// CompanyId and the ledger map are read from entityMetadata before the controls exist, so
        /// entityMetadata and its Company must be set or construction fails.
        /// </summary>
        public FlipkartB2BIntegrationQuestionnaireForm(IFileUtility fileUtility,IUIHelper uiHelper,IEntityMetadata entityMetadata)
        {
            this.EntityMetadata = entityMetadata;
            this.FileUtility = fileUtility;
            this.UiHelper = uiHelper;
            this.CompanyId = EntityMetadata.Company.Guid;
            this.ledgersMap = EntityMetadata.Ledgers;
            InitializeComponent();
        }

        /// <summary>
        /// Assigned only in the constructor. It keys every load, delete and add of saved settings.
        /// </summary>
        public Guid CompanyId { get; }

        /// <summary>
        /// When showDetailException is false, the given text is not shown and a generic support
        /// message appears instead. Validation errors pass true so the user sees the specific
        /// problem, while exception paths pass false and rely on the log for detail.
        /// </summary>
        void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                // Any failure while showing the dialog is logged and rethrown to the caller.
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
                _logger.Error("Exception while showing error message dialog. Exception: "+ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Must run before the default settings rows and the GST ledger grid are built, since both
        /// iterate these maps. If the maps are left empty, no default rows are created.
        /// </summary>
        private void SetTaxRatesMap()
        {
            try
            {
                GstRateUtility gstRateUtility = new GstRateUtility();
                TaxRatesWithoutZeroMap= gstRateUtility.GetTaxWithoutZeroRatesMap();
                TaxRatesMap = gstRateUtility.GetTaxRatesMap();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting sales types map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Loads only the categories missing from ledgersMap, so categories already present in the
        /// map are not queried again.
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                ILedgerBL _ledgerBL = new LedgerBL();
                if (!this.ledgersMap.ContainsKey("TaxLedger"))
                {
                    this.ledgersMap["TaxLedger"] = _ledgerBL.GetAllTaxesLedgers();
                }
                if (!this.ledgersMap.ContainsKey("SalesAndExpenseLedger"))
                {
                    this.ledgersMap["SalesAndExpenseLedger"] = _ledgerBL.GetAllSalesLedgerNames();
                }
                if (!this.ledgersMap.ContainsKey("SalesLedger"))
                {
                    this.ledgersMap["SalesLedger"] = _ledgerBL.GetSalesLedgerNames();
                }
                if (!this.ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    this.ledgersMap["ExpenseLedgers"] = _ledgerBL.GetAllExpenseLedgers();
                }
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while populating required ledgers. Exception "+ ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Must follow PopulateRequiredLedgers so that "SalesLedger" is present. If the key is
        /// missing, the combo box gets an empty list instead of failing.
        /// </summary>
        private void PopulateSalesLedger()
        {
            try
            {
                List<string> salesLedgerNames = null;
                if (this.ledgersMap != null && this.ledgersMap.ContainsKey("SalesLedger"))
                {
                    // Only the ledger names are kept. The combo box's selected value is therefore
                    // a ledger name string, which the save step and the selection handler copy
                    // into each settings row.
                    salesLedgerNames = this.ledgersMap["SalesLedger"].Select(l => l.Name).ToList();
                }
                else
                {
                    salesLedgerNames = new List<string>();
                }
                // Names are sorted alphabetically (with the default string comparer) so the
                // drop-down reads in order.
                salesLedgerNames.Sort();
                cbSalesLedgerNames.DataSource = salesLedgerNames;
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while populating sales ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Queries only when the list is null or empty, so an empty result is queried again on the
        /// next call.
        /// </summary>
        private void PopulateSalesChildVoucherTypes()
        {
            try
            {
                if (salesChildVoucherTypes == null || salesChildVoucherTypes.Count==0)
                {
                    IVoucherTypeBL _voucherTypeBL = new VoucherTypeBL();
                    salesChildVoucherTypes = _voucherTypeBL.GetAllSalesChildVouchers();
                }
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while populating sales child voucher types. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The order of steps matters. Tax maps and ledgers are loaded before anything uses them,
        /// radios are set before the grids are built so the grids pick up the right visibility and
        /// row count, and the settings grid is bound last.
        /// </summary>
        private void FlipkartIntegrationQuestionnaireForm_Load(object sender, EventArgs e)
        {
            try
            {
                IUIHelper helper = new UIHelper();
                // A new UIHelper is created here for reading settings, separate from the injected
                // UiHelper field.
                FlipkartSettingsList = helper.GetFlipkartB2BSettings(CompanyId);
                SetTaxRatesMap();
                PopulateSalesChildVoucherTypes();
                // A default voucher type exists only when there is exactly one sales child voucher
                // type. With none or several it stays empty, and blank voucher types are left for
                // the user to fill.
                string defaultVoucherType = string.Empty;
                if (salesChildVoucherTypes != null && salesChildVoucherTypes.Count == 1)
                {
                    defaultVoucherType = salesChildVoucherTypes[0];
                }
                // Saved rows with a blank voucher type get the single default. For example, if
                // only one sales child type exists, every blank row receives it.
                if (FlipkartSettingsList!=null && FlipkartSettingsList.Any())
                {
                    foreach(FlipkartSettings f in FlipkartSettingsList)
                    {
                        if (string.IsNullOrWhiteSpace(f.VoucherType) && !string.IsNullOrWhiteSpace(defaultVoucherType))
                        {
                            f.VoucherType = defaultVoucherType;
                        }
                    }
                }
                PopulateRequiredLedgers();
                PopulateSalesLedger();
                // With nothing saved, the defaults are Yes, Yes, "% wise" and "% wise". Setting
                // these raises CheckedChanged handlers before any grid column exists, and those
                // handlers check for the column and do nothing.
                if (FlipkartSettingsList==null || !FlipkartSettingsList.Any())
                {
                    rbYesCommonCustomers.Checked = true;
                    rbYesAccountingWithInventory.Checked = true;
                    rbPctWiseSalesLedger.Checked = true;
                    rbPctWiseGstLedger.Checked = true;
                    cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;
                    // Two rows are built per rate, all "Within State" rows first and then all
                    // "Outside State" rows. For example, with six rates in TaxRatesMap this gives
                    // twelve rows, each with the default voucher type or an empty one.
                    foreach (string taxRate in TaxRatesMap.Values)
                    {
                        FlipkartSettings sett = new FlipkartSettings();
                        sett.TaxRate = taxRate;
                        sett.StateName = "Within State";
                        sett.VoucherType = defaultVoucherType;
                        FlipkartSettingsList.Add(sett);
                    }
                    foreach (string taxRate in TaxRatesMap.Values)
                    {
                        FlipkartSettings sett = new FlipkartSettings();
                        sett.TaxRate = taxRate;
                        sett.StateName = "Outside State";
                        sett.VoucherType = defaultVoucherType;
                        FlipkartSettingsList.Add(sett);
                    }
                }
                else
                {
                    // The flags are read from the first saved row only. SaveFlipkartSettings
                    // writes the same four flags onto every row, so the first row speaks for all
                    // of them.
                    rbYesCommonCustomers.Checked = FlipkartSettingsList[0].IsCommonCustomer;
                    rbYesAccountingWithInventory.Checked = FlipkartSettingsList[0].IsAccountingWithInventory;
                    // No-radios are set explicitly because the Yes and No buttons of each pair
                    // share a panel. Setting false on one does not by itself check the other.
                    rbNoCommonCustomers.Checked = !rbYesCommonCustomers.Checked;
                    rbNoAccountingWithInventory.Checked = !rbYesAccountingWithInventory.Checked;
                    rbCommonSalesLedger.Checked = FlipkartSettingsList[0].IsCommonSalesLedger;
                    rbPctWiseSalesLedger.Checked = !FlipkartSettingsList[0].IsCommonSalesLedger;
                    rbCommonGstLedger.Checked = FlipkartSettingsList[0].IsCommonGstLedger;
                    rbPctWiseGstLedger.Checked = !FlipkartSettingsList[0].IsCommonGstLedger;
                    // The combo box is enabled only in common sales ledger mode, since its value
                    // is applied to rows only then.
                    cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;
                    if (!string.IsNullOrWhiteSpace(FlipkartSettingsList[0].SalesLedger))
                    {
                        // Setting the text selects the saved ledger, which raises
                        // SelectedValueChanged and, with a common sales ledger, copies it into
                        // every row.
                        cbSalesLedgerNames.Text = FlipkartSettingsList[0].SalesLedger;
                    }
                }
                // Sets FlipkartGstLedgerSettingsList, which the next line then also stores as the
                // in-memory snapshot, so both fields point to the list the GST grid shows.
                PopulateGstLedgerGrid();
                InMemoryFlipkartGstLedgerSettings = FlipkartGstLedgerSettingsList;
                // Adds columns without clearing them first, so this runs once per form instance
                // and must come after the common customer radio is set.
                PopulateFlipkartSettings();
            }
            catch (Exception ex)
            {
                // Any load failure is logged, shown as the generic message, and closes the form.
                string message = "Exception while loading the flipkart integration questionnaire Form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
                this.Close();
            }
        }

        /// <summary>
        /// Builds the five settings columns and binds FlipkartSettingsList. Each combo column gets
        /// its items through a selector class. ValueMember and DisplayMember name the property of
        /// those items that is stored in and shown for the row's mapped field.
        /// </summary>
        private void PopulateFlipkartSettings()
        {
            try
            {
                GridComboBoxColumn stateColumn = new GridComboBoxColumn();
                stateColumn.MappingName = "StateName";
                stateColumn.HeaderText = "States";
                stateColumn.ValueMember = "StateName";
                stateColumn.DisplayMember = "StateName";
                // State choices come from StateSelector. ValidateFlipkartSettings matches rows
                // only on the exact texts "Within State" and "Outside State".
                stateColumn.IDataSourceSelector = new StateSelector();
                stateColumn.DropDownStyle = DropDownStyle.DropDown;
                stateColumn.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                dgSettingLayout.Columns.Add(stateColumn);

                GridComboBoxColumn taxRateColumn = new GridComboBoxColumn();
                taxRateColumn.MappingName = "TaxRate";
                taxRateColumn.HeaderText = "Tax Rate";
                taxRateColumn.ValueMember = "Name";
                taxRateColumn.DisplayMember = "Name";
                // This column offers rates including zero, unlike the GST ledger grid's
                // TaxRateSelector. A zero-rated row is needed because ValidateFlipkartSettings
                // always requires the "Tax - 0%" rows.
                taxRateColumn.IDataSourceSelector = new TaxWithZeroRateSelector();
                taxRateColumn.DropDownStyle = DropDownStyle.DropDown;
                taxRateColumn.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                dgSettingLayout.Columns.Add(taxRateColumn);

                GridComboBoxColumn voucherTypeColumn = new GridComboBoxColumn();
                voucherTypeColumn.MappingName = "VoucherType";
                voucherTypeColumn.HeaderText = "Voucher Type";
                voucherTypeColumn.ValueMember = "VoucherType";
                voucherTypeColumn.DisplayMember = "VoucherType";
                voucherTypeColumn.IDataSourceSelector = new SalesVoucherTypeSelector();
                voucherTypeColumn.DropDownStyle = DropDownStyle.DropDown;
                voucherTypeColumn.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                dgSettingLayout.Columns.Add(voucherTypeColumn);

                GridTextColumn customerNameColumn = new GridTextColumn();
                customerNameColumn.MappingName = "CustomerName";
                customerNameColumn.HeaderText = "CustomerName";
                dgSettingLayout.Columns.Add(customerNameColumn);
                
                GridComboBoxColumn salesLedgerColumn = new GridComboBoxColumn();
                salesLedgerColumn.MappingName = "SalesLedger";
                salesLedgerColumn.HeaderText = "Sales Ledger";
                salesLedgerColumn.ValueMember = "Name";
                salesLedgerColumn.DisplayMember = "Name";
                salesLedgerColumn.IDataSourceSelector = new SalesLedgerSelector();
                salesLedgerColumn.DropDownStyle = DropDownStyle.DropDown;
                salesLedgerColumn.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                dgSettingLayout.Columns.Add(salesLedgerColumn);
                
                // The customer column's visibility is synced here because the Yes radio was set
                // before this column existed, when its handler found no column.
                if(dgSettingLayout.Columns!=null && dgSettingLayout.Columns["CustomerName"]!=null)
                {
                    this.dgSettingLayout.Columns["CustomerName"].Visible = this.rbYesCommonCustomers.Checked;
                }
                // Fill mode spreads the five columns across the grid width, repeating the designer
                // setting after the columns are added.
                this.dgSettingLayout.AutoSizeColumnsMode = AutoSizeColumnsMode.Fill;
                this.dgSettingLayout.DataSource = FlipkartSettingsList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating flipkart settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Closing is wrapped so that a failure in closing handlers is logged and shown instead of
        /// escaping the click.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch(Exception ex)
            {
                string message = "Exception while closing the form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Picks a reader by file extension, ignoring case. For .xls and .xlsx it reads the sheet
        /// named "Sales Report", and for .csv it uses CsvDataHelper. It then drops every row whose
        /// "Event Type" is not "Sale".
        /// </summary>
        private DataTable ReadFlipkartB2BFile(FlipkartDataSettings flipkartDataSettings)
        {
            try
            {
                string extension = Path.GetExtension(flipkartDataSettings.FlipkartFileName);

                // A blank extension is only logged, then falls through to the default case, which
                // leaves resultDatatable null.
                if (string.IsNullOrWhiteSpace(extension))
                {
                    _logger.Info("File has invalid extension.");
                }

                DataTable resultDatatable = null;
                switch (extension.ToUpper())
                {
                    case ".XLS":
                    case ".XLSX":
                        {
                            DataSet sourceDataSet = new ExcelDataHelper().ReadExcelData(flipkartDataSettings.FlipkartFileName, true);
                            resultDatatable = sourceDataSet.Tables["Sales Report"];
                        }
                        break;
                    case ".CSV":
                        {
                            resultDatatable = new CsvDataHelper().ReadExcelData(flipkartDataSettings.FlipkartFileName);
                        }
                        break;
                    default:
                        break;
                }

                List<DataRow> invalidRows = new List<DataRow>();

                foreach (DataRow row in resultDatatable.Rows)
                {
                    // string.Equals(object) is true only for a string with exactly this case and
                    // text, so DBNull values, "sale" and other event types are all removed.
                    if (!"Sale".Equals(row["Event Type"]))
                    {
                        invalidRows.Add(row);
                    }
                }

                // Rows are removed in a second pass because removing from Rows while enumerating
                // it raises an exception.
                foreach (DataRow row in invalidRows)
                {
                    resultDatatable.Rows.Remove(row);
                }

                return resultDatatable;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting datatable for flipkart file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fills the four caller-owned lists in place. Each list gets the distinct rate names found
        /// in the file, and rates with no entry in TaxRatesMap go to the invalid lists. Zero rates
        /// are skipped entirely.
        /// </summary>
        private void SetLocalAndCentralTaxNames(DataTable flipkartDataTable,List<string> localTaxNames,List<string> centralTaxNames,List<int> InvalidLocalTaxRates,List<int> invalidCentralTaxRates)
        {
            try
            {
                HashSet<int> localTaxRates = new HashSet<int>();
                HashSet<int> CentralTaxRates = new HashSet<int>();
                foreach (DataRow flipkartRow in flipkartDataTable.Rows)
                {
                    string localTax = (flipkartRow["SGST Rate (or UTGST as applicable)"]).ToString();
                    string centralTax = (flipkartRow["Igst Rate"]).ToString();
                    if (!string.IsNullOrWhiteSpace(localTax))
                    {
                        // SGST is half of the intra-state rate, so it is doubled and truncated.
                        // SGST 9 gives 18 and SGST 2.5 gives 5, while SGST 0.125 gives 0.25,
                        // truncates to 0 and is then ignored as zero.
                        localTaxRates.Add((int)(Convert.ToDouble(localTax) * 2));
                    }
                    if (!string.IsNullOrWhiteSpace(centralTax))
                    {
                        // IGST already holds the full rate and is only truncated, so 12 stays 12
                        // and 0.25 becomes 0.
                        CentralTaxRates.Add((int)Convert.ToDouble(centralTax));
                    }
                }

                // Deduplication by HashSet means each distinct rate produces one name or one
                // invalid entry, however many rows carry it.
                foreach (int localTax in localTaxRates)
                {
                    if (localTax != 0)
                    {
                        if (!TaxRatesMap.ContainsKey(localTax))
                        {
                            InvalidLocalTaxRates.Add(localTax);
                        }
                        else
                        {
                            localTaxNames.Add(TaxRatesMap[localTax]);
                        }
                    }
                }
                foreach (int centralTax in CentralTaxRates)
                {
                    if (centralTax != 0)
                    {
                        if (!TaxRatesMap.ContainsKey(centralTax))
                        {
                            invalidCentralTaxRates.Add(centralTax);
                        }
                        else
                        {
                            centralTaxNames.Add(TaxRatesMap[centralTax]);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                 _logger.Error("Exception while setting local and central tax rates. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns false at the first problem after showing one specific message. Unknown rates
        /// come first, then SGST and CGST ledgers for each intra-state rate name, then an IGST
        /// ledger for each IGST rate name.
        /// </summary>
        private bool ValidateTaxRates(List<string> localTaxNames,List<string> centralTaxNames,List<int> invalidLocalTaxRates,List<int> invalidCentralTaxRates, FlipkartDataSettings flipkartGSTR1Settings)
        {
            try
            {
                if (invalidLocalTaxRates != null && invalidLocalTaxRates.Any())
                {
                    string invalidRates = "Do not find local tax rate name details for rates: " + string.Join(",", invalidLocalTaxRates.ToArray());
                    ShowErrorMessage(invalidRates, true);
                    return false;
                }

                if (invalidCentralTaxRates != null && invalidCentralTaxRates.Any())
                {
                    string invalidRates = "Do not find central tax rate name details for rates: " + string.Join(",", invalidCentralTaxRates.ToArray());
                    ShowErrorMessage(invalidRates, true);
                    return false;
                }
                
                foreach (string localTaxName in localTaxNames)
                {
                    FlipkartGstLedgerSettings tax = null;
                    // In common GST mode the first GST row serves every rate. SaveFlipkartSettings
                    // blanks TaxRate on these rows, so they cannot be matched by name.
                    if (this.rbCommonGstLedger.Checked)
                    {
                        tax = flipkartGSTR1Settings.FlipkartGstLedgerSettingsList[0];
                    }
                    else if (flipkartGSTR1Settings != null && flipkartGSTR1Settings.FlipkartGstLedgerSettingsList != null && flipkartGSTR1Settings.FlipkartGstLedgerSettingsList.Any())
                    {
                        // In "% wise" mode the GST row is matched by exact rate name. A name with
                        // no matching row fails as a missing CGST/SGST setting.
                        tax = flipkartGSTR1Settings.FlipkartGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName));
                    }
                    if (tax != null)
                    {
                        if (string.IsNullOrWhiteSpace(tax.SGST))
                        {
                            string localTaxErrorMessage = "Kindly provide valid SGST Rates for tax rate: " + localTaxName;
                            ShowErrorMessage(localTaxErrorMessage, true);
                            return false;
                        }
                        else if (string.IsNullOrWhiteSpace(tax.CGST))
                        {
                            string localTaxErrorMessage = "Kindly provide valid CGST Rates for tax rate: " + localTaxName;
                            ShowErrorMessage(localTaxErrorMessage, true);
                            return false;
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        string localTaxErrorMessage = "Kindly provide valid CGST/SGST Rates for tax rate: " + localTaxName;
                        ShowErrorMessage(localTaxErrorMessage, true);
                        return false;
                    }
                }

                // IGST rates only need the IGST ledger. SGST and CGST on the same GST row are not
                // checked here.
                foreach (string centralTaxName in centralTaxNames)
                {
                    FlipkartGstLedgerSettings tax = null;
                    if (this.rbCommonGstLedger.Checked)
                    {
                        tax = flipkartGSTR1Settings.FlipkartGstLedgerSettingsList[0];
                    }
                    else if (flipkartGSTR1Settings != null && flipkartGSTR1Settings.FlipkartGstLedgerSettingsList != null && flipkartGSTR1Settings.FlipkartGstLedgerSettingsList.Any())
                    {
                        tax = flipkartGSTR1Settings.FlipkartGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName));
                    }
                    if (tax != null)
                    {
                        if (string.IsNullOrWhiteSpace(tax.IGST))
                        {
                            string localTaxErrorMessage = "Kindly provide valid IGST Rates for tax rate: " + centralTaxName;
                            ShowErrorMessage(localTaxErrorMessage, true);
                            return false;
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        string localTaxErrorMessage = "Kindly provide valid IGST Rates for tax rate: " + centralTaxName;
                        ShowErrorMessage(localTaxErrorMessage, true);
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
        /// Every rate name found in the file needs a settings row for the matching state with a
        /// voucher type and a sales ledger. For example, a file with SGST 9 and IGST 18 needs
        /// "Within State" rows for the 18% name and for "Tax - 0%", and "Outside State" rows for
        /// the same two names.
        /// </summary>
        private bool ValidateFlipkartSettings(List<string> localTaxNames, List<string> centralTaxNames, FlipkartDataSettings flipkartGSTR1Settings)
        {
            try
            {
                // "Tax - 0%" is added so that zero-rated sales also need configured rows, even
                // though SetLocalAndCentralTaxNames skips zero rates.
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
                    FlipkartSettings tax = null;
                    if (flipkartGSTR1Settings != null && flipkartGSTR1Settings.FlipkartSettingsList != null && flipkartGSTR1Settings.FlipkartSettingsList.Any())
                    {
                        // Matching needs both the exact rate name and the exact state text, so
                        // rows whose state was typed differently are not found.
                        tax = flipkartGSTR1Settings.FlipkartSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName) && m.StateName.Equals("Within State"));
                    }
                    if (tax != null)
                    {
                        if (string.IsNullOrWhiteSpace(tax.VoucherType))
                        {
                            string localTaxErrorMessage = "Kindly provide valid [Within State -  Voucher Type] name for tax rate: " + localTaxName;
                            ShowErrorMessage(localTaxErrorMessage, true);
                            return false;
                        }
                        else if (string.IsNullOrWhiteSpace(tax.SalesLedger))
                        {
                            string localTaxErrorMessage = "Kindly provide valid [Within State - Sales Ledger] for tax rate: " + localTaxName;
                            ShowErrorMessage(localTaxErrorMessage, true);
                            return false;
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        string localTaxErrorMessage = "Kindly provide valid Within State Tax Rate: " + localTaxName;
                        ShowErrorMessage(localTaxErrorMessage, true);
                        return false;
                    }
                }

                foreach (string centralTaxName in centralTaxNames)
                {
                    FlipkartSettings tax = null;
                    if (flipkartGSTR1Settings != null && flipkartGSTR1Settings.FlipkartSettingsList != null && flipkartGSTR1Settings.FlipkartSettingsList.Any())
                    {
                        tax = flipkartGSTR1Settings.FlipkartSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName) && m.StateName.Equals("Outside State"));
                    }
                    if (tax != null)
                    {
                        if (string.IsNullOrWhiteSpace(tax.VoucherType))
                        {
                            string localTaxErrorMessage = "Kindly provide valid [Outside State - Voucher Type] name for tax rate: " + centralTaxName;
                            ShowErrorMessage(localTaxErrorMessage, true);
                            return false;
                        }
                        else if (string.IsNullOrWhiteSpace(tax.SalesLedger))
                        {
                            string localTaxErrorMessage = "Kindly provide valid [Outside State - Sales Ledger] for tax rate: " + centralTaxName;
                            ShowErrorMessage(localTaxErrorMessage, true);
                            return false;
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        string localTaxErrorMessage = "Kindly provide valid Outside State Tax Rate: " + centralTaxName;
                        ShowErrorMessage(localTaxErrorMessage, true);
                        return false;
                    }
                }

                // The added zero-rate name is removed only on success. Early returns leave it in
                // the lists, but btnNext_Click stops using the lists when false is returned.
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
                _logger.Error("Exception while validating flipkart settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Unlike the loading and saving code, this uses the injected UiHelper field.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return UiHelper.IsTallyAndPririRaCompanyMatch();
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: "+ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Steps run in this order: company match, a non-blank path, save, read and derive rates,
        /// then both validations. Settings are saved before the file is read or validated, so they
        /// stay stored even when a later check fails.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                // check tally and PririRa company is matching
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }
                if (string.IsNullOrWhiteSpace(this.txtFlipkartB2BFile.Text))
                {
                    ShowErrorMessage("Kindly select Flipkart B2B File", true);
                    this.txtFlipkartB2BFile.Focus();
                    return;
                }
                else
                {
                    // SaveFlipkartSettings returns false only on duplicate rows, after showing
                    // which ones. The form then stays open for correction.
                    if (SaveFlipkartSettings())
                    {
                        // The data settings object holds the same lists the grids edit, not
                        // copies, and is handed as is to the next form.
                        FlipkartDataSettings flipkartGSTR1Settings = new FlipkartDataSettings()
                        {
                            FlipkartSettingsList = FlipkartSettingsList,
                            FlipkartGstLedgerSettingsList = this.FlipkartGstLedgerSettingsList,
                            FlipkartFileName = this.txtFlipkartB2BFile.Text
                        };
                        DataTable flipkartDataTable = ReadFlipkartB2BFile(flipkartGSTR1Settings);
                        List<string> localTaxNames = new List<string>();
                        List<string> centralTaxNames = new List<string>();
                        List<int> invalidLocalTaxRates = new List<int>();
                        List<int> invalidCentralTaxRates = new List<int>();
                        SetLocalAndCentralTaxNames(flipkartDataTable, localTaxNames, centralTaxNames, invalidLocalTaxRates, invalidCentralTaxRates);
                        // && stops early, so ValidateFlipkartSettings runs only once
                        // ValidateTaxRates passes. Each shows its own message on failure.
                        if (ValidateTaxRates(localTaxNames, centralTaxNames, invalidLocalTaxRates, invalidCentralTaxRates, flipkartGSTR1Settings) && ValidateFlipkartSettings(localTaxNames, centralTaxNames, flipkartGSTR1Settings))
                        {
                            if (IsAccountingWithInventory(flipkartGSTR1Settings))
                            {
                                FlipkartB2BFieldMappingWithInventoryForm form = new FlipkartB2BFieldMappingWithInventoryForm(FileUtility,UiHelper,this.EntityMetadata,flipkartGSTR1Settings, flipkartDataTable);
                                // The next form is shown modelessly before this one closes, and
                                // receives the filtered sales table and all settings.
                                form.Show();
                            }
                            else
                            {
                                FlipkartB2BFieldMappingForm form = new FlipkartB2BFieldMappingForm(FileUtility,UiHelper,this.EntityMetadata,flipkartGSTR1Settings, flipkartDataTable);
                                form.Show();
                            }
                            this.Close();
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                string message = "Exception while handling next button click event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Reads both grids back into the lists and stamps the current radio choices onto every
        /// settings row. Duplicates are rejected, and the company's saved settings are then
        /// replaced by deleting them and adding the current lists.
        /// </summary>
        private bool SaveFlipkartSettings()
        {
            try
            {
                this.FlipkartGstLedgerSettingsList = ReadFlipkartGstLedgerSettings();
                HashSet<string> taxRates = new HashSet<string>();
                // Only non-blank rates are compared, so any number of rows with an empty rate
                // pass. Two rows with the same rate name stop the save.
                foreach (FlipkartGstLedgerSettings f in this.FlipkartGstLedgerSettingsList)
                {
                    if (!string.IsNullOrWhiteSpace(f.TaxRate))
                    {
                        if (!taxRates.Contains(f.TaxRate))
                        {
                            taxRates.Add(f.TaxRate);
                        }
                        else
                        {
                            ShowErrorMessage(f.TaxRate + ":Tax Rate is duplicate. Kindly correct it.", true);
                            return false;
                        }
                    }
                }
                // The settings list is rebuilt from the grid's records. The grid is bound to this
                // same list, so the rows are the same objects that were bound.
                var records = this.dgSettingLayout.View.Records;
                if (records != null)
                {
                    FlipkartSettingsList.Clear();
                    foreach (var rec in records)
                    {
                        // The as cast assumes every record holds a FlipkartSettings object.
                        FlipkartSettings item = rec.Data as FlipkartSettings;
                        item.IsCommonCustomer = this.rbYesCommonCustomers.Checked;
                        item.IsAccountingWithInventory = this.rbYesAccountingWithInventory.Checked;
                        item.IsCommonSalesLedger = this.rbCommonSalesLedger.Checked;
                        item.IsCommonGstLedger = this.rbCommonGstLedger.Checked;
                        // With a common sales ledger and a selection in the combo box, its value
                        // overwrites each row's SalesLedger.
                        if (this.rbCommonSalesLedger.Checked && this.cbSalesLedgerNames.SelectedValue != null)
                        {
                            item.SalesLedger = this.cbSalesLedgerNames.SelectedValue.ToString();
                        }
                        FlipkartSettingsList.Add(item);
                    }

                    // The key joins state and rate with "_", so "Within State" with rate name R
                    // becomes "Within State_R". Rows missing either part are not checked.
                    HashSet<string> stateNameTaxRateHashSet = new HashSet<string>();
                    foreach (FlipkartSettings tax in FlipkartSettingsList)
                    {
                        if (!string.IsNullOrWhiteSpace(tax.StateName) && !string.IsNullOrWhiteSpace(tax.TaxRate))
                        {
                            if (!stateNameTaxRateHashSet.Contains(tax.StateName + "_" + tax.TaxRate))
                            {
                                stateNameTaxRateHashSet.Add(tax.StateName + "_" + tax.TaxRate);
                            }
                            else
                            {
                                ShowErrorMessage(tax.StateName + "-" + tax.TaxRate + ":State Name and Tax Rate combination is duplicate. Kindly correct it.", true);
                                return false;
                            }
                        }
                    }
                }

                // In common GST mode the rate is cleared on each GST row before saving, after the
                // duplicate check above has already run on the original values.
                if (this.rbCommonGstLedger.Checked)
                {
                    foreach (FlipkartGstLedgerSettings tax in FlipkartGstLedgerSettingsList)
                    {
                        tax.TaxRate = string.Empty;
                    }
                }

                // This local hides the injected UiHelper field, so persistence goes through a new
                // UIHelper. Delete runs before add so that no old rows remain for the company.
                IUIHelper UiHelper = new UIHelper();
                UiHelper.DeleteFlipkartB2BSettings(CompanyId);
                UiHelper.AddFlipkartB2BSetting(CompanyId, FlipkartSettingsList, FlipkartGstLedgerSettingsList, Environment.UserName);
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving flipkart setting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The inventory flag is taken from the first settings row, since all rows carry the same
        /// flags after saving. An empty or null list counts as false.
        /// </summary>
        private bool IsAccountingWithInventory(FlipkartDataSettings flipkartDataSettings)
        {
            try
            {
                if (flipkartDataSettings != null && flipkartDataSettings.FlipkartSettingsList != null && flipkartDataSettings.FlipkartSettingsList.Any() && flipkartDataSettings.FlipkartSettingsList[0].IsAccountingWithInventory)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while checking is accounting with inventory. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Collects each record's bound object in the grid view's order. These are the same objects
        /// the grid shows, so later changes to them are seen by the grid.
        /// </summary>
        private List<FlipkartGstLedgerSettings> ReadFlipkartGstLedgerSettings()
        {
            try
            {
                List<FlipkartGstLedgerSettings> flipkartGstLedgerSettingsList = new List<FlipkartGstLedgerSettings>();
                var records = this.dgGstLedgerSetting.View.Records;
                if (records != null)
                {
                    for (int i = 0; i < records.Count; i++)
                    {
                        flipkartGstLedgerSettingsList.Add(records[i].Data as FlipkartGstLedgerSettings);
                    }
                }

                return flipkartGstLedgerSettingsList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving flipkart setting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Only the Yes radio is wired. It shares a panel with No, so choosing No unchecks Yes and
        /// raises this same event, which covers both cases.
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
                string message = "Exception while handling common customer selection changed event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void btnSelectFlipkartB2BFolder_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog()
                {
                    ShowNewFolderButton = true
                };
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    this.txtFlipkartB2BFile.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while selecting flipkart b2b folder. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// The filter index is 1-based, so 2 preselects the Excel filter, whose "*.xls*" pattern
        /// matches both .xls and .xlsx.
        /// </summary>
        private void btnSelectFlipkartB2BFile_Click(object sender, EventArgs e)
        {
            try
            {
                var dialog = new OpenFileDialog
                {
                    Title = "Browse Flipkart B2B File",

                    CheckFileExists = true,
                    CheckPathExists = true,

                    DefaultExt = "csv",
                    // provide multiple file types
                    Filter = "csv files (*.csv)|*.csv|excel files (*.xls,*.xlsx)|*.xls*",
                    FilterIndex = 2,

                    RestoreDirectory = true,

                    ReadOnlyChecked = true,
                    ShowReadOnly = true
                };

                // if use pressed the select button in the dialog
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // The text box changes only when the dialog returns OK. Cancelling keeps the
                    // previous path.
                    this.txtFlipkartB2BFile.Text = dialog.FileName;
                }
            }
            catch(Exception ex)
            {
                string message = "Exception while selecting flipkart b2b file. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Only the common radio is wired. Choosing "% wise" unchecks it and raises this event,
        /// which disables the combo box.
        /// </summary>
        private void rbCommonSalesLedger_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.cbSalesLedgerNames.Enabled = this.rbCommonSalesLedger.Checked;
            }
            catch (Exception ex)
            {
                string message = "Exception while handling common sales ledger check changed event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Clears columns first, so calling it again does not duplicate them. If nothing is saved,
        /// it seeds one row per non-zero rate, or a single row in common mode. For example, four
        /// non-zero rates give four rows in "% wise" mode and one row in common mode.
        /// </summary>
        private void PopulateGstLedgerGrid()
        {
            try
            {
                dgGstLedgerSetting.Columns.Clear();
                GridComboBoxColumn taxRateColumn = new GridComboBoxColumn();
                taxRateColumn.MappingName = "TaxRate";
                taxRateColumn.HeaderText = "Tax Rate";
                taxRateColumn.ValueMember = "Name";
                taxRateColumn.DisplayMember = "Name";
                taxRateColumn.IDataSourceSelector = new TaxRateSelector();
                taxRateColumn.DropDownStyle = DropDownStyle.DropDown;
                taxRateColumn.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                dgGstLedgerSetting.Columns.Add(taxRateColumn);

                GridComboBoxColumn sgstColumn = new GridComboBoxColumn();
                sgstColumn.MappingName = "SGST";
                sgstColumn.HeaderText = "SGST";
                sgstColumn.ValueMember = "Name";
                sgstColumn.DisplayMember = "Name";
                sgstColumn.IDataSourceSelector = new TaxLedgerSelector();
                sgstColumn.DropDownStyle = DropDownStyle.DropDown;
                sgstColumn.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                dgGstLedgerSetting.Columns.Add(sgstColumn);

                GridComboBoxColumn cgstColumn = new GridComboBoxColumn();
                cgstColumn.MappingName = "CGST";
                cgstColumn.HeaderText = "CGST";
                cgstColumn.ValueMember = "Name";
                cgstColumn.DisplayMember = "Name";
                cgstColumn.IDataSourceSelector = new TaxLedgerSelector();
                cgstColumn.DropDownStyle = DropDownStyle.DropDown;
                cgstColumn.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                dgGstLedgerSetting.Columns.Add(cgstColumn);

                GridComboBoxColumn igstColumn = new GridComboBoxColumn();
                igstColumn.MappingName = "IGST";
                igstColumn.HeaderText = "IGST";
                igstColumn.ValueMember = "Name";
                igstColumn.DisplayMember = "Name";
                igstColumn.IDataSourceSelector = new TaxLedgerSelector();
                igstColumn.DropDownStyle = DropDownStyle.DropDown;
                igstColumn.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                dgGstLedgerSetting.Columns.Add(igstColumn);

                if (dgGstLedgerSetting.Columns != null && dgGstLedgerSetting.Columns["TaxRate"] != null)
                {
                    // Visible follows the "% wise" radio here and !common in the toggle handler.
                    // These agree because the two radios share a panel and exactly one is checked.
                    this.dgGstLedgerSetting.Columns["TaxRate"].Visible = this.rbPctWiseGstLedger.Checked;
                }

                this.dgGstLedgerSetting.AutoSizeColumnsMode = AutoSizeColumnsMode.Fill;

                List<FlipkartGstLedgerSettings> tempFlipkartGstLedgerSettingsList = GetFlipkartGstLedgerSettings();
                // Saved rows take priority. Default rows are built only when the lookup returns
                // null or nothing.
                if (tempFlipkartGstLedgerSettingsList == null || !tempFlipkartGstLedgerSettingsList.Any())
                {
                    tempFlipkartGstLedgerSettingsList = new List<FlipkartGstLedgerSettings>();
                    foreach (string taxRate in TaxRatesWithoutZeroMap.Values)
                    {
                        FlipkartGstLedgerSettings gstLedger = new FlipkartGstLedgerSettings();
                        gstLedger.TaxRate = taxRate;
                        tempFlipkartGstLedgerSettingsList.Add(gstLedger);
                        // In common mode only the first rate's row is kept, because one GST row
                        // then serves every rate.
                        if (this.rbCommonGstLedger.Checked)
                        {
                            break;
                        }
                    }
                }

                // The field and the grid share this list, so grid edits reach
                // FlipkartGstLedgerSettingsList until SaveFlipkartSettings rereads it.
                this.FlipkartGstLedgerSettingsList = tempFlipkartGstLedgerSettingsList;
                this.dgGstLedgerSetting.DataSource = tempFlipkartGstLedgerSettingsList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating gst ledger grid. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns the company's saved GST ledger rows. A null or empty result is handled by
        /// PopulateGstLedgerGrid.
        /// </summary>
        private List<FlipkartGstLedgerSettings> GetFlipkartGstLedgerSettings()
        {
            try
            {
                IUIHelper helper = new UIHelper();

                return helper.GetFlipkartB2BGstLedgerSettings(CompanyId);
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while getting flipkart gst ledger settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// During load this runs before the GST grid has columns, and the column check makes it do
        /// nothing then.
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
                        // Switching to common first keeps every current row so nothing is lost.
                        // The grid then shows only the first row, which is the same object as the
                        // first row of the snapshot, so edits to it appear there too.
                        this.InMemoryFlipkartGstLedgerSettings = this.ReadFlipkartGstLedgerSettings();
                        // With one row or none, the grid keeps its current source, since it
                        // already shows at most one row.
                        if(this.InMemoryFlipkartGstLedgerSettings.Count>1)
                        {
                            this.dgGstLedgerSetting.DataSource = new List<FlipkartGstLedgerSettings>() { this.InMemoryFlipkartGstLedgerSettings.First() };
                        }
                    }
                    else
                    {
                        // Switching back rebinds the full snapshot taken when common was chosen,
                        // including any edits made to its first row.
                        this.dgGstLedgerSetting.DataSource = this.InMemoryFlipkartGstLedgerSettings;
                    }
                }
            }
            catch(Exception ex)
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
                // Deleting is enabled in the designer. Removed rows are absent from the next
                // ReadFlipkartGstLedgerSettings and so are not saved.
                this.dgGstLedgerSetting.DeleteSelectedRecords();
            }
            catch(Exception ex)
            {
                string message = "Exception while deleting gst ledger setting record. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// With a common sales ledger, the chosen ledger is written into every settings row, and
        /// the grid is rebound so the change shows at once.
        /// </summary>
        private void cbSalesLedgerNames_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // In "% wise" mode each row keeps its own sales ledger, so a selection here is
                // ignored.
                if (!this.rbCommonSalesLedger.Checked)
                {
                    return;
                }
                string selectedSalesLedgerName = this.cbSalesLedgerNames.SelectedValue.ToString();
                foreach(var flipkartSetting in FlipkartSettingsList)
                {
                    flipkartSetting.SalesLedger = selectedSalesLedgerName;
                }
                // Rows are changed in place, so the list is rebound and the grid refreshed to
                // redraw the new ledger in every row.
                this.dgSettingLayout.DataSource = FlipkartSettingsList;
                this.dgSettingLayout.Refresh();
            }
            catch(Exception ex)
            {
                string message= "Exception while handling sales ledger selected index changed. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }
    }
}
