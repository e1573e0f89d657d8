/*
 * Drives a spreadsheet form where purchase invoices with stock lines are entered, checked and
 * posted to the accounting server. On load it fills lookup lists such as ledgers, stock items,
 * voucher types and the supplier/GSTIN maps, sets the sheet's row count and opens either the base
 * template or a company template. Verify and Upload share one path: check the company match,
 * prepare or save the sheet, then build and validate ResultDataTable. Upload then groups valid
 * rows by invoice number, sends one request per group, writes each row's status back and exports
 * the table to a CSV file. Header-driven column indexes and the lookup collections are form state
 * shared across these steps.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessLayer;
using JaldeTix.Helper.Interface;
using PreProcessorLoader.Interface;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator.Interface;
using Syncfusion.Windows.Forms.Spreadsheet;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.Interface;

namespace JaldeTix
{
    public partial class PurchaseWithInventoryForm : Form
    {
        private IPreProcessorLoader PreProcessorLoader;
        private IPreProcessorUploader PreProcessorUploader;
        private IValidator Validator;
        private IEntityMetadata EntityMetadata;
        private IFileUtility fileUtility;
        private IUIHelper uiHelper;
        private int maxRowCount = 0;
        private string _appDataFolder;
        private string _csvTemplatePath;
        private bool doRunTimeChecks = false;
        private bool copyPasteEventTriggered = false;
        private bool cellValueChangedEventTriggered = false;
        private IStringUtility stringUtility;
        private INumberUtility numberUtility;
        private System.ComponentModel.IContainer components;
        private Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet purchaseWithInventorySpreadSheet;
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
        private Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetRibbon purchaseWithInventorySpreadsheetRibbon;
        private Syncfusion.Windows.Forms.Tools.ProgressBarAdv progressBar;
        private Syncfusion.Windows.Forms.Tools.CheckBoxAdv cbRunTimeChecks;
        private Syncfusion.Windows.Forms.Tools.SplitButton splitGenericActoions;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiLoadFailedEntries;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiRefreshLedgers;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetSupplierDetailFromGSTIN;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetSupplierNameFromAlias;
        private Syncfusion.WinForms.Controls.SfButton btnShowValidationErrors;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetInventoryNameFromAlias;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetPlaceOfSupplyFromGSTIN;

        public bool ApplyInventoryCalculationsRunTime { get; set; }

        #region index
        /// <summary>
        /// Column index fields use -1 for "header not found"; once found they hold the 1-based
        /// sheet column, which is the 0-based header position plus one.
        /// </summary>
        private int supplierNameColumnIndex = -1;
        private int statusColumnIndex = -1;
        private int statusCommentsColumnIndex = -1;
        private int purchaseLedgerNameColumnIndex = -1;
        private int totalColumnIndex = -1;
        private int inventoryAmountColumnIndex = -1;
        private int roundOffColumnIndex = -1;
        private int invoiceDateColumnIndex = -1;
        private int narrationColumnIndex = -1;
        private int inventoryNameColumnIndex = -1;
        private int inventoryUnitOfMeasurementColumnIndex = -1;
        private int inventoryQtyColumnIndex = -1;
        private int inventoryRateColumnIndex = -1;
        private int discountColumnIndex = -1;
        private int purchaseChildVoucherTypeColumnIndex = -1;
        private int supplierGstInColumnIndex = -1;
        private int placeOfSupplyColumnIndex = -1;
        private int voucherTypeColumnIndex = -1;
        private int invoiceNumberColumnIndex = -1;
        private int currentRowValidationIndex = 1;
        private int currentColumnValidationIndex = 1;
        private int hsnCodeColumnIndex = -1;
        #endregion index
        /// <summary>
        /// Child voucher type names, filled once by PopulatePurchaseChildVoucherTypes and read by
        /// SetDefaultVoucherType to choose a default.
        /// </summary>
        private List<string> purchaseChildVoucherTypes = new List<string>();

        /// <summary>
        /// Sheet row where data rows begin; row 1 holds the headers, and every row loop here starts
        /// at this row.
        /// </summary>
        private int actualDataStartRow = 3;

        /// <summary>
        /// Ledger lists keyed by category name, such as "PurchasePartyNameLedgers". The constructor
        /// replaces this initial empty dictionary with the metadata's Ledgers.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        List<StockItem> stockItems = new List<StockItem>();
        List<string> units = new List<string>();
        private DataTable ResultDataTable = new DataTable();
        List<CompanyMaster> companies = new List<CompanyMaster>();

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
        /// Lookup maps built by SetGstInToSupplierNameMap, keyed by supplier name and by GSTIN;
        /// both hold the same Ledger objects.
        /// </summary>
        private Dictionary<string, Ledger> SupplierNameToGSTINMap = new Dictionary<string, Ledger>();
        private Dictionary<string, Ledger> GSTINToSupplierMap = new Dictionary<string, Ledger>();
        private Dictionary<string, string> SupplierAliasNameMap = new Dictionary<string, string>();
        private Dictionary<string, string> InventoryAliasNameMap = new Dictionary<string, string>();
        /// <summary>
        /// Entities passed in through the second constructor. When non-empty, they raise the sheet
        /// row count and stop Upload from saving the template file.
        /// </summary>
        private List<PurchaseWithInventoryEntity> PurchaseWithInventoryEntities = new List<PurchaseWithInventoryEntity>();
        private static readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Builds the form from injected file, UI and metadata helpers and tags the metadata with
        /// the transaction type that Upload later requires on every row.
        /// </summary>
        public PurchaseWithInventoryForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            InitializeComponent();
            this.fileUtility = fileUtility;
            this.uiHelper = uiHelper;
            this.EntityMetadata = entityMetadata;
            // This literal must equal the value Upload compares against each row's TransactionType
            // column. Any other value makes Upload fail the whole invoice group.
            EntityMetadata.TransactionType = "PURCHASE WITH INVENTORY";
            this.ledgersMap = EntityMetadata.Ledgers;
            this.stringUtility = new StringUtility();
            this.numberUtility = new NumberUtility();
        }

        /// <summary>
        /// Chains to the main constructor first, so the metadata and helpers are set before the
        /// preloaded entities are stored.
        /// </summary>
        public PurchaseWithInventoryForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, List<PurchaseWithInventoryEntity> purchaseWithInventoryEntities) : this(fileUtility, uiHelper, entityMetadata)
        {
            PurchaseWithInventoryEntities = purchaseWithInventoryEntities;
        }

        /// <summary>
        /// Lazily resolves and caches the application's folder under the user's roaming application
        /// data. Later calls return the cached value, so the path is computed once per form.
        /// </summary>
        private string AppDataFolder
        {
            get
            {
                // A null or blank cache means the path has not been computed yet.
                if (string.IsNullOrWhiteSpace(_appDataFolder))
                {
                    _appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    _appDataFolder = System.IO.Path.Combine(_appDataFolder, "PririRaApp");
                    return _appDataFolder;
                }
                else
                    return _appDataFolder;
            }
        }

        /// <summary>
        /// Fixed location of the shipped base template, relative to the application folder.
        /// </summary>
        private string BaseCsvTemplateFilePath
        {
            get
            {
                return System.IO.Path.Combine(AppDataFolder, @"Data\Spreadsheet\PurchaseWithInventorySheet.xlsx");
            }
        }

        /// <summary>
        /// Picks the workbook to open. With the reset toggle active, the company template is used
        /// if its path is non-empty and the file exists. Otherwise, and always when the toggle is
        /// inactive, the base template is used.
        /// </summary>
        private string CsvTemplateFilePath
        {
            get
            {
                // The toggle is read every time this property is read, so the result follows the
                // toggle's current state.
                if (toggleResetButton.ToggleState.Equals(Syncfusion.Windows.Forms.Tools.ToggleButtonState.Active))
                {
                    if (!string.IsNullOrWhiteSpace(CompanyTemplateFilePath) && fileUtility.IsFileExists(CompanyTemplateFilePath))
                    {
                        //Company Template Path
                        _csvTemplatePath = CompanyTemplateFilePath;
                    }
                    else
                    {
                        _csvTemplatePath = BaseCsvTemplateFilePath;
                    }
                }
                else
                {
                    //Base Template
                    _csvTemplatePath = BaseCsvTemplateFilePath;
                }

                return _csvTemplatePath;

            }
        }

        /// <summary>
        /// Per-company template folder, named after the company's Guid under the template folder.
        /// It returns an empty string when the metadata or company is missing.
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

                if (string.IsNullOrWhiteSpace(EntityMetadata.Company.Guid.ToString()))
                {
                    _logger.Warn("Company name is null, empty or whitespace while finding company template folder path.");
                    return string.Empty;
                }

                // For example, a company Guid g gives the folder AppData folder\Template\Tally\g.
                return System.IO.Path.Combine(AppDataFolder, @"Template\Tally", $@"{EntityMetadata.Company.Guid.ToString()}");

            }
        }

        /// <summary>
        /// Full path of the company's saved template, repeating the same guards as the folder
        /// property. An empty result makes CsvTemplateFilePath fall back to the base template.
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


                return System.IO.Path.Combine(CompanyTemplateFolderPath, @"PurchaseWithInventory.xlsx");

            }
        }

        /// <summary>
        /// Fills blank Voucher_Type cells in the data rows. When exactly one child voucher type
        /// exists, that one is used. When several exist, only an exact "Purchase" entry is used.
        /// With none, or with several but no "Purchase", no cell changes.
        /// </summary>
        private void SetDefaultVoucherType()
        {
            try
            {
                // Single-type case: with only one type available, it becomes the default without
                // any name matching.
                if (purchaseChildVoucherTypes != null && purchaseChildVoucherTypes.Count() == 1)
                {
                    var purchaseChildVoucherType = purchaseChildVoucherTypes[0];
                    var rowCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                    if (rowCount > 0)
                    {
                        // The header count comes from row 1 of the used range, and it also limits
                        // the width of the blank-row test below.
                        var columnCount = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                        for (int j = 0; j < columnCount; j++)
                        {
                            // The header match is exact and case-sensitive on the displayed text,
                            // so a header with extra spaces or different casing is not found.
                            if ("Voucher_Type".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                            {
                                // Converts the 0-based header position to the 1-based column that
                                // Range uses. For example, a header at j = 4 gives column 5.
                                purchaseChildVoucherTypeColumnIndex = j + 1;
                                break;
                            }

                        }
                        // The loop runs through row rowCount inclusive, because sheet rows are
                        // 1-based.
                        for (int i = actualDataStartRow; i < rowCount + 1; i++)
                        {
                            // The first fully blank row within the header width ends the scan, so
                            // rows after a gap are not filled.
                            if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[i, 1, i, columnCount].IsBlank)
                            {
                                break;
                            }
                            // Only blank cells are filled, so voucher types the user typed are
                            // kept. While the field is still -1 (no header found), nothing is
                            // written.
                            if (purchaseChildVoucherTypeColumnIndex != -1 && string.IsNullOrWhiteSpace(purchaseWithInventorySpreadSheet.ActiveSheet.Range[i, purchaseChildVoucherTypeColumnIndex].Value))
                            {
                                purchaseWithInventorySpreadSheet.ActiveSheet.Range[i, purchaseChildVoucherTypeColumnIndex].Value = purchaseChildVoucherType.ToString();
                                // Redraws the changed cell so the grid shows the value written to
                                // the sheet model.
                                purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(i, purchaseChildVoucherTypeColumnIndex);
                            }
                        }


                    }
                }
                else if (purchaseChildVoucherTypes != null && purchaseChildVoucherTypes.Count() > 1)
                {
                    // Several types exist, so only an exact, case-sensitive "Purchase" entry is
                    // taken as the default.
                    var purchaseChildVoucherType = purchaseChildVoucherTypes.FirstOrDefault(s => s.Equals("Purchase"));
                    // With no "Purchase" entry, the method logs and leaves every cell unchanged.
                    if (string.IsNullOrWhiteSpace(purchaseChildVoucherType))
                    {
                        _logger.Info("purchaseChildVoucherType is null, empty or whitespace. Not able to set Purchase as Voucher Type.");
                        return;
                    }
                    var rowCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                    if (rowCount > 0)
                    {
                        var columnCount = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                        for (int j = 0; j < columnCount; j++)
                        {
                            if ("Voucher_Type".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                            {
                                purchaseChildVoucherTypeColumnIndex = j + 1;
                                break;
                            }

                        }
                        for (int i = actualDataStartRow; i < rowCount + 1; i++)
                        {
                            if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[i, 1, i, columnCount].IsBlank)
                            {
                                break;
                            }
                            if (purchaseChildVoucherTypeColumnIndex != -1 && string.IsNullOrWhiteSpace(purchaseWithInventorySpreadSheet.ActiveSheet.Range[i, purchaseChildVoucherTypeColumnIndex].Value))
                            {
                                purchaseWithInventorySpreadSheet.ActiveSheet.Range[i, purchaseChildVoucherTypeColumnIndex].Value = purchaseChildVoucherType.ToString();
                                purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(i, purchaseChildVoucherTypeColumnIndex);
                            }
                        }


                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting default voucher type. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }

        }

        /// <summary>
        /// Loads child voucher types only when the list is null or empty, so repeated calls reuse
        /// the first result. Failures are logged and rethrown to the caller.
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
            catch (Exception e)
            {
                _logger.Error("Exception while populating purchase child voucher types. Exception " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Returns the sheet row count. Preloaded entities that outnumber the default rows get 10
        /// extra rows of room. For example, with a default of 100 rows and 150 entities the result
        /// is 160; with 80 entities it stays 100.
        /// </summary>
        private int GetMaxRowCount()
        {
            try
            {
                if (PurchaseWithInventoryEntities != null && PurchaseWithInventoryEntities.Any() && PurchaseWithInventoryEntities.Count() > purchaseWithInventorySpreadSheet.DefaultRowCount)
                    return PurchaseWithInventoryEntities.Count() + 10;
                else
                    return purchaseWithInventorySpreadSheet.DefaultRowCount;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting max row count. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Applies GetMaxRowCount to both the first worksheet's grid and the active grid. Nothing
        /// changes when the workbook has no worksheets.
        /// </summary>
        private void SetSheetMaxRowCount()
        {
            try
            {
                if (purchaseWithInventorySpreadSheet.Workbook != null && purchaseWithInventorySpreadSheet.Workbook.Worksheets != null
                    && purchaseWithInventorySpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    var sheet = purchaseWithInventorySpreadSheet.Workbook.Worksheets[0];
                    maxRowCount = GetMaxRowCount();
                    // Both grids are set so the first sheet's grid and the active grid end up with
                    // the same row count.
                    purchaseWithInventorySpreadSheet.GridCollection[sheet.Name].RowCount = maxRowCount;
                    purchaseWithInventorySpreadSheet.ActiveGrid.RowCount = maxRowCount;
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting sheet max row count. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Sets up the form on load. Sheet options are set first, then lookup data and dropdown
        /// values are prepared, and the template workbook is opened last.
        /// </summary>
        private void PurchaseWithInventoryForm_Load(object sender, EventArgs e)
        {
            //Set the form title
            if (EntityMetadata != null && !String.IsNullOrWhiteSpace(EntityMetadata.CompanyName))
            {
                this.Text = $"{EntityMetadata.CompanyName} - PurchaseWithInventory - ODBC Port: {EntityMetadata.TallyServerPort}";
            }

            // The row count is set before the lookups and before the template is opened.
            SetSheetMaxRowCount();
            purchaseWithInventorySpreadSheet.AllowFiltering = true;
            purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
            purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.AutofitRows();
            purchaseWithInventorySpreadSheet.ActiveGrid.ShowComment = true;
            purchaseWithInventorySpreadSheet.HistoryManager.Enabled = true;
            cbRunTimeChecks.Checked = false;
            purchaseWithInventorySpreadSheet.ActiveSheet.EnableSheetCalculations();
            ClearTemplateFile();
            // Ledgers are loaded before the supplier/GSTIN maps are built, and before the dropdown
            // setters that follow.
            PopulateRequiredLedgers();
            this.SetGstInToSupplierNameMap();
            PopulatePurchaseChildVoucherTypes();
            SetPurchaseChildVoucherNameDropdownValues();

            PopulateStockItems();

            GetCompanyList();

            SetSupplierNameDropdownValues();
            SetPurchaseLedgerNameDropdownValues();
            SetInventoryNameDropdownValues();
            SetInventoryUnitDropdownValues();
            SetTaxDropdownValues();
            SetExpenseDropdownValues();
            SetRoundingOffDropdownValues();
            // The file opened depends on the reset toggle's state at this moment; see
            // CsvTemplateFilePath.
            purchaseWithInventorySpreadSheet.Open(CsvTemplateFilePath);
            ResetProgressBar();
        }

        /// <summary>
        /// Fills blank Inventory_UOM cells from the matching stock item's base unit. It needs both
        /// the Inventory_Name and Inventory_UOM headers, and stops at the first blank data row.
        /// </summary>
        private void SetInventoryUnitIfMissing()
        {
            try
            {
                // A sheet with no used rows has no headers to read, so the method returns without
                // changes.
                if (purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                    return;
                var columnCount = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                var inventoryNameColumn = -1;
                var inventoryUnitColumn = -1;
                // Both headers are found in one pass over row 1. Positions are converted to
                // 1-based columns as in SetDefaultVoucherType.
                for (int j = 0; j < columnCount; j++)
                {
                    if ("Inventory_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        inventoryNameColumn = j + 1;
                    }
                    else if ("Inventory_UOM".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        inventoryUnitColumn = j + 1;
                    }
                }

                // If either header is missing, no row is touched.
                if (inventoryNameColumn != -1 && inventoryUnitColumn != -1)
                {
                    var rowCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                    for (int i = actualDataStartRow; i < rowCount + 1; i++)
                    {
                        if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[i, 1, i, columnCount].IsBlank)
                        {
                            break;
                        }
                        var inventoryNameValue = purchaseWithInventorySpreadSheet.ActiveSheet.Range[i, inventoryNameColumn].DisplayText;
                        var inventoryUnitValue = purchaseWithInventorySpreadSheet.ActiveSheet.Range[i, inventoryUnitColumn].DisplayText;

                        // Only rows that have a name but no unit are filled, so units already
                        // entered are kept.
                        if (!string.IsNullOrWhiteSpace(inventoryNameValue) && string.IsNullOrWhiteSpace(inventoryUnitValue))
                        {
                            foreach (var stockItem in stockItems)
                            {
                                // The trimmed cell text must equal the stock item's Name exactly,
                                // including case, and the first match wins. For example, " Steel
                                // Rod " matches an item named "Steel Rod" whose BaseUnits " kg "
                                // is written as "kg".
                                if (stockItem != null && inventoryNameValue.Trim().Equals(stockItem.Name))
                                {
                                    purchaseWithInventorySpreadSheet.ActiveSheet.Range[i, inventoryUnitColumn].Value = stockItem.BaseUnits.Trim();
                                    purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(i, inventoryUnitColumn);
                                    break;
                                }
                            }

                        }
                    }

                }
            }
            catch (Exception e)
            {

                _logger.Error("Exception while setting inventory unit is missing. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Wraps the helper's company check so that failures are logged before they reach the click
        /// handlers, which report them to the user.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return uiHelper.IsTallyAndPririRaCompanyMatch(EntityMetadata);
            }
            catch (Exception e)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Verify path: after the company check it fills default voucher types and missing units in
        /// the sheet, then builds and validates the result table with the flag set to true. No
        /// upload happens here.
        /// </summary>
        private void btnVerify_Click(object sender, EventArgs e)
        {
            try
            {
                // Both verify and upload stop when the Tally company and the PririRa company do
                // not match, so data cannot be checked or sent against the wrong company.
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }
                // Defaults are written into the sheet before validation, so blank voucher types
                // and units do not show up as errors.
                this.SetDefaultVoucherType();
                this.SetInventoryUnitIfMissing();
                PopulateResultDataTableAndValidateData(true);
            }
            catch (global::Utility.ExceptionHelper.DuplicateColumnException exception)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                ShowErrorMessage("Purchase With Inventory sheet has duplicate header: " + exception.ColumnName, true);
            }
            catch (Exception exception)
            {
                var exceptionMessage = "Exception while verifying the input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
            }
        }

        /// <summary>
        /// Upload path: company check, save the input sheet, validate, then group rows by invoice
        /// number and send each valid group. Statuses are written back and the table is exported to
        /// a timestamped CSV.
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

                // The sheet is saved before validation, so the input is kept even if validation
                // stops the upload.
                SaveInputSheetForCompany();
                // A false result ends the upload without sending anything.
                if (!PopulateResultDataTableAndValidateData(false))
                {
                    return;
                }
                if (ResultDataTable.Rows.Count == 0)
                {
                    ShowErrorMessage("No data found to upload. Kindly enter valid data.", true);
                    return;
                }
                // The progress bar's range is the total row count, and each group advances it by
                // its row count.
                ShowProgressBar("Upload", ResultDataTable.Rows.Count, false);
                // The template is saved only for a blank session; a form opened with preloaded
                // entities skips this.
                if (PurchaseWithInventoryEntities == null || !PurchaseWithInventoryEntities.Any())
                {
                    SaveTemplateFile();
                }
                var resultFilePath = System.IO.Path.Combine(AppDataFolder, "Output");
                // The file name is the current time as day, month, year, underscore, then hours,
                // minutes, seconds, with a .csv extension. Two uploads in the same second produce
                // the same name.
                var resultFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                resultFilePath = System.IO.Path.Combine(resultFilePath, resultFileName);

                // Maps each invoice number to its rows that passed validation, so all lines of one
                // invoice go in a single request.
                var DatatableRowMap = new Dictionary<string, List<DataRow>>();
                // Invoice numbers that have at least one row failing validation; every row of such
                // an invoice is later marked Failed instead of sent.
                var invalidRow = new List<string>();
                var rowNumber = 1;
                foreach (DataRow dr in ResultDataTable.Rows)
                {
                    _logger.Info($"*****************START PROCESSING ROW #{rowNumber}***********************");
                    // Each row is validated again here, and the row's Status column then decides
                    // whether it is sent.
                    this.Validator.Validate(dr, EntityMetadata);
                    var status = dr["Status"].ToString();
                    // Any status other than "NotStarted" keeps the row out of the map and marks
                    // its invoice number. For example, if INV1 has rows A (NotStarted) and B
                    // (failed), only A is mapped, and INV1 is added to invalidRow.
                    if (!"NotStarted".Equals(status))
                    {
                        _logger.Info($"*****************ROW #{rowNumber} IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************");
                        invalidRow.Add(dr["Invoice_Number"].ToString());
                        continue;
                    }
                    if (this.PreProcessorUploader != null)
                    {
                        _logger.Info("Start Preprocessing the row.");
                        this.PreProcessorUploader.Process(dr);
                        _logger.Info("Successfull preprocessed the row.");
                    }
                    // Rows are grouped by the text of Invoice_Number, so numbers that differ only
                    // in spacing or case form separate groups.
                    var invoiceNumber = dr["Invoice_Number"].ToString();
                    if (!DatatableRowMap.ContainsKey(invoiceNumber))
                    {
                        DatatableRowMap[invoiceNumber] = new List<DataRow>();
                    }
                    DatatableRowMap[invoiceNumber].Add(dr);
                    rowNumber = rowNumber + 1;
                    
                }
                // Sends or fails one invoice group at a time. A failure inside Upload only marks
                // that group, and the loop continues.
                foreach (var invoiceNumber in DatatableRowMap.Keys)
                {
                    // Continuing the INV1 example, row A is not sent because B put INV1 in
                    // invalidRow. Row A is marked Failed below instead.
                    if (!invalidRow.Contains(invoiceNumber.ToString()))
                    {
                        var dataRows = DatatableRowMap[invoiceNumber];
                        Upload(dataRows);
                        IncrementProgressBarValue(dataRows.Count);
                    }
                    else
                    {
                        var dataRows = DatatableRowMap[invoiceNumber];
                        // An invoice whose rows all failed validation never entered the map, so
                        // only valid siblings of an invalid row reach this branch.
                        if (dataRows!=null)
                        {
                            foreach (var dr in dataRows)
                            {
                                dr["StatusComments"] = "There is another invoice in inputs has validation issues.";
                                dr["Status"] = "Failed";
                            }
                        }
                        IncrementProgressBarValue(dataRows.Count);
                    }
                }
                int successCount = 0;
                int failedCount = 0;
                // Counts are gathered after every group has a final status.
                PopulateUploadStatusDetails(out successCount, out failedCount);
                ResetProgressBar();
                var customerId = Guid.NewGuid();

                // The whole table, including skipped and failed rows with their comments, is
                // exported before the user is asked whether to open it.
                uiHelper.Export(resultFilePath, ResultDataTable);
                if (MessageBox.Show("Upload Completed!." + $"\nResult CSV is also generated at {resultFilePath}. Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    System.Diagnostics.Process.Start(resultFilePath);
                }
            }
            catch (global::Utility.ExceptionHelper.DuplicateColumnException exception)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                ShowErrorMessage("Purchase With Inventory sheet has duplicate header: " + exception.ColumnName, true);
            }
            catch (Exception exception)
            {
                var exceptionMessage = "Exception while uploading the file. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
            }
        }

        /// <summary>
        /// Rebuilds the supplier-name and GSTIN lookup maps from the purchase party ledgers. If the
        /// ledger map has no party ledger list yet, that list is fetched first.
        /// </summary>
        private void SetGstInToSupplierNameMap()
        {
            try
            {
                // Both maps are cleared first, so a rebuild never keeps entries from an earlier
                // ledger list.
                SupplierNameToGSTINMap.Clear();
                GSTINToSupplierMap.Clear();
                ILedgerBL ledgerBL = new LedgerBL();
                // The party ledger list is fetched only when its key is absent, so a list already
                // in the map is reused.
                if (!ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    ledgersMap["PurchasePartyNameLedgers"] = ledgerBL.GetPurchaseLedgerForPartyName();
                }

                if (ledgersMap != null
                    && ledgersMap.ContainsKey("PurchasePartyNameLedgers")
                    && ledgersMap["PurchasePartyNameLedgers"] != null)
                {
                    foreach (var ledger in ledgersMap["PurchasePartyNameLedgers"])
                    {
                        // Ledgers without a GSTIN or a name are left out of both maps.
                        if (!String.IsNullOrWhiteSpace(ledger.PartyGSTIN) && !String.IsNullOrWhiteSpace(ledger.Name))
                        {
                            // For a repeated name or GSTIN, the later ledger overwrites the
                            // earlier entry.
                            SupplierNameToGSTINMap[ledger.Name] = ledger;
                            GSTINToSupplierMap[ledger.PartyGSTIN] = ledger;
                        }
                    }
                }

            }
            catch (Exception e)
            {
                _logger.Error("Exception whlie setting Supplier Name to GSTIN Map. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Sends one invoice's rows as a single request. The transaction type comes from the first
        /// row and must be "PURCHASE WITH INVENTORY". Any error marks every row in the group Failed
        /// and is not rethrown, so the calling loop moves on to the next invoice.
        /// </summary>
        private void Upload(List<DataRow> rows)
        {
            try
            {
                // An empty group throws into the catch below, which marks no rows because there
                // are none.
                if (rows == null || rows.Count == 0)
                {
                    throw new Exception("rows are null or there are no row in collection.");
                }
                // Only the first row's type is read, on the assumption that every line of an
                // invoice has the same transaction type.
                var transactionType = rows[0]["TransactionType"].ToString();
                if (string.IsNullOrWhiteSpace(transactionType))
                {
                    throw new Exception("Invalid Transaction Type. It is null, empty or whitespace.");
                }
                else
                {
                    var xml = string.Empty;
                    if (transactionType == "PURCHASE WITH INVENTORY")
                    {
                        xml = GetPurchaseWithInventoryRequest(rows);
                    }
                    else
                    {
                        throw new Exception("Invalid Transaction Type.");
                    }
                    // If request building returns an empty string, nothing is sent and the rows
                    // keep their current status.
                    if (!string.IsNullOrWhiteSpace(xml))
                    {
                        uiHelper.SendRequest(rows, xml);
                    }
                }
            }
            catch (Exception exception)
            {
                // The same message is written into every row's StatusComments, so each line of a
                // failed invoice shows why it failed.
                var exceptionMessage = "Exception while uploading the data into tally. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                foreach (DataRow dr in rows)
                {
                    dr["StatusComments"] = exceptionMessage;
                    dr["Status"] = "Failed";
                }
                _logger.Error(exceptionMessage);
            }
        }

    }
}
