/*
 * Prepares an Excel template and shows it in a spreadsheet control, so that journal entries with
 * inventory lines can be typed in row by row. On load, the form calls SetSheetMaxRowCount and
 * clears the data rows of the company template. It then fetches ledgers, cost centres, voucher
 * types, stock items and godowns from business-layer classes. Each dropdown setter in turn opens
 * the template chosen by the toggle, writes a sorted name list to a hidden lookup sheet, attaches
 * list validation to one column and saves the file. The control opens that file last. Helpers log
 * and rethrow errors, and the event handlers catch them and show a message.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessLayer;
using BusinessLayer.Interface;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using log4net;
using Newtonsoft.Json;
using PreProcessorLoader.Interface;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator.Interface;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.WinForms.Controls;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Utility;
using Utility.Interface;
using CellGrid = Syncfusion.Windows.Forms.CellGrid;

namespace JaldeTix
{
    public partial class JournalWithInventoryByRowForm : Form
    {
        #region CONTROLS
        private System.ComponentModel.IContainer components;
        private SfButton btnLoadFailedEntries;
        private SfButton btnRefreshLedgers;
        private CheckBoxAdv cbRunTimeChecks;
        /// <summary>
        /// Its state decides, on every read of CsvTemplateFilePath, whether the company template or
        /// the default template is used.
        /// </summary>
        private ToggleButton toggleResetButton;
        private SfButton btnVerify;
        private SfButton btnUpload;
        private System.Windows.Forms.Label lblTotalRecord;
        private ProgressBarAdv progressBar;
        /// <summary>
        /// The grid's RowCount sets the last row of each dropdown range, and Open loads the
        /// prepared template into this control at the end of the load.
        /// </summary>
        private Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet journalWithInventorySpreadSheet;
        private Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetRibbon journalWithInventorySpreadsheetRibbon;
        private SfButton btnShowValidationErrors;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiRoundUp;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiRoundDown;
        #endregion

        #region INTERFACES
        /// <summary>
        /// The logger is named after the type that declares this field, so log lines from this form
        /// share one logger name.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private IPreProcessorLoader PreProcessorLoader;
        private IPreProcessorUploader PreProcessorUploader;
        private IValidator Validator;

        /// <summary>
        /// Injected metadata that supplies the ledger dictionary, the company whose guid names the
        /// template folder, and the company name and port shown in the title.
        /// </summary>
        private IEntityMetadata EntityMetadata;

        /// <summary>
        /// fileUtility is injected, while stringUtility and numberUtility are created in the
        /// constructor.
        /// </summary>
        private IFileUtility fileUtility;
        private IStringUtility stringUtility;
        private INumberUtility numberUtility;
        private IUIHelper uiHelper;
        #endregion

        #region VARIABLES
        /// <summary>
        /// The "ALL" key holds the full ledger list that fills the ledger dropdown. The constructor
        /// replaces this dictionary with the one from the metadata.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// Filled once by PopulateRequiredLedgers. An empty list counts as not loaded, so it is
        /// fetched again.
        /// </summary>
        private List<CostCentre> CostCentres = new List<CostCentre>();
        /// <summary>
        /// Names for the voucher type dropdown. SetVoucherNameDropdownValues sorts this list in
        /// place.
        /// </summary>
        private List<String> voucherTypes = new List<string>();
        /// <summary>
        /// Cache for AppDataFolder. A null or blank value makes the getter build the path again.
        /// </summary>
        private string _appDataFolder;
        /// <summary>
        /// Holds the last path returned by CsvTemplateFilePath. The getter works it out again on
        /// each read rather than reusing it.
        /// </summary>
        private string _csvTemplatePath;

        private List<string> invalidLedgers = new List<string>();
        private Dictionary<string, List<string>> inputLedgers = new Dictionary<string, List<string>>();
        private List<string> invalidCreditDebitLedgers = new List<string>();
        private List<string> invalidCostCentres = new List<string>();
        private System.Data.DataTable ResultDataTable = new System.Data.DataTable();

        /// <summary>
        /// First data row of the template. Header names are read from two rows above it, which is
        /// row 1 for the value 3, and clearing starts here so the header rows survive.
        /// </summary>
        private int actualDataStartRow = 3;
        /// <summary>
        /// Column indexes use -1 for a column that has not been found. The ledger and cost centre
        /// setters store their found index in these fields, so the value carries over between
        /// calls.
        /// </summary>
        private int dateColumnIndex = -1;
        private int voucherTypeColumnIndex = -1;
        private int statusColumnIndex = -1;
        private int statusCommentsColumnIndex = -1;
        private int controlSpaceCheckColumnIndex = -1;
        private int ledgerNameColumnIndex = -1;
        private int voucherNumberColumnIndex = -1;
        private int debitAmountColumnIndex = -1;
        private int creditAmountColumnIndex = -1;
        private int currentRowValidationIndex = 1;
        private int currentColumnValidationIndex = 1;
        private int costCentreColumnIndex = -1;
        private int narrationColumnIndex = -1;
        private int referenceNumberColumnIndex = -1;
        private int inventoryQtyColumnIndex = -1;
        private int inventoryRateColumnIndex = -1;
        private int inventoryNameColumnIndex = -1;
        private int inventoryUnitOfMeasurementColumnIndex = -1;
        private int hsnCodeColumnIndex = -1;
        private int inventoryAmountColumnIndex = -1;
        private int godownNameColumnIndex = -1;

        private bool doRunTimeChecks = false;

        /// <summary>
        /// Replaced by the list passed to the second constructor. Otherwise it starts empty.
        /// </summary>
        private List<JournalWithInventoryEntity> JournalWithInventoryEntities =
            new List<JournalWithInventoryEntity>();

        private bool copyPasteEventTriggered;
        private bool cellValueChangedEventTriggered;
        /// <summary>
        /// Last row of the block that ClearTemplateFile wipes in the company template.
        /// </summary>
        private int maxRowCount;

        private List<BusinessEntity.StockItem> invalidInventoryItems = new List<StockItem>();

        private List<string> invalidInventoryUnits = new List<string>();

        private List<string> invalidGodowns = new List<string>();
        /// <summary>
        /// Filled once by PopulateStockItems, which also builds the units list from these items.
        /// </summary>
        private List<StockItem> stockItems = new List<StockItem>();
        private List<string> units = new List<string>();

        /// <summary>
        /// Loaded lazily by SetGodownNameDropdownValues the first time it finds the list empty.
        /// </summary>
        private List<Godown> Godowns = new List<Godown>();
        #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// InitializeComponent runs first so the controls exist before any field refers to them.
        /// The utilities that are not injected are created here.
        /// </summary>
        public JournalWithInventoryByRowForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            InitializeComponent();
            this.fileUtility = fileUtility;
            stringUtility = new StringUtility();
            numberUtility = new NumberUtility();
            this.uiHelper = uiHelper;
            EntityMetadata = entityMetadata;
            // This sets the shared metadata's transaction type to "JOURNAL" for whoever else holds
            // the same object.
            EntityMetadata.TransactionType = "JOURNAL";
            // From here on, ledgersMap is the metadata's Ledgers dictionary, and the empty
            // dictionary from the field initializer is dropped.
            ledgersMap = EntityMetadata.Ledgers;
        }
        /// <summary>
        /// Chains to the main constructor, so the controls, utilities and metadata are set up
        /// before the entity list is replaced.
        /// </summary>
        public JournalWithInventoryByRowForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, List<JournalWithInventoryEntity> journalWithInventoryEntities) : this(fileUtility, uiHelper, entityMetadata)
        {
            JournalWithInventoryEntities = journalWithInventoryEntities;
        }
        #endregion

        #region MESSAGES
        /// <summary>
        /// Every caller shown here passes only the message, so the user sees the generic text while
        /// the detailed message is written to the log by the caller.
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
                    // Unless showDetailException is true, the user sees a generic text. The detail
                    // goes only to the log.
                    MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                // The exception is thrown again, so a failure to show the dialog goes up to the
                // caller's handler.
                _logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion

        #region PROPERTIES
        /// <summary>
        /// The action text for the progress display. ResetProgressBarValue only overwrites it with
        /// a non-blank name.
        /// </summary>
        public string ActionName { get; set; }
        public int TotalRecordsCount { get; set; }
        /// <summary>
        /// Set to true by ResetProgressBar. Nothing else shown here reads or changes it.
        /// </summary>
        public bool IsFullMessage { get; set; }
        /// <summary>
        /// Built once from the current user's roaming application data folder plus "PririRaApp",
        /// then returned from the cache on later reads.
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
                else
                {
                    return _appDataFolder;
                }
            }
        }

        /// <summary>
        /// The default template, used when the toggle is inactive or when no company template file
        /// exists.
        /// </summary>
        private string BaseCsvTemplateFilePath
        {
            get
            {
                return Path.Combine(AppDataFolder, @"Data\Spreadsheet\JournalWithInventoryByRow.xlsx");
            }
        }

        /// <summary>
        /// The file existence check runs on every read. Each dropdown setter reads this property
        /// once to open the file and once to save it, and each read resolves the path on its own.
        /// </summary>
        private string CsvTemplateFilePath
        {
            get
            {
                // An active toggle uses the company template if that file exists, and otherwise
                // the default template. An inactive toggle always uses the default template.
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
        /// Returns an empty string when the metadata or company is missing, after logging a
        /// warning, so callers get a blank path instead of an exception.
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
                else
                {
                    if (EntityMetadata.Company == null)
                    {
                        _logger.Warn("Entity metadata's Company is null while finding company template folder path.");
                        return string.Empty;
                    }
                    else if (string.IsNullOrWhiteSpace(EntityMetadata.Company.Guid.ToString()))
                    {
                        _logger.Warn("Company name is null, empty or whitespace while finding company template folder path.");
                        return string.Empty;
                    }
                    else
                    {
                        // Company templates sit under AppData\PririRaApp\Template\Tally\<company
                        // guid>.
                        return Path.Combine(AppDataFolder, "Template", "Tally", EntityMetadata.Company.Guid.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Repeats the folder checks and then adds the file name. A blank result makes
        /// CsvTemplateFilePath fall back to the default template through its IsNullOrWhiteSpace
        /// test.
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
                else
                {
                    if (EntityMetadata.Company == null)
                    {
                        _logger.Warn("Entity metadata's Company is null while finding company template folder path.");
                        return string.Empty;
                    }
                    else if (string.IsNullOrWhiteSpace(EntityMetadata.Company.Guid.ToString()))
                    {
                        _logger.Warn("Company name is null, empty or whitespace while finding company template folder path.");
                        return string.Empty;
                    }
                    else
                    {
                        return Path.Combine(CompanyTemplateFolderPath, "JournalWithInventoryByRow.xlsx");
                    }
                }
            }
        }
        #endregion

        #region EVENT HANDLERS

        /// <summary>
        /// Acts only on the company template, whatever the toggle state, and does nothing when that
        /// file does not exist. The default template is never changed here.
        /// </summary>
        private void ClearTemplateFile()
        {
            try
            {
                if (fileUtility.IsFileExists(CompanyTemplateFilePath))
                {
                    // Disposing the engine at the end of the using block releases the workbook
                    // after it has been saved.
                    using (ExcelEngine excelEngine = new ExcelEngine())
                    {
                        IApplication application = excelEngine.Excel;
                        application.DefaultVersion = ExcelVersion.Excel2016;
                        // Adding a workbook from a path opens the existing file, and it becomes
                        // Workbooks[0].
                        application.Workbooks.Add(CompanyTemplateFilePath);
                        IWorkbook workbook = application.Workbooks[0];
                        IWorksheet templateWorksheet = workbook.Worksheets[0];
                        int totalDataColumnCount;

                        // Only sheets from index 2 onward are cleared, so the first two sheets
                        // keep their content. The hidden lookup sheets are refilled by the
                        // dropdown setters on every load.
                        for (int i = 2; i < workbook.Worksheets.Count; i++)
                        {
                            workbook.Worksheets[i].Clear();
                        }

                        // The used column count of the first sheet sets how wide the cleared block
                        // is. For example, with actualDataStartRow 3, maxRowCount 500 and 20 used
                        // columns, rows 3 to 500 of columns 1 to 20 are cleared.
                        totalDataColumnCount = ((IEnumerable<IRange>)templateWorksheet.UsedRange.Columns).Count<IRange>();
                        int totalDataRowCount = ((IEnumerable<IRange>)templateWorksheet.UsedRange.Rows).Count<IRange>();

                        // This clears the data rows from actualDataStartRow up to maxRowCount,
                        // across every used column, so the template's header rows stay in place.
                        // maxRowCount must be set by SetSheetMaxRowCount before this runs.
                        templateWorksheet.Range[this.actualDataStartRow, 1, maxRowCount, totalDataColumnCount].Clear();
                        // The ClearAll option clears more than the values, including formats, and
                        // the dropdown setters that run after this attach their validation again.
                        templateWorksheet.Range[this.actualDataStartRow, 1, maxRowCount, totalDataColumnCount].Clear(ExcelClearOptions.ClearAll);
                        // This writes the cleared workbook back over the company template.
                        workbook.SaveAs(CompanyTemplateFilePath);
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
        /// Loads the two lists that the ledger and cost centre dropdowns need. Any failure is
        /// logged and rethrown to the load handler, which stops the rest of the load.
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                ILedgerBL ledgerBL = new LedgerBL();
                // Ledgers already held under "ALL" are kept, and the business layer is not asked
                // again. They arrive from the metadata in the constructor, which assigns that
                // dictionary directly.
                if(!ledgersMap.ContainsKey("ALL"))
                    ledgersMap["ALL"] = ledgerBL.GetAllLedgers();

                // Cost centres are only fetched when the list is empty, so an empty result is
                // fetched again on every load.
                if(CostCentres is null || !CostCentres.Any())
                    CostCentres = new CostCentreBL().GetAllCostCentres();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating party names. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Journal is the only voucher type this form offers.
        /// </summary>
        private void PopulateVoucherTypes()
        {
            try
            {
                // Each call appends another "Journal", so calling this more than once puts
                // duplicates in the voucher type dropdown.
                voucherTypes.Add("Journal");                
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting voucher types. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Its results feed the stock item and unit lists. A failure is logged and rethrown like
        /// the other populate helpers.
        /// </summary>
        private void PopulateStockItems()
        {
            try
            {
                // Stock items are loaded only once. The units list is built from their non-blank
                // base units and then deduplicated. For example, "Nos", "Kg", "Nos" gives "Nos",
                // "Kg".
                if(stockItems is null || stockItems.Count == 0)
                {
                    IInventoryBL inventoryBL = new InventoryBL();
                    stockItems = inventoryBL.GetAllInventories();
                    foreach(StockItem stockItem in stockItems)
                    {
                        if(stockItem != null && !string.IsNullOrWhiteSpace(stockItem.BaseUnits))
                        {
                            units.Add(stockItem.BaseUnits);
                        }
                    }
                    // Distinct uses the default case-sensitive comparer and keeps first-seen
                    // order. For example, "Nos", "NOS", "Nos" gives "Nos", "NOS".
                    units = units.Distinct().ToList();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating stock names. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Finds the ledger column by header, fills the hidden ALL_LEDGERS sheet with sorted ledger
        /// names, and links that column's rows to the sheet as a dropdown list before saving the
        /// template again.
        /// </summary>
        private void SetLedgerNameDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    // Opens whichever template CsvTemplateFilePath resolves to now, which may be a
                    // file an earlier setter in the same load has already saved.
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet templateWorksheet = workbook.Worksheets[0];
                    int rowStartIndex = this.actualDataStartRow;
                    // The dropdown range ends at the grid's current RowCount. If that is 0, the
                    // column search is skipped, and the index stays -1 unless an earlier call
                    // already set it.
                    int rowEndIndex = this.journalWithInventorySpreadSheet.ActiveGrid.RowCount;
                    if (rowEndIndex > 0)
                    {
                        int totalColumnCount = ((IEnumerable<IRange>)templateWorksheet.UsedRange.Columns).Count<IRange>();
                        // The loop stops one short of totalColumnCount, so a header sitting in the
                        // last used column is never found. The index then stays at -1, or keeps
                        // the value from an earlier run.
                        for (int columnId = 1; columnId < totalColumnCount; columnId++)
                        {
                            // The header is read two rows above the first data row, which is row 1
                            // when actualDataStartRow is 3. The match is a case-insensitive
                            // prefix, so a header such as "LEDGER_NAME_X" also matches.
                            if (templateWorksheet.Range[actualDataStartRow - 2, columnId].Value.ToUpper().StartsWith("Ledger_Name".ToUpper()))
                            {
                                ledgerNameColumnIndex = columnId;
                                break;
                            }
                        }
                    }
                    if (ledgerNameColumnIndex != -1)
                    {
                        // The validation covers rows actualDataStartRow to rowEndIndex of the
                        // found column. For example, column 3 with a RowCount of 1000 gives rows 3
                        // to 1000 of column C.
                        IDataValidation dataValidation = templateWorksheet.Range[rowStartIndex, ledgerNameColumnIndex, rowEndIndex, ledgerNameColumnIndex].DataValidation;
                        // ledgersMap must already hold the "ALL" key. That is why
                        // PopulateRequiredLedgers has to run before this method.
                        List<string> AllLedgerNames = ledgersMap["ALL"].Select(l => l.Name).ToList();
                        AllLedgerNames.Sort();
                        // The lookup sheet is created only once and then reused. Clearing it on
                        // each run stops names from a previous load from staying below a shorter
                        // list.
                        if (((IEnumerable<IWorksheet>)workbook.Worksheets).Where<IWorksheet>((Func<IWorksheet, bool>)(w => "ALL_LEDGERS".Equals(w.Name))).Count<IWorksheet>() == 0)
                            workbook.Worksheets.Create("ALL_LEDGERS");
                        IWorksheet sheet = workbook.Worksheets["ALL_LEDGERS"];
                        // Cell values are cleared here, but not the sheet's data validation.
                        sheet.Clear();
                        sheet.Visibility = WorksheetVisibility.Hidden;
                        // With no ledgers, the sheet is left empty and no dropdown is attached.
                        // The workbook is still saved.
                        if (AllLedgerNames.Count > 0)
                        {
                            IRange range = sheet.Range;
                            int index = 0;
                            // The index is incremented before each write, so the first name lands
                            // in row 1 and the Nth name in row N.
                            foreach (string partyName in AllLedgerNames)
                            {
                                ++index;
                                range[index, 1].Value = partyName;
                            }
                            dataValidation.AllowType = ExcelDataType.User;
                            // The dropdown list points at the hidden sheet's used range. With N
                            // names, that is A1:AN in column 1.
                            dataValidation.DataRange = sheet.UsedRange;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            // The error box is turned off, so a typed value that is not in the
                            // list is still accepted. Entries are checked later instead.
                            dataValidation.ShowErrorBox = false;
                        }
                    }
                    // Each dropdown setter opens, edits and saves the same template file in turn.
                    // Every call therefore builds on what the previous call wrote.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting customer name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Follows the same steps as the ledger dropdown, but reads CostCentres, writes to the
        /// hidden ALL_COST_CENTRES sheet and looks for a header starting with Cost_Centre.
        /// </summary>
        private void SetCostCentreDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet templateWorksheet = workbook.Worksheets[0];
                    int rowStartIndex = this.actualDataStartRow;
                    int rowEndIndex = this.journalWithInventorySpreadSheet.ActiveGrid.RowCount;
                    if (rowEndIndex > 0)
                    {
                        int totalColumnCount = ((IEnumerable<IRange>)templateWorksheet.UsedRange.Columns).Count<IRange>();
                        for (int columnId = 1; columnId < totalColumnCount; columnId++)
                        {
                            // Cost centre uses the same case-insensitive prefix match on the
                            // header row as the ledger column.
                            if (templateWorksheet.Range[actualDataStartRow - 2, columnId].Value.ToUpper().StartsWith("Cost_Centre".ToUpper()))
                            {
                                costCentreColumnIndex = columnId;
                                break;
                            }
                        }
                    }
                    // costCentreColumnIndex is a field, so a column found in an earlier call is
                    // still used even when this call skips the search because RowCount is 0.
                    if (costCentreColumnIndex != -1)
                    {
                        IDataValidation dataValidation = templateWorksheet.Range[rowStartIndex, costCentreColumnIndex, rowEndIndex, costCentreColumnIndex].DataValidation;
                        // CostCentres must be loaded by PopulateRequiredLedgers before this runs,
                        // and the load handler calls them in that order.
                        List<string> AllCostCentreNames = CostCentres.Select(l => l.Name).ToList();
                        AllCostCentreNames.Sort();
                        if (((IEnumerable<IWorksheet>)workbook.Worksheets).Where<IWorksheet>((Func<IWorksheet, bool>)(w => "ALL_COST_CENTRES".Equals(w.Name))).Count<IWorksheet>() == 0)
                            workbook.Worksheets.Create("ALL_COST_CENTRES");
                        IWorksheet sheet = workbook.Worksheets["ALL_COST_CENTRES"];
                        sheet.Clear();
                        sheet.Visibility = WorksheetVisibility.Hidden;
                        if (AllCostCentreNames.Count > 0)
                        {
                            IRange range = sheet.Range;
                            int index = 0;
                            foreach (string partyName in AllCostCentreNames)
                            {
                                ++index;
                                range[index, 1].Value = partyName;
                            }
                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = sheet.UsedRange;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ShowErrorBox = false;
                        }
                    }
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting cost centre dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }



        /// <summary>
        /// Like the other setters, but the column index is a local variable, so it is searched for
        /// again on each call and is -1 whenever the search is skipped. The hidden sheet has the
        /// same name as the header, Voucher_Type.
        /// </summary>
        private void SetVoucherNameDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet templateWorksheet = workbook.Worksheets[0];
                    // Turns on formula calculation for the first sheet before its validation is
                    // changed.
                    templateWorksheet.EnableSheetCalculations();
                    int rowStartIndex = this.actualDataStartRow;
                    int rowEndIndex = this.journalWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int voucherTypeColIndex = -1;
                    if (rowEndIndex > 0)
                    {
                        int totalColumnCount = ((IEnumerable<IRange>)templateWorksheet.UsedRange.Columns).Count<IRange>();
                        for (int columnId = 1; columnId < totalColumnCount; columnId++)
                        {
                            // Voucher type and godown headers need an exact, case-insensitive
                            // match, not a prefix match.
                            if ("Voucher_Type".ToUpper().Equals(templateWorksheet.Range[actualDataStartRow - 2, columnId].Value.ToUpper()))
                            {
                                voucherTypeColIndex = columnId;
                                break;
                            }
                        }
                    }
                    if (voucherTypeColIndex != -1)
                    {
                        IDataValidation dataValidation = templateWorksheet.Range[rowStartIndex, voucherTypeColIndex, rowEndIndex, voucherTypeColIndex].DataValidation;
                        // Sorting changes the voucherTypes field itself, so the list stays sorted
                        // for any later use.
                        voucherTypes.Sort();
                        if (((IEnumerable<IWorksheet>)workbook.Worksheets).Where<IWorksheet>((Func<IWorksheet, bool>)(w => "Voucher_Type".Equals(w.Name))).Count<IWorksheet>() == 0)
                            workbook.Worksheets.Create("Voucher_Type");
                        IWorksheet sheet = workbook.Worksheets["Voucher_Type"];
                        sheet.Clear();
                        sheet.Visibility = WorksheetVisibility.Hidden;
                        if (voucherTypes.Count > 0)
                        {
                            // This count is overwritten before it is used. The later count on the
                            // refilled sheet is the one that sets the range.
                            int totalRowCount = ((IEnumerable<IRange>)sheet.UsedRange.Rows).Count<IRange>();
                            IRange range = sheet.Range;
                            int index = 0;
                            foreach (string temple in voucherTypes)
                            {
                                ++index;
                                range[index, 1].Value = temple;
                            }

                            totalRowCount = ((IEnumerable<IRange>)sheet.UsedRange.Rows).Count<IRange>();
                            dataValidation.AllowType = ExcelDataType.User;
                            // The range covers rows 1 to totalRowCount of column 1. With a single
                            // "Journal" entry, that is A1:A1.
                            dataValidation.DataRange = sheet.UsedRange[1, 1, totalRowCount, 1];
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                        }
                    }
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting voucher name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Runs at the end of the load. Unlike the populate and dropdown helpers, it logs errors
        /// and does not rethrow them.
        /// </summary>
        private void ResetProgressBar()
        {
            try
            {
                IsFullMessage = true;
                ResetProgressBarValue("No Action In Progress.");
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Adds value to the current bar position. Callers pass the step size, not the new total.
        /// </summary>
        private void IncrementProgressBarValue(int value)
        {
            try
            {
                // Going past the bar's maximum is caught and only logged, so the progress bar
                // never stops the calling work.
                progressBar.Value += value;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while incrementing the progress bar value. Exception: " + ex.Message);
            }
        }

        private void ResetProgressBarValue(string actionName)
        {
            try
            {
                // A blank action name keeps the previous ActionName. The bar value is reset either
                // way.
                if (!string.IsNullOrWhiteSpace(actionName))
                {
                    ActionName = actionName;
                }
                progressBar.Value = 0;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while resetting the progress bar value. Exception: " + ex.Message);
            }
        }


        /// <summary>
        /// Hands the work to ReloadFailedEntries. ShowErrorMessage is called outside any try, so if
        /// it fails while showing the dialog, its rethrown exception leaves this handler.
        /// </summary>
        private void btnLoadFailedEntries_Click(object sender, EventArgs e)
        {
            try
            {
                ReloadFailedEntries();
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while handling load failed entries event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }


        #endregion


        /// <summary>
        /// Order matters: SetSheetMaxRowCount sets the range that ClearTemplateFile wipes, the
        /// populate helpers fill the lists before the dropdown setters read them, and Open comes
        /// last so the control shows the saved file.
        /// </summary>
        private void JournalWithInventoryByRowForm_Load(object sender, EventArgs e)
        {
            try
            {
                if (EntityMetadata != null && !string.IsNullOrWhiteSpace(EntityMetadata.CompanyName))
                {
                    // The title is only changed when a company name is known. The port comes from
                    // the same metadata.
                    this.Text = EntityMetadata.CompanyName + " - JournalByRow - ODBC Port: " + EntityMetadata.TallyServerPort;
                }
                SetSheetMaxRowCount();
                journalWithInventorySpreadSheet.AllowFiltering = true;
                journalWithInventorySpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
                journalWithInventorySpreadSheet.ActiveSheet.UsedRange.AutofitRows();
                journalWithInventorySpreadSheet.ActiveGrid.ShowComment = true;
                journalWithInventorySpreadSheet.HistoryManager.Enabled = true;
                // Run-time checks start off on every load of the form.
                cbRunTimeChecks.Checked = false;
                // The company template is cleared before any dropdown setter opens and saves it,
                // so their lookup sheets and validation are written onto a cleared sheet.
                ClearTemplateFile();
                PopulateRequiredLedgers();
                PopulateVoucherTypes();
                PopulateStockItems();
                // Each setter reads ActiveGrid.RowCount from the control before Open is called
                // below, so the dropdown length comes from the grid as it stands at that point.
                SetLedgerNameDropdownValues();
                SetCostCentreDropdownValues();
                SetVoucherNameDropdownValues();
                SetGodownNameDropdownValues();
                SetInventoryNameDropdownValues();
                SetInventoryUnitDropdownValues();
                // Loads the template that the setters have just saved, with its hidden lookup
                // sheets and column dropdowns.
                this.journalWithInventorySpreadSheet.Open(this.CsvTemplateFilePath);
                ResetProgressBar();
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while loading the journalWithInventory form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// Loads godowns when the list is empty, then writes the sorted godown names to a hidden
        /// GODOWNS sheet. That sheet backs a dropdown on the column whose header is exactly
        /// Godown_Name, ignoring case.
        /// </summary>
        private void SetGodownNameDropdownValues()
        {
            try
            {
                // Godowns are fetched lazily inside the setter itself, unlike the other lists.
                if (Godowns is null || !Godowns.Any())
                {
                    IGodownBL godownBL = new GodownBL();
                    Godowns = godownBL.GetAllGodowns();
                }

                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet templateWorksheet = workbook.Worksheets[0];
                    int rowStartIndex = this.actualDataStartRow;
                    int rowEndIndex = this.journalWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int columnIndex = -1;
                    if (rowEndIndex > 0)
                    {
                        int totalColumnCount = ((IEnumerable<IRange>)templateWorksheet.UsedRange.Columns).Count<IRange>();
                        for (int columnId = 1; columnId < totalColumnCount; columnId++)
                        {
                            if ("Godown_Name".ToUpper().Equals(templateWorksheet.Range[actualDataStartRow - 2, columnId].Value.ToUpper()))
                            {
                                columnIndex = columnId;
                                break;
                            }
                        }
                    }
                    if (columnIndex != -1)
                    {
                        IDataValidation dataValidation = templateWorksheet.Range[rowStartIndex, columnIndex, rowEndIndex, columnIndex].DataValidation;
                        // Names are sorted with the default string comparer before they are
                        // written, one per row, from row 1.
                        List<string> GodownNames = Godowns.Select(g => g.Name).ToList();
                        GodownNames.Sort();
                        if (((IEnumerable<IWorksheet>)workbook.Worksheets).Where<IWorksheet>((Func<IWorksheet, bool>)(w => "GODOWNS".Equals(w.Name))).Count<IWorksheet>() == 0)
                            workbook.Worksheets.Create("GODOWNS");
                        IWorksheet sheet = workbook.Worksheets["GODOWNS"];
                        sheet.Clear();
                        sheet.Visibility = WorksheetVisibility.Hidden;
                        if (GodownNames.Count > 0)
                        {
                            IRange range = sheet.Range;
                            int index = 0;
                            foreach (string ledgerName in GodownNames)
                            {
                                ++index;
                                range[index, 1].Value = ledgerName;
                            }
                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = sheet.UsedRange;
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            // The error box is turned off, so a value that is not in the list is
                            // not blocked here, whatever ErrorStyle is set to.
                            dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }
                    // Saving here keeps the godown dropdown in the file that the next setter
                    // opens.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting godown dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
