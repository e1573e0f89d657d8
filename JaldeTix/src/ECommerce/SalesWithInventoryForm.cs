/*
 * Loads a sales-with-inventory spreadsheet into a Syncfusion grid, fills a few missing cell
 * values, validates the rows and sends them to Tally one invoice at a time. Header text in the
 * header row is matched to find column positions, and data rows are read from actualDataStartRow
 * until the first fully blank row. Verify and Upload both check first that the Tally and PririRa
 * companies match. Upload then builds ResultDataTable, validates each row and groups rows by
 * Invoice_Number. Each clean invoice goes to Upload as one request, and every row gets a Status
 * that ends up in an exported CSV. A per-company template file keeps the sheet layout without its
 * data rows.
 */
namespace JaldeTix.ECommerce
{
    using BusinessEntity;
    using BusinessEntity.Interface;
    using JaldeTix.Helper.Interface;
    using Syncfusion.WinForms.Controls;
    using Syncfusion.Windows.Forms.Spreadsheet;
    using Syncfusion.Windows.Forms.Tools;
    using Syncfusion.XlsIO;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using global::Utility.ExceptionHelper;
    using utilinterface = global::Utility.Interface;

    public partial class SalesWithInventoryForm : Form
    {
        public bool ApplyInventoryCalculationsRunTime { get; set; }

        /// <summary>
        /// Column positions are 1-based indexes for ActiveSheet.Range. They are found by matching
        /// header text in a loop over 0-based Columns[i], so a match at i is stored as i + 1. -1
        /// means the header has not been found.
        /// </summary>
        private int customerNameColumnIndex = -1;
        private int statusColumnIndex = -1;
        private int statusCommentsColumnIndex = -1;
        private int salesLedgerNameColumnIndex = -1;
        private int totalColumnIndex = -1;
        private int narrationColumnIndex = -1;
        private int inventoryAmountColumnIndex = -1;
        private int roundOffColumnIndex = -1;
        private int invoiceDateColumnIndex = -1;
        private int inventoryQtyColumnIndex = -1;
        private int inventoryRateColumnIndex = -1;
        private int discountColumnIndex = -1;
        private int inventoryNameColumnIndex = -1;
        private int inventoryUnitOfMeasurementColumnIndex = -1;
        private int salesChildVoucherTypeColumnIndex = -1;
        private int voucherTypeColumnIndex = -1;

        private int invoiceNumberColumnIndex = -1;
        private int customerGstInColumnIndex = -1;
        private int placeOfSupplyColumnIndex = -1;
        private int buyerNameColumnIndex = -1;
        private int buyerAddress1ColumnIndex = -1;
        private int buyerAddress2ColumnIndex = -1;
        private int orderDateColumnIndex = -1;
        private int orderNumberColumnIndex = -1;
        private int referenceNumberColumnIndex = -1;
        private int currentRowValidationIndex = 1;
        private int currentColumnValidationIndex = 1;
        private int hsnCodeColumnIndex = -1;
        /// <summary>
        /// First 1-based sheet row holding data; the rows above it are header rows. Every row loop
        /// and the template clearing start here.
        /// </summary>
        private int actualDataStartRow = 3;

        private PreProcessorLoader.Interface.IPreProcessorLoader PreProcessorLoader;
        private PreProcessorUploader.Interface.IPreProcessorUploader PreProcessorUploader;
        private PreProcessorUploader.Validator.Interface.IValidator Validator;
        private IEntityMetadata EntityMetadata;
        private utilinterface.IFileUtility fileUtility;
        private utilinterface.IStringUtility stringUtility;
        private utilinterface.INumberUtility numberUtility;
        private IUIHelper uiHelper;
        /// <summary>
        /// Replaced in the constructor by EntityMetadata.Ledgers, so it points to the same
        /// dictionary the metadata holds.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();

