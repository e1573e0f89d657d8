/*
 * Drives a spreadsheet form for entering batch-tracked sales invoices with inventory, then
 * checking them and uploading them. Verify fills in blank voucher types and units of measure, then
 * validates the rows. Upload checks that the companies match, validates, and then runs each row
 * through the validator and the optional pre-processor. It groups rows by invoice number and
 * either uploads each invoice's rows together or marks them all Failed. Afterwards it saves a
 * data-free company template and exports the results to a CSV file. Column positions are found by
 * matching header text and kept in the index fields, which the helper methods share.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using log4net;
using PreProcessorLoader.Interface;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator.Interface;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utility;
using global::Utility.ExceptionHelper;
using Utility.Interface;

namespace JaldeTix
{
    public partial class SalesWithInventoryWithBatchForm : Form
    {
        #region Private Members
        /// <summary>
        /// Each column index field holds a 1-based worksheet column, usable directly in Range[row,
        /// column]. The value -1 means the header has not been found yet.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(typeof(SalesWithInventoryWithBatchForm));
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
        private int hsnCodeColumnIndex = -1;
        private int salesChildVoucherTypeColumnIndex = -1;
        private int voucherTypeColumnIndex = -1;
        private int invoiceNumberColumnIndex = -1;
        private int customerGstInColumnIndex = -1;
        private int placeOfSupplyColumnIndex = -1;
        private int buyerNameColumnIndex = -1;
        private int buyerAddress1ColumnIndex = -1;
        private int buyerAddress2ColumnIndex = -1;
        /// <summary>
        /// Not assigned anywhere in this class.
        /// </summary>
        private IPreProcessorLoader PreProcessorLoader;

        /// <summary>
        /// Start at 1, but nothing in this class reads or changes them.
        /// </summary>
        private int currentRowValidationIndex = 1;
        private int currentColumnValidationIndex = 1;

        //Features Added for Batch
        private int mfgDateColumnIndex = -1;
        private int expDateColumnIndex = -1;
        private int batchNumberColumnIndex = -1;
        private int godownNameColumnIndex = -1;
        /// <summary>
        /// Data rows start at 3 and are 1-based. Every row loop here starts at this value, and
        /// ClearTemplateFile clears from this row down.
        /// </summary>
        private int actualDataStartRow = 3; // Starting from 3 because the first 2 rows are reserved for headers.
        

        #endregion
        /// <summary>
        /// Replaced in the constructor by the ledgers taken from the entity metadata.
        /// </summary>
        Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// The upload loop calls Process on it only when it is not null, so pre-processing is
        /// optional.
        /// </summary>
        IPreProcessorUploader PreProcessorUploader;
        IValidator Validator;
        IEntityMetadata EntityMetadata;
        /// <summary>
        /// Rows built from the sheet for validation and upload. After upload the table is exported
        /// as the result CSV, with its Status and StatusComments columns filled in.
        /// </summary>
        DataTable ResultDataTable = new DataTable();
        private List<StockItem> stockItems = new List<StockItem>();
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
        private IFileUtility fileUtility;
        private IStringUtility stringUtility;
        private INumberUtility numberUtility;
        /// <summary>
        /// Checked by SetDefaultVoucherType. A single entry is used as-is, while several entries
        /// are used only if "Sales" is among them.
        /// </summary>
        List<string> salesChildVoucherTypes = new List<string>();
        Dictionary<string, string> InventoryAliasNameMap = new Dictionary<string, string>();
        /// <summary>
        /// Entities supplied for an auto upload. When the list is non-empty, it enlarges the sheet
        /// row count and stops the template from being saved after an upload.
        /// </summary>
        List<SalesWithInventoryWithBatchEntity> SalesWithInventoryWithBatchEntities = new List<SalesWithInventoryWithBatchEntity>();
        Dictionary<string, string> CustomerAliasNameMap = new Dictionary<string, string>();
        /// <summary>
        /// Written by SetSheetMaxRowCount and read by ClearTemplateFile as the last row to clear.
        /// SetSheetMaxRowCount must therefore run before ClearTemplateFile, or the clear range uses
        /// a stale value.
        /// </summary>
        private int maxRowCount;
        List<Godown> Godowns = new List<Godown>();
        private string _appDataFolder;
        private IUIHelper uiHelper;
        private string _csvTemplatePath;
        private bool doRunTimeChecks;
        private bool copyPasteEventTriggered = false;
        private bool cellValueChangedEventTriggered = false;
        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public SalesWithInventoryWithBatchForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            // The helper utilities are built here rather than injected. The metadata's transaction
            // type is set before its ledgers are read into ledgersMap.
            InitializeComponent();
            this.fileUtility = fileUtility;
            this.stringUtility = new StringUtility();
            this.numberUtility = new NumberUtility();
            this.uiHelper = uiHelper;
            this.EntityMetadata = entityMetadata;
            this.EntityMetadata.TransactionType = "SALES WITH INVENTORY";
            ledgersMap = this.EntityMetadata.Ledgers;
            
        }

        /// <summary>
        /// Constructor with Input Deatial for Auto upload
        /// </summary>
        /// <param name="fileUtility"></param>
        /// <param name="uiHelper"></param>
        /// <param name="entityMetadata"></param>
        /// <param name="salesWithInventoryWithBatchEntities"></param>
        public SalesWithInventoryWithBatchForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, List<SalesWithInventoryWithBatchEntity> salesWithInventoryWithBatchEntities) : this(fileUtility, uiHelper, entityMetadata)
        {
            // Chains to the main constructor first, so everything is initialised before the entity
            // list is stored.
            this.SalesWithInventoryWithBatchEntities = salesWithInventoryWithBatchEntities;
        }
        private string AppDataFolder
        {
            get
            {
                // Computed once on first access and cached in _appDataFolder, then reused by every
                // path below. Example: the Output folder for results and the Data\Spreadsheet
                // folder for the base template both sit under this folder.
                if (string.IsNullOrWhiteSpace(_appDataFolder))
                {
                    _appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    _appDataFolder = Path.Combine(_appDataFolder, "PririRaApp");
                    return _appDataFolder;
                }
                else
                {
                    return _appDataFolder;
                }
            }
        }
        private string BaseCsvTemplateFilePath
        {
            get
            {
                // Bundled template used when no company-specific copy exists or the reset toggle
                // is not active.
                return Path.Combine(AppDataFolder, "Data\\Spreadsheet\\SalesWithInventoryWithBatchSheet.xlsx");
            }
        }

        private void ResetStatusColumnBackColor()
        {
            try
            {
                // With no used rows there is nothing to recolour.
                int totalRowCount = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (totalRowCount == 0)
                {
                    return;
                }

                int totalColumnCount = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // The grid row count bounds the loop, so rows that have no data yet are also
                // visited.
                int actualValueToBeEndedAtRow = salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;

                // Finding the Status Column and Round Off Column index.
                for (int i = 0; i < totalColumnCount; i++)
                {
                    // Header text is read from Rows[1] with a 0-based column i and converted to a
                    // 1-based column. Example: "Status" at i = 4 gives statusColumnIndex 5. The
                    // loop never breaks, so if a header repeats, the last match wins.
                    if ("Status".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        statusColumnIndex = i + 1;
                    }
                    if ("Total".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        // For "Total" at i = 10, totalColumnIndex becomes 11 and
                        // roundOffColumnIndex becomes 10, the column immediately left of Total.
                        // That column's colour is the reference for resetting Status cells.
                        roundOffColumnIndex = i;
                        totalColumnIndex = i + 1;
                    }
                }

                // Resetting the back color
                if (statusColumnIndex != -1 && roundOffColumnIndex != -1)
                {
                    // Rows from actualDataStartRow up to RowCount - 2 inclusive are visited.
                    // Status cells showing "Failed" keep their colour, while all others take the
                    // colour of the reference column in the same row.
                    for (int r = actualDataStartRow; r < (actualValueToBeEndedAtRow - 1); r++)
                    {
                        if (!"Failed".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[r, statusColumnIndex].DisplayText))
                        {
                            salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[r, statusColumnIndex].CellStyle.Color = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[r, roundOffColumnIndex].CellStyle.Color;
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
        private string CsvTemplateFilePath
        {
            get
            {
                // When the reset toggle is active and a company template file exists, that file is
                // used. In every other case, including a blank company path, the bundled base
                // template is used.
                if (toggleResetButton.ToggleState == ToggleButtonState.Active)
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
        private string CompanyTemplateFolderPath
        {
            get
            {
                // Each missing piece of metadata is logged and yields an empty string instead of
                // throwing.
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
                if (string.IsNullOrWhiteSpace(this.EntityMetadata.Company.Guid.ToString()))
                {
                    _logger.Warn("Company name is null, empty or whitespace while finding company template folder path.");
                    return string.Empty;
                }

                // The folder is named after the company Guid, so each company keeps its own
                // template.
                return Path.Combine(AppDataFolder, "Template", "Tally", EntityMetadata.Company.Guid.ToString());
            }
        }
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
                if (string.IsNullOrWhiteSpace(this.EntityMetadata.Company.Guid.ToString()))
                {
                    _logger.Warn("Company name is null, empty or whitespace while finding company template folder path.");
                    return string.Empty;
                }

                // Sits inside the per-company folder above. SaveTemplateFile writes it and
                // CsvTemplateFilePath reads it.
                return Path.Combine(CompanyTemplateFolderPath, "SalesWithInventoryWithBatch.xlsx");
            }
        }

        #endregion
        #region Private Methods
        /// <summary>
        /// Sets the default voucher type.
        /// </summary>
        private void SetDefaultVoucherType()
        {
            try
            {
                // With exactly one child voucher type, that type becomes the default. A null or
                // empty list changes nothing.
                if (salesChildVoucherTypes != null && salesChildVoucherTypes.Count() == 1)
                {
                    string salesChildVoucherType = salesChildVoucherTypes[0];
                    int totalRowCount = salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                    if (totalRowCount > 0)
                    {
                        int totalColumnCount = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                        for (int i = 0; i < totalColumnCount; i++)
                        {
                            if ("Voucher_Type".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                            {
                                salesChildVoucherTypeColumnIndex = i + 1;
                                break;
                            }
                        }
                        // Walks data rows up to the grid row count inclusive and stops at the
                        // first fully blank row. Only blank Voucher_Type cells are filled, so
                        // values the user typed are kept.
                        for (int row = actualDataStartRow; row < totalRowCount + 1; row++)
                        {
                            if (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, 1, row, totalColumnCount].IsBlank)
                            {
                                break;
                            }

                            if (salesChildVoucherTypeColumnIndex != -1 && string.IsNullOrWhiteSpace(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, salesChildVoucherTypeColumnIndex].Value))
                            {
                                salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, salesChildVoucherTypeColumnIndex].Value = salesChildVoucherType.ToString();
                                // The grid is invalidated so the new value is redrawn.
                                salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(row, salesChildVoucherTypeColumnIndex);
                            }
                        }
                    }
                }
                else if (salesChildVoucherTypes != null && salesChildVoucherTypes.Count() > 1)
                {
                    // With several child voucher types, the default is used only when one equals
                    // "Sales" exactly (case-sensitive). Otherwise the method logs and leaves the
                    // sheet unchanged.
                    string salesChildVoucherType = salesChildVoucherTypes.FirstOrDefault(s => s.Equals("Sales"));
                    if (string.IsNullOrWhiteSpace(salesChildVoucherType))
                    {
                        _logger.Info("salesChildVoucherType is null, empty or whitespace. Not able to set Sales as Voucher Type.");
                        return;
                    }
                    int totalRowCount = salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                    if (totalRowCount > 0)
                    {
                        int totalColumnCount = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                        for (int i = 0; i < totalColumnCount; i++)
                        {
                            if ("Voucher_Type".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                            {
                                salesChildVoucherTypeColumnIndex = i + 1;
                                break;
                            }
                        }
                        for (int row = actualDataStartRow; row < totalRowCount + 1; row++)
                        {
                            if (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, 1, row, totalColumnCount].IsBlank)
                            {
                                break;
                            }
                            if (salesChildVoucherTypeColumnIndex != -1 && string.IsNullOrWhiteSpace(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, salesChildVoucherTypeColumnIndex].Value))
                            {
                                salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, salesChildVoucherTypeColumnIndex].Value = salesChildVoucherType.ToString();
                                salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(row, salesChildVoucherTypeColumnIndex);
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
        #endregion

        private int GetMaxRowCount()
        {
            try
            {
                // Starts from the control's default row count and grows it for auto-upload
                // entities. Example: with a default of 100 and 150 entities, the count becomes
                // 160, giving 10 spare rows. It is then raised to the first worksheet's used row
                // count if that is larger.
                int maxRowCount = salesWithInventoryWithBatchSpreadSheet.DefaultRowCount;
                if (SalesWithInventoryWithBatchEntities != null && SalesWithInventoryWithBatchEntities.Any() && SalesWithInventoryWithBatchEntities.Count() > salesWithInventoryWithBatchSpreadSheet.DefaultRowCount)
                {
                    maxRowCount = Math.Max(maxRowCount, SalesWithInventoryWithBatchEntities.Count() + 10);
                }
                maxRowCount = Math.Max(maxRowCount, salesWithInventoryWithBatchSpreadSheet.Workbook.Worksheets[0].UsedRange.Rows.Count());

                return maxRowCount;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting max row count. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void SetSheetMaxRowCount()
        {
            try
            {
                // The row count is applied only when a workbook with at least one worksheet is
                // loaded.
                if (salesWithInventoryWithBatchSpreadSheet.Workbook != null && salesWithInventoryWithBatchSpreadSheet.Workbook.Worksheets != null && salesWithInventoryWithBatchSpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    IWorksheet worksheet = salesWithInventoryWithBatchSpreadSheet.Workbook.Worksheets[0];
                    maxRowCount = GetMaxRowCount();
                    // Both the first worksheet's grid and the active grid are set, so they agree
                    // even if the active grid is another sheet. The value is also kept in
                    // maxRowCount for ClearTemplateFile.
                    salesWithInventoryWithBatchSpreadSheet.GridCollection[worksheet.Name].RowCount = maxRowCount;
                    salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount = maxRowCount;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting sheet max row count. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void btnVerify_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing is touched when the companies do not match. The defaults are filled in
                // before validation, so the rows are validated with the filled-in values.
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }
                SetDefaultVoucherType();
                SetInventoryUnitIfMissing();
                PopulateResultDataTableAndValidateData(true);
            }
            catch (DuplicateColumnException ex)
            {
                // A duplicate header is shown as a plain message naming the column, while any
                // other error is shown with full exception details.
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                ShowErrorMessage("Sales With Inventory sheet has duplicate header: " + ex.ColumnName, true);
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while verifying the input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        private void SetInventoryUnitIfMissing()
        {
            try
            {
                // With no used rows the method returns at once.
                int totalRowCount = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (totalRowCount == 0)
                {
                    return;
                }
                int totalColumnCount = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // These locals shadow the fields of the same name, so the field indexes are not
                // changed here.
                int inventoryNameColumnIndex = -1;
                int inventoryUnitOfMeasurementColumnIndex = -1;
                for (int i = 0; i < totalColumnCount; i++)
                {
                    if ("Inventory_Name".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryNameColumnIndex = i + 1;
                    }
                    else if ("Inventory_UOM".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryUnitOfMeasurementColumnIndex = i + 1;
                    }
                }
                // Runs only when both the Inventory_Name and Inventory_UOM headers exist.
                if (inventoryNameColumnIndex != -1 && inventoryUnitOfMeasurementColumnIndex != -1)
                {
                    int actualValueToBeEndedAtRow = salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                    // Stops at the first fully blank row. Only rows that have a name but a blank
                    // unit are filled.
                    for (int row = actualDataStartRow; row < actualValueToBeEndedAtRow + 1; row++)
                    {
                        if (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, 1, row, totalColumnCount].IsBlank)
                        {
                            break;
                        }
                        string currentInventoryName = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, inventoryNameColumnIndex].DisplayText;
                        string currentInventoryUOM = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, inventoryUnitOfMeasurementColumnIndex].DisplayText;
                        if (!string.IsNullOrWhiteSpace(currentInventoryName) && string.IsNullOrWhiteSpace(currentInventoryUOM))
                        {
                            foreach (StockItem stockItem in stockItems)
                            {
                                // The match is an exact, case-sensitive comparison of the trimmed
                                // sheet name with StockItem.Name. The first match supplies its
                                // trimmed BaseUnits, and a name with no match leaves the unit
                                // blank.
                                if (stockItem != null && currentInventoryName.Trim().Equals(stockItem.Name))
                                {
                                    salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, inventoryUnitOfMeasurementColumnIndex].Value = stockItem.BaseUnits.Trim();
                                    salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(row, inventoryUnitOfMeasurementColumnIndex);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting inventory unit is missing. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                // Errors from the helper are logged and rethrown to the calling click handler.
                return uiHelper.IsTallyAndPririRaCompanyMatch(EntityMetadata);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            try
            {
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }

                // Validation is called with false here. A false return stops the upload before any
                // progress bar or file work starts.
                if (!PopulateResultDataTableAndValidateData(false))
                {
                    return;
                }

                if (ResultDataTable.Rows.Count == 0)
                {
                    ShowErrorMessage("No data found to upload. Kindly enter valid data.", true);
                    return;
                }
                // The progress bar's maximum is the number of rows in the result table.
                ShowProgressBar("Upload", ResultDataTable.Rows.Count, false);

                // The template is saved only for manual entry, not when auto-upload entities were
                // supplied.
                if (SalesWithInventoryWithBatchEntities == null || !SalesWithInventoryWithBatchEntities.Any())
                {
                    SaveTemplateFile();
                }

                string filePath = Path.Combine(AppDataFolder, "Output");
                // The CSV name is built from the current date and time down to seconds, so
                // separate uploads get separate files.
                string excelName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                filePath = Path.Combine(filePath, excelName);

                // Rows are grouped by invoice number so each invoice is uploaded as one unit.
                // alreadyProcessedInvoices records invoice numbers that have any row not in the
                // NotStarted state.
                Dictionary<string, List<DataRow>> invoiceToDataRowMap = new Dictionary<string, List<DataRow>>();
                List<string> alreadyProcessedInvoices = new List<string>();
                int i = 1;
                foreach (DataRow dataRow in ResultDataTable.Rows)
                {
                    _logger.Info($"*****************START PROCESSING ROW #{i}***********************");
                    // Validation runs before the status check, so a row that fails validation is
                    // already marked and gets skipped here.
                    this.Validator.Validate(dataRow, EntityMetadata);
                    if (!"NotStarted".Equals(dataRow["Status"].ToString()))
                    {
                        _logger.Info($"*****************ROW #{i} IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************");
                        // A skipped row is not added to any group, but its invoice number blocks
                        // the upload of that invoice's other rows in the second loop.
                        alreadyProcessedInvoices.Add(dataRow["Invoice_Number"].ToString());
                        continue;
                    }
                    if (this.PreProcessorUploader != null)
                    {
                        _logger.Info("Start Preprocessing the row.");
                        // Pre Process the row
                        this.PreProcessorUploader.Process(dataRow);
                        _logger.Info("Successfull preprocessed the row.");
                    }
                    string invoiceNumber = dataRow["Invoice_Number"].ToString();
                    if (!invoiceToDataRowMap.ContainsKey(invoiceNumber))
                    {
                        invoiceToDataRowMap[invoiceNumber] = new List<DataRow>();
                    }
                    invoiceToDataRowMap[invoiceNumber].Add(dataRow);
                    i++;
                }
                foreach (string currentInvoice in invoiceToDataRowMap.Keys)
                {
                    // Example: invoice INV1 has row A, which fails validation, and row B, which
                    // passes. A is skipped and INV1 is recorded, B is grouped under INV1, and here
                    // B is marked Failed instead of being uploaded.
                    if (!alreadyProcessedInvoices.Contains(currentInvoice.ToString()))
                    {
                        List<DataRow> currentDataRows = invoiceToDataRowMap[currentInvoice];

                        Upload(currentDataRows);
                        // The progress bar advances by the number of rows in the invoice, both for
                        // uploaded invoices and for blocked ones.
                        IncrementProgressBarValue(currentDataRows.Count);
                    }
                    else
                    {
                        List<DataRow> currentDataRows = invoiceToDataRowMap[currentInvoice];
                        if (currentDataRows != null)
                        {
                            foreach (DataRow row in currentDataRows)
                            {
                                row["StatusComments"] = "There is another invoice in inputs has validation issues.";
                                row["Status"] = "Failed";
                            }
                        }
                        IncrementProgressBarValue(currentDataRows.Count);
                    }
                }


                int successCount = 0;
                int failedCount = 0;
                // Counts are gathered before the progress bar is reset and before the result table
                // is exported, so the CSV reflects the final status of every row.
                PopulateUploadStatusDetails(out successCount, out failedCount);
                ResetProgressBar();
                Guid guid = Guid.NewGuid();

                // The whole result table is written, including skipped and failed rows with their
                // status comments.
                uiHelper.Export(filePath, ResultDataTable);
                if (System.Windows.Forms.MessageBox.Show("Upload Completed!.\nResult CSV is also generated at " + filePath + ". Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                {
                    System.Diagnostics.Process.Start(filePath);
                }
            }
            catch (DuplicateColumnException ex)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                ShowErrorMessage("Sales With Inventory sheet has duplicate header: " + ex.ColumnName, true);
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while uploading the file. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                // Reloads the sheet from the template chosen by CsvTemplateFilePath, replacing the
                // current contents.
                salesWithInventoryWithBatchSpreadSheet.Open(CsvTemplateFilePath);
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while resetting the sales spread sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        private void ClearTemplateFile()
        {
            try
            {
                // Does nothing if no company template file exists yet.
                if (fileUtility.IsFileExists(CompanyTemplateFilePath))
                {
                    using (ExcelEngine excelEngine = new ExcelEngine())
                    {
                        IApplication application = excelEngine.Excel;
                        // The saved template is opened in a separate XlsIO engine, so the
                        // on-screen sheet is not affected.
                        application.DefaultVersion = ExcelVersion.Excel2016;

                        application.Workbooks.Add(CompanyTemplateFilePath);
                        IWorkbook sampleWorkbook = application.Workbooks[0];
                        IWorksheet sampleWorksheet = sampleWorkbook.Worksheets[0];
                        // Worksheets from index 2 onward are cleared, while the first two are left
                        // intact.
                        for (int i = 2; i < sampleWorkbook.Worksheets.Count; i++)
                        {
                            sampleWorkbook.Worksheets[i].Clear();
                        }
                        int totalColumnCount = sampleWorksheet.UsedRange.Columns.Count();
                        // Clearing the existing data below the header rows.
                        sampleWorksheet.Range[actualDataStartRow, 1, maxRowCount, totalColumnCount].Clear();
                        // Remove the Data Validations below the header rows.
                        sampleWorksheet.Range[actualDataStartRow, 1, maxRowCount, totalColumnCount].Clear(ExcelClearOptions.ClearDataValidations);
                        // The cleaned workbook overwrites the company template file.
                        sampleWorkbook.SaveAs(CompanyTemplateFilePath);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Excpetion while clearing the template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void SaveTemplateFile()
        {
            try
            {
                // The per-company folder is created before saving, since the save writes into it.
                // The sheet is saved with its data first and ClearTemplateFile then removes the
                // data rows.
                fileUtility.CreateFolder(CompanyTemplateFolderPath);
                salesWithInventoryWithBatchSpreadSheet.SaveAs(CompanyTemplateFilePath);
                ClearTemplateFile();
            }
            catch (Exception ex)
            {
                // The error is logged but not rethrown, so a failed template save does not stop
                // the upload that called it.
                _logger.Error("Exception while saving template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }
    }
}
