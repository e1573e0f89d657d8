/*
 * Hosts a spreadsheet grid where sales-with-inventory rows are entered, checked and then sent to
 * Zoho as invoices. On load it clears the saved template, fetches party ledgers, stock items and
 * voucher types, builds the GSTIN lookups, sets up the dropdowns and opens the template sheet.
 * Verify and Upload both call PopulateResultDataTableAndValidateData to fill ResultDataTable from
 * the sheet. Upload then groups rows by Invoice_Number, sends each group through Upload and writes
 * the statuses back into the sheet before exporting a CSV. Column index fields start at -1 and are
 * set by matching header text in sheet row 1, and data starts at actualDataStartRow.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessLayer;
using JaldeTix.Helper.Interface;
using log4net;
using PreProcessorLoader.Interface;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator.Interface;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.WinForms.Controls;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.XlsIO;
using Utility;
using Utility.ExceptionHelper;
using Utility.Interface;
using ZohoBusinessLayer;
using ZohoBusinessLayer.Interface;

namespace JaldeTix
{
    public partial class ZohoSalesWithInventoryForm : Form
    {
        private IPreProcessorLoader PreProcessorLoader;
        /// <summary>
        /// Optional per-row preprocessor. btnUpload_Click runs it on each row that is still
        /// "NotStarted" after validation, and skips it when this field is null.
        /// </summary>
        private IPreProcessorUploader PreProcessorUploader;
        /// <summary>
        /// Called on every ResultDataTable row with EntityMetadata before upload. The row's Status
        /// afterwards decides whether the row and its invoice group are uploaded.
        /// </summary>
        private IValidator Validator;
        private IEntityMetadata EntityMetadata;
        private IFileUtility fileUtility;
        private IStringUtility stringUtility;
        private INumberUtility numberUtility;
        private IUIHelper uiHelper;
        private string _appDataFolder;
        private string _csvTemplatePath;
        private bool doRunTimeChecks;
        private bool copyPasteEventTriggered;
        private bool cellValueChangedEventTriggered;
        private IContainer components;
        private Spreadsheet salesWithInventorySpreadSheet;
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
        private SpreadsheetRibbon purchaseSpreadsheetRibbon;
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

        /// <summary>
        /// Column indexes are 1-based sheet column numbers, taken from a zero-based header scan
        /// position plus one. A value of -1 means that header has not been matched yet.
        /// </summary>
        private int customerNameColumnIndex = -1;
        private int statusColumnIndex = -1;
        private int statusCommentsColumnIndex = -1;
        private int salesLedgerNameColumnIndex = -1;
        private int totalColumnIndex = -1;
        private int narrationColumnIndex = -1;
        private int inventoryAmountColumnIndex = -1;
        /// <summary>
        /// Set by ResetStatusColumnBackColor to the column just left of Total. For example, Total
        /// at zero-based scan position 9 gives totalColumnIndex 10 and this index 9.
        /// </summary>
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
        /// <summary>
        /// First data row on the sheet (1-based), with headers in row 1. Sheet row r pairs with
        /// ResultDataTable row r - 3, which PopulateUploadStatusDetails, HasAnyFailedRecords and
        /// ReloadFailedEntries all rely on.
        /// </summary>
        private int actualDataStartRow = 3;
        /// <summary>
        /// Keyed by ledger category. Only "SalesPartyNameLedgers" is read here, for invoice
        /// creation, name lookup and the GSTIN maps. The constructor replaces this instance with
        /// EntityMetadata.Ledgers.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// Filled from the sheet during validation, one DataRow per data row in sheet order. Its
        /// Status and StatusComments columns are rewritten during upload and copied back into the
        /// sheet.
        /// </summary>
        private DataTable ResultDataTable = new DataTable();
        /// <summary>
        /// Cache of Zoho inventory items. PopulateStockItems fetches it only while it is null or
        /// empty, and Upload passes it to invoice creation.
        /// </summary>
        private List<StockItem> stockItems = new List<StockItem>();
        private List<string> invalidInputSalesPartyNameLedgers = new List<string>();
        private List<string> invalidInputSalesLedgers = new List<string>();
        private List<string> invalidInputTaxLedgers = new List<string>();
        private List<StockItem> invalidInventoryItems = new List<StockItem>();
        private Dictionary<string, List<string>> inputLedgers = new Dictionary<string, List<string>>();
        /// <summary>
        /// Both maps are built from party ledgers that have a non-blank name and GSTIN. When a name
        /// or GSTIN repeats, the last ledger seen wins. Keys use the default case-sensitive
        /// comparer.
        /// </summary>
        private Dictionary<string, Ledger> CustomerNameToGSTINMap = new Dictionary<string, Ledger>();
        private Dictionary<string, Ledger> GSTINToCustomerMap = new Dictionary<string, Ledger>();
        /// <summary>
        /// Falls back to the single entry "Sales" on load. While it holds exactly one value,
        /// SetDefaultVoucherType copies that value into blank Voucher_Type cells.
        /// </summary>
        private List<string> salesChildVoucherTypes = new List<string>();
        private List<SalesWithInventoryEntity> SalesWithInventoryEntities = new List<SalesWithInventoryEntity>();

        /// <summary>
        /// Sets TransactionType on the supplied metadata object and takes ledgersMap from it.
        /// ZohoConfiguration is assigned here, before Load reads it through the template paths and
        /// Zoho calls.
        /// </summary>
        public ZohoSalesWithInventoryForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, IZohoConfiguration zohoConfiguration)
        {
            InitializeComponent();
            ZohoConfiguration = zohoConfiguration;
            this.fileUtility = fileUtility;
            stringUtility = new StringUtility();
            numberUtility = new NumberUtility();
            this.uiHelper = uiHelper;
            EntityMetadata = entityMetadata;
            EntityMetadata.TransactionType = "SALES WITH INVENTORY";
            ledgersMap = EntityMetadata.Ledgers;
        }

        /// <summary>
        /// Chains to the main constructor so all of its setup runs first, then keeps the given
        /// entity list.
        /// </summary>
        public ZohoSalesWithInventoryForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, List<SalesWithInventoryEntity> salesWithInventoryEntities, IZohoConfiguration zohoConfiguration)
            : this(fileUtility, uiHelper, entityMetadata, zohoConfiguration)
        {
            SalesWithInventoryEntities = salesWithInventoryEntities;
        }

        public IZohoConfiguration ZohoConfiguration { get; set; }

        /// <summary>
        /// Computed on first access and cached in _appDataFolder: the user's application data
        /// folder with an app subfolder appended. Input, Output, Template and Data paths all hang
        /// off this folder.
        /// </summary>
        private string AppDataFolder
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_appDataFolder))
                {
                    _appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    _appDataFolder = Path.Combine(_appDataFolder, "PririRaApp");
                    return _appDataFolder;
                }
                return _appDataFolder;
            }
        }

        private string BaseCsvTemplateFilePath
        {
            get
            {
                return Path.Combine(AppDataFolder, @"Data\Spreadsheet\Zoho\SalesWithInventorySheet.xlsx");
            }
        }

        /// <summary>
        /// Restores the normal background of Status cells that do not read "Failed". Each one gets
        /// the style colour of the cell on the same row just left of Total, undoing earlier red or
        /// green fills. The header scan overwrites the index fields on every match, so a repeated
        /// header keeps its last position. Recolouring is skipped while either index is still -1.
        /// </summary>
        private void ResetStatusColumnBackColor()
        {
            try
            {
                // An empty used range means there is no header row to scan, so there is nothing to
                // reset.
                if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                var columns = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                var rows = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                for (var index = 0; index < columns; index++)
                {
                    if ("Status".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        statusColumnIndex = index + 1;
                    }
                    if ("Total".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        roundOffColumnIndex = index;
                        totalColumnIndex = index + 1;
                    }
                }
                if (statusColumnIndex != -1 && roundOffColumnIndex != -1)
                {
                    for (var row = actualDataStartRow; row < rows - 1; row++)
                    {
                        if (!"Failed".Equals(salesWithInventorySpreadSheet.ActiveSheet.Range[row, statusColumnIndex].DisplayText))
                        {
                            salesWithInventorySpreadSheet.ActiveSheet.Range[row, statusColumnIndex].CellStyle.Color = salesWithInventorySpreadSheet.ActiveSheet.Range[row, roundOffColumnIndex].CellStyle.Color;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while resetting status column back color. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// With the reset toggle active, the organisation's saved template is preferred when its
        /// path is non-blank and the file exists. Otherwise, and whenever the toggle is inactive,
        /// the base template is used. When CompanyTemplateFolderPath is empty, Path.Combine yields
        /// just "SalesWithInventory.xlsx", so the existence check decides the outcome.
        /// </summary>
        private string CsvTemplateFilePath
        {
            get
            {
                if (toggleResetButton.ToggleState.Equals(ToggleButtonState.Active))
                {
                    if (!string.IsNullOrWhiteSpace(CompanyTemplateFilePath) && fileUtility.IsFileExists(CompanyTemplateFilePath))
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
        /// Returns an empty string and logs a warning when there is no configuration or no
        /// OrganizationId. Otherwise it returns Template\Zoho\&lt;OrganizationId&gt; under
        /// AppDataFolder, which gives each organisation its own template.
        /// </summary>
        private string CompanyTemplateFolderPath
        {
            get
            {
                if (ZohoConfiguration == null)
                {
                    _logger.Warn("ZohoConfiguration is null while finding company template folder path.");
                    return string.Empty;
                }
                if (string.IsNullOrWhiteSpace(ZohoConfiguration.OrganizationId))
                {
                    _logger.Warn("OrganizationId is null, empty or whitespace while finding company template folder path.");
                    return string.Empty;
                }
                return Path.Combine(AppDataFolder, "Template", "Zoho", ZohoConfiguration.OrganizationId);
            }
        }

        private string CompanyTemplateFilePath
        {
            get
            {
                return Path.Combine(CompanyTemplateFolderPath, "SalesWithInventory.xlsx");
            }
        }

        /// <summary>
        /// Acts only when exactly one child voucher type is known, so it never chooses between
        /// several types. It finds the Voucher_Type column, then walks down from the first data row
        /// and fills blank cells in that column. It stops at the first row that is blank across all
        /// used columns. For example, with ["Sales"], filled rows 3–5 and a blank row 6, rows 3–5
        /// with an empty Voucher_Type get "Sales" and the walk stops at row 6.
        /// </summary>
        private void SetDefaultVoucherType()
        {
            try
            {
                if (salesChildVoucherTypes != null && salesChildVoucherTypes.Count() == 1)
                {
                    var defaultSalesChildVoucherType = salesChildVoucherTypes[0];
                    var rows = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    if (rows > 0)
                    {
                        var columns = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                        for (int index = 0; index < columns; index++)
                        {
                            if ("Voucher_Type".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                            {
                                salesChildVoucherTypeColumnIndex = index + 1;
                                break;
                            }
                        }
                        // The bound includes the grid's last row, and the blank-row check ends the
                        // walk earlier on sheets with trailing empty rows.
                        for (int row = actualDataStartRow; row < rows + 1; row++)
                        {
                            if (salesWithInventorySpreadSheet.ActiveSheet.Range[row, 1, row, columns].IsBlank)
                            {
                                break;
                            }
                            if (salesChildVoucherTypeColumnIndex != -1 && string.IsNullOrWhiteSpace(salesWithInventorySpreadSheet.ActiveSheet.Range[row, salesChildVoucherTypeColumnIndex].Value))
                            {
                                salesWithInventorySpreadSheet.ActiveSheet.Range[row, salesChildVoucherTypeColumnIndex].Value = defaultSalesChildVoucherType.ToString();
                                // The value is written to the sheet model, so the grid cell is
                                // invalidated to repaint the new text.
                                salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, salesChildVoucherTypeColumnIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting default voucher type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Default voucher types are filled in before validation so that blank Voucher_Type cells
        /// do not fail it. Duplicate headers get a short message naming the column, and other
        /// errors show the full exception detail.
        /// </summary>
        private void btnVerify_Click(object sender, EventArgs e)
        {
            try
            {
                SetDefaultVoucherType();
                PopulateResultDataTableAndValidateData(showSuccessPopUp: true);
            }
            catch (DuplicateColumnException dcEx)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(dcEx));
                ShowErrorMessage("Sales With Inventory sheet has duplicate header: " + dcEx.ColumnName, true);
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while verifying the input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Validates, groups rows by Invoice_Number and creates one Zoho invoice per group. A row
        /// left in any status other than "NotStarted" after the Validator is kept out of the
        /// groups, and its invoice number is marked invalid. Every grouped row of that invoice is
        /// then marked Failed without being uploaded. For example, if INV1 has row A still
        /// NotStarted and row B failed, A is grouped, B is skipped, and A later fails with the
        /// "another invoice" comment. B keeps whatever status validation gave it.
        /// </summary>
        private void btnUpload_Click(object sender, EventArgs e)
        {
            try
            {
                var areAllRowsValid = PopulateResultDataTableAndValidateData(false);
                if (!areAllRowsValid)
                {
                    return;
                }
                if (ResultDataTable.Rows.Count == 0)
                {
                    ShowErrorMessage("No data found to upload. Kindly enter valid data.", true);
                    return;
                }
                // The progress maximum is the total row count, and each processed invoice group
                // advances it by its own row count.
                ShowProgressBar("Upload", ResultDataTable.Rows.Count, isFullMessage: false);
                // Saves the current sheet as the organisation template, then strips its data rows,
                // so the next session opens with the same layout but no entries. SaveTemplateFile
                // only logs its errors, so a failed save does not stop the upload.
                SaveTemplateFile();
                var outputFolderPath = Path.Combine(AppDataFolder, "Output");
                // Timestamp down to the second, so runs that are at least a second apart write
                // separate result files.
                var outputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                var outputFilePath = Path.Combine(outputFolderPath, outputFileName);
                Dictionary<string, List<DataRow>> rowsPerInvoice = new Dictionary<string, List<DataRow>>();
                List<string> invalidInvoiceNumbers = new List<string>();
                var index = 1;

                foreach (DataRow row in ResultDataTable.Rows)
                {
                    _logger.Info(string.Format("*****************START PROCESSING ROW #{0}***********************", index));
                    Validator.Validate(row, EntityMetadata);
                    if (!"NotStarted".Equals(row["Status"].ToString()))
                    {
                        _logger.Info(string.Format("*****************ROW #{0} IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************", index));
                        invalidInvoiceNumbers.Add(row["Invoice_Number"].ToString());
                        continue;
                    }
                    if (PreProcessorUploader != null)
                    {
                        _logger.Info("Start Preprocessing the row.");
                        PreProcessorUploader.Process(row);
                        _logger.Info("Successfull preprocessed the row.");
                    }
                    var invoiceNumber = row["Invoice_Number"].ToString();
                    if (!rowsPerInvoice.ContainsKey(invoiceNumber))
                    {
                        rowsPerInvoice[invoiceNumber] = new List<DataRow>();
                    }
                    rowsPerInvoice[invoiceNumber].Add(row);
                    index++;
                }
                foreach (var invoiceNumber in rowsPerInvoice.Keys)
                {
                    if (!invalidInvoiceNumbers.Contains(invoiceNumber.ToString()))
                    {
                        var rows = rowsPerInvoice[invoiceNumber];
                        Upload(rows);
                        IncrementProgressBarValue(rows.Count);
                    }
                    else
                    {
                        var rows = rowsPerInvoice[invoiceNumber];
                        if (rows != null)
                        {
                            foreach (var row in rows)
                            {
                                row["StatusComments"] = "There is another invoice in inputs has validation issues.";
                                row["Status"] = "Failed";
                            }
                        }
                        IncrementProgressBarValue(rows.Count);
                    }
                }
                int successCount;
                int failedCount;
                // Copies each row's final Status and StatusComments back into the sheet before the
                // whole table, failed rows included, is exported to the CSV.
                PopulateUploadStatusDetails(out successCount, out failedCount);
                ResetProgressBar();
                uiHelper.Export(outputFilePath, ResultDataTable);
                if (MessageBox.Show("Upload Completed!.\nResult CSV is also generated at " + outputFilePath + ". Do you want to Open it?", "Success", System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.Yes)
                {
                    Process.Start(outputFilePath);
                }
            }
            catch (DuplicateColumnException dcEx)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(dcEx));
                ShowErrorMessage("Sales With Inventory sheet has duplicate header: " + dcEx.ColumnName, true);
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while uploading the file. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Reopens the template chosen by CsvTemplateFilePath, which discards whatever is currently
        /// in the grid.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                salesWithInventorySpreadSheet.Open(CsvTemplateFilePath);
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while resetting the sales spread sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Called on form load, so the template opened afterwards starts without leftover data
        /// rows.
        /// </summary>
        private void ClearTemplateFile()
        {
            // CsvTemplateFilePath depends on the reset toggle. With it active this clears the
            // organisation template, otherwise the base template.
            ClearTemplateFile(CsvTemplateFilePath);
        }

        /// <summary>
        /// Edits the template file directly with XlsIO, separately from the grid. Worksheets from
        /// index 2 onward are cleared completely, and on the first worksheet every cell from
        /// actualDataStartRow to the end of the used range is cleared. The header rows above are
        /// kept and the file is overwritten in place. A missing file is left alone, and errors are
        /// logged and rethrown.
        /// </summary>
        private void ClearTemplateFile(string templateFilePath)
        {
            try
            {
                if (fileUtility.IsFileExists(templateFilePath))
                {
                    using (ExcelEngine excelEngine = new ExcelEngine())
                    {
                        IApplication application = excelEngine.Excel;
                        application.DefaultVersion = ExcelVersion.Excel2016;
                        application.Workbooks.Add(templateFilePath);

                        IWorkbook book = application.Workbooks[0];
                        IWorksheet sheet = book.Worksheets[0];
                        for (int index = 2; index < book.Worksheets.Count; index++)
                        {
                            book.Worksheets[index].Clear();
                        }
                        var columnCount = sheet.UsedRange.Columns.Count();
                        var rowCount = sheet.UsedRange.Rows.Count();
                        sheet.Range[actualDataStartRow, 1, rowCount, columnCount].Clear();
                        book.SaveAs(templateFilePath);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Excpetion while clearing the template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Creates the organisation folder if needed, saves the live grid there, then removes its
        /// data rows with ClearTemplateFile. Exceptions are logged but not rethrown, so callers
        /// continue.
        /// </summary>
        private void SaveTemplateFile()
        {
            try
            {
                fileUtility.CreateFolder(CompanyTemplateFolderPath);
                salesWithInventorySpreadSheet.SaveAs(CompanyTemplateFilePath);
                ClearTemplateFile(CompanyTemplateFilePath);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Sends one invoice group to Zoho in a single call. Every row in the group gets the
        /// response message as its comment, and the status is "Uploaded" only when the message
        /// contains the success text, otherwise "Failed". An exception during creation marks every
        /// row in the group Failed with the error detail and is not rethrown, so btnUpload_Click
        /// goes on to the next group.
        /// </summary>
        private void Upload(List<DataRow> rows)
        {
            try
            {
                if (rows == null || rows.Count == 0)
                {
                    throw new Exception("rows are null or there are no row in collection.");
                }
                IZohoInvoiceBl customerPaymentBl = new ZohoInvoiceBl();

                // Needs the "SalesPartyNameLedgers" entry in ledgersMap, which
                // SetGstInToCustomerNameMap adds on load when it is missing, and the stock items
                // cached by PopulateStockItems.
                var createResponse = customerPaymentBl.CreateZohoInvoiceForSalesWithInventory(ZohoConfiguration, rows, ledgersMap["SalesPartyNameLedgers"], stockItems);
                foreach (var row in rows)
                {
                    row["StatusComments"] = createResponse.message;
                    row["Status"] = createResponse.message.Contains("The invoice has been created.") ? "Uploaded" : "Failed";
                }
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while uploading the data into zoho. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                foreach (var row in rows)
                {
                    row["StatusComments"] = errorMessage;
                    row["Status"] = "Failed";
                }

                _logger.Error(errorMessage);
            }
        }

        /// <summary>
        /// Fetches the inventory from Zoho only when the cache is null or empty, so later calls
        /// reuse the first result.
        /// </summary>
        private void PopulateStockItems()
        {
            try
            {
                if (this.stockItems == null || this.stockItems.Count == 0)
                {
                    IZohoInventoryBl inventoryBl = new ZohoInventoryBl();
                    this.stockItems = inventoryBl.GetZohoInventories(ZohoConfiguration);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating stock names. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Supplies "Sales" as the only type when none are set, which makes SetDefaultVoucherType
        /// fill blank voucher cells.
        /// </summary>
        private void PopulateSalesChildVoucherTypes()
        {
            try
            {
                if (salesChildVoucherTypes == null || salesChildVoucherTypes.Count == 0)
                {
                    salesChildVoucherTypes = new List<string>
                    {
                        "Sales"
                    };
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating sales child voucher types. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Compares names case-insensitively by lower-casing both sides and returns the first
        /// match, or null when there is none. A null name throws once the list has an entry to
        /// compare, and a missing "SalesPartyNameLedgers" key throws KeyNotFoundException. Both are
        /// logged and rethrown.
        /// </summary>
        private Ledger GetSalesLedgerByName(string name)
        {
            try
            {
                return ledgersMap["SalesPartyNameLedgers"].FirstOrDefault(s => name.ToLower().Equals(s.Name.ToLower()));
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while getting purchase ledger for name. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                throw;
            }
        }

        /// <summary>
        /// Writes each ResultDataTable row's status and comment to sheet row actualDataStartRow +
        /// position. Failed rows get a red fill and all other rows green, with white centred text,
        /// and the counts are tallied as it goes. It relies on statusColumnIndex and
        /// statusCommentsColumnIndex already pointing at the right columns. For example, statuses
        /// Uploaded, Failed, Uploaded go to sheet rows 3–5 and give successCount 2 and failedCount
        /// 1.
        /// </summary>
        private void PopulateUploadStatusDetails(out int successCount, out int failedCount)
        {
            try
            {
                var row = actualDataStartRow;
                successCount = 0;
                failedCount = 0;
                foreach (DataRow dataRow in ResultDataTable.Rows)
                {
                    var status = dataRow["Status"].ToString();
                    salesWithInventorySpreadSheet.ActiveSheet.Range[row, statusColumnIndex].Value = status;
                    salesWithInventorySpreadSheet.ActiveSheet.Range[row, statusCommentsColumnIndex].Value = dataRow["StatusComments"].ToString();
                    salesWithInventorySpreadSheet.ActiveSheet.Range[row, statusColumnIndex].CellStyle.Color = "Failed".Equals(status) ? Color.Red : Color.Green;
                    salesWithInventorySpreadSheet.ActiveSheet.Range[row, statusColumnIndex].CellStyle.Font.Color = ExcelKnownColors.White;
                    salesWithInventorySpreadSheet.ActiveSheet.Range[row, statusColumnIndex].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    salesWithInventorySpreadSheet.ActiveSheet.Range[row, statusColumnIndex].CellStyle.FillPattern = ExcelPattern.Solid;
                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, statusColumnIndex);
                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, statusCommentsColumnIndex);
                    row++;
                    if ("Failed".Equals(status))
                    {
                        failedCount += 1;
                    }
                    else
                    {
                        successCount += 1;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating the upload status details. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads the Status cell of as many sheet rows as ResultDataTable holds, starting at the
        /// first data row. It returns true if any of them reads "Failed", and it scans the whole
        /// range without stopping at the first match.
        /// </summary>
        private bool HasAnyFailedRecords()
        {
            try
            {
                bool resultBoolean = false;
                for (int row = actualDataStartRow; row < actualDataStartRow + ResultDataTable.Rows.Count; row++)
                {
                    var status = salesWithInventorySpreadSheet.ActiveSheet.Range[row, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(status) && "Failed".Equals(status))
                    {
                        resultBoolean = true;
                    }
                }
                return resultBoolean;
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while checking has any failed records. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                throw;
            }
        }

        /// <summary>
        /// Keeps only rows whose status is "Failed" or blank, then saves the sheet under Input with
        /// a timestamp name and reopens that file. Stepping row back after each DeleteRow rechecks
        /// the row that moved up into the deleted slot. For example, with Uploaded, Failed and
        /// blank in rows 3–5, row 3 is deleted, the Failed row moves up to 3 and is checked again,
        /// and then it is kept.
        /// </summary>
        private void ReloadFailedEntries()
        {
            try
            {
                if (!HasAnyFailedRecords())
                {
                    // Nothing is deleted or saved when there are no failures; the user is told so
                    // instead.
                    ShowSuccessMessage("There are no Failed records in Sheet.");
                    return;
                }
                for (var row = actualDataStartRow; row < actualDataStartRow + ResultDataTable.Rows.Count; row++)
                {
                    var status = salesWithInventorySpreadSheet.ActiveSheet.Range[row, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(status) && !"Failed".Equals(status))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.DeleteRow(row);
                        row--;
                    }
                }
                var inputFolderPath = Path.Combine(AppDataFolder, "Input");
                var inputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
                var inputFilePath = Path.Combine(inputFolderPath, inputFileName);
                salesWithInventorySpreadSheet.Workbook.SaveAs(inputFilePath);
                salesWithInventorySpreadSheet.Open(inputFilePath);
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while reloading failed entries. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                throw;
            }
        }

        /// <summary>
        /// The order matters here. The template is cleared before it is opened, ledgers are loaded
        /// before the GSTIN maps are built from them, and the stock items and voucher types are
        /// loaded before the dropdown setup calls that follow. The sheet is opened last. Any
        /// failure is logged and shown, and the form stays open.
        /// </summary>
        private void SalesWithInventoryForm_Load(object sender, EventArgs e)
        {
            try
            {
                this.Text = "Zoho - SalesWithInventory";

                salesWithInventorySpreadSheet.AllowFiltering = true;
                salesWithInventorySpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
                salesWithInventorySpreadSheet.ActiveSheet.UsedRange.AutofitRows();
                salesWithInventorySpreadSheet.ActiveGrid.ShowComment = true;
                salesWithInventorySpreadSheet.HistoryManager.Enabled = true;
                // Run-time checks start switched off each time the form loads.
                cbRunTimeChecks.Checked = false;

                ClearTemplateFile();
                PopulateRequiredLedgers();
                SetGstInToCustomerNameMap();
                PopulateStockItems();
                PopulateSalesChildVoucherTypes();

                SetCustomerNameDropdownValues();
                SetSalesLedgerNameDropdownValues();
                SetInventoryNameDropdownValues();
                SetInventoryUnitDropdownValues();
                SetSalesChildVoucherNameDropdownValues();
                SetTaxDropdownValues();
                SetExpenseDropdownValues();
                SetRoundingOffDropdownValues();
                salesWithInventorySpreadSheet.Open(CsvTemplateFilePath);
                ResetProgressBar();
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while loading the Sales With Inventory form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Clears both maps first so a reload keeps no stale entries. Party ledgers are fetched
        /// through LedgerBL only when ledgersMap has no "SalesPartyNameLedgers" key, and an
        /// existing entry is reused as it is. Only ledgers with both a name and a GSTIN are
        /// indexed, in both directions.
        /// </summary>
        private void SetGstInToCustomerNameMap()
        {
            try
            {
                CustomerNameToGSTINMap.Clear();
                GSTINToCustomerMap.Clear();
                ILedgerBL ledgerBl = new LedgerBL();
                if (!ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    ledgersMap["SalesPartyNameLedgers"] = ledgerBl.GetSalesLedgerForPartyName();
                }
                if (ledgersMap != null && ledgersMap.ContainsKey("SalesPartyNameLedgers") && ledgersMap["SalesPartyNameLedgers"] != null)
                {
                    foreach (var masterLedger in ledgersMap["SalesPartyNameLedgers"])
                    {
                        if (!string.IsNullOrWhiteSpace(masterLedger.PartyGSTIN) && !string.IsNullOrWhiteSpace(masterLedger.Name))
                        {
                            CustomerNameToGSTINMap[masterLedger.Name] = masterLedger;
                            GSTINToCustomerMap[masterLedger.PartyGSTIN] = masterLedger;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception whlie setting Customer Name to GSTIN Map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Saves the grid as-is to the given path, and logs and rethrows any error so the caller
        /// can report it.
        /// </summary>
        private void SaveInputFile(string inputFilePath)
        {
            try
            {
                salesWithInventorySpreadSheet.SaveAs(inputFilePath);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
