/*
 * Lets a user fill a spreadsheet with journal lines, check them against the ledger list, and send
 * each balanced group of rows as one journal request. On Load it clears a template workbook, adds
 * dropdown lists for ledger names and voucher types on hidden lookup sheets, opens it in the
 * spreadsheet control, and may write imported journal entities into it. Row 1 holds the headers
 * and data starts at row 3; a single blank row closes a voucher group and two blank rows end the
 * data. The grouping, the validators and the upload loop all rely on this layout. Verify and
 * Upload save the sheet to a timestamped input file, let the pre-processor loader read it into
 * ResultDataTable, and mark problems as cell comments; Upload then sends one XML request per
 * group, writes statuses back to the sheet and exports the table as a CSV. Column positions are
 * found by scanning header text and kept in shared index fields, so methods that read those fields
 * depend on an earlier scan.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.QuickBooks;
using BusinessEntity.Zoho;
using BusinessLayer;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using Newtonsoft.Json;
using PreProcessorLoader;
using PreProcessorLoader.Interface;
using PreProcessorUploader;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator;
using PreProcessorUploader.Validator.Interface;
using QuickBooksBusinessLayer;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.XlsIO.Implementation;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Utility;
using Utility.Interface;
using ZohoBusinessLayer;

namespace JaldeTix.QBToZoho
{
    public partial class ZohoJournalByRowForm : Form
    {
        #region Variable Declaration
        /// <summary>
        /// Logger named after this form's type; most catch blocks write the full exception detail
        /// through ExceptionUtility before rethrowing or showing a dialog.
        /// </summary>
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Loader, uploader and validator are rebuilt by SetPreProcessors on each Verify or Upload,
        /// after EntityMetadata.FilePath has been pointed at the freshly saved input file.
        /// </summary>
        private IPreProcessorLoader PreProcessorLoader;
        private IPreProcessorUploader PreProcessorUploader;
        private IValidator Validator;
        /// <summary>
        /// Shared metadata: the constructor sets TransactionType to JOURNAL, each verification
        /// stores the saved input path in FilePath, and the company, port and ledger data shown or
        /// used here come from it.
        /// </summary>
        private IEntityMetadata EntityMetadata;
        private IFileUtility fileUtility;
        private IStringUtility stringUtility;
        private INumberUtility numberUtility;
        private IUIHelper uiHelper;

        /// <summary>
        /// Cache for AppDataFolder; a blank value makes the getter compute and store the folder
        /// again.
        /// </summary>
        private string _appDataFolder;
        /// <summary>
        /// Last path chosen by CsvTemplateFilePath; it is overwritten on every read of that
        /// property.
        /// </summary>
        private string _csvTemplatePath;
        /// <summary>
        /// Ledger lists keyed by name. Only the ALL key is read here: its ledger names feed the
        /// dropdown, the Verify checks and the runtime highlights. The constructor replaces this
        /// empty dictionary with the metadata's ledger map.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// Allowed voucher types. PopulateVoucherTypes adds Journal, and SetDefaultVoucherType
        /// fills blank Voucher_Type cells only while the list holds exactly one entry.
        /// </summary>
        private List<string> voucherTypes = new List<string>();
        private List<string> invalidLedgers = new List<string>();
        /// <summary>
        /// Handed to each new JournalByRowPreProcessorLoader in SetPreProcessors; the same
        /// dictionary instance is passed on every run.
        /// </summary>
        private Dictionary<string, List<string>> inputLedgers = new Dictionary<string, List<string>>();
        /// <summary>
        /// Sheet ledger names that match no ALL ledger, collected by ValidationInputLedgers and
        /// offered for creation when verification fails.
        /// </summary>
        private List<string> invalidCreditDebitLedgers = new List<string>();
        /// <summary>
        /// Mirrors the Runtime Checks checkbox. When false, the cell-edit, value-change and paste
        /// handlers return at once and problems show only on Verify.
        /// </summary>
        private bool doRunTimeChecks;
        /// <summary>
        /// Set while the paste handler runs so the per-cell CellValueChanged events raised by the
        /// paste do not repeat the checks the paste handler already runs for each cell.
        /// </summary>
        private bool copyPasteEventTriggered = false;
        /// <summary>
        /// Re-entry guard: HandleRunTimeCalculations writes cells such as the Control Check total,
        /// which raises CellValueChanged again; while this flag is set those nested events return
        /// at once.
        /// </summary>
        private bool cellValueChangedEventTriggered = false;
        /// <summary>
        /// Rows read by the pre-processor loader from the saved input file. Table row k is treated
        /// as sheet row k + actualDataStartRow, so table row 0 is sheet row 3.
        /// </summary>
        private DataTable ResultDataTable = new DataTable();
        /// <summary>
        /// One-based sheet row where data begins. Headers are read from row actualDataStartRow - 2,
        /// which is row 1, so changing this value also moves where header scans look.
        /// </summary>
        private int actualDataStartRow = 3;
        /// <summary>
        /// One-based column numbers set by header scans, -1 meaning not found. They are shared
        /// fields, so a position found by one method (for example statusColumnIndex during Verify)
        /// is what later methods such as HasAnyFailedRecords read.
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
        /// <summary>
        /// Journal entries handed in from an import. When non-empty they are written onto the sheet
        /// after the workbook loads, or exported to a CSV when there are too many.
        /// </summary>
        private List<JournalEntity> JournalEntities = new List<JournalEntity>();
        #endregion

        #region Constructor
        /// <summary>
        /// InitializeComponent runs first so every control exists before the rest of the setup. The
        /// string and number utilities are created here rather than passed in, and the metadata
        /// gets its JOURNAL transaction type before any loader is built from it.
        /// </summary>
        public ZohoJournalByRowForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, IZohoConfiguration zohoConfiguration)
        {
            this.InitializeComponent();
            ZohoConfiguration = zohoConfiguration;
            this.fileUtility = fileUtility;
            this.stringUtility = new StringUtility();
            this.numberUtility = new NumberUtility();
            this.uiHelper = uiHelper;
            EntityMetadata = entityMetadata;
            EntityMetadata.TransactionType = "JOURNAL";
            // From here on ledgersMap holds the ledger map the metadata supplied, and later ledger
            // fetches write their ALL list into it.
            ledgersMap = EntityMetadata.Ledgers;
        }

        /// <summary>
        /// For imported entries: the entries are only stored here and are written to the sheet
        /// later, when the opened workbook raises WorkbookLoaded.
        /// </summary>
        public ZohoJournalByRowForm(IFileUtility fileUtility, 
                                    IUIHelper uiHelper, 
                                    IEntityMetadata entityMetadata, 
                                    IZohoConfiguration zohoConfiguration, 
                                    List<JournalEntity> journalEntities) : this(fileUtility, uiHelper, entityMetadata, zohoConfiguration)
        {
            JournalEntities = journalEntities;
        }
        #endregion

        #region Properties
        /// <summary>
        /// ActionName, TotalRecordsCount and IsFullMessage describe the current progress step;
        /// ShowProgressBar and ResetProgressBar set them.
        /// </summary>
        public string ActionName { get; set; }
        public int TotalRecordsCount { get; set; }
        public bool IsFullMessage { get; set; }
        /// <summary>
        /// Supplies OrganizationId, which names the per-organization template folder; a null
        /// configuration or blank id leaves no company template, so the base template is used.
        /// </summary>
        public IZohoConfiguration ZohoConfiguration { get; set; }
        #endregion

        #region Show Dialog Box
        /// <summary>
        /// With showDetailException false the user sees a fixed support message and the passed text
        /// appears only in the log entry the caller wrote; callers pass true for messages meant for
        /// the user, such as validation results.
        /// </summary>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                if (showDetailException)
                {
                    _ = MessageBox.Show(message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    _ = MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                // A failure of the dialog itself is logged and rethrown to the caller's catch
                // block.
                _logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void ShowSuccessMessage(string message)
        {
            _ = MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion

        #region Data Set Up Methods
        /// <summary>
        /// Roaming application data plus PririRaApp, computed once and cached.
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
        /// Base template under the app data folder, used whenever the toggle is on Default Format
        /// or no company template file exists.
        /// </summary>
        private string BaseCsvTemplateFilePath
        {
            get
            {
                return Path.Combine(AppDataFolder, @"Data\Spreadsheet\Zoho\JournalByRow.xlsx");
            }
        }

        /// <summary>
        /// Chooses the template that Load clears, fills with dropdowns and opens. Toggle Inactive
        /// (Default Format) gives the base template. Active (Recent Format) gives the company
        /// template saved by the last upload when its path is non-empty and the file exists, and
        /// the base template otherwise. The designer starts the toggle Active, so a company that
        /// has uploaded before reopens its own layout.
        /// </summary>
        private string CsvTemplateFilePath
        {
            get
            {
                if (toggleResetButton.ToggleState.Equals(Syncfusion.Windows.Forms.Tools.ToggleButtonState.Inactive))
                {
                    _csvTemplatePath = BaseCsvTemplateFilePath;
                }
                else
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
                return _csvTemplatePath;
            }
        }

        /// <summary>
        /// Template folder keyed by OrganizationId; it is empty when the configuration or the id is
        /// missing, and CompanyTemplateFilePath builds on this value.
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

        /// <summary>
        /// Gives AppData\PririRaApp\Template\Zoho\&lt;OrganizationId&gt;\Zoho\JournalByRow.xlsx.
        /// Missing metadata gives an empty string, which CsvTemplateFilePath treats as no company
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
                return Path.Combine(CompanyTemplateFolderPath, @"Zoho", "JournalByRow.xlsx");
            }
        }

        /// <summary>
        /// Removes data from a template workbook but keeps its header rows. Every worksheet from
        /// the third one on is cleared, and on the first sheet everything from row
        /// actualDataStartRow to the used extent is cleared. The file is then saved in place. With
        /// no path it works on CsvTemplateFilePath, and a file that does not exist is left alone.
        /// </summary>
        private void ClearTemplateFile(string templateFilePath = null)
        {
            try
            {
                templateFilePath = templateFilePath ?? CsvTemplateFilePath;
                if (fileUtility.IsFileExists(templateFilePath))
                {
                    using (Syncfusion.XlsIO.ExcelEngine excelEngine = new Syncfusion.XlsIO.ExcelEngine())
                    {
                        Syncfusion.XlsIO.IApplication application = excelEngine.Excel;
                        application.DefaultVersion = Syncfusion.XlsIO.ExcelVersion.Excel2016;
                        application.Workbooks.Add(templateFilePath);

                        Syncfusion.XlsIO.IWorkbook workbook = application.Workbooks[0];
                        Syncfusion.XlsIO.IWorksheet oSheet = workbook.Worksheets[0];

                        // Sheets at index 0 and 1 are kept; each later sheet is emptied but stays
                        // in the workbook.
                        for (int i = 2; i < workbook.Worksheets.Count; i++)
                        {
                            workbook.Worksheets[i].Clear();
                        }
                        int totalcol = oSheet.UsedRange.Columns.Count();
                        int totalrow = oSheet.UsedRange.Rows.Count();
                        // Rows 1 and 2 stay, so header scans on the cleared template still find
                        // their columns. For example, a used range of 40 rows by 10 columns clears
                        // rows 3 to 40 in columns 1 to 10.
                        oSheet.Range[actualDataStartRow, 1, totalrow, totalcol].Clear();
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
        /// Fetches every ledger from LedgerBL into ledgersMap["ALL"], the list read by the
        /// dropdown, Verify and the highlights. Failures are logged and rethrown, so a failure
        /// during Load stops it before the template is opened.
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
            catch (Exception ex)
            {
                _logger.Error("Exception while populating party names. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        
        /// <summary>
        /// Each call appends another Journal entry. Load calls it once, which keeps the count at
        /// the one entry SetDefaultVoucherType needs.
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
        #endregion

        #region Set Dropdown data on sheet
        /// <summary>
        /// Writes a ledger-name dropdown into the template file before it is opened. All ledger
        /// names are sorted into column A of a hidden ALL_LEDGERS sheet. The list validation of the
        /// Ledger_Name column, from row 3 to the grid's current row count, points at that sheet.
        /// Needs ledgersMap["ALL"], so PopulateRequiredLedgers must run first, and the row count is
        /// the grid's count before Open.
        /// </summary>
        private void SetLedgerNameDropdownValues()
        {
            try
            {
                using (Syncfusion.XlsIO.ExcelEngine excelEngine = new Syncfusion.XlsIO.ExcelEngine())
                {
                    Syncfusion.XlsIO.IApplication application = excelEngine.Excel;
                    application.DefaultVersion = Syncfusion.XlsIO.ExcelVersion.Excel2016;
                    application.Workbooks.Add(this.CsvTemplateFilePath);

                    Syncfusion.XlsIO.IWorkbook workbook = application.Workbooks[0];
                    Syncfusion.XlsIO.IWorksheet oSheet = workbook.Worksheets[0];
                    int dataStartRowIndex = actualDataStartRow;
                    int totalRows = journalSpreadSheet.ActiveGrid.RowCount;

                    if (totalRows > 0)
                    {
                        int totalCols = oSheet.UsedRange.Columns.Count();
                        // Finds the first column whose row-1 header starts with Ledger_Name,
                        // ignoring case, and keeps it in the shared ledgerNameColumnIndex field.
                        for (int i = 1; i < totalCols; i++)
                        {
                            if (oSheet.Range[actualDataStartRow - 2, i].Value.ToUpper().StartsWith("Ledger_Name".ToUpper()))
                            {
                                ledgerNameColumnIndex = i;
                                break;
                            }
                        }
                    }

                    if (ledgerNameColumnIndex != -1)
                    {
                        Syncfusion.XlsIO.IDataValidation customerNameDataValidation = oSheet.Range[dataStartRowIndex, ledgerNameColumnIndex, totalRows, ledgerNameColumnIndex].DataValidation;
                        List<string> allLedgers = ledgersMap["ALL"].Select(l => l.Name).ToList();
                        allLedgers.Sort();
                        // Reuses a lookup sheet left by an earlier run or creates one; it is
                        // cleared either way so removed ledgers drop out of the list.
                        if (workbook.Worksheets.Where(w => "ALL_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            // Add new sheet
                            _ = workbook.Worksheets.Create("ALL_LEDGERS");
                        }

                        Syncfusion.XlsIO.IWorksheet allLedgersSheet = workbook.Worksheets["ALL_LEDGERS"];
                        allLedgersSheet.Clear();
                        allLedgersSheet.Visibility = Syncfusion.XlsIO.WorksheetVisibility.Hidden;
                        if (allLedgers.Count > 0)
                        {
                            Syncfusion.XlsIO.IRange allLedgersRange = allLedgersSheet.Range;
                            int index = 0;
                            foreach (string customerName in allLedgers)
                            {
                                // Pre-increment puts the first name in row 1, so the names fill A1
                                // to An with no gap inside the validation range.
                                allLedgersRange[++index, 1].Value = customerName;
                            }
                            customerNameDataValidation.AllowType = Syncfusion.XlsIO.ExcelDataType.User;
                            // ShowErrorBox false lets a typed name outside the list stay in the
                            // cell; unknown names are flagged instead by the runtime checks and by
                            // Verify.
                            customerNameDataValidation.DataRange = allLedgersSheet.UsedRange;
                            customerNameDataValidation.IsPromptBoxVisible = true;
                            customerNameDataValidation.ShowPromptBox = true;
                            customerNameDataValidation.ShowErrorBox = false;
                        }
                    }

                    // Saving back to the template path carries the dropdown into the spreadsheet
                    // when Load opens that same path next.
                    workbook.SaveAs(this.CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting customer name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Does for voucher types what the ledger dropdown does for ledgers: the sorted types go
        /// into column A of a hidden Voucher_Type sheet, and the list validation of the
        /// Voucher_Type column points at rows 1 to n of that sheet.
        /// </summary>
        private void SetVoucherNameDropdownValues()
        {
            try
            {
                using (Syncfusion.XlsIO.ExcelEngine excelEngine = new Syncfusion.XlsIO.ExcelEngine())
                {
                    Syncfusion.XlsIO.IApplication application = excelEngine.Excel;
                    application.DefaultVersion = Syncfusion.XlsIO.ExcelVersion.Excel2016;
                    application.Workbooks.Add(this.CsvTemplateFilePath);

                    Syncfusion.XlsIO.IWorkbook workbook = application.Workbooks[0];
                    Syncfusion.XlsIO.IWorksheet oSheet = workbook.Worksheets[0];
                    oSheet.EnableSheetCalculations();
                    int dataStartRowIndex = actualDataStartRow;
                    int totalRows = journalSpreadSheet.ActiveGrid.RowCount;
                    // This local hides the voucherTypeColumnIndex field, so the scan below leaves
                    // the field for SetDefaultVoucherType unchanged.
                    int voucherTypeColumnIndex = -1;
                    if (totalRows > 0)
                    {
                        int totalCols = oSheet.UsedRange.Columns.Count();
                        for (int i = 1; i < totalCols; i++)
                        {
                            // Unlike the ledger scan, this one needs an exact header match,
                            // ignoring case only.
                            if ("Voucher_Type".ToUpper().Equals(oSheet.Range[actualDataStartRow - 2, i].Value.ToUpper()))
                            {
                                voucherTypeColumnIndex = i;
                                break;
                            }
                        }
                    }

                    if (voucherTypeColumnIndex != -1)
                    {
                        Syncfusion.XlsIO.IDataValidation nameDataValidation = oSheet.Range[dataStartRowIndex, voucherTypeColumnIndex, totalRows, voucherTypeColumnIndex].DataValidation;
                        voucherTypes.Sort();
                        if (workbook.Worksheets.Where(w => "Voucher_Type".Equals(w.Name)).Count() == 0)
                        {
                            // Add new sheet
                            _ = workbook.Worksheets.Create("Voucher_Type");
                        }

                        Syncfusion.XlsIO.IWorksheet voucherTypeSheet = workbook.Worksheets["Voucher_Type"];
                        voucherTypeSheet.Clear();
                        voucherTypeSheet.Visibility = Syncfusion.XlsIO.WorksheetVisibility.Hidden;
                        if (voucherTypes.Count > 0)
                        {
                            int length = voucherTypeSheet.UsedRange.Rows.Count();
                            Syncfusion.XlsIO.IRange voucherTypeCell = voucherTypeSheet.Range;
                            int index = 0;
                            foreach (string name in voucherTypes)
                            {
                                ++index;
                                voucherTypeCell[index, 1].Value = name;
                            }
                            // The row count is taken after writing, so with the single type
                            // Journal the validation range is A1 to A1 of the lookup sheet.
                            length = voucherTypeSheet.UsedRange.Rows.Count();
                            nameDataValidation.AllowType = Syncfusion.XlsIO.ExcelDataType.User;
                            nameDataValidation.DataRange = voucherTypeSheet.UsedRange[1, 1, length, 1];
                            nameDataValidation.ShowErrorBox = false;
                            nameDataValidation.IsPromptBoxVisible = true;
                            nameDataValidation.ShowPromptBox = true;
                        }
                    }

                    workbook.SaveAs(this.CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting voucher name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion

        #region Progress Bar Method
        /// <summary>
        /// Puts the bar back to zero with the idle label; called at the end of Load and after each
        /// runtime check or paste.
        /// </summary>
        private void ResetProgressBar()
        {
            try
            {
                this.IsFullMessage = true;
                this.ResetProgressBarValue("No Action In Progress.");
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Any error from the control is only logged, so a progress update cannot abort the upload
        /// or check it reports on.
        /// </summary>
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
        /// A blank name keeps the previous ActionName; the value is reset either way.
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
            catch (Exception ex)
            {
                _logger.Error("Exception while resetting the progress bar value. Exception: " + ex.Message);
            }
        }
        #endregion

        #region Form Events
        /// <summary>
        /// ReloadFailedEntries rethrows its errors, so they end here and the user sees the generic
        /// message.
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
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Load runs its setup in a fixed order: title, spreadsheet options, runtime checks off,
        /// template cleared, ledgers and voucher types fetched, dropdowns written into the
        /// template, and then the template opened. Opening raises WorkbookLoaded, which adds
        /// validation, hooks cell events and writes any imported entries.
        /// </summary>
        private void JournalByRowForm_Load(object sender, EventArgs e)
        {
            try
            {
                if (this.EntityMetadata != null && !string.IsNullOrWhiteSpace(this.EntityMetadata.CompanyName))
                {
                    this.Text = this.EntityMetadata.CompanyName + " - JournalByRow - ODBC Port: " + this.EntityMetadata.TallyServerPort;
                }

                this.journalSpreadSheet.AllowFiltering = true;
                this.journalSpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
                this.journalSpreadSheet.ActiveSheet.UsedRange.AutofitRows();
                this.journalSpreadSheet.ActiveGrid.ShowComment = true;
                this.journalSpreadSheet.HistoryManager.Enabled = true;
                // The designer leaves the box checked, so unchecking here raises CheckStateChanged
                // and sets doRunTimeChecks false; edits made during setup and the import write
                // then run no per-cell checks.
                cbRunTimeChecks.Checked = false;
                // Clearing comes before the dropdown steps so the template that gets opened
                // carries no old data rows.
                ClearTemplateFile();
                PopulateRequiredLedgers();
                PopulateVoucherTypes();
                SetLedgerNameDropdownValues();
                SetVoucherNameDropdownValues();
                // Opening raises WorkbookLoaded; the rest of the sheet setup happens in that
                // handler.
                this.journalSpreadSheet.Open(this.CsvTemplateFilePath);
                ResetProgressBar();
            }
            catch (Exception ex)
            {
                string message = "Exception while loading the journal form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// The designer sets the initial checked state before attaching this handler, so the field
        /// stays false until the box changes.
        /// </summary>
        private void cbRunTimeChecks_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                this.doRunTimeChecks = cbRunTimeChecks.Checked;
            }
            catch (Exception ex)
            {
                string message = "Exception while handling runtime checks checkbox event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Fills blank Voucher_Type cells with the only known voucher type before verification.
        /// Nothing happens unless voucherTypes holds exactly one entry, because with several types
        /// there is no single default.
        /// </summary>
        private void SetDefaultVoucherType()
        {
            try
            {
                if (this.voucherTypes != null && this.voucherTypes.Count() == 1)
                {
                    string voucherType = voucherTypes[0];

                    int totalRows = journalSpreadSheet.ActiveGrid.RowCount;
                    if (totalRows > 0)
                    {
                        int totalCols = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                        for (int i = 0; i < totalCols; i++)
                        {
                            // Exact, case-sensitive header match; the position is stored one-based
                            // in the voucherTypeColumnIndex field.
                            if ("Voucher_Type".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                            {
                                this.voucherTypeColumnIndex = i + 1;
                                break;
                            }
                        }

                        for (int i = actualDataStartRow; i < totalRows + 1; i++)
                        {
                            // Together with the inner test this reaches only non-blank rows, so
                            // blank separator rows between groups keep an empty Voucher_Type.
                            if (!journalSpreadSheet.ActiveSheet.Range[i, 1, i, totalCols].IsBlank || !journalSpreadSheet.ActiveSheet.Range[i + 1, 1, i + 1, totalCols].IsBlank)
                            {
                                if (!journalSpreadSheet.ActiveSheet.Range[i, 1, i, totalCols].IsBlank)
                                {
                                    if (voucherTypeColumnIndex != -1 && string.IsNullOrWhiteSpace(journalSpreadSheet.ActiveSheet.Range[i, voucherTypeColumnIndex].Value))
                                    {
                                        journalSpreadSheet.ActiveSheet.Range[i, voucherTypeColumnIndex].Value = voucherType.ToString();
                                        this.journalSpreadSheet.ActiveGrid.InvalidateCell(i, voucherTypeColumnIndex);
                                    }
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
        /// Default voucher types are filled first, so the input file saved by the check below
        /// already contains them; then the full check runs with rounding and the success dialog.
        /// </summary>
        private void btnVerify_Click(object sender, EventArgs e)
        {
            try
            {
                SetDefaultVoucherType();
                PopulateResultDataTableAndValidateData(true);
            }
            catch (global::Utility.ExceptionHelper.DuplicateColumnException dcEx)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(dcEx));
                ShowErrorMessage("Sales With Inventory sheet has duplicate header: " + dcEx.ColumnName, true);
            }
            catch (Exception ex)
            {
                string message = "Exception while verifying the input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        private void SaveInputFile(string inputFilePath)
        {
            try
            {
                // Saves the control's current content, unsaved edits included, to the given path.
                this.journalSpreadSheet.SaveAs(inputFilePath);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// New instances on every run, so the loader is built from the current metadata, including
        /// the FilePath set just before, and from the inputLedgers map.
        /// </summary>
        private void SetPreProcessors()
        {
            try
            {
                PreProcessorLoader = new JournalByRowPreProcessorLoader(this.EntityMetadata, inputLedgers);
                PreProcessorUploader = new JournalByRowPreProcessorUploader(this.EntityMetadata);
                Validator = new JournalByRowValidator();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting pre processors. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Rounds each cell under a header containing Amount to two decimals, for data rows from
        /// row 3. Each non-empty cell goes through RoundingCellValue and the result is written back
        /// as text. Errors are shown here and not rethrown, so a failed rounding does not stop the
        /// verification that called it.
        /// </summary>
        private void RoundOffColumn()
        {
            try
            {
                if (this.journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0) { return; }
                int totalCols = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                int totalRows = this.journalSpreadSheet.ActiveGrid.RowCount;
                for (int i = actualDataStartRow; i < totalRows + 1; i++)
                {
                    // Check for all the blank records. If found then break the loop
                    if (journalSpreadSheet.ActiveSheet.Range[i, 1, i, totalCols].IsBlank)
                    {
                        break;
                    }
                    for (int j = 0; j < totalCols; j++)
                    {
                        // Contains matches Debit_Amount and Credit_Amount and any other header
                        // with Amount in its text.
                        if (journalSpreadSheet.ActiveSheet.Rows[0].Columns[j].DisplayText.Contains("Amount"))
                        {
                            string amount = journalSpreadSheet.ActiveSheet.Range[i, j + 1].DisplayText;
                            if (!string.IsNullOrWhiteSpace(journalSpreadSheet.ActiveSheet.Range[i, j + 1].Value) || !string.IsNullOrWhiteSpace(amount))
                            {
                                decimal roundedValue = RoundingCellValue(i, j + 1);
                                journalSpreadSheet.ActiveSheet.Range[i, j + 1].Value = roundedValue.ToString();
                                this.journalSpreadSheet.ActiveGrid.InvalidateCell(i, j + 1);
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                string message = "Exception while rounding off inventory qty. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// True when s is blank, has no dot, or has at most two digits after the first dot. For
        /// 12.345 the length is 6 and the dot is at 2, so 6 - 2 - 1 = 3 digits and the result is
        /// false; 12.3 gives 1 digit and true.
        /// </summary>
        private bool HasValidDecimal(string s)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(s) || s.IndexOf(".") == -1)
                {
                    return true;
                }
                return (s.Length - s.IndexOf(".") - 1) <= 2;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while checking is Decimal has valid decimal points. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// When the stored value or the display text shows more than two decimals, it is rounded
        /// half away from zero and written back. 12.345 becomes 12.35 and -12.345 becomes -12.35.
        /// The returned number comes from the display text, or from the stored value when the
        /// display text does not parse.
        /// </summary>
        private decimal RoundingCellValue(int rowIndex, int columnIndex, int decimalPoints = 2)
        {
            try
            {
                decimal roundValue = 0;
                string value = journalSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value;
                if (decimal.TryParse(value, out roundValue) && !HasValidDecimal(value))
                {
                    roundValue = Math.Round(roundValue, decimalPoints, MidpointRounding.AwayFromZero);
                    journalSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = roundValue.ToString();
                    this.journalSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                }

                string displayValue = journalSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                // Display text that is not a number keeps the result from the stored value, which
                // is 0 when that value did not parse either.
                if (!decimal.TryParse(displayValue, out _))
                {
                    return roundValue;
                }
                if (decimal.TryParse(displayValue, out roundValue) && !HasValidDecimal(displayValue))
                {
                    roundValue = Math.Round(roundValue, decimalPoints, MidpointRounding.AwayFromZero);
                    journalSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = roundValue.ToString();
                    this.journalSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                }
                return roundValue;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while rounding cell vlaue. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Checks each Ledger_Name column of every data row against the ALL ledger names, ignoring
        /// case. Unknown names are collected in invalidCreditDebitLedgers and commented. A blank
        /// ledger name with a value in the column to its right is commented too. Single blank rows
        /// are skipped and the scan ends at two blank rows in a row. Returns false if any comment
        /// was added.
        /// </summary>
        private bool ValidationInputLedgers()
        {
            try
            {
                PreProcessorLoader.GetInputLedgers();
                List<string> ledgerNamesList = this.ledgersMap["ALL"].Select(l => l.Name.ToUpper()).ToList();
                bool result = true;
                int totalRows = this.journalSpreadSheet.ActiveGrid.RowCount;
                if (this.journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0) { return result; }
                // Cleared on each pass so the create-ledger prompt lists only names found in this
                // verification.
                invalidCreditDebitLedgers.Clear();
                int totalCols = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // The loop runs to the grid's row count inclusive and also reads the row after i
                // for the end test.
                for (int i = actualDataStartRow; i <= totalRows; i++)
                {
                    // Check for two consecutive blank records. If found then break the loop
                    if (journalSpreadSheet.ActiveSheet.Range[i, 1, i, totalCols].IsBlank && journalSpreadSheet.ActiveSheet.Range[i + 1, 1, i + 1, totalCols].IsBlank)
                    {
                        break;
                    }
                    if (!journalSpreadSheet.ActiveSheet.Range[i, 1, i, totalCols].IsBlank)
                    {
                        for (int j = 0; j < totalCols; j++)
                        {
                            // Header from row 1, matched by prefix and ignoring case, so every
                            // header that begins with Ledger_Name is checked.
                            if (journalSpreadSheet.ActiveSheet.Range[actualDataStartRow - 2, j + 1].Value.ToUpper().StartsWith("Ledger_Name".ToUpper()))
                            {
                                string ledgerName = journalSpreadSheet.ActiveSheet.Range[i, j + 1].DisplayText;
                                if (!string.IsNullOrWhiteSpace(ledgerName) && !ledgerNamesList.Contains(ledgerName.ToUpper()))
                                {
                                    invalidCreditDebitLedgers.Add(ledgerName);
                                    this.journalSpreadSheet.ActiveSheet.Range[i, j + 1].AddComment().Text = "Ledger does not exists in tally.";
                                    this.journalSpreadSheet.ActiveGrid.InvalidateCell(i, j + 1);
                                    result = false;
                                }
                                // Column j + 2 is the one-based column right of the ledger name,
                                // so a value typed there without a ledger is flagged.
                                if (string.IsNullOrWhiteSpace(ledgerName) && !string.IsNullOrWhiteSpace(journalSpreadSheet.ActiveSheet.Range[i, j + 2].Value))
                                {
                                    this.journalSpreadSheet.ActiveSheet.Range[i, j + 1].AddComment().Text = "Kindly select valid ledger name.";
                                    this.journalSpreadSheet.ActiveGrid.InvalidateCell(i, j + 1);
                                    result = false;
                                }
                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validating input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The label reports the rows of ResultDataTable after ReadData, unlike SetTotalRecords,
        /// which counts from the sheet.
        /// </summary>
        private void PopulateSummary()
        {
            try
            {
                if (this.ResultDataTable != null)
                {
                    lblTotalRecord.Text = "Total Records: " + this.ResultDataTable.Rows.Count.ToString();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating summary. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Splits data rows into voucher groups keyed 1, 2, 3 and so on. A blank row closes the
        /// current group, and two blank rows in a row close it and end the scan. For example, data
        /// in rows 3-4 and 6-7 with rows 8-9 blank gives {1: [3, 4], 2: [6, 7]}. A blank row 3
        /// yields an empty group 1, which callers skip by checking the count. A group enters the
        /// map only when a blank row follows it.
        /// </summary>
        private Dictionary<int, List<int>> GetGroupRecords()
        {
            try
            {
                Dictionary<int, List<int>> map = new Dictionary<int, List<int>>();
                if (this.journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0) { return map; }
                int index = 1;
                List<int> indices = new List<int>();
                int totalRows = this.journalSpreadSheet.ActiveGrid.RowCount;
                int totalCols = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for (int i = actualDataStartRow; i <= totalRows; i++)
                {
                    // Two consecutive blank records end the data
                    if (journalSpreadSheet.ActiveSheet.Range[i, 1, i, totalCols].IsBlank && journalSpreadSheet.ActiveSheet.Range[i + 1, 1, i + 1, totalCols].IsBlank)
                    {
                        // The group is stored before breaking, so the last voucher before the end
                        // marker is kept.
                        map[index] = indices;
                        ++index;
                        indices = new List<int>();
                        break;
                    }

                    else if (journalSpreadSheet.ActiveSheet.Range[i, 1, i, totalCols].IsBlank)
                    {
                        map[index] = indices;
                        ++index;
                        indices = new List<int>();
                        continue;
                    }

                    indices.Add(i);
                }

                return map;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while grouping the records. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Balances each voucher group. Every Debit_Amount and Credit_Amount column, matched by
        /// row-1 prefix, is summed over the group's rows, and debit minus credit is written into
        /// the Control Check column of the group's first row. For example, debits 100 and 50
        /// against a credit of 150 write 0; against 140 they write 10, add a comment and make the
        /// result false. An old comment is removed once the group balances.
        /// </summary>
        private bool SetAndHighlightControlCheck()
        {
            try
            {
                int totalRows = this.journalSpreadSheet.ActiveGrid.RowCount;
                int totalCols = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int i = 0; i < totalCols; i++)
                {
                    // Exact match on Control Check; the index is kept in a field and used for
                    // every write below.
                    if ("Control Check".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        this.controlSpaceCheckColumnIndex = i + 1;
                        break;
                    }
                }

                bool result = true;

                Dictionary<int, List<int>> map = GetGroupRecords();
                foreach (int key in map.Keys)
                {
                    List<int> indices = map[key];
                    decimal creditSum = 0;
                    decimal debitSum = 0;
                    foreach (int index in indices)
                    {

                        for (int i = 0; i < totalCols; i++)
                        {
                            if (journalSpreadSheet.ActiveSheet.Range[actualDataStartRow - 2, i + 1].Value.ToUpper().StartsWith("Debit_Amount".ToUpper()))
                            {
                                string cellvalue = journalSpreadSheet.ActiveSheet.Range[index, i + 1].Value;
                                // Cells that are blank or not numbers add nothing to the sums.
                                if (!string.IsNullOrWhiteSpace(cellvalue) && decimal.TryParse(cellvalue, out decimal value))
                                {
                                    debitSum += value;
                                }
                            }
                            if (journalSpreadSheet.ActiveSheet.Range[actualDataStartRow - 2, i + 1].Value.ToUpper().StartsWith("Credit_Amount".ToUpper()))
                            {
                                string cellvalue = journalSpreadSheet.ActiveSheet.Range[index, i + 1].Value;
                                if (!string.IsNullOrWhiteSpace(cellvalue) && decimal.TryParse(cellvalue, out decimal value))
                                {
                                    creditSum += value;
                                }
                            }
                        }
                    }

                    // Empty groups, such as one produced by a blank row 3, get no Control Check
                    // value.
                    if (indices.Count > 0)
                    {
                        decimal difference = debitSum - creditSum;
                        journalSpreadSheet.ActiveSheet.Range[indices[0], this.controlSpaceCheckColumnIndex].Value = difference.ToString();
                        this.journalSpreadSheet.ActiveGrid.InvalidateCell(indices[0], this.controlSpaceCheckColumnIndex);

                        if (difference != 0)
                        {
                            result = false;
                            journalSpreadSheet.ActiveSheet.Range[indices[0], this.controlSpaceCheckColumnIndex].AddComment().Text = "Sum Of Credit and Debit Amount should be 0.";
                            this.journalSpreadSheet.ActiveGrid.InvalidateCell(indices[0], this.controlSpaceCheckColumnIndex);
                        }
                        else if (journalSpreadSheet.ActiveSheet.Range[indices[0], this.controlSpaceCheckColumnIndex].Comment != null)
                        {
                            journalSpreadSheet.ActiveSheet.Range[indices[0], this.controlSpaceCheckColumnIndex].Comment.Remove();
                            this.journalSpreadSheet.ActiveGrid.InvalidateCell(indices[0], this.controlSpaceCheckColumnIndex);
                        }
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting and highlighting control check. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Sheet-wide ledger check used after new ledgers are created. It finds the first header
        /// starting with Ledger_Name and, for each non-blank data row, comments a name that matches
        /// no ledger (ignoring case) or removes the old comment when it now matches. Blank names
        /// count as valid.
        /// </summary>
        private void HighlightMissingLedgerName()
        {
            try
            {
                int totalRows = this.journalSpreadSheet.ActiveGrid.RowCount;
                if (totalRows > 0)
                {
                    int totalCols = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < totalCols; i++)
                    {
                        if (journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText.StartsWith("Ledger_Name"))
                        {
                            ledgerNameColumnIndex = i + 1;
                            break;
                        }
                    }

                    if (ledgerNameColumnIndex != -1 && ledgersMap.ContainsKey("ALL"))
                    {
                        List<Ledger> ledgers = ledgersMap["ALL"];
                        for (int i = actualDataStartRow; i < totalRows; i++)
                        {
                            // Skip the blank records
                            if (!journalSpreadSheet.ActiveSheet.Range[i, 1, i, totalCols].IsBlank)
                            {
                                string ledgerName = journalSpreadSheet.ActiveSheet.Range[i, ledgerNameColumnIndex].Value;
                                bool isValid = false;
                                foreach (Ledger l in ledgers)
                                {
                                    if (string.IsNullOrWhiteSpace(ledgerName) || (l != null && !string.IsNullOrWhiteSpace(l.Name) && ledgerName.ToUpper().Equals(l.Name.ToUpper())))
                                    {
                                        isValid = true;
                                        break;
                                    }
                                }

                                if (!isValid)
                                {
                                    this.journalSpreadSheet.ActiveSheet.Range[i, ledgerNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                                    this.journalSpreadSheet.ActiveGrid.InvalidateCell(i, ledgerNameColumnIndex);
                                }
                                else if (journalSpreadSheet.ActiveSheet.Range[i, ledgerNameColumnIndex].Comment != null)
                                {
                                    journalSpreadSheet.ActiveSheet.Range[i, ledgerNameColumnIndex].Comment.Remove();
                                    this.journalSpreadSheet.ActiveGrid.InvalidateCell(i, ledgerNameColumnIndex);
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
        /// Runs the verification checks in order. A grid with fewer than actualDataStartRow - 1
        /// rows fails at once; then come ledgers, group balances and the Status column. Each check
        /// runs even after an earlier one fails, so all problems get comments, and errorMessage
        /// holds the message of the last check that failed.
        /// </summary>
        private bool ValidateInputDataAndSetError(out string errorMessage)
        {
            try
            {
                bool result = true;
                errorMessage = string.Empty;
                statusColumnIndex = -1;
                int totalRows = this.journalSpreadSheet.ActiveGrid.RowCount;
                if (totalRows < actualDataStartRow - 1)
                {
                    errorMessage = "Journal sheet is invalid and has does not have column values.";
                    return false;
                }
                // An empty used range passes without any checks.
                if (this.journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0) { return result; }

                if (!ValidationInputLedgers())
                {
                    errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                    result = false;
                }

                if (!SetAndHighlightControlCheck())
                {
                    errorMessage = "Sum Of Credit and Debit Amount should be 0.";
                    result = false;
                }

                // Status rows are walked up to the used-range row count, not the grid row count
                // read above.
                int totalRows1 = this.journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int totalCols = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int i = 0; i < totalCols; i++)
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

                if (statusColumnIndex != -1)
                {
                    for (int i = actualDataStartRow; i < totalRows1 + 1; i++)
                    {
                        string cellValue = journalSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].DisplayText;
                        // Only blank or NotStarted statuses pass, so a sheet still holding results
                        // from an earlier upload fails verification until those statuses are
                        // cleared or set to NotStarted.
                        if (!string.IsNullOrWhiteSpace(cellValue) && !"NotStarted".Equals(cellValue))
                        {
                            journalSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].AddComment().Text = "Status value is incorrect. It should be NotStarted or blank.";
                            this.journalSpreadSheet.ActiveGrid.InvalidateCell(i, statusColumnIndex);

                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            result = false;
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while marking error for invalid input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Shared by Verify (true) and Upload (false). Saves the sheet to
        /// Input\&lt;ddMMyyyy_HHmmss&gt;.csv under the app data folder, points
        /// EntityMetadata.FilePath at it, rebuilds the pre-processors, lets the loader validate and
        /// read the file into ResultDataTable, then rebuilds all cell comments through
        /// ValidateInputDataAndSetError. Returns true only when every check passes; rounding and
        /// the success dialog happen only for Verify.
        /// </summary>
        private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp)
        {
            try
            {
                invalidLedgers.Clear();
                string inputFileFolderPath = Path.Combine(AppDataFolder, @"Input");
                // The file name has second resolution, so two runs within the same second write to
                // the same path.
                string inputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                string inputFilePath = Path.Combine(inputFileFolderPath, inputFileName);
                SaveInputFile(inputFilePath);
                // The path is set before SetPreProcessors, so the loader built there is given
                // metadata that points at this file.
                this.EntityMetadata.FilePath = inputFilePath;

                SetPreProcessors();
                // CreateTableSchema replaces the previous table, so results of an earlier run are
                // dropped.
                this.ResultDataTable = PreProcessorLoader.CreateTableSchema();
                if (!PreProcessorLoader.ValidateInput(this.ResultDataTable, out string message))
                {
                    ShowErrorMessage(message, true);
                    return false;
                }
                if (showSuccessPopUp)
                {
                    RoundOffColumn();
                }
                // ReadData fills the table from the saved file, not from the live control.
                PreProcessorLoader.ReadData(this.ResultDataTable, inputFilePath);
                PopulateSummary();

                // All comments are removed first so every comment shown afterwards comes from this
                // run; the checks below add them back.
                journalSpreadSheet.ActiveSheet.Comments.Clear();
                journalSpreadSheet.ActiveGrid.Invalidate();
                if (!ValidateInputDataAndSetError(out string errMsg))
                {
                    if (invalidCreditDebitLedgers != null && invalidCreditDebitLedgers.Count() > 0)
                    {
                        // Distinct makes the dialog count names, not occurrences: three rows with
                        // the same unknown ledger ask about one ledger.
                        invalidCreditDebitLedgers = invalidCreditDebitLedgers.Distinct().ToList();
                        if (MessageBox.Show(string.Format("{0} ledgers are not available in Tally. Do you want to create it?", invalidCreditDebitLedgers.Count()), "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                        {
                            // Each missing name is offered for creation under the parent group
                            // Sundry Debtors. The form is modeless, and its NewLedgerCreated event
                            // reloads ledgers and re-highlights names on this sheet. Returning
                            // false here stops an upload as well.
                            List<LedgerCreation> missingCreditDebitLedgers = invalidCreditDebitLedgers.Select(l => new LedgerCreation { Name = l, Parent = "Sundry Debtors" }).ToList();
                            CreateNewLedgerForm createNewLedgerForm = new CreateNewLedgerForm(uiHelper, this.EntityMetadata, missingCreditDebitLedgers);
                            createNewLedgerForm.NewLedgerCreated += CreateLedgersForm_NewLedgerCreated;
                            createNewLedgerForm.Show();
                            return false;
                        }
                    }
                    ShowErrorMessage(errMsg, true);
                    return false;
                }

                if (showSuccessPopUp)
                {
                    ShowSuccessMessage("Verification process is completed successfully. No Error found.");
                }
                return true;
            }
            catch (global::Utility.ExceptionHelper.DuplicateColumnException dcEx)
            {
                string errMessage = "Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(dcEx);
                _logger.Error(errMessage);
                // Rethrown unchanged so Verify and Upload can show the duplicated header name.
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating the result datatable. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }


        /// <summary>
        /// Runs when the create-ledger form reports new ledgers: refetches ALL, if it was loaded,
        /// and redoes the sheet-wide ledger highlight, which removes comments from names that now
        /// exist.
        /// </summary>
        private void CreateLedgersForm_NewLedgerCreated(object sender, EventArgs e)
        {
            try
            {
                if (this.ledgersMap.ContainsKey("ALL"))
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
        /// Saves the current sheet as the company template and then clears its data rows, so the
        /// Recent Format toggle reopens this layout with headers and no data. Errors are only
        /// logged, so an upload goes on even when the template cannot be saved.
        /// </summary>
        private void SaveTemplateFile()
        {
            try
            {
                fileUtility.CreateFolder(CompanyTemplateFolderPath);
                journalSpreadSheet.SaveAs(CompanyTemplateFilePath);
                ClearTemplateFile(CompanyTemplateFilePath);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        #region Upload
        /// <summary>
        /// Validates without rounding or success popup, stops on failure or an empty table, saves
        /// the company template, then sends one request per voucher group. Afterwards statuses are
        /// copied back to the sheet, ResultDataTable is exported to
        /// Output\&lt;ddMMyyyy_HHmmss&gt;.csv under the app data folder, and the user may open that
        /// file.
        /// </summary>
        private void btnUpload_Click(object sender, EventArgs e)
        {
            try
            {
                bool isValid = PopulateResultDataTableAndValidateData(false);
                if (!isValid) { return; }
                if (this.ResultDataTable.Rows.Count == 0)
                {
                    ShowErrorMessage("No data found to upload. Kindly enter valid data.", true);
                    return;
                }

                // The template is saved after validation, so only a layout that passed validation
                // becomes the Recent Format template.
                SaveTemplateFile();

                string outputFileFolderPath = Path.Combine(AppDataFolder, @"Output");
                string outputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                string outputFilePath = Path.Combine(outputFileFolderPath, outputFileName);
                int rowIndex = 1;

                // Groups are taken from the sheet as it stands; their row numbers index
                // ResultDataTable below.
                Dictionary<int, List<int>> indices = GetGroupRecords();

                // The bar counts groups, one step per request.
                ShowProgressBar("Upload", indices.Keys.Count, false);
                foreach (int key in indices.Keys)
                {
                    List<int> index = indices[key];

                    List<DataRow> rows = new List<DataRow>();
                    // rowIndex numbers groups, not sheet rows, in these log lines.
                    _logger.Info(string.Format("*****************START PROCESSING ROW #{0}***********************", rowIndex));
                    if (index.Count > 0)
                    {
                        foreach (int i in index)
                        {
                            // Sheet row i maps to table row i - actualDataStartRow, so sheet row 6
                            // reads table row 3; this depends on the loader keeping one table row
                            // for each sheet row from row 3.
                            DataRow processedRow = ResultDataTable.Rows[i - actualDataStartRow];
                            rows.Add(processedRow);
                            Validator.Validate(processedRow, EntityMetadata);

                            // The row is already in the group list, so this test skips only
                            // preprocessing; a row with another status still goes to Upload with
                            // its group.
                            if (!"NotStarted".Equals(processedRow["Status"].ToString()))
                            {
                                _logger.Info(string.Format("*****************ROW #{0} IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************", rowIndex));
                                continue;
                            }
                            if (this.PreProcessorUploader != null)
                            {
                                _logger.Info("Start Preprocessing the row.");
                                PreProcessorUploader.Process(processedRow);
                                _logger.Info("Successfull preprocessed the row.");
                            }
                        }
                    }

                    // An empty group sends nothing because Upload logs and returns; a failure
                    // marks only the group's first row Failed.
                    Upload(rows);
                    IncrementProgressBarValue(1);
                    _logger.Info(string.Format("*****************END PROCESSING ROW #{0}***********************", rowIndex));
                    ++rowIndex;
                }

                int successCount = 0, failureCount = 0;

                // Writes the Status and StatusComments of processed rows back onto the sheet
                // before the table is exported.
                PopulateUploadStatusDetails(out successCount, out failureCount);

                this.uiHelper.Export(outputFilePath, ResultDataTable);

                if (MessageBox.Show("Upload Completed!.\nResult CSV is also generated at " + outputFilePath + ". Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    // Opens the CSV with the program the shell associates with the file type.
                    System.Diagnostics.Process.Start(outputFilePath);
                }
            }
            catch (global::Utility.ExceptionHelper.DuplicateColumnException dcEx)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(dcEx));
                ShowErrorMessage("Sales With Inventory sheet has duplicate header: " + dcEx.ColumnName, true);
            }
            catch (Exception ex)
            {
                string message = "Exception while uploading the file. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Copies results from ResultDataTable to the sheet row by row, table row k going to sheet
        /// row actualDataStartRow + k. Only rows whose Status is non-blank and not NotStarted are
        /// written. Failed gets a red Status cell and any other status a green one, both with white
        /// centred text, and the matching counter goes up.
        /// </summary>
        private void PopulateUploadStatusDetails(out int successCount, out int failedCount)
        {
            try
            {
                int index = actualDataStartRow;

                successCount = 0;
                failedCount = 0;
                int totalCols = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // Header positions are read again so the writes below use the columns of the sheet
                // now open.
                for (int i = 0; i < totalCols; i++)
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
                    if (row["Status"] != null && !string.IsNullOrWhiteSpace(row["Status"].ToString()) && !"NotStarted".Equals(row["Status"]))
                    {
                        string status = row["Status"] == null ? "" : row["Status"].ToString();
                        this.journalSpreadSheet.ActiveSheet.Range[index, statusColumnIndex].Value = status;
                        this.journalSpreadSheet.ActiveSheet.Range[index, statusCommentsColumnIndex].Value = row["StatusComments"].ToString();
                        // Only the exact value Failed turns red; any other non-blank status counts
                        // as a success.
                        this.journalSpreadSheet.ActiveSheet.Range[index, statusColumnIndex].CellStyle.Color = "Failed".Equals(status) ? Color.Red : Color.Green;
                        this.journalSpreadSheet.ActiveSheet.Range[index, statusColumnIndex].CellStyle.Font.Color = Syncfusion.XlsIO.ExcelKnownColors.White;
                        this.journalSpreadSheet.ActiveSheet.Range[index, statusColumnIndex].CellStyle.HorizontalAlignment = Syncfusion.XlsIO.ExcelHAlign.HAlignCenter;
                        this.journalSpreadSheet.ActiveSheet.Range[index, statusColumnIndex].CellStyle.FillPattern = Syncfusion.XlsIO.ExcelPattern.Angle;
                        this.journalSpreadSheet.ActiveGrid.InvalidateCell(index, statusColumnIndex);
                        this.journalSpreadSheet.ActiveGrid.InvalidateCell(index, statusCommentsColumnIndex);
                        if ("Failed".Equals(status))
                        {
                            ++failedCount;
                        }
                        else
                        {
                            ++successCount;
                        }
                    }
                    // The sheet row advances for every table row, written or not, to keep both in
                    // step.
                    ++index;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating the upload status details. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Sends one voucher group as one request. The TransactionType of the group's first row
        /// decides the request kind, and only JOURNAL, ignoring case, is handled. A failure while
        /// building or sending marks only that first row Failed with the exception text in
        /// StatusComments; nothing is rethrown, so the upload loop goes on to the next group.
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
                DataRow row = rows[0];
                try
                {
                    string transactiontype = row["TransactionType"].ToString();
                    if (string.IsNullOrWhiteSpace(transactiontype))
                    {
                        throw new Exception("Invalid Transaction Type. It is null, empty or whitespace.");
                    }
                    string requestString = string.Empty;

                    if ("JOURNAL".Equals(transactiontype, StringComparison.InvariantCultureIgnoreCase))
                    {
                        requestString = GetJournalRequest(rows);
                    }
                    else throw new Exception("Invalid Transaction Type.");

                    if (!string.IsNullOrWhiteSpace(requestString))
                    {
                        // A blank request is not sent; the group's rows go to uiHelper.SendRequest
                        // along with the request text.
                        uiHelper.SendRequest(rows, requestString);
                    }
                }
                catch (Exception ex)
                {
                    string message = "Exception while uploading the data into tally. Exception: " + ExceptionUtility.GetExceptionDetail(ex);

                    row["StatusComments"] = message;
                    row["Status"] = "Failed";
                    _logger.Error(message);
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while uploading the data into tally. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
            }
        }

        /// <summary>
        /// Builds the journal XML from three embedded templates: the body and one entry template
        /// each for credit and debit lines. Header placeholders come from the group's first row,
        /// then each row adds entries for its Ledger_Name and amounts. Entries are inserted right
        /// after the last closing INVOICEEXPORTLIST.LIST tag, so the debit block ends up before the
        /// credit entries, and because each credit is inserted at the same point, credits appear in
        /// reverse row order.
        /// </summary>
        private string GetJournalRequest(List<DataRow> rows)
        {
            try
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                // A resource name that does not match an embedded file gives a null stream, and
                // the StreamReader constructor then throws.
                StreamReader textStreamReader = new StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.JournalBody.xml"));
                StreamReader creditEntryStreamReader = new StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicJournalCreditEntry.xml"));
                StreamReader debitEntryStreamReader = new StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicJournalDebitEntry.xml"));
                string requestString = string.Empty;
                string creditEntryString = string.Empty;
                string debitEntryString = string.Empty;
                using (textStreamReader)
                {
                    requestString = textStreamReader.ReadToEnd();
                }
                using (creditEntryStreamReader)
                {
                    creditEntryString = creditEntryStreamReader.ReadToEnd();
                }
                using (debitEntryStreamReader)
                {
                    debitEntryString = debitEntryStreamReader.ReadToEnd();
                }

                if (rows.Count > 0)
                {
                    DataRow row = rows[0];
                    var refNumberIndex = row.Table.Columns["Voucher_Number"].Ordinal;
                    string companyName = row["CompanyName"].ToString();
                    // Each value passes through HandleSpecialCharacterForRequest before it goes
                    // into the XML text.
                    requestString = requestString.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(companyName));
                    // The date is written as eight digits, year then month then day; a Date that
                    // Convert.ToDateTime cannot read throws, and Upload then marks the group
                    // Failed.
                    requestString = requestString.Replace("@VoucherDate", Convert.ToDateTime(row["Date"]).ToString("yyyyMMdd"));
                    requestString = requestString.Replace("@VoucherType", stringUtility.HandleSpecialCharacterForRequest(row["Voucher_Type"].ToString()));
                    requestString = requestString.Replace("@VoucherNumber", stringUtility.HandleSpecialCharacterForRequest(row["Voucher_Number"].ToString()));
                    requestString = requestString.Replace("@Narration", stringUtility.HandleSpecialCharacterForRequest(row["Narration"].ToString()));
                }

                // The insert point is computed once, after the header replacements; every later
                // Insert uses this same offset.
                int lastIndex = requestString.LastIndexOf("</INVOICEEXPORTLIST.LIST>") + "</INVOICEEXPORTLIST.LIST>".Length;
                string debitEntries = string.Empty;

                foreach (DataRow row in rows)
                {
                    string acctName = string.Empty;
                    // Columns are walked in table order and acctName is set when Ledger_Name is
                    // reached, so an amount column adds an entry only if Ledger_Name comes before
                    // it in the schema.
                    for (int i = 0; i < row.Table.Columns.Count; i++)
                    {
                        string currentColumn = row.Table.Columns[i].ColumnName;
                        if (currentColumn.Equals("Ledger_Name"))
                        {
                            acctName = row[currentColumn].ToString();
                        }
                        else if (currentColumn.Contains("Debit_Amount"))
                        {
                            if (!string.IsNullOrWhiteSpace(acctName) && decimal.TryParse(row[currentColumn].ToString(), out decimal value))
                            {
                                // Debit amounts are sent negated, so 250 becomes -250; credit
                                // amounts are sent as typed.
                                value = decimal.MinusOne * value;

                                debitEntries = debitEntries + debitEntryString + Environment.NewLine;

                                // The amount placeholder is replaced before the name placeholder
                                // because @DebitAccount1 is a prefix of @DebitAccount1Amount; the
                                // other order would put the name into the amount tag. Earlier
                                // entries have no placeholders left, so Replace over the
                                // accumulated text affects only the new entry.
                                debitEntries = debitEntries.Replace("@DebitAccount1Amount", stringUtility.HandleSpecialCharacterForRequest(value.ToString()));
                                debitEntries = debitEntries.Replace("@DebitAccount1", stringUtility.HandleSpecialCharacterForRequest(acctName));

                            }
                        }
                        else if (currentColumn.Contains("Credit_Amount") && !string.IsNullOrWhiteSpace(acctName))
                        {
                            string cellAmount = row[currentColumn].ToString();

                            if (decimal.TryParse(cellAmount, out decimal value))
                            {
                                // Each credit entry is inserted into the request at once and its
                                // placeholders are filled before the next one is added.
                                requestString = requestString.Insert(lastIndex, creditEntryString);

                                // Same prefix rule as on the debit side; the amount is sent as the
                                // original cell text, not the parsed decimal.
                                requestString = requestString.Replace("@CreditAccount1Amount", stringUtility.HandleSpecialCharacterForRequest(cellAmount));
                                requestString = requestString.Replace("@CreditAccount1", stringUtility.HandleSpecialCharacterForRequest(acctName));
                            }
                        }
                    }
                }
                // The debit block goes in last at the same offset, in front of all credit entries.
                requestString = requestString.Insert(lastIndex, debitEntries);

                return requestString;
            }
            catch (Exception ex)
            {
                string message = "Exception while getting contra data. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                throw;
            }
        }
        #endregion

        #region Spreadsheet events
        /// <summary>
        /// Nothing to do on toggle: CsvTemplateFilePath reads the toggle each time, so the choice
        /// takes effect at the next Load.
        /// </summary>
        private void toggleResetButton_ToggleStateChanged(object sender, Syncfusion.Windows.Forms.Tools.ToggleStateChangedEventArgs e)
        {
        }

        /// <summary>
        /// Runs after every Open, from Load and from ReloadFailedEntries. It selects the first
        /// worksheet and then, when the load produced grids, resets status colours, adds date and
        /// decimal validation, hooks the cell events, applies the 0.00 format and writes any
        /// imported entries.
        /// </summary>
        private void journalSpreadSheet_WorkbookLoaded(object sender, WorkbookLoadedEventArgs args)
        {
            try
            {
                if (journalSpreadSheet.Workbook != null && journalSpreadSheet.Workbook.Worksheets != null && journalSpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    this.journalSpreadSheet.ActiveSheet = this.journalSpreadSheet.Workbook.Worksheets[0];
                }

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
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Writes imported journal entries onto the opened sheet. Below
        /// IntegerConstant.MaxRowCapacity entries, each entry's ledger lines fill consecutive rows
        /// from row 3 with Date as dd-MMM-yy, Voucher_Number, Ledger_Name, and the amount under
        /// Debit_Amount or Credit_Amount by PostingType, ignoring case. One blank row follows each
        /// entry, the separator GetGroupRecords expects: entries with 2 and 3 lines fill rows 3-4
        /// and 6-8. At or above the limit the entries go to a CSV instead.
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
                // The limit compares the number of entries, not the number of ledger lines.
                if (JournalEntities.Count < IntegerConstant.MaxRowCapacity)
                {
                    // Indices are reset so a header that is absent from this sheet is reported
                    // instead of a position from an earlier scan being reused.
                    dateColumnIndex = -1;
                    ledgerNameColumnIndex = -1;
                    creditAmountColumnIndex = -1;
                    debitAmountColumnIndex = -1;
                    voucherNumberColumnIndex = -1;

                    if (journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0) { return; }
                    int totalCols = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    // Headers must match exactly here, unlike the prefix matches used by
                    // validation.
                    for (int i = 0; i < totalCols; i++)
                    {
                        if ("Date".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                        {
                            dateColumnIndex = i + 1;
                        }
                        else if ("Voucher_Number".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                        {
                            voucherNumberColumnIndex = i + 1;
                        }
                        else if ("Ledger_Name".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                        {
                            ledgerNameColumnIndex = i + 1;
                        }
                        if ("Credit_Amount".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                        {
                            creditAmountColumnIndex = i + 1;
                        }
                        if ("Debit_Amount".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                        {
                            debitAmountColumnIndex = i + 1;
                        }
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
                    if (dateColumnIndex != -1 && voucherNumberColumnIndex != -1 && ledgerNameColumnIndex != -1 && creditAmountColumnIndex != -1 && debitAmountColumnIndex != -1)
                    {
                        int index = actualDataStartRow;
                        foreach (JournalEntity journalEntity in JournalEntities)
                        {
                            if (journalEntity != null && journalEntity.JournalLedgerEntities != null && journalEntity.JournalLedgerEntities.Any())
                            {
                                foreach (JournalLedgerEntity journalLedgerEntity in journalEntity.JournalLedgerEntities)
                                {
                                    journalSpreadSheet.ActiveSheet.Range[index, dateColumnIndex].Value = journalEntity.TransactionDate.ToString("dd-MMM-yy") ?? string.Empty;
                                    journalSpreadSheet.ActiveGrid.InvalidateCell(index, dateColumnIndex);
                                    journalSpreadSheet.ActiveSheet.Range[index, voucherNumberColumnIndex].Value = journalEntity.VoucherNumber ?? string.Empty;
                                    journalSpreadSheet.ActiveGrid.InvalidateCell(index, voucherNumberColumnIndex);
                                    journalSpreadSheet.ActiveSheet.Range[index, ledgerNameColumnIndex].Value = journalLedgerEntity.LedgerName ?? string.Empty;
                                    journalSpreadSheet.ActiveGrid.InvalidateCell(index, ledgerNameColumnIndex);
                                    // A PostingType other than Debit or Credit leaves both amount
                                    // cells empty for that line.
                                    if ("Debit".Equals(journalLedgerEntity.PostingType, StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        journalSpreadSheet.ActiveSheet.Range[index, debitAmountColumnIndex].Value = journalLedgerEntity.Amount.ToString() ?? string.Empty;
                                        journalSpreadSheet.ActiveGrid.InvalidateCell(index, debitAmountColumnIndex);
                                    }
                                    else if ("Credit".Equals(journalLedgerEntity.PostingType, StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        journalSpreadSheet.ActiveSheet.Range[index, creditAmountColumnIndex].Value = journalLedgerEntity.Amount.ToString() ?? string.Empty;
                                        journalSpreadSheet.ActiveGrid.InvalidateCell(index, creditAmountColumnIndex);
                                    }

                                    index++;
                                }
                                // The extra step leaves the blank separator row; an entry with no
                                // ledger lines adds no row at all.
                                index++;
                            }
                        }
                    }
                }
                else
                {
                    string sheetPath = GenerateSheetToImportData();
                    if (MessageBox.Show("Journal Import Sheet is successfully created at " + sheetPath + ".. Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        System.Diagnostics.Process.Start(sheetPath);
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
        /// Column layout of the import CSV; Ledger_Name comes before both amount columns, the order
        /// GetJournalRequest needs to pair amounts with a ledger.
        /// </summary>
        private DataTable GenerateDataTable()
        {
            try
            {
                DataTable dataTable = new DataTable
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
                return dataTable;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while generating data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Export path for large imports: the same row layout as LoadImportedJournalEntities, but
        /// built in a DataTable and written by uiHelper.Export to
        /// Import\Journal_&lt;ddMMyyyy_HHmmss&gt;.csv under the app data folder. The full file path
        /// is returned.
        /// </summary>
        private string GenerateSheetToImportData()
        {
            try
            {
                DataTable dataTable = GenerateDataTable();

                foreach (JournalEntity journalEntity in JournalEntities)
                {
                    if (journalEntity != null && journalEntity.JournalLedgerEntities != null && journalEntity.JournalLedgerEntities.Any())
                    {
                        foreach (JournalLedgerEntity journalLedgerEntity in journalEntity.JournalLedgerEntities)
                        {
                            DataRow dataRow = dataTable.NewRow();
                            dataRow["Date"] = journalEntity.TransactionDate.ToString("dd-MMM-yy");
                            dataRow["Voucher_Number"] = journalEntity.VoucherNumber;
                            dataRow["Ledger_Name"] = journalLedgerEntity.LedgerName ?? string.Empty;
                            if ("Debit".Equals(journalLedgerEntity.PostingType, StringComparison.InvariantCultureIgnoreCase))
                            {
                                dataRow["Debit_Amount"] = journalLedgerEntity.Amount.ToString() ?? string.Empty;
                                dataRow["Credit_Amount"] = string.Empty;
                            }
                            else if ("Credit".Equals(journalLedgerEntity.PostingType, StringComparison.InvariantCultureIgnoreCase))
                            {
                                dataRow["Credit_Amount"] = journalLedgerEntity.Amount.ToString() ?? string.Empty;
                                dataRow["Debit_Amount"] = string.Empty;
                            }
                            dataTable.Rows.Add(dataRow);
                        }
                    }
                    // A blank row follows every entry, including entries that produced no lines.
                    DataRow blankRow = dataTable.NewRow();
                    dataTable.Rows.Add(blankRow);
                }
                string errorSheetFolderPath = Path.Combine(AppDataFolder, @"Import");
                string errorSheetName = @"Journal_" + DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                errorSheetFolderPath = Path.Combine(errorSheetFolderPath, errorSheetName);
                this.uiHelper.Export(errorSheetFolderPath, dataTable);
                return errorSheetFolderPath;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while generating sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Sets the display format 0.00 on Debit_Amount and Credit_Amount columns (exact header)
        /// from row 3 up to row RowCount - 1; it changes how values are shown, not the stored
        /// values.
        /// </summary>
        private void SetNumberFormat()
        {
            try
            {
                int totalRows = this.journalSpreadSheet.ActiveGrid.RowCount;
                int totalCols = journalSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                List<int> creditColumnIndex = new List<int>();

                for (int i = 0; i < totalCols; i++)
                {
                    if ("Debit_Amount".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText) || "Credit_Amount".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        creditColumnIndex.Add(i + 1);
                    }
                }

                foreach (int j in creditColumnIndex)
                {
                    for (int i = actualDataStartRow; i < totalRows; i++)
                    {
                        journalSpreadSheet.ActiveSheet.Range[i, j].NumberFormat = "0.00";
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
        /// Hooks the editing, paste, key, scroll and column-insert handlers onto the grid and sheet
        /// of the workbook just loaded; it is called from WorkbookLoaded.
        /// </summary>
        private void SetCellEvents()
        {
            try
            {
                this.journalSpreadSheet.ActiveGrid.CurrentCellBeginEdit += new Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellBeginEditEventHandler(ActiveGrid_CurrentCellBeginEdit);
                this.journalSpreadSheet.ActiveGrid.CurrentCellEndEdit += new Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellEndEditEventHandler(ActiveGrid_CurrentCellEndEdit);
                this.journalSpreadSheet.ActiveSheet.CellValueChanged += ActiveSheet_CellValueChanged;
                this.journalSpreadSheet.CopyPaste.Pasted += CopyPaste_Pasted;
                this.journalSpreadSheet.ActiveGrid.PreviewKeyDown += ActiveGrid_PreviewKeyDown;
                this.journalSpreadSheet.ActiveGrid.VScrollBar.ValueChanged += VScrollBar_ValueChanged;
                this.journalSpreadSheet.ActiveGrid.Model.ColumnsInserted += new Syncfusion.Windows.Forms.CellGrid.Helpers.GridRangeInsertedEventHandler(Model_ColumnsInserted);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting read only columns in sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Runs only with a non-empty grid, and again after the scroll handler adds rows so the new
        /// rows get the same validation.
        /// </summary>
        private void SetDataTypeOnSheet()
        {
            try
            {
                if (this.journalSpreadSheet.ActiveGrid.RowCount > 0)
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
        /// "Greater or equal to 1", the first spreadsheet date serial, admits any date. The Stop
        /// style rejects entries that are not dates. Only the first Date column is covered.
        /// </summary>
        private void SetOrderDateColumnDataType()
        {
            try
            {
                if (journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0) { return; }
                int totalRows = this.journalSpreadSheet.ActiveGrid.RowCount;
                if (totalRows > 0)
                {
                    int totalCols = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < totalCols; i++)
                    {
                        if ("Date".Equals(journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                        {
                            dateColumnIndex = i + 1;
                            break;
                        }
                    }
                    if (dateColumnIndex == -1)
                    {
                        ShowErrorMessage("Date column does not exists.", true);
                        return;
                    }
                    // Validation is set cell by cell from row 3 to the grid's row count inclusive.
                    for (int i = actualDataStartRow; i < totalRows + 1; i++)
                    {
                        Syncfusion.XlsIO.IDataValidation dateValidation = journalSpreadSheet.ActiveSheet.Range[i, dateColumnIndex].DataValidation;
                        dateValidation.AllowType = Syncfusion.XlsIO.ExcelDataType.Date;
                        dateValidation.ErrorBoxText = "Only Date values are allowed.";
                        dateValidation.ErrorBoxTitle = "Error";
                        dateValidation.ErrorStyle = Syncfusion.XlsIO.ExcelErrorStyle.Stop;
                        dateValidation.CompareOperator = Syncfusion.XlsIO.ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        dateValidation.FirstFormula = "1";
                        dateValidation.ShowPromptBox = true;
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
        /// Adds decimal validation to every column whose header starts with Debit_Amount or
        /// Credit_Amount, from row 3 to the grid's row count. The lower bound is decimal.MinValue,
        /// so any decimal passes and the Stop style rejects only entries that are not numbers.
        /// </summary>
        private void SetColumnDataType()
        {
            try
            {
                int totalRows = this.journalSpreadSheet.ActiveGrid.RowCount;
                if (journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0) { return; }
                int totalCols = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                List<int> decimalColumnIndex = new List<int>();

                for (int i = 0; i < totalCols; i++)
                {
                    if (journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText.StartsWith("Debit_Amount") || journalSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText.StartsWith("Credit_Amount"))
                    {
                        decimalColumnIndex.Add(i + 1);
                    }
                }

                foreach (int j in decimalColumnIndex)
                {
                    for (int i = actualDataStartRow; i < totalRows + 1; i++)
                    {
                        // Data Validation on cell for the column
                        Syncfusion.XlsIO.IDataValidation oDataValidation = journalSpreadSheet.ActiveSheet.Range[i, j].DataValidation;
                        oDataValidation.AllowType = Syncfusion.XlsIO.ExcelDataType.Decimal;
                        oDataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        oDataValidation.ErrorBoxTitle = "Error";
                        oDataValidation.ErrorStyle = Syncfusion.XlsIO.ExcelErrorStyle.Stop;
                        oDataValidation.CompareOperator = Syncfusion.XlsIO.ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        oDataValidation.FirstFormula = decimal.MinValue.ToString();
                        oDataValidation.ShowPromptBox = true;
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
        /// After a load, Status cells that do not read Failed take the background colour of their
        /// StatusComments cell, which removes the green from earlier successful uploads while
        /// Failed cells keep theirs. Both columns must be found; rows run from row 3 to RowCount -
        /// 2.
        /// </summary>
        private void ResetStatusColumnBackColor()
        {
            try
            {
                if (journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0) { return; }
                int totalCols = journalSpreadSheet.ActiveSheet.UsedRange.Rows[0].Columns.Count();
                int totalRows = this.journalSpreadSheet.ActiveGrid.RowCount;
                for (int i = 0; i < totalCols; i++)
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
                if (statusColumnIndex != -1 && statusCommentsColumnIndex != -1)
                {
                    for (int i = actualDataStartRow; i < totalRows - 1; i++)
                    {
                        if ("Failed".Equals(journalSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].DisplayText))
                        {
                            continue;
                        }
                        journalSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].CellStyle.Color = journalSpreadSheet.ActiveSheet.Range[i, statusCommentsColumnIndex].CellStyle.Color;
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
        /// Blocks editing of the Status and StatusComments columns, recognised by the text in sheet
        /// row 2 of the edited column; their values come from PopulateUploadStatusDetails.
        /// </summary>
        private void ActiveGrid_CurrentCellBeginEdit(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellBeginEditEventArgs e)
        {
            try
            {
                if ("Status".Equals(this.journalSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value) || "StatusComments".Equals(this.journalSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value))
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while cell begin edit. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Gives a new column a header: walks left from the insert position to the nearest column
        /// with a row-1 value and copies that text. For example, inserting at column 5 beside a
        /// Debit_Amount header in column 4 names the new column Debit_Amount too, so the
        /// prefix-based amount scans include it.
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
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Grows the sheet while scrolling: when the next scroll line is within 20 rows of the
        /// grid's end, 500 rows are added to both sheet and grid model and validation and number
        /// format are applied again. For example, with 1000 rows a next line of 980 triggers and
        /// the grid grows to 1500 rows.
        /// </summary>
        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                int totalRows = Convert.ToInt32("500");
                int margin = Convert.ToInt32("20");
                int currentScrollLineIndex;
                double dummy;
                this.journalSpreadSheet.ActiveGrid.ScrollRows.GetScrollLineIndex(out currentScrollLineIndex, out dummy);

                // If we reach the end of the grid then add more rows
                if (this.journalSpreadSheet.ActiveGrid.ScrollRows.GetNextScrollLineIndex(currentScrollLineIndex) >= this.journalSpreadSheet.ActiveGrid.RowCount - margin)
                {
                    // Sheet and grid model are both extended so they keep the same row count.
                    journalSpreadSheet.ActiveSheet.InsertRow(this.journalSpreadSheet.ActiveGrid.RowCount, totalRows);
                    journalSpreadSheet.ActiveGrid.Model.InsertRows(this.journalSpreadSheet.ActiveGrid.RowCount, totalRows);
                    SetDataTypeOnSheet();
                    SetNumberFormat();
                    this.journalSpreadSheet.Invalidate();
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while handling vsscroll bar value changed event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Row shortcuts. Ctrl+Shift with keypad plus, or the other listed key value, inserts a row
        /// at the current row; Ctrl+Shift with keypad minus, or its listed pair, deletes the
        /// current row. Both act on the sheet and the grid model together. Alt+D copies the value
        /// of the cell above into the current cell for any row after the first.
        /// </summary>
        private void ActiveGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                if (e.KeyData == (Keys.LButton | Keys.RButton | Keys.Back | Keys.ShiftKey | Keys.Space | Keys.F17 | Keys.Shift | Keys.Control) ||
                    e.KeyData == (Keys.Add | Keys.Shift | Keys.Control))
                {
                    journalSpreadSheet.ActiveSheet.InsertRow(this.journalSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    journalSpreadSheet.ActiveGrid.Model.InsertRows(this.journalSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }
                if (e.KeyData == (Keys.LButton | Keys.MButton | Keys.Back | Keys.ShiftKey | Keys.Space | Keys.F17 | Keys.Shift | Keys.Control) ||
                    e.KeyData == (Keys.Subtract | Keys.Shift | Keys.Control))
                {
                    journalSpreadSheet.ActiveSheet.DeleteRow(this.journalSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    journalSpreadSheet.ActiveGrid.Model.RemoveRows(this.journalSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }

                if (e.KeyData == (Keys.D | Keys.Alt))
                {
                    int row = journalSpreadSheet.ActiveGrid.CurrentCell.RowIndex;
                    int col = journalSpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;
                    if (row > 1)
                    {
                        string aboveCellValue = journalSpreadSheet.ActiveSheet.Range[row - 1, col].Value;
                        journalSpreadSheet.ActiveSheet.Range[row, col].Value = aboveCellValue;
                        this.journalSpreadSheet.ActiveGrid.InvalidateCell(row, col);
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while handling preview key down event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Runtime check for one changed cell. It returns early when checks are off, during a
        /// paste, while already inside this handler, above row 3, or when the value did not change.
        /// Otherwise it checks the changed cell, recomputes every group balance and the record
        /// count, and resets the bar; the re-entry flag is cleared on both the normal and the error
        /// path.
        /// </summary>
        private void ActiveSheet_CellValueChanged(object sender, Syncfusion.XlsIO.Implementation.CellValueChangedEventArgs e)
        {
            try
            {
                if (!this.doRunTimeChecks) { return; }
                if (this.copyPasteEventTriggered || this.cellValueChangedEventTriggered) { return; }
                if (e.Range.Row < actualDataStartRow) { return; }
                if (object.Equals(e.OldValue, e.NewValue)) { return; }
                cellValueChangedEventTriggered = true;
                // A change in Status or StatusComments only changes the progress label; the same
                // checks run either way.
                if (this.statusColumnIndex.Equals(e.Range.Column) || this.statusCommentsColumnIndex.Equals(e.Range.Column))
                {
                    ShowProgressBar(string.Format("{0} for row # {1}", "Refreshing Status Column", e.Range.Row), 1, true);
                }
                else
                {
                    ShowProgressBar(string.Format("{0} for row # {1}.", "Data Validation is in progress", e.Range.Row), 1, true);
                }
                IncrementProgressBarValue(1);
                string newVal = e.NewValue != null ? e.NewValue.ToString() : string.Empty;
                HandleRunTimeCalculations(e.Range.Row, e.Range.Column, newVal);
                SetTotalRecords();
                ResetProgressBar();
                cellValueChangedEventTriggered = false;
            }
            catch (Exception ex)
            {
                cellValueChangedEventTriggered = false;
                ResetProgressBar();
                string message = "Exception while handling cell value changed event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Prepares the bar for totalRecordsCount steps: Maximum becomes the count and Value starts
        /// at 0.
        /// </summary>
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
        /// Paste check: for each pasted row from row 3 down, the display text of every pasted cell
        /// goes through HandleRunTimeCalculations, with one progress step per row. The flag set
        /// first makes the CellValueChanged events of the pasted cells return early, and finally
        /// clears it even when the paste began above row 3.
        /// </summary>
        private void CopyPaste_Pasted(object sender, SpreadsheetPastedEventArgs e)
        {
            try
            {
                if (!this.doRunTimeChecks) { return; }

                copyPasteEventTriggered = true;
                if (e.TargetRange.Top < actualDataStartRow) { return; }
                if (e.TargetRange.IsCells)
                {
                    int topRow = e.TargetRange.Top;
                    int bottomRow = e.TargetRange.Bottom;
                    int leftCol = e.TargetRange.Left;
                    int rightCol = e.TargetRange.Right;
                    ShowProgressBar("Data Validation is in progress", bottomRow - topRow + 1, false);
                    for (; topRow <= bottomRow; topRow++)
                    {
                        IncrementProgressBarValue(1);
                        for (int i = leftCol; i <= rightCol; i++)
                        {
                            string newVal = journalSpreadSheet.ActiveSheet.Range[topRow, i].DisplayText;
                            // Each call also recomputes every group balance, so a paste of 10 rows
                            // by 5 columns runs that recomputation 50 times.
                            HandleRunTimeCalculations(topRow, i, newVal);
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
                ShowErrorMessage(message, false);
            }
            finally
            {
                copyPasteEventTriggered = false;
            }
        }

        /// <summary>
        /// Tests membership in voucherTypes, ignoring case; blank input and blank list entries
        /// never match.
        /// </summary>
        private bool IsValidVoucherType(string voucherType)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(voucherType)) { return false; }

                if (voucherTypes != null)
                {
                    foreach (string vt in voucherTypes)
                    {
                        if (string.IsNullOrWhiteSpace(vt)) { continue; }
                        if (vt.ToUpper().Equals(voucherType.ToUpper())) { return true; }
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
        /// Runtime voucher-type check for one cell. It acts only when sheet row 2 of the column
        /// reads Voucher_Type and types are loaded, commenting an unknown type and removing the
        /// comment once the type is valid. A blank value is commented as well, because
        /// IsValidVoucherType rejects blanks.
        /// </summary>
        private void HighlightMissingVoucherChildType(int currentRowIndex, int currentColumnIndex, string salesChildVoucherType)
        {
            try
            {
                if ("Voucher_Type".Equals(this.journalSpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) && voucherTypes != null && voucherTypes.Count() > 0)
                {
                    if (!IsValidVoucherType(salesChildVoucherType))
                    {
                        this.journalSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Voucher Type does not exists in tally.";
                        this.journalSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (journalSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        journalSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        this.journalSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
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
        /// Single-cell form of the ledger check used by the runtime checks. It acts only when row 1
        /// of the column starts with Ledger_Name and ALL is loaded, and a blank name counts as
        /// valid.
        /// </summary>
        private void HighlightMissingLedgerName(int currentRowIndex, int currentColumnIndex, string ledgerName)
        {
            try
            {
                if (journalSpreadSheet.ActiveSheet.Range[1, currentColumnIndex].Value.StartsWith("Ledger_Name") && ledgersMap.ContainsKey("ALL"))
                {
                    List<Ledger> ledgers = this.ledgersMap["ALL"];
                    bool isValid = false;
                    foreach (Ledger ledger in ledgers)
                    {
                        if (string.IsNullOrWhiteSpace(ledgerName) || (ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && ledgerName.ToUpper().Equals(ledger.Name.ToUpper())))
                        {
                            isValid = true;
                            break;
                        }
                    }

                    if (!isValid)
                    {
                        this.journalSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                        this.journalSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (journalSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        journalSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        this.journalSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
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
        /// Runs for every changed cell: each highlight method tests the column header itself, so
        /// calling all of them for any column acts only where the header matches; group balances
        /// are then recomputed for the whole sheet.
        /// </summary>
        private void HandleRunTimeCalculations(int rowIndex, int colIndex, string newValue)
        {
            try
            {
                if (this.journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0) { return; }
                int totalCols = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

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
        /// Runtime check after a cell edit ends, for rows from 3 down when checks are on. The
        /// Status column positions are scanned again, the edited cell's display text goes through
        /// the same checks as a value change, and the record count is refreshed.
        /// </summary>
        private void ActiveGrid_CurrentCellEndEdit(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellEndEditEventArgs e)
        {
            try
            {
                if (!this.doRunTimeChecks) { return; }
                if (e.RowcolumnIndex.RowIndex < actualDataStartRow) { return; }
                int totalCols = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int i = 0; i < totalCols; i++)
                {
                    if ("Status".Equals(journalSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        statusColumnIndex = i + 1;
                    }
                    if ("StatusComments".Equals(journalSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        statusCommentsColumnIndex = i + 1;
                    }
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
                string newVal = journalSpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].DisplayText;
                HandleRunTimeCalculations(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newVal);
                SetTotalRecords();
                ResetProgressBar();
            }
            catch (Exception ex)
            {
                string message = "Exception while handling cell end edit event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Counts data rows as the span from row 3 to the last non-blank row, blank separators
        /// included. With rows 3-4 and 6-8 filled, the last non-blank row is 8 and the count is 8 -
        /// 3 + 1 = 6; an empty sheet keeps the start value 2 and gives 0.
        /// </summary>
        private void SetTotalRecords()
        {
            try
            {
                int totalRows = this.journalSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int totalCols = journalSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                int firstBlankLine = actualDataStartRow - 1;
                for (int i = actualDataStartRow; i < totalRows + 1; i++)
                {
                    if (!journalSpreadSheet.ActiveSheet.Range[i, 1, i, totalCols].IsBlank)
                    {
                        firstBlankLine = i;
                    }
                }
                this.lblTotalRecord.Text = "Total Records: " + (firstBlankLine - (actualDataStartRow) + 1).ToString();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting total records. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// True when any sheet row paired with ResultDataTable (rows 3 to 3 + count - 1) reads
        /// Failed in the Status column; it uses statusColumnIndex from the last header scan.
        /// </summary>
        private bool HasAnyFailedRecords()
        {
            try
            {
                bool result = false;

                for (int i = actualDataStartRow; i < actualDataStartRow + ResultDataTable.Rows.Count; i++)
                {
                    string cellValue = journalSpreadSheet.ActiveSheet.Range[i, this.statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(cellValue) && "Failed".Equals(cellValue))
                    {
                        result = true;
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                string message = "Exception while checking has any failed records. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                throw;
            }
        }

        /// <summary>
        /// Keeps only the rows that still need upload: rows whose Status is non-blank and not
        /// Failed are deleted, and rows with a blank status stay. The sheet is then saved to
        /// Input\&lt;ddMMyyyy_HHmmss&gt;.xlsx and reopened, which runs the WorkbookLoaded setup
        /// again.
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

                for (int i = actualDataStartRow; i < actualDataStartRow + ResultDataTable.Rows.Count; i++)
                {
                    string cellValue = journalSpreadSheet.ActiveSheet.Range[i, this.statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(cellValue) && !"Failed".Equals(cellValue))
                    {
                        journalSpreadSheet.ActiveSheet.DeleteRow(i);
                        // After a delete the next row moves up into row i, so i is stepped back to
                        // examine it.
                        i--;
                    }
                }

                if (this.journalSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    int totalCols = journalSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    // A blank first data row left by the deletions is removed; otherwise
                    // GetGroupRecords would begin with an empty group.
                    if (totalCols > 0 && journalSpreadSheet.ActiveSheet.Range[actualDataStartRow, 1, actualDataStartRow, totalCols].IsBlank)
                    {
                        journalSpreadSheet.ActiveSheet.DeleteRow(actualDataStartRow);
                    }
                }

                string inputFileFolderPath = Path.Combine(AppDataFolder, @"Input");
                string inputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
                inputFileFolderPath = Path.Combine(inputFileFolderPath, inputFileName);
                this.journalSpreadSheet.Workbook.SaveAs(inputFileFolderPath);
                this.journalSpreadSheet.Open(inputFileFolderPath);
            }

            catch (Exception ex)
            {
                string message = "Exception while reloading failed entries. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                throw;
            }
        }
        #endregion

        #region Button Events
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
        /// Drops the ALL list before the refresh fetches it again.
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
        /// Refetches ledgers for later checks; the dropdown lists already in the open workbook are
        /// not rebuilt here.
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
                ShowErrorMessage(message, false);
            }
        }
        #endregion
    }
}
