/*
 * Hosts a spreadsheet where ledgers taken from QuickBooks are turned into Zoho chart-of-accounts
 * entries, checked, and uploaded one row at a time. On load, the form prepares an xlsx template on
 * disk: it clears old data rows and writes hidden list sheets that feed the Zoho_Parent and State
 * dropdowns. It then opens that template. When the workbook finishes loading, the form adds cell
 * validation, number formats and edit handlers, and fills rows from ImportLedgers. Most routines
 * locate their columns by matching header text in row 2 (actualDataStartRow - 1) and store the
 * 1-based index in the shared ...ColumnIndex fields, so a header scan must run before cells are
 * read or written. Verify and Upload both save the sheet to a timestamped CSV, load it through the
 * pre-processor loader into ResultDataTable and check it. Upload then validates, pre-processes and
 * sends each NotStarted row, and writes Status back to the sheet in the same row order.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using PreProcessorLoader.Interface;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Utility.ExceptionHelper;
using ZohoBusinessLayer;
using ZohoBusinessLayer.Interface;

namespace JaldeTix.QBToZoho
{
    #region BEGIN CLASS : QuickBooksZohoMasterDataImportForm
    public partial class QuickBooksZohoMasterDataImportForm : Form
    {
        #region FIELD VARIABLES
        /// <summary>
        /// Static so that the static ThreadException handler, which has no form instance, can log
        /// through it as well.
        /// </summary>
        private static readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// These three are replaced by SetPreProcessors before each verify, upload and removal
        /// pass. Each pass therefore works on objects built after EntityMetadata.FilePath was
        /// pointed at the file just saved.
        /// </summary>
        private IPreProcessorLoader PreProcessorLoader;
        private IPreProcessorUploader PreProcessorUploader;
        private IValidator Validator;
        private IEntityMetadata EntityMetadata;
        private readonly global::Utility.Interface.IFileUtility fileUtility;
        private readonly global::Utility.Interface.IStringUtility stringUtility;
        private readonly global::Utility.Interface.INumberUtility numberUtility;
        /// <summary>
        /// The injected helper is used here only to export ResultDataTable to the result CSV after
        /// an upload. The parent map is loaded through a separately created UIHelper.
        /// </summary>
        private readonly IUIHelper uiHelper;
        /// <summary>
        /// Filled on the first read of AppDataFolder and reused after that.
        /// </summary>
        private string _appDataFolder;
        private string _csvTemplatePath;
        /// <summary>
        /// Mirrors cbRunTimeChecks. While it is false, the edit, value-changed and paste handlers
        /// return before any highlighting, country fill or rounding. The load handler unticks the
        /// box, so runtime checks start off for every new form.
        /// </summary>
        private bool doRunTimeChecks;
        /// <summary>
        /// Re-entrancy guards. The value-changed handler writes cells itself (rounding, country),
        /// and a paste raises value-changed for the pasted cells. With these flags set,
        /// ActiveSheet_CellValueChanged ignores the changes caused by those handlers instead of
        /// running the checks again for each write.
        /// </summary>
        private bool copyPasteEventTriggered;
        private bool cellValueChangedEventTriggered;
        private CompanyMaster Company;
        /// <summary>
        /// Each index is a 1-based sheet column found by matching header text, and -1 means not
        /// found yet. The fields are shared by every scan. Only some methods reset them to -1
        /// before scanning; others overwrite only the headers they find, so an index can keep its
        /// value from an earlier scan.
        /// </summary>
        private int qbParentNameColumnIndex = -1;
        private int zohoParentNameColumnIndex = -1;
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
        /// It is used to store actual data start row number. It is important as dropdown and validation can be set only from actual data start row.
        /// </summary>
        private int actualDataStartRow = 3;
        /// <summary>
        /// Named lists of ledgers, replaced in the constructor by EntityMetadata.Ledgers.
        /// AllChartAccounts holds the Zoho account types. AllGroupNames and ALL are only read, by
        /// the highlight methods, and only when present.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// The same dictionary object is handed to every loader SetPreProcessors creates, because
        /// it is never replaced here.
        /// </summary>
        private Dictionary<string, List<string>> inputLedgers = new Dictionary<string, List<string>>();
        /// <summary>
        /// Receives the text of each Zoho_Parent cell flagged by ValidationInputLedgers, duplicates
        /// included. Nothing here clears it, so entries from every verify run accumulate.
        /// </summary>
        private List<string> invalidInputParentNames = new List<string>();
        /// <summary>
        /// Holds one DataRow per sheet data row, in sheet order. Upload results are written back by
        /// position, so table row i goes to sheet row actualDataStartRow + i. Starts empty, which
        /// HasAnyFailedRecords and ReloadFailedEntries rely on before the first verify.
        /// </summary>
        private DataTable ResultDataTable = new DataTable();
        /// <summary>
        /// Maps a QuickBooks parent name to a Zoho parent name and is rebuilt by
        /// PopulateParentLedgerMap. ApplyLedgerMap looks keys up with the default, case-sensitive
        /// comparer, while HasMatchingZohoLedgerForParentLedger compares keys and values ignoring
        /// case.
        /// </summary>
        private Dictionary<string, string> parentLedgerMap = new Dictionary<string, string>();
        /// <summary>
        /// Ledgers the caller wants prefilled into the sheet. They are written and then cleared
        /// during the first WorkbookLoaded that passes its grid check, so later reopens of the
        /// sheet do not write them again.
        /// </summary>
        public List<Ledger> ImportLedgers = new List<Ledger>();
        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// InitializeComponent runs first so that the controls exist before anything else touches
        /// them. The constructor sets TransactionType to MASTER on the passed-in metadata.
        /// ledgersMap is pointed at the dictionary that EntityMetadata.Ledgers returns, so the
        /// AllChartAccounts list added later by PopulateRequiredLedgers goes into that same
        /// dictionary.
        /// </summary>
        public QuickBooksZohoMasterDataImportForm(global::Utility.Interface.IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            InitializeComponent();
            this.fileUtility = fileUtility;
            this.stringUtility = new global::Utility.StringUtility();
            this.numberUtility = new global::Utility.NumberUtility();
            this.uiHelper = uiHelper;
            EntityMetadata = entityMetadata;
            Company = EntityMetadata.Company;
            EntityMetadata.TransactionType = "MASTER";
            ledgersMap = EntityMetadata.Ledgers;
        }

        /// <summary>
        /// Chains to the three-argument constructor, then sets the Zoho connection, the ledgers to
        /// prefill and the date passed with each upload. ZohoConfiguration and OpeningBalanceDate
        /// are get-only, so only this constructor can set them. With the shorter constructor,
        /// ZohoConfiguration stays null and CompanyTemplateFolderPath returns an empty string.
        /// </summary>
        public QuickBooksZohoMasterDataImportForm(global::Utility.Interface.IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, IZohoConfiguration zohoConfiguration, List<Ledger> importLedgers, DateTime openingBalanceDate)
            : this(fileUtility, uiHelper, entityMetadata)
        {
            ZohoConfiguration = zohoConfiguration;
            ImportLedgers = importLedgers;
            this.OpeningBalanceDate = openingBalanceDate;
        }
        #endregion

        #region PROPERTIES

        /// <summary>
        /// The roaming application data folder joined with PririRaApp, computed on first use. The
        /// Input, Output, Template and Data folders used by the form all sit under it.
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
        /// The template kept under the app folder. CsvTemplateFilePath falls back to it when the
        /// toggle is inactive or when no per-company copy exists on disk.
        /// </summary>
        private string BaseCsvTemplateFilePath
        {
            get
            {
                return Path.Combine(AppDataFolder, @"Data\Spreadsheet\Zoho\QBToZohoMasterDataImportSheet.xlsx");
            }
        }

        /// <summary>
        /// Chooses the template to open or edit. When the toggle is Active (the designer default,
        /// captioned Recent Format), it prefers the per-company copy if that file exists, otherwise
        /// the base template. When inactive (Default Format), it gives the base template. The
        /// choice is re-evaluated on every read and stored in _csvTemplatePath.
        /// </summary>
        private string CsvTemplateFilePath
        {
            get
            {
                //Path: AppData/Local/PririRaApp/Template/Zoho/{OrganizationId}/Data/Spreadsheet/Zoho/QBToZohoMasterDataImportSheet.xlsx.xlsx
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
        /// Path: AppData/Local/PririRaApp/Template/Zoho/{OrganizationId}/
        /// </summary>
        private string CompanyTemplateFolderPath
        {
            get
            {
                // Without a configuration there is no organisation folder. The empty result makes
                // CompanyTemplateFilePath a path relative to the working directory.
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
                // Result: AppDataFolder\Template\Zoho\<OrganizationId>. SaveTemplateFile creates
                // this folder before saving into it.
                return Path.Combine(AppDataFolder, "Template", "Zoho", ZohoConfiguration.OrganizationId);
            }
        }

        /// <summary>
        /// Path: AppData/Local/PririRaApp/Template/Zoho/{OrganizationId}/Data/Spreadsheet/Zoho/QBToZohoMasterDataImportSheet.xlsx.xlsx
        /// </summary>
        private string CompanyTemplateFilePath
        {
            get
            {
                // The per-company template. SaveTemplateFile writes the live sheet here, and
                // SaveAndClearTemplateFile empties its data rows after the save during an upload.
                return Path.Combine(CompanyTemplateFolderPath, @"Data\Spreadsheet\Zoho\QBToZohoMasterDataImportSheet.xlsx.xlsx");
            }
        }
        /// <summary>
        /// ActionName, TotalRecordsCount and IsFullMessage together hold the progress state that
        /// progressBar_ValueChanged reads to build the bar's text. They are set by ShowProgressBar
        /// and ResetProgressBar.
        /// </summary>
        public string ActionName { get; set; }
        public int TotalRecordsCount { get; set; }

        public bool IsFullMessage { get; set; }
        public IZohoConfiguration ZohoConfiguration { get; }

        public DateTime OpeningBalanceDate { get; }
        #endregion
        #region METHODS
        /// <summary>
        /// Unless showDetailException is true, the given message is replaced by a generic one.
        /// Catch blocks that pass exception details without the flag therefore show the user only
        /// the generic text, and the details go to the log alone.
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
                _logger.Error("Exception while showing error message dialog. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Registered on Application.ThreadException by the load handler. It shows the generic
        /// error for exceptions that escape UI event handlers on this thread and logs any failure
        /// to show that dialog.
        /// </summary>
        private static void MasterDataImportFormExceptionHandlingMethod(object sender, ThreadExceptionEventArgs t)
        {
            try
            {
                MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception exception)
            {
                _logger.Error("Exceotion while handling application level exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
            }
        }

        /// <summary>
        /// Empties the data rows of a template on disk so that the next open starts blank while the
        /// header rows remain. It defaults to whichever template CsvTemplateFilePath picks at that
        /// moment and does nothing when that file does not exist.
        /// </summary>
        private void ClearTemplateFile(string templateFilePath = null)
        {
            try
            {
                templateFilePath = templateFilePath ?? this.CsvTemplateFilePath;
                if (fileUtility.IsFileExists(templateFilePath))
                {
                    using (Syncfusion.XlsIO.ExcelEngine excelEngine = new Syncfusion.XlsIO.ExcelEngine())
                    {
                        Syncfusion.XlsIO.IApplication application = excelEngine.Excel;
                        application.DefaultVersion = Syncfusion.XlsIO.ExcelVersion.Excel2016;
                        // The workbook is built from the file at templateFilePath and saved back
                        // over the same path at the end.
                        application.Workbooks.Add(templateFilePath);

                        Syncfusion.XlsIO.IWorkbook workbook = application.Workbooks[0];
                        Syncfusion.XlsIO.IWorksheet worksheet = workbook.Worksheets[0];

                        //Clear all the added sheets except default sheet.
                        for (int index = 1; index < workbook.Worksheets.Count; index++)
                        {
                            workbook.Worksheets[index].Clear();
                        }
                        // The column count comes from the template's used range, but the last row
                        // comes from the live grid's row count. Example: a grid of 1001 rows and
                        // 12 used columns clears the block from row 3, column 1 to row 1001,
                        // column 12. Rows 1 and 2 are kept.
                        int lastColumnIndex = worksheet.UsedRange.Columns.Count();
                        int lastRowIndex = masterDataSpreadSheet.ActiveGrid.RowCount;
                        worksheet.Range[this.actualDataStartRow, 1, lastRowIndex, lastColumnIndex].Clear();

                        workbook.SaveAs(templateFilePath);
                    }
                }

            }
            catch (Exception exception)
            {
                _logger.Error("Excpetion while clearing the template file. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        #region EVENT METHODS
        /// <summary>
        /// Order matters here. PopulateRequiredLedgers must add AllChartAccounts before
        /// SetParentNameDropDownValues, which returns early without it. The template on disk is
        /// cleared and given its dropdown lists before it is opened on the last line. The sheet
        /// calls before Open act on the blank book the designer created. Any failure is logged and
        /// shown only as the generic error.
        /// </summary>
        private void MasterDataImportForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Subscribed again on each load of a form instance. The handler is static, so it
                // does not hold a reference to this form.
                Application.ThreadException += new ThreadExceptionEventHandler(MasterDataImportFormExceptionHandlingMethod);
                if (EntityMetadata != null &&
                    !String.IsNullOrWhiteSpace(EntityMetadata.CompanyName))
                {
                    this.Text = EntityMetadata.CompanyName + " - QuickBooks To Zoho - Create Bulk Ledgers - ODBC Port: " + EntityMetadata.TallyServerPort;
                }

                masterDataSpreadSheet.AllowFiltering = true;
                masterDataSpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
                masterDataSpreadSheet.ActiveSheet.UsedRange.AutofitRows();
                masterDataSpreadSheet.ActiveGrid.ShowComment = true;
                masterDataSpreadSheet.HistoryManager.Enabled = true;
                // The designer leaves the box checked, so this raises CheckStateChanged, which
                // sets doRunTimeChecks to false. Runtime checks stay off until the user ticks the
                // box.
                cbRunTimeChecks.Checked = false;
                masterDataSpreadSheet.ActiveSheet.EnableSheetCalculations();
                ClearTemplateFile();
                PopulateRequiredLedgers();
                SetParentNameDropDownValues();
                SetStateNameDropDownValues();
                // Creates the loader, uploader and validator now. Menu actions such as Remove
                // Already Available Ledgers rebuild them again before use.
                SetPreProcessors();
                ResetProgressBar();
                // Loads the saved QuickBooks-to-Zoho parent mappings so that Apply Parent Map and
                // View Parent Map work before the mapping form has been opened.
                PopulateParentLedgerMap();
                // Opening the file raises WorkbookLoaded, which adds validation, attaches cell
                // handlers and writes any imported ledgers.
                masterDataSpreadSheet.Open(this.CsvTemplateFilePath);
            }
            catch (Exception exception)
            {
                string message = "Exception while loading the Master Data Import form. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Set sheet column indexes. It is required as we are allowing users to delete and move columns on the sheet
        /// which will reset things like below:
        ///     1. Column will be moved from old index to new index. Data will be get shifted.
        ///     2. Data validation will be removed from the cells
        ///     3. Conditional type on the cells will be removed.
        ///     4. Highlight event to the cell will be removed.
        ///     
        /// So to avoid all the above issue this method can be used to set new column indexes according to the user action.
        /// </summary>
        private void SetColumnIndexes()
        {
            try
            {
                // The check only guards against an empty grid. The header row itself is not
                // checked for presence.
                if (masterDataSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    // Headers sit in the row just above actualDataStartRow. Each zero-based
                    // position in that row becomes a 1-based sheet column, so a header at position
                    // 0 gives column 1. Matching is exact and case-sensitive.
                    int columnCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    // NOTE: Excel sheet cell index start with [1][1]
                    for (int index = 0; index < columnCount; index++)
                    {
                        // If a header appears twice, the later column wins because the loop keeps
                        // overwriting. Headers that are not found keep whatever index they had
                        // before.
                        if ("Zoho_Parent".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            this.zohoParentNameColumnIndex = index + 1;
                        }
                        else if ("QB_Parent".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            this.qbParentNameColumnIndex = index + 1;
                        }
                        else if ("Name".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            this.nameColumnIndex = index + 1;
                        }
                        else if ("Status".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            this.statusColumnIndex = index + 1;
                        }
                        else if ("StatusComments".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            this.statusCommentsColumnIndex = index + 1;
                        }
                        else if ("State".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            this.stateNameColumnIndex = index + 1;
                        }
                        else if ("Country".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            this.countryNameColumnIndex = index + 1;
                        }
                        else if ("GST_Registration_Type".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            this.gstRegistrationTypeColumnIndex = index + 1;
                        }
                        else if ("PartyGSTIN".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            this.partyGstInColumnIndex = index + 1;
                        }
                        else if ("IsGstApplicable".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            this.isGstApplicableColumnIndex = index + 1;
                        }
                        else if ("InventoryAffected".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            this.inventoryAffectedColumnIndex = index + 1;
                        }
                        else if ("GstRate".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            this.gstRateColumnIndex = index + 1;
                        }
                        else if ("Credit".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            this.creditOpeningBalanceColumnIndex = index + 1;
                        }
                        else if ("Debit".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            this.debitOpeningBalanceColumnIndex = index + 1;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting column indexes. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Purpose of this method is to populate Zoho account type names as dropdown values into the Zoho parent column.
        /// 
        /// Step 1:     Fetch workbook.
        /// Step 2:     Get Zoho parent cell row & column from the workbook.
        /// Step 3:     Populate account type names into ALL_CHART_ACCOUNTS sheet in the workbook.
        /// Step 4:     Enables DataValidation on the Zoho parent cell row & column.
        /// Step 5:     Set DataRange for the DataValidation to the ALL_CHART_ACCOUNTS sheet.
        /// Step 6:     Save workbook.
        /// </summary>
        private void SetParentNameDropDownValues()
        {
            try
            {
                // Without the AllChartAccounts list there is nothing to offer, so the template
                // file is left untouched.
                if (!ledgersMap.ContainsKey("AllChartAccounts"))
                {
                    return;
                }

                using (Syncfusion.XlsIO.ExcelEngine excelEngine = new Syncfusion.XlsIO.ExcelEngine())
                {
                    Syncfusion.XlsIO.IApplication application = excelEngine.Excel;
                    application.DefaultVersion = Syncfusion.XlsIO.ExcelVersion.Excel2016;
                    application.Workbooks.Add(this.CsvTemplateFilePath);

                    Syncfusion.XlsIO.IWorkbook workbook = application.Workbooks[0];

                    Syncfusion.XlsIO.IWorksheet worksheet = workbook.Worksheets[0];

                    // NOTE: Sheet cell index start with [1][1]
                    int firstRow = this.actualDataStartRow;
                    // The dropdown covers rows from actualDataStartRow down to the live grid's row
                    // count, for example rows 3 to 1001 on a 1001-row grid.
                    int lastRowIndex = masterDataSpreadSheet.ActiveGrid.RowCount;

                    if (lastRowIndex > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        // The header row (actualDataStartRow - 1) is read from the template file,
                        // not the live sheet. The comparison ignores case and stops at the first
                        // match. If no header matches, zohoParentNameColumnIndex keeps its earlier
                        // value, which is -1 on first use.
                        for (int index = 1; index < columnCount; index++)
                        {
                            if ("Zoho_Parent".ToUpper().Equals((worksheet.Range[this.actualDataStartRow - 1, index].Value).ToUpper()))
                            {
                                zohoParentNameColumnIndex = index;
                                break;
                            }
                        }
                    }

                    // A single validation object covers the whole block of Zoho_Parent cells in
                    // the data rows.
                    Syncfusion.XlsIO.IDataValidation m_dataValidation = worksheet.Range[firstRow, zohoParentNameColumnIndex, lastRowIndex, zohoParentNameColumnIndex].DataValidation;

                    /*Set all the possible ledgers*/
                    List<string> rawLedgerNames = this.ledgersMap["AllChartAccounts"].Select(l => l.Name).ToList();
                    rawLedgerNames.Sort();

                    // The hidden list sheet is created only when the template lacks it. Later runs
                    // reuse it and clear it first, so no names from an earlier list remain.
                    if (workbook.Worksheets.Where(w => "ALL_CHART_ACCOUNTS".Equals(w.Name)).Count() == 0)
                    {
                        workbook.Worksheets.Create("ALL_CHART_ACCOUNTS");
                    }

                    Syncfusion.XlsIO.IWorksheet ledgerWorksheet = workbook.Worksheets["ALL_CHART_ACCOUNTS"];
                    ledgerWorksheet.Clear();

                    ledgerWorksheet.Visibility = Syncfusion.XlsIO.WorksheetVisibility.Hidden;
                    if (rawLedgerNames.Count > 0)
                    {
                        // Names are written one per row in column A. The pre-increment makes the
                        // first name go to row 1. With the 22 built-in account types, the list
                        // fills rows 1 to 22.
                        Syncfusion.XlsIO.IRange unitRange = ledgerWorksheet.Range[1, 1, rawLedgerNames.Count, 1];
                        int index = 0;
                        foreach (string unit in rawLedgerNames)
                        {
                            unitRange[++index, 1].Value = unit;
                        }

                        // User type with a DataRange turns the cells into a list dropdown. With
                        // ShowErrorBox false and the Warning style, a typed value outside the list
                        // is still kept. ValidationInputLedgers therefore checks parents again
                        // before upload.
                        m_dataValidation.AllowType = Syncfusion.XlsIO.ExcelDataType.User;
                        // Set the possible ledgers in a hidden worksheet "ALL_CHART_ACCOUNTS", hide them and use that list as Datarange for DataValidation.
                        m_dataValidation.DataRange = ledgerWorksheet.UsedRange;
                        m_dataValidation.ShowErrorBox = false;
                        m_dataValidation.IsPromptBoxVisible = true;
                        m_dataValidation.ShowPromptBox = true;
                        m_dataValidation.ErrorStyle = Syncfusion.XlsIO.ExcelErrorStyle.Warning;
                    }
                    // Saved back over the same template so that the Open at the end of loading
                    // shows the dropdown.
                    workbook.SaveAs(this.CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting parent dropdown values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Purpose of this method is to populate state names into state name column. If you introduce 
        /// any new sheet please use this style to handle it.
        /// 
        /// Step 1:     Populate state names into ALL_STATES sheet in the workbook.
        /// Step 2:     Fetch workbook.
        /// Step 3:     Get state name cell row & column from the workbook.
        /// Step 4:     Enabes DataValidation on the state name cell row & column.
        /// Step 5:     Set DataRange for the DataValidation to the ALL_STATES sheet.
        /// Step 6:     Save workbook.
        /// </summary>
        private void SetStateNameDropDownValues()
        {
            try
            {
                // Follows the same steps as the parent dropdown, but for State, and runs even when
                // ledgersMap is empty because the state names come from the string utility.
                using (Syncfusion.XlsIO.ExcelEngine excelEngine = new Syncfusion.XlsIO.ExcelEngine())
                {
                    Syncfusion.XlsIO.IApplication application = excelEngine.Excel;
                    application.DefaultVersion = Syncfusion.XlsIO.ExcelVersion.Excel2016;
                    application.Workbooks.Add(this.CsvTemplateFilePath);

                    Syncfusion.XlsIO.IWorkbook workbook = application.Workbooks[0];

                    Syncfusion.XlsIO.IWorksheet worksheet = workbook.Worksheets[0];

                    // NOTE: Sheet cell index start with [1][1]
                    int firstRow = this.actualDataStartRow;
                    int lastRowIndex = masterDataSpreadSheet.ActiveGrid.RowCount;

                    if (lastRowIndex > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        for (int index = 1; index < columnCount; index++)
                        {
                            // This is a case-insensitive search in the template's header row that
                            // stops at the first State column. If none is found,
                            // stateNameColumnIndex keeps its earlier value.
                            if ("State".ToUpper().Equals((worksheet.Range[this.actualDataStartRow - 1, index].Value).ToUpper()))
                            {
                                stateNameColumnIndex = index;
                                break;
                            }
                        }
                    }

                    Syncfusion.XlsIO.IDataValidation m_dataValidation = worksheet.Range[firstRow, stateNameColumnIndex, lastRowIndex, stateNameColumnIndex].DataValidation;

                    /*Set all the possible states*/
                    List<string> rawStateNames = new global::Utility.StringUtility().GetStates();
                    rawStateNames.Sort();

                    if (workbook.Worksheets.Where(w => "ALL_STATES".Equals(w.Name)).Count() == 0)
                    {
                        workbook.Worksheets.Create("ALL_STATES");
                    }

                    Syncfusion.XlsIO.IWorksheet stateWorksheet = workbook.Worksheets["ALL_STATES"];
                    // Cleared every time, so the hidden list always matches the current GetStates
                    // result.
                    stateWorksheet.Clear();

                    stateWorksheet.Visibility = Syncfusion.XlsIO.WorksheetVisibility.Hidden;
                    if (rawStateNames.Count > 0)
                    {
                        Syncfusion.XlsIO.IRange unitRange = stateWorksheet.Range[1, 1, rawStateNames.Count, 1];
                        int index = 0;
                        foreach (string unit in rawStateNames)
                        {
                            unitRange[++index, 1].Value = unit;
                        }

                        m_dataValidation.AllowType = Syncfusion.XlsIO.ExcelDataType.User;
                        // Set the possible states in a hidden worksheet "ALL_STATES", hide them and use that list as Datarange for DataValidation.
                        m_dataValidation.DataRange = stateWorksheet.UsedRange;
                        m_dataValidation.ShowErrorBox = false;
                        m_dataValidation.IsPromptBoxVisible = true;
                        m_dataValidation.ShowPromptBox = true;
                        m_dataValidation.ErrorStyle = Syncfusion.XlsIO.ExcelErrorStyle.Warning;
                    }

                    workbook.SaveAs(this.CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting state dropdown values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Populate following ledgers:
        /// 
        /// AllChartAccounts: All Zoho account types which can be used as parent.
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                ZohoLedgerBl zohoLedgerBl = new ZohoLedgerBl();

                // AllChartAccounts is filled only when the metadata did not already supply it. A
                // list provided by the caller takes precedence over GetZohoParents.
                if (!ledgersMap.ContainsKey("AllChartAccounts"))
                {
                    ledgersMap["AllChartAccounts"] = GetZohoParents();
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating all required ledgers. Exception " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// Returns a fixed list of 22 Zoho account type identifiers, each wrapped in a Ledger with
        /// only Name set. These values feed the Zoho_Parent dropdown and the parent check in
        /// ValidationInputLedgers. A new list is built on every call.
        /// </summary>
        private List<Ledger> GetZohoParents()
        {
            try
            {
                return new List<Ledger>
                {
                    new Ledger(){Name="other_assets"},
                    new Ledger(){Name="other_expense"},
                    new Ledger(){Name="expense"},
                    new Ledger(){Name="equity"},
                    new Ledger(){Name="cost_of_goods_sold"},
                    new Ledger(){Name="other_current_asset"},
                    new Ledger(){Name="other_current_liability"},
                    new Ledger(){Name="other_liability"},
                    new Ledger(){Name="income"},
                    new Ledger(){Name="stock"},
                    new Ledger(){Name="cash"},
                    new Ledger(){Name="accounts_receivable"},
                    new Ledger(){Name="fixed_asset"},
                    new Ledger(){Name="accounts_payable"},
                    new Ledger(){Name="long_term_liability"},
                    new Ledger(){Name="bank"},
                    new Ledger(){Name="other_income"},
                    new Ledger(){Name="overseas_tax_Payable"},
                    new Ledger(){Name="credit_card"},
                    new Ledger(){Name="payment_clearing"},
                    new Ledger(){Name="customer"},
                    new Ledger(){Name="vendor"},
                };
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting zoho parents. Exception " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Set cell data validation for columns. If we want generate error if number is less than zero or non number or more than two decimals are used at that time
        /// we can use this method instead of conditional formating.
        /// </summary>
        private void SetDataTypeOnSheet()
        {
            try
            {
                // Skips the per-cell work when the grid has no rows.
                if (masterDataSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    SetLedgersColumnDataType();
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting data type on sheet. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Puts decimal-only, zero-or-more validation with a Stop error box on the GstRate, Credit
        /// and Debit cells of every data row. Unlike the dropdowns, it acts on the open sheet
        /// rather than the template file, which is why WorkbookLoaded and the scroll handler call
        /// it.
        /// </summary>
        private void SetLedgersColumnDataType()
        {
            try
            {
                int rowCount = masterDataSpreadSheet.ActiveGrid.RowCount;
                // An empty used range has no header row to scan.
                if (masterDataSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int columnCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // The three indexes are not reset first. A column found in an earlier scan keeps
                // its index even if its header has since been removed.
                for (int index = 0; index < columnCount; index++)
                {
                    if ("GstRate".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        this.gstRateColumnIndex = index + 1;
                    }
                    else if ("Credit".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        this.creditOpeningBalanceColumnIndex = index + 1;
                    }
                    else if ("Debit".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        this.debitOpeningBalanceColumnIndex = index + 1;
                    }
                }

                // Each missing column ends the method with a detailed message. Because the checks
                // run in this order, only the first missing column is reported and no validation
                // is applied.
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

                // The bound rowCount + 1 covers rows 3 through RowCount inclusive. With 1001 grid
                // rows that is 999 rows, three cells each.
                for (int index = this.actualDataStartRow; index < rowCount + 1; index++)
                {
                    // This will allow cell to only type decimal values otherwise show error message.
                    Syncfusion.XlsIO.IDataValidation cell_validation = masterDataSpreadSheet.ActiveSheet.Range[index, gstRateColumnIndex].DataValidation;
                    // The Stop style rejects typed input that is not a decimal of at least 0, and
                    // the FirstFormula of 0 is the lower bound for GreaterOrEqual. A negative
                    // balance cannot be typed, so the sign of an opening balance is carried by
                    // choosing the Credit or the Debit column.
                    cell_validation.AllowType = Syncfusion.XlsIO.ExcelDataType.Decimal;
                    cell_validation.ErrorBoxText = "Only Decimal Values are allowed.";
                    cell_validation.ErrorBoxTitle = "Error";
                    cell_validation.ErrorStyle = Syncfusion.XlsIO.ExcelErrorStyle.Stop;
                    cell_validation.CompareOperator = Syncfusion.XlsIO.ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    decimal firstFormulaMinValue = decimal.Zero;
                    cell_validation.FirstFormula = firstFormulaMinValue.ToString();
                    cell_validation.ShowPromptBox = true;

                    Syncfusion.XlsIO.IDataValidation cell_creditOpeningBalanceValidation = masterDataSpreadSheet.ActiveSheet.Range[index, creditOpeningBalanceColumnIndex].DataValidation;
                    cell_creditOpeningBalanceValidation.AllowType = Syncfusion.XlsIO.ExcelDataType.Decimal;
                    cell_creditOpeningBalanceValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                    cell_creditOpeningBalanceValidation.ErrorBoxTitle = "Error";
                    cell_creditOpeningBalanceValidation.ErrorStyle = Syncfusion.XlsIO.ExcelErrorStyle.Stop;
                    cell_creditOpeningBalanceValidation.CompareOperator = Syncfusion.XlsIO.ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    firstFormulaMinValue = decimal.Zero;
                    cell_creditOpeningBalanceValidation.FirstFormula = firstFormulaMinValue.ToString();
                    cell_creditOpeningBalanceValidation.ShowPromptBox = true;

                    Syncfusion.XlsIO.IDataValidation cell_debitOpeningBalanceValidation = masterDataSpreadSheet.ActiveSheet.Range[index, debitOpeningBalanceColumnIndex].DataValidation;
                    cell_debitOpeningBalanceValidation.AllowType = Syncfusion.XlsIO.ExcelDataType.Decimal;
                    cell_debitOpeningBalanceValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                    cell_debitOpeningBalanceValidation.ErrorBoxTitle = "Error";
                    cell_debitOpeningBalanceValidation.ErrorStyle = Syncfusion.XlsIO.ExcelErrorStyle.Stop;
                    cell_debitOpeningBalanceValidation.CompareOperator = Syncfusion.XlsIO.ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    firstFormulaMinValue = decimal.Zero;
                    cell_debitOpeningBalanceValidation.FirstFormula = firstFormulaMinValue.ToString();
                    cell_debitOpeningBalanceValidation.ShowPromptBox = true;
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting ledger columns data type. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// This method is used to set default mapping between qb parents and zoho parents. This method needs to be called whenever you are 
        /// doing new mapping.
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> GetQbAndZohoDefaultParentMap()
        {
            // Keys are QuickBooks account type names plus the two Sundry group names. Values are
            // Zoho account types from GetZohoParents. Lookup is exact and case-sensitive, so a
            // parent spelled differently gets no Zoho_Parent prefill. Several keys share a value:
            // AccountsPayable and Sundry Creditors both map to accounts_payable.
            try
            {
                return new Dictionary<string, string>
                {
                    ["OtherCurrentLiability"] = "other_current_liability",
                    ["Expense"] = "expense",
                    ["Income"] = "income",
                    ["Bank"] = "bank",
                    ["OtherExpense"] = "other_expense",
                    ["CostofGoodsSold"] = "cost_of_goods_sold",
                    ["OtherCurrentAsset"] = "other_current_asset",
                    ["FixedAsset"] = "fixed_asset",
                    ["AccountsReceivable"] = "accounts_receivable",
                    ["Equity"] = "equity",
                    ["AccountsPayable"] = "accounts_payable",
                    ["Sundry Creditors"] = "accounts_payable",
                    ["Sundry Debtors"] = "accounts_receivable"
                };
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting zoho and tally default parent map. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Runs after every Open, whether from loading, the toggle, reloading failed rows or
        /// removing existing ledgers. It makes the first worksheet active so that later header and
        /// cell lookups read the data sheet and not a hidden list sheet.
        /// </summary>
        private void masterDataSpreadSheet_WorkbookLoaded(object sender, Syncfusion.Windows.Forms.Spreadsheet.Helpers.WorkbookLoadedEventArgs args)
        {
            try
            {
                if (this.masterDataSpreadSheet.Workbook != null &&
                this.masterDataSpreadSheet.Workbook.Worksheets != null && this.masterDataSpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    this.masterDataSpreadSheet.ActiveSheet = this.masterDataSpreadSheet.Workbook.Worksheets[0];
                }

                // Setup runs only when the workbook yields more than one grid. The order is: reset
                // status colours, add validation, attach cell handlers, format GstRate, then write
                // the imported rows.
                if (args.GridCollection != null && args.GridCollection.Count > 1)
                {
                    ResetStatusColumnBackColor();
                    SetDataTypeOnSheet();
                    SetCellEvents();
                    SetNumberFormat();

                    // ImportLedgers is cleared after writing, so a later reopen of the sheet does
                    // not write the same ledgers a second time.
                    if (ImportLedgers != null && ImportLedgers.Any())
                    {
                        _logger.Info("Start importing the ledgers.");
                        Dictionary<string, string> qbAndZohoDefaultParentMap = GetQbAndZohoDefaultParentMap();
                        PopulateLedgerInformationFromImportedData(qbAndZohoDefaultParentMap);
                        ImportLedgers.Clear();
                    }
                }
            }
            catch (Exception exception)
            {
                string message = "Excetpion while handling workbook loaded event. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Populate the imported data into the sheet.
        /// </summary>
        /// <param name="qbAndZohoDefaultParentMap"></param>
        private void PopulateLedgerInformationFromImportedData(Dictionary<string, string> qbAndZohoDefaultParentMap)
        {
            try
            {
                // With no used range there is no header row, so nothing is written.
                if (masterDataSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                // Only the seven columns this method needs are reset and rescanned. If any of them
                // is missing, nothing is written and no message is shown.
                nameColumnIndex = -1;
                qbParentNameColumnIndex = -1;
                zohoParentNameColumnIndex = -1;
                creditOpeningBalanceColumnIndex = -1;
                debitOpeningBalanceColumnIndex = -1;
                gstRegistrationTypeColumnIndex = -1;
                partyGstInColumnIndex = -1;

                int columnCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int rowCount = masterDataSpreadSheet.ActiveGrid.RowCount;
                for (int index = 0; index < columnCount; index++)
                {
                    if ("Name".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        this.nameColumnIndex = index + 1;
                    }
                    else if ("Zoho_Parent".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        this.zohoParentNameColumnIndex = index + 1;
                    }
                    else if ("QB_Parent".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        this.qbParentNameColumnIndex = index + 1;
                    }
                    else if ("Credit".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        this.creditOpeningBalanceColumnIndex = index + 1;
                    }
                    else if ("Debit".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        this.debitOpeningBalanceColumnIndex = index + 1;
                    }
                    else if ("GST_Registration_Type".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        this.gstRegistrationTypeColumnIndex = index + 1;
                    }
                    else if ("PartyGSTIN".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        this.partyGstInColumnIndex = index + 1;
                    }
                }

                if (nameColumnIndex != -1 && qbParentNameColumnIndex != -1 && zohoParentNameColumnIndex != -1
                    && creditOpeningBalanceColumnIndex != -1 && debitOpeningBalanceColumnIndex != -1
                    && gstRegistrationTypeColumnIndex != -1 && partyGstInColumnIndex != -1)
                {
                    // Imported ledgers go into consecutive rows starting at row 3, in list order,
                    // whatever those rows already held.
                    int actualRowIndex = this.actualDataStartRow;

                    foreach (Ledger ledger in ImportLedgers)
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[actualRowIndex, nameColumnIndex].Value = ledger.Name ?? string.Empty;
                        // Each write is followed by an InvalidateCell so the grid redraws that
                        // cell with the new value.
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(actualRowIndex, nameColumnIndex);

                        masterDataSpreadSheet.ActiveSheet.Range[actualRowIndex, qbParentNameColumnIndex].Value = ledger.Parent ?? string.Empty;
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(actualRowIndex, qbParentNameColumnIndex);

                        masterDataSpreadSheet.ActiveSheet.Range[actualRowIndex, gstRegistrationTypeColumnIndex].Value = ledger.GSTRegisterationType ?? string.Empty;
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(actualRowIndex, gstRegistrationTypeColumnIndex);

                        // Zoho_Parent is filled only when the QuickBooks parent is a key of the
                        // default map. Otherwise the cell is left as it was, to be set by hand or
                        // by Apply Parent Map.
                        if (!string.IsNullOrWhiteSpace(ledger.Parent) && qbAndZohoDefaultParentMap.ContainsKey(ledger.Parent))
                        {
                            masterDataSpreadSheet.ActiveSheet.Range[actualRowIndex, zohoParentNameColumnIndex].Value = qbAndZohoDefaultParentMap[ledger.Parent] ?? string.Empty;
                            masterDataSpreadSheet.ActiveGrid.InvalidateCell(actualRowIndex, zohoParentNameColumnIndex);
                        }

                        masterDataSpreadSheet.ActiveSheet.Range[actualRowIndex, partyGstInColumnIndex].Value = ledger.PartyGSTIN ?? string.Empty;
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(actualRowIndex, partyGstInColumnIndex);

                        // The sign of ClosingBalance picks the column. Zero clears both. A
                        // negative value goes to Credit as a positive amount, and a positive value
                        // goes to Debit. Example: -1500.50 writes 1500.50 under Credit; 200 writes
                        // 200 under Debit. The other column is left untouched in both cases.
                        if (ledger.ClosingBalance == decimal.Zero)
                        {
                            masterDataSpreadSheet.ActiveSheet.Range[actualRowIndex, creditOpeningBalanceColumnIndex].Value = string.Empty;
                            masterDataSpreadSheet.ActiveGrid.InvalidateCell(actualRowIndex, creditOpeningBalanceColumnIndex);

                            masterDataSpreadSheet.ActiveSheet.Range[actualRowIndex, debitOpeningBalanceColumnIndex].Value = string.Empty;
                            masterDataSpreadSheet.ActiveGrid.InvalidateCell(actualRowIndex, debitOpeningBalanceColumnIndex);
                        }
                        else if (ledger.ClosingBalance < decimal.Zero)
                        {
                            masterDataSpreadSheet.ActiveSheet.Range[actualRowIndex, creditOpeningBalanceColumnIndex].Value = (decimal.MinusOne * ledger.ClosingBalance).ToString() ?? string.Empty;
                            masterDataSpreadSheet.ActiveGrid.InvalidateCell(actualRowIndex, creditOpeningBalanceColumnIndex);
                        }
                        else
                        {

                            masterDataSpreadSheet.ActiveSheet.Range[actualRowIndex, debitOpeningBalanceColumnIndex].Value = ledger.ClosingBalance.ToString() ?? string.Empty;
                            masterDataSpreadSheet.ActiveGrid.InvalidateCell(actualRowIndex, debitOpeningBalanceColumnIndex);
                        }
                        actualRowIndex++;
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating ledger information from imported data. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Applies a two-decimal display format to GstRate cells row by row. Only the first GstRate
        /// header counts because the loop breaks on it. If none is found, gstRateColumnIndex keeps
        /// its earlier value.
        /// </summary>
        private void SetNumberFormat()
        {
            try
            {
                int rowCount = masterDataSpreadSheet.ActiveGrid.RowCount;
                int columnCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int index = 0; index < columnCount; index++)
                {
                    if ("GstRate".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        this.gstRateColumnIndex = index + 1;
                        break;
                    }

                }

                if (gstRateColumnIndex != -1)
                {
                    for (int index = this.actualDataStartRow; index < rowCount; index++)
                    {
                        // The format changes only how the value is shown: 18 displays as 18.00
                        // while the stored value stays 18.
                        masterDataSpreadSheet.ActiveSheet.Range[index, gstRateColumnIndex].NumberFormat = "0.00";
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting number format. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// True when the text has at most two digits after its first '.', or has no '.' at all, or
        /// is blank. Example: '12.50' gives 5 - 2 - 1 = 2, so true; '12.505' gives 3, so false. It
        /// does not check that the text is a number, so callers parse it first.
        /// </summary>
        private bool HasValidDecimal(string s)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(s) || s.IndexOf(".") == -1)
                {
                    return true;
                }

                return (s.Length - s.IndexOf(".") - 1 <= 2);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while checking is Decimal has valid decimal points. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// For GstRate, Credit or Debit cells only, rounds a value with more than two decimals half
        /// away from zero and writes it back. Value and DisplayText are checked in turn, so either
        /// form can trigger the rewrite. Example: 10.125 becomes 10.13, -2.345 becomes -2.35.
        /// Returns the number parsed from the display text, or 0 when it does not parse or the
        /// column is not one of the three.
        /// </summary>
        private decimal RoundingCellValue(int rowIndex, int columnIndex, int decimalPoints = 2)
        {
            try
            {
                Decimal cellDecimalValue;
                cellDecimalValue = default;
                // Nothing is rounded until all three columns have been located by an earlier scan.
                if (gstRateColumnIndex != -1 && creditOpeningBalanceColumnIndex != -1 && debitOpeningBalanceColumnIndex != -1)
                {
                    if (columnIndex == gstRateColumnIndex || columnIndex == creditOpeningBalanceColumnIndex || columnIndex == debitOpeningBalanceColumnIndex)
                    {
                        string cellValue = masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value;
                        if (Decimal.TryParse(cellValue, out cellDecimalValue))
                        {
                            if (!HasValidDecimal(cellValue))
                            {
                                // AwayFromZero rounds midpoints outward, whereas Math.Round's
                                // default banker's rounding would turn 0.125 into 0.12.
                                cellDecimalValue = Math.Round(cellDecimalValue, decimalPoints, MidpointRounding.AwayFromZero);
                                masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = cellDecimalValue.ToString();
                                masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                            }
                        }

                        string cellDisplayText = masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                        if (Decimal.TryParse(cellDisplayText, out cellDecimalValue))
                        {
                            if (!HasValidDecimal(cellDisplayText))
                            {
                                cellDecimalValue = Math.Round(cellDecimalValue, decimalPoints, MidpointRounding.AwayFromZero);
                                masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = cellDecimalValue.ToString();
                                masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                            }
                        }
                    }
                }

                return cellDecimalValue;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while rounding cell vlaue. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        private decimal GetDecimalCellValue(int rowIndex, int columnIndex)
        {
            try
            {
                Decimal decimalValue = default;
                if (Decimal.TryParse(masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value, out decimalValue))
                {
                    return decimalValue;
                }

                Decimal.TryParse(masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText, out decimalValue);
                return decimalValue;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting decimal cell vlaue. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        private void SetCellEvents()
        {
            try
            {
                // Attaches the edit, value-changed, paste, key, scroll and column-insert handlers
                // to the current grid. WorkbookLoaded calls this, so each Open attaches them for
                // the workbook just loaded.
                masterDataSpreadSheet.ActiveGrid.CurrentCellBeginEdit += ActiveGrid_CurrentCellBeginEdit;
                masterDataSpreadSheet.ActiveGrid.CurrentCellEndEdit += ActiveGrid_CurrentCellEndEdit;
                masterDataSpreadSheet.ActiveSheet.CellValueChanged += ActiveSheet_CellValueChanged;
                masterDataSpreadSheet.CopyPaste.Pasted += CopyPaste_Pasted;
                masterDataSpreadSheet.ActiveGrid.PreviewKeyDown += ActiveGrid_PreviewKeyDown;
                masterDataSpreadSheet.ActiveGrid.VScrollBar.ValueChanged += VScrollBar_ValueChanged;
                masterDataSpreadSheet.ActiveGrid.Model.ColumnsInserted += Model_ColumnsInserted;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting read only columns in sheet. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Blocks editing of Status and StatusComments by checking the row-2 header of the edited
        /// column, so the lock follows those columns if they move. The header cells themselves are
        /// blocked too. Upload writes these cells directly, which bypasses this check.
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
            catch (Exception exception)
            {
                string message = "Exception while cell begin edit. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// When columns are inserted, row 1 of the insert position receives the nearest non-blank
        /// row-1 value found by walking left from that position, the position itself first.
        /// Example: inserting at column 6 when row 1 is blank in columns 6 and 5 but holds a label
        /// in column 4 copies that label into column 6. Nothing is copied if all of row 1 to the
        /// left is blank.
        /// </summary>
        private void Model_ColumnsInserted(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.GridRangeInsertedEventArgs e)
        {
            try
            {
                for (int index = e.InsertAt; index > 0; index--)
                {
                    if (!string.IsNullOrWhiteSpace(masterDataSpreadSheet.ActiveSheet.Range[1, index].Value))
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[1, e.InsertAt].Value = masterDataSpreadSheet.ActiveSheet.Range[1, index].Value;
                        break;
                    }
                }
            }
            catch (Exception exception)
            {
                string message = "Exception while handling inserted columns event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Grows the sheet on demand. When the next row to scroll in is within 20 rows of the end,
        /// 500 rows are appended to both the worksheet and the grid model. Validation and number
        /// format are then reapplied to all data rows. Example: with 1001 rows, growth starts once
        /// the next line index reaches 981.
        /// </summary>
        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // The counts are parsed from string literals: 500 rows per growth step, and growth
                // starts when 20 or fewer rows remain below the view.
                int rowsToRemove = Convert.ToInt32("500");
                int allowedRemainingRows = Convert.ToInt32("20");

                int calculatedRow;
                double rowFract;
                masterDataSpreadSheet.ActiveGrid.ScrollRows.GetScrollLineIndex(out calculatedRow, out rowFract);

                if (masterDataSpreadSheet.ActiveGrid.ScrollRows.GetNextScrollLineIndex(calculatedRow) >= (masterDataSpreadSheet.ActiveGrid.RowCount - allowedRemainingRows))
                {
                    // Rows are added to the worksheet and to the grid model together, so the cell
                    // data and the displayed row count stay the same length.
                    masterDataSpreadSheet.ActiveSheet.InsertRow(masterDataSpreadSheet.ActiveGrid.RowCount, rowsToRemove);
                    masterDataSpreadSheet.ActiveGrid.Model.InsertRows(masterDataSpreadSheet.ActiveGrid.RowCount, rowsToRemove);

                    // Reapplied over the whole enlarged range, so each growth step repeats
                    // validation for every row, not just the new ones.
                    SetDataTypeOnSheet();
                    SetNumberFormat();
                    masterDataSpreadSheet.Invalidate();
                }

            }
            catch (Exception exception)
            {
                string message = "Exception while handling vsscroll bar value changed event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Keyboard shortcuts on the grid. Ctrl+Shift+plus inserts a blank row at the current row
        /// and pushes it down. Ctrl+Shift+minus deletes the current row. Alt+D copies the value of
        /// the cell above. Row changes go to both the worksheet and the grid model so the two stay
        /// aligned.
        /// </summary>
        private void ActiveGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                if (e.KeyData == (Keys.Control | Keys.Shift | Keys.Oemplus) ||
                    e.KeyData == (Keys.Control | Keys.Shift | Keys.Add))
                {
                    masterDataSpreadSheet.ActiveSheet.InsertRow(masterDataSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    masterDataSpreadSheet.ActiveGrid.Model.InsertRows(masterDataSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }

                if (e.KeyData == (Keys.Control | Keys.Shift | Keys.OemMinus) ||
                    e.KeyData == (Keys.Control | Keys.Shift | Keys.Subtract))
                {
                    masterDataSpreadSheet.ActiveSheet.DeleteRow(masterDataSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    masterDataSpreadSheet.ActiveGrid.Model.RemoveRows(masterDataSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }

                if (e.KeyData == (Keys.D | Keys.Alt))
                {
                    int rowIndex = masterDataSpreadSheet.ActiveGrid.CurrentCell.RowIndex;
                    int columnIndex = masterDataSpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;

                    // Row 1 has nothing above it. Only the raw value is copied; the comment and
                    // style of the cell above are not.
                    if (rowIndex > 1)
                    {
                        string aboveCellValue = masterDataSpreadSheet.ActiveSheet.Range[rowIndex - 1, columnIndex].Value;
                        masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = aboveCellValue;
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                    }
                }
            }
            catch (Exception exception)
            {
                string message = "Exception while handling preview key down event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void ActiveSheet_CellValueChanged(object sender, Syncfusion.XlsIO.Implementation.CellValueChangedEventArgs e)
        {
            try
            {
                // The guards run in this order: runtime checks off; a paste or this handler
                // already running (its own writes would otherwise recurse); a header row; no
                // actual change between old and new value.
                if (!this.doRunTimeChecks)
                {
                    return;
                }
                if (this.copyPasteEventTriggered || this.cellValueChangedEventTriggered)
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
                // Set before the cell writes below, such as rounding and the country fill, which
                // would otherwise re-enter this handler.
                this.cellValueChangedEventTriggered = true;
                if (this.statusColumnIndex.Equals(e.Range.Column) || this.statusCommentsColumnIndex.Equals(e.Range.Column))
                {
                    // IsFullMessage true makes the bar show just this text. With a maximum of 1,
                    // the single increment below fills it.
                    ShowProgressBar(string.Format("{0} for row # {1}", "Refreshing Status Column", e.Range.Row), 1, true);
                }
                else
                {
                    ShowProgressBar(string.Format("{0} for row # {1}.", "Data Validation is in progress", e.Range.Row), 1, true);
                }
                IncrementProgressBarValue(1);
                string valueString = e.NewValue != null ? e.NewValue.ToString() : string.Empty;
                // Column indexes are rescanned first because columns may have been moved or
                // deleted since the last scan.
                SetColumnIndexes();
                HighlightMissingParentName(e.Range.Row, e.Range.Column, valueString);
                HighlightAlreadyExistEntityName(e.Range.Row, e.Range.Column, valueString);
                PopulateCountryNameForState(e.Range.Row, e.Range.Column, valueString);
                RoundingCellValue(e.Range.Row, e.Range.Column);
                SetTotalRecords();
                ResetProgressBar();
                // The flag is cleared on both the success and the catch path, so later edits are
                // not ignored after a failure.
                this.cellValueChangedEventTriggered = false;
            }
            catch (Exception exception)
            {
                this.cellValueChangedEventTriggered = false;
                ResetProgressBar();
                string message = "Exception while handling cell value changed event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Counts up to the last non-blank data row, so blank rows in between are counted too.
        /// Example: data in rows 3, 4 and 7 gives a last row of 7 and shows 7 - 3 + 1 = 5. With no
        /// data, totalRecord stays at 2 and the label shows 0.
        /// </summary>
        private void SetTotalRecords()
        {
            try
            {
                int lastRowIndex = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int lastColumnIndex = masterDataSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                int totalRecord = actualDataStartRow - 1;

                for (int rowIndex = actualDataStartRow; rowIndex < lastRowIndex + 1; rowIndex++)
                {
                    if (!masterDataSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, lastColumnIndex].IsBlank)
                    {
                        totalRecord = rowIndex;
                    }
                }

                lblTotalRecord.Text = "Total Records: " + (totalRecord - actualDataStartRow + 1).ToString();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting total records. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// Acts only on a column whose row-2 header is exactly Parent, and only when ledgersMap has
        /// AllGroupNames. Matching ignores case. A missing name gets a comment on the cell; a found
        /// name has any existing comment removed, including one added by verification. When the
        /// list is empty the loop never runs, so any value gets the comment.
        /// </summary>
        private void HighlightMissingParentName(int currentRowIndex, int currentColumnIndex, string parentName)
        {
            try
            {
                if ("Parent".Equals(masterDataSpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value)
                  && ledgersMap.ContainsKey("AllGroupNames"))
                {
                    List<Ledger> parents = ledgersMap["AllGroupNames"];
                    bool isParentExists = false;
                    foreach (Ledger parent in parents)
                    {
                        // A blank value counts as found, so clearing the cell removes its comment
                        // as long as the list has at least one entry.
                        if (string.IsNullOrWhiteSpace(parentName) ||
                            (parentName != null && !string.IsNullOrWhiteSpace(parent.Name)
                          && parentName.ToUpper().Equals(parent.Name.ToUpper())))
                        {
                            isParentExists = true;
                            break;
                        }
                    }

                    if (!isParentExists)
                    {
                        //Highlight that cell
                        masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        //Remove Highlight of that cell
                        masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while highlighting missing parent name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Works like the parent check, but for the Name column against ledgersMap ALL. A
        /// case-insensitive match adds a comment; otherwise any comment on the cell is removed.
        /// </summary>
        private void HighlightAlreadyExistEntityName(int currentRowIndex, int currentColumnIndex, string name)
        {
            try
            {
                if ("Name".Equals(masterDataSpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value)
                  && ledgersMap.ContainsKey("ALL"))
                {
                    List<Ledger> parents = ledgersMap["ALL"];
                    bool isParentExists = false;
                    foreach (Ledger parent in parents)
                    {
                        if (string.IsNullOrWhiteSpace(name) ||
                            (name != null && !string.IsNullOrWhiteSpace(parent.Name)
                          && name.ToUpper().Equals(parent.Name.ToUpper())))
                        {
                            isParentExists = true;
                            break;
                        }
                    }

                    if (isParentExists)
                    {
                        //Highlight that cell
                        masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Ledger already exists in tally.";
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        //Remove Highlight of that cell
                        masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while highlighting already exists ledger name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// When the edited column's header is State and a Country column is known, Country is set
        /// to India for any non-blank state and cleared for a blank one. Any text fills it, not
        /// only names from the dropdown.
        /// </summary>
        private void PopulateCountryNameForState(int currentRowIndex, int currentColumnIndex, string stateName)
        {
            try
            {
                if ("State".Equals(masterDataSpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value)
                    && countryNameColumnIndex != -1)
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
            catch (Exception exception)
            {
                _logger.Error("Exception while highlighting already exists ledger name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// Runs the same checks as a single edit for every cell of a pasted block, with one
        /// progress step per row. The flag is set first so that value-changed events raised by the
        /// paste are skipped. The finally block clears it on every path, including the early
        /// returns.
        /// </summary>
        private void CopyPaste_Pasted(object sender, Syncfusion.Windows.Forms.Spreadsheet.Helpers.SpreadsheetPastedEventArgs e)
        {
            try
            {
                this.copyPasteEventTriggered = true;
                // A paste whose top edge lies in the header rows is skipped entirely, even when it
                // reaches into data rows.
                if (e.TargetRange.Top < this.actualDataStartRow)
                {
                    return;
                }
                if (!this.doRunTimeChecks)
                {
                    return;
                }
                // Only cell-range targets are processed; other target kinds fall through with no
                // checks.
                if (e.TargetRange.IsCells)
                {
                    int row = e.TargetRange.Top;
                    int lastRow = e.TargetRange.Bottom;
                    int column = e.TargetRange.Left;
                    int lastColumn = e.TargetRange.Right;
                    // The maximum is the number of pasted rows. Example: a paste into rows 5 to 14
                    // gives 10 steps.
                    ShowProgressBar("Data Validation is in progress", lastRow - row + 1);
                    // One header scan per paste rather than per cell, since columns cannot move
                    // during the loop.
                    SetColumnIndexes();
                    for (; row <= lastRow; row++)
                    {
                        IncrementProgressBarValue(1);
                        for (int innerColumn = column; innerColumn <= lastColumn; innerColumn++)
                        {
                            // DisplayText is used, so a pasted formula is checked by the result it
                            // shows.
                            string valueString = masterDataSpreadSheet.ActiveSheet.Range[row, innerColumn].DisplayText;
                            HighlightMissingParentName(row, innerColumn, valueString);
                            HighlightAlreadyExistEntityName(row, innerColumn, valueString);
                            PopulateCountryNameForState(row, innerColumn, valueString);
                            RoundingCellValue(row, innerColumn);
                        }
                    }
                    SetTotalRecords();
                    ResetProgressBar();
                }
            }
            catch (Exception exception)
            {
                string message = "Exception while handling paste event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
            finally
            {
                this.copyPasteEventTriggered = false;
            }
        }

        /// <summary>
        /// Runs the same per-cell checks as the value-changed handler, using the cell's committed
        /// Value once editing ends. It does not set cellValueChangedEventTriggered, so the cell
        /// writes it makes can still reach ActiveSheet_CellValueChanged.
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
                string valueString = masterDataSpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].Value;
                SetColumnIndexes();
                HighlightMissingParentName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, valueString);
                HighlightAlreadyExistEntityName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, valueString);
                PopulateCountryNameForState(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, valueString);
                RoundingCellValue(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex);
                SetTotalRecords();
                ResetProgressBar();
            }
            catch (Exception exception)
            {
                string message = "Exception while handling cell end edit event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Called on each workbook load. Data rows whose Status is not Failed take the background
        /// colour of their StatusComments cell, which removes the green fill left by an upload.
        /// Failed rows keep red.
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
                for (int index = 0; index < columnCount; index++)
                {
                    if ("Status".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        this.statusColumnIndex = index + 1;
                    }
                    if ("StatusComments".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        this.statusCommentsColumnIndex = index + 1;
                    }
                }

                // If either status column is missing, nothing is recoloured.
                if (statusColumnIndex != -1 && statusCommentsColumnIndex != -1)
                {
                    for (int index = this.actualDataStartRow; index < rowCount - 1; index++)
                    {
                        if (!"Failed".Equals(masterDataSpreadSheet.ActiveSheet.Range[index, statusColumnIndex].DisplayText))
                        {
                            masterDataSpreadSheet.ActiveSheet.Range[index, statusColumnIndex].CellStyle.Color = masterDataSpreadSheet.ActiveSheet.Range[index, statusCommentsColumnIndex].CellStyle.Color;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while resetting status column back color. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Verify runs the shared load-and-validate path with trimming and the success popup
        /// enabled. Header problems found while building the table arrive as the two specific
        /// exception types and are shown with their column index or name. Any other failure shows
        /// the generic message.
        /// </summary>
        private void btnVerify_Click(object sender, EventArgs e)
        {
            try
            {
                PopulateResultDataTableAndValidateData(true);
            }
            catch (BlankColumnNameException blankColumnException)
            {
                _logger.Error("Blank column exist in input data table. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(blankColumnException));
                ShowErrorMessage("Purchase sheet has blank header. Header Index: " + blankColumnException.ColumnIndex, true);
            }
            catch (DuplicateColumnException duplicateColumnException)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(duplicateColumnException));
                ShowErrorMessage("Purchase sheet has duplicate header: " + duplicateColumnException.ColumnName, true);
            }
            catch (Exception exception)
            {
                string message = "Exception while verifying the input sheet. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Saves the live sheet as the per-company template, then empties that file's data rows so
        /// the next Recent Format open starts with its headers but no data. Failures are only
        /// logged, so the upload carries on.
        /// </summary>
        private void SaveAndClearTemplateFile()
        {
            try
            {
                SaveTemplateFile();
                ClearTemplateFile(CompanyTemplateFilePath);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while saving and clearing template file. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
            }
        }

        /// <summary>
        /// Writes each result row's Status and StatusComments back into the sheet by position,
        /// starting at row 3. Status is coloured red when it equals Failed and green otherwise. Any
        /// value other than exactly Failed is counted as a success.
        /// </summary>
        private void PopulateUploadStatusDetails(out int successCount, out int failedCount)
        {
            try
            {
                int rowIndex = this.actualDataStartRow;
                successCount = 0;
                failedCount = 0;
                foreach (DataRow resultDataRow in this.ResultDataTable.Rows)
                {
                    string statusValue = resultDataRow["Status"].ToString();
                    masterDataSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value = statusValue;
                    masterDataSpreadSheet.ActiveSheet.Range[rowIndex, statusCommentsColumnIndex].Value = resultDataRow["StatusComments"].ToString();
                    // The fill, white font, centring and LightUp pattern are set here;
                    // ResetStatusColumnBackColor undoes the colour on the next load for rows that
                    // did not fail.
                    masterDataSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Color = "Failed".Equals(statusValue) ? System.Drawing.Color.Red : System.Drawing.Color.Green;
                    masterDataSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Font.Color = Syncfusion.XlsIO.ExcelKnownColors.White;
                    masterDataSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.HorizontalAlignment = Syncfusion.XlsIO.ExcelHAlign.HAlignCenter;
                    masterDataSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.FillPattern = Syncfusion.XlsIO.ExcelPattern.LightUp;
                    masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusColumnIndex);
                    masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusCommentsColumnIndex);
                    rowIndex++;
                    if ("Failed".Equals(statusValue))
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
                _logger.Error("Exception while populating the upload status details. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Sends one row to Zoho through the business layer, together with the opening balance
        /// date. An exception does not stop the batch: it is caught, its details go into
        /// StatusComments and Status becomes Failed, so the remaining rows still run.
        /// </summary>
        private void Upload(System.Data.DataRow row)
        {
            try
            {
                IZohoLedgerBl zohoLedgerBl = new ZohoLedgerBl();

                zohoLedgerBl.AddChartOfAccounts(ZohoConfiguration, row, OpeningBalanceDate);
            }
            catch (Exception exception)
            {
                string errorMessage = "Exception while uploading the data into tally. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                row["StatusComments"] = errorMessage;
                row["Status"] = "Failed";
                _logger.Error(errorMessage);
            }
        }

        private string GetMasterRequest(DataRow row)
        {
            try
            {
                string request = string.Empty;

                string parent = row["Parent"].ToString();
                if ("Sundry Creditors".Equals(parent) || "Sundry Debtors".Equals(parent))
                {
                    request = CreateSupplierCustomerLedgerRequest(row);
                }
                else
                {
                    request = CreatePurchaseSalesLedgerRequest(row);
                }

                return request;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting master request. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        private string CreateSupplierCustomerLedgerRequest(DataRow row)
        {
            try
            {
                StreamReader importMasterDataRequestStream = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("JaldeTix.XmlRequestTemplate.SupplierCustomerLedgerCreation.xml"));
                string importMasterDataRequest = string.Empty;
                using (importMasterDataRequestStream)
                {
                    importMasterDataRequest = importMasterDataRequestStream.ReadToEnd();
                }

                importMasterDataRequest = importMasterDataRequest.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(Company.CompanyName));
                importMasterDataRequest = importMasterDataRequest.Replace("@PartyName", stringUtility.HandleSpecialCharacterForRequest(row["Name"].ToString()));
                importMasterDataRequest = importMasterDataRequest.Replace("@CompanyState", stringUtility.HandleSpecialCharacterForRequest(Company.StateName));
                importMasterDataRequest = importMasterDataRequest.Replace("@PartyParentGroup", stringUtility.HandleSpecialCharacterForRequest(row["Parent"].ToString()));
                importMasterDataRequest = importMasterDataRequest.Replace("@PartyState", stringUtility.HandleSpecialCharacterForRequest(row["State"].ToString()));
                importMasterDataRequest = importMasterDataRequest.Replace("@Address1", stringUtility.HandleSpecialCharacterForRequest(row["Address1"].ToString()));
                importMasterDataRequest = importMasterDataRequest.Replace("@Address2", stringUtility.HandleSpecialCharacterForRequest(row["Address2"].ToString()));
                importMasterDataRequest = importMasterDataRequest.Replace("@Address3", stringUtility.HandleSpecialCharacterForRequest(row["Address3"].ToString()));
                importMasterDataRequest = importMasterDataRequest.Replace("@Address4", stringUtility.HandleSpecialCharacterForRequest(row["Address4"].ToString()));
                importMasterDataRequest = importMasterDataRequest.Replace("@Pincode", stringUtility.HandleSpecialCharacterForRequest(row["PinCode"].ToString()));
                importMasterDataRequest = importMasterDataRequest.Replace("@GSTRegisterationType", stringUtility.HandleSpecialCharacterForRequest(row["GST_Registration_Type"].ToString()));

                importMasterDataRequest = importMasterDataRequest.Replace("@PARTYGSTIN", stringUtility.HandleSpecialCharacterForRequest(row["PartyGSTIN"].ToString()));

                Decimal cellDecimalValue = default;

                if (!string.IsNullOrWhiteSpace(row["Credit"].ToString()))
                {
                    Decimal.TryParse(row["Credit"].ToString(), out cellDecimalValue);
                }

                if (cellDecimalValue == decimal.Zero)
                {
                    if (!string.IsNullOrWhiteSpace(row["Debit"].ToString()))
                    {
                        Decimal.TryParse(row["Debit"].ToString(), out cellDecimalValue);
                        cellDecimalValue = decimal.MinusOne * cellDecimalValue;
                    }
                }

                importMasterDataRequest = importMasterDataRequest.Replace("@OpeningBalance", stringUtility.HandleSpecialCharacterForRequest(cellDecimalValue.ToString()));
                return importMasterDataRequest;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting creating ledger request. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        private string CreatePurchaseSalesLedgerRequest(DataRow row)
        {
            try
            {
                StreamReader importMasterDataRequestStream = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("JaldeTix.XmlRequestTemplate.PurchaseSalesLedgerCreation.xml"));
                string importMasterDataRequest = string.Empty;
                using (importMasterDataRequestStream)
                {
                    importMasterDataRequest = importMasterDataRequestStream.ReadToEnd();
                }
                importMasterDataRequest = importMasterDataRequest.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(Company.CompanyName));
                importMasterDataRequest = importMasterDataRequest.Replace("@CompanyState", stringUtility.HandleSpecialCharacterForRequest(Company.StateName));
                importMasterDataRequest = importMasterDataRequest.Replace("@PurchaseLedgerName", stringUtility.HandleSpecialCharacterForRequest(row["Name"].ToString()));
                importMasterDataRequest = importMasterDataRequest.Replace("@Parent", stringUtility.HandleSpecialCharacterForRequest(row["Parent"].ToString()));

                importMasterDataRequest = importMasterDataRequest.Replace("@GSTApplicable", row["IsGstApplicable"].ToString());
                importMasterDataRequest = importMasterDataRequest.Replace("@InventoryAffected", stringUtility.HandleSpecialCharacterForRequest(row["InventoryAffected"].ToString()));

                importMasterDataRequest = importMasterDataRequest.Replace("@HSNName", stringUtility.HandleSpecialCharacterForRequest(row["HSNCode"].ToString()));

                string taxRate = row["GstRate"].ToString();
                decimal taxRateDecimal = default;
                Decimal.TryParse(taxRate, out taxRateDecimal);
                importMasterDataRequest = importMasterDataRequest.Replace("@SGSTRate", stringUtility.HandleSpecialCharacterForRequest((taxRateDecimal / 2).ToString()));
                importMasterDataRequest = importMasterDataRequest.Replace("@CGSTRate", stringUtility.HandleSpecialCharacterForRequest((taxRateDecimal / 2).ToString()));
                importMasterDataRequest = importMasterDataRequest.Replace("@GSTRate", stringUtility.HandleSpecialCharacterForRequest(taxRateDecimal.ToString()));

                Decimal cellDecimalValue = default;

                if (!string.IsNullOrWhiteSpace(row["Credit"].ToString()))
                {
                    Decimal.TryParse(row["Credit"].ToString(), out cellDecimalValue);
                }

                if (cellDecimalValue == decimal.Zero)
                {
                    if (!string.IsNullOrWhiteSpace(row["Debit"].ToString()))
                    {
                        Decimal.TryParse(row["Debit"].ToString(), out cellDecimalValue);
                        cellDecimalValue = decimal.MinusOne * cellDecimalValue;
                    }
                }
                importMasterDataRequest = importMasterDataRequest.Replace("@OpeningBalance", stringUtility.HandleSpecialCharacterForRequest(cellDecimalValue.ToString()));
                return importMasterDataRequest;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting creating ledger request. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Upload flow: validate without a popup; stop on invalid or empty data; save and clear the
        /// company template. Then, for each result row, run the validator, skip rows whose Status
        /// is no longer NotStarted, pre-process and upload. Afterwards the statuses go back into
        /// the sheet and the table is exported to a timestamped CSV under Output.
        /// </summary>
        private void btnUpload_Click(object sender, EventArgs e)
        {
            try
            {
                bool isValidData = PopulateResultDataTableAndValidateData(false);
                if (!isValidData)
                {
                    return;
                }

                // Validation can pass with no data rows, so an empty table is rejected here before
                // any upload starts.
                if (ResultDataTable.Rows.Count == 0)
                {
                    ShowErrorMessage("No data found to upload. Kindly enter valid data.", true);
                    return;
                }

                // The maximum is the total row count, but skipped rows add no step, so the bar can
                // stop short of full.
                ShowProgressBar("Upload", ResultDataTable.Rows.Count, false);

                // Done before uploading, so the sheet as entered is kept even if the upload loop
                // fails partway.
                SaveAndClearTemplateFile();

                string outputFileLocation = Path.Combine(AppDataFolder, "Output");
                // The name is local time to the second, in day-month-year_hour-minute-second form.
                // Two uploads within the same second produce the same name.
                string outputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                outputFileLocation = Path.Combine(outputFileLocation, outputFileName);

                int rowNumberToProcess = 1;
                foreach (DataRow row in this.ResultDataTable.Rows)
                {
                    _logger.Info($"*****************START PROCESSING ROW #{rowNumberToProcess}***********************");
                    // The validator runs on every row before the Status check, so that check sees
                    // the validator's result. Only rows still NotStarted afterwards are
                    // pre-processed and uploaded.
                    Validator.Validate(row, EntityMetadata);
                    if (!"NotStarted".Equals(row["Status"].ToString()))
                    {
                        _logger.Info($"*****************ROW #{rowNumberToProcess} IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************");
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
                    _logger.Info($"*****************END PROCESSING ROW #{rowNumberToProcess}***********************");
                    // The counter is not advanced for skipped rows, so logged row numbers count
                    // processed rows, not sheet rows.
                    rowNumberToProcess++;
                }

                int successCount = 0;
                int failedCount = 0;
                // Runs after the whole loop, so the sheet shows no status until every row has been
                // attempted.
                PopulateUploadStatusDetails(out successCount, out failedCount);

                ResetProgressBar();

                uiHelper.Export(outputFileLocation, ResultDataTable);

                if (MessageBox.Show("Upload Completed!." + "\n" + "Result CSV is also generated at " + outputFileLocation + ". Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    // Process.Start on a .csv path opens it with whatever program Windows
                    // associates with that extension.
                    Process.Start(outputFileLocation);
                }
            }
            catch (BlankColumnNameException blankColumnException)
            {
                _logger.Error("Blank column exist in input data table. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(blankColumnException));
                ShowErrorMessage("Purchase sheet has blank header. Header Index: " + blankColumnException.ColumnIndex, true);
            }
            catch (DuplicateColumnException duplicateColumnException)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(duplicateColumnException));
                ShowErrorMessage("Purchase sheet has duplicate header: " + duplicateColumnException.ColumnName, true);
            }
            catch (Exception exception)
            {
                string message = "Exception while uploading the file. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Turning checks on does not re-check cells already entered; only later edits and pastes
        /// are checked.
        /// </summary>
        private void cbRunTimeChecks_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                this.doRunTimeChecks = cbRunTimeChecks.Checked;
            }
            catch (Exception exception)
            {
                string message = "Exception while handling runtime checks checkbox event. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Creates the per-company folder and saves the live sheet into it, and that file becomes
        /// the Recent Format template. Errors are logged and swallowed, so verification and upload
        /// continue without the copy.
        /// </summary>
        private void SaveTemplateFile()
        {
            try
            {
                fileUtility.CreateFolder(this.CompanyTemplateFolderPath);
                this.masterDataSpreadSheet.SaveAs(this.CompanyTemplateFilePath);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while saving template file. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
            }
        }

        /// <summary>
        /// Saves the live workbook to the given path; callers pass a timestamped .csv name under
        /// Input. Unlike SaveTemplateFile, a failure here is rethrown and stops the calling action.
        /// </summary>
        private void SaveInputFile(string inputFilePath)
        {
            try
            {
                this.masterDataSpreadSheet.SaveAs(inputFilePath);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while saving input sheet. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Strips leading and trailing spaces in place from the Name or Parent column, top to
        /// bottom, stopping at the first completely blank row. Any other column name does nothing.
        /// Errors are shown to the user rather than rethrown.
        /// </summary>
        private void TrimColumnValues(string columnName)
        {
            try
            {
                if (this.masterDataSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                if (string.IsNullOrWhiteSpace(columnName))
                {
                    return;
                }
                int columnCount = this.masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int columnIndex = -1;
                for (int index = 0; index < columnCount; index++)
                {
                    // The column is found by its exact row-2 header text, and the first match is
                    // used.
                    if ("Parent".Equals(columnName) && "Parent".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        columnIndex = index + 1;
                        break;
                    }
                    else if ("Name".Equals(columnName) && "Name".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        columnIndex = index + 1;
                        break;
                    }
                }

                if (columnIndex != -1)
                {
                    int rowCount = masterDataSpreadSheet.ActiveGrid.RowCount;
                    for (int index = actualDataStartRow; index < rowCount + 1; index++)
                    {
                        if (this.masterDataSpreadSheet.ActiveSheet.Range[index, 1, index, columnCount].IsBlank)
                        {
                            break;
                        }
                        string currentCellValue = this.masterDataSpreadSheet.ActiveSheet.Range[index, columnIndex].DisplayText;
                        if (currentCellValue != null)
                        {
                            // The trimmed display text replaces the cell's value, so a formula in
                            // that cell is replaced by the text it showed.
                            masterDataSpreadSheet.ActiveSheet.Range[index, columnIndex].Value = (currentCellValue.Trim());
                            masterDataSpreadSheet.ActiveGrid.InvalidateCell(index, columnIndex);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                string message = "Exception while triming inventory name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Creates fresh loader, uploader and validator objects bound to the current
        /// EntityMetadata. Callers update EntityMetadata.FilePath first, so each new set is built
        /// after the path has changed.
        /// </summary>
        private void SetPreProcessors()
        {
            try
            {
                this.PreProcessorLoader = new global::PreProcessorLoader.QbToZohoMasterDataPreProcessorLoader(EntityMetadata, inputLedgers);
                this.PreProcessorUploader = new global::PreProcessorUploader.MasterDataPreProcessorUploader(EntityMetadata);
                this.Validator = new global::PreProcessorUploader.PreProcessorUploader.Validator.ZohoMasterDataValidator();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting pre processors. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Shows the row count of ResultDataTable, which is what the loader read. This replaces the
        /// sheet-based count from SetTotalRecords.
        /// </summary>
        private void PopulateSummary()
        {
            try
            {
                if (this.ResultDataTable != null)
                {
                    lblTotalRecord.Text = "Total Records: " + ResultDataTable.Rows.Count;
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating summary. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Second stage of verification, run on the live sheet. It rescans headers, requires
        /// thirteen named columns, then checks each data row and puts a comment on every bad cell.
        /// It does not stop at the first bad row, so all problems are marked in one pass, and
        /// errorMessage ends as the generic verification text.
        /// </summary>
        private bool ValidateInputDataAndSetError(out string errorMessage)
        {
            try
            {
                bool isValid = true;
                errorMessage = string.Empty;
                // Only these three are reset. The other indexes keep earlier values if their
                // header has since been removed.
                statusColumnIndex = -1;
                statusCommentsColumnIndex = -1;
                gstRateColumnIndex = -1;
                // A used range with fewer rows than the header row (fewer than 2) has no headers
                // to check.
                if (masterDataSpreadSheet.ActiveSheet.UsedRange.Rows.Count() < this.actualDataStartRow - 1)
                {
                    errorMessage = "Master Data sheet is invalid and has does not have column values.";
                    return false;
                }
                int columnCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int index = 0; index < columnCount; index++)
                {
                    if ("QB_Parent".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        this.qbParentNameColumnIndex = index + 1;
                    }
                    else if ("Zoho_Parent".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        this.zohoParentNameColumnIndex = index + 1;
                    }
                    else if ("Name".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        this.nameColumnIndex = index + 1;
                    }
                    else if ("Status".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        this.statusColumnIndex = index + 1;
                    }
                    else if ("StatusComments".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        this.statusCommentsColumnIndex = index + 1;
                    }
                    else if ("State".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        this.stateNameColumnIndex = index + 1;
                    }
                    else if ("Country".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        this.countryNameColumnIndex = index + 1;
                    }
                    else if ("GST_Registration_Type".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        this.gstRegistrationTypeColumnIndex = index + 1;
                    }
                    else if ("IsGstApplicable".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        this.isGstApplicableColumnIndex = index + 1;
                    }
                    else if ("InventoryAffected".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        this.inventoryAffectedColumnIndex = index + 1;
                    }
                    else if ("GstRate".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        this.gstRateColumnIndex = index + 1;
                    }
                    else if ("Credit".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        this.creditOpeningBalanceColumnIndex = index + 1;
                    }
                    else if ("Debit".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        this.debitOpeningBalanceColumnIndex = index + 1;
                    }
                }

                // Missing columns are reported one at a time in this order, so only the first
                // missing one appears in the message.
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

                if (qbParentNameColumnIndex == -1)
                {
                    errorMessage = "QB_Parent Name column does not exists.";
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

                int rowCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                // Stops at the first completely blank row, so rows after a gap are not checked.
                for (int rowIndex = this.actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                {
                    if (this.masterDataSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                    {
                        break;
                    }
                    if (string.IsNullOrWhiteSpace(this.masterDataSpreadSheet.ActiveSheet.Range[rowIndex, nameColumnIndex].DisplayText))
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[rowIndex, nameColumnIndex].AddComment().Text = "Kindly select valid Name.";
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, nameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }
                    if (string.IsNullOrWhiteSpace(this.masterDataSpreadSheet.ActiveSheet.Range[rowIndex, zohoParentNameColumnIndex].DisplayText))
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[rowIndex, zohoParentNameColumnIndex].AddComment().Text = "Kindly select valid parent name.";
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, zohoParentNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }
                    // credit and debit stay 0 when blank or unparsable. The both-filled check
                    // below therefore fires only when both parse to non-zero values. Example:
                    // Credit 100 with Debit 50 flags the Credit cell; Credit 100 with Debit blank
                    // passes.
                    Decimal credit = default;
                    Decimal debit = default;
                    string creditText = this.masterDataSpreadSheet.ActiveSheet.Range[rowIndex, creditOpeningBalanceColumnIndex].DisplayText;
                    string debitText = this.masterDataSpreadSheet.ActiveSheet.Range[rowIndex, debitOpeningBalanceColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(creditText) && !Decimal.TryParse(creditText, out credit))
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[rowIndex, creditOpeningBalanceColumnIndex].AddComment().Text = "Kindly enter valid credit opening balance.";
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, creditOpeningBalanceColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }
                    if (!string.IsNullOrWhiteSpace(debitText) && !Decimal.TryParse(debitText, out debit))
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[rowIndex, debitOpeningBalanceColumnIndex].AddComment().Text = "Kindly enter valid debit opening balance.";
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, debitOpeningBalanceColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }
                    if (credit != decimal.Zero && debit != decimal.Zero)
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[rowIndex, creditOpeningBalanceColumnIndex].AddComment().Text = "Kindly enter valid credit opening balance.";
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, creditOpeningBalanceColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }
                    string statusValue = this.masterDataSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].DisplayText;
                    // A row passes only with a blank or NotStarted status. A sheet still carrying
                    // results from a previous upload fails verification until those statuses are
                    // changed.
                    if (!string.IsNullOrWhiteSpace(statusValue) && !"NotStarted".Equals(statusValue))
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].AddComment().Text = "Status value is incorrect. It should be NotStarted or blank.";
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }
                }

                // Runs even when the per-row checks already failed, so the comments from both
                // stages appear together.
                if (!ValidationInputLedgers())
                {
                    errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                    isValid = false;
                }

                return isValid;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while marking error for invalid input ledgers. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Checks names against Zoho. Each Zoho_Parent value must be one of the account types, and
        /// no Name may equal an account type or an account in the chart fetched from Zoho. Both
        /// sides are upper-cased, so case is ignored. The chart is fetched live on every call.
        /// </summary>
        private bool ValidationInputLedgers()
        {
            try
            {
                // First throws if the loader returns no Zoho_Parent or no Name entry; the
                // exception goes to the caller.
                List<string> inputChartOfAccounts = this.PreProcessorLoader.GetInputLedgers().First(l => "Zoho_Parent".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                List<string> inputMasters = this.PreProcessorLoader.GetInputLedgers().First(l => "Name".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                if (!ledgersMap.ContainsKey("AllChartAccounts"))
                {
                    ledgersMap["AllChartAccounts"] = GetZohoParents();
                }
                List<string> validChartOfAccounts = ledgersMap["AllChartAccounts"].Select(l => l.Name.ToUpper()).ToList();
                List<string> allMasterNames = ledgersMap["AllChartAccounts"].Select(l => l.Name.ToUpper()).ToList();
                List<string> availableZohoLedgers = new ZohoLedgerBl().GetChartOfAccounts(ZohoConfiguration).Select(l => l.Name.ToUpper()).ToList();
                if (availableZohoLedgers != null && availableZohoLedgers.Any())
                {
                    allMasterNames.AddRange(availableZohoLedgers);
                }

                // Except and Intersect return distinct values; the row loop then marks every row
                // holding one of them. Example: parent 'Expense' upper-cases to EXPENSE, matches
                // 'expense' and passes.
                List<string> invalidparentList = inputChartOfAccounts.Except(validChartOfAccounts).ToList();
                List<string> alreadyAvailableMasterNames = inputMasters.Intersect(allMasterNames).ToList();
                bool isValid = true;
                int rowCount = masterDataSpreadSheet.ActiveGrid.RowCount;
                int columnCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // Scans from row 3 up to and including the grid's row count, stopping at the first
                // completely blank row.
                for (int rowIndex = this.actualDataStartRow; rowIndex <= rowCount; rowIndex++)
                {
                    if (this.masterDataSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                    {
                        break;
                    }
                    string parentCell = this.masterDataSpreadSheet.ActiveSheet.Range[rowIndex, zohoParentNameColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(parentCell) && invalidparentList.Contains(parentCell.ToUpper()))
                    {
                        // Each invalid parent is recorded, duplicates included, and the cell gets
                        // a comment.
                        invalidInputParentNames.Add(parentCell);
                        masterDataSpreadSheet.ActiveSheet.Range[rowIndex, zohoParentNameColumnIndex].AddComment().Text = "Kindly select valid parent name.";
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, zohoParentNameColumnIndex);
                        isValid = false;
                    }
                    string masterNameCell = this.masterDataSpreadSheet.ActiveSheet.Range[rowIndex, nameColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(masterNameCell) && alreadyAvailableMasterNames.Contains(masterNameCell.ToUpper()))
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[rowIndex, nameColumnIndex].AddComment().Text = "Name is already available in Zoho.";
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, nameColumnIndex);
                        isValid = false;
                    }
                }

                return isValid;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while validating input ledgers. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Shared path for Verify (true) and Upload (false). It saves the template, saves a
        /// timestamped CSV under Input, points the metadata at it, rebuilds the pre-processors and
        /// table schema, validates the input headers, reads the rows, then runs the sheet checks.
        /// It returns false after showing a detailed message. Header exceptions are logged and
        /// rethrown for the click handlers.
        /// </summary>
        private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp)
        {
            try
            {
                SaveTemplateFile();

                string inputFileLocation = Path.Combine(AppDataFolder, "Input");
                string inputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                inputFileLocation = Path.Combine(inputFileLocation, inputFileName);

                SaveInputFile(inputFileLocation);

                EntityMetadata.FilePath = inputFileLocation;

                // New pre-processors each time, so they are built after FilePath points at the
                // file just saved.
                SetPreProcessors();
                this.ResultDataTable = this.PreProcessorLoader.CreateTableSchema();
                string errorMessage;

                bool isValidInputData = this.PreProcessorLoader.ValidateInput(this.ResultDataTable, out errorMessage);
                if (!isValidInputData)
                {
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }
                // Trimming happens only on Verify; Upload reads the sheet exactly as it stands.
                if (showSuccessPopUp)
                {
                    TrimColumnValues("Name");
                    TrimColumnValues("Parent");
                    // Saved again and the table rebuilt from that file, because the loader keeps
                    // the rows it read when the table was first built.
                    SaveInputFile(inputFileLocation);
                    this.ResultDataTable = this.PreProcessorLoader.CreateTableSchema();
                }
                this.PreProcessorLoader.ReadData(this.ResultDataTable, inputFileLocation);
                PopulateSummary();
                // All comments on the active sheet are cleared before the checks add theirs again.
                // Comments from earlier verifications and from the highlight handlers disappear.
                masterDataSpreadSheet.ActiveSheet.Comments.Clear();
                this.masterDataSpreadSheet.ActiveGrid.Invalidate();
                bool isValidData = ValidateInputDataAndSetError(out errorMessage);
                if (!isValidData)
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
            catch (BlankColumnNameException blankColumnException)
            {
                string message = "Blank column exist in input data table. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(blankColumnException);
                _logger.Error(message);
                throw;
            }
            catch (DuplicateColumnException duplicateColumnException)
            {
                string message = "Duplicate column exist in input data table. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(duplicateColumnException);
                _logger.Error(message);
                throw;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating the result datatable. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        private void IncrementProgressBarValue(int value)
        {
            try
            {
                // A failure to set the value is only logged, so a progress problem never stops the
                // work being tracked.
                this.progressBar.Value += value;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while incrementing the progress bar value. Exception: " + exception.Message);
            }
        }

        /// <summary>
        /// A blank actionName keeps the previous ActionName; the value always returns to 0.
        /// </summary>
        private void ResetProgressBarValue(string actionName)
        {
            try
            {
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
        /// Builds the bar's text from the shared state. Full-message mode shows only ActionName.
        /// Otherwise it reads, for example, 'Upload: 3 out of 10 records are processed.' until the
        /// value reaches TotalRecordsCount, and then 'Refreshing..' is appended.
        /// </summary>
        private void progressBar_ValueChanged(object sender, Syncfusion.Windows.Forms.Tools.ProgressBarValueChangedEventArgs e)
        {
            try
            {
                if (IsFullMessage)
                {
                    e.Text = this.ActionName;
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
            catch (Exception exception)
            {
                _logger.Error("Exception while handling progress bar value changed event. Exception: " + exception.Message);
            }
        }

        /// <summary>
        /// The text state is set before Value is touched, so any ValueChanged raised here reads the
        /// new action and total. The maximum equals the record count, and IncrementProgressBarValue
        /// adds one per record.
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
                _logger.Error("Exception while showing progress bar. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
            }
        }

        /// <summary>
        /// Switches to full-message mode and zeroes the bar, so it reads 'No Action In Progress.'.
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
                _logger.Error("Exception while showing progress bar. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
            }
        }

        /// <summary>
        /// Dispatches on the clicked item's text, which has to match the designer strings exactly.
        /// The button caption changes to the last action chosen. Exceptions rethrown by the four
        /// actions end here and are shown as the generic message.
        /// </summary>
        private void splitGenericActoions_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string clickedItemText = e.ClickedItem.Text;
                this.splitGenericActoions.Text = clickedItemText;
                switch (clickedItemText)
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
                    case "Remove Already Available Ledgers":
                        RemoveAlreadyAvailableLedgers();
                        break;
                }
            }
            catch (Exception exception)
            {
                string message = "Exception while handling drop down item clicked event of the split generic actions button. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }
        /// <summary>
        /// Opens the mapping form non-modally with the QuickBooks parents that have no mapping yet.
        /// When that form saves, the map is reloaded, so Apply Parent Map uses the new entries
        /// without reopening this form.
        /// </summary>
        private void OpenViewLedgerMapForm()
        {
            try
            {
                List<string> unMatchedParentList = GetCurrentParentsWithMissingZohoLedger();
                ZohoParentLedgerMapForm mapForm = new ZohoParentLedgerMapForm(EntityMetadata, unMatchedParentList,ZohoConfiguration);
                mapForm.LedgerMapSaved += ParentLedgerMapForm_LedgerMapSaved;
                mapForm.Show();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while opening view ledger narration map form. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Fills Zoho_Parent from the saved map for every data row whose trimmed QB_Parent is a
        /// key, matched case-sensitively. Rows without a mapping keep their current Zoho_Parent.
        /// Example: a mapping from 'Bank Charges' to expense writes expense wherever QB_Parent
        /// reads 'Bank Charges', with or without surrounding spaces.
        /// </summary>
        private void ApplyLedgerMap()
        {
            try
            {
                int rowCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                // At least two used rows are needed, the header row plus room for data.
                if (rowCount > 1)
                {
                    int columnCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int index = 0; index < columnCount; index++)
                    {
                        if ("QB_Parent".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            this.qbParentNameColumnIndex = index + 1;
                        }
                        else if ("Zoho_Parent".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            this.zohoParentNameColumnIndex = index + 1;
                        }
                    }

                    // Indexes not found in this scan keep earlier values, so the check can pass on
                    // indexes from a previous scan.
                    if (this.qbParentNameColumnIndex != -1 && zohoParentNameColumnIndex != -1)
                    {
                        _logger.Info("Start reading parent ledger from the sheet.");
                        for (int rowIndex = actualDataStartRow; rowIndex <= rowCount; rowIndex++)
                        {
                            string ledger = masterDataSpreadSheet.ActiveSheet.Range[rowIndex, this.qbParentNameColumnIndex].Value;
                            if (!string.IsNullOrWhiteSpace(ledger))
                            {
                                ledger = ledger.Trim();
                                if (parentLedgerMap.ContainsKey(ledger) && !string.IsNullOrWhiteSpace(parentLedgerMap[ledger]))
                                {
                                    masterDataSpreadSheet.ActiveSheet.Range[rowIndex, this.zohoParentNameColumnIndex].Value = parentLedgerMap[ledger].ToString();
                                    masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.zohoParentNameColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while applying ledger map. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// Deletes rows whose Name already exists in Zoho or equals an account type, ignoring case.
        /// The sheet is then saved as a new xlsx under Input and reopened, which runs the
        /// WorkbookLoaded setup again. The input CSV is saved first so the loader can list the
        /// names present.
        /// </summary>
        private void RemoveAlreadyAvailableLedgers()
        {
            try
            {
                SaveTemplateFile();

                string inputFileLocation = Path.Combine(AppDataFolder, "Input");
                string inputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                inputFileLocation = Path.Combine(inputFileLocation, inputFileName);

                SaveInputFile(inputFileLocation);

                EntityMetadata.FilePath = inputFileLocation;

                SetPreProcessors();
                this.ResultDataTable = this.PreProcessorLoader.CreateTableSchema();

                this.PreProcessorLoader.ReadData(this.ResultDataTable, string.Empty);

                List<string> inputMasters = this.PreProcessorLoader.GetInputLedgers().First(l => "Name".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                if (!ledgersMap.ContainsKey("AllChartAccounts"))
                {
                    ledgersMap["AllChartAccounts"] = GetZohoParents();
                }
                List<string> allMasterNames = ledgersMap["AllChartAccounts"].Select(l => l.Name.ToUpper()).ToList();

                List<string> availableZohoLedgers = new ZohoLedgerBl().GetChartOfAccounts(ZohoConfiguration).Select(l => l.Name.ToUpper()).ToList();
                if (availableZohoLedgers != null && availableZohoLedgers.Any())
                {
                    allMasterNames.AddRange(availableZohoLedgers);
                }

                List<string> alreadyAvailableMasterNames = inputMasters.Intersect(allMasterNames).ToList();

                // After a delete, the next row moves up into rowIndex, so rowIndex-- makes the
                // loop check it again. The loop's end is the count of rows the loader read,
                // measured from row 3.
                for (int rowIndex = this.actualDataStartRow; rowIndex < (this.actualDataStartRow + this.ResultDataTable.Rows.Count); rowIndex++)
                {
                    string masterNameCell = this.masterDataSpreadSheet.ActiveSheet.Range[rowIndex, nameColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(masterNameCell) && alreadyAvailableMasterNames.Contains(masterNameCell.ToUpper()))
                    {
                        masterDataSpreadSheet.ActiveSheet.DeleteRow(rowIndex);
                        rowIndex--;
                    }
                }

                inputFileLocation = Path.Combine(AppDataFolder, "Input");
                inputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
                inputFileLocation = Path.Combine(inputFileLocation, inputFileName);
                masterDataSpreadSheet.Workbook.SaveAs(inputFileLocation);
                masterDataSpreadSheet.Open(inputFileLocation);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting already available ledgers. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// Collects the distinct trimmed QB_Parent values that are neither a key nor a value of
        /// parentLedgerMap; this list seeds the mapping form. Distinct is case-sensitive, so 'Bank'
        /// and 'BANK' both appear.
        /// </summary>
        private List<string> GetCurrentParentsWithMissingZohoLedger()
        {
            try
            {
                List<string> currentLedgerList = new List<string>();
                int columnCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                int rowCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows.Count();

                for (int index = 0; index < columnCount; index++)
                {
                    // The column is found by the display text of the sheet's column ranges, and
                    // the first match ends the search.
                    if ("QB_Parent".Equals(masterDataSpreadSheet.ActiveSheet.Columns[index].DisplayText))
                    {
                        this.qbParentNameColumnIndex = index + 1;
                        break;
                    }
                }

                if (this.qbParentNameColumnIndex != -1)
                {
                    _logger.Info("Start reading parent ledger from the sheet.");
                    for (int rowIndex = actualDataStartRow; rowIndex <= rowCount; rowIndex++)
                    {
                        string ledger = masterDataSpreadSheet.ActiveSheet.Range[rowIndex, this.qbParentNameColumnIndex].Value;
                        if (!string.IsNullOrWhiteSpace(ledger))
                        {
                            ledger = ledger.Trim();
                            if (!HasMatchingZohoLedgerForParentLedger(ledger))
                            {
                                currentLedgerList.Add(ledger);
                            }
                        }
                    }
                }

                currentLedgerList = currentLedgerList.Distinct().ToList();

                return currentLedgerList;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting current parent with missing ledger name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// True for a blank name, since there is nothing to map. Also true for a name equal,
        /// ignoring case, to any key or any value of the map, so a parent already spelled like a
        /// Zoho target counts as mapped.
        /// </summary>
        private bool HasMatchingZohoLedgerForParentLedger(string parentLedgerName)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(parentLedgerName))
                {
                    return true;
                }

                parentLedgerName = parentLedgerName.Trim();
                /*All from map*/
                foreach (string key in parentLedgerMap.Keys)
                {
                    if (!string.IsNullOrWhiteSpace(key) && parentLedgerName.ToLower().Equals(key.ToLower()))
                    {
                        return true;
                    }
                }

                /*All to map*/
                foreach (string value in parentLedgerMap.Values)
                {
                    if (!string.IsNullOrWhiteSpace(value) && parentLedgerName.ToLower().Equals(value.ToLower()))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while checking HasMatchingZohoLedgerForParentLedger. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Reloads the whole map from storage whenever the mapping form reports a save.
        /// </summary>
        private void ParentLedgerMapForm_LedgerMapSaved(object sender, EventArgs e)
        {
            try
            {
                PopulateParentLedgerMap();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while handling ParentLedgerMapForm_LedgerMapSaved event. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Rebuilds parentLedgerMap from the stored Zoho ledger mappings, skipping entries with a
        /// blank source or destination. When two entries share a source name, the later one
        /// overwrites the earlier.
        /// </summary>
        private void PopulateParentLedgerMap()
        {
            try
            {
                this.parentLedgerMap.Clear();
                List<ILedgerMappingEntity> ledgerMappingEntities = new UIHelper().GetZohoLedgersMap();
                if (ledgerMappingEntities != null)
                {
                    _logger.Info($"ledgerMappingEntities Count: {ledgerMappingEntities.Count}");
                    foreach (ILedgerMappingEntity ledger in ledgerMappingEntities)
                    {
                        if (!string.IsNullOrWhiteSpace(ledger.SourceLedgerName) && !string.IsNullOrWhiteSpace(ledger.DestinationLedgerName))
                        {
                            parentLedgerMap[ledger.SourceLedgerName] = ledger.DestinationLedgerName;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating ledger map. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Scans as many sheet rows as ResultDataTable has, starting at row 3, so the result
        /// reflects the last verify or upload. Before either has run the table is empty and the
        /// result is false.
        /// </summary>
        private bool HasAnyFailedRecords()
        {
            try
            {
                bool hasFailedRecord = false;
                for (int rowIndex = this.actualDataStartRow; rowIndex < (this.actualDataStartRow + this.ResultDataTable.Rows.Count); rowIndex++)
                {
                    string statusValue = this.masterDataSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(statusValue) && "Failed".Equals(statusValue))
                    {
                        hasFailedRecord = true;
                    }
                }
                return hasFailedRecord;
            }
            catch (Exception exception)
            {
                string message = "Exception while checking has any failed records. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                throw;
            }
        }
        /// <summary>
        /// Keeps only the rows that failed: rows with a non-blank status other than Failed are
        /// deleted, and rows with a blank status stay. The result is saved to a new xlsx under
        /// Input and reopened, where WorkbookLoaded restores colours and handlers. Verification
        /// accepts only a blank or NotStarted status, so the kept Failed statuses must be changed
        /// before the next upload passes.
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

                for (int rowIndex = this.actualDataStartRow; rowIndex < (this.actualDataStartRow + this.ResultDataTable.Rows.Count); rowIndex++)
                {
                    string statusValue = this.masterDataSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value;
                    // After a delete, the next row moves up into rowIndex, so rowIndex-- makes the
                    // loop check it again.
                    if(!string.IsNullOrWhiteSpace(statusValue) && !"Failed".Equals(statusValue))
                    {
                        masterDataSpreadSheet.ActiveSheet.DeleteRow(rowIndex);
                        rowIndex--;
                    }
                }
                string inputFileLocation = Path.Combine(AppDataFolder, "Input");
                string inputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
                inputFileLocation = Path.Combine(inputFileLocation, inputFileName);

                masterDataSpreadSheet.Workbook.SaveAs(inputFileLocation);
                masterDataSpreadSheet.Open(inputFileLocation);
            }
            catch (Exception exception)
            {
                string message = "Exception while reloading failed entries. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                throw;
            }
        }

        /// <summary>
        /// Switching between Recent Format and Default Format reopens the sheet from whichever
        /// template CsvTemplateFilePath now selects, rewrites the state list in that template and
        /// blanks the record count.
        /// </summary>
        private void toggleResetButton_ToggleStateChanged(object sender, Syncfusion.Windows.Forms.Tools.ToggleStateChangedEventArgs e)
        {
            try
            {
                masterDataSpreadSheet.Open(this.CsvTemplateFilePath);
                SetStateNameDropDownValues();
                ResetSummary();
            }
            catch (Exception exception)
            {
                string message = "Exception while resetting the master data spread sheet. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Leaves only the label prefix, because no data has been counted since the sheet was
        /// reopened.
        /// </summary>
        private void ResetSummary()
        {
            try
            {
                lblTotalRecord.Text = "Total Records: ";
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while resetting the summary. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        #endregion
        #endregion
        #region END CLASS : QuickBooksZohoMasterDataImportForm
        #endregion
    }
    #endregion
}
