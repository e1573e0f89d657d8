/*
 * Runs a spreadsheet-based bulk import of stock items: the user fills rows below a header row, the
 * form checks them, and each accepted row becomes an XML request sent through uiHelper. On load it
 * prepares the template workbook on disk, clearing old data and writing hidden list sheets for
 * units, stock groups, GST applicability and supply types, then opens it; WorkbookLoaded then adds
 * number formats, cell validations and edit handlers. Verify and Upload both go through
 * PopulateResultDataTableAndValidateData, which saves the sheet to a timestamped file, reads it
 * through the pre-processor loader into ResultDataTable and marks problems as cell comments.
 * Upload then validates, pre-processes and sends every NotStarted row, writes Status and
 * StatusComments back into the sheet and exports the table as CSV. Column positions are shared
 * integer fields found by matching header text, with -1 meaning not found, and several methods
 * rescan them before use.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using PreProcessorLoader.Interface;
using PreProcessorUploader.Interface;
using BusinessEntity.Interface;
using System.Drawing;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.XlsIO;
using Utility.Interface;
using PreProcessorLoader;
using PreProcessorUploader;
using PreProcessorUploader.PreProcessorUploader.Validator;
using Syncfusion.WinForms.Input.Enums;
using BusinessLayer;
using PreProcessorUploader.Validator.Interface;
using System.Threading;
using BusinessEntity;
using Utility;

namespace JaldeTix
{
    public partial class MasterDataInventoryImportForm : Form
    {
        /// <summary>
        /// One logger per declaring type, shared by every instance; the catch blocks in this class
        /// write through it before rethrowing or showing a message.
        /// </summary>
        private static readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Loader, uploader and validator are replaced with fresh instances by SetPreProcessors on
        /// every verify or upload, so each holds state for one run only; they are null until the
        /// first such run.
        /// </summary>
        private IPreProcessorLoader PreProcessorLoader;
        private IPreProcessorUploader PreProcessorUploader;
        private IValidator Validator;
        /// <summary>
        /// Injected collaborators. EntityMetadata is shared with the rest of the program: the
        /// constructor sets its TransactionType and each run sets its FilePath, so those values are
        /// in place when the loader and uploader are built from it.
        /// </summary>
        private readonly IEntityMetadata EntityMetadata;
        private readonly IFileUtility fileUtility;
        private readonly IStringUtility stringUtility;
        private readonly INumberUtility numberUtility;
        /// <summary>
        /// uiHelper performs the company match check, sends each built request and exports the
        /// result table as CSV.
        /// </summary>
        private readonly Helper.Interface.IUIHelper uiHelper;

        /// <summary>
        /// Backing fields for AppDataFolder and CsvTemplateFilePath; the first is filled once, the
        /// second is recomputed on every read of the property.
        /// </summary>
        private string _appDataFolder;
        private string _csvTemplatePath;
        /// <summary>
        /// Sheet rows are 1-based: row 2 holds the column headers (read as Range[2, col] or
        /// actualDataStartRow - 1) and data begins at row 3. Every row loop, the record count and
        /// the status write-back start here.
        /// </summary>
        private int actualDataStartRow = 3;
        /// <summary>
        /// Each index below is a 1-based sheet column found by matching header text, or -1 until
        /// found. They are shared by the drop-down, validation, rounding and status code and
        /// rewritten by several scanners (SetColumnIndexes, SetLedgersColumnDataType,
        /// SetNumberFormat, ValidateInputDataAndSetError and the drop-down methods), so a value
        /// reflects whichever scan ran last.
        /// </summary>
        private int nameIndex = -1;
        private int gstRateIndex = -1;
        private int hsnCodeIndex = -1;
        private int unitIndex = -1;
        private int stockGroupIndex = -1;
        private int isGstApplicableIndex = -1;
        private int supplyTypeIndex = -1;
        private int openingStockIndex = -1;
        private int openingRateIndex = -1;
        private int openingValueIndex = -1;
        private int statusColumnIndex = -1;
        private int statusCommentsColumnIndex = -1;
        private int standardSellingRateColumnIndex = -1;
        private int sellingRatesApplicableFromColumnIndex = -1;
        private int standardCostingRateColumnIndex = -1;
        private int costingRatesApplicableFromColumnIndex = -1;
        /// <summary>
        /// Cursor for ShowValidationErrorMessage: the next cell to examine when looking for the
        /// next commented cell. Set back to 1,1 before every verification and whenever a row has no
        /// more comments.
        /// </summary>
        private int currentRowValidationIndex = 1;
        private int currentColumnValidationIndex = 1;
        /// <summary>
        /// Reference lists for checking user input. stockItems, stockNames, units and stockGroups
        /// come from InventoryBL; gstApplicableItems and supplyTypes are fixed strings. The
        /// drop-down methods sort and de-duplicate them and write them to hidden sheets.
        /// </summary>
        private List<StockItem> stockItems = new List<StockItem>();
        private List<string> gstApplicableItems = new List<string>();
        private List<string> stockNames = new List<string>();
        private List<string> units = new List<string>();
        private List<string> stockGroups = new List<string>();
        private List<string> supplyTypes = new List<string>();
        /// <summary>
        /// Rows read by the loader from the saved input file. Table row n (counting from 0) is
        /// treated as sheet row 3 + n by PopulateUploadStatusDetails, HasAnyFailedRecords and
        /// ReloadFailedEntries.
        /// </summary>
        private DataTable ResultDataTable = new DataTable();
        /// <summary>
        /// Cleared by ReloadFailedEntries; the second constructor replaces this empty list with the
        /// caller's list.
        /// </summary>
        public List<Ledger> ImportLedgers = new List<Ledger>();
        /// <summary>
        /// Mirrors the Runtime Checks box; when false the cell end-edit, value-change and paste
        /// handlers return without checking anything.
        /// </summary>
        private bool doRunTimeChecks;
        /// <summary>
        /// Guards against nested checks: while a paste or value change is being checked, the
        /// handlers write cells themselves (rounded values), and ActiveSheet_CellValueChanged
        /// returns early while either flag is set.
        /// </summary>
        private bool copyPasteEventTriggered;
        private bool cellValueChangedEventTriggered;

        /// <summary>
        /// Dictionary containig all the ledgers of company.
        /// Value is the List of all Ledgers in the company.
        /// Retrieved from EntityMetadata.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// Handed to the loader in SetPreProcessors; this class only creates the dictionary.
        /// </summary>
        private Dictionary<string, List<string>> inputLedgers = new Dictionary<string, List<string>>();
        /// <summary>
        /// Unit names from the sheet that ValidationInputLedgers found outside the known units;
        /// cleared at the start of each verification and offered to CreateNewUnitForm for creation.
        /// </summary>
        private List<string> invalidInputUnits = new List<string>();
        /// <summary>
        /// Company taken from EntityMetadata at construction; its name and state fill the request
        /// templates.
        /// </summary>
        private CompanyMaster Company;

        /// <summary>
        /// InitializeComponent runs first so the controls exist before anything reads them.
        /// TransactionType is set to "MASTERSTOCKS", the same text Upload compares a row's
        /// TransactionType against, and ledgersMap takes the metadata's ledger dictionary.
        /// </summary>
        public MasterDataInventoryImportForm(IFileUtility fileUtility,
                                             Helper.Interface.IUIHelper uiHelper,
                                             IEntityMetadata entityMetadata)
        {
            InitializeComponent();
            this.fileUtility = fileUtility;
            this.stringUtility = new StringUtility();
            this.numberUtility = new NumberUtility();
            this.uiHelper = uiHelper;
            this.EntityMetadata = entityMetadata;
            // Read through EntityMetadata, so a null entityMetadata throws here before
            // TransactionType is set.
            this.Company = EntityMetadata.Company;
            this.EntityMetadata.TransactionType = "MASTERSTOCKS";
            this.ledgersMap = EntityMetadata.Ledgers;
        }

        /// <summary>
        /// Chains to the main constructor, then replaces ImportLedgers with the caller's list; the
        /// two now share one list object, so ReloadFailedEntries clears the caller's list too.
        /// </summary>
        public MasterDataInventoryImportForm(IFileUtility fileUtility,
                                             Helper.Interface.IUIHelper uiHelper,
                                             IEntityMetadata entityMetadata,
                                             List<Ledger> importLedgers)
           : this(fileUtility, uiHelper, entityMetadata)
        {
            this.ImportLedgers = importLedgers;
        }

        /// <summary>
        /// Helper method that handles the exception thrown at the form level and are not handled. 
        /// Shows a message box with Error and log the exception.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="t"></param>
        private static void MasterDataInventoryImportFormExceptionHandlingMethod(object sender, ThreadExceptionEventArgs t)
        {
            // Shows a fixed message only; the exception carried in t is not shown, and a failure
            // while showing the box is logged instead of rethrown so the handler itself never
            // throws.
            try
            {
                MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception exception)
            {
                _logger.Error("Exceotion while handling application level exception: " + ExceptionUtility.GetExceptionDetail(exception));
            }
        }

        private void MasterDataInventoryImportForm_Load(object sender, EventArgs e)
        {
            try
            {
                //Adding the exception handling method so that it has the ability to catch the exception thrown at Form level
                Application.ThreadException += new ThreadExceptionEventHandler(MasterDataInventoryImportFormExceptionHandlingMethod);
                // The title shows company name and port only when the company name is present;
                // otherwise the text set by InitializeComponent stays.
                if (EntityMetadata != null && !string.IsNullOrWhiteSpace(EntityMetadata.CompanyName))
                {
                    this.Text = EntityMetadata.CompanyName + " - Create Bulk Stocks - ODBC Port: " + EntityMetadata.TallyServerPort;
                }
                this.masterDataInventorySpreadSheet.AllowFiltering = true;
                // These autofit and calculation calls act on the sheet the control holds before
                // the template is opened; the Open at the end replaces that sheet and raises
                // WorkbookLoaded.
                masterDataInventorySpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
                masterDataInventorySpreadSheet.ActiveSheet.UsedRange.AutofitRows();
                this.masterDataInventorySpreadSheet.ActiveGrid.ShowComment = true;
                this.masterDataInventorySpreadSheet.HistoryManager.Enabled = true;
                // Unchecking raises cbRunTimeChecks_CheckStateChanged, which sets doRunTimeChecks
                // to false, so runtime checks start disabled although InitializeComponent checks
                // the box.
                this.cbRunTimeChecks.Checked = false;
                masterDataInventorySpreadSheet.ActiveSheet.EnableSheetCalculations();
                // Order matters: the company template is emptied first, the reference lists are
                // filled, then each drop-down method rewrites the file CsvTemplateFilePath points
                // to, and only then is that file opened in the control. Opening earlier would show
                // the file before its list sheets and validations were written.
                ClearTemplateFile();
                PopulateStockItems();
                PopulateGstApplicableItems();
                PopulateSupplyTypeItems();
                SetInventoryUnitDropdownValues();
                SetStockGroupDropdownValues();
                SetGstApplicableDropdownValues();
                SetSupplyTypeDropdownValues();
                // Open raises WorkbookLoaded, which applies number formats, validations and cell
                // event handlers to the newly loaded sheet.
                this.masterDataInventorySpreadSheet.Open(CsvTemplateFilePath);
            }
            catch (Exception exception)
            {
                // Any failure during load is logged in full, but the user sees only the generic
                // message because showDetailException is false.
                string result = "Exception while loading the Master Data Inventory Import form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(result);
                this.ShowErrorMessage(result, false);
            }
        }

        /// <summary>
        /// Edits the template file directly with a separate XlsIO engine: finds the "Unit" header
        /// in row 2, writes the unit names into column A of a hidden STOCK_UNITS sheet, and
        /// attaches a list validation pointing at those cells to the Unit column from row 3 to the
        /// grid's row count. The workbook is saved back to the same path, which is why Load calls
        /// this before opening the file.
        /// </summary>
        private void SetInventoryUnitDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    // CsvTemplateFilePath is evaluated again on each access; the toggle state
                    // decides whether this is the company copy or the base template.
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook book = application.Workbooks[0];
                    IWorksheet sheet = book.Worksheets[0];
                    sheet.EnableSheetCalculations();
                    int rowStart = actualDataStartRow;
                    // The end row comes from the on-screen grid, not from the file being edited,
                    // so the validation covers as many rows as the control currently has.
                    int rowEnd = masterDataInventorySpreadSheet.ActiveGrid.RowCount;
                    unitIndex = -1;
                    if (rowEnd > 0)
                    {
                        int totalColumns = sheet.UsedRange.Columns.Count();
                        // The header match is case-insensitive through ToUpper on both sides.
                        // Columns are scanned from 1 up to, but not including, the used column
                        // count; when nothing matches, unitIndex stays -1.
                        for (int j = 1; j < totalColumns; j++)
                        {
                            if ("Unit".ToUpper().Equals(sheet.Range[actualDataStartRow - 1, j].Value.ToUpper()))
                            {
                                unitIndex = j;
                                break;
                            }
                        }
                    }
                    IDataValidation validationListUnit = sheet.Range[rowStart, unitIndex, rowEnd, unitIndex].DataValidation;
                    this.units.Sort();
                    // The hidden list sheet is created on the first run and reused afterwards;
                    // Clear empties it so names from an earlier run do not remain.
                    int dropdownItemsCountUnit = book.Worksheets.Where(w => "STOCK_UNITS".Equals(w.Name)).Count();
                    if (dropdownItemsCountUnit == 0)
                    {
                        book.Worksheets.Create("STOCK_UNITS");
                    }
                    IWorksheet sheetForDropdownUnit = book.Worksheets["STOCK_UNITS"];
                    sheetForDropdownUnit.Clear();
                    sheetForDropdownUnit.Visibility = WorksheetVisibility.Hidden;
                    // With an empty list the sheet stays empty and no validation rule is
                    // configured, but the file is still saved.
                    if (this.units.Count > 0)
                    {
                        units = units.Distinct().ToList();
                        // After the Clear above the used range is expected to be empty, so the
                        // names are written from row 1 and the count is re-read to size the source
                        // range. Example: three distinct units land in A1:A3 and DataRange becomes
                        // rows 1 to 3 of column A.
                        int dropDownCountUnit = sheetForDropdownUnit.UsedRange.Rows.Count();
                        if (dropDownCountUnit == 0)
                        {
                            var rangeUnit = sheetForDropdownUnit.Range;
                            int unitNameRow = 0;
                            foreach (string unitName in units)
                            {
                                unitNameRow++;
                                rangeUnit[unitNameRow, 1].Value = unitName;
                            }
                            dropDownCountUnit = sheetForDropdownUnit.UsedRange.Rows.Count();
                        }
                        // User type with a DataRange turns the cell into a drop-down over the list
                        // sheet. ShowErrorBox false lets a value outside the list be typed without
                        // a blocking error; the runtime and verify checks report such values
                        // instead.
                        validationListUnit.AllowType = ExcelDataType.User;
                        validationListUnit.DataRange = sheetForDropdownUnit.UsedRange[1, 1, dropDownCountUnit, 1];
                        validationListUnit.ShowErrorBox = false;
                        validationListUnit.IsPromptBoxVisible = true;
                        validationListUnit.ShowPromptBox = true;
                    }
                    // Saving over the source path is what puts the list sheet and validation into
                    // the file the control opens next.
                    book.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting unit dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Same steps as SetInventoryUnitDropdownValues, for the "StockGroup" header and a hidden
        /// STOCK_GROUPS sheet filled from stockGroups.
        /// </summary>
        private void SetStockGroupDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook book = application.Workbooks[0];
                    IWorksheet sheet = book.Worksheets[0];
                    sheet.EnableSheetCalculations();
                    int rowStart = actualDataStartRow;
                    int rowEnd = masterDataInventorySpreadSheet.ActiveGrid.RowCount;
                    stockGroupIndex = -1;
                    if (rowEnd > 0)
                    {
                        int totalColumns = sheet.UsedRange.Columns.Count();
                        for (int j = 1; j < totalColumns; j++)
                        {
                            if ("StockGroup".ToUpper().Equals(sheet.Range[actualDataStartRow - 1, j].Value.ToUpper()))
                            {
                                stockGroupIndex = j;
                                break;
                            }
                        }
                    }
                    IDataValidation validationListStockGroup = sheet.Range[rowStart, stockGroupIndex, rowEnd, stockGroupIndex].DataValidation;
                    // Sorted in place, then de-duplicated below; the de-duplicated list replaces
                    // the field.
                    this.stockGroups.Sort();
                    int dropdownItemsCountStockGroup = book.Worksheets.Where(w => "STOCK_GROUPS".Equals(w.Name)).Count();
                    if (dropdownItemsCountStockGroup == 0)
                    {
                        book.Worksheets.Create("STOCK_GROUPS");
                    }
                    IWorksheet sheetForDropdownStockGroup = book.Worksheets["STOCK_GROUPS"];
                    // Cleared on each run so groups no longer in the list do not stay in the
                    // drop-down.
                    sheetForDropdownStockGroup.Clear();
                    sheetForDropdownStockGroup.Visibility = WorksheetVisibility.Hidden;
                    if (this.stockGroups.Count > 0)
                    {
                        stockGroups = stockGroups.Distinct().ToList();
                        int dropDownCountUnit = sheetForDropdownStockGroup.UsedRange.Rows.Count();
                        if (dropDownCountUnit == 0)
                        {
                            var rangeUnit = sheetForDropdownStockGroup.Range;
                            int unitNameRow = 0;
                            foreach (string unitName in stockGroups)
                            {
                                unitNameRow++;
                                rangeUnit[unitNameRow, 1].Value = unitName;
                            }
                            dropDownCountUnit = sheetForDropdownStockGroup.UsedRange.Rows.Count();
                        }
                        validationListStockGroup.AllowType = ExcelDataType.User;
                        validationListStockGroup.DataRange = sheetForDropdownStockGroup.UsedRange[1, 1, dropDownCountUnit, 1];
                        validationListStockGroup.ShowErrorBox = false;
                        validationListStockGroup.IsPromptBoxVisible = true;
                        validationListStockGroup.ShowPromptBox = true;
                    }
                    book.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting stock group dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Populate column dropdown value options
        /// </summary>
        private void SetGstApplicableDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook book = application.Workbooks[0];
                    IWorksheet sheet = book.Worksheets[0];
                    sheet.EnableSheetCalculations();
                    int rowStart = actualDataStartRow;
                    int rowEnd = masterDataInventorySpreadSheet.ActiveGrid.RowCount;
                    isGstApplicableIndex = -1;
                    if (rowEnd > 0)
                    {
                        int totalColumns = sheet.UsedRange.Columns.Count();
                        for (int j = 1; j < totalColumns; j++)
                        {
                            // Uppercasing both sides means the header spelled "IsGSTApplicable",
                            // as the other scanners expect, also matches here.
                            if ("IsGstApplicable".ToUpper().Equals(sheet.Range[actualDataStartRow - 1, j].Value.ToUpper()))
                            {
                                isGstApplicableIndex = j;
                                break;
                            }
                        }
                    }
                    IDataValidation validationListIsGstApplicable = sheet.Range[rowStart, isGstApplicableIndex, rowEnd, isGstApplicableIndex].DataValidation;
                    // The list holds the three fixed entries from PopulateGstApplicableItems,
                    // repeated once per call of that method; Distinct below leaves one of each.
                    this.gstApplicableItems.Sort();
                    int dropdownItemsCountUnit = book.Worksheets.Where(w => "GST_APPLICABLE_ITEMS".Equals(w.Name)).Count();
                    if (dropdownItemsCountUnit == 0)
                    {
                        book.Worksheets.Create("GST_APPLICABLE_ITEMS");
                    }
                    IWorksheet sheetForDropdownGstApplicable = book.Worksheets["GST_APPLICABLE_ITEMS"];
                    sheetForDropdownGstApplicable.Clear();
                    sheetForDropdownGstApplicable.Visibility = WorksheetVisibility.Hidden;
                    if (this.gstApplicableItems.Count > 0)
                    {
                        gstApplicableItems = gstApplicableItems.Distinct().ToList();
                        int dropDownCountUnit = sheetForDropdownGstApplicable.UsedRange.Rows.Count();
                        if (dropDownCountUnit == 0)
                        {
                            var rangeUnit = sheetForDropdownGstApplicable.Range;
                            int unitNameRow = 0;
                            foreach (string unitName in gstApplicableItems)
                            {
                                unitNameRow++;
                                rangeUnit[unitNameRow, 1].Value = unitName;
                            }
                            dropDownCountUnit = sheetForDropdownGstApplicable.UsedRange.Rows.Count();
                        }
                        validationListIsGstApplicable.AllowType = ExcelDataType.User;
                        validationListIsGstApplicable.DataRange = sheetForDropdownGstApplicable.UsedRange[1, 1, dropDownCountUnit, 1];
                        validationListIsGstApplicable.ShowErrorBox = false;
                        validationListIsGstApplicable.IsPromptBoxVisible = true;
                        validationListIsGstApplicable.ShowPromptBox = true;
                    }
                    book.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting gst applicable dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Same steps as the unit method, for the "SupplyType" header and a hidden SUPPLY_TYPES
        /// sheet holding the fixed supply types.
        /// </summary>
        private void SetSupplyTypeDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook book = application.Workbooks[0];
                    IWorksheet sheet = book.Worksheets[0];
                    sheet.EnableSheetCalculations();
                    int rowStart = actualDataStartRow;
                    int rowEnd = masterDataInventorySpreadSheet.ActiveGrid.RowCount;
                    supplyTypeIndex = -1;
                    if (rowEnd > 0)
                    {
                        int totalColumns = sheet.UsedRange.Columns.Count();
                        for (int j = 1; j < totalColumns; j++)
                        {
                            if ("SupplyType".ToUpper().Equals(sheet.Range[actualDataStartRow - 1, j].Value.ToUpper()))
                            {
                                supplyTypeIndex = j;
                                break;
                            }
                        }
                    }
                    IDataValidation validationListSupplyType = sheet.Range[rowStart, supplyTypeIndex, rowEnd, supplyTypeIndex].DataValidation;
                    this.supplyTypes.Sort();
                    int dropdownItemsCountSupplyType = book.Worksheets.Where(w => "SUPPLY_TYPES".Equals(w.Name)).Count();
                    if (dropdownItemsCountSupplyType == 0)
                    {
                        book.Worksheets.Create("SUPPLY_TYPES");
                    }
                    IWorksheet sheetForDropdownSupplyType = book.Worksheets["SUPPLY_TYPES"];
                    sheetForDropdownSupplyType.Clear();
                    sheetForDropdownSupplyType.Visibility = WorksheetVisibility.Hidden;
                    if (this.supplyTypes.Count > 0)
                    {
                        supplyTypes = supplyTypes.Distinct().ToList();
                        int dropDownCountUnit = sheetForDropdownSupplyType.UsedRange.Rows.Count();
                        if (dropDownCountUnit == 0)
                        {
                            var rangeUnit = sheetForDropdownSupplyType.Range;
                            int unitNameRow = 0;
                            foreach (string unitName in supplyTypes)
                            {
                                unitNameRow++;
                                rangeUnit[unitNameRow, 1].Value = unitName;
                            }
                            dropDownCountUnit = sheetForDropdownSupplyType.UsedRange.Rows.Count();
                        }
                        validationListSupplyType.AllowType = ExcelDataType.User;
                        validationListSupplyType.DataRange = sheetForDropdownSupplyType.UsedRange[1, 1, dropDownCountUnit, 1];
                        validationListSupplyType.ShowErrorBox = false;
                        validationListSupplyType.IsPromptBoxVisible = true;
                        validationListSupplyType.ShowPromptBox = true;
                    }
                    book.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting supply types dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Loads inventories and stock groups from InventoryBL only while stockItems is empty, so a
        /// later call after a successful load keeps the first lists. Names and base units are taken
        /// from each non-null item, skipping blanks, and units and groups are de-duplicated with
        /// the default case-sensitive comparison, so "Box" and "BOX" both stay.
        /// </summary>
        private void PopulateStockItems()
        {
            try
            {
                if (this.stockItems == null || this.stockItems.Count == 0)
                {
                    IInventoryBL InventoryBL = new InventoryBL();
                    this.stockItems = InventoryBL.GetAllInventories();
                    this.stockGroups = InventoryBL.GetAllStockGroups();
                    // A null group list is replaced by an empty one so the later Sort, Distinct
                    // and Any calls have a list to work on.
                    if (this.stockGroups == null)
                    {
                        this.stockGroups = new List<string>();
                    }
                    foreach (StockItem StockItem in this.stockItems)
                    {
                        if (StockItem != null)
                        {
                            if (!string.IsNullOrWhiteSpace(StockItem.Name))
                            {
                                this.stockNames.Add(StockItem.Name);
                            }
                            if (!string.IsNullOrWhiteSpace(StockItem.BaseUnits))
                            {
                                this.units.Add(StockItem.BaseUnits);
                            }
                        }
                    }
                    this.units = this.units.Distinct().ToList();
                    this.stockGroups = this.stockGroups.Distinct().ToList();
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating stock names. Exception " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Adds the three fixed IsGSTApplicable choices. CreateMasterDataInventoryRequest compares
        /// the row value with the same first literal to pick its request template, so the two must
        /// stay identical. Each call appends the three again.
        /// </summary>
        private void PopulateGstApplicableItems()
        {
            try
            {
                this.gstApplicableItems.Add("\u0004 Applicable");
                this.gstApplicableItems.Add("\u0004 Not Applicable");
                this.gstApplicableItems.Add("\u0004 Undefined");
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating GST applicable items. Exception " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Adds the two fixed supply types; as with the GST items, repeated calls append duplicates
        /// that SetSupplyTypeDropdownValues removes.
        /// </summary>
        private void PopulateSupplyTypeItems()
        {
            try
            {
                this.supplyTypes.Add("Goods");
                this.supplyTypes.Add("Services");
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating supply types. Exception " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Empties the company template on disk while keeping rows 1 and 2. Every sheet after the
        /// first is cleared, which empties the drop-down list sheets. The first sheet loses
        /// everything from row 3 down to the grid's row count. Does nothing when the file is
        /// missing.
        /// </summary>
        private void ClearTemplateFile()
        {
            try
            {
                if (this.fileUtility.IsFileExists(CompanyTemplateFilePath))
                {
                    using (ExcelEngine excelEngine = new ExcelEngine())
                    {
                        IApplication application = excelEngine.Excel;
                        application.DefaultVersion = ExcelVersion.Excel2016;
                        application.Workbooks.Add(CompanyTemplateFilePath);
                        IWorkbook book = application.Workbooks[0];
                        IWorksheet sheet1 = book.Worksheets[0];
                        // Starts at index 1, so the first sheet keeps its contents here; every
                        // later sheet, which includes the hidden list sheets written by the
                        // drop-down methods, is emptied.
                        for (int i = 1; i < book.Worksheets.Count; i++)
                        {
                            book.Worksheets[i].Clear();
                        }
                        int totalCol = sheet1.UsedRange.Columns.Count();
                        // The row extent comes from the grid on screen and the column extent from
                        // the first sheet's used range; rows 1 and 2 are outside the cleared
                        // range.
                        int totalRow = this.masterDataInventorySpreadSheet.ActiveGrid.RowCount;
                        sheet1.Range[actualDataStartRow, 1, totalRow, totalCol].Clear();
                        book.SaveAs(CompanyTemplateFilePath);
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Excpetion while clearing the template file. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Built once on first read as a fixed subfolder of the user's roaming application data
        /// folder; later reads return the cached path.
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

        /// <summary>
        /// The shipped template under AppDataFolder; used whenever no company copy exists or the
        /// toggle is inactive.
        /// </summary>
        private string BaseCsvTemplateFilePath
        {
            get
            {
                return Path.Combine(AppDataFolder, "Data\\Spreadsheet\\MasterDataInventoryImportSheet.xlsx");
            }
        }

        /// <summary>
        /// Chooses which file the form opens and edits: with the toggle Active (labelled "Recent
        /// Format") the company's saved copy if it exists, else the base template; with the toggle
        /// Inactive ("Default Format") always the base template. Recomputed on every read, so it
        /// follows the toggle and whether SaveTemplateFile has written the company copy yet.
        /// </summary>
        private string CsvTemplateFilePath
        {
            get
            {
                if (this.toggleResetButton.ToggleState.Equals(Syncfusion.Windows.Forms.Tools.ToggleButtonState.Active))
                {
                    if (!string.IsNullOrWhiteSpace(CompanyTemplateFilePath) && this.fileUtility.IsFileExists(CompanyTemplateFilePath))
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
        /// Per-company folder under AppDataFolder, named by the text of the company's Guid; returns
        /// an empty string, with a warning logged, when metadata or company is missing.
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
                return Path.Combine(AppDataFolder, "Template", "Tally", this.EntityMetadata.Company.Guid.ToString());
            }
        }

        /// <summary>
        /// The company copy of the template inside CompanyTemplateFolderPath; the same checks
        /// return an empty string, which CsvTemplateFilePath rejects through IsNullOrWhiteSpace.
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
                return Path.Combine(CompanyTemplateFolderPath, "MasterDataInventoryImportSheet.xlsx");
            }
        }

        /// <summary>
        /// With showDetailException false the given message is dropped and a fixed message is
        /// shown, so callers pass true only for texts written for the user, such as missing-column
        /// messages.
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
            catch (Exception exception)
            {
                _logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Information box used for success and neutral notices, including the no-failed-records
        /// and no-more-errors messages.
        /// </summary>
        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Switching the toggle reopens the template chosen by CsvTemplateFilePath and rebuilds the
        /// lists and drop-downs. The control is opened before the drop-down methods rewrite the
        /// file, so what they write reaches the file on disk and is seen the next time it is
        /// opened; PopulateStockItems does nothing here once items are loaded.
        /// </summary>
        private void toggleResetButton_ToggleStateChanged(object sender, ToggleStateChangedEventArgs e)
        {
            try
            {
                this.masterDataInventorySpreadSheet.Open(CsvTemplateFilePath);
                PopulateStockItems();
                PopulateGstApplicableItems();
                PopulateSupplyTypeItems();
                SetInventoryUnitDropdownValues();
                SetStockGroupDropdownValues();
                SetGstApplicableDropdownValues();
                SetSupplyTypeDropdownValues();
                ResetSummary();
            }
            catch (Exception exception)
            {
                string result = "Exception while resetting the master data inventory spread sheet. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(result);
                this.ShowErrorMessage(result, false);
            }
        }

        /// <summary>
        /// Puts the label back to its empty form; SetTotalRecords and PopulateSummary add the
        /// number later.
        /// </summary>
        private void ResetSummary()
        {
            try
            {
                this.lblTotalRecord.Text = "Total Records: ";
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while resetting the summary. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Check if the spreadsheet has any records with Failed Status
        /// </summary>
        /// <returns></returns>
        private bool HasAnyFailedRecords()
        {
            try
            {
                bool hasAnyAlreadyStartedRecords = false;
                // Only the first ResultDataTable.Rows.Count data rows are checked, so the answer
                // depends on a previous verify or upload having filled the table and set
                // statusColumnIndex; before any run the table is empty and the result is false.
                // The match with "Failed" is exact and case-sensitive.
                for (int i = actualDataStartRow; i < actualDataStartRow + ResultDataTable.Rows.Count; i++)
                {
                    string status = masterDataInventorySpreadSheet.ActiveSheet.Range[i, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(status) && "Failed".Equals(status))
                    {
                        hasAnyAlreadyStartedRecords = true;
                    }
                }
                return hasAnyAlreadyStartedRecords;
            }
            catch (Exception exception)
            {
                string result = "Exception while checking has any failed records. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(result);
                throw;
            }
        }

        /// <summary>
        /// Keeps only rows whose Status is Failed or blank, saves the result as a new timestamped
        /// .xlsx in the Input folder and opens it, so the failed rows can be corrected and sent
        /// again. Shows a notice and leaves the sheet untouched when no Failed row is found.
        /// </summary>
        private void ReloadFailedEntries()
        {
            try
            {
                if (!HasAnyFailedRecords())
                {
                    ShowSuccessMessage("There are no Failed records in Sheet.");
                    return;
                }
                // ImportLedgers may be the list passed to the second constructor, so the caller's
                // list is cleared as well.
                this.ImportLedgers.Clear();
                for (int i = actualDataStartRow; i < actualDataStartRow + ResultDataTable.Rows.Count; i++)
                {
                    string status = masterDataInventorySpreadSheet.ActiveSheet.Range[i, statusColumnIndex].Value;
                    // Rows with a blank status are kept along with the Failed ones.
                    if (!string.IsNullOrWhiteSpace(status) && !"Failed".Equals(status))
                    {
                        masterDataInventorySpreadSheet.ActiveSheet.DeleteRow(i);
                        // After DeleteRow the next row moves up into row i, so i is stepped back
                        // to examine that row on the next pass.
                        i--;
                    }
                }
                string folderPath = Path.Combine(AppDataFolder, "Input");
                string fileName = System.DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
                folderPath = Path.Combine(folderPath, fileName);
                masterDataInventorySpreadSheet.Workbook.SaveAs(folderPath);
                // Opening the saved copy raises WorkbookLoaded, so validations, number formats and
                // handlers are applied to the reduced sheet.
                this.masterDataInventorySpreadSheet.Open(folderPath);
            }
            catch (Exception exception)
            {
                string result = "Exception while reloading failed entries. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(result);
                throw;
            }
        }
        /// <summary>
        /// Finds Status and StatusComments in the header row and, for each data row whose Status
        /// text is not Failed, copies the StatusComments cell colour onto the Status cell. It runs
        /// on every workbook load, so after reopening only Failed rows keep the colour the upload
        /// gave their Status cell.
        /// </summary>
        private void ResetStatusColumnBackColor()
        {
            try
            {
                if (masterDataInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                // Rows[1] is read as the header row and Columns[i] is zero-based, hence the i + 1
                // stored as the 1-based sheet column.
                int tempTotalColumns = masterDataInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int totalRows = this.masterDataInventorySpreadSheet.ActiveGrid.RowCount;
                for (int i = 0; i < tempTotalColumns; i++)
                {
                    if ("Status".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.statusColumnIndex = i + 1;
                    }
                    if ("StatusComments".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.statusCommentsColumnIndex = i + 1;
                    }
                }
                if (statusColumnIndex != -1 && statusCommentsColumnIndex != -1)
                {
                    // Visits rows from 3 while i is below RowCount - 1; both colour indexes must
                    // be known or nothing is changed.
                    for (int i = actualDataStartRow; i < totalRows - 1; i++)
                    {
                        if (!"Failed".Equals(this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, statusColumnIndex].DisplayText))
                        {
                            this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, statusColumnIndex].CellStyle.Color = this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, statusCommentsColumnIndex].CellStyle.Color;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while resetting status column back color. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Gives both rate-date columns a Date validation in every row from 3 through the grid's
        /// row count. If either header is missing a detailed error is shown and neither column gets
        /// validation.
        /// </summary>
        private void SetRatesApplicableFromColumnDataType()
        {
            try
            {
                if (masterDataInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int totalRows = this.masterDataInventorySpreadSheet.ActiveGrid.RowCount;
                if (totalRows > 0)
                {
                    int tempTotalColumns = masterDataInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < tempTotalColumns; i++)
                    {
                        if ("Selling_Rates_Applicable_From".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            this.sellingRatesApplicableFromColumnIndex = i + 1;
                        }
                        if ("Costing_Rates_Applicable_From".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            this.costingRatesApplicableFromColumnIndex = i + 1;
                        }
                    }
                    if (this.sellingRatesApplicableFromColumnIndex == -1)
                    {
                        this.ShowErrorMessage("Selling_Rates_Applicable_From column does not exists", true);
                        return;
                    }
                    if (this.costingRatesApplicableFromColumnIndex == -1)
                    {
                        this.ShowErrorMessage("Costing_Rates_Applicable_From column does not exists", true);
                        return;
                    }
                    for (int i = actualDataStartRow; i < totalRows + 1; i++)
                    {
                        IDataValidation dateColumnValidation = masterDataInventorySpreadSheet.ActiveSheet.Range[i, sellingRatesApplicableFromColumnIndex].DataValidation;
                        // Stop style blocks a non-date entry with the error box; the comparison
                        // requires a date value of at least 1.
                        dateColumnValidation.AllowType = ExcelDataType.Date;
                        dateColumnValidation.ErrorBoxText = "Only Date values are allowed.";
                        dateColumnValidation.ErrorBoxTitle = "Error";
                        dateColumnValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dateColumnValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        dateColumnValidation.FirstFormula = "1";
                        dateColumnValidation.ShowPromptBox = true;

                        IDataValidation dateColumnValidation1 = masterDataInventorySpreadSheet.ActiveSheet.Range[i, costingRatesApplicableFromColumnIndex].DataValidation;
                        dateColumnValidation1.AllowType = ExcelDataType.Date;
                        dateColumnValidation1.ErrorBoxText = "Only Date values are allowed.";
                        dateColumnValidation1.ErrorBoxTitle = "Error";
                        dateColumnValidation1.ErrorStyle = ExcelErrorStyle.Stop;
                        dateColumnValidation1.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        dateColumnValidation1.FirstFormula = "1";
                        dateColumnValidation1.ShowPromptBox = true;
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting RatesApplicableFrom date column data type. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Sets decimal validation (Stop style, value at least zero) on six numeric columns: GST
        /// rate, opening stock, opening rate, opening value and the standard selling and costing
        /// rates, for rows 3 through the grid's row count. It stops at the first missing header
        /// with a detailed message and validates nothing.
        /// </summary>
        private void SetLedgersColumnDataType()
        {
            try
            {
                int totalRows = this.masterDataInventorySpreadSheet.ActiveGrid.RowCount;
                if (masterDataInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int totalColumns = masterDataInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // The else-if chain gives each column at most one role. Indexes found by an
                // earlier scan are not reset, so the -1 checks below only fire when a header has
                // never been found.
                for (int i = 0; i < totalColumns; i++)
                {
                    if ("GSTRate(%)".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.gstRateIndex = i + 1;
                    }
                    else if ("Opening_Stock".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.openingStockIndex = i + 1;
                    }
                    else if ("Opening_Rate".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.openingRateIndex = i + 1;
                    }
                    else if ("Opening_Value".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.openingValueIndex = i + 1;
                    }
                    else if ("Standard_Selling_Rate".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.standardSellingRateColumnIndex = i + 1;
                    }
                    else if ("Standard_Costing_Rate".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.standardCostingRateColumnIndex = i + 1;
                    }
                }
                if (gstRateIndex == -1)
                {
                    this.ShowErrorMessage("GSTRate column does not exists.", true);
                    return;
                }
                if (openingStockIndex == -1)
                {
                    this.ShowErrorMessage("Opening_Stock column does not exists", true);
                    return;
                }
                if (openingRateIndex == -1)
                {
                    this.ShowErrorMessage("Opening_Rate column does not exists", true);
                    return;
                }
                if (openingValueIndex == -1)
                {
                    this.ShowErrorMessage("Opening_Value column does not exists", true);
                    return;
                }
                if (standardSellingRateColumnIndex == -1)
                {
                    this.ShowErrorMessage("Standard_Selling_Rate column does not exists", true);
                    return;
                }
                if (standardCostingRateColumnIndex == -1)
                {
                    this.ShowErrorMessage("Standard_Costing_Rate column does not exists", true);
                    return;
                }
                for (int i = actualDataStartRow; i < totalRows + 1; i++)
                {
                    IDataValidation decimalColumnValidation = masterDataInventorySpreadSheet.ActiveSheet.Range[i, gstRateIndex].DataValidation;
                    decimalColumnValidation.AllowType = ExcelDataType.Decimal;
                    decimalColumnValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                    decimalColumnValidation.ErrorBoxTitle = "Error";
                    decimalColumnValidation.ErrorStyle = ExcelErrorStyle.Stop;
                    decimalColumnValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    // decimal.Zero.ToString() gives "0", so with GreaterOrEqual negative numbers
                    // are rejected.
                    decimalColumnValidation.FirstFormula = decimal.Zero.ToString();
                    decimalColumnValidation.ShowPromptBox = true;

                    IDataValidation decimalColumnValidation2 = masterDataInventorySpreadSheet.ActiveSheet.Range[i, openingStockIndex].DataValidation;
                    decimalColumnValidation2.AllowType = ExcelDataType.Decimal;
                    decimalColumnValidation2.ErrorBoxText = "Only Decimal Values are allowed.";
                    decimalColumnValidation2.ErrorBoxTitle = "Error";
                    decimalColumnValidation2.ErrorStyle = ExcelErrorStyle.Stop;
                    decimalColumnValidation2.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    decimalColumnValidation2.FirstFormula = decimal.Zero.ToString();
                    decimalColumnValidation2.ShowPromptBox = true;

                    IDataValidation decimalColumnValidation3 = masterDataInventorySpreadSheet.ActiveSheet.Range[i, openingRateIndex].DataValidation;
                    decimalColumnValidation3.AllowType = ExcelDataType.Decimal;
                    decimalColumnValidation3.ErrorBoxText = "Only Decimal Values are allowed.";
                    decimalColumnValidation3.ErrorBoxTitle = "Error";
                    decimalColumnValidation3.ErrorStyle = ExcelErrorStyle.Stop;
                    decimalColumnValidation3.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    decimalColumnValidation3.FirstFormula = decimal.Zero.ToString();
                    decimalColumnValidation3.ShowPromptBox = true;

                    IDataValidation dateColumnValidation5 = masterDataInventorySpreadSheet.ActiveSheet.Range[i, standardSellingRateColumnIndex].DataValidation;
                    dateColumnValidation5.AllowType = ExcelDataType.Decimal;
                    dateColumnValidation5.ErrorBoxText = "Only Decimal Values are allowed.";
                    dateColumnValidation5.ErrorBoxTitle = "Error";
                    dateColumnValidation5.ErrorStyle = ExcelErrorStyle.Stop;
                    dateColumnValidation5.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    dateColumnValidation5.FirstFormula = decimal.Zero.ToString();
                    dateColumnValidation5.ShowPromptBox = true;

                    IDataValidation dateColumnValidation4 = masterDataInventorySpreadSheet.ActiveSheet.Range[i, standardCostingRateColumnIndex].DataValidation;
                    dateColumnValidation4.AllowType = ExcelDataType.Decimal;
                    dateColumnValidation4.ErrorBoxText = "Only Decimal Values are allowed.";
                    dateColumnValidation4.ErrorBoxTitle = "Error";
                    dateColumnValidation4.ErrorStyle = ExcelErrorStyle.Stop;
                    dateColumnValidation4.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    dateColumnValidation4.FirstFormula = decimal.Zero.ToString();
                    dateColumnValidation4.ShowPromptBox = true;

                    IDataValidation decimalColumnValidation1 = masterDataInventorySpreadSheet.ActiveSheet.Range[i, openingValueIndex].DataValidation;
                    decimalColumnValidation1.AllowType = ExcelDataType.Decimal;
                    decimalColumnValidation1.ErrorBoxText = "Only Decimal Values are allowed.";
                    decimalColumnValidation1.ErrorBoxTitle = "Error";
                    decimalColumnValidation1.ErrorStyle = ExcelErrorStyle.Stop;
                    decimalColumnValidation1.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    decimalColumnValidation1.FirstFormula = decimal.Zero.ToString();
                    decimalColumnValidation1.ShowPromptBox = true;
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting ledger columns data type. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Runs both validation passes, skipped when the grid has no rows. Called on each workbook
        /// load and after the scroll handler appends rows, because validations are set row by row
        /// and new rows would have none.
        /// </summary>
        private void SetDataTypeOnSheet()
        {
            try
            {
                if (this.masterDataInventorySpreadSheet.ActiveGrid.RowCount > 0)
                {
                    SetLedgersColumnDataType();
                    SetRatesApplicableFromColumnDataType();
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting data type on sheet. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Attaches the cell-level handlers to the active grid, sheet and copy-paste helper; called
        /// from WorkbookLoaded after the first sheet has been made active, so the handlers attach
        /// to that sheet.
        /// </summary>
        private void SetCellEvents()
        {
            try
            {
                this.masterDataInventorySpreadSheet.ActiveGrid.CurrentCellBeginEdit += new Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellBeginEditEventHandler(this.ActiveGrid_CurrentCellBeginEdit);
                this.masterDataInventorySpreadSheet.ActiveGrid.CurrentCellEndEdit += new Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellEndEditEventHandler(this.ActiveGrid_CurrentCellEndEdit);
                this.masterDataInventorySpreadSheet.ActiveSheet.CellValueChanged += new Syncfusion.XlsIO.Implementation.RangeImpl.CellValueChangedEventHandler(this.ActiveSheet_CellValueChanged);
                this.masterDataInventorySpreadSheet.CopyPaste.Pasted += new Syncfusion.Windows.Forms.Spreadsheet.Helpers.SpreadsheetPastedEventHandler(this.CopyPaste_Pasted);
                this.masterDataInventorySpreadSheet.ActiveGrid.PreviewKeyDown += new PreviewKeyDownEventHandler(ActiveGrid_PreviewKeyDown);
                this.masterDataInventorySpreadSheet.ActiveGrid.VScrollBar.ValueChanged += new EventHandler(VScrollBar_ValueChanged);
                this.masterDataInventorySpreadSheet.ActiveGrid.Model.ColumnsInserted += new Syncfusion.Windows.Forms.CellGrid.Helpers.GridRangeInsertedEventHandler(Model_ColumnsInserted);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting read only columns in sheet. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Per-cell runtime check. It proceeds only when runtime checks are on, no paste or other
        /// value-change check is running, the row is a data row, and the value really changed. Each
        /// Highlight method looks at the row-2 header of the changed column and acts only on its
        /// own column, so at most one of them marks the cell.
        /// </summary>
        private void ActiveSheet_CellValueChanged(object sender, Syncfusion.XlsIO.Implementation.CellValueChangedEventArgs e)
        {
            try
            {
                if (!this.doRunTimeChecks)
                {
                    return;
                }
                if (this.copyPasteEventTriggered || this.cellValueChangedEventTriggered)
                {
                    return;
                }
                if (e.Range.Row < this.actualDataStartRow)
                {
                    return;
                }
                if (object.Equals(e.OldValue, e.NewValue))
                {
                    return;
                }
                // Set before any cell is written so that value changes raised while this check
                // runs return early; it is cleared again on both the normal and the exception
                // path.
                this.cellValueChangedEventTriggered = true;
                if (this.statusColumnIndex.Equals(e.Range.Column) || this.statusCommentsColumnIndex.Equals(e.Range.Column))
                {
                    // Status columns only get a different progress text; the checks below still
                    // run for them.
                    ShowProgressBar(string.Format("{0} for row # {1}", "Refreshing Status Column", e.Range.Row), 1, true);
                }
                else
                {
                    ShowProgressBar(string.Format("{0} for row # {1}.", "Data Validation is in progress", e.Range.Row), 1, true);
                }
                IncrementProgressBarValue(1);
                string value = e.NewValue != null ? e.NewValue.ToString() : string.Empty;
                // Headers are re-read on every change so the Highlight and rounding steps use the
                // current column positions.
                SetColumnIndexes();
                HighlightMissingUnitName(e.Range.Row, e.Range.Column, value);
                HighlightMissingStockGroupName(e.Range.Row, e.Range.Column, value);
                HighlightAlreadyExistInventoryName(e.Range.Row, e.Range.Column, value);
                HighlightMissingSupplyType(e.Range.Row, e.Range.Column, value);
                HighlightMissingIsGstApplicable(e.Range.Row, e.Range.Column, value);
                RoundingCellValue(e.Range.Row, e.Range.Column);
                SetTotalRecords();
                ResetProgressBar();
                this.cellValueChangedEventTriggered = false;
            }
            catch (Exception exception)
            {
                this.cellValueChangedEventTriggered = false;
                string result = "Exception while handling cell value changed event. Excpetion: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(result);
                this.ShowErrorMessage(result, false);
            }
        }

        /// <summary>
        /// Checks every cell of a pasted block. The guard flag is raised before anything else and
        /// cleared in finally, so value-change events fired while this runs are ignored by
        /// ActiveSheet_CellValueChanged. A block whose top row is above row 3, or a paste with
        /// runtime checks off, is not checked at all, including its lower rows.
        /// </summary>
        private void CopyPaste_Pasted(object sender, Syncfusion.Windows.Forms.Spreadsheet.Helpers.SpreadsheetPastedEventArgs e)
        {
            try
            {
                this.copyPasteEventTriggered = true;
                if (e.TargetRange.Top < this.actualDataStartRow)
                {
                    return;
                }
                if (!this.doRunTimeChecks)
                {
                    return;
                }
                if (e.TargetRange.IsCells)
                {
                    int targetRangeTop = e.TargetRange.Top;
                    int targetRangeBottom = e.TargetRange.Bottom;
                    int targetRangeLeft = e.TargetRange.Left;
                    int targetRangeRight = e.TargetRange.Right;
                    // Progress counts rows, not cells: a paste over rows 10 to 14 gives a maximum
                    // of 5, raised by one per row.
                    ShowProgressBar("Data Validation is in progress", targetRangeBottom - targetRangeTop + 1, false);
                    SetColumnIndexes();
                    for (int i = targetRangeTop; i <= targetRangeBottom; i++)
                    {
                        IncrementProgressBarValue(1);
                        for (int j = targetRangeLeft; j <= targetRangeRight; j++)
                        {
                            // DisplayText is the formatted text shown in the cell, which is what
                            // the Highlight methods compare.
                            string value = this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, j].DisplayText;
                            HighlightMissingUnitName(i, j, value);
                            HighlightMissingStockGroupName(i, j, value);
                            HighlightAlreadyExistInventoryName(i, j, value);
                            HighlightMissingSupplyType(i, j, value);
                            HighlightMissingIsGstApplicable(i, j, value);
                            this.RoundingCellValue(i, j);
                        }
                    }
                    SetTotalRecords();
                    ResetProgressBar();
                }
            }
            catch (Exception exception)
            {
                string result = "Exception while handling paste event. Excpetion: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(result);
                this.ShowErrorMessage(result, false);
            }
            finally
            {
                this.copyPasteEventTriggered = false;
            }
        }

        /// <summary>
        /// Rescans the header row and refreshes twelve of the column indexes. The standard rate and
        /// rate-date columns are not scanned here, and an index keeps its earlier value when its
        /// header is absent.
        /// </summary>
        private void SetColumnIndexes()
        {
            try
            {
                if (this.masterDataInventorySpreadSheet.ActiveGrid.RowCount > 0)
                {
                    int tempTotalColumns = masterDataInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < tempTotalColumns; i++)
                    {
                        if ("StockGroup".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            this.stockGroupIndex = i + 1;
                        }
                        else if ("Name".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            this.nameIndex = i + 1;
                        }
                        else if ("Status".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            this.statusColumnIndex = i + 1;
                        }
                        else if ("StatusComments".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            this.statusCommentsColumnIndex = i + 1;
                        }
                        else if ("Unit".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            this.unitIndex = i + 1;
                        }
                        else if ("IsGSTApplicable".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            this.isGstApplicableIndex = i + 1;
                        }
                        else if ("SupplyType".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            this.supplyTypeIndex = i + 1;
                        }
                        else if ("GSTRate(%)".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            this.gstRateIndex = i + 1;
                        }
                        else if ("HSNCode".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            this.hsnCodeIndex = i + 1;
                        }
                        else if ("Opening_Stock".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            this.openingStockIndex = i + 1;
                        }
                        else if ("Opening_Rate".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            this.openingRateIndex = i + 1;
                        }
                        else if ("Opening_Value".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            this.openingValueIndex = i + 1;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting column indexes. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Same checks as the value-change handler for a cell the user has just finished editing,
        /// but it reads the raw Value rather than DisplayText.
        /// </summary>
        private void ActiveGrid_CurrentCellEndEdit(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellEndEditEventArgs e)
        {
            try
            {
                if (!this.doRunTimeChecks)
                {
                    return;
                }
                if (e.RowcolumnIndex.RowIndex < this.actualDataStartRow)
                {
                    return;
                }
                if (this.statusColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex) || this.statusCommentsColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex))
                {
                    ShowProgressBar(string.Format("{0} for row # {1}", "Refreshing Status Column", e.RowcolumnIndex.RowIndex), 1, true);
                }
                else
                {
                    ShowProgressBar(string.Format("{0} for row # {1}.", "Data Validation is in progress", e.RowcolumnIndex.RowIndex), 1, true);
                }
                IncrementProgressBarValue(1);
                string value = masterDataInventorySpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].Value;
                SetColumnIndexes();
                this.HighlightMissingUnitName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, value);
                HighlightMissingStockGroupName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, value);
                HighlightAlreadyExistInventoryName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, value);
                HighlightMissingSupplyType(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, value);
                HighlightMissingIsGstApplicable(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, value);
                RoundingCellValue(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex);
                SetTotalRecords();
                ResetProgressBar();
            }
            catch (Exception exception)
            {
                string result = "Exception while handling cell end edit event. Excpetion: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(result);
                this.ShowErrorMessage(result, false);
            }
        }

        /// <summary>
        /// Acts only on the column whose row-2 header is "Name": compares the name, ignoring case,
        /// with the names loaded from InventoryBL and adds a comment when it matches one, removing
        /// an earlier comment when it does not. The cell is invalidated so the comment marker is
        /// redrawn.
        /// </summary>
        private void HighlightAlreadyExistInventoryName(int currentRowIndex, int currentColumnIndex, string name)
        {
            try
            {
                if ("Name".Equals(this.masterDataInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) && this.stockNames != null && this.stockNames.Any())
                {
                    bool alreadyExists = false;
                    foreach (string n in this.stockNames)
                    {
                        if (string.IsNullOrWhiteSpace(name) || name != null && !string.IsNullOrWhiteSpace(n) && name.ToUpper().Equals(n.ToUpper()))
                        {
                            alreadyExists = true;
                            break;
                        }
                    }
                    if (alreadyExists)
                    {
                        this.masterDataInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Inventory Name already exists in tally.";
                        this.masterDataInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (this.masterDataInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        this.masterDataInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        this.masterDataInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while highlighting already exists ledger name. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Acts only on the "Unit" column: a non-blank unit that matches none of the known units,
        /// ignoring case, gets a comment; otherwise any comment is removed. A blank cell counts as
        /// found here, since ValidateInputDataAndSetError reports blanks. Nothing happens when the
        /// unit list is empty.
        /// </summary>
        private void HighlightMissingUnitName(int currentRowIndex, int currentColumnIndex, string unitName)
        {
            try
            {
                if ("Unit".Equals(this.masterDataInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) && this.units != null && this.units.Any())
                {
                    bool unitAlreadyExists = false;
                    foreach (string lName in this.units)
                    {
                        if (string.IsNullOrWhiteSpace(unitName) || !string.IsNullOrWhiteSpace(lName) && unitName.ToUpper().Equals(lName.ToUpper()))
                        {
                            unitAlreadyExists = true;
                            break;
                        }
                    }
                    if (!unitAlreadyExists)
                    {
                        this.masterDataInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Unit does not exists in tally.";
                        this.masterDataInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (this.masterDataInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        this.masterDataInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        this.masterDataInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while highlighting missing unit name. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Same rule for the "StockGroup" column against stockGroups: unknown non-blank groups get
        /// a comment, blank or known ones lose any comment.
        /// </summary>
        private void HighlightMissingStockGroupName(int currentRowIndex, int currentColumnIndex, string stockGroupName)
        {
            try
            {
                if ("StockGroup".Equals(this.masterDataInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) && this.stockGroups != null && this.stockGroups.Any())
                {
                    bool stockGroupAlreadyExists = false;
                    foreach (string lName in this.stockGroups)
                    {
                        if (string.IsNullOrWhiteSpace(stockGroupName) || !string.IsNullOrWhiteSpace(lName) && stockGroupName.ToUpper().Equals(lName.ToUpper()))
                        {
                            stockGroupAlreadyExists = true;
                            break;
                        }
                    }
                    if (!stockGroupAlreadyExists)
                    {
                        this.masterDataInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Stock Group does not exists in tally.";
                        this.masterDataInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (this.masterDataInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        this.masterDataInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        this.masterDataInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while highlighting missing stock group name. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Supply type check against the fixed types with only case ignored: "goods" passes, while
        /// "Goods " with a trailing space becomes "GOODS " and is flagged.
        /// </summary>
        private void HighlightMissingSupplyType(int currentRowIndex, int currentColumnIndex, string supplyTypeName)
        {
            try
            {
                if ("SupplyType".Equals(this.masterDataInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) && this.supplyTypes != null && this.supplyTypes.Any())
                {
                    bool stockGroupAlreadyExists = false;
                    foreach (string lName in this.supplyTypes)
                    {
                        if (string.IsNullOrWhiteSpace(supplyTypeName) || !string.IsNullOrWhiteSpace(lName) && supplyTypeName.ToUpper().Equals(lName.ToUpper()))
                        {
                            stockGroupAlreadyExists = true;
                            break;
                        }
                    }
                    if (!stockGroupAlreadyExists)
                    {
                        this.masterDataInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Supply Type does not exists in tally.";
                        this.masterDataInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (this.masterDataInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        this.masterDataInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        this.masterDataInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while highlighting missing Supply Type name. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// The header compared here is "IsGSTApplicable"; a non-blank value must equal one of the
        /// three fixed entries ignoring case, or the cell gets a comment.
        /// </summary>
        private void HighlightMissingIsGstApplicable(int currentRowIndex, int currentColumnIndex, string gstApplicableValue)
        {
            try
            {
                if ("IsGSTApplicable".Equals(this.masterDataInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) && this.gstApplicableItems != null && this.gstApplicableItems.Any())
                {
                    bool alreadyExists = false;
                    foreach (string lName in this.gstApplicableItems)
                    {
                        if (string.IsNullOrWhiteSpace(gstApplicableValue) || !string.IsNullOrWhiteSpace(lName) && gstApplicableValue.ToUpper().Equals(lName.ToUpper()))
                        {
                            alreadyExists = true;
                            break;
                        }
                    }
                    if (!alreadyExists)
                    {
                        this.masterDataInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Gst Applicable selected value does not exists in tally.";
                        this.masterDataInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (this.masterDataInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        this.masterDataInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        this.masterDataInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while highlighting missing Supply Type name. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// True when the text is blank, has no dot, or has at most two characters after the first
        /// dot. Example: "12.345" has length 6 and the dot at index 2, so 6 - 2 - 1 = 3 and the
        /// result is false; "12.3" gives 1 and true.
        /// </summary>
        private bool HasValidDecimal(string s)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(s) || s.IndexOf(".") == -1)
                {
                    return true;
                }
                return s.Length - s.IndexOf(".") - 1 <= 2;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while checking is Decimal has valid decimal points. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Rounds values in the GST rate, opening rate and opening value columns to decimalPoints
        /// places, midpoint away from zero, when they show more than two decimals; it acts only
        /// once all three indexes are known. Opening_Stock is not rounded here. Example: 12.345
        /// becomes 12.35 while 12.3 is left as is. The two-digit test in HasValidDecimal does not
        /// follow decimalPoints.
        /// </summary>
        private decimal RoundingCellValue(int rowIndex, int columnIndex, int decimalPoints = 2)
        {
            try
            {
                decimal newCellValue = decimal.Zero;
                if (gstRateIndex != -1 && openingRateIndex != -1 && openingValueIndex != -1)
                {
                    if (columnIndex == gstRateIndex || columnIndex == openingRateIndex || columnIndex == openingValueIndex)
                    {
                        string cellValue = masterDataInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value;
                        if (decimal.TryParse(cellValue, out newCellValue))
                        {
                            if (!HasValidDecimal(cellValue))
                            {
                                newCellValue = Math.Round(newCellValue, decimalPoints, MidpointRounding.AwayFromZero);
                                this.masterDataInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = newCellValue.ToString();
                                this.masterDataInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                            }
                        }
                        // DisplayText is tested as well as Value, and either can cause the
                        // rewrite; the returned number is the last one parsed, or zero when
                        // neither parses.
                        string dixplayText = masterDataInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                        if (decimal.TryParse(dixplayText, out newCellValue))
                        {
                            if (!HasValidDecimal(dixplayText))
                            {
                                newCellValue = Math.Round(newCellValue, decimalPoints, MidpointRounding.AwayFromZero);
                                this.masterDataInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = newCellValue.ToString();
                                this.masterDataInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                            }
                        }
                    }
                }
                return newCellValue;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while rounding cell vlaue. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Counts records as the span from row 3 to the last non-blank row in the used range, so
        /// blank rows in between are included. Example: data in rows 3, 4 and 7 gives lastDataRow 7
        /// and 7 - 3 + 1 = 5; with no data lastDataRow stays 2 and the label shows 0.
        /// </summary>
        private void SetTotalRecords()
        {
            try
            {
                int totalRow = masterDataInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int totalColumn = masterDataInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                int lastDataRow = actualDataStartRow - 1;
                for (int i = actualDataStartRow; i < totalRow + 1; i++)
                {
                    if (!this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, 1, i, totalColumn].IsBlank)
                    {
                        lastDataRow = i;
                    }
                }
                this.lblTotalRecord.Text = "Total Records: " + ((lastDataRow - actualDataStartRow) + 1).ToString();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting total records. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Cancels editing of any cell whose row-2 header is Status or StatusComments, so those
        /// columns cannot be typed into; this check runs whether or not runtime checks are on.
        /// </summary>
        private void ActiveGrid_CurrentCellBeginEdit(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellBeginEditEventArgs e)
        {
            try
            {
                if ("Status".Equals(this.masterDataInventorySpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value) || "StatusComments".Equals(this.masterDataInventorySpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value))
                {
                    e.Cancel = true;
                }
            }
            catch (Exception exception)
            {
                string result = "Exception while cell begin edit. Excpetion: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(result);
                this.ShowErrorMessage(result, false);
            }
        }

        /// <summary>
        /// When columns are inserted, row 1 at the insert position takes the nearest non-blank
        /// row-1 value at or left of it. Example: inserting at column 5 with row 1 blank there and
        /// "X" in column 4 sets row 1 of column 5 to "X"; if column 5 already has a value, it is
        /// written back onto itself.
        /// </summary>
        private void Model_ColumnsInserted(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.GridRangeInsertedEventArgs e)
        {
            try
            {
                for (int i = e.InsertAt; i > 0; i--)
                {
                    if (!string.IsNullOrWhiteSpace(masterDataInventorySpreadSheet.ActiveSheet.Range[1, i].Value))
                    {
                        this.masterDataInventorySpreadSheet.ActiveSheet.Range[1, e.InsertAt].Value = this.masterDataInventorySpreadSheet.ActiveSheet.Range[1, i].Value;
                        break;
                    }
                }
            }
            catch (Exception exception)
            {
                string result = "Exception while handling inserted columns event. Excpetion: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(result);
                this.ShowErrorMessage(result, false);
            }
        }

        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                int maxRowIndex = Convert.ToInt32("500");
                int scrollRowIndex = Convert.ToInt32("20");

                int rowIndex;
                double offset;
                this.masterDataInventorySpreadSheet.ActiveGrid.ScrollRows.GetScrollLineIndex(out rowIndex, out offset);
                if (this.masterDataInventorySpreadSheet.ActiveGrid.ScrollRows.GetNextScrollLineIndex(rowIndex) >= masterDataInventorySpreadSheet.ActiveGrid.RowCount - scrollRowIndex)
                {
                    // Sheet and grid model are extended together so the grid's RowCount, used as
                    // the end row by the validation and format passes, includes the new rows.
                    masterDataInventorySpreadSheet.ActiveSheet.InsertRow(masterDataInventorySpreadSheet.ActiveGrid.RowCount, maxRowIndex);
                    masterDataInventorySpreadSheet.ActiveGrid.Model.InsertRows(masterDataInventorySpreadSheet.ActiveGrid.RowCount, maxRowIndex);
                    SetDataTypeOnSheet();
                    SetNumberFormat();
                    this.masterDataInventorySpreadSheet.Invalidate();
                }
            }
            catch (Exception exception)
            {
                string result = "Exception while handling vsscroll bar value changed event. Excpetion: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(result);
                this.ShowErrorMessage(result, false);
            }
        }

        /// <summary>
        /// Keyboard shortcuts. The first two checks each accept two key combinations: one built by
        /// OR-ing Keys members with Shift and Control, the other Ctrl+Shift with the keypad Add or
        /// Subtract key; a match inserts or deletes one row at the current cell in both sheet and
        /// grid model, keeping them aligned. Alt+D copies the value from the cell above.
        /// </summary>
        private void ActiveGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                if (e.KeyData == (Keys.LButton | Keys.RButton | Keys.Back | Keys.ShiftKey | Keys.Space | Keys.F17 | Keys.Shift | Keys.Control) || e.KeyData == (Keys.Add | Keys.Shift | Keys.Control))
                {
                    this.masterDataInventorySpreadSheet.ActiveSheet.InsertRow(this.masterDataInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    this.masterDataInventorySpreadSheet.ActiveGrid.Model.InsertRows(this.masterDataInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }
                if (e.KeyData == (Keys.LButton | Keys.MButton | Keys.Back | Keys.ShiftKey | Keys.Space | Keys.F17 | Keys.Shift | Keys.Control) || e.KeyData == (Keys.Subtract | Keys.Shift | Keys.Control))
                {
                    this.masterDataInventorySpreadSheet.ActiveSheet.DeleteRow(this.masterDataInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    this.masterDataInventorySpreadSheet.ActiveGrid.Model.RemoveRows(this.masterDataInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }
                if (e.KeyData == (Keys.D | Keys.Alt))
                {
                    int currentRowIndex = this.masterDataInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex;
                    int currentColumnIndex = this.masterDataInventorySpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;
                    // Row 1 has no cell above it, so the copy is skipped there.
                    if (currentRowIndex > 1)
                    {
                        string valueAbove = this.masterDataInventorySpreadSheet.ActiveSheet.Range[currentRowIndex - 1, currentColumnIndex].Value;
                        this.masterDataInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Value = valueAbove;
                        this.masterDataInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception exception)
            {
                string result = "Exception while handling preview key down event. Excpetion: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(result);
                this.ShowErrorMessage(result, false);
            }
        }

        /// <summary>
        /// Runs when a workbook is opened in the control, as on load, toggle and failed-entry
        /// reload. The first sheet is made active before anything else so the following steps,
        /// which all work on ActiveSheet and ActiveGrid, target it; status colours, validations,
        /// handlers and number formats are then applied in that order.
        /// </summary>
        private void masterDataInventorySpreadSheet_WorkbookLoaded(object sender, Syncfusion.Windows.Forms.Spreadsheet.Helpers.WorkbookLoadedEventArgs args)
        {
            try
            {
                if (this.masterDataInventorySpreadSheet.Workbook != null && this.masterDataInventorySpreadSheet.Workbook.Worksheets != null && this.masterDataInventorySpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    this.masterDataInventorySpreadSheet.ActiveSheet = this.masterDataInventorySpreadSheet.Workbook.Worksheets[0];
                }
                ResetStatusColumnBackColor();
                SetDataTypeOnSheet();
                SetCellEvents();
                SetNumberFormat();
            }
            catch (Exception exception)
            {
                string result = "Excetpion while handling workbook loaded event. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(result);
                this.ShowErrorMessage(result, false);
            }
        }

        /// <summary>
        /// Sets a two-decimal display format on the GST rate and the three opening columns from row
        /// 3 while the row is below the grid's row count. It finds the columns itself and does
        /// nothing unless all four are known.
        /// </summary>
        private void SetNumberFormat()
        {
            try
            {
                int totalRows = this.masterDataInventorySpreadSheet.ActiveGrid.RowCount;
                int totalColumns = masterDataInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int i = 0; i < totalColumns; i++)
                {
                    if ("GSTRate(%)".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.gstRateIndex = i + 1;
                    }
                    else if ("Opening_Stock".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.openingStockIndex = i + 1;
                    }
                    else if ("Opening_Rate".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.openingRateIndex = i + 1;
                    }
                    else if ("Opening_Value".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.openingValueIndex = i + 1;
                    }
                }
                if (gstRateIndex != -1 && openingStockIndex != -1 && openingRateIndex != -1 && openingValueIndex != -1)
                {
                    for (int i = actualDataStartRow; i < totalRows; i++)
                    {
                        this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, gstRateIndex].NumberFormat = "0.00";
                        this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, openingStockIndex].NumberFormat = "0.00";
                        this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, openingRateIndex].NumberFormat = "0.00";
                        this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, openingValueIndex].NumberFormat = "0.00";
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting number format. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Shows the chosen item's text on the button and runs the matching action; "Load Failed
        /// Entries" is the only action handled.
        /// </summary>
        private void splitGenericActoions_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string actionName = (e.ClickedItem).Text;
                this.splitGenericActoions.Text = actionName;
                if (actionName == "Load Failed Entries")
                {
                    this.ReloadFailedEntries();
                }
            }
            catch (Exception exception)
            {
                string result = "Exception while handling drop down item clicked event of the split generic actions button. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(result);
                this.ShowErrorMessage(result, false);
            }
        }

        /// <summary>
        /// Keeps doRunTimeChecks in step with the box; the cell handlers read the field rather than
        /// the control.
        /// </summary>
        private void cbRunTimeChecks_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                this.doRunTimeChecks = this.cbRunTimeChecks.Checked;
            }
            catch (Exception exception)
            {
                string result = "Exception while handling runtime checks checkbox event. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(result);
                this.ShowErrorMessage(result, false);
            }
        }

        /// <summary>
        /// Delegates the company comparison to uiHelper with EntityMetadata; both Verify and Upload
        /// stop with a message when it returns false.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return this.uiHelper.IsTallyAndPririRaCompanyMatch(this.EntityMetadata);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Verify path: checks the company, then runs the shared verification with the success
        /// pop-up and the trimming pass on. Header problems raised as BlankColumnNameException or
        /// DuplicateColumnException are shown with the column index or name; any other exception
        /// gets the generic message.
        /// </summary>
        private void btnVerify_Click(object sender, EventArgs e)
        {
            try
            {
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    this.ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }
                PopulateResultDataTableAndValidateData(true);
            }
            catch (global::Utility.ExceptionHelper.BlankColumnNameException exception)
            {
                _logger.Error("Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                this.ShowErrorMessage("Purchase sheet has blank header. Header Index: " + exception.ColumnIndex, true);
            }
            catch (global::Utility.ExceptionHelper.DuplicateColumnException exception)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                this.ShowErrorMessage("Purchase sheet has duplicate header: " + exception.ColumnName, true);
            }
            catch (Exception exception)
            {
                string result = "Exception while verifying the input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(result);
                this.ShowErrorMessage(result, false);
            }
        }

        /// <summary>
        /// Stores the on-screen workbook as the company template, creating the folder first.
        /// Failures are only logged, so verification continues even if the copy is not written;
        /// while the toggle is Active, CsvTemplateFilePath opens this copy.
        /// </summary>
        private void SaveTemplateFile()
        {
            try
            {
                this.fileUtility.CreateFolder(CompanyTemplateFolderPath);
                this.masterDataInventorySpreadSheet.SaveAs(CompanyTemplateFilePath);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while saving template file. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
            }
        }

        /// <summary>
        /// Saves the on-screen workbook to the given path; unlike SaveTemplateFile, errors are
        /// rethrown and stop the verification.
        /// </summary>
        private void SaveInputFile(string inputFilePath)
        {
            try
            {
                this.masterDataInventorySpreadSheet.SaveAs(inputFilePath);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while saving input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Trims surrounding spaces from every data cell of one column, stopping at the first fully
        /// blank row. A columnName of "Unit" is matched to the header "Parent" and "Name" to
        /// "Name"; any other name, or a header not found, leaves the sheet unchanged. Errors are
        /// shown to the user instead of being rethrown.
        /// </summary>
        private void TrimColumnValues(string columnName)
        {
            try
            {
                if (masterDataInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                if (string.IsNullOrWhiteSpace(columnName))
                {
                    return;
                }
                int tempTotalColumns = masterDataInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int columnIndex = -1;
                for (int i = 0; i < tempTotalColumns; i++)
                {
                    if (columnName.Equals("Unit") && "Parent".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = i + 1;
                        break;
                    }
                    else if (columnName.Equals("Name") && "Name".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = i + 1;
                        break;
                    }
                }
                if (columnIndex != -1)
                {
                    int totalRows = this.masterDataInventorySpreadSheet.ActiveGrid.RowCount;
                    for (int i = actualDataStartRow; i < totalRows + 1; i++)
                    {
                        if (this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, 1, i, tempTotalColumns].IsBlank)
                        {
                            break;
                        }
                        string content = this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, columnIndex].DisplayText;
                        if (content != null)
                        {
                            this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, columnIndex].Value = content.Trim();
                            this.masterDataInventorySpreadSheet.ActiveGrid.InvalidateCell(i, columnIndex);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                string result = "Exception while triming inventory name. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(result);
                this.ShowErrorMessage(result, false);
            }
        }

        /// <summary>
        /// Builds a new loader, uploader and validator for each run so nothing read in an earlier
        /// run remains; it is called after FilePath is set, so the metadata handed to them already
        /// carries the new input path.
        /// </summary>
        private void SetPreProcessors()
        {
            try
            {
                this.PreProcessorLoader = new MasterDataInventoryPreProcessorLoader(EntityMetadata, inputLedgers);
                this.PreProcessorUploader = new MasterDataInventoryPreProcessorUploader(EntityMetadata);
                this.Validator = new MasterDataInventoryValidator();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting pre processors. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Shows the number of rows the loader read, replacing the count SetTotalRecords derived
        /// from the sheet.
        /// </summary>
        private void PopulateSummary()
        {
            try
            {
                if (this.ResultDataTable != null)
                {
                    this.lblTotalRecord.Text = "Total Records: " + this.ResultDataTable.Rows.Count.ToString();
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating summary. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Checks that fourteen required headers exist (Opening_Rate and Opening_Value are scanned
        /// but not required) and then marks row problems as cell comments, returning false with a
        /// message when anything is wrong. Status indexes are reset to -1 first so a missing Status
        /// column is detected; other indexes keep earlier values when their header is absent.
        /// ValidationInputLedgers runs last for the list-based checks.
        /// </summary>
        private bool ValidateInputDataAndSetError(out string errorMessage)
        {
            try
            {
                bool valid = true;
                errorMessage = string.Empty;
                this.statusColumnIndex = -1;
                this.statusCommentsColumnIndex = -1;
                // At least actualDataStartRow - 1, that is 2, used rows are needed so the header
                // row exists.
                if (this.masterDataInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() < actualDataStartRow - 1)
                {
                    errorMessage = "Master Data sheet is invalid and has does not have column values.";
                    return false;
                }
                int totalColumns = masterDataInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int i = 0; i < totalColumns; i++)
                {
                    if ("StockGroup".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.stockGroupIndex = i + 1;
                    }
                    else if ("Name".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.nameIndex = i + 1;
                    }
                    else if ("Status".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.statusColumnIndex = i + 1;
                    }
                    else if ("StatusComments".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.statusCommentsColumnIndex = i + 1;
                    }
                    else if ("Unit".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.unitIndex = i + 1;
                    }
                    else if ("IsGSTApplicable".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.isGstApplicableIndex = i + 1;
                    }
                    else if ("SupplyType".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.supplyTypeIndex = i + 1;
                    }
                    else if ("GSTRate(%)".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.gstRateIndex = i + 1;
                    }
                    else if ("HSNCode".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.hsnCodeIndex = i + 1;
                    }
                    else if ("Opening_Stock".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.openingStockIndex = i + 1;
                    }
                    else if ("Opening_Rate".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.openingRateIndex = i + 1;
                    }
                    else if ("Opening_Value".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.openingValueIndex = i + 1;
                    }
                    else if ("Standard_Selling_Rate".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.standardSellingRateColumnIndex = i + 1;
                    }
                    else if ("Selling_Rates_Applicable_From".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.sellingRatesApplicableFromColumnIndex = i + 1;
                    }
                    else if ("Standard_Costing_Rate".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.standardCostingRateColumnIndex = i + 1;
                    }
                    else if ("Costing_Rates_Applicable_From".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.costingRatesApplicableFromColumnIndex = i + 1;
                    }
                }
                // Column checks stop at the first missing one, so one missing header is reported
                // per run.
                if (this.statusColumnIndex == -1)
                {
                    errorMessage = "Status column does not exists.";
                    return false;
                }
                if (this.statusCommentsColumnIndex == -1)
                {
                    errorMessage = "StatusComments column does not exists.";
                    return false;
                }
                if (this.stockGroupIndex == -1)
                {
                    errorMessage = "Stock Group column does not exists.";
                    return false;
                }
                if (this.nameIndex == -1)
                {
                    errorMessage = "Name column does not exists.";
                    return false;
                }
                if (this.unitIndex == -1)
                {
                    errorMessage = "Unit column does not exists";
                    return false;
                }
                if (this.isGstApplicableIndex == -1)
                {
                    errorMessage = "Is GST Applicable column does not exists";
                    return false;
                }
                if (this.supplyTypeIndex == -1)
                {
                    errorMessage = "Supply Type column does not exists";
                    return false;
                }
                if (this.gstRateIndex == -1)
                {
                    errorMessage = "GSTRate column does not exists.";
                    return false;
                }
                if (this.hsnCodeIndex == -1)
                {
                    errorMessage = "HSNCode column does not exists";
                    return false;
                }
                if (this.openingStockIndex == -1)
                {
                    errorMessage = "Opening_Stock column does not exists";
                    return false;
                }
                if (this.standardSellingRateColumnIndex == -1)
                {
                    errorMessage = "Standard_Selling_Rate column does not exists";
                    return false;
                }
                if (this.sellingRatesApplicableFromColumnIndex == -1)
                {
                    errorMessage = "Selling_Rates_Applicable_From column does not exists";
                    return false;
                }
                if (this.standardCostingRateColumnIndex == -1)
                {
                    errorMessage = "Standard_Costing_Rate column does not exists";
                    return false;
                }
                if (this.costingRatesApplicableFromColumnIndex == -1)
                {
                    errorMessage = "Costing_Rates_Applicable_From column does not exists";
                    return false;
                }
                // Row checks stop at the first fully blank row and cover a blank name, group or
                // unit, a standard rate without its applicable-from date, and a Status other than
                // blank or NotStarted.
                int totalRows = masterDataInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                for (int i = actualDataStartRow; i < totalRows + 1; i++)
                {
                    if (this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, 1, i, totalColumns].IsBlank)
                    {
                        break;
                    }
                    if (string.IsNullOrWhiteSpace(this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, nameIndex].DisplayText))
                    {
                        this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, nameIndex].AddComment().Text = "Kindly select valid Name.";
                        this.masterDataInventorySpreadSheet.ActiveGrid.InvalidateCell(i, nameIndex);
                        // Every problem overwrites errorMessage with the same general text and
                        // clears valid; the loop still checks all rows so each bad cell gets its
                        // comment.
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        valid = false;
                    }
                    if (string.IsNullOrWhiteSpace(this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, stockGroupIndex].DisplayText))
                    {
                        this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, stockGroupIndex].AddComment().Text = "Kindly select valid Stock Group.";
                        this.masterDataInventorySpreadSheet.ActiveGrid.InvalidateCell(i, stockGroupIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        valid = false;
                    }
                    if (string.IsNullOrWhiteSpace(this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, unitIndex].DisplayText))
                    {
                        this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, unitIndex].AddComment().Text = "Kindly select valid Unit.";
                        this.masterDataInventorySpreadSheet.ActiveGrid.InvalidateCell(i, unitIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        valid = false;
                    }
                    if (!string.IsNullOrWhiteSpace(this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, standardSellingRateColumnIndex].DisplayText) && string.IsNullOrWhiteSpace(this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, sellingRatesApplicableFromColumnIndex].DisplayText))
                    {
                        this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, sellingRatesApplicableFromColumnIndex].AddComment().Text = "Kindly select valid Selling_Rates_Applicable_From Date.";
                        this.masterDataInventorySpreadSheet.ActiveGrid.InvalidateCell(i, sellingRatesApplicableFromColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        valid = false;
                    }
                    if (!string.IsNullOrWhiteSpace(this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, standardCostingRateColumnIndex].DisplayText) && string.IsNullOrWhiteSpace(this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, costingRatesApplicableFromColumnIndex].DisplayText))
                    {
                        this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, costingRatesApplicableFromColumnIndex].AddComment().Text = "Kindly select valid Costing_Rates_Applicable_From Date.";
                        this.masterDataInventorySpreadSheet.ActiveGrid.InvalidateCell(i, costingRatesApplicableFromColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        valid = false;
                    }
                    string status = masterDataInventorySpreadSheet.ActiveSheet.Range[i, statusColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(status) && !"NotStarted".Equals(status))
                    {
                        this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, statusColumnIndex].AddComment().Text = "Status value is incorrect. It should be NotStarted or blank.";
                        this.masterDataInventorySpreadSheet.ActiveGrid.InvalidateCell(i, statusColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        valid = false;
                    }
                }
                if (!ValidationInputLedgers())
                {
                    errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                    valid = false;
                }
                return valid;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while marking error for invalid input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Compares the values the loader collected from the input (GetInputLedgers, keyed Unit,
        /// StockName, StockGroup, SupplyType and IsGstApplicable) with the form's reference lists,
        /// ignoring case. Units, groups, supply types and GST values absent from the lists, and
        /// names already in stockNames, are marked with comments row by row. First throws
        /// InvalidOperationException when one of the five keys is absent.
        /// </summary>
        private bool ValidationInputLedgers()
        {
            try
            {
                List<string> existingUnits = this.PreProcessorLoader.GetInputLedgers().First(l => "Unit".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                List<string> requiredUnits = this.units.Select(l => l.ToUpper()).ToList();

                List<string> existingInventory = this.PreProcessorLoader.GetInputLedgers().First(l => "StockName".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                List<string> availableInventory = this.stockNames.Select(l => l.ToUpper()).ToList();

                List<string> existingStockGroups = this.PreProcessorLoader.GetInputLedgers().First(l => "StockGroup".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                List<string> availableSStockGroups = this.stockGroups.Select(l => l.ToUpper()).ToList();

                List<string> existingSupplyTypes = this.PreProcessorLoader.GetInputLedgers().First(l => "SupplyType".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                List<string> availableSSupplyTypes = this.supplyTypes.Select(l => l.ToUpper()).ToList();

                List<string> existingIsGstApplicableitems = this.PreProcessorLoader.GetInputLedgers().First(l => "IsGstApplicable".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                List<string> availableIsGstApplicableitems = this.gstApplicableItems.Select(l => l.ToUpper()).ToList();

                // Except keeps input values not in the reference list: with input units BOX and KG
                // and known unit BOX, missingUnits is [KG]. Intersect keeps names found in both
                // lists, which are reported as already existing.
                List<string> missingUnits = existingUnits.Except(requiredUnits).ToList();
                List<string> stockGroupsRequired = existingStockGroups.Except(availableSStockGroups).ToList();
                List<string> supplyTypesRequired = existingSupplyTypes.Except(availableSSupplyTypes).ToList();
                List<string> isGstApplicableitemsRequired = existingIsGstApplicableitems.Except(availableIsGstApplicableitems).ToList();
                List<string> inventoryAlreadyexists = existingInventory.Intersect(availableInventory).ToList();

                

                bool valid = true;
                int totalRows = this.masterDataInventorySpreadSheet.ActiveGrid.RowCount;
                int totalColumns = masterDataInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // This loop runs to the grid's row count inclusive and also stops at the first
                // fully blank row.
                for (int i = actualDataStartRow; i <= totalRows; i++)
                {
                    if (this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, 1, i, totalColumns].IsBlank)
                    {
                        break;
                    }
                    string unitName = this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, unitIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(unitName) && missingUnits.Contains(unitName.ToUpper()))
                    {
                        // The unit keeps its original spelling for the create-units prompt; the
                        // same unit on several rows is added each time and the caller
                        // de-duplicates the list.
                        invalidInputUnits.Add(unitName);
                        this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, unitIndex].AddComment().Text = "Kindly select valid Unit.";
                        this.masterDataInventorySpreadSheet.ActiveGrid.InvalidateCell(i, unitIndex);
                        valid = false;
                    }
                    string stockGroupName = this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, stockGroupIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(stockGroupName) && stockGroupsRequired.Contains(stockGroupName.ToUpper()))
                    {
                        this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, stockGroupIndex].AddComment().Text = "Kindly select valid Stock Group.";
                        this.masterDataInventorySpreadSheet.ActiveGrid.InvalidateCell(i, stockGroupIndex);
                        valid = false;
                    }
                    string isGstApplicableName = this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, isGstApplicableIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(isGstApplicableName) && isGstApplicableitemsRequired.Contains(isGstApplicableName.ToUpper()))
                    {
                        this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, isGstApplicableIndex].AddComment().Text = "Kindly select valid IsGstApplicable.";
                        this.masterDataInventorySpreadSheet.ActiveGrid.InvalidateCell(i, isGstApplicableIndex);
                        valid = false;
                    }
                    string supplyTypeName = this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, supplyTypeIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(supplyTypeName) && supplyTypesRequired.Contains(supplyTypeName.ToUpper()))
                    {
                        this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, supplyTypeIndex].AddComment().Text = "Kindly select valid supply type.";
                        this.masterDataInventorySpreadSheet.ActiveGrid.InvalidateCell(i, supplyTypeIndex);
                        valid = false;
                    }
                    string inventoryName = this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, nameIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(inventoryName) && inventoryAlreadyexists.Contains(inventoryName.ToUpper()))
                    {
                        this.masterDataInventorySpreadSheet.ActiveSheet.Range[i, nameIndex].AddComment().Text = "Name is already available in tally.";
                        this.masterDataInventorySpreadSheet.ActiveGrid.InvalidateCell(i, nameIndex);
                        valid = false;
                    }
                }
                return valid;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while validating input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Shared by Verify (showSuccessPopUp true) and Upload (false). It saves the sheet as the
        /// company template and as a timestamped file in the Input folder, points
        /// EntityMetadata.FilePath at that file, builds new pre-processors, lets the loader check
        /// the input and read it into ResultDataTable, then clears all comments and marks problems
        /// again. Returns true only when every check passes; on false a message or the
        /// unit-creation form has already been shown.
        /// </summary>
        private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp)
        {
            try
            {
                // The error cursor starts over because the comments it walks are about to be
                // replaced.
                ResetRowAndColumnValidationIndex();
                SaveTemplateFile();
                //Clearing the invalid input units before each verification
                invalidInputUnits.Clear();
                string folderPath = Path.Combine(AppDataFolder, "Input");
                string fileName = System.DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                folderPath = Path.Combine(folderPath, fileName);
                // The loader reads the rows from this file, so it is written before
                // SetPreProcessors and ReadData.
                SaveInputFile(folderPath);
                this.EntityMetadata.FilePath = folderPath;
                SetPreProcessors();
                this.ResultDataTable = this.PreProcessorLoader.CreateTableSchema();
                string errorMessage;
                // ValidateInput receives the empty table from CreateTableSchema; on failure its
                // message is shown in full and no rows are read.
                if (!this.PreProcessorLoader.ValidateInput(this.ResultDataTable, out errorMessage))
                {
                    this.ShowErrorMessage(errorMessage, true);
                    return false;
                }
                // Trimming only happens on Verify; Upload reads the sheet as it stands.
                if (showSuccessPopUp)
                {
                    TrimColumnValues("Name");
                    TrimColumnValues("Unit");
                    // Saved again and the table rebuilt from that file, because the loader keeps
                    // the rows it read when the table was first built.
                    SaveInputFile(folderPath);
                    this.ResultDataTable = this.PreProcessorLoader.CreateTableSchema();
                }
                this.PreProcessorLoader.ReadData(this.ResultDataTable, folderPath);
                PopulateSummary();
                // Earlier comments are dropped so that after this point every comment on the sheet
                // comes from this validation; ShowValidationErrorMessage walks these.
                this.masterDataInventorySpreadSheet.ActiveSheet.Comments.Clear();
                this.masterDataInventorySpreadSheet.ActiveGrid.Invalidate();
                if (!ValidateInputDataAndSetError(out errorMessage))
                {
                    // When unknown units are among the problems the user may create them: the list
                    // is de-duplicated, wrapped as UnitCreation items and passed to
                    // CreateNewUnitForm, shown without blocking; this method returns false at once
                    // and NewUnitCreated later refreshes the unit comments. Declining falls
                    // through to the general error message.
                    if (invalidInputUnits != null && invalidInputUnits.Count() > 0)
                    {
                        invalidInputUnits = invalidInputUnits.Distinct().ToList();
                        List<BusinessEntity.UnitCreation> units = invalidInputUnits.Select(u => new BusinessEntity.UnitCreation { Name = u }).ToList();
                        if (MessageBox.Show(string.Format("{0} units are not available in Tally. Do you want to create it?", invalidInputUnits.Count), "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            CreateNewUnitForm CreateNewUnitForm = new CreateNewUnitForm(this.uiHelper, this.EntityMetadata, units);
                            CreateNewUnitForm.NewUnitCreated += new EventHandler<NewUnitEventArgs>(CreateNewUnitForm_NewUnitCreated);
                            CreateNewUnitForm.Show();
                            return false;
                        }
                    }
                    this.ShowErrorMessage(errorMessage, true);
                    return false;
                }
                if (showSuccessPopUp)
                {
                    ShowSuccessMessage("Verification process is completed successfully. No Error found.");
                }
                return true;
            }
            catch (global::Utility.ExceptionHelper.BlankColumnNameException exception)
            {
                string result = "Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(result);
                // Header exceptions are logged and rethrown so the button handlers can show the
                // column index or name.
                throw;
            }
            catch (global::Utility.ExceptionHelper.DuplicateColumnException exception)
            {
                string result = "Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(result);
                throw;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating the result datatable. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Adds the units created by the other form to the known list and rechecks the whole Unit
        /// column; nothing else is re-verified, so the user runs Verify again.
        /// </summary>
        private void CreateNewUnitForm_NewUnitCreated(object sender, NewUnitEventArgs e)
        {
            try
            {
                List<string> units = e.Units;
                if (units != null && units.Any())
                {
                    this.units.AddRange(units);
                }
                this.HighlightMissingUnitName();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while reloading units after creating new units created successfully. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Stores the text mode read by progressBar_ValueChanged and restarts the bar at 0 out of
        /// totalRecordsCount. With isFullMessage true the bar shows the action name alone;
        /// otherwise it shows a running count.
        /// </summary>
        private void ShowProgressBar(string actionName, int totalRecordsCount, bool isFullMessage = false)
        {
            try
            {
                this.ActionName = actionName;
                this.TotalRecordsCount = totalRecordsCount;
                this.IsFullMessage = isFullMessage;
                this.progressBar.Maximum = totalRecordsCount;
                this.progressBar.Value = 0;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
            }
        }

        /// <summary>
        /// Switches to full-message mode with the idle text and sets the value back to 0.
        /// </summary>
        private void ResetProgressBar()
        {
            try
            {
                this.IsFullMessage = true;
                ResetProgressBarValue("No Action In Progress.");
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
            }
        }

        /// <summary>
        /// Progress state read by progressBar_ValueChanged to build the bar's text.
        /// </summary>
        public string ActionName { get; set; }

        public int TotalRecordsCount { get; set; }

        public bool IsFullMessage { get; set; }

        private void ResetProgressBarValue(string actionName)
        {
            try
            {
                // A blank actionName keeps the previous text.
                if (!string.IsNullOrWhiteSpace(actionName))
                {
                    this.ActionName = actionName;
                }
                this.progressBar.Value = 0;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while resetting the progress bar value. Exception: " + exception.Message);
            }
        }

        /// <summary>
        /// Run before uploading: the current sheet, data included, is stored as the company
        /// template and then that file's data rows and later sheets are cleared, so the saved copy
        /// keeps its headers without the rows. Errors are only logged.
        /// </summary>
        private void SaveAndClearTemplateFile()
        {
            try
            {
                SaveTemplateFile();
                ClearTemplateFile();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while saving and clearing template file. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
            }
        }

        private void IncrementProgressBarValue(int value)
        {
            try
            {
                // Errors here are logged and ignored, so the progress display never stops an
                // upload.
                this.progressBar.Value = this.progressBar.Value + value;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while incrementing the progress bar value. Exception: " + exception.Message);
            }
        }

        /// <summary>
        /// Writes each table row's Status and StatusComments back into the sheet, table row n (from
        /// 0) going to sheet row 3 + n, and paints the Status cell red for Failed and green
        /// otherwise. The counts follow the same rule: Failed counts as a failure and any other
        /// status, NotStarted included, as a success.
        /// </summary>
        private void PopulateUploadStatusDetails(out int successCount, out int failedCount)
        {
            try
            {
                int dataStartRow = this.actualDataStartRow;
                successCount = 0;
                failedCount = 0;
                foreach (DataRow row in this.ResultDataTable.Rows)
                {
                    string status = row["Status"].ToString();
                    this.masterDataInventorySpreadSheet.ActiveSheet.Range[dataStartRow, statusColumnIndex].Value = status;
                    this.masterDataInventorySpreadSheet.ActiveSheet.Range[dataStartRow, statusCommentsColumnIndex].Value = row["StatusComments"].ToString();
                    this.masterDataInventorySpreadSheet.ActiveSheet.Range[dataStartRow, statusColumnIndex].CellStyle.Color = "Failed".Equals(status) ? Color.Red : Color.Green;
                    this.masterDataInventorySpreadSheet.ActiveSheet.Range[dataStartRow, statusColumnIndex].CellStyle.Font.Color = ExcelKnownColors.Black;
                    this.masterDataInventorySpreadSheet.ActiveSheet.Range[dataStartRow, statusColumnIndex].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    this.masterDataInventorySpreadSheet.ActiveSheet.Range[dataStartRow, statusColumnIndex].CellStyle.FillPattern = ExcelPattern.Solid;
                    this.masterDataInventorySpreadSheet.ActiveGrid.InvalidateCell(dataStartRow, statusColumnIndex);
                    this.masterDataInventorySpreadSheet.ActiveGrid.InvalidateCell(dataStartRow, statusCommentsColumnIndex);
                    dataStartRow++;
                    if ("Failed".Equals(status))
                    {
                        failedCount++;
                    }
                    else
                    {
                        successCount++;
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating the upload status details. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        private string CreateMasterDataInventoryRequest(DataRow row)
        {
            try
            {
                var assembly = Assembly.GetExecutingAssembly();
                StreamReader streamReader;
                // Exact comparison with the first entry of gstApplicableItems; any other value,
                // including differently cased text, uses the template without GST.
                if ("\u0004 Applicable".Equals(row["IsGSTApplicable"].ToString()))
                {
                    // GetManifestResourceStream returns null when no resource has that name, and
                    // the StreamReader constructor then throws, which Upload records as a failed
                    // row.
                    streamReader = new StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.InventoryCreationWithGstApplicable.xml"));
                }
                else
                {
                    streamReader = new StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.InventoryCreation.xml"));
                }
                string request = string.Empty;
                using (streamReader)
                {
                    request = streamReader.ReadToEnd();
                }
                request = request.Replace("@CompanyName", this.stringUtility.HandleSpecialCharacterForRequest(this.Company.CompanyName));
                request = request.Replace("@CompanyState", this.stringUtility.HandleSpecialCharacterForRequest(this.Company.StateName));
                request = request.Replace("@InventoryName", this.stringUtility.HandleSpecialCharacterForRequest(row["Name"].ToString()));
                request = request.Replace("@StockGroupName", this.stringUtility.HandleSpecialCharacterForRequest(row["StockGroup"].ToString()));
                request = request.Replace("@SupplyType", this.stringUtility.HandleSpecialCharacterForRequest(row["SupplyType"].ToString()));
                request = request.Replace("@GSTAPPLICABLE", this.stringUtility.HandleSpecialCharacterForRequest(row["IsGSTApplicable"].ToString()));
                request = request.Replace("@UoMSymbol", this.stringUtility.HandleSpecialCharacterForRequest(row["Unit"].ToString()));
                request = request.Replace("@HSNCode", this.stringUtility.HandleSpecialCharacterForRequest(row["HSNCode"].ToString()));
                request = request.Replace("@AliasName", this.stringUtility.HandleSpecialCharacterForRequest(row["Alias"].ToString()));
                request = request.Replace("@MrpRate", this.stringUtility.HandleSpecialCharacterForRequest(row["MRP"].ToString()));
                string sellingRatesApplicableFrom = string.Empty;
                string standardSellingRate = string.Empty;
                string standardSellingUoM = string.Empty;
                string costingRatesApplicableFrom = string.Empty;
                string standardCostingRate = string.Empty;
                string standardCostingUoM = string.Empty;
                // The selling rate and its unit are filled only when the applicable-from date is
                // present; otherwise all three placeholders become empty. The date is written as
                // yyyyMMdd and the unit as "/" plus the unit, so unit Box gives "/Box". The
                // costing block below follows the same rule.
                if (!string.IsNullOrWhiteSpace(row["Selling_Rates_Applicable_From"].ToString()))
                {
                    sellingRatesApplicableFrom = Convert.ToDateTime(row["Selling_Rates_Applicable_From"]).ToString("yyyyMMdd");
                    standardSellingRate = row["Standard_Selling_Rate"].ToString();
                    standardSellingUoM = "/" + row["Unit"].ToString();
                }
                if (!string.IsNullOrWhiteSpace(row["Costing_Rates_Applicable_From"].ToString()))
                {
                    costingRatesApplicableFrom = Convert.ToDateTime(row["Costing_Rates_Applicable_From"]).ToString("yyyyMMdd");
                    standardCostingRate = row["Standard_Costing_Rate"].ToString();
                    standardCostingUoM = "/" + row["Unit"].ToString();
                }
                request = request.Replace("@StandardSellingRatesApplicableFrom", this.stringUtility.HandleSpecialCharacterForRequest(sellingRatesApplicableFrom));
                request = request.Replace("@StandardSellingRate", this.stringUtility.HandleSpecialCharacterForRequest(standardSellingRate));
                request = request.Replace("@StandardSellingUoMSymbol", this.stringUtility.HandleSpecialCharacterForRequest(standardSellingUoM));
                request = request.Replace("@StandardCostingRatesApplicableFrom", this.stringUtility.HandleSpecialCharacterForRequest(costingRatesApplicableFrom));
                request = request.Replace("@StandardCostingRate", this.stringUtility.HandleSpecialCharacterForRequest(standardCostingRate));
                request = request.Replace("@StandardCostingUoMSymbol", this.stringUtility.HandleSpecialCharacterForRequest(standardCostingUoM));
                string gstRate = row["GSTRate(%)"].ToString();
                decimal tempGSTRate = 0;
                // Blank or unparsable rate text becomes 0. The rate is split evenly: 18 gives SGST
                // 9, CGST 9 and GST 18.
                decimal.TryParse(gstRate, out tempGSTRate);
                request = request.Replace("@SGSTRate", this.stringUtility.HandleSpecialCharacterForRequest((tempGSTRate / 2).ToString()));
                request = request.Replace("@CGSTRate", this.stringUtility.HandleSpecialCharacterForRequest((tempGSTRate / 2).ToString()));
                request = request.Replace("@GSTRate", this.stringUtility.HandleSpecialCharacterForRequest((tempGSTRate).ToString()));
                decimal tempOpeningStock = 0;
                decimal tempOpeningStockValue = 0;
                decimal tempOpeningStockRate = 0;
                decimal.TryParse(row["Opening_Stock"].ToString(), out tempOpeningStock);
                decimal.TryParse(row["Opening_Value"].ToString(), out tempOpeningStockValue);
                decimal.TryParse(row["Opening_Rate"].ToString(), out tempOpeningStockRate);
                // The opening value is sent negated, so 500 becomes -500; opening stock and rate
                // go as parsed, with unparsable text becoming 0.
                tempOpeningStockValue = decimal.MinusOne * tempOpeningStockValue;
                request = request.Replace("@OpeningStockValue", this.stringUtility.HandleSpecialCharacterForRequest(tempOpeningStockValue.ToString()));
                request = request.Replace("@OpeningStockRate", this.stringUtility.HandleSpecialCharacterForRequest(tempOpeningStockRate.ToString()));
                request = request.Replace("@OpeningStock", this.stringUtility.HandleSpecialCharacterForRequest(tempOpeningStock.ToString()));
                // A fixed replacement, inserted without the escaping applied to the other values.
                request = request.Replace("@EncodedStateName", "\u0004 Any");
                return request;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting creating ledger request. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Only rows whose TransactionType is MASTERSTOCKS, ignoring case, get a request. Any
        /// exception, from building or sending, marks the row Failed with the exception text
        /// instead of stopping the upload loop.
        /// </summary>
        private void Upload(DataRow row)
        {
            try
            {
                string transactionType = row["TransactionType"].ToString();
                if (string.IsNullOrWhiteSpace(transactionType))
                {
                    throw new Exception("Invalid Transaction Type. It is null, empty or whitespace.");
                }
                string request = string.Empty;
                if (transactionType.ToUpper() == "MASTERSTOCKS")
                {
                    request = CreateMasterDataInventoryRequest(row);
                }
                else
                {
                    throw new Exception("Invalid Transaction Type.");
                }
                if (!string.IsNullOrWhiteSpace(request))
                {
                    this.uiHelper.SendRequest(row, request);
                }
            }
            catch (Exception exception)
            {
                string result = "Exception while uploading the data into tally. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                row["StatusComments"] = result;
                row["Status"] = "Failed";
                _logger.Error(result);
            }
        }

        /// <summary>
        /// Upload path: company check, full verification without pop-up, then each row is
        /// validated, skipped unless its Status is NotStarted, pre-processed, sent and counted on
        /// the progress bar. Afterwards statuses go back into the sheet, the table is exported as a
        /// timestamped CSV in the Output folder and the user may open it. Rows come from
        /// ResultDataTable as read during verification.
        /// </summary>
        private void btnUpload_Click(object sender, EventArgs e)
        {
            try
            {
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    this.ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }
                if (!PopulateResultDataTableAndValidateData(false))
                {
                    return;
                }
                if (this.ResultDataTable.Rows.Count == 0)
                {
                    this.ShowErrorMessage("No data found to upload. Kindly enter valid data.", true);
                    return;
                }
                ShowProgressBar("Upload", this.ResultDataTable.Rows.Count);
                // The template is saved and emptied before any row is sent, so it is already reset
                // even if sending fails later.
                SaveAndClearTemplateFile();
                string folderPath = Path.Combine(AppDataFolder, "Output");
                string fileName = System.DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                folderPath = Path.Combine(folderPath, fileName);
                int count = 1;
                foreach (DataRow row in this.ResultDataTable.Rows)
                {
                    _logger.Info(string.Format("*****************START PROCESSING ROW #{0}***********************", count));
                    // The Status test runs after Validate, so whatever Status the validator leaves
                    // on the row decides whether it is sent.
                    this.Validator.Validate(row, this.EntityMetadata);
                    if (!"NotStarted".Equals(row["Status"].ToString()))
                    {
                        _logger.Info(string.Format("*****************ROW #{0} IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************", count));
                        continue;
                    }
                    if (this.PreProcessorUploader != null)
                    {
                        _logger.Info("Start Preprocessing the row.");
                        this.PreProcessorUploader.Process(row);
                        _logger.Info("Successfull preprocessed the row.");
                    }
                    Upload(row);
                    IncrementProgressBarValue(1);
                    _logger.Info(string.Format("*****************END PROCESSING ROW #{0}***********************", count));
                    // count and the progress bar advance only for rows that are sent, so a skipped
                    // row logs with the number of the next sent row and the bar can stop short of
                    // its maximum.
                    count++;
                }
                int successCount = 0;
                int failedCount = 0;
                PopulateUploadStatusDetails(out successCount, out failedCount);
                ResetProgressBar();
                this.uiHelper.Export(folderPath, this.ResultDataTable);
                if (MessageBox.Show("Upload Completed!.\nResult CSV is also generated at " + folderPath + ". Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    // Process.Start with a file path opens it in the program associated with .csv
                    // files.
                    Process.Start(folderPath);
                }
            }
            catch (global::Utility.ExceptionHelper.BlankColumnNameException exception)
            {
                _logger.Error("Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                this.ShowErrorMessage("Purchase sheet has blank header. Header Index: " + exception.ColumnIndex, true);
            }
            catch (global::Utility.ExceptionHelper.DuplicateColumnException exception)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                this.ShowErrorMessage("Purchase sheet has duplicate header: " + exception.ColumnName, true);
            }
            catch (Exception exception)
            {
                string result = "Exception while uploading the file. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(result);
                this.ShowErrorMessage(result, false);
            }
        }

        /// <summary>
        /// Supplies the bar's text on each value change. Example: action Upload, value 3, total 10
        /// gives "Upload: 3 out of 10 records are processed."; once the value reaches 10,
        /// "Refreshing.." is appended. e.Handled is set so the custom text is used.
        /// </summary>
        private void progressBar_ValueChanged(object sender, ProgressBarValueChangedEventArgs e)
        {
            try
            {
                if (this.IsFullMessage)
                {
                    e.Text = this.ActionName;
                }
                else
                {
                    if (progressBar.Value < TotalRecordsCount)
                    {
                        e.Text = string.Format("{0}: {1} out of {2} records are processed.", ActionName, progressBar.Value.ToString(), TotalRecordsCount);
                    }
                    else
                    {
                        e.Text = string.Format("{0}: {1} out of {2} records are processed. Refreshing..", ActionName, progressBar.Value.ToString(), TotalRecordsCount);
                    }
                }
                e.Handled = true;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while handling progress bar value changed event. Exception: " + exception.Message);
            }
        }

        /// <summary>
        /// Rechecks every data row of the Unit column after new units are added, stopping at the
        /// first fully blank row: a blank or listed unit loses its comment, anything else gets one.
        /// Contains is case-sensitive here, unlike the per-cell check, and nothing runs while the
        /// unit list is empty.
        /// </summary>
        private void HighlightMissingUnitName()
        {
            try
            {
                int totalRows = masterDataInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (totalRows > 1)
                {
                    int tempTotalColumns = masterDataInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    if (this.units != null && this.units.Any())
                    {
                        for (int i = 0; i < tempTotalColumns; i++)
                        {
                            if ("Unit".Equals(masterDataInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                            {
                                this.unitIndex = i + 1;
                                break;
                            }
                        }
                        if (unitIndex == -1)
                        {
                            this.ShowErrorMessage("Unit column does not exists", false);
                            return;
                        }
                        for (int i = actualDataStartRow; i < totalRows + 1; i++)
                        {
                            if (masterDataInventorySpreadSheet.ActiveSheet.Range[i, 1, i, tempTotalColumns].IsBlank)
                            {
                                break;
                            }
                            string unitName = masterDataInventorySpreadSheet.ActiveSheet.Range[i, unitIndex].DisplayText;
                            if (string.IsNullOrWhiteSpace(unitName) || units.Contains(unitName))
                            {
                                if (masterDataInventorySpreadSheet.ActiveSheet.Range[i, unitIndex].Comment != null)
                                {
                                    masterDataInventorySpreadSheet.ActiveSheet.Range[i, unitIndex].Comment.Remove();
                                }
                                this.masterDataInventorySpreadSheet.ActiveGrid.InvalidateCell(i, unitIndex);
                            }
                            else
                            {
                                masterDataInventorySpreadSheet.ActiveSheet.Range[i, unitIndex].AddComment().Text = "Unit does not exists in tally.";
                                this.masterDataInventorySpreadSheet.ActiveGrid.InvalidateCell(i, unitIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while highlighting missing unit name. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        private void btnShowValidationErrors_Click(object sender, EventArgs e)
        {
            try
            {
                // Each click moves to the next commented cell after the one shown last.
                ShowValidationErrorMessage();
            }
            catch (Exception exception)
            {
                string result = "Exception while showing validation errors. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(result);
                this.ShowErrorMessage(result, false);
            }
        }

        /// <summary>
        /// Set both the current row and column index to 1 (First row and column will have the Column Names so started iterating from 1)
        /// </summary>
        private void ResetRowAndColumnValidationIndex()
        {
            try
            {
                this.currentRowValidationIndex = 1;
                this.currentColumnValidationIndex = 1;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while resetting row and column validation index. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Moves the current cell to the next cell with a comment, reading rows from the stored
        /// cursor and columns left to right. After a hit the column cursor steps past it; a row
        /// with no hit restarts the column cursor at 1. Example: comments at (3,4) and (5,2): the
        /// first click lands on (3,4), the second on (5,2), the third reports no more errors and
        /// leaves the cursor at (1,1), so a fourth starts again at (3,4).
        /// </summary>
        private void ShowValidationErrorMessage()
        {
            try
            {
                int totalRows = masterDataInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int totalColumns = masterDataInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                bool anyError = false;
                for (int i = this.currentRowValidationIndex; i <= totalRows; i++)
                {
                    for (int j = this.currentColumnValidationIndex; j <= totalColumns; j++)
                    {
                        if (masterDataInventorySpreadSheet.ActiveSheet.Range[i, j].Comment != null)
                        {
                            anyError = true;
                            this.currentRowValidationIndex = i;
                            this.currentColumnValidationIndex = j;
                            break;
                        }
                    }
                    if (anyError)
                    {
                        break;
                    }
                    else
                    {
                        // Resetting also sets the row cursor to 1, but the loop variable i carries
                        // on, so only the column restart affects this call.
                        this.ResetRowAndColumnValidationIndex();
                    }
                }
                if (anyError)
                {
                    this.masterDataInventorySpreadSheet.ActiveGrid.CurrentCell.MoveCurrentCell(this.currentRowValidationIndex, this.currentColumnValidationIndex);
                    this.currentColumnValidationIndex++;
                }
                else
                {
                    ShowSuccessMessage("There are no more validation errors.");
                }
            }
            catch (Exception exception)
            {
                string result = "Exception while showing errors. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(result);
                this.ShowErrorMessage(result, false);
            }
        }
    }
}