        private string _appDataFolder;
        private string _csvTemplatePath;
        private bool doRunTimeChecks;
        /// <summary>
        /// Filled by PopulateResultDataTableAndValidateData. The upload then writes Status and
        /// StatusComments into its rows and exports it to CSV, so it carries each row's final
        /// result.
        /// </summary>
        private DataTable ResultDataTable = new DataTable();
        private List<StockItem> stockItems = new List<StockItem>();
        private List<string> units = new List<string>();
        private List<CompanyMaster> companies = new List<CompanyMaster>();
        private List<string> invalidSalesPartyNameLedgers = new List<string>();
        private List<string> invalidSalesLedgers = new List<string>();
        private List<string> invalidTaxLedgers = new List<string>();
        private List<string> invalidInputTaxLedgers = new List<string>();
        private List<StockItem> invalidInventoryItems = new List<StockItem>();
        private List<string> invalidInventoryUnits = new List<string>();
        private List<string> invalidInputExpenseLedgers = new List<string>();
        private List<string> invalidInputRoundingOffLedgers = new List<string>();
        private Dictionary<string, List<string>> inputLedgers = new Dictionary<string, List<string>>();
        private Dictionary<string, Ledger> CustomerNameToGSTINMap = new Dictionary<string, Ledger>();
        private Dictionary<string, Ledger> GSTINToCustomerMap = new Dictionary<string, Ledger>();
        private Dictionary<string, string> InventoryAliasNameMap = new Dictionary<string, string>();

        private List<string> salesChildVoucherTypes = new List<string>();

        /// <summary>
        /// Rows passed in through the second constructor. If present, they raise the grid's row
        /// count in GetMaxRowCount and stop the upload from overwriting the company template.
        /// </summary>
        private List<SalesWithInventoryEntity> SalesWithInventoryEntities = new List<SalesWithInventoryEntity>();

        private bool copyPasteEventTriggered = false;
        private bool cellValueChangedEventTriggered = false;

        private Dictionary<string, string> CustomerAliasNameMap = new Dictionary<string, string>(); 

        /// <summary>
        /// Set by SetSheetMaxRowCount. ClearTemplateFile uses it as the last row to clear, so it
        /// should be set before a template is saved.
        /// </summary>
        private int maxRowCount;

        private IContainer components;
        private Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet salesWithInventorySpreadSheet;
        private SfButton btnVerify;
        private SfButton btnUpload;
        private Label lblTotalAmount;
        private Label lblTotalRecord;
        private ToggleButton toggleResetButton;
        private SplitButton splitRoundOffButton;
        private toolstripitem tsiRoundUp;
        private toolstripitem tsiRoundDown;
        private toolstripitem tsiRoundOff;
        private toolstripitem tsiNoRounding;
        private toolstripitem tsiCalculateInventoryAmount;
        private toolstripitem tsiTrimInventoryName;
        private toolstripitem tsiTotalCheck;
        private SpreadsheetRibbon salesWithInventorySpreadsheetRibbon;
        private CheckBoxAdv cbRunTimeChecks;
        private ProgressBarAdv progressBar;
        private toolstripitem tsiTrimCustomerName;
        private toolstripitem tsiInventoryQtyRoundOff;
        private toolstripitem tsiInventoryRateRoundOff;
        private toolstripitem tsiDiscountRoundOff;
        private SplitButton splitGenericActoions;
        private toolstripitem tsiLoadFailedEntries;
        private toolstripitem tsiRefreshLedgers;
        private toolstripitem tsiSetCustomerDetailFromGSTIN;
        private toolstripitem tsiSetCustomerNameFromAlias;
        private SfButton btnShowValidationErrors;
        private toolstripitem tsiSetInventoryNameFromAliasName;
        private toolstripitem tsiSetPlaceOfSupplyFromGSTIN;


        /// <summary>
        /// Tags the shared metadata with the transaction type "SALES WITH INVENTORY". Upload later
        /// requires this exact value in each row's TransactionType column, so the two strings must
        /// stay identical. The string and number helpers are created here, while the file and UI
        /// helpers come from the caller.
        /// </summary>
        public SalesWithInventoryForm(utilinterface.IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            InitializeComponent();
            this.fileUtility = fileUtility;
            this.stringUtility = new global::Utility.StringUtility();
            this.numberUtility = new global::Utility.NumberUtility();
            this.uiHelper = uiHelper;
            this.EntityMetadata = entityMetadata;
            this.EntityMetadata.TransactionType = "SALES WITH INVENTORY";
            this.ledgersMap = EntityMetadata.Ledgers;
        }

