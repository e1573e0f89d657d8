/*
 * Hosts a spreadsheet where journal vouchers are entered one ledger line per row, from sheet row 3
 * on, with header names in row 1 and a blank row between vouchers. On load it empties the saved
 * per-company template, writes hidden list sheets that feed the ledger, cost-centre and
 * voucher-type dropdowns into the template file, and then opens that file. The WorkbookLoaded
 * handler then sizes the grid, adds validation rules, hooks the cell events and writes any journal
 * vouchers passed to the constructor. Verify and Upload both save the sheet to a timestamped file,
 * rebuild the loader, uploader and validator, fill ResultDataTable and mark problem cells with
 * comments. Upload then groups rows into vouchers, builds one XML request per voucher from
 * embedded templates, sends it through uiHelper and writes each row's status back. Column
 * positions are shared fields found by scanning header text, table row k is read as sheet row k +
 * 3, and two flags keep cell-change checks from re-entering.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.QuickBooks;
using BusinessLayer;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using PreProcessorLoader;
using PreProcessorLoader.Interface;
using PreProcessorUploader;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator;
using PreProcessorUploader.Validator.Interface;
using Syncfusion.Data.Extensions;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Utility;
using global::Utility.ExceptionHelper;
using Utility.Interface;
using SortOrder = System.Windows.Forms.SortOrder;

namespace JaldeTix
{
    public partial class JournalByRowForm : Form
    {

        #region Logging Handler

        /// <summary>
        /// One logger shared by every instance. Each catch block in the form writes its message
        /// here, whether it then rethrows, shows a dialog or swallows the error.
        /// </summary>
        readonly static log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Logging Handler
        #region PreProcessors

        /// <summary>
        /// Rebuilt by SetPreProcessors on every verify or upload run and null before the first one.
        /// ValidationInputLedgers and the upload loop therefore work only after
        /// PopulateResultDataTableAndValidateData has run in the same click.
        /// </summary>
        IPreProcessorLoader PreProcessorLoader;
        IPreProcessorUploader PreProcessorUploader;
        IValidator Validator;

        #endregion PreProcessors

        #region Variables

        /// <summary>
        /// Ledger lists by key; only the "ALL" key is used here. The constructor replaces this
        /// empty dictionary with the instance that EntityMetadata.Ledgers returns, so adding or
        /// removing "ALL" changes that instance. The dropdowns, verification and both
        /// missing-ledger highlighters read ledgersMap["ALL"].
        /// </summary>
        Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// Loaded by PopulateRequiredLedgers only while null or empty. The refresh button clears
        /// only the ledger entry, so this list is never reloaded once filled. It feeds the
        /// cost-centre dropdown, ValidationInputCostCentres and GetCostCentreCategory.
        /// </summary>
        List<CostCentre> CostCentres = new List<CostCentre>();
        IEntityMetadata EntityMetadata;
        /// <summary>
        /// Voucher types known to the form. PopulateVoucherTypes appends "Journal" and Load is its
        /// only caller, so the list normally holds that one entry, which sends
        /// SetDefaultVoucherType down its single-type branch. SetVoucherNameDropdownValues sorts
        /// this list in place.
        /// </summary>
        List<string> voucherTypes = new List<string>();
        List<string> invalidLedgers = new List<string>();
        /// <summary>
        /// Passed to the loader's constructor each time SetPreProcessors builds one; this form only
        /// hands it over.
        /// </summary>
        Dictionary<string, List<string>> inputLedgers = new Dictionary<string, List<string>>();
        /// <summary>
        /// Names typed into a ledger column that match no known ledger, collected by
        /// ValidationInputLedgers. The list is cleared at the start of each scan and deduplicated
        /// before the user is offered to create these ledgers.
        /// </summary>
        List<string> invalidCreditDebitLedgers = new List<string>();
        /// <summary>
        /// Unknown cost-centre names found by ValidationInputCostCentres, cleared at the start of
        /// each of its scans.
        /// </summary>
        List<string> invalidCostCentres = new List<string>();
        /// <summary>
        /// Rows read back from the saved input file. The upload loop, the status write-back and the
        /// failed-row scans all read table row k as sheet row k + actualDataStartRow, so the
        /// loader's row order must match the sheet's from row 3 on. Replaced by each verify or
        /// upload run; empty before the first.
        /// </summary>
        DataTable ResultDataTable = new DataTable();
        /// <summary>
        /// First data row, in 1-based sheet rows. Header names are read from row 1, either as
        /// actualDataStartRow - 2 or as Rows[0]. Some handlers test row 2 (actualDataStartRow - 1)
        /// for the Status, StatusComments and Voucher_Type names.
        /// </summary>
        readonly int actualDataStartRow = 3;
        /// <summary>
        /// The column positions below are 1-based, and -1 means not found. Header scans in many
        /// methods set them. LoadImportedJournalEntities resets most of them to -1 first and
        /// ValidateInputDataAndSetError resets statusColumnIndex. The other scans overwrite a
        /// position only on a match, so a position found earlier stays when a later scan finds
        /// nothing.
        /// </summary>
        int dateColumnIndex = -1;
        int voucherTypeColumnIndex = -1;
        int statusColumnIndex = -1;
        int statusCommentsColumnIndex = -1;
        int controlSpaceCheckColumnIndex = -1;
        int ledgerNameColumnIndex = -1;
        int voucherNumberColumnIndex = -1;
        int debitAmountColumnIndex = -1;
        int creditAmountColumnIndex = -1;
        /// <summary>
        /// Cursor of ShowValidationErrorMessage: the cell where the next search for a commented
        /// cell starts. Both values are 1-based. They go back to 1 at each verify or upload run and
        /// whenever a search row turns up nothing.
        /// </summary>
        int currentRowValidationIndex = 1;
        int currentColumnValidationIndex = 1;
        int costCentreColumnIndex = -1;
        int narrationColumnIndex = -1;
        int referenceNumberColumnIndex = -1;
        /// <summary>
        /// File helper given by the caller; used for existence checks and for creating the company
        /// template folder.
        /// </summary>
        IFileUtility fileUtility;
        /// <summary>
        /// Every value placed into the XML request in GetJournalRequest passes through its
        /// HandleSpecialCharacterForRequest.
        /// </summary>
        IStringUtility stringUtility;
        INumberUtility numberUtility;
        /// <summary>
        /// Supplied by the caller. It performs the company-match check, sends requests, exports CSV
        /// files, and is passed on to CreateNewLedgerForm.
        /// </summary>
        IUIHelper uiHelper;
        string _appDataFolder;
        /// <summary>
        /// Rewritten on every read of CsvTemplateFilePath, so it only holds the last answer.
        /// </summary>
        string _csvTemplatePath;
        /// <summary>
        /// Mirrors the Runtime Checks box and is set only by its CheckStateChanged handler. The
        /// designer checks the box before that handler is attached, and Load then unchecks it. The
        /// field therefore starts false, and the cell-change, end-edit and paste handlers do
        /// nothing until the user ticks the box.
        /// </summary>
        bool doRunTimeChecks;
        /// <summary>
        /// Re-entry guards. While a paste or a value change is being handled,
        /// ActiveSheet_CellValueChanged returns at once, so any CellValueChanged raised in the
        /// meantime is ignored.
        /// </summary>
        bool copyPasteEventTriggered;
        bool cellValueChangedEventTriggered;
        /// <summary>
        /// Last sheet row that ClearTemplateFile empties. SetSheetMaxRowCount computes it through
        /// GetMaxRowCount; Load calls it before ClearTemplateFile, and WorkbookLoaded calls it
        /// again. It stays 0 when no workbook with a sheet is present.
        /// </summary>
        int maxRowCount;
        /// <summary>
        /// Journal vouchers handed to the second constructor. They size the grid and are written
        /// into the sheet once the workbook loads. ReloadFailedEntries empties the list so that
        /// reopening the sheet does not write them again.
        /// </summary>
        List<JournalEntity> JournalEntities = new List<JournalEntity>();
        #endregion Variables

        #region Properties

        /// <summary>
        /// Text the progress bar draws, read by progressBar_ValueChanged.
        /// </summary>
        public string ActionName { get; set; }


        /// <summary>
        /// Denominator of the "x out of y" progress text; ShowProgressBar also sets it as the bar's
        /// Maximum.
        /// </summary>
        public int TotalRecordsCount { get; set; }

        /// <summary>
        /// When true, the progress bar shows ActionName alone, without counts.
        /// </summary>
        public bool IsFullMessage { get; set; }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// InitializeComponent must come first so that the toggle and the spreadsheet exist before
        /// any template path or grid property is read. TransactionType is set on the caller's
        /// metadata object. ledgersMap then points at the dictionary that object's Ledgers
        /// returned, so later changes to its "ALL" entry land in that dictionary.
        /// </summary>
        public JournalByRowForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            InitializeComponent();

            this.fileUtility = fileUtility;
            stringUtility = new StringUtility();
            numberUtility = new NumberUtility();
            this.uiHelper = uiHelper;

            EntityMetadata = entityMetadata;
            EntityMetadata.TransactionType = "JOURNAL";
            ledgersMap = EntityMetadata.Ledgers;
        }

        /// <summary>
        /// Same setup plus a list of imported journal vouchers. GetMaxRowCount may grow the grid
        /// for them, and LoadImportedJournalEntities writes them into the sheet after it loads.
        /// GetMaxRowCount and LoadImportedJournalEntities both check the list for null.
        /// </summary>
        public JournalByRowForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, List<JournalEntity> journalEntities)
            : this(fileUtility, uiHelper, entityMetadata)
        {
            JournalEntities = journalEntities;
        }
        #endregion Constructor

        #region General Methods

        /// <summary>
        /// Shows the given text only when showDetailException is true; otherwise a fixed support
        /// message replaces it. Callers that pass exception details without the flag therefore only
        /// log those details, and the user sees the generic text. A failure to show the box is
        /// logged and rethrown.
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
            catch (Exception ex)
            {
                _logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }


        /// <summary>
        /// Built once, on first read, as a fixed subfolder of the roaming application-data folder,
        /// then cached. The Input, Output, Import and Template folders and the shipped spreadsheet
        /// template all live under it.
        /// </summary>
        private string AppDataFolder
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_appDataFolder))
                {
                    _appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    _appDataFolder = System.IO.Path.Combine(_appDataFolder, "PririRaApp");
                    return _appDataFolder;
                }
                return _appDataFolder;
            }
        }

        /// <summary>
        /// Shipped layout, used when no company template applies. In that case the dropdown writers
        /// save their lists into this file, so it is also modified on disk.
        /// </summary>
        private string BaseCsvTemplateFilePath
        {
            get
            {
                return System.IO.Path.Combine(AppDataFolder, @"Data\Spreadsheet\JournalByRow.xlsx");
            }
        }

        /// <summary>
        /// Chooses the workbook that Load prepares and opens. With the toggle Active (the
        /// designer's start state, labelled "Recent Format") and a saved company template on disk,
        /// that template is used; otherwise the shipped one is. The toggle's own handler does
        /// nothing, so the choice is made again on every read, and each read checks the disk again.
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
        /// Per-company folder under Template, named by EntityMetadata.Company.Guid. Returns an
        /// empty string, with a warning, when the metadata or its company is missing.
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
                return System.IO.Path.Combine(AppDataFolder, "Template", "Tally", EntityMetadata.Company.Guid.ToString());
            }
        }

        /// <summary>
        /// JournalByRow.xlsx inside that folder, behind the same guards, so both paths are empty
        /// together. SaveTemplateFile writes here during upload after validation passes,
        /// ClearTemplateFile empties the file, and CsvTemplateFilePath picks it when it exists.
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
                return System.IO.Path.Combine(CompanyTemplateFolderPath, "JournalByRow.xlsx");
            }
        }


        /// <summary>
        /// Empties the company template so the form opens with the layout only. Every sheet from the
        /// third on is cleared, and rows 3 to maxRowCount of the first sheet lose their values and
        /// data validations. Nothing happens when the file is missing.
        /// </summary>
        private void ClearTemplateFile()
        {
            try
            {
                // Without a company template there is nothing to clear; a first run uses the
                // shipped file.
                if (fileUtility.IsFileExists(CompanyTemplateFilePath))
                {
                    using (ExcelEngine excelEngine = new ExcelEngine())
                    {
                        Syncfusion.XlsIO.IApplication application = excelEngine.Excel;
                        application.DefaultVersion = ExcelVersion.Excel2016;
                        // Opened through XlsIO, separately from the on-screen spreadsheet, so
                        // these changes show on screen only when the file is opened later.
                        application.Workbooks.Add(CompanyTemplateFilePath);
                        IWorkbook workbook = application.Workbooks[0];
                        IWorksheet worksheet = workbook.Worksheets[0];
                        for (int worksheetIndex = 2; worksheetIndex < workbook.Worksheets.Count; worksheetIndex++)
                        {
                            workbook.Worksheets[worksheetIndex].Clear();
                        }
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        int rowCount = worksheet.UsedRange.Rows.Count();

                        // Example: with maxRowCount 1001 and a used range eleven columns wide,
                        // rows 3 to 1001 of columns 1 to 11 are cleared. Rows 1 and 2, and any
                        // column beyond the used range, keep their contents and rules.
                        worksheet.Range[actualDataStartRow, 1, maxRowCount, columnCount].Clear();
                        worksheet.Range[actualDataStartRow, 1, maxRowCount, columnCount].Clear(ExcelClearOptions.ClearDataValidations);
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
        /// Fetches the full ledger list only when "ALL" is absent, and the cost centres only when
        /// that list is null or empty, so repeated calls do not fetch again. The refresh button
        /// removes "ALL" first to force a new fetch. Must run before the dropdown writers and any
        /// verification, which index ledgersMap["ALL"] directly.
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                ILedgerBL ledgerBL = new LedgerBL();
                if (!ledgersMap.ContainsKey("ALL"))
                {
                    ledgersMap["ALL"] = ledgerBL.GetAllLedgers();
                }
                if (CostCentres == null || !CostCentres.Any())
                {
                    CostCentres = new CostCentreBL().GetAllCostCentres();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating party names. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Appends without checking for duplicates, so each call adds another "Journal"; Load is
        /// the only caller in this form.
        /// </summary>
        private void PopulateVoucherTypes()
        {
            try
            {
                voucherTypes.Add("Journal");
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting voucher types. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Works on the template file, not on the displayed sheet. It finds the ledger column in
        /// row 1, writes the sorted names of all ledgers into column A of a hidden sheet, points a
        /// list rule for rows 3 down to the grid's row count at those names, and saves. Load opens
        /// the file afterwards, so the dropdown appears then. Needs ledgersMap["ALL"] to be loaded;
        /// ledgerNameColumnIndex keeps its earlier value when no header matches.
        /// </summary>
        private void SetLedgerNameDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    Syncfusion.XlsIO.IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];


                    //Calculate first row and last row
                    int firstRow = actualDataStartRow;
                    // The row bound comes from the on-screen grid, which SetSheetMaxRowCount sized
                    // earlier in Load, not from the file.
                    int lastRow = journalSpreadSheet.ActiveGrid.RowCount;
                    //Calculate first column and last column
                    if (lastRow > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        for (int i = 1; i < columnCount; i++)
                        {
                            // Case-insensitive prefix match, so a header such as "LEDGER_NAME_1"
                            // also counts; the first matching column wins.
                            if (worksheet.Range[actualDataStartRow - 2, i].Value.ToUpper().StartsWith("Ledger_Name".ToUpper()))
                            {
                                ledgerNameColumnIndex = i;
                                break;
                            }
                        }
                    }
                    if (ledgerNameColumnIndex != -1)
                    {
                        IDataValidation datavalidation = worksheet.Range[firstRow, ledgerNameColumnIndex, lastRow, ledgerNameColumnIndex].DataValidation;
                        // Set the new rule for the newly added row.
                        List<string> allLedgerNames = ledgersMap["ALL"].Select(l => l.Name).ToList();
                        allLedgerNames.Sort();
                        // The list sheet is reused if it exists and emptied first, so ledgers that
                        // are gone drop out of the list. It is hidden, so the names show only
                        // through the dropdown.
                        if (workbook.Worksheets.Where(w => "ALL_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            worksheet.Workbook.Worksheets.Create("ALL_LEDGERS");
                        }
                        IWorksheet AllLedgersWorkSheet = worksheet.Workbook.Worksheets["ALL_LEDGERS"];
                        AllLedgersWorkSheet.Clear();
                        AllLedgersWorkSheet.Visibility = WorksheetVisibility.Hidden;

                        // With no ledgers, the sheet stays empty and no list rule is set.
                        if (allLedgerNames.Count > 0)
                        {
                            IRange iRange = AllLedgersWorkSheet.Range;
                            int i = 0;
                            foreach (string ledgerName in allLedgerNames)
                            {
                                // The pre-increment puts the first name in row 1: three ledgers
                                // fill A1 to A3.
                                iRange[++i, 1].Value = ledgerName;
                            }
                            datavalidation.AllowType = ExcelDataType.User;
                            // The list sheet's used range is exactly the filled cells of column A,
                            // so the dropdown offers every name and nothing else.
                            datavalidation.DataRange = AllLedgersWorkSheet.UsedRange;
                            datavalidation.IsPromptBoxVisible = true;
                            datavalidation.ShowPromptBox = true;
                            // With the error box off, a typed name outside the list is kept;
                            // ValidationInputLedgers catches it at verify time.
                            datavalidation.ShowErrorBox = false;
                        }
                    }
                    // Saved over the same file; the path property is read again here.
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
        /// Same steps as the ledger dropdown, applied to the first row-1 column whose name starts
        /// with Cost_Centre (ignoring case) and fed from CostCentres into the hidden
        /// ALL_COST_CENTRES sheet. Typed names outside the list are accepted by the sheet and
        /// reported later by ValidationInputCostCentres. costCentreColumnIndex keeps its earlier
        /// value when no header matches.
        /// </summary>
        private void SetCostCentreDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    Syncfusion.XlsIO.IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];


                    //Calculate first row and last row
                    int firstRow = actualDataStartRow;
                    int lastRow = journalSpreadSheet.ActiveGrid.RowCount;
                    //Calculate first column and last column
                    if (lastRow > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        for (int i = 1; i < columnCount; i++)
                        {
                            if (worksheet.Range[actualDataStartRow - 2, i].Value.ToUpper().StartsWith("Cost_Centre".ToUpper()))
                            {
                                costCentreColumnIndex = i;
                                break;
                            }
                        }
                    }
                    if (costCentreColumnIndex != -1)
                    {
                        IDataValidation datavalidation = worksheet.Range[firstRow, costCentreColumnIndex, lastRow, costCentreColumnIndex].DataValidation;
                        // Set the new rule for the newly added row.
                        List<string> allCostCentreNames = CostCentres.Select(l => l.Name).ToList();
                        allCostCentreNames.Sort();
                        if (workbook.Worksheets.Where(w => "ALL_COST_CENTRES".Equals(w.Name)).Count() == 0)
                        {
                            worksheet.Workbook.Worksheets.Create("ALL_COST_CENTRES");
                        }
                        IWorksheet AllCostCentreWorkSheet = worksheet.Workbook.Worksheets["ALL_COST_CENTRES"];
                        AllCostCentreWorkSheet.Clear();
                        AllCostCentreWorkSheet.Visibility = WorksheetVisibility.Hidden;

                        if (allCostCentreNames.Count > 0)
                        {
                            IRange iRange = AllCostCentreWorkSheet.Range;
                            int i = 0;
                            foreach (string costCentreName in allCostCentreNames)
                            {
                                iRange[++i, 1].Value = costCentreName;
                            }
                            datavalidation.AllowType = ExcelDataType.User;
                            datavalidation.DataRange = AllCostCentreWorkSheet.UsedRange;
                            datavalidation.IsPromptBoxVisible = true;
                            datavalidation.ShowPromptBox = true;
                            datavalidation.ShowErrorBox = false;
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
        /// Like the other dropdown writers, but the header must equal Voucher_Type (ignoring case),
        /// and the list sheet carries that same name. The rule's range is given explicitly as rows
        /// 1 to the filled count of column A. The column position is held in a local that hides the
        /// field of the same name, so this scan leaves the field unchanged. voucherTypes is sorted
        /// in place, which changes its order for every later reader.
        /// </summary>
        private void SetVoucherNameDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    Syncfusion.XlsIO.IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    worksheet.EnableSheetCalculations();

                    //Calculate first row and last row
                    int firstRow = actualDataStartRow;
                    int lastRow = journalSpreadSheet.ActiveGrid.RowCount;
                    //Calculate first column and last column
                    int voucherTypeColumnIndex = -1;
                    if (lastRow > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        for (int i = 1; i < columnCount; i++)
                        {
                            if ("Voucher_Type".ToUpper().Equals(worksheet.Range[actualDataStartRow - 2, i].Value.ToUpper()))
                            {
                                voucherTypeColumnIndex = i;
                                break;
                            }
                        }
                    }
                    if (voucherTypeColumnIndex != -1)
                    {
                        IDataValidation datavalidation = worksheet.Range[firstRow, voucherTypeColumnIndex, lastRow, voucherTypeColumnIndex].DataValidation;
                        voucherTypes.Sort();
                        if (workbook.Worksheets.Where(w => "Voucher_Type".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("Voucher_Type");
                        }
                        IWorksheet voucherTypeWorkSheet = workbook.Worksheets["Voucher_Type"];
                        voucherTypeWorkSheet.Clear();
                        voucherTypeWorkSheet.Visibility = WorksheetVisibility.Hidden;

                        // Set the new rule for the newly added row.
                        if (voucherTypes.Count > 0)
                        {
                            int lastRowCount = voucherTypeWorkSheet.UsedRange.Rows.Count();
                            IRange iRange = voucherTypeWorkSheet.Range;
                            int i = 0;
                            foreach (string voucherType in voucherTypes)
                            {
                                i++;
                                iRange[i, 1].Value = voucherType;
                            }
                            lastRowCount = voucherTypeWorkSheet.UsedRange.Rows.Count();
                            datavalidation.AllowType = ExcelDataType.User;
                            // With only "Journal" in the list, the rule points at A1 alone.
                            datavalidation.DataRange = voucherTypeWorkSheet.UsedRange[1,1,lastRowCount, 1];
                            datavalidation.ShowErrorBox = false;
                            datavalidation.IsPromptBoxVisible = true;
                            datavalidation.ShowPromptBox = true;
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
        /// IsFullMessage is set before the value changes, so the redraw shows only the idle text,
        /// without counts.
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
                _logger.Error($"Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Errors are logged and not rethrown, so progress display cannot stop the work it reports
        /// on.
        /// </summary>
        private void IncrementProgressBarValue(int value)
        {
            try
            {
                progressBar.Value += value;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while incrementing the progress bar value. Exception: {ex.Message}");
            }
        }

        /// <summary>
        /// A blank name keeps the previous ActionName; errors are only logged.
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
                _logger.Error($"Exception while resetting the progress bar value. Exception: {ex.Message}");
            }
        }

        /// <summary>
        /// ReloadFailedEntries rethrows its errors. They land here, and the user sees only the
        /// generic message.
        /// </summary>
        private void btnLoadFailedEntries_Click(object sender, EventArgs e)
        {
            try
            {
                ReloadFailedEntries();
            }
            catch (Exception ex)
            {
                string message = "Exception while handling load failed entries event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }
        #endregion General Methods

        #region Events
        /// <summary>
        /// Order matters. The grid is sized first so that maxRowCount exists for ClearTemplateFile,
        /// and ledgers and voucher types must be loaded before the three dropdown writers run. Each
        /// writer opens, edits and saves the template file in turn, so all of them must finish
        /// before Open loads it. Open raises WorkbookLoaded, which does the per-sheet setup and
        /// writes any imported vouchers.
        /// </summary>
        private void JournalByRowForm_Load(object sender, EventArgs e)
        {
            try
            {
                if (EntityMetadata != null && !string.IsNullOrWhiteSpace(EntityMetadata.CompanyName))
                {
                    this.Text = EntityMetadata.CompanyName + " - JournalByRow - ODBC Port: " + EntityMetadata.TallyServerPort;
                }
                SetSheetMaxRowCount();


                journalSpreadSheet.AllowFiltering = true;
                journalSpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
                journalSpreadSheet.ActiveSheet.UsedRange.AutofitRows();
                journalSpreadSheet.ActiveGrid.ShowComment = true;
                journalSpreadSheet.HistoryManager.Enabled = true;
                // Unchecking raises CheckStateChanged, which sets doRunTimeChecks to false, so the
                // cell writes made while loading and importing run no checks.
                cbRunTimeChecks.Checked = false;
                ClearTemplateFile();
                PopulateRequiredLedgers();
                PopulateVoucherTypes();
                SetLedgerNameDropdownValues();
                SetCostCentreDropdownValues();
                SetVoucherNameDropdownValues();
                journalSpreadSheet.Open(CsvTemplateFilePath);
                ResetProgressBar();
            }
            catch (Exception ex)
            {
                string message = "Exception while loading the journal form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// The only writer of doRunTimeChecks; a change takes effect on the next cell event.
        /// </summary>
        private void cbRunTimeChecks_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                doRunTimeChecks = cbRunTimeChecks.Checked;
            }
            catch (Exception ex)
            {
                string message = "Exception while handling runtime checks checkbox event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Fills blank Voucher_Type cells of data rows before the sheet is saved for verification.
        /// The column is found by exact, case-sensitive header text in row 1; Rows[0] is
        /// zero-based, so i + 1 gives the 1-based column. If nothing matches,
        /// voucherTypeColumnIndex keeps its earlier value. With a single known type, that type goes
        /// into every non-blank row down to the grid's last row. With several types, "Journal" is
        /// used, and the scan stops at the first blank row.
        /// </summary>
        private void SetDefaultVoucherType()
        {
            try
            {
                if (voucherTypes != null && voucherTypes.Count() == 1)
                {
                    string voucherType = voucherTypes[0];
                    int lastRow = journalSpreadSheet.ActiveGrid.RowCount;
                    if (lastRow > 0)
                    {
                        int columnCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                        for (int i = 0; i < columnCount; i++)
                        {
                            if ("Voucher_Type".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                            {
                                voucherTypeColumnIndex = (i + 1);
                                break;
                            }
                        }
                        //Calculate first row and last row
                        for (int firstRow = actualDataStartRow; firstRow < lastRow + 1; firstRow++)
                        {
                            // Example for the single-type branch: rows 3 and 4 filled, 5 blank, 6
                            // filled. Rows 3 and 4 get the type. Row 5 passes the outer test
                            // because row 6 is filled, but it fails the inner test, so it stays
                            // blank. Row 6 gets the type. The loop goes on to the last grid row
                            // rather than stopping at a gap.
                            if (!journalSpreadSheet.ActiveSheet.Range[firstRow, 1, firstRow, columnCount].IsBlank
                                || !journalSpreadSheet.ActiveSheet.Range[(firstRow + 1), 1, (firstRow + 1), columnCount].IsBlank)
                            {
                                if (!journalSpreadSheet.ActiveSheet.Range[firstRow, 1, firstRow, columnCount].IsBlank
                                && voucherTypeColumnIndex != -1 && string.IsNullOrWhiteSpace(journalSpreadSheet.ActiveSheet.Range[firstRow, voucherTypeColumnIndex].Value))
                                {
                                    journalSpreadSheet.ActiveSheet.Range[firstRow, voucherTypeColumnIndex].Value = voucherType.ToString();
                                    journalSpreadSheet.ActiveGrid.InvalidateCell(firstRow, voucherTypeColumnIndex);
                                }
                            }
                        }
                    }
                }
                else if (voucherTypes != null && voucherTypes.Count() > 1)
                {
                    string journalChildVoucherType = voucherTypes.FirstOrDefault(s => s.Equals("Journal"));
                    if (string.IsNullOrWhiteSpace(journalChildVoucherType))
                    {
                        _logger.Info($"journalChildVoucherType is null, empty or whitespace. Not able to set Journal as Voucher Type.");
                        return;
                    }
                    int lastRow = journalSpreadSheet.ActiveGrid.RowCount;
                    if (lastRow > 0)
                    {
                        int columnCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                        for (int i = 0; i < columnCount; i++)
                        {
                            if ("Voucher_Type".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                            {
                                voucherTypeColumnIndex = (i + 1);
                                break;
                            }
                        }
                        //Calculate first row and last row
                        for (int firstRow = actualDataStartRow; firstRow < lastRow + 1; firstRow++)
                        {
                            // Unlike the single-type branch, this one stops at the first blank
                            // row: with the same rows, row 6 after the gap is left unchanged.
                            if (journalSpreadSheet.ActiveSheet.Range[firstRow, 1, firstRow, columnCount].IsBlank)
                            {
                                break;
                            }
                            else
                            {
                                if (voucherTypeColumnIndex != -1 && string.IsNullOrWhiteSpace(journalSpreadSheet.ActiveSheet.Range[firstRow, voucherTypeColumnIndex].Value))
                                {
                                    journalSpreadSheet.ActiveSheet.Range[firstRow, voucherTypeColumnIndex].Value = journalChildVoucherType.ToString();
                                    journalSpreadSheet.ActiveGrid.InvalidateCell(firstRow, voucherTypeColumnIndex);
                                }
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
        /// Any failure in the check is logged and rethrown to the button handler.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return uiHelper.IsTallyAndPririRaCompanyMatch(EntityMetadata);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Checks that the open company matches before touching the sheet. It then fills in default
        /// voucher types so the saved file carries them, and runs the shared read-and-validate path
        /// with the success popup and rounding on. A duplicate header reported by the loader is
        /// shown with its column name; any other failure shows the generic message.
        /// </summary>
        private void btnVerify_Click(object sender, EventArgs e)
        {
            try
            {
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage($"Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }
                SetDefaultVoucherType();
                PopulateResultDataTableAndValidateData(true);
            }
            catch (DuplicateColumnException ex)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                ShowErrorMessage("Sales With Inventory sheet has duplicate header: " + ex.ColumnName, true);
            }
            catch (Exception ex)
            {
                string message = "Exception while verifying the input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Writes the whole on-screen workbook to the given path; the loader reads that file back
        /// through EntityMetadata.FilePath.
        /// </summary>
        private void SaveInputFile(string inputFilePath)
        {
            try
            {
                journalSpreadSheet.SaveAs(inputFilePath);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fresh instances per run, so nothing carries over between runs. The loader and the
        /// uploader receive EntityMetadata, whose FilePath must already name the file just saved;
        /// the caller sets it first.
        /// </summary>
        private void SetPreProcessors()
        {
            try
            {
                PreProcessorLoader = new JournalByRowPreProcessorLoader(EntityMetadata, inputLedgers);
                PreProcessorUploader = new JournalByRowPreProcessorUploader(EntityMetadata);
                Validator = new JournalByRowValidator();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting pre processors. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Rounds amounts in place, for verification only. For each row from 3 to the first blank
        /// row, every column whose row-1 text contains "Amount" (case-sensitive) and whose cell
        /// holds anything is passed to RoundingCellValue. The returned number is written back when
        /// the display text parses. Errors are shown and swallowed, so verification continues.
        /// </summary>
        private void RoundOffColumn()
        {
            try
            {
                if (journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int columnCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int lastRow = journalSpreadSheet.ActiveGrid.RowCount;
                //Calculate first row and last row
                for (int rowIndex = actualDataStartRow; rowIndex < lastRow + 1; rowIndex++)
                {
                    if (journalSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                    {
                        break;
                    }
                    else
                    {
                        for (int colIndex = 0; colIndex < columnCount; colIndex++)
                        {
                            if (journalSpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText.Contains("Amount")
                                )
                            {
                                string displayText = journalSpreadSheet.ActiveSheet.Range[rowIndex, colIndex + 1].DisplayText;
                                if (!string.IsNullOrWhiteSpace(journalSpreadSheet.ActiveSheet.Range[rowIndex, colIndex + 1].Value)
                                    || !string.IsNullOrWhiteSpace(displayText))
                                {
                                    // The parse guard below keeps the 0 that RoundingCellValue
                                    // returns for unparsable display text from being written into
                                    // the cell.
                                    decimal qty = RoundingCellValue(rowIndex, colIndex + 1);
                                    if (decimal.TryParse(journalSpreadSheet.ActiveSheet.Range[rowIndex, colIndex + 1].DisplayText, out decimal parsedDisplay))
                                    {
                                        journalSpreadSheet.ActiveSheet.Range[rowIndex, colIndex + 1].Value = qty.ToString();
                                        journalSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, colIndex + 1);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while rounding off inventory qty. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// True when the text needs no rounding: it is blank, has no '.', or has at most two digits
        /// after the first '.'. Example: "12.345" has length 6 with '.' at index 2, so 6 - 2 - 1 =
        /// 3 digits and the result is false; "12.5" gives 1 digit and true. Only '.' is treated as
        /// the separator.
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
                    return ((s.Length - s.IndexOf(".") - 1) <= 2);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while checking is Decimal has valid decimal points. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Rounds to decimalPoints places, first from the stored value and then from the display
        /// text, writing back each time the text had too many decimals. With the 0.00 format
        /// applied by SetNumberFormat, a stored 12.345 may display as 12.35. The stored value is
        /// then the check that catches it: 12.345 becomes 12.35 and is written back.
        /// </summary>
        private decimal RoundingCellValue(int rowIndex, int columnIndex, int decimalPoints = 2)
        {
            try
            {
                decimal cellValue = default(decimal);
                string value = journalSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value;
                if (decimal.TryParse(value, out cellValue) && !HasValidDecimal(value))
                {
                    // Midpoints go away from zero: 2.675 becomes 2.68 and -2.675 becomes -2.68.
                    cellValue = Math.Round(cellValue, decimalPoints, MidpointRounding.AwayFromZero);
                    journalSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = cellValue.ToString();
                    journalSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                }

                string displayText = journalSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                if (decimal.TryParse(displayText, out cellValue) && !HasValidDecimal(displayText))
                {
                    cellValue = Math.Round(cellValue, decimalPoints, MidpointRounding.AwayFromZero);
                    journalSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = cellValue.ToString();
                    journalSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                }
                // Returns what the second TryParse produced: the display text's number, rounded if
                // needed, or 0 when the display text does not parse, because a failed TryParse
                // sets its out value to zero.
                return cellValue;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while rounding cell vlaue. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Checks every ledger-name cell against the loaded ledgers, ignoring case. Rows are read
        /// from 3 until two blank rows in a row, so single blank separator rows are skipped. Every
        /// column whose row-1 text starts with Ledger_Name, ignoring case, is checked. Unknown
        /// names go into invalidCreditDebitLedgers and get a comment. Returns false on any finding;
        /// comments accumulate, so the caller clears them before calling.
        /// </summary>
        private bool ValidationInputLedgers()
        {
            try
            {
                // Relies on the loader built by SetPreProcessors in the same run.
                PreProcessorLoader.GetInputLedgers();
                List<string> ledgerNames = ledgersMap["ALL"].Select(l => l.Name.ToUpper()).ToList();
                bool isSuccesss = true;
                //Calculate first row and last row
                int lastRow = journalSpreadSheet.ActiveGrid.RowCount;
                if (journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return isSuccesss;
                }
                invalidCreditDebitLedgers.Clear();
                int columnCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int rowIndex = actualDataStartRow; rowIndex <= lastRow; rowIndex++)
                {
                    if (journalSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank
                        && journalSpreadSheet.ActiveSheet.Range[(rowIndex + 1), 1, (rowIndex + 1), columnCount].IsBlank)
                    {
                        break;
                    }
                    else
                    {
                        if (!journalSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                        {
                            for (int colIndex = 0; colIndex < columnCount; colIndex++)
                            {
                                if (journalSpreadSheet.ActiveSheet.Range[actualDataStartRow - 2, colIndex + 1].Value.ToUpper().StartsWith("Ledger_Name".ToUpper()))
                                {
                                    string ledgerName = journalSpreadSheet.ActiveSheet.Range[rowIndex, colIndex + 1].DisplayText;
                                    if (!string.IsNullOrWhiteSpace(ledgerName) && !ledgerNames.Contains(ledgerName.ToUpper()))
                                    {
                                        invalidCreditDebitLedgers.Add(ledgerName);
                                        journalSpreadSheet.ActiveSheet.Range[rowIndex, colIndex + 1].AddComment().Text = $"Ledger does not exists in tally.";
                                        journalSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, colIndex + 1);
                                        isSuccesss = false;
                                    }
                                    // colIndex is zero-based, so colIndex + 1 is the ledger column
                                    // and colIndex + 2 is the column right after it. Example: with
                                    // the ledger header in column D, a row where D is blank and E
                                    // holds 100 is flagged.
                                    if (string.IsNullOrWhiteSpace(ledgerName) && !string.IsNullOrWhiteSpace(journalSpreadSheet.ActiveSheet.Range[rowIndex, colIndex + 2].Value))
                                    {
                                        journalSpreadSheet.ActiveSheet.Range[rowIndex, colIndex + 1].AddComment().Text = $"Kindly select valid ledger name.";
                                        journalSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, colIndex + 1);
                                        isSuccesss = false;
                                    }
                                }
                            }
                        }
                    }
                }
                return isSuccesss;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validating input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Same row walk and stopping rule as ValidationInputLedgers, over columns whose row-1 text
        /// starts with Cost_Centre, ignoring case. Blank cost centres pass. A non-blank name not
        /// found in CostCentres, compared in upper case, is collected and gets a comment.
        /// </summary>
        private bool ValidationInputCostCentres()
        {
            try
            {
                List<string> costCentreNames = CostCentres.Select(c => c.Name.ToUpper()).ToList();
                bool isSuccesss = true;
                //Calculate first row and last row
                int lastRow = journalSpreadSheet.ActiveGrid.RowCount;
                if (journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return isSuccesss;
                }
                invalidCostCentres.Clear();
                int columnCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int rowIndex = actualDataStartRow; rowIndex <= lastRow; rowIndex++)
                {
                    if (journalSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank
                        && journalSpreadSheet.ActiveSheet.Range[(rowIndex + 1), 1, (rowIndex + 1), columnCount].IsBlank)
                    {
                        break;
                    }
                    else
                    {
                        if (!journalSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                        {
                            for (int colIndex = 0; colIndex < columnCount; colIndex++)
                            {
                                if (journalSpreadSheet.ActiveSheet.Range[actualDataStartRow - 2, colIndex + 1].Value.ToUpper().StartsWith("Cost_Centre".ToUpper()))
                                {
                                    string costCentre = journalSpreadSheet.ActiveSheet.Range[rowIndex, colIndex + 1].DisplayText;
                                    if (!string.IsNullOrWhiteSpace(costCentre) && !costCentreNames.Contains(costCentre.ToUpper()))
                                    {
                                        invalidCostCentres.Add(costCentre);
                                        journalSpreadSheet.ActiveSheet.Range[rowIndex, colIndex + 1].AddComment().Text = $"Kindly select valid cost centre name.";
                                        journalSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, colIndex + 1);
                                        isSuccesss = false;
                                    }
                                }
                            }
                        }
                    }
                }
                return isSuccesss;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validating input cost centres. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Counts the rows the loader put into ResultDataTable, whereas SetTotalRecords counts
        /// sheet rows up to the last filled one.
        /// </summary>
        private void PopulateSummary()
        {
            try
            {
                if (ResultDataTable != null)
                {
                    lblTotalRecord.Text = "Total Records: " + ResultDataTable.Rows.Count.ToString();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating summary. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Splits the sheet into vouchers. Consecutive non-blank rows from row 3 form one group,
        /// and a single blank row closes it. Two blank rows in a row close the last group and end
        /// the scan. Keys start at 1 and rise by one per closed group. A group is stored only when
        /// a blank row follows it. A blank row 3 yields an empty first group, which callers skip by
        /// checking the count.
        /// </summary>
        private Dictionary<int, List<int>> GetGroupRecords()
        {
            try
            {
                Dictionary<int, List<int>> groupRecords = new Dictionary<int, List<int>>();
                if (journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return groupRecords;
                }
                int groupCounter = 1;
                List<int> invoiceRecords = new List<int>();
                int lastRow = journalSpreadSheet.ActiveGrid.RowCount;
                int columnCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int rowIndex = actualDataStartRow; rowIndex <= lastRow; rowIndex++)
                {
                    if (journalSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank
                        && journalSpreadSheet.ActiveSheet.Range[(rowIndex + 1), 1, (rowIndex + 1), columnCount].IsBlank)
                    {
                        // Example: rows 3 and 4 filled, 5 blank, 6 and 7 filled, 8 and 9 blank
                        // gives {1: [3, 4], 2: [6, 7]}. Row 5 stores group 1, and row 8 stores
                        // group 2 and stops the scan.
                        groupRecords[groupCounter] = invoiceRecords;
                        groupCounter++;
                        invoiceRecords = new List<int>();
                        break;
                    }
                    else
                    {
                        if (journalSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                        {
                            groupRecords[groupCounter] = invoiceRecords;
                            groupCounter++;
                            invoiceRecords = new List<int>();
                        }
                        else
                        {
                            invoiceRecords.Add(rowIndex);
                        }
                    }
                }
                return groupRecords;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while grouping the records. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// For each voucher group, writes debit total minus credit total into the "Control Check"
        /// column (exact row-1 text) of the group's first row, and adds a comment when the result
        /// is not zero. Amount columns are those whose row-1 text starts with Debit_Amount or
        /// Credit_Amount, ignoring case; values that do not parse are left out of the sums. Returns
        /// false if any group is out of balance. Every call recomputes the whole sheet.
        /// </summary>
        private bool SetAndHighlightControlCheck()
        {
            try
            {
                int rowCount = journalSpreadSheet.ActiveGrid.RowCount;
                int columnCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int i = 0; i < columnCount; i++)
                {
                    if ("Control Check".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        controlSpaceCheckColumnIndex = (i + 1);
                        break;
                    }
                }
                bool isSuccess = true;
                Dictionary<int, List<int>> salesRecords = GetGroupRecords();
                foreach (int invoiceNumber in salesRecords.Keys)
                {
                    List<int> rowIndexes = salesRecords[invoiceNumber];
                    decimal debitVoucherAmount = default(decimal);
                    decimal creditVoucherAmount = default(decimal);
                    foreach (int rowIndex in rowIndexes)
                    {
                        for (int colIndex = 0; colIndex < columnCount; colIndex++)
                        {
                            if (journalSpreadSheet.ActiveSheet.Range[actualDataStartRow - 2, colIndex + 1].Value.ToUpper().StartsWith("Debit_Amount".ToUpper()))
                            {
                                string debitAmountValue = journalSpreadSheet.ActiveSheet.Range[rowIndex, colIndex + 1].Value;
                                if (!string.IsNullOrWhiteSpace(debitAmountValue))
                                {
                                    decimal debitAmount;
                                    if (decimal.TryParse(debitAmountValue, out debitAmount))
                                    {
                                        debitVoucherAmount = debitVoucherAmount + debitAmount;
                                    }
                                }
                            }
                            if (journalSpreadSheet.ActiveSheet.Range[actualDataStartRow - 2, colIndex + 1].Value.ToUpper().StartsWith("Credit_Amount".ToUpper()))
                            {
                                string creditAmountValue = journalSpreadSheet.ActiveSheet.Range[rowIndex, colIndex + 1].Value;
                                if (!string.IsNullOrWhiteSpace(creditAmountValue))
                                {
                                    decimal creditAmount;
                                    if (decimal.TryParse(creditAmountValue, out creditAmount))
                                    {
                                        creditVoucherAmount = creditVoucherAmount + creditAmount;
                                    }
                                }
                            }
                        }
                    }
                    if (rowIndexes.Count() > 0)
                    {
                        // Example: debits of 100 and 50 against one credit of 150 give 0, and any
                        // old comment is removed. A debit of 100 against a credit of 90 writes 10
                        // and adds the comment.
                        decimal difference = debitVoucherAmount - creditVoucherAmount;
                        journalSpreadSheet.ActiveSheet.Range[rowIndexes[0], controlSpaceCheckColumnIndex].Value = difference.ToString();
                        journalSpreadSheet.ActiveGrid.InvalidateCell(rowIndexes[0], controlSpaceCheckColumnIndex);
                        if (difference != 0)
                        {
                            isSuccess = false;
                            journalSpreadSheet.ActiveSheet.Range[rowIndexes[0], controlSpaceCheckColumnIndex].AddComment().Text = $"Sum Of Credit and Debit Amount should be 0.";
                            journalSpreadSheet.ActiveGrid.InvalidateCell(rowIndexes[0], controlSpaceCheckColumnIndex);
                        }
                        else if (journalSpreadSheet.ActiveSheet.Range[rowIndexes[0], controlSpaceCheckColumnIndex].Comment != null)
                        {
                            journalSpreadSheet.ActiveSheet.Range[rowIndexes[0], controlSpaceCheckColumnIndex].Comment.Remove();
                            journalSpreadSheet.ActiveGrid.InvalidateCell(rowIndexes[0], controlSpaceCheckColumnIndex);
                        }
                        
                    }
                }
                return isSuccess;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting and highlighting control check. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Rechecks every ledger-name cell after new ledgers are created. Uses the first column
        /// whose row-1 text starts with Ledger_Name (case-sensitive) and rows 3 up to one before
        /// the grid's row count, skipping blank rows. Each name is matched without regard to case.
        /// Unknown names get a comment, and known or blank ones lose any comment they had.
        /// </summary>
        private void HighlightMissingLedgerName()
        {
            try
            {
                int lastRow = journalSpreadSheet.ActiveGrid.RowCount;
                //Calculate first column and last column
                if (lastRow > 0)
                {
                    int columnCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < columnCount; i++)
                    {
                        if (journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText.StartsWith("Ledger_Name"))
                        {
                            ledgerNameColumnIndex = (i + 1);
                            break;
                        }
                    }
                    if (ledgerNameColumnIndex != -1 && ledgersMap.ContainsKey("ALL"))
                    {
                        List<Ledger> ledgers = ledgersMap["ALL"];
                        for (int i = actualDataStartRow; i < lastRow; i++)
                        {
                            if (!journalSpreadSheet.ActiveSheet.Range[i, 1, i, columnCount].IsBlank)
                            {
                                string inputLedgerName = journalSpreadSheet.ActiveSheet.Range[i, ledgerNameColumnIndex].Value;
                                bool isLedgerFound = false;
                                foreach (var ledger in ledgers)
                                {
                                    // A blank name counts as found, so this pass never flags empty
                                    // cells; blank names are checked during verification.
                                    if (string.IsNullOrWhiteSpace(inputLedgerName) || (ledger != null
                                        && !string.IsNullOrWhiteSpace(ledger.Name)
                                        && (inputLedgerName.ToUpper().Equals(ledger.Name.ToUpper()))))
                                    {
                                        isLedgerFound = true;
                                        break;
                                    }
                                }
                                if (!isLedgerFound)
                                {
                                    journalSpreadSheet.ActiveSheet.Range[i, ledgerNameColumnIndex].AddComment().Text = $"Ledger does not exists in tally.";
                                    journalSpreadSheet.ActiveGrid.InvalidateCell(i, ledgerNameColumnIndex);
                                }
                                else if (journalSpreadSheet.ActiveSheet.Range[i, ledgerNameColumnIndex].Comment != null)
                                {
                                    journalSpreadSheet.ActiveSheet.Range[i, ledgerNameColumnIndex].Comment.Remove();
                                    journalSpreadSheet.ActiveGrid.InvalidateCell(i, ledgerNameColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing ledger name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Runs the three sheet-wide checks without short-circuiting, so every problem gets its
        /// comment, then checks each row's Status, Date and Ledger_Name. errorMessage holds
        /// whatever the last failing check wrote, so a balance failure followed by a blank date
        /// ends with the general message. Returns false at once when the grid has fewer than two
        /// rows, and true without any checks when the used range is empty.
        /// </summary>
        private bool ValidateInputDataAndSetError(out string errorMessage)
        {
            try
            {
                bool isSuccess = true;
                errorMessage = string.Empty;
                statusColumnIndex = -1;
                if (journalSpreadSheet.ActiveGrid.RowCount < actualDataStartRow - 1)
                {
                    errorMessage = "Journal sheet is invalid and has does not have column values.";
                    return false;
                }
                if (journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return isSuccess;
                }
                if (!ValidationInputLedgers())
                {
                    errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                    isSuccess = false;
                }
                if (!ValidationInputCostCentres())
                {
                    errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                    isSuccess = false;
                }
                if (!SetAndHighlightControlCheck())
                {
                    errorMessage = "Sum Of Credit and Debit Amount should be 0.";
                    isSuccess = false;
                }
                // The row bound comes from the used range's row count, not from the grid.
                int lastRow = journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int columnCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int i = 0; i < columnCount; i++)
                {
                    if ("Status".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        statusColumnIndex = (i + 1);
                    }
                    if ("StatusComments".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        statusCommentsColumnIndex = (i + 1);
                    }
                    if ("Date".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        dateColumnIndex = (i + 1);
                    }
                    if ("Ledger_Name".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        ledgerNameColumnIndex = (i + 1);
                    }
                }

                // The row checks need all four columns. If any header is missing, they are skipped
                // and only the earlier checks decide the result.
                if (statusColumnIndex != -1 && statusCommentsColumnIndex != -1 && dateColumnIndex != -1 && ledgerNameColumnIndex != -1)
                {
                    for (int i = actualDataStartRow; i < lastRow + 1; i++)
                    {
                        // This walk stops at the first blank row, so rows after the first blank
                        // separator get none of these three checks.
                        if (journalSpreadSheet.ActiveSheet.Range[i, 1, i, columnCount].IsBlank)
                        {
                            break;
                        }
                        else
                        {
                            string status = journalSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].DisplayText;
                            // Only a blank status or exactly NotStarted passes; a row already
                            // marked by an earlier upload fails until its status is cleared.
                            if (!string.IsNullOrWhiteSpace(status) && !"NotStarted".Equals(status))
                            {
                                journalSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].AddComment().Text = $"Status value is incorrect. It should be NotStarted or blank.";
                                journalSpreadSheet.ActiveGrid.InvalidateCell(i, statusColumnIndex);
                                errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                                isSuccess = false;
                            }
                            if (string.IsNullOrWhiteSpace(journalSpreadSheet.ActiveSheet.Range[i, dateColumnIndex].DisplayText))
                            {
                                journalSpreadSheet.ActiveSheet.Range[i, dateColumnIndex].AddComment().Text = $"Kindly provide valid date.";
                                journalSpreadSheet.ActiveGrid.InvalidateCell(i, dateColumnIndex);
                                errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                                isSuccess = false;
                            }
                            if (string.IsNullOrWhiteSpace(journalSpreadSheet.ActiveSheet.Range[i, ledgerNameColumnIndex].DisplayText))
                            {
                                journalSpreadSheet.ActiveSheet.Range[i, ledgerNameColumnIndex].AddComment().Text = $"Kindly select valid ledger name.";
                                journalSpreadSheet.ActiveGrid.InvalidateCell(i, ledgerNameColumnIndex);
                                errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                                isSuccess = false;
                            }
                        }
                    }
                }
                return isSuccess;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while marking error for invalid input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }


        /// <summary>
        /// Shared by Verify (showSuccessPopUp true) and Upload (false). It saves the sheet to a
        /// timestamped file, points EntityMetadata.FilePath at it and rebuilds the preprocessors.
        /// The loader then checks the file and fills ResultDataTable, every comment is cleared, and
        /// ValidateInputDataAndSetError runs. Returns true only when validation passes, and Upload
        /// stops on false. Failures are logged and rethrown to the button handlers.
        /// </summary>
        private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp)
        {
            try
            {
                ResetRowAndColumnValidationIndex();
                invalidLedgers.Clear();
                //Start: Save data to csv file.
                string appDataFolderPath = System.IO.Path.Combine(AppDataFolder, "Input");
                // The name is day, month and year, an underscore, then hours, minutes and seconds,
                // so two runs in the same second use the same name.
                string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                appDataFolderPath = System.IO.Path.Combine(appDataFolderPath, fileName);
                SaveInputFile(appDataFolderPath);
                //End: Save data to csv file.
                EntityMetadata.FilePath = appDataFolderPath;
                SetPreProcessors();
                // Only the empty schema exists here. ValidateInput checks the file against it
                // before any data is read, and its message is shown as is.
                ResultDataTable = PreProcessorLoader.CreateTableSchema();
                //Start: File validations
                if (!PreProcessorLoader.ValidateInput(ResultDataTable, out string errorMessage))
                {
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }
                //End: File validations
                if (showSuccessPopUp)
                {
                    // Rounding happens after the file was saved, so it changes the sheet but not
                    // the file that ReadData reads in this run.
                    RoundOffColumn();
                }
                PreProcessorLoader.ReadData(ResultDataTable, appDataFolderPath);
                PopulateSummary();
                // All comments are removed first, so the checks below start clean and only current
                // findings stay marked.
                journalSpreadSheet.ActiveSheet.Comments.Clear();
                journalSpreadSheet.ActiveGrid.Invalidate();
                if (!ValidateInputDataAndSetError(out errorMessage))
                {
                    if (invalidCreditDebitLedgers != null && invalidCreditDebitLedgers.Count() > 0)
                    {
                        // Each missing name is offered once. Choosing Yes opens the creation form
                        // without blocking and returns false, so the user must verify again
                        // afterwards. Choosing No falls through to the error message.
                        invalidCreditDebitLedgers = invalidCreditDebitLedgers.Distinct().ToList();
                        DialogResult dialogResult = MessageBox.Show($"{invalidCreditDebitLedgers.Count()} ledgers are not available in Tally. Do you want to create it?", "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (dialogResult == DialogResult.Yes)
                        {
                            List<LedgerCreation> ledgers = invalidCreditDebitLedgers.Select(l => new LedgerCreation()
                            {
                                Name = l,
                                Parent = "Sundry Debtors"
                            }).ToList();
                            CreateNewLedgerForm createLedgerForm = new CreateNewLedgerForm(uiHelper, EntityMetadata, ledgers);
                            // When the form reports new ledgers, the ledger list is reloaded and
                            // the ledger cells are rechecked.
                            createLedgerForm.NewLedgerCreated += CreateLedgersForm_NewLedgerCreated;
                            createLedgerForm.Show();
                            return false;
                        }
                    }
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }
                else
                {
                    if (showSuccessPopUp)
                    {
                        ShowSuccessMessage("Verification process is completed successfully. No Error found.");
                    }
                }
                return true;
            }
            catch (DuplicateColumnException ex)
            {
                string message = "Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating the result datatable. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reloads the ledger list only when "ALL" is already present, then re-marks the
        /// ledger-name cells.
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
            catch (Exception ex)
            {
                _logger.Error("Exception while reloading purchase party name ledgers after creating new ledgers successfully. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Saves the current sheet, data included, as the company template; ClearTemplateFile then
        /// empties the data rows of that file, so only the layout is kept for next time. Errors
        /// are logged and not rethrown.
        /// </summary>
        private void SaveTemplateFile()
        {
            try
            {
                // The folder is created first so that SaveAs has somewhere to write.
                fileUtility.CreateFolder(CompanyTemplateFolderPath);
                journalSpreadSheet.SaveAs(CompanyTemplateFilePath);
                // maxRowCount bounds the rows emptied, so rows beyond it keep their data in the
                // saved template.
                ClearTemplateFile();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Upload runs only after the company matches and the shared validation passes with rows to
        /// send. It saves the sheet as the company template and groups the rows into vouchers. For
        /// each group it validates and preprocesses the rows, sends one request and advances the
        /// bar by one. The statuses are then copied into the sheet, the whole table is exported as
        /// CSV under Output, and the user may open it.
        /// </summary>
        private void btnUpload_Click(object sender, EventArgs e)
        {
            try
            {
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage($"Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }
                if (!PopulateResultDataTableAndValidateData(false))
                {
                    return;
                }
                //Start : Handling no records to upload use case.
                if (ResultDataTable.Rows.Count == 0)
                {
                    ShowErrorMessage("No data found to upload. Kindly enter valid data.", true);
                    return;
                }
                //End : Handling no records to upload use case.
                SaveTemplateFile();
                string appDataFolderPath = System.IO.Path.Combine(AppDataFolder, "Output");
                string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                appDataFolderPath = System.IO.Path.Combine(appDataFolderPath, fileName);
                int successOrderCount = 1;
                // Groups come from the sheet as it is now, so they are matched to table rows by
                // position only.
                Dictionary<int, List<int>> voucherRecords = GetGroupRecords();
                // The bar's maximum is the number of vouchers, not rows: with 12 groups it reads
                // "Upload: 3 out of 12 records are processed." after three.
                ShowProgressBar($"Upload", voucherRecords.Keys.Count);
                foreach (int voucherCounter in voucherRecords.Keys)
                {
                    List<int> rowIndexes = voucherRecords[voucherCounter];
                    List<DataRow> batchRecords = new List<DataRow>();
                    _logger.Info($"*****************START PROCESSING ROW #{successOrderCount}***********************");
                    if (rowIndexes.Count > 0)
                    {
                        foreach (int rowIndex in rowIndexes)
                        {
                            // Sheet row 5 maps to table row 2, because table row 0 is sheet row 3.
                            DataRow row = ResultDataTable.Rows[rowIndex - actualDataStartRow];
                            // The row joins the batch before the status check. A row whose status
                            // is not NotStarted is therefore still sent with its voucher and only
                            // skips preprocessing.
                            batchRecords.Add(row);
                            Validator.Validate(row, EntityMetadata);
                            if (!"NotStarted".Equals(row["Status"].ToString()))
                            {
                                _logger.Info($"*****************ROW #{successOrderCount} IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************");
                                continue;
                            }
                            if (PreProcessorUploader != null)
                            {
                                _logger.Info($"Start Preprocessing the row.");
                                PreProcessorUploader.Process(row);
                                _logger.Info($"Successfull preprocessed the row.");
                            }
                        }
                    }
                    //Upload all the records
                    Upload(batchRecords);
                    IncrementProgressBarValue(1);
                    _logger.Info($"*****************END PROCESSING ROW #{successOrderCount}***********************");
                    successOrderCount++;
                }
                int successCount = 0;
                int failedCount = 0;
                // Copies the statuses set during upload into the Status and StatusComments
                // columns.
                PopulateUploadStatusDetails(out successCount, out failedCount);
                Guid guid = Guid.NewGuid();
                // The exported table includes every row with its final status.
                uiHelper.Export(appDataFolderPath, ResultDataTable);
                DialogResult dialogResult = MessageBox.Show("Upload Completed!." +
                            "\nResult CSV is also generated at " + appDataFolderPath + ". Do you want to Open it?"
                            , "Success"
                            , MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                if (dialogResult == DialogResult.Yes)
                {
                    System.Diagnostics.Process.Start(appDataFolderPath);
                }
            }
            catch (DuplicateColumnException ex)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                ShowErrorMessage("Sales With Inventory sheet has duplicate header: " + ex.ColumnName, true);
            }
            catch (Exception ex)
            {
                string message = "Exception while uploading the file. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Walks ResultDataTable and the sheet rows from 3 in step, so table row k lands on sheet
        /// row k + 3. Only rows whose Status is set and not NotStarted are written: Failed gets a
        /// red fill, anything else green, both with white centred text. The two counts tally Failed
        /// against the rest. Status columns are found by exact row-1 text, and a missing one leaves
        /// its field at the earlier value.
        /// </summary>
        private void PopulateUploadStatusDetails(out int successCount, out int failedCount)
        {
            try
            {
                int rowIndex = actualDataStartRow;
                successCount = 0;
                failedCount = 0;
                int columnCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int i = 0; i < columnCount; i++)
                {
                    if ("Status".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        statusColumnIndex = (i + 1);
                    }
                    if ("StatusComments".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        statusCommentsColumnIndex = (i + 1);
                    }
                }
                foreach (DataRow row in ResultDataTable.Rows)
                {
                    if (row["Status"] != null && !string.IsNullOrWhiteSpace(row["Status"].ToString()) && !"NotStarted".Equals(row["Status"]))
                    {
                        string status = row["Status"].ToString();
                        journalSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value = status;
                        journalSpreadSheet.ActiveSheet.Range[rowIndex, statusCommentsColumnIndex].Value = row["StatusComments"].ToString();
                        journalSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Color = "Failed".Equals(status) ? System.Drawing.Color.Red : System.Drawing.Color.Green;
                        journalSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Font.Color = ExcelKnownColors.White;
                        journalSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                        journalSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.FillPattern = ExcelPattern.Angle;
                        journalSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusColumnIndex);
                        journalSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusCommentsColumnIndex);
                        if ("Failed".Equals(status))
                        {
                            failedCount++;
                        }
                        else
                        {
                            successCount++;
                        }
                    }
                    rowIndex++;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating the upload status details. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Sends one voucher. An empty list returns with a log entry. A null list gets past that
        /// test and fails on rows[0], which the outer catch only logs. Any failure while building
        /// or sending marks only the first row Failed, with the exception text, and leaves the
        /// voucher's other rows as they were. Only the JOURNAL transaction type, in any case,
        /// builds a request, and a blank request is not sent.
        /// </summary>
        private void Upload(List<DataRow> rows)
        {
            try
            {
                if (rows != null && rows.Count() == 0)
                {
                    _logger.Info("There are no records to upload.");
                    return;
                }

                var firstRow = rows[0];
                try
                {
                    string transactionType = firstRow["TransactionType"].ToString();
                    if (string.IsNullOrWhiteSpace(transactionType))
                    {
                        throw new Exception("Invalid Transaction Type. It is null, empty or whitespace.");
                    }

                    string request = string.Empty;
                    if (transactionType.ToUpper() == "JOURNAL")
                    {
                        request = GetJournalRequest(rows);
                    }
                    else
                    {
                        throw new Exception("Invalid Transaction Type.");
                    }
                    if (!string.IsNullOrWhiteSpace(request))
                    {
                        uiHelper.SendRequest(rows, request);
                    }
                }
                catch (Exception ex)
                {
                    string exceptionMessage = "Exception while uploading the data into tally. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                    firstRow["StatusComments"] = exceptionMessage;
                    firstRow["Status"] = "Failed";
                    _logger.Error(exceptionMessage);
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while uploading the data into tally. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
            }
        }
        /// <summary>
        /// Returns the Category of the first cost centre whose Name equals the given name exactly
        /// (case-sensitive). Returns an empty string for a blank or unknown name or a null list.
        /// Validation compares names in upper case, so a name differing only in case passes there
        /// but gets an empty category here.
        /// </summary>
        private string GetCostCentreCategory(string costCentreName)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(costCentreName))
                {
                    return string.Empty;
                }
                if (CostCentres != null)
                {
                    foreach (var costCentre in CostCentres)
                    {
                        if (costCentreName.Equals(costCentre.Name))
                        {
                            return costCentre.Category;
                        }
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting cost centre category for cost centre name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Builds the XML request for one voucher from five embedded templates. The body takes the
        /// company, date (yyyyMMdd), voucher type, number and narration from the first row. Each
        /// row's columns are then visited in table order: Ledger_Name sets the current name, and a
        /// later debit or credit column with a parsable amount adds an entry for that name. Debit
        /// entries collect in one string that is inserted last, while credit entries go straight
        /// into the body.
        /// </summary>
        private string GetJournalRequest(List<DataRow> rows)
        {
            try
            {
                Assembly _assembly = Assembly.GetExecutingAssembly();
                // A missing resource name makes GetManifestResourceStream return null and the
                // StreamReader constructor throw, which ends the build.
                StreamReader stReaderJournalBody = new StreamReader(_assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.JournalBody.xml"));
                StreamReader stReaderDynamicJournalCreditEntry = new StreamReader(_assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicJournalCreditEntry.xml"));
                StreamReader stReaderDynamicJournalDebitEntry = new StreamReader(_assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicJournalDebitEntry.xml"));
                StreamReader stReaderDynamicJournalCostCentre = new StreamReader(_assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicJournalCostCentre.xml"));
                StreamReader stReaderDynamicJournalBillAllocation = new StreamReader(_assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicJournalBillAllocation.xml"));
                string requestBody = string.Empty;
                string requestBodyCreditEntry = string.Empty;
                string requestBodyDebitEntry = string.Empty;
                string requestBodyCostCentre = string.Empty;
                string requestBodyBillAllocation = string.Empty;
                
                using (stReaderJournalBody){requestBody = stReaderJournalBody.ReadToEnd();}
                using (stReaderDynamicJournalCreditEntry) { requestBodyCreditEntry = stReaderDynamicJournalCreditEntry.ReadToEnd();}
                using (stReaderDynamicJournalDebitEntry) { requestBodyDebitEntry = stReaderDynamicJournalDebitEntry.ReadToEnd();}
                using (stReaderDynamicJournalCostCentre) { requestBodyCostCentre = stReaderDynamicJournalCostCentre.ReadToEnd();}
                using (stReaderDynamicJournalBillAllocation) { requestBodyBillAllocation = stReaderDynamicJournalBillAllocation.ReadToEnd();}
                if (rows.Count > 0)
                {
                    DataRow firstRow = rows[0];
                    int voucherNumberIndex = firstRow.Table.Columns["Voucher_Number"].Ordinal;
                    string companyName = firstRow["CompanyName"].ToString();
                    requestBody = requestBody.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(companyName));
                    requestBody = requestBody.Replace("@VoucherDate", Convert.ToDateTime(firstRow["Date"]).ToString("yyyyMMdd"));
                    requestBody = requestBody.Replace("@VoucherType", stringUtility.HandleSpecialCharacterForRequest(firstRow["Voucher_Type"].ToString()));
                    requestBody = requestBody.Replace("@VoucherNumber", stringUtility.HandleSpecialCharacterForRequest(firstRow["Voucher_Number"].ToString()));
                    requestBody = requestBody.Replace("@Narration", stringUtility.HandleSpecialCharacterForRequest(firstRow["Narration"].ToString()));
                }
                // Computed once, just after the body's last </INVOICEEXPORTLIST.LIST>. Every
                // credit entry, and finally the debit block, is inserted at this same offset, so
                // each insert lands before the ones made earlier.
                int indexKeyForCreditEntry = requestBody.LastIndexOf("</INVOICEEXPORTLIST.LIST>") + ("</INVOICEEXPORTLIST.LIST>".Length);
                string dynamicXmlRequestAllItemRows = string.Empty;
                foreach (DataRow row in rows)
                {
                    string ledgerName = string.Empty;
                    string costCentreName = row["Cost_Centre"].ToString();
                    string referenceNumber = row["Reference_Number"].ToString();
                    // ledgerName is reset for each row and set only when the Ledger_Name column is
                    // reached, so amount columns that come before it in the table schema see an
                    // empty name and are skipped.
                    for (int i = 0; i < row.Table.Columns.Count; i++)
                    {
                        string columnName = row.Table.Columns[i].ColumnName;
                        if (columnName.Equals("Ledger_Name"))
                        {
                            ledgerName = row[columnName].ToString();
                        }
                        else if (columnName.Contains("Debit_Amount"))
                        {
                            decimal debitAmount;
                            if (!string.IsNullOrWhiteSpace(ledgerName) && decimal.TryParse(row[columnName].ToString(), out debitAmount))
                            {
                                // Debits go out negated: 250 becomes -250 for the entry amount,
                                // the bill allocation amount and the cost-centre amount.
                                debitAmount = -1 * debitAmount;
                                dynamicXmlRequestAllItemRows = dynamicXmlRequestAllItemRows + requestBodyDebitEntry + Environment.NewLine;
                                int key;
                                if (!string.IsNullOrWhiteSpace(costCentreName))
                                {
                                    // The cost-centre and bill-allocation fragments are placed
                                    // after the last such closing tag in the accumulated text, so
                                    // they attach to the newest entry when its template holds
                                    // those tags.
                                    key = dynamicXmlRequestAllItemRows.LastIndexOf("</SERVICETAXDETAILS.LIST>") + ("</SERVICETAXDETAILS.LIST>".Length);
                                    dynamicXmlRequestAllItemRows = dynamicXmlRequestAllItemRows.Insert(key, requestBodyCostCentre);
                                }
                                if (!string.IsNullOrWhiteSpace(referenceNumber))
                                {
                                    key = dynamicXmlRequestAllItemRows.LastIndexOf("</BANKALLOCATIONS.LIST>") + ("</BANKALLOCATIONS.LIST>".Length);
                                    dynamicXmlRequestAllItemRows = dynamicXmlRequestAllItemRows.Insert(key, requestBodyBillAllocation);
                                }
                                // @DebitAccount1Amount is replaced before @DebitAccount1 because
                                // the shorter name is a prefix of the longer one. Replacing in the
                                // other order would turn the amount placeholder into the ledger
                                // name followed by "Amount". Replace works on the whole
                                // accumulated text, and earlier entries have no placeholders left.
                                dynamicXmlRequestAllItemRows = dynamicXmlRequestAllItemRows.Replace("@DebitAccount1Amount", stringUtility.HandleSpecialCharacterForRequest(debitAmount.ToString()));
                                dynamicXmlRequestAllItemRows = dynamicXmlRequestAllItemRows.Replace("@DebitAccount1", stringUtility.HandleSpecialCharacterForRequest(ledgerName));
                                dynamicXmlRequestAllItemRows = dynamicXmlRequestAllItemRows.Replace("@RefNum", stringUtility.HandleSpecialCharacterForRequest(referenceNumber));
                                dynamicXmlRequestAllItemRows = dynamicXmlRequestAllItemRows.Replace("@BillAllocationAmount", stringUtility.HandleSpecialCharacterForRequest(debitAmount.ToString()));
                                dynamicXmlRequestAllItemRows = dynamicXmlRequestAllItemRows.Replace("@CostCentreName", stringUtility.HandleSpecialCharacterForRequest(costCentreName));
                                dynamicXmlRequestAllItemRows = dynamicXmlRequestAllItemRows.Replace("@CostCentreAmount", stringUtility.HandleSpecialCharacterForRequest(debitAmount.ToString()));
                                string costCentreCategory = GetCostCentreCategory(costCentreName);
                                dynamicXmlRequestAllItemRows = dynamicXmlRequestAllItemRows.Replace("@CostCentreCategory", stringUtility.HandleSpecialCharacterForRequest(costCentreCategory));
                            }
                        }
                        else if (columnName.Contains("Credit_Amount"))
                        {
                            if (string.IsNullOrWhiteSpace(ledgerName))
                            {
                                continue;
                            }
                            // The credit amount is sent as the cell text, without the sign change
                            // and number formatting applied to debits; parsing only decides
                            // whether the entry is included.
                            string creditAmount = row[columnName].ToString();
                            decimal parsedCreditAmount;
                            if (!decimal.TryParse(creditAmount, out parsedCreditAmount))
                            {
                                continue;
                            }
                            string creditEntry = requestBodyCreditEntry;
                            int key = 0;
                            if (!string.IsNullOrWhiteSpace(costCentreName))
                            {
                                key = creditEntry.IndexOf("</SERVICETAXDETAILS.LIST>") + ("</SERVICETAXDETAILS.LIST>".Length);
                                creditEntry = creditEntry.Insert(key, requestBodyCostCentre);
                            }
                            if (!string.IsNullOrWhiteSpace(referenceNumber))
                            {
                                key = creditEntry.LastIndexOf("</BANKALLOCATIONS.LIST>") + ("</BANKALLOCATIONS.LIST>".Length);
                                creditEntry = creditEntry.Insert(key, requestBodyBillAllocation);
                            }
                            requestBody = requestBody.Insert(indexKeyForCreditEntry, creditEntry);
                            // Same prefix ordering as for debits. Replace runs over the whole
                            // body; the header placeholders were filled earlier, so only the new
                            // entry's placeholders remain.
                            requestBody = requestBody.Replace("@CreditAccount1Amount", stringUtility.HandleSpecialCharacterForRequest(creditAmount));
                            requestBody = requestBody.Replace("@CreditAccount1", stringUtility.HandleSpecialCharacterForRequest(ledgerName));
                            requestBody = requestBody.Replace("@RefNum", stringUtility.HandleSpecialCharacterForRequest(referenceNumber));
                            requestBody = requestBody.Replace("@BillAllocationAmount", stringUtility.HandleSpecialCharacterForRequest(creditAmount));
                            requestBody = requestBody.Replace("@CostCentreName", stringUtility.HandleSpecialCharacterForRequest(costCentreName));
                            requestBody = requestBody.Replace("@CostCentreAmount", stringUtility.HandleSpecialCharacterForRequest(creditAmount));
                            string costCentreCategory = GetCostCentreCategory(costCentreName);
                            requestBody = requestBody.Replace("@CostCentreCategory", stringUtility.HandleSpecialCharacterForRequest(costCentreCategory));
                        }
                    }
                }

                // The debit block goes in last, at the same offset, so it ends up ahead of every
                // credit entry, and the credits appear in reverse row order.
                requestBody = requestBody.Insert(indexKeyForCreditEntry, dynamicXmlRequestAllItemRows);

                return requestBody;
            }
            catch (Exception ex)
            {
                string message = "Exception while getting contra data. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                throw;
            }
        }

        private void toggleResetButton_ToggleStateChanged(object sender, Syncfusion.Windows.Forms.Tools.ToggleStateChangedEventArgs e)
        {

        }

        /// <summary>
        /// Raised by each Open: at Load and after ReloadFailedEntries. The first sheet becomes
        /// active and the grid is resized before the setup steps, which read the active sheet and
        /// the grid's row count. SetCellEvents runs on every load and attaches the cell handlers to
        /// the grid that is active then.
        /// </summary>
        private void journalSpreadSheet_WorkbookLoaded(object sender, Syncfusion.Windows.Forms.Spreadsheet.Helpers.WorkbookLoadedEventArgs args)
        {
            try
            {
                if (journalSpreadSheet.Workbook != null && journalSpreadSheet.Workbook.Worksheets != null && journalSpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    this.journalSpreadSheet.ActiveSheet = journalSpreadSheet.Workbook.Worksheets[0];
                    SetSheetMaxRowCount();
                }
                // The remaining setup runs when the workbook has at least one sheet.
                if (args.GridCollection != null && args.GridCollection.Count > 0)
                {
                    ResetStatusColumnBackColor();
                    SetDataTypeOnSheet();
                    SetCellEvents();
                    SetNumberFormat();
                    LoadImportedJournalEntities();
                }
            }
            catch (Exception ex)
            {
                string message = "Excetpion while handling workbook loaded event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Rows needed to import the vouchers: one per voucher plus one per line, which matches the
        /// sheet import's layout of lines followed by a blank row. Example: three vouchers with 2,
        /// 2 and 3 lines give 3 + 7 = 10. A voucher with no lines still counts one.
        /// </summary>
        private int GetJournalEntitiesCount()
        {
            try
            {
                int totalRecordsCount = 0;
                if (JournalEntities != null)
                {
                    totalRecordsCount = JournalEntities.Count;
                    if (JournalEntities != null)
                    {
                        totalRecordsCount = totalRecordsCount + JournalEntities.Where(j => j.JournalLedgerEntities != null).Sum(j => j.JournalLedgerEntities.Count);
                    }
                }
                return totalRecordsCount;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting jounral entities count. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Starts from the designer's DefaultRowCount of 1001 and grows to the import size plus 10
        /// only when imported vouchers need more. It never drops below the first sheet's used-range
        /// row count. Example: 1200 import rows give 1210, while 500 keep 1001.
        /// </summary>
        private int GetMaxRowCount()
        {
            try
            {
                int defaultRowCount = journalSpreadSheet.DefaultRowCount;
                int invoiceRowCount = GetJournalEntitiesCount();
                if (JournalEntities != null && JournalEntities.Any() && invoiceRowCount > journalSpreadSheet.DefaultRowCount)
                {
                    defaultRowCount = Math.Max(defaultRowCount, invoiceRowCount + 10);
                }
                defaultRowCount = Math.Max(defaultRowCount, journalSpreadSheet.Workbook.Worksheets[0].UsedRange.Rows.Count());
                return defaultRowCount;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting max row count. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Applies the same count to the first sheet's grid, looked up by sheet name, and to the
        /// active grid, and stores it in maxRowCount. Does nothing without a workbook that has a
        /// sheet.
        /// </summary>
        private void SetSheetMaxRowCount()
        {
            try
            {
                if (journalSpreadSheet.Workbook != null && journalSpreadSheet.Workbook.Worksheets != null && journalSpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    IWorksheet activeSheet = journalSpreadSheet.Workbook.Worksheets[0];
                    maxRowCount = GetMaxRowCount();
                    journalSpreadSheet.GridCollection[activeSheet.Name].RowCount = maxRowCount;
                    journalSpreadSheet.ActiveGrid.RowCount = maxRowCount;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting sheet max row count. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Writes imported vouchers into the sheet, or into a separate CSV when there are too many.
        /// The eight needed columns are found by exact row-1 text; the first missing one is
        /// reported and nothing is written. Rows start at 3: each line takes one row, and a blank
        /// row follows each voucher that has lines. Vouchers without lines write nothing. Runtime
        /// checks are off when this runs at load, so the writes trigger no validation.
        /// </summary>
        private void LoadImportedJournalEntities()
        {
            try
            {
                if (JournalEntities == null || !JournalEntities.Any())
                {
                    _logger.Info($"JournalEntities are null or have no records. Skip the process.");
                    return;
                }
                // The limit is compared with the number of vouchers, not rows.
                if (JournalEntities.Count < IntegerConstant.MaxRowCapacity)
                {
                    dateColumnIndex = -1;
                    ledgerNameColumnIndex = -1;
                    creditAmountColumnIndex = -1;
                    debitAmountColumnIndex = -1;
                    voucherNumberColumnIndex = -1;
                    narrationColumnIndex = -1;
                    voucherTypeColumnIndex = -1;
                    referenceNumberColumnIndex = -1;
                    if (journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                    {
                        return;
                    }
                    int columnCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < columnCount; i++)
                    {
                        if ("Voucher_Type".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                        {
                            voucherTypeColumnIndex = (i + 1);
                        }
                        else if ("Date".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                        {
                            dateColumnIndex = (i + 1);
                        }
                        else if ("Voucher_Number".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                        {
                            voucherNumberColumnIndex = (i + 1);
                        }
                        else if ("Ledger_Name".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                        {
                            ledgerNameColumnIndex = (i + 1);
                        }
                        if ("Credit_Amount".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                        {
                            creditAmountColumnIndex = (i + 1);
                        }
                        if ("Debit_Amount".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                        {
                            debitAmountColumnIndex = (i + 1);
                        }
                        if ("Narration".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                        {
                            narrationColumnIndex = (i + 1);
                        }
                        if ("Reference_Number".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                        {
                            referenceNumberColumnIndex = (i + 1);
                        }
                    }
                    if (voucherTypeColumnIndex == -1)
                    {
                        ShowErrorMessage("Voucher_Type column does not exists.", true);
                        return;
                    }
                    if (dateColumnIndex == -1)
                    {
                        ShowErrorMessage("Date column does not exists.", true);
                        return;
                    }
                    if (voucherNumberColumnIndex == -1)
                    {
                        ShowErrorMessage("Voucher_Number column does not exists.", true);
                        return;
                    }
                    if (ledgerNameColumnIndex == -1)
                    {
                        ShowErrorMessage("Ledger_Name column does not exists.", true);
                        return;
                    }
                    if (creditAmountColumnIndex == -1)
                    {
                        ShowErrorMessage("Credit_Amount column does not exists.", true);
                        return;
                    }
                    if (debitAmountColumnIndex == -1)
                    {
                        ShowErrorMessage("Debit_Amount column does not exists.", true);
                        return;
                    }
                    if (narrationColumnIndex == -1)
                    {
                        ShowErrorMessage("Narration column does not exists.", true);
                        return;
                    }
                    if (referenceNumberColumnIndex == -1)
                    {
                        ShowErrorMessage("Reference_Number column does not exists", true);
                        return;
                    }
                    if (voucherTypeColumnIndex != -1 && dateColumnIndex != -1 && voucherNumberColumnIndex != -1 && ledgerNameColumnIndex != -1
                        && creditAmountColumnIndex != -1 && debitAmountColumnIndex != -1 && narrationColumnIndex != -1 && referenceNumberColumnIndex != -1)
                    {
                        int rowIndex = actualDataStartRow;
                        string voucherType = string.Empty;
                        if (voucherTypes != null && voucherTypes.Any())
                        {
                            // Uses "Journal" when the list has it; otherwise the Voucher_Type
                            // cells get an empty string.
                            voucherType = voucherTypes.FirstOrDefault(v => v.Equals("Journal"));
                        }
                        foreach (JournalEntity salesEntity in JournalEntities)
                        {
                            if (salesEntity != null && salesEntity.JournalLedgerEntities != null && salesEntity.JournalLedgerEntities.Any())
                            {
                                foreach (JournalLedgerEntity journalEntitites in salesEntity.JournalLedgerEntities)
                                {
                                    journalSpreadSheet.ActiveSheet.Range[rowIndex, dateColumnIndex].Value = salesEntity.TransactionDate.ToString("dd-MMM-yy") ?? string.Empty;
                                    journalSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, dateColumnIndex);
                                    journalSpreadSheet.ActiveSheet.Range[rowIndex, voucherTypeColumnIndex].Value = voucherType ?? string.Empty;
                                    journalSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, voucherTypeColumnIndex);
                                    journalSpreadSheet.ActiveSheet.Range[rowIndex, voucherNumberColumnIndex].Value = salesEntity.VoucherNumber ?? string.Empty;
                                    journalSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, voucherNumberColumnIndex);
                                    journalSpreadSheet.ActiveSheet.Range[rowIndex, narrationColumnIndex].Value = salesEntity.Narration ?? string.Empty;
                                    journalSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, narrationColumnIndex);
                                    journalSpreadSheet.ActiveSheet.Range[rowIndex, ledgerNameColumnIndex].Value = journalEntitites.LedgerName ?? string.Empty;
                                    journalSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, ledgerNameColumnIndex);
                                    journalSpreadSheet.ActiveSheet.Range[rowIndex, referenceNumberColumnIndex].Value = journalEntitites.ReferenceNumber ?? string.Empty;
                                    journalSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, referenceNumberColumnIndex);
                                    // The posting type, compared ignoring case, decides the amount
                                    // column; any other type leaves both amount cells empty.
                                    if ("Debit".Equals(journalEntitites.PostingType, StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        journalSpreadSheet.ActiveSheet.Range[rowIndex, debitAmountColumnIndex].Value = journalEntitites.Amount.ToString() ?? string.Empty;
                                        journalSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, debitAmountColumnIndex);
                                    }
                                    else if ("Credit".Equals(journalEntitites.PostingType, StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        journalSpreadSheet.ActiveSheet.Range[rowIndex, creditAmountColumnIndex].Value = journalEntitites.Amount.ToString() ?? string.Empty;
                                        journalSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, creditAmountColumnIndex);
                                    }
                                    
                                    rowIndex++;
                                }
                                // This extra step leaves the blank row that GetGroupRecords reads
                                // as the end of a voucher.
                                rowIndex++;
                            }
                        }
                    }

                }
                else
                {
                    // At or above the capacity, the vouchers go to a CSV under Import instead, and
                    // the user may open it.
                    string importFilePath = GenerateSheetToImportData();
                    DialogResult dialogResult = MessageBox.Show("Journal Import Sheet is successfully created at " + importFilePath + ".. Do you want to Open it?"
                    , "Success"
                    , MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                    if (dialogResult == DialogResult.Yes)
                    {
                        System.Diagnostics.Process.Start(importFilePath);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while loading imported journal entities. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Column layout of the import CSV. Every column is a string, so amounts keep the text
        /// produced by Amount.ToString().
        /// </summary>
        private DataTable GenerateDataTable()
        {
            try
            {
                var data = new DataTable
                {
                    Columns =
                        {
                            new DataColumn("Voucher_Type",typeof(string)),
                            new DataColumn("Date",typeof(string)),
                            new DataColumn("Voucher_Number",typeof(string)),
                            new DataColumn("Ledger_Name", typeof(string)),
                            new DataColumn("Debit_Amount", typeof(string)),
                            new DataColumn("Credit_Amount", typeof(string)),
                            new DataColumn("ControlCheck", typeof(string)),
                            new DataColumn("Narration", typeof(string)),
                            new DataColumn("Reference_Number", typeof(string)),
                            new DataColumn("Status", typeof(string)),
                            new DataColumn("StatusComments", typeof(string))
                        }
                };
                return data;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while generating data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Uses the same row layout as the in-sheet import, except that a blank row follows every
        /// journal, even one with no lines. ControlCheck, Status and StatusComments stay empty.
        /// The file is saved under Import with a Journal_ prefix and a
        /// timestamp to the second.
        /// </summary>
        private string GenerateSheetToImportData()
        {
            try
            {
                DataTable dt = GenerateDataTable();
                foreach (JournalEntity salesEntity in JournalEntities)
                {
                    if (salesEntity != null && salesEntity.JournalLedgerEntities != null && salesEntity.JournalLedgerEntities.Any())
                    {
                        foreach (JournalLedgerEntity journalLedgerEntity in salesEntity.JournalLedgerEntities)
                        {
                            DataRow newRow = dt.NewRow();
                            newRow["Date"] = salesEntity.TransactionDate.ToString("dd-MMM-yy");
                            newRow["Voucher_Number"] = salesEntity.VoucherNumber;
                            // Same voucher-type rule as the in-sheet import; a null voucherTypes
                            // list also gives an empty string.
                            newRow["Voucher_Type"] = voucherTypes?.FirstOrDefault(v => v.Equals("Journal")) ?? string.Empty;
                            newRow["Narration"] = salesEntity.Narration ?? string.Empty;
                            newRow["Ledger_Name"] = journalLedgerEntity.LedgerName ?? string.Empty;
                            newRow["Reference_Number"] = journalLedgerEntity.ReferenceNumber ?? string.Empty;
                            if ("Debit".Equals(journalLedgerEntity.PostingType, StringComparison.InvariantCultureIgnoreCase))
                            {
                                newRow["Debit_Amount"] = journalLedgerEntity.Amount.ToString() ?? string.Empty;
                                newRow["Credit_Amount"] = string.Empty;
                            }
                            else if ("Credit".Equals(journalLedgerEntity.PostingType, StringComparison.InvariantCultureIgnoreCase))
                            {
                                newRow["Credit_Amount"] = journalLedgerEntity.Amount.ToString() ?? string.Empty;
                                newRow["Debit_Amount"] = string.Empty;
                            }

                            dt.Rows.Add(newRow);
                        }
                    }

                    DataRow blankRow = dt.NewRow();
                    dt.Rows.Add(blankRow);
                }
                string appDataFolderPath = System.IO.Path.Combine(AppDataFolder, "Import");
                string fileName = "Journal_" + DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                appDataFolderPath = System.IO.Path.Combine(appDataFolderPath, fileName);
                uiHelper.Export(appDataFolderPath, dt);
                return appDataFolderPath;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while generating sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Gives cells in columns named exactly Debit_Amount or Credit_Amount the "0.00" display
        /// format, from row 3 to one before the grid's row count. Only the display changes: 12.5
        /// shows as 12.50 and keeps its stored value. Called on load and after rows are appended.
        /// </summary>
        private void SetNumberFormat()
        {
            try
            {
                int lastRow = journalSpreadSheet.ActiveGrid.RowCount;
                int columnCount = journalSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                List<int> columnIndexes = new List<int>();
                for (int i = 0; i < columnCount; i++)
                {
                    if ("Debit_Amount".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText)
                        || "Credit_Amount".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        columnIndexes.Add(i + 1);
                    }
                }
                foreach (int columnIndex in columnIndexes)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < lastRow; rowIndex++)
                    {
                        journalSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].NumberFormat = "0.00";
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
        /// Attaches the edit, value-change, paste, key, scroll and column-insert handlers to the
        /// active grid and sheet; runs on every workbook load.
        /// </summary>
        private void SetCellEvents()
        {
            try
            {
                journalSpreadSheet.ActiveGrid.CurrentCellBeginEdit += ActiveGrid_CurrentCellBeginEdit;
                journalSpreadSheet.ActiveGrid.CurrentCellEndEdit += ActiveGrid_CurrentCellEndEdit;
                journalSpreadSheet.ActiveSheet.CellValueChanged += ActiveSheet_CellValueChanged;
                journalSpreadSheet.CopyPaste.Pasted += CopyPaste_Pasted;
                journalSpreadSheet.ActiveGrid.PreviewKeyDown += ActiveGrid_PreviewKeyDown;
                journalSpreadSheet.ActiveGrid.VScrollBar.ValueChanged += VScrollBar_ValueChanged;
                journalSpreadSheet.ActiveGrid.Model.ColumnsInserted += Model_ColumnsInserted;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting read only columns in sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reapplies the date and amount validation rules from row 3 to the grid's current last
        /// row. Also called after scrolling appends rows, so the new rows get the rules too.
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
            catch (Exception ex)
            {
                _logger.Error("Exception while setting data type on sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Gives every data row's Date cell a Stop-style date rule, so a non-date entry is rejected
        /// when typed. The column is found by exact row-1 text; when it is missing, a message is
        /// shown and no rule is added.
        /// </summary>
        private void SetOrderDateColumnDataType()
        {
            try
            {
                if (journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int lastRow = journalSpreadSheet.ActiveGrid.RowCount;
                if (lastRow > 0)
                {
                    int columnCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < columnCount; i++)
                    {
                        if ("Date".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                        {
                            dateColumnIndex = (i + 1);
                            break;
                        }
                    }
                    if (dateColumnIndex == -1)
                    {
                        ShowErrorMessage("Date column does not exists.", true);
                        return;
                    }
                    for (int i = actualDataStartRow; i < lastRow + 1; i++)
                    {
                        IDataValidation dataValidationDate = journalSpreadSheet.ActiveSheet.Range[i, dateColumnIndex].DataValidation;
                        dataValidationDate.AllowType = ExcelDataType.Date;
                        dataValidationDate.ErrorBoxText = "Only Date values are allowed.";
                        dataValidationDate.ErrorBoxTitle = "Error";
                        dataValidationDate.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidationDate.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        // Serial 1 is the first spreadsheet date, so every real date passes.
                        dataValidationDate.FirstFormula = "1";
                        dataValidationDate.ShowPromptBox = true;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting invoice date column data type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Amount rules cover every column whose row-1 text starts with Debit_Amount or
        /// Credit_Amount, so an inserted column named after them is included. SetNumberFormat, by
        /// contrast, needs the exact names.
        /// </summary>
        private void SetColumnDataType()
        {
            try
            {
                int lastRow = journalSpreadSheet.ActiveGrid.RowCount;
                if (journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int columnCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                List<int> columnIndexes = new List<int>();
                for (int i = 0; i < columnCount; i++)
                {
                    if (journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText.StartsWith("Debit_Amount")
                        || journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText.StartsWith("Credit_Amount"))
                    {
                        columnIndexes.Add(i + 1);
                    }
                }
                foreach (int columnIndex in columnIndexes)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < lastRow + 1; rowIndex++)
                    {
                        IDataValidation dataValidationQty = journalSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DataValidation;
                        dataValidationQty.AllowType = ExcelDataType.Decimal;
                        dataValidationQty.ErrorBoxText = "Only Decimal Values are allowed.";
                        dataValidationQty.ErrorBoxTitle = "Error";
                        dataValidationQty.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidationQty.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        // With decimal.MinValue as the lower bound, any decimal passes; the rule
                        // only stops non-numeric input.
                        dataValidationQty.FirstFormula = decimal.MinValue.ToString();
                        dataValidationQty.ShowPromptBox = true;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting amount columns data type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// After a reload, gives each Status cell the fill of the StatusComments cell beside it
        /// unless the status is Failed. The green from a past upload is dropped, while failed rows
        /// keep their red. Covers rows 3 to two before the grid's row count.
        /// </summary>
        private void ResetStatusColumnBackColor()
        {
            try
            {
                if (journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int columnCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows[0].Columns.Count();
                int lastRow = journalSpreadSheet.ActiveGrid.RowCount;

                for (int i = 0; i < columnCount; i++)
                {
                    if ("Status".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        statusColumnIndex = (i + 1);
                    }
                    if ("StatusComments".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        statusCommentsColumnIndex = (i + 1);
                    }
                }

                if (statusColumnIndex != -1 && statusCommentsColumnIndex != -1)
                {
                    for (int i = actualDataStartRow; i < lastRow - 1; i++)
                    {
                        if (!"Failed".Equals(journalSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].DisplayText))
                        {
                            journalSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].CellStyle.Color = journalSpreadSheet.ActiveSheet.Range[i, statusCommentsColumnIndex].CellStyle.Color;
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
        /// Cancels editing in the two status columns, identified by their names in row 2, so users
        /// cannot type into them.
        /// </summary>
        private void ActiveGrid_CurrentCellBeginEdit(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellBeginEditEventArgs e)
        {
            try
            {

                if ("Status".Equals(journalSpreadSheet.ActiveSheet.Range[actualDataStartRow - 1, e.RowcolumnIndex.ColumnIndex].Value)
                    || "StatusComments".Equals(journalSpreadSheet.ActiveSheet.Range[actualDataStartRow - 1, e.RowcolumnIndex.ColumnIndex].Value))
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while cell begin edit. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Gives a newly inserted column a row-1 name, copied from the nearest non-blank name at or
        /// left of the insert position. Example: inserting at column 5 when column 4 is
        /// Debit_Amount names the new column Debit_Amount, so prefix-based scans treat it as
        /// another debit column. Only the first inserted column is named.
        /// </summary>
        private void Model_ColumnsInserted(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.GridRangeInsertedEventArgs e)
        {
            try
            {
                for (int i = e.InsertAt; i > 0; i--)
                {
                    if (!string.IsNullOrWhiteSpace(journalSpreadSheet.ActiveSheet.Range[1, i].Value))
                    {
                        journalSpreadSheet.ActiveSheet.Range[1, e.InsertAt].Value = journalSpreadSheet.ActiveSheet.Range[1, i].Value;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while handling inserted columns event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                int rowsToInsert = Convert.ToInt32("500");
                int rowsToleft = Convert.ToInt32("20");
                journalSpreadSheet.ActiveGrid.ScrollRows.GetScrollLineIndex(out int rowIndex, out double pixelsBelow);



                if (journalSpreadSheet.ActiveGrid.ScrollRows.GetNextScrollLineIndex(rowIndex) >= journalSpreadSheet.ActiveGrid.RowCount - rowsToleft)
                {
                    journalSpreadSheet.ActiveSheet.InsertRow(journalSpreadSheet.ActiveGrid.RowCount, rowsToInsert);
                    journalSpreadSheet.ActiveGrid.Model.InsertRows(journalSpreadSheet.ActiveGrid.RowCount, rowsToInsert);
                    SetDataTypeOnSheet();
                    SetNumberFormat();
                    journalSpreadSheet.Invalidate();
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while handling vsscroll bar value changed event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Keyboard shortcuts for the grid. Row inserts and deletes are applied to both the sheet
        /// and the grid model so the two stay aligned, and each shortcut is matched against two
        /// KeyData values. Alt+D copies the value of the cell above into the current cell, for any
        /// row below row 1.
        /// </summary>
        private void ActiveGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                //Ctrl + shift + '+'
                if (e.KeyData == (Keys.LButton | Keys.RButton | Keys.Shift | Keys.Space | Keys.F17 | Keys.ShiftKey | Keys.Back | Keys.Control)
                    || e.KeyData == (Keys.Add | Keys.Shift | Keys.Control))
                {
                    journalSpreadSheet.ActiveSheet.InsertRow(journalSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    journalSpreadSheet.ActiveGrid.Model.InsertRows(journalSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }
                //Ctrl+ shift + '-'
                if (e.KeyData == (Keys.LButton | Keys.MButton | Keys.Shift | Keys.Space | Keys.F17 | Keys.ShiftKey | Keys.Back | Keys.Control)
                    || e.KeyData == (Keys.Subtract | Keys.Shift | Keys.Control))
                {
                    journalSpreadSheet.ActiveSheet.DeleteRow(journalSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    journalSpreadSheet.ActiveGrid.Model.RemoveRows(journalSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }
                //Alt + d
                if (e.KeyData == (Keys.D | Keys.Alt))
                {
                    int rowIndex = journalSpreadSheet.ActiveGrid.CurrentCell.RowIndex;
                    int columnIndex = journalSpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;
                    if (rowIndex > 1)
                    {
                        string value = journalSpreadSheet.ActiveSheet.Range[rowIndex - 1, columnIndex].Value;
                        journalSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = value;
                        journalSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while handling preview key down event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Runs live checks for one changed cell when runtime checks are on. It returns early while
        /// a paste or another change is being handled, for header rows, and when the value did not
        /// change. The flag is cleared on both the normal path and the error path, so later changes
        /// are not ignored for good.
        /// </summary>
        private void ActiveSheet_CellValueChanged(object sender, Syncfusion.XlsIO.Implementation.CellValueChangedEventArgs e)
        {
            try
            {
                if (!doRunTimeChecks)
                {
                    return;
                }
                // Handled this event while using Copy Paste function.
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
                cellValueChangedEventTriggered = true;
                // Only the progress text differs for the status columns; the same checks run for
                // every column.
                if (statusColumnIndex.Equals(e.Range.Column) || statusCommentsColumnIndex.Equals(e.Range.Column))
                {
                    ShowProgressBar($"{"Refreshing Status Column"} for row # {e.Range.Row}", 1, true);
                }
                else
                {
                    ShowProgressBar($"{"Data Validation is in progress"} for row # {e.Range.Row}.", 1, true);
                }
                IncrementProgressBarValue(1);
                string currentValue = e.NewValue != null ? e.NewValue.ToString() : string.Empty;

                HandleRunTimeCalculations(e.Range.Row, e.Range.Column, currentValue);
                SetTotalRecords();
                ResetProgressBar();
                cellValueChangedEventTriggered = false;
            }
            catch (Exception ex)
            {
                cellValueChangedEventTriggered = false;
                string message = "Exception while handling cell value changed event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// The fields are set before the value is reset, so the redraw uses the new text and
        /// maximum.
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
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Re-checks each pasted cell, row by row, using its display text, then updates the total.
        /// The flag is set before any early return and cleared in finally, so CellValueChanged
        /// stays quiet during the whole paste. A paste whose top row is above row 3 is skipped
        /// entirely, even the rows below it: a paste over rows 2 to 10 runs no checks.
        /// </summary>
        private void CopyPaste_Pasted(object sender, Syncfusion.Windows.Forms.Spreadsheet.Helpers.SpreadsheetPastedEventArgs e)
        {
            try
            {
                // Handled this event while using Copy Paste function.
                if (!doRunTimeChecks)
                {
                    return;
                }
                copyPasteEventTriggered = true;
                if (e.TargetRange.Top < actualDataStartRow)
                {
                    return;
                }
                // Non-cell selections return here. The braced block below is an ordinary block, so
                // it runs for every cell range.
                if (!e.TargetRange.IsCells) return;
                {
                    int startRow = e.TargetRange.Top;
                    int endRow = e.TargetRange.Bottom;
                    int startColumn = e.TargetRange.Left;
                    int endColumn = e.TargetRange.Right;
                    // Progress counts rows: pasting rows 5 to 14 gives a maximum of 10.
                    ShowProgressBar($"{"Data Validation is in progress"}", endRow - startRow + 1);
                    for (; startRow <= endRow; startRow++)
                    {
                        IncrementProgressBarValue(1);
                        for (int currentColumn = startColumn; currentColumn <= endColumn; currentColumn++)
                        {
                            string currentValue = journalSpreadSheet.ActiveSheet.Range[startRow, currentColumn].DisplayText;
                            HandleRunTimeCalculations(startRow, currentColumn, currentValue);
                        }
                    }
                    SetTotalRecords();
                    ResetProgressBar();
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while handling paste event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
            finally
            {
                copyPasteEventTriggered = false;
            }
        }



        /// <summary>
        /// Case-insensitive match against voucherTypes; blank input or a null list gives false.
        /// </summary>
        private bool IsValidVoucherType(string voucherType)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(voucherType))
                {
                    return false;
                }
                if (voucherTypes != null)
                {
                    foreach (string voucherName in voucherTypes)
                    {
                        if (!string.IsNullOrWhiteSpace(voucherName) && voucherName.ToUpper().Equals(voucherType.ToUpper()))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while checking is voucher type is valid or not. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Acts only when the edited column's row-2 text is exactly Voucher_Type and voucher types
        /// are known. An unknown value gets a comment, and a valid one loses any comment it had.
        /// </summary>
        private void HighlightMissingVoucherChildType(int currentRowIndex, int currentColumnIndex, string salesChildVoucherType)
        {
            try
            {
                if ("Voucher_Type".Equals(journalSpreadSheet.ActiveSheet.Range[actualDataStartRow - 1, currentColumnIndex].Value) && voucherTypes != null && voucherTypes.Count > 0)
                {
                    if (!IsValidVoucherType(salesChildVoucherType))
                    {
                        journalSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = $"Voucher Type does not exists in tally.";
                        journalSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (journalSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        journalSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        journalSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing voucher child type name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Single-cell version of HighlightMissingLedgerName, used by the live checks. Acts only
        /// when the column's row-1 text starts with Ledger_Name (case-sensitive) and ledgers are
        /// loaded. A blank value counts as found, so its comment is removed.
        /// </summary>
        private void HighlightMissingLedgerName(int currentRowIndex, int currentColumnIndex, string ledgerName)
        {
            try
            {
                if (journalSpreadSheet.ActiveSheet.Range[actualDataStartRow - 2, currentColumnIndex].Value.StartsWith("Ledger_Name") && ledgersMap.ContainsKey("ALL"))
                {
                    List<Ledger> ledgers = ledgersMap["ALL"];
                    bool isLedgerFound = false;
                    foreach (var ledger in ledgers)
                    {
                        if (string.IsNullOrWhiteSpace(ledgerName) || (ledger != null
                               && !string.IsNullOrWhiteSpace(ledger.Name)
                               && (ledgerName.ToUpper().Equals(ledger.Name.ToUpper()))))
                        {
                            isLedgerFound = true;
                            break;
                        }
                    }
                    if (!isLedgerFound)
                    {
                        journalSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = $"Ledger does not exists in tally.";
                        journalSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (journalSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        journalSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        journalSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing sales ledger name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Each highlighter checks the column's header itself, so any cell can be passed in. The
        /// balance check then runs over the whole sheet on every call: pasting 50 rows by 8 columns
        /// recomputes it 400 times.
        /// </summary>
        private void HandleRunTimeCalculations(int rowIndex, int colIndex, string newValue)
        {
            try
            {
                if (journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int columnCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                HighlightMissingLedgerName(rowIndex, colIndex, newValue);
                HighlightMissingVoucherChildType(rowIndex, colIndex, newValue);
                SetAndHighlightControlCheck();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while handling run time calculations. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Status headers are read from sheet row 1; besides choosing the progress text, the indexes found
        /// here are kept for the later status reads.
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
                int columnCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int i = 0; i < columnCount; i++)
                {
                    if ("Status".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        statusColumnIndex = (i + 1);
                    }
                    if ("StatusComments".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        statusCommentsColumnIndex = (i + 1);
                    }
                }
                if (statusColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex) || statusCommentsColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex))
                {
                    ShowProgressBar($"{"Refreshing Status Column"} for row # {e.RowcolumnIndex.RowIndex}", 1, true);
                }
                else
                {
                    ShowProgressBar($"{"Data Validation is in progress"} for row # {e.RowcolumnIndex.RowIndex}.", 1, true);
                }

                IncrementProgressBarValue(1);
                // Reads the display text after the edit, as the paste handler does, rather than
                // the raw value.
                string currentValue = journalSpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].DisplayText;
                HandleRunTimeCalculations(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, currentValue);
                SetTotalRecords();
                ResetProgressBar();
            }
            catch (Exception ex)
            {
                string message = "Exception while handling cell end edit event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Counts sheet rows from 3 to the last non-blank row within the used range, blank
        /// separators included. Example: rows 3 and 4 filled, 5 blank and 6 filled gives 4; an
        /// empty sheet gives 2 - 3 + 1 = 0.
        /// </summary>
        private void SetTotalRecords()
        {
            try
            {
                int lastRow = journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int columnCount = journalSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                int lastFilledRow = actualDataStartRow - 1;
                for (int i = actualDataStartRow; i < lastRow + 1; i++)
                {
                    if (!journalSpreadSheet.ActiveSheet.Range[i, 1, i, columnCount].IsBlank)
                    {
                        lastFilledRow = i;
                    }
                }
                lblTotalRecord.Text = "Total Records: " + (lastFilledRow - actualDataStartRow + 1).ToString();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting total records. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// True when any sheet row covered by the last run's table (rows 3 to 2 + its row count)
        /// has a Status of exactly Failed. Before any run the table is empty, so the answer is
        /// false. It uses whichever statusColumnIndex the last scan set.
        /// </summary>
        private bool HasAnyFailedRecords()
        {
            try
            {
                bool isSuccess = false;
                for (int rowIndex = actualDataStartRow; rowIndex < (actualDataStartRow + ResultDataTable.Rows.Count); rowIndex++)
                {
                    string value = journalSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(value) && "Failed".Equals(value))
                    {
                        isSuccess = true;
                    }
                }
                return isSuccess;
            }
            catch (Exception ex)
            {
                string message = "Exception while checking has any failed records. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                throw;
            }
        }

        /// <summary>
        /// Keeps only the rows still to be done. It empties the imported vouchers so the reopen
        /// does not write them again, deletes rows whose Status is non-blank and not Failed, and
        /// drops a blank row 3. It then saves the sheet as a new timestamped workbook under Input
        /// and reopens it, which runs the WorkbookLoaded setup.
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
                JournalEntities.Clear();
                for (int rowIndex = actualDataStartRow; rowIndex < (actualDataStartRow + ResultDataTable.Rows.Count); rowIndex++)
                {
                    string value = journalSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(value) && !"Failed".Equals(value))
                    {
                        // After a delete, the next row moves up into rowIndex, so the index steps
                        // back to check it. Example: statuses Done, Failed, blank and Done at rows
                        // 3 to 6 leave Failed at row 3 and the blank row at row 4.
                        journalSpreadSheet.ActiveSheet.DeleteRow(rowIndex);
                        rowIndex--;
                    }
                }
                if (journalSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    int columnCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    // A blank row 3 left by the deletions is removed, so data starts at row 3
                    // again.
                    if (columnCount > 0 && journalSpreadSheet.ActiveSheet.Range[actualDataStartRow, 1, actualDataStartRow, columnCount].IsBlank)
                    {
                        journalSpreadSheet.ActiveSheet.DeleteRow(actualDataStartRow);
                    }
                }
                string appDataFolderPath = System.IO.Path.Combine(AppDataFolder, "Input");
                string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
                appDataFolderPath = System.IO.Path.Combine(appDataFolderPath, fileName);
                journalSpreadSheet.Workbook.SaveAs(appDataFolderPath);
                journalSpreadSheet.Open(appDataFolderPath);
            }
            catch (Exception ex)
            {
                string message = "Exception while reloading failed entries. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                throw;
            }
        }

        private void ResetSummary()
        {
            try
            {
                lblTotalRecord.Text = "Total Records: ";
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while resetting the summary. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }


        /// <summary>
        /// Makes the next PopulateRequiredLedgers fetch the ledgers again.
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
            catch (Exception ex)
            {
                _logger.Error("Exception while clearing required ledgers. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reloads only the ledger list used by the checks. The cost centres and the dropdown lists
        /// already inside the open workbook stay as they were.
        /// </summary>
        private void btnRefreshLedgers_Click(object sender, EventArgs e)
        {
            try
            {
                ClearRequiredLedgers();
                PopulateRequiredLedgers();
                ShowSuccessMessage("Ledgers are refreshed successfully.");
            }
            catch (Exception ex)
            {
                string message = "Exception while refreshing ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void btnShowValidationErrors_Click(object sender, EventArgs e)
        {
            try
            {
                ShowValidationErrorMessage();
            }
            catch (Exception ex)
            {
                string message = "Exception while showing validation errors. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Makes the next error search start from row 1, column 1.
        /// </summary>
        private void ResetRowAndColumnValidationIndex()
        {
            try
            {
                currentRowValidationIndex = 1;
                currentColumnValidationIndex = 1;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while resetting row and column validation index. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Steps through commented cells one click at a time, in row order and left to right, rows
        /// 1 and 2 included. After a hit, the cursor sits just right of it. A row with no hit sends
        /// both indexes back to 1, so the next row starts at column 1, and after the last row the
        /// next click starts again from the top. Example: with comments at (3,2) and (5,4), clicks
        /// one and two select them, click three reports none left, and click four selects (3,2)
        /// again.
        /// </summary>
        private void ShowValidationErrorMessage()
        {
            try
            {
                int rowCount = journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int columnCount = journalSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                bool isFoundErrorCell = false;
                for (int rowIndex = currentRowValidationIndex; rowIndex <= rowCount; rowIndex++)
                {
                    for (int columnIndex = currentColumnValidationIndex; columnIndex <= columnCount; columnIndex++)
                    {
                        if (journalSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Comment != null)
                        {
                            isFoundErrorCell = true;
                            currentRowValidationIndex = rowIndex;
                            currentColumnValidationIndex = columnIndex;
                            break;
                        }
                    }
                    if (isFoundErrorCell == true)
                    {
                        break;
                    }
                    else
                    {
                        ResetRowAndColumnValidationIndex();
                    }
                }
                if (isFoundErrorCell)
                {
                    journalSpreadSheet.ActiveGrid.CurrentCell.MoveCurrentCell(currentRowValidationIndex, currentColumnValidationIndex);
                    currentColumnValidationIndex++;
                }
                else
                {
                    ShowSuccessMessage("There are no more validation errors.");
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while showing errors. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// The text is built here because the designer gives the bar a custom text style, and
        /// e.Handled makes the bar use it. Example: ActionName "Upload", value 3 and total 12 give
        /// "Upload: 3 out of 12 records are processed."; at 12, "Refreshing.." is appended.
        /// </summary>
        private void progressBar_ValueChanged(object sender, Syncfusion.Windows.Forms.Tools.ProgressBarValueChangedEventArgs e)
        {
            try
            {
                if (IsFullMessage)
                {
                    e.Text = $"{ActionName}";
                }
                else if (progressBar.Value < TotalRecordsCount)
                {
                    e.Text = $"{ActionName}: {progressBar.Value.ToString()} out of {TotalRecordsCount} records are processed.";
                }
                else
                {
                    e.Text = $"{ActionName}: {progressBar.Value.ToString()} out of {TotalRecordsCount} records are processed. Refreshing..";
                }
                e.Handled = true;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while handling progress bar value changed event. Exception: {ex.Message}");
            }
        }
        #endregion Events
    }
}
