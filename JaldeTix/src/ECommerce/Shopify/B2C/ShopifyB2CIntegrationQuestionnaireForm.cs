/*
 * Collects and saves the per-company settings that a Shopify B2C sales or sales return import
 * needs, checks them against the tax rates found in the chosen file, then opens a field mapping
 * form. The Load handler fills the tax-rate maps, voucher types and ledger lists, restores saved
 * rows or builds defaults, and binds ShopifySettingsList to dgSettingLayout and
 * ShopifyGstLedgerSettingsList to dgGstLedgerSetting. The radio buttons set form-wide flags that
 * are stamped onto every settings row when it is saved. btnNext_Click saves both grids, reads the
 * file, derives local and central rates from its tax names, and validates both grids before moving
 * on; it relies on Load having run first.
 */
using BusinessEntity;
using BusinessEntity.ECommerce.Shopify;
using BusinessEntity.Interface;
using BusinessLayer;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using JaldeTix.Utility;
using log4net;
using Syncfusion.Data;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid.Styles;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.Interface;
using ExceptionUtility = Utility.ExceptionUtility;

namespace JaldeTix.ECommerce.Shopify.B2C
{
    public partial class ShopifyB2CIntegrationQuestionnaireForm : Form
    {
        /// <summary>
        /// The logger is named after the declaring type, so every entry written here carries this
        /// form's class name.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// These three injected dependencies are kept so they can be passed unchanged to the field
        /// mapping form that btnNext_Click opens; UiHelper is also used for the company match
        /// check.
        /// </summary>
        private IEntityMetadata EntityMetadata;
        private IFileUtility FileUtility;
        private IUIHelper UiHelper;

        /// <summary>
        /// Ledger lists keyed by category name. The constructor replaces this initial dictionary
        /// with EntityMetadata.Ledgers. PopulateRequiredLedgers adds any of the keys TaxLedger,
        /// SalesAndExpenseLedger, SalesLedger and ExpenseLedgers that are missing.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();

        /// <summary>
        /// Bound to dgSettingLayout, with one row per state name and tax rate pair. The flags for
        /// common customer, inventory, common sales ledger and common GST ledger are read from the
        /// first row on load and written to every row on save.
        /// </summary>
        public List<ShopifySettings> ShopifySettingsList { get; set; } = new List<ShopifySettings>();

        /// <summary>
        /// Rows of the GST ledger grid. PopulateGstLedgerGrid replaces this list with the saved or
        /// seeded list it binds, and SaveShopifySettings replaces it with what the grid shows.
        /// btnNext_Click then hands it on for validation.
        /// </summary>
        public List<ShopifyGstLedgerSettings> ShopifyGstLedgerSettingsList = new List<ShopifyGstLedgerSettings>();

        /// <summary>
        /// Holds the full set of GST ledger rows while the common GST ledger mode shows only one of
        /// them. Load points it at the same list as ShopifyGstLedgerSettingsList, and
        /// rbCommonGstLedger_CheckedChanged rebinds the grid to it when the user leaves common
        /// mode.
        /// </summary>
        public List<ShopifyGstLedgerSettings> InMemoryShopifyGstLedgerSettings = new List<ShopifyGstLedgerSettings>();
        
        /// <summary>
        /// Key under which settings are loaded, deleted and saved, taken once in the constructor
        /// from EntityMetadata.Company.Guid.
        /// </summary>
        public Guid CompanyId { get; }

        /// <summary>
        /// Tax rate to display name, filled by SetTaxRatesMap. PopulateGstLedgerGrid uses its
        /// values to seed GST ledger rows when none are saved.
        /// </summary>
        private Dictionary<decimal, string> TaxRatesWithoutZeroMap = new Dictionary<decimal, string>();

        /// <summary>
        /// Tax rate to display name, filled by SetTaxRatesMap. Its values seed the default settings
        /// rows. SetLocalAndCentralTaxNames looks up integer rates read from the file, which
        /// convert implicitly to the decimal key.
        /// </summary>
        private Dictionary<decimal, string> TaxRatesMap = new Dictionary<decimal, string>();

        /// <summary>
        /// Child voucher types of sales, or of credit notes in sales return mode. They are fetched
        /// once by PopulateSalesChildVoucherTypes, and when there is exactly one it fills blank
        /// VoucherType cells.
        /// </summary>
        private List<string> salesChildVoucherTypes = new List<string>();

        /// <summary>
        /// Set for the sales return import: its settings and mapping are kept apart from the sales
        /// import's, its voucher types are credit notes and its report becomes credit notes.
        /// </summary>
        private readonly bool IsSalesReturn;

        /// <summary>
        /// Only stores dependencies and builds the controls; no data is read until the Load event.
        /// IsSalesReturn must be set here because the Load handler, the column selectors and the
        /// save calls all branch on it.
        /// </summary>
        public ShopifyB2CIntegrationQuestionnaireForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, bool isSalesReturn = false)
        {
            this.IsSalesReturn = isSalesReturn;
            this.EntityMetadata = entityMetadata;
            this.FileUtility = fileUtility;
            this.UiHelper = uiHelper;

            this.CompanyId = this.EntityMetadata.Company.Guid;
            this.ledgersMap = this.EntityMetadata.Ledgers;

            InitializeComponent();
        }

