/*
 * Drives a spreadsheet-based bulk ledger import. The form opens a workbook template whose header
 * row is row 2 and whose data starts at row 3, after writing drop-down lists into hidden sheets of
 * that file. Optional runtime checks on edit, paste and value-change events flag unknown parent
 * groups and names that already exist by adding cell comments. Verify and Upload both save the
 * grid to a timestamped input file, let the pre-processor loader build ResultDataTable, and run
 * sheet-level validation. Upload then turns each row into an XML request from an embedded
 * template, sends it through uiHelper and writes each row's status back into the Status columns,
 * while column positions are cached in -1-initialised index fields that many methods rescan.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Utility;
using Utility.Interface;

namespace JaldeTix
{
    public partial class MasterDataImportForm : Form
    {
        /// <summary>
        /// Static, so it is shared by every instance; the static ThreadException handler below also
        /// logs through it.
        /// </summary>
        private static readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// PreProcessorLoader
        /// </summary>
        private PreProcessorLoader.Interface.IPreProcessorLoader PreProcessorLoader;

        /// <summary>
        /// PreProcessorUploader
        /// </summary>
        private PreProcessorUploader.Interface.IPreProcessorUploader PreProcessorUploader;

        /// <summary>
        /// Master data validator
        /// </summary>
        private PreProcessorUploader.Validator.Interface.IValidator Validator;

        /// <summary>
        /// Shared metadata object. The constructor takes Company and the ledger dictionary from it,
        /// and PopulateResultDataTableAndValidateData writes the saved input file path back into it
        /// before the pre-processors are built.
        /// </summary>
        private BusinessEntity.Interface.IEntityMetadata EntityMetadata;
        /// <summary>
        /// Injected. Used for the existence checks on the company template and for creating its
        /// folder before the template is saved.
        /// </summary>
        private global::Utility.Interface.IFileUtility fileUtility;
        /// <summary>
        /// Created in the constructor rather than injected. Its HandleSpecialCharacterForRequest is
        /// applied to every value substituted into the XML request templates.
        /// </summary>
        private global::Utility.Interface.IStringUtility stringUtility;
        private global::Utility.Interface.INumberUtility numberUtility;
        /// <summary>
        /// Injected helper used for the company-match check, for sending each request and for
        /// exporting the result table to CSV.
        /// </summary>
        private JaldeTix.Helper.Interface.IUIHelper uiHelper;

        /// <summary>
        /// Lazily filled cache behind AppDataFolder; empty until the property is first read.
        /// </summary>
        private string _appDataFolder;
        /// <summary>
        /// Holds the last path returned by CsvTemplateFilePath. The property recomputes it on every
        /// read, so this field only ever holds the latest answer.
        /// </summary>
        private string _csvTemplatePath;
        /// <summary>
        /// Mirrors cbRunTimeChecks. It is false by default and Load unticks the box, so the edit,
        /// paste and value-change checks stay off until the user ticks it.
        /// </summary>
        private bool doRunTimeChecks;
        /// <summary>
        /// True while CopyPaste_Pasted runs; ActiveSheet_CellValueChanged returns early while it is
        /// set, so writes made by the paste checks are not checked a second time.
        /// </summary>
        private bool copyPasteEventTriggered;
        /// <summary>
        /// Re-entrancy guard for ActiveSheet_CellValueChanged, so cell writes made by its own
        /// checks do not start another round of checks.
        /// </summary>
        private bool cellValueChangedEventTriggered;

        /// <summary>
        /// Cached 1-based column numbers of the known headers; -1 means the header has not been
        /// found. Several methods rescan the header row and overwrite these, and most scans do not
        /// reset them first, so a value from an earlier scan stays when the header is no longer
        /// present.
        /// </summary>
        private int parentNameColumnIndex = -1;
        private int nameColumnIndex = -1;
        private int stateNameColumnIndex = -1;
        private int countryNameColumnIndex = -1;
        private int gstRegistrationTypeColumnIndex = -1;
        private int partyGstInColumnIndex = -1;
        private int isGstApplicableColumnIndex = -1;
        private int inventoryAffectedColumnIndex = -1;
        private int gstRateColumnIndex = -1;
        private int statusColumnIndex = -1;
        private int statusCommentsColumnIndex = -1;
        private int creditOpeningBalanceColumnIndex = -1;
        private int debitOpeningBalanceColumnIndex = -1;

        /// <summary>
        /// Ledger lists keyed by category. The constructor replaces this empty dictionary with
        /// EntityMetadata.Ledgers and PopulateRequiredLedgers adds any missing keys; in this form
        /// only AllGroupNames (valid parent groups) and ALL (existing ledger names) are read.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();

        /// <summary>
        /// Search cursor for ShowValidationErrorMessage: the cell from which the next click resumes
        /// looking for a commented cell. Both values are put back to 1 at the start of each
        /// verification.
        /// </summary>
        private int currentRowValidationIndex = 1;
        private int currentColumnValidationIndex = 1;

        /// <summary>
        /// Handed to the master-data pre-processor loader each time SetPreProcessors creates one.
        /// </summary>
        private Dictionary<string, List<string>> inputLedgers = new Dictionary<string, List<string>>();
        /// <summary>
        /// ValidationInputLedgers appends each parent name that is not a known group to this list.
        /// </summary>
        private List<string> invalidInputParentNames = new List<string>();

        /// <summary>
        /// Ledgers to pre-fill into the grid each time a workbook loads. Set by the second
        /// constructor and cleared by ReloadFailedEntries, so reloading failed rows does not write
        /// these ledgers over them.
        /// </summary>
        public List<Ledger> ImportLedgers = new List<Ledger>();

        /// <summary>
        /// ActionName, TotalRecordsCount and IsFullMessage feed the text that
        /// progressBar_ValueChanged shows on the progress bar.
        /// </summary>
        public string ActionName { get; set; }
        public int TotalRecordsCount { get; set; }
        public bool IsFullMessage { get; set; }
        /// <summary>
        /// Rows read from the saved input file by the pre-processor loader. Upload iterates it, and
        /// PopulateUploadStatusDetails writes its statuses back to sheet rows in the same order,
        /// starting at actualDataStartRow.
        /// </summary>
        private DataTable ResultDataTable = new DataTable();
        /// <summary>
        /// First data row (1-based). Row actualDataStartRow - 1, row 2, holds the column headers
        /// that the drop-down setters and the Range[2, column] checks read.
        /// </summary>
        private int actualDataStartRow = 3;

        /// <summary>
        /// Maps a source parent name to its replacement parent name, loaded by
        /// PopulateParentLedgerMap; lookups use the default case-sensitive string comparer.
        /// </summary>
        private Dictionary<string, string> parentLedgerMap = new Dictionary<string, string>();
        /// <summary>
        /// Company whose name and state are placed into every request.
        /// </summary>
        private CompanyMaster Company;

        /// <summary>
        /// Builds the form and binds it to the shared metadata. TransactionType is set to MASTER on
        /// the metadata; Upload accepts only rows whose TransactionType column reads MASTER,
        /// compared case-insensitively.
        /// </summary>
        public MasterDataImportForm(
            global::Utility.Interface.IFileUtility fileUtility,
            JaldeTix.Helper.Interface.IUIHelper uiHelper,
            BusinessEntity.Interface.IEntityMetadata entityMetadata)
        {
            InitializeComponent();
            this.fileUtility = fileUtility;
            this.stringUtility = new StringUtility();
            this.numberUtility = new NumberUtility();
            this.uiHelper = uiHelper;
            this.EntityMetadata = entityMetadata;
            // Captured once here, so requests use this object; the template path properties read
            // EntityMetadata.Company directly instead.
            this.Company = EntityMetadata.Company;
            this.EntityMetadata.TransactionType = "MASTER";
            // From here the field refers to whatever dictionary EntityMetadata.Ledgers returns, so
            // keys added by PopulateRequiredLedgers go into that dictionary.
            this.ledgersMap = EntityMetadata.Ledgers;
        }

        /// <summary>
        /// Variant that also pre-fills the grid: the given ledgers are written into rows from
        /// actualDataStartRow on when WorkbookLoaded fires.
        /// </summary>
        public MasterDataImportForm(
            global::Utility.Interface.IFileUtility fileUtility,
            JaldeTix.Helper.Interface.IUIHelper uiHelper,
            BusinessEntity.Interface.IEntityMetadata entityMetadata,
            List<Ledger> importLedgers)
            : this(fileUtility, uiHelper, entityMetadata)
        {
            ImportLedgers = importLedgers;
        }

        /// <summary>
        /// Roaming ApplicationData folder plus the application's own sub-folder, computed on first
        /// read and cached in _appDataFolder; Input, Output, Data and Template paths are built
        /// under it.
        /// </summary>
        private string AppDataFolder
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_appDataFolder))
                {
                    _appDataFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    _appDataFolder = System.IO.Path.Combine(_appDataFolder, "PririRaApp");
                    return _appDataFolder;
                }
                else
                {
                    return _appDataFolder;
                }
            }
        }

        /// <summary>
        /// Default template every company falls back to. The drop-down setters write their lists
        /// into this file whenever it is the path CsvTemplateFilePath returns.
        /// </summary>
        private string BaseCsvTemplateFilePath => System.IO.Path.Combine(AppDataFolder, "Data\\Spreadsheet\\MasterDataImportSheet.xlsx");

        /// <summary>
        /// Chooses which workbook to decorate and open. With the toggle Active (the designer
        /// default, labelled Recent Format) the per-company template is used when its path is
        /// non-empty and the file exists, else the base template; with the toggle Inactive the base
        /// template is always used. Both paths name an .xlsx workbook.
        /// </summary>
        private string CsvTemplateFilePath
        {
            get
            {
                if (toggleResetButton.ToggleState.Equals(Syncfusion.Windows.Forms.Tools.ToggleButtonState.Active))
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
        /// Folder of each company's template file under the <see cref="AppDataFolder"/>/Template/Tally/CompanyGUID directory.
        /// </summary>
        private string CompanyTemplateFolderPath
        {
            get
            {
                // Returns an empty string rather than throwing when the metadata or its company is
                // absent; the warning is only logged.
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

                return System.IO.Path.Combine(AppDataFolder, "Template", "Tally", EntityMetadata.Company.Guid.ToString());
            }
        }

        /// <summary>
        /// Full path of the company's saved workbook inside CompanyTemplateFolderPath. It is empty
        /// when metadata or company is null, which CsvTemplateFilePath treats as having no company
        /// template.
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

                return System.IO.Path.Combine(CompanyTemplateFolderPath, "MasterDataImportSheet.xlsx");
            }
        }

        /// <summary>
        /// Shows the given text only when showDetailException is true; otherwise a generic message
        /// is shown and the passed text, which callers often build from exception details, is not
        /// displayed. If the dialog itself fails, the error is logged and rethrown.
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
                    MessageBox.Show($"There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while showing error message dialog. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Registered on Application.ThreadException in Load, so unhandled exceptions on the UI
        /// thread end in this generic error dialog. It is static and touches no form state, and a
        /// failure while showing the dialog is only logged.
        /// </summary>
        private static void MasterDataImportFormExceptionHandlingMethod(object sender, ThreadExceptionEventArgs t)
        {
            try
            {
                MessageBox.Show($"There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exceotion while handling application level exception: {ExceptionUtility.GetExceptionDetail(ex)}");
            }
        }

        /// <summary>
        /// Empties every sheet after the first in the company template file, which holds the
        /// hidden dropdown lists. Clears the first sheet from row 3 down, keeping the header rows,
        /// then saves the file. Does nothing when the template file does not exist.
        /// </summary>
        private void ClearTemplateFile()
        {
            try
            {
                if (fileUtility.IsFileExists(CompanyTemplateFilePath))
                {
                    using (ExcelEngine excelEngine = new ExcelEngine())
                    {
                        excelEngine.Excel.DefaultVersion = ExcelVersion.Excel2016;
                        // Workbooks.Add with a path loads that file into the engine rather than
                        // creating a blank workbook.
                        excelEngine.Excel.Workbooks.Add(CompanyTemplateFilePath);
                        IWorkbook workbook = excelEngine.Excel.Workbooks[0];
                        IWorksheet worksheet = workbook.Worksheets[0];
                        for (int i = 1; i < workbook.Worksheets.Count; i++)
                        {
                            workbook.Worksheets[i].Clear();
                        }

                        int columnCount = worksheet.UsedRange.Columns.Count();
                        // The row bound comes from the grid currently on screen, not from the
                        // file, while the column bound comes from the file's used range.
                        int rowCount = masterDataSpreadSheet.ActiveGrid.RowCount;

                        // Example: with 12 used columns in the file and a 1001-row grid, rows 3 to
                        // 1001 of columns 1 to 12 are cleared, leaving the two header rows intact.
                        worksheet.Range[actualDataStartRow, 1, rowCount, columnCount].Clear();
                        workbook.SaveAs(CompanyTemplateFilePath);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Excpetion while clearing the template file. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Sets up the grid, then prepares the template file before opening it: clear the company
        /// template's old data rows, make sure the ledger lists exist, write each drop-down list
        /// into the file CsvTemplateFilePath chooses, load the parent map, and only then Open,
        /// which raises WorkbookLoaded. Because Open comes last, the grid shows the lists just
        /// saved. Any failure is logged and reported with the generic error dialog.
        /// </summary>
        private void MasterDataImportForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Routes UI-thread exceptions to the static handler above.
                Application.ThreadException += new ThreadExceptionEventHandler(MasterDataImportFormExceptionHandlingMethod);

                if (this.EntityMetadata != null && !string.IsNullOrWhiteSpace(this.EntityMetadata.CompanyName))
                {
                    this.Text = $"{this.EntityMetadata.CompanyName} - Create Bulk Ledgers - ODBC Port: {EntityMetadata.TallyServerPort}";
                }

                this.masterDataSpreadSheet.AllowFiltering = true;
                this.masterDataSpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
                this.masterDataSpreadSheet.ActiveSheet.UsedRange.AutofitRows();
                this.masterDataSpreadSheet.ActiveGrid.ShowComment = true;
                this.masterDataSpreadSheet.HistoryManager.Enabled = true;
                // Unticking raises CheckStateChanged, which sets doRunTimeChecks to false, so
                // runtime checks start off even though the designer ticks the box.
                this.cbRunTimeChecks.Checked = false;
                this.masterDataSpreadSheet.ActiveSheet.EnableSheetCalculations();
                // Runs before the drop-down setters and Open, so the company template they read
                // and open no longer holds data rows from a previous session.
                ClearTemplateFile();
                // Fills the AllGroupNames key that SetParentNameDropDownValues needs; without it
                // that setter returns without adding the parent list.
                PopulateRequiredLedgers();
                SetParentNameDropDownValues();
                SetStateNameDropDownValues();
                SetGstRegisterationDropDownValues();
                SetIsGstApplicablesDropDownValues();
                SetInventoryAffectedDropDownValues();
                // Loads the parent replacement map used by ApplyLedgerMap and by the list of
                // unmapped parents shown in the map editor.
                PopulateParentLedgerMap();
                this.masterDataSpreadSheet.Open(CsvTemplateFilePath);
            }
            catch (Exception ex)
            {
                var exceptionMessage = $"Exception while loading the Master Data Import form. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// Rescans the header row of the active sheet and records the 1-based column of each known
        /// header by exact, case-sensitive text match. Indexes are not reset first, so an absent
        /// header keeps any earlier value. The runtime checks call it first so
        /// PopulateCountryNameForState and RoundingCellValue see current positions.
        /// </summary>
        private void SetColumnIndexes()
        {
            try
            {
                int rowCount = masterDataSpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    // Rows[1] is the second entry of the used range's zero-based row array and is
                    // read as the header row; i is zero-based, so i + 1 gives the 1-based column
                    // number that Range expects when the used range starts at column A.
                    int columnCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < columnCount; i++)
                    {
                        if ("Parent".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            parentNameColumnIndex = i + 1;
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
                _logger.Error($"Exception while getting column indexes. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Writes the sorted parent group names into a hidden ALL_GROUP_NAMES sheet of the template
        /// file, attaches a list validation pointing at it to the Parent column for rows
        /// actualDataStartRow to the grid's row count, and saves the file. The validation uses
        /// Warning style with the error box off, so a name outside the list can still be typed;
        /// unknown parents are flagged by the runtime checks and verification instead. Returns at
        /// once when ledgersMap has no AllGroupNames entry.
        /// </summary>
        private void SetParentNameDropDownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("AllGroupNames"))
                {
                    return;
                }
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    excelEngine.Excel.DefaultVersion = ExcelVersion.Excel2016;
                    excelEngine.Excel.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = excelEngine.Excel.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    int startRowIndex = actualDataStartRow;
                    // The row bound is the grid currently on screen, not the file being edited;
                    // rows beyond it get no drop-down.
                    int endRowIndex = masterDataSpreadSheet.ActiveGrid.RowCount;
                    if (endRowIndex > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        // Scans 1-based columns of header row 2, ignoring case, and stops at the
                        // first match. If nothing matches, parentNameColumnIndex keeps whatever
                        // value it held before.
                        for (int i = 1; i < columnCount; i++)
                        {
                            if ("Parent".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, i].Value.ToUpper()))
                            {
                                parentNameColumnIndex = i;
                                break;
                            }
                        }
                    }

                    IDataValidation listValidation = worksheet.Range[startRowIndex, parentNameColumnIndex, endRowIndex, parentNameColumnIndex].DataValidation;
                    // Sorted with the default culture-aware string comparison, so the drop-down is
                    // alphabetical.
                    List<string> allLedgerNames = ledgersMap["AllGroupNames"].Select(l => l.Name).ToList();
                    allLedgerNames.Sort();
                    // The hidden sheet is created once and reused; clearing it each time means
                    // names no longer in the ledger list do not remain in the drop-down.
                    if (workbook.Worksheets.Where(w => "ALL_GROUP_NAMES".Equals(w.Name)).Count() == 0)
                    {
                        workbook.Worksheets.Create("ALL_GROUP_NAMES");
                    }

                    var codeWorksheet = workbook.Worksheets["ALL_GROUP_NAMES"];
                    codeWorksheet.Clear();
                    codeWorksheet.Visibility = WorksheetVisibility.Hidden;
                    if (allLedgerNames.Count > 0)
                    {
                        // The range starts at A1, so for 40 names ++rowIndex writes them into rows
                        // 1 to 40 of column A.
                        IRange range = codeWorksheet.Range[1, 1, allLedgerNames.Count, 1];
                        int rowIndex = 0;
                        foreach (var ledgerName in allLedgerNames)
                        {
                            range[++rowIndex, 1].Value = ledgerName;
                        }

                        listValidation.AllowType = ExcelDataType.User;
                        // UsedRange of the hidden sheet is exactly the names just written, so the
                        // list source grows and shrinks with the ledger data.
                        listValidation.DataRange = codeWorksheet.UsedRange;
                        listValidation.ShowErrorBox = false;
                        listValidation.IsPromptBoxVisible = true;
                        listValidation.ShowPromptBox = true;
                        listValidation.ErrorStyle = ExcelErrorStyle.Warning;
                    }

                    // Saves over the file it opened, so the list is in place when
                    // masterDataSpreadSheet.Open later reads that file.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting parent dropdown values. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Same steps as SetParentNameDropDownValues for the State column, with the sorted list
        /// from StringUtility.GetStates in a hidden ALL_STATES sheet. It does not depend on
        /// ledgersMap, so it always opens and saves the template file.
        /// </summary>
        private void SetStateNameDropDownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    excelEngine.Excel.DefaultVersion = ExcelVersion.Excel2016;
                    excelEngine.Excel.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = excelEngine.Excel.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    int startRowIndex = actualDataStartRow;
                    int endRowIndex = masterDataSpreadSheet.ActiveGrid.RowCount;
                    if (endRowIndex > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        for (int i = 1; i < columnCount; i++)
                        {
                            if ("State".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, i].Value.ToUpper()))
                            {
                                stateNameColumnIndex = i;
                                break;
                            }
                        }
                    }

                    IDataValidation listValidation = worksheet.Range[startRowIndex, stateNameColumnIndex, endRowIndex, stateNameColumnIndex].DataValidation;
                    List<string> allStates = new StringUtility().GetStates();
                    allStates.Sort();
                    if (workbook.Worksheets.Where(w => "ALL_STATES".Equals(w.Name)).Count() == 0)
                    {
                        workbook.Worksheets.Create("ALL_STATES");
                    }

                    var codeWorksheet = workbook.Worksheets["ALL_STATES"];
                    codeWorksheet.Clear();
                    codeWorksheet.Visibility = WorksheetVisibility.Hidden;
                    // An empty list leaves the hidden sheet blank and the column without a list
                    // validation, but the file is still saved.
                    if (allStates.Count > 0)
                    {
                        IRange range = codeWorksheet.Range[1, 1, allStates.Count, 1];
                        int rowIndex = 0;
                        foreach (var state in allStates)
                        {
                            range[++rowIndex, 1].Value = state;
                        }

                        listValidation.AllowType = ExcelDataType.User;
                        listValidation.DataRange = codeWorksheet.UsedRange;
                        listValidation.ShowErrorBox = false;
                        listValidation.IsPromptBoxVisible = true;
                        listValidation.ShowPromptBox = true;
                        listValidation.ErrorStyle = ExcelErrorStyle.Warning;
                    }

                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting state dropdown values. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Same pattern for the GST_Registration_Type column, with the sorted registration types
        /// from StringUtility in a hidden GST_REGISTRATION_TYPES sheet; the header match ignores
        /// case, as in the other setters.
        /// </summary>
        private void SetGstRegisterationDropDownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    excelEngine.Excel.DefaultVersion = ExcelVersion.Excel2016;
                    excelEngine.Excel.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = excelEngine.Excel.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    int startRowIndex = actualDataStartRow;
                    int endRowIndex = masterDataSpreadSheet.ActiveGrid.RowCount;
                    if (endRowIndex > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        for (int i = 1; i < columnCount; i++)
                        {
                            if ("GST_Registration_Type".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, i].Value.ToUpper()))
                            {
                                gstRegistrationTypeColumnIndex = i;
                                break;
                            }
                        }
                    }

                    IDataValidation listValidation = worksheet.Range[startRowIndex, gstRegistrationTypeColumnIndex, endRowIndex, gstRegistrationTypeColumnIndex].DataValidation;
                    List<string> allGstRegisterationTypes = new StringUtility().GetGstRegiserationTypes();
                    allGstRegisterationTypes.Sort();
                    if (workbook.Worksheets.Where(w => "GST_REGISTRATION_TYPES".Equals(w.Name)).Count() == 0)
                    {
                        workbook.Worksheets.Create("GST_REGISTRATION_TYPES");
                    }

                    var codeWorksheet = workbook.Worksheets["GST_REGISTRATION_TYPES"];
                    codeWorksheet.Clear();
                    codeWorksheet.Visibility = WorksheetVisibility.Hidden;
                    // As in the other setters, no validation is attached when the list is empty,
                    // and the cleared hidden sheet is saved regardless.
                    if (allGstRegisterationTypes.Count > 0)
                    {
                        IRange range = codeWorksheet.Range[1, 1, allGstRegisterationTypes.Count, 1];
                        int rowIndex = 0;
                        foreach (var registrationType in allGstRegisterationTypes)
                        {
                            range[++rowIndex, 1].Value = registrationType;
                        }

                        listValidation.AllowType = ExcelDataType.User;
                        listValidation.DataRange = codeWorksheet.UsedRange;
                        listValidation.ShowErrorBox = false;
                        listValidation.IsPromptBoxVisible = true;
                        listValidation.ShowPromptBox = true;
                        listValidation.ErrorStyle = ExcelErrorStyle.Warning;
                    }

                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting gst registeration types dropdown values. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Same pattern for the IsGstApplicable column, listing StringUtility's applicable types in
        /// a hidden GST_APPLICABLE_TYPES sheet. With the error box off the list only prompts, so
        /// whatever text the cell holds reaches the purchase/sales request unchanged.
        /// </summary>
        private void SetIsGstApplicablesDropDownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    excelEngine.Excel.DefaultVersion = ExcelVersion.Excel2016;
                    excelEngine.Excel.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = excelEngine.Excel.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    int startRowIndex = actualDataStartRow;
                    int endRowIndex = masterDataSpreadSheet.ActiveGrid.RowCount;
                    if (endRowIndex > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        for (int i = 1; i < columnCount; i++)
                        {
                            if ("IsGstApplicable".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, i].Value.ToUpper()))
                            {
                                isGstApplicableColumnIndex = i;
                                break;
                            }
                        }
                    }

                    IDataValidation listValidation = worksheet.Range[startRowIndex, isGstApplicableColumnIndex, endRowIndex, isGstApplicableColumnIndex].DataValidation;
                    List<string> gstApplicableTypes = new StringUtility().GetGstApplicableTypes();
                    gstApplicableTypes.Sort();
                    if (workbook.Worksheets.Where(w => "GST_APPLICABLE_TYPES".Equals(w.Name)).Count() == 0)
                    {
                        workbook.Worksheets.Create("GST_APPLICABLE_TYPES");
                    }

                    var codeWorksheet = workbook.Worksheets["GST_APPLICABLE_TYPES"];
                    codeWorksheet.Clear();
                    codeWorksheet.Visibility = WorksheetVisibility.Hidden;
                    if (gstApplicableTypes.Count > 0)
                    {
                        IRange range = codeWorksheet.Range[1, 1, gstApplicableTypes.Count, 1];
                        int rowIndex = 0;
                        foreach (var applicableType in gstApplicableTypes)
                        {
                            range[++rowIndex, 1].Value = applicableType;
                        }

                        listValidation.AllowType = ExcelDataType.User;
                        listValidation.DataRange = codeWorksheet.UsedRange;
                        listValidation.ShowErrorBox = false;
                        listValidation.IsPromptBoxVisible = true;
                        listValidation.ShowPromptBox = true;
                        listValidation.ErrorStyle = ExcelErrorStyle.Warning;
                    }

                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting gst applicable types dropdown values. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Same pattern for the InventoryAffected column with a hidden INVENTORY_AFFECTED sheet;
        /// the chosen text is later placed into the purchase/sales request template as it stands.
        /// </summary>
        private void SetInventoryAffectedDropDownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    excelEngine.Excel.DefaultVersion = ExcelVersion.Excel2016;
                    excelEngine.Excel.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = excelEngine.Excel.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    int startRowIndex = actualDataStartRow;
                    int endRowIndex = masterDataSpreadSheet.ActiveGrid.RowCount;
                    if (endRowIndex > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        for (int i = 1; i < columnCount; i++)
                        {
                            if ("InventoryAffected".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, i].Value.ToUpper()))
                            {
                                inventoryAffectedColumnIndex = i;
                                break;
                            }
                        }
                    }

                    IDataValidation listValidation = worksheet.Range[startRowIndex, inventoryAffectedColumnIndex, endRowIndex, inventoryAffectedColumnIndex].DataValidation;
                    List<string> inventoryAffected = new StringUtility().GetInventoryAffected();
                    inventoryAffected.Sort();
                    if (workbook.Worksheets.Where(w => "INVENTORY_AFFECTED".Equals(w.Name)).Count() == 0)
                    {
                        workbook.Worksheets.Create("INVENTORY_AFFECTED");
                    }

                    var codeWorksheet = workbook.Worksheets["INVENTORY_AFFECTED"];
                    codeWorksheet.Clear();
                    codeWorksheet.Visibility = WorksheetVisibility.Hidden;
                    if (inventoryAffected.Count > 0)
                    {
                        IRange range = codeWorksheet.Range[1, 1, inventoryAffected.Count, 1];
                        int rowIndex = 0;
                        foreach (var affectedValue in inventoryAffected)
                        {
                            range[++rowIndex, 1].Value = affectedValue;
                        }

                        listValidation.AllowType = ExcelDataType.User;
                        listValidation.DataRange = codeWorksheet.UsedRange;
                        listValidation.ShowErrorBox = false;
                        listValidation.IsPromptBoxVisible = true;
                        listValidation.ShowPromptBox = true;
                        listValidation.ErrorStyle = ExcelErrorStyle.Warning;
                    }

                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting inventory affected dropdown values. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Loads each ledger category from a new LedgerBL only when its key is absent, so repeated
        /// calls, such as the one on each toggle change, do not query again and keep any list the
        /// metadata already held. An exception from any query is logged and rethrown, which in Load
        /// stops the remaining setup before the workbook is opened.
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                BusinessLayer.ILedgerBL ledgerBL = new BusinessLayer.LedgerBL();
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
                    ledgersMap["AllGroupNames"] = ledgerBL.GetAllGroupNames();
                }

                if (!ledgersMap.ContainsKey("ALL"))
                {
                    ledgersMap["ALL"] = ledgerBL.GetAllLedgers();
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating party names. Exception {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Reapplies the numeric validations when the grid has rows; called on each workbook load
        /// and after rows are appended while scrolling, so new rows get them too.
        /// </summary>
        private void SetDataTypeOnSheet()
        {
            try
            {
                int rowCount = masterDataSpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    SetLedgersColumnDataType();
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting data type on sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Finds the GstRate, Credit and Debit headers, then gives each grid row from
        /// actualDataStartRow to the last row a Stop-style validation that rejects anything but a
        /// decimal of at least zero, so negative or text entries are refused while typing. If any
        /// of the three headers is not found it names that column in a dialog and leaves the sheet
        /// unchanged.
        /// </summary>
        private void SetLedgersColumnDataType()
        {
            try
            {
                int rowCount = masterDataSpreadSheet.ActiveGrid.RowCount;
                // An empty used range means there is no header row to scan.
                if (masterDataSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int columnCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int i = 0; i < columnCount; i++)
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
                else if (creditOpeningBalanceColumnIndex == -1)
                {
                    ShowErrorMessage("Opening Balance Credit column does not exists.", true);
                    return;
                }
                else if (debitOpeningBalanceColumnIndex == -1)
                {
                    ShowErrorMessage("Opening Balance Debit column does not exists.", true);
                    return;
                }

                // rowCount + 1 makes the last grid row inclusive; for a 1001-row grid, rows 3 to
                // 1001 get the validation.
                for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                {
                    // Each row gets its own validation in all three columns; rows added later by
                    // scrolling are covered by the call from VScrollBar_ValueChanged.
                    var gstRateCell = masterDataSpreadSheet.ActiveSheet.Range[rowIndex, gstRateColumnIndex].DataValidation;
                    gstRateCell.AllowType = ExcelDataType.Decimal;
                    gstRateCell.ErrorBoxText = "Only Decimal Values are allowed.";
                    gstRateCell.ErrorBoxTitle = "Error";
                    gstRateCell.ErrorStyle = ExcelErrorStyle.Stop;
                    gstRateCell.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    decimal zeroGreaterValue = decimal.Zero;
                    // decimal.Zero.ToString() yields 0, the lower bound for GreaterOrEqual.
                    gstRateCell.FirstFormula = zeroGreaterValue.ToString();
                    gstRateCell.ShowPromptBox = true;

                    var creditCell = masterDataSpreadSheet.ActiveSheet.Range[rowIndex, creditOpeningBalanceColumnIndex].DataValidation;
                    creditCell.AllowType = ExcelDataType.Decimal;
                    creditCell.ErrorBoxText = "Only Decimal Values are allowed.";
                    creditCell.ErrorBoxTitle = "Error";
                    creditCell.ErrorStyle = ExcelErrorStyle.Stop;
                    creditCell.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    zeroGreaterValue = decimal.Zero;
                    creditCell.FirstFormula = zeroGreaterValue.ToString();
                    creditCell.ShowPromptBox = true;

                    var debitCell = masterDataSpreadSheet.ActiveSheet.Range[rowIndex, debitOpeningBalanceColumnIndex].DataValidation;
                    debitCell.AllowType = ExcelDataType.Decimal;
                    debitCell.ErrorBoxText = "Only Decimal Values are allowed.";
                    debitCell.ErrorBoxTitle = "Error";
                    debitCell.ErrorStyle = ExcelErrorStyle.Stop;
                    debitCell.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    zeroGreaterValue = decimal.Zero;
                    debitCell.FirstFormula = zeroGreaterValue.ToString();
                    debitCell.ShowPromptBox = true;
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting ledger columns data type. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Runs after every Open: from Load, from the format toggle and from reloading failed
        /// entries. It makes the first sheet active, restores Status cell colours for rows that did
        /// not fail, adds numeric validations, attaches the cell and grid event handlers, formats
        /// GstRate, and finally writes ImportLedgers into the grid when any are present. Failures
        /// are logged and shown with the generic dialog.
        /// </summary>
        private void masterDataSpreadSheet_WorkbookLoaded(object sender, WorkbookLoadedEventArgs args)
        {
            try
            {
                if (masterDataSpreadSheet.Workbook != null && masterDataSpreadSheet.Workbook.Worksheets != null)
                {
                    if (masterDataSpreadSheet.Workbook.Worksheets.Count > 0)
                    {
                        masterDataSpreadSheet.ActiveSheet = masterDataSpreadSheet.Workbook.Worksheets[0];
                    }
                }

                ResetStatusColumnBackColor();
                SetDataTypeOnSheet();
                // Attached after the active sheet is set above, so the handlers bind to the loaded
                // workbook's sheet and grid.
                SetCellEvents();
                SetNumberFormat();
                // Pre-fill only happens when ledgers were supplied; with runtime checks off, the
                // state Load leaves them in, the cell writes it makes trigger no per-cell checks.
                if (ImportLedgers != null && ImportLedgers.Any())
                {
                    _logger.Info("Start importing the ledgers.");
                    PopulateLedgerInformationFromImportedData();
                }
            }
            catch (Exception ex)
            {
                var message = $"Excetpion while handling workbook loaded event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Writes each ImportLedgers entry into one grid row from actualDataStartRow on, filling
        /// Name, Parent, registration type, GSTIN and one opening-balance column. The six column
        /// indexes are reset to -1 and rescanned, and nothing is written unless all six headers are
        /// found. Null strings become empty cells, and each written cell is invalidated so the grid
        /// repaints it.
        /// </summary>
        private void PopulateLedgerInformationFromImportedData()
        {
            try
            {
                if (masterDataSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                nameColumnIndex = -1;
                parentNameColumnIndex = -1;
                creditOpeningBalanceColumnIndex = -1;
                debitOpeningBalanceColumnIndex = -1;
                gstRegistrationTypeColumnIndex = -1;
                partyGstInColumnIndex = -1;
                int columnCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int rowCount = masterDataSpreadSheet.ActiveGrid.RowCount;
                for (int i = 0; i < columnCount; i++)
                {
                    if ("Name".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        nameColumnIndex = i + 1;
                    }
                    else if ("Parent".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        parentNameColumnIndex = i + 1;
                    }
                    else if ("Credit".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        creditOpeningBalanceColumnIndex = i + 1;
                    }
                    else if ("Debit".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        debitOpeningBalanceColumnIndex = i + 1;
                    }
                    else if ("GST_Registration_Type".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        gstRegistrationTypeColumnIndex = i + 1;
                    }
                    else if ("PartyGSTIN".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        partyGstInColumnIndex = i + 1;
                    }
                }

                if (nameColumnIndex != -1 &&
                    parentNameColumnIndex != -1 &&
                    creditOpeningBalanceColumnIndex != -1 &&
                    debitOpeningBalanceColumnIndex != -1 &&
                    gstRegistrationTypeColumnIndex != -1 &&
                    partyGstInColumnIndex != -1)
                {
                    int rowIndex = actualDataStartRow;
                    // rowIndex advances once per ledger, so ledger n lands in row
                    // actualDataStartRow + n, over whatever that row held.
                    foreach (var l in ImportLedgers)
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[rowIndex, nameColumnIndex].Value = l.Name ?? string.Empty;
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, nameColumnIndex);

                        masterDataSpreadSheet.ActiveSheet.Range[rowIndex, parentNameColumnIndex].Value = l.Parent ?? string.Empty;
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, parentNameColumnIndex);

                        masterDataSpreadSheet.ActiveSheet.Range[rowIndex, gstRegistrationTypeColumnIndex].Value = l.GSTRegisterationType ?? string.Empty;
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, gstRegistrationTypeColumnIndex);

                        masterDataSpreadSheet.ActiveSheet.Range[rowIndex, partyGstInColumnIndex].Value = l.PartyGSTIN ?? string.Empty;
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, partyGstInColumnIndex);

                        // The balance's sign picks the column: zero clears both; a negative
                        // balance goes into Credit as its absolute value, so -1500 becomes Credit
                        // 1500; a positive one, say 800, goes into Debit as 800. Only the chosen
                        // column is written, so the other keeps whatever the row held.
                        if (l.ClosingBalance == decimal.Zero)
                        {
                            masterDataSpreadSheet.ActiveSheet.Range[rowIndex, creditOpeningBalanceColumnIndex].Value = string.Empty;
                            masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, creditOpeningBalanceColumnIndex);

                            masterDataSpreadSheet.ActiveSheet.Range[rowIndex, debitOpeningBalanceColumnIndex].Value = string.Empty;
                            masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, debitOpeningBalanceColumnIndex);
                        }
                        else if (l.ClosingBalance < decimal.Zero)
                        {
                            masterDataSpreadSheet.ActiveSheet.Range[rowIndex, creditOpeningBalanceColumnIndex].Value = (decimal.MinusOne * l.ClosingBalance).ToString() ?? string.Empty;
                            masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, creditOpeningBalanceColumnIndex);
                        }
                        else
                        {
                            masterDataSpreadSheet.ActiveSheet.Range[rowIndex, debitOpeningBalanceColumnIndex].Value = l.ClosingBalance.ToString() ?? string.Empty;
                            masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, debitOpeningBalanceColumnIndex);
                        }

                        rowIndex++;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating ledger information from imported data. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Finds the GstRate header and applies the two-decimal format 0.00 to that column for rows
        /// actualDataStartRow to RowCount - 1. If the header is absent now, the loop still runs
        /// when an earlier scan left a column number in gstRateColumnIndex.
        /// </summary>
        private void SetNumberFormat()
        {
            try
            {
                int rowCount = masterDataSpreadSheet.ActiveGrid.RowCount;
                int columnCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int i = 0; i < columnCount; i++)
                {
                    if ("GstRate".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        gstRateColumnIndex = i + 1;
                        break;
                    }
                }

                if (gstRateColumnIndex != -1)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount; rowIndex++)
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[rowIndex, gstRateColumnIndex].NumberFormat = "0.00";
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting number format. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Text check for at most two digits after the first '.', with blank text and text without
        /// a '.' counted as valid. Example: "12.5" gives 4 - 2 - 1 = 1 digit and is valid; "3.141"
        /// gives 5 - 1 - 1 = 3 and is invalid, which makes RoundingCellValue round it.
        /// </summary>
        private bool HasValidDecimal(string s)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(s))
                {
                    return true;
                }

                if (s.IndexOf(".") == -1)
                {
                    return true;
                }

                int afterDecimalPointCount = s.Length - s.IndexOf(".") - 1;
                if (afterDecimalPointCount <= 2)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while checking is Decimal has valid decimal points. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Rounds a GstRate, Credit or Debit cell to decimalPoints places, half away from zero,
        /// when its text has more than two decimals, and writes the rounded number back. Both the
        /// raw Value and the DisplayText are checked. Example: "12.345" becomes 12.35 and "12.344"
        /// becomes 12.34. Nothing happens unless all three column indexes are known. The result is
        /// the last parsed number, or zero when nothing parsed; the event handlers discard it.
        /// </summary>
        private decimal RoundingCellValue(int rowIndex, int columnIndex, int decimalPoints = 2)
        {
            try
            {
                decimal finalVal = default;
                if (gstRateColumnIndex != -1 && creditOpeningBalanceColumnIndex != -1 && debitOpeningBalanceColumnIndex != -1)
                {
                    if (columnIndex == gstRateColumnIndex || columnIndex == creditOpeningBalanceColumnIndex || columnIndex == debitOpeningBalanceColumnIndex)
                    {
                        var oldValue = masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value;
                        if (decimal.TryParse(oldValue, out finalVal))
                        {
                            if (!HasValidDecimal(oldValue))
                            {
                                finalVal = Math.Round(finalVal, decimalPoints, MidpointRounding.AwayFromZero);
                                masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = finalVal.ToString();
                                masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                            }
                        }

                        // Read after any write above, so a value already rounded passes
                        // HasValidDecimal here and is left alone.
                        var oldDisplayText = masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                        if (decimal.TryParse(oldDisplayText, out finalVal))
                        {
                            if (!HasValidDecimal(oldDisplayText))
                            {
                                finalVal = Math.Round(finalVal, decimalPoints, MidpointRounding.AwayFromZero);
                                masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = finalVal.ToString();
                                masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                            }
                        }
                    }
                }

                return finalVal;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while rounding cell vlaue. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Parses the cell's Value and falls back to its DisplayText; when neither parses, TryParse
        /// leaves val at zero, so a blank or text cell reads as 0.
        /// </summary>
        private decimal GetDecimalCellValue(int rowIndex, int columnIndex)
        {
            try
            {
                decimal val;
                if (decimal.TryParse(masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value, out val))
                {
                    return val;
                }

                decimal.TryParse(masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText, out val);
                return val;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting decimal cell vlaue. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Wires the events behind the runtime checks, the insert and delete row shortcuts,
        /// automatic row growth on scroll and header copying for inserted columns. Called from
        /// WorkbookLoaded, so it binds to whichever sheet and grid are active after each load.
        /// </summary>
        private void SetCellEvents()
        {
            try
            {
                masterDataSpreadSheet.ActiveGrid.CurrentCellBeginEdit += new Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellBeginEditEventHandler(ActiveGrid_CurrentCellBeginEdit);
                masterDataSpreadSheet.ActiveGrid.CurrentCellEndEdit += new Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellEndEditEventHandler(ActiveGrid_CurrentCellEndEdit);
                masterDataSpreadSheet.ActiveSheet.CellValueChanged += new Syncfusion.XlsIO.Implementation.RangeImpl.CellValueChangedEventHandler(ActiveSheet_CellValueChanged);
                masterDataSpreadSheet.CopyPaste.Pasted += new SpreadsheetPastedEventHandler(CopyPaste_Pasted);
                masterDataSpreadSheet.ActiveGrid.PreviewKeyDown += new PreviewKeyDownEventHandler(ActiveGrid_PreviewKeyDown);
                this.masterDataSpreadSheet.ActiveGrid.VScrollBar.ValueChanged += new EventHandler(this.VScrollBar_ValueChanged);
                masterDataSpreadSheet.ActiveGrid.Model.ColumnsInserted += Model_ColumnsInserted;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting read only columns in sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Blocks editing in any cell whose column header in row 2 is Status or StatusComments, at
        /// any row. Those cells are written only by code, mainly PopulateUploadStatusDetails after
        /// an upload.
        /// </summary>
        private void ActiveGrid_CurrentCellBeginEdit(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellBeginEditEventArgs e)
        {
            try
            {
                if ("Status".Equals(masterDataSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value) ||
                    "StatusComments".Equals(masterDataSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value))
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                var message = $"Exception while cell begin edit. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// After a column is inserted, walks left from the insert position, starting at the
        /// inserted column itself, to the first column whose row-1 cell is not blank, and copies
        /// that text into row 1 of the inserted column. Example: inserting at column 6 with row 1
        /// blank in columns 6 and 5 and text in column 4 copies column 4's row-1 text into column
        /// 6. If every cell to the left is blank, nothing is written.
        /// </summary>
        private void Model_ColumnsInserted(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.GridRangeInsertedEventArgs e)
        {
            try
            {
                for (int i = e.InsertAt; i > 0; i--)
                {
                    if (!string.IsNullOrWhiteSpace(masterDataSpreadSheet.ActiveSheet.Range[1, i].Value))
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[1, e.InsertAt].Value = masterDataSpreadSheet.ActiveSheet.Range[1, i].Value;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                var message = $"Exception while handling inserted columns event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Grows the sheet while the user scrolls: once the next scroll line is within 20 rows of
        /// the grid's row count, 500 rows are inserted at the current end of both the worksheet and
        /// the grid model, then validations and the number format are reapplied so the new rows get
        /// them. Example: with 1001 rows, reaching next line index 981 takes the sheet to 1501
        /// rows.
        /// </summary>
        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                int rowsToBeAdded = Convert.ToInt32("500");
                int bufferRows = Convert.ToInt32("20");
                this.masterDataSpreadSheet.ActiveGrid.ScrollRows.GetScrollLineIndex(out int index, out double pixel);
                if (this.masterDataSpreadSheet.ActiveGrid.ScrollRows.GetNextScrollLineIndex(index) >= this.masterDataSpreadSheet.ActiveGrid.RowCount - bufferRows)
                {
                    this.masterDataSpreadSheet.ActiveSheet.InsertRow(this.masterDataSpreadSheet.ActiveGrid.RowCount, rowsToBeAdded);
                    this.masterDataSpreadSheet.ActiveGrid.Model.InsertRows(this.masterDataSpreadSheet.ActiveGrid.RowCount, rowsToBeAdded);
                    SetDataTypeOnSheet();
                    SetNumberFormat();
                    this.masterDataSpreadSheet.Invalidate();
                }
            }
            catch (Exception ex)
            {
                var message = $"Exception while handling vsscroll bar value changed event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Grid shortcuts: Ctrl+Shift+Plus (main row or keypad) inserts one row at the current row,
        /// Ctrl+Shift+Minus deletes the current row, and Alt+D copies the value of the cell above
        /// into the current cell when the current row is below row 1. Insert and delete change the
        /// worksheet and the grid model with the same arguments so both keep the same rows.
        /// </summary>
        private void ActiveGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                if (e.KeyData == (Keys.Oemplus | Keys.Shift | Keys.Control) ||
                    e.KeyData == (Keys.Add | Keys.Shift | Keys.Control))
                {
                    this.masterDataSpreadSheet.ActiveSheet.InsertRow(this.masterDataSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    this.masterDataSpreadSheet.ActiveGrid.Model.InsertRows(this.masterDataSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }

                if (e.KeyData == (Keys.OemMinus | Keys.Shift | Keys.Control) ||
                    e.KeyData == (Keys.Subtract | Keys.Shift | Keys.Control))
                {
                    this.masterDataSpreadSheet.ActiveSheet.DeleteRow(this.masterDataSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    this.masterDataSpreadSheet.ActiveGrid.Model.RemoveRows(this.masterDataSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }

                if (e.KeyData == (Keys.D | Keys.Alt))
                {
                    int rowIndex = this.masterDataSpreadSheet.ActiveGrid.CurrentCell.RowIndex;
                    int columnIndex = this.masterDataSpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;
                    if (rowIndex > 1)
                    {
                        string oldCellValue = masterDataSpreadSheet.ActiveSheet.Range[rowIndex - 1, columnIndex].Value;
                        masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = oldCellValue;
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                var message = $"Exception while handling preview key down event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Per-cell runtime check raised when a sheet value changes. It returns early when checks
        /// are off, during a paste, while its own writes are in progress, above the data rows, or
        /// when the value did not change. Otherwise it shows a one-step progress message, refreshes
        /// column positions, runs the parent, name, state-to-country and rounding checks on that
        /// cell, and recounts records.
        /// </summary>
        private void ActiveSheet_CellValueChanged(object sender, Syncfusion.XlsIO.Implementation.CellValueChangedEventArgs e)
        {
            try
            {
                if (!doRunTimeChecks)
                {
                    return;
                }

                if (copyPasteEventTriggered || cellValueChangedEventTriggered)
                {
                    return;
                }

                if (e.Range.Row < actualDataStartRow)
                {
                    return;
                }

                // object.Equals compares the old and new values, so re-entering the same value
                // does nothing.
                if (object.Equals(e.OldValue, e.NewValue))
                {
                    return;
                }

                // Set before any cell is written below, so those writes return at the check above.
                // It is cleared at the end of this block, or in the catch block when a check throws.
                cellValueChangedEventTriggered = true;
                // Edits in the Status columns only change the progress label; the same checks
                // still run below.
                if (statusColumnIndex.Equals(e.Range.Column) || statusCommentsColumnIndex.Equals(e.Range.Column))
                {
                    ShowProgressBar($"Refreshing Status Column for row # {e.Range.Row}", 1, true);
                }
                else
                {
                    ShowProgressBar($"Data Validation is in progress for row # {e.Range.Row}.", 1, true);
                }

                IncrementProgressBarValue(1);

                // A null new value becomes an empty string, which the parent check treats as valid
                // and the name check as not existing, so either check removes a comment already on
                // the cell.
                string newValue = e.NewValue != null ? e.NewValue.ToString() : string.Empty;
                SetColumnIndexes();
                HighlightMissingParentName(e.Range.Row, e.Range.Column, newValue);
                HighlightAlreadyExistEntityName(e.Range.Row, e.Range.Column, newValue);
                PopulateCountryNameForState(e.Range.Row, e.Range.Column, newValue);
                RoundingCellValue(e.Range.Row, e.Range.Column);
                SetTotalRecords();
                ResetProgressBar();
                cellValueChangedEventTriggered = false;
            }
            catch (Exception ex)
            {
                cellValueChangedEventTriggered = false;
                var message = $"Exception while handling cell value changed event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Counts data rows as the span from actualDataStartRow to the last used-range row that has
        /// any non-blank cell, so blank rows in between still count. Example: a 10-row used range
        /// with data in rows 3 to 7 and row 5 empty gives last row 7 and 7 - 3 + 1 = 5. With no
        /// data rows the last row stays 2 and the label shows 0.
        /// </summary>
        private void SetTotalRecords()
        {
            try
            {
                var rRowCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                var jColumnCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                int lastRowIndex = actualDataStartRow - 1;
                for (int ri = actualDataStartRow; ri < rRowCount + 1; ri++)
                {
                    // IsBlank over the row span is true only when every cell in columns 1 to
                    // jColumnCount is empty.
                    if (!masterDataSpreadSheet.ActiveSheet.Range[ri, 1, ri, jColumnCount].IsBlank)
                    {
                        lastRowIndex = ri;
                    }
                }

                lblTotalRecord.Text = $"Total Records: {(lastRowIndex - actualDataStartRow + 1).ToString()}";
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting total records. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Acts only on a column headed Parent in row 2. The value is compared, ignoring case, with
        /// every AllGroupNames ledger name; a match or a blank value removes any comment on the
        /// cell, otherwise a comment saying the ledger does not exist is added. Without an
        /// AllGroupNames list the cell is left untouched.
        /// </summary>
        private void HighlightMissingParentName(int currentRowIndex, int currentColumnIndex, string parentName)
        {
            try
            {
                if ("Parent".Equals(masterDataSpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value))
                {
                    if (ledgersMap.ContainsKey("AllGroupNames"))
                    {
                        var ledgers = ledgersMap["AllGroupNames"];
                        bool isNarrationValid = false;
                        foreach (var ledger in ledgers)
                        {
                            if (string.IsNullOrWhiteSpace(parentName) || (parentName != null && !string.IsNullOrWhiteSpace(ledger.Name) && parentName.ToUpper().Equals(ledger.Name.ToUpper())))
                            {
                                isNarrationValid = true;
                                break;
                            }
                        }

                        if (!isNarrationValid)
                        {
                            ITextBox textBox = masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment();
                            textBox.Text = "Ledger does not exists in tally.";
                            masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                        else if (masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                        {
                            masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                            masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while highlighting missing parent name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Acts only on a column headed Name in row 2. A non-blank value matching, ignoring case,
        /// any ledger in the ALL list gets a comment saying the ledger already exists; otherwise
        /// any comment on the cell is removed, including one added by verification. Example: with
        /// an existing ledger named Cash, typing cash is flagged.
        /// </summary>
        private void HighlightAlreadyExistEntityName(int currentRowIndex, int currentColumnIndex, string name)
        {
            try
            {
                if ("Name".Equals(masterDataSpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value))
                {
                    if (ledgersMap.ContainsKey("ALL"))
                    {
                        var ledgers = ledgersMap["ALL"];
                        bool isNameExistsInTally = false;
                        foreach (var ledger in ledgers)
                        {
                            if (!string.IsNullOrWhiteSpace(name) && !string.IsNullOrWhiteSpace(ledger.Name) && name.ToUpper().Equals(ledger.Name.ToUpper()))
                            {
                                isNameExistsInTally = true;
                                break;
                            }
                        }

                        if (isNameExistsInTally)
                        {
                            ITextBox textBox = masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment();
                            textBox.Text = "Ledger already exists in tally.";
                            masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                        else if (masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                        {
                            masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                            masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while highlighting already exists ledger name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// When a State cell changes, sets the same row's Country cell to India for any non-blank
        /// state and clears it for a blank one. It relies on countryNameColumnIndex having been
        /// found by SetColumnIndexes beforehand; while it is -1 nothing is written.
        /// </summary>
        private void PopulateCountryNameForState(int currentRowIndex, int currentColumnIndex, string stateName)
        {
            try
            {
                if ("State".Equals(masterDataSpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value))
                {
                    if (countryNameColumnIndex != -1)
                    {
                        if (!string.IsNullOrWhiteSpace(stateName))
                        {
                            masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, countryNameColumnIndex].Value = "India";
                            masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, countryNameColumnIndex);
                        }
                        else
                        {
                            masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, countryNameColumnIndex].Value = string.Empty;
                            masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, countryNameColumnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while highlighting already exists ledger name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Runs the runtime checks once for every cell of the pasted range. The guard flag is
        /// raised first, so ActiveSheet_CellValueChanged ignores writes made by these checks, and
        /// the finally block clears it on every exit path. Pastes whose top row is above
        /// actualDataStartRow, or made with checks off, are skipped. Example: pasting into rows 3
        /// to 12 of columns 2 to 4 sets a 10-step progress bar and checks 30 cells.
        /// </summary>
        private void CopyPaste_Pasted(object sender, SpreadsheetPastedEventArgs e)
        {
            try
            {
                copyPasteEventTriggered = true;

                if (e.TargetRange.Top < actualDataStartRow)
                {
                    return;
                }

                if (!doRunTimeChecks)
                {
                    return;
                }

                // Only a cell-range target is processed; whole-row or whole-column paste targets
                // skip the checks.
                if (e.TargetRange.IsCells)
                {
                    int topRow = e.TargetRange.Top;
                    int bottomRow = e.TargetRange.Bottom;

                    int leftColumn = e.TargetRange.Left;
                    int rightColumn = e.TargetRange.Right;
                    ShowProgressBar("Data Validation is in progress", bottomRow - topRow + 1);
                    SetColumnIndexes();
                    for (int i = topRow; i <= bottomRow; i++)
                    {
                        IncrementProgressBarValue(1);
                        for (int j = leftColumn; j <= rightColumn; j++)
                        {
                            // The paste checks read DisplayText, while the end-edit handler reads
                            // Value.
                            string newValue = masterDataSpreadSheet.ActiveSheet.Range[i, j].DisplayText;
                            HighlightMissingParentName(i, j, newValue);
                            HighlightAlreadyExistEntityName(i, j, newValue);
                            PopulateCountryNameForState(i, j, newValue);
                            RoundingCellValue(i, j);
                        }
                    }

                    SetTotalRecords();
                    ResetProgressBar();
                }
            }
            catch (Exception ex)
            {
                var message = $"Exception while handling paste event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
            finally
            {
                copyPasteEventTriggered = false;
            }
        }

        /// <summary>
        /// Runs the same checks as the value-change handler for the cell whose edit just ended,
        /// reading its Value. It is gated only by doRunTimeChecks and the data-row test and neither
        /// sets nor reads cellValueChangedEventTriggered.
        /// </summary>
        private void ActiveGrid_CurrentCellEndEdit(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellEndEditEventArgs e)
        {
            try
            {
                if (!doRunTimeChecks)
                {
                    return;
                }

                if (e.RowcolumnIndex.RowIndex < actualDataStartRow)
                {
                    return;
                }

                if (statusColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex) || statusCommentsColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex))
                {
                    ShowProgressBar($"Refreshing Status Column for row # {e.RowcolumnIndex.RowIndex}", 1, true);
                }
                else
                {
                    ShowProgressBar($"Data Validation is in progress for row # {e.RowcolumnIndex.RowIndex}.", 1, true);
                }

                IncrementProgressBarValue(1);
                string newValue = masterDataSpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].Value;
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
                var message = $"Exception while handling cell end edit event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// After a load, gives each data row's Status cell whose text is not Failed the fill colour
        /// of its StatusComments cell, so green marks from an earlier upload go away while red
        /// failures stay. Rows run from actualDataStartRow to RowCount - 2, and nothing changes
        /// unless both status headers are found.
        /// </summary>
        private void ResetStatusColumnBackColor()
        {
            try
            {
                if (masterDataSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int columnCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int rowCount = masterDataSpreadSheet.ActiveGrid.RowCount;
                for (int i = 0; i < columnCount; i++)
                {
                    if ("Status".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        statusColumnIndex = i + 1;
                    }
                    if ("StatusComments".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        statusCommentsColumnIndex = i + 1;
                    }
                }

                if (statusColumnIndex != -1 && statusCommentsColumnIndex != -1)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount - 1; rowIndex++)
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
                _logger.Error($"Exception while resetting status column back color. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Delegates the company consistency check to uiHelper; any exception is logged and
        /// rethrown to the button handler.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return uiHelper.IsTallyAndPririRaCompanyMatch(EntityMetadata);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while matching Tally and PririRa Company. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Runs the full verification without uploading: the company check, then
        /// PopulateResultDataTableAndValidateData with a success popup. Blank or duplicate header
        /// exceptions, which that method rethrows, are caught here to name the header index or
        /// column in the dialog; any other error gets the generic dialog.
        /// </summary>
        private void btnVerify_Click(object sender, EventArgs e)
        {
            try
            {
                if (!this.IsTallyAndPririRaCompanyMatch())
                {
                    this.ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }

                PopulateResultDataTableAndValidateData(true);
            }
            catch (global::Utility.ExceptionHelper.BlankColumnNameException ex)
            {
                _logger.Error($"Blank column exist in input data table. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                ShowErrorMessage($"Purchase sheet has blank header. Header Index: {ex.ColumnIndex}", true);
            }
            catch (global::Utility.ExceptionHelper.DuplicateColumnException ex)
            {
                _logger.Error($"Duplicate column exist in input data table. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                ShowErrorMessage($"Purchase sheet has duplicate header: {ex.ColumnName}", true);
            }
            catch (Exception ex)
            {
                var message = $"Exception while verifying the input sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Stores the current grid as the company template, then empties the data rows of that
        /// template. The grid itself keeps its rows. Errors are logged and
        /// not rethrown, so an upload goes on even when this step fails.
        /// </summary>
        private void SaveAndClearTemplateFile()
        {
            try
            {
                SaveTemplateFile();
                ClearTemplateFile();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while saving and clearing template file. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
            }
        }

        /// <summary>
        /// Copies each result row's Status and StatusComments into the sheet, pairing table row n
        /// with sheet row actualDataStartRow + n, colours the Status cell red for Failed and green
        /// otherwise with white centred text, and counts the outcomes. Example: a 4-row table with
        /// one Failed row fills rows 3 to 6 and returns successCount 3 and failedCount 1. Any
        /// status other than Failed, NotStarted included, counts as a success.
        /// </summary>
        private void PopulateUploadStatusDetails(out int successCount, out int failedCount)
        {
            try
            {
                int uploadResultRowIndex = actualDataStartRow;
                successCount = 0;
                failedCount = 0;
                foreach (DataRow row in ResultDataTable.Rows)
                {
                    string status = row["Status"].ToString();
                    masterDataSpreadSheet.ActiveSheet.Range[uploadResultRowIndex, statusColumnIndex].Value = status;
                    masterDataSpreadSheet.ActiveSheet.Range[uploadResultRowIndex, statusCommentsColumnIndex].Value = row["StatusComments"].ToString();
                    masterDataSpreadSheet.ActiveSheet.Range[uploadResultRowIndex, statusColumnIndex].CellStyle.Color = "Failed".Equals(status) ? System.Drawing.Color.Red : System.Drawing.Color.Green;
                    masterDataSpreadSheet.ActiveSheet.Range[uploadResultRowIndex, statusColumnIndex].CellStyle.Font.Color = ExcelKnownColors.White;
                    masterDataSpreadSheet.ActiveSheet.Range[uploadResultRowIndex, statusColumnIndex].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    masterDataSpreadSheet.ActiveSheet.Range[uploadResultRowIndex, statusColumnIndex].CellStyle.FillPattern = ExcelPattern.Angle;
                    masterDataSpreadSheet.ActiveGrid.InvalidateCell(uploadResultRowIndex, statusColumnIndex);
                    masterDataSpreadSheet.ActiveGrid.InvalidateCell(uploadResultRowIndex, statusCommentsColumnIndex);
                    uploadResultRowIndex++;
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
                _logger.Error($"Exception while populating the upload status details. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Builds and sends the request for one result row. Only MASTER rows are accepted; anything
        /// else, and any exception from building or sending, is caught and recorded on the row as
        /// Failed with the exception text, so one bad row does not stop the loop in
        /// btnUpload_Click. An empty request is not sent.
        /// </summary>
        private void Upload(DataRow row)
        {
            try
            {
                string transactionType = row["TransactionType"].ToString();
                if (string.IsNullOrWhiteSpace(transactionType))
                {
                    // A blank TransactionType and an unknown one throw different messages; both
                    // end in the catch block below.
                    throw new Exception("Invalid Transaction Type. It is null, empty or whitespace.");
                }

                string request = string.Empty;
                if (transactionType.ToUpper() == "MASTER")
                {
                    request = GetMasterRequest(row);
                }
                else
                {
                    throw new Exception("Invalid Transaction Type.");
                }

                if (!string.IsNullOrWhiteSpace(request))
                {
                    uiHelper.SendRequest(row, request);
                }
            }
            catch (Exception ex)
            {
                var message = $"Exception while uploading the data into tally. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                row["StatusComments"] = message;
                row["Status"] = "Failed";
                _logger.Error(message);
            }
        }

        /// <summary>
        /// Picks the request template by exact, case-sensitive parent name: Sundry Creditors or
        /// Sundry Debtors use the supplier/customer template, every other parent the purchase/sales
        /// template.
        /// </summary>
        private string GetMasterRequest(DataRow row)
        {
            try
            {
                string request = string.Empty;
                string parentName = row["Parent"].ToString();
                if ("Sundry Creditors".Equals(parentName) || "Sundry Debtors".Equals(parentName))
                {
                    request = CreateSupplierCustomerLedgerRequest(row);
                }
                else
                {
                    request = CreatePurchaseSalesLedgerRequest(row);
                }

                return request;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting master request. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Reads the embedded XML template and replaces its @-placeholders with escaped company and
        /// row values; Replace swaps every occurrence of each. The opening balance is the Credit
        /// value when it parses to non-zero, otherwise the negated Debit. Example: blank Credit
        /// with Debit 250 gives -250, while Credit 100 gives 100 and Debit is not read.
        /// </summary>
        private string CreateSupplierCustomerLedgerRequest(DataRow row)
        {
            try
            {
                // GetManifestResourceStream opens the template embedded in this assembly under
                // that resource name.
                System.IO.StreamReader streamReader = new System.IO.StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("JaldeTix.XmlRequestTemplate.SupplierCustomerLedgerCreation.xml"));
                string request = string.Empty;
                using (streamReader)
                {
                    request = streamReader.ReadToEnd();
                }

                request = request.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(Company.CompanyName));
                request = request.Replace("@PartyName", stringUtility.HandleSpecialCharacterForRequest(row["Name"].ToString()));
                request = request.Replace("@CompanyState", stringUtility.HandleSpecialCharacterForRequest(Company.StateName));
                request = request.Replace("@PartyParentGroup", stringUtility.HandleSpecialCharacterForRequest(row["Parent"].ToString()));
                request = request.Replace("@PartyState", stringUtility.HandleSpecialCharacterForRequest(row["State"].ToString()));
                request = request.Replace("@Address1", stringUtility.HandleSpecialCharacterForRequest(row["Address1"].ToString()));
                request = request.Replace("@Address2", stringUtility.HandleSpecialCharacterForRequest(row["Address2"].ToString()));
                request = request.Replace("@Address3", stringUtility.HandleSpecialCharacterForRequest(row["Address3"].ToString()));
                request = request.Replace("@Address4", stringUtility.HandleSpecialCharacterForRequest(row["Address4"].ToString()));
                request = request.Replace("@Pincode", stringUtility.HandleSpecialCharacterForRequest(row["PinCode"].ToString()));
                request = request.Replace("@GSTRegisterationType", stringUtility.HandleSpecialCharacterForRequest(row["GST_Registration_Type"].ToString()));
                request = request.Replace("@PARTYGSTIN", stringUtility.HandleSpecialCharacterForRequest(row["PartyGSTIN"].ToString()));

                decimal openingBalanceValue = default(decimal);
                // TryParse leaves openingBalanceValue at 0 when Credit is not a number, which
                // sends control to the Debit branch.
                if (!string.IsNullOrWhiteSpace(row["Credit"].ToString()))
                {
                    decimal.TryParse(row["Credit"].ToString(), out openingBalanceValue);
                }

                if (openingBalanceValue == decimal.Zero && !string.IsNullOrWhiteSpace(row["Debit"].ToString()))
                {
                    decimal.TryParse(row["Debit"].ToString(), out openingBalanceValue);
                    openingBalanceValue = decimal.MinusOne * openingBalanceValue;
                }

                request = request.Replace("@OpeningBalance", stringUtility.HandleSpecialCharacterForRequest(openingBalanceValue.ToString()));
                return request;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting creating ledger request. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Fills the purchase/sales XML template with the row's name, parent, GST flags, HSN code
        /// and rate, and the opening balance worked out as in the supplier/customer request. The
        /// GST rate is split evenly between SGST and CGST: 18 gives 9 and 9, 5 gives 2.5 and 2.5.
        /// An unparseable rate becomes 0 in all three places.
        /// </summary>
        private string CreatePurchaseSalesLedgerRequest(DataRow row)
        {
            try
            {
                System.IO.StreamReader streamReader = new System.IO.StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("JaldeTix.XmlRequestTemplate.PurchaseSalesLedgerCreation.xml"));
                string request = string.Empty;
                using (streamReader)
                {
                    request = streamReader.ReadToEnd();
                }

                request = request.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(Company.CompanyName));
                request = request.Replace("@CompanyState", stringUtility.HandleSpecialCharacterForRequest(Company.StateName));
                request = request.Replace("@PurchaseLedgerName", stringUtility.HandleSpecialCharacterForRequest(row["Name"].ToString()));
                request = request.Replace("@Parent", stringUtility.HandleSpecialCharacterForRequest(row["Parent"].ToString()));
                request = request.Replace("@GSTApplicable", stringUtility.HandleSpecialCharacterForRequest(row["IsGstApplicable"].ToString()));
                request = request.Replace("@InventoryAffected", stringUtility.HandleSpecialCharacterForRequest(row["InventoryAffected"].ToString()));
                request = request.Replace("@HSNName", stringUtility.HandleSpecialCharacterForRequest(row["HSNCode"].ToString()));
                string gstRate = row["GstRate"].ToString();
                decimal gstRateValue = default(decimal);
                decimal.TryParse(gstRate, out gstRateValue);
                request = request.Replace("@SGSTRate", stringUtility.HandleSpecialCharacterForRequest((gstRateValue / 2).ToString()));
                request = request.Replace("@CGSTRate", stringUtility.HandleSpecialCharacterForRequest((gstRateValue / 2).ToString()));
                request = request.Replace("@GSTRate", stringUtility.HandleSpecialCharacterForRequest(gstRateValue.ToString()));

                decimal openingBalanceValue = default(decimal);
                if (!string.IsNullOrWhiteSpace(row["Credit"].ToString()))
                {
                    decimal.TryParse(row["Credit"].ToString(), out openingBalanceValue);
                }

                if (openingBalanceValue == decimal.Zero && !string.IsNullOrWhiteSpace(row["Debit"].ToString()))
                {
                    decimal.TryParse(row["Debit"].ToString(), out openingBalanceValue);
                    openingBalanceValue = decimal.MinusOne * openingBalanceValue;
                }

                request = request.Replace("@OpeningBalance", stringUtility.HandleSpecialCharacterForRequest(openingBalanceValue.ToString()));
                return request;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting creating ledger request. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Uploads the grid: the company check, then verification without a popup, which ends the
        /// upload on any validation error. It saves and clears the company template, then for each
        /// result row runs the validator, skips rows whose Status is no longer NotStarted,
        /// pre-processes and sends the rest. Finally it writes statuses back to the sheet, exports
        /// the table to a timestamped CSV under the Output folder and offers to open it.
        /// </summary>
        private void btnUpload_Click(object sender, EventArgs e)
        {
            try
            {
                if (!this.IsTallyAndPririRaCompanyMatch())
                {
                    this.ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }

                // False means verification already showed its message, so this returns without
                // another dialog.
                if (!PopulateResultDataTableAndValidateData(false))
                {
                    return;
                }

                // Verification passed but the loader read no rows to send.
                if (ResultDataTable.Rows.Count == 0)
                {
                    ShowErrorMessage("No data found to upload. Kindly enter valid data.", true);
                    return;
                }

                ShowProgressBar("Upload", ResultDataTable.Rows.Count);
                // The template is saved with the current rows and then emptied; the grid keeps its
                // rows so statuses can be written back beside them.
                SaveAndClearTemplateFile();
                var outputDirectory = System.IO.Path.Combine(AppDataFolder, "Output");
                // The file name is built from the current local time with one-second resolution.
                string resultCSVName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                outputDirectory = System.IO.Path.Combine(outputDirectory, resultCSVName);
                int rowIndex = 1;
                foreach (DataRow row in ResultDataTable.Rows)
                {
                    _logger.Info($"*****************START PROCESSING ROW #{rowIndex}***********************");
                    // The validator runs before the status test, so a row whose Status it changes
                    // from NotStarted is skipped without being sent.
                    this.Validator.Validate(row, EntityMetadata);
                    if (!("NotStarted".Equals(row["Status"].ToString())))
                    {
                        _logger.Info($"*****************ROW #{rowIndex} IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************");
                        // A skipped row advances neither the progress bar nor the logged row
                        // number.
                        continue;
                    }

                    if (this.PreProcessorUploader != null)
                    {
                        _logger.Info($"Start Preprocessing the row.");
                        this.PreProcessorUploader.Process(row);
                        _logger.Info($"Successfull preprocessed the row.");
                    }

                    Upload(row);
                    IncrementProgressBarValue(1);
                    _logger.Info($"*****************END PROCESSING ROW #{rowIndex}***********************");
                    rowIndex++;
                }

                int successCount = 0;
                int failedCount = 0;
                // Runs after the loop, so the sheet shows each row's final status, including those
                // set by Upload's catch block.
                PopulateUploadStatusDetails(out successCount, out failedCount);
                ResetProgressBar();
                uiHelper.Export(outputDirectory, ResultDataTable);
                if (MessageBox.Show($"Upload Completed!.\nResult CSV is also generated at {outputDirectory}. Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    System.Diagnostics.Process.Start(outputDirectory);
                }
            }
            catch (global::Utility.ExceptionHelper.BlankColumnNameException ex)
            {
                _logger.Error($"Blank column exist in input data table. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                ShowErrorMessage($"Purchase sheet has blank header. Header Index: {ex.ColumnIndex}", true);
            }
            catch (global::Utility.ExceptionHelper.DuplicateColumnException ex)
            {
                _logger.Error($"Duplicate column exist in input data table. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                ShowErrorMessage($"Purchase sheet has duplicate header: {ex.ColumnName}", true);
            }
            catch (Exception ex)
            {
                var message = $"Exception while uploading the file. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void cbRunTimeChecks_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                doRunTimeChecks = cbRunTimeChecks.Checked;
            }
            catch (Exception ex)
            {
                var message = $"Exception while handling runtime checks checkbox event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Saves the whole grid as the company template, creating its folder first, so the next
        /// session opens with this data while the toggle is Active. Errors are only logged, so
        /// verification and upload continue without a saved template.
        /// </summary>
        private void SaveTemplateFile()
        {
            try
            {
                fileUtility.CreateFolder(CompanyTemplateFolderPath);
                masterDataSpreadSheet.SaveAs(CompanyTemplateFilePath);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while saving template file. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
            }
        }

        /// <summary>
        /// Unlike SaveTemplateFile, a failure here is rethrown, since the loader reads from this
        /// file next.
        /// </summary>
        private void SaveInputFile(string inputFilePath)
        {
            try
            {
                masterDataSpreadSheet.SaveAs(inputFilePath);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while saving input sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Trims surrounding whitespace in the Parent or Name column; any other columnName finds no
        /// column and does nothing. It walks data rows until the first completely blank row,
        /// writing each cell's trimmed DisplayText back as its Value, so the shown text replaces
        /// the stored value. Errors are shown to the user rather than rethrown.
        /// </summary>
        private void TrimColumnValues(string columnName)
        {
            try
            {
                if (masterDataSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                if (string.IsNullOrWhiteSpace(columnName))
                {
                    return;
                }

                int columnCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int columnIndex = -1;
                for (int i = 0; i < columnCount; i++)
                {
                    if (columnName.Equals("Parent") && "Parent".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = i + 1;
                        break;
                    }

                    if (columnName.Equals("Name") && "Name".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = i + 1;
                        break;
                    }
                }

                if (columnIndex != -1)
                {
                    int rowCount = masterDataSpreadSheet.ActiveGrid.RowCount;
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                    {
                        if (masterDataSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                        {
                            break;
                        }

                        string cellValue = masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                        if (cellValue != null)
                        {
                            masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = cellValue.Trim();
                            masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var message = $"Exception while triming inventory name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Creates fresh loader, uploader and validator instances on every verification, so each
        /// run uses the metadata as it stands, including the FilePath just set. The loader also
        /// receives the inputLedgers dictionary.
        /// </summary>
        private void SetPreProcessors()
        {
            try
            {
                this.PreProcessorLoader = new PreProcessorLoader.MasterDataPreProcessorLoader(EntityMetadata, inputLedgers);
                this.PreProcessorUploader = new PreProcessorUploader.MasterDataPreProcessorUploader(EntityMetadata);
                this.Validator = new PreProcessorUploader.PreProcessorUploader.Validator.MasterDataValidator();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting pre processors. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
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
                if (ResultDataTable != null)
                {
                    lblTotalRecord.Text = $"Total Records: {ResultDataTable.Rows.Count.ToString()}";
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating summary. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Sheet-level verification that marks problems with cell comments. It first requires every
        /// known header, returning false with a message naming the first one not found, then checks
        /// each data row up to the first fully blank row, and finally runs ValidationInputLedgers.
        /// Row problems do not stop the scan: every one is marked, and the result is false with one
        /// shared message.
        /// </summary>
        private bool ValidateInputDataAndSetError(out string errorMessage)
        {
            try
            {
                bool isValid = true;
                errorMessage = string.Empty;
                int rowCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                // Only these three indexes are reset before scanning; the others keep any value
                // from an earlier scan if their header is not found now.
                statusColumnIndex = -1;
                statusCommentsColumnIndex = -1;
                gstRateColumnIndex = -1;
                // Fewer than two used rows means there is no header row at row 2.
                if (rowCount < actualDataStartRow - 1)
                {
                    errorMessage = "Master Data sheet is invalid and has does not have column values.";
                    return false;
                }

                int columnCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int i = 0; i < columnCount; i++)
                {
                    if ("Parent".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        parentNameColumnIndex = i + 1;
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

                if (parentNameColumnIndex == -1)
                {
                    errorMessage = "Parent Name column does not exists.";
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

                int rRowCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                for (int ri = actualDataStartRow; ri < rRowCount + 1; ri++)
                {
                    // The first row with every cell blank ends the scan.
                    if (masterDataSpreadSheet.ActiveSheet.Range[ri, 1, ri, columnCount].IsBlank)
                    {
                        break;
                    }

                    if (string.IsNullOrWhiteSpace(masterDataSpreadSheet.ActiveSheet.Range[ri, nameColumnIndex].DisplayText))
                    {
                        var nameTextBox = masterDataSpreadSheet.ActiveSheet.Range[ri, nameColumnIndex].AddComment();
                        nameTextBox.Text = "Kindly select valid Name.";
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(ri, nameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    if (string.IsNullOrWhiteSpace(masterDataSpreadSheet.ActiveSheet.Range[ri, parentNameColumnIndex].DisplayText))
                    {
                        var parentNameTextBox = masterDataSpreadSheet.ActiveSheet.Range[ri, parentNameColumnIndex].AddComment();
                        parentNameTextBox.Text = "Kindly select valid parent name.";
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(ri, parentNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    // Unparseable text leaves the parsed value at 0, so the both-sides check below
                    // only sees numbers that parsed.
                    decimal openingBalanceCreditValue = default(decimal);
                    decimal openingBalanceDebitValue = default(decimal);
                    string openingBalanceCreditValueString = masterDataSpreadSheet.ActiveSheet.Range[ri, creditOpeningBalanceColumnIndex].DisplayText;
                    string openingBalanceDebitValueString = masterDataSpreadSheet.ActiveSheet.Range[ri, debitOpeningBalanceColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(openingBalanceCreditValueString) && !decimal.TryParse(openingBalanceCreditValueString, out openingBalanceCreditValue))
                    {
                        var openingBalanceCreditTextBox = masterDataSpreadSheet.ActiveSheet.Range[ri, creditOpeningBalanceColumnIndex].AddComment();
                        openingBalanceCreditTextBox.Text = "Kindly enter valid credit opening balance.";
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(ri, creditOpeningBalanceColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    if (!string.IsNullOrWhiteSpace(openingBalanceDebitValueString) && !decimal.TryParse(openingBalanceDebitValueString, out openingBalanceDebitValue))
                    {
                        var openingBalanceDebitTextBox = masterDataSpreadSheet.ActiveSheet.Range[ri, debitOpeningBalanceColumnIndex].AddComment();
                        openingBalanceDebitTextBox.Text = "Kindly enter valid debit opening balance.";
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(ri, debitOpeningBalanceColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    // A row may carry an opening balance on one side only. Example: Credit 100
                    // with Debit 50 marks the Credit cell, while Credit 100 with Debit 0 or blank
                    // passes.
                    if (openingBalanceCreditValue != decimal.Zero && openingBalanceDebitValue != decimal.Zero)
                    {
                        var openingBalanceCreditTextBox = masterDataSpreadSheet.ActiveSheet.Range[ri, creditOpeningBalanceColumnIndex].AddComment();
                        openingBalanceCreditTextBox.Text = "Kindly enter valid credit opening balance.";
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(ri, creditOpeningBalanceColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    string statusValue = masterDataSpreadSheet.ActiveSheet.Range[ri, statusColumnIndex].DisplayText;
                    // Only blank or NotStarted rows pass, so a row still showing Success or Failed
                    // from a previous upload fails verification.
                    if (!string.IsNullOrWhiteSpace(statusValue) && !"NotStarted".Equals(statusValue))
                    {
                        var statusTextBox = masterDataSpreadSheet.ActiveSheet.Range[ri, statusColumnIndex].AddComment();
                        statusTextBox.Text = "Status value is incorrect. It should be NotStarted or blank.";
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(ri, statusColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }
                }

                // Runs even when the row checks already failed, so all comments are added in one
                // pass.
                if (!ValidationInputLedgers())
                {
                    errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                    isValid = false;
                }

                return isValid;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while marking error for invalid input ledgers. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Compares the names the loader read with the ledger lists, ignoring case: parents not
        /// among AllGroupNames and names already in ALL get comments in the grid. Example: input
        /// parents DEBTORS and Misc against groups containing Debtors flag only Misc. It needs
        /// Parent and Name entries from the loader and both ledger keys; if any is absent, First or
        /// the dictionary indexer throws.
        /// </summary>
        private bool ValidationInputLedgers()
        {
            try
            {
                var inputParentLedgerNames = this.PreProcessorLoader.GetInputLedgers().First(l => "Parent".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                var inputLedgerNames = this.PreProcessorLoader.GetInputLedgers().First(l => "Name".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                var tallyParentLedgerNames = ledgersMap["AllGroupNames"].Select(l => l.Name.ToUpper()).ToList();
                var tallyLedgerNames = ledgersMap["ALL"].Select(l => l.Name.ToUpper()).ToList();
                // Except and Intersect also drop duplicates, but the grid scan below still marks
                // every row holding an offending name.
                var invalidParentLedgersLeftSide = inputParentLedgerNames.Except(tallyParentLedgerNames).ToList();
                var alreadyExistLedgersLeftSide = inputLedgerNames.Intersect(tallyLedgerNames).ToList();
                bool isValid = true;
                int rRowCount = masterDataSpreadSheet.ActiveGrid.RowCount;
                int jColumnCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // This bound is the grid's row count, inclusive, and the scan ends at the first
                // fully blank row.
                for (int ri = actualDataStartRow; ri <= rRowCount; ri++)
                {
                    if (masterDataSpreadSheet.ActiveSheet.Range[ri, 1, ri, jColumnCount].IsBlank)
                    {
                        break;
                    }

                    string parentLedgerNameValue = masterDataSpreadSheet.ActiveSheet.Range[ri, parentNameColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(parentLedgerNameValue) && invalidParentLedgersLeftSide.Contains(parentLedgerNameValue.ToUpper()))
                    {
                        invalidInputParentNames.Add(parentLedgerNameValue);
                        var textBox = masterDataSpreadSheet.ActiveSheet.Range[ri, parentNameColumnIndex].AddComment();
                        textBox.Text = "Kindly select valid parent name.";
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(ri, parentNameColumnIndex);
                        isValid = false;
                    }

                    string ledgerNameValue = masterDataSpreadSheet.ActiveSheet.Range[ri, nameColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(ledgerNameValue) && alreadyExistLedgersLeftSide.Contains(ledgerNameValue.ToUpper()))
                    {
                        var textBox = masterDataSpreadSheet.ActiveSheet.Range[ri, nameColumnIndex].AddComment();
                        textBox.Text = "Name is already available in tally.";
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(ri, nameColumnIndex);
                        isValid = false;
                    }
                }

                return isValid;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while validating input ledgers. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Shared core of Verify and Upload. It resets the error cursor, saves the grid as the
        /// company template and as a timestamped input file, points the metadata at that file,
        /// builds new pre-processors and the table schema, and lets the loader pre-check the table.
        /// Only in verify mode are Name and Parent trimmed before the data is read. Old comments
        /// are cleared before ValidateInputDataAndSetError adds new ones; the result is false after
        /// a detailed message for any failed check.
        /// </summary>
        private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp)
        {
            try
            {
                this.ResetRowAndColumnValidationIndex();
                this.SaveTemplateFile();
                var inputFolderPath = System.IO.Path.Combine(AppDataFolder, "Input");
                string savedInputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                // The loader learns this path through EntityMetadata.FilePath and reads it again
                // in ReadData.
                var inputFilePath = System.IO.Path.Combine(inputFolderPath, savedInputFileName);
                SaveInputFile(inputFilePath);
                EntityMetadata.FilePath = inputFilePath;
                SetPreProcessors();
                // The loader builds the table's columns here; ReadData fills the rows later.
                ResultDataTable = this.PreProcessorLoader.CreateTableSchema();
                string preValidateMessage;
                if (!this.PreProcessorLoader.ValidateInput(ResultDataTable, out preValidateMessage))
                {
                    ShowErrorMessage(preValidateMessage, true);
                    return false;
                }

                if (showSuccessPopUp)
                {
                    // Trimming changes the grid itself before the input file is saved again.
                    TrimColumnValues("Name");
                    TrimColumnValues("Parent");
                    // Saved again and the table rebuilt from that file, because the loader keeps
                    // the rows it read when the table was first built.
                    SaveInputFile(inputFilePath);
                    ResultDataTable = this.PreProcessorLoader.CreateTableSchema();
                }

                this.PreProcessorLoader.ReadData(ResultDataTable, inputFilePath);
                PopulateSummary();
                // Removes every comment on the active sheet, including runtime-check comments,
                // before verification adds its own.
                masterDataSpreadSheet.ActiveSheet.Comments.Clear();
                this.masterDataSpreadSheet.ActiveGrid.Invalidate();
                string errorMessage;
                if (!ValidateInputDataAndSetError(out errorMessage))
                {
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }

                if (showSuccessPopUp)
                {
                    ShowSuccessMessage("Verification process is completed successfully. No Error found.");
                }

                return true;
            }
            catch (global::Utility.ExceptionHelper.BlankColumnNameException ex)
            {
                var message = $"Blank column exist in input data table. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                throw;
            }
            catch (global::Utility.ExceptionHelper.DuplicateColumnException ex)
            {
                var message = $"Duplicate column exist in input data table. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating the result datatable. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Any exception from setting Value is logged and swallowed, so progress display never
        /// interrupts the caller.
        /// </summary>
        private void IncrementProgressBarValue(int value)
        {
            try
            {
                this.progressBar.Value += value;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while incrementing the progress bar value. Exception: {ex.Message}");
            }
        }

        private void ResetProgressBarValue(string actionName)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(actionName))
                {
                    ActionName = actionName;
                }

                this.progressBar.Value = 0;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while resetting the progress bar value. Exception: {ex.Message}");
            }
        }

        /// <summary>
        /// Builds the bar's text. In full-message mode only ActionName is shown; otherwise a
        /// processed count is shown, with Refreshing.. appended once Value reaches the total.
        /// Example: uploading 5 rows, Value 3 shows "Upload: 3 out of 5 records are processed." and
        /// Value 5 adds Refreshing.. at the end.
        /// </summary>
        private void progressBar_ValueChanged(object sender, Syncfusion.Windows.Forms.Tools.ProgressBarValueChangedEventArgs e)
        {
            try
            {
                if (IsFullMessage)
                {
                    e.Text = ActionName;
                }
                else if (progressBar.Value < TotalRecordsCount)
                {
                    e.Text = $"{ActionName}: {(progressBar.Value).ToString()} out of {TotalRecordsCount} records are processed.";
                }
                else
                {
                    e.Text = $"{ActionName}: {(progressBar.Value).ToString()} out of {TotalRecordsCount} records are processed. Refreshing..";
                }
                e.Handled = true;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while handling progress bar value changed event. Exception: {ex.Message}");
            }
        }

        /// <summary>
        /// Starts a progress run: stores the label fields, sets Maximum to the expected count and
        /// Value to 0. Per-cell checks pass 1 with isFullMessage true, so only their action text is
        /// shown.
        /// </summary>
        private void ShowProgressBar(string actionName, int totalRecordsCount, bool isFullMessage = false)
        {
            try
            {
                ActionName = actionName;
                TotalRecordsCount = totalRecordsCount;
                IsFullMessage = isFullMessage;
                progressBar.Maximum = totalRecordsCount;
                progressBar.Value = 0;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while showing progress bar. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
            }
        }

        /// <summary>
        /// Switches to full-message mode and sets Value to 0 with the idle text No Action In
        /// Progress.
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
                _logger.Error($"Exception while showing progress bar. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
            }
        }

        /// <summary>
        /// Runs the action named by the clicked item's text and makes that text the button caption.
        /// Only the three items added to DropDownItems in the designer can be clicked; any other
        /// text falls through the switch without action.
        /// </summary>
        private void splitGenericActoions_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                var clickedItemName = e.ClickedItem.Text;
                splitGenericActoions.Text = clickedItemName;
                switch (clickedItemName)
                {
                    case "Load Failed Entries":
                        ReloadFailedEntries();
                        break;
                    case "View Parent Map":
                        OpenViewLedgerMapForm();
                        break;
                    case "Apply Parent Map":
                        ApplyLedgerMap();
                        break;
                }
            }
            catch (Exception ex)
            {
                var message = $"Exception while handling drop down item clicked event of the split generic actions button. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Opens the parent map editor non-modally with the distinct parent names that have no map
        /// entry. When that form saves, PopulateParentLedgerMap reloads the map so Apply Parent Map
        /// uses the new entries.
        /// </summary>
        private void OpenViewLedgerMapForm()
        {
            try
            {
                var parentsWithMissingTallyLedger = GetCurrentParentsWithMissingTallyLedger();
                var form = new ParentLedgerMapForm(EntityMetadata, parentsWithMissingTallyLedger);
                form.LedgerMapSaved += new EventHandler(this.ParentLedgerMapForm_LedgerMapSaved);
                form.Show();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while opening view ledger narration map form. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Replaces each Parent cell whose trimmed value is a key in parentLedgerMap, matched
        /// exactly and case-sensitively, with its mapped value. Example: with an entry Debtors to
        /// Sundry Debtors, a cell holding " Debtors " becomes Sundry Debtors, while debtors is left
        /// alone. It needs more than one used row, and if no Parent header is found the index from
        /// an earlier scan is used.
        /// </summary>
        private void ApplyLedgerMap()
        {
            try
            {
                var rowCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowCount > 1)
                {
                    int columnCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < columnCount; i++)
                    {
                        if ("Parent".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            parentNameColumnIndex = i + 1;
                            break;
                        }
                    }

                    if (parentNameColumnIndex != -1)
                    {
                        _logger.Info(@"Start reading parent ledger from the sheet.");
                        for (int rowIndex = actualDataStartRow; rowIndex <= rowCount; rowIndex++)
                        {
                            string parentLedgerNameValue = masterDataSpreadSheet.ActiveSheet.Range[rowIndex, parentNameColumnIndex].Value;
                            if (!string.IsNullOrWhiteSpace(parentLedgerNameValue))
                            {
                                parentLedgerNameValue = parentLedgerNameValue.Trim();
                                if (parentLedgerMap.ContainsKey(parentLedgerNameValue) && !string.IsNullOrWhiteSpace(parentLedgerMap[parentLedgerNameValue]))
                                {
                                    this.masterDataSpreadSheet.ActiveSheet.Range[rowIndex, parentNameColumnIndex].Value = parentLedgerMap[parentLedgerNameValue].ToString();
                                    this.masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, parentNameColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while applying ledger map. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Collects each trimmed Parent value for which the map check below finds no key or value,
        /// then removes exact duplicates; values differing only in case stay separate.
        /// </summary>
        private List<string> GetCurrentParentsWithMissingTallyLedger()
        {
            try
            {
                var parentsWithMissingTallyLedger = new List<string>();
                int columnCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                int rowCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                for (int i = 0; i < columnCount; i++)
                {
                    if ("Parent".Equals(masterDataSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        parentNameColumnIndex = i + 1;
                        break;
                    }
                }

                if (parentNameColumnIndex != -1)
                {
                    _logger.Info(@"Start reading parent ledger from the sheet.");
                    for (int rowIndex = actualDataStartRow; rowIndex <= rowCount; rowIndex++)
                    {
                        string parentLedgerNameValue = masterDataSpreadSheet.ActiveSheet.Range[rowIndex, parentNameColumnIndex].Value;
                        if (!string.IsNullOrWhiteSpace(parentLedgerNameValue))
                        {
                            parentLedgerNameValue = parentLedgerNameValue.Trim();
                            if (!HasMatchingTallyLedgerForParentLedger(parentLedgerNameValue))
                            {
                                parentsWithMissingTallyLedger.Add(parentLedgerNameValue);
                            }
                        }
                    }
                }

                parentsWithMissingTallyLedger = parentsWithMissingTallyLedger.ToList().Distinct().ToList();
                return parentsWithMissingTallyLedger;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting current parent with missing ledger name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// True when the trimmed name equals, ignoring case, any key or any value of
        /// parentLedgerMap; blank names count as matched. Example: with an entry Debtors to Sundry
        /// Debtors, "debtors " matches the key, "SUNDRY DEBTORS" matches the value, and Misc
        /// matches neither.
        /// </summary>
        private bool HasMatchingTallyLedgerForParentLedger(string parentLedgerName)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(parentLedgerName))
                {
                    return true;
                }

                parentLedgerName = parentLedgerName.Trim();
                foreach (var entityLedgerName in parentLedgerMap.Keys)
                {
                    if (!string.IsNullOrWhiteSpace(entityLedgerName) &&
                        parentLedgerName.ToLower().Equals(entityLedgerName.ToLower()))
                    {
                        return true;
                    }
                }

                foreach (var tallyLedgerName in parentLedgerMap.Values)
                {
                    if (!string.IsNullOrWhiteSpace(tallyLedgerName) &&
                        parentLedgerName.ToLower().Equals(tallyLedgerName.ToLower()))
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while finding narration has matching ledger name or not. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Reloads the map after the editor saves, so later Apply and unmapped-parent lookups use
        /// the new entries.
        /// </summary>
        private void ParentLedgerMapForm_LedgerMapSaved(object sender, EventArgs e)
        {
            try
            {
                PopulateParentLedgerMap();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while handling ParentLedgerMapForm_LedgerMapSaved event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Rebuilds parentLedgerMap from the stored mappings, fetched through a new UIHelper rather
        /// than the injected uiHelper. Entries with a blank source or destination are skipped, and
        /// a later entry with the same source overwrites an earlier one. A null list leaves the map
        /// empty.
        /// </summary>
        private void PopulateParentLedgerMap()
        {
            try
            {
                parentLedgerMap.Clear();
                JaldeTix.Helper.Interface.IUIHelper helper = new JaldeTix.Helper.UIHelper();
                List<ILedgerMappingEntity> ledgerMappingEntities = helper.GetTallyLedgersMap();
                if (ledgerMappingEntities != null)
                {
                    _logger.Info($"ledgerMappingEntities Count: {ledgerMappingEntities.Count}");
                    foreach (var ledgerMappingEntity in ledgerMappingEntities)
                    {
                        if (!string.IsNullOrWhiteSpace(ledgerMappingEntity.SourceLedgerName) &&
                            !string.IsNullOrWhiteSpace(ledgerMappingEntity.DestinationLedgerName))
                        {
                            parentLedgerMap[ledgerMappingEntity.SourceLedgerName] = ledgerMappingEntity.DestinationLedgerName;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating ledger map. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Looks for Failed in the Status cells of the sheet rows that match ResultDataTable, one
        /// row per table row from actualDataStartRow on, so the answer reflects the last
        /// verification or upload and the statusColumnIndex found then.
        /// </summary>
        private bool HasAnyFailedRecords()
        {
            try
            {
                bool hasAnyFailedRecords = false;
                // Example: a 4-row result table checks sheet rows 3 to 6.
                for (int resultRowIndex = actualDataStartRow; resultRowIndex < actualDataStartRow + ResultDataTable.Rows.Count; resultRowIndex++)
                {
                    string status = masterDataSpreadSheet.ActiveSheet.Range[resultRowIndex, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(status) && "Failed".Equals(status))
                    {
                        hasAnyFailedRecords = true;
                    }
                }

                return hasAnyFailedRecords;
            }
            catch (Exception ex)
            {
                var message = $"Exception while checking has any failed records. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                throw;
            }
        }

        /// <summary>
        /// Keeps only failed rows: rows within the last result's span that show a non-blank status
        /// other than Failed are deleted, while rows with a blank status are kept. ImportLedgers is
        /// emptied first so the reload does not pre-fill the grid again. The trimmed workbook is
        /// saved as a new timestamped .xlsx under the Input folder and reopened, which raises
        /// WorkbookLoaded.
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

                ImportLedgers.Clear();
                for (int resultRowIndex = actualDataStartRow; resultRowIndex < actualDataStartRow + ResultDataTable.Rows.Count; resultRowIndex++)
                {
                    string status = masterDataSpreadSheet.ActiveSheet.Range[resultRowIndex, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(status))
                    {
                        if (!"Failed".Equals(status))
                        {
                            masterDataSpreadSheet.ActiveSheet.DeleteRow(resultRowIndex);
                            // After a delete the next row moves up into this index, so stepping
                            // back makes the loop read it. Example: with Success at row 3 and
                            // Failed at row 4, row 3 is deleted, the Failed row moves to row 3, is
                            // read again and kept.
                            resultRowIndex--;
                        }
                    }
                }

                var inputFolderPath = System.IO.Path.Combine(AppDataFolder, "Input");
                string savedInputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
                var inputFilePath = System.IO.Path.Combine(inputFolderPath, savedInputFileName);
                // The trimmed grid is written to the new file, and opening it replaces the
                // workbook on screen.
                masterDataSpreadSheet.Workbook.SaveAs(inputFilePath);
                masterDataSpreadSheet.Open(inputFilePath);
            }
            catch (Exception ex)
            {
                var message = $"Exception while reloading failed entries. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                throw;
            }
        }

        /// <summary>
        /// Switching between Recent Format and Default Format reopens whichever template
        /// CsvTemplateFilePath now selects, refreshes the ledger lists, rewrites the drop-down
        /// lists into that file and clears the record count. Unlike Load, the file is opened before
        /// its lists are rewritten.
        /// </summary>
        private void toggleResetButton_ToggleStateChanged(object sender, Syncfusion.Windows.Forms.Tools.ToggleStateChangedEventArgs e)
        {
            try
            {
                masterDataSpreadSheet.Open(CsvTemplateFilePath);
                PopulateRequiredLedgers();
                SetParentNameDropDownValues();
                SetStateNameDropDownValues();
                SetGstRegisterationDropDownValues();
                SetIsGstApplicablesDropDownValues();
                SetInventoryAffectedDropDownValues();
                this.ResetSummary();
            }
            catch (Exception ex)
            {
                var message = $"Exception while resetting the master data spread sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void ResetSummary()
        {
            try
            {
                this.lblTotalRecord.Text = "Total Records: ";
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while resetting the summary. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Puts the error-navigation cursor back at row 1, column 1.
        /// </summary>
        private void ResetRowAndColumnValidationIndex()
        {
            try
            {
                this.currentRowValidationIndex = 1;
                this.currentColumnValidationIndex = 1;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while resetting row and column validation index. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Steps through commented cells one per call, in row-major order from the cursor, moving
        /// the grid's current cell to the next one found; the column cursor then moves past it so
        /// the next call resumes to its right. Example with comments at (3,2) and (5,4): the first
        /// call goes to (3,2), the second to (5,4), the third finds nothing further and reports no
        /// more errors, and the fourth starts again at (3,2).
        /// </summary>
        private void ShowValidationErrorMessage()
        {
            try
            {
                var rRowCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                var jColumnCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                bool canStop = false;
                for (int ri = currentRowValidationIndex; ri <= rRowCount; ri++)
                {
                    for (int rj = currentColumnValidationIndex; rj <= jColumnCount; rj++)
                    {
                        if (masterDataSpreadSheet.ActiveSheet.Range[ri, rj].Comment != null)
                        {
                            canStop = true;
                            currentRowValidationIndex = ri;
                            currentColumnValidationIndex = rj;
                            break;
                        }
                    }

                    if (canStop)
                    {
                        break;
                    }

                    // Reached only after a row with no hit; it makes the next row start at column
                    // 1, while ri keeps its own count.
                    ResetRowAndColumnValidationIndex();
                }

                if (canStop)
                {
                    masterDataSpreadSheet.ActiveGrid.CurrentCell.MoveCurrentCell(currentRowValidationIndex, currentColumnValidationIndex);
                    currentColumnValidationIndex++;
                }
                else
                {
                    ShowSuccessMessage("There are no more validation errors.");
                }
            }
            catch (Exception ex)
            {
                var message = $"Exception while showing errors. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Each click advances the shared cursor to the next commented cell.
        /// </summary>
        private void btnShowValidationErrors_Click(object sender, EventArgs e)
        {
            try
            {
                ShowValidationErrorMessage();
            }
            catch (Exception ex)
            {
                var message = $"Exception while showing validation errors. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }
    }
}
