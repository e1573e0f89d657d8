/*
 * Lets a user fill a spreadsheet grid with ledger rows, taken from imported Zoho ledgers or typed
 * in, check them and create them as Tally ledgers. On load the form fetches ledger lists, writes
 * dropdown lists into the template workbook on disk and opens it. Each WorkbookLoaded then rebinds
 * the cell handlers and may write ImportLedgers into the sheet. Verify and Upload save the sheet
 * as a timestamped input file, read it through a loader into ResultDataTable, check headers and
 * cells, and mark problems as cell comments. Upload then sends each NotStarted row as an XML
 * request, writes statuses back and exports a result CSV.
 */
using Syncfusion.WinForms.Controls;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessLayer;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.CellGrid.Helpers;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.XlsIO;
using Syncfusion.XlsIO.Implementation;
using Utility;
using Utility.ExceptionHelper;

namespace JaldeTix
{
    public partial class ZohoToTallyMasterDataImportForm : Form
    {
        #region ================================= Private Properties =================================
        /// <summary>
        /// One logger serves every instance of the form. It is taken from the declaring type of the
        /// running method, so its messages are tagged with this form's type.
        /// </summary>
        private static readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The loader, uploader and validator are null until SetPreProcessors runs, which happens
        /// at the start of Verify, Upload and Remove Already Available Ledgers. Each of those runs
        /// replaces all three with new instances, so none of them keeps state from an earlier run.
        /// </summary>
        private PreProcessorLoader.Interface.IPreProcessorLoader PreProcessorLoader;
        private PreProcessorUploader.Interface.IPreProcessorUploader PreProcessorUploader;
        /// <summary>
        /// The validator runs on each result row in the upload loop. It runs before the row's
        /// status is read, so the status it leaves decides whether the row is sent.
        /// </summary>
        private PreProcessorUploader.Validator.Interface.IValidator Validator;
        /// <summary>
        /// Supplies the company, the ODBC port shown in the title, the ledger lists and the input
        /// file path. Verify, Upload and ledger removal overwrite its FilePath with each new
        /// timestamped input copy before building the preprocessors.
        /// </summary>
        private IEntityMetadata EntityMetadata;
        private global::Utility.Interface.IFileUtility fileUtility;
        private global::Utility.Interface.IStringUtility stringUtility;
        private global::Utility.Interface.INumberUtility numberUtility;
        /// <summary>
        /// Sends each built request for a row and exports the result table to CSV on the upload
        /// path.
        /// </summary>
        private JaldeTix.Helper.Interface.IUIHelper uiHelper;
        /// <summary>
        /// Empty until AppDataFolder is first read. After that it holds the cached folder path for
        /// the lifetime of the form.
        /// </summary>
        private string _appDataFolder = string.Empty;
        /// <summary>
        /// Rewritten on every read of CsvTemplateFilePath, so it holds only the result of the
        /// latest read and is not consulted on its own.
        /// </summary>
        private string _csvTemplatePath = string.Empty;
        /// <summary>
        /// Copy of the Runtime Checks box. While it is false, the end-edit, value-changed and paste
        /// handlers return before running any check, so typing and pasting cost nothing extra.
        /// </summary>
        private bool doRunTimeChecks = false;
        /// <summary>
        /// True only while CopyPaste_Pasted runs. Its finally block sets it back to false on every
        /// path out of that handler.
        /// </summary>
        private bool copyPasteEventTriggered = false;
        /// <summary>
        /// True while ActiveSheet_CellValueChanged is running its checks, so the cell writes those
        /// checks make are ignored by nested value-changed events.
        /// </summary>
        private bool cellValueChangedEventTriggered = false;
        /// <summary>
        /// Captured from EntityMetadata at construction. Both request builders read the company
        /// name and state from it, so a null company makes every request fail on that row.
        /// </summary>
        private CompanyMaster Company;
        /// <summary>
        /// Set by RemoveAlreadyAvailableLedgers just before it reopens the pruned workbook, and
        /// cleared again by the WorkbookLoaded that follows.
        /// </summary>
        private bool removeAlreadyExistsLedgerCalled = false;
        #endregion ================================= Private Properties =================================
        #region ================================= Public Properties =================================
        /// <summary>
        /// Text shown on the progress bar. ShowProgressBar sets it for each action and
        /// ResetProgressBarValue sets it back to the idle text.
        /// </summary>
        public string ActionName { get; set; }
        /// <summary>
        /// Denominator of the progress text in its "n out of total" form; ShowProgressBar also uses
        /// it as the bar's Maximum.
        /// </summary>
        public int TotalRecordsCount { get; set; }
        /// <summary>
        /// When true, the progress bar shows ActionName alone instead of a count. ResetProgressBar
        /// and the single-cell checks turn it on.
        /// </summary>
        public bool IsFullMessage { get; set; }
        #endregion ================================= Public Properties =================================
        #region ================================= User Defined Properties =================================
        /// <summary>
        /// The column index fields hold 1-based sheet columns found by header text in row 2, with
        /// -1 meaning not found. Several methods rescan and overwrite them. Only some scans reset
        /// them to -1 first; the others leave an earlier value in place when a header is missing,
        /// so each field holds whatever the latest scan found.
        /// </summary>
        private int tallyParentNameColumnIndex = -1;
        private int zohoParentNameColumnIndex = -1;
        private int nameColumnIndex = -1;
        private int stateNameColumnIndex = -1;
        private int countryNameColumnIndex = -1;
        private int gstRegistrationTypeColumnIndex = -1;
        private int partyGstInColumnIndex = -1;
        private int isGstApplicableColumnIndex = -1;
        private int inventoryAffectedColumnIndex = -1;
        private int gstRateColumnIndex = -1;
        /// <summary>
        /// The Status and StatusComments indexes decide where PopulateUploadStatusDetails writes
        /// results, and which progress message the cell handlers show for an edit.
        /// </summary>
        private int statusColumnIndex = -1;
        private int statusCommentsColumnIndex = -1;
        /// <summary>
        /// Credit and Debit hold the two sides of the opening balance. Verification rejects a row
        /// where both parse to non-zero values.
        /// </summary>
        private int creditOpeningBalanceColumnIndex = -1;
        private int debitOpeningBalanceColumnIndex = -1;
        /// <summary>
        /// Row layout: row 2 holds the column names. The zero-based Rows[1], Range[2, c] and
        /// Range[actualDataStartRow - 1, c] all point at that row. Data rows start at row 3, and
        /// every data loop, validation and status write begins here.
        /// </summary>
        private int actualDataStartRow = 3;
        #endregion
        #region ================================= Datatables =================================
        /// <summary>
        /// Ledger lists keyed by names such as AllGroupNames and ALL. The constructor replaces this
        /// empty dictionary with EntityMetadata.Ledgers, and PopulateRequiredLedgers then adds only
        /// the keys that are still missing.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// Handed to each new loader in SetPreProcessors; this form does not read it anywhere else.
        /// </summary>
        private Dictionary<string, List<string>> inputLedgers = new Dictionary<string, List<string>>();
        /// <summary>
        /// ValidationInputLedgers appends each Tally parent name it marks as invalid, exactly as
        /// the cell shows it.
        /// </summary>
        private List<string> invalidInputParentNames = new List<string>();
        /// <summary>
        /// One row per sheet data row, read from the saved input file by the loader. Status
        /// write-back maps table row n, counting from 0, to sheet row 3 + n, and the failed-row and
        /// removal scans use its row count as the number of sheet rows to visit.
        /// </summary>
        private DataTable ResultDataTable = new DataTable();
        #endregion
        #region ================================= Dictionary =================================
        /// <summary>
        /// Maps a Zoho parent name to a Tally parent name and is rebuilt from the saved mappings by
        /// PopulateParentLedgerMap. Apply Parent Map looks keys up with exact case, while the
        /// missing-parent check compares against both keys and values ignoring case.
        /// </summary>
        private Dictionary<string, string> parentLedgerMap = new Dictionary<string, string>();
        #endregion
        #region ================================= Collections =================================
        /// <summary>
        /// Ledgers to write into the sheet when a workbook loads. Null or empty means the sheet is
        /// left as opened.
        /// </summary>
        public List<Ledger> ImportLedgers = new List<Ledger>();
        #endregion
        #region ================================= Constructor ================================
        /// <summary>
        /// Creates the designer controls first, then stores the injected helpers. entityMetadata is
        /// dereferenced at once, so it must not be null. Its Company and Ledgers are captured here
        /// and its TransactionType is set to MASTER before any request is built.
        /// </summary>
        public ZohoToTallyMasterDataImportForm(global::Utility.Interface.IFileUtility fileUtility, JaldeTix.Helper.Interface.IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            InitializeComponent();
            this.fileUtility = fileUtility;
            stringUtility = new StringUtility();
            numberUtility = new NumberUtility();
            this.uiHelper = uiHelper;
            EntityMetadata = entityMetadata;
            Company = EntityMetadata.Company;
            EntityMetadata.TransactionType = "MASTER";
            // From here on, lists that EntityMetadata.Ledgers already holds are not fetched again
            // by PopulateRequiredLedgers, so a caller can pass in prepared lists and avoid those
            // fetches.
            ledgersMap = EntityMetadata.Ledgers;
        }

