/*
 * Lets the user set how rows of a loaded purchase template table map to ledgers, saves those
 * settings for the company, then checks the table against them and turns its rows into purchase
 * entities. On form load, saved settings are read through a UIHelper. If none are saved, default
 * rows are seeded from the GST rate map. Three combo boxes are filled from the ledger map, and two
 * grids are built: one for per-rate GST ledgers and one for state and tax-rate rows. The Load
 * button runs in a fixed order. SavePurchaseTemplateSettings reads both grids, rejects duplicates
 * and replaces the stored settings. LoadPurchaseTemplateFieldMappingMap builds the column map.
 * Both lists are copied into PurchaseTemplateDataSettings, because the validation and
 * entity-building methods read them from there. After that, tax names are collected from the
 * table, validated, and grouped by invoice number into PurchaseEntity objects that are handed to
 * PurchaseForm.
 */
using BusinessEntity;
using BusinessEntity.PurchaseTemplate;
using BusinessEntity.QuickBooks;
using BusinessLayer;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Utility;
using JaldeTix.Helper;
using JaldeTix.Utility;
using JaldeTix.Helper.Interface;
using BusinessEntity.Interface;
using Utility.Interface;
using Utility.ExceptionHelper;
using System.Diagnostics.Eventing.Reader;

namespace JaldeTix.Tally.Template.Purchase
{
    public partial class PurchaseTemplateQuestionnaireForm : Form
    {
        /// <summary>
        /// Logger named after the declaring type, resolved through reflection when the form is
        /// constructed.
        /// </summary>
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private IEntityMetadata EntityMetadata;
        public Guid CompanyId { get; }
        private PurchaseTemplateDataSettings PurchaseTemplateDataSettings { get; set; }
        /// <summary>
        /// The constructor replaces this with the dictionary returned by EntityMetadata.Ledgers.
        /// Keys that PopulateRequiredLedgers adds later therefore go into that same object. The
        /// keys used in this class are "TaxLedger", "PurchaseLedger" and "ExpenseLedgers".
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        private IFileUtility FileUtility;
        private IUIHelper UiHelper;
        /// <summary>
        /// Rows bound to dgSettingLayout, one per state name and tax rate.
        /// SavePurchaseTemplateSettings clears and refills this list from the grid records before
        /// it is stored and copied into PurchaseTemplateDataSettings.
        /// </summary>
        public List<PurchaseTemplateSettings> PurchaseTemplateSettingsList { get; set; } = new List<PurchaseTemplateSettings>();
        /// <summary>
        /// At load this is the list bound to dgGstLedgerSetting. SavePurchaseTemplateSettings
        /// replaces it with whatever rows the grid shows, so in common GST mode it may hold only
        /// the single visible row.
        /// </summary>
        public List<PurchaseTemplateGstLedgerSettings> PurchaseTemplateGstLedgerSettingsList = new List<PurchaseTemplateGstLedgerSettings>();
        /// <summary>
        /// Keeps the full per-rate GST rows while common GST mode shows only one row, so switching
        /// back to % wise mode can rebind them. At load it is the same list object as
        /// PurchaseTemplateGstLedgerSettingsList.
        /// </summary>
        public List<PurchaseTemplateGstLedgerSettings> InMemoryPurchaseTemplateGstLedgerSettingsList = new List<PurchaseTemplateGstLedgerSettings>();
        /// <summary>
        /// Null until LoadPurchaseTemplateFieldMappingMap runs, and every row-parsing method here
        /// reads it with the indexer. Each value may name several template columns separated by
        /// commas, and the mapping loop in PopulatePurchasesListFromPurchaseTemplateDataTable
        /// splits on that comma.
        /// </summary>
        private Dictionary<string, string> PurchaseTemplateFieldMappingMap;
        /// <summary>
        /// Keyed by numeric rate. SetLocalAndCentralTaxNames looks it up with int values, which
        /// convert implicitly to decimal, so a rate of 18 finds the 18 key.
        /// </summary>
        private Dictionary<decimal, string> TaxRatesMap = new Dictionary<decimal, string>();
        /// <summary>
        /// Filled once by PopulatePurchaseChildVoucherTypes and reused while it is non-empty.
        /// </summary>
        private List<string> purchaseChildVoucherTypes = new List<string>();

        /// <summary>
        /// All injected values are stored before InitializeComponent, and CompanyId is fixed here
        /// for the form's lifetime. Settings are read and written under that id.
        /// </summary>
        public PurchaseTemplateQuestionnaireForm(IFileUtility fileUtility, IUIHelper uiHelper,
            IEntityMetadata entityMetadata,
            PurchaseTemplateDataSettings purchaseTemplateDataSettings)
        {
            EntityMetadata = entityMetadata;
            FileUtility = fileUtility;
            UiHelper = uiHelper;
            CompanyId = EntityMetadata.Company.Guid;
            ledgersMap = EntityMetadata.Ledgers;
            PurchaseTemplateDataSettings = purchaseTemplateDataSettings;
            InitializeComponent();
        }

