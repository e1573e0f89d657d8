/*
 * Provides a form for entering sales invoices with inventory lines in a spreadsheet, checking them
 * and sending them invoice by invoice to an external accounting company through the injected UI
 * helper. Every spreadsheet routine reads header names from row 1 to find its columns, stores the
 * 1-based column numbers in shared index fields and walks data rows from row 3 until it meets a
 * fully blank row. Verify first checks that the two companies match, then writes default voucher
 * types and missing units into the sheet, then runs validation. Upload runs the same validation
 * and groups the resulting rows by invoice number. It uploads each invoice whose rows all still
 * read "NotStarted", marks the rest as failed and exports every row with its status to a
 * timestamped CSV. Template paths switch between a shared base workbook and a per-company copy
 * saved on the first upload of a fresh sheet.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using JaldeTix.Helper.Interface;
using log4net;

using Newtonsoft.Json;
using PreProcessorLoader.Interface;
using PreProcessorUploader.Interface;
using Syncfusion.WinForms.Controls;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.Interface;
using global::Utility.ExceptionHelper;
using PreProcessorUploader.Validator.Interface;
using Syncfusion.Windows.Forms.Tools;

namespace JaldeTix {
    public partial class SalesWithInventoryForm : Form {
        /// <summary>
        /// Loader, uploader and validator are only read here. Upload skips preprocessing when
        /// PreProcessorUploader is null, and it calls Validator.Validate on every result row.
        /// </summary>
        private IPreProcessorLoader PreProcessorLoader;
        private IPreProcessorUploader PreProcessorUploader;
        private IValidator Validator;
        private IEntityMetadata EntityMetadata;
        private IFileUtility fileUtility;
        private IStringUtility stringUtility;
        private INumberUtility numberUtility;
        private IUIHelper uiHelper;
        /// <summary>
        /// One logger for the whole class. Each catch block here logs the exception detail through
        /// it before it rethrows or shows a message.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set by SetSheetMaxRowCount. ClearTemplateFile uses it as the last row to clear in the
        /// saved company template, so it must be set before that runs.
        /// </summary>
        int maxRowCount = 0;
        /// <summary>
        /// Cache behind AppDataFolder. It is filled on first read and reused after that.
        /// </summary>
        private string _appDataFolder = string.Empty;
        /// <summary>
        /// Holds the last path chosen by CsvTemplateFilePath. The property recomputes it on every
        /// read, so the cached value is never returned stale.
        /// </summary>
        private string _csvTemplatePath = string.Empty;
        /// <summary>
        /// Column numbers found by scanning the header row. They are 1-based, matching Range[row,
        /// column], and -1 means the header has not been found.
        /// </summary>
        int customerNameColumnIndex = -1;
        int statusColumnIndex = -1;
        int statusCommentsColumnIndex = -1;
        int salesLedgerNameColumnIndex = -1;
        int totalColumnIndex = -1;
        int narrationColumnIndex = -1;
        int inventoryAmountColumnIndex = -1;
        int roundOffColumnIndex = -1;
        int invoiceDateColumnIndex = -1;
        int inventoryQtyColumnIndex = -1;
        int inventoryRateColumnIndex = -1;
        int discountColumnIndex = -1;
        int inventoryNameColumnIndex = -1;
        int inventoryUnitOfMeasurementColumnIndex = -1;
        int hsnCodeColumnIndex = -1;
        int salesChildVoucherTypeColumnIndex = -1;
        int gstRegistrationColumnIndex = -1;
        int voucherTypeColumnIndex = -1;
        int invoiceNumberColumnIndex = -1;
        int customerGstInColumnIndex = -1;
        int placeOfSupplyColumnIndex = -1;
        int buyerNameColumnIndex = -1;
        int buyerAddress1ColumnIndex = -1;
        int buyerAddress2ColumnIndex = -1;
        int consigneeAddressColumnIndex = -1;
        int consigeeGstInColumnIndex = -1;
        int currentRowValidationIndex = 1;
        int currentColumnValidationIndex = 1;
        /// <summary>
        /// Row 1 holds the headers. The data loops here start at row 3, so row 2 is never read or
        /// written as data.
        /// </summary>
        int actualDataStartRow = 3;
        bool doRunTimeChecks = false;
        bool copyPasteEventTriggered = false;
        bool cellValueChangedEventTriggered = false;
        /// <summary>
        /// Replaced in the constructor by the metadata's ledger map, so both refer to the same
        /// dictionary.
        /// </summary>
        Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// Rows to upload. Upload reads Status, StatusComments, Invoice_Number and TransactionType
        /// from each row and writes Status and StatusComments back before exporting the table.
        /// </summary>
        DataTable ResultDataTable = new DataTable();
        /// <summary>
        /// Searched by SetInventoryUnitIfMissing for an exact name match to supply a missing unit.
        /// </summary>
        List<StockItem> stockItems = new List<StockItem>();
        List<string> units = new List<string>();
        List<CompanyMaster> companies = new List<CompanyMaster>();
        List<string> invalidSalesPartyNameLedgers = new List<string>();
        List<string> invalidSalesLedgers = new List<string>();
        List<string> invalidTaxLedgers = new List<string>();
        List<string> invalidInputTaxLedgers = new List<string>();
        List<StockItem> invalidInventoryItems = new List<StockItem>();
        List<string> invalidInventoryUnits = new List<string>();
        List<string> invalidInputExpenseLedgers = new List<string>();
        List<string> invalidInputRoundingOffLedgers = new List<string>();
        Dictionary<string, List<string>> inputLedgers = new Dictionary<string, List<string>>();
        Dictionary<string, Ledger> CustomerNameToGSTINMap = new Dictionary<string, Ledger>();
        Dictionary<string, Ledger> GSTINToCustomerMap = new Dictionary<string, Ledger>();
        /// <summary>
        /// Voucher types offered for sales. SetDefaultVoucherType picks the only entry, or an exact
        /// "Sales" entry when there are several.
        /// </summary>
        List<string> salesChildVoucherTypes = new List<string>();
        List<GstRegistrationDetail> gstRegisterations = new List<GstRegistrationDetail>();
        Dictionary<string, string> InventoryAliasNameMap = new Dictionary<string, string>();
        /// <summary>
        /// Entities passed in through the second constructor. When this list is non-empty, the
        /// sheet may grow beyond its default size and no company template is saved on upload.
        /// </summary>
        List<SalesWithInventoryEntity> SalesWithInventoryEntities = new List<SalesWithInventoryEntity>();
        Dictionary<string, string> CustomerAliasNameMap = new Dictionary<string, string>();

        private Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet salesWithInventorySpreadSheet;
        private Syncfusion.WinForms.Controls.SfButton btnVerify;
        private Syncfusion.WinForms.Controls.SfButton btnUpload;
        private System.Windows.Forms.Label lblTotalAmount;
        private System.Windows.Forms.Label lblTotalRecord;
        private Syncfusion.Windows.Forms.Tools.ToggleButton toggleResetButton;
        private Syncfusion.Windows.Forms.Tools.SplitButton splitRoundOffButton;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiRoundUp;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiRoundDown;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiRoundOff;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiNoRounding;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiCalculateInventoryAmount;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiTrimInventoryName;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiTotalCheck;
        private Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetRibbon salesWithInventorySpreadsheetRibbon;
        private Syncfusion.Windows.Forms.Tools.CheckBoxAdv cbRunTimeChecks;
        private Syncfusion.Windows.Forms.Tools.ProgressBarAdv progressBar;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiTrimCustomerName;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiInventoryQtyRoundOff;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiInventoryRateRoundOff;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiDiscountRoundOff;
        private Syncfusion.Windows.Forms.Tools.SplitButton splitGenericActoions;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiLoadFailedEntries;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiRefreshLedgers;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetCustomerDetailFromGSTIN;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiCustomerNameFromAlias;
        private Syncfusion.WinForms.Controls.SfButton btnShowValidationErrors;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetInventoryNameFromAliasName;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetPlaceOfSupplyFromGSTIN;

        /// <summary>
        /// The transaction type is set on the shared metadata here, before any upload. Upload later
        /// accepts only rows whose TransactionType equals this same string.
        /// </summary>
        public SalesWithInventoryForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata) {
            InitializeComponent();
            this.fileUtility = fileUtility;
            stringUtility = new StringUtility();
            numberUtility = new NumberUtility();
            this.uiHelper = uiHelper;
            this.EntityMetadata = entityMetadata;
            this.EntityMetadata.TransactionType = "SALES WITH INVENTORY";
            this.ledgersMap = this.EntityMetadata.Ledgers;
        }

        /// <summary>
        /// Runs the base constructor first, then keeps the entity list. GetMaxRowCount and
        /// btnUpload_Click both check this list.
        /// </summary>
        public SalesWithInventoryForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, List<SalesWithInventoryEntity> salesWithInventoryEntities)
            : this(fileUtility, uiHelper, entityMetadata) {
            this.SalesWithInventoryEntities = salesWithInventoryEntities;
        }

        /// <summary>
        /// Resolved lazily: the roaming application data folder combined with a fixed subfolder.
        /// The result is cached so later reads skip the environment lookup.
        /// </summary>
        private string AppDataFolder {
            get {
                if (string.IsNullOrWhiteSpace(this._appDataFolder)) {
                    this._appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    this._appDataFolder = Path.Combine(this._appDataFolder, "PririRaApp");
                    return this._appDataFolder;
                }

                return this._appDataFolder;
            }
        }

        /// <summary>
        /// Shared workbook used when no company copy applies, kept under Data\Spreadsheet inside
        /// the app data folder.
        /// </summary>
        private string BaseCsvTemplateFilePath {
            get {
                return Path.Combine(this.AppDataFolder, "Data\\Spreadsheet\\SalesWithInventorySheet.xlsx");
            }
        }

        /// <summary>
        /// Finds the Status and Total headers, then copies the fill colour of the column just left
        /// of Total onto each Status cell whose text is not "Failed". This removes earlier
        /// highlights but leaves failed rows marked. For example, if Total is the tenth header
        /// (loop i = 9), totalColumnIndex becomes 10 and roundOffColumnIndex becomes 9, which is
        /// the column left of Total.
        /// </summary>
        private void ResetStatusColumnBackColor() {
            try {
                int totalRowCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                // An empty used range means there is no header row to scan, so nothing is
                // recoloured.
                if (totalRowCount == 0) {
                    return;
                }

                int headerRowTotalColumnCount = this.salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int activeGridRowCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                for (int i = 0; i < headerRowTotalColumnCount; i++) {
                    // Columns[i] counts from 0 within the row while Range takes 1-based columns,
                    // hence the i + 1.
                    if ("Status".Equals(this.salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText)) {
                        this.statusColumnIndex = i + 1;
                    }

                    if ("Total".Equals(this.salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText)) {
                        this.roundOffColumnIndex = i;
                        this.totalColumnIndex = i + 1;
                    }
                }

                // Both columns must be known. Otherwise there is either no Status cell to colour
                // or no colour to copy from.
                if (this.statusColumnIndex != -1 && this.roundOffColumnIndex != -1) {
                    // Rows run from actualDataStartRow up to two below the grid's row count. This
                    // loop does not stop at a blank row.
                    for (int rowIndex = this.actualDataStartRow; rowIndex < activeGridRowCount - 1; rowIndex++) {
                        if (!"Failed".Equals(this.salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.statusColumnIndex].DisplayText)) {
                            this.salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.statusColumnIndex].CellStyle.Color = this.salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.roundOffColumnIndex].CellStyle.Color;
                        }
                    }
                }
            } catch (Exception ex) {
                // The exception is rethrown so the calling handler decides what the user sees.
                _logger.Error("Exception while resetting status column back color. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// When the toggle is active, the company copy is used if it exists on disk. In every other
        /// case, including an empty company path, the base template is returned.
        /// </summary>
        private string CsvTemplateFilePath {
            get {
                if (toggleResetButton.ToggleState.Equals(ToggleButtonState.Active)) {
                    if (!string.IsNullOrWhiteSpace(this.CompanyTemplateFilePath) && this.fileUtility.IsFileExists(this.CompanyTemplateFilePath)) {
                        this._csvTemplatePath = this.CompanyTemplateFilePath;
                    } else {
                        this._csvTemplatePath = this.BaseCsvTemplateFilePath;
                    }
                } else {
                    this._csvTemplatePath = this.BaseCsvTemplateFilePath;
                }

                return this._csvTemplatePath;
            }
        }

        /// <summary>
        /// Returns an empty string when the metadata or its company is missing. Callers that check
        /// for emptiness, such as CsvTemplateFilePath, then fall back to the base template.
        /// </summary>
        private string CompanyTemplateFolderPath {
            get {
                if (this.EntityMetadata == null) {
                    _logger.Warn("Entity metadata is null while finding company template folder path.");
                    return string.Empty;
                }

                if (this.EntityMetadata.Company == null) {
                    _logger.Warn("Entity metadata's Company is null while finding company template folder path.");
                    return string.Empty;
                }

                // The Guid of the company names the per-company folder. The folder is laid out as
                // AppData\PririRaApp\Template\Tally\<guid>.
                if (string.IsNullOrWhiteSpace(this.EntityMetadata.Company.Guid.ToString())) {
                    _logger.Warn("Company name is null, empty or whitespace while finding company template folder path.");
                    return string.Empty;
                }

                return Path.Combine(this.AppDataFolder, "Template", "Tally", this.EntityMetadata.Company.Guid.ToString());
            }
        }

        /// <summary>
        /// Repeats the folder property's checks, then appends the fixed workbook name to that
        /// folder. The result is empty whenever the folder path would be empty.
        /// </summary>
        private string CompanyTemplateFilePath {
            get {
                if (this.EntityMetadata == null) {
                    _logger.Warn("Entity metadata is null while finding company template folder path.");
                    return string.Empty;
                }

                if (this.EntityMetadata.Company == null) {
                    _logger.Warn("Entity metadata's Company is null while finding company template folder path.");
                    return string.Empty;
                }

                if (string.IsNullOrWhiteSpace(this.EntityMetadata.Company.Guid.ToString())) {
                    _logger.Warn("Company name is null, empty or whitespace while finding company template folder path.");
                    return string.Empty;
                }

                return Path.Combine(this.CompanyTemplateFolderPath, "SalesWithInventory.xlsx");
            }
        }

        /// <summary>
        /// Fills blank Voucher_Type cells with a default. If exactly one sales voucher type exists,
        /// that one is used. If several exist, only an entry equal to "Sales" is used, and without
        /// one nothing is written. For ["Sales", "Sales Export"], every blank cell gets "Sales". A
        /// null or empty list writes nothing.
        /// </summary>
        private void SetDefaultVoucherType() {
            try {
                if (this.salesChildVoucherTypes != null && this.salesChildVoucherTypes.Count() == 1) {
                    var voucherType = this.salesChildVoucherTypes[0];
                    int activeGridRowCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    if (activeGridRowCount > 0) {
                        int colCount = this.salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                        for (int i = 0; i < colCount; i++) {
                            // Stops at the first Voucher_Type header, so a duplicate header
                            // further right is ignored here.
                            if ("Voucher_Type".Equals(this.salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText)) {
                                this.salesChildVoucherTypeColumnIndex = i + 1;
                                break;
                            }
                        }

                        // The bound includes the grid's last row. The loop ends early at the first
                        // row that is blank across all header columns, so cells below a gap stay
                        // untouched.
                        for (int rowIndex = this.actualDataStartRow; rowIndex < activeGridRowCount + 1; rowIndex++) {
                            if (this.salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, colCount].IsBlank) {
                                break;
                            }

                            // Only empty or whitespace cells are filled, so values the user typed
                            // are kept.
                            if (this.salesChildVoucherTypeColumnIndex != -1 && string.IsNullOrWhiteSpace(this.salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.salesChildVoucherTypeColumnIndex].Value)) {
                                this.salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.salesChildVoucherTypeColumnIndex].Value = voucherType.ToString();
                                // The value was written to the sheet model, so the grid cell is
                                // invalidated to repaint it.
                                salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.salesChildVoucherTypeColumnIndex);
                            }
                        }
                    }
                } else if (this.salesChildVoucherTypes != null && this.salesChildVoucherTypes.Count() > 1) {
                    // Exact, case-sensitive match: an entry such as "sales" does not count.
                    var voucherType = this.salesChildVoucherTypes.FirstOrDefault(s => s.Equals("Sales"));
                    if (string.IsNullOrWhiteSpace(voucherType)) {
                        _logger.Info("salesChildVoucherType is null, empty or whitespace. Not able to set Sales as Voucher Type.");
                        return;
                    }

                    int activeGridRowCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    if (activeGridRowCount > 0) {
                        int colCount = this.salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                        for (int i = 0; i < colCount; i++) {
                            if ("Voucher_Type".Equals(this.salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText)) {
                                this.salesChildVoucherTypeColumnIndex = i + 1;
                                break;
                            }
                        }

                        for (int rowIndex = this.actualDataStartRow; rowIndex < activeGridRowCount + 1; rowIndex++) {
                            if (this.salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, colCount].IsBlank) {
                                break;
                            }

                            if (this.salesChildVoucherTypeColumnIndex != -1 && string.IsNullOrWhiteSpace(this.salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.salesChildVoucherTypeColumnIndex].Value)) {
                                this.salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.salesChildVoucherTypeColumnIndex].Value = voucherType.ToString();
                                salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.salesChildVoucherTypeColumnIndex);
                            }
                        }
                    }
                }
            } catch (Exception ex) {
                _logger.Error("Exception while setting default voucher type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Sheet height: the spreadsheet's default row count, raised to the entity count plus 10
        /// spare rows when there are more entities than default rows, then raised again to the used
        /// range of the first worksheet. For example, with a default of 100, 150 entities and 120
        /// used rows, the result is 160.
        /// </summary>
        private int GetMaxRowCount() {
            try {
                int rowCount = this.salesWithInventorySpreadSheet.DefaultRowCount;
                if (this.SalesWithInventoryEntities != null && this.SalesWithInventoryEntities.Any() && this.SalesWithInventoryEntities.Count() > this.salesWithInventorySpreadSheet.DefaultRowCount) {
                    rowCount = Math.Max(rowCount, this.SalesWithInventoryEntities.Count() + 10);
                }

                rowCount = Math.Max(rowCount, this.salesWithInventorySpreadSheet.Workbook.Worksheets[0].UsedRange.Rows.Count());
                return rowCount;
            } catch (Exception ex) {
                _logger.Error("Exception while getting max row count. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Applies the computed height both to the grid registered under the first worksheet's name
        /// and to the active grid, and stores it for ClearTemplateFile. Without a workbook or
        /// worksheet, nothing changes and maxRowCount keeps its old value.
        /// </summary>
        private void SetSheetMaxRowCount() {
            try {
                if (this.salesWithInventorySpreadSheet.Workbook != null && this.salesWithInventorySpreadSheet.Workbook.Worksheets != null && this.salesWithInventorySpreadSheet.Workbook.Worksheets.Count > 0) {
                    IWorksheet worksheet = salesWithInventorySpreadSheet.Workbook.Worksheets[0];
                    this.maxRowCount = GetMaxRowCount();
                    (this.salesWithInventorySpreadSheet.GridCollection[worksheet.Name] as SfCellGrid).RowCount = this.maxRowCount;
                    salesWithInventorySpreadSheet.ActiveGrid.RowCount = this.maxRowCount;
                }
            } catch (Exception ex) {
                _logger.Error("Exception while setting sheet max row count. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The company check runs first, so nothing is written into the sheet for a mismatched
        /// company. Defaults are filled before validation so the filled cells are validated too.
        /// </summary>
        private void btnVerify_Click(object sender, EventArgs e) {
            try {
                if (!IsTallyAndPririRaCompanyMatch()) {
                    this.ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }

                this.SetDefaultVoucherType();
                this.SetInventoryUnitIfMissing();
                this.PopulateResultDataTableAndValidateData(showSuccessPopUp: true);
            } catch (DuplicateColumnException dce) {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(dce));
                this.ShowErrorMessage("Sales With Inventory sheet has duplicate header: " + dce.ColumnName, true);
            } catch (Exception ex) {
                string errMsg = "Exception while verifying the input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errMsg);
                this.ShowErrorMessage(errMsg, false);
            }
        }

        /// <summary>
        /// For rows with an inventory name but no unit, writes the base unit of the first stock
        /// item whose name equals the trimmed cell text. The match is exact and case-sensitive, and
        /// rows with no match are left blank. Existing units are never replaced.
        /// </summary>
        private void SetInventoryUnitIfMissing() {
            try {
                int totalRowCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (totalRowCount == 0) {
                    return;
                }

                int headerRowTotalColumnCount = this.salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int inventoryNameIndex = -1, inventoryUnitIndex = -1;
                for (int i = 0; i < headerRowTotalColumnCount; i++) {
                    if ("Inventory_Name".Equals(this.salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText)) {
                        inventoryNameIndex = i + 1;
                    } else if ("Inventory_UOM".Equals(this.salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText)) {
                        inventoryUnitIndex = i + 1;
                    }
                }

                if (inventoryNameIndex != -1 && inventoryUnitIndex != -1) {
                    int activeGridRowCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    for (int rowIndex = this.actualDataStartRow; rowIndex < activeGridRowCount + 1; rowIndex++) {
                        // The first row blank across the header's width ends the scan, as in the
                        // voucher type fill.
                        if (salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, headerRowTotalColumnCount].IsBlank) {
                            break;
                        }

                        string inventoryName = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameIndex].DisplayText;
                        string inventoryUnit = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitIndex].DisplayText;
                        if (!string.IsNullOrWhiteSpace(inventoryName) && string.IsNullOrWhiteSpace(inventoryUnit)) {
                            foreach (StockItem stockItem in this.stockItems) {
                                if (stockItem != null && inventoryName.Trim().Equals(stockItem.Name)) {
                                    // The stock item's unit is trimmed before writing, so
                                    // surrounding spaces from the stock list do not reach the
                                    // sheet.
                                    salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitIndex].Value = stockItem.BaseUnits.Trim();
                                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryUnitIndex);
                                    break;
                                }
                            }
                        }
                    }
                }
            } catch (Exception ex) {
                _logger.Error("Exception while setting inventory unit is missing. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Thin wrapper over the helper that logs the failure and rethrows it to the click handler.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch() {
            try {
                return this.uiHelper.IsTallyAndPririRaCompanyMatch(this.EntityMetadata);
            } catch (Exception ex) {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Upload runs the validation without a success popup and stops on failure or when no rows
        /// result. It then groups rows by Invoice_Number so each invoice goes out in one request.
        /// Invoice numbers that have any row with a status other than "NotStarted" are withheld
        /// entirely. Afterwards it builds status totals, clears the progress bar and exports every
        /// row.
        /// </summary>
        private void btnUpload_Click(object sender, EventArgs e) {
            try {
                if (!IsTallyAndPririRaCompanyMatch()) {
                    this.ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }

                bool isValidate = PopulateResultDataTableAndValidateData(showSuccessPopUp: false);
                if (!isValidate) {
                    return;
                }

                if (this.ResultDataTable.Rows.Count == 0) {
                    this.ShowErrorMessage("No data found to upload. Kindly enter valid data.", true);
                    return;
                }

                // The progress bar maximum is the number of result rows. Each invoice then
                // advances it by its row count.
                this.ShowProgressBar("Upload", this.ResultDataTable.Rows.Count, isFullMessage: false);
                // A fresh sheet, one not opened with entities, has its layout saved as the company
                // template before the upload goes on.
                if (SalesWithInventoryEntities == null || SalesWithInventoryEntities.Any() == false) {
                    this.SaveTemplateFile();
                }

                string savedCsvFilePath = Path.Combine(this.AppDataFolder, "Output");
                // The file name comes from the local time in day-month-year_hour-minute-second
                // form, so one run per second gets its own file.
                string csvName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                savedCsvFilePath = Path.Combine(savedCsvFilePath, csvName);
                Dictionary<string, List<DataRow>> invoiceNumberDataRowsMap = new Dictionary<string, List<DataRow>>();
                List<string> invoiceNumbersWhereValidationIssueExist = new List<string>();
                int i = 1;
                foreach (DataRow dataRow in this.ResultDataTable.Rows) {
                    _logger.Info(string.Format("*****************START PROCESSING ROW #{0}***********************", i));
                    // Each row is validated again here. A row whose Status is no longer
                    // "NotStarted" afterwards is not queued, and its invoice number is recorded as
                    // having issues.
                    Validator.Validate(dataRow, this.EntityMetadata);
                    if (!"NotStarted".Equals(dataRow["Status"].ToString())) {
                        _logger.Info(string.Format("*****************ROW #{0} IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************", i));
                        invoiceNumbersWhereValidationIssueExist.Add(dataRow["Invoice_Number"].ToString());
                    } else {
                        if (PreProcessorUploader != null) {
                            _logger.Info("Start Preprocessing the row.");
                            PreProcessorUploader.Process(dataRow);
                            _logger.Info("Successfull preprocessed the row.");
                        }

                        string invoiceNumber = dataRow["Invoice_Number"].ToString();
                        // Rows are grouped under the invoice number text, so rows of one invoice
                        // may be spread anywhere in the sheet.
                        if (!invoiceNumberDataRowsMap.ContainsKey(invoiceNumber)) {
                            invoiceNumberDataRowsMap[invoiceNumber] = new List<DataRow>();
                        }

                        invoiceNumberDataRowsMap[invoiceNumber].Add(dataRow);
                        i++;
                    }
                }

                // Suppose invoice A has rows r1 ("NotStarted") and r2 (changed by validation).
                // Then A is in the issue list, r1 is marked Failed with the comment below, r2
                // keeps its own status, and nothing of A is uploaded.
                foreach (string invoiceNumber in invoiceNumberDataRowsMap.Keys) {
                    if (!invoiceNumbersWhereValidationIssueExist.Contains(invoiceNumber.ToString())) {
                        List<DataRow> rows = invoiceNumberDataRowsMap[invoiceNumber];
                        Upload(rows);
                        IncrementProgressBarValue(rows.Count);
                    } else {
                        List<DataRow> rows = invoiceNumberDataRowsMap[invoiceNumber];
                        if (rows != null) {
                            foreach (DataRow dr in rows) {
                                dr["StatusComments"] = "There is another invoice in inputs has validation issues.";
                                dr["Status"] = "Failed";
                            }
                        }
                        // Withheld invoices still advance the progress bar by the rows that were
                        // queued for them.
                        IncrementProgressBarValue(rows.Count);
                    }
                }

                int totalCount = 0, failedCount = 0;
                this.PopulateUploadStatusDetails(out totalCount, out failedCount);
                this.ResetProgressBar();
                // The export holds the whole result table, including failed rows with their status
                // comments, so the CSV shows what happened to each row.
                uiHelper.Export(savedCsvFilePath, this.ResultDataTable);
                if (MessageBox.Show("Upload Completed!.\nResult CSV is also generated at " + savedCsvFilePath + ". Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes) {
                    // Opens the CSV with the application the system associates with that file
                    // type.
                    Process.Start(savedCsvFilePath);
                }
            } catch (DuplicateColumnException dce) {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(dce));
                this.ShowErrorMessage("Sales With Inventory sheet has duplicate header: " + dce.ColumnName, true);
            } catch (Exception ex) {
                string errMsg = "Exception while uploading the file. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errMsg);
                this.ShowErrorMessage(errMsg, false);
            }
        }

        /// <summary>
        /// Reopening the chosen template replaces whatever is in the sheet. With the toggle active
        /// and a saved company copy, that copy is loaded instead of the base workbook.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e) {
            try {
                salesWithInventorySpreadSheet.Open(this.CsvTemplateFilePath);
            } catch (Exception ex) {
                string errMsg = "Exception while resetting the sales spread sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errMsg);
                this.ShowErrorMessage(errMsg, false);
            }
        }

        /// <summary>
        /// Opens the saved company template with XlsIO and clears every worksheet from index 2
        /// onward. In the first worksheet it clears rows actualDataStartRow through maxRowCount
        /// across the used columns, both content and data validations. It then saves over the same
        /// file, so later resets load the layout without the entered data. Nothing happens if the
        /// file does not exist.
        /// </summary>
        private void ClearTemplateFile() {
            try {
                if (this.fileUtility.IsFileExists(this.CompanyTemplateFilePath)) {
                    using (ExcelEngine excelEngine = new ExcelEngine()) {
                        IApplication application = excelEngine.Excel;
                        application.DefaultVersion = ExcelVersion.Excel2016;
                        application.Workbooks.Add(this.CompanyTemplateFilePath);
                        IWorkbook workbook = application.Workbooks[0];
                        IWorksheet worksheet = workbook.Worksheets[0];
                        // Starts at 2, so the first two worksheets are not cleared by this loop.
                        for (int i = 2; i < workbook.Worksheets.Count; i++) {
                            workbook.Worksheets[i].Clear();
                        }

                        int colCount = worksheet.UsedRange.Columns.Count();
                        worksheet.Range[this.actualDataStartRow, 1, this.maxRowCount, colCount].Clear();
                        worksheet.Range[this.actualDataStartRow, 1, this.maxRowCount, colCount].Clear(ExcelClearOptions.ClearDataValidations);
                        workbook.SaveAs(this.CompanyTemplateFilePath);
                    }
                }
            } catch (Exception ex) {
                _logger.Error("Excpetion while clearing the template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Creates the company folder, saves the current spreadsheet there and then strips its data
        /// rows. Failures are logged and not rethrown, so a template problem does not stop the
        /// upload that called it.
        /// </summary>
        private void SaveTemplateFile() {
            try {
                this.fileUtility.CreateFolder(this.CompanyTemplateFolderPath);
                this.salesWithInventorySpreadSheet.SaveAs(this.CompanyTemplateFilePath);
                this.ClearTemplateFile();
            } catch (Exception ex) {
                _logger.Error("Exception while saving template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        private void Upload(List<DataRow> rows) {
            // This function takes the rows of an invoice, prepares the request and sends the request to Tally.
            try {
                // An empty invoice group is an error. The catch below turns it into failed
                // statuses instead of passing it up.
                if (rows == null || rows.Count == 0) {
                    throw new Exception("rows are null or there are no row in collection.");
                }

                // The first row's TransactionType stands for the whole group. Only the value the
                // constructor puts on the metadata leads to a request, and any other value fails
                // the group.
                string transactionType = rows[0]["TransactionType"].ToString();
                if (string.IsNullOrWhiteSpace(transactionType)) {
                    throw new Exception("Invalid Transaction Type. It is null, empty or whitespace.");
                }

                string request = string.Empty;
                if (transactionType == "SALES WITH INVENTORY") {
                    request = this.GetSalesWithInventoryRequest(rows);
                } else {
                    throw new Exception("Invalid Transaction Type.");
                }

                // An empty request is not sent, and the rows keep whatever status they have.
                if (!string.IsNullOrWhiteSpace(request)) {
                    this.uiHelper.SendRequest(rows, request);
                }
            } catch (Exception ex) {
                // Any failure marks every row of this invoice Failed with the exception detail.
                // The caller's loop then carries on with the remaining invoices.
                string statusComment = "Exception while uploading the data into tally. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                foreach (DataRow dr in rows) {
                    dr["StatusComments"] = statusComment;
                    dr["Status"] = "Failed";
                }

                _logger.Error(statusComment);
            }
        }
    }
}