        /// <summary>
        /// Ledgers passed in here are written into the sheet on the first workbook load; see
        /// PopulateLedgerInformationFromImportedData.
        /// </summary>
        public ZohoToTallyMasterDataImportForm(global::Utility.Interface.IFileUtility fileUtility, JaldeTix.Helper.Interface.IUIHelper uiHelper, IEntityMetadata entityMetadata, List<Ledger> importLedgers) : this(fileUtility, uiHelper, entityMetadata)
        {
            // May be null or empty; WorkbookLoaded checks both before writing any rows, so passing
            // null behaves like the shorter constructor.
            ImportLedgers = importLedgers;
        }
        #endregion ================================= Constructor ================================
        #region ================================= Helper Methods =================================
        /// <summary>
        /// Root of every file this form reads or writes: the base and company templates, the Input
        /// copies and the Output result files.
        /// </summary>
        private string AppDataFolder
        {
            get
            {
                // The folder is computed once and cached: PririRaApp under the roaming
                // application data folder.
                if (string.IsNullOrWhiteSpace(_appDataFolder))
                {
                    _appDataFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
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
                // The base workbook sits under Data\Spreadsheet in the application folder. The
                // path is only combined here; whether the file exists is checked by the callers
                // that open it.
                return Path.Combine(AppDataFolder, @"Data\Spreadsheet\ZohoToTallyMasterDataImportSheet.xlsx");
            }
        }

        private string CsvTemplateFilePath
        {
            get
            {
                // With the toggle Active ("Recent Format"), the company template is used if it was
                // saved before and still exists; otherwise the base template is used. With the
                // toggle Inactive ("Default Format"), the base template is always used. Clearing on
                // load, dropdown writing and opening all go through this property, so they act on
                // the same file; after an upload the company template just saved is cleared.
                if (toggleResetButton.ToggleState.Equals(ToggleButtonState.Active))
                {
                    // An empty CompanyTemplateFilePath, which comes back when the metadata or
                    // company is missing, also falls through to the base template.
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
        /// Folder for the company's saved template. SaveTemplateFile creates it before writing, and
        /// CompanyTemplateFilePath names the workbook inside it.
        /// </summary>
        private string CompanyTemplateFolderPath
        {
            get
            {
                if (EntityMetadata == null)
                {
                    // Each missing piece is logged as a warning only; no message reaches the user,
                    // and callers get an empty string to test.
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
                // Each company gets its own template folder, named after its Guid under
                // Template\Tally. An empty string comes back when the metadata or the company is
                // missing.
                return Path.Combine(AppDataFolder, "Template", "Tally", EntityMetadata.Company.Guid.ToString());
            }
        }

        /// <summary>
        /// Repeats the folder property's guards, so it is empty in exactly the cases where the
        /// folder path is empty, and otherwise names the workbook file inside that folder.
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
                return Path.Combine(CompanyTemplateFolderPath, "ZohoToTallyMasterDataImportSheet.xlsx");
            }
        }

        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                // Unless showDetailException is true, the user sees a generic text and the detail
                // exists only in the log. Callers log the detail before calling.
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
                // The failure is logged and rethrown. Most callers invoke this from their own
                // catch block, so the new exception then leaves that event handler.
                throw;
            }
        }

        /// <summary>
        /// Information box with a fixed Success title; it is used for a clean verification and for
        /// the notice that no failed records exist.
        /// </summary>
        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Handles unhandled exceptions on the UI thread by showing the generic message. If showing
        /// the message fails, that failure is logged and swallowed.
        /// </summary>
        private static void MasterDataImportFormExceptionHandlingMethod(object sender,
                                                           System.Threading.ThreadExceptionEventArgs t)
        {
            try
            {
                MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                _logger.Error("Exceotion while handling application level exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Empties the data rows of a template file on disk and every sheet after the first. On
        /// load it is called with no argument, so the toggle decides the file; after an upload it
        /// is given the company template path. A missing file is skipped without error.
        /// </summary>
        private void ClearTemplateFile(string templateFilePath = null)
        {
            try
            {
                templateFilePath = templateFilePath ?? CsvTemplateFilePath;
                if (fileUtility.IsFileExists(templateFilePath))
                {
                    // The engine is disposed at the end of the block, which releases the workbook
                    // loaded from the file.
                    using (ExcelEngine excelEngine = new ExcelEngine())
                    {
                        IApplication application = excelEngine.Excel;
                        // Sets the file format used when the workbook is saved back below.
                        application.DefaultVersion = ExcelVersion.Excel2016;
                        // Loads the file from disk into a new in-memory workbook; changes reach
                        // the file only through the SaveAs at the end.
                        application.Workbooks.Add(templateFilePath);
                        IWorkbook workbook = application.Workbooks[0];
                        IWorksheet worksheet = workbook.Worksheets[0];
                        for (int worksheetIndex = 1; worksheetIndex < workbook.Worksheets.Count; worksheetIndex++)
                        {
                            workbook.Worksheets[worksheetIndex].Clear();
                        }
                        // Column span of the first sheet's used range. The clear below covers
                        // columns 1 through this count.
                        int columnsCount = worksheet.UsedRange.Columns.Count();
                        var rowsCount = masterDataSpreadSheet.ActiveGrid.RowCount;
                        // Clears from row 3 down to the on-screen grid's row count, so header rows
                        // 1 and 2 and the layout survive. The loop above starts at index 1, so
                        // sheet 0 keeps its headers while every other sheet, including the hidden
                        // list sheets, is cleared fully.
                        worksheet.Range[actualDataStartRow, 1, rowsCount, columnsCount].Clear();
                        // Saved over the same path, so the next Open of this file shows only the
                        // two header rows and the layout.
                        workbook.SaveAs(templateFilePath);
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Excpetion while clearing the template file. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        #endregion ================================= Helper Methods ================================

        #region ================================= Event Handling ================================
        private void MasterDataImportForm_Load(object sender, EventArgs e)
        {
            try
            {
                // The handler is added to the application-wide ThreadException event, so an
                // unhandled UI-thread exception anywhere in the application reaches the generic
                // message box.
                Application.ThreadException += new
                       System.Threading.ThreadExceptionEventHandler(MasterDataImportFormExceptionHandlingMethod);
                // The title shows the company name and ODBC port only when a company name is
                // present; otherwise the designer title stays.
                if (EntityMetadata != null && !string.IsNullOrWhiteSpace(EntityMetadata.CompanyName))
                {
                    this.Text = $"{EntityMetadata.CompanyName} - Zoho To Tally : Create Bulk Ledgers - ODBC Port: {EntityMetadata.TallyServerPort}";
                }
                // Turns on column filtering in the grid.
                masterDataSpreadSheet.AllowFiltering = true;
                // Autofit here acts on whatever sheet the control holds before the template is
                // opened at the end of this method.
                masterDataSpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
                masterDataSpreadSheet.ActiveSheet.UsedRange.AutofitRows();
                masterDataSpreadSheet.ActiveGrid.ShowComment = true;
                // Turns on undo and redo in the spreadsheet control.
                masterDataSpreadSheet.HistoryManager.Enabled = true;
                // The designer ticks this box, and the load unticks it, so per-cell checks start
                // off. The CheckStateChanged handler copies the new state into doRunTimeChecks.
                cbRunTimeChecks.Checked = false;
                // Lets formulas in the sheet calculate as cells change.
                masterDataSpreadSheet.ActiveSheet.EnableSheetCalculations();
                // Order matters here. The dropdown setters edit the template file on disk, so they
                // must run before Open for the grid to show their lists. PopulateRequiredLedgers
                // must come before SetParentNameDropDownValues, which returns without changes when
                // "AllGroupNames" is missing.
                ClearTemplateFile();
                PopulateRequiredLedgers();
                SetParentNameDropDownValues();
                SetStateNameDropDownValues();
                SetGstRegisterationDropDownValues();
                SetIsGstApplicablesDropDownValues();
                SetInventoryAffectedDropDownValues();
                // Loaded here so Apply Parent Map works without first opening the parent map form.
                PopulateParentLedgerMap();
                // Opening the template raises WorkbookLoaded, which binds the cell handlers,
                // applies validations and writes any ImportLedgers.
                masterDataSpreadSheet.Open(CsvTemplateFilePath);
            }
            catch (Exception ex)
            {
                string errMsg = "Exception while loading the Master Data Import form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errMsg);
                ShowErrorMessage(errMsg);
            }
        }

        /// <summary>
        /// Refreshes the column indexes from the row-2 headers before each runtime check, matching
        /// exact, case-sensitive names. Indexes are not reset first, so a header that has
        /// disappeared keeps its previous index.
        /// </summary>
        private void SetColumnIndexes()
        {
            try
            {
                // With no grid rows there is nothing to scan, and all indexes keep their current
                // values.
                if (masterDataSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    // Counts the cells in the used range's second row; that count bounds the
                    // header scan.
                    var columnsCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < columnsCount; i++)
                    {
                        // ActiveSheet.Rows and Columns are zero-based arrays, so Rows[1] is sheet
                        // row 2 and array position i is 1-based column i + 1. Column names must
                        // match exactly, including case. An index left at -1 means the column was
                        // not found.
                        if ("Tally_Parent_Name".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            tallyParentNameColumnIndex = i + 1;
                        }
                        else if ("Zoho_Parent_Name".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            zohoParentNameColumnIndex = i + 1;
                        }
                        else if ("Name".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            nameColumnIndex = i + 1;
                        }
                        else if ("Status".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            statusColumnIndex = i + 1;
                        }
                        else if ("StatusComments".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            statusCommentsColumnIndex = i + 1;
                        }
                        else if ("State".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            stateNameColumnIndex = i + 1;
                        }
                        else if ("Country".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            countryNameColumnIndex = i + 1;
                        }
                        else if ("GST_Registration_Type".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            gstRegistrationTypeColumnIndex = i + 1;
                        }
                        else if ("PartyGSTIN".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            partyGstInColumnIndex = i + 1;
                        }
                        else if ("IsGstApplicable".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            isGstApplicableColumnIndex = i + 1;
                        }
                        else if ("InventoryAffected".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            inventoryAffectedColumnIndex = i + 1;
                        }
                        else if ("GstRate".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            gstRateColumnIndex = i + 1;
                        }
                        else if ("Credit".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            creditOpeningBalanceColumnIndex = i + 1;
                        }
                        else if ("Debit".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            debitOpeningBalanceColumnIndex = i + 1;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting column indexes. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Writes a dropdown list of Tally group names into the template file on disk, not into the
        /// open grid. It finds the Tally_Parent_Name column in row 2, stores the sorted names on a
        /// hidden sheet and points a list validation for rows 3 onward at them.
        /// </summary>
        private void SetParentNameDropDownValues()
        {
            try
            {
                // Without the group list there is no parent dropdown, and the template file is
                // left unchanged.
                if (!ledgersMap.ContainsKey("AllGroupNames"))
                {
                    return;
                }
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    // The validation covers rows 3 through the on-screen grid's current row count.
                    // Example: a grid of 200 rows gives a dropdown on rows 3 to 200 and none
                    // below.
                    var startRow = this.actualDataStartRow;
                    var endRow = masterDataSpreadSheet.ActiveGrid.RowCount;
                    var columnsCount = worksheet.UsedRange.Columns.Count();
                    // With no grid rows, the header search is skipped and the index left by an
                    // earlier scan is used for the range.
                    if (endRow > 0)
                    {
                        for (int columnIndex = 1; columnIndex < columnsCount; columnIndex++)
                        {
                            // Unlike the grid header scans, this match ignores case, so a header
                            // written as tally_parent_name also matches.
                            if ("Tally_Parent_Name".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, columnIndex].Value.ToUpper()))
                            {
                                tallyParentNameColumnIndex = columnIndex;
                                break;
                            }
                        }
                    }
                    var range = worksheet.Range[startRow, tallyParentNameColumnIndex, endRow, tallyParentNameColumnIndex];
                    var dataValidation = range.DataValidation;
                    // Only the group names are taken; no other ledger field goes into the list.
                    var valuesInList = ledgersMap["AllGroupNames"].Select(l => l.Name).ToList();
                    // Sorted with the default string comparer, which follows the current culture's
                    // ordering.
                    valuesInList.Sort();
                    IWorksheet newSheet;
                    // The hidden list sheet is created once and then cleared and refilled on every
                    // call, so repeated loads and toggles never stack old entries under new ones.
                    if (workbook.Worksheets.Where(w => "ALL_GROUP_NAMES".Equals(w.Name)).Count() == 0)
                    {
                        workbook.Worksheets.Create("ALL_GROUP_NAMES");
                    }
                    // Looked up by name after the existence check, so the same sheet object is
                    // reused across calls.
                    newSheet = workbook.Worksheets["ALL_GROUP_NAMES"];
                    newSheet.Clear();
                    newSheet.Visibility = WorksheetVisibility.Hidden;
                    // With an empty list, no validation rule is attached, but the hidden sheet is
                    // still created, cleared and saved with the workbook.
                    if (valuesInList.Count > 0)
                    {
                        var dropdownRange = newSheet.Range[1, 1, valuesInList.Count, 1];
                        int count = 0;
                        foreach (string str in valuesInList)
                        {
                            // The pre-increment puts the first value in row 1 of the list sheet,
                            // so the list fills rows 1 to Count with no leading blank.
                            dropdownRange[++count, 1].Value = str;
                        }
                        // With ShowErrorBox off and a Warning style, the list only prompts: values
                        // typed outside it are still accepted. Parent names that are not Tally
                        // groups are caught later by ValidationInputLedgers during verification.
                        dataValidation.AllowType = ExcelDataType.User;
                        // After the clear and refill, the used range is exactly the list cells.
                        // Example: 40 group names give A1:A40 on the hidden sheet as the list
                        // source.
                        dataValidation.DataRange = newSheet.UsedRange;
                        dataValidation.ShowErrorBox = false;
                        dataValidation.IsPromptBoxVisible = true;
                        dataValidation.ShowPromptBox = true;
                        dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                    }

                    // Saved over the same template path, so the list sheet and the validation stay
                    // on disk for the Open that follows.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting parent dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Same steps as the parent dropdown, for the State column: the state list from
        /// StringUtility goes onto hidden sheet ALL_STATES and a list validation on rows 3 onward
        /// refers to it.
        /// </summary>
        private void SetStateNameDropDownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    var startRow = this.actualDataStartRow;
                    var endRow = masterDataSpreadSheet.ActiveGrid.RowCount;
                    var columnsCount = worksheet.UsedRange.Columns.Count();
                    if (endRow > 0)
                    {
                        for (int columnIndex = 1; columnIndex < columnsCount; columnIndex++)
                        {
                            if ("State".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, columnIndex].Value.ToUpper()))
                            {
                                stateNameColumnIndex = columnIndex;
                                break;
                            }
                        }
                    }
                    var range = worksheet.Range[startRow, stateNameColumnIndex, endRow, stateNameColumnIndex];
                    var dataValidation = range.DataValidation;
                    // A fresh StringUtility supplies the list of states, which is sorted before
                    // being written to the hidden sheet.
                    var valuesInList = new StringUtility().GetStates();
                    valuesInList.Sort();
                    IWorksheet newSheet;
                    if (workbook.Worksheets.Where(w => "ALL_STATES".Equals(w.Name)).Count() == 0)
                    {
                        workbook.Worksheets.Create("ALL_STATES");
                    }
                    newSheet = workbook.Worksheets["ALL_STATES"];
                    newSheet.Clear();
                    newSheet.Visibility = WorksheetVisibility.Hidden;
                    if (valuesInList.Count > 0)
                    {
                        var dropdownRange = newSheet.Range[1, 1, valuesInList.Count, 1];
                        int count = 0;
                        foreach (string str in valuesInList)
                        {
                            dropdownRange[++count, 1].Value = str;
                        }
                        dataValidation.AllowType = ExcelDataType.User;
                        dataValidation.DataRange = newSheet.UsedRange;
                        dataValidation.ShowErrorBox = false;
                        dataValidation.IsPromptBoxVisible = true;
                        dataValidation.ShowPromptBox = true;
                        dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                    }

                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting state dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Same pattern for GST_Registration_Type, using the registration types from StringUtility
        /// and hidden sheet GST_REGISTRATION_TYPES.
        /// </summary>
        private void SetGstRegisterationDropDownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    var startRow = this.actualDataStartRow;
                    var endRow = masterDataSpreadSheet.ActiveGrid.RowCount;
                    var columnsCount = worksheet.UsedRange.Columns.Count();
                    if (endRow > 0)
                    {
                        for (int columnIndex = 1; columnIndex < columnsCount; columnIndex++)
                        {
                            if ("GST_Registration_Type".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, columnIndex].Value.ToUpper()))
                            {
                                gstRegistrationTypeColumnIndex = columnIndex;
                                break;
                            }
                        }
                    }
                    var range = worksheet.Range[startRow, gstRegistrationTypeColumnIndex, endRow, gstRegistrationTypeColumnIndex];
                    var dataValidation = range.DataValidation;
                    var valuesInList = new StringUtility().GetGstRegiserationTypes();
                    valuesInList.Sort();
                    IWorksheet newSheet;
                    if (workbook.Worksheets.Where(w => "GST_REGISTRATION_TYPES".Equals(w.Name)).Count() == 0)
                    {
                        workbook.Worksheets.Create("GST_REGISTRATION_TYPES");
                    }
                    newSheet = workbook.Worksheets["GST_REGISTRATION_TYPES"];
                    newSheet.Clear();
                    newSheet.Visibility = WorksheetVisibility.Hidden;
                    if (valuesInList.Count > 0)
                    {
                        var dropdownRange = newSheet.Range[1, 1, valuesInList.Count, 1];
                        int count = 0;
                        foreach (string str in valuesInList)
                        {
                            dropdownRange[++count, 1].Value = str;
                        }
                        dataValidation.AllowType = ExcelDataType.User;
                        dataValidation.DataRange = newSheet.UsedRange;
                        dataValidation.ShowErrorBox = false;
                        dataValidation.IsPromptBoxVisible = true;
                        dataValidation.ShowPromptBox = true;
                        dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                    }

                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting gst registeration types dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Same pattern for IsGstApplicable, with the applicable types written to hidden sheet
        /// GST_APPLICABLE_TYPES.
        /// </summary>
        private void SetIsGstApplicablesDropDownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    var startRow = this.actualDataStartRow;
                    var endRow = masterDataSpreadSheet.ActiveGrid.RowCount;
                    var columnsCount = worksheet.UsedRange.Columns.Count();
                    if (endRow > 0)
                    {
                        for (int columnIndex = 1; columnIndex < columnsCount; columnIndex++)
                        {
                            if ("IsGstApplicable".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, columnIndex].Value.ToUpper()))
                            {
                                isGstApplicableColumnIndex = columnIndex;
                                break;
                            }
                        }
                    }
                    var range = worksheet.Range[startRow, isGstApplicableColumnIndex, endRow, isGstApplicableColumnIndex];
                    var dataValidation = range.DataValidation;
                    var valuesInList = new StringUtility().GetGstApplicableTypes();
                    valuesInList.Sort();
                    IWorksheet newSheet;
                    if (workbook.Worksheets.Where(w => "GST_APPLICABLE_TYPES".Equals(w.Name)).Count() == 0)
                    {
                        workbook.Worksheets.Create("GST_APPLICABLE_TYPES");
                    }
                    newSheet = workbook.Worksheets["GST_APPLICABLE_TYPES"];
                    newSheet.Clear();
                    newSheet.Visibility = WorksheetVisibility.Hidden;
                    if (valuesInList.Count > 0)
                    {
                        var dropdownRange = newSheet.Range[1, 1, valuesInList.Count, 1];
                        int count = 0;
                        foreach (string str in valuesInList)
                        {
                            dropdownRange[++count, 1].Value = str;
                        }
                        dataValidation.AllowType = ExcelDataType.User;
                        dataValidation.DataRange = newSheet.UsedRange;
                        dataValidation.ShowErrorBox = false;
                        dataValidation.IsPromptBoxVisible = true;
                        dataValidation.ShowPromptBox = true;
                        dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                    }

                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting gst applicable types dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Same pattern for InventoryAffected, with its values written to hidden sheet
        /// INVENTORY_AFFECTED.
        /// </summary>
        private void SetInventoryAffectedDropDownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    var startRow = this.actualDataStartRow;
                    var endRow = masterDataSpreadSheet.ActiveGrid.RowCount;
                    var columnsCount = worksheet.UsedRange.Columns.Count();
                    if (endRow > 0)
                    {
                        for (int columnIndex = 1; columnIndex < columnsCount; columnIndex++)
                        {
                            if ("InventoryAffected".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, columnIndex].Value.ToUpper()))
                            {
                                inventoryAffectedColumnIndex = columnIndex;
                                break;
                            }
                        }
                    }
                    var range = worksheet.Range[startRow, inventoryAffectedColumnIndex, endRow, inventoryAffectedColumnIndex];
                    var dataValidation = range.DataValidation;
                    var valuesInList = new StringUtility().GetInventoryAffected();
                    valuesInList.Sort();
                    IWorksheet newSheet;
                    if (workbook.Worksheets.Where(w => "INVENTORY_AFFECTED".Equals(w.Name)).Count() == 0)
                    {
                        workbook.Worksheets.Create("INVENTORY_AFFECTED");
                    }
                    newSheet = workbook.Worksheets["INVENTORY_AFFECTED"];
                    newSheet.Clear();
                    newSheet.Visibility = WorksheetVisibility.Hidden;
                    if (valuesInList.Count > 0)
                    {
                        var dropdownRange = newSheet.Range[1, 1, valuesInList.Count, 1];
                        int count = 0;
                        foreach (string str in valuesInList)
                        {
                            dropdownRange[++count, 1].Value = str;
                        }
                        dataValidation.AllowType = ExcelDataType.User;
                        dataValidation.DataRange = newSheet.UsedRange;
                        dataValidation.ShowErrorBox = false;
                        dataValidation.IsPromptBoxVisible = true;
                        dataValidation.ShowPromptBox = true;
                        dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                    }

                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting inventory affected dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Each list is fetched only when its key is missing, so lists already present in
        /// ledgersMap are reused as they are.
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                // A new business-layer object is created for each call, and each missing list is
                // fetched with its own call.
                ILedgerBL ledgerBL = new LedgerBL();
                // Of these lists, this form itself reads only AllGroupNames and ALL; the others
                // are only stored in ledgersMap.
                if (!ledgersMap.ContainsKey("TaxLedger"))
                {
                    ledgersMap["TaxLedger"] = ledgerBL.GetAllTaxesLedgers();
                }
                if (!ledgersMap.ContainsKey("PurchaseAndExpenseLedger"))
                {
                    ledgersMap["PurchaseAndExpenseLedger"] = ledgerBL.GetAllPurchaseLedgerNames();
                }
                if (!ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    ledgersMap["PurchaseLedger"] = ledgerBL.GetPurchaseLedgerNames();
                }
                if (!ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    ledgersMap["PurchasePartyNameLedgers"] = ledgerBL.GetPurchaseLedgerForPartyName();
                }
                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ledgersMap["ExpenseLedgers"] = ledgerBL.GetAllExpenseLedgers();
                }
                if (!ledgersMap.ContainsKey("PurchaseRoundingOffLedgers"))
                {
                    ledgersMap["PurchaseRoundingOffLedgers"] = ledgerBL.GetRoundingOffLedgerNames();
                }
                if (!ledgersMap.ContainsKey("AllGroupNames"))
                {
                    // Feeds the parent dropdown, the parent checks during edits and the group
                    // check in ValidationInputLedgers.
                    ledgersMap["AllGroupNames"] = ledgerBL.GetAllGroupNames();
                }
                if (!ledgersMap.ContainsKey("ALL"))
                {
                    // Feeds the name-exists checks during edits and verification, and the matching
                    // in Remove Already Available Ledgers.
                    ledgersMap["ALL"] = ledgerBL.GetAllLedgers();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating party names. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Called after each workbook load and after rows are appended on scroll, so the decimal
        /// validations reach new rows as well.
        /// </summary>
        private void SetDataTypeOnSheet()
        {
            try
            {
                // A grid with no rows gets no validation and no message.
                if (masterDataSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    SetLedgersColumnDataType();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting data type on sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Adds decimal validations with a Stop style and a lower bound of 0 to GstRate, Credit and
        /// Debit, from row 3 through the grid's row count. Example: "-5" and "abc" are rejected
        /// when typed. If any of the three columns is missing, a message is shown and no validation
        /// is added.
        /// </summary>
        private void SetLedgersColumnDataType()
        {
            try
            {
                var rowsCount = masterDataSpreadSheet.ActiveGrid.RowCount;
                // An empty sheet gets no validation and no message.
                if (masterDataSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0) return;
                // The header scan below looks only for GstRate, Credit and Debit, with exact case.
                var columnsCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int i = 0; i < columnsCount; i++)
                {
                    if ("GstRate".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        gstRateColumnIndex = i + 1;
                    }
                    else if ("Credit".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        creditOpeningBalanceColumnIndex = i + 1;
                    }
                    else if ("Debit".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        debitOpeningBalanceColumnIndex = i + 1;
                    }
                }
                if (gstRateColumnIndex == -1)
                {
                    ShowErrorMessage("GSTRate column does not exists.", true);
                    return;
                }
                if (creditOpeningBalanceColumnIndex == -1)
                {
                    ShowErrorMessage("Opening Balance Credit column does not exists.", true);
                    return;
                }
                if (debitOpeningBalanceColumnIndex == -1)
                {
                    ShowErrorMessage("Opening Balance Debit column does not exists.", true);
                    return;
                }
                // The range is row 3 through the grid row count, inclusive. Example: RowCount 100
                // puts validations on rows 3 to 100, which is 98 rows times 3 cells.
                for (int rowIndex = actualDataStartRow; rowIndex < (rowsCount + 1); rowIndex++)
                {
                    var dataValidationRateGstRateColumn = masterDataSpreadSheet.ActiveSheet.Range[rowIndex, gstRateColumnIndex].DataValidation;
                    dataValidationRateGstRateColumn.AllowType = ExcelDataType.Decimal;
                    dataValidationRateGstRateColumn.ErrorBoxText = "Only Decimal Values are allowed.";
                    dataValidationRateGstRateColumn.ErrorBoxTitle = "Error";
                    dataValidationRateGstRateColumn.ErrorStyle = ExcelErrorStyle.Stop;
                    // GreaterOrEqual with FirstFormula 0 sets the lower bound; no upper bound is
                    // set, so any non-negative decimal passes.
                    dataValidationRateGstRateColumn.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    decimal LowBoundInvoiceLineItemQuantityOfRateColumn = 0;
                    dataValidationRateGstRateColumn.FirstFormula = LowBoundInvoiceLineItemQuantityOfRateColumn.ToString();
                    // Turns on the validation's prompt box for the cell.
                    dataValidationRateGstRateColumn.ShowPromptBox = true;

                    var dataValidationCreditOpeningBalanceColumn = masterDataSpreadSheet.ActiveSheet.Range[rowIndex, creditOpeningBalanceColumnIndex].DataValidation;
                    dataValidationCreditOpeningBalanceColumn.AllowType = ExcelDataType.Decimal;
                    dataValidationCreditOpeningBalanceColumn.ErrorBoxText = "Only Decimal Values are allowed.";
                    dataValidationCreditOpeningBalanceColumn.ErrorBoxTitle = "Error";
                    dataValidationCreditOpeningBalanceColumn.ErrorStyle = ExcelErrorStyle.Stop;
                    dataValidationCreditOpeningBalanceColumn.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    decimal LowBoundInvoiceLineItemQuantityOfCreditOpeningBalanceColumn = 0;
                    dataValidationCreditOpeningBalanceColumn.FirstFormula = LowBoundInvoiceLineItemQuantityOfCreditOpeningBalanceColumn.ToString();
                    dataValidationCreditOpeningBalanceColumn.ShowPromptBox = true;

                    var dataValidationDEbitOpeningBalanceColumn = masterDataSpreadSheet.ActiveSheet.Range[rowIndex, debitOpeningBalanceColumnIndex].DataValidation;
                    dataValidationDEbitOpeningBalanceColumn.AllowType = ExcelDataType.Decimal;
                    dataValidationDEbitOpeningBalanceColumn.ErrorBoxText = "Only Decimal Values are allowed.";
                    dataValidationDEbitOpeningBalanceColumn.ErrorBoxTitle = "Error";
                    dataValidationDEbitOpeningBalanceColumn.ErrorStyle = ExcelErrorStyle.Stop;
                    dataValidationDEbitOpeningBalanceColumn.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    decimal LowBoundInvoiceLineItemQuantityOfDEbitOpeningBalanceColumn = 0;
                    dataValidationDEbitOpeningBalanceColumn.FirstFormula = LowBoundInvoiceLineItemQuantityOfDEbitOpeningBalanceColumn.ToString();
                    dataValidationDEbitOpeningBalanceColumn.ShowPromptBox = true;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting ledger columns data type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Maps a Zoho parent value to a default Tally group. Keys are matched exactly, including
        /// case. Several keys share one group; for example, "accounts_payable" and "vendor" both
        /// give "Sundry Creditors".
        /// </summary>
        private Dictionary<string, string> GetZohoAndTallyDefaultParentMap()
        {
            try
            {
                // Built fresh on each call. Keys mix snake_case account types with display names
                // such as GST Payable, and each is matched exactly as written here.
                var map = new Dictionary<string, string>()
                {
                    {"other_current_liability", "Current Liabilities" },
                    {"other_current_asset", "Current Assets" },
                    {"expense", "Direct Expenses" },
                    {"income", "Direct Incomes" },
                    {"bank", "Bank Accounts" },
                    {"other_expense", "Indirect Expenses" },
                    {"cost_of_goods_sold", "Purchase Accounts" },
                    {"fixed_asset", "Fixed Assets" },
                    {"equity", "Capital Account" },
                    {"accounts_payable", "Sundry Creditors" },
                    {"accounts_receivable", "Sundry Debtors" },
                    {"Employee Advance", "Loans & Advances (Asset)" },
                    {"Input Tax Credits", "Duties & Taxes" },
                    {"Cash-in-Hand", "Cash-in-Hand" },
                    {"GST Payable", "Duties & Taxes" },
                    {"other_liability", "Current Liabilities" },
                    {"other_income", "Direct Incomes" },
                    {"customer", "Sundry Debtors" },
                    {"vendor", "Sundry Creditors" },
                };
                return map;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting zoho and tally default parent map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Runs after every Open: from load, the toggle, Remove Already Available Ledgers and Load
        /// Failed Entries. Status colours, decimal validation, handlers and number format are
        /// therefore reapplied to each newly opened sheet.
        /// </summary>
        private void masterDataSpreadSheet_WorkbookLoaded(object sender, Syncfusion.Windows.Forms.Spreadsheet.Helpers.WorkbookLoadedEventArgs args)
        {
            try
            {
                if (masterDataSpreadSheet.Workbook != null && masterDataSpreadSheet.Workbook.Worksheets != null && masterDataSpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    // The first worksheet holds the data, and all column lookups read ActiveSheet,
                    // so it is made active even if the workbook opened on a hidden list sheet.
                    masterDataSpreadSheet.ActiveSheet = masterDataSpreadSheet.Workbook.Worksheets[0];
                }
                // Nothing below runs when the load produced no grids, and in that case the removal
                // flag is not cleared either.
                if (args.GridCollection != null && args.GridCollection.Count > 0)
                {
                    // Status colours are reset before validations and handlers are attached to the
                    // new sheet.
                    ResetStatusColumnBackColor();
                    SetDataTypeOnSheet();
                    SetCellEvents();
                    SetNumberFormat();

                    // RemoveAlreadyAvailableLedgers sets removeAlreadyExistsLedgerCalled before it
                    // reopens the workbook. Without that, this load would write ImportLedgers back
                    // over the rows it has just deleted. The flag is cleared after every load that
                    // reaches this block, so later loads refill from ImportLedgers again.
                    if (ImportLedgers != null && ImportLedgers.Any() && !removeAlreadyExistsLedgerCalled)
                    {
                        _logger.Info("Start importing the ledgers.");
                        // The default parent map is rebuilt for each import and passed in, so the
                        // writer does not depend on any stored map.
                        var map = this.GetZohoAndTallyDefaultParentMap();
                        this.PopulateLedgerInformationFromImportedData(map);
                    }
                    removeAlreadyExistsLedgerCalled = false;
                }
            }
            catch (Exception ex)
            {
                string errMsg = "Excetpion while handling workbook loaded event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errMsg);
                ShowErrorMessage(errMsg);
            }
        }

        /// <summary>
        /// Writes each ImportLedgers entry into one sheet row, filling Name, the Zoho and Tally
        /// parents, the GST details and the split opening balance. Nothing is written unless all
        /// seven required columns are found.
        /// </summary>
        private void PopulateLedgerInformationFromImportedData(Dictionary<string, string> zohoAndTallyDefaultParentMap)
        {
            try
            {
                // An empty sheet has no header row to scan, so nothing is written.
                if (this.masterDataSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0) return;
                // Reset so that indexes from a previous sheet cannot pass the all-columns check
                // below.
                nameColumnIndex = -1;
                tallyParentNameColumnIndex = -1;
                zohoParentNameColumnIndex = -1;
                creditOpeningBalanceColumnIndex = -1;
                debitOpeningBalanceColumnIndex = -1;
                gstRegistrationTypeColumnIndex = -1;
                partyGstInColumnIndex = -1;
                // The header span comes from the used range's second row.
                var columnsCount = this.masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                var rowsCount = this.masterDataSpreadSheet.ActiveGrid.RowCount;
                for (int i = 0; i < columnsCount; i++)
                {
                    if ("Name".Equals(this.masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        nameColumnIndex = i + 1;
                    }
                    else if ("Tally_Parent_Name".Equals(this.masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        tallyParentNameColumnIndex = i + 1;
                    }
                    else if ("Zoho_Parent_Name".Equals(this.masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        zohoParentNameColumnIndex = i + 1;
                    }
                    else if ("Credit".Equals(this.masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        creditOpeningBalanceColumnIndex = i + 1;
                    }
                    else if ("Debit".Equals(this.masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        debitOpeningBalanceColumnIndex = i + 1;
                    }
                    else if ("GST_Registration_Type".Equals(this.masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        gstRegistrationTypeColumnIndex = i + 1;
                    }
                    else if ("PartyGSTIN".Equals(this.masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        partyGstInColumnIndex = i + 1;
                    }
                }
                // Rows are written only when all seven columns are present. Ledgers go in list
                // order, one per row, starting at row 3.
                if (nameColumnIndex != -1 && tallyParentNameColumnIndex != -1 && zohoParentNameColumnIndex != -1 && creditOpeningBalanceColumnIndex != -1 && debitOpeningBalanceColumnIndex != -1 && gstRegistrationTypeColumnIndex != -1 && partyGstInColumnIndex != -1)
                {
                    var currentRow = actualDataStartRow;
                    foreach (var ledger in ImportLedgers)
                    {
                        // A null name becomes an empty cell, so the row is still written and a
                        // later Verify marks the blank Name.
                        this.masterDataSpreadSheet.ActiveSheet.Range[currentRow, nameColumnIndex].Value = ledger.Name ?? string.Empty;
                        // Each written cell is invalidated so the grid repaints it with the new
                        // value.
                        this.masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRow, nameColumnIndex);
                        this.masterDataSpreadSheet.ActiveSheet.Range[currentRow, zohoParentNameColumnIndex].Value = ledger.Parent ?? string.Empty;
                        this.masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRow, zohoParentNameColumnIndex);
                        // The Tally parent is filled only when the Zoho parent has an entry in the
                        // default map; the key match is case-sensitive. Otherwise the Tally parent
                        // cell keeps its current value.
                        if (!string.IsNullOrWhiteSpace(ledger.Parent) && zohoAndTallyDefaultParentMap.ContainsKey(ledger.Parent))
                        {
                            this.masterDataSpreadSheet.ActiveSheet.Range[currentRow, tallyParentNameColumnIndex].Value = zohoAndTallyDefaultParentMap[ledger.Parent] ?? string.Empty;
                            this.masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRow, tallyParentNameColumnIndex);
                        }
                        // Null GST fields also become empty strings rather than leaving the cell
                        // unchanged.
                        this.masterDataSpreadSheet.ActiveSheet.Range[currentRow, gstRegistrationTypeColumnIndex].Value = ledger.GSTRegisterationType ?? string.Empty;
                        this.masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRow, gstRegistrationTypeColumnIndex);
                        this.masterDataSpreadSheet.ActiveSheet.Range[currentRow, partyGstInColumnIndex].Value = ledger.PartyGSTIN ?? string.Empty;
                        this.masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRow, partyGstInColumnIndex);

                        // The imported closing balance is split by sign. A negative balance goes
                        // to Credit as its absolute value, a positive one goes to Debit, and zero
                        // blanks both cells. Example: -1500 writes "1500" to Credit; 2500 writes
                        // "2500" to Debit. Together with the request rule, a closing balance of
                        // -1500 is sent as an opening balance of +1500, so the sign flips between
                        // import and request.
                        if (ledger.ClosingBalance == 0)
                        {
                            this.masterDataSpreadSheet.ActiveSheet.Range[currentRow, creditOpeningBalanceColumnIndex].Value = string.Empty;
                            this.masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRow, creditOpeningBalanceColumnIndex);
                            this.masterDataSpreadSheet.ActiveSheet.Range[currentRow, debitOpeningBalanceColumnIndex].Value = string.Empty;
                            this.masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRow, debitOpeningBalanceColumnIndex);
                        }
                        else if (ledger.ClosingBalance < 0)
                        {
                            this.masterDataSpreadSheet.ActiveSheet.Range[currentRow, creditOpeningBalanceColumnIndex].Value = ((-1) * ledger.ClosingBalance).ToString() ?? string.Empty;
                            this.masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRow, creditOpeningBalanceColumnIndex);
                        }
                        else
                        {
                            this.masterDataSpreadSheet.ActiveSheet.Range[currentRow, debitOpeningBalanceColumnIndex].Value = ledger.ClosingBalance.ToString() ?? string.Empty;
                            this.masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRow, debitOpeningBalanceColumnIndex);
                        }
                        // The next ledger goes to the next row; no row is skipped for a blank
                        // name.
                        currentRow++;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating ledger information from imported data. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Gives GstRate cells a two-decimal display format.
        /// </summary>
        private void SetNumberFormat()
        {
            try
            {
                var rowsCount = masterDataSpreadSheet.ActiveGrid.RowCount;
                var columnsCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int i = 0; i < columnsCount; i++)
                {
                    if ("GstRate".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        gstRateColumnIndex = i + 1;
                        break;
                    }
                }
                // Applies the "0.00" format to GstRate cells from row 3 down. The loop above stops
                // at the first matching header.
                if (gstRateColumnIndex != -1)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < rowsCount; rowIndex++)
                    {
                        // NumberFormat changes how the number is shown, not the value stored in
                        // the cell; the stored value is rounded only by RoundingCellValue.
                        masterDataSpreadSheet.ActiveSheet.Range[rowIndex, gstRateColumnIndex].NumberFormat = "0.00";
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting number format. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Used by RoundingCellValue to decide whether a cell needs rounding; true means the value
        /// is left as it is.
        /// </summary>
        private bool HasValidDecimal(string s)
        {
            try
            {
                // Blank input and input without a dot are accepted. Otherwise at most two
                // characters may follow the first dot. Example: "12.5" gives 4 - 2 - 1 = 1,
                // accepted; "12.345" gives 6 - 2 - 1 = 3, rejected. Characters are counted, not
                // digits, and nothing is rounded here.
                if (string.IsNullOrWhiteSpace(s) || s.IndexOf(".") == -1)
                    return true;
                else
                    return s.Length - s.IndexOf(".") - 1 <= 2;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while checking is Decimal has valid decimal points. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Rounds a GstRate, Credit or Debit cell to two places when it has more than two decimals.
        /// It does nothing unless all three column indexes are known and the cell is in one of
        /// those columns. The return value is from the last successful parse and is 0 for other
        /// columns.
        /// </summary>
        private decimal RoundingCellValue(int rowIndex, int columnIndex, int decimalPoints = 2)
        {
            try
            {
                // Starts at 0 and keeps the result of the last successful parse below, which
                // becomes the return value.
                decimal gridQuantity = 0;
                if (gstRateColumnIndex != -1 && creditOpeningBalanceColumnIndex != -1 && debitOpeningBalanceColumnIndex != -1)
                {
                    if (columnIndex == gstRateColumnIndex || columnIndex == creditOpeningBalanceColumnIndex || columnIndex == debitOpeningBalanceColumnIndex)
                    {
                        string value = masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value;
                        // decimal.TryParse follows the current culture's number format, so the
                        // accepted decimal separator depends on the machine settings.
                        if (decimal.TryParse(value, out gridQuantity))
                        {
                            if (!HasValidDecimal(value))
                            {
                                // Rounds half away from zero to decimalPoints places. Example:
                                // 12.345 becomes 12.35 and -2.345 becomes -2.35. A value such as
                                // 12.3 never gets here, because HasValidDecimal accepts it.
                                // Writing the rounded value back raises CellValueChanged, which
                                // the re-entry flag absorbs.
                                gridQuantity = Math.Round(gridQuantity, decimalPoints, MidpointRounding.AwayFromZero);
                                // The rounded decimal is written back as its string form. Example:
                                // 12.345 is stored as "12.35".
                                masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = gridQuantity.ToString();
                                this.masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                            }
                        }
                        // The displayed text is checked as well as Value, because the two may
                        // differ, for example when Value holds something that does not parse while
                        // the shown result does.
                        string displayText = masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                        if (decimal.TryParse(displayText, out gridQuantity))
                        {
                            if (!HasValidDecimal(displayText))
                            {
                                gridQuantity = Math.Round(gridQuantity, decimalPoints, MidpointRounding.AwayFromZero);
                                masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = gridQuantity.ToString();
                                this.masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                            }
                        }
                    }
                }

                return gridQuantity;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while rounding cell vlaue. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private decimal GetDecimalCellValue(int rowIndex, int columnIndex)
        {
            try
            {
                decimal gridQuantity = 0;
                // Tries Value first and then the displayed text; 0 is returned when neither
                // parses.
                if (decimal.TryParse(masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value, out gridQuantity))
                {
                    return gridQuantity;
                }
                decimal.TryParse(masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText, out gridQuantity);

                return gridQuantity;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting decimal cell vlaue. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Binds the cell, paste, key, scroll and column-insert handlers to the current grid and
        /// sheet. It is called from WorkbookLoaded because each opened workbook sets a new
        /// ActiveSheet.
        /// </summary>
        private void SetCellEvents()
        {
            try
            {
                // Cancelling in CurrentCellBeginEdit is what keeps the Status and StatusComments
                // columns read-only.
                this.masterDataSpreadSheet.ActiveGrid.CurrentCellBeginEdit += new CurrentCellBeginEditEventHandler(ActiveGrid_CurrentCellBeginEdit);
                this.masterDataSpreadSheet.ActiveGrid.CurrentCellEndEdit += new CurrentCellEndEditEventHandler(ActiveGrid_CurrentCellEndEdit);
                // Value-change events come from the sheet model, so they fire for writes made by
                // code as well as for typing.
                masterDataSpreadSheet.ActiveSheet.CellValueChanged += new Syncfusion.XlsIO.Implementation.RangeImpl.CellValueChangedEventHandler(ActiveSheet_CellValueChanged);
                // The paste event belongs to the control's CopyPaste object, not to the grid.
                masterDataSpreadSheet.CopyPaste.Pasted += new SpreadsheetPastedEventHandler(CopyPaste_Pasted);
                this.masterDataSpreadSheet.ActiveGrid.PreviewKeyDown += new PreviewKeyDownEventHandler(ActiveGrid_PreviewKeyDown);
                // Scrolling near the bottom appends rows; see VScrollBar_ValueChanged.
                this.masterDataSpreadSheet.ActiveGrid.VScrollBar.ValueChanged += new EventHandler(VScrollBar_ValueChanged);
                // A new column takes a row-1 heading from its left; see Model_ColumnsInserted.
                this.masterDataSpreadSheet.ActiveGrid.Model.ColumnsInserted += new GridRangeInsertedEventHandler(Model_ColumnsInserted);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting read only columns in sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Uses the row-2 header of the column being edited, with exact case, so a column whose
        /// header differs from these two names stays editable.
        /// </summary>
        private void ActiveGrid_CurrentCellBeginEdit(object sender, CurrentCellBeginEditEventArgs e)
        {
            try
            {
                // Status and StatusComments cannot be edited by hand. The header is read from row
                // 2, and only PopulateUploadStatusDetails writes these cells.
                if ("Status".Equals(masterDataSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value) || "StatusComments".Equals(masterDataSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value))
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                string errMsg = "Exception while cell begin edit. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errMsg);
                ShowErrorMessage(errMsg);
            }
        }

        private void Model_ColumnsInserted(object sender, GridRangeInsertedEventArgs e)
        {
            try
            {
                // Scans left from the inserted column. The first non-blank row-1 value is copied
                // into the new column's row 1, so the column shares the row-1 heading of its
                // neighbour. If every cell to the left is blank, nothing is written.
                for (int i = e.InsertAt; i > 0; i--)
                {
                    if (!string.IsNullOrWhiteSpace(masterDataSpreadSheet.ActiveSheet.Range[1, i].Value))
                    {
                        // Only row 1 of the new column is written; its row-2 header is left as
                        // inserted.
                        masterDataSpreadSheet.ActiveSheet.Range[1, e.InsertAt].Value = masterDataSpreadSheet.ActiveSheet.Range[1, i].Value;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                string errMsg = "Exception while handling inserted columns event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errMsg);
                ShowErrorMessage(errMsg);
            }
        }

        /// <summary>
        /// Grows the sheet on demand while the user scrolls down, so the grid does not need a large
        /// fixed number of rows.
        /// </summary>
        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // The insert size is 500 rows and the trigger distance is 20 rows from the end.
                int rowCountToInsert = Convert.ToInt32("500");
                int lastRecordIndex = Convert.ToInt32("20");
                int scrollRowIndex;
                double scrollLineIndex;
                masterDataSpreadSheet.ActiveGrid.ScrollRows.GetScrollLineIndex(out scrollRowIndex, out scrollLineIndex);
                // Example: RowCount 1000 and a next scroll line of 985 gives 985 >= 980, so 500
                // rows are added and RowCount becomes 1500.
                if (masterDataSpreadSheet.ActiveGrid.ScrollRows.GetNextScrollLineIndex(scrollRowIndex) >= masterDataSpreadSheet.ActiveGrid.RowCount - lastRecordIndex)
                {
                    //Insert new rows and scroll.
                    masterDataSpreadSheet.ActiveSheet.InsertRow(masterDataSpreadSheet.ActiveGrid.RowCount, rowCountToInsert);
                    // The sheet and the grid model get the same insert at the same index so their
                    // row numbers stay aligned.
                    masterDataSpreadSheet.ActiveGrid.Model.InsertRows(masterDataSpreadSheet.ActiveGrid.RowCount, rowCountToInsert);
                    // Decimal validation and the GstRate format are reapplied across the whole
                    // grid so the new rows get them too.
                    SetDataTypeOnSheet();
                    SetNumberFormat();
                    // Repaints the control after the structure change.
                    masterDataSpreadSheet.Invalidate();
                }
            }
            catch (Exception ex)
            {
                string errMsg = "Exception while handling vsscroll bar value changed event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errMsg);
                ShowErrorMessage(errMsg);
            }
        }

        /// <summary>
        /// Keyboard shortcuts for row insert, row delete and copying the value from the row above.
        /// </summary>
        private void ActiveGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                // Either key pattern inserts a row at the current cell. The sheet and the grid
                // model are changed together so their row indexes stay aligned.
                if (e.KeyData == (Keys.ShiftKey | Keys.Shift | Keys.RButton | Keys.Space | Keys.Back | Keys.LButton | Keys.F17 | Keys.Control) ||
                    e.KeyData == (Keys.Add | Keys.Shift | Keys.Control))
                {
                    //CTRL + SHIFT + + ---> Insert Row
                    masterDataSpreadSheet.ActiveSheet.InsertRow(masterDataSpreadSheet.ActiveGrid.CurrentCell.RowIndex);
                    masterDataSpreadSheet.ActiveGrid.Model.InsertRows(masterDataSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }
                // Same pairing for deletion: the sheet row and the grid model row are removed
                // together.
                if (e.KeyData == (Keys.ShiftKey | Keys.Shift | Keys.MButton | Keys.Space | Keys.Back | Keys.LButton | Keys.F17 | Keys.Control) ||
                    e.KeyData == (Keys.Subtract | Keys.Shift | Keys.Control))
                {
                    //CTRL + SHIFT + - ---> Delete Row
                    masterDataSpreadSheet.ActiveSheet.DeleteRow(masterDataSpreadSheet.ActiveGrid.CurrentCell.RowIndex);
                    masterDataSpreadSheet.ActiveGrid.Model.RemoveRows(masterDataSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }
                if (e.KeyData == (Keys.Alt | Keys.D))
                {
                    //ALT + D ---> Ditto value
                    var row = masterDataSpreadSheet.ActiveGrid.CurrentCell.RowIndex;
                    var column = masterDataSpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;
                    // Row 1 has no row above it, so Alt+D does nothing there. Row 3 copies from
                    // header row 2.
                    if (row > 1)
                    {
                        // Only the Value is copied; the cell's style and comment are not.
                        var gridValue = masterDataSpreadSheet.ActiveSheet.Range[row - 1, column].Value;
                        masterDataSpreadSheet.ActiveSheet.Range[row, column].Value = gridValue;
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(row, column);
                    }
                }
            }
            catch (Exception ex)
            {
                string errMsg = "Exception while handling preview key down event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errMsg);
                ShowErrorMessage(errMsg);
            }
        }

        private void ActiveSheet_CellValueChanged(object sender, Syncfusion.XlsIO.Implementation.CellValueChangedEventArgs e)
        {
            try
            {
                // Per-cell checks run only while the Runtime Checks box is ticked. The form
                // unticks it on load.
                if (!doRunTimeChecks)
                    return;
                // Re-entry guard. The checks below write to cells (Country, rounded amounts), and
                // each write raises CellValueChanged again. The cellValueChangedEventTriggered
                // flag makes those nested events return at once. During a paste,
                // copyPasteEventTriggered makes the per-cell events return as well, because the
                // paste handler checks the whole pasted range itself.
                if (copyPasteEventTriggered || cellValueChangedEventTriggered)
                    return;
                // Changes in rows 1 and 2 (the header rows) are ignored.
                if (e.Range.Row < actualDataStartRow) return;
                // A write that leaves the value unchanged triggers no checks.
                if (Equals(e.OldValue, e.NewValue)) return;
                // Set before any cell is written, so every change made by the checks below hits
                // the guard above. It is cleared after all checks have run, or in the catch.
                cellValueChangedEventTriggered = true;
                if (statusColumnIndex.Equals(e.Range.Column) || statusCommentsColumnIndex.Equals(e.Range.Column))
                {
                    // Both messages use full-message mode with a total of 1, because a single cell
                    // is checked.
                    ShowProgressBar($"{"Refreshing Status Column"} for row # {e.Range.Row}", 1, true);
                }
                else
                {
                    ShowProgressBar($"{"Data Validation is in progress"} for row # {e.Range.Row}.", 1, true);
                }
                IncrementProgressBarValue(1);
                // A null new value becomes an empty string, so a cleared cell is checked as blank.
                var newValue = e.NewValue != null ? e.NewValue.ToString() : string.Empty;
                // Headers are rescanned before the checks so they use the current column
                // positions, even after columns were inserted.
                SetColumnIndexes();
                // Each check reads the row-2 header or index of the changed column and does
                // nothing for other columns, so all four can be called for any cell.
                HighlightMissingParentName(e.Range.Row, e.Range.Column, newValue);
                HighlightAlreadyExistEntityName(e.Range.Row, e.Range.Column, newValue);
                PopulateCountryNameForState(e.Range.Row, e.Range.Column, newValue);
                RoundingCellValue(e.Range.Row, e.Range.Column);
                // The record count label is refreshed after every checked change.
                SetTotalRecords();
                // The progress bar returns to its idle text before the flag is cleared.
                ResetProgressBar();
                cellValueChangedEventTriggered = false;
            }
            catch (Exception ex)
            {
                cellValueChangedEventTriggered = false;
                ResetProgressBar();
                string errMsg = "Exception while handling cell value changed event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errMsg);
                ShowErrorMessage(errMsg);
            }
        }

        /// <summary>
        /// Shows on the label the number of rows from row 3 through the last non-blank row.
        /// </summary>
        private void SetTotalRecords()
        {
            try
            {
                // The scan's upper bound is the used range row count.
                var rowsCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                var columnsCount = this.masterDataSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                // Counts through the last non-blank row, so blank rows in between are included.
                // Example: data in rows 3, 4 and 6 gives last = 6 and a total of 6 - 3 + 1 = 4.
                // With no data, last stays at 2 and the total is 0.
                var last = actualDataStartRow - 1;
                for (int i = actualDataStartRow; i < rowsCount + 1; i++)
                {
                    // A row counts as non-blank when any cell from column 1 to the last used
                    // column has content.
                    if (!this.masterDataSpreadSheet.ActiveSheet.Range[i, 1, i, columnsCount].IsBlank)
                    {
                        last = i;
                    }
                }
                lblTotalRecord.Text = "Total Records: " + (last - actualDataStartRow + 1).ToString();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting total records. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Marks a cell under a row-2 header of exactly Parent when its value matches no Tally
        /// group name, ignoring case, and removes the cell's comment once it matches. A blank value
        /// counts as a match whenever the group list has any entry.
        /// </summary>
        private void HighlightMissingParentName(int currentRowIndex, int currentColumnIndex, string parentName)
        {
            try
            {
                if ("Parent".Equals(masterDataSpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) && ledgersMap.ContainsKey("AllGroupNames"))
                {
                    List<Ledger> list = ledgersMap["AllGroupNames"];
                    bool foundMatchedItem = false;
                    foreach (var item in list)
                    {
                        if (string.IsNullOrWhiteSpace(parentName) || (parentName != null && !string.IsNullOrWhiteSpace(item.Name) && parentName.ToUpper().Equals(item.Name.ToUpper())))
                        {
                            foundMatchedItem = true;
                            break;
                        }
                    }

                    if (!foundMatchedItem)
                    {
                        // AddComment attaches the text to the cell; the grid shows it because
                        // ShowComment was turned on at load.
                        masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                        this.masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        this.masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing parent name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Marks a cell under a row-2 header of exactly Name when its value matches a ledger in the
        /// ALL list, ignoring case, and removes the cell's comment otherwise.
        /// </summary>
        private void HighlightAlreadyExistEntityName(int currentRowIndex, int currentColumnIndex, string name)
        {
            try
            {
                if ("Name".Equals(masterDataSpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) && ledgersMap.ContainsKey("ALL"))
                {
                    List<Ledger> list = ledgersMap["ALL"];
                    bool foundMatchedItem = false;
                    foreach (var item in list)
                    {
                        if (string.IsNullOrWhiteSpace(name) || (name != null && !string.IsNullOrWhiteSpace(item.Name) && name.ToUpper().Equals(item.Name.ToUpper())))
                        {
                            foundMatchedItem = true;
                            break;
                        }
                    }

                    if (foundMatchedItem)
                    {
                        // The cell is repainted after the comment is set so the marker shows at
                        // once.
                        masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Ledger already exists in tally.";
                        this.masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        this.masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }

                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting already exists ledger name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void PopulateCountryNameForState(int currentRowIndex, int currentColumnIndex, string stateName)
        {
            try
            {
                // Any non-blank State sets Country to "India", and a blank State clears Country.
                // This happens only when the Country column has been found.
                if ("State".Equals(masterDataSpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) && countryNameColumnIndex != -1)
                {
                    if (!string.IsNullOrWhiteSpace(stateName))
                    {
                        // Writing Country is itself a cell change; during CellValueChanged the
                        // re-entry flag stops it from being checked again.
                        masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, countryNameColumnIndex].Value = "India";
                        this.masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, countryNameColumnIndex);
                    }
                    else
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, countryNameColumnIndex].Value = string.Empty;
                        this.masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, countryNameColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting already exists ledger name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Checks every cell of a pasted block with the same four checks as a single edit, then
        /// refreshes the record count.
        /// </summary>
        private void CopyPaste_Pasted(object sender, SpreadsheetPastedEventArgs e)
        {
            try
            {
                // Set before the early returns, so cell events raised by the paste are ignored on
                // every path. The finally block clears it again on normal return, early return and
                // exception.
                copyPasteEventTriggered = true;
                // A paste that starts in row 1 or 2 is not checked at all, even if it reaches into
                // data rows.
                if (e.TargetRange.Top < actualDataStartRow) return;
                if (!doRunTimeChecks)
                    return;
                // Only cell ranges are checked; any other range kind goes straight to the return.
                if (e.TargetRange.IsCells)
                {
                    int startRow = e.TargetRange.Top;
                    int endRow = e.TargetRange.Bottom;
                    int startColumn = e.TargetRange.Left;
                    int endColumn = e.TargetRange.Right;
                    // The bar total is the number of pasted rows. Example: rows 5 to 14 give 10,
                    // and the bar advances once per row.
                    ShowProgressBar($"{"Data Validation is in progress"}", (endRow - startRow + 1));
                    // Headers are rescanned once for the whole block rather than for each cell.
                    SetColumnIndexes();
                    
                    for (int currnetRow = startRow; currnetRow <= endRow; currnetRow++)
                    {
                        IncrementProgressBarValue(1);
                        for (int currnetColumn = startColumn; currnetColumn <= endColumn; currnetColumn++)
                        {
                            // Pasted cells are checked by their displayed text, one cell at a
                            // time, across the whole target range.
                            string value = masterDataSpreadSheet.ActiveSheet.Range[currnetRow, currnetColumn].DisplayText;
                            HighlightMissingParentName(currnetRow, currnetColumn, value);
                            HighlightAlreadyExistEntityName(currnetRow, currnetColumn, value);
                            PopulateCountryNameForState(currnetRow, currnetColumn, value);
                            RoundingCellValue(currnetRow, currnetColumn);
                        }
                    }
                    SetTotalRecords();
                    ResetProgressBar();
                }
                return;
            }
            catch (Exception ex)
            {
                string errMsg = "Exception while handling paste event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errMsg);
                ShowErrorMessage(errMsg);
                return;
            }
            finally
            {
                copyPasteEventTriggered = false;
            }
        }

        /// <summary>
        /// Runs the four cell checks for the edited cell after editing ends, reading the cell's
        /// Value rather than its displayed text.
        /// </summary>
        private void ActiveGrid_CurrentCellEndEdit(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                if (!doRunTimeChecks)
                    return;
                // Header rows 1 and 2 are not checked.
                if (e.RowcolumnIndex.RowIndex < actualDataStartRow) return;
                // Edits in the Status columns only change the progress message; the same checks
                // run for every column.
                if (statusColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex) || statusCommentsColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex))
                {
                    ShowProgressBar($"{"Refreshing Status Column"} for row # {e.RowcolumnIndex.RowIndex}", 1, true);
                }
                else
                {
                    ShowProgressBar($"{"Data Validation is in progress"} for row # {e.RowcolumnIndex.RowIndex}.", 1, true);
                }
                IncrementProgressBarValue(1);
                var newValue = masterDataSpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].Value;
                // Headers are rescanned before the checks so they use the current column
                // positions.
                SetColumnIndexes();
                HighlightMissingParentName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);
                HighlightAlreadyExistEntityName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);
                PopulateCountryNameForState(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);
                RoundingCellValue(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex);
                SetTotalRecords();
                ResetProgressBar();
            }
            catch (Exception ex)
            {
                string errMsg = "Exception while handling cell end edit event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errMsg);
                ShowErrorMessage(errMsg);
            }
        }

        /// <summary>
        /// Keeps the red fill on failed rows and lets every other status cell take the fill of its
        /// StatusComments neighbour.
        /// </summary>
        private void ResetStatusColumnBackColor()
        {
            try
            {
                // An empty sheet has no header row, so no colour changes.
                if (this.masterDataSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0) return;
                var columnsCount = this.masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                var rowsCount = this.masterDataSpreadSheet.ActiveGrid.RowCount;
                for (int i = 0; i < columnsCount; i++)
                {
                    if ("Status".Equals(this.masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        statusColumnIndex = i + 1;
                    }
                    if ("StatusComments".Equals(this.masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        statusCommentsColumnIndex = i + 1;
                    }
                }
                // Every status cell that is not "Failed" takes the background colour of its
                // StatusComments neighbour. This removes the green left by an earlier upload and
                // keeps the red of failed rows visible.
                if (statusColumnIndex != -1 && statusCommentsColumnIndex != -1)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < rowsCount - 1; rowIndex++)
                    {
                        if (!"Failed".Equals(masterDataSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].DisplayText))
                        {
                            masterDataSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Color = masterDataSpreadSheet.ActiveSheet.Range[rowIndex, statusCommentsColumnIndex].CellStyle.Color;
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

        private void btnVerify_Click(object sender, EventArgs e)
        {
            try
            {
                // Verification uses the same path as upload but trims names and shows a success
                // message when no errors are found.
                this.PopulateResultDataTableAndValidateData(true);
            }
            catch (BlankColumnNameException ex)
            {
                _logger.Error("Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // Header problems show their detail to the user: the column index here and the
                // column name in the next handler.
                ShowErrorMessage("Purchase sheet has blank header. Header Index: " + ex.ColumnIndex.ToString(), true);
            }
            catch (DuplicateColumnException ex)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                ShowErrorMessage("Purchase sheet has duplicate header: " + ex.ColumnName, true);
            }
            catch (Exception ex)
            {
                string errMsg = "Exception while verifying the input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errMsg);
                ShowErrorMessage(errMsg);
            }
        }

        /// <summary>
        /// Failures in saving or clearing are logged only, so the caller continues even when the
        /// template could not be written.
        /// </summary>
        private void SaveAndClearTemplateFile()
        {
            try
            {
                this.SaveTemplateFile();
                // The path is passed explicitly, so the company template is cleared even when the
                // toggle points at the base template.
                this.ClearTemplateFile(CompanyTemplateFilePath);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving and clearing template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        private void PopulateUploadStatusDetails(out int successCount, out int failedCount)
        {
            try
            {
                // Result row n is written to sheet row actualDataStartRow + n, so ResultDataTable
                // must keep sheet order. Any status other than "Failed" is counted as success and
                // coloured green; "Failed" is coloured red.
                int currentRow = actualDataStartRow;
                successCount = 0;
                failedCount = 0;
                foreach (DataRow row in ResultDataTable.Rows)
                {
                    // A DBNull status reads as an empty string and is counted and coloured as a
                    // success.
                    var status = row["Status"].ToString();
                    masterDataSpreadSheet.ActiveSheet.Range[currentRow, statusColumnIndex].Value = status;
                    masterDataSpreadSheet.ActiveSheet.Range[currentRow, statusCommentsColumnIndex].Value = row["StatusComments"].ToString();
                    masterDataSpreadSheet.ActiveSheet.Range[currentRow, statusColumnIndex].CellStyle.Color = "Failed".Equals(status) ? Color.Red : Color.Green;
                    // White text on the red or green fill.
                    masterDataSpreadSheet.ActiveSheet.Range[currentRow, statusColumnIndex].CellStyle.Font.Color = ExcelKnownColors.White;
                    masterDataSpreadSheet.ActiveSheet.Range[currentRow, statusColumnIndex].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    masterDataSpreadSheet.ActiveSheet.Range[currentRow, statusColumnIndex].CellStyle.FillPattern = ExcelPattern.Angle;
                    // Both status cells are repainted for each row.
                    masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRow, statusColumnIndex);
                    masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRow, statusCommentsColumnIndex);
                    currentRow++;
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
            catch (Exception ex)
            {
                _logger.Error("Exception while populating the upload status details. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Builds the request for one result row and sends it. Any failure, including a missing
        /// column or an unknown transaction type, is caught here and recorded on the row as Failed
        /// with the exception detail, so the upload loop continues with the next row.
        /// </summary>
        private void Upload(DataRow row)
        {
            try
            {
                // Reading a column that the table does not have throws, and the catch below turns
                // that into a Failed row.
                var transactionType = row["TransactionType"].ToString();
                if (string.IsNullOrWhiteSpace(transactionType))
                {
                    throw new Exception("Invalid Transaction Type. It is null, empty or whitespace.");
                }
                string request = string.Empty;
                // Only the MASTER transaction type is accepted, in any letter case. The
                // constructor sets EntityMetadata.TransactionType to "MASTER".
                if (transactionType.ToUpper() == "MASTER")
                {
                    request = this.GetMasterRequest(row);
                }
                else
                {
                    throw new Exception("Invalid Transaction Type.");
                }
                // When the request is empty, nothing is sent and the row keeps whatever status it
                // already had.
                if (!string.IsNullOrWhiteSpace(request))
                {
                    uiHelper.SendRequest(row, request);
                }
            }
            catch (Exception ex)
            {
                var errMsg = @"Exception while uploading the data into tally. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                // The comment holds the full exception detail, which PopulateUploadStatusDetails
                // later writes into the sheet.
                row["StatusComments"] = errMsg;
                row["Status"] = "Failed";
                _logger.Error(errMsg);
            }
        }

        /// <summary>
        /// Picks the request template by the row's Tally parent group.
        /// </summary>
        private string GetMasterRequest(DataRow row)
        {
            try
            {
                var request = string.Empty;
                var tallyParentName = row["Tally_Parent_Name"].ToString();
                // Exact, case-sensitive match. Every other group, including a blank one, is built
                // from the purchase/sales template.
                if ("Sundry Creditors".Equals(tallyParentName) || "Sundry Debtors".Equals(tallyParentName))
                {
                    request = this.CreateSupplierCustomerLedgerRequest(row);
                }
                else
                {
                    request = this.CreatePurchaseSalesLedgerRequest(row);
                }
                return request;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting master request. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fills the party-ledger XML template with the company, party name, parent group, state,
        /// address lines, pin code, GST details and opening balance from the row.
        /// </summary>
        private string CreateSupplierCustomerLedgerRequest(DataRow row)
        {
            try
            {
                // The request XML is an embedded resource, and the name must match the resource
                // name exactly. GetManifestResourceStream returns null for an unknown name, and
                // StreamReader then throws ArgumentNullException.
                StreamReader reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(@"JaldeTix.XmlRequestTemplate.SupplierCustomerLedgerCreation.xml"));
                string request = "";
                // Disposing the reader also closes the resource stream.
                using (reader)
                {
                    request = reader.ReadToEnd();
                }
                // String.Replace replaces every occurrence of a placeholder, not just the first.
                // Each value except IsGstApplicable goes through HandleSpecialCharacterForRequest
                // before being inserted into the XML.
                request = request.Replace("@CompanyName", this.stringUtility.HandleSpecialCharacterForRequest(Company.CompanyName));
                // Each column named here must exist in the result table; a missing one makes the
                // DataRow indexer throw.
                request = request.Replace("@PartyName", this.stringUtility.HandleSpecialCharacterForRequest(row["Name"].ToString()));
                request = request.Replace("@CompanyState", this.stringUtility.HandleSpecialCharacterForRequest(Company.StateName));
                request = request.Replace("@PartyParentGroup", this.stringUtility.HandleSpecialCharacterForRequest(row["Tally_Parent_Name"].ToString()));
                request = request.Replace("@PartyState", this.stringUtility.HandleSpecialCharacterForRequest(row["State"].ToString()));
                request = request.Replace("@Address1", this.stringUtility.HandleSpecialCharacterForRequest(row["Address1"].ToString()));
                request = request.Replace("@Address2", this.stringUtility.HandleSpecialCharacterForRequest(row["Address2"].ToString()));
                request = request.Replace("@Address3", this.stringUtility.HandleSpecialCharacterForRequest(row["Address3"].ToString()));
                request = request.Replace("@Address4", this.stringUtility.HandleSpecialCharacterForRequest(row["Address4"].ToString()));
                // The placeholder is @Pincode and the column is PinCode; both names are used
                // exactly as written.
                request = request.Replace("@Pincode", this.stringUtility.HandleSpecialCharacterForRequest(row["PinCode"].ToString()));
                request = request.Replace("@GSTRegisterationType", this.stringUtility.HandleSpecialCharacterForRequest(row["GST_Registration_Type"].ToString()));
                request = request.Replace("@PARTYGSTIN", this.stringUtility.HandleSpecialCharacterForRequest(row["PartyGSTIN"].ToString()));
                // Sign rule for the request: a Credit amount goes out as a positive number and a
                // Debit amount as a negative one. Credit is read first. Debit is used when Credit
                // is blank, unparsable or zero. Example: Credit "1200" gives 1200; Credit blank
                // and Debit "750" gives -750. If both were non-zero, Credit would win, but
                // verification rejects such rows before upload.
                decimal openingBalance = 0;
                if (!string.IsNullOrWhiteSpace(row["Credit"].ToString()))
                {
                    decimal.TryParse(row["Credit"].ToString(), out openingBalance);
                }
                if (openingBalance == 0 && !string.IsNullOrWhiteSpace(row["Debit"].ToString()))
                {
                    decimal.TryParse(row["Debit"].ToString(), out openingBalance);
                    openingBalance = (-1) * openingBalance;
                }
                // The number is written with the current culture's formatting. Example: a Debit of
                // 750 is written as "-750".
                request = request.Replace("@OpeningBalance", this.stringUtility.HandleSpecialCharacterForRequest(openingBalance.ToString()));
                return request;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting creating ledger request. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fills the purchase/sales ledger XML template with the company, ledger name, parent, GST
        /// applicability, inventory flag, HSN code, GST rates and opening balance.
        /// </summary>
        private string CreatePurchaseSalesLedgerRequest(DataRow row)
        {
            try
            {
                StreamReader reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(@"JaldeTix.XmlRequestTemplate.PurchaseSalesLedgerCreation.xml"));
                string request = "";
                using (reader)
                {
                    request = reader.ReadToEnd();
                }
                request = request.Replace("@CompanyName", this.stringUtility.HandleSpecialCharacterForRequest(Company.CompanyName));
                request = request.Replace("@CompanyState", this.stringUtility.HandleSpecialCharacterForRequest(Company.StateName));
                request = request.Replace("@PurchaseLedgerName", this.stringUtility.HandleSpecialCharacterForRequest(row["Name"].ToString()));
                request = request.Replace("@Parent", this.stringUtility.HandleSpecialCharacterForRequest(row["Tally_Parent_Name"].ToString()));
                // The IsGstApplicable value is inserted as it stands, without
                // HandleSpecialCharacterForRequest.
                request = request.Replace("@GSTApplicable", row["IsGstApplicable"].ToString());
                request = request.Replace("@InventoryAffected", this.stringUtility.HandleSpecialCharacterForRequest(row["InventoryAffected"].ToString()));
                // The @HSNName placeholder takes the value of the HSNCode column.
                request = request.Replace("@HSNName", this.stringUtility.HandleSpecialCharacterForRequest(row["HSNCode"].ToString()));
                var gstRate = row["GstRate"].ToString();
                decimal gstRateDecimalValue = 0;
                // A parse failure leaves gstRateDecimalValue at 0.
                decimal.TryParse(gstRate, out gstRateDecimalValue);
                // The single GstRate cell is split into equal SGST and CGST halves, and the full
                // value goes to GSTRate. Example: 18 gives 9, 9 and 18; 5 gives 2.5, 2.5 and 5. A
                // blank or unparsable rate leaves gstRateDecimalValue at 0, so all three are sent
                // as 0.
                request = request.Replace("@SGSTRate", this.stringUtility.HandleSpecialCharacterForRequest((gstRateDecimalValue / 2).ToString()));
                request = request.Replace("@CGSTRate", this.stringUtility.HandleSpecialCharacterForRequest((gstRateDecimalValue / 2).ToString()));
                request = request.Replace("@GSTRate", this.stringUtility.HandleSpecialCharacterForRequest(gstRateDecimalValue.ToString()));
                // Same sign rule as the party-ledger request: Credit is sent as positive and Debit
                // as negative, and Debit is used only when Credit comes out as zero. Example:
                // Credit blank, Debit "300.50" gives -300.50.
                decimal openingBalance = 0;
                if (!string.IsNullOrWhiteSpace(row["Credit"].ToString()))
                {
                    decimal.TryParse(row["Credit"].ToString(), out openingBalance);
                }
                if (openingBalance == 0 && !string.IsNullOrWhiteSpace(row["Debit"].ToString()))
                {
                    decimal.TryParse(row["Debit"].ToString(), out openingBalance);
                    openingBalance = (-1) * openingBalance;
                }
                request = request.Replace("@OpeningBalance", this.stringUtility.HandleSpecialCharacterForRequest(openingBalance.ToString()));
                return request;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting creating ledger request. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            try
            {
                // A false result means a message has already been shown, so this handler just
                // stops.
                if (!PopulateResultDataTableAndValidateData(false))
                {
                    return;
                }
                // A table with no rows stops here, before the template is saved or anything is
                // sent.
                if (ResultDataTable.Rows.Count == 0)
                {
                    ShowErrorMessage("No data found to upload. Kindly enter valid data.", true);
                    return;
                }
                // The bar total is the number of result rows, though only rows that are sent
                // advance it.
                this.ShowProgressBar($"Upload", ResultDataTable.Rows.Count);
                // Before sending, the sheet is saved as the company template and its data rows are
                // cleared, so the next session opens the same layout empty. Failures in this step
                // are logged only and do not stop the upload.
                SaveAndClearTemplateFile();
                // Results go to the Output folder under the application folder.
                var outputFolder = Path.Combine(AppDataFolder, "Output");
                // The result file name is the local time as ddMMyyyy_HHmmss plus ".csv". It is
                // written under PririRaApp\Output in the roaming application data folder.
                var outputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                var outputFilePath = Path.Combine(outputFolder, outputFileName);
                // currentRow advances only for rows that are sent, because skipped rows continue
                // before the increment, so logged row numbers count sent rows rather than sheet
                // rows.
                int currentRow = 1;
                foreach (DataRow row in ResultDataTable.Rows)
                {
                    _logger.Info($"*****************START PROCESSING ROW #{currentRow}***********************");
                    // Status is read after Validate runs, so whatever status Validate leaves on
                    // the row decides whether the row is sent.
                    this.Validator.Validate(row, EntityMetadata);
                    
                    // Only rows whose status is "NotStarted" are sent. Rows with any other status
                    // are skipped and keep that status in the result.
                    if(!"NotStarted".Equals(row["Status"].ToString()))
                    {
                        _logger.Info($"*****************ROW #{currentRow} IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************");
                        continue;
                    }
                    if (this.PreProcessorUploader != null)
                    {
                        _logger.Info("Start Preprocessing the row.");
                        // Preprocessing runs on the row before the request is built from it.
                        this.PreProcessorUploader.Process(row);
                        _logger.Info("Successfull preprocessed the row.");
                    }
                    Upload(row);
                    this.IncrementProgressBarValue(1);
                    _logger.Info($"*****************END PROCESSING ROW #{currentRow}***********************");
                    currentRow++;
                }
                int successCount = 0, failedCount = 0;
                // Statuses are written to the sheet for every result row, including the skipped
                // ones.
                this.PopulateUploadStatusDetails(out successCount, out failedCount);
                this.ResetProgressBar();
                // The full ledger list is refreshed after sending, so ledgers just created count
                // as existing for later name checks in this session.
                if (ledgersMap.ContainsKey("ALL"))
                {
                    // Refreshed only when the key already exists.
                    ledgersMap["ALL"] = new LedgerBL().GetAllLedgers();
                }

                // The result table is exported to the timestamped path under Output before the
                // user is asked to open it.
                uiHelper.Export(outputFilePath, ResultDataTable);
                if (MessageBox.Show("Upload Completed!.\nResult CSV is also generated at " + outputFilePath + ". Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    // Opens the CSV with whatever program Windows has associated with the
                    // extension.
                    System.Diagnostics.Process.Start(outputFilePath);
                }
            }
            catch (BlankColumnNameException ex)
            {
                _logger.Error("Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                ShowErrorMessage("Purchase sheet has blank header. Header Index: " + ex.ColumnIndex.ToString(), true);
            }
            catch (DuplicateColumnException ex)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                ShowErrorMessage("Purchase sheet has duplicate header: " + ex.ColumnName, true);
            }
            catch (Exception ex)
            {
                string errMsg = "Exception while uploading the file. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errMsg);
                ShowErrorMessage(errMsg);
            }
        }
        private void cbRunTimeChecks_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                // doRunTimeChecks mirrors the checkbox; the cell handlers read the field, not the
                // control.
                doRunTimeChecks = cbRunTimeChecks.Checked;
            }
            catch (Exception ex)
            {
                string errMsg = "Exception while handling runtime checks checkbox event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errMsg);
                ShowErrorMessage(errMsg);
            }
        }

        /// <summary>
        /// Saves the open workbook, data included, as the company template. With the toggle on
        /// Recent Format, the next load opens this file and clears its data rows.
        /// </summary>
        private void SaveTemplateFile()
        {
            try
            {
                // The per-company folder is created first so that SaveAs has a folder to write
                // into. Errors are logged and not rethrown.
                fileUtility.CreateFolder(CompanyTemplateFolderPath);
                masterDataSpreadSheet.SaveAs(CompanyTemplateFilePath);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Writes the current workbook to the given path. Unlike SaveTemplateFile it rethrows, so
        /// Verify, Upload and ledger removal stop when the input copy cannot be written.
        /// </summary>
        private void SaveInputFile(string inputFilePath)
        {
            try
            {
                masterDataSpreadSheet.SaveAs(inputFilePath);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Trims surrounding spaces from the data cells of the Parent or Name column; any other
        /// column name is ignored. It stops at the first fully blank row, and errors are shown to
        /// the user instead of thrown.
        /// </summary>
        private void TrimColumnValues(string columnName)
        {
            try
            {
                if (this.masterDataSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0) return;
                if (string.IsNullOrWhiteSpace(columnName)) return;
                var columnsCount = this.masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                var colIndex = -1;
                for (int i = 0; i < columnsCount; i++)
                {
                    // Headers are matched exactly in row 2, and the first match wins.
                    if (columnName.Equals("Parent") && "Parent".Equals(this.masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        colIndex = i + 1;
                        break;
                    }
                    else if (columnName.Equals("Name") && "Name".Equals(this.masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        colIndex = i + 1;
                        break;
                    }
                }
                if (colIndex != -1)
                {
                    var rowCount = masterDataSpreadSheet.ActiveGrid.RowCount;
                    for (var currentRow = actualDataStartRow; currentRow < (rowCount + 1); currentRow++)
                    {
                        if (masterDataSpreadSheet.ActiveSheet.Range[currentRow, 1, currentRow, columnsCount].IsBlank)
                        {
                            break;
                        }
                        // The displayed text is trimmed and written back as the Value, so a
                        // formatted number is stored as the text it shows.
                        string value = masterDataSpreadSheet.ActiveSheet.Range[currentRow, colIndex].DisplayText;
                        if (value != null)
                        {
                            masterDataSpreadSheet.ActiveSheet.Range[currentRow, colIndex].Value = value.Trim();
                            this.masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRow, colIndex);
                        }
                        
                    }
                }
            }
            catch (Exception ex)
            {
                string errMsg = "Exception while triming inventory name. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errMsg);
                ShowErrorMessage(errMsg);
            }
        }

        private void SetPreProcessors()
        {
            try
            {
                // New instances are created on every call so that they pick up the current
                // EntityMetadata.FilePath and the inputLedgers dictionary.
                PreProcessorLoader = new PreProcessorLoader.ZohoToTallyMasterDataPreProcessorLoader(EntityMetadata, inputLedgers);
                PreProcessorUploader = new PreProcessorUploader.MasterDataPreProcessorUploader(EntityMetadata);
                Validator = new PreProcessorUploader.PreProcessorUploader.Validator.ZohoToTallyMasterDataValidator();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting pre processors. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fills the record, debit and credit labels from ResultDataTable after the loader has read
        /// it.
        /// </summary>
        private void PopulateSummary()
        {
            try
            {
                if (ResultDataTable != null)
                {
                    // The record count here comes from ResultDataTable, not from the sheet scan in
                    // SetTotalRecords.
                    lblTotalRecord.Text = "Total Records: " + ResultDataTable.Rows.Count.ToString();
                }
                // Both totals start at zero, so a table without parsable amounts shows zero for
                // each.
                decimal debitAmount = 0, creditAmount = 0;
                foreach (DataRow row in ResultDataTable.Rows)
                {
                    decimal debit;
                    // Sums only values that parse; blank and unparsable Debit or Credit cells are
                    // skipped. Example: Debit 100 and 250.50 give a total debit of 350.50.
                    if (row["Debit"] != null && decimal.TryParse(row["Debit"].ToString(), out debit))
                    {
                        debitAmount += debit;
                    }
                    decimal credit;
                    if (row["Credit"] != null && decimal.TryParse(row["Credit"].ToString(), out credit))
                    {
                        creditAmount += credit;
                    }
                }
                // GetLocalCurrencyData formats each total for its label.
                var debitCurrencyString = stringUtility.GetLocalCurrencyData(debitAmount);
                var creditCurrencyString = stringUtility.GetLocalCurrencyData(creditAmount);
                lblTotalDebit.Text = "Total Debit: " + debitCurrencyString;
                lblTotalCredit.Text = "Total Credit: " + creditCurrencyString;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating summary. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Checks that the thirteen required headers exist in row 2 and reports the first missing
        /// one. It then walks the data rows marking each problem cell with a comment, and finally
        /// runs the ledger-list checks. It returns false if any check failed.
        /// </summary>
        private bool ValidateInputDataAndSetError(out string errorMessage)
        {
            try
            {
                bool hasValidData = true;
                errorMessage = string.Empty;
                // These three are reset before the header scan, so a Status, StatusComments or
                // GstRate column removed since the last scan reads as missing.
                statusColumnIndex = -1;
                statusCommentsColumnIndex = -1;
                gstRateColumnIndex = -1;
                // At least two used rows are required, because rows 1 and 2 are the header rows.
                if (masterDataSpreadSheet.ActiveSheet.UsedRange.Rows.Count() < actualDataStartRow - 1)
                {
                    errorMessage = "Master Data sheet is invalid and has does not have column values.";
                    return false;
                }
                var columnsCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int i = 0; i < columnsCount; i++)
                {
                    if ("Tally_Parent_Name".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        tallyParentNameColumnIndex = i + 1;
                    }
                    else if ("Zoho_Parent_Name".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        zohoParentNameColumnIndex = i + 1;
                    }
                    else if ("Name".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        nameColumnIndex = i + 1;
                    }
                    else if ("Status".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        statusColumnIndex = i + 1;
                    }
                    else if ("StatusComments".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        statusCommentsColumnIndex = i + 1;
                    }
                    else if ("State".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        stateNameColumnIndex = i + 1;
                    }
                    else if ("Country".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        countryNameColumnIndex = i + 1;
                    }
                    else if ("GST_Registration_Type".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        gstRegistrationTypeColumnIndex = i + 1;
                    }
                    else if ("IsGstApplicable".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        isGstApplicableColumnIndex = i + 1;
                    }
                    else if ("InventoryAffected".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryAffectedColumnIndex = i + 1;
                    }
                    else if ("GstRate".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        gstRateColumnIndex = i + 1;
                    }
                    else if ("Credit".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        creditOpeningBalanceColumnIndex = i + 1;
                    }
                    else if ("Debit".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        debitOpeningBalanceColumnIndex = i + 1;
                    }
                }
                // The header checks run in this fixed order, and the first missing column ends the
                // method with its message.
                if (statusColumnIndex == -1)
                {
                    errorMessage = "Status column does not exists.";
                    return false;
                }
                if (statusCommentsColumnIndex == -1)
                {
                    errorMessage = "StatusComments column does not exists.";
                    return false;
                }
                if (tallyParentNameColumnIndex == -1)
                {
                    errorMessage = "Tally_Parent_Name column does not exists.";
                    return false;
                }
                if (zohoParentNameColumnIndex == -1)
                {
                    errorMessage = "Zoho_Parent_Name column does not exists.";
                    return false;
                }
                if (nameColumnIndex == -1)
                {
                    errorMessage = "Name column does not exists.";
                    return false;
                }
                if (stateNameColumnIndex == -1)
                {
                    errorMessage = "State column does not exists";
                    return false;
                }
                if (countryNameColumnIndex == -1)
                {
                    errorMessage = "Country column does not exists";
                    return false;
                }
                if (gstRegistrationTypeColumnIndex == -1)
                {
                    errorMessage = "GST Registration Type column does not exists";
                    return false;
                }
                if (isGstApplicableColumnIndex == -1)
                {
                    errorMessage = "Is GST Applicable column does not exists";
                    return false;
                }
                if (inventoryAffectedColumnIndex == -1)
                {
                    errorMessage = "Inventory Affected column does not exists";
                    return false;
                }
                if (gstRateColumnIndex == -1)
                {
                    errorMessage = "GSTRate column does not exists.";
                    return false;
                }
                if (creditOpeningBalanceColumnIndex == -1)
                {
                    errorMessage = "Opening Balance Credit column does not exists.";
                    return false;
                }
                if (debitOpeningBalanceColumnIndex == -1)
                {
                    errorMessage = "Opening Balance Debit column does not exists.";
                    return false;
                }
                var rowCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                // The row bound is the used range row count.
                for (var currentRow = actualDataStartRow; currentRow < (rowCount + 1); currentRow++)
                {
                    // Checking stops at the first fully blank row, so rows after a gap are not
                    // checked.
                    if (masterDataSpreadSheet.ActiveSheet.Range[currentRow, 1, currentRow, columnsCount].IsBlank)
                    {
                        break;
                    }
                    // Name, Tally parent and Zoho parent must all be non-blank; each blank cell
                    // gets its own comment.
                    if (string.IsNullOrWhiteSpace(masterDataSpreadSheet.ActiveSheet.Range[currentRow, nameColumnIndex].DisplayText))
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[currentRow, nameColumnIndex].AddComment().Text = "Kindly select valid Name.";
                        this.masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRow, nameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        hasValidData = false;
                    }
                    if (string.IsNullOrWhiteSpace(masterDataSpreadSheet.ActiveSheet.Range[currentRow, tallyParentNameColumnIndex].DisplayText))
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[currentRow, tallyParentNameColumnIndex].AddComment().Text = "Kindly select valid tally parent name.";
                        this.masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRow, tallyParentNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        hasValidData = false;
                    }
                    if (string.IsNullOrWhiteSpace(masterDataSpreadSheet.ActiveSheet.Range[currentRow, zohoParentNameColumnIndex].DisplayText))
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[currentRow, zohoParentNameColumnIndex].AddComment().Text = "Kindly select valid zoho parent name.";
                        this.masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRow, zohoParentNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        hasValidData = false;
                    }

                    decimal credit;
                    credit = 0;
                    decimal debit;
                    debit = 0;
                    var creditValue = masterDataSpreadSheet.ActiveSheet.Range[currentRow, creditOpeningBalanceColumnIndex].DisplayText;
                    var debitValue = masterDataSpreadSheet.ActiveSheet.Range[currentRow, debitOpeningBalanceColumnIndex].DisplayText;
                    // TryParse sets credit to 0 when it fails, so an unparsable Credit counts as
                    // zero in the both-sides check below.
                    if (!string.IsNullOrWhiteSpace(creditValue) && !decimal.TryParse(creditValue, out credit))
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[currentRow, creditOpeningBalanceColumnIndex].AddComment().Text = "Kindly enter valid credit opening balance.";
                        this.masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRow, creditOpeningBalanceColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        hasValidData = false;
                    }
                    // Same rule for Debit: an unparsable value is marked and then counts as zero.
                    if (!string.IsNullOrWhiteSpace(debitValue) && !decimal.TryParse(debitValue, out debit))
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[currentRow, debitOpeningBalanceColumnIndex].AddComment().Text = "Kindly enter valid debit opening balance.";
                        this.masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRow, debitOpeningBalanceColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        hasValidData = false;
                    }

                    // Only one of Credit and Debit may be non-zero, and the mark goes on the
                    // Credit cell. Example: Credit 500 with Debit 300 is rejected; Credit 500 with
                    // Debit 0 or blank is accepted. Blank and zero count the same here.
                    if ((credit != 0 && debit != 0))
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[currentRow, creditOpeningBalanceColumnIndex].AddComment().Text = "Kindly enter valid credit opening balance.";
                        this.masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRow, creditOpeningBalanceColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        hasValidData = false;
                    }

                    var statusValue = masterDataSpreadSheet.ActiveSheet.Range[currentRow, statusColumnIndex].DisplayText;
                    // Status must be blank or "NotStarted". Any other value, such as "Failed" or a
                    // success status from an earlier upload, fails verification, and the upload
                    // does not start.
                    if (!string.IsNullOrWhiteSpace(statusValue) && !"NotStarted".Equals(statusValue))
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[currentRow, statusColumnIndex].AddComment().Text = "Status value is incorrect. It should be NotStarted or blank.";
                        this.masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRow, statusColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        hasValidData = false;
                    }
                }
                // The ledger-list checks run even after row errors, so every bad cell is marked in
                // one pass.
                if (!ValidationInputLedgers())
                {
                    errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                    hasValidData = false;
                }
                return hasValidData;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while marking error for invalid input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Marks Tally parents that are not Tally groups and Names that already exist as ledgers,
        /// using the values the loader read from the input file.
        /// </summary>
        private bool ValidationInputLedgers()
        {
            try
            {
                // Comparison is case-insensitive through ToUpper. Except returns distinct values,
                // so each invalid parent appears once. First throws InvalidOperationException if
                // the loader has no "Tally_Parent_Name" or "Name" entry. The ledgersMap indexers
                // throw KeyNotFoundException if the group or ledger list is missing, and the
                // exception reaches the caller.
                List<string> inputParents = this.PreProcessorLoader.GetInputLedgers().First(l => "Tally_Parent_Name".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                List<string> inputNames = this.PreProcessorLoader.GetInputLedgers().First(l => "Name".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                List<string> tallyGroupNames = ledgersMap["AllGroupNames"].Select(l => l.Name.ToUpper()).ToList();
                List<string> tallyLedgerNames = ledgersMap["ALL"].Select(l => l.Name.ToUpper()).ToList();
                // Example: inputs SUNDRY DEBTORS and MISC, with only SUNDRY DEBTORS among the
                // groups, give a list holding MISC.
                var invalidParentNames = inputParents.Except(tallyGroupNames).ToList();
                // Example: input names ACME and NEW ONE, with ACME among the ledgers, give a list
                // holding ACME. Both lists are uppercase, so each sheet value is uppercased before
                // Contains.
                var alreadyExistsLedgerNames = inputNames.Intersect(tallyLedgerNames).ToList();
                bool hasValidData = true;
                // Uses the grid row count as the upper bound, inclusive.
                var rowCount = masterDataSpreadSheet.ActiveGrid.RowCount;
                var columnsCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // Stops at the first fully blank row, matching the cell checks in
                // ValidateInputDataAndSetError.
                for (var currentRow = actualDataStartRow; currentRow <= rowCount; currentRow++)
                {
                    if (masterDataSpreadSheet.ActiveSheet.Range[currentRow, 1, currentRow, columnsCount].IsBlank)
                    {
                        break;
                    }
                    var tallyParentName = masterDataSpreadSheet.ActiveSheet.Range[currentRow, tallyParentNameColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(tallyParentName) && invalidParentNames.Contains(tallyParentName.ToUpper()))
                    {
                        // The name is stored as written in the cell, not uppercased.
                        invalidInputParentNames.Add(tallyParentName);
                        masterDataSpreadSheet.ActiveSheet.Range[currentRow, tallyParentNameColumnIndex].AddComment().Text = "Kindly select valid tally parent name.";
                        this.masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRow, tallyParentNameColumnIndex);
                        hasValidData = false;
                    }

                    var name = masterDataSpreadSheet.ActiveSheet.Range[currentRow, nameColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(name) && alreadyExistsLedgerNames.Contains(name.ToUpper()))
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[currentRow, nameColumnIndex].AddComment().Text = "Name is already available in tally.";
                        this.masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRow, nameColumnIndex);
                        hasValidData = false;
                    }
                }
                return hasValidData;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validating input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp)
        {
            try
            {
                // Verify and Upload share this path. It saves the company template, writes a
                // timestamped copy under Input, points EntityMetadata.FilePath at that copy,
                // builds fresh preprocessors, checks the headers, reads the rows into
                // ResultDataTable and then checks the cells. It returns false on the first stage
                // that fails, after showing its message.
                SaveTemplateFile();
                var inputFolder = Path.Combine(AppDataFolder, "Input");
                var inputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                var inputFilePath = Path.Combine(inputFolder, inputFileName);
                SaveInputFile(inputFilePath);
                this.EntityMetadata.FilePath = inputFilePath;
                SetPreProcessors();
                // Builds the empty table with the loader's columns; ValidateInput and ReadData
                // both receive this table.
                ResultDataTable = PreProcessorLoader.CreateTableSchema();
                string errorMessage;
                // BlankColumnNameException and DuplicateColumnException raised anywhere in this
                // method are logged below and rethrown to the button handler, which shows their
                // detail.
                if (!this.PreProcessorLoader.ValidateInput(ResultDataTable, out errorMessage))
                {

                    ShowErrorMessage(errorMessage, true);
                    return false;
                }
                // Name values are trimmed only on Verify (showSuccessPopUp is true); the Upload
                // path leaves cell values untrimmed.
                if (showSuccessPopUp)
                {
                    this.TrimColumnValues("Name");
                    this.TrimColumnValues("Parent");
                    // Saved again and the table rebuilt from that file, because the loader keeps
                    // the rows it read when the table was first built.
                    SaveInputFile(inputFilePath);
                    ResultDataTable = PreProcessorLoader.CreateTableSchema();
                }
                // Reads the saved input file into the table.
                this.PreProcessorLoader.ReadData(ResultDataTable, inputFilePath);
                // The totals are filled before the cell checks, so they are shown even when
                // verification fails.
                this.PopulateSummary();
                // All cell comments are removed before re-checking, so marks from earlier runs
                // disappear and only the current problems are marked.
                masterDataSpreadSheet.ActiveSheet.Comments.Clear();
                this.masterDataSpreadSheet.ActiveGrid.Invalidate();
                string errorMsg;
                // The cell checks read the grid, not the table.
                if (!ValidateInputDataAndSetError(out errorMsg))
                {
                    ShowErrorMessage(errorMsg, true);
                    return false;
                }
                if (showSuccessPopUp)
                {
                    this.ShowSuccessMessage("Verification process is completed successfully. No Error found.");
                }
                return true;
            }
            catch (BlankColumnNameException ex)
            {
                var errMsg = "Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errMsg);
                throw;
            }
            catch (DuplicateColumnException ex)
            {
                var errMsg = "Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errMsg);
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating the result datatable. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void IncrementProgressBarValue(int value)
        {
            try
            {
                // Errors are logged and ignored so that progress display never interrupts the
                // work.
                progressBar.Value += value;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while incrementing the progress bar value. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// A blank actionName keeps the current ActionName; the bar value is set back to 0.
        /// </summary>
        private void ResetProgressBarValue(string actionName)
        {
            try
            {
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
        /// Builds the progress bar text from ActionName, Value and TotalRecordsCount.
        /// </summary>
        private void progressBar_ValueChanged(object sender, ProgressBarValueChangedEventArgs e)
        {
            try
            {
                if (IsFullMessage)
                {
                    e.Text = ActionName;
                }
                else
                {
                    // Until Value reaches the total, the bar shows "n out of total". At the total
                    // it adds "Refreshing.." while the status write-back still runs. In
                    // full-message mode only ActionName is shown.
                    if (progressBar.Value < TotalRecordsCount)
                    {
                        // Example: ActionName Upload, Value 3 and total 10 give "Upload: 3 out of
                        // 10 records are processed."
                        e.Text = $"{ActionName}: {progressBar.Value.ToString()} out of {TotalRecordsCount} records are processed.";
                    }
                    else
                    {
                        e.Text = $"{ActionName}: {progressBar.Value.ToString()} out of {TotalRecordsCount} records are processed. Refreshing..";
                    }
                }
                e.Handled = true;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while handling progress bar value changed event. Exception: " + ex.Message);
            }
        }

        private void ShowProgressBar(string actionName, int totalRecordsCount, bool isFullMessage = false)
        {
            try
            {
                // The three properties are set before Maximum and Value, because the ValueChanged
                // handler builds its text from them.
                this.ActionName = actionName;
                this.TotalRecordsCount = totalRecordsCount;
                this.IsFullMessage = isFullMessage;
                // Maximum is set to the expected count, and the single-cell checks use a count of
                // 1.
                this.progressBar.Maximum = totalRecordsCount;
                this.progressBar.Value = 0;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        private void ResetProgressBar()
        {
            try
            {
                // Idle state: full-message mode with "No Action In Progress." as the text.
                this.IsFullMessage = true;
                this.ResetProgressBarValue("No Action In Progress.");
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        #endregion ================================= Event Handling ================================

        private void splitGenericActoions_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                // Items are matched by their display text, so each case must equal the designer
                // Text of its menu item exactly. The split button then shows the last action
                // chosen.
                var clickedButtonName = e.ClickedItem.Text;
                // The clicked item's text becomes the split button text before the action runs.
                this.splitGenericActoions.Text = clickedButtonName;
                switch (clickedButtonName)
                {
                    case "Load Failed Entries":
                        this.ReloadFailedEntries();
                        break;
                    case "View Parent Map":
                        this.OpenViewLedgerMapForm();
                        break;
                    case "Apply Parent Map":
                        this.ApplyLedgerMap();
                        break;
                        case "Remove Already Available Ledgers":
                        this.RemoveAlreadyAvailableLedgers();
                        break;
                }
            }
            catch (Exception ex)
            {
                string errMsg = "Exception while handling drop down item clicked event of the split generic actions button. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errMsg);
                ShowErrorMessage(errMsg);
            }
        }

        /// <summary>
        /// Deletes rows whose Name already exists as a Tally ledger, ignoring case, then reopens
        /// the sheet. Like Verify it saves the template and an input copy and builds fresh
        /// preprocessors, but it runs no header or cell checks.
        /// </summary>
        private void RemoveAlreadyAvailableLedgers()
        {
            try
            {
                this.removeAlreadyExistsLedgerCalled = true;
                SaveTemplateFile();
                var inputFolder = Path.Combine(AppDataFolder, "Input");
                var inputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                var inputFilePath = Path.Combine(inputFolder, inputFileName);
                SaveInputFile(inputFilePath);
                EntityMetadata.FilePath = inputFilePath;
                SetPreProcessors();
                ResultDataTable = PreProcessorLoader.CreateTableSchema();
                // ReadData fills ResultDataTable here, and its row count bounds the deletion loop
                // below.
                this.PreProcessorLoader.ReadData(ResultDataTable, string.Empty);
                // Names are compared case-insensitively. Intersect keeps only the sheet names that
                // already exist among the ledgers, each name once.
                List<string> inputNames = this.PreProcessorLoader.GetInputLedgers().First(l => "Name".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                ILedgerBL ledgerBL = new LedgerBL();
                // The ALL list is fetched here if it is missing.
                if (!ledgersMap.ContainsKey("ALL"))
                {
                    ledgersMap["ALL"] = ledgerBL.GetAllLedgers();
                }
                List<string> tallyAllLedgerNames = ledgersMap["ALL"].Select(l => l.Name.ToUpper()).ToList();
                var alreadyExistsLedgerNames = inputNames.Intersect(tallyAllLedgerNames).ToList();
                // Example: a table of 5 rows scans rows 3 to 7. nameColumnIndex is the one from
                // the latest header scan; this method does not rescan.
                for (int currentRow = actualDataStartRow; currentRow < actualDataStartRow + ResultDataTable.Rows.Count; currentRow++)
                {
                    // The cell's Value is compared, not its DisplayText.
                    var name = masterDataSpreadSheet.ActiveSheet.Range[currentRow, nameColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(name) && alreadyExistsLedgerNames.Contains(name.ToUpper()))
                    {
                        // DeleteRow shifts the rows below up by one, so currentRow is decremented
                        // to check the row that has moved into this position.
                        masterDataSpreadSheet.ActiveSheet.DeleteRow(currentRow);
                        currentRow--;
                    }
                }
                inputFolder = Path.Combine(AppDataFolder, "Input");
                // This copy is .xlsx, unlike the .csv copies saved for verification.
                inputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
                inputFilePath = Path.Combine(inputFolder, inputFileName);
                // The pruned workbook is saved to a new timestamped .xlsx and reopened, so
                // WorkbookLoaded runs again and rebinds the handlers to the new sheet.
                this.masterDataSpreadSheet.Workbook.SaveAs(inputFilePath);
                this.masterDataSpreadSheet.Open(inputFilePath);
                // The totals describe the rows before removal, so they are blanked until the next
                // Verify.
                this.lblTotalRecord.Text = "Total Records: ";
                this.lblTotalCredit.Text = "Total Credit: ";
                this.lblTotalDebit.Text = "Total Debit: ";
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting already available ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Shows the parent map form with the Tally parents that the current map does not know. The
        /// form is modeless, and its LedgerMapSaved event reloads parentLedgerMap here.
        /// </summary>
        private void OpenViewLedgerMapForm()
        {
            try
            {
                var currentParentsWithMissingTallyLedger = GetCurrentParentsWithMissingTallyLedger();
                var parentLedgerMapForm = new ParentLedgerMapForm(this.EntityMetadata, currentParentsWithMissingTallyLedger);
                parentLedgerMapForm.LedgerMapSaved += ParentLedgerMapForm_LedgerMapSaved;
                parentLedgerMapForm.Show();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while opening view ledger narration map form. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Replaces Tally parent cells using parentLedgerMap, keyed by each row's Zoho parent.
        /// </summary>
        private void ApplyLedgerMap()
        {
            try
            {
                var rowsCount = this.masterDataSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                // At least two used rows are needed, so the header row exists.
                if (rowsCount > 1)
                {
                    var columnsCount = this.masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < columnsCount; i++)
                    {
                        if ("Tally_Parent_Name".Equals(this.masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            tallyParentNameColumnIndex = i + 1;
                        }
                        else if ("Zoho_Parent_Name".Equals(this.masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            zohoParentNameColumnIndex = i + 1;
                        }
                    }
                    if (tallyParentNameColumnIndex != -1 && zohoParentNameColumnIndex != -1)
                    {
                        _logger.Info("Start reading parent ledger from the sheet.");
                        // Visits rows 3 through the used range row count, inclusive.
                        for (int currentRow = actualDataStartRow; currentRow <= rowsCount; currentRow++)
                        {
                            // Zoho parent names are trimmed and looked up with exact case in the
                            // saved parent map. Rows with no mapping or a blank mapping keep their
                            // Tally parent. A mapped row overwrites whatever Tally parent was
                            // there before.
                            var parentName = this.masterDataSpreadSheet.ActiveSheet.Range[currentRow, zohoParentNameColumnIndex].Value;
                            if (!string.IsNullOrWhiteSpace(parentName))
                            {
                                parentName = parentName.Trim();
                                if (parentLedgerMap.ContainsKey(parentName) && !string.IsNullOrWhiteSpace(parentLedgerMap[parentName]))
                                {
                                    this.masterDataSpreadSheet.ActiveSheet.Range[currentRow, tallyParentNameColumnIndex].Value = parentLedgerMap[parentName].ToString();
                                    this.masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRow, tallyParentNameColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while applying ledger map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Collects the distinct trimmed Tally parent names in the sheet that the parent map does
        /// not know, for the map form to list.
        /// </summary>
        private List<string> GetCurrentParentsWithMissingTallyLedger()
        {
            try
            {
                var currentParentsWithMissingTallyLedger = new List<string>();
                var columnsCount = this.masterDataSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                // Rows 3 through the used range row count are read.
                var rowsCount = this.masterDataSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                for (int i = 0; i < columnsCount; i++)
                {
                    if ("Tally_Parent_Name".Equals(this.masterDataSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        tallyParentNameColumnIndex = i + 1;
                    }
                }
                if (tallyParentNameColumnIndex != -1)
                {
                    _logger.Info("Start reading parent ledger from the sheet.");
                    for (int currentRow = actualDataStartRow; currentRow <= rowsCount; currentRow++)
                    {
                        var parentName = this.masterDataSpreadSheet.ActiveSheet.Range[currentRow, tallyParentNameColumnIndex].Value;
                        if (!string.IsNullOrWhiteSpace(parentName))
                        {
                            parentName = parentName.Trim();
                            // Lists each trimmed Tally parent that appears neither as a source nor
                            // as a destination in the parent map. Distinct removes repeats, but
                            // only repeats with the same case.
                            if (!HasMatchingTallyLedgerForParentLedger(parentName))
                            {
                                currentParentsWithMissingTallyLedger.Add(parentName);
                            }
                        }
                    }
                }
                currentParentsWithMissingTallyLedger = currentParentsWithMissingTallyLedger.Distinct().ToList();

                return currentParentsWithMissingTallyLedger;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting current parent with missing ledger name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private bool HasMatchingTallyLedgerForParentLedger(string parentLedgerName)
        {
            try
            {
                // A blank name counts as matched, so blank cells never appear in the missing list.
                if (string.IsNullOrWhiteSpace(parentLedgerName))
                {
                    return true;
                }
                parentLedgerName = parentLedgerName.Trim();
                // Case-insensitive match against both sides of the map. A name that is already a
                // destination counts as known, just like a source name.
                foreach (var key in this.parentLedgerMap.Keys)
                {
                    if (!string.IsNullOrWhiteSpace(key) && parentLedgerName.ToLower().Equals(key.ToLower()))
                    {
                        return true;
                    }
                }
                foreach (var value in this.parentLedgerMap.Values)
                {
                    if (!string.IsNullOrWhiteSpace(value) && parentLedgerName.ToLower().Equals(value.ToLower()))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while finding narration has matching ledger name or not. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reloads the map after the map form saves, so Apply Parent Map uses the new entries at
        /// once.
        /// </summary>
        private void ParentLedgerMapForm_LedgerMapSaved(object sender, EventArgs e)
        {
            try
            {
                this.PopulateParentLedgerMap();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while handling ParentLedgerMapForm_LedgerMapSaved event. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void PopulateParentLedgerMap()
        {
            try
            {
                // Rebuilt from scratch on every call, including after the map form saves. Entries
                // with a blank source or a blank destination are skipped. When a source name
                // repeats, the later destination wins.
                parentLedgerMap.Clear();
                // A new UIHelper instance reads the saved mappings, not the injected uiHelper.
                IList<ILedgerMappingEntity> ledgerMappingEntities = new JaldeTix.Helper.UIHelper().GetTallyLedgersMap();
                if (ledgerMappingEntities != null)
                {
                    _logger.Info($"ledgerMappingEntities Count: {ledgerMappingEntities.Count}");
                    foreach (var ledgerMappingEntity in ledgerMappingEntities)
                    {
                        if (!string.IsNullOrWhiteSpace(ledgerMappingEntity.SourceLedgerName) && !string.IsNullOrWhiteSpace(ledgerMappingEntity.DestinationLedgerName))
                        {
                            parentLedgerMap[ledgerMappingEntity.SourceLedgerName] = ledgerMappingEntity.DestinationLedgerName;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating ledger map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reports whether any Status cell in the rows covered by the last result table reads
        /// Failed.
        /// </summary>
        private bool HasAnyFailedRecords()
        {
            try
            {
                var hasAnyFailedRecords = false;
                // Scans as many sheet rows as ResultDataTable has rows, starting at row 3. It
                // returns true if any Status cell reads exactly "Failed".
                for (int currentRow = actualDataStartRow; currentRow < actualDataStartRow + ResultDataTable.Rows.Count; currentRow++)
                {
                    // With an empty ResultDataTable nothing is read and the result is false.
                    // statusColumnIndex is the one from the latest header scan.
                    var status = masterDataSpreadSheet.ActiveSheet.Range[currentRow, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(status) && "Failed".Equals(status))
                    {
                        hasAnyFailedRecords = true;
                    }
                }
                return hasAnyFailedRecords;
            }
            catch (Exception ex)
            {
                string errMsg = "Exception while checking has any failed records. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errMsg);
                throw;
            }
        }

        /// <summary>
        /// Keeps Failed rows and rows with no status, deletes the rest, and reopens the sheet.
        /// </summary>
        private void ReloadFailedEntries()
        {
            try
            {
                // Returns early with a message when no row is "Failed", so the sheet is not
                // rewritten and reopened for nothing.
                if (!HasAnyFailedRecords())
                {
                    ShowSuccessMessage("There are no Failed records in Sheet.");
                    return;
                }

                for (int currentRow = actualDataStartRow; currentRow < actualDataStartRow + ResultDataTable.Rows.Count; currentRow++)
                {
                    // Example: statuses Success, Failed and blank in rows 3 to 5 leave the Failed
                    // row as row 3 and the blank-status row as row 4.
                    var status = masterDataSpreadSheet.ActiveSheet.Range[currentRow, statusColumnIndex].Value;
                    // Rows with a non-blank status other than "Failed" are deleted. Rows with a
                    // blank status are kept along with the failed ones. The decrement rechecks the
                    // row that has shifted up.
                    if (!string.IsNullOrWhiteSpace(status) && !"Failed".Equals(status))
                    {
                        masterDataSpreadSheet.ActiveSheet.DeleteRow(currentRow);
                        currentRow--;
                    }
                }
                var inputFolder = Path.Combine(AppDataFolder, "Input");
                // The copy is .xlsx with a timestamped name under Input.
                var inputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
                var inputFilePath = Path.Combine(inputFolder, inputFileName);
                // Saved to a new timestamped .xlsx and reopened, so the grid shows only the
                // remaining rows.
                this.masterDataSpreadSheet.Workbook.SaveAs(inputFilePath);
                this.masterDataSpreadSheet.Open(inputFilePath);
            }
            catch (Exception ex)
            {
                string errMsg = "Exception while reloading failed entries. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errMsg);
                throw;
            }
        }

        private void toggleResetButton_ToggleStateChanged(object sender, ToggleStateChangedEventArgs e)
        {
            try
            {
                // Reopens the template chosen by the toggle, then reloads the ledger lists and
                // rewrites all five dropdown lists into that template file.
                this.masterDataSpreadSheet.Open(CsvTemplateFilePath);
                PopulateRequiredLedgers();
                this.SetParentNameDropDownValues();
                this.SetStateNameDropDownValues();
                this.SetGstRegisterationDropDownValues();
                this.SetIsGstApplicablesDropDownValues();
                this.SetInventoryAffectedDropDownValues();
                ResetSummary();
            }
            catch (Exception ex)
            {
                string errMsg = "Exception while resetting the master data spread sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errMsg);
                ShowErrorMessage(errMsg);
            }
        }

        /// <summary>
        /// Clears only the record count label.
        /// </summary>
        private void ResetSummary()
        {
            try
            {
                this.lblTotalRecord.Text = "Total Records: ";
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while resetting the summary. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