        /// <summary>
        /// Runs the main constructor first, then keeps a list of preloaded entities. A non-empty
        /// list changes both row sizing and template saving.
        /// </summary>
        public SalesWithInventoryForm(global::Utility.Interface.IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, List<SalesWithInventoryEntity> salesWithInventoryEntities) : this(fileUtility, uiHelper, entityMetadata)
        {
            SalesWithInventoryEntities = salesWithInventoryEntities;
        }

        /// <summary>
        /// Computed once and cached: the roaming ApplicationData folder plus "PririRaApp". Later
        /// calls return the cached path.
        /// </summary>
        private string AppDataFolder
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this._appDataFolder))
                {
                    this._appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    this._appDataFolder = Path.Combine(this._appDataFolder, "PririRaApp");
                    return this._appDataFolder;
                }
                return this._appDataFolder;
            }
        }

        /// <summary>
        /// Read-only template that ships with the app. It is used when no company template exists
        /// or when the reset toggle is not active.
        /// </summary>
        private string BaseCsvTemplateFilePath
        {
            get
            {
                return Path.Combine(this.AppDataFolder, @"Data\Spreadsheet\ECommerce\SalesWithInventorySheet.xlsx");
            }
        }

        /// <summary>
        /// Gives the Status cell of each data row the fill color of the cell just left of Total,
        /// except where the status reads "Failed". Failed cells keep their own highlight.
        /// </summary>
        private void ResetStatusColumnBackColor()
        {
            try
            {
                // An empty used range has no header row, so there is nothing to match against.
                if (this.salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int columnsCount = this.salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int salesSheetRowCount = this.salesWithInventorySpreadSheet.ActiveGrid.RowCount;

                for (int i = 0; i < columnsCount; i++)
                {
                    if ("Status".Equals(this.salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.statusColumnIndex = (i + 1);
                    }
                    // Total at 0-based position i sits at 1-based column i + 1, so i is the
                    // 1-based column just left of Total. Its color is the reference color. For
                    // example, Total at Columns[7] gives totalColumnIndex 8 and
                    // roundOffColumnIndex 7.
                    if ("Total".Equals(this.salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.roundOffColumnIndex = i;
                        this.totalColumnIndex = (i + 1);
                    }
                }
                // Both headers must have been found, otherwise Range would be addressed with
                // column -1.
                if (this.statusColumnIndex != -1 && this.roundOffColumnIndex != -1)
                {
                    // Walks from the first data row up to RowCount - 2. Unlike the other row
                    // loops, it does not stop at blank rows.
                    for (int i = this.actualDataStartRow; i < (salesSheetRowCount - 1); i++)
                    {
                        if (!"Failed".Equals(this.salesWithInventorySpreadSheet.ActiveSheet.Range[i, statusColumnIndex].DisplayText))
                        {
                            this.salesWithInventorySpreadSheet.ActiveSheet.Range[i, this.statusColumnIndex].CellStyle.Color
                                        = this.salesWithInventorySpreadSheet.ActiveSheet.Range[i, this.roundOffColumnIndex].CellStyle.Color;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while resetting status column back color. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Chosen anew on every read. With the reset toggle Active, a saved company template on
        /// disk is preferred. Otherwise, or when that file is missing, the base template is used.
        /// </summary>
        private string CsvTemplateFilePath
        {
            get
            {
                if (toggleResetButton.ToggleState.Equals(ToggleButtonState.Active))
                {
                    if (!string.IsNullOrWhiteSpace(this.CompanyTemplateFilePath) && this.fileUtility.IsFileExists(this.CompanyTemplateFilePath))
                    {
                        _csvTemplatePath = this.CompanyTemplateFilePath;
                    }
                    else
                    {
                        _csvTemplatePath = this.BaseCsvTemplateFilePath;
                    }
                }
                else
                {
                    _csvTemplatePath = this.BaseCsvTemplateFilePath;
                }
                return _csvTemplatePath;
            }
        }

        /// <summary>
        /// Per-company folder under AppData: PririRaApp\Template\Tally\&lt;company Guid&gt;. It
        /// returns an empty string when the metadata or its company is null, so callers get no path
        /// rather than an exception.
        /// </summary>
        private string CompanyTemplateFolderPath
        {
            get
            {
                if (this.EntityMetadata == null)
                {
                    _logger.Warn("Entity metadata is null while finding company template folder path.");
                    return string.Empty;
                }
                if (this.EntityMetadata.Company == null)
                {
                    _logger.Warn("Entity metadata's Company is null while finding company template folder path.");
                    return string.Empty;
                }
                if (string.IsNullOrWhiteSpace(this.EntityMetadata.Company.Guid.ToString()))
                {
                    _logger.Warn("Company name is null, empty or whitespace while finding company template folder path.");
                    return string.Empty;
                }
                return Path.Combine(this.AppDataFolder, "Template", "Tally", this.EntityMetadata.Company.Guid.ToString());
            }
        }

        /// <summary>
        /// Same null checks as the folder path, then appends ECommerce\SalesWithInventory.xlsx.
        /// SaveTemplateFile writes this file and ClearTemplateFile rewrites it.
        /// </summary>
        private string CompanyTemplateFilePath
        {
            get
            {
                if (this.EntityMetadata == null)
                {
                    _logger.Warn("Entity metadata is null while finding company template folder path.");
                    return string.Empty;
                }
                if (this.EntityMetadata.Company == null)
                {
                    _logger.Warn("Entity metadata's Company is null while finding company template folder path.");
                    return string.Empty;
                }
                if (string.IsNullOrWhiteSpace(this.EntityMetadata.Company.Guid.ToString()))
                {
                    _logger.Warn("Company name is null, empty or whitespace while finding company template folder path.");
                    return string.Empty;
                }
                return Path.Combine(this.CompanyTemplateFolderPath, "ECommerce", "SalesWithInventory.xlsx");
            }
        }

        /// <summary>
        /// Largest of three counts: the grid's default row count, the preloaded entity count plus
        /// 10 when it exceeds the default, and the rows used on the first worksheet. For example,
        /// default 100 with 250 entities gives 260, and a used range of 300 rows then makes it 300.
        /// </summary>
        private int GetMaxRowCount()
        {
            try
            {
                int maxCount = this.salesWithInventorySpreadSheet.DefaultRowCount;
                if (SalesWithInventoryEntities != null && SalesWithInventoryEntities.Any()
                    && SalesWithInventoryEntities.Count() > this.salesWithInventorySpreadSheet.DefaultRowCount)
                {
                    // The extra 10 rows leave blank space below the loaded entities.
                    maxCount = Math.Max(maxCount, SalesWithInventoryEntities.Count() + 10);
                }
                maxCount = Math.Max(maxCount, this.salesWithInventorySpreadSheet.Workbook.Worksheets[0].UsedRange.Rows.Count());
                return maxCount;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting max row count. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Applies GetMaxRowCount to the grid of the first worksheet and to the active grid, and
        /// records it in maxRowCount. It does nothing when the workbook has no worksheets.
        /// </summary>
        private void SetSheetMaxRowCount()
        {
            try
            {
                if (this.salesWithInventorySpreadSheet.Workbook != null
                    && this.salesWithInventorySpreadSheet.Workbook.Worksheets != null
                    && this.salesWithInventorySpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    IWorksheet sheet = this.salesWithInventorySpreadSheet.Workbook.Worksheets[0];
                    this.maxRowCount = GetMaxRowCount();
                    // The grid for the first sheet is looked up by sheet name, and the active grid
                    // is set separately. This covers the case where the active sheet is not the
                    // first one.
                    this.salesWithInventorySpreadSheet.GridCollection[sheet.Name].RowCount = this.maxRowCount;
                    this.salesWithInventorySpreadSheet.ActiveGrid.RowCount = this.maxRowCount;
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting sheet max row count. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Fills blank Voucher_Type cells with a default. If exactly one sales child voucher type
        /// exists, that type is used. If several exist, "Sales" is used only when it is one of
        /// them; otherwise nothing changes. Cells that already hold a value are left alone.
        /// </summary>
        private void SetDefaultVoucherType()
        {
            try
            {
                // With a single child type there is no choice to make, so it is applied without
                // checking its name.
                if (this.salesChildVoucherTypes != null && this.salesChildVoucherTypes.Count() == 1)
                {
                    string salesChildVoucherType = this.salesChildVoucherTypes[0];
                    int salesSheetRowCount = this.salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    if (salesSheetRowCount > 0)
                    {
                        int columnsCount = this.salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                        for (int i = 0; i < columnsCount; i++)
                        {
                            if ("Voucher_Type".Equals(this.salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                            {
                                this.salesChildVoucherTypeColumnIndex = i + 1;
                                break;
                            }
                        }

                        // Runs from the first data row up to RowCount inclusive. It stops at the
                        // first row whose cells are all blank, so data below a gap is not touched.
                        for (int i = this.actualDataStartRow; i < (salesSheetRowCount + 1); i++)
                        {
                            if (this.salesWithInventorySpreadSheet.ActiveSheet.Range[i, 1, i, columnsCount].IsBlank)
                                break;
                            // The column index check protects sheets without a Voucher_Type
                            // header. Writing to column -1 would fail.
                            if (this.salesChildVoucherTypeColumnIndex != -1 && string.IsNullOrWhiteSpace(this.salesWithInventorySpreadSheet.ActiveSheet.Range[i, this.salesChildVoucherTypeColumnIndex].Value))
                            {
                                this.salesWithInventorySpreadSheet.ActiveSheet.Range[i, this.salesChildVoucherTypeColumnIndex].Value = salesChildVoucherType.ToString();
                                // Redraws the edited cell so the new value shows in the grid at
                                // once.
                                this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(i, this.salesChildVoucherTypeColumnIndex);
                            }
                        }
                    }
                }
                else if (this.salesChildVoucherTypes != null && this.salesChildVoucherTypes.Count() > 1)
                {
                    // The exact, case-sensitive "Sales" must be in the list. Any other set of
                    // several types leaves the cells blank for validation to report.
                    string salesChildVoucherType = this.salesChildVoucherTypes.FirstOrDefault(s => s.Equals("Sales"));
                    if (string.IsNullOrWhiteSpace(salesChildVoucherType))
                    {
                        _logger.Info("salesChildVoucherType is null, empty or whitespace. Not able to set Sales as Voucher Type.");
                        return;
                    }
                    int salesSheetRowCount = this.salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    if (salesSheetRowCount > 0)
                    {
                        int columnsCount = this.salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                        for (int i = 0; i < columnsCount; i++)
                        {
                            if ("Voucher_Type".Equals(this.salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                            {
                                this.salesChildVoucherTypeColumnIndex = i + 1;
                                break;
                            }
                        }

                        for (int i = this.actualDataStartRow; i < (salesSheetRowCount + 1); i++)
                        {
                            if (this.salesWithInventorySpreadSheet.ActiveSheet.Range[i, 1, i, columnsCount].IsBlank)
                                break;
                            if (this.salesChildVoucherTypeColumnIndex != -1 && string.IsNullOrWhiteSpace(this.salesWithInventorySpreadSheet.ActiveSheet.Range[i, this.salesChildVoucherTypeColumnIndex].Value))
                            {
                                this.salesWithInventorySpreadSheet.ActiveSheet.Range[i, this.salesChildVoucherTypeColumnIndex].Value = salesChildVoucherType.ToString();
                                this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(i, this.salesChildVoucherTypeColumnIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting default voucher type. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Fills a blank Inventory_UOM cell from the base unit of the stock item whose name matches
        /// the row's Inventory_Name.
        /// </summary>
        private void SetInventoryUnitIfMissing()
        {
            try
            {
                if (this.salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int columnsCount = this.salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // These locals shadow the class fields of the same names, so this scan leaves the
                // stored column positions unchanged.
                int inventoryNameColumnIndex = -1;
                int inventoryUOMColumnIndex = -1;

                for (int i = 0; i < columnsCount; i++)
                {
                    if ("Inventory_Name".Equals(this.salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryNameColumnIndex = (i + 1);
                    }
                    else if ("Inventory_UOM".Equals(this.salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryUOMColumnIndex = i + 1;
                    }
                }
                if (inventoryNameColumnIndex != -1 && inventoryUOMColumnIndex != -1)
                {
                    int rowCount = this.salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    // Same bounds as the voucher-type fill: from the first data row to RowCount
                    // inclusive, ending at the first fully blank row.
                    for (int i = this.actualDataStartRow; i < (rowCount + 1); i++)
                    {
                        if (this.salesWithInventorySpreadSheet.ActiveSheet.Range[i, 1, i, columnsCount].IsBlank)
                            break;
                        string inventoryName = this.salesWithInventorySpreadSheet.ActiveSheet.Range[i, inventoryNameColumnIndex].DisplayText;
                        string inventoryUOM = this.salesWithInventorySpreadSheet.ActiveSheet.Range[i, inventoryUOMColumnIndex].DisplayText;
                        // Only rows with a name but no unit are filled, so a unit the user typed
                        // is never replaced.
                        if (!string.IsNullOrWhiteSpace(inventoryName) && string.IsNullOrWhiteSpace(inventoryUOM))
                        {
                            foreach (StockItem si in this.stockItems)
                            {
                                // The trimmed sheet name is compared with si.Name using an exact,
                                // case-sensitive string comparison, and the first match wins. A
                                // name with no matching stock item leaves the unit blank.
                                if (si != null && inventoryName.Trim().Equals(si.Name))
                                {
                                    // The base unit is trimmed before writing, so stray spaces in
                                    // the stock master do not reach the sheet.
                                    this.salesWithInventorySpreadSheet.ActiveSheet.Range[i, inventoryUOMColumnIndex].Value = si.BaseUnits.Trim();
                                    this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(i, inventoryUOMColumnIndex);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting inventory unit is missing. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        private void btnVerify_Click(object sender, EventArgs e)
        {
            try
            {
                // Both buttons stop before touching the sheet if the company open in Tally differs
                // from the PririRa company.
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }
                // The defaults are filled in before validation, so rows that only lacked a voucher
                // type or a unit do not fail. Upload does not run these two steps.
                this.SetDefaultVoucherType();
                this.SetInventoryUnitIfMissing();
                // true marks this as a verify-only pass. The upload passes false and acts on the
                // returned bool.
                PopulateResultDataTableAndValidateData(true);
            }
            catch (DuplicateColumnException duplicateColumnException)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(duplicateColumnException));
                ShowErrorMessage("Sales With Inventory sheet has duplicate header: " + duplicateColumnException.ColumnName, true);
            }
            catch (Exception exception)
            {
                string errorMessage = "Exception while verifying the input sheet. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Hands the comparison to uiHelper, and on error logs and rethrows so that the button
        /// handler's catch shows the message.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return uiHelper.IsTallyAndPririRaCompanyMatch(this.EntityMetadata);
            }
            catch (Exception e)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Converts the sheet into a table, validates it, sends each clean invoice to Tally, then
        /// exports every row's result to a timestamped CSV. If any row of an invoice fails
        /// validation, the whole invoice is marked Failed and is not sent.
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
                // Stops when table building or validation reports a problem. The method is assumed
                // to have told the user already, since nothing is shown here.
                if (!PopulateResultDataTableAndValidateData(false))
                {
                    return;
                }
                if (this.ResultDataTable.Rows.Count == 0)
                {
                    ShowErrorMessage("No data found to upload. Kindly enter valid data.", true);
                    return;
                }
                // The maximum is the row count. Each invoice then advances the bar by its own row
                // count, so the bar reaches the end once all invoices are handled.
                this.ShowProgressBar("Upload", this.ResultDataTable.Rows.Count, false);

                // The current sheet is saved as the company template only when the rows were typed
                // or pasted by the user. Preloaded entity data does not replace it.
                if (SalesWithInventoryEntities == null || !SalesWithInventoryEntities.Any())
                {
                    SaveTemplateFile();
                }

                // The result file goes to AppData\PririRaApp\Output and is named from the local
                // time, for example 05032024_143015.csv.
                string outputFilePath = Path.Combine(AppDataFolder, "Output");
                string fileName = System.DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                outputFilePath = Path.Combine(outputFilePath, fileName);

                Dictionary<string, List<DataRow>> invoices = new Dictionary<string, List<DataRow>>();
                List<string> failedStatusInvoices = new List<string>();
                int rowIndex = 1;
                foreach (DataRow row in this.ResultDataTable.Rows)
                {
                    _logger.Info($"*****************START PROCESSING ROW #{rowIndex}***********************");
                    // Validation may change the row's Status, which the next line reads to decide
                    // whether the row goes ahead.
                    this.Validator.Validate(row, this.EntityMetadata);
                    // Any status other than "NotStarted" after validation excludes the row. Its
                    // invoice number is recorded so that the remaining rows of the same invoice
                    // are blocked too.
                    if (!(row["Status"].ToString().Equals("NotStarted")))
                    {
                        _logger.Info($"*****************ROW #{rowIndex} IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************");
                        // A failed row is never added to invoices. An invoice whose rows all fail
                        // therefore appears in neither loop below and keeps the statuses set by
                        // validation.
                        failedStatusInvoices.Add(row["Invoice_Number"].ToString());
                        continue;
                    }
                    if (this.PreProcessorUploader != null)
                    {
                        _logger.Info("Start Preprocessing the row.");
                        this.PreProcessorUploader.Process(row);
                        _logger.Info("Successfull preprocessed the row.");
                    }
                    // Rows are grouped by Invoice_Number in the order they appear, so all lines of
                    // one invoice are sent together in a single request.
                    string rowInvoiceNumber = row["Invoice_Number"].ToString();
                    if (!invoices.ContainsKey(rowInvoiceNumber))
                    {
                        invoices[rowInvoiceNumber] = new List<DataRow>();
                    }
                    invoices[rowInvoiceNumber].Add(row);
                    rowIndex++;
                }
                // Example: invoice A has rows 1 and 2, and row 2 fails validation. Row 1 alone is
                // grouped under A, but A is in the failed list, so row 1 is marked Failed here and
                // nothing is sent for A.
                foreach (string invoiceNumber in invoices.Keys)
                {
                    if (!failedStatusInvoices.Contains(invoiceNumber.ToString()))
                    {
                        List<DataRow> invoice = invoices[invoiceNumber];
                        this.Upload(invoice);
                        IncrementProgressBarValue(invoice.Count);
                    }
                    else
                    {
                        List<DataRow> invoice = invoices[invoiceNumber];
                        if (invoice != null)
                        {
                            foreach (DataRow r in invoice)
                            {
                                // Each row in a blocked invoice gets the same comment pointing to
                                // a validation issue elsewhere in its invoice, rather than a
                                // problem with the row itself.
                                r["StatusComments"] = "There is another invoice in inputs has validation issues.";
                                r["Status"] = "Failed";
                            }
                        }
                        IncrementProgressBarValue(invoice.Count);
                    }
                }
                int uploadSuccessCount = 0;
                int uploadFailedCount = 0;
                // Counts the success and failure results from the row statuses.
                this.PopulateUploadStatusDetails(out uploadSuccessCount, out uploadFailedCount);
                this.ResetProgressBar();
                Guid guidFilename = Guid.NewGuid();
                // The whole table is exported, including rows that failed or were skipped, so the
                // CSV shows every input row with its Status and StatusComments.
                this.uiHelper.Export(outputFilePath, this.ResultDataTable);
                // Opening the CSV is optional. Process.Start opens it with whatever program the
                // system associates with .csv files.
                if (MessageBox.Show($"Upload Completed!.\nResult CSV is also generated at { outputFilePath}. Do you want to Open it?",
                                            "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information)
                    == System.Windows.Forms.DialogResult.Yes)
                {
                    Process.Start(@outputFilePath);
                }
            }
            catch (DuplicateColumnException duplicateColumnException)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(duplicateColumnException));
                ShowErrorMessage("Sales With Inventory sheet has duplicate header: " + duplicateColumnException.ColumnName, true);
            }
            catch (Exception exception)
            {
                string errorMessage = "Exception while uploading the file. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Reloads the sheet from CsvTemplateFilePath, so the toggle decides between the saved
        /// company layout and the shipped base template.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                this.salesWithInventorySpreadSheet.Open(this.CsvTemplateFilePath);
            }
            catch (Exception exception)
            {
                string errorMessage = "Exception while resetting the sales spread sheet. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Reopens the saved company template with XlsIO and removes everything from the first data
        /// row down to maxRowCount. The template keeps its header rows and layout but no invoice
        /// data. It also clears every worksheet after the second one.
        /// </summary>
        private void ClearTemplateFile()
        {
            try
            {
                if (fileUtility.IsFileExists(CompanyTemplateFilePath))
                {
                    using (ExcelEngine excelEngine = new ExcelEngine())
                    {
                        IApplication application = excelEngine.Excel;
                        // Sets the default format version used by this ExcelEngine instance for
                        // workbooks it creates and saves.
                        application.DefaultVersion = ExcelVersion.Excel2016;
                        application.Workbooks.Add(this.CompanyTemplateFilePath);
                        IWorkbook workbook = application.Workbooks[0];
                        IWorksheet sheet = workbook.Worksheets[0];
                        // Worksheets is 0-based, so starting at 2 keeps the first two sheets
                        // intact and clears every later one.
                        for (int i = 2; i < workbook.Worksheets.Count; i++)
                        {
                            workbook.Worksheets[i].Clear();
                        }
                        // The width to clear is the number of columns in the used range of the
                        // first sheet.
                        int headerColumnCount = sheet.UsedRange.Columns.Count();
                        sheet.Range[this.actualDataStartRow, 1, maxRowCount, headerColumnCount].Clear();
                        // The first Clear uses the default options. ClearAll then also removes
                        // formats and other cell settings, so no data styling carries into the
                        // template.
                        sheet.Range[this.actualDataStartRow, 1, maxRowCount, headerColumnCount].Clear(ExcelClearOptions.ClearAll);
                        workbook.SaveAs(CompanyTemplateFilePath);
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Excpetion while clearing the template file. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Creates the company folder, writes the current sheet there as the template, then strips
        /// its data rows. Errors are only logged, so a failed template save does not stop the
        /// upload that called it.
        /// </summary>
        private void SaveTemplateFile()
        {
            try
            {
                this.fileUtility.CreateFolder(this.CompanyTemplateFolderPath);
                this.salesWithInventorySpreadSheet.SaveAs(this.CompanyTemplateFilePath);
                // Must follow SaveAs, because ClearTemplateFile edits the file just written and
                // does nothing if the file is missing.
                ClearTemplateFile();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while saving template file. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
            }
        }

        /// <summary>
        /// Sends one invoice's rows to Tally as a single XML request. The first row's
        /// TransactionType must equal "SALES WITH INVENTORY", the value set on the metadata in the
        /// constructor. Any other value throws.
        /// </summary>
        private void Upload(List<DataRow> rows)
        {
            try
            {
                // An empty group is treated as an error rather than a no-op, so it goes through
                // the failure handling below.
                if (rows == null || rows.Count == 0)
                {
                    throw new Exception("rows are null or there are no row in collection.");
                }
                // Only the first row's TransactionType is read; the other rows in the group are
                // assumed to match it.
                string transactionType = rows[0]["TransactionType"].ToString();
                if (string.IsNullOrWhiteSpace(transactionType))
                {
                    throw new Exception("Invalid Transaction Type. It is null, empty or whitespace.");
                }
                string xmlString = string.Empty;
                if (transactionType == "SALES WITH INVENTORY")
                {
                    xmlString = this.GetSalesWithInventoryRequest(rows);
                }
                else
                {
                    throw new Exception("Invalid Transaction Type.");
                }
                // An empty request string means nothing is sent and the row statuses are left as
                // they are.
                if (!string.IsNullOrWhiteSpace(xmlString))
                {
                    this.uiHelper.SendRequest(rows, xmlString);
                }
            }
            catch (Exception exception)
            {
                string errorMessage = "Exception while uploading the data into tally. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                // Any failure while building or sending marks every row of the invoice Failed with
                // the full exception detail. The error is logged, not rethrown, so the remaining
                // invoices still upload.
                foreach (DataRow row in rows)
                {
                    row["StatusComments"] = errorMessage;
                    row["Status"] = "Failed";
                }
                _logger.Error(errorMessage);
            }
        }
    }
}
