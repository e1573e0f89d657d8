/*
 * A Windows Forms screen that lets a user fill a spreadsheet of ledger rows, check them, and
 * create them as chart-of-accounts entries in Zoho through ZohoLedgerBl. On Load it prepares an
 * Excel template on disk, clearing old data and writing hidden list sheets for the parent and
 * state dropdowns, and then opens it; WorkbookLoaded then adds cell validation and event hooks
 * and, when ledgers were handed in, pre-fills rows. Edits and pastes can run per-cell checks that
 * leave cell comments, and the Runtime Checks box turns these checks on or off. Verify and Upload
 * both save the sheet to a timestamped input file, rebuild ResultDataTable through the
 * pre-processor loader, and validate columns and rows; Upload then sends each NotStarted row,
 * writes Status back into the sheet and exports the table to a CSV. Header lookups fill a shared
 * set of 1-based column-index fields that later steps read, so the most recent scan decides which
 * columns they touch.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using PreProcessorLoader;
using PreProcessorLoader.Interface;
using PreProcessorUploader;
using PreProcessorUploader.Interface;
using PreProcessorUploader.PreProcessorUploader.Validator;
using PreProcessorUploader.Validator.Interface;
using Syncfusion.Windows.Forms.CellGrid.Helpers;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.XlsIO;
using Syncfusion.XlsIO.Implementation;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Utility;
using Utility.ExceptionHelper;
using ZohoBusinessLayer;
using ZohoBusinessLayer.Interface;

namespace JaldeTix.Zoho
{
    public partial class ZohoMasterDataImportForm : Form
    {
        #region Private Members

        private static readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Built by SetPreProcessors and rebuilt before every verify, upload and removal run, so
        /// each run works against the file path just stored in EntityMetadata.FilePath.
        /// </summary>
        private IPreProcessorLoader PreProcessorLoader = null;
        private IPreProcessorUploader PreProcessorUploader = null;
        private IValidator Validator = null;
        private IEntityMetadata EntityMetadata = null;
        private global::Utility.Interface.IFileUtility fileUtility = null;
        private global::Utility.Interface.IStringUtility stringUtility = null;
        private global::Utility.Interface.INumberUtility numberUtility = null;
        private IUIHelper uiHelper = null;
        /// <summary>
        /// Cache for AppDataFolder; it stays empty until the property is first read.
        /// </summary>
        private string _appDataFolder = string.Empty;
        /// <summary>
        /// Holds the last path chosen by CsvTemplateFilePath. The getter assigns it on every read,
        /// so this field never acts as a cache.
        /// </summary>
        private string _csvTemplatePath = string.Empty;
        /// <summary>
        /// Mirrors the Runtime Checks box through cbRunTimeChecks_CheckStateChanged. Load unticks
        /// the box, so checks start off even though the designer ticks it.
        /// </summary>
        private bool doRunTimeChecks = false;
        /// <summary>
        /// Re-entry guards: while either is set, ActiveSheet_CellValueChanged returns at once, so
        /// cell writes made by the paste handler or by the change handler itself do not start
        /// another round of checks.
        /// </summary>
        private bool copyPasteEventTriggered = false;
        private bool cellValueChangedEventTriggered = false;
        /// <summary>
        /// Column positions found by matching header text in sheet row 2. Values are 1-based sheet
        /// columns, and -1 means the header has not been found. Several methods rescan and
        /// overwrite them, so a later step sees whatever the most recent scan found.
        /// </summary>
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
        /// Data begins on sheet row 3. Row 2 holds the column headers read by every header scan,
        /// and row 1 above it is only written by Model_ColumnsInserted. Changing this value moves
        /// where clearing, validation, counting, pre-fill and status write-back start.
        /// </summary>
        private int actualDataStartRow = 3;
        /// <summary>
        /// Taken from EntityMetadata in the constructor; its company name and state fill the XML
        /// request templates.
        /// </summary>
        private BusinessEntity.CompanyMaster Company = null;
        /// <summary>
        /// Lists of ledgers keyed by a group name; the constructor points it at
        /// EntityMetadata.Ledgers. The keys read here are AllChartAccounts, AllGroupNames and ALL.
        /// This form only ever adds AllChartAccounts, and fills it from GetZohoParents when it is
        /// absent.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// Handed to the pre-processor loader each time SetPreProcessors builds one.
        /// </summary>
        private Dictionary<string, List<string>> inputLedgers = new Dictionary<string, List<string>>();
        /// <summary>
        /// Collects the parent names that ValidationInputLedgers flags as invalid.
        /// </summary>
        private List<string> invalidInputParentNames = new List<string>();
        /// <summary>
        /// Rows read from the saved input file. The upload loop, the status write-back, the
        /// failed-entry reload and the removal all treat row i of this table as sheet row
        /// actualDataStartRow + i.
        /// </summary>
        private DataTable ResultDataTable = new DataTable();
        /// <summary>
        /// Source-to-destination ledger names loaded by PopulateParentLedgerMap.
        /// HasMatchingZohoLedgerForParentLedger matches a name against both sides.
        /// </summary>
        private Dictionary<string, string> parentLedgerMap = new Dictionary<string, string>();

        #endregion

        #region Public Members
        /// <summary>
        /// Progress bar state. ShowProgressBar sets these three together, and
        /// progressBar_ValueChanged reads them to build the bar's caption.
        /// </summary>
        public string ActionName { get; set; }
        public int TotalRecordsCount { get; set; }
        public bool IsFullMessage { get; set; }
        /// <summary>
        /// Zoho connection settings. OrganizationId picks the per-company template folder, and the
        /// whole object goes to ZohoLedgerBl for account reads and uploads.
        /// </summary>
        public IZohoConfiguration ZohoConfiguration { get; }

        /// <summary>
        /// Only the second constructor sets this, and it is passed with every row to
        /// AddChartOfAccounts. With the first constructor it stays default(DateTime).
        /// </summary>
        public DateTime OpeningBalanceDate { get; }

        #endregion

        #region Public Constructor
        /// <summary>
        /// Ledgers to pre-fill into the sheet. WorkbookLoaded writes them once and then clears the
        /// list, so a later reopen of the workbook does not write them again.
        /// </summary>
        public List<Ledger> ImportLedgers = new List<Ledger>();

        /// <summary>
        /// Builds the designer controls first and then stores the dependencies. It also sets
        /// TransactionType to MASTER on the EntityMetadata object passed in, so any other holder of
        /// that same object sees the change.
        /// </summary>
        public ZohoMasterDataImportForm(global::Utility.Interface.IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, IZohoConfiguration zohoConfiguration)
        {
            InitializeComponent();
            ZohoConfiguration = zohoConfiguration;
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
        /// Chains to the first constructor, then adds the ledgers to pre-fill and the
        /// opening-balance date that is sent with each upload.
        /// </summary>
        public ZohoMasterDataImportForm(global::Utility.Interface.IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, IZohoConfiguration zohoConfiguration, List<Ledger> importLedgers, DateTime openingBalanceDate) : this(fileUtility, uiHelper, entityMetadata, zohoConfiguration)
        {
            ImportLedgers = importLedgers;
            OpeningBalanceDate = openingBalanceDate;
        }

        #endregion

        #region Private Properties
        /// <summary>
        /// Resolves the roaming application-data folder on first use and appends a fixed
        /// application subfolder. The input, output, template and company-template paths are all
        /// built beneath it.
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
        /// Shared default template under AppDataFolder. ClearTemplateFile and the dropdown setters
        /// rewrite this file in place.
        /// </summary>
        private string BaseCsvTemplateFilePath
        {
            get
            {
                return Path.Combine(AppDataFolder, "Data\\Spreadsheet\\Zoho\\ZohoMasterDataImportSheet.xlsx");
            }
        }
        /// <summary>
        /// Chooses which workbook Load and the toggle open. When the toggle is Active, the company
        /// template is used if it exists; the designer starts the toggle in that state, with the
        /// caption Recent Format. Otherwise, and whenever the toggle is Inactive, the shared
        /// default template is used.
        /// </summary>
        private string CsvTemplateFilePath
        {
            get
            {
                if (this.toggleResetButton.ToggleState.Equals(ToggleButtonState.Active))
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
        /// Per-organization folder under Template\Zoho. It logs a warning and returns an empty
        /// string when there is no configuration or no OrganizationId.
        /// </summary>
        private string CompanyTemplateFolderPath
        {
            get
            {
                if (ZohoConfiguration is null)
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

        /// <summary>
        /// Uses the same relative file name as the shared template, placed under the company
        /// folder. When CompanyTemplateFolderPath is empty, Path.Combine returns just the relative
        /// part, so the path resolves against the working directory.
        /// </summary>
        private string CompanyTemplateFilePath
        {
            get
            {
                return Path.Combine(CompanyTemplateFolderPath, "Data\\Spreadsheet\\Zoho\\ZohoMasterDataImportSheet.xlsx");
            }
        }
        #endregion


        #region Private Methods

        /// <summary>
        /// Shows the error message
        /// </summary>
        /// <param name="message"></param>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                // Only callers that pass true show their own text. In every other case the user
                // sees a generic support message, and the detail goes to the log at the call site.
                if (showDetailException)
                {
                    System.Windows.Forms.MessageBox.Show(message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // A failure to display the dialog is logged and then rethrown to the caller.
                throw;
            }
        }

        /// <summary>
        /// Shows the success message
        /// </summary>
        /// <param name="message"></param>
        private void ShowSuccessMessage(string message)
        {
            System.Windows.Forms.MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Handles the exception at the application level
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="t"></param>
        private static void MasterDataImportFormExceptionHandlingMethod(object sender, ThreadExceptionEventArgs t)
        {
            try
            {
                System.Windows.Forms.MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                _logger.Error("Exceotion while handling application level exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Clears the existing data from template file
        /// </summary>
        private void ClearTemplateFile(string templateFilePath = null)
        {
            try
            {
                // A null argument means the template that Load would open;
                // SaveAndClearTemplateFile passes the company path instead.
                templateFilePath = templateFilePath ?? CsvTemplateFilePath;
                if (fileUtility.IsFileExists(templateFilePath))
                {
                    using (ExcelEngine excelEngine = new ExcelEngine())
                    {
                        IApplication application = excelEngine.Excel;
                        application.DefaultVersion = ExcelVersion.Excel2016;
                        application.Workbooks.Add(templateFilePath);

                        //Accessing workbook
                        IWorkbook workbook = application.Workbooks[0];

                        //Accessing First Worksheet
                        IWorksheet worksheet = workbook.Worksheets[0];

                        //Loops through the Worksheet collection
                        for (int i = 1; i < workbook.Worksheets.Count; i++)
                        {
                            //Access current worksheet
                            IWorksheet sheet = workbook.Worksheets[i];

                            //Clear only the cellrecords of the Used Range
                            sheet.Clear();
                        }

                        int columnsCount = worksheet.UsedRange.Columns.Count();
                        // The row bound comes from the on-screen grid, not from the file. The
                        // cleared block spans rows actualDataStartRow through the grid's RowCount,
                        // across every used column of the file. Example: a grid of 1001 rows and
                        // 20 used columns clears rows 3 to 1001, columns 1 to 20.
                        int rowCount = masterDataSpreadSheet.ActiveGrid.RowCount;
                        worksheet.Range[actualDataStartRow, 1, rowCount, columnsCount].Clear();

                        //Saving and closing workbook
                        workbook.SaveAs(templateFilePath);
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
        /// Handle the load method
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MasterDataImportForm_Load(object sender, EventArgs e)
        {
            try
            {
                //Log the unhandle the exception at the application level
                Application.ThreadException += new ThreadExceptionEventHandler(MasterDataImportFormExceptionHandlingMethod);

                //Set the form title
                if (EntityMetadata != null && !string.IsNullOrWhiteSpace(EntityMetadata.CompanyName))
                {
                    // When a company name is known, the title shows it along with the metadata's
                    // server port; otherwise the designer title stays.
                    this.Text = EntityMetadata.CompanyName + " - QuickBooks To Zoho - Create Bulk Ledgers" + " - ODBC Port: " + EntityMetadata.TallyServerPort;
                }

                //Set spreadsheet properties
                masterDataSpreadSheet.AllowFiltering = true;
                // These calls act on whatever sheet the control holds before the template is
                // opened further down.
                masterDataSpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
                masterDataSpreadSheet.ActiveSheet.UsedRange.AutofitRows();
                masterDataSpreadSheet.ActiveGrid.ShowComment = true;
                masterDataSpreadSheet.HistoryManager.Enabled = true;
                // Unticking raises CheckStateChanged, which turns doRunTimeChecks off, so runtime
                // checks start disabled.
                cbRunTimeChecks.Checked = false;
                masterDataSpreadSheet.ActiveSheet.EnableSheetCalculations();
                ClearTemplateFile();
                PopulateRequiredLedgers();
                SetParentNameDropDownValues();
                SetStateNameDropDownValues();
                SetPreProcessors();
                ResetProgressBar();
                PopulateParentLedgerMap();
                // Opening fires WorkbookLoaded, where the per-sheet validation, number format and
                // cell event hooks are set.
                masterDataSpreadSheet.Open(CsvTemplateFilePath);
            }
            catch (Exception ex)
            {
                // Any load failure is logged with full detail, but the user sees only the generic
                // message.
                string errorMessage = "Exception while loading the Master Data Import form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Set the column indexes
        /// </summary>
        private void SetColumnIndexes()
        {
            try
            {
                //Set the column index if record is available else check values through data table
                if (masterDataSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    // ActiveSheet.Rows[1] is index 1 of a zero-based array, which is sheet row 2,
                    // the header row. Its column j is sheet column j + 1, hence the +1 on each
                    // assignment. The column count comes from the second row of the used range.
                    int totalColumns = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int j = 0; j < totalColumns; j++)
                    {
                        // Matching is exact and case-sensitive on the displayed header text.
                        if ("Zoho_Parent".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                        {
                            zohoParentNameColumnIndex = j + 1;
                            continue;
                        }
                        else if ("Name".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                        {
                            nameColumnIndex = j + 1;
                            continue;
                        }
                        else if ("Status".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                        {
                            statusColumnIndex = j + 1;
                            continue;
                        }
                        else if ("StatusComments".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                        {
                            statusCommentsColumnIndex = j + 1;
                            continue;
                        }
                        else if ("State".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                        {
                            stateNameColumnIndex = j + 1;
                            continue;
                        }
                        else if ("Country".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                        {
                            countryNameColumnIndex = j + 1;
                            continue;
                        }
                        else if ("GST_Registration_Type".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                        {
                            gstRegistrationTypeColumnIndex = j + 1;
                            continue;
                        }
                        else if ("PartyGSTIN".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                        {
                            partyGstInColumnIndex = j + 1;
                            continue;
                        }
                        else if ("IsGstApplicable".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                        {
                            isGstApplicableColumnIndex = j + 1;
                            continue;
                        }
                        else if ("InventoryAffected".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                        {
                            inventoryAffectedColumnIndex = j + 1;
                            continue;
                        }
                        else if ("GstRate".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                        {
                            gstRateColumnIndex = j + 1;
                            continue;
                        }
                        else if ("Credit".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                        {
                            creditOpeningBalanceColumnIndex = j + 1;
                            continue;
                        }
                        else if ("Debit".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                        {
                            debitOpeningBalanceColumnIndex = j + 1;
                            continue;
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
        /// Set the Parent Name Possible Entries in Drop Down
        /// </summary>
        private void SetParentNameDropDownValues()
        {
            try
            {
                if (ledgersMap.ContainsKey("AllChartAccounts"))
                {
                    using (ExcelEngine excelEngine = new ExcelEngine())
                    {
                        IApplication application = excelEngine.Excel;
                        application.DefaultVersion = ExcelVersion.Excel2016;
                        application.Workbooks.Add(CsvTemplateFilePath);

                        //Accessing workbook
                        IWorkbook workbook = application.Workbooks[0];

                        //Accessing First Worksheet
                        IWorksheet worksheet = workbook.Worksheets[0];

                        int startedIndex = actualDataStartRow;
                        // The validated range ends at the grid's RowCount at this moment, so the
                        // list validation written to the file covers rows 3 to that count.
                        int rowCount = masterDataSpreadSheet.ActiveGrid.RowCount;

                        if (rowCount > 0)
                        {
                            int columnCount = worksheet.UsedRange.Columns.Count();
                            // The header row is actualDataStartRow - 1 and Range is 1-based, so
                            // the matching index is used as it is. The comparison ignores case.
                            // When no header matches, the field keeps its earlier value.
                            for (int index = 1; index < columnCount; index++)
                            {
                                if ("Zoho_Parent".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, index].Value.ToUpper()))
                                {
                                    zohoParentNameColumnIndex = index;
                                    break;
                                }
                            }
                        }

                        IDataValidation dataValidation = worksheet.Range[startedIndex, zohoParentNameColumnIndex, rowCount, zohoParentNameColumnIndex].DataValidation;
                        List<string> possibleValues = ledgersMap["AllChartAccounts"].Select((l) => { return l.Name; }).ToList();
                        // Sorted with the default string comparer, so the dropdown lists the names
                        // alphabetically.
                        possibleValues.Sort();

                        #region Set Valid Entries
                        // The list sheet is created only once per file and cleared on every run,
                        // so repeated loads rewrite the names rather than append to them.
                        int totalSheets = workbook.Worksheets.Where(w => "ALL_CHART_ACCOUNTS".Equals(w.Name)).Count();
                        if (totalSheets == 0)
                        {
                            workbook.Worksheets.Create("ALL_CHART_ACCOUNTS");
                        }

                        IWorksheet allChartAccountSheet = workbook.Worksheets["ALL_CHART_ACCOUNTS"];
                        allChartAccountSheet.Clear();
                        allChartAccountSheet.Visibility = WorksheetVisibility.Hidden;

                        if (possibleValues.Count > 0)
                        {
                            IRange range = allChartAccountSheet.Range[1, 1, possibleValues.Count, 1];
                            int index = 0;
                            foreach (string val in possibleValues)
                            {
                                // The pre-increment writes the first name to row 1 of the list
                                // sheet, so 22 names fill A1 to A22.
                                range[++index, 1].Value = val;
                            }

                            // A User type with error style Warning and the error box turned off
                            // lets the cell offer the list while still accepting text that is not
                            // in it. The prompt box is switched on.
                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = allChartAccountSheet.UsedRange;
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                        #endregion
                        //Save As Code
                        workbook.SaveAs(CsvTemplateFilePath);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting parent dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Set the State Name Possible Entries in Drop Down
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

                    //Accessing workbook
                    IWorkbook workbook = application.Workbooks[0];

                    //Accessing First Worksheet
                    IWorksheet worksheet = workbook.Worksheets[0];

                    int startedIndex = actualDataStartRow;
                    int rowCount = masterDataSpreadSheet.ActiveGrid.RowCount;

                    if (rowCount > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        for (int index = 1; index < columnCount; index++)
                        {
                            if ("State".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, index].Value.ToUpper()))
                            {
                                stateNameColumnIndex = index;
                                break;
                            }
                        }
                    }

                    IDataValidation dataValidation = worksheet.Range[startedIndex, stateNameColumnIndex, rowCount, stateNameColumnIndex].DataValidation;
                    // A local StringUtility from the Utility namespace; it shadows the
                    // stringUtility field, which is typed by interface.
                    StringUtility stringUtility = new StringUtility();
                    List<string> possibleValues = stringUtility.GetStates();
                    possibleValues.Sort();

                    #region Set Valid Entries
                    int totalSheets = workbook.Worksheets.Where(w => "ALL_STATES".Equals(w.Name)).Count();
                    if (totalSheets == 0)
                    {
                        workbook.Worksheets.Create("ALL_STATES");
                    }

                    IWorksheet stateSheet = workbook.Worksheets["ALL_STATES"];
                    stateSheet.Clear();
                    stateSheet.Visibility = WorksheetVisibility.Hidden;

                    // With an empty state list the sheet stays blank and no validation rule is
                    // changed.
                    if (possibleValues.Count > 0)
                    {
                        IRange range = stateSheet.Range[1, 1, possibleValues.Count, 1];
                        int index = 0;
                        foreach (string val in possibleValues)
                        {
                            range[++index, 1].Value = val;
                        }

                        dataValidation.AllowType = ExcelDataType.User;
                        dataValidation.DataRange = stateSheet.UsedRange;
                        dataValidation.ShowErrorBox = false;
                        dataValidation.IsPromptBoxVisible = true;
                        dataValidation.ShowPromptBox = true;
                        dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                    }
                    #endregion

                    //Save As Code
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
        /// Populate Required Ledgers
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                var ledgerBusinessLyer = new ZohoBusinessLayer.ZohoLedgerBl();
                if (!ledgersMap.ContainsKey("AllChartAccounts"))
                {
                    ledgersMap["AllChartAccounts"] = GetZohoParents();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating all required ledgers. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Get Zoho Parents
        /// </summary>
        /// <returns></returns>
        private List<Ledger> GetZohoParents()
        {
            try
            {
                List<Ledger> zohoParentList = new List<Ledger>()
                {
                    new Ledger() { Name = "other_assets" },
                    new Ledger() { Name = "other_expense" },
                    new Ledger() { Name = "expense" },
                    new Ledger() { Name = "equity" },
                    new Ledger() { Name = "cost_of_goods_sold" },
                    new Ledger() { Name = "other_current_asset" },
                    new Ledger() { Name = "other_current_liability" },
                    new Ledger() { Name = "other_liability" },
                    new Ledger() { Name = "income" },
                    new Ledger() { Name = "stock" },
                    new Ledger() { Name = "cash" },
                    new Ledger() { Name = "accounts_receivable" },
                    new Ledger() { Name = "fixed_asset" },
                    new Ledger() { Name = "accounts_payable" },
                    new Ledger() { Name = "long_term_liability" },
                    new Ledger() { Name = "bank" },
                    new Ledger() { Name = "other_income" },
                    new Ledger() { Name = "overseas_tax_Payable" },
                    new Ledger() { Name = "credit_card" },
                    new Ledger() { Name = "payment_clearing" },
                    new Ledger() { Name = "customer" },
                    new Ledger() { Name = "vendor" }
                };

                return zohoParentList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting zoho parents. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Set the data type on inputSheet
        /// </summary>
        private void SetDataTypeOnSheet()
        {
            try
            {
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
        /// Setting the data type on ledger columns
        /// </summary>
        private void SetLedgersColumnDataType()
        {
            try
            {
                // Captured before the scan; rows actualDataStartRow through this count, inclusive,
                // are validated.
                int rowIndex = masterDataSpreadSheet.ActiveGrid.RowCount;
                if (masterDataSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int totalColumns = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int j = 0; j < totalColumns; j++)
                {
                    if ("GstRate".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        gstRateColumnIndex = j + 1;
                        continue;
                    }
                    else if ("Credit".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        creditOpeningBalanceColumnIndex = j + 1;
                        continue;
                    }
                    else if ("Debit".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        debitOpeningBalanceColumnIndex = j + 1;
                        continue;
                    }
                }

                // The columns are checked in order, so only the first missing one is reported.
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
                
                // Example: a grid of 1001 rows gives validation to rows 3 to 1001 in each of the
                // three columns, which is 999 cells per column.
                for (int index = actualDataStartRow; index < (rowIndex + 1); index++)
                {
                    //Set the GST Rate
                    IDataValidation gstRateDataValidation = masterDataSpreadSheet.ActiveSheet.Range[index, gstRateColumnIndex].DataValidation;
                    gstRateDataValidation.AllowType = ExcelDataType.Decimal;
                    gstRateDataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                    gstRateDataValidation.ErrorBoxTitle = "Error";
                    gstRateDataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                    gstRateDataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    // The lower bound is decimal.Zero as text, so zero itself is allowed.
                    gstRateDataValidation.FirstFormula = decimal.Zero.ToString();
                    gstRateDataValidation.ShowPromptBox = true;

                    //Set the Opening Credit Balance
                    IDataValidation creditOpeningBalanceDataValidation = masterDataSpreadSheet.ActiveSheet.Range[index, creditOpeningBalanceColumnIndex].DataValidation;
                    creditOpeningBalanceDataValidation.AllowType = ExcelDataType.Decimal;
                    creditOpeningBalanceDataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                    creditOpeningBalanceDataValidation.ErrorBoxTitle = "Error";
                    creditOpeningBalanceDataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                    creditOpeningBalanceDataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    creditOpeningBalanceDataValidation.FirstFormula = decimal.Zero.ToString();
                    creditOpeningBalanceDataValidation.ShowPromptBox = true;

                    //Set the Opening Debit Balance
                    IDataValidation debitOpeningBalanceDataValidation = masterDataSpreadSheet.ActiveSheet.Range[index, debitOpeningBalanceColumnIndex].DataValidation;
                    debitOpeningBalanceDataValidation.AllowType = ExcelDataType.Decimal;
                    debitOpeningBalanceDataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                    debitOpeningBalanceDataValidation.ErrorBoxTitle = "Error";
                    debitOpeningBalanceDataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                    debitOpeningBalanceDataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    debitOpeningBalanceDataValidation.FirstFormula = decimal.Zero.ToString();
                    debitOpeningBalanceDataValidation.ShowPromptBox = true;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting ledger columns data type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Handle the workbook loaded event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void masterDataSpreadSheet_WorkbookLoaded(object sender, WorkbookLoadedEventArgs args)
        {
            try
            {
                if (masterDataSpreadSheet.Workbook != null)
                {
                    if (masterDataSpreadSheet.Workbook.Worksheets != null && masterDataSpreadSheet.Workbook.Worksheets.Count > 0)
                    {
                        masterDataSpreadSheet.ActiveSheet = masterDataSpreadSheet.Workbook.Worksheets[0];
                    }
                }

                // The per-sheet setup (validation, cell events, number format) runs when the load
                // produced at least one grid.
                if (args.GridCollection != null && args.GridCollection.Count > 0)
                {
                    // Status colors are reset before validation is applied. The imported-ledger
                    // fill runs last, so it writes into a sheet that already carries decimal
                    // validation and number format.
                    ResetStatusColumnBackColor();
                    SetDataTypeOnSheet();
                    SetCellEvents();
                    SetNumberFormat();
                    if(this.ImportLedgers != null && this.ImportLedgers.Any())
                    {
                        _logger.Info("Start importing the ledgers.");
                        PopulateLedgerInformationFromImportedData();
                        // Cleared after the first fill, so later reopens show the file's own
                        // contents.
                        this.ImportLedgers.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Excetpion while handling workbook loaded event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Populate the ledger information from imported data
        /// </summary>
        private void PopulateLedgerInformationFromImportedData()
        {
            try
            {
                if (masterDataSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                // These six indexes are reset so the check below reflects this sheet alone.
                nameColumnIndex = -1;
                zohoParentNameColumnIndex = -1;
                creditOpeningBalanceColumnIndex = -1;
                debitOpeningBalanceColumnIndex = -1;
                gstRegistrationTypeColumnIndex = -1;
                partyGstInColumnIndex = -1;

                int totalColumns = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int j = 0; j < totalColumns; j++)
                {
                    if ("Name".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        nameColumnIndex = j + 1;
                        continue;
                    }
                    else if ("Zoho_Parent".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        zohoParentNameColumnIndex = j + 1;
                        continue;
                    }
                    else if ("Credit".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        creditOpeningBalanceColumnIndex = j + 1;
                        continue;
                    }
                    else if ("Debit".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        debitOpeningBalanceColumnIndex = j + 1;
                        continue;
                    }
                    else if ("GST_Registration_Type".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        gstRegistrationTypeColumnIndex = j + 1;
                        continue;
                    }
                    else if ("PartyGSTIN".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        partyGstInColumnIndex = j + 1;
                        continue;
                    }
                }

                if (nameColumnIndex != -1 && zohoParentNameColumnIndex != -1 && creditOpeningBalanceColumnIndex != -1 && debitOpeningBalanceColumnIndex != -1 && gstRegistrationTypeColumnIndex != -1 && partyGstInColumnIndex != -1)
                {
                    int inputRowIndex = actualDataStartRow;
                    foreach (Ledger ledger in ImportLedgers)
                    {
                        // Null ledger fields become empty cells. Each write is followed by
                        // InvalidateCell so the grid repaints the new value.
                        masterDataSpreadSheet.ActiveSheet.Range[inputRowIndex, nameColumnIndex].Value = ledger.Name ?? String.Empty;
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(inputRowIndex, nameColumnIndex);

                        masterDataSpreadSheet.ActiveSheet.Range[inputRowIndex, gstRegistrationTypeColumnIndex].Value = ledger.GSTRegisterationType ?? String.Empty;
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(inputRowIndex, gstRegistrationTypeColumnIndex);

                        masterDataSpreadSheet.ActiveSheet.Range[inputRowIndex, partyGstInColumnIndex].Value = ledger.PartyGSTIN ?? String.Empty;
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(inputRowIndex, partyGstInColumnIndex);

                        // Example: -250.50 puts 250.50 in Credit and leaves Debit untouched; 1200
                        // puts 1200 in Debit; 0 blanks both cells.
                        if (ledger.ClosingBalance == decimal.Zero)
                        {
                            masterDataSpreadSheet.ActiveSheet.Range[inputRowIndex, creditOpeningBalanceColumnIndex].Value = String.Empty;
                            masterDataSpreadSheet.ActiveGrid.InvalidateCell(inputRowIndex, creditOpeningBalanceColumnIndex);

                            masterDataSpreadSheet.ActiveSheet.Range[inputRowIndex, debitOpeningBalanceColumnIndex].Value = String.Empty;
                            masterDataSpreadSheet.ActiveGrid.InvalidateCell(inputRowIndex, debitOpeningBalanceColumnIndex);
                        }
                        else if (ledger.ClosingBalance < decimal.Zero)
                        {
                            masterDataSpreadSheet.ActiveSheet.Range[inputRowIndex, creditOpeningBalanceColumnIndex].Value = (decimal.MinusOne * ledger.ClosingBalance).ToString() ?? String.Empty;
                            masterDataSpreadSheet.ActiveGrid.InvalidateCell(inputRowIndex, creditOpeningBalanceColumnIndex);
                        }
                        else
                        {
                            masterDataSpreadSheet.ActiveSheet.Range[inputRowIndex, debitOpeningBalanceColumnIndex].Value = ledger.ClosingBalance.ToString() ?? String.Empty;
                            masterDataSpreadSheet.ActiveGrid.InvalidateCell(inputRowIndex, debitOpeningBalanceColumnIndex);
                        }

                        inputRowIndex++;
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
        /// Set the number format
        /// </summary>
        private void SetNumberFormat()
        {
            try
            {
                var rowCount = masterDataSpreadSheet.ActiveGrid.RowCount;
                // The column count here comes from the whole used range, whereas the other scans
                // count the columns of its second row.
                int totalColumns = masterDataSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int j = 0; j < totalColumns; j++)
                {
                    if ("GstRate".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        gstRateColumnIndex = j + 1;
                        break;
                    }
                }

                if (gstRateColumnIndex != -1)
                {
                    for (int index = actualDataStartRow; index < rowCount; index++)
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[index, gstRateColumnIndex].NumberFormat = "0.00";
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
        /// Checks whether the string has at most two decimal places
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private bool HasValidDecimal(string s)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(s) || s.IndexOf(".") == -1) return true;

                return (s.Length - s.IndexOf(".") - 1 <= 2);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while checking is Decimal has valid decimal points. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Rounding off the cell value
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="columnIndex"></param>
        /// <param name="decimalPoints"></param>
        private decimal RoundingCellValue(int rowIndex, int columnIndex, int decimalPoints = 2)
        {
            try
            {
                decimal roundedOffValue = default(decimal);

                if (gstRateColumnIndex != -1 && creditOpeningBalanceColumnIndex != -1 && debitOpeningBalanceColumnIndex != -1)
                {
                    if (columnIndex == gstRateColumnIndex || columnIndex == creditOpeningBalanceColumnIndex || columnIndex == debitOpeningBalanceColumnIndex)
                    {
                        //Triming the value of a cell
                        var cellValueFromValue = masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value;
                        if (decimal.TryParse(cellValueFromValue, out roundedOffValue))
                        {
                            if (!HasValidDecimal(cellValueFromValue))
                            {
                                // AwayFromZero rounds halves outward: 12.345 becomes 12.35 and
                                // -12.345 becomes -12.35. The default banker's rounding would give
                                // 12.34.
                                roundedOffValue = Math.Round(roundedOffValue, decimalPoints, MidpointRounding.AwayFromZero);
                                masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = roundedOffValue.ToString();
                                masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                            }
                        }

                        //Triming the display value of cell
                        var cellDisplayText = masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                        // TryParse overwrites roundedOffValue, so the returned figure comes from
                        // this second parse. It is 0 when the display text is not a number.
                        if (decimal.TryParse(cellDisplayText, out roundedOffValue))
                        {
                            if (!HasValidDecimal(cellDisplayText))
                            {
                                roundedOffValue = Math.Round(roundedOffValue, decimalPoints, MidpointRounding.AwayFromZero);
                                masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = roundedOffValue.ToString();
                                masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                            }
                        }
                    }
                }

                return roundedOffValue;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while rounding cell vlaue. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Gest Decimal Of Cell
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="columnIndex"></param>
        /// <returns></returns>
        private decimal GetDecimalCellValue(int rowIndex, int columnIndex)
        {
            try
            {
                decimal decimalValue = default(decimal);

                if (decimal.TryParse(masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value, out decimalValue))
                {
                    return decimalValue;
                }

                decimal.TryParse(masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText, out decimalValue);

                return decimalValue;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting decimal cell vlaue. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Sets the events associated with the Cell
        /// </summary>
        private void SetCellEvents()
        {
            try
            {
                masterDataSpreadSheet.ActiveGrid.CurrentCellBeginEdit += new CurrentCellBeginEditEventHandler(ActiveGrid_CurrentCellBeginEdit);
                masterDataSpreadSheet.ActiveGrid.CurrentCellEndEdit += new CurrentCellEndEditEventHandler(ActiveGrid_CurrentCellEndEdit);
                masterDataSpreadSheet.ActiveSheet.CellValueChanged += new RangeImpl.CellValueChangedEventHandler(ActiveSheet_CellValueChanged);
                masterDataSpreadSheet.CopyPaste.Pasted += new SpreadsheetPastedEventHandler(CopyPaste_Pasted);
                masterDataSpreadSheet.ActiveGrid.PreviewKeyDown += new PreviewKeyDownEventHandler(ActiveGrid_PreviewKeyDown);
                masterDataSpreadSheet.ActiveGrid.VScrollBar.ValueChanged += new EventHandler(VScrollBar_ValueChanged);
                masterDataSpreadSheet.ActiveGrid.Model.ColumnsInserted += new GridRangeInsertedEventHandler(Model_ColumnsInserted);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting read only columns in sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Handle the cell begin edit event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ActiveGrid_CurrentCellBeginEdit(object sender, CurrentCellBeginEditEventArgs e)
        {
            try
            {
                if ("Status".Equals(masterDataSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value) || "StatusComments".Equals(masterDataSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value))
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while cell begin edit. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Handles the columns inserted event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Model_ColumnsInserted(object sender, GridRangeInsertedEventArgs e)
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
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling inserted columns event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Handle the Vscrool bar value changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                int numRows = Convert.ToInt32("500");
                int rowsRemaining = Convert.ToInt32("20");
                int scrollLinerIndex;
                double numLines;
                masterDataSpreadSheet.ActiveGrid.ScrollRows.GetScrollLineIndex(out scrollLinerIndex, out numLines);
                if (masterDataSpreadSheet.ActiveGrid.ScrollRows.GetNextScrollLineIndex(scrollLinerIndex) >= (masterDataSpreadSheet.ActiveGrid.RowCount - rowsRemaining))
                {
                    // The sheet and the grid model are extended together, so the display and the
                    // underlying workbook keep the same row count.
                    masterDataSpreadSheet.ActiveSheet.InsertRow(masterDataSpreadSheet.ActiveGrid.RowCount, numRows);
                    masterDataSpreadSheet.ActiveGrid.Model.InsertRows(masterDataSpreadSheet.ActiveGrid.RowCount, numRows);
                    SetDataTypeOnSheet();
                    SetNumberFormat();
                    masterDataSpreadSheet.Invalidate();
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling vsscroll bar value changed event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Handle the Preview key down event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ActiveGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                if (e.KeyData == (Keys.LButton | Keys.RButton | Keys.Back | Keys.ShiftKey | Keys.Space | Keys.F17 | Keys.Shift | Keys.Control) || e.KeyData == (Keys.Add | Keys.Shift | Keys.Control))
                {
                    //Handle insert row event
                    masterDataSpreadSheet.ActiveSheet.InsertRow(masterDataSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    masterDataSpreadSheet.ActiveGrid.Model.InsertRows(masterDataSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }
                if (e.KeyData == (Keys.LButton | Keys.MButton | Keys.Back | Keys.ShiftKey | Keys.Space | Keys.F17 | Keys.Shift | Keys.Control) || e.KeyData == (Keys.Subtract | Keys.Shift | Keys.Control))
                {
                    //Handle delete row event
                    masterDataSpreadSheet.ActiveSheet.DeleteRow(masterDataSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    masterDataSpreadSheet.ActiveGrid.Model.RemoveRows(masterDataSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }
                if (e.KeyData == (Keys.D | Keys.Alt))
                {
                    var rowIndex = masterDataSpreadSheet.ActiveGrid.CurrentCell.RowIndex;
                    var columnIndex = masterDataSpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;
                    // Row 1 has nothing above it, so copying starts at row 2. On row 3 this copies
                    // the header text from row 2.
                    if (rowIndex > 1)
                    {
                        var prevCellValue = masterDataSpreadSheet.ActiveSheet.Range[rowIndex - 1, columnIndex].Value;
                        masterDataSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = prevCellValue;
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling preview key down event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Handle the cell changed value
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ActiveSheet_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                //Return if runtime checks not turned on
                if (!doRunTimeChecks)
                {
                    return;
                }

                //Return if copy paste event is already triggered
                if (copyPasteEventTriggered || cellValueChangedEventTriggered)
                {
                    return;
                }

                if (e.Range.Row < actualDataStartRow)
                {
                    return;
                }

                //Return if there is not any value changed
                if (object.Equals(e.OldValue, e.NewValue))
                {
                    return;
                }

                // This is set before any check writes to the sheet, so the Country fill and the
                // rounding writes do not re-enter this handler. It is cleared again after the
                // checks, or in the catch.
                cellValueChangedEventTriggered = true;
                if (statusColumnIndex.Equals(e.Range.Column) || statusCommentsColumnIndex.Equals(e.Range.Column))
                {
                    // The progress caption tells edits in the status columns apart from other
                    // edits; both use a one-step bar in full-message mode.
                    ShowProgressBar(string.Format("{0} for row # {1}", "Refreshing Status Column", e.Range.Row), 1, true);
                }
                else
                {
                    ShowProgressBar(string.Format("{0} for row # {1}.", "Data Validation is in progress", e.Range.Row), 1, true);
                }

                IncrementProgressBarValue(1);
                string cellValue = e.NewValue != null ? e.NewValue.ToString() : string.Empty;
                SetColumnIndexes();
                HighlightMissingParentName(e.Range.Row, e.Range.Column, cellValue);
                HighlightAlreadyExistEntityName(e.Range.Row, e.Range.Column, cellValue);
                PopulateCountryNameForState(e.Range.Row, e.Range.Column, cellValue);
                RoundingCellValue(e.Range.Row, e.Range.Column); //It is applicable on GSTRate Column, Credit opening balance column and debit opening balance column
                SetTotalRecords();
                ResetProgressBar();
                cellValueChangedEventTriggered = false;
            }
            catch (Exception ex)
            {
                // The guard is cleared here too; otherwise one failure would leave every later
                // change ignored.
                cellValueChangedEventTriggered = false;
                ResetProgressBar();
                string errorMessage = "Exception while handling cell value changed event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Set the total records
        /// </summary>
        private void SetTotalRecords()
        {
            try
            {
                int rowCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int columnCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                int finalCount = actualDataStartRow - 1;
                for (int index = actualDataStartRow; index < rowCount + 1; index++)
                {
                    if (!masterDataSpreadSheet.ActiveSheet.Range[index, 1, index, columnCount].IsBlank)
                    {
                        finalCount = index;
                    }
                }

                lblTotalRecord.Text = "Total Records: " + (finalCount - actualDataStartRow + 1).ToString();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting total records. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Highlight the missing parent name
        /// </summary>
        /// <param name="currentRowIndex"></param>
        /// <param name="currentColumnIndex"></param>
        /// <param name="parentName"></param>
        private void HighlightMissingParentName(int currentRowIndex, int currentColumnIndex, string parentName)
        {
            try
            {
                if ("Parent".Equals(masterDataSpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) && ledgersMap.ContainsKey("AllGroupNames"))
                {
                    var ledgers = ledgersMap["AllGroupNames"];
                    bool isNameAvailable = false;

                    foreach (Ledger ledger in ledgers)
                    {
                        if (string.IsNullOrWhiteSpace(parentName) || (parentName != null && !string.IsNullOrWhiteSpace(ledger.Name) && parentName.ToUpper().Equals(ledger.Name.ToUpper())))
                        {
                            isNameAvailable = true;
                            break;
                        }
                    }

                    if (!isNameAvailable)
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else
                    {
                        if (masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                        {
                            masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                            masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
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
        /// Highlight the already exist entity name
        /// </summary>
        /// <param name="currentRowIndex"></param>
        /// <param name="currentColumnIndex"></param>
        /// <param name="name"></param>
        private void HighlightAlreadyExistEntityName(int currentRowIndex, int currentColumnIndex, string name)
        {
            try
            {
                if ("Name".Equals(masterDataSpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) && ledgersMap.ContainsKey("ALL"))
                {
                    var ledgers = ledgersMap["ALL"];
                    bool isNameAvailable = false;

                    foreach (Ledger ledger in ledgers)
                    {
                        if (string.IsNullOrWhiteSpace(name) || (name != null && !string.IsNullOrWhiteSpace(ledger.Name) && name.ToUpper().Equals(ledger.Name.ToUpper())))
                        {
                            isNameAvailable = true;
                            break;
                        }
                    }

                    if (isNameAvailable)
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Ledger already exists in tally.";
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else
                    {
                        if (masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                        {
                            masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                            masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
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
        /// Populate Country Name For State
        /// </summary>
        /// <param name="currentRowIndex"></param>
        /// <param name="currentColumnIndex"></param>
        /// <param name="stateName"></param>
        private void PopulateCountryNameForState(int currentRowIndex, int currentColumnIndex, string stateName)
        {
            try
            {
                if ("State".Equals(masterDataSpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) && countryNameColumnIndex != -1)
                {
                    if (!string.IsNullOrWhiteSpace(stateName))
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, countryNameColumnIndex].Value = "India";
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, countryNameColumnIndex);
                    }
                    else
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[currentRowIndex, countryNameColumnIndex].Value = String.Empty;
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, countryNameColumnIndex);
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
        /// Handle the paste event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CopyPaste_Pasted(object sender, SpreadsheetPastedEventArgs e)
        {
            try
            {
                copyPasteEventTriggered = true;
                // A paste that starts above the data rows, on the header, is left unchecked
                // entirely, even if it reaches into data rows.
                if (e.TargetRange.Top < actualDataStartRow)
                {
                    return;
                }
                //Return if runtime checks not turned on
                if (!doRunTimeChecks)
                {
                    return;
                }
                if (e.TargetRange.IsCells)
                {
                    int startedRow = e.TargetRange.Top;
                    int endedRow = e.TargetRange.Bottom;
                    int startedColumn = e.TargetRange.Left;
                    int endedColumn = e.TargetRange.Right;
                    // The bar counts rows, not cells: a paste of 4 rows by 3 columns gives a
                    // maximum of 4 and 12 cell checks.
                    ShowProgressBar("Data Validation is in progress", endedRow - startedRow + 1);
                    SetColumnIndexes();
                    for (; startedRow <= endedRow; startedRow++)
                    {
                        IncrementProgressBarValue(1);
                        for (int index = startedColumn; index <= endedColumn; index++)
                        {
                            // This handler checks the DisplayText, whereas the end-edit handler
                            // passes the raw Value.
                            string cellValue = masterDataSpreadSheet.ActiveSheet.Range[startedRow, index].DisplayText;
                            HighlightMissingParentName(startedRow, index, cellValue);
                            HighlightAlreadyExistEntityName(startedRow, index, cellValue);
                            PopulateCountryNameForState(startedRow, index, cellValue);
                            RoundingCellValue(startedRow, index);
                        }
                    }
                    SetTotalRecords();
                    ResetProgressBar();
                }
                return;
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling paste event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
            finally
            {
                copyPasteEventTriggered = false;
            }
        }

        /// <summary>
        /// Handle the end edit event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ActiveGrid_CurrentCellEndEdit(object sender, CurrentCellEndEditEventArgs e)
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
                    ShowProgressBar(string.Format("{0} for row # {1}", "Refreshing Status Column", e.RowcolumnIndex.RowIndex), 1, true);
                }
                else
                {
                    ShowProgressBar(string.Format("{0} for row # {1}.", "Data Validation is in progress", e.RowcolumnIndex.RowIndex), 1, true);
                }

                IncrementProgressBarValue(1);
                string cellValue = masterDataSpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].Value;
                SetColumnIndexes();
                HighlightMissingParentName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, cellValue);
                HighlightAlreadyExistEntityName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, cellValue);
                PopulateCountryNameForState(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, cellValue);
                RoundingCellValue(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex);
                SetTotalRecords();
                ResetProgressBar();
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling cell end edit event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Reset the status column back color
        /// </summary>
        private void ResetStatusColumnBackColor()
        {
            try
            {
                if (masterDataSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int totalColumns = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int rowCount = masterDataSpreadSheet.ActiveGrid.RowCount;
                for (int j = 0; j < totalColumns; j++)
                {
                    if ("Status".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        statusColumnIndex = j + 1;
                    }
                    if ("StatusComments".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        statusCommentsColumnIndex = j + 1;
                    }
                }
                if (statusColumnIndex != -1 && statusCommentsColumnIndex != -1)
                {
                    for (int index = actualDataStartRow; index < rowCount - 1; index++)
                    {
                        if (!"Failed".Equals(masterDataSpreadSheet.ActiveSheet.Range[index, statusColumnIndex].DisplayText))
                        {
                            masterDataSpreadSheet.ActiveSheet.Range[index, statusColumnIndex].CellStyle.Color = masterDataSpreadSheet.ActiveSheet.Range[index, statusCommentsColumnIndex].CellStyle.Color;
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
        /// Handle the verify button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnVerify_Click(object sender, EventArgs e)
        {
            try
            {
                PopulateResultDataTableAndValidateData(true);
            }
            catch (BlankColumnNameException ex)
            {
                _logger.Error("Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                ShowErrorMessage("Purchase sheet has blank header. Header Index: " + ex.ColumnIndex, true);
            }
            catch (DuplicateColumnException ex)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                ShowErrorMessage("Purchase sheet has duplicate header: " + ex.ColumnName, true);
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while verifying the input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Save and clear the template files
        /// </summary>
        private void SaveAndClearTemplateFile()
        {
            try
            {
                // The current sheet is saved as the company template first, then the data rows of
                // the company template just saved are cleared, so the next "Recent Format" open
                // keeps columns and lists but no data. Failures are only logged and do not stop an
                // upload.
                SaveTemplateFile();
                ClearTemplateFile(CompanyTemplateFilePath);
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while saving and clearing template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Populate the uploaded status details
        /// </summary>
        /// <param name="successCount"></param>
        /// <param name="failedCount"></param>
        private void PopulateUploadStatusDetails(out int successCount, out int failedCount)
        {
            try
            {
                int dataStartRow = actualDataStartRow;
                successCount = 0;
                failedCount = 0;
                foreach (DataRow dataRow in ResultDataTable.Rows)
                {
                    string status = dataRow["Status"].ToString();
                    masterDataSpreadSheet.ActiveSheet.Range[dataStartRow, statusColumnIndex].Value = status;
                    masterDataSpreadSheet.ActiveSheet.Range[dataStartRow, statusCommentsColumnIndex].Value = dataRow["StatusComments"].ToString();
                    // Besides the fill color, each status cell gets white text, centered alignment
                    // and a solid fill pattern so the color shows.
                    masterDataSpreadSheet.ActiveSheet.Range[dataStartRow, statusColumnIndex].CellStyle.Color = "Failed".Equals(status) ? System.Drawing.Color.Red : System.Drawing.Color.Green;
                    masterDataSpreadSheet.ActiveSheet.Range[dataStartRow, statusColumnIndex].CellStyle.Font.Color = ExcelKnownColors.White;
                    masterDataSpreadSheet.ActiveSheet.Range[dataStartRow, statusColumnIndex].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    masterDataSpreadSheet.ActiveSheet.Range[dataStartRow, statusColumnIndex].CellStyle.FillPattern = ExcelPattern.Solid;
                    masterDataSpreadSheet.ActiveGrid.InvalidateCell(dataStartRow, statusColumnIndex);
                    masterDataSpreadSheet.ActiveGrid.InvalidateCell(dataStartRow, statusCommentsColumnIndex);
                    dataStartRow++;
                    if ("Failed".Equals(status))
                    {
                        failedCount++;
                        continue;
                    }
                    successCount++;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating the upload status details. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Uploads the ledger data into Zoho
        /// </summary>
        /// <param name="row"></param>
        private void Upload(DataRow row)
        {
            try
            {
                IZohoLedgerBl _ZohoBLL = new ZohoLedgerBl(); 
                _ZohoBLL.AddChartOfAccounts(this.ZohoConfiguration, row, OpeningBalanceDate);
            }
            catch (Exception ex)
            {
                string statusComments = "Exception while uploading the data into tally. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                row["StatusComments"] = statusComments;
                row["Status"] = "Failed";
                _logger.Error(statusComments);
            }

        }

        /// <summary>
        /// Gets the master reqeust
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private String GetMasterRequest(DataRow row)
        {
            try
            {
                string ledgerData = string.Empty;
                string parentName = row["Parent"].ToString();

                if ("Sundry Creditors".Equals(parentName) || "Sundry Debtors".Equals(parentName))
                {
                    ledgerData = CreateSupplierCustomerLedgerRequest(row);
                }
                else
                {
                    ledgerData = CreatePurchaseSalesLedgerRequest(row);
                }

                return ledgerData;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting master request. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Creates the supplier customer ledger request
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private string CreateSupplierCustomerLedgerRequest(DataRow row)
        {
            try
            {
                Stream ledgerStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("JaldeTix.XmlRequestTemplate.SupplierCustomerLedgerCreation.xml");
                StreamReader ledgerXmlStreamReader = new StreamReader(ledgerStream);
                string ledgerXmlStr = string.Empty;
                using (ledgerXmlStreamReader)
                {
                    ledgerXmlStr = ledgerXmlStreamReader.ReadToEnd();
                }

                ledgerXmlStr = ledgerXmlStr.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(Company.CompanyName));
                ledgerXmlStr = ledgerXmlStr.Replace("@PartyName", stringUtility.HandleSpecialCharacterForRequest(row["Name"].ToString()));
                ledgerXmlStr = ledgerXmlStr.Replace("@CompanyState", stringUtility.HandleSpecialCharacterForRequest(Company.StateName));
                ledgerXmlStr = ledgerXmlStr.Replace("@PartyParentGroup", stringUtility.HandleSpecialCharacterForRequest(row["Parent"].ToString()));
                ledgerXmlStr = ledgerXmlStr.Replace("@PartyState", stringUtility.HandleSpecialCharacterForRequest(row["State"].ToString()));
                ledgerXmlStr = ledgerXmlStr.Replace("@Address1", stringUtility.HandleSpecialCharacterForRequest(row["Address1"].ToString()));
                ledgerXmlStr = ledgerXmlStr.Replace("@Address2", stringUtility.HandleSpecialCharacterForRequest(row["Address2"].ToString()));
                ledgerXmlStr = ledgerXmlStr.Replace("@Address3", stringUtility.HandleSpecialCharacterForRequest(row["Address3"].ToString()));
                ledgerXmlStr = ledgerXmlStr.Replace("@Address4", stringUtility.HandleSpecialCharacterForRequest(row["Address4"].ToString()));
                ledgerXmlStr = ledgerXmlStr.Replace("@Pincode", stringUtility.HandleSpecialCharacterForRequest(row["PinCode"].ToString()));
                ledgerXmlStr = ledgerXmlStr.Replace("@GSTRegisterationType", stringUtility.HandleSpecialCharacterForRequest(row["GST_Registration_Type"].ToString()));
                ledgerXmlStr = ledgerXmlStr.Replace("@PARTYGSTIN", stringUtility.HandleSpecialCharacterForRequest(row["PartyGSTIN"].ToString()));
                // Builds one signed opening balance. Credit is taken as positive. Debit is used
                // only when Credit is blank, unparsable or zero, and is then negated. Example:
                // Credit empty and Debit 500 give -500; Credit 300 gives 300 whatever Debit holds.
                decimal openingBalance = default(decimal);
                if (!string.IsNullOrWhiteSpace(row["Credit"].ToString()))
                {
                    decimal.TryParse(row["Credit"].ToString(), out openingBalance);
                }

                if(openingBalance == default(decimal) && !string.IsNullOrWhiteSpace(row["Debit"].ToString()))
                {
                    decimal.TryParse(row["Debit"].ToString(), out openingBalance);
                    openingBalance = decimal.MinusOne * openingBalance;
                }
                ledgerXmlStr = ledgerXmlStr.Replace("@OpeningBalance", stringUtility.HandleSpecialCharacterForRequest(openingBalance.ToString()));

                return ledgerXmlStr;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting creating ledger request. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Create the purchase sales ledger request
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private string CreatePurchaseSalesLedgerRequest(DataRow row)
        {
            try
            {
                Stream ledgerStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("JaldeTix.XmlRequestTemplate.PurchaseSalesLedgerCreation.xml");
                StreamReader ledgerXmlStreamReader = new StreamReader(ledgerStream);
                string ledgerXmlStr = string.Empty;
                using (ledgerXmlStreamReader)
                {
                    ledgerXmlStr = ledgerXmlStreamReader.ReadToEnd();
                }

                ledgerXmlStr = ledgerXmlStr.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(Company.CompanyName));
                ledgerXmlStr = ledgerXmlStr.Replace("@CompanyState", stringUtility.HandleSpecialCharacterForRequest(Company.StateName));
                ledgerXmlStr = ledgerXmlStr.Replace("@PurchaseLedgerName", stringUtility.HandleSpecialCharacterForRequest(row["Name"].ToString()));
                ledgerXmlStr = ledgerXmlStr.Replace("@Parent", stringUtility.HandleSpecialCharacterForRequest(row["Parent"].ToString()));
                ledgerXmlStr = ledgerXmlStr.Replace("@GSTApplicable", row["IsGstApplicable"].ToString());
                ledgerXmlStr = ledgerXmlStr.Replace("@InventoryAffected", stringUtility.HandleSpecialCharacterForRequest(row["InventoryAffected"].ToString()));
                ledgerXmlStr = ledgerXmlStr.Replace("@HSNName", stringUtility.HandleSpecialCharacterForRequest(row["HSNCode"].ToString()));
                var gstRateString = row["GstRate"].ToString();
                decimal gstRate = default(decimal);
                // An unparsable rate becomes 0. The rate is split evenly into the two halves: 18
                // gives 9 and 9, and 5 gives 2.5 and 2.5.
                decimal.TryParse(gstRateString, out gstRate);
                ledgerXmlStr = ledgerXmlStr.Replace("@SGSTRate", stringUtility.HandleSpecialCharacterForRequest((gstRate / new decimal(2)).ToString()));
                ledgerXmlStr = ledgerXmlStr.Replace("@CGSTRate", stringUtility.HandleSpecialCharacterForRequest((gstRate / new decimal(2)).ToString()));
                ledgerXmlStr = ledgerXmlStr.Replace("@GSTRate", stringUtility.HandleSpecialCharacterForRequest(gstRate.ToString()));
                // The opening balance follows the same signed rule as in the party request.
                decimal openingBalance = default(decimal);
                if (!string.IsNullOrWhiteSpace(row["Credit"].ToString()))
                {
                    decimal.TryParse(row["Credit"].ToString(), out openingBalance);
                }

                if (openingBalance == default(decimal) && !string.IsNullOrWhiteSpace(row["Debit"].ToString()))
                {
                    decimal.TryParse(row["Debit"].ToString(), out openingBalance);
                    openingBalance = decimal.MinusOne * openingBalance;
                }
                ledgerXmlStr = ledgerXmlStr.Replace("@OpeningBalance", stringUtility.HandleSpecialCharacterForRequest(openingBalance.ToString()));

                return ledgerXmlStr;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting creating ledger request. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Handle the upload button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUpload_Click(object sender, EventArgs e)
        {
            try
            {
                if (!PopulateResultDataTableAndValidateData(false))
                {
                    return;
                }

                if (ResultDataTable.Rows.Count == 0)
                {
                    ShowErrorMessage("No data found to upload. Kindly enter valid data.", true);
                    return;
                }

                // The bar's maximum is the full row count, but it only advances for rows that are
                // actually processed.
                ShowProgressBar("Upload", ResultDataTable.Rows.Count);
                // Done before the loop, so the template is already stored if an upload later fails
                // partway.
                SaveAndClearTemplateFile();
                string outputPath = Path.Combine(AppDataFolder, "Output");
                // The name is the current time down to the second, with a .csv extension.
                string outputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                outputPath = Path.Combine(outputPath, outputFileName);
                int totalRows = 1;
                foreach (DataRow row in ResultDataTable.Rows)
                {
                    _logger.Info(string.Format("*****************START PROCESSING ROW #{0}***********************", totalRows));
                    // The status is read after Validate, so the skip decision sees whatever
                    // Validate left in the row.
                    Validator.Validate(row, this.EntityMetadata);
                    if (!"NotStarted".Equals(row["Status"].ToString()))
                    {
                        _logger.Info(string.Format("*****************ROW #{0} IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************", totalRows));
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
                    _logger.Info(string.Format("*****************END PROCESSING ROW #{0}***********************", totalRows));
                    // totalRows only advances for processed rows, so the logged row number counts
                    // processed rows, not the position in the table.
                    totalRows++;
                }

                //Set final status on purchase sheet
                int successCount, failedCount;
                PopulateUploadStatusDetails(out successCount, out failedCount);
                ResetProgressBar();
                // The export covers every table row, skipped ones included, with their final
                // Status and StatusComments.
                uiHelper.Export(outputPath, ResultDataTable);
                if (MessageBox.Show("Upload Completed!." + "\nResult CSV is also generated at " + outputPath + ". Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    Process.Start(outputPath);
                }
            }
            catch (BlankColumnNameException ex)
            {
                _logger.Error("Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                ShowErrorMessage("Purchase sheet has blank header. Header Index: " + ex.ColumnIndex, true);
            }
            catch (DuplicateColumnException ex)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                ShowErrorMessage("Purchase sheet has duplicate header: " + ex.ColumnName, true);
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while uploading the file. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }


        }

        /// <summary>
        /// Handle the run-time check box checkstatechanged event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbRunTimeChecks_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                doRunTimeChecks = cbRunTimeChecks.Checked;
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling runtime checks checkbox event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Saves a templae file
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
                _logger.Error("Exception while saving template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Save the input file
        /// </summary>
        /// <param name="inputFilePath"></param>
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
        /// Trim the column values
        /// </summary>
        /// <param name="columnName"></param>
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
                for (int index = 0; index < columnCount; index++)
                {
                    // Matching uses the exact header text. For Parent the header must read Parent,
                    // so a sheet that only has Zoho_Parent is left untouched.
                    if (columnName.Equals("Parent") && "Parent".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        columnIndex = index + 1;
                        break;
                    }
                    if (columnName.Equals("Name") && "Name".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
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
                        if (masterDataSpreadSheet.ActiveSheet.Range[index, 1, index, columnCount].IsBlank)
                        {
                            break;
                        }
                        string name = masterDataSpreadSheet.ActiveSheet.Range[index, columnIndex].DisplayText;
                        if (name != null)
                        {
                            // The trimmed DisplayText replaces the cell value, so a
                            // number-formatted cell is stored as the displayed string.
                            masterDataSpreadSheet.ActiveSheet.Range[index, columnIndex].Value = name.Trim();
                            masterDataSpreadSheet.ActiveGrid.InvalidateCell(index, columnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while triming inventory name. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Set the pre processors
        /// </summary>
        private void SetPreProcessors()
        {
            try
            {
                this.PreProcessorLoader = new ZohoMasterDataPreProcessorLoader(this.EntityMetadata, inputLedgers);
                this.PreProcessorUploader = new MasterDataPreProcessorUploader(this.EntityMetadata);
                Validator = new ZohoMasterDataValidator();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting pre processors. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Populate the summary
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
        /// Validate input data and set error
        /// </summary>
        private bool ValidateInputDataAndSetError(out string errorMessage)
        {
            try
            {
                bool isSuccess = true;
                errorMessage = string.Empty;
                // Only these three are reset before the scan; the other indexes keep their values
                // from earlier scans unless their header is found again.
                statusColumnIndex = -1;
                statusCommentsColumnIndex = -1;
                gstRateColumnIndex = -1;
                // Fewer used rows than actualDataStartRow - 1, that is fewer than 2, means the
                // header row itself is missing.
                if (masterDataSpreadSheet.ActiveSheet.UsedRange.Rows.Count() < actualDataStartRow - 1)
                {
                    errorMessage = "Master Data sheet is invalid and has does not have column values.";
                    return false;
                }
                int totalColumns = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int rowCount;
                for (int j = 0; j < totalColumns; j++)
                {
                    if ("Zoho_Parent".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        zohoParentNameColumnIndex = j + 1;
                        continue;
                    }
                    else if ("Name".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        nameColumnIndex = j + 1;
                        continue;
                    }
                    else if ("Status".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        statusColumnIndex = j + 1;
                        continue;
                    }
                    else if ("StatusComments".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        statusCommentsColumnIndex = j + 1;
                        continue;
                    }
                    else if ("State".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        stateNameColumnIndex = j + 1;
                        continue;
                    }
                    else if ("Country".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        countryNameColumnIndex = j + 1;
                        continue;
                    }
                    else if ("GST_Registration_Type".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        gstRegistrationTypeColumnIndex = j + 1;
                        continue;
                    }
                    else if ("IsGstApplicable".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        isGstApplicableColumnIndex = j + 1;
                        continue;
                    }
                    else if ("InventoryAffected".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        inventoryAffectedColumnIndex = j + 1;
                        continue;
                    }
                    else if ("GstRate".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        gstRateColumnIndex = j + 1;
                        continue;
                    }
                    else if ("Credit".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        creditOpeningBalanceColumnIndex = j + 1;
                        continue;
                    }
                    else if ("Debit".Equals(masterDataSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        debitOpeningBalanceColumnIndex = j + 1;
                        continue;
                    }
                }

                // The headers are checked in a fixed order, and only the first missing one is
                // reported.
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

                rowCount = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                for (int index = actualDataStartRow; index < rowCount + 1; index++)
                {
                    if (masterDataSpreadSheet.ActiveSheet.Range[index, 1, index, totalColumns].IsBlank)
                    {
                        break;
                    }
                    if (string.IsNullOrWhiteSpace(masterDataSpreadSheet.ActiveSheet.Range[index, nameColumnIndex].DisplayText))
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[index, nameColumnIndex].AddComment().Text = "Kindly select valid Name.";
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(index, nameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isSuccess = false;
                    }
                    if (string.IsNullOrWhiteSpace(masterDataSpreadSheet.ActiveSheet.Range[index, zohoParentNameColumnIndex].DisplayText))
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[index, zohoParentNameColumnIndex].AddComment().Text = "Kindly select valid parent name.";
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(index, zohoParentNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isSuccess = false;
                    }

                    // Both start at zero, and a failed TryParse also leaves zero. An unparsable
                    // amount is therefore reported by its own check and not again by the
                    // both-sides check below.
                    decimal openingCreditBalance = default(decimal);
                    decimal openingDebitBalance = default(decimal);

                    string creditOpeningBalance = masterDataSpreadSheet.ActiveSheet.Range[index, creditOpeningBalanceColumnIndex].DisplayText;
                    string debitOpeningBalance = masterDataSpreadSheet.ActiveSheet.Range[index, debitOpeningBalanceColumnIndex].DisplayText;

                    if (!string.IsNullOrWhiteSpace(creditOpeningBalance) && !decimal.TryParse(creditOpeningBalance, out openingCreditBalance))
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[index, creditOpeningBalanceColumnIndex].AddComment().Text = "Kindly enter valid credit opening balance.";
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(index, creditOpeningBalanceColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isSuccess = false;
                    }

                    if (!string.IsNullOrWhiteSpace(debitOpeningBalance) && !decimal.TryParse(debitOpeningBalance, out openingDebitBalance))
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[index, debitOpeningBalanceColumnIndex].AddComment().Text = "Kindly enter valid debit opening balance.";
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(index, debitOpeningBalanceColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isSuccess = false;
                    }

                    // A row may carry a credit or a debit opening balance, but not both non-zero;
                    // the comment goes on the credit cell. Example: Credit 100 with Debit 50
                    // fails, while Credit 100 with Debit 0 passes.
                    if(openingCreditBalance != decimal.Zero && openingDebitBalance != decimal.Zero)
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[index, creditOpeningBalanceColumnIndex].AddComment().Text = "Kindly enter valid credit opening balance.";
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(index, creditOpeningBalanceColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isSuccess = false;
                    }

                    var statusValue = masterDataSpreadSheet.ActiveSheet.Range[index, statusColumnIndex].DisplayText;
                    // The Status cell must be blank or NotStarted; any other text blocks
                    // verification and is marked on that cell.
                    if(!string.IsNullOrWhiteSpace(statusValue) && !"NotStarted".Equals(statusValue))
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[index, statusColumnIndex].AddComment().Text = "Status value is incorrect. It should be NotStarted or blank.";
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(index, statusColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isSuccess = false;
                    }
                }

                // Runs even when the row checks failed, so all problems are marked in one pass.
                if (!ValidationInputLedgers())
                {
                    errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                    isSuccess = false;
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
        /// Validation Of Input Ledgers
        /// </summary>
        /// <returns></returns>
        private bool ValidationInputLedgers()
        {
            try
            {
                // First throws when the loader has no Zoho_Parent or Name entry, and the exception
                // reaches the caller through the catch below.
                var parentNames = this.PreProcessorLoader.GetInputLedgers().First(l => "Zoho_Parent".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                var ledgerNames = this.PreProcessorLoader.GetInputLedgers().First(l => "Name".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                if (!ledgersMap.ContainsKey("AllChartAccounts"))
                {
                    ledgersMap["AllChartAccounts"] = GetZohoParents();
                }

                var systemParentNames = ledgersMap["AllChartAccounts"].Select(l => l.Name.ToUpper()).ToList();
                var systemLedgerNames = ledgersMap["AllChartAccounts"].Select(l => l.Name.ToUpper()).ToList();
                // The account list is fetched through ZohoLedgerBl on every call to this method.
                var zohoLedgerNames = ((IZohoLedgerBl)new ZohoBusinessLayer.ZohoLedgerBl()).GetChartOfAccounts(this.ZohoConfiguration).Select(l => l.Name.ToUpper()).ToList();
                if(zohoLedgerNames != null && zohoLedgerNames.Any())
                {
                    systemLedgerNames.AddRange(zohoLedgerNames);
                }
                // Example: parents EXPENSE and FOO, minus the fixed names, leave FOO. Names CASH
                // and RENT, intersected with the fixed and Zoho names, leave CASH, as long as RENT
                // is not an existing Zoho account.
                var invalidParentNames = parentNames.Except(systemParentNames).ToList();
                var invalidLedgerNames = ledgerNames.Intersect(systemLedgerNames).ToList();
                bool isSuccess = true;
                int rowCount = masterDataSpreadSheet.ActiveGrid.RowCount;
                int totalColumns = masterDataSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // The bound is the grid's RowCount, inclusive, but the loop stops at the first
                // fully blank row.
                for (int index = actualDataStartRow; index <= rowCount; index++)
                {
                    if (masterDataSpreadSheet.ActiveSheet.Range[index, 1, index, totalColumns].IsBlank)
                    {
                        break;
                    }
                    var parentName = masterDataSpreadSheet.ActiveSheet.Range[index, zohoParentNameColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(parentName) && invalidParentNames.Contains(parentName.ToUpper()))
                    {
                        invalidInputParentNames.Add(parentName);
                        masterDataSpreadSheet.ActiveSheet.Range[index, zohoParentNameColumnIndex].AddComment().Text = "Kindly select valid parent name.";
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(index, zohoParentNameColumnIndex);
                        isSuccess = false;
                    }


                    string ledgerName = masterDataSpreadSheet.ActiveSheet.Range[index, nameColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(ledgerName) && invalidLedgerNames.Contains(ledgerName.ToUpper()))
                    {
                        masterDataSpreadSheet.ActiveSheet.Range[index, nameColumnIndex].AddComment().Text = "Name is already available in Zoho.";
                        masterDataSpreadSheet.ActiveGrid.InvalidateCell(index, nameColumnIndex);
                        isSuccess = false;
                    }
                }
                return isSuccess;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validating input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }

        }

        /// <summary>
        /// Populate the result data table and validate the input ledgers
        /// </summary>
        /// <param name="showSuccessPopUp"></param>
        /// <returns></returns>
        private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp)
        {
            try
            {
                SaveTemplateFile();
                string inputPath = Path.Combine(AppDataFolder, "Input");
                // Named by the current time down to the second, so each run usually writes a new
                // input file.
                string inputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                inputPath = Path.Combine(inputPath, inputFileName);
                SaveInputFile(inputPath);
                EntityMetadata.FilePath = inputPath;
                SetPreProcessors();
                ResultDataTable = this.PreProcessorLoader.CreateTableSchema();
                string errorMessage;
                // Runs on the schema before any rows are read; a failure stops here with the
                // loader's own message.
                if (!this.PreProcessorLoader.ValidateInput(ResultDataTable, out errorMessage))
                {
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }

                // Trimming happens only on Verify; Upload reads the sheet as it stands.
                if (showSuccessPopUp)
                {
                    TrimColumnValues("Name");
                    TrimColumnValues("Parent");
                    // Saved again and the table rebuilt from that file, because the loader keeps
                    // the rows it read when the table was first built.
                    SaveInputFile(inputPath);
                    ResultDataTable = this.PreProcessorLoader.CreateTableSchema();
                }
                this.PreProcessorLoader.ReadData(ResultDataTable, inputPath);
                PopulateSummary();
                // All comments are removed, including those left by runtime checks, so only the
                // checks below decide what is marked.
                masterDataSpreadSheet.ActiveSheet.Comments.Clear();
                masterDataSpreadSheet.ActiveGrid.Invalidate();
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
            catch (BlankColumnNameException ex)
            {
                string errorMessage = "Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                throw;
            }
            catch (DuplicateColumnException ex)
            {
                string errorMessage = "Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating the result datatable. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Increment the progress bar value
        /// </summary>
        /// <param name="value"></param>
        private void IncrementProgressBarValue(int value)
        {
            try
            {
                progressBar.Value += value;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while incrementing the progress bar value. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Reset the progress bar value
        /// </summary>
        /// <param name="actionName"></param>
        private void ResetProgressBarValue(string actionName)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(actionName))
                {
                    this.ActionName = actionName;
                }
                progressBar.Value = 0;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while resetting the progress bar value. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Handle the progress bar value changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void progressBar_ValueChanged(object sender, ProgressBarValueChangedEventArgs e)
        {
            try
            {
                if (this.IsFullMessage)
                {
                    e.Text = this.ActionName;
                }
                else if (progressBar.Value < this.TotalRecordsCount)
                {
                    e.Text = string.Format("{0}: {1} out of {2} records are processed.", this.ActionName, progressBar.Value, this.TotalRecordsCount);
                }
                else
                {
                    e.Text = string.Format("{0}: {1} out of {2} records are processed. Refreshing..", this.ActionName, progressBar.Value, this.TotalRecordsCount);
                }
                e.Handled = true;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while handling progress bar value changed event. Exception: " + ex.Message);
            }

        }

        /// <summary>
        /// Show the progress bar
        /// </summary>
        /// <param name="actionName"></param>
        /// <param name="totalRecordsCount"></param>
        /// <param name="isFullMessage"></param>
        private void ShowProgressBar(string actionName, int totalRecordsCount, bool isFullMessage = false)
        {
            try
            {
                this.ActionName = actionName;
                this.TotalRecordsCount = totalRecordsCount;
                this.IsFullMessage = isFullMessage;
                progressBar.Maximum = totalRecordsCount;
                progressBar.Value = 0;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Reset the progress bar
        /// </summary>
        private void ResetProgressBar()
        {
            try
            {
                this.IsFullMessage = true;
                ResetProgressBarValue("No Action In Progress.");
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Handle the drop down item click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void splitGenericActoions_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string selectedAction = e.ClickedItem.Text;
                splitGenericActoions.Text = selectedAction;
                switch (selectedAction)
                {
                    case "Load Failed Entries":
                        ReloadFailedEntries();
                        break;
                    case "Remove Already Available Ledgers":
                        RemoveAlreadyAvailableLedgers();
                        break;
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling drop down item clicked event of the split generic actions button. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Remove the already available ledgers from the spreadsheet
        /// </summary>
        private void RemoveAlreadyAvailableLedgers()
        {
            try
            {
                SaveTemplateFile();
                string inputPath = Path.Combine(AppDataFolder, "Input");
                string inputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                inputPath = Path.Combine(inputPath, inputFileName);
                SaveInputFile(inputPath);
                EntityMetadata.FilePath = inputPath;
                SetPreProcessors();
                ResultDataTable = this.PreProcessorLoader.CreateTableSchema();
                // ReadData is given an empty path here, whereas the verify path passes the saved
                // file.
                this.PreProcessorLoader.ReadData(ResultDataTable, string.Empty);
                var ledgerNames = this.PreProcessorLoader.GetInputLedgers().First(l => "Name".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                if (!ledgersMap.ContainsKey("AllChartAccounts"))
                {
                    ledgersMap["AllChartAccounts"] = GetZohoParents();
                }

                var systemLedgerNames = ledgersMap["AllChartAccounts"].Select(l => l.Name.ToUpper()).ToList();
                var zohoLedgerNames = ((IZohoLedgerBl)new ZohoBusinessLayer.ZohoLedgerBl()).GetChartOfAccounts(this.ZohoConfiguration).Select(l => l.Name.ToUpper()).ToList();
                if (zohoLedgerNames != null && zohoLedgerNames.Any())
                {
                    systemLedgerNames.AddRange(zohoLedgerNames);
                }
                var invalidLedgerNames = ledgerNames.Intersect(systemLedgerNames).ToList();

                // Uses nameColumnIndex from the latest header scan, so it relies on an earlier
                // scan having found the Name column.
                for (int index = actualDataStartRow; index < actualDataStartRow + ResultDataTable.Rows.Count; index++)
                {
                    string ledgerName = masterDataSpreadSheet.ActiveSheet.Range[index, nameColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(ledgerName) && invalidLedgerNames.Contains(ledgerName.ToUpper()))
                    {
                        masterDataSpreadSheet.ActiveSheet.DeleteRow(index);
                        // After a delete, the rows below move up one, so the same index is checked
                        // again. Example: deleting row 5 moves the old row 6 to row 5, and the
                        // decrement makes it the next row examined.
                        index--;
                    }
                }
                inputPath = Path.Combine(AppDataFolder, "Input");
                inputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
                inputPath = Path.Combine(inputPath, inputFileName);
                // Saving and reopening reloads the sheet, which also reruns the WorkbookLoaded
                // setup on the shortened data.
                masterDataSpreadSheet.Workbook.SaveAs(inputPath);
                masterDataSpreadSheet.Open(inputPath);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting already available ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Has matching zoho ledger
        /// </summary>
        /// <param name="parentLedgerName"></param>
        /// <returns></returns>
        private bool HasMatchingZohoLedgerForParentLedger(string parentLedgerName)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(parentLedgerName))
                {
                    return true;
                }
                parentLedgerName = parentLedgerName.Trim();
                foreach (string key in parentLedgerMap.Keys)
                {
                    if (!string.IsNullOrWhiteSpace(key) && parentLedgerName.ToLower().Equals(key.ToLower()))
                    {
                        return true;
                    }
                }

                foreach (string val in parentLedgerMap.Values)
                {
                    if (!string.IsNullOrWhiteSpace(val) && parentLedgerName.ToLower().Equals(val.ToLower()))
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while checking HasMatchingZohoLedgerForParentLedger. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Handle the LedgerMapSaved event of the ParentLedgerMapForm control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ParentLedgerMapForm_LedgerMapSaved(object sender, EventArgs e)
        {
            try
            {
                PopulateParentLedgerMap();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while handling ParentLedgerMapForm_LedgerMapSaved event. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Populate the ledger map
        /// </summary>
        private void PopulateParentLedgerMap()
        {
            try
            {
                this.parentLedgerMap.Clear();
                var ledgerMap = ((IUIHelper)new UIHelper()).GetZohoLedgersMap();
                if (ledgerMap != null)
                {
                    _logger.Info(string.Format("ledgerMappingEntities Count: {0}", ledgerMap.Count));
                    foreach (ILedgerMappingEntity ledger in ledgerMap)
                    {
                        if (!string.IsNullOrWhiteSpace(ledger.SourceLedgerName) && !string.IsNullOrWhiteSpace(ledger.DestinationLedgerName))
                        {
                            this.parentLedgerMap[ledger.SourceLedgerName] = ledger.DestinationLedgerName;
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
        /// Check either has any failed records
        /// </summary>
        /// <returns></returns>
        private bool HasAnyFailedRecords()
        {
            try
            {
                bool hasAnyFailedRecords = false;
                for (int index = actualDataStartRow; index < actualDataStartRow + ResultDataTable.Rows.Count; index++)
                {
                    string currentStatus = masterDataSpreadSheet.ActiveSheet.Range[index, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(currentStatus) && "Failed".Equals(currentStatus))
                    {
                        hasAnyFailedRecords = true;
                    }
                }

                return hasAnyFailedRecords;
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while checking has any failed records. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                throw;
            }
        }

        /// <summary>
        /// Reload the failed entries
        /// </summary>
        private void ReloadFailedEntries()
        {
            try
            {
                // Stops early with a message when nothing failed, so the sheet is not reloaded.
                if (!HasAnyFailedRecords())
                {
                    ShowSuccessMessage("There are no Failed records in Sheet.");
                    return;
                }
                for (int index = actualDataStartRow; index < actualDataStartRow + ResultDataTable.Rows.Count; index++)
                {
                    string currentStatus = masterDataSpreadSheet.ActiveSheet.Range[index, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(currentStatus) && !"Failed".Equals(currentStatus))
                    {
                        masterDataSpreadSheet.ActiveSheet.DeleteRow(index);
                        index--;
                    }
                }
                string inputPath = Path.Combine(AppDataFolder, "Input");
                string inputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
                inputPath = Path.Combine(inputPath, inputFileName);
                masterDataSpreadSheet.Workbook.SaveAs(inputPath);
                masterDataSpreadSheet.Open(inputPath);
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while reloading failed entries. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                throw;
            }
        }

        /// <summary>
        /// Handle the toggle reset button state changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toggleResetButton_ToggleStateChanged(object sender, ToggleStateChangedEventArgs e)
        {
            try
            {
                masterDataSpreadSheet.Open(CsvTemplateFilePath);
                SetStateNameDropDownValues();
                ResetSummary();
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while resetting the master data spread sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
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

        #endregion
    }
}