        /// <summary>
        /// Passing showDetailException as true shows the given text. Otherwise a fixed support
        /// message is shown, so the exception handlers in this form keep the full detail in the log
        /// only, while validation failures pass true so the user sees the reason.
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
                _logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Both maps must be filled before Load builds the default settings rows and the GST ledger
        /// grid, and before file tax rates are looked up on Next.
        /// </summary>
        private void SetTaxRatesMap()
        {
            try
            {
                this.TaxRatesWithoutZeroMap = new GstRateUtility().GetTaxWithoutZeroRatesMap();
                this.TaxRatesMap = new GstRateUtility().GetTaxRatesMap();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting sales types map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Only categories not already in ledgersMap are fetched from LedgerBL, so lists supplied
        /// through EntityMetadata are reused. Any failure is logged and rethrown, and the Load
        /// handler then reports it and closes the form.
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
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
                this._logger.Error("Exception while populating required ledgers. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// A missing map or key gives an empty list rather than null, so the combo is always bound
        /// to a list. Names are sorted with the default string comparer before binding.
        /// </summary>
        private void PopulateSalesLedger()
        {
            try
            {
                List<string> ledgerNames = null;

                if (this.ledgersMap != null && this.ledgersMap.ContainsKey("SalesLedger"))
                {
                    ledgerNames = this.ledgersMap["SalesLedger"].Select(l => l.Name).ToList();
                }
                else
                {
                    ledgerNames = new List<string>();
                }

                ledgerNames.Sort();

                this.cbSalesLedgerNames.DataSource = ledgerNames;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while populating sales ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The same sorted list is bound to both the shipping expense and gift wrap combos, so both
        /// offer the same expense ledger names.
        /// </summary>
        private void PopulateExpenseLedger()
        {
            try
            {
                List<string> ledgerNames = null;

                if (this.ledgersMap != null && this.ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ledgerNames = this.ledgersMap["ExpenseLedgers"].Select(l => l.Name).ToList();
                }
                else
                {
                    ledgerNames = new List<string>();
                }

                ledgerNames.Sort();

                this.cbExpenseLedgerNames.DataSource = ledgerNames;
                this.cbGiftWrapLedgerName.DataSource = ledgerNames;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while populating shipping expense ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Runs the query only while the cached list is null or empty, so repeated calls within one
        /// form reuse the first result.
        /// </summary>
        private void PopulateSalesChildVoucherTypes()
        {
            try
            {
                if (this.salesChildVoucherTypes == null || this.salesChildVoucherTypes.Count == 0)
                {
                    IVoucherTypeBL voucherTypeBL = new VoucherTypeBL();

                    this.salesChildVoucherTypes = this.IsSalesReturn ? voucherTypeBL.GetAllCreditNotesChildVouchers() : voucherTypeBL.GetAllSalesChildVouchers();
                }
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while populating sales child voucher types. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The order of steps matters. Tax maps and voucher types are needed to build default rows,
        /// ledgers must be bound before saved ledger names are put into the combos, and the radio
        /// buttons must be set before the GST grid is built, because that grid reads them. Any
        /// exception is logged, a generic message is shown and the form closes.
        /// </summary>
        private void ShopifyIntegrationQuestionnaireForm_Load(object sender, EventArgs e)
        {
            try
            {
                IUIHelper uiHelper = new UIHelper();

                // A new UIHelper is used here rather than the injected one. Settings are read for
                // this company, kept apart by sales or sales return mode.
                this.ShopifySettingsList = uiHelper.GetShopifyB2CSettings(this.CompanyId, this.IsSalesReturn);

                SetTaxRatesMap();

                this.PopulateSalesChildVoucherTypes();

                // Stays empty unless exactly one child voucher type exists. With two or more, each
                // row's voucher type is left for the user to choose.
                var commonVoucherType = string.Empty;

                if (this.salesChildVoucherTypes != null && this.salesChildVoucherTypes.Count == 1)
                {
                    commonVoucherType = this.salesChildVoucherTypes[0];
                }

                if (this.ShopifySettingsList != null && this.ShopifySettingsList.Any())
                {
                    foreach (var shopifySettings in this.ShopifySettingsList)
                    {
                        // Only blank voucher types on saved rows are filled; a saved choice is
                        // never overwritten.
                        if (string.IsNullOrWhiteSpace(shopifySettings.VoucherType) && !string.IsNullOrWhiteSpace(commonVoucherType))
                        {
                            shopifySettings.VoucherType = commonVoucherType;
                        }
                    }
                }

                // Ledgers are loaded and bound here, after the saved settings are read but before
                // the combos' Text is set from those settings.
                this.PopulateRequiredLedgers();
                this.PopulateSalesLedger();
                this.PopulateExpenseLedger();

                // With no saved rows, the defaults are all Yes answers with % wise ledgers, and
                // two rows are created per entry of TaxRatesMap: first every rate as Within State,
                // then every rate as Outside State. For example, four map entries give eight rows.
                if (this.ShopifySettingsList == null || !this.ShopifySettingsList.Any())
                {
                    rbYesCommonCustomers.Checked = true;
                    rbYesAccountingWithInventory.Checked = true;
                    rbPctWiseSalesLedger.Checked = true;
                    rbPctWiseGstLedger.Checked = true;

                    // Setting rbPctWiseSalesLedger leaves rbCommonSalesLedger unchecked without
                    // raising its handler, so the combo's enabled state is set directly.
                    cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;

                    foreach (var value in this.TaxRatesMap.Values)
                    {
                        ShopifySettings shopifySetting = new ShopifySettings();

                        shopifySetting.TaxRate = value;
                        shopifySetting.StateName = "Within State";
                        shopifySetting.VoucherType = commonVoucherType;

                        this.ShopifySettingsList.Add(shopifySetting);
                    }

                    foreach (var value in this.TaxRatesMap.Values)
                    {
                        ShopifySettings shopifySetting = new ShopifySettings();

                        shopifySetting.TaxRate = value;
                        shopifySetting.StateName = "Outside State";
                        shopifySetting.VoucherType = commonVoucherType;

                        this.ShopifySettingsList.Add(shopifySetting);
                    }
                }
                else
                {
                    // The form-wide answers come from the first saved row. Each No button is set
                    // explicitly, because clearing a Yes button in code does not check its
                    // sibling, and without this neither button in the pair would be selected.
                    rbYesCommonCustomers.Checked = this.ShopifySettingsList[0].IsCommonCustomer;
                    rbYesAccountingWithInventory.Checked = this.ShopifySettingsList[0].IsAccountingWithInventory;
                    rbNoCommonCustomers.Checked = !rbYesCommonCustomers.Checked;
                    rbNoAccountingWithInventory.Checked = !rbYesAccountingWithInventory.Checked;
                    rbCommonSalesLedger.Checked = this.ShopifySettingsList[0].IsCommonSalesLedger;
                    rbPctWiseSalesLedger.Checked = !this.ShopifySettingsList[0].IsCommonSalesLedger;
                    rbCommonGstLedger.Checked = this.ShopifySettingsList[0].IsCommonGstLedger;
                    rbPctWiseGstLedger.Checked = !this.ShopifySettingsList[0].IsCommonGstLedger;

                    cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;

                    // A blank saved ledger name leaves the combo at whatever binding gave it,
                    // instead of clearing it.
                    if (!string.IsNullOrWhiteSpace(this.ShopifySettingsList[0].SalesLedger))
                    {
                        cbSalesLedgerNames.Text = this.ShopifySettingsList[0].SalesLedger;
                    }
                    
                    if (!string.IsNullOrWhiteSpace(this.ShopifySettingsList[0].ShippingExpenseLedgerName))
                    {
                        cbExpenseLedgerNames.Text = this.ShopifySettingsList[0].ShippingExpenseLedgerName;
                    }

                    if (!string.IsNullOrWhiteSpace(this.ShopifySettingsList[0].GiftWrapExpenseLedgerName))
                    {
                        cbGiftWrapLedgerName.Text = this.ShopifySettingsList[0].GiftWrapExpenseLedgerName;
                    }
                }

                // This reads the GST radio buttons, so it must follow the block above. The
                // assignment after it makes InMemoryShopifyGstLedgerSettings refer to the very
                // list the grid shows, so leaving common mode before ever entering it rebinds the
                // same rows.
                this.PopulateGstLedgerGrid();
                this.InMemoryShopifyGstLedgerSettings = this.ShopifyGstLedgerSettingsList;

                // The settings grid columns are added last, once the list is complete, with
                // CustomerName visibility following the common customer answer.
                this.PopulateShopifySettings();
            }
            catch (Exception ex)
            {
                // Load failures end the form. The detail goes to the log, and the user sees only
                // the generic message because showDetailException is left false.
                var errorMessage = "Exception while loading the shopify integration questionnaire Form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage);

                this.Close();
            }
        }

        /// <summary>
        /// Adds the five settings grid columns and binds ShopifySettingsList. The designer turns
        /// AutoGenerateColumns off, so only these columns appear. Each combo column takes its
        /// drop-down items from a selector object instead of a fixed list. Columns are added
        /// without clearing, so this runs once, from Load.
        /// </summary>
        private void PopulateShopifySettings()
        {
            try
            {
                var stateSelector = new StateSelector();

                this.dgSettingLayout.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "StateName",
                    HeaderText = "States",
                    ValueMember = "StateName",
                    DisplayMember = "StateName",
                    IDataSourceSelector = stateSelector,
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                var taxWithZeroRateSelector = new TaxWithZeroRateSelector();

                this.dgSettingLayout.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "TaxRate",
                    HeaderText = "Tax Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = taxWithZeroRateSelector,
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                // The cast gives both branches of the conditional one type. Sales return mode
                // offers credit note voucher types, otherwise sales voucher types.
                IDataSourceSelector voucherTypeSelector = this.IsSalesReturn ? new CreditNotesVoucherTypeSelector() : (IDataSourceSelector)new SalesVoucherTypeSelector();

                this.dgSettingLayout.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "VoucherType",
                    HeaderText = "Voucher Type",
                    ValueMember = "VoucherType",
                    DisplayMember = "VoucherType",
                    IDataSourceSelector = voucherTypeSelector,
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                this.dgSettingLayout.Columns.Add(new GridTextColumn()
                {
                    MappingName = "CustomerName",
                    HeaderText = "CustomerName"
                });

                var salesLedgerSelector = new SalesLedgerSelector();
                this.dgSettingLayout.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "SalesLedger",
                    HeaderText = "Sales Ledger",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = salesLedgerSelector,
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                // The CustomerName column is visible only while the common customer answer is Yes;
                // rbYesCommonCustomers_CheckedChanged keeps it in step afterwards.
                if (this.dgSettingLayout.Columns != null &&
                    this.dgSettingLayout.Columns["CustomerName"] != null)
                {
                    this.dgSettingLayout.Columns["CustomerName"].Visible = rbYesCommonCustomers.Checked;
                }

                this.dgSettingLayout.AutoSizeColumnsMode = AutoSizeColumnsMode.Fill;
                // The DataSource is assigned after the columns exist, so the bound properties map
                // onto them by MappingName.
                this.dgSettingLayout.DataSource = this.ShopifySettingsList;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while populating shopify settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while closing the form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Picks a reader by the file extension, compared in upper case so .csv and .CSV are
        /// treated alike. For .xls and .xlsx the first table of the workbook is returned; for .csv
        /// the CSV helper's table is returned. An extension matching no case leaves dataTable null,
        /// and that null is returned.
        /// </summary>
        private DataTable ReadShopifyB2CFile(ShopifyDataSettings shopifyDataSettings)
        {
            try
            {
                string extension = Path.GetExtension(shopifyDataSettings.ShopifyFileName);

                // A blank extension is only logged here; it then matches no case in the switch.
                if (string.IsNullOrWhiteSpace(extension))
                {
                    this._logger.Info("File has invalid extension.");
                }

                DataTable dataTable = null;

                switch (extension.ToUpper())
                {
                    case ".XLS":
                    case ".XLSX":
                        dataTable = new ExcelDataUtility.ExcelDataHelper().ReadExcelDataV2(shopifyDataSettings.ShopifyFileName, true).Tables[0];

                        break;
                    case ".CSV":
                        dataTable = new ExcelDataUtility.CsvDataHelper().ReadExcelData(shopifyDataSettings.ShopifyFileName);

                        break;
                }

                var emptyRows = new List<DataRow>();

                foreach (DataRow dataRow in emptyRows)
                {
                    dataTable.Rows.Remove(dataRow);
                }

                return dataTable;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while getting datatable for shopify file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Derives the distinct GST rates used in the file's Tax 1 Name column. An IGST name gives
        /// a central rate, rounded up, so IGST 18% gives 18. A CGST name holds half the rate, so it
        /// is doubled, then rounded up: CGST 9% gives 18 and CGST 2.5% gives 5. Names with other
        /// prefixes are ignored.
        /// </summary>
        private void SetLocalAndCentralTaxNames(DataTable shopifyDataTable, List<string> localTaxNames, List<string> centralTaxNames, List<int> InvalidLocalTaxRates, List<int> invalidCentralTaxRates)
        {
            try
            {
                // HashSets keep each rate once, however many rows carry it, so each name or
                // invalid rate is reported once.
                HashSet<int> localTaxRates = new HashSet<int>();
                HashSet<int> centralTaxRates = new HashSet<int>();

                foreach (DataRow row in shopifyDataTable.Rows)
                {
                    string taxName1 = row["Tax 1 Name"].ToString();

                    if (!string.IsNullOrWhiteSpace(taxName1))
                    {
                        if (taxName1.StartsWith("IGST", StringComparison.CurrentCultureIgnoreCase))
                        {
                            taxName1 = taxName1.Replace("IGST", string.Empty);
                            taxName1 = taxName1.Replace("%", string.Empty);
                            taxName1 = taxName1.Trim();

                            centralTaxRates.Add((int)Math.Ceiling(Convert.ToDouble(taxName1)));
                        }
                        else if (taxName1.StartsWith("CGST", StringComparison.CurrentCultureIgnoreCase))
                        {
                            taxName1 = taxName1.Replace("CGST", string.Empty);
                            taxName1 = taxName1.Replace("%", string.Empty);
                            taxName1 = taxName1.Trim();

                            localTaxRates.Add((int)Math.Ceiling(Convert.ToDouble(taxName1) * 2));
                        }
                    }
                }

                // Zero rates are skipped. A rate with no entry in TaxRatesMap goes to the invalid
                // list for ValidateTaxRates to report, and any other rate is turned into its
                // display name for the later lookups in both grids.
                foreach (var taxRate in localTaxRates)
                {
                    if (taxRate != 0)
                    {
                        if (!this.TaxRatesMap.ContainsKey(taxRate))
                        {
                            InvalidLocalTaxRates.Add(taxRate);
                        }
                        else
                        {
                            localTaxNames.Add(this.TaxRatesMap[taxRate]);
                        }
                    }
                }

                foreach (var taxRate in centralTaxRates)
                {
                    if (taxRate != 0)
                    {
                        if (!this.TaxRatesMap.ContainsKey(taxRate))
                        {
                            invalidCentralTaxRates.Add(taxRate);
                        }
                        else
                        {
                            centralTaxNames.Add(this.TaxRatesMap[taxRate]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while setting local and central tax rates. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns false after showing the first problem found, checking in this order: unknown
        /// local rates, unknown central rates, then a GST ledger row for each local rate (needs
        /// SGST and CGST) and for each central rate (needs IGST). btnNext_Click then stays on this
        /// form.
        /// </summary>
        private bool ValidateTaxRates(List<string> localTaxNames, List<string> centralTaxNames, List<int> invalidLocalTaxRates, List<int> invalidCentralTaxRates, ShopifyDataSettings shopifyGSTR1Settings)
        {
            bool result;

            try
            {
                if (invalidLocalTaxRates != null && invalidLocalTaxRates.Any())
                {
                    // The invalid rates are joined with commas, so rates 7 and 11 would read as
                    // 7,11 in the message.
                    var errorMessage = "Do not find local tax rate name details for rates: " + String.Join(",", invalidLocalTaxRates.ToArray());
                    this.ShowErrorMessage(errorMessage, showDetailException: true);

                    result = false;
                    return result;
                }

                if (invalidCentralTaxRates != null && invalidCentralTaxRates.Any())
                {
                    var errorMessage = "Do not find central tax rate name details for rates: " + String.Join(",", invalidCentralTaxRates.ToArray());
                    this.ShowErrorMessage(errorMessage, showDetailException: true);

                    result = false;
                    return result;
                }

                foreach (var localTaxName in localTaxNames)
                {
                    ShopifyGstLedgerSettings shopifyGstLedgerSetting = null;

                    // In common mode SaveShopifySettings has already cleared every TaxRate, so no
                    // row could match by rate; the first row serves every rate instead. An empty
                    // list makes the index throw, which is logged, rethrown and reported by
                    // btnNext_Click as a generic error.
                    if (rbCommonGstLedger.Checked)
                    {
                        shopifyGstLedgerSetting = shopifyGSTR1Settings.ShopifyGstLedgerSettingsList[0];
                    }
                    else if (shopifyGSTR1Settings != null &&
                        shopifyGSTR1Settings.ShopifyGstLedgerSettingsList != null &&
                        shopifyGSTR1Settings.ShopifyGstLedgerSettingsList.Any())
                    {
                        // In % wise mode the row must carry exactly the rate's display name;
                        // FirstOrDefault takes the first match, and no match falls through to the
                        // error below.
                        shopifyGstLedgerSetting = shopifyGSTR1Settings.ShopifyGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName));
                    }

                    if (shopifyGstLedgerSetting != null)
                    {
                        if (string.IsNullOrWhiteSpace(shopifyGstLedgerSetting.SGST))
                        {
                            var errorMessage = "Kindly provide valid SGST Rates for tax rate: " + localTaxName;
                            this.ShowErrorMessage(errorMessage, showDetailException: true);

                            result = false;
                            return result;
                        }

                        if (string.IsNullOrWhiteSpace(shopifyGstLedgerSetting.CGST))
                        {
                            var errorMessage = "Kindly provide valid CGST Rates for tax rate: " + localTaxName;
                            this.ShowErrorMessage(errorMessage, showDetailException: true);

                            result = false;
                            return result;
                        }
                    }
                    else
                    {
                        var errorMessage = "Kindly provide valid CGST/SGST Rates for tax rate: " + localTaxName;
                        this.ShowErrorMessage(errorMessage, showDetailException: true);

                        result = false;
                        return result;
                    }
                }

                // Central, or interstate, rates need only an IGST ledger, so SGST and CGST are not
                // checked here.
                foreach (var centralTaxName in centralTaxNames)
                {
                    ShopifyGstLedgerSettings shopifyGstLedgerSetting = null;

                    if (rbCommonGstLedger.Checked)
                    {
                        shopifyGstLedgerSetting = shopifyGSTR1Settings.ShopifyGstLedgerSettingsList[0];
                    }
                    else if (shopifyGSTR1Settings != null &&
                        shopifyGSTR1Settings.ShopifyGstLedgerSettingsList != null &&
                        shopifyGSTR1Settings.ShopifyGstLedgerSettingsList.Any())
                    {
                        shopifyGstLedgerSetting = shopifyGSTR1Settings.ShopifyGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName));
                    }

                    if (shopifyGstLedgerSetting != null)
                    {
                        if (string.IsNullOrWhiteSpace(shopifyGstLedgerSetting.IGST))
                        {
                            var errorMessage = "Kindly provide valid IGST Rates for tax rate: " + centralTaxName;
                            this.ShowErrorMessage(errorMessage, showDetailException: true);

                            result = false;
                            return result;
                        }
                    }
                    else
                    {
                        var errorMessage = "Kindly provide valid IGST Rates for tax rate: " + centralTaxName;
                        this.ShowErrorMessage(errorMessage, showDetailException: true);

                        result = false;
                        return result;
                    }
                }

                result = true;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while validating tax rates. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }

            return result;
        }

        /// <summary>
        /// Checks that the settings grid has a row for each rate found in the file, keyed by state
        /// name: Within State for local rates and Outside State for central rates. Each matching
        /// row needs a voucher type and a sales ledger. It returns false at the first gap and shows
        /// which state and rate it was.
        /// </summary>
        private bool ValidateShopifySettings(List<string> localTaxNames, List<string> centralTaxNames, ShopifyDataSettings shopifyGSTR1Settings)
        {
            try
            {
                // The zero-rate name is added to both lists, so a zero-rate row is required for
                // each state even when the file has no zero rate, since zero rates are never
                // collected from the file. The literal must match the TaxRate text of the
                // zero-rate rows.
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
                    ShopifySettings shopifySettings = null;

                    if (shopifyGSTR1Settings != null &&
                        shopifyGSTR1Settings.ShopifySettingsList != null &&
                        shopifyGSTR1Settings.ShopifySettingsList.Any())
                    {
                        // Both TaxRate and StateName are compared with exact, case-sensitive
                        // Equals, so the state must be spelled exactly as Within State.
                        shopifySettings = shopifyGSTR1Settings.ShopifySettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName) &&
                                               m.StateName.Equals("Within State"));
                    }

                    if (shopifySettings != null)
                    {
                        if (string.IsNullOrWhiteSpace(shopifySettings.VoucherType))
                        {
                            var errorMessage = "Kindly provide valid [Within State -  Voucher Type] name for tax rate: " + localTaxName;
                            this.ShowErrorMessage(errorMessage, showDetailException: true);

                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(shopifySettings.SalesLedger))
                        {
                            var errorMessage = "Kindly provide valid [Within State - Sales Ledger] for tax rate: " + localTaxName;
                            this.ShowErrorMessage(errorMessage, showDetailException: true);

                            return false;
                        }
                    }
                    else
                    {
                        var errorMessage = "Kindly provide valid Within State Tax Rate: " + localTaxName;
                        this.ShowErrorMessage(errorMessage, showDetailException: true);

                        return false;
                    }
                }

                foreach (var centralTaxName in centralTaxNames)
                {
                    ShopifySettings shopifySettings = null;

                    if (shopifyGSTR1Settings != null &&
                        shopifyGSTR1Settings.ShopifySettingsList != null &&
                        shopifyGSTR1Settings.ShopifySettingsList.Any())
                    {
                        shopifySettings = shopifyGSTR1Settings.ShopifySettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName) &&
                                               m.StateName.Equals("Outside State"));
                    }

                    if (shopifySettings != null)
                    {
                        if (string.IsNullOrWhiteSpace(shopifySettings.VoucherType))
                        {
                            var errorMessage = "Kindly provide valid [Outside State - Voucher Type] name for tax rate: " + centralTaxName;
                            this.ShowErrorMessage(errorMessage, showDetailException: true);

                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(shopifySettings.SalesLedger))
                        {
                            var errorMessage = "Kindly provide valid [Outside State - Sales Ledger] for tax rate: " + centralTaxName;
                            this.ShowErrorMessage(errorMessage, showDetailException: true);

                            return false;
                        }

                    }
                    else
                    {
                        var errorMessage = "Kindly provide valid Outside State Tax Rate: " + centralTaxName;
                        this.ShowErrorMessage(errorMessage, showDetailException: true);

                        return false;
                    }
                }

                // The added zero-rate entries are taken out again on success, leaving the lists
                // holding only the rates found in the file.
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
                this._logger.Error("Exception while validating shopify settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The inventory answer is read from the first settings row, which SaveShopifySettings
        /// stamped from the radio button just before. No rows, or a null settings object, gives
        /// false.
        /// </summary>
        private bool IsAccountingWithInventory(ShopifyDataSettings shopifyDataSettings)
        {
            try
            {
                if (shopifyDataSettings != null && shopifyDataSettings.ShopifySettingsList != null && shopifyDataSettings.ShopifySettingsList.Any())
                {
                    if (shopifyDataSettings.ShopifySettingsList[0].IsAccountingWithInventory)
                    {
                        return true;
                    }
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
        /// Delegates to the injected UiHelper; any exception is logged and rethrown to
        /// btnNext_Click.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return this.UiHelper.IsTallyAndPririRaCompanyMatch();
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while matching Tally and PririRa Company. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Checks run in order: company match, a file path, then saving the grids. Settings are
        /// persisted before the file is read, so they stay saved even if the file's tax rates later
        /// fail validation. ValidateShopifySettings runs only when ValidateTaxRates passes, because
        /// of the short-circuit &amp;&amp;. Only when both pass is the mapping form shown and this
        /// form closed.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                if (!this.IsTallyAndPririRaCompanyMatch())
                {
                    this.ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", showDetailException: true);
                    return;
                }

                if (string.IsNullOrWhiteSpace(this.txtShopifyB2CFile.Text))
                {
                    ShowErrorMessage("Kindly select Shopify B2C File", showDetailException: true);
                    this.txtShopifyB2CFile.Focus();
                    return;
                }

                if (SaveShopifySettings())
                {
                    // The data settings object refers to this form's own lists, as saved just
                    // above, and to the chosen path, which ReadShopifyB2CFile uses.
                    var shopifyDataSettings = new ShopifyDataSettings();
                    shopifyDataSettings.ShopifySettingsList = this.ShopifySettingsList;
                    shopifyDataSettings.ShopifyGstLedgerSettingsList = this.ShopifyGstLedgerSettingsList;
                    shopifyDataSettings.ShopifyFileName = this.txtShopifyB2CFile.Text;

                    var shopifyDataTable = this.ReadShopifyB2CFile(shopifyDataSettings);

                    List<string> localTaxNames = new List<string>();
                    List<string> centralTaxNames = new List<string>();
                    List<int> invalidLocalTaxRates = new List<int>();
                    List<int> invalidCentralTaxRates = new List<int>();
                    this.SetLocalAndCentralTaxNames(shopifyDataTable, localTaxNames, centralTaxNames, invalidLocalTaxRates, invalidCentralTaxRates);

                    if (this.ValidateTaxRates(localTaxNames, centralTaxNames, invalidLocalTaxRates, invalidCentralTaxRates, shopifyDataSettings) &&
                       this.ValidateShopifySettings(localTaxNames, centralTaxNames, shopifyDataSettings))
                    {
                        if (IsAccountingWithInventory(shopifyDataSettings))
                        {
                            // The form type depends on IsSalesReturn: the sales return variant is
                            // created and held through its base type. Either form receives the
                            // injected dependencies, the saved settings and the DataTable that was
                            // already read.
                            ShopifyB2CFieldMappingWithInventoryForm fieldMappingForm = this.IsSalesReturn ? new ShopifyB2CSalesReturnFieldMappingWithInventoryForm(this.FileUtility, this.UiHelper, this.EntityMetadata, shopifyDataSettings, shopifyDataTable) : new ShopifyB2CFieldMappingWithInventoryForm(this.FileUtility, this.UiHelper, this.EntityMetadata, shopifyDataSettings, shopifyDataTable);
                            fieldMappingForm.Show();
                        }
                        else
                        {
                            ShopifyB2CFieldMappingWithInventoryForm fieldMappingForm = this.IsSalesReturn ? new ShopifyB2CSalesReturnFieldMappingWithInventoryForm(this.FileUtility, this.UiHelper, this.EntityMetadata, shopifyDataSettings, shopifyDataTable) : new ShopifyB2CFieldMappingWithInventoryForm(this.FileUtility, this.UiHelper, this.EntityMetadata, shopifyDataSettings, shopifyDataTable);
                            fieldMappingForm.Show();
                        }

                        this.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while handling next button click event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage);
            }
        }

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Returns false, with a message, on a duplicate GST tax rate or a duplicate state and tax
        /// rate pair; otherwise it replaces the stored settings and returns true. Blank tax rates
        /// are not checked for duplicates, so several GST rows with no rate pass this check. The
        /// delete runs before the add, so the store holds only the current grid contents for this
        /// company and mode.
        /// </summary>
        private bool SaveShopifySettings()
        {
            try
            {
                this.ShopifyGstLedgerSettingsList = this.ReadShopifyGstLedgerSettings();

                HashSet<string> taxRateCriteria = new HashSet<string>();

                foreach (var shopifyGstLedgerSettings in this.ShopifyGstLedgerSettingsList)
                {
                    if (!string.IsNullOrWhiteSpace(shopifyGstLedgerSettings.TaxRate))
                    {
                        if (!taxRateCriteria.Contains(shopifyGstLedgerSettings.TaxRate))
                        {
                            taxRateCriteria.Add(shopifyGstLedgerSettings.TaxRate);
                        }
                        else
                        {
                            ShowErrorMessage(shopifyGstLedgerSettings.TaxRate + ":Tax Rate is duplicate. Kindly correct it.", showDetailException: true);
                            return false;
                        }
                    }
                }

                // The settings list is rebuilt from the grid view's records in view order, and
                // each row gets the current form-wide answers and expense ledger names, so all
                // rows agree on them.
                var recordCollection = this.dgSettingLayout.View.Records;

                if (recordCollection != null)
                {
                    this.ShopifySettingsList.Clear();

                    foreach (RecordEntry record in recordCollection)
                    {
                        var shopifySettings = record.Data as ShopifySettings;

                        shopifySettings.IsCommonCustomer = (rbYesCommonCustomers.Checked ? true : false);
                        shopifySettings.IsAccountingWithInventory = (rbYesAccountingWithInventory.Checked ? true : false);
                        shopifySettings.IsCommonSalesLedger = (rbCommonSalesLedger.Checked ? true : false);
                        shopifySettings.IsCommonGstLedger = (rbCommonGstLedger.Checked ? true : false);
                        shopifySettings.ShippingExpenseLedgerName = this.cbExpenseLedgerNames.Text != null ? (this.cbExpenseLedgerNames.Text.ToString()) : string.Empty;
                        shopifySettings.GiftWrapExpenseLedgerName = this.cbGiftWrapLedgerName.Text != null ? (this.cbGiftWrapLedgerName.Text.ToString()) : string.Empty;

                        // In common sales ledger mode the combo's selected ledger overrides every
                        // row's own ledger; with nothing selected, each row keeps its value.
                        if (rbCommonSalesLedger.Checked && this.cbSalesLedgerNames.SelectedValue != null)
                        {
                            shopifySettings.SalesLedger = this.cbSalesLedgerNames.SelectedValue.ToString();
                        }

                        this.ShopifySettingsList.Add(shopifySettings);
                    }

                    // The key joins state and rate with an underscore, so two Within State rows
                    // with the same rate collide and stop the save. Rows missing either value are
                    // skipped.
                    HashSet<string> stateNameTaxRateCriteria = new HashSet<string>();

                    foreach (var shopifySetting in this.ShopifySettingsList)
                    {
                        if (!string.IsNullOrWhiteSpace(shopifySetting.StateName) &&
                            !string.IsNullOrWhiteSpace(shopifySetting.TaxRate))
                        {
                            if (!stateNameTaxRateCriteria.Contains(shopifySetting.StateName + "_" + shopifySetting.TaxRate))
                            {
                                stateNameTaxRateCriteria.Add(shopifySetting.StateName + "_" + shopifySetting.TaxRate);
                            }
                            else
                            {
                                ShowErrorMessage(shopifySetting.StateName + "-" + shopifySetting.TaxRate + ":State Name and Tax Rate combination is duplicate. Kindly correct it.", showDetailException: true);
                                return false;
                            }
                        }
                    }
                }

                // Clearing the rate in common mode stores the single GST row as applying to all
                // rates. The duplicate check above has already run, so these blanks cannot trip
                // it.
                if (rbCommonGstLedger.Checked)
                {
                    foreach (var shopifyGstLedgerSettings in this.ShopifyGstLedgerSettingsList)
                    {
                        shopifyGstLedgerSettings.TaxRate = string.Empty;
                    }
                }

                IUIHelper uiHelper = new UIHelper();
                uiHelper.DeleteShopifyB2CSettings(this.CompanyId, this.IsSalesReturn);

                uiHelper.AddShopifyB2CSetting(this.CompanyId, this.ShopifySettingsList, this.ShopifyGstLedgerSettingsList, Environment.UserName, this.IsSalesReturn);

                return true;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while saving shopify setting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Copies the GST grid's view records into a new list in index order. A null record
        /// collection gives an empty list.
        /// </summary>
        private List<ShopifyGstLedgerSettings> ReadShopifyGstLedgerSettings()
        {
            try
            {
                List<ShopifyGstLedgerSettings> gstLedgerSettingsList = new List<ShopifyGstLedgerSettings>();

                var recordCollection = this.dgGstLedgerSetting.View.Records;

                if (recordCollection != null)
                {
                    for (int i = 0; i < recordCollection.Count; i++)
                    {
                        var gstLedgerSettings = recordCollection[i].Data as ShopifyGstLedgerSettings;
                        gstLedgerSettingsList.Add(gstLedgerSettings);
                    }
                }

                return gstLedgerSettingsList;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while saving shopify setting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// CheckedChanged fires both when this button is checked and when checking No clears it, so
        /// the one handler keeps the CustomerName column in step for both answers.
        /// </summary>
        private void rbYesCommonCustomers_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.dgSettingLayout.Columns != null && this.dgSettingLayout.Columns["CustomerName"] != null)
                {
                    this.dgSettingLayout.Columns["CustomerName"].Visible = rbYesCommonCustomers.Checked;
                }
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while handling common customer selection changed event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage);
            }
        }

        private void btnSelectShopifyB2CFolder_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog fbd = new FolderBrowserDialog();
                fbd.ShowNewFolderButton = true;

                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    this.txtShopifyB2CFile.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while selecting shopify B2C folder. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// The second filter pattern covers both .xls and .xlsx; csv is the first and default
        /// filter. CheckFileExists makes the dialog refuse a path that does not exist before the
        /// text box is filled.
        /// </summary>
        private void btnSelectShopifyB2CFile_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog
                {
                    Title = "Browse Shopify B2C File",
                    CheckFileExists = true,
                    CheckPathExists = true,
                    DefaultExt = "csv",
                    Filter = "csv files (*.csv)|*.csv|excel files (*.xls,*.xlsx)|*.xls*",
                    FilterIndex = 1,
                    RestoreDirectory = true,
                    ReadOnlyChecked = true,
                    ShowReadOnly = true,
                };

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    this.txtShopifyB2CFile.Text = openFileDialog.FileName; ;
                }
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while selecting shopify B2C file. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Also fires when choosing % wise clears this button, so the combo is disabled again in
        /// that case.
        /// </summary>
        private void rbCommonSalesLedger_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.cbSalesLedgerNames.Enabled = rbCommonSalesLedger.Checked;
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while handling common sales ledger check changed event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Clears and rebuilds the four GST grid columns, then binds saved rows, or seeded ones
        /// when none are saved. The three ledger columns share one TaxLedgerSelector. The TaxRate
        /// column is hidden in common mode, where a single row covers every rate.
        /// </summary>
        private void PopulateGstLedgerGrid()
        {
            try
            {
                this.dgGstLedgerSetting.Columns.Clear();

                var taxRateSelector = new TaxRateSelector();

                this.dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "TaxRate",
                    HeaderText = "Tax Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = taxRateSelector,
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                var taxLedgerSelector = new TaxLedgerSelector();

                this.dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "SGST",
                    HeaderText = "SGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = taxLedgerSelector,
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                this.dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "CGST",
                    HeaderText = "CGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = taxLedgerSelector,
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                this.dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "IGST",
                    HeaderText = "IGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = taxLedgerSelector,
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                if (this.dgGstLedgerSetting.Columns != null &&
                    this.dgGstLedgerSetting.Columns["TaxRate"] != null)
                {
                    this.dgGstLedgerSetting.Columns["TaxRate"].Visible = rbPctWiseGstLedger.Checked;
                }

                this.dgGstLedgerSetting.AutoSizeColumnsMode = AutoSizeColumnsMode.Fill;

                List<ShopifyGstLedgerSettings> gstLedgerSettingsList = GetShopifyGstLedgerSettings();

                if (gstLedgerSettingsList == null ||
                    !gstLedgerSettingsList.Any())
                {
                    // Seeding uses the rates without zero, since a zero rate has no GST ledgers.
                    // In common mode only the first rate's row is created, so one row is shown;
                    // otherwise one row is created per rate.
                    foreach (var value in this.TaxRatesWithoutZeroMap.Values)
                    {
                        ShopifyGstLedgerSettings shopifyGstLedgerSettings = new ShopifyGstLedgerSettings();
                        shopifyGstLedgerSettings.TaxRate = value;
                        gstLedgerSettingsList.Add(shopifyGstLedgerSettings);

                        if (rbCommonGstLedger.Checked)
                        {
                            break;
                        }
                    }
                }

                // The field and the grid share one list, so edits in the grid are seen through
                // ShopifyGstLedgerSettingsList until SaveShopifySettings replaces it.
                this.ShopifyGstLedgerSettingsList = gstLedgerSettingsList;
                this.dgGstLedgerSetting.DataSource = gstLedgerSettingsList;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while populating gst ledger grid. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads the saved GST ledger rows for this company and mode through a new UIHelper.
        /// </summary>
        private List<ShopifyGstLedgerSettings> GetShopifyGstLedgerSettings()
        {
            try
            {
                IUIHelper uiHelper = new UIHelper();
                return uiHelper.GetShopifyB2CGstLedgerSettings(this.CompanyId, this.IsSalesReturn);
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while getting shopify gst ledger settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fires on both check and uncheck. Entering common mode snapshots the grid's rows and,
        /// when there are two or more, shows only the first; leaving it rebinds the snapshot. The
        /// shown row is the same object as the snapshot's first entry, so with four rows, an edit
        /// made in common mode is still in row one when all four come back.
        /// </summary>
        private void rbCommonGstLedger_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.dgGstLedgerSetting.Columns != null &&
                    this.dgGstLedgerSetting.Columns["TaxRate"] != null)
                {
                    this.dgGstLedgerSetting.Columns["TaxRate"].Visible = !rbCommonGstLedger.Checked;

                    if (rbCommonGstLedger.Checked)
                    {
                        this.InMemoryShopifyGstLedgerSettings = this.ReadShopifyGstLedgerSettings();

                        // With zero or one row the grid keeps its current source, since it already
                        // shows at most one row.
                        if (this.InMemoryShopifyGstLedgerSettings.Count > 1)
                        {
                            this.dgGstLedgerSetting.DataSource = new List<ShopifyGstLedgerSettings>()
                            {
                                this.InMemoryShopifyGstLedgerSettings.First()
                            };
                        }
                    }
                    else
                    {
                        this.dgGstLedgerSetting.DataSource = this.InMemoryShopifyGstLedgerSettings;
                    }
                }
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while handling common sales ledger check changed event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Removes the selected rows from the GST grid; the designer enables deleting on that grid.
        /// The change is picked up when SaveShopifySettings reads the grid on Next.
        /// </summary>
        private void btnDeleteGstLedgerSettings_Click(object sender, EventArgs e)
        {
            try
            {
                this.dgGstLedgerSetting.DeleteSelectedRecords();
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while deleting gst ledger setting record. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Only acts in common sales ledger mode. It copies the chosen ledger into every settings
        /// row, then rebinds and refreshes the grid so the new values show straight away. A failure
        /// is logged and reported as a generic error.
        /// </summary>
        private void cbSalesLedgerNames_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!rbCommonSalesLedger.Checked)
                {
                    return;
                }

                var salesLedgerName = this.cbSalesLedgerNames.SelectedValue.ToString();

                foreach (var shopifySetting in this.ShopifySettingsList)
                {
                    shopifySetting.SalesLedger = salesLedgerName;
                }

                this.dgSettingLayout.DataSource = this.ShopifySettingsList;
                this.dgSettingLayout.Refresh();
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while handling sales ledger selected index changed. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage);
            }
        }
    }
}