        /// <summary>
        /// To show error message
        /// </summary>
        /// <param name="message"></param>
        /// <param name="showDetailException"></param>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            // When showDetailException is false the passed message is not shown and the user sees
            // a generic text. Callers that want the detail kept log it themselves before calling.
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
        /// To set tax rates map
        /// </summary>
        private void SetTaxRatesMap()
        {
            try
            {
                // A fresh map replaces the field. Load calls this before seeding default rows and
                // before building the GST grid, because both of those walk TaxRatesMap.Values.
                TaxRatesMap = new GstRateUtility().GetTaxRatesMap();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting Purchase types map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// To populate required ledgers
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                ILedgerBL ledgerBl = new LedgerBL();
                // Each list is fetched only when its key is missing, so ledgers the metadata
                // already supplied are kept and no second query is made.
                if (!ledgersMap.ContainsKey("TaxLedger"))
                {
                    ledgersMap["TaxLedger"] = ledgerBl.GetAllTaxesLedgers();
                }
                if (!ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    ledgersMap["PurchaseLedger"] = ledgerBl.GetPurchaseLedgerNames();
                }

                // This key is plural, unlike the other two. PopulateShippingExpenseLedger reads
                // the same spelling.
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

        /// <summary>
        /// To populate purchase ledger
        /// </summary>
        private void PopulatePurchaseLedger()
        {
            try
            {
                List<string> PurchaseLedgerNames = null;
                if (ledgersMap != null && ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    // Only the names go to the combo box. They are sorted in place with the
                    // default string comparer before binding, and a missing key binds an empty
                    // list.
                    PurchaseLedgerNames = ledgersMap["PurchaseLedger"].Select(l => l.Name).ToList();
                }
                else
                {
                    PurchaseLedgerNames = new List<string>();
                }
                PurchaseLedgerNames.Sort();
                cbPurchaseLedgerNames.DataSource = PurchaseLedgerNames;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating purchase ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// To populate shipping expense ledger
        /// </summary>
        private void PopulateShippingExpenseLedger()
        {
            try
            {
                // Same pattern as PopulatePurchaseLedger, but it reads the "ExpenseLedgers" entry
                // and feeds cbExpenseLedgerNames. The local variable name is reused from that
                // method.
                List<string> PurchaseLedgerNames = null;
                if (ledgersMap != null && ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    PurchaseLedgerNames = ledgersMap["ExpenseLedgers"].Select(l => l.Name).ToList();
                }
                else
                {
                    PurchaseLedgerNames = new List<string>();
                }
                PurchaseLedgerNames.Sort();
                cbExpenseLedgerNames.DataSource = PurchaseLedgerNames;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating shipping expense ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// To populate cess ledger
        /// </summary>
        private void PopulateCessLedger()
        {
            try
            {
                List<string> CessLedgerNames = null;
                if (ledgersMap != null && ledgersMap.ContainsKey("TaxLedger"))
                {
                    // Cess choices come from the same "TaxLedger" list that the GST grid's
                    // tax-ledger columns use.
                    CessLedgerNames = ledgersMap["TaxLedger"].Select(l => l.Name).ToList();
                }
                else
                {
                    CessLedgerNames = new List<string>();
                }
                CessLedgerNames.Sort();
                cbCessLedgerName.DataSource = CessLedgerNames;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating cess ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// To populate purchase child voucher types.
        /// </summary>
        private void PopulatePurchaseChildVoucherTypes()
        {
            try
            {
                // The voucher type list is fetched only when it is null or empty, so repeated
                // calls cost one query at most.
                if (purchaseChildVoucherTypes == null || purchaseChildVoucherTypes.Count == 0)
                {
                    IVoucherTypeBL voucherTypeBl = new VoucherTypeBL();
                    purchaseChildVoucherTypes = voucherTypeBl.GetAllPurchaseChildVouchers();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating purchase child voucher types. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void PurchaseTemplateQuestionnaireForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Saved settings are read through a new UIHelper here rather than the injected
                // UiHelper. CompanyId picks the company.
                IUIHelper uiHelper = new UIHelper();
                PurchaseTemplateSettingsList = uiHelper.GetPurchaseTemplateSettings(CompanyId);
                SetTaxRatesMap();
                PopulatePurchaseChildVoucherTypes();

                // A default voucher type is filled in only when exactly one purchase child voucher
                // type exists. With zero or several, seeded rows start empty and the user has to
                // choose one.
                string defaultVoucherType = string.Empty;
                if (purchaseChildVoucherTypes != null && purchaseChildVoucherTypes.Count == 1)
                {
                    defaultVoucherType = purchaseChildVoucherTypes[0];
                }
                // Ledger lists must be loaded before the three combo boxes are bound, because the
                // Populate calls below read ledgersMap.
                PopulateRequiredLedgers();
                PopulatePurchaseLedger();
                PopulateShippingExpenseLedger();
                PopulateCessLedger();

                // No saved rows means first use. The defaults are a common supplier, % wise
                // purchase ledger and % wise GST ledger, and the common purchase ledger combo is
                // disabled. A null list reaches Add below and throws, which is caught at the end
                // of this method.
                if (PurchaseTemplateSettingsList == null ||
                    !PurchaseTemplateSettingsList.Any())
                {
                    rbYesCommonSupplier.Checked = true;
                    rbPctWisePurchaseLedger.Checked = true;
                    rbPctWiseGstLedger.Checked = true;
                    cbPurchaseLedgerNames.Enabled = rbCommonPurchaseLedger.Checked;
                    // Seeds one row per tax rate for "Within State", and the next loop seeds the
                    // same rates for "Outside State". A map with 6 rates therefore gives 12 rows,
                    // all with the default voucher type.
                    foreach (string taxRateName in TaxRatesMap.Values)
                    {
                        PurchaseTemplateSettings PurchaseTemplateSettings = new PurchaseTemplateSettings();
                        PurchaseTemplateSettings.TaxRate = taxRateName;
                        PurchaseTemplateSettings.StateName = "Within State";
                        PurchaseTemplateSettings.VoucherType = defaultVoucherType;
                        PurchaseTemplateSettingsList.Add(PurchaseTemplateSettings);
                    }
                    foreach (string taxRateName in TaxRatesMap.Values)
                    {
                        PurchaseTemplateSettings PurchaseTemplateSettings = new PurchaseTemplateSettings();
                        PurchaseTemplateSettings.TaxRate = taxRateName;
                        PurchaseTemplateSettings.StateName = "Outside State";
                        PurchaseTemplateSettings.VoucherType = defaultVoucherType;
                        PurchaseTemplateSettingsList.Add(PurchaseTemplateSettings);
                    }
                }
                else
                {
                    // The form-level flags are read from the first row only.
                    // SavePurchaseTemplateSettings writes the same flags and ledger names into
                    // every row, so any row would give the same answer.
                    rbYesCommonSupplier.Checked = PurchaseTemplateSettingsList[0].IsCommonSupplier;
                    rbNoCommonSupplier.Checked = !rbYesCommonSupplier.Checked;

                    rbCommonPurchaseLedger.Checked = PurchaseTemplateSettingsList[0].IsCommonPurchaseLedger;
                    rbPctWisePurchaseLedger.Checked = !PurchaseTemplateSettingsList[0].IsCommonPurchaseLedger;
                    rbCommonGstLedger.Checked = PurchaseTemplateSettingsList[0].IsCommonGstLedger;
                    rbPctWiseGstLedger.Checked = !PurchaseTemplateSettingsList[0].IsCommonGstLedger;


                    // The purchase ledger combo is enabled only in common mode, and its text is
                    // restored only then. In % wise mode each row keeps its own ledger.
                    cbPurchaseLedgerNames.Enabled = rbCommonPurchaseLedger.Checked;
                    if (rbCommonPurchaseLedger.Checked && !string.IsNullOrWhiteSpace(PurchaseTemplateSettingsList[0].PurchaseLedger))
                    {
                        cbPurchaseLedgerNames.Text = PurchaseTemplateSettingsList[0].PurchaseLedger;
                    }

                    if (!string.IsNullOrWhiteSpace(PurchaseTemplateSettingsList[0].ShippingExpenseLedgerName))
                    {
                        cbExpenseLedgerNames.Text = PurchaseTemplateSettingsList[0].ShippingExpenseLedgerName;
                    }

                    if (!string.IsNullOrWhiteSpace(PurchaseTemplateSettingsList[0].CessLedgerName))
                    {
                        cbCessLedgerName.Text = PurchaseTemplateSettingsList[0].CessLedgerName;
                    }
                }


                // The GST grid is built after the radio buttons are set, because it reads
                // rbPctWiseGstLedger and rbCommonGstLedger to choose column visibility and how
                // many rows to seed.
                PopulateGstLedgerGrid();
                // Both fields now point to the same list. rbCommonGstLedger_CheckedChanged
                // replaces the in-memory reference later when the user switches modes.
                InMemoryPurchaseTemplateGstLedgerSettingsList = PurchaseTemplateGstLedgerSettingsList;
                // This adds columns without clearing the existing ones, so it expects to run once
                // per form instance.
                PopulatePurchaseTemplateSettings();

            }
            catch (Exception ex)
            {
                // Any failure during load is logged with full detail. The user gets the generic
                // message and the form closes, so it never stays open half-filled.
                string message = "Exception while loading the purchase template questionnaire Form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
                Close();
            }
        }

        #region purchase Template Gst Ledger Settings
        /// <summary>
        /// Columns are cleared first, so the grid can be rebuilt. Four combo columns are bound by
        /// MappingName to the TaxRate, SGST, CGST and IGST properties of
        /// PurchaseTemplateGstLedgerSettings, and each combo gets its list from a selector class.
        /// </summary>
        private void PopulateGstLedgerGrid()
        {
            try
            {
                dgGstLedgerSetting.Columns.Clear();
                dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = "TaxRate",
                    HeaderText = "Tax Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxRateSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = "SGST",
                    HeaderText = "SGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = "CGST",
                    HeaderText = "CGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });
                dgGstLedgerSetting.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = "IGST",
                    HeaderText = "IGST",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                // The TaxRate column is visible only in % wise mode. In common mode one row serves
                // every rate, and SavePurchaseTemplateSettings blanks its TaxRate.
                if (dgGstLedgerSetting.Columns != null && dgGstLedgerSetting.Columns["TaxRate"] != null)
                {
                    dgGstLedgerSetting.Columns["TaxRate"].Visible = rbPctWiseGstLedger.Checked;
                }

                dgGstLedgerSetting.AutoSizeColumnsMode = AutoSizeColumnsMode.Fill;

                // With nothing saved, one row is seeded per rate from TaxRatesMap, skipping "Tax -
                // 0%". In common mode the loop stops after the first non-zero rate, so one row is
                // seeded. A map with 0, 5, 12, 18 and 28 gives 4 rows in % wise mode and 1 in
                // common mode.
                List<PurchaseTemplateGstLedgerSettings> purchaseTemplateGstLedgerSettingList = GetPurchaseTemplateGstLedgerSettings();
                if (purchaseTemplateGstLedgerSettingList == null || !purchaseTemplateGstLedgerSettingList.Any())
                {
                    foreach (string taxRateName in TaxRatesMap.Values)
                    {
                        if (!taxRateName.Equals("Tax - 0%"))
                        {
                            PurchaseTemplateGstLedgerSettings gstLedgerSetting = new PurchaseTemplateGstLedgerSettings();
                            gstLedgerSetting.TaxRate = taxRateName;
                            purchaseTemplateGstLedgerSettingList.Add(gstLedgerSetting);

                            if (rbCommonGstLedger.Checked)
                            {
                                break;
                            }
                        }
                    }
                }
                // The field and the grid share one list object, so grid edits to existing rows
                // change the objects in PurchaseTemplateGstLedgerSettingsList.
                PurchaseTemplateGstLedgerSettingsList = purchaseTemplateGstLedgerSettingList;
                dgGstLedgerSetting.DataSource = purchaseTemplateGstLedgerSettingList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating gst ledger grid. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion 

        #region Purchase Template Setting
        private void PopulatePurchaseTemplateSettings()
        {
            try
            {
                // Five columns are bound by MappingName to PurchaseTemplateSettings properties.
                // Unlike the GST grid, the tax rate combo here uses TaxWithZeroRateSelector, and
                // ValidatePurchaseTemplateSettings requires "Tax - 0%" rows for both states.
                dgSettingLayout.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = "StateName",
                    HeaderText = "States",
                    ValueMember = "StateName",
                    DisplayMember = "StateName",
                    IDataSourceSelector = new StateSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                dgSettingLayout.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = "TaxRate",
                    HeaderText = "Tax Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxWithZeroRateSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                dgSettingLayout.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = "VoucherType",
                    HeaderText = "Voucher Type",
                    ValueMember = "VoucherType",
                    DisplayMember = "VoucherType",
                    IDataSourceSelector = new PurchaseVoucherTypeSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });
                // A plain text column, because the supplier name is typed rather than chosen. It
                // is shown only when "Yes" is checked for a common supplier.
                dgSettingLayout.Columns.Add(new GridTextColumn
                {
                    MappingName = "SupplierName",
                    HeaderText = "SupplierName"
                });


                dgSettingLayout.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = "PurchaseLedger",
                    HeaderText = "Purchase Ledger",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new PurchaseLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });

                if (dgSettingLayout.Columns != null && dgSettingLayout.Columns["SupplierName"] != null)
                {
                    dgSettingLayout.Columns["SupplierName"].Visible = rbYesCommonSupplier.Checked;
                }

                dgSettingLayout.AutoSizeColumnsMode = AutoSizeColumnsMode.Fill;
                // The grid is bound directly to PurchaseTemplateSettingsList, so edits to existing
                // rows change those objects in place.
                dgSettingLayout.DataSource = PurchaseTemplateSettingsList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating purchase template settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion
        /// <summary>
        /// Closing the form runs no save. Settings are stored only by the Load button.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                string message = "Exception while closing the form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// To check is accounting with inventory. 
        /// </summary>
        /// <returns></returns>
        private bool IsAccountingWithInventory()
        {
            try
            {
                // Returns the inventory flag carried in by the data settings passed to the
                // constructor.
                return PurchaseTemplateDataSettings.PurchaseTemplateWithInventory;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while checking is accounting with inventory. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// To set local and central tax rate name list.
        /// </summary>
        /// <param name="purchasetemplateDataTable"></param>
        /// <param name="localTaxNames"></param>
        /// <param name="centralTaxNames"></param>
        /// <param name="InvalidLocalTaxRates"></param>
        /// <param name="invalidCentralTaxRates"></param>
        private void SetLocalAndCentralTaxNames(DataTable purchasetemplateDataTable,
            List<string> localTaxNames,
            List<string> centralTaxNames,
            List<int> InvalidLocalTaxRates,
            List<int> invalidCentralTaxRates)
        {
            try
            {
                // Hash sets keep each whole-number rate once, however many rows carry it. This way
                // each tax name is checked a single time in ValidateTaxRates.
                HashSet<int> LocalTaxRates = new HashSet<int>();
                HashSet<int> CentralTaxRates = new HashSet<int>();

                foreach (DataRow dr in purchasetemplateDataTable.Rows)
                {
                    // The indexer throws KeyNotFoundException if the mapping has no "SGST_Rate" or
                    // "IGST_Rate" entry, so LoadPurchaseTemplateFieldMappingMap must have run with
                    // those keys present.
                    var sgstRate = dr[PurchaseTemplateFieldMappingMap["SGST_Rate"]].ToString();
                    var igstRate = dr[PurchaseTemplateFieldMappingMap["IGST_Rate"]].ToString();
                    if (!string.IsNullOrWhiteSpace(sgstRate))
                    {
                        LocalTaxRates.Add((int)(Convert.ToDouble(sgstRate) * 2));
                    }
                    if (!string.IsNullOrWhiteSpace(igstRate))
                    {
                        // IGST already carries the full rate, so it is only truncated. A cell
                        // holding 12.5 becomes 12. CGST is not read here, because SGST alone
                        // decides the local rate.
                        CentralTaxRates.Add((int)Convert.ToDouble(igstRate));
                    }
                }

                foreach (int taxRateName in LocalTaxRates)
                {
                    // A zero rate is skipped here. ValidatePurchaseTemplateSettings adds the
                    // zero-rate name back on its own.
                    if (taxRateName != 0)
                    {
                        // Rates missing from TaxRatesMap go to the invalid lists as numbers, and
                        // known ones go to the name lists. ValidateTaxRates reports the invalid
                        // ones before it checks anything else.
                        if (!TaxRatesMap.ContainsKey(taxRateName))
                        {
                            InvalidLocalTaxRates.Add(taxRateName);
                        }
                        else
                        {
                            localTaxNames.Add(TaxRatesMap[taxRateName]);
                        }
                    }
                }

                // Same split as the local loop, for IGST rates, which are used for "Outside State"
                // rows.
                foreach (int taxRateName in CentralTaxRates)
                {
                    if (taxRateName != 0)
                    {
                        if (!TaxRatesMap.ContainsKey(taxRateName))
                        {
                            invalidCentralTaxRates.Add(taxRateName);
                        }
                        else
                        {
                            centralTaxNames.Add(TaxRatesMap[taxRateName]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting local and central tax rates. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// To validate tax rates. 
        /// </summary>
        /// <param name="localTaxNames"></param>
        /// <param name="centralTaxNames"></param>
        /// <param name="invalidLocalTaxRates"></param>
        /// <param name="invalidCentralTaxRates"></param>
        /// <returns></returns>
        private bool ValidateTaxRates(List<string> localTaxNames,
            List<string> centralTaxNames,
            List<int> invalidLocalTaxRates,
            List<int> invalidCentralTaxRates,
            PurchaseTemplateDataSettings purchaseTemplateDataSettings)
        {
            try
            {
                // Local Tax Rates Validation
                if (invalidLocalTaxRates != null && invalidLocalTaxRates.Any())
                {
                    var message = "Do not find local tax rate name details for rates: " + string.Join(",", invalidLocalTaxRates.ToArray());
                    ShowErrorMessage(message, true);
                    return false;
                }

                // Central Tax Rates Validation
                if (invalidCentralTaxRates != null && invalidCentralTaxRates.Any())
                {
                    var message = "Do not find central tax rate name details for rates: " + string.Join(",", invalidCentralTaxRates.ToArray());
                    ShowErrorMessage(message, true);
                    return false;
                }

                foreach (string localTaxName in localTaxNames)
                {
                    PurchaseTemplateGstLedgerSettings gstRateLedgerSetting = null;

                    // In common mode the first GST row is used for every tax name. Matching by
                    // name would find nothing there, because SavePurchaseTemplateSettings has
                    // blanked TaxRate on every row in that mode.
                    if (rbCommonGstLedger.Checked)
                    {
                        gstRateLedgerSetting = purchaseTemplateDataSettings.PurchaseTemplateGstLedgerSettingsList[0];
                    }
                    else if (purchaseTemplateDataSettings != null && purchaseTemplateDataSettings.PurchaseTemplateGstLedgerSettingsList != null && purchaseTemplateDataSettings.PurchaseTemplateGstLedgerSettingsList.Any())
                    {
                        // In % wise mode the row is matched by exact TaxRate text. A name with no
                        // row, or no GST rows at all, falls through to the combined CGST/SGST
                        // message below.
                        gstRateLedgerSetting = purchaseTemplateDataSettings.PurchaseTemplateGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName));
                    }

                    if (gstRateLedgerSetting != null)
                    {
                        if (string.IsNullOrWhiteSpace(gstRateLedgerSetting.SGST))
                        {
                            var sgstMessage = "Kindly provide valid SGST Rates for tax rate: " + localTaxName;
                            ShowErrorMessage(sgstMessage, true);
                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(gstRateLedgerSetting.CGST))
                        {
                            var cgstMessage = "Kindly provide valid CGST Rates for tax rate: " + localTaxName;
                            ShowErrorMessage(cgstMessage, true);
                            return false;
                        }
                    }
                    else
                    {
                        var cgstSgstMessage = "Kindly provide valid CGST/SGST Rates for tax rate: " + localTaxName;
                        ShowErrorMessage(cgstSgstMessage, true);
                        return false;
                    }
                }

                // Central (IGST) names need only an IGST ledger. A missing row and a blank IGST
                // ledger produce the same message.
                foreach (string centralTaxName in centralTaxNames)
                {
                    PurchaseTemplateGstLedgerSettings gstRateLedgerSetting = null;
                    if (rbCommonGstLedger.Checked)
                    {
                        gstRateLedgerSetting = purchaseTemplateDataSettings.PurchaseTemplateGstLedgerSettingsList[0];
                    }
                    else if (purchaseTemplateDataSettings != null && purchaseTemplateDataSettings.PurchaseTemplateGstLedgerSettingsList != null && purchaseTemplateDataSettings.PurchaseTemplateGstLedgerSettingsList.Any())
                    {
                        gstRateLedgerSetting = purchaseTemplateDataSettings.PurchaseTemplateGstLedgerSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName));
                    }

                    if (gstRateLedgerSetting != null)
                    {
                        if (string.IsNullOrWhiteSpace(gstRateLedgerSetting.IGST))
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
            catch (Exception ex)
            {
                _logger.Error("Exception while validating tax rates. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// To validate purchase template settings. 
        /// </summary>
        /// <param name="localTaxNames"></param>
        /// <param name="centralTaxNames"></param>
        /// <param name="purchaseTemplateDataSettings"></param>
        /// <returns></returns>
        private bool ValidatePurchaseTemplateSettings(List<string> localTaxNames,
            List<string> centralTaxNames,
            PurchaseTemplateDataSettings purchaseTemplateDataSettings)
        {
            try
            {
                // "Tax - 0%" is added to both lists, so rows that carry no tax must also have a
                // "Within State" and an "Outside State" settings row. It is removed again before
                // returning true, leaving the caller's lists as they were. On a false return it
                // stays, and btnLoad_Click does not use the lists after that.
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

                    // A row is looked up by exact tax name and the literal "Within State". Both
                    // strings must match what the settings grid stores. An empty or null settings
                    // list gives null, which produces the "valid Within State Tax Rate" message.
                    var purchaseTemplateSetting = purchaseTemplateDataSettings?.PurchaseTemplateSettingsList?.Any() == true
                        ? purchaseTemplateDataSettings.PurchaseTemplateSettingsList.FirstOrDefault(m => m.TaxRate.Equals(localTaxName)
                        && m.StateName.Equals("Within State"))
                        : (PurchaseTemplateSettings)null;

                    if (purchaseTemplateSetting != null)
                    {
                        // A matched row still needs both a voucher type and a purchase ledger. The
                        // voucher type is checked first.
                        if (string.IsNullOrWhiteSpace(purchaseTemplateSetting.VoucherType))
                        {
                            var message = "Kindly provide valid [Within State -  Voucher Type] name for tax rate: " + localTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(purchaseTemplateSetting.PurchaseLedger))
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

                foreach (string centralTaxName in centralTaxNames)
                {
                    // Same check for IGST names against "Outside State" rows.
                    PurchaseTemplateSettings purchaseTemplateSetting = purchaseTemplateDataSettings?.PurchaseTemplateSettingsList?.Any() == true
                        ? purchaseTemplateDataSettings.PurchaseTemplateSettingsList.FirstOrDefault(m => m.TaxRate.Equals(centralTaxName)
                        && m.StateName.Equals("Outside State"))
                        : (PurchaseTemplateSettings)null;

                    if (purchaseTemplateSetting != null)
                    {
                        if (string.IsNullOrWhiteSpace(purchaseTemplateSetting.VoucherType))
                        {
                            var message = "Kindly provide valid [Outside State - Voucher Type] name for tax rate: " + centralTaxName;
                            ShowErrorMessage(message, true);
                            return false;
                        }

                        if (string.IsNullOrWhiteSpace(purchaseTemplateSetting.PurchaseLedger))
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
                _logger.Error("Exception while validating purchase template settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// To get purchase entities.
        /// </summary>
        /// <param name="purchaseTemplateDataSettings"></param>
        /// <returns></returns>
        private List<PurchaseEntity> GetPurchaseEntities(PurchaseTemplateDataSettings purchaseTemplateDataSettings)
        {
            // TemplateDataLoadException is caught apart from other exceptions, and both branches
            // rethrow the same object. btnLoad_Click can then show that exception's message to the
            // user in detail.
            try
            {
                List<PurchaseEntity> purchaseEntities = new List<PurchaseEntity>();

                // Fetch Purchase for PurchaseTemplate  file.
                PopulatePurchasesListFromPurchaseTemplateDataTable(purchaseTemplateDataSettings.PurchaseTemplateDataTable, purchaseEntities);

                return purchaseEntities;
            }
            catch (TemplateDataLoadException ex)
            {
                _logger.Error("Exception while getting sales entities. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting sales with inventory entities. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// To get gst ledgers from purchase template file.
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private List<(decimal gstRate, decimal gstRateValue, string gstLedger)> GetGstLedgersFromPurchaseTemplateFile(DataRow row)
        {
            try
            {
                // Returns one tuple per GST ledger match, holding the rate, the tax amount from
                // the row and the ledger name. TryParse leaves 0 for blank or non-numeric cells,
                // and a 0 rate adds nothing.
                var gstLedgers = new List<(decimal, decimal, string)>();
                decimal.TryParse(row[PurchaseTemplateFieldMappingMap["CGST_Rate"]].ToString(), out decimal cgstRate);
                decimal.TryParse(row[PurchaseTemplateFieldMappingMap["SGST_Rate"]].ToString(), out decimal sgstRate);
                decimal.TryParse(row[PurchaseTemplateFieldMappingMap["IGST_Rate"]].ToString(), out decimal igstRate);

                decimal.TryParse(row[PurchaseTemplateFieldMappingMap["CGST_Value"]].ToString(), out decimal cgstValue);
                decimal.TryParse(row[PurchaseTemplateFieldMappingMap["SGST_Value"]].ToString(), out decimal sgstValue);
                decimal.TryParse(row[PurchaseTemplateFieldMappingMap["IGST_Value"]].ToString(), out decimal igstValue);

                // CGST and SGST carry half the rate, so doubling lets all three look up the
                // full-rate name in the same map. The tuples then hold the doubled rate. CGST 9
                // and SGST 9 give two entries at 18, each with its own value.
                cgstRate *= 2;
                sgstRate *= 2;

                // A fresh rate map is built for every row here, instead of using the TaxRatesMap
                // field.
                var taxRatesMap = new GstRateUtility().GetTaxRatesMap();
                AddLedgerUsingPurchaseTemplateGstLedgerSetting("CGST", taxRatesMap, cgstRate, cgstValue, gstLedgers);

                AddLedgerUsingPurchaseTemplateGstLedgerSetting("SGST", taxRatesMap, sgstRate, sgstValue, gstLedgers);

                AddLedgerUsingPurchaseTemplateGstLedgerSetting("IGST", taxRatesMap, igstRate, igstValue, gstLedgers);

                return gstLedgers;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting marg gst ledger settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// To add gst ledgers using purchase template gst ledger settings.
        /// </summary>
        /// <param name="gstType"></param>
        /// <param name="gstRatesMap"></param>
        /// <param name="gstRate"></param>
        /// <param name="gstTaxValue"></param>
        /// <param name="gstLedgers"></param>
        private void AddLedgerUsingPurchaseTemplateGstLedgerSetting(string gstType, Dictionary<decimal, string> gstRatesMap, decimal gstRate, decimal gstTaxValue,
            List<(decimal gstRate, decimal gstRateValue, string gstLedger)> gstLedgers)
        {
            try
            {
                // Zero or negative rates add nothing. A positive rate missing from the map throws,
                // naming the type and rate, and this ends parsing of the whole table.
                if (gstRate > 0)
                {
                    if (gstRatesMap.ContainsKey(gstRate))
                    {
                        var gstRateName = gstRatesMap[gstRate];
                        if (!string.IsNullOrWhiteSpace(gstRateName))
                        {
                            // GST rows are read from PurchaseTemplateDataSettings, which
                            // btnLoad_Click fills before parsing starts. When the first settings
                            // row says IsCommonGstLedger, every GST row matches whatever its
                            // TaxRate. Otherwise only rows whose TaxRate equals the rate name
                            // match. IGST 12 with a value of 60 adds (12, 60, that row's IGST
                            // ledger).
                            foreach (PurchaseTemplateGstLedgerSettings salesTemplateGstLedgerSetting in this.PurchaseTemplateDataSettings.PurchaseTemplateGstLedgerSettingsList)
                            {
                                if (gstRateName.Equals(salesTemplateGstLedgerSetting.TaxRate) || this.PurchaseTemplateDataSettings.PurchaseTemplateSettingsList[0].IsCommonGstLedger)
                                {
                                    // gstType picks which ledger column of the matched row is
                                    // used. The tax amount passed in is kept as it is and not
                                    // split.
                                    switch (gstType)
                                    {
                                        case "CGST":
                                            gstLedgers.Add((gstRate, gstTaxValue, salesTemplateGstLedgerSetting.CGST));
                                            break;
                                        case "SGST":
                                            gstLedgers.Add((gstRate, gstTaxValue, salesTemplateGstLedgerSetting.SGST));
                                            break;
                                        case "IGST":
                                            gstLedgers.Add((gstRate, gstTaxValue, salesTemplateGstLedgerSetting.IGST));
                                            break;
                                    }

                                }
                            }
                        }
                    }
                    else
                    {
                        throw new Exception(string.Format("No GST Rate Settings found for: Type: {0} - Rate : {1}", gstType, gstRate));
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while FindPurchaseTemplateGstLedgerSetting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// To get purchase template setting for a row of the purchase template file.
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private PurchaseTemplateSettings GetPurchaseRelatedDataFromPurchaseTemplateFile(DataRow row)
        {
            try
            {
                // Picks the settings row for a table row by state and tax name. It returns the
                // first match in list order and throws when none matches.
                string stateName = "Within State";
                var taxRateName = string.Empty;
                decimal.TryParse(row[PurchaseTemplateFieldMappingMap["CGST_Rate"]].ToString(), out decimal cgstRate);
                decimal.TryParse(row[PurchaseTemplateFieldMappingMap["SGST_Rate"]].ToString(), out decimal sgstRate);
                decimal.TryParse(row[PurchaseTemplateFieldMappingMap["IGST_Rate"]].ToString(), out decimal igstRate);

                decimal.TryParse(row[PurchaseTemplateFieldMappingMap["CGST_Value"]].ToString(), out decimal cgstValue);
                decimal.TryParse(row[PurchaseTemplateFieldMappingMap["SGST_Value"]].ToString(), out decimal sgstValue);
                decimal.TryParse(row[PurchaseTemplateFieldMappingMap["IGST_Value"]].ToString(), out decimal igstValue);

                // Any positive IGST rate marks the row "Outside State". Otherwise it is "Within
                // State", even when every rate is zero.
                stateName = igstRate > 0 ? "Outside State" : "Within State";

                cgstRate *= 2;
                sgstRate *= 2;

                // Rates are tried in CGST, SGST, IGST order, and the first non-zero rate found in
                // the map gives the name. A non-zero rate missing from the map is skipped and the
                // next one is tried. CGST 2.5, SGST 2.5, IGST 0 becomes 5, 5, 0, which gives the
                // name for 5.
                List<decimal> taxRates = new List<decimal> { cgstRate, sgstRate, igstRate };

                // When all three are zero, the zero entry itself is looked up, so tax-free rows
                // resolve to whatever name the map holds for 0.
                var allZeroTaxRates = taxRates.All(r => decimal.Zero.Equals(r));

                Dictionary<decimal, string> taxRatesMap = new GstRateUtility().GetTaxRatesMap();

                foreach (decimal taxRate in taxRates)
                {
                    if (!decimal.Zero.Equals(taxRate) || allZeroTaxRates)
                    {
                        if (taxRatesMap.ContainsKey(taxRate))
                        {
                            taxRateName = taxRatesMap[taxRate];
                            break;
                        }
                    }
                }

                // With no rate name found, taxRateName stays empty. Only a settings row with an
                // empty TaxRate for that state could then match.
                foreach (PurchaseTemplateSettings purchaseTemplateSetting in this.PurchaseTemplateDataSettings.PurchaseTemplateSettingsList)
                {
                    if (stateName.Equals(purchaseTemplateSetting.StateName) && taxRateName.Equals(purchaseTemplateSetting.TaxRate))
                    {
                        return purchaseTemplateSetting;
                    }
                }
                throw new Exception("PurchaseTemplate Settings are missing for State: " + stateName + " and TaxRate: " + taxRateName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting sales related data from purchaseTemplate file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// To populate purchase entities list from purchase template data table
        /// </summary>
        /// <param name="purchaseTemplatedt"></param>
        /// <param name="purchaseEntities"></param>
        private void PopulatePurchasesListFromPurchaseTemplateDataTable(DataTable purchaseTemplatedt, List<PurchaseEntity> purchaseEntities)
        {
            // Both are declared outside the try so the catch can report them. columnName holds the
            // last value the field-mapping loop set, and that may come from an earlier row.
            int rowCount = 0;
            string columnName = string.Empty;
            try
            {

                // Rows sharing an invoice number are merged into one PurchaseEntity. A row whose
                // invoice matches an earlier entity updates that object in place, and only rows
                // with a new invoice add an entity.
                foreach (DataRow dr in purchaseTemplatedt.Rows)
                {
                    _logger.Info($"rowNumber: {++rowCount}");
                    var purchaseEntity = new PurchaseEntity();
                    var isInvoiceAlreadyExists = false;
                    foreach (var purchase in purchaseEntities)
                    {
                        // The invoice number of a new entity is set only in the mapping loop
                        // further down. This means the first row of an invoice is never matched
                        // against itself. The indexer throws if "Invoice_Number" is not mapped.
                        if (purchase.InvoiceNumber != null && purchase.InvoiceNumber.Equals(dr[PurchaseTemplateFieldMappingMap["Invoice_Number"]].ToString()))
                        {
                            isInvoiceAlreadyExists = true;
                            purchaseEntity = purchase;
                            break;
                        }
                    }

                    // Both helpers throw on an unknown rate or a missing settings row. The catch
                    // below then turns that into a TemplateDataLoadException.
                    var gstLedgers = GetGstLedgersFromPurchaseTemplateFile(dr);
                    var purchaseTemplateSetting = GetPurchaseRelatedDataFromPurchaseTemplateFile(dr);

                    if (purchaseTemplateSetting != null)
                    {
                        // The voucher type from settings is used only while the entity has none. A
                        // mapped "Voucher_Type" column overwrites it later for every row.
                        if (string.IsNullOrWhiteSpace(purchaseEntity.VoucherType))
                        {
                            purchaseEntity.VoucherType = purchaseTemplateSetting.VoucherType;
                        }

                        decimal.TryParse(dr[PurchaseTemplateFieldMappingMap["Taxable_Amount"]].ToString(), out decimal taxableAmount);
                        // TotalAmount collects taxable amounts here and tax amounts further down.
                        // Take two rows of one invoice: taxable 100 with CGST 9 and SGST 9, then
                        // taxable 200 with CGST 18 and SGST 18. The total becomes
                        // 100+9+9+200+18+18 = 354.
                        purchaseEntity.TotalAmount += taxableAmount;

                        var isInSalesLedgerSummary = false;
                        // Purchase ledger lines are merged by ledger name. In the two-row example,
                        // if both rows map to the same ledger, there is one line of 300 rather
                        // than two.
                        foreach (PurchaseLedgerEntity salesLedgerEntity in purchaseEntity.PurchaseLedgerEntities)
                        {
                            if (salesLedgerEntity.PurchaseLedgerName != null && salesLedgerEntity.PurchaseLedgerName.Equals(purchaseTemplateSetting.PurchaseLedger))
                            {
                                isInSalesLedgerSummary = true;
                                salesLedgerEntity.Amount += taxableAmount;
                                break;
                            }
                        }

                        if (!isInSalesLedgerSummary)
                        {
                            purchaseEntity.PurchaseLedgerEntities.Add(
                                new PurchaseLedgerEntity(purchaseTemplateSetting.PurchaseLedger, taxableAmount)
                            );
                        }

                        // In common supplier mode the name typed in the settings grid is used. A
                        // mapped "Supplier_Name" column that exists in the table still overwrites
                        // it later in this row.
                        if (purchaseTemplateSetting.IsCommonSupplier)
                        {
                            purchaseEntity.SupplierName = purchaseTemplateSetting.SupplierName;
                        }
                    };

                    List<TaxEntity> taxEntities = new List<TaxEntity>();

                    // Each GST tuple becomes a TaxEntity, with the ledger name as TaxName and the
                    // row's tax value as TaxAmount.
                    foreach (var gstLedger in gstLedgers)
                    {
                        var rateOfTaxCalculation = gstLedger.gstRate;
                        var amount = gstLedger.gstRateValue;
                        var ledgerName = gstLedger.gstLedger;

                        taxEntities.Add(new TaxEntity
                        {
                            TaxRate = rateOfTaxCalculation,
                            TaxName = ledgerName,
                            TaxAmount = amount
                        });
                    }

                    // Cess is added only when the settings row names a cess ledger and the mapping
                    // has a non-blank "Cess_Value" column. The cess entity gets no TaxRate.
                    if (purchaseTemplateSetting != null && !string.IsNullOrWhiteSpace(purchaseTemplateSetting.CessLedgerName))
                    {
                        if (PurchaseTemplateFieldMappingMap.ContainsKey("Cess_Value") && !string.IsNullOrWhiteSpace(PurchaseTemplateFieldMappingMap["Cess_Value"]))
                        {
                            // An empty or non-numeric cell counts as 0.
                            decimal.TryParse(dr[PurchaseTemplateFieldMappingMap["Cess_Value"]].ToString(), out decimal cessValue);
                            taxEntities.Add(new TaxEntity()
                            {
                                TaxName = purchaseTemplateSetting.CessLedgerName,
                                TaxAmount = cessValue
                            });
                        }

                    }

                    // Taxes are merged by TaxName. If CGST and SGST point to the same ledger,
                    // their amounts add up in one entity. Every amount also goes into TotalAmount.
                    foreach (var taxEntity in taxEntities)
                    {
                        purchaseEntity.TotalAmount += taxEntity.TaxAmount;
                        var isTaxEntityAlreadyExists = false;
                        foreach (var entity in purchaseEntity.TaxEntities)
                        {
                            if (entity.TaxName != null && entity.TaxName.Equals(taxEntity.TaxName))
                            {
                                isTaxEntityAlreadyExists = true;
                                entity.TaxAmount += taxEntity.TaxAmount;
                                break;
                            }
                        }

                        if (!isTaxEntityAlreadyExists)
                        {
                            purchaseEntity.TaxEntities.Add(taxEntity);
                        }
                    }

                    // Copies header fields from the row for every mapping key that names columns
                    // present in the table. Keys not listed in the switch, such as the rate and
                    // value keys, are ignored here.
                    foreach (string key in PurchaseTemplateFieldMappingMap.Keys)
                    {
                        var purchaseTemplateColumnNames = PurchaseTemplateFieldMappingMap[key];
                        if (!string.IsNullOrWhiteSpace(purchaseTemplateColumnNames))
                        {
                            // Split parts are not trimmed, so a name after a comma must match the
                            // table column exactly. For scalar fields the last present column
                            // wins. Narration appends every column's text with no separator,
                            // across all rows of the invoice.
                            var columnNames = purchaseTemplateColumnNames.Split(',');
                            foreach (string columnNameStr in columnNames)
                            {
                                if (!string.IsNullOrWhiteSpace(columnNameStr) && purchaseTemplatedt.Columns.Contains(columnNameStr))
                                {
                                    // Recorded before the conversion, so a failing cell is
                                    // reported with its column name.
                                    columnName = columnNameStr;
                                    switch (key)
                                    {
                                        case "Voucher_Type":
                                            purchaseEntity.VoucherType = dr[columnNameStr].ToString();
                                            break;
                                        case "Invoice_Date":
                                            // A value that cannot be read as a date throws here.
                                            // The catch below then reports it as a
                                            // TemplateDataLoadException for this row and column.
                                            purchaseEntity.InvoiceDate = Convert.ToDateTime(dr[columnNameStr]);
                                            break;
                                        case "Invoice_Number":
                                            purchaseEntity.InvoiceNumber = dr[columnNameStr].ToString();
                                            break;
                                        case "Supplier_Name":
                                            purchaseEntity.SupplierName = dr[columnNameStr].ToString();
                                            break;
                                        case "Supplier_GSTIN":
                                            purchaseEntity.SupplierGstIn = dr[columnNameStr].ToString();
                                            break;
                                        case "Place_of_Supply":
                                            purchaseEntity.PlaceOfSupply = dr[columnNameStr].ToString();
                                            break;
                                        case "Narration":
                                            purchaseEntity.Narration += dr[columnNameStr].ToString();
                                            break;
                                    }
                                }
                            }
                        }
                    }

                    // A merged invoice is already in the list, and its object was updated in
                    // place.
                    if (!isInvoiceAlreadyExists)
                    {
                        purchaseEntities.Add(purchaseEntity);
                    }
                }
            }
            catch (Exception ex)
            {
                // The original exception is only logged. The caller receives a
                // TemplateDataLoadException built from rowCount + 1 and the last column name.
                _logger.Error("Exception while populating purchase entities from purchaseTemplate dt. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw new TemplateDataLoadException(rowCount + 1, columnName);
            }
        }

        /// <summary>
        /// Rebuilt from the data settings on every Load click. It has to run before
        /// SetLocalAndCentralTaxNames and any row parsing, all of which read the map.
        /// </summary>
        private void LoadPurchaseTemplateFieldMappingMap()
        {
            try
            {
                // A later mapping with the same PririRa column name overwrites an earlier one.
                // Keys read with the indexer elsewhere, such as "SGST_Rate", must be present or
                // the lookup throws.
                PurchaseTemplateFieldMappingMap = new Dictionary<string, string>();
                // Each entry maps a PririRaColumnName to the template column text, which can list
                // several columns separated by commas.
                foreach (PurchaseTemplateFieldMapping templateFieldMapping in PurchaseTemplateDataSettings.PurchaseTemplateFieldMappingList)
                {
                    PurchaseTemplateFieldMappingMap[templateFieldMapping.PririRaColumnName] = templateFieldMapping.PurchaseTemplateColumnName;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while loading purchaseTemplate field mapping map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            try
            {
                // Settings are stored before any tax validation, so a later validation failure
                // still leaves them saved. A false result means a duplicate was found and
                // reported, and nothing else runs.
                if (SavePurchaseTemplateSettings())
                {
                    LoadPurchaseTemplateFieldMappingMap();
                    // The validators and the row-parsing helpers read these lists from
                    // PurchaseTemplateDataSettings, not from the form fields. That is why they are
                    // copied here, before those calls.
                    PurchaseTemplateDataSettings.PurchaseTemplateSettingsList = this.PurchaseTemplateSettingsList;
                    PurchaseTemplateDataSettings.PurchaseTemplateGstLedgerSettingsList = this.PurchaseTemplateGstLedgerSettingsList;

                    DataTable purchaseTemplatedt = PurchaseTemplateDataSettings.PurchaseTemplateDataTable;

                    List<string> localTaxNames = new List<string>();
                    List<string> centralTaxNames = new List<string>();
                    List<int> invalidLocalTaxRates = new List<int>();
                    List<int> invalidCentralTaxRates = new List<int>();
                    // The four lists start empty and are filled by SetLocalAndCentralTaxNames.
                    // Only the two name lists go on to ValidatePurchaseTemplateSettings.
                    SetLocalAndCentralTaxNames(purchaseTemplatedt, localTaxNames, centralTaxNames, invalidLocalTaxRates, invalidCentralTaxRates);


                    // && short-circuits, so settings rows are checked only when every tax rate is
                    // known and has its GST ledgers.
                    if (ValidateTaxRates(localTaxNames, centralTaxNames, invalidLocalTaxRates, invalidCentralTaxRates, PurchaseTemplateDataSettings) &&
                        ValidatePurchaseTemplateSettings(localTaxNames, centralTaxNames, PurchaseTemplateDataSettings)
                    )
                    {
                        // With inventory, no entities are built here and the form only closes.
                        // Without it, the grouped entities open in a new PurchaseForm, which gets
                        // the injected helpers and metadata.
                        if (!PurchaseTemplateDataSettings.PurchaseTemplateWithInventory)
                        {
                            List<PurchaseEntity> purchaseEntities = GetPurchaseEntities(PurchaseTemplateDataSettings);
                            PurchaseForm purchaseForm = new PurchaseForm(FileUtility, UiHelper, EntityMetadata, purchaseEntities);
                            purchaseForm.Show();
                        }
                        Close();
                    }
                }


            }
            catch (TemplateDataLoadException ex)
            {
                var exceptionMessage = "Exception while loading the data. Exception: " + ExceptionUtility.GetExceptionDetail(ex) + "";
                _logger.Error(exceptionMessage);
                var combinedMessage = "Exception while loading the data. Exception: " + ex.Message + "";
                ShowErrorMessage(combinedMessage, true);
            }
            catch (Exception ex)
            {
                string message = "Exception while handling next button click event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Show success message
        /// </summary>
        /// <param name="message"></param>
        private void ShowSuccessMessage(string message)
        {
            // Shows an information dialog titled "Success" with a single OK button.
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// To save purchase template settings
        /// </summary>
        private bool SavePurchaseTemplateSettings()
        {
            try
            {
                //read gst ledger settings from grid
                this.PurchaseTemplateGstLedgerSettingsList = ReadPurchaseTemplateGstLedgerSettings();

                // Duplicate tax rates among GST rows are rejected before anything is stored. Blank
                // rates are skipped, so several untagged rows pass this check.
                var taxRateSet = new HashSet<string>();
                foreach (var purchaseTemplateGstLedgerSettings in this.PurchaseTemplateGstLedgerSettingsList)
                {
                    var taxRate = purchaseTemplateGstLedgerSettings.TaxRate;
                    if (!string.IsNullOrWhiteSpace(taxRate))
                    {
                        if (!taxRateSet.Contains(taxRate))
                        {
                            taxRateSet.Add(taxRate);
                        }
                        else
                        {
                            var message = taxRate + ":Tax Rate is duplicate. Kindly correct it.";
                            ShowErrorMessage(message, true);
                            return false;
                        }
                    }
                }


                //read Purchase template setting from grid
                var records = this.dgSettingLayout.View.Records;
                if (records != null)
                {
                    // The bound list is cleared and refilled from the grid's view records in view
                    // order. Each record's data object is reused, so edits made in the grid are
                    // kept.
                    PurchaseTemplateSettingsList.Clear();
                    foreach (var record in records)
                    {
                        var data = record.Data as PurchaseTemplateSettings;
                        // The same form-level flags and ledger names are written into every row.
                        // That is why form load reads them back from the first row alone.
                        data.IsCommonSupplier = rbYesCommonSupplier.Checked;
                        data.IsAccountingWithInventory = PurchaseTemplateDataSettings.PurchaseTemplateWithInventory;
                        data.IsCommonPurchaseLedger = rbCommonPurchaseLedger.Checked;
                        data.IsCommonGstLedger = rbCommonGstLedger.Checked;
                        data.ShippingExpenseLedgerName = cbExpenseLedgerNames.Text != null ? cbExpenseLedgerNames.Text.ToString() : string.Empty;
                        data.CessLedgerName = cbCessLedgerName.Text != null ? cbCessLedgerName.Text.ToString() : string.Empty;
                        // In common mode the combo's selected ledger overwrites each row's own
                        // ledger. In % wise mode the ledger chosen per row stays.
                        if (rbCommonPurchaseLedger.Checked && cbPurchaseLedgerNames.SelectedValue != null)
                        {
                            data.PurchaseLedger = cbPurchaseLedgerNames.SelectedValue.ToString();
                        }

                        PurchaseTemplateSettingsList.Add(data);
                    }

                    // State and tax rate are joined as "State_TaxRate". A second "Within State"
                    // row with the same rate is rejected before saving, and rows with a blank
                    // state or rate are not checked.
                    var settingSet = new HashSet<string>();
                    foreach (var PurchaseTemplateSettings in this.PurchaseTemplateSettingsList)
                    {
                        if (!string.IsNullOrWhiteSpace(PurchaseTemplateSettings.StateName)
                            && !string.IsNullOrWhiteSpace(PurchaseTemplateSettings.TaxRate))
                        {
                            if (!settingSet.Contains(PurchaseTemplateSettings.StateName + "_" + PurchaseTemplateSettings.TaxRate))
                            {
                                settingSet.Add(PurchaseTemplateSettings.StateName + "_" + PurchaseTemplateSettings.TaxRate);
                            }
                            else
                            {
                                var message = PurchaseTemplateSettings.StateName + "-"
                                    + PurchaseTemplateSettings.TaxRate + ":State Name and Tax Rate combination is duplicate. Kindly correct it.";
                                ShowErrorMessage(message, true);
                                return false;
                            }
                        }
                    }
                }

                // In common mode every GST row's TaxRate is blanked. Lookups then rely on the
                // IsCommonGstLedger flag and on taking the first row, as ValidateTaxRates and
                // AddLedgerUsingPurchaseTemplateGstLedgerSetting do.
                if (rbCommonGstLedger.Checked)
                {
                    foreach (var purchaseTemplateGstLedgerSettings in this.PurchaseTemplateGstLedgerSettingsList)
                    {
                        purchaseTemplateGstLedgerSettings.TaxRate = string.Empty;
                    }
                }

                // Stored settings for the company are deleted and then written again in full, with
                // the current Windows user name recorded as the author.
                UIHelper uiHelper = new UIHelper();
                uiHelper.DeletePurchaseTemplateSettings(CompanyId);
                uiHelper.AddPurchaseTemplateSetting(CompanyId, PurchaseTemplateSettingsList, PurchaseTemplateGstLedgerSettingsList, Environment.UserName);
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving purchase template setting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private List<PurchaseTemplateGstLedgerSettings> ReadPurchaseTemplateGstLedgerSettings()
        {
            try
            {
                var gstLedgerSettings = new List<PurchaseTemplateGstLedgerSettings>();
                // Returns a new list holding each view record's data object. The objects are the
                // same ones the grid is bound to, so later changes to them show in the grid.
                var records = this.dgGstLedgerSetting.View.Records;
                if (records != null)
                {
                    for (int i = 0; i < records.Count; i++)
                    {
                        gstLedgerSettings.Add(records[i].Data as PurchaseTemplateGstLedgerSettings);
                    }
                }
                return gstLedgerSettings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving purchase template setting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Wired only to the "Yes" button. Both buttons share a panel, so checking "No" clears
        /// "Yes" and raises this handler as well. That keeps the supplier column in step either
        /// way.
        /// </summary>
        private void rbYesCommonCustomers_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (dgSettingLayout.Columns != null && dgSettingLayout.Columns["SupplierName"] != null)
                {
                    dgSettingLayout.Columns["SupplierName"].Visible = rbYesCommonSupplier.Checked;
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while handling common supplier selection changed event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Wired only to the common ledger button. Selecting the % wise button unchecks it and
        /// still raises this handler, which disables the combo.
        /// </summary>
        private void rbCommonPurchaseLedger_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                cbPurchaseLedgerNames.Enabled = rbCommonPurchaseLedger.Checked;
            }
            catch (Exception ex)
            {
                string message = "Exception while handling common Purchase ledger check changed event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Returns the GST rows stored for CompanyId. PopulateGstLedgerGrid seeds defaults when
        /// this comes back empty.
        /// </summary>
        private List<PurchaseTemplateGstLedgerSettings> GetPurchaseTemplateGstLedgerSettings()
        {
            try
            {
                List<PurchaseTemplateGstLedgerSettings> purchaseTemplateGstLedgerSettings = new List<PurchaseTemplateGstLedgerSettings>();
                IUIHelper uiHelper = new UIHelper();
                return uiHelper.GetPurchaseTemplateGstLedgerSettings(CompanyId);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting purchase template gst ledger settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Both GST radio buttons share a panel, so this handler runs on every mode change, even
        /// though it is wired only to the common button.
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
                        // Switching to common mode first saves the current rows. Only the first is
                        // then shown, and it is the same object as the first saved row, so edits
                        // to it are kept. Switching back rebinds the saved list and shows every
                        // per-rate row again.
                        this.InMemoryPurchaseTemplateGstLedgerSettingsList = ReadPurchaseTemplateGstLedgerSettings();
                        if (this.InMemoryPurchaseTemplateGstLedgerSettingsList.Count > 1)
                        {
                            dgGstLedgerSetting.DataSource = new List<PurchaseTemplateGstLedgerSettings>() { this.InMemoryPurchaseTemplateGstLedgerSettingsList.First() };
                        }
                    }
                    else
                    {
                        dgGstLedgerSetting.DataSource = this.InMemoryPurchaseTemplateGstLedgerSettingsList;
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while handling common Purchase ledger check changed event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        private void btnDeleteGstLedgerSettings_Click(object sender, EventArgs e)
        {
            try
            {
                // The grid allows deleting, so selected rows are taken out of the grid. Nothing is
                // stored until the next Load click.
                dgGstLedgerSetting.DeleteSelectedRecords();
            }
            catch (Exception ex)
            {
                string message = "Exception while deleting gst ledger setting record. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        private void cbPurchaseLedgerNames_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // In % wise mode the combo is disabled, and a value change must not overwrite the
                // ledgers chosen per row.
                if (!rbCommonPurchaseLedger.Checked)
                {
                    return;
                }

                // In common mode, the chosen ledger is pushed into every settings row. The grid is
                // rebound and refreshed so the new values are shown.
                var purchaseLedger = cbPurchaseLedgerNames.SelectedValue.ToString();

                foreach (var data in this.PurchaseTemplateSettingsList)
                {
                    data.PurchaseLedger = purchaseLedger;
                }
                this.dgSettingLayout.DataSource = this.PurchaseTemplateSettingsList;
                this.dgSettingLayout.Refresh();
            }
            catch (Exception ex)
            {
                string message = "Exception while handling Purchase ledger selected index changed. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }
    }
}
