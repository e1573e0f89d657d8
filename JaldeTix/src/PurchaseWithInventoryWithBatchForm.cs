/*
 * Runs a spreadsheet form for entering purchase vouchers with inventory and batch lines, checking
 * them, and sending them to the company's accounting server. On load it sizes the grid, fills
 * lookup lists and dropdowns from the business layer, then opens either the company's saved
 * template or the base template. Verify and Upload both check that the company matches first. Both
 * also work on sheet cells located by header text: the header is read through Rows[1] and data
 * begins at row 3. Upload groups the checked rows by invoice number and sends each group as one
 * request. It then writes every row's status to a timestamped CSV file.
 */
namespace JaldeTix
{
    using BusinessEntity;
    using BusinessEntity.Interface;
    using BusinessLayer;
    using JaldeTix.Helper.Interface;
    using log4net;
    using PreProcessorLoader;
    using PreProcessorLoader.Interface;
    using PreProcessorUploader;
    using PreProcessorUploader.Interface;
    using PreProcessorUploader.Validator.Interface;
    using Syncfusion.Windows.Forms.CellGrid;
    using Syncfusion.Windows.Forms.Spreadsheet;
    using Syncfusion.Windows.Forms.Tools;
    using Syncfusion.XlsIO;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using global::Utility;
    using global::Utility.ExceptionHelper;
    using global::Utility.Interface;

    public partial class PurchaseWithInventoryWithBatchForm : Form
    {
        /// <summary>
        /// Logger named after the declaring type, shared by all instances of the form.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Optional hooks: PreProcessorUploader is only called during upload when it is not null,
        /// and Validator is called for each row during upload.
        /// </summary>
        private IPreProcessorLoader PreProcessorLoader;
        private IPreProcessorUploader PreProcessorUploader;
        private IValidator Validator;
        public bool ApplyInventoryCalculationsRunTime { get; set; }

        /// <summary>
        /// Shared metadata for the session: the constructor stamps its TransactionType and takes
        /// the ledger map from it, and the properties below build the company template path from
        /// its Company Guid.
        /// </summary>
        private IEntityMetadata EntityMetadata;

        private IFileUtility fileUtility;
        private IUIHelper uiHelper;

        /// <summary>
        /// Row count last applied to the grid by SetSheetMaxRowCount; methods that declare a local
        /// maxRowCount read the grid's RowCount instead of this field.
        /// </summary>
        private int maxRowCount;

        private string _appDataFolder, _csvTemplatePath;

