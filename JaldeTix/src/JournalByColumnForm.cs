/*
 * Hosts a spreadsheet where each row is one journal voucher with numbered debit and credit ledger
 * and amount column pairs, checks it, and sends each row as an XML request built from embedded
 * templates. On load the form picks a template workbook (the per-company copy when the toggle is
 * active and one exists), writes ledger and voucher-type dropdown lists into it and opens it. The
 * WorkbookLoaded handler then adds validations, cell event handlers and any journal entities
 * passed in. Verify and Upload both save the sheet to an input file, build ResultDataTable through
 * the pre-processor loader and mark problems as cell comments. Upload then sends every NotStarted
 * row and writes Status and StatusComments back onto the sheet in table order. Column positions
 * are found by header text in row 1 and cached in the -1-initialised index fields, and with
 * runtime checks on, edit, paste and value-change events re-run the ledger, voucher-type and
 * debit-credit balance checks on the touched cells.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Grid = Syncfusion.Windows.Forms.CellGrid.Helpers;
using Gridcommon = Syncfusion.Windows.Forms.CellGrid.Helpers;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;

using log4net;

using BusinessEntity;
using BusinessEntity.Interface;
using BusinessLayer;
using BusinessEntity.QuickBooks;
using PreProcessorLoader.Interface;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator.Interface;
using global::Utility.ExceptionHelper;

using JaldeTix.Helper.Interface;

namespace JaldeTix
{
    public partial class JournalByColumnForm : Form
    {
        /// <summary>
        /// Logger named after the declaring type; catch blocks across the class write the full
        /// exception detail here before rethrowing or showing a dialog.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Built fresh by SetPreProcessors on every verify or upload; it creates ResultDataTable's
        /// schema, validates the saved input file and reads its rows into that table.
        /// </summary>
        IPreProcessorLoader PreProcessorLoader;
        /// <summary>
        /// Optional per-row step: btnUpload_Click calls Process only when this is non-null, before
        /// the row is turned into a request.
        /// </summary>
        IPreProcessorUploader PreProcessorUploader;
        /// <summary>
        /// Runs on each ResultDataTable row before that row's status is tested during upload.
        /// </summary>
        IValidator Validator;
        /// <summary>
        /// Shared context passed to the pre-processors, the ledger-creation form and uiHelper; its
        /// Company Guid names the per-company template folder, and FilePath is set to each saved
        /// input file.
        /// </summary>
        IEntityMetadata EntityMetadata;

        /// <summary>
        /// Ledger lists by key; only the ALL entry is read here, by the dropdown builder, the
        /// highlighters, ValidationInputLedgers and the ledger refresh after creation.
        /// </summary>
        Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// Voucher types offered in the Voucher_Type dropdown and accepted by IsValidVoucherType;
        /// PopulateVoucherTypes fills it with Journal during Load.
        /// </summary>
        List<string> voucherTypes = new List<string>();
        /// <summary>
        /// Handed to the pre-processor loader on every SetPreProcessors call; this class itself
        /// never reads or writes it.
        /// </summary>
        Dictionary<string, List<string>> inputLedgers = new Dictionary<string, List<string>>();

        global::Utility.Interface.IFileUtility fileUtility;
        global::Utility.Interface.IStringUtility stringUtility;
        global::Utility.Interface.INumberUtility numberUtility;
        IUIHelper uiHelper;

        /// <summary>
        /// Cache for AppDataFolder; empty until that property first runs.
        /// </summary>
        string _appDataFolder = string.Empty;
        /// <summary>
        /// Last path chosen by CsvTemplateFilePath, recomputed on every read of that property.
        /// </summary>
        string _csvTemplatePath;

        /// <summary>
        /// Names typed in ledger columns that are not in the ALL list; cleared at the start of each
        /// verify or upload, filled by ValidationInputLedgers, then de-duplicated to offer ledger
        /// creation.
        /// </summary>
        List<string> invalidCreditDebitLedgers = new List<string>();

        /// <summary>
        /// Mirrors cbRunTimeChecks; the edit, paste and value-changed handlers do nothing while it
        /// is false, and Load turns the box off.
        /// </summary>
        bool doRunTimeChecks = false;

        #region Properties
        /// <summary>
        /// Progress bar label: with IsFullMessage it is the whole text, otherwise it prefixes the
        /// processed-count message built in progressBar_ValueChanged.
        /// </summary>
        public string ActionName { get; set; }

        /// <summary>
        /// Denominator of the progress text and the bar's Maximum, both set together by
        /// ShowProgressBar.
        /// </summary>
        public int TotalRecordsCount { get; set; }

        public bool IsFullMessage { get; set; }
        #endregion

        #region Excel Sheet Handling

        /// <summary>
        /// Rows read from the saved input file by the pre-processor loader. Statuses and failed-row
        /// checks map table row k to sheet row actualDataStartRow + k, so its order has to match
        /// the sheet's data rows.
        /// </summary>
        private DataTable ResultDataTable = new DataTable();

        /// <summary>
        /// One-based sheet row where data begins; row actualDataStartRow - 2 (row 1) holds the
        /// headers read by name, and row actualDataStartRow - 1 is the row above the data that the
        /// edit-lock and voucher-type checks read.
        /// </summary>
        private int actualDataStartRow = 3;

        /// <summary>
        /// Cached one-based column positions, -1 meaning not found; each is refreshed by a header
        /// scan of row 1 that adds one to the zero-based Rows[0].Columns index.
        /// </summary>
        private int dateColumnIndex = -1;
        private int voucherTypeColumnIndex = -1;
        private int statusColumnIndex = -1;
        private int statusCommentsColumnIndex = -1;
        private int controlSpaceCheckColumnIndex = -1;

        private int debitLedgerNameColumnIndex = -1;
        private int creditLedgerNameColumnIndex = -1;
        private int voucherNumberColumnIndex = -1;
        private int debitAmountColumnIndex = -1;
        private int creditAmountColumnIndex = -1;
        private int narrationColumnIndex = -1;

        /// <summary>
        /// Cursor for ShowValidationErrorMessage: the next commented-cell search starts at this row
        /// and column, so repeated clicks step through the errors.
        /// </summary>
        private int currentRowValidationIndex = 1;
        private int currentColumnValidationIndex = 1;
        #endregion

        /// <summary>
        /// Entities passed by the second constructor; imported into the sheet on workbook load,
        /// sized against the grid by GetMaxRowCount, and cleared by ReloadFailedEntries so a reload
        /// does not import them again.
        /// </summary>
        List<JournalEntity> JournalEntities = new List<JournalEntity>();

        /// <summary>
        /// Set while CopyPaste_Pasted runs so ActiveSheet_CellValueChanged skips each pasted cell;
        /// the paste handler checks the whole target range itself.
        /// </summary>
        bool copyPasteEventTriggered = false;
        /// <summary>
        /// Guards ActiveSheet_CellValueChanged against running again while it works, since its own
        /// writes, such as the Control Check value, change cells too.
        /// </summary>
        bool cellValueChangedEventTriggered = false;

        /// <summary>
        /// Creates the designer controls first, because the fields set below and the later Load
        /// handler use them.
        /// </summary>
        public JournalByColumnForm(global::Utility.Interface.IFileUtility fileUtility,
                IUIHelper uiHelper,
                IEntityMetadata entityMetadata
            )
        {
            InitializeComponent();

            this.fileUtility = fileUtility;
            this.stringUtility = new global::Utility.StringUtility();
            this.numberUtility = new global::Utility.NumberUtility();
            this.uiHelper = uiHelper;

            EntityMetadata = entityMetadata;
            // Marks the shared metadata as a JOURNAL transaction before the pre-processors are
            // created with it.
            EntityMetadata.TransactionType = "JOURNAL";
            // ledgersMap takes the metadata's ledger map, so an ALL list already present there is
            // used without a new fetch.
            ledgersMap = EntityMetadata.Ledgers;
        }

        /// <summary>
        /// Chains to the main constructor, then stores the entities to import; Load runs after
        /// construction, so they are in place when the workbook opens.
        /// </summary>
        public JournalByColumnForm(global::Utility.Interface.IFileUtility fileUtility,
            IUIHelper uiHelper,
            IEntityMetadata entityMetadata,
            List<JournalEntity> journalEntities
            ) : this(fileUtility, uiHelper, entityMetadata)
        {
            JournalEntities = journalEntities;
        }

        /// <summary>
        /// Shows the given text only when showDetailException is true; otherwise a fixed support
        /// message replaces it, so callers that pass raw exception detail log it first and the user
        /// sees only the generic text.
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
            catch (Exception exc)
            {
                _logger.Error("Exception while showing error message dialog. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Lazily builds and caches the application folder under the user's roaming application
        /// data; the Input, Output, Import, Data and Template paths all hang off it.
        /// </summary>
        private string AppDataFolder
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_appDataFolder))
                {
                    _appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    _appDataFolder = Path.Combine(_appDataFolder, @"PririRaApp");
                    return _appDataFolder;
                }
                else
                {
                    return _appDataFolder;
                }
            }
        }

        /// <summary>
        /// Shipped template, used whenever no company copy applies.
        /// </summary>
        private string BaseCsvTemplateFilePath
        {
            get
            {
                return Path.Combine(AppDataFolder, @"Data\Spreadsheet\JournalByColumn.xlsx");
            }
        }

        /// <summary>
        /// Chooses the workbook to open: with the toggle Active (captioned Recent Format) and a
        /// company copy on disk, that copy; otherwise the base template. Example: toggle Active but
        /// no company file saved yet, so the base path is returned.
        /// </summary>
        private string CsvTemplateFilePath
        {
            get
            {
                if(toggleResetButton.ToggleState.Equals(Syncfusion.Windows.Forms.Tools.ToggleButtonState.Active))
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
        /// Folder of the per-company template, named by the company Guid under the Template folder;
        /// returns an empty string with a warning logged when the metadata or its Company is
        /// missing.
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

                return Path.Combine(AppDataFolder, @"Template\Tally", EntityMetadata.Company.Guid.ToString());
            }
        }

        /// <summary>
        /// Same guards as the folder path, then the JournalByColumn.xlsx file inside that folder.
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

                return Path.Combine(CompanyTemplateFolderPath, "JournalByColumn.xlsx");
            }
        }

        /// <summary>
        /// Strips entered data from the company template so it keeps only its layout: worksheets
        /// from index 2 on are cleared, and on the first worksheet every cell from
        /// actualDataStartRow down across the used range is cleared. Sheets 0 and 1 keep their
        /// content, and nothing happens when no company file exists.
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
                        application.DefaultVersion = ExcelVersion.Excel2016;

                        application.Workbooks.Add(CompanyTemplateFilePath);

                        IWorkbook workbook = application.Workbooks[0];
                        IWorksheet sheet = workbook.Worksheets[0];

                        //Clear excess worksheet
                        for (var i = 2; i < workbook.Worksheets.Count; i++)
                        {
                            workbook.Worksheets[i].Clear();
                        }

                        //Get Column Count
                        var colIndex = sheet.UsedRange.Columns.Count();

                        //Get Row Count
                        var rowIndex = sheet.UsedRange.Rows.Count();

                        //Clear rows
                        sheet.Range[actualDataStartRow, 1, rowIndex, colIndex].Clear();

                        // Overwrites the company file in place, so the next open of the template
                        // shows headers and dropdown sheets but no old rows.
                        workbook.SaveAs(CompanyTemplateFilePath);
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.Error("Excpetion while clearing the template file. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Saves the current sheet, data included, as the company template, then ClearTemplateFile
        /// removes the data rows, keeping any column changes the user made. Failures are only
        /// logged, so an upload continues even when the template cannot be written.
        /// </summary>
        private void SaveTemplateFile()
        {
            try
            {
                // Creates the folder first, since the company template folder may not exist before
                // the first upload.
                fileUtility.CreateFolder(CompanyTemplateFolderPath);

                journalSpreadSheet.SaveAs(CompanyTemplateFilePath);

                ClearTemplateFile();
            }
            catch(Exception exc)
            {
                _logger.Error("Exception while saving template file. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
            }
        }

        /// <summary>
        /// Clears the green left on Status cells by an earlier upload: each status cell not showing
        /// Failed takes the colour of the StatusComments cell in the same row, so only failures
        /// stay red. Runs from WorkbookLoaded.
        /// </summary>
        private void ResetStatusColumnBackColor()
        {
            try
            {
                //if there is no column in excel template
                if (journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                //Get the column header count
                var colCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows[0].Columns.Count();

                // Get the row count of Active Spreadsheet.
                var rowCount = journalSpreadSheet.ActiveGrid.RowCount;

                //get column index for status
                for (int i = 0; i < colCount; i++)
                {
                    // Rows[0].Columns is zero-based while Range is one-based, hence i + 1; a later
                    // duplicate header overwrites an earlier match.
                    if ("Status".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        statusColumnIndex = i + 1;
                    }

                    if ("StatusComments".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        statusCommentsColumnIndex = i + 1;
                    }
                }

                if (statusColumnIndex != -1 && statusCommentsColumnIndex != -1)
                {
                    // Covers rows actualDataStartRow through RowCount - 2; with 1001 grid rows
                    // that is rows 3 to 999.
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount - 1; rowIndex++)
                    {
                        if (!"Failed".Equals(journalSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].DisplayText))
                        {
                            journalSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Color = journalSpreadSheet.ActiveSheet.Range[rowIndex, statusCommentsColumnIndex].CellStyle.Color;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while resetting status column back color. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Adds Journal to the voucher list; each call appends another copy, and Load is its only
        /// caller.
        /// </summary>
        private void PopulateVoucherTypes()
        {
            try
            {
                voucherTypes.Add("Journal");
            }
            catch(Exception exc)
            {
                _logger.Error("Exception while setting voucher types. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Rebuilds the ledger dropdown inside the template file rather than on the open sheet. It
        /// opens the template with XlsIO, finds header columns whose row-1 text starts with
        /// Debit_Ledger_Name or Credit_Ledger_Name, writes the sorted ALL ledger names down column
        /// A of a hidden ALL_LEDGERS sheet, points each ledger column's list validation at that
        /// range, then saves the file. The sheet picks this up the next time the template is
        /// opened.
        /// </summary>
        private void SetLedgerNameDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    application.Workbooks.Add(CsvTemplateFilePath);

                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet sheet = workbook.Worksheets[0];

                    int rowIndex = actualDataStartRow;
                    // Row count comes from the live grid, not from the file, so the validation
                    // covers as many rows as the form currently shows.
                    var rowCount = journalSpreadSheet.ActiveGrid.RowCount;

                    List<int> ledgerColInices = new List<int>();

                    if (rowCount > 0)
                    {
                        var colCount = sheet.UsedRange.Columns.Count();

                        // Starts at 1 because XlsIO ranges are one-based; the header is read at
                        // row actualDataStartRow - 2, which is row 1.
                        for (int colIndex = 1; colIndex < colCount; colIndex++)
                        {
                            // Case-insensitive prefix match, so Debit_Ledger_Name_1,
                            // Debit_Ledger_Name_2 and so on all get the dropdown.
                            if (sheet.Range[actualDataStartRow - 2, colIndex].Value.ToUpper().StartsWith("Debit_Ledger_Name".ToUpper()) ||
                                 sheet.Range[actualDataStartRow - 2, colIndex].Value.ToUpper().StartsWith("Credit_Ledger_Name".ToUpper()))
                            {
                                ledgerColInices.Add(colIndex);
                            }
                        }
                    }

                    foreach (var currentColIndex in ledgerColInices)
                    {
                        // The validation range runs from the first data row to the grid's row
                        // count in this one column.
                        IDataValidation validationTextBox = sheet.Range[rowIndex, currentColIndex, rowCount, currentColIndex].DataValidation;

                        // The indexer throws KeyNotFoundException when ledgers were never loaded,
                        // which is why Load calls PopulateRequiredLedgers before this.
                        List<string> allLedgers = ledgersMap["ALL"].Select(l => l.Name).ToList();

                        allLedgers.Sort();

                        // The hidden list sheet is created once, then cleared and refilled for
                        // each ledger column, so every column ends up pointing at the same current
                        // list.
                        if (workbook.Worksheets.Where(w => "ALL_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("ALL_LEDGERS");
                        }

                        IWorksheet ledgerSheet = workbook.Worksheets["ALL_LEDGERS"];
                        ledgerSheet.Clear();

                        ledgerSheet.Visibility = WorksheetVisibility.Hidden;
                        if (allLedgers.Count > 0)
                        {
                            IRange range = ledgerSheet.Range;

                            int debitLedgerSheetIndex = 0;
                            foreach (string l in allLedgers)
                            {
                                // Pre-increment writes names from row 1 downward: three ledgers
                                // fill A1 to A3.
                                range[++debitLedgerSheetIndex, 1].Value = l;
                            }

                            validationTextBox.AllowType = ExcelDataType.User;
                            // The list sheet's UsedRange is exactly the filled cells in column A.
                            validationTextBox.DataRange = ledgerSheet.UsedRange;

                            validationTextBox.IsPromptBoxVisible = true;
                            validationTextBox.ShowPromptBox = true;
                            // With the error box off, a name not in the list is still accepted;
                            // the runtime and verify checks flag it with a comment instead.
                            validationTextBox.ShowErrorBox = false;
                        }
                    }

                    // Saving to the same path persists the dropdowns into the template for the
                    // next open.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while setting customer name dropdown values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Same approach for the Voucher_Type column: finds the first header equal to Voucher_Type,
        /// writes the sorted voucherTypes into a hidden Voucher_Type sheet and binds a list
        /// validation with the error box off, then saves the template. Nothing is bound when the
        /// header is missing.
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
                    IWorksheet sheet = workbook.Worksheets[0];

                    sheet.EnableSheetCalculations();

                    int rowIndex = actualDataStartRow;
                    var rowCount = journalSpreadSheet.ActiveGrid.RowCount;

                    int voucherColIndex = -1;

                    if (rowCount > 0)
                    {
                        var colCount = sheet.UsedRange.Columns.Count();

                        for (int colIndex = 1; colIndex < colCount; colIndex++)
                        {
                            // Exact match ignoring case against the row-1 header; the first
                            // matching column wins.
                            if (("Voucher_Type").ToUpper().Equals(sheet.Range[actualDataStartRow - 2, colIndex].Value.ToUpper()))
                            {
                                voucherColIndex = colIndex;
                                break;
                            }
                        }
                    }

                    if (voucherColIndex != -1)
                    {
                        IDataValidation validationTextBox = sheet.Range[rowIndex, voucherColIndex, rowCount, voucherColIndex].DataValidation;

                        // Sorting changes the list in place, so later readers of voucherTypes see
                        // it sorted too.
                        voucherTypes.Sort();
                        if (workbook.Worksheets.Where(w => "Voucher_Type".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("Voucher_Type");
                        }

                        IWorksheet voucherSheet = workbook.Worksheets["Voucher_Type"];
                        voucherSheet.Clear();

                        voucherSheet.Visibility = WorksheetVisibility.Hidden;
                        if (voucherTypes.Count > 0)
                        {
                            int colLastRowIndex = voucherSheet.UsedRange.Rows.Count();

                            IRange range = voucherSheet.Range;

                            int voucherIndex = 0;
                            foreach (string v in voucherTypes)
                            {
                                voucherIndex++;
                                range[voucherIndex, 1].Value = v;
                            }

                            //Get Row Count
                            colLastRowIndex = voucherSheet.UsedRange.Rows.Count();

                            validationTextBox.AllowType = ExcelDataType.User;
                            // Binds rows 1 to the last filled row of column A; with only Journal
                            // loaded that is the single cell A1.
                            validationTextBox.DataRange = voucherSheet.UsedRange[1, 1, colLastRowIndex, 1];

                            validationTextBox.ShowErrorBox = false;

                            validationTextBox.IsPromptBoxVisible = true;
                            validationTextBox.ShowPromptBox = true;
                        }
                    }

                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while setting voucher name dropdown values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Fetches every ledger through the business layer into the ALL entry, which the dropdowns,
        /// the highlighters and ValidationInputLedgers read.
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                ILedgerBL ledgerBL = new LedgerBL();
                if (!ledgersMap.ContainsKey("SalesLedger"))
                {
                    ledgersMap["ALL"] = ledgerBL.GetAllLedgers();
                }
            }
            catch(Exception exc)
            {
                _logger.Error("Exception while populating party names. Exception " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Removes the cached ALL list; btnRefreshLedgers_Click calls it right before
        /// PopulateRequiredLedgers.
        /// </summary>
        private void ClearRequiredLedgers()
        {
            try
            {
                if (ledgersMap.ContainsKey("ALL"))
                {
                    ledgersMap.Remove("ALL");
                }
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while clearing required ledgers. Exception " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Sets up the form in an order the later steps rely on: runtime checks off, the company
        /// template cleared of old rows, ledgers and voucher types loaded, both dropdowns written
        /// into the chosen template file, and only then the file opened, which raises
        /// WorkbookLoaded to finish the sheet setup.
        /// </summary>
        private void JournalByColumnForm_Load(object sender, EventArgs e)
        {
            try
            {
                if(EntityMetadata != null && !string.IsNullOrWhiteSpace(EntityMetadata.CompanyName))
                {
                    // The window title adds the company name and the server port from the metadata
                    // when a name is known.
                    this.Text = EntityMetadata.CompanyName + " - JournalByColumn - ODBC Port: " + EntityMetadata.TallyServerPort;
                }

                // Sizes the designer's initial workbook before anything is opened; WorkbookLoaded
                // sizes the opened file again.
                SetSheetMaxRowCount();

                journalSpreadSheet.AllowFiltering = true;

                journalSpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
                journalSpreadSheet.ActiveSheet.UsedRange.AutofitRows();

                journalSpreadSheet.ActiveGrid.ShowComment = true;

                journalSpreadSheet.HistoryManager.Enabled = true;

                // Clearing the box raises CheckStateChanged, which sets doRunTimeChecks to false,
                // so the designer's checked state is overridden and event checks start off.
                cbRunTimeChecks.Checked = false;

                ClearTemplateFile();
                // Must precede SetLedgerNameDropdownValues, which reads the ALL entry.
                PopulateRequiredLedgers();
                PopulateVoucherTypes();
                SetLedgerNameDropdownValues();
                SetVoucherNameDropdownValues();

                // Opening raises journalSpreadSheet_WorkbookLoaded, where validations, events and
                // any imported entities are applied to the new sheet.
                journalSpreadSheet.Open(CsvTemplateFilePath);

                ResetProgressBar();
            }
            catch (Exception exc)
            {
                string error = "Exception while loading the journal form. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(error);
                // No detail flag is passed, so the user sees the generic message while the log
                // keeps the exception.
                ShowErrorMessage(error);
            }
        }

        /// <summary>
        /// Puts the bar in whole-text mode showing No Action In Progress at value 0; the value
        /// change redraws the label through progressBar_ValueChanged.
        /// </summary>
        private void ResetProgressBar()
        {
            try
            {
                this.IsFullMessage = true;
                ResetProgressBarValue("No Action In Progress.");
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
            }
        }

        /// <summary>
        /// Steps the bar by value; the change fires progressBar_ValueChanged, which rebuilds the
        /// count text. Errors are logged, not thrown.
        /// </summary>
        private void IncrementProgressBarValue(int value)
        {
            try
            {
                this.progressBar.Value += value;
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while incrementing the progress bar value. Exception: " + exc.Message);
            }
        }

        /// <summary>
        /// Delegates the company comparison to uiHelper; Upload and Verify refuse to continue when
        /// it returns false.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return uiHelper.IsTallyAndPririRaCompanyMatch(EntityMetadata);
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }


        /// <summary>
        /// Sets the bar back to 0 and replaces ActionName only when a non-blank name is given; a
        /// blank name keeps the previous text.
        /// </summary>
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
            catch (Exception exc)
            {
                _logger.Error("Exception while resetting the progress bar value. Exception: " + exc.Message);
            }
        }

        /// <summary>
        /// Upload path: company check, the same load and validation as Verify without rounding or
        /// success pop-up, then each NotStarted row is optionally pre-processed, turned into an XML
        /// request and sent. Statuses are written back to the sheet, the whole table is exported to
        /// a timestamped CSV under Output, and the user may open it.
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

                // A false result has already shown its own message or opened the ledger-creation
                // form, so nothing more is said here.
                if (!PopulateResultDataTableAndValidateData(false))
                {
                    return;
                }

                if(ResultDataTable.Rows.Count == 0)
                {
                    ShowErrorMessage("No data found to upload. Kindly enter valid data.", true);
                    return;
                }

                // The bar's maximum is the row count, so each processed row moves it by one.
                ShowProgressBar("Upload", ResultDataTable.Rows.Count);

                // Keeps the layout about to be uploaded as the company template, which the toggle
                // can reopen later.
                SaveTemplateFile();

                string resultFilePath = Path.Combine(AppDataFolder, @"Output");
                string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                resultFilePath = Path.Combine(resultFilePath, fileName);

                int index = 1;
                foreach (DataRow row in ResultDataTable.Rows)
                {
                    _logger.Info(string.Format("*****************START PROCESSING ROW #{0}***********************", index));
                    // Validation runs before the status test, so a row whose Status is anything
                    // but NotStarted after this call is skipped.
                    Validator.Validate(row, EntityMetadata);

                    if (!"NotStarted".Equals(row["Status"].ToString()))
                    {
                        _logger.Info(string.Format("*****************ROW #{0} IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************", index));
                        continue;
                    }

                    if (PreProcessorUploader != null)
                    {
                        _logger.Info("Start Preprocessing the row.");
                        this.PreProcessorUploader.Process(row);
                        _logger.Info("Successfull preprocessed the row.");
                    }

                    // Upload catches its own errors and marks the row Failed, so one bad row does
                    // not stop the loop.
                    Upload(row);

                    // Skipped rows do not advance the bar, so it can end below its maximum.
                    IncrementProgressBarValue(1);

                    _logger.Info(string.Format("*****************END PROCESSING ROW #{0}***********************", index));
                    index++;
                }

                int successCount = 0, failedCount = 0;
                // Writes every row's status back onto the sheet before the CSV export, so sheet
                // and file show the same result.
                PopulateUploadStatusDetails(out successCount, out failedCount);

                uiHelper.Export(resultFilePath, ResultDataTable);

                if (MessageBox.Show("Upload Completed!.\nResult CSV is also generated at " + resultFilePath +
                ". Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    // Opens the CSV with whatever program the shell associates with the .csv
                    // extension.
                    System.Diagnostics.Process.Start(resultFilePath);
                }
            }
            catch (DuplicateColumnException duExc)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(duExc));
                // PopulateResultDataTableAndValidateData rethrows this exception; its ColumnName
                // carries the repeated header.
                ShowErrorMessage(@"Sales With Inventory sheet has duplicate header: " + duExc.ColumnName, true);
            }
            catch (Exception exc)
            {
                string error = "Exception while uploading the file. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(error);
                ShowErrorMessage(error);
            }
        }

        /// <summary>
        /// Builds and sends the request for one row; only a TransactionType of JOURNAL, in any
        /// letter case, is handled. Any failure, including a blank or other type, is caught here
        /// and recorded on the row as Status Failed with the detail in StatusComments, so the
        /// caller keeps going.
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

                string requestXmlBody = string.Empty;

                if (transactionType.ToUpper() == "JOURNAL")
                {
                    requestXmlBody = GetJournalRequest(row);
                }
                else
                {
                    throw new Exception("Invalid Transaction Type.");
                }

                // An empty request body is not sent, and the row keeps whatever status it had.
                if (!string.IsNullOrWhiteSpace(requestXmlBody))
                {
                    uiHelper.SendRequest(row, requestXmlBody);
                }
            }
            catch (Exception exc)
            {
                string errorMessage = "Exception while uploading the data into tally. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc);
                row["StatusComments"] = errorMessage;
                row["Status"] = "Failed";

                _logger.Error(errorMessage);
            }
        }

        /// <summary>
        /// Fills the JournalBody template from the row's common fields, then adds one debit entry
        /// per Debit_Ledger_Name column and one credit entry per Credit_Ledger_Name column that has
        /// a non-blank name and a parseable amount in the very next column. Both kinds are spliced
        /// in just after the last closing INVOICEEXPORTLIST.LIST tag.
        /// </summary>
        private string GetJournalRequest(DataRow row)
        {
            try
            {
                Assembly assembly = Assembly.GetExecutingAssembly();

                // The templates are embedded resources of this assembly, named by default
                // namespace, folder and file name.
                StreamReader reader = new StreamReader(assembly.GetManifestResourceStream(@"JaldeTix.XmlRequestTemplate.JournalBody.xml"));
                StreamReader debitReader = new StreamReader(assembly.GetManifestResourceStream(@"JaldeTix.XmlRequestTemplate.DynamicJournalDebitEntry.xml"));
                StreamReader creditReader = new StreamReader(assembly.GetManifestResourceStream(@"JaldeTix.XmlRequestTemplate.DynamicJournalCreditEntry.xml"));

                string body = string.Empty, debitXmlTemplate = string.Empty, creditXmlTemplate = string.Empty;

                // Each using block disposes its reader, and with it the resource stream, once the
                // text is read.
                using (reader) { body = reader.ReadToEnd(); }
                using (creditReader) { creditXmlTemplate = creditReader.ReadToEnd(); }
                using (debitReader) { debitXmlTemplate = debitReader.ReadToEnd(); }

                int voucherNumberColIndex = row.Table.Columns["Voucher_Number"].Ordinal;

                //Replace Common Values
                string currentCompanyName = row["CompanyName"].ToString();
                body = body.Replace(@"@CompanyName", stringUtility.HandleSpecialCharacterForRequest(currentCompanyName));

                // Convert.ToDateTime parses with the current culture and the body takes the date
                // as yyyyMMdd; an unparseable date throws, and Upload then marks the row Failed.
                body = body.Replace(@"@VoucherDate", Convert.ToDateTime(row[@"Date"]).ToString("yyyyMMdd"));
                body = body.Replace(@"@VoucherType", stringUtility.HandleSpecialCharacterForRequest(row["Voucher_Type"].ToString()));
                body = body.Replace(@"@VoucherNumber", stringUtility.HandleSpecialCharacterForRequest(row["Voucher_Number"].ToString()));

                body = body.Replace(@"@Narration", stringUtility.HandleSpecialCharacterForRequest(row[@"Narration"].ToString()));

                // Computed once: inserting at this offset never moves the text before it, so the
                // offset stays valid for every later insert.
                int insertIndex = body.LastIndexOf("</INVOICEEXPORTLIST.LIST>") + "</INVOICEEXPORTLIST.LIST>".Length;

                string debitRequest = string.Empty;
                for (int count = 0; count < row.Table.Columns.Count; count++)
                {
                    string currentColumnName = row.Table.Columns[count].ColumnName;

                    // Contains rather than equality, so Debit_Ledger_Name_1, _2 and so on all
                    // match; the amount must sit in the column right after the ledger name.
                    if (currentColumnName.Contains("Debit_Ledger_Name"))
                    {
                        string debitLedgerName = row[currentColumnName].ToString();

                        if (string.IsNullOrWhiteSpace(debitLedgerName))
                        {
                            continue;
                        }

                        // The amount column is found by position, matching the sheet's layout of
                        // each ledger name followed by its amount, such as Debit_Ledger_Name_1
                        // then Debit_Amount_1.
                        string debitAmountCheckerColumn = row.Table.Columns[count + 1].ColumnName;

                        if (!decimal.TryParse(row[debitAmountCheckerColumn].ToString(), out decimal debitAmount))
                        {
                            continue;
                        }

                        // Debit amounts are sent negated while credit amounts go as typed: a debit
                        // of 500 becomes -500.
                        debitAmount = decimal.MinusOne * debitAmount;

                        // Each debit gets a fresh copy of the template, and the replacements below
                        // only touch its placeholders because earlier copies were already filled.
                        debitRequest += debitXmlTemplate + Environment.NewLine;
                        // The amount placeholder is replaced before the name one because
                        // @DebitAccount1 is also the start of @DebitAccount1Amount; the other
                        // order would leave Amount appended to the ledger name.
                        debitRequest = debitRequest.Replace(@"@DebitAccount1Amount", stringUtility.HandleSpecialCharacterForRequest(debitAmount.ToString()));
                        debitRequest = debitRequest.Replace(@"@DebitAccount1", stringUtility.HandleSpecialCharacterForRequest(debitLedgerName));
                    }
                    else if (currentColumnName.Contains("Credit_Ledger_Name"))
                    {
                        string creditLedgerName = row[currentColumnName].ToString();

                        if (string.IsNullOrWhiteSpace(creditLedgerName))
                        {
                            continue;
                        }

                        string creditAmountCheckerColumnName = row.Table.Columns[count + 1].ColumnName;
                        string creditAmount = row[creditAmountCheckerColumnName].ToString();

                        if (!decimal.TryParse(creditAmount, out decimal amount))
                        {
                            continue;
                        }

                        // Each credit copy is inserted at the same offset, so later credits end up
                        // before earlier ones in the body; the amount-then-name placeholder order
                        // is kept for the same reason as for debits.
                        body = body.Insert(insertIndex, creditXmlTemplate);

                        body = body.Replace(@"@CreditAccount1Amount", stringUtility.HandleSpecialCharacterForRequest(creditAmount));
                        body = body.Replace(@"@CreditAccount1", stringUtility.HandleSpecialCharacterForRequest(creditLedgerName));
                    }
                }

                // All debit entries go in last at the same offset, so they come before every
                // credit entry in the final XML.
                body = body.Insert(insertIndex, debitRequest);

                return body;
            }
            catch (Exception exc)
            {
                string error = "Exception while getting contra data. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(error);
                throw;
            }
        }

        /// <summary>
        /// Copies Status and StatusComments from ResultDataTable onto the sheet, table row k to
        /// sheet row actualDataStartRow + k, colours the status cell red for Failed and green
        /// otherwise, and counts both outcomes. Column positions are found again from the row-1
        /// headers first.
        /// </summary>
        private void PopulateUploadStatusDetails(out int successCount, out int failedCount)
        {
            try
            {

                int currentRowIndex = actualDataStartRow;

                successCount = 0;
                failedCount = 0;

                //Get the column header count
                var colCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for (int i = 0; i < colCount; i++)
                {
                    if ("Status".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        statusColumnIndex = i + 1;
                    }

                    if ("StatusComments".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        statusCommentsColumnIndex = i + 1;
                    }
                }

                foreach (DataRow row in ResultDataTable.Rows)
                {
                    string statusColumn = row["Status"].ToString();

                    journalSpreadSheet.ActiveSheet.Range[currentRowIndex, statusColumnIndex].Value = statusColumn;
                    journalSpreadSheet.ActiveSheet.Range[currentRowIndex, statusCommentsColumnIndex].Value = row["StatusComments"].ToString();
                    // Any status other than the exact text Failed, such as one a skipped row
                    // already carried, counts as success here.
                    journalSpreadSheet.ActiveSheet.Range[currentRowIndex, statusColumnIndex].CellStyle.Color = "Failed".Equals(statusColumn) ? Color.Red : Color.Green;
                    journalSpreadSheet.ActiveSheet.Range[currentRowIndex, statusColumnIndex].CellStyle.Font.Color = ExcelKnownColors.White;
                    journalSpreadSheet.ActiveSheet.Range[currentRowIndex, statusColumnIndex].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    journalSpreadSheet.ActiveSheet.Range[currentRowIndex, statusColumnIndex].CellStyle.FillPattern = ExcelPattern.Angle;
                    // Both changed cells are redrawn so the new values and colour show at once.
                    journalSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, statusColumnIndex);
                    journalSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, statusCommentsColumnIndex);

                    currentRowIndex++;

                    if ("Failed".Equals(statusColumn))
                    {
                        failedCount++;
                    }
                    else
                    {
                        successCount++;
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while populating the upload status details. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Drops and reloads the ALL ledger list so newly created names become acceptable to the
        /// checks; the dropdown lists in the template are not rebuilt here.
        /// </summary>
        private void btnRefreshLedgers_Click(object sender, EventArgs e)
        {
            try
            {
                ClearRequiredLedgers();
                PopulateRequiredLedgers();

                ShowSuccessMessage("Ledgers are refreshed successfully.");
            }
            catch (Exception exc)
            {
                string error = "Exception while refreshing ledgers. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(error);
                ShowErrorMessage(error);
            }
        }

        private void journalSpreadSheet_WorkbookLoaded(object sender, WorkbookLoadedEventArgs args)
        {
            try
            {
                if (journalSpreadSheet.Workbook != null && journalSpreadSheet.Workbook.Worksheets != null && journalSpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    // Forces the first worksheet active and resizes its grid to GetMaxRowCount, so
                    // large imports fit before the setup below.
                    journalSpreadSheet.ActiveSheet = journalSpreadSheet.Workbook.Worksheets[0];
                    SetSheetMaxRowCount();
                }

                // Setup runs when the workbook has at least one grid, so a file with a single
                // sheet also gets validations, events and imported entities.
                if (args.GridCollection != null && args.GridCollection.Count > 0)
                {
                    // Status colours, date and amount validations, cell events and number format
                    // are all set before the imported entities are written, so the entities land
                    // in a sheet whose columns and validations are already in place.
                    ResetStatusColumnBackColor();
                    SetDataTypeOnSheet();
                    SetCellEvents();
                    SetNumberFormat();
                    LoadImportedJournalEntities();
                    // Imported vouchers carry no voucher type; they get the default one, as the by row screen writes it.
                    SetDefaultVoucherType();
                }
            }
            catch (Exception exc)
            {
                string error = "Excetpion while handling workbook loaded event. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(error);
                ShowErrorMessage(error);
            }
        }

        /// <summary>
        /// Column set of the by-row import layout: one ledger line per row with a single
        /// Ledger_Name and either Debit_Amount or Credit_Amount, all held as strings.
        /// </summary>
        private DataTable GenerateDataTable()
        {
            try
            {
                DataTable dt = new DataTable
                {
                    Columns =
                        {
                            new DataColumn("Voucher_Type", typeof(string)),
                            new DataColumn("Date", typeof(string)),
                            new DataColumn("Voucher_Number", typeof(string)),
                            new DataColumn("Ledger_Name", typeof(string)),
                            new DataColumn("Debit_Amount", typeof(string)),
                            new DataColumn("Credit_Amount", typeof(string)),
                            new DataColumn("ControlCheck", typeof(string)),
                            new DataColumn("Narration", typeof(string)),
                            new DataColumn("Status", typeof(string)),
                            new DataColumn("StatusComments", typeof(string))
                        }
                };

                return dt;
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while generating data table. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Used when there are too many entities for the grid: writes every ledger line of every
        /// entity as its own by-row record with a blank row after each entity, exports the table as
        /// a timestamped Journal_ CSV under Import, and returns the path.
        /// </summary>
        private string GenerateSheetToImportData()
        {
            try
            {
                DataTable dt = GenerateDataTable();

                foreach (JournalEntity journalEntity in JournalEntities)
                {
                    if (journalEntity != null && journalEntity.JournalLedgerEntities != null && journalEntity.JournalLedgerEntities.Any())
                    {
                        foreach (JournalLedgerEntity journalLedgerEntity in journalEntity.JournalLedgerEntities)
                        {
                            DataRow row = dt.NewRow();
                            row["Date"] = journalEntity.TransactionDate.ToString("dd-MMM-yy");
                            row["Voucher_Number"] = journalEntity.VoucherNumber;
                            // Journal when the voucher list holds it, otherwise an empty string.
                            row["Voucher_Type"] = voucherTypes?.FirstOrDefault(v => v.Equals("Journal")) ?? string.Empty;
                            row["Narration"] = journalEntity.Narration ?? string.Empty;

                            row["Ledger_Name"] = journalLedgerEntity.LedgerName ?? string.Empty;

                            // The posting type is matched ignoring case; a line with any other
                            // type keeps both amount cells null.
                            if ("Debit".Equals(journalLedgerEntity.PostingType, StringComparison.InvariantCultureIgnoreCase))
                            {
                                row["Debit_Amount"] = journalLedgerEntity.Amount.ToString() ?? string.Empty;
                                row["Credit_Amount"] = string.Empty;
                            }
                            else if ("Credit".Equals(journalLedgerEntity.PostingType, StringComparison.InvariantCultureIgnoreCase))
                            {
                                row["Credit_Amount"] = journalLedgerEntity.Amount.ToString() ?? string.Empty;
                                row["Debit_Amount"] = string.Empty;
                            }

                            dt.Rows.Add(row);
                        }
                    }

                    // The separator row is added for every entity, including one skipped for
                    // having no ledger lines.
                    DataRow emptyRow = dt.NewRow();
                    dt.Rows.Add(emptyRow);
                }

                string resultFilePath = Path.Combine(AppDataFolder, @"Import");
                string fileName = @"Journal_" + DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                resultFilePath = Path.Combine(resultFilePath, fileName);

                uiHelper.Export(resultFilePath, dt);

                return resultFilePath;
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while generating sheet. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Grid size for the first sheet: the designer's DefaultRowCount (1001), or the entity
        /// count plus 10 when there are more entities. Example: 1500 entities give 1510 rows, 300
        /// give 1001.
        /// </summary>
        private int GetMaxRowCount()
        {
            try
            {
                if (JournalEntities != null && JournalEntities.Any() && JournalEntities.Count() > journalSpreadSheet.DefaultRowCount)
                {
                    return JournalEntities.Count() + 10;
                }
                else
                {
                    return journalSpreadSheet.DefaultRowCount;
                }
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while getting max row count. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Applies GetMaxRowCount both to the grid registered under the first worksheet's name and
        /// to the active grid; does nothing when there is no workbook or worksheet.
        /// </summary>
        private void SetSheetMaxRowCount()
        {
            try
            {
                if (journalSpreadSheet.Workbook != null && journalSpreadSheet.Workbook.Worksheets != null && journalSpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    IWorksheet worksheet = journalSpreadSheet.Workbook.Worksheets[0];
                    int maxRowCount = GetMaxRowCount();

                    journalSpreadSheet.GridCollection[worksheet.Name].RowCount = maxRowCount;

                    journalSpreadSheet.ActiveGrid.RowCount = maxRowCount;
                }
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while setting sheet max row count. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Places imported entities on the sheet when they fit: each entity takes one row from
        /// actualDataStartRow with date, voucher number and narration, and its k-th debit and k-th
        /// credit lines go into the k-th ledger and amount pairs, with missing pairs added as
        /// needed. When the count reaches the grid's row count it writes a by-row CSV instead and
        /// offers to open it. Stops with a message when any required column is missing.
        /// </summary>
        private void LoadImportedJournalEntities()
        {
            try
            {
                if (JournalEntities == null || !JournalEntities.Any())
                {
                    _logger.Info("JournalEntities are null or have no records. Skip the process.");
                    return;
                }

                // Load entities
                if (JournalEntities.Count < journalSpreadSheet.ActiveGrid.RowCount)
                {
                    // Reset so only this header scan decides; positions cached by earlier loads
                    // are not reused.
                    dateColumnIndex = -1;
                    debitLedgerNameColumnIndex = -1;
                    creditLedgerNameColumnIndex = -1;
                    creditAmountColumnIndex = -1;
                    debitAmountColumnIndex = -1;
                    voucherNumberColumnIndex = -1;
                    narrationColumnIndex = -1;

                    if (journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                    {
                        return;
                    }

                    // Headers are matched exactly, including the _1 suffix, so only the first
                    // debit and credit pairs are required here.
                    int colCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    for (int colIndex = 0; colIndex < colCount; colIndex++)
                    {
                        if ("Date".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                        {
                            dateColumnIndex = colIndex + 1;
                        }
                        else if ("Voucher_Number".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                        {
                            voucherNumberColumnIndex = colIndex + 1;
                        }
                        else if ("Debit_Ledger_Name_1".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                        {
                            debitLedgerNameColumnIndex = colIndex + 1;
                        }
                        else if ("Credit_Ledger_Name_1".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                        {
                            creditLedgerNameColumnIndex = colIndex + 1;
                        }
                        else if ("Credit_Amount_1".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                        {
                            creditAmountColumnIndex = colIndex + 1;
                        }
                        else if ("Debit_Amount_1".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                        {
                            debitAmountColumnIndex = colIndex + 1;
                        }
                        else if ("Narration".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                        {
                            narrationColumnIndex = colIndex + 1;
                        }
                    }

                    if (dateColumnIndex == -1)
                    {
                        ShowErrorMessage(@"Date column does not exists.", true);
                        return;
                    }
                    if (voucherNumberColumnIndex == -1)
                    {
                        ShowErrorMessage(@"Voucher_Number column does not exists.", true);
                        return;
                    }
                    if (debitLedgerNameColumnIndex == -1)
                    {
                        ShowErrorMessage(@"Debit_Ledger_Name_1 column does not exists.", true);
                        return;
                    }
                    if (creditLedgerNameColumnIndex == -1)
                    {
                        ShowErrorMessage(@"Credit_Ledger_Name_1 column does not exists.", true);
                        return;
                    }
                    if (creditAmountColumnIndex == -1)
                    {
                        ShowErrorMessage(@"Credit_Amount_1 column does not exists.", true);
                        return;
                    }
                    if (debitAmountColumnIndex == -1)
                    {
                        ShowErrorMessage(@"Debit_Amount_1 column does not exists.", true);
                        return;
                    }
                    if (narrationColumnIndex == -1)
                    {
                        ShowErrorMessage(@"Narration column does not exists.", true);
                        return;
                    }

                    // Populate Journal entities into sheet.
                    if (dateColumnIndex != -1 && voucherNumberColumnIndex != -1 &&
                        debitLedgerNameColumnIndex != -1 && creditLedgerNameColumnIndex != -1 &&
                        creditAmountColumnIndex != -1 && debitAmountColumnIndex != -1 && narrationColumnIndex != -1)
                    {
                        int currentRowIndex = actualDataStartRow;

                        foreach (JournalEntity journalEntity in JournalEntities)
                        {
                            if(journalEntity != null && journalEntity.JournalLedgerEntities != null && journalEntity.JournalLedgerEntities.Any())
                            {
                                // The date is written as dd-MMM-yy text: two-digit day,
                                // three-letter month and two-digit year.
                                journalSpreadSheet.ActiveSheet.Range[currentRowIndex, dateColumnIndex].Value = journalEntity.TransactionDate.ToString("dd-MMM-yy") ?? string.Empty;
                                journalSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, dateColumnIndex);
                                journalSpreadSheet.ActiveSheet.Range[currentRowIndex, voucherNumberColumnIndex].Value = journalEntity.VoucherNumber ?? string.Empty;
                                journalSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, voucherNumberColumnIndex);
                                journalSpreadSheet.ActiveSheet.Range[currentRowIndex, narrationColumnIndex].Value = journalEntity.Narration ?? string.Empty;
                                journalSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, narrationColumnIndex);

                                // The k-th debit and the k-th credit line go to the k-th
                                // pair of ledger and amount columns.
                                int debitCount = 0, creditCount = 0;
                                foreach (JournalLedgerEntity journalLedgerEntity in journalEntity.JournalLedgerEntities)
                                {
                                    // The posting type must be exactly Debit or Credit here; a
                                    // line with any other value is left off the sheet.
                                    if ("Debit".Equals(journalLedgerEntity.PostingType))
                                    {
                                        // Example: an entity with debits A and B and credit C
                                        // writes A into debit pair 1, B into debit pair 2 and C
                                        // into credit pair 1, inserting Debit_Ledger_Name_2 when
                                        // the sheet lacks it.
                                        int debitColumnIndex = GetLedgerPairColumnIndex("Debit", ++debitCount);
                                        journalSpreadSheet.ActiveSheet.Range[currentRowIndex, debitColumnIndex].Value = journalLedgerEntity.LedgerName ?? string.Empty;
                                        journalSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, debitColumnIndex);
                                        // The amount goes one column right of the ledger name, the
                                        // same pairing the upload reads.
                                        journalSpreadSheet.ActiveSheet.Range[currentRowIndex, debitColumnIndex + 1].Value = journalLedgerEntity.Amount.ToString() ?? string.Empty;
                                        journalSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, debitColumnIndex + 1);
                                    }
                                    else if ("Credit".Equals(journalLedgerEntity.PostingType))
                                    {
                                        int creditColumnIndex = GetLedgerPairColumnIndex("Credit", ++creditCount);
                                        journalSpreadSheet.ActiveSheet.Range[currentRowIndex, creditColumnIndex].Value = journalLedgerEntity.LedgerName ?? string.Empty;
                                        journalSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, creditColumnIndex);
                                        journalSpreadSheet.ActiveSheet.Range[currentRowIndex, creditColumnIndex + 1].Value = journalLedgerEntity.Amount.ToString() ?? string.Empty;
                                        journalSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, creditColumnIndex + 1);
                                    }
                                }

                                // Only entities with ledger lines take a row, so skipped entities
                                // leave no gap.
                                currentRowIndex++;
                            }
                        }
                    }
                }
                else
                {
                    // Too many entities for the grid: nothing is written to the sheet.
                    string resultFilePath = GenerateSheetToImportData();

                    if (MessageBox.Show(@"Journal Import Sheet is successfully created at " + resultFilePath +
                        ".. Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        System.Diagnostics.Process.Start(resultFilePath);
                    }
                }
            }
            catch(Exception exc)
            {
                _logger.Error("Exception while loading imported journal entities. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// The one-based column of the pair's ledger name, say Debit_Ledger_Name_2; its amount
        /// column follows it, as the upload reads it. A pair the sheet lacks is inserted right of
        /// the pair before it, which moves the narration column two places right.
        /// </summary>
        private int GetLedgerPairColumnIndex(string postingType, int pair)
        {
            // Header scan of row 1 for the exact pair name, such as Credit_Ledger_Name_3.
            int colCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
            for (int colIndex = 0; colIndex < colCount; colIndex++)
            {
                if ((postingType + "_Ledger_Name_" + pair).Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                {
                    return colIndex + 1;
                }
            }

            // Recurses to the previous pair to find where to insert; the recursion ends at pair 1,
            // which LoadImportedJournalEntities has already checked exists. Example: pair 2 found
            // at column 8, so pair 3 is inserted at column 10, after pair 2's amount in column 9.
            int columnIndex = GetLedgerPairColumnIndex(postingType, pair - 1) + 2;
            // Two inserts at the same index make room for the name and the amount columns, whose
            // headers are then written into row 1.
            journalSpreadSheet.ActiveSheet.InsertColumn(columnIndex);
            journalSpreadSheet.ActiveSheet.InsertColumn(columnIndex);
            journalSpreadSheet.ActiveSheet.Range[1, columnIndex].Value = postingType + "_Ledger_Name_" + pair;
            journalSpreadSheet.ActiveSheet.Range[1, columnIndex + 1].Value = postingType + "_Amount_" + pair;
            narrationColumnIndex += 2;
            return columnIndex;
        }

        /// <summary>
        /// Attaches the edit, value-change, paste, key, scroll and column-insert handlers to the
        /// active grid and sheet of the workbook just loaded; WorkbookLoaded calls it on each open.
        /// </summary>
        private void SetCellEvents()
        {
            try
            {
                this.journalSpreadSheet.ActiveGrid.CurrentCellBeginEdit += new Gridcommon.CurrentCellBeginEditEventHandler(ActiveGrid_CurrentCellBeginEdit);
                this.journalSpreadSheet.ActiveGrid.CurrentCellEndEdit += new Gridcommon.CurrentCellEndEditEventHandler(ActiveGrid_CurrentCellEndEdit);
                this.journalSpreadSheet.ActiveSheet.CellValueChanged += new Syncfusion.XlsIO.Implementation.RangeImpl.CellValueChangedEventHandler(ActiveSheet_CellValueChanged);
                this.journalSpreadSheet.CopyPaste.Pasted += new Syncfusion.Windows.Forms.Spreadsheet.Helpers.SpreadsheetPastedEventHandler(CopyPaste_Pasted);
                this.journalSpreadSheet.ActiveGrid.PreviewKeyDown += new PreviewKeyDownEventHandler(ActiveGrid_PreviewKeyDown);
                this.journalSpreadSheet.ActiveGrid.VScrollBar.ValueChanged += new EventHandler(VScrollBar_ValueChanged);
                this.journalSpreadSheet.ActiveGrid.Model.ColumnsInserted += new Grid.GridRangeInsertedEventHandler(Model_ColumnsInserted);

            }
            catch (Exception exc)
            {
                _logger.Error("Exception while setting read only columns in sheet. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Blocks typing in the Status and StatusComments columns, judged by the edited column's
        /// cell in row actualDataStartRow - 1; those cells are written only by the upload.
        /// </summary>
        private void ActiveGrid_CurrentCellBeginEdit(object sender, Gridcommon.CurrentCellBeginEditEventArgs e)
        {
            try
            {
                //if cell is status column then cancel cell edit
                if ("Status".Equals(journalSpreadSheet.ActiveSheet.Range[actualDataStartRow - 1, e.RowcolumnIndex.ColumnIndex].Value) ||
                        "StatusComments".Equals(journalSpreadSheet.ActiveSheet.Range[actualDataStartRow - 1, e.RowcolumnIndex.ColumnIndex].Value))
                {
                    e.Cancel = true;
                }

            }
            catch (Exception exc)
            {
                string error = "Exception while cell begin edit. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(error);
                ShowErrorMessage(error);
            }
        }

        /// <summary>
        /// Gives a newly inserted column a header by copying the nearest non-blank row-1 header at
        /// or left of the insert position. Example: inserting at column 6 right after
        /// Debit_Amount_1 in column 5 labels column 6 Debit_Amount_1, so the prefix-based checks
        /// treat it as an amount column too.
        /// </summary>
        private void Model_ColumnsInserted(object sender, Grid.GridRangeInsertedEventArgs e)
        {
            try
            {
                for (int i = e.InsertAt; i > 0; i--)
                {
                    if (!string.IsNullOrWhiteSpace(journalSpreadSheet.ActiveSheet.Range[actualDataStartRow - 2, i].Value))
                    {
                        journalSpreadSheet.ActiveSheet.Range[actualDataStartRow - 2, e.InsertAt].Value = journalSpreadSheet.ActiveSheet.Range[actualDataStartRow - 2, i].Value;
                        break;
                    }
                }
            }
            catch (Exception exc)
            {
                string error = "Exception while handling inserted columns event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(error);
                ShowErrorMessage(error);
            }
        }

        /// <summary>
        /// Grows the sheet while scrolling: when the next scroll line comes within 20 rows of the
        /// end, 500 rows are appended to both the sheet and the grid model, and date, amount and
        /// number formats are reapplied to cover them. Example: 1001 rows and a next line of 981
        /// give 1501 rows.
        /// </summary>
        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Fixed counts parsed from text: 500 rows added per step, triggered within 20 rows
                // of the end.
                int AddedRows = Convert.ToInt32("500");
                var ReachLastRowOfSheet = Convert.ToInt32("20");

                int columnIndex;
                double scrollLineIndex;

                journalSpreadSheet.ActiveGrid.ScrollRows.GetScrollLineIndex(out columnIndex, out scrollLineIndex);

                int index = journalSpreadSheet.ActiveGrid.ScrollRows.GetNextScrollLineIndex(columnIndex);

                if (index >= journalSpreadSheet.ActiveGrid.RowCount - ReachLastRowOfSheet)
                {
                    // Sheet and grid model get the same insert so their row counts stay in step.
                    this.journalSpreadSheet.ActiveSheet.InsertRow(this.journalSpreadSheet.ActiveGrid.RowCount, AddedRows);
                    this.journalSpreadSheet.ActiveGrid.Model.InsertRows(this.journalSpreadSheet.ActiveGrid.RowCount, AddedRows);

                    SetDataTypeOnSheet();
                    SetNumberFormat();

                    this.journalSpreadSheet.Invalidate();
                }
            }
            catch (Exception exc)
            {
                string error = "Exception while handling vsscroll bar value changed event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(error);
                ShowErrorMessage(error);
            }
        }

        /// <summary>
        /// Keyboard shortcuts on the grid: Ctrl+Shift+Plus inserts a row above the current one,
        /// Ctrl+Shift+Minus deletes the current row, and Alt+D copies the cell above into the
        /// current cell; both the main and the numeric keypad plus and minus keys work.
        /// </summary>
        private void ActiveGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                //check ctrl + shift + plus
                if (e.KeyData == (Keys.Control | Keys.Shift | Keys.Oemplus) ||
                    e.KeyData == (Keys.Control | Keys.Shift | Keys.Add))
                {
                    //insert row above current row
                    this.journalSpreadSheet.ActiveSheet.InsertRow(this.journalSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    // The grid model gets the matching insert, as in the scroll handler, so it
                    // stays aligned with the sheet.
                    this.journalSpreadSheet.ActiveGrid.Model.InsertRows(this.journalSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);

                }

                //check ctrl + shift + minus
                if (e.KeyData == (Keys.Control | Keys.Shift | Keys.OemMinus) ||
                    e.KeyData == (Keys.Control | Keys.Shift | Keys.Subtract))
                {
                    //Delete current Row
                    this.journalSpreadSheet.ActiveSheet.DeleteRow(this.journalSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    this.journalSpreadSheet.ActiveGrid.Model.RemoveRows(this.journalSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);

                }

                //Check ALT + D to copy data from above row
                if (e.KeyData == (Keys.Alt | Keys.D))
                {
                    int rowIndex = journalSpreadSheet.ActiveGrid.CurrentCell.RowIndex;
                    int columnIndex = journalSpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;

                    // Row 1 has nothing above it, so Alt+D does nothing there.
                    if (rowIndex > 1)
                    {
                        string abovevalue = journalSpreadSheet.ActiveSheet.Range[rowIndex - 1, columnIndex].Value;
                        journalSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = abovevalue;
                        journalSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                    }
                }
            }
            catch (Exception exc)
            {
                string error = "Exception while handling preview key down event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(error);
                ShowErrorMessage(error);
            }
        }

        /// <summary>
        /// Runs the same per-cell checks as the edit handler when a data cell's value really
        /// changes. It returns early when checks are off, during a paste, while it is already
        /// running, above the first data row, or when old and new values are equal.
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

                if (object.Equals(e.OldValue, e.NewValue))
                {
                    return;
                }

                // Set before any cell is written, because the checks below write cells that would
                // raise this event again.
                cellValueChangedEventTriggered = true;

                // The status column positions come from the last header scan; for those columns
                // only the progress text differs.
                if (statusColumnIndex.Equals(e.Range.Column) || statusCommentsColumnIndex.Equals(e.Range.Column))
                {
                    ShowProgressBar($"Refreshing Status Column for row # {e.Range.Row}", 1, true);
                }
                else
                {
                    ShowProgressBar($"Data Validation is in progress for row # {e.Range.Row}.", 1, true);
                }
                IncrementProgressBarValue(1);


                var cellValue = e.NewValue != null ? e.NewValue.ToString() : string.Empty;
                HandleRunTimeCalculations(e.Range.Row, e.Range.Column, cellValue);
                SetTotalRecords();

                ResetProgressBar();

                // Cleared here and again in the catch, so an exception does not leave later checks
                // blocked.
                cellValueChangedEventTriggered = false;
            }
            catch (Exception exc)
            {
                cellValueChangedEventTriggered = false;
                string error = "Exception while handling cell value changed event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(error);
                ShowErrorMessage(error);
            }
        }

        /// <summary>
        /// Sets the text mode and the bar's Maximum before zeroing the value, so the label drawn
        /// for value 0 already uses the new action and total.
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
            catch (Exception exc)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
            }
        }

        /// <summary>
        /// With runtime checks on, re-runs the per-cell checks on every cell of a pasted block at
        /// or below the first data row, stepping the bar once per row, then recounts records. The
        /// finally block clears the paste flag on every exit, including the early return for pastes
        /// that start above the data.
        /// </summary>
        private void CopyPaste_Pasted(object sender, Syncfusion.Windows.Forms.Spreadsheet.Helpers.SpreadsheetPastedEventArgs e)
        {
            try
            {
                if (!doRunTimeChecks)
                {
                    return;
                }

                // Avoid cell value changed event interruption.
                copyPasteEventTriggered = true;

                if (e.TargetRange.Top < actualDataStartRow)
                {
                    return;
                }
                else if (e.TargetRange.IsCells)
                {
                    int firstRowIndex = e.TargetRange.Top;
                    int lastRowIndex = e.TargetRange.Bottom;
                    int firstColmIndex = e.TargetRange.Left;
                    int lastColIndex = e.TargetRange.Right;

                    // The total is the number of pasted rows: pasting rows 5 to 9 gives 5.
                    ShowProgressBar("Data Validation is in progress", lastRowIndex - firstRowIndex + 1);

                    for (int rowIndex = firstRowIndex; rowIndex <= lastRowIndex; rowIndex++)
                    {
                        IncrementProgressBarValue(1);
                        for (int colIndex = firstColmIndex; colIndex <= lastColIndex; colIndex++)
                        {
                            // Reads DisplayText, the formatted value the user sees, not the raw
                            // Value.
                            string cellValue = journalSpreadSheet.ActiveSheet.Range[rowIndex, colIndex].DisplayText;
                            HandleRunTimeCalculations(rowIndex, colIndex, cellValue);
                        }
                    }

                    SetTotalRecords();

                    ResetProgressBar();
                }

                return;
            }
            catch (Exception exception)
            {
                string error = "Exception while handling paste event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(error);
                ShowErrorMessage(error);
            }
            finally
            {
                copyPasteEventTriggered = false;
            }
        }

        /// <summary>
        /// Case-insensitive lookup in voucherTypes; blank input or an empty list gives false.
        /// </summary>
        private bool IsValidVoucherType(string voucherType)
        {
            try
            {
                if(string.IsNullOrWhiteSpace(voucherType))
                {
                    return false;
                }

                if(voucherTypes != null)
                {
                    foreach(var vType in voucherTypes)
                    {
                        if(!string.IsNullOrWhiteSpace(vType) && vType.ToUpper().Equals(voucherType.ToUpper()))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while checking is voucher type is valid or not. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Acts only on a column whose cell in row actualDataStartRow - 1 reads Voucher_Type, and
        /// only when voucher types are loaded: an unknown value gets a comment and a valid one has
        /// any old comment removed.
        /// </summary>
        private void HighlightMissingVoucherChildType(int currentRowIndex, int currentColumnIndex, string salesChildVoucherType)
        {
            try
            {
                if ("Voucher_Type".Equals(journalSpreadSheet.ActiveSheet.Range[actualDataStartRow - 1, currentColumnIndex].Value) &&
                        voucherTypes != null && voucherTypes.Count > 0)
                {
                    if (!IsValidVoucherType(salesChildVoucherType))
                    {
                        journalSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = @"Voucher Type does not exists in tally.";
                        journalSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (journalSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        journalSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        journalSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch(Exception exc)
            {
                _logger.Error("Exception while highlighting missing voucher child type name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// For a column whose row-1 header starts with Debit_Ledger_Name or Credit_Ledger_Name,
        /// adds a comment when the name matches no ALL ledger ignoring case and removes an old
        /// comment when it does. A blank name counts as a match, so clearing a cell clears its
        /// comment; nothing happens when the ALL list is absent.
        /// </summary>
        private void HighlightMissingLedgerName(int currentRowIndex, int currentColumnIndex, string ledgerName)
        {
            try
            {
                if (journalSpreadSheet.ActiveSheet.Range[actualDataStartRow - 2, currentColumnIndex].Value.StartsWith("Debit_Ledger_Name") ||
                    journalSpreadSheet.ActiveSheet.Range[actualDataStartRow - 2, currentColumnIndex].Value.StartsWith("Credit_Ledger_Name"))
                {
                    if (ledgersMap.ContainsKey("ALL"))
                    {
                        List<Ledger> ledgers = ledgersMap["ALL"];
                        
                        bool matchFound = false;
                        foreach (Ledger ledger in ledgers)
                        {
                            if (string.IsNullOrWhiteSpace(ledgerName) || (ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && ledgerName.ToUpper().Equals(ledger.Name.ToUpper())))
                            {
                                matchFound = true;
                                break;
                            }
                        }

                        if (!matchFound)
                        {
                            journalSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = @"Ledger does not exists in tally.";
                            journalSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                        else if (journalSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                        {
                            journalSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                            journalSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while highlighting missing sales ledger name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Runs the three per-cell checks; each one decides from the column's headers whether it
        /// applies, so any cell may be passed in. Returns at once on an empty sheet.
        /// </summary>
        private void HandleRunTimeCalculations(int rowIndex, int colIndex, string newValue)
        {
            try
            {
                if (journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int colCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                // The ledger and control checks look at row-1 headers, the voucher-type check at
                // row actualDataStartRow - 1.
                HighlightMissingLedgerName(rowIndex, colIndex, newValue);
                HighlightMissingVoucherChildType(rowIndex, colIndex, newValue);
                SetAndHighlightControlCheck(rowIndex, colIndex, newValue);
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while handling run time calculations. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// After an edit in a data row, finds the Status and StatusComments columns again, shows a
        /// one-step progress message, runs the per-cell checks on the edited cell's displayed text,
        /// then recounts records.
        /// </summary>
        private void ActiveGrid_CurrentCellEndEdit(object sender, Gridcommon.CurrentCellEndEditEventArgs e)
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

                int colCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for (int i = 0; i < colCount; i++)
                {
                    if ("Status".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        statusColumnIndex = i + 1;
                    }

                    if ("StatusComments".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        statusCommentsColumnIndex = i + 1;
                    }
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

                var cellValue = journalSpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].DisplayText;
                HandleRunTimeCalculations(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, cellValue);

                SetTotalRecords();

                ResetProgressBar();
            }
            catch (Exception exc)
            {
                string error = "Exception while handling cell end edit event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(error);
                ShowErrorMessage(error);
            }
        }

        /// <summary>
        /// Puts the record label back to its bare caption after the template is reopened.
        /// </summary>
        private void ResetSummary()
        {
            try
            {
                lblTotalRecord.Text = @"Total Records: ";
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while resetting the summary. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// When the changed column's row-1 header starts with Credit_Amount or Debit_Amount, sums
        /// every Debit_Amount and Credit_Amount cell of that row, writes debit minus credit into
        /// the Control Check column and comments the cell when the result is not zero. Example:
        /// debits 1000 and 500 against a credit of 1400 give 100 and a comment; a credit of 1500
        /// gives 0 and clears it.
        /// </summary>
        private void SetAndHighlightControlCheck(int rowIndex, int colIndex, string newValue)
        {
            try
            {
                if (journalSpreadSheet.ActiveSheet.Range[actualDataStartRow - 2, colIndex].Value.StartsWith("Credit_Amount") ||
                    journalSpreadSheet.ActiveSheet.Range[actualDataStartRow - 2, colIndex].Value.StartsWith("Debit_Amount"))
                {
                    decimal totalCreditAmount = 0, totalDebitAmount = 0, controlDiff = 0;

                    var rowCount = journalSpreadSheet.ActiveGrid.RowCount;
                    var colCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();


                    for (int i = 0; i < colCount; i++)
                    {
                        if ("Control Check".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                        {
                            controlSpaceCheckColumnIndex = i + 1;
                            break;
                        }
                    }

                    // Amounts that are blank or do not parse as decimal are left out of the sums.
                    for (int rIndex = 1; rIndex < colCount; rIndex++)
                    {
                        if (journalSpreadSheet.ActiveSheet.Range[actualDataStartRow - 2, rIndex].Value.ToUpper().StartsWith("Debit_Amount".ToUpper()))
                        {
                            string debitAmount = journalSpreadSheet.ActiveSheet.Range[rowIndex, rIndex].Value;
                            if (!string.IsNullOrWhiteSpace(debitAmount) && decimal.TryParse(debitAmount, out decimal debitAmountVal))
                            {
                                totalDebitAmount += debitAmountVal;
                            }
                        }

                        if (journalSpreadSheet.ActiveSheet.Range[actualDataStartRow - 2, rIndex].Value.ToUpper().StartsWith("Credit_Amount".ToUpper()))
                        {
                            string creditAmount = journalSpreadSheet.ActiveSheet.Range[rowIndex, rIndex].Value;
                            if (!string.IsNullOrWhiteSpace(creditAmount) && decimal.TryParse(creditAmount, out decimal creditAmountVal))
                            {
                                totalCreditAmount += creditAmountVal;
                            }
                        }
                    }

                    controlDiff = totalDebitAmount - totalCreditAmount;
                    // controlSpaceCheckColumnIndex keeps its previous value when no Control Check
                    // header is found.
                    journalSpreadSheet.ActiveSheet.Range[rowIndex, controlSpaceCheckColumnIndex].Value = controlDiff.ToString();

                    if (controlDiff != 0)
                    {
                        journalSpreadSheet.ActiveSheet.Range[rowIndex, controlSpaceCheckColumnIndex].AddComment().Text = "Sum Of Credit and Debit Amount should be 0.";
                        journalSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, controlSpaceCheckColumnIndex);
                    }
                    else if (journalSpreadSheet.ActiveSheet.Range[rowIndex, controlSpaceCheckColumnIndex].Comment != null)
                    {
                        journalSpreadSheet.ActiveSheet.Range[rowIndex, controlSpaceCheckColumnIndex].Comment.Remove();
                        journalSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, controlSpaceCheckColumnIndex);
                    }
                }
            }
            catch(Exception exc)
            {
                _logger.Error("Exception while setting and highlighting control code. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Applies a 0.00 number format, from the first data row up to the grid's row count, to
        /// every column whose row-1 header is exactly Amount.
        /// </summary>
        private void SetNumberFormat()
        {
            try
            {
                var rowCount = journalSpreadSheet.ActiveGrid.RowCount;
                var colCount = journalSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                List<int> colIndex = new List<int>();
                for (int i = 0; i < colCount; i++)
                {
                    if ("Amount".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        colIndex.Add(i + 1);
                    }
                }

                foreach (var cIndex in colIndex)
                {
                    for (int rIndex = actualDataStartRow; rIndex < rowCount; rIndex++)
                    {
                        journalSpreadSheet.ActiveSheet.Range[rIndex, cIndex].NumberFormat = @"0.00";
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while setting number format. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Reapplies the date and amount validations; called on workbook load and after scrolling
        /// adds rows.
        /// </summary>
        private void SetDataTypeOnSheet()
        {
            try
            {
                if (journalSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    SetOrderDateColumnDataType();
                    SetColumnDataType();
                }
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while setting data type on sheet. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Every column whose header starts with Debit_Amount or Credit_Amount gets a Decimal
        /// validation in each row from actualDataStartRow to RowCount; the bound is
        /// decimal.MinValue with greater-or-equal, so any decimal passes and non-numeric input is
        /// stopped by the error box.
        /// </summary>
        private void SetColumnDataType()
        {
            try
            {
                //Get the row count
                var rowCount = journalSpreadSheet.ActiveGrid.RowCount;

                if (journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                //Get the column header count
                var colCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                List<int> creditAndDebitColIndex = new List<int>();
                for (int i = 0; i < colCount; i++)
                {
                    if (journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText.StartsWith("Debit_Amount") ||
                        journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText.StartsWith("Credit_Amount"))
                    {
                        creditAndDebitColIndex.Add(i + 1);
                    }
                }

                foreach (var cIndex in creditAndDebitColIndex)
                {
                    // The upper bound is RowCount inclusive.
                    for (int rIndex = actualDataStartRow; rIndex < rowCount + 1; rIndex++)
                    {
                        IDataValidation validationTextBox = journalSpreadSheet.ActiveSheet.Range[rIndex, cIndex].DataValidation;
                        validationTextBox.AllowType = Syncfusion.XlsIO.ExcelDataType.Decimal;
                        validationTextBox.ErrorBoxText = "Only Decimal Values are allowed.";
                        validationTextBox.ErrorBoxTitle = "Error";
                        validationTextBox.ErrorStyle = ExcelErrorStyle.Stop;
                        validationTextBox.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        validationTextBox.FirstFormula = decimal.MinValue.ToString();
                        validationTextBox.ShowPromptBox = true;
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while setting amount columns data type. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Finds the Date column and gives each data row a Date validation with a stop error; shows
        /// an error and returns when no Date header is known.
        /// </summary>
        private void SetOrderDateColumnDataType()
        {
            try
            {
                if (journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                var rowCount = journalSpreadSheet.ActiveGrid.RowCount;

                if (rowCount > 0)
                {
                    var colCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    for (int i = 0; i < colCount; i++)
                    {
                        if ("Date".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                        {
                            dateColumnIndex = i + 1;
                            break;
                        }
                    }

                    if (dateColumnIndex == -1)
                    {
                        ShowErrorMessage(@"Date column does not exists.", true);
                        return;
                    }

                    for (int i = actualDataStartRow; i < rowCount + 1; i++)
                    {
                        IDataValidation validationTextBox = journalSpreadSheet.ActiveSheet.Range[i, dateColumnIndex].DataValidation;
                        validationTextBox.AllowType = Syncfusion.XlsIO.ExcelDataType.Date;
                        validationTextBox.ErrorBoxText = "Only Date values are allowed.";
                        validationTextBox.ErrorBoxTitle = "Error";
                        validationTextBox.ErrorStyle = ExcelErrorStyle.Stop;
                        validationTextBox.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        // Serial 1 is the first spreadsheet date, so every real date passes.
                        validationTextBox.FirstFormula = "1";
                        validationTextBox.ShowPromptBox = true;
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while setting invoice date column data type. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Keeps doRunTimeChecks in step with the box; raised by user clicks and by Load setting it
        /// false.
        /// </summary>
        private void cbRunTimeChecks_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                doRunTimeChecks = cbRunTimeChecks.Checked;
            }
            catch (Exception exc)
            {
                string error = "Exception while handling runtime checks checkbox event. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(error);
                ShowErrorMessage(error);
            }
        }

        /// <summary>
        /// Fills blank Voucher_Type cells in each data row up to the first fully blank row: with
        /// one voucher type it uses that one, with several it uses Journal when present, and with
        /// none it does nothing.
        /// </summary>
        private void SetDefaultVoucherType()
        {
            try
            {
                if(voucherTypes != null && voucherTypes.Count() == 1)
                {
                    string voucherType = voucherTypes[0];

                    var rowCount = journalSpreadSheet.ActiveGrid.RowCount;

                    if (rowCount > 0)
                    {
                        var colCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                        for (int i = 0; i < colCount; i++)
                        {
                            if ("Voucher_Type".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                            {
                                voucherTypeColumnIndex = i + 1;
                                break;
                            }
                        }

                        for (int i = actualDataStartRow; i < rowCount + 1; i++)
                        {
                            //Stop at first blank row
                            if (journalSpreadSheet.ActiveSheet.Range[i, 1, i, colCount].IsBlank)
                            {
                                break;
                            }

                            // Only blank cells are filled; a voucher type already typed is kept.
                            if(voucherTypeColumnIndex != -1 && string.IsNullOrWhiteSpace(journalSpreadSheet.ActiveSheet.Range[i, voucherTypeColumnIndex].Value))
                            {
                                journalSpreadSheet.ActiveSheet.Range[i, voucherTypeColumnIndex].Value = voucherType.ToString();
                                journalSpreadSheet.ActiveGrid.InvalidateCell(i, voucherTypeColumnIndex);
                            }
                        }
                    }
                }
                else if (voucherTypes != null && voucherTypes.Count() > 1)
                {
                    // With several types only an exact Journal entry is used; without one the
                    // method logs and stops.
                    string journalChildVoucherType = voucherTypes.FirstOrDefault(s => s.Equals("Journal"));
                    if (string.IsNullOrWhiteSpace(journalChildVoucherType))
                    {
                        _logger.Info("journalChildVoucherType is null, empty or whitespace. Not able to set Journal as Voucher Type.");
                        return;
                    }

                    var rowCount = journalSpreadSheet.ActiveGrid.RowCount;
                    
                    if (rowCount > 0)
                    {
                        var colCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                        for (int i = 0; i < colCount; i++)
                        {
                            if ("Voucher_Type".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                            {
                                voucherTypeColumnIndex = i + 1;
                                break;
                            }
                        }

                        for (int i = actualDataStartRow; i < rowCount + 1; i++)
                        {
                            //Stop at first blank row
                            if (journalSpreadSheet.ActiveSheet.Range[i, 1, i, colCount].IsBlank)
                            {
                                break;
                            }

                            if (voucherTypeColumnIndex != -1 && string.IsNullOrWhiteSpace(journalSpreadSheet.ActiveSheet.Range[i, voucherTypeColumnIndex].Value))
                            {
                                journalSpreadSheet.ActiveSheet.Range[i, voucherTypeColumnIndex].Value = journalChildVoucherType.ToString();
                                journalSpreadSheet.ActiveGrid.InvalidateCell(i, voucherTypeColumnIndex);
                            }
                        }
                    }
                }
            }
            catch(Exception exc)
            {
                _logger.Error("Exception while setting default voucher type. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Verify path: company check, blank voucher types filled in, then the full load and
        /// validation with rounding and a success pop-up when nothing is wrong.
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
                PopulateResultDataTableAndValidateData(true);
            }
            catch (DuplicateColumnException duExc)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(duExc));
                ShowErrorMessage(@"Sales With Inventory sheet has duplicate header: " + duExc.ColumnName, true);
            }
            catch (Exception exc)
            {
                string error = "Exception while verifying the input sheet. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(error);
                ShowErrorMessage(error);
            }
        }

        /// <summary>
        /// Saves the workbook as shown to the given path; the pre-processor loader then reads the
        /// data from that file.
        /// </summary>
        private void SaveInputFile(string inputFilePath)
        {
            try
            {
                journalSpreadSheet.SaveAs(inputFilePath);
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while saving input sheet. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Creates new loader, uploader and validator instances on each run, so every verify or
        /// upload uses the current metadata, including the FilePath just set.
        /// </summary>
        private void SetPreProcessors()
        {
            try
            {
                //Set PreProcessorLoader
                PreProcessorLoader = new PreProcessorLoader.JournalByColumnPreProcessorLoader(EntityMetadata, inputLedgers);

                //Set PreProcessor uploader
                PreProcessorUploader = new PreProcessorUploader.JournalByColumnPreProcessorUploader(EntityMetadata);

                //Set Validator
                Validator = new PreProcessorUploader.Validator.JournalByColumnValidator();
            }
            catch(Exception exc)
            {
                _logger.Error("Exception while setting pre processors. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Rounds every amount cell, in columns whose row-1 header contains Amount, to two decimals
        /// for rows from actualDataStartRow to the first fully blank row. Only the Verify path
        /// calls it.
        /// </summary>
        private void RoundOffColumn()
        {
            try
            {
                if (journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                var colCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                var rowCount = journalSpreadSheet.ActiveGrid.RowCount;

                for (int rIndex = actualDataStartRow; rIndex < rowCount + 1; rIndex++)
                {
                    //Stop at first blank row
                    if (journalSpreadSheet.ActiveSheet.Range[rIndex, 1, rIndex, colCount].IsBlank)
                    {
                        break;
                    }

                    for (int colIndex = 0; colIndex < colCount; colIndex++)
                    {
                        if (journalSpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText.Contains("Amount"))
                        {
                            var displayText = journalSpreadSheet.ActiveSheet.Range[rIndex, colIndex + 1].DisplayText;

                            // Runs when either the raw value or the displayed text is non-blank.
                            if (!string.IsNullOrWhiteSpace(journalSpreadSheet.ActiveSheet.Range[rIndex, colIndex + 1].Value) || !string.IsNullOrWhiteSpace(displayText))
                            {
                                decimal roundOffVal = RoundingCellValue(rIndex, colIndex + 1, 2);

                                // Writes back only when the displayed text parses, because
                                // RoundingCellValue returns 0 when it does not.
                                if (decimal.TryParse(journalSpreadSheet.ActiveSheet.Range[rIndex, colIndex + 1].DisplayText, out decimal parsedDisplay))
                                {
                                    journalSpreadSheet.ActiveSheet.Range[rIndex, colIndex + 1].Value = roundOffVal.ToString();
                                    journalSpreadSheet.ActiveGrid.InvalidateCell(rIndex, colIndex + 1);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                string error = "Exception while rounding off inventory qty. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(error);
                ShowErrorMessage(error);
            }
        }

        /// <summary>
        /// True when the text is blank, has no dot, or has at most two digits after the first dot.
        /// Example: 12.5 gives 1 digit and true; 12.345 gives 6 - 2 - 1 = 3 digits and false.
        /// </summary>
        private bool HasValidDecimal(string s)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(s) || s.IndexOf(".") == -1)
                {
                    return true;
                }
                else
                {
                    return (s.Length - s.IndexOf(".") - 1) <= 2;
                }
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while checking is Decimal has valid decimal points. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Rounds the cell's raw value, then its displayed text, away from zero whenever either has
        /// more than two decimals, writing the result back each time. Example: 12.345 becomes 12.35
        /// and -2.005 becomes -2.01. The return comes from the display-text parse, so it is 0 when
        /// that text is not a number.
        /// </summary>
        private decimal RoundingCellValue(int rowIndex, int columnIndex, int decimalPoints = 2)
        {
            try
            {
                decimal roundOffNumber = 0;

                string inputNumber = journalSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value;
                if (decimal.TryParse(inputNumber, out roundOffNumber) && !HasValidDecimal(inputNumber))
                {
                    roundOffNumber = Math.Round(roundOffNumber, decimalPoints, MidpointRounding.AwayFromZero);
                    journalSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = roundOffNumber.ToString();
                    journalSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                }

                string displayText = journalSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                if (decimal.TryParse(displayText, out roundOffNumber) && !HasValidDecimal(displayText))
                {
                    roundOffNumber = Math.Round(roundOffNumber, decimalPoints, MidpointRounding.AwayFromZero);
                    journalSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = roundOffNumber.ToString();
                    journalSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                }

                return roundOffNumber;

            }
            catch (Exception exc)
            {
                _logger.Error("Exception while rounding cell vlaue. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Checks every ledger cell, chosen by row-1 header prefix Debit_Ledger_Name or
        /// Credit_Ledger_Name, in rows from actualDataStartRow to the first fully blank row. A name
        /// missing from the upper-cased ALL list is added to invalidCreditDebitLedgers and
        /// commented, and a blank name with a value in the next column is commented too; either
        /// case makes the result false.
        /// </summary>
        private bool ValidationInputLedgers()
        {
            try
            {
                PreProcessorLoader.GetInputLedgers();

                //Get all ledger names to validate debit and credit ledgers
                List<string> allLedgers = ledgersMap["ALL"].Select(l => l.Name.ToUpper()).ToList();

                bool inputLedgerVerified = true;
                var rowCount = journalSpreadSheet.ActiveGrid.RowCount;

                if (journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return inputLedgerVerified;
                }

                var colCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for (int rIndex = actualDataStartRow; rIndex <= rowCount; rIndex++)
                {
                    //Stop at first blank row
                    if (journalSpreadSheet.ActiveSheet.Range[rIndex, 1, rIndex, colCount].IsBlank)
                    {
                        break;
                    }
                    for (int colIndex = 0; colIndex < colCount; colIndex++)
                    {
                        if(journalSpreadSheet.ActiveSheet.Range[actualDataStartRow - 2, colIndex + 1].Value.ToUpper().StartsWith("Debit_Ledger_Name".ToUpper()) ||
                            journalSpreadSheet.ActiveSheet.Range[actualDataStartRow - 2, colIndex + 1].Value.ToUpper().StartsWith("Credit_Ledger_Name".ToUpper()))
                        {
                            string ledgerName = journalSpreadSheet.ActiveSheet.Range[rIndex, colIndex + 1].DisplayText;
                            if ( !string.IsNullOrWhiteSpace(ledgerName) && !allLedgers.Contains(ledgerName.ToUpper()))
                            {
                                invalidCreditDebitLedgers.Add(ledgerName);

                                journalSpreadSheet.ActiveSheet.Range[rIndex, colIndex + 1].AddComment().Text = @"Ledger does not exists in tally.";
                                journalSpreadSheet.ActiveGrid.InvalidateCell(rIndex, colIndex + 1);
                                inputLedgerVerified = false;
                            }

                            // The column right of a ledger name is its amount, so an amount
                            // without a ledger is flagged.
                            if (string.IsNullOrWhiteSpace(ledgerName) && !string.IsNullOrWhiteSpace(journalSpreadSheet.ActiveSheet.Range[rIndex, colIndex + 1 + 1].Value))
                            {
                                journalSpreadSheet.ActiveSheet.Range[rIndex, colIndex + 1].AddComment().Text = @"Kindly select valid ledger name.";
                                journalSpreadSheet.ActiveGrid.InvalidateCell(rIndex, colIndex + 1);
                                inputLedgerVerified = false;
                            }
                        }
                    }
                }
                return inputLedgerVerified;
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while validating input ledgers. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Runs the sheet-level checks in turn and keeps going after a failure, so every problem
        /// gets its comment: ledger names, debit-credit balance per row, then Status and Date per
        /// data row. errorMessage holds the text of the last failing check; comments from earlier
        /// runs were cleared by the caller.
        /// </summary>
        private bool ValidateInputDataAndSetError(out string errorMessage)
        {
            try
            {
                bool dataIsValid = true;
                errorMessage = string.Empty;

                // Fewer grid rows than the header rows means there is no usable layout.
                if(journalSpreadSheet.ActiveGrid.RowCount < actualDataStartRow - 1)
                {
                    errorMessage = "Journal sheet is invalid and has does not have column values.";
                    return false;
                }

                if(journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return dataIsValid;
                }

                if (!ValidationInputLedgers())
                {
                    errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                    dataIsValid = false;
                }

                if (!SetAndHighlightControlCheck())
                {
                    errorMessage = "Sum Of Credit and Debit Amount should be 0.";
                    dataIsValid = false;
                }

                var rowCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                var colCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for (int i = 0; i < colCount; i++)
                {
                    if ("Status".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        statusColumnIndex = i + 1;
                    }

                    if ("StatusComments".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        statusCommentsColumnIndex = i + 1;
                    }

                    if ("Date".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        dateColumnIndex = i + 1;
                    }
                }

                // The row checks need all three columns; when any is missing they are skipped and
                // the result rests on the earlier checks only.
                if (statusColumnIndex != -1 && statusCommentsColumnIndex != -1 && dateColumnIndex != -1)
                {
                    for (int rIndex = actualDataStartRow; rIndex < rowCount + 1; rIndex++)
                    {
                        //Stop at first blank row
                        if (journalSpreadSheet.ActiveSheet.Range[rIndex, 1, rIndex, colCount].IsBlank)
                        {
                            break;
                        }

                        //Verify status
                        var status = journalSpreadSheet.ActiveSheet.Range[rIndex, statusColumnIndex].DisplayText;
                        // Only a blank status or NotStarted is accepted before an upload; a row
                        // that kept Failed or another status from an earlier upload is flagged.
                        if (!string.IsNullOrWhiteSpace(status) && !"NotStarted".Equals(status))
                        {
                            journalSpreadSheet.ActiveSheet.Range[rIndex, statusColumnIndex].AddComment().Text = @"Status value is incorrect. It should be NotStarted or blank.";
                            journalSpreadSheet.ActiveGrid.InvalidateCell(rIndex, statusColumnIndex);

                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            dataIsValid = false;
                        }

                        //Verify date
                        if(string.IsNullOrWhiteSpace(journalSpreadSheet.ActiveSheet.Range[rIndex, dateColumnIndex].DisplayText))
                        {
                            journalSpreadSheet.ActiveSheet.Range[rIndex, dateColumnIndex].AddComment().Text = @"Kindly provide valid date.";
                            journalSpreadSheet.ActiveGrid.InvalidateCell(rIndex, dateColumnIndex);

                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            dataIsValid = false;
                        }
                    }
                }

                return dataIsValid;
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while marking error for invalid input ledgers. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Handler for the ledger-creation form: refetches the ALL list when it was loaded, then
        /// re-runs the sheet-wide highlight.
        /// </summary>
        private void CreateLedgersForm_NewLedgerCreated(object sender, EventArgs e)
        {
            try
            {
                if (ledgersMap.ContainsKey("ALL"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["ALL"] = ledgerBL.GetAllLedgers();
                }
                HighlightMissingLedgerName();
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while reloading purchase party name ledgers after creating new ledgers successfully. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Sheet-wide form of the per-cell balance check: for each row from actualDataStartRow to
        /// the first fully blank row, writes debit minus credit into Control Check, comments any
        /// nonzero row and clears comments on balanced ones. Returns false when any row is out of
        /// balance.
        /// </summary>
        private bool SetAndHighlightControlCheck()
        {
            try
            {
                var rowCount = journalSpreadSheet.ActiveGrid.RowCount;
                var colCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for (int i = 0; i < colCount; i++)
                {
                    if ("Control Check".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        controlSpaceCheckColumnIndex = i + 1;
                        break;
                    }
                }

                bool controlCheckPassed = true;
                for (int rIndex = actualDataStartRow; rIndex <= rowCount; rIndex++)
                {
                    //Stop at first blank row
                    if (journalSpreadSheet.ActiveSheet.Range[rIndex, 1, rIndex, colCount].IsBlank)
                    {
                        break;
                    }

                    // Totals restart for each row, so every voucher must balance on its own.
                    decimal totalDebitAmount = 0, totalCreditAmount = 0, controlDiff = 0;
                    for (int colIndex = 0; colIndex < colCount; colIndex++)
                    {
                        if (journalSpreadSheet.ActiveSheet.Range[actualDataStartRow - 2, colIndex + 1].Value.ToUpper().StartsWith("Debit_Amount".ToUpper()))
                        {
                            string debitAmount = journalSpreadSheet.ActiveSheet.Range[rIndex, colIndex + 1].Value;
                            if (!string.IsNullOrWhiteSpace(debitAmount) && decimal.TryParse(debitAmount, out decimal debitAmountVal))
                            {
                                totalDebitAmount += debitAmountVal;
                            }
                        }

                        if (journalSpreadSheet.ActiveSheet.Range[actualDataStartRow - 2, colIndex + 1].Value.ToUpper().StartsWith("Credit_Amount".ToUpper()))
                        {
                            string creditAmount = journalSpreadSheet.ActiveSheet.Range[rIndex, colIndex + 1].Value;
                            if (!string.IsNullOrWhiteSpace(creditAmount) && decimal.TryParse(creditAmount, out decimal creditAmountVal))
                            {
                                totalCreditAmount += creditAmountVal;
                            }
                        }
                    }

                    controlDiff = totalDebitAmount - totalCreditAmount;

                    journalSpreadSheet.ActiveSheet.Range[rIndex, controlSpaceCheckColumnIndex].Value = controlDiff.ToString();
                    journalSpreadSheet.ActiveGrid.InvalidateCell(rIndex, controlSpaceCheckColumnIndex);
                    if (controlDiff != 0)
                    {
                        controlCheckPassed = false;
                        journalSpreadSheet.ActiveSheet.Range[rIndex, controlSpaceCheckColumnIndex].AddComment().Text = "Sum Of Credit and Debit Amount should be 0.";
                        journalSpreadSheet.ActiveGrid.InvalidateCell(rIndex, controlSpaceCheckColumnIndex);
                    }
                    else if (journalSpreadSheet.ActiveSheet.Range[rIndex, controlSpaceCheckColumnIndex].Comment != null)
                    {
                        journalSpreadSheet.ActiveSheet.Range[rIndex, controlSpaceCheckColumnIndex].Comment.Remove();
                        journalSpreadSheet.ActiveGrid.InvalidateCell(rIndex, controlSpaceCheckColumnIndex);
                    }
                }
                return controlCheckPassed;
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while setting and highlighting control check. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Re-runs the missing-ledger comment across the sheet after ledgers are created; blank
        /// rows are skipped rather than ending the scan, and a blank value counts as a match.
        /// </summary>
        private void HighlightMissingLedgerName()
        {
            try
            {
                var rowCount = journalSpreadSheet.ActiveGrid.RowCount;
                List<int> creditAndDebitColIndex = new List<int>();

                if (rowCount > 0)
                {
                    var colCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    for (int i = 0; i < colCount; i++)
                    {
                        if (journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText.StartsWith("Debit_Amount") ||
                            journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText.StartsWith("Credit_Amount"))
                        {
                            creditAndDebitColIndex.Add(i);
                        }
                    }
                    
                    foreach (var cIndex in creditAndDebitColIndex)
                    {
                        if (ledgersMap.ContainsKey("ALL"))
                        {
                            List<Ledger> ledgers = ledgersMap["ALL"];
                            for (int rIndex = actualDataStartRow; rIndex < rowCount; rIndex++)
                            {
                                //Skip blank rows
                                if (journalSpreadSheet.ActiveSheet.Range[rIndex, 1, rIndex, colCount].IsBlank)
                                {
                                    continue;
                                }

                                var ledgerName = journalSpreadSheet.ActiveSheet.Range[rIndex, cIndex].Value;
                                bool matchFound = false;
                                foreach (Ledger ledger in ledgers)
                                {
                                    if (string.IsNullOrWhiteSpace(ledgerName) ||(ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && ledgerName.ToUpper().Equals(ledger.Name.ToUpper())))
                                    {
                                        matchFound = true;
                                        break;
                                    }
                                }

                                if (!matchFound)
                                {
                                    journalSpreadSheet.ActiveSheet.Range[rIndex, cIndex].AddComment().Text = @"Ledger does not exists in tally.";
                                    journalSpreadSheet.ActiveGrid.InvalidateCell(rIndex, cIndex);
                                }
                                else if (journalSpreadSheet.ActiveSheet.Range[rIndex, cIndex].Comment != null)
                                {
                                    journalSpreadSheet.ActiveSheet.Range[rIndex, cIndex].Comment.Remove();
                                    journalSpreadSheet.ActiveGrid.InvalidateCell(rIndex, cIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while highlighting missing ledger name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Shared by Verify and Upload: saves the sheet to a timestamped file under Input, points
        /// the metadata at it, builds fresh pre-processors, creates the result schema and validates
        /// the input, rounds amounts on the Verify path, reads the data, updates the record count,
        /// clears all comments and runs the sheet checks. Returns true only when everything passes;
        /// every false path has already shown a message or opened the ledger form.
        /// </summary>
        private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp)
        {
            try
            {
                // The error cursor restarts so Show Val. Errors begins from the top after each
                // run.
                ResetRowAndColumnValidationIndex();
                invalidCreditDebitLedgers.Clear();

                string inputFilePath = Path.Combine(AppDataFolder, @"Input");
                string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                inputFilePath = Path.Combine(inputFilePath, fileName);

                SaveInputFile(inputFilePath);

                EntityMetadata.FilePath = inputFilePath;

                SetPreProcessors();

                ResultDataTable = PreProcessorLoader.CreateTableSchema();

                //Read Data
                string checkError;
                if (!this.PreProcessorLoader.ValidateInput(ResultDataTable, out checkError))
                {
                    ShowErrorMessage(checkError, true);
                    return false;
                }

                if (showSuccessPopUp)
                {
                    RoundOffColumn();
                }

                this.PreProcessorLoader.ReadData(ResultDataTable, inputFilePath);

                PopulateSummary();

                // Earlier comments are removed before new ones are added, so the comments reflect
                // only this run.
                journalSpreadSheet.ActiveSheet.Comments.Clear();
                journalSpreadSheet.ActiveGrid.Invalidate();

                //Validate Input Data
                string errorMessage;
                bool dataIsValid = ValidateInputDataAndSetError(out errorMessage);
                if (!dataIsValid)
                {
                    if (invalidCreditDebitLedgers != null && invalidCreditDebitLedgers.Count() > 0)
                    {
                        // Distinct compares case-sensitively, so Rent, Rent and rent count as two
                        // ledgers.
                        invalidCreditDebitLedgers = invalidCreditDebitLedgers.Distinct().ToList();

                        if (MessageBox.Show(string.Format("{0} ledgers are not available in Tally. Do you want to create it?",
                            invalidCreditDebitLedgers.Count), "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            // Every missing ledger is proposed under the Sundry Debtors group.
                            List<LedgerCreation> ledgerCreations = invalidCreditDebitLedgers.Select(l => new LedgerCreation { Name = l, Parent = "Sundry Debtors" }).ToList();

                            CreateNewLedgerForm newLedgerForm = new CreateNewLedgerForm(uiHelper, EntityMetadata, ledgerCreations);
                            newLedgerForm.NewLedgerCreated += CreateLedgersForm_NewLedgerCreated;
                            // Shown without blocking; this run ends with false, and the user
                            // verifies again after creating ledgers.
                            newLedgerForm.Show();

                            return false;
                        }
                    }

                    ShowErrorMessage(errorMessage, true);
                    return false;
                }

                if (showSuccessPopUp)
                {
                    ShowSuccessMessage("Verification process is completed successfully. No Error found.");
                }

                return true;
            }
            catch (DuplicateColumnException duExc)
            {
                string error = "Duplicate column exist in input data table. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(duExc);
                _logger.Error(error);
                throw;
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while populating the result datatable. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Button handler; errors from ReloadFailedEntries reach the user only as the generic
        /// message.
        /// </summary>
        private void btnLoadFailedEntries_Click(object sender, EventArgs e)
        {
            try
            {
                ReloadFailedEntries();
            }
            catch (Exception exc)
            {
                string error = "Exception while handling load failed entries event. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(error);
                ShowErrorMessage(error);
            }
        }

        /// <summary>
        /// Shows the number of rows read into ResultDataTable.
        /// </summary>
        private void PopulateSummary()
        {
            try
            {
                if (ResultDataTable != null)
                {
                    lblTotalRecord.Text = "Total Records: "+ ResultDataTable.Rows.Count;
                }
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while populating summary. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }
        
        /// <summary>
        /// Counts data rows from actualDataStartRow to the last non-blank row within the used
        /// range, blank rows in between included. Example: data in rows 3 to 7 with row 8 blank
        /// gives 7 - 3 + 1 = 5; no data gives 2 - 3 + 1 = 0.
        /// </summary>
        private void SetTotalRecords()
        {
            try
            {
                var rowCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                var colCount = journalSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                int lastRow = actualDataStartRow - 1;

                for (int rIndex = actualDataStartRow; rIndex < rowCount + 1; rIndex++)
                {
                    //Track last non blank row
                    if (!journalSpreadSheet.ActiveSheet.Range[rIndex, 1, rIndex, colCount].IsBlank)
                    {
                        lastRow = rIndex;
                    }
                }

                lblTotalRecord.Text = "Total Records: " + (lastRow - actualDataStartRow + 1);
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while setting total records. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }
        
        /// <summary>
        /// Looks for the text Failed in the status column over as many rows as ResultDataTable
        /// holds, starting at actualDataStartRow; it relies on statusColumnIndex set by an earlier
        /// header scan.
        /// </summary>
        private bool HasAnyFailedRecords()
        {
            try
            {
                bool hasFailedRecords = false;
                for (int rIndex = actualDataStartRow; rIndex < (actualDataStartRow + ResultDataTable.Rows.Count); rIndex++)
                {
                    var status = journalSpreadSheet.ActiveSheet.Range[rIndex, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(status) && "Failed".Equals(status))
                    {
                        hasFailedRecords = true;
                    }
                }

                return hasFailedRecords;
            }
            catch(Exception exc)
            {
                string error = "Exception while checking has any failed records. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(error);
                throw;
            }
        }

        /// <summary>
        /// Keeps only failed rows for another attempt: deletes rows whose status is non-blank and
        /// not Failed, saves the workbook as a timestamped .xlsx under Input and reopens it, which
        /// runs the WorkbookLoaded setup again. Rows with a blank status are kept.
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

                // Cleared so the reopen does not import the original entities again.
                JournalEntities.Clear();

                for (int rIndex = actualDataStartRow; rIndex < (actualDataStartRow + ResultDataTable.Rows.Count); rIndex++)
                {
                    var status = journalSpreadSheet.ActiveSheet.Range[rIndex, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(status) && !"Failed".Equals(status))
                    {
                        journalSpreadSheet.ActiveSheet.DeleteRow(rIndex);
                        // Deleting shifts the next row up into rIndex, so the index steps back to
                        // examine it.
                        rIndex--;
                    }
                }

                string FailedEntriesFile = Path.Combine(AppDataFolder, @"Input");
                string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
                FailedEntriesFile = Path.Combine(FailedEntriesFile, fileName);

                journalSpreadSheet.Workbook.SaveAs(FailedEntriesFile);

                journalSpreadSheet.Open(FailedEntriesFile);
            }
            catch (Exception exc)
            {
                string error = "Exception while reloading failed entries. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(error);
                throw;
            }
        }

        /// <summary>
        /// Reopens the template chosen by the new toggle state, company copy or base, then rewrites
        /// both dropdown lists into that file and clears the record label.
        /// </summary>
        private void toggleResetButton_ToggleStateChanged(object sender, Syncfusion.Windows.Forms.Tools.ToggleStateChangedEventArgs e)
        {
            try
            {
                journalSpreadSheet.Open(CsvTemplateFilePath);

                // Set column drop down values
                SetLedgerNameDropdownValues();
                SetVoucherNameDropdownValues();
                ResetSummary();

            }
            catch(Exception exc)
            {
                string error = "Exception while resetting the journal spread sheet. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(error);
                ShowErrorMessage(error);
            }
        }

        /// <summary>
        /// Supplies the bar's label on every value change: the bare ActionName in full-message
        /// mode, otherwise a processed count, with Refreshing.. appended once the value reaches the
        /// total. Example: Upload with 10 rows at value 4 shows 4 out of 10; at 10 it adds
        /// Refreshing..
        /// </summary>
        private void progressBar_ValueChanged(object sender, Syncfusion.Windows.Forms.Tools.ProgressBarValueChangedEventArgs e)
        {
            try
            {
                if (this.IsFullMessage)
                {
                    e.Text = this.ActionName;
                }
                else if (this.progressBar.Value < this.TotalRecordsCount)
                {
                    e.Text = string.Format("{0}: {1} out of {2} records are processed.", this.ActionName, this.progressBar.Value.ToString(), this.TotalRecordsCount);
                }
                else
                {
                    e.Text = string.Format("{0}: {1} out of {2} records are processed. Refreshing..", this.ActionName, this.progressBar.Value.ToString(), this.TotalRecordsCount);
                }

                // Indicates that the event procedure will handle all text rendering.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while handling progress bar value changed event. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Each click moves to the next commented cell after the previous one.
        /// </summary>
        private void btnShowValidationErrors_Click(object sender, EventArgs e)
        {
            try
            {
                ShowValidationErrorMessage();
            }
            catch (Exception exc)
            {
                var error = "Exception while showing validation errors. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(error);
                ShowErrorMessage(error);
            }
        }

        /// <summary>
        /// Puts the error cursor back at cell (1, 1).
        /// </summary>
        private void ResetRowAndColumnValidationIndex()
        {
            try
            {
                currentRowValidationIndex = 1;
                currentColumnValidationIndex = 1;
            }
            catch(Exception exc)
            {
                _logger.Error("Exception while resetting row and column validation index. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Scans rows and columns from the saved cursor for the next cell with a comment, moves the
        /// grid's current cell there and advances the column so the next click continues after it.
        /// A row with no hit resets the column to 1 for the following row; when the scan finds
        /// nothing both cursor values end at 1, so the next click starts again from the top.
        /// </summary>
        private void ShowValidationErrorMessage()
        {
            try
            {
                var rowCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                var colCount = journalSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                bool found = false;
                for (int rIndex = currentRowValidationIndex; rIndex <= rowCount; rIndex++)
                {
                    for (int cIndex = currentColumnValidationIndex; cIndex <= colCount; cIndex++)
                    {
                        if (journalSpreadSheet.ActiveSheet.Range[rIndex, cIndex].Comment != null)
                        {
                            found = true;
                            currentRowValidationIndex = rIndex;
                            currentColumnValidationIndex = cIndex;
                            break;
                        }
                    }

                    if(found)
                    {
                        break;
                    }
                    else
                    {
                        // This also sets the row cursor to 1, but the loop variable rIndex carries
                        // on, so the scan still moves forward.
                        ResetRowAndColumnValidationIndex();
                    }
                }

                if (found)
                {
                    journalSpreadSheet.ActiveGrid.CurrentCell.MoveCurrentCell(currentRowValidationIndex, currentColumnValidationIndex);
                    currentColumnValidationIndex++;
                }
                else
                {
                    ShowSuccessMessage("There are no more validation errors.");
                }
            }
            catch (Exception exc)
            {
                var error = "Exception while showing errors. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(error);
                ShowErrorMessage(error);
            }
        }
    }
}