        /// <summary>
        /// One-based sheet column numbers found by matching header text, with -1 meaning the header
        /// was not found; for example a header at zero-based position 4 becomes column 5.
        /// </summary>
        private int supplierNameColumnIndex = -1, statusColumnIndex = -1, statusCommentsColumnIndex = -1, purchaseLedgerNameColumnIndex = -1, totalColumnIndex = -1, inventoryAmountColumnIndex = -1, roundOffColumnIndex = -1, invoiceDateColumnIndex = -1, narrationColumnIndex = -1, inventoryNameColumnIndex = -1, inventoryUnitOfMeasurementColumnIndex = -1, inventoryQtyColumnIndex = -1, inventoryRateColumnIndex = -1, mfgDateColumnIndex = -1, expDateColumnIndex = -1, batchNumberColumnIndex = -1, godownNameColumnIndex = -1, purchaseChildVoucherTypeColumnIndex = -1, supplierGstInColumnIndex = -1, placeOfSupplyColumnIndex = -1, voucherTypeColumnIndex = -1, invoiceNumberColumnIndex = -1, currentRowValidationIndex = 1, currentColumnValidationIndex = 1, hsnCodeColumnIndex = -1;
        /// <summary>
        /// Child voucher types of Purchase, loaded once by PopulatePurchaseChildVoucherTypes; their
        /// count decides how SetDefaultVoucherType picks a default.
        /// </summary>
        private List<string> purchaseChildVoucherTypes = new List<string>();
        /// <summary>
        /// First sheet row holding data; the rows above it hold the header, which is read through
        /// Rows[1].
        /// </summary>
        private int actualDataStartRow = 3;
        private Dictionary<string, string> InventoryAliasNameMap = new Dictionary<string, string>();
        /// <summary>
        /// Ledger lists keyed by category name; SetGstInToSupplierNameMap adds the
        /// "PurchasePartyNameLedgers" entry if it is absent.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        private List<StockItem> stockItems = new List<StockItem>();
        private List<string> units = new List<string>();
        /// <summary>
        /// Table of sheet rows that btnUpload_Click walks, groups by Invoice_Number, and finally
        /// exports with each row's Status and StatusComments.
        /// </summary>
        private DataTable ResultDataTable = new DataTable();
        List<CompanyMaster> companies = new List<CompanyMaster>();
        private bool doRunTimeChecks, copyPasteEventTriggered, cellValueChangedEventTriggered;
        private List<string> invalidPurchasePartyNameLedgers = new List<string>();
        private List<string> invalidPurchaseLedgers = new List<string>();
        private List<string> invalidTaxLedgers = new List<string>();
        private List<string> invalidInputTaxLedgers = new List<string>();
        private List<StockItem> invalidInventoryItems = new List<StockItem>();
        private List<string> invalidInventoryUnits = new List<string>();
        private List<string> invalidInputExpenseLedgers = new List<string>();
        private List<string> invalidInputRoundingOffLedgers = new List<string>();
        private Dictionary<string, List<string>> inputLedgers = new Dictionary<string, List<string>>();
        /// <summary>
        /// Built together by SetGstInToSupplierNameMap: the first is keyed by ledger name and the
        /// second by party GSTIN, and both point to the same Ledger object.
        /// </summary>
        private Dictionary<string, Ledger> SupplierNameToGSTINMap = new Dictionary<string, Ledger>();
        private Dictionary<string, Ledger> GSTINToSupplierMap = new Dictionary<string, Ledger>();
        private Dictionary<string, string> SupplierAliasNameMap = new Dictionary<string, string>();
        /// <summary>
        /// Entities passed in by the second constructor; when the list is non-empty it raises the
        /// grid row count, and it also stops the upload from saving the template file.
        /// </summary>
        private List<PurchaseWithInventoryWithBatchEntity> PurchaseWithInventoryWithBatchEntities = new List<PurchaseWithInventoryWithBatchEntity>();
        private List<Godown> Godowns = new List<Godown>();
        private IStringUtility stringUtility;
        private INumberUtility numberUtility;

        private System.ComponentModel.IContainer components = null;
        private Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet purchaseWithInventoryWithBatchSpreadSheet;
        private Syncfusion.WinForms.Controls.SfButton btnVerify;
        private Syncfusion.WinForms.Controls.SfButton btnUpload;
        private System.Windows.Forms.Label lblTotalRecord;
        private System.Windows.Forms.Label lblTotalAmount;
        private Syncfusion.Windows.Forms.Tools.toolstripitem toolstripRecentItem;
        private Syncfusion.Windows.Forms.Tools.toolstripitem toolstripBaseItem;
        private Syncfusion.Windows.Forms.Tools.ToggleButton toggleResetButton;
        private Syncfusion.Windows.Forms.Tools.SplitButton splitRoundOffButton;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiRoundUp;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiRoundDown;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiRoundOff;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiNoRounding;
        private Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetRibbon purchaseWithInventoryWithBatchSpreadsheetRibbon;
        private Syncfusion.Windows.Forms.Tools.ProgressBarAdv progressBar;
        private Syncfusion.Windows.Forms.Tools.CheckBoxAdv cbRunTimeChecks;
        private Syncfusion.Windows.Forms.Tools.SplitButton splitGenericActoions;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiLoadFailedEntries;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiRefreshLedgers;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetSupplierDetailFromGSTIN;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetSupplierNameFromAlias;
        private Syncfusion.WinForms.Controls.SfButton btnShowValidationErrors;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetInventoryNameFromAliasName;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetPlaceOfSupplyFromGSTIN;

        public PurchaseWithInventoryWithBatchForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            // Designer controls must exist before anything else is set, because
            // CsvTemplateFilePath and the load handler read them.
            InitializeComponent();
            this.fileUtility = fileUtility;
            this.uiHelper = uiHelper;
            EntityMetadata = entityMetadata;
            // Upload only accepts rows whose TransactionType column holds this exact text.
            EntityMetadata.TransactionType = "PURCHASE WITH INVENTORY";
            ledgersMap = EntityMetadata.Ledgers;
            stringUtility = new StringUtility();
            numberUtility = new NumberUtility();
        }

        /// <summary>
        /// Chains to the first constructor so that controls, utilities and metadata are ready
        /// before the preloaded entities are stored.
        /// </summary>
        public PurchaseWithInventoryWithBatchForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, List<PurchaseWithInventoryWithBatchEntity> purchaseWithInventoryWithBatchEntities) : this(fileUtility, uiHelper, entityMetadata)
        {
            PurchaseWithInventoryWithBatchEntities = purchaseWithInventoryWithBatchEntities;
        }

        #region Properties

        /// <summary>
        /// Lazily builds and caches the app's folder under the user's roaming application data;
        /// later reads reuse the cached value.
        /// </summary>
        private string AppDataFolder
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_appDataFolder))
                {
                    _appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    _appDataFolder = System.IO.Path.Combine(_appDataFolder, "PririRaApp");
                }
                return _appDataFolder;
            }
        }

        private string BaseCsvTemplateFilePath
        {
            get
            {
                return System.IO.Path.Combine(AppDataFolder, "Data\\Spreadsheet\\PurchaseWithInventoryWithBatchSheet.xlsx");
            }
        }

        /// <summary>
        /// Chooses which workbook to open: while the reset toggle is Active it uses the company
        /// template if that file exists, otherwise the base template; in every other state it uses
        /// the base template.
        /// </summary>
        private string CsvTemplateFilePath
        {
            get
            {
                if (toggleResetButton.ToggleState == ToggleButtonState.Active)
                {
                    if(!string.IsNullOrWhiteSpace(CompanyTemplateFilePath) && fileUtility.IsFileExists(CompanyTemplateFilePath))
                    {
                        _csvTemplatePath = CompanyTemplateFilePath;
                    }
                    else
                    {
                        _csvTemplatePath = BaseCsvTemplateFilePath;
                    }                    
                }
                else
                {
                    _csvTemplatePath = BaseCsvTemplateFilePath;
                }
                return _csvTemplatePath;
            }
        }

        /// <summary>
        /// Each guard logs a warning and returns an empty string, so callers get no path rather
        /// than an exception when metadata or company is absent.
        /// </summary>
        private string CompanyTemplateFolderPath
        {
            get
            {
                if (EntityMetadata == null)
                {
                    _logger.Warn("Entity metadata is null while finding company template folder path.");
                    return string.Empty;
                }
                if (EntityMetadata.Company == null)
                {
                    _logger.Warn("Entity metadata's Company is null while finding company template folder path.");
                    return string.Empty;
                }
                if(string.IsNullOrWhiteSpace(EntityMetadata.Company.Guid.ToString()))
                {
                    _logger.Warn("Company name is null, empty or whitespace while finding company template folder path.");
                    return string.Empty;
                }
                // Company templates are kept per company Guid, under
                // AppData\PririRaApp\Template\Tally\<guid>.
                return System.IO.Path.Combine(AppDataFolder, "Template", "Tally", EntityMetadata.Company.Guid.ToString());
            }
        }

        /// <summary>
        /// Repeats the same guards before combining, so a missing company yields an empty string;
        /// CsvTemplateFilePath then treats that as no company template.
        /// </summary>
        private string CompanyTemplateFilePath
        {
            get
            {
                if (EntityMetadata == null)
                {
                    _logger.Warn("Entity metadata is null while finding company template folder path.");
                    return string.Empty;
                }
                if (EntityMetadata.Company == null)
                {
                    _logger.Warn("Entity metadata's Company is null while finding company template folder path.");
                    return string.Empty;
                }
                if (string.IsNullOrWhiteSpace(EntityMetadata.Company.Guid.ToString()))
                {
                    _logger.Warn("Company name is null, empty or whitespace while finding company template folder path.");
                    return string.Empty;
                }
                return System.IO.Path.Combine(CompanyTemplateFolderPath, "PurchaseWithInventoryWithBatch.xlsx");
            }
        }

        #endregion Properties

        #region Voucher Set Default Methods

        /// <summary>
        /// Fills blank Voucher_Type cells on data rows. When exactly one purchase child type
        /// exists, that type is used. When there are several, only an entry equal to "Purchase" is
        /// used, and if there is none the method logs and returns. When the list is empty it does
        /// nothing. Non-blank cells are left alone.
        /// </summary>
        private void SetDefaultVoucherType()
        {
            try
            {
                if (purchaseChildVoucherTypes != null && purchaseChildVoucherTypes.Count() == 1)
                {
                    var purchaseChildVoucherType = purchaseChildVoucherTypes[0];
                    int maxRowCount = this.purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                    if (maxRowCount > 0)
                    {
                        // Counts columns from the first row of the used range; this count bounds
                        // both the header scan and the blank-row test.
                        var noOfUsedColumns = this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                        for (int j = 0; j < noOfUsedColumns; j++)
                        {
                            if ("Voucher_Type".Equals(this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                            {
                                // Converts the zero-based header position to the one-based column
                                // number used by Range[row, column].
                                purchaseChildVoucherTypeColumnIndex = j + 1;
                                break;
                            }
                        }

                        // The upper bound of maxRowCount + 1 makes the last grid row inclusive;
                        // the loop stops at the first row that is fully blank, so data after a gap
                        // is not touched.
                        for (int i = actualDataStartRow; i < maxRowCount + 1; i++)
                        {
                            if (this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, 1, i, noOfUsedColumns].IsBlank)
                            {
                                break;
                            }

                            // The column index is a field kept from earlier runs, so the -1 check
                            // only skips filling when no Voucher_Type header has ever been found.
                            if (purchaseChildVoucherTypeColumnIndex != -1 && string.IsNullOrWhiteSpace(this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, purchaseChildVoucherTypeColumnIndex].Value))
                            {
                                this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, purchaseChildVoucherTypeColumnIndex].Value = purchaseChildVoucherType.ToString();
                                // Invalidating the cell makes the grid repaint the value that was
                                // just written.
                                this.purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(i, purchaseChildVoucherTypeColumnIndex);
                            }
                        }
                    }
                }
                else if (purchaseChildVoucherTypes != null && purchaseChildVoucherTypes.Count() > 1)
                {
                    // The match is exact and case-sensitive, so "purchase" or "Purchase " will not
                    // be chosen.
                    var purchaseChildVoucherType = purchaseChildVoucherTypes.FirstOrDefault(s => s.Equals("Purchase"));

                    if (string.IsNullOrWhiteSpace(purchaseChildVoucherType))
                    {
                        _logger.Info("purchaseChildVoucherType is null, empty or whitespace. Not able to set Purchase as Voucher Type.");
                        return;
                    }

                    int maxRowCount = this.purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                    if (maxRowCount > 0)
                    {
                        var noOfUsedColumns = this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                        for (int j = 0; j < noOfUsedColumns; j++)
                        {
                            if ("Voucher_Type".Equals(this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                            {
                                purchaseChildVoucherTypeColumnIndex = j + 1;
                                break;
                            }
                        }

                        for (int i = actualDataStartRow; i < maxRowCount + 1; i++)
                        {
                            if (this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, 1, i, noOfUsedColumns].IsBlank)
                            {
                                break;
                            }

                            if (purchaseChildVoucherTypeColumnIndex != -1 && string.IsNullOrWhiteSpace(this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, purchaseChildVoucherTypeColumnIndex].Value))
                            {
                                this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, purchaseChildVoucherTypeColumnIndex].Value = purchaseChildVoucherType.ToString();
                                this.purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(i, purchaseChildVoucherTypeColumnIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting default voucher type. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Loads the child voucher types only while the list is null or empty, so repeated calls
        /// make at most one successful business-layer query.
        /// </summary>
        private void PopulatePurchaseChildVoucherTypes()
        {
            try
            {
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

        #endregion Voucher Set Default Methods


        #region MaxRowCount Methods

        /// <summary>
        /// Returns the largest of three counts: the spreadsheet's default row count, the number of
        /// preloaded entities plus 10 (only when that number exceeds the default), and the used
        /// rows of the first worksheet. For example, with a default of 100 and 150 entities the
        /// result is 160, and with 50 entities it stays 100.
        /// </summary>
        private int GetMaxRowCount()
        {
            try
            {
                int maxRowCount = this.purchaseWithInventoryWithBatchSpreadSheet.DefaultRowCount;
                if (PurchaseWithInventoryWithBatchEntities != null
                    && PurchaseWithInventoryWithBatchEntities.Any()
                    && PurchaseWithInventoryWithBatchEntities.Count() > this.purchaseWithInventoryWithBatchSpreadSheet.DefaultRowCount)
                {
                    maxRowCount = Math.Max(maxRowCount, PurchaseWithInventoryWithBatchEntities.Count() + 10);
                }
                maxRowCount = Math.Max(maxRowCount, this.purchaseWithInventoryWithBatchSpreadSheet.Workbook.Worksheets[0].UsedRange.Rows.Count());

                return maxRowCount;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting max row count. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Applies GetMaxRowCount to the first worksheet's grid and to the active grid, and stores
        /// it in the maxRowCount field. It does nothing when the workbook has no worksheets.
        /// </summary>
        private void SetSheetMaxRowCount()
        {
            try
            {
                if (this.purchaseWithInventoryWithBatchSpreadSheet.Workbook != null && this.purchaseWithInventoryWithBatchSpreadSheet.Workbook.Worksheets != null && this.purchaseWithInventoryWithBatchSpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    IWorksheet worksheet = this.purchaseWithInventoryWithBatchSpreadSheet.Workbook.Worksheets[0];
                    maxRowCount = GetMaxRowCount();
                    this.purchaseWithInventoryWithBatchSpreadSheet.GridCollection[((ITabSheet)worksheet).Name].RowCount = (maxRowCount);
                    this.purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount = (maxRowCount);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting sheet max row count. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        #endregion MaxRowCount Methods

        #region Spreadsheet Load Methods

        /// <summary>
        /// Load sequence: size the grid, turn on filtering, comments, undo history and sheet
        /// calculations, and switch run-time checks off. Then the lookup lists are loaded before
        /// the dropdowns that use them: ledgers before the GSTIN maps, voucher types before their
        /// dropdown, and stock items before the inventory dropdowns. The template workbook is
        /// opened last.
        /// </summary>
        private void PurchaseWithInventoryForm_Load(object sender, EventArgs e)
        {
            if (EntityMetadata != null && !string.IsNullOrWhiteSpace(EntityMetadata.CompanyName))
            {
                this.Text = EntityMetadata.CompanyName + " - PurchaseWithInventory - ODBC Port: " + EntityMetadata.TallyServerPort;
            }
            SetSheetMaxRowCount();

            purchaseWithInventoryWithBatchSpreadSheet.AllowFiltering = true;

            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.AutofitRows();

            this.purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.ShowComment = true;

            purchaseWithInventoryWithBatchSpreadSheet.HistoryManager.Enabled = true;

            cbRunTimeChecks.Checked = false;
            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.EnableSheetCalculations();
            ClearTemplateFile();
            PopulateRequiredLedgers();
            SetGstInToSupplierNameMap();
            PopulatePurchaseChildVoucherTypes();
            SetPurchaseChildVoucherNameDropdownValues();
            PopulateStockItems();
            GetCompanyList();
            SetSupplierNameDropdownValues();
            SetGodownNameDropdownValues();
            SetPurchaseLedgerNameDropdownValues();
            SetInventoryNameDropdownValues();
            SetInventoryUnitDropdownValues();
            SetTaxDropdownValues();
            SetExpenseDropdownValues();
            SetRoundingOffDropdownValues();
            // CsvTemplateFilePath reads the reset toggle at this moment, so its state when the
            // form loads decides between the company template and the base template.
            purchaseWithInventoryWithBatchSpreadSheet.Open(this.CsvTemplateFilePath);
            ResetProgressBar();
        }        

        #endregion Spreadsheet Load Methods

        #region Inventory Unit If Missing Methods

        /// <summary>
        /// Fills a blank Inventory_UOM cell with the BaseUnits of the first stock item whose Name
        /// equals the trimmed Inventory_Name. The comparison is case-sensitive. Rows with no
        /// matching item, or that already have a unit, are left unchanged. The method does nothing
        /// when either header is missing or the sheet has no used rows.
        /// </summary>
        private void SetInventoryUnitIfMissing()
        {
            try
            {
                if (this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                var noOfUsedColumns = this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                int inventoryName = -1, inventoryUnit = -1;

                for (int j = 0; j < noOfUsedColumns; j++)
                {
                    if ("Inventory_Name".Equals(this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        // Unlike the voucher type scan this loop does not break, so if a header
                        // repeats, the later column wins.
                        inventoryName = j + 1;
                    }
                    else if ("Inventory_UOM".Equals(this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        inventoryUnit = j + 1;
                    }
                }

                if (inventoryName != -1 && inventoryUnit != -1)
                {
                    int maxRowCount = this.purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                    for (int row = actualDataStartRow; row < maxRowCount + 1; row++)
                    {
                        if (this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, 1, row, noOfUsedColumns].IsBlank)
                        {
                            break;
                        }

                        var inventoryNameValue = this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, inventoryName].DisplayText;
                        var inventoryUnitValue = this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, inventoryUnit].DisplayText;

                        if (!string.IsNullOrWhiteSpace(inventoryNameValue) && string.IsNullOrWhiteSpace(inventoryUnitValue))
                        {
                            foreach (var stockItem in stockItems)
                            {
                                if(stockItem != null && inventoryNameValue.Trim().Equals(stockItem.Name))
                                {
                                    this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, inventoryUnit].Value = stockItem.BaseUnits.Trim();
                                    this.purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(row, inventoryUnit);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting inventory unit is missing. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        #endregion

        #region Verify and Upload Methods

        /// <summary>
        /// Verify first checks the company match, then fills default voucher types and missing
        /// units, so validation sees the filled-in cells. A duplicate header is reported by its
        /// column name; any other error is logged and shown.
        /// </summary>
        private void btnVerify_Click(object sender, EventArgs e)
        {
            try
            {
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }
                SetDefaultVoucherType();
                SetInventoryUnitIfMissing();
                PopulateResultDataTableAndValidateData(true);
            }
            catch (DuplicateColumnException duplicateColumnException)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(duplicateColumnException));
                ShowErrorMessage("Purchase With Inventory sheet has duplicate header: " + duplicateColumnException.ColumnName, true);
            }
            catch (Exception exception)
            {
                var error = "Exception while verifying the input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(error);
                ShowErrorMessage(error, false);
            }
        }

        /// <summary>
        /// Wraps the helper's company comparison; errors are logged and rethrown for the click
        /// handlers to report.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return uiHelper.IsTallyAndPririRaCompanyMatch(EntityMetadata);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Upload sequence: check the company match, save the input sheet for the company, and stop
        /// if PopulateResultDataTableAndValidateData returns false or leaves no rows. Then validate
        /// and group rows by invoice, send each clean invoice, mark the rest as failed, export
        /// every row to a timestamped CSV, and offer to open that file.
        /// </summary>
        private void btnUpload_Click(object sender, EventArgs e)
        {
            try
            {
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }
                SaveInputSheetForCompany();

                if (!PopulateResultDataTableAndValidateData(false))
                {
                    return;
                }
                if (ResultDataTable.Rows.Count == 0)
                {
                    ShowErrorMessage("No data found to upload. Kindly enter valid data.", true);
                    return;
                }

                ShowProgressBar("Upload", ResultDataTable.Rows.Count, false);

                // The template is saved only when the form was not opened with preloaded entities.
                if (PurchaseWithInventoryWithBatchEntities == null || PurchaseWithInventoryWithBatchEntities.Any() == false)
                {
                    SaveTemplateFile();
                }
                string OutputPath = System.IO.Path.Combine(AppDataFolder, "Output");

                // File name is the current local time formatted as day, month, year, then hour,
                // minute, second, so two uploads within the same second produce the same name.
                var defaultOutputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";

                OutputPath = System.IO.Path.Combine(OutputPath, defaultOutputFileName);

                Dictionary<string, List<DataRow>> accountingVoucherItems = new Dictionary<string, List<DataRow>>();

                // Invoice numbers with at least one row whose Status is not "NotStarted" after
                // validation; every row of such an invoice is kept from being sent.
                List<string> failedVoucherNumbers = new List<string>();
                int rowIndex = 1;
                foreach (DataRow row in ResultDataTable.Rows)
                {
                    _logger.Info($"*****************START PROCESSING ROW #{rowIndex}***********************");
                    Validator.Validate(row, EntityMetadata);
                    // A row that fails here is not added to its invoice group. For example, if
                    // invoice A has rows 1 and 2 and row 2 fails, then A is marked failed, row 2
                    // keeps the status set by the validator, and row 1 is later marked failed with
                    // the shared message.
                    if (!"NotStarted".Equals(row["Status"].ToString()))
                    {
                        _logger.Info($"*****************ROW #{rowIndex} IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************");
                        failedVoucherNumbers.Add(row["Invoice_Number"].ToString());
                        continue;
                    }
                    if (this.PreProcessorUploader != null)
                    {
                        _logger.Info($"Start Preprocessing the row.");
                        // Preprocessing runs only on rows that passed validation, and before the
                        // row is grouped, so the request built later uses the processed values.
                        this.PreProcessorUploader.Process(row);
                        _logger.Info($"Successfull preprocessed the row.");
                    }

                    var voucherNumber = row["Invoice_Number"].ToString();
                    if (!accountingVoucherItems.ContainsKey(voucherNumber))
                    {
                        accountingVoucherItems[voucherNumber] = new List<DataRow>();
                    }
                    accountingVoucherItems[voucherNumber].Add(row);
                    rowIndex++;
                }

                // Each invoice group becomes one request. The progress bar advances by the group's
                // row count whether the group was sent or failed, so it reaches the total set by
                // ShowProgressBar.
                foreach (var voucherNumber in accountingVoucherItems.Keys)
                {
                    if (!failedVoucherNumbers.Contains(voucherNumber.ToString()))
                    {
                        List<DataRow> rows = accountingVoucherItems[voucherNumber];
                        Upload(rows);
                        IncrementProgressBarValue(rows.Count);
                    }
                    else
                    {
                        List<DataRow> rows = accountingVoucherItems[voucherNumber];
                        if (rows != null)
                        {
                            foreach (DataRow selectedRow in rows)
                            {
                                selectedRow["StatusComments"] = "There is another invoice in inputs has validation issues.";
                                selectedRow["Status"] = "Failed";
                            }
                        }
                        IncrementProgressBarValue(rows.Count);
                    }
                }

                int failedCount, successCount;
                // Counts the failed and successful rows for the status display before the progress
                // bar is reset and the table is exported.
                PopulateUploadStatusDetails(out failedCount, out successCount);

                ResetProgressBar();

                uiHelper.Export(OutputPath, ResultDataTable);

                if (System.Windows.Forms.MessageBox.Show("Upload Completed!.\nResult CSV is also generated at " + OutputPath + ". Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    // Opens the CSV with the shell's default handler for that file type.
                    System.Diagnostics.Process.Start(OutputPath);
                }
            }
            catch (DuplicateColumnException duplicateColumnException)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(duplicateColumnException));
                ShowErrorMessage("Purchase With Inventory sheet has duplicate header: " + duplicateColumnException.ColumnName, true);
            }
            catch (Exception exception)
            {
                var error = "Exception while uploading the file. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(error);
                ShowErrorMessage(error, false);
            }
        }

        /// <summary>
        /// Rebuilds both GSTIN maps from scratch. It first fetches the party ledgers if the map has
        /// no entry for them. Ledgers with a blank name or blank GSTIN are skipped. When two
        /// ledgers share a name or a GSTIN, the later one replaces the earlier entry.
        /// </summary>
        private void SetGstInToSupplierNameMap()
        {
            try
            {
                SupplierNameToGSTINMap.Clear();
                GSTINToSupplierMap.Clear();

                ILedgerBL ledgerBL = new LedgerBL();

                if (!ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    ledgersMap["PurchasePartyNameLedgers"] = ledgerBL.GetPurchaseLedgerForPartyName();
                }

                if (ledgersMap != null && ledgersMap.ContainsKey("PurchasePartyNameLedgers") && ledgersMap["PurchasePartyNameLedgers"] != null)
                {
                    foreach(var ledger in ledgersMap["PurchasePartyNameLedgers"])
                    {
                        if (!string.IsNullOrWhiteSpace(ledger.PartyGSTIN) && !string.IsNullOrWhiteSpace(ledger.Name))
                        {
                            SupplierNameToGSTINMap[ledger.Name] = ledger;
                            GSTINToSupplierMap[ledger.PartyGSTIN] = ledger;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception whlie setting Supplier Name to GSTIN Map. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Sends one invoice's rows as a single request. The first row's TransactionType must be
        /// exactly "PURCHASE WITH INVENTORY", and an empty request string sends nothing. Any error
        /// marks every row of the group Failed with the error text and is not rethrown, so the
        /// remaining invoices are still processed.
        /// </summary>
        private void Upload(List<DataRow> rows)
        {
            try
            {
                if (rows == null || rows.Count == 0)
                {
                    throw new Exception("rows are null or there are no row in collection.");
                }
                // Only the first row's type is read; the other rows in the group are assumed to
                // share it because they share an invoice number.
                var transactionType = rows[0]["TransactionType"].ToString();
                if (string.IsNullOrWhiteSpace(transactionType))
                {
                    throw new Exception("Invalid Transaction Type. It is null, empty or whitespace.");
                }
                string requestString = string.Empty;
                if (transactionType == "PURCHASE WITH INVENTORY")
                {
                    requestString = GetPurchaseWithInventoryRequest(rows);
                }
                else
                {
                    throw new Exception("Invalid Transaction Type.");
                }

                if (!string.IsNullOrWhiteSpace(requestString))
                {
                    // The helper receives the rows together with the request, which lets it record
                    // the outcome on those rows.
                    uiHelper.SendRequest(rows, requestString);
                }
            }
            catch (Exception exception)
            {
                var error = "Exception while uploading the data into tally. Exception: " + ExceptionUtility.GetExceptionDetail(exception);

                foreach (var selectedRow in rows)
                {
                    selectedRow["StatusComments"] = error;
                    selectedRow["Status"] = "Failed";
                }
                _logger.Error(error);
            }
        }

        #endregion Verify and Upload Methods

    }
}
