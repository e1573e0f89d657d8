/*
 * Drives a spreadsheet screen where bank and cash transactions are entered, checked and posted as
 * vouchers through the UI helper's request call. On load, the shipped xlsx template is copied into
 * a per-company folder and emptied. Ledger and cost-centre dropdown lists are written into hidden
 * sheets, and the file is opened in the Syncfusion grid. The grid's WorkbookLoaded handler then
 * reapplies validations, number formats, summary labels, change handlers and any imported
 * statement rows. Verify and Upload both save the grid to a timestamped CSV, rebuild the cash
 * loader, uploader and validator from the shared EntityMetadata, read the CSV into ResultDataTable
 * and mark problem cells with comments. Upload then groups rows into vouchers, builds receipt or
 * payment request text from embedded XML templates, and writes each row's status back to the grid
 * and to a result CSV.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.ViewModel;
using BusinessLayer;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using log4net;
using PreProcessorLoader;
using PreProcessorLoader.Interface;
using PreProcessorUploader;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator.Interface;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.CellGrid.Helpers;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.WinForms.Controls;
using Syncfusion.WinForms.Controls.Styles;
using Syncfusion.WinForms.Core.Utils;
using Syncfusion.XlsIO;
using Syncfusion.XlsIO.Implementation;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Utility;
using Utility.ExceptionHelper;
using Utility.Interface;

namespace JaldeTix
{
    /// <summary>
    /// Spreadsheet form for bank and cash entries. Data starts at row 3 with headers in row 1, and
    /// column positions are found by header text. Verify checks the grid, Upload posts grouped
    /// vouchers and writes each row's status back.
    /// </summary>
    public class BankOrCashSettlementForm : Form
    {
        #region Fields
        /// <summary>
        /// One static logger for the whole class, named after the declaring type, so every instance
        /// of the form writes under the same logger name. Most methods log the full exception
        /// detail here before rethrowing or showing a dialog, so the log holds the detail that the
        /// generic error dialog hides.
        /// </summary>
        private readonly static ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The column positions below are one-based sheet column numbers found by matching header
        /// text, and -1 means not found. They are shared across methods. Several passes read a
        /// value left by an earlier lookup instead of searching again, so a maintainer moving a
        /// lookup must check which later method relies on the position it set.
        /// </summary>
        private int dateColumnIndex = -1;
        private int instrumentDateColumnIndex = -1;
        private int instrumentNumberColumnIndex = -1;
        private int instrumentBankNameColumnIndex = -1;
        private int ledgerNameColumnIndex = -1;
        private int creditAmountColumnIndex = -1;
        private int debitAmountColumnIndex = -1;
        /// <summary>
        /// Status and StatusComments positions are read without a fresh lookup by
        /// PopulateUploadStatusDetails, HasAnyFailedRecords and ReloadFailedEntries. Those methods
        /// therefore act on whatever column the last validation, import or colour-reset pass found,
        /// and they write to or read from that column directly.
        /// </summary>
        private int statusColumnIndex = -1;
        private int statusCommentsColumnIndex = -1;
        /// <summary>
        /// Set only by the narration-related lookups, which search for the header but do not put
        /// the field back to -1 first. A position found by an earlier call therefore stays in place
        /// until another call matches the header again.
        /// </summary>
        private int narrationColumnIndex = -1;
        private int referenceNumberColumnIndex = -1;
        private int voucherNumberColumnIndex = -1;
        /// <summary>
        /// This position is set both against the template file on disk, by
        /// SetCostCentreDropdownValues, and against the open grid, by the validation and import
        /// passes. Both sources use the same one-based numbering, so the value agrees as long as
        /// the file and the grid share the same layout.
        /// </summary>
        private int costCentreColumnIndex = -1;
        /// <summary>
        /// One-based first data row. Row 1 holds the headers, and several lookups derive rows from
        /// this value.
        /// </summary>
        private readonly int actualStartDataRow = 3;
        /// <summary>
        /// These three are rebuilt by SetPreProcessors before every read of an input CSV. At any
        /// moment they hold the objects built for the most recent FilePath, and Upload uses the
        /// loader, validator and uploader left by the validation pass that ran just before it.
        /// </summary>
        private IPreProcessorLoader PreProcessorLoader;
        private IPreProcessorUploader PreProcessorUploader;
        private IValidator Validator;
        /// <summary>
        /// The metadata object is shared with the loader, uploader, validator and the child forms
        /// opened from here. BankName and FilePath on it are overwritten before each read, so those
        /// child components see the bank and file chosen by the latest pass.
        /// </summary>
        private IEntityMetadata EntityMetadata;
        private readonly BusyIndicator busyIndicator = new BusyIndicator();
        private readonly IFileUtility fileUtility;
        private readonly IStringUtility stringUtility;
        /// <summary>
        /// Ledger names from the grid that are missing from the full ledger list, kept exactly as
        /// typed. PopulateInvalidLedgers fills this list, and the creation prompt deduplicates it
        /// before asking the user and building one creation entry per name.
        /// </summary>
        private List<string> invalidInputLedgers = new List<string>();
        private readonly IUIHelper uiHelper;
        /// <summary>
        /// Loader output for the latest read, with one DataRow per data row of the input CSV. It
        /// includes Status and StatusComments columns, which Upload fills per voucher group and
        /// then both paints into the grid and exports as the result CSV.
        /// </summary>
        private DataTable ResultDataTable = new DataTable();
        /// <summary>
        /// Ledger cache keyed by group name. "ALL" holds every ledger and "BANK/CASH" holds the
        /// bank and cash ledgers. The constructor replaces this initial empty dictionary with
        /// EntityMetadata.Ledgers, and the keys are fetched later only when they are absent.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// Maps narration text to a ledger name for the currently selected bank. Keys are matched
        /// as case-insensitive substrings of a row's narration, both when filling ledger names and
        /// when deciding whether a narration still needs a mapping.
        /// </summary>
        private Dictionary<string, string> narrationLedgerMap = new Dictionary<string, string>();
        /// <summary>
        /// Summary state behind the four labels. openingBalance comes from the selected bank's
        /// closing balance. The totals and closingBalance are recomputed in full by PopulateSummary
        /// and adjusted per edit by PopulateRunningSummary, which reuses the opening balance from
        /// the last full summary.
        /// </summary>
        private decimal openingBalance = 0;
        private decimal totalDebit = 0;
        private decimal totalCredit = 0;
        private decimal closingBalance = 0;
        /// <summary>
        /// Backing fields for the lazily built folder and template paths below. They are filled on
        /// first use and then returned unchanged for the life of the form.
        /// </summary>
        private string _appDataFolder;
        private string _csvTemplatePath;
        /// <summary>
        /// Statement rows handed in through the constructor. After each workbook load they are
        /// written into the grid, or exported to a CSV when they do not fit. ReloadFailedEntries
        /// clears them so that a reopen does not write them again.
        /// </summary>
        private List<BankStatementEntity> BankStatementEntities = new List<BankStatementEntity>();
        /// <summary>
        /// Cost centres fetched once by PopulateAllPartyNames. The list supplies the dropdown names
        /// in the template, the case-insensitive validation set and the category looked up while
        /// building request text.
        /// </summary>
        private List<CostCentre> CostCentres = new List<CostCentre>();
        /// <summary>
        /// Stays false until the user ticks the box. The designer sets the box checked before it
        /// attaches the CheckStateChanged handler, so that first change is not seen. The load
        /// handler then unchecks the box, which raises the handler and writes false.
        /// </summary>
        private bool doRunTimeChecks = false;
        /// <summary>
        /// Re-entry guard for ActiveSheet_CellValueChanged.
        /// </summary>
        private bool cellValueChangedEventTriggered = false;
        /// <summary>
        /// One-based cursor for Show Validation Errors.
        /// </summary>
        private int currentRowValidationIndex = 1;
        /// <summary>
        /// Column half of the Show Validation Errors cursor, one-based. After each found cell it
        /// moves one column on, so the next click resumes just after that cell.
        /// </summary>
        private int currentColumnValidationIndex = 1;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Reads the ledger cache and the company from the caller's metadata object. EntityMetadata
        /// and its Company must both be non-null here, because Company.Guid is read directly and
        /// any null makes the constructor throw before the controls are built.
        /// </summary>
        public BankOrCashSettlementForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            this.fileUtility = fileUtility;
            // StringUtility is created here rather than passed in. It supplies the request-text
            // escaping and the local currency formatting used by the summary labels.
            this.stringUtility = new StringUtility();
            this.uiHelper = uiHelper;

            this.EntityMetadata = entityMetadata;
            // Tags this metadata as belonging to the bank/cash flow for the components built from
            // it.
            this.EntityMetadata.TransactionType = "BANK/CASH";
            // The cache starts from whatever the metadata already holds. The "ALL" and "BANK/CASH"
            // keys are fetched later only when missing, so a metadata object that arrives with
            // both keys filled skips those fetches on load.
            this.ledgersMap = this.EntityMetadata.Ledgers;
            this.CompanyMaster = this.EntityMetadata.Company;
            // CompanyId is a get-only auto property, so the language allows it to be assigned only
            // in a constructor. Its value is the company Guid, which is later passed to the
            // narration lookup.
            this.CompanyId = this.EntityMetadata.Company.Guid;

            // Builds the controls and wires their events. Load and WorkbookLoaded fire only later,
            // so the fields assigned above are already in place when those handlers run.
            InitializeComponent();
        }
        /// <summary>
        /// Adds statement rows to the base constructor's setup. They are written into the grid once
        /// the workbook loads, through LoadBankEntities.
        /// </summary>
        public BankOrCashSettlementForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, List<BankStatementEntity> bankStatementEntities) : this(fileUtility, uiHelper, entityMetadata)
        {
            this.BankStatementEntities = bankStatementEntities;
        }
        /// <summary>
        /// Extends the statement overload with the name of the bank ledger to preselect, so the
        /// form can open on a chosen bank.
        /// </summary>
        public BankOrCashSettlementForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, List<BankStatementEntity> bankStatementEntities, string bankName) : this(fileUtility, uiHelper, entityMetadata, bankStatementEntities)
        {
            // Preselected in the bank combo when the form loads.
            this.BankName = bankName;
        }

        #endregion Constructors

        #region Properties

        public CompanyMaster CompanyMaster
        {
            get;
            set;
        }

        /// <summary>
        /// The company Guid, used as the company key for the narration mappings fetched and shown
        /// by this form.
        /// </summary>
        public Guid CompanyId
        {
            get;
        }

        /// <summary>
        /// Id of the bank ledger currently chosen in the combo. It keys the narration lookup and is
        /// passed to the narration mapping form.
        /// </summary>
        public string BankLedgerId
        {
            get
            {
                // With nothing selected this returns the literal text "BankLedgerId", and callers
                // pass that on as the ledger id.
                var selectedBankLedgerName = multiColumnBankNameComboBox.SelectedItem as LedgerViewModel;
                if(selectedBankLedgerName == null)
                {
                    _logger.Info("Not able to get selectedBankLedgerName and it is null while fetching bank ledger id. Returning BankLedgerId as value.");
                    return "BankLedgerId";
                }
                return selectedBankLedgerName.LedgerId;
            }
        }

        /// <summary>
        /// Fixed context value sent with the narration lookups. This form always answers Cash,
        /// regardless of the bank selected.
        /// </summary>
        public PririRaContext PririRaContext
        {
            get
            {
                return PririRaContext.Cash;
            }
        }

        /// <summary>
        /// Name of the bank ledger to preselect when the combo is filled. When it is null or blank,
        /// nothing is preselected.
        /// </summary>
        public string BankName
        {
            get;
            set;
        }

        /// <summary>
        /// Built lazily under the user's roaming application data folder. Input, Output, Import and
        /// Template paths all hang off it.
        /// </summary>
        private string AppDataFolder
        {
            get
            {
                if(string.IsNullOrWhiteSpace(_appDataFolder))
                {
                    // Resolves to the roaming application data folder plus PririRaApp. The result
                    // is cached in the backing field, so the folder is computed once per form and
                    // later environment changes are not seen.
                    _appDataFolder = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                    _appDataFolder = Path.Combine(_appDataFolder, "PririRaApp");
                    return _appDataFolder;
                }
                return _appDataFolder;
            }
        }
        /// <summary>
        /// Path of the shipped template under the app data folder. The load handler copies it over
        /// the company copy every time the form opens.
        /// </summary>
        private string CsvTemplateFilePath
        {
            get
            {
                if(string.IsNullOrWhiteSpace(_csvTemplatePath))
                {
                    // The relative part uses backslash separators, so Path.Combine joins it as a
                    // single Windows-style sub-path beneath the app data folder.
                    _csvTemplatePath = Path.Combine(AppDataFolder, @"Data\Spreadsheet\BankOrCashSheet.xlsx");
                }
                return _csvTemplatePath;
            }
        }

        /// <summary>
        /// Edits the company template file on disk, not the open grid. It writes the sorted cost
        /// centre names into the hidden ALL_COST_CENTRES sheet and binds a list validation to the
        /// Cost_Centre data rows. The grid picks this up only when the file is opened.
        /// </summary>
        private void SetCostCentreDropdownValues()
        {
            try
            {
                // The engine is disposed when the using block ends, which releases the workbook
                // opened from the template file once it has been saved.
                using(ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication excelApplication = excelEngine.Excel;
                    excelApplication.DefaultVersion = ExcelVersion.Excel2016;
                    // Opens the company template from disk. The grid's own workbook is not touched
                    // at this point.
                    excelApplication.Workbooks.Add(this.CompanyTemplateFilePath);
                    IWorkbook workbook = excelApplication.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    // The validation range runs from the first data row to the grid's current row
                    // count. With the designer default that is rows 3 to 1001 of the Cost_Centre
                    // column.
                    int startingRow = actualStartDataRow;
                    int max = bankOrCashSpreadSheet.ActiveGrid.RowCount;
                    if(max > 0)
                    {
                        // The header search runs only when the grid reports rows. columnsCount
                        // comes from the file's used range, not from the grid.
                        int columnsCount = worksheet.UsedRange.Columns.Count();
                        for(int j = 1; j < columnsCount; j++)
                        {
                            // The header is looked for in row actualStartDataRow - 2 = 1. The
                            // match is a case-insensitive prefix, so a header such as
                            // "Cost_Centre_Name" also matches.
                            if(worksheet.Range[actualStartDataRow - 2, j].Value.ToUpper().StartsWith("Cost_Centre".ToUpper()))
                            {
                                this.costCentreColumnIndex = j;
                                break;
                            }
                        }
                    }

                    if(this.costCentreColumnIndex != -1)
                    {
                        // One DataValidation object spans the whole Cost_Centre data range, so
                        // every setting applied to it below affects all rows from 3 to the row
                        // count at once.
                        IDataValidation dataValidation = worksheet.Range[startingRow, this.costCentreColumnIndex, max, this.costCentreColumnIndex].DataValidation;
                        // Sorted with the default string comparer, so the dropdown lists cost
                        // centres alphabetically under the current culture.
                        List<string> lstCLedgerName = this.CostCentres.Select(l => l.Name).ToList();
                        lstCLedgerName.Sort();
                        // The list sheet is created only when absent. Reloading the template
                        // therefore keeps a single ALL_COST_CENTRES sheet instead of adding
                        // another one each time.
                        if(workbook.Worksheets.Where(w => "ALL_COST_CENTRES".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("ALL_COST_CENTRES");
                        }

                        IWorksheet wksheet = workbook.Worksheets["ALL_COST_CENTRES"];
                        // The list is cleared before rewriting so that names removed since the
                        // last load do not stay in it.
                        wksheet.Clear();
                        wksheet.Visibility = WorksheetVisibility.Hidden;
                        // With no cost centres the validation is left untouched, though the file
                        // is still saved.
                        if(lstCLedgerName.Count > 0)
                        {
                            IRange sheetRange = wksheet.Range;
                            int index = 0;
                            foreach(string cLedgerName in lstCLedgerName)
                            {
                                // Names go down column A from row 1, one per row. For example,
                                // three cost centres fill A1, A2 and A3.
                                sheetRange[++index, 1].Value = cLedgerName;
                            }
                            dataValidation.AllowType = ExcelDataType.User;
                            // The validation list source is the list sheet's used range. After the
                            // Clear above, that range is exactly the names just written, with no
                            // leftovers.
                            dataValidation.DataRange = wksheet.UsedRange;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            // With the error box off, typed values outside the list are accepted
                            // here and only checked on Verify.
                            dataValidation.ShowErrorBox = false;
                        }
                    }
                    // Saved over the same path, so the Open at the end of the load handler shows
                    // the grid with this dropdown in place.
                    workbook.SaveAs(this.CompanyTemplateFilePath);
                }
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while setting cost centre dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Status cells without Failed take the StatusComments cell's fill, so green left from an
        /// earlier upload is removed while red Failed cells stay.
        /// </summary>
        private void ResetStatusColumnBackColor()
        {
            try
            {
                // A sheet with no used rows has no status cells to recolour, so the method leaves
                // at once.
                if(bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                // Header text is read from the first row of the used range. Its Columns collection
                // is zero-based, hence the i + 1 when storing the one-based sheet column.
                int colCount = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows[0].Columns.Count();
                int rowIndex = bankOrCashSpreadSheet.ActiveGrid.RowCount;

                for(int i = 0; i < colCount; i++)
                {
                    if("Status".Equals(bankOrCashSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        this.statusColumnIndex = i + 1;
                    }
                    if("StatusComments".Equals(bankOrCashSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        this.statusCommentsColumnIndex = i + 1;
                    }
                }

                if(this.statusColumnIndex != -1 && this.statusCommentsColumnIndex != -1)
                {
                    // Walks from the first data row and stops two short of the grid's RowCount.
                    // For example, RowCount 1001 visits rows 3 to 999.
                    for(int i = actualStartDataRow; i < rowIndex - 1; i++)
                    {
                        if(!"Failed".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[i, this.statusColumnIndex].DisplayText))
                        {
                            // No fixed colour is assumed. Copying the neighbouring StatusComments
                            // fill restores whatever look the template gives that row.
                            bankOrCashSpreadSheet.ActiveSheet.Range[i, this.statusColumnIndex].CellStyle.Color = bankOrCashSpreadSheet.ActiveSheet.Range[i, this.statusCommentsColumnIndex].CellStyle.Color;
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while resetting status column back color. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Per-company folder under Template\Tally, named by the company Guid. It returns an empty
        /// string when the metadata or its company is missing, and later file calls receive that
        /// empty string unchanged.
        /// </summary>
        private string CompanyTemplateFolderPath
        {
            get
            {
                if(this.EntityMetadata == null)
                {
                    _logger.Warn("Entity metadata is null while finding company template folder path.");
                    return string.Empty;
                }
                if(this.EntityMetadata.Company == null)
                {
                    _logger.Warn("Entity metadata's Company is null while finding company template folder path.");
                    return string.Empty;
                }
                if(string.IsNullOrWhiteSpace(this.EntityMetadata.Company.Guid.ToString()))
                {
                    _logger.Warn("Company name is null, empty or whitespace while finding company template folder path.");
                    return string.Empty;
                }
                return Path.Combine(AppDataFolder, "Template", "Tally", this.EntityMetadata.Company.Guid.ToString());
            }
        }
        /// <summary>
        /// The template copy inside the company folder, with the same empty-string fallbacks when
        /// metadata or company is missing.
        /// </summary>
        private string CompanyTemplateFilePath
        {
            get
            {
                if(this.EntityMetadata == null)
                {
                    _logger.Warn("Entity metadata is null while finding company template folder path.");
                    return string.Empty;
                }
                if(this.EntityMetadata.Company == null)
                {
                    _logger.Warn("Entity metadata's Company is null while finding company template folder path.");
                    return string.Empty;
                }
                if(string.IsNullOrWhiteSpace(this.EntityMetadata.Company.Guid.ToString()))
                {
                    _logger.Warn("Company name is null, empty or whitespace while finding company template folder path.");
                    return string.Empty;
                }
                return Path.Combine(CompanyTemplateFolderPath, "BankOrCashSheet.xlsx");
            }
        }
        #endregion Properties

        #region Events


        /// <summary>
        /// Order matters here. The company template is refreshed on disk, the lists are loaded, the
        /// dropdown validations are written into that file, and only then is the file opened in the
        /// grid.
        /// </summary>
        private void BankOrCashForm_Load(object sender, EventArgs e)
        {
            try
            {
                // The title shows the company name and the ODBC port only when a company name is
                // known. Otherwise the designer title "Bank/Cash" stays.
                if(this.EntityMetadata != null && !string.IsNullOrWhiteSpace(this.EntityMetadata.CompanyName))
                {
                    this.Text = this.EntityMetadata.CompanyName + " - Bank/Cash - ODBC Port: " + this.EntityMetadata.TallyServerPort;
                }
                // Also runs in WorkbookLoaded. Here it acts on whatever workbook the control holds
                // before the template is opened, and it does nothing when that workbook has no
                // sheets.
                SetSheetMaxRowCount();
                bankOrCashSpreadSheet.AllowFiltering = true;
                // The company folder must exist before File.Copy writes the template into it.
                // Otherwise the copy has no target directory.
                this.fileUtility.CreateFolder(this.CompanyTemplateFolderPath);
                // Overwrites the company copy with the shipped template, so every load starts from
                // the same layout.
                File.Copy(this.CsvTemplateFilePath, this.CompanyTemplateFilePath, true);
                // Empties the data rows and helper sheets of the copy before the dropdown lists
                // are written into it.
                ClearTemplateFile();
                // Must run before PopulateNarrationLedgerMap, which reads BankLedgerId from the
                // combo's selection.
                PopulateBankLedgerNameComboBox();
                // Loads ledgers and cost centres that the two dropdown methods below read.
                PopulateAllPartyNames();
                // Reads the grid's RowCount to size the ledger validation, so the row count set at
                // the start of this handler decides how far the dropdown reaches.
                SetCustomerNameDropdownValues();
                SetCostCentreDropdownValues();
                PopulateNarrationLedgerMap();

                // Puts the progress bar into its idle, full-message state before any action runs.
                ResetProgressBar();

                bankOrCashSpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
                bankOrCashSpreadSheet.ActiveSheet.UsedRange.AutofitRows();

                // Validation problems are recorded as cell comments, so comments must be shown for
                // the user to see them.
                bankOrCashSpreadSheet.ActiveGrid.ShowComment = true;
                // Undo history is enabled for the user's edits in the grid.
                bankOrCashSpreadSheet.HistoryManager.Enabled = true;
                // Unchecking fires CheckStateChanged and clears doRunTimeChecks, so the change
                // handlers attached when the workbook loads skip their checks during the load. The
                // designer default is checked.
                this.cbRunTimeChecks.Checked = false;
                // Opened last so the grid shows the file with the dropdowns just written. This
                // raises WorkbookLoaded.
                bankOrCashSpreadSheet.Open(this.CompanyTemplateFilePath);

            }
            catch(MissingColumnException mex)
            {
                // A missing Ledger_Name header is shown to the user with its own message. Any
                // other failure shows the generic dialog while the details go to the log only.
                string message = "Exception while loading the Bank/Cash form. Exception: " + ExceptionUtility.GetExceptionDetail(mex);
                _logger.Error(message);
                ShowErrorMessage(mex.Message, true);
            }
            catch(Exception ex)
            {
                string message = "Exception while loading the Bank/Cash form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }
        /// <summary>
        /// Delegates the company comparison to the UI helper. Exceptions are logged and rethrown,
        /// and the button handlers catch them and show the generic error.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return this.uiHelper.IsTallyAndPririRaCompanyMatch(this.EntityMetadata);
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// The company check runs first, so nothing is read or saved when it fails.
        /// </summary>
        private void btnVerify_Click(object sender, EventArgs e)
        {
            try
            {
                if(!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }
                // true selects the Verify behaviour: Ledger_Name values are trimmed and saved
                // again, and a success popup appears when every check passes.
                PopulateResultDataTableAndValidateData(true);
            }
            catch(Exception ex)
            {
                string message = "Exception while verifying the Bank/Cash data. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Rebuilds the narration-to-ledger map for the selected bank. Entries with a blank
        /// narration or ledger are skipped, and a repeated narration keeps the last ledger.
        /// </summary>
        private void PopulateNarrationLedgerMap()
        {
            try
            {
                this.narrationLedgerMap.Clear();
                // A new UIHelper is used here rather than the injected uiHelper. The lookup is
                // keyed by company id, the selected bank ledger id and the Cash context.
                List<ILedgerNarrationEntity> ledgerNarrationEntities = ((IUIHelper)new UIHelper()).GetLedgerNarrations(this.CompanyId, this.BankLedgerId, this.PririRaContext);
                // A null result leaves the map empty after the Clear above, so no narration will
                // match until mappings are saved.
                if(ledgerNarrationEntities != null)
                {
                    _logger.Info(string.Format("ledgerNarrationEntities Count: {0}", ledgerNarrationEntities.Count));
                    foreach(ILedgerNarrationEntity ledgerNarrationEntity in ledgerNarrationEntities)
                    {
                        if(!string.IsNullOrWhiteSpace(ledgerNarrationEntity.Narration) && !string.IsNullOrWhiteSpace(ledgerNarrationEntity.LedgerName))
                        {
                            this.narrationLedgerMap[ledgerNarrationEntity.Narration] = ledgerNarrationEntity.LedgerName;
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while populating narration ledger map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Writes ResultDataTable row n (0-based) onto sheet row 3 + n. This assumes the loader
        /// kept sheet order and skipped no rows. Failed cells turn red; any other status turns
        /// green with white centred text. The counts are split the same way.
        /// </summary>
        private void PopulateUploadStatusDetails(out int successCount, out int failedCount)
        {
            try
            {
                int rowNumber = actualStartDataRow;
                successCount = 0;
                failedCount = 0;
                foreach(DataRow dr in this.ResultDataTable.Rows)
                {
                    string status = dr["Status"].ToString();
                    // The column positions come from the validation pass run earlier in Upload, so
                    // this method writes into the Status columns that pass located.
                    bankOrCashSpreadSheet.ActiveSheet.Range[rowNumber, this.statusColumnIndex].Value = status;
                    bankOrCashSpreadSheet.ActiveSheet.Range[rowNumber, this.statusCommentsColumnIndex].Value = dr["StatusComments"].ToString();
                    bankOrCashSpreadSheet.ActiveSheet.Range[rowNumber, this.statusColumnIndex].CellStyle.Color = "Failed".Equals(status) ? System.Drawing.Color.Red : System.Drawing.Color.Green;
                    bankOrCashSpreadSheet.ActiveSheet.Range[rowNumber, this.statusColumnIndex].CellStyle.Font.Color = ExcelKnownColors.White;
                    bankOrCashSpreadSheet.ActiveSheet.Range[rowNumber, this.statusColumnIndex].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    // The cell fill uses the Angle pattern together with the colour chosen above,
                    // so the status cell shows as a patterned fill in that colour.
                    bankOrCashSpreadSheet.ActiveSheet.Range[rowNumber, this.statusColumnIndex].CellStyle.FillPattern = ExcelPattern.Angle;

                    // Range writes only reach the screen once the affected cells are invalidated.
                    bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowNumber, this.statusColumnIndex);
                    bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowNumber, this.statusCommentsColumnIndex);

                    // The row cursor advances for every table row, Failed or not, so each status
                    // stays on the sheet row its table row came from.
                    ++rowNumber;
                    if("Failed".Equals(status))
                    {
                        failedCount++;
                    }
                    else
                    {
                        successCount++;
                    }
                }
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while populating the upload status details. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Shared by Verify (showSuccessPopUp true) and Upload (false). It returns true only when a
        /// bank is selected and the loader check, the grid checks and the missing-ledger check all
        /// pass. When ledgers are missing it returns false even if the user chooses to create them.
        /// </summary>
        private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp)
        {
            try
            {
                if(multiColumnBankNameComboBox.SelectedValue == null || string.IsNullOrWhiteSpace(multiColumnBankNameComboBox.SelectedValue.ToString()))
                {
                    ShowErrorMessage("Please select the bank name.", true);
                    return false;
                }
                // The second check catches a selection that exists but is not a LedgerViewModel,
                // such as free text typed into the combo.
                var selectedBankLedgerName = multiColumnBankNameComboBox.SelectedItem as LedgerViewModel;
                if(selectedBankLedgerName == null)
                {
                    ShowErrorMessage("Please select the bank name.", true);
                    return false;
                }
                // Set before the preprocessors are built from EntityMetadata below.
                this.EntityMetadata.BankName = selectedBankLedgerName.Name.ToString();
                // Input files go under the app data Input folder. The name is built from day,
                // month and year, then hour, minute and second.
                string inputFolderPath = Path.Combine(AppDataFolder, "Input");
                // The file name has one-second resolution, so two saves within the same second
                // reuse the name and the later one overwrites the earlier.
                string inputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";

                inputFolderPath = Path.Combine(inputFolderPath, inputFileName);

                // The loader reads the saved CSV, not the grid, so the sheet must be saved first.
                // The Verify path saves it again after trimming.
                this.SaveInputFile(inputFolderPath);

                this.EntityMetadata.FilePath = inputFolderPath;
                // The loader, uploader and validator are recreated on every run so that they pick
                // up the new FilePath.
                this.SetPreProcessors();
                // The loader defines the table schema, so column names such as Status, Date,
                // Ledger_Name and TransactionType come from it rather than from this form.
                this.ResultDataTable = this.PreProcessorLoader.CreateTableSchema();
                string errorMessage = string.Empty;
                // The loader checks the input before any row is read. When it fails, its message
                // is shown exactly as returned.
                if(!this.PreProcessorLoader.ValidateInput(this.ResultDataTable, out errorMessage))
                {
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }
                if(showSuccessPopUp)
                {
                    // Ledger names are trimmed only on Verify; Upload leaves them as typed.
                    TrimColumnValues("Ledger_Name");
                    this.SaveInputFile(inputFolderPath);
                }
                // Rows are read from the saved CSV path, so grid edits made after the last save
                // are not part of ResultDataTable.
                this.PreProcessorLoader.ReadData(this.ResultDataTable, inputFolderPath);
                // The labels switch from the running per-edit totals to totals computed from the
                // freshly loaded table.
                PopulateSummary();
                // Old comments are cleared before validation adds new ones, so only problems from
                // this pass remain marked.
                bankOrCashSpreadSheet.ActiveSheet.Comments.Clear();
                bankOrCashSpreadSheet.ActiveGrid.Invalidate();

                // The grid checks read the sheet directly and leave comments on failing cells.
                // When this returns false those comments stay on screen for Show Validation Errors
                // to step through.
                if(!ValidateInputDataAndSetError(out errorMessage))
                {
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }

                // PopulateInvalidLedgers saves and re-reads the sheet again and replaces
                // ResultDataTable with the fresh read.
                PopulateInvalidLedgers(out errorMessage);
                if(this.invalidInputLedgers != null && this.invalidInputLedgers.Count() > 0)
                {
                    this.invalidInputLedgers = this.invalidInputLedgers.Distinct().ToList();
                    // Distinct uses the default case-sensitive comparison, so names that differ
                    // only in case are counted and offered separately.
                    DialogResult result = MessageBox.Show(string.Format("{0} ledgers are not available in Tally. Do you want to create it?", this.invalidInputLedgers.Count), "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if(result == DialogResult.Yes)
                    {
                        // Every proposed ledger is created under the parent "Sundry Debtors".
                        List<LedgerCreation> ledgers = this.invalidInputLedgers.Select(l => new LedgerCreation()
                        {
                            Name = l,
                            Parent = "Sundry Debtors",
                        }).ToList();
                        // The creation form opens non-modally and this method returns false
                        // straight away. NewLedgerCreated reloads the ledger list, and the user
                        // then has to verify or upload again.
                        CreateNewLedgerForm createPB = new CreateNewLedgerForm(this.uiHelper, this.EntityMetadata, ledgers);
                        createPB.NewLedgerCreated += CreatePurchasePartyNameLedgersForm_NewLedgerCreated;
                        createPB.Show();
                        return false;

                    }
                    else
                    {
                        return false;
                    }
                }
                if(showSuccessPopUp)
                {
                    ShowSuccessMessage("Verification process is completed successfully. No Error found.");
                }
                return true;
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while populating the result datatable. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }

        }

        /// <summary>
        /// Reloads the company template, discarding grid edits. The template's data rows were
        /// cleared at load.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                bankOrCashSpreadSheet.Open(this.CompanyTemplateFilePath);
            }
            catch(Exception ex)
            {
                string message = "Exception while resetting the bank/cash spread sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            try
            {
                if(!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }
                // The result CSV goes under the app data Output folder, using the same timestamp
                // naming as the input files.
                string folderPath = Path.Combine(AppDataFolder, "Output");
                string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                folderPath = Path.Combine(folderPath, fileName);
                // The bar is sized for 1 and then advanced once per posted group.
                ShowProgressBar("Upload", 1);
                // Upload runs the same checks as Verify but without the success popup and without
                // trimming ledger names. Any failure, or a pending ledger creation, stops it
                // before anything is posted.
                if(!this.PopulateResultDataTableAndValidateData(false))
                {
                    return;
                }

                // Reached only after validation passed. A table with no rows still stops here with
                // its own message, before any posting.
                if(this.ResultDataTable.Rows.Count == 0)
                {
                    ShowErrorMessage("No data found to upload. Kindly enter valid data.", true);
                    return;
                }

                // rowCnt feeds only the log headings; it has no effect on what is posted.
                int rowCnt = 1;
                if(this.ResultDataTable.Rows.Count > 0)
                {
                    // Settlement lines of the group currently open. They are handed to Upload and
                    // then cleared, ready for the next group.
                    List<BankSettlementEntity> bankSettlementEntities = new List<BankSettlementEntity>();
                    // lastRow is the head row of the open group, and lastRows holds every row of
                    // that group in sheet order so they can all receive its status.
                    DataRow lastRow = null;
                    List<DataRow> lastRows = new List<DataRow>();
                    foreach(DataRow dr in this.ResultDataTable.Rows)
                    {
                        // Rows are grouped into vouchers by date. A row whose Date equals
                        // DateTimeConstant.PririRaSpreadSheetBeginDate is a continuation line and
                        // joins the group of the nearest dated row above it. If parsing fails,
                        // currentDate stays DateTime.MinValue and the row is classified by that
                        // value.
                        DateTime.TryParse(dr["Date"].ToString(), out DateTime currentDate);
                        // The first dated row opens the first group. Its Reference_Number and
                        // DebitAmount become the first settlement line, and it becomes the head
                        // row (lastRow) whose other columns build the voucher.
                        if(lastRow == null && !DateTimeConstant.PririRaSpreadSheetBeginDate.Equals(currentDate))
                        {
                            var report = new BankSettlementEntity(dr["Reference_Number"].ToString(), dr["DebitAmount"].ToString());
                            bankSettlementEntities.Add(report);
                            lastRows.Add(dr);
                            lastRow = dr;
                            continue;
                        }
                        // A continuation row only adds its Reference_Number and DebitAmount as
                        // another settlement line of the open group. Its other columns do not
                        // reach the voucher; it only receives the head row's status afterwards.
                        if(lastRow != null && DateTimeConstant.PririRaSpreadSheetBeginDate.Equals(currentDate))
                        {
                            var report = new BankSettlementEntity(dr["Reference_Number"].ToString(), dr["DebitAmount"].ToString());
                            bankSettlementEntities.Add(report);
                            lastRows.Add(dr);
                            continue;
                        }
                        // Reaching this point means a new dated row has arrived, so the open group
                        // is posted before this row starts the next one. Example: A (dated), B
                        // (continuation), C (dated). At C, A is posted with lines from A and B,
                        // both rows get A's status, and C opens a group that is posted after the
                        // loop.
                        _logger.Info(string.Format("*****************START PROCESSING ROW #{0}***********************", rowCnt));
                        // The cash validator runs on the head row before its Status is read. Any
                        // status it sets therefore decides whether the group is posted.
                        this.Validator.Validate(lastRow, this.EntityMetadata);
                        // Any status other than NotStarted skips preprocessing and posting. The
                        // status is still copied to every row of the group below.
                        bool isAlreadyProcessed = !"NotStarted".Equals(lastRow["Status"].ToString());
                        if(isAlreadyProcessed)
                        {
                            _logger.Info(string.Format("*****************ROW #{0} IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************", rowCnt));
                        }
                        if(!isAlreadyProcessed && this.PreProcessorUploader != null)
                        {
                            _logger.Info("Start Preprocessing the row.");
                            // Process runs only for an unprocessed head row, and only when an
                            // uploader has been built.
                            this.PreProcessorUploader.Process(lastRow);
                            _logger.Info("Successfull preprocessed the row.");
                        }

                        // Upload catches its own exceptions and writes Failed onto lastRow. A
                        // failing group therefore never stops the groups after it.
                        if(!isAlreadyProcessed)
                        {
                            Upload(lastRow, bankSettlementEntities);
                        }
                        // Upload has finished with the lines at this point, so the list can be
                        // emptied and reused for the next group.
                        bankSettlementEntities.Clear();
                        // Every row of the group copies the head row's outcome, so the sheet and
                        // the result file show the same status on all lines of one voucher.
                        foreach(DataRow finalDR in lastRows)
                        {
                            finalDR["StatusComments"] = lastRow["StatusComments"];
                            finalDR["Status"] = lastRow["Status"];
                        }
                        _logger.Info(string.Format("*****************END PROCESSING ROW #{0}***********************", rowCnt));

                        // rowCnt counts sheet rows consumed, not groups. A group of 3 moves it
                        // from 1 to 4, so each log heading shows the first row number of its
                        // group.
                        rowCnt += lastRows.Count();
                        // One step per group, posted or skipped. The maximum was set to 1, so
                        // later steps go past it, and any error from the bar is only logged.
                        IncrementProgressBarValue(1);
                        lastRows.Clear();
                        var report1 = new BankSettlementEntity(dr["Reference_Number"].ToString(), dr["DebitAmount"].ToString());
                        bankSettlementEntities.Add(report1);
                        lastRows.Add(dr);
                        lastRow = dr;
                    }
                    // The last group is never followed by another dated row, so it is posted here
                    // once the loop ends.
                    if(lastRow != null)
                    {
                        // Reached only when some dated row opened a group. If every row carries
                        // the begin date, lastRow stays null and nothing is posted, yet the rows
                        // still reach the status pass below.
                        this.Validator.Validate(lastRow, this.EntityMetadata);
                        // Same skip rule as inside the loop: a head row not marked NotStarted is
                        // not processed or posted again.
                        bool isLastRowAlreadyProcessed = !"NotStarted".Equals(lastRow["Status"].ToString());
                        if(isLastRowAlreadyProcessed)
                        {
                            _logger.Info(string.Format("*****************ROW #{0} IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************", rowCnt));
                        }
                        if(!isLastRowAlreadyProcessed && this.PreProcessorUploader != null)
                        {
                            _logger.Info("Start Preprocessing the row.");
                            this.PreProcessorUploader.Process(lastRow);
                            _logger.Info("Successfull preprocessed the row.");
                        }

                        if(!isLastRowAlreadyProcessed)
                        {
                            Upload(lastRow, bankSettlementEntities);
                        }
                        foreach(DataRow finalDR in lastRows)
                        {
                            finalDR["StatusComments"] = lastRow["StatusComments"];
                            finalDR["Status"] = lastRow["Status"];
                        }
                        // Kept in step with the loop's counting, so the final log heading reports
                        // the right starting row.
                        rowCnt += lastRows.Count();
                        IncrementProgressBarValue(1);
                    }
                }
                int successCount = 0;
                int failedCount = 0;
                // Statuses are taken from ResultDataTable, which the export below also writes out,
                // so the sheet and the result file agree.
                PopulateUploadStatusDetails(out successCount, out failedCount);
                ResetProgressBar();
                // Export writes the whole table, including continuation rows that carry the status
                // copied from their head row.
                this.uiHelper.Export(folderPath, this.ResultDataTable);
                DialogResult result = MessageBox.Show("Upload Completed!.\nResult CSV is also generated at " + folderPath + ". Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information);

                if(result == DialogResult.Yes)
                {
                    // Opens the result CSV with whatever program the shell associates with that
                    // extension.
                    System.Diagnostics.Process.Start(folderPath);
                }
            }
            catch(Exception ex)
            {
                // Any exception outside Upload's own handling, such as a failed save or a loader
                // error, ends the whole run and shows the generic message.
                string message = "Exception while uploading the file. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }
        /// <summary>
        /// Fetches the full ledger list only when it is not cached; Refresh Ledgers removes the key
        /// first to force a reload. Cost centres are fetched only while the list is empty, so a
        /// refresh does not reload them.
        /// </summary>
        private void PopulateAllPartyNames()
        {
            try
            {
                // The business-layer object is created per call. Fetches happen only for keys or
                // lists that are still empty.
                ILedgerBL objLedger = new LedgerBL();
                List<Ledger> ledgers = null;

                if(!ledgersMap.ContainsKey("ALL"))
                {
                    // Stored under "ALL", so the dropdown, the per-cell highlighting and the
                    // missing-ledger check all read the same list.
                    ledgers = objLedger.GetAllLedgers();
                    ledgersMap["ALL"] = ledgers;
                }

                if(this.CostCentres == null || !this.CostCentres.Any())
                {
                    // An empty result leaves the list empty, so the next call tries the fetch
                    // again.
                    this.CostCentres = new CostCentreBL().GetAllCostCentres();
                }
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while populating party names. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        private void ClearRequiredLedgers()
        {
            try
            {
                // Only the "ALL" entry is dropped; "BANK/CASH" stays cached. Removing it makes the
                // next PopulateAllPartyNames fetch the ledgers again.
                if(this.ledgersMap.ContainsKey("ALL"))
                {
                    this.ledgersMap.Remove("ALL");
                }
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while clearing required ledgers. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Same approach as SetCostCentreDropdownValues, for Ledger_Name against the hidden
        /// ALL_LEDGERS sheet. It throws MissingColumnException when the header is absent, which the
        /// load handler shows as its message.
        /// </summary>
        private void SetCustomerNameDropdownValues()
        {
            try
            {
                using(ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication excelApplication = excelEngine.Excel;
                    excelApplication.DefaultVersion = ExcelVersion.Excel2016;
                    excelApplication.Workbooks.Add(this.CompanyTemplateFilePath);
                    IWorkbook workbook = excelApplication.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    int ledgerNameColumn = -1;
                    int startingRow = actualStartDataRow;
                    // The open grid's RowCount bounds the validation range written into the file,
                    // so rows added later by scrolling extend it only when this method runs again.
                    int max = bankOrCashSpreadSheet.ActiveGrid.RowCount;
                    // A grid with no rows leaves the file untouched.
                    if(max == 0)
                    {
                        return;
                    }
                    int columnsCount = worksheet.UsedRange.Columns.Count();
                    // The header is read from the sheet's first row. Columns is zero-based, so j +
                    // 1 is the one-based sheet column.
                    for(int j = 0; j < columnsCount; j++)
                    {
                        if("Ledger_Name".Equals(worksheet.Rows[0].Columns[j].DisplayText))
                        {
                            ledgerNameColumn = j + 1;
                            break;
                        }
                    }
                    if(ledgerNameColumn == -1)
                    {
                        throw new MissingColumnException("Ledger_Name");
                    }

                    // The ledger validation starts one row higher than the cost centre one, at row
                    // actualStartDataRow - 1 = 2.
                    IDataValidation dataValidation = worksheet.Range[startingRow - 1, ledgerNameColumn, max, ledgerNameColumn].DataValidation;

                    if(ledgersMap.ContainsKey("ALL"))
                    {
                        // For example, ledgers Cash, Bank and Alpha are written as Alpha, Bank,
                        // Cash down column A of the list sheet.
                        var lstCLedgerName = ledgersMap["ALL"].Select(l => l.Name).ToList();
                        lstCLedgerName.Sort();
                        if(workbook.Worksheets.Where(w => "ALL_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("ALL_LEDGERS");
                        }

                        IWorksheet wksheet = workbook.Worksheets["ALL_LEDGERS"];
                        wksheet.Clear();
                        wksheet.Visibility = WorksheetVisibility.Hidden;
                        IRange sheetRange = wksheet.Range;
                        int index = 0;
                        if(lstCLedgerName.Count > 0)
                        {
                            foreach(string cLedgerName in lstCLedgerName)
                            {
                                sheetRange[++index, 1].Value = cLedgerName;
                            }
                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = wksheet.UsedRange;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ShowErrorBox = false;
                            // The Warning style is set, but the error box is off, so no warning
                            // appears while typing. Unknown names are reported by the later checks
                            // instead.
                            dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                        // The file is saved only when the full ledger list is cached.
                        workbook.SaveAs(this.CompanyTemplateFilePath);
                    }
                }
            }
            catch(MissingColumnException mex)
            {
                // Logged here with just the column name and rethrown, so the load handler can show
                // the exception's own message.
                _logger.Error("Input sheet is missing column: " + mex.ColumnName);
                throw;
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while setting customer name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Posts one grouped voucher described by its head row. The type is matched
        /// case-insensitively against RECEIPT and PAYMENT. Any other type, and any exception while
        /// building or sending, is recorded on the row as Failed with the message instead of
        /// propagating.
        /// </summary>
        private void Upload(DataRow row, List<BankSettlementEntity> bankSettlementEntities)
        {
            try
            {
                string transactionType = row["TransactionType"].ToString();
                if(string.IsNullOrWhiteSpace(transactionType))
                {
                    throw new Exception("Invalid Transaction Type. It is null, empty or whitespace.");
                }
                string data = string.Empty;
                // The upper-cased copy is used only to choose the builder. The row keeps its
                // original text for the contra checks.
                transactionType = transactionType.ToUpper();
                switch(transactionType)
                {
                    case "RECEIPT":
                        data = GetReceiptData(row, bankSettlementEntities);
                        break;
                    case "PAYMENT":
                        data = GetPaymentData(row, bankSettlementEntities);
                        break;
                    default:
                        throw new Exception("Invalid Transaction Type.");
                }

                // An empty request is not sent, and the row keeps whatever status earlier steps
                // gave it.
                if(!string.IsNullOrWhiteSpace(data))
                {
                    // SendRequest receives the head row, so any status it records lands on the row
                    // that is later copied to the whole group.
                    this.uiHelper.SendRequest(row, data);
                }
            }
            catch(Exception ex)
            {
                string message = "Exception while uploading the data into tally. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                // The message carries the full exception detail, so StatusComments can be long. It
                // is painted into the grid and exported in the result CSV.
                row["StatusComments"] = message;
                row["Status"] = "Failed";
                _logger.Error(message);
            }
        }
        /// <summary>
        /// The name must match exactly, including case; otherwise the category is empty.
        /// </summary>
        private string GetCostCentreCategory(string costCentreName)
        {
            try
            {
                if(string.IsNullOrWhiteSpace(costCentreName))
                {
                    return string.Empty;
                }
                // A linear search: when names repeat, the first exact match wins.
                if(this.CostCentres != null)
                {
                    foreach(CostCentre cTX in this.CostCentres)
                    {
                        if(costCentreName.Equals(cTX.Name))
                        {
                            return cTX.Category;
                        }
                    }
                }
                return string.Empty;
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while getting cost centre category for cost centre name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Builds the receipt request text from embedded XML templates by placeholder replacement.
        /// The settlement lines decide how many bill-allocation and cost-centre fragments are
        /// inserted and what the voucher amount is.
        /// </summary>
        private string GetReceiptData(DataRow row, List<BankSettlementEntity> bankSettlementEntities)
        {
            try
            {
                // The resource names must match the embedded files exactly. A wrong name makes
                // GetManifestResourceStream return null, and the StreamReader constructor then
                // throws.
                var _assembly = Assembly.GetExecutingAssembly();
                var _textStreamReader = new StreamReader(_assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.Receipt.xml"));
                var _textStreamReaderForBankAllocation = new StreamReader(_assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicBankBillAllocation.xml"));
                var _textStreamReaderForCostCentre = new StreamReader(_assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicBankCostCentre.xml"));

                string data = string.Empty;
                string bankAllocationData = string.Empty;
                string costCentreData = string.Empty;
                // Each reader is disposed by its using block once ReadToEnd has returned the whole
                // template text.
                using(var textStreamReader = _textStreamReader)
                {
                    data = _textStreamReader.ReadToEnd();
                }

                using(var textStreamReader = _textStreamReaderForBankAllocation)
                {
                    bankAllocationData = _textStreamReaderForBankAllocation.ReadToEnd();
                }

                using(var textStreamReader = _textStreamReaderForCostCentre)
                {
                    costCentreData = _textStreamReaderForCostCentre.ReadToEnd();
                }


                // ledgersMap must already hold "BANK/CASH" here, otherwise the indexer throws
                // KeyNotFoundException. PopulateBankLedgerNameComboBox fills it during load.
                if(row["Ledger_Name"] != null && this.ledgersMap["BANK/CASH"] != null)
                {
                    // A receipt against one of the bank or cash ledgers is posted as a contra
                    // voucher. Both comparisons are exact and case-sensitive: the row must hold
                    // "Receipt" as written, because Upload upper-cased only its local copy.
                    var isContraFound = this.ledgersMap["BANK/CASH"].Select(l => l.Name).Contains(row["Ledger_Name"].ToString());
                    if(isContraFound && "Receipt".Equals(row["TransactionType"].ToString()))
                    {
                        // The new type is written back into the row, so @VoucherType below and the
                        // exported result both show CONTRA.
                        row["TransactionType"] = "CONTRA";
                    }
                }
                decimal debitAmount = 0;
                foreach(var bankStatement in bankSettlementEntities)
                {
                    string costCentreName = row["Cost_Centre"].ToString();
                    string referenceNumber = bankStatement.ReferenceNumber.ToString().Trim();
                    // A line with a blank reference adds no bill-allocation fragment, but its
                    // amount still counts toward the voucher total.
                    if(!string.IsNullOrWhiteSpace(referenceNumber))
                    {
                        // The main template must contain this closing tag. Each bill-allocation
                        // fragment is inserted directly after its first occurrence.
                        int indexForBankAllocation = data.IndexOf("</BANKALLOCATIONS.LIST>") + "</BANKALLOCATIONS.LIST>".Length;
                        data = data.Insert(indexForBankAllocation, bankAllocationData);
                        // The replacements follow each Insert so that the fragment just added is
                        // filled with this line's reference and amount before the next fragment
                        // arrives. Moving them after the loop would give every fragment the same
                        // values.
                        data = data.Replace("@RefNum", this.stringUtility.HandleSpecialCharacterForRequest(this.stringUtility.HandleSpecialCharacterForRequest(referenceNumber)));
                        // The line amount is inserted exactly as held, without escaping or
                        // rounding.
                        data = data.Replace("@BillAllocationAmount", bankStatement.Amount.ToString());

                    }
                    // The cost centre comes from the head row, so every settlement line with a
                    // cost centre adds one cost-centre fragment with the same name and category.
                    if(!string.IsNullOrWhiteSpace(costCentreName))
                    {
                        // Cost-centre fragments go after the first closing service-tax tag, so the
                        // main template must contain that tag.
                        int indexForCostCentre = data.IndexOf("</SERVICETAXDETAILS.LIST>") + "</SERVICETAXDETAILS.LIST>".Length;
                        data = data.Insert(indexForCostCentre, costCentreData);
                        data = data.Replace("@CostCentreName", this.stringUtility.HandleSpecialCharacterForRequest(costCentreName));
                        // Each cost-centre fragment carries the amount of its own settlement line.
                        data = data.Replace("@CostCentreAmount", this.stringUtility.HandleSpecialCharacterForRequest(bankStatement.Amount.ToString()));
                        // The category is looked up once per line, even though the name is the
                        // same for every line of the group.
                        string categoryName = this.GetCostCentreCategory(costCentreName);
                        data = data.Replace("@CostCentreCategory", this.stringUtility.HandleSpecialCharacterForRequest(categoryName));
                    }
                    // The voucher amount is the sum of the settlement-line amounts.
                    // Convert.ToDecimal throws on a non-numeric amount, and Upload turns that into
                    // a Failed status.
                    debitAmount += Convert.ToDecimal(bankStatement.Amount);
                }
                // Rounding is applied once to the total, half away from zero. Example: 100.005 +
                // 50 = 150.005 becomes 150.01, so @PositiveAmount is 150.01 and @NegativeAmount is
                // -150.01.
                debitAmount = Math.Round(debitAmount, 2, MidpointRounding.AwayFromZero);
                // The credit side is the negative of the rounded total, so the two sides cancel
                // out exactly.
                decimal creditAmount = decimal.MinusOne * debitAmount;

                // The remaining placeholders are filled once for the whole voucher from the head
                // row. Replace changes every occurrence, including any placeholders inside the
                // inserted fragments.
                data = data.Replace("@CompanyName", this.stringUtility.HandleSpecialCharacterForRequest(row["CompanyName"].ToString()));
                data = data.Replace("@VoucherType", this.stringUtility.HandleSpecialCharacterForRequest(row["TransactionType"].ToString()));
                // Dates go out as eight digits, yyyyMMdd. Convert.ToDateTime throws when Date or
                // Instrument_Date is DBNull, and that also ends as Failed on the row.
                data = data.Replace("@Date", Convert.ToDateTime(row["Date"]).ToString("yyyyMMdd"));
                data = data.Replace("@CreditAccount", this.stringUtility.HandleSpecialCharacterForRequest(row["CreditAccount"].ToString()));
                data = data.Replace("@DebitAccount", this.stringUtility.HandleSpecialCharacterForRequest(row["DebitAccount"].ToString()));
                // Placeholder names must match the template text exactly, as written here with
                // @Naration.
                data = data.Replace("@Naration", this.stringUtility.HandleSpecialCharacterForRequest(row["Narration"].ToString()));
                data = data.Replace("@PositiveAmount", this.stringUtility.HandleSpecialCharacterForRequest(debitAmount.ToString()));
                data = data.Replace("@NegativeAmount", this.stringUtility.HandleSpecialCharacterForRequest(creditAmount.ToString()));
                data = data.Replace("@InstrumentDate", Convert.ToDateTime(row["Instrument_Date"]).ToString("yyyyMMdd"));
                data = data.Replace("@InstrumentNumber", this.stringUtility.HandleSpecialCharacterForRequest(row["Instrument_Number"].ToString()));
                data = data.Replace("@VoucherNumber", this.stringUtility.HandleSpecialCharacterForRequest(row["Voucher_Number"].ToString()));
                data = data.Replace("@InstrumentBankName", this.stringUtility.HandleSpecialCharacterForRequest(row["Instrument_Bank_Name"].ToString()));
                return data;
            }
            catch(Exception ex)
            {
                // Logged and rethrown. Upload then records the failure as Failed on the row.
                string message = "Exception while getting receipt data. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                throw;
            }
        }

        /// <summary>
        /// Builds the payment request. The voucher amount comes from the head row's CreditAmount
        /// alone; settlement lines only add bill-allocation and cost-centre fragments.
        /// </summary>
        private string GetPaymentData(DataRow row, List<BankSettlementEntity> bankSettlementEntities)
        {
            try
            {
                var _assembly = Assembly.GetExecutingAssembly();
                var _textStreamReader = new StreamReader(_assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.Payment.xml"));
                var _textStreamReaderForBankAllocation = new StreamReader(_assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicBankBillAllocation.xml"));
                var _textStreamReaderForCostCentre = new StreamReader(_assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicBankCostCentre.xml"));

                string data = string.Empty;
                string bankAllocationData = string.Empty;
                string costCentreData = string.Empty;
                using(var textStreamReader = _textStreamReader)
                {
                    data = _textStreamReader.ReadToEnd();
                }

                using(var textStreamReader = _textStreamReaderForBankAllocation)
                {
                    bankAllocationData = _textStreamReaderForBankAllocation.ReadToEnd();
                }

                using(var textStreamReader = _textStreamReaderForCostCentre)
                {
                    costCentreData = _textStreamReaderForCostCentre.ReadToEnd();
                }

                // Example: CreditAmount 250 gives @PositiveAmount 250 and @NegativeAmount -250. An
                // empty or non-numeric value throws, and Upload records that as Failed.
                decimal creditAmount = Convert.ToDecimal(row["CreditAmount"]);

                // On the payment path, debitAmount is simply the negated credit amount.
                decimal debitAmount = decimal.MinusOne * creditAmount;
                // The contra rule is the same as for receipts, with the type compared exactly
                // against "Payment".
                if(row["Ledger_Name"] != null && this.ledgersMap["BANK/CASH"] != null)
                {
                    var isContraFound = this.ledgersMap["BANK/CASH"].Select(l => l.Name).Contains(row["Ledger_Name"].ToString());
                    if(isContraFound && "Payment".Equals(row["TransactionType"].ToString()))
                    {
                        row["TransactionType"] = "CONTRA";
                    }
                }

                foreach(var bankStatement in bankSettlementEntities)
                {
                    string costCentreName = row["Cost_Centre"].ToString();
                    string referenceNumber = bankStatement.ReferenceNumber.ToString().Trim();
                    if(!string.IsNullOrWhiteSpace(referenceNumber))
                    {
                        // As in GetReceiptData, each fragment goes in after the first closing
                        // bank-allocation tag and is filled before the next one is inserted.
                        int indexForBankAllocation = data.IndexOf("</BANKALLOCATIONS.LIST>") + "</BANKALLOCATIONS.LIST>".Length;
                        data = data.Insert(indexForBankAllocation, bankAllocationData);
                        data = data.Replace("@RefNum", this.stringUtility.HandleSpecialCharacterForRequest(this.stringUtility.HandleSpecialCharacterForRequest(referenceNumber)));
                        // Bill allocations still use each settlement line's own amount.
                        data = data.Replace("@BillAllocationAmount", bankStatement.Amount.ToString());

                    }
                    if(!string.IsNullOrWhiteSpace(costCentreName))
                    {
                        int indexForCostCentre = data.IndexOf("</SERVICETAXDETAILS.LIST>") + "</SERVICETAXDETAILS.LIST>".Length;
                        data = data.Insert(indexForCostCentre, costCentreData);
                        data = data.Replace("@CostCentreName", this.stringUtility.HandleSpecialCharacterForRequest(costCentreName));
                        data = data.Replace("@CostCentreAmount", this.stringUtility.HandleSpecialCharacterForRequest(debitAmount.ToString()));
                        string categoryName = this.GetCostCentreCategory(costCentreName);
                        data = data.Replace("@CostCentreCategory", this.stringUtility.HandleSpecialCharacterForRequest(categoryName));
                    }
                }

                data = data.Replace("@CompanyName", this.stringUtility.HandleSpecialCharacterForRequest(row["CompanyName"].ToString()));
                data = data.Replace("@VoucherType", this.stringUtility.HandleSpecialCharacterForRequest(row["TransactionType"].ToString()));
                data = data.Replace("@Date", Convert.ToDateTime(row["Date"]).ToString("yyyyMMdd"));
                data = data.Replace("@CreditAccount", this.stringUtility.HandleSpecialCharacterForRequest(row["CreditAccount"].ToString()));
                data = data.Replace("@DebitAccount", this.stringUtility.HandleSpecialCharacterForRequest(row["DebitAccount"].ToString()));
                data = data.Replace("@Naration", this.stringUtility.HandleSpecialCharacterForRequest(row["Narration"].ToString()));
                // Unlike the receipt path, the amounts here are neither rounded nor passed through
                // escaping.
                data = data.Replace("@PositiveAmount", creditAmount.ToString());
                data = data.Replace("@NegativeAmount", debitAmount.ToString());
                data = data.Replace("@InstrumentDate", Convert.ToDateTime(row["Instrument_Date"]).ToString("yyyyMMdd"));
                data = data.Replace("@InstrumentNumber", this.stringUtility.HandleSpecialCharacterForRequest(row["Instrument_Number"].ToString()));
                data = data.Replace("@VoucherNumber", this.stringUtility.HandleSpecialCharacterForRequest(row["Voucher_Number"].ToString()));
                data = data.Replace("@InstrumentBankName", this.stringUtility.HandleSpecialCharacterForRequest(row["Instrument_Bank_Name"].ToString()));
                return data;
            }
            catch(Exception ex)
            {
                // Logged and rethrown to Upload, which marks the head row Failed.
                string message = "Exception while getting payment data. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                throw;
            }
        }

        /// <summary>
        /// Checks the grid itself, not ResultDataTable. Every offending cell gets a comment and
        /// scanning continues, so one pass flags all problems. If anything was found it returns
        /// false with a single shared message.
        /// </summary>
        private bool ValidateInputDataAndSetError(out string errorMessage)
        {
            try
            {
                bool isValid = true;
                errorMessage = string.Empty;
                // Column positions are reset so that a header removed since the last pass cannot
                // leave a stale index behind.
                this.dateColumnIndex = -1;
                this.instrumentDateColumnIndex = -1;
                this.ledgerNameColumnIndex = -1;
                this.creditAmountColumnIndex = -1;
                this.debitAmountColumnIndex = -1;
                this.statusColumnIndex = -1;
                this.statusCommentsColumnIndex = -1;
                this.costCentreColumnIndex = -1;
                // Headers are matched exactly, including case and underscores. "Ledger_name", for
                // example, is not found.
                int colCount = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                // Columns is zero-based while Range is one-based, hence i + 1.
                for(int i = 0; i < colCount; i++)
                {
                    if("Date".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        this.dateColumnIndex = i + 1;
                    }
                    if("Instrument_Date".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        this.instrumentDateColumnIndex = i + 1;
                    }
                    if("Ledger_Name".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        this.ledgerNameColumnIndex = i + 1;
                    }
                    if("Payment/Withdrawal".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        this.creditAmountColumnIndex = i + 1;
                    }
                    if("Receipt/Deposit".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        this.debitAmountColumnIndex = i + 1;
                    }
                    if("Cost_Centre".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        this.costCentreColumnIndex = i + 1;
                    }
                    if("Status".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        this.statusColumnIndex = i + 1;
                    }
                    if("StatusComments".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        this.statusCommentsColumnIndex = i + 1;
                    }
                }
                // All eight headers are required, and the message names the first one found
                // missing in this order.
                if(this.ledgerNameColumnIndex == -1)
                {
                    errorMessage = "Ledger_Name column does not exists.";
                    return false;
                }
                if(this.creditAmountColumnIndex == -1)
                {
                    errorMessage = "Payment/Withdrawal column does not exists.";
                    return false;
                }

                if(this.debitAmountColumnIndex == -1)
                {
                    errorMessage = "Receipt/Deposit column does not exists.";
                    return false;
                }

                if(this.statusColumnIndex == -1)
                {
                    errorMessage = "Status column does not exists.";
                    return false;
                }
                if(this.statusCommentsColumnIndex == -1)
                {
                    errorMessage = "StatusComments column does not exists.";
                    return false;
                }
                if(this.dateColumnIndex == -1)
                {
                    errorMessage = "Date column does not exists.";
                    return false;
                }
                if(this.instrumentDateColumnIndex == -1)
                {
                    errorMessage = "Instrument_Date column does not exists.";
                    return false;
                }
                if(this.costCentreColumnIndex == -1)
                {
                    errorMessage = "Cost_Centre column does not exists.";
                    return false;
                }

                // rowCount is the used range's row count, so scanning covers rows 3 through that
                // count unless a blank row ends it first.
                int rowCount = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                List<string> costCentres = new List<string>();
                if(this.CostCentres != null && this.CostCentres.Any())
                {
                    // Names are upper-cased once, so each row's cost-centre check is a single
                    // Contains call.
                    costCentres = this.CostCentres.Select(c => c.Name.ToUpper()).ToList();
                }
                // Data starts at row 3. Scanning stops at the first row that is blank across all
                // used columns, so rows after a gap are not checked.
                for(int i = actualStartDataRow; i < rowCount + 1; i++)
                {
                    if(bankOrCashSpreadSheet.ActiveSheet.Range[i, 1, i, colCount].IsBlank)
                    {
                        return isValid;
                    }
                    // A date cell is checked here only for blank text. Whether it is a valid date
                    // is left to the per-cell date validation.
                    if(string.IsNullOrWhiteSpace(bankOrCashSpreadSheet.ActiveSheet.Range[i, this.dateColumnIndex].DisplayText))
                    {
                        var comment = bankOrCashSpreadSheet.ActiveSheet.Range[i, this.dateColumnIndex].AddComment();
                        comment.Text = "Kindly provide valid date.";
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(i, this.dateColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }
                    if(string.IsNullOrWhiteSpace(bankOrCashSpreadSheet.ActiveSheet.Range[i, this.ledgerNameColumnIndex].DisplayText))
                    {
                        var comment = bankOrCashSpreadSheet.ActiveSheet.Range[i, this.ledgerNameColumnIndex].AddComment();
                        comment.Text = "Kindly select valid ledger name.";
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(i, this.ledgerNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }
                    if(!string.IsNullOrWhiteSpace(bankOrCashSpreadSheet.ActiveSheet.Range[i, this.costCentreColumnIndex].DisplayText))
                    {
                        string costCentreName = bankOrCashSpreadSheet.ActiveSheet.Range[i, this.costCentreColumnIndex].DisplayText;
                        // Cost centre names are compared case-insensitively. An empty cost centre
                        // cell is allowed.
                        if(costCentres != null && !costCentres.Contains(costCentreName.ToUpper()))
                        {
                            var comment = bankOrCashSpreadSheet.ActiveSheet.Range[i, this.costCentreColumnIndex].AddComment();
                            comment.Text = "Kindly select valid cost centre name.";
                            bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(i, this.costCentreColumnIndex);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            isValid = false;
                        }
                    }
                    // Blank, "-", "0", "0.0" and "0.00" all count as no amount. A row fails only
                    // when both amount columns are empty in this sense; another zero spelling such
                    // as "0.000" counts as an amount.
                    if(string.IsNullOrWhiteSpace(bankOrCashSpreadSheet.ActiveSheet.Range[i, this.creditAmountColumnIndex].DisplayText)
                        || "-".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[i, this.creditAmountColumnIndex].DisplayText)
                        || "0".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[i, this.creditAmountColumnIndex].DisplayText)
                        || "0.0".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[i, this.creditAmountColumnIndex].DisplayText)
                        || "0.00".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[i, this.creditAmountColumnIndex].DisplayText))
                    {
                        if(string.IsNullOrWhiteSpace(bankOrCashSpreadSheet.ActiveSheet.Range[i, this.debitAmountColumnIndex].DisplayText)
                            || "-".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[i, this.debitAmountColumnIndex].DisplayText)
                            || "0".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[i, this.debitAmountColumnIndex].DisplayText)
                            || "0.0".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[i, this.debitAmountColumnIndex].DisplayText)
                            || "0.00".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[i, this.debitAmountColumnIndex].DisplayText))
                        {
                            var comment = bankOrCashSpreadSheet.ActiveSheet.Range[i, this.creditAmountColumnIndex].AddComment();
                            comment.Text = "Kindly provide either credit or debit amount.";
                            bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(i, this.creditAmountColumnIndex);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            isValid = false;
                        }
                    }

                    // A non-empty amount must parse as a decimal under the current culture.
                    if(!string.IsNullOrWhiteSpace(bankOrCashSpreadSheet.ActiveSheet.Range[i, this.creditAmountColumnIndex].DisplayText)
                        && !"-".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[i, this.creditAmountColumnIndex].DisplayText)
                        && !"0".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[i, this.creditAmountColumnIndex].DisplayText)
                        && !"0.0".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[i, this.creditAmountColumnIndex].DisplayText)
                        && !"0.00".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[i, this.creditAmountColumnIndex].DisplayText)
                        && !decimal.TryParse(bankOrCashSpreadSheet.ActiveSheet.Range[i, this.creditAmountColumnIndex].DisplayText, out decimal creditAmount))
                    {
                        var comment = bankOrCashSpreadSheet.ActiveSheet.Range[i, this.creditAmountColumnIndex].AddComment();
                        comment.Text = "Decimal values are invalid.";
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(i, this.creditAmountColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }
                    if(!string.IsNullOrWhiteSpace(bankOrCashSpreadSheet.ActiveSheet.Range[i, this.debitAmountColumnIndex].DisplayText)
                        && !"-".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[i, this.debitAmountColumnIndex].DisplayText)
                        && !"0".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[i, this.debitAmountColumnIndex].DisplayText)
                        && !"0.0".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[i, this.debitAmountColumnIndex].DisplayText)
                        && !"0.00".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[i, this.debitAmountColumnIndex].DisplayText)
                        && !decimal.TryParse(bankOrCashSpreadSheet.ActiveSheet.Range[i, this.debitAmountColumnIndex].DisplayText, out decimal debitAmount))
                    {
                        var comment = bankOrCashSpreadSheet.ActiveSheet.Range[i, this.debitAmountColumnIndex].AddComment();
                        comment.Text = "Decimal values are invalid.";
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(i, this.debitAmountColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }
                    // Only a blank or NotStarted status is accepted, so a row that already carries
                    // an upload result is not posted again.
                    string status = bankOrCashSpreadSheet.ActiveSheet.Range[i, this.statusColumnIndex].DisplayText;
                    if(!string.IsNullOrWhiteSpace(status) && !"NotStarted".Equals(status))
                    {
                        var comment = bankOrCashSpreadSheet.ActiveSheet.Range[i, this.statusColumnIndex].AddComment();
                        comment.Text = "Status value is incorrect. It should be NotStarted or blank.";
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(i, this.statusColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }
                }
                // Reached when the used range ends before any fully blank row is found.
                return isValid;
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while marking error for invalid input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Without showDetailException the user sees a generic text, while callers log the details.
        /// </summary>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                if(showDetailException)
                {
                    MessageBox.Show(message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch(Exception ex)
            {
                // A failure to show the dialog itself is logged and rethrown to the calling
                // handler.
                _logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Saves the grid in the format implied by the path's extension: the callers pass .csv for
        /// loader input.
        /// </summary>
        private void SaveInputFile(string inputFilePath)
        {
            try
            {
                this.bankOrCashSpreadSheet.SaveAs(inputFilePath);
            }
            catch(Exception ex)
            {
                // A failed save is logged and rethrown, which stops Verify, Upload or the bank
                // change that called it.
                _logger.Error("Exception while saving input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Clears every sheet after the first (the helper lists) and the first sheet's data rows
        /// from row 3 down, keeping the header rows.
        /// </summary>
        private void ClearTemplateFile()
        {
            try
            {
                // When the file is missing, this step is skipped without error.
                if(this.fileUtility.IsFileExists(CompanyTemplateFilePath))
                {
                    using(ExcelEngine excelEngine = new ExcelEngine())
                    {
                        IApplication excelApplication = excelEngine.Excel;
                        excelApplication.DefaultVersion = ExcelVersion.Excel2016;
                        excelApplication.Workbooks.Add(this.CompanyTemplateFilePath);
                        IWorkbook workbook = excelApplication.Workbooks[0];
                        IWorksheet worksheet = workbook.Worksheets[0];

                        // Index 0 is the data sheet and is kept. Every sheet from index 1 on is
                        // emptied but not removed, so the list sheets survive for the dropdown
                        // methods to refill.
                        for(int i = 1; i < workbook.Worksheets.Count; i++)
                        {
                            workbook.Worksheets[i].Clear();
                        }

                        int maxColumn = worksheet.UsedRange.Columns.Count();
                        // The cleared block spans rows 3 to the grid's RowCount across the used
                        // columns, for example rows 3 to 1001.
                        int max = bankOrCashSpreadSheet.ActiveGrid.RowCount;
                        worksheet.Range[actualStartDataRow, 1, max, maxColumn].Clear();
                        // ClearAll also removes formats and other cell settings left in those
                        // rows, not only their values.
                        worksheet.Range[actualStartDataRow, 1, max, maxColumn].Clear(ExcelClearOptions.ClearAll);
                        workbook.SaveAs(this.CompanyTemplateFilePath);
                    }
                }
            }
            catch(Exception ex)
            {
                _logger.Error("Excpetion while clearing the template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Bank and cash ledgers are fetched once and cached under "BANK/CASH". The same cache
        /// drives contra detection when building vouchers.
        /// </summary>
        private void PopulateBankLedgerNameComboBox()
        {
            // This method has no try/catch, so a failure reaches the load handler's catch blocks.
            ILedgerBL objLedger = new LedgerBL();
            List<Ledger> ledgers = null;
            if(!ledgersMap.ContainsKey("BANK/CASH"))
            {
                ledgers = objLedger.GetAllBankLedgerNames();
                ledgersMap["BANK/CASH"] = ledgers;
            }
            else
            {
                ledgers = ledgersMap["BANK/CASH"];
            }

            List<LedgerViewModel> customerList = new List<LedgerViewModel>();
            // Each ledger becomes a view model carrying id, name, parent and closing balance for
            // the combo's columns.
            foreach(Ledger ledger in ledgers)
            {
                var ledgerView = new LedgerViewModel();
                ledgerView.LedgerId = ledger.LedgerId;
                ledgerView.Name = ledger.Name;
                ledgerView.Parent = ledger.Parent;
                ledgerView.ClosingBalance = ledger.ClosingBalance;
                customerList.Add(ledgerView);
            }

            multiColumnBankNameComboBox.DataSource = customerList;
            // SelectedValue is therefore the ledger's closing balance, not an id. The emptiness
            // checks on SelectedValue elsewhere test that balance.
            multiColumnBankNameComboBox.ValueMember = "ClosingBalance";
            multiColumnBankNameComboBox.DisplayMember = "Name";
            // Column 1 of the drop-down list's grid is hidden.
            GridColHidden gridColumn = new GridColHidden(1);
            multiColumnBankNameComboBox.ListBox.Grid.ColHiddenEntries.Add(gridColumn);

            if(!string.IsNullOrWhiteSpace(this.BankName))
            {
                // Preselects the bank passed to the constructor by matching its display text.
                multiColumnBankNameComboBox.Text = this.BankName;
            }
        }

        /// <summary>
        /// Cash variants of the loader, uploader and validator, built from the current
        /// EntityMetadata.
        /// </summary>
        private void SetPreProcessors()
        {
            try
            {
                // Each call replaces the previous instances. All three read EntityMetadata as it
                // stands now, including the FilePath just set.
                this.PreProcessorLoader = new CashPreProcessorLoader(this.EntityMetadata, new Dictionary<string, List<string>>());
                this.PreProcessorUploader = new CashPreProcessorUploader(this.EntityMetadata);
                this.Validator = new global::PreProcessorUploader.Validator.CashValidator();

            }
            catch(Exception ex)
            {
                _logger.Error("Exception while setting pre processors. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Recomputes the summary labels from ResultDataTable. Example: opening -1000 (shown as
        /// 1,000 Dr), receipts 300 and payments 200 give -1000 - 300 + 200 = -1100, shown as 1,100
        /// Dr.
        /// </summary>
        private void PopulateSummary()
        {
            try
            {
                // Resetting first means a failed parse below leaves the opening balance at 0,
                // because TryParse writes 0 into the field on failure.
                this.openingBalance = 0;
                this.totalDebit = 0;
                this.totalCredit = 0;
                this.closingBalance = 0;
                string OpeningCrDrStr = "Dr";
                if(this.ResultDataTable != null)
                {
                    // The count is the number of loaded rows, continuation rows included.
                    this.lblTotalRecord.Text = "Total Records: " + this.ResultDataTable.Rows.Count.ToString();
                    // SelectedValue is the selected ledger's ClosingBalance because that is the
                    // combo's ValueMember, and it serves as the opening balance here. If nothing
                    // is selected or it does not parse, the opening balance stays 0 and the
                    // opening label is left unchanged.
                    if(multiColumnBankNameComboBox.SelectedValue != null && Decimal.TryParse(multiColumnBankNameComboBox.SelectedValue.ToString(), out this.openingBalance))
                    {
                        // A negative balance is shown as Dr; zero or positive is shown as Cr.
                        // Labels always show the absolute value.
                        if(this.openingBalance < decimal.Zero)
                        {
                            OpeningCrDrStr = "Dr";
                        }
                        else
                        {
                            OpeningCrDrStr = "Cr";
                        }
                        decimal positiveOpeningBalanceTotalDebit = Math.Abs(this.openingBalance);
                        string strTotalDebit = this.stringUtility.GetLocalCurrencyData(positiveOpeningBalanceTotalDebit);
                        this.lblOpeningBalance.Text = "Opening Balance: " + strTotalDebit + " " + OpeningCrDrStr;
                    }


                    foreach(DataRow dr in this.ResultDataTable.Rows)
                    {
                        // Empty or non-numeric amounts are skipped, so a blank cell adds nothing
                        // to the totals.
                        if(dr["DebitAmount"] != null && decimal.TryParse(dr["DebitAmount"].ToString(), out decimal debitAmt))
                        {
                            this.totalDebit += debitAmt;
                        }
                        if(dr["CreditAmount"] != null && decimal.TryParse(dr["CreditAmount"].ToString(), out decimal creditAmt))
                        {
                            this.totalCredit += creditAmt;
                        }

                    }

                    string strTotalDebitStr = this.stringUtility.GetLocalCurrencyData(this.totalDebit);
                    string strTotalCreditStr = this.stringUtility.GetLocalCurrencyData(this.totalCredit);

                    this.lblTotalDebit.Text = "Total Debit: " + strTotalDebitStr;
                    this.lblTotalCredit.Text = "Total Credit: " + strTotalCreditStr;

                    // Receipts (DebitAmount) lower the balance and payments (CreditAmount) raise
                    // it, following the sign convention of the stored balance.
                    this.closingBalance = this.openingBalance - this.totalDebit + this.totalCredit;


                    if(this.closingBalance < decimal.Zero)
                    {
                        OpeningCrDrStr = "Dr";
                    }
                    else
                    {
                        OpeningCrDrStr = "Cr";
                    }

                    decimal positiveClosingBalanceTotalDebit = Math.Abs(this.closingBalance);
                    string strClosingBalanceStr = this.stringUtility.GetLocalCurrencyData(positiveClosingBalanceTotalDebit);
                    this.lblClosingBalance.Text = "Closing Balance: " + strClosingBalanceStr + " " + OpeningCrDrStr;
                }
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while populating summary. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Runs after every Open, including Reset and Load Failed Entries, and reapplies sheet
        /// setup to the new workbook.
        /// </summary>
        private void bankOrCashSpreadSheet_WorkbookLoaded(object sender, WorkbookLoadedEventArgs args)
        {
            try
            {
                if(this.bankOrCashSpreadSheet.Workbook != null && this.bankOrCashSpreadSheet.Workbook.Worksheets != null && bankOrCashSpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    // The first sheet is made active so every ActiveSheet lookup hits the data
                    // sheet, not the hidden list sheets.
                    bankOrCashSpreadSheet.ActiveSheet = bankOrCashSpreadSheet.Workbook.Worksheets[0];
                    // The newly opened workbook brings its own grid, so the row count is set again
                    // on it.
                    SetSheetMaxRowCount();
                }
                
                // Setup runs when the workbook has at least one sheet grid.
                if(args.GridCollection != null && args.GridCollection.Count > 0)
                {
                    // These steps run in this order on every open. LoadBankEntities comes last and
                    // compares against the RowCount set above.
                    ResetStatusColumnBackColor();
                    SetDataTypeOnSheet();
                    PopulateSummary();
                    SetCellChangedEvents();
                    SetNumberFormat();
                    LoadBankEntities();
                }
            }
            catch(Exception ex)
            {
                string message = "Excetpion while handling workbook loaded event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Fills the grid from BankStatementEntities when they fit; otherwise writes them to a CSV
        /// for manual import. Does nothing when there are no entities.
        /// </summary>
        private void LoadBankEntities()
        {
            try
            {
                if(this.BankStatementEntities != null && this.BankStatementEntities.Any())
                {
                    // Example: 1500 entities exceed the default 1001 rows, so GetMaxRowCount gives
                    // 1510 rows and they are filled in. Exactly 1001 entities leave RowCount at
                    // 1001, which is not larger, so a CSV is generated instead.
                    if(this.BankStatementEntities.Count < bankOrCashSpreadSheet.ActiveGrid.RowCount)
                    {
                        _logger.Info("Start importing the bank statements.");
                        PopulateBankStatementsFromImportedData();
                    }
                    else
                    {
                        // The path of the import CSV is shown, so the user can open it and copy
                        // from it.
                        string impportSheetPath = GenerateSheetToImportData();
                        DialogResult result = MessageBox.Show("Bank Statment Import Sheet is successfully created at " + impportSheetPath + ".. Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                        if(result == DialogResult.Yes)
                        {
                            System.Diagnostics.Process.Start(impportSheetPath);
                        }
                    }
                }

            }
            catch(Exception ex)
            {
                _logger.Error("Exception while loading the bank entities. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Row count for the sheet: the default unless the entities outnumber it.
        /// </summary>
        private int GetMaxRowCount()
        {
            try
            {
                if(this.BankStatementEntities != null && this.BankStatementEntities.Any() && this.BankStatementEntities.Count() > this.bankOrCashSpreadSheet.DefaultRowCount)
                {
                    // Ten spare rows beyond the entity count, e.g. 1500 entities give 1510 rows.
                    return this.BankStatementEntities.Count() + 10;
                }
                // Otherwise the designer value applies, which is 1001 rows.
                return this.bankOrCashSpreadSheet.DefaultRowCount;
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while getting max row count. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Sets both the grid registered for the first sheet and the active grid, so they report
        /// the same row count.
        /// </summary>
        private void SetSheetMaxRowCount()
        {
            try
            {
                if(this.bankOrCashSpreadSheet.Workbook != null && this.bankOrCashSpreadSheet.Workbook.Worksheets != null && bankOrCashSpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    var sheet = this.bankOrCashSpreadSheet.Workbook.Worksheets[0];
                    var max = this.GetMaxRowCount();
                    // GridCollection is keyed by sheet name, so the first sheet's grid is found by
                    // its name.
                    this.bankOrCashSpreadSheet.GridCollection[sheet.Name].RowCount = max;
                    bankOrCashSpreadSheet.ActiveGrid.RowCount = max;
                }
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while setting sheet max row count. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Exports the entities as a timestamped CSV under the Import folder for the user to paste
        /// in, and returns its path.
        /// </summary>
        private string GenerateSheetToImportData()
        {
            try
            {
                // The columns follow GenerateDataTable, which names the amounts Deposit and
                // Withdrawl rather than the grid's amount headers.
                DataTable dt = GenerateDataTable();
                foreach(var transaction in this.BankStatementEntities)
                {
                    var row = dt.NewRow();
                    // dd-MMM-yy takes the month abbreviation from the current culture.
                    row["Date"] = transaction.TransactionDate.ToString("dd-MMM-yy");
                    row["Ledger_Name"] = transaction.LedgerName;
                    row["Deposit"] = transaction.Deposit?.ToString();
                    row["Withdrawl"] = transaction.Withdrawal?.ToString();
                    row["Narration"] = transaction.Narration;
                    row["Instrument_Number"] = transaction.InstrumentNumber;
                    row["Instrument_Date"] = transaction.InstrumentDate?.ToString("dd-MMM-yy");
                    row["Instrument_Bank_Name"] = transaction.InstrumentBankName;
                    dt.Rows.Add(row);
                }
                string impportSheetPath = Path.Combine(AppDataFolder, "Import");
                // The BankStatement_ prefix plus the timestamp keeps import files apart from the
                // input and output files.
                string fileName = "BankStatement_" + DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                impportSheetPath = Path.Combine(impportSheetPath, fileName);
                this.uiHelper.Export(impportSheetPath, dt);
                return impportSheetPath;
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while generating sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private DataTable GenerateDataTable()
        {
            try
            {
                // Deposit and Withdrawl are decimal columns; the others are text, and the caller
                // supplies dates already formatted as dd-MMM-yy.
                var dt = new DataTable
                {
                    Columns =
                {
                    new DataColumn("Date",typeof(string)),
                    new DataColumn("Ledger_Name",typeof(string)),
                    new DataColumn("Deposit",typeof(decimal)),
                    new DataColumn("Withdrawl",typeof(decimal)),
                    new DataColumn("Narration",typeof(string)),
                    new DataColumn("Instrument_Number",typeof(string)),
                    new DataColumn("Instrument_Date",typeof(string)),
                    new DataColumn("Instrument_Bank_Name",typeof(string))
                }
                };
                return dt;
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while generating data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Subscribed on each workbook load, against that load's active grid and sheet.
        /// </summary>
        private void SetCellChangedEvents()
        {
            // Begin-edit blocks the status columns. End-edit, value-change and paste feed the
            // ledger and total checks.
            bankOrCashSpreadSheet.ActiveGrid.CurrentCellBeginEdit += this.ActiveGrid_CurrentCellBeginEdit;
            bankOrCashSpreadSheet.ActiveGrid.CurrentCellEndEdit += this.ActiveGrid_CurrentCellEndEdit;
            bankOrCashSpreadSheet.ActiveSheet.CellValueChanged += ActiveSheet_CellValueChanged;
            bankOrCashSpreadSheet.CopyPaste.Pasted += CopyPaste_Pasted;
            // Keyboard shortcuts for inserting, deleting and copying down.
            bankOrCashSpreadSheet.ActiveGrid.PreviewKeyDown += ActiveGrid_PreviewKeyDown;
            // Scrolling near the bottom grows the grid.
            bankOrCashSpreadSheet.ActiveGrid.VScrollBar.ValueChanged += VScrollBar_ValueChanged;
        }

        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Rows are added 500 at a time once scrolling comes within 20 rows of the end.
                var max = Convert.ToInt32("500");
                var verticalOffset = Convert.ToInt32("20");
                int currentRowIndex;
                double nextRowScrollOffset;
                // Finds the index of the first visible row.
                bankOrCashSpreadSheet.ActiveGrid.ScrollRows.GetScrollLineIndex(out currentRowIndex, out nextRowScrollOffset);
                // Rows are added to both the sheet and the grid model so that their counts stay
                // aligned.
                if(bankOrCashSpreadSheet.ActiveGrid.ScrollRows.GetNextScrollLineIndex(currentRowIndex) >= bankOrCashSpreadSheet.ActiveGrid.RowCount - verticalOffset)
                {
                    // For example, with RowCount 1001 the growth starts when the next scroll line
                    // reaches 981, and both the sheet and the grid model gain 500 rows.
                    var row = bankOrCashSpreadSheet.ActiveGrid.RowCount;
                    bankOrCashSpreadSheet.ActiveSheet.InsertRow(row, max);
                    bankOrCashSpreadSheet.ActiveGrid.Model.InsertRows(bankOrCashSpreadSheet.ActiveGrid.RowCount, max);
                    // Validations and formats were applied over ranges sized by the old RowCount,
                    // so they are reapplied to cover the new rows.
                    SetDataTypeOnSheet();
                    // Rewrites the ledger dropdown in the template file on disk; the open grid is
                    // not reopened here.
                    SetCustomerNameDropdownValues();
                    PopulateSummary();
                    SetNumberFormat();
                    bankOrCashSpreadSheet.Invalidate();
                }
            }
            catch(Exception ex)
            {
                var message = "Exception while handling vsscroll bar value changed event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Ctrl+Shift+Plus inserts a row and Ctrl+Shift+Minus deletes the current row, on both the
        /// sheet and the grid model. Alt+D copies the value from the cell above.
        /// </summary>
        private void ActiveGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                // Both the main-keyboard plus and the keypad plus are accepted.
                if(e.KeyData == (Keys.Control | Keys.Shift | Keys.Oemplus) || e.KeyData == (Keys.Control | Keys.Shift | Keys.Add))
                {
                    // The new row goes in at the current row, pushing the current row down.
                    bankOrCashSpreadSheet.ActiveSheet.InsertRow(bankOrCashSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    bankOrCashSpreadSheet.ActiveGrid.Model.InsertRows(bankOrCashSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }
                if(e.KeyData == (Keys.Control | Keys.Shift | Keys.OemMinus) || e.KeyData == (Keys.Control | Keys.Shift | Keys.Subtract))
                {
                    // The current row is removed from the sheet first and then from the grid
                    // model.
                    bankOrCashSpreadSheet.ActiveSheet.DeleteRow(bankOrCashSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    bankOrCashSpreadSheet.ActiveGrid.Model.RemoveRows(bankOrCashSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }
                if(e.KeyData == (Keys.Alt | Keys.D))
                {
                    var rowIndex = bankOrCashSpreadSheet.ActiveGrid.CurrentCell.RowIndex;
                    var colIndex = bankOrCashSpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;
                    // Row 1 has no row above it. From row 2 this copies the header value down.
                    if(rowIndex > 1)
                    {
                        var v = bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex - 1, colIndex].Value;
                        bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, colIndex].Value = v;
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, colIndex);
                    }
                }
            }
            catch(Exception ex)
            {
                var message = "Exception while handling preview key down event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Reacts to cell changes only while runtime checks are on, and only below the header rows.
        /// </summary>
        private void ActiveSheet_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                if(!this.doRunTimeChecks)
                {
                    return;
                }

                // Prevents nested handling if the work below changes a cell and raises this event
                // again.
                if(this.cellValueChangedEventTriggered)
                {
                    return;
                }
                if(e.Range.Row < actualStartDataRow)
                {
                    return;
                }

                // Set before the work and cleared after it, or in the catch block when the work
                // throws.
                this.cellValueChangedEventTriggered = true;
                // The cell value is read back from the sheet for the ledger check, while the
                // event's NewValue feeds the totals.
                var cellValue = bankOrCashSpreadSheet.ActiveSheet.Range[e.Range.Row, e.Range.Column].Value;
                HighlightMissingLedgerName(e.Range.Row, e.Range.Column, cellValue);
                string v = e.NewValue != null ? e.NewValue.ToString() : string.Empty;
                PopulateRunningSummary(e.Range.Row, e.Range.Column, v);
                this.cellValueChangedEventTriggered = false;
            }
            catch(Exception ex)
            {
                this.cellValueChangedEventTriggered = false;
                var message = "Exception while handling cell value changed event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// After a paste, checks every pasted cell in turn, but only when the paste starts at or
        /// below row 3 and runtime checks are on.
        /// </summary>
        private void CopyPaste_Pasted(object sender, SpreadsheetPastedEventArgs e)
        {
            try
            {
                if(e.TargetRange.Top < actualStartDataRow)
                {
                    return;
                }
                if(!this.doRunTimeChecks)
                {
                    return;
                }

                // Only targets reported as cells are checked; other paste targets are skipped.
                if(e.TargetRange.IsCells)
                {
                    var rowStart = e.TargetRange.Top;
                    var rowEnd = e.TargetRange.Bottom;
                    var colStart = e.TargetRange.Left;
                    var colEnd = e.TargetRange.Right;

                    for(var i = rowStart; i <= rowEnd; i++)
                    {
                        for(var j = colStart; j <= colEnd; j++)
                        {
                            // Here display text serves both checks, unlike the edit handlers,
                            // which use the cell value for the ledger check.
                            string cellValue = bankOrCashSpreadSheet.ActiveSheet.Range[i, j].DisplayText;
                            HighlightMissingLedgerName(i, j, cellValue);
                            PopulateRunningSummary(i, j, cellValue);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                var message = "Exception while handling paste event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Runs the same checks as a value change, using the cell's value for the ledger check and
        /// its display text for the totals.
        /// </summary>
        private void ActiveGrid_CurrentCellEndEdit(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                if(e.RowcolumnIndex.RowIndex < actualStartDataRow)
                {
                    return;
                }
                if(!this.doRunTimeChecks)
                {
                    return;
                }
                var cellValue = bankOrCashSpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].Value;
                HighlightMissingLedgerName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, cellValue);
                string cellDisplayValue = bankOrCashSpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].DisplayText;
                PopulateRunningSummary(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, cellDisplayValue);
            }
            catch(Exception ex)
            {
                var message = "Exception while handling cell end edit event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Only acts when the column's header in row 1 is Ledger_Name and the full ledger list is
        /// cached.
        /// </summary>
        private void HighlightMissingLedgerName(int currentRowIndex, int currentColumnIndex, string ledgerName)
        {
            try
            {
                // The header is read from row 1 of the active sheet using one-based Range indexes.
                if("Ledger_Name".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[1, currentColumnIndex].Value))
                {
                    if(ledgersMap.ContainsKey("ALL"))
                    {
                        List<Ledger> ledgers = ledgersMap["ALL"];
                        bool isMatch = false;
                        foreach(Ledger ledger in ledgers)
                        {
                            // A blank name counts as a match so that an old comment is removed.
                            // Otherwise names match ignoring case.
                            if(string.IsNullOrWhiteSpace(ledgerName) || (ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && ledgerName.ToUpper().Equals(ledger.Name.ToUpper())))
                            {
                                isMatch = true;
                                break;
                            }
                        }
                        // For example, "cash" matches a ledger named "Cash", so any existing
                        // comment on the cell is removed.
                        if(!isMatch)
                        {
                            bankOrCashSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                            bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                        else if(bankOrCashSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                        {
                            bankOrCashSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                            bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while highlighting missing supplier name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Refreshes the labels after a single-cell change by reading the grid, without reloading
        /// ResultDataTable.
        /// </summary>
        private void PopulateRunningSummary(int currentRowIndex, int currentColumnIndex, string newValue)
        {
            try
            {
                int max = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int maxCol = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                // latestIndex starts just above the first data row, so an empty sheet gives 2 - 3
                // + 1 = 0 records.
                var latestIndex = actualStartDataRow - 1;

                // The record count runs from row 3 to the last non-blank row, so blank rows in
                // between are counted. Example: last non-blank row 12 gives 10 records.
                for(int i = actualStartDataRow; i < max + 1; i++)
                {
                    if(!bankOrCashSpreadSheet.ActiveSheet.Range[i, 1, i, maxCol].IsBlank)
                    {
                        latestIndex = i;
                    }
                }

                this.lblTotalRecord.Text = "Total Records: " + (latestIndex - actualStartDataRow + 1).ToString();

                // The header is read from row 1, so only changes in an amount column recompute a
                // total.
                if("Payment/Withdrawal".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[1, currentColumnIndex].Value))
                {
                    int count = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                    this.totalCredit = 0;
                    for(int i = actualStartDataRow; i < count; i++)
                    {
                        // The edited row is skipped and newValue is added instead, so the total
                        // reflects the incoming value even while the cell may still hold the
                        // previous one during the event.
                        if(i != currentRowIndex && decimal.TryParse(bankOrCashSpreadSheet.ActiveSheet.Range[i, currentColumnIndex].DisplayText, out decimal creditAmt))
                        {
                            this.totalCredit += creditAmt;
                        }
                    }
                    // A non-numeric new value adds nothing to the total.
                    if(decimal.TryParse(newValue, out decimal newCreditAmt))
                    {
                        this.totalCredit += newCreditAmt;
                    }

                    string strTotalCredit = this.stringUtility.GetLocalCurrencyData(this.totalCredit);
                    this.lblTotalCredit.Text = "Total Credit: " + strTotalCredit;

                }
                else if("Receipt/Deposit".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[1, currentColumnIndex].Value))
                {
                    int count = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                    this.totalDebit = 0;
                    for(int i = actualStartDataRow; i < count; i++)
                    {
                        if(i != currentRowIndex && decimal.TryParse(bankOrCashSpreadSheet.ActiveSheet.Range[i, currentColumnIndex].DisplayText, out decimal debitAmt))
                        {
                            this.totalDebit += debitAmt;
                        }
                    }
                    if(decimal.TryParse(newValue, out decimal newDebitAmt))
                    {
                        this.totalDebit += newDebitAmt;
                    }

                    string strTotalDebit = this.stringUtility.GetLocalCurrencyData(this.totalDebit);
                    this.lblTotalDebit.Text = "Total Debit: " + strTotalDebit;

                }
                // Recomputed on every call. The opening balance is the value from the last
                // PopulateSummary.
                this.closingBalance = this.openingBalance - this.totalDebit + this.totalCredit;
                string closingCrDrStr = "Dr";
                if(this.closingBalance < decimal.Zero)
                {
                    closingCrDrStr = "Dr";
                }
                else
                {
                    closingCrDrStr = "Cr";
                }

                decimal positiveClosingBalanceTotalDebit = Math.Abs(this.closingBalance);
                string strClosingBalance = this.stringUtility.GetLocalCurrencyData(positiveClosingBalanceTotalDebit);
                this.lblClosingBalance.Text = "Closing Balance: " + strClosingBalance + " " + closingCrDrStr;

            }
            catch(Exception ex)
            {
                _logger.Error("Exception while populating running summary. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Status and StatusComments are filled by the upload, so editing those columns is
        /// cancelled. The header is read from row 1.
        /// </summary>
        private void ActiveGrid_CurrentCellBeginEdit(object sender, CurrentCellBeginEditEventArgs e)
        {
            try
            {
                // Cancelling leaves the cell value unchanged.
                if("Status".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[1, e.RowcolumnIndex.ColumnIndex].Value)
                    || "StatusComments".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[1, e.RowcolumnIndex.ColumnIndex].Value))
                {
                    e.Cancel = true;
                }
            }
            catch(Exception ex)
            {
                var message = "Exception while cell begin edit. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }
        /// <summary>
        /// Two-decimal display makes a zero amount show as "0.00", which the validation pass treats
        /// as empty.
        /// </summary>
        private void SetNumberFormat()
        {
            try
            {
                int rowCount = bankOrCashSpreadSheet.ActiveGrid.RowCount;
                int colCount = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for(int i = 0; i < colCount; i++)
                {
                    if("Payment/Withdrawal".Equals(bankOrCashSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.creditAmountColumnIndex = i + 1;
                    }
                    if("Receipt/Deposit".Equals(bankOrCashSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.debitAmountColumnIndex = i + 1;
                    }
                }
                if(this.creditAmountColumnIndex != -1 && this.debitAmountColumnIndex != -1)
                {
                    // Formats rows 3 to RowCount - 1, for example rows 3 to 1000 when RowCount is
                    // 1001.
                    for(int rowIndex = actualStartDataRow; rowIndex < rowCount; rowIndex++)
                    {
                        bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, this.creditAmountColumnIndex].NumberFormat = "0.00";
                        bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, this.debitAmountColumnIndex].NumberFormat = "0.00";
                    }
                }
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while setting number format. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void SetDataTypeOnSheet()
        {
            try
            {
                // Date checks run before the amount checks, and each shows its own message when
                // its columns are missing.
                if(bankOrCashSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    SetDateAndInstrumentDateColumnDataType();
                    SetPaymentReceiptColumnDataType();
                }
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while setting data type on sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Adds per-cell decimal validation to both amount columns for rows 3 through RowCount. A
        /// missing column shows a message and returns instead of throwing.
        /// </summary>
        private void SetPaymentReceiptColumnDataType()
        {
            try
            {
                if(bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int max = bankOrCashSpreadSheet.ActiveGrid.RowCount;
                int columnCount = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for(int j = 0; j < columnCount; j++)
                {
                    if("Payment/Withdrawal".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        this.creditAmountColumnIndex = j + 1;
                    }
                    if("Receipt/Deposit".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        this.debitAmountColumnIndex = j + 1;
                    }
                }
                if(this.creditAmountColumnIndex == -1)
                {
                    ShowErrorMessage("Payment/Withdrawal column does not exists.", true);
                    return;
                }
                if(this.debitAmountColumnIndex == -1)
                {
                    ShowErrorMessage("Receipt/Deposit column does not exists.", true);
                    return;
                }
                // Validation is set cell by cell, so the work grows with RowCount. For 1001 rows
                // that is 999 rows × 2 columns = 1998 validations.
                for(int i = actualStartDataRow; i < max + 1; i++)
                {
                    var dataValidationForPaymentWithdrawal = bankOrCashSpreadSheet.ActiveSheet.Range[i, this.creditAmountColumnIndex].DataValidation;
                    dataValidationForPaymentWithdrawal.AllowType = ExcelDataType.Decimal;
                    dataValidationForPaymentWithdrawal.ErrorBoxText = "Only Decimal Values are allowed.";
                    dataValidationForPaymentWithdrawal.ErrorBoxTitle = "Error";
                    // The Stop style rejects a non-decimal entry outright rather than warning
                    // about it.
                    dataValidationForPaymentWithdrawal.ErrorStyle = ExcelErrorStyle.Stop;
                    dataValidationForPaymentWithdrawal.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    // A lower bound of decimal.MinValue admits any decimal, so only the type is
                    // enforced; ErrorStyle.Stop rejects non-decimal entries.
                    dataValidationForPaymentWithdrawal.FirstFormula = decimal.MinValue.ToString();
                    dataValidationForPaymentWithdrawal.ShowPromptBox = true;

                    var dataValidationForReceiptDeposit = bankOrCashSpreadSheet.ActiveSheet.Range[i, this.debitAmountColumnIndex].DataValidation;
                    dataValidationForReceiptDeposit.AllowType = ExcelDataType.Decimal;
                    dataValidationForReceiptDeposit.ErrorBoxText = "Only Decimal Values are allowed.";
                    dataValidationForReceiptDeposit.ErrorBoxTitle = "Error";
                    dataValidationForReceiptDeposit.ErrorStyle = ExcelErrorStyle.Stop;
                    dataValidationForReceiptDeposit.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    dataValidationForReceiptDeposit.FirstFormula = decimal.MinValue.ToString();
                    dataValidationForReceiptDeposit.ShowPromptBox = true;
                }
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while setting invoice date column data type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Adds per-cell date validation to Date and Instrument_Date for rows 3 through RowCount. A
        /// missing column shows a message and returns.
        /// </summary>
        private void SetDateAndInstrumentDateColumnDataType()
        {
            try
            {
                if(bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int max = bankOrCashSpreadSheet.ActiveGrid.RowCount;
                int columnCount = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for(int j = 0; j < columnCount; j++)
                {
                    if("Date".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        this.dateColumnIndex = j + 1;
                    }
                    if("Instrument_Date".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        this.instrumentDateColumnIndex = j + 1;
                    }
                }
                if(this.dateColumnIndex == -1)
                {
                    ShowErrorMessage("Date column does not exists.", true);
                    return;
                }

                if(this.instrumentDateColumnIndex == -1)
                {
                    ShowErrorMessage("Instrument_Date column does not exists.", true);
                    return;
                }
                // As with the amounts, the validations are set per cell for rows 3 to RowCount.
                for(int i = actualStartDataRow; i < max + 1; i++)
                {
                    var dataValidationForDate = bankOrCashSpreadSheet.ActiveSheet.Range[i, this.dateColumnIndex].DataValidation;
                    dataValidationForDate.AllowType = ExcelDataType.Date;
                    dataValidationForDate.ErrorBoxText = "Only Date values are allowed.";
                    dataValidationForDate.ErrorBoxTitle = "Error";
                    dataValidationForDate.ErrorStyle = ExcelErrorStyle.Stop;
                    dataValidationForDate.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    // The bound of serial 1 (the first spreadsheet date) admits any date, so only
                    // the type is enforced.
                    dataValidationForDate.FirstFormula = "1";
                    dataValidationForDate.ShowPromptBox = true;

                    var dataValidationForInstrumentDate = bankOrCashSpreadSheet.ActiveSheet.Range[i, this.instrumentDateColumnIndex].DataValidation;
                    dataValidationForInstrumentDate.AllowType = ExcelDataType.Date;
                    dataValidationForInstrumentDate.ErrorBoxText = "Only Date values are allowed.";
                    dataValidationForInstrumentDate.ErrorBoxTitle = "Error";
                    dataValidationForInstrumentDate.ErrorStyle = ExcelErrorStyle.Stop;
                    dataValidationForInstrumentDate.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    dataValidationForInstrumentDate.FirstFormula = "1";
                    dataValidationForInstrumentDate.ShowPromptBox = true;
                }
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while setting invoice date column data type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Saves and re-reads the sheet, replaces ResultDataTable, clears all comments, then
        /// comments blank ledger names and names missing from the "ALL" list. invalidInputLedgers
        /// receives the names as typed, for the creation prompt.
        /// </summary>
        private bool PopulateInvalidLedgers(out string errorMessage)
        {
            try
            {
                // Cleared first so that names from a previous pass do not carry over.
                this.invalidInputLedgers.Clear();
                string inputFolderPath = Path.Combine(AppDataFolder, "Input");
                string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";

                inputFolderPath = Path.Combine(inputFolderPath, fileName);

                this.SaveInputFile(inputFolderPath);

                this.EntityMetadata.FilePath = inputFolderPath;
                this.SetPreProcessors();
                this.ResultDataTable = this.PreProcessorLoader.CreateTableSchema();
                // A loader rejection shows its message and returns before any ledger check runs.
                if(!this.PreProcessorLoader.ValidateInput(this.ResultDataTable, out errorMessage))
                {
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }
                this.PreProcessorLoader.ReadData(this.ResultDataTable, inputFolderPath);
                PopulateSummary();
                bankOrCashSpreadSheet.ActiveSheet.Comments.Clear();
                bankOrCashSpreadSheet.ActiveGrid.Invalidate();

                bool isValid = true;
                this.ledgerNameColumnIndex = -1;
                // Fewer than two used rows means there is no header row plus data.
                if(bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count() < 2)
                {
                    errorMessage = "Purchase With Inventory sheet is invalid and has does not have column values.";
                    return false;
                }
                int count = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for(int i = 0; i < count; i++)
                {
                    if("Ledger_Name".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        this.ledgerNameColumnIndex = i + 1;
                        break;
                    }
                }

                if(this.ledgerNameColumnIndex == -1)
                {
                    errorMessage = "Ledger_Name column does not exists.";
                    return false;
                }

                int rowCount = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                for(int i = actualStartDataRow; i < rowCount + 1; i++)
                {
                    // Stops at the first fully blank row, as the validation pass does.
                    if(bankOrCashSpreadSheet.ActiveSheet.Range[i, 1, i, count].IsBlank)
                    {
                        break;
                    }
                    if(string.IsNullOrWhiteSpace(bankOrCashSpreadSheet.ActiveSheet.Range[i, this.ledgerNameColumnIndex].DisplayText))
                    {
                        var comment = bankOrCashSpreadSheet.ActiveSheet.Range[i, this.ledgerNameColumnIndex].AddComment();
                        comment.Text = "Kindly select valid ledger name.";
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(i, this.ledgerNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }
                }
                // Input ledger names from the loader, flattened across its groups and upper-cased.
                List<string> loadedLedgers = this.PreProcessorLoader.GetInputLedgers().SelectMany(d => d.Value).Select(l => l.ToUpper()).ToList();
                // Requires the "ALL" key loaded by PopulateAllPartyNames; without it the indexer
                // throws.
                List<string> existingLedgers = this.ledgersMap["ALL"].Select(l => l.Name.ToUpper()).ToList();
                // Upper-casing both sides makes the comparison case-insensitive. Except also
                // removes duplicates from the result.
                List<string> missingLedgers = loadedLedgers.Except(existingLedgers).ToList();
                for(int i = actualStartDataRow; i <= rowCount; i++)
                {
                    if(bankOrCashSpreadSheet.ActiveSheet.Range[i, 1, i, count].IsBlank)
                    {
                        break;
                    }
                    string ledgerName = bankOrCashSpreadSheet.ActiveSheet.Range[i, this.ledgerNameColumnIndex].DisplayText;
                    // For example, cells "abc" and "ABC" both match the missing name ABC, and each
                    // is added to invalidInputLedgers exactly as typed.
                    if(missingLedgers.Contains(ledgerName.ToUpper()))
                    {
                        // A blank name can still get a comment, but it is never proposed for
                        // creation.
                        if(!string.IsNullOrWhiteSpace(ledgerName))
                        {
                            this.invalidInputLedgers.Add(ledgerName);
                        }
                        var comment = bankOrCashSpreadSheet.ActiveSheet.Range[i, this.ledgerNameColumnIndex].AddComment();
                        comment.Text = "Ledger does not exists in tally.";
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(i, this.ledgerNameColumnIndex);
                        isValid = false;
                    }
                }
                return isValid;
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while populating invalid ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Same missing-ledger flow as in PopulateResultDataTableAndValidateData, plus a
        /// confirmation when nothing is missing. Returns false while a creation form is open.
        /// </summary>
        private bool ValidateAndCreateLedgers(out string errorMessage)
        {
            try
            {
                // false means a blank or missing ledger was marked, or the loader rejected the
                // file.
                bool isValid = PopulateInvalidLedgers(out errorMessage);
                if(this.invalidInputLedgers != null && this.invalidInputLedgers.Count() > 0)
                {
                    this.invalidInputLedgers = this.invalidInputLedgers.Distinct().ToList();
                    DialogResult result = MessageBox.Show(string.Format("{0} ledgers are not available in Tally. Do you want to create it?", this.invalidInputLedgers.Count), "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if(result == DialogResult.Yes)
                    {
                        List<LedgerCreation> ledgers = this.invalidInputLedgers.Select(l => new LedgerCreation()
                        {
                            Name = l,
                            Parent = "Sundry Debtors",
                        }).ToList();
                        CreateNewLedgerForm createPB = new CreateNewLedgerForm(this.uiHelper, this.EntityMetadata, ledgers);
                        createPB.NewLedgerCreated += CreatePurchasePartyNameLedgersForm_NewLedgerCreated;
                        createPB.Show();
                        return false;

                    }

                }
                else
                {
                    // Shown whenever no names were collected, even if blank ledger cells were
                    // marked.
                    ShowSuccessMessage("There are no missing supplier name ledgers.");
                }
                return isValid;
            }
            catch(DuplicateColumnException dex)
            {
                // The duplicate-column case is logged with its own text before being rethrown.
                var message = "Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(dex);
                _logger.Error(message);
                throw;
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while validation supplier name ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Reloads the full ledger list only if it was cached, rewrites the ledger dropdown into
        /// the template file, and re-marks the grid's ledger cells against the new list.
        /// </summary>
        private void CreatePurchasePartyNameLedgersForm_NewLedgerCreated(object sender, EventArgs e)
        {
            try
            {
                if(this.ledgersMap.ContainsKey("ALL"))
                {
                    ILedgerBL objLedger = new LedgerBL();
                    // The list is refreshed only when it is already cached. Otherwise the dropdown
                    // step below leaves the template file unchanged.
                    this.ledgersMap["ALL"] = objLedger.GetAllLedgers();
                }

                SetCustomerNameDropdownValues();
                // Re-marking uses the refreshed list, so comments are cleared on names that now
                // exist.
                this.HighlightMissingLedgerNames();
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while reloading purchase party name ledgers after creating new ledgers successfully. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Changing the bank re-reads the sheet so the summary uses the new bank's balance, and
        /// reloads the narration map because it is keyed by the bank ledger id.
        /// </summary>
        private void multiColumnBankNameComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Skipped while the sheet has no used columns.
                if(bankOrCashSpreadSheet.ActiveSheet.UsedRange.Columns.Count() > 0)
                {
                    if(multiColumnBankNameComboBox.SelectedValue == null || string.IsNullOrWhiteSpace(multiColumnBankNameComboBox.SelectedValue.ToString()))
                    {
                        ShowErrorMessage("Please select the bank name.", true);
                        return;
                    }
                    var selectedBankLedgerName = multiColumnBankNameComboBox.SelectedItem as LedgerViewModel;
                    if(selectedBankLedgerName == null)
                    {
                        ShowErrorMessage("Please select the bank name.", true);
                        return;
                    }
                    else
                    {
                        // The metadata's bank name is updated before the preprocessors are rebuilt
                        // from it.
                        this.EntityMetadata.BankName = selectedBankLedgerName.Name.ToString();
                    }
                    string inputFolderPath = Path.Combine(AppDataFolder, "Input");
                    string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";

                    inputFolderPath = Path.Combine(inputFolderPath, fileName);

                    // The grid is saved to Input as on Verify, so every bank change leaves another
                    // CSV there.
                    this.SaveInputFile(inputFolderPath);

                    this.EntityMetadata.FilePath = inputFolderPath;
                    this.SetPreProcessors();
                    this.ResultDataTable = this.PreProcessorLoader.CreateTableSchema();
                    string errorMessage = string.Empty;
                    if(!this.PreProcessorLoader.ValidateInput(this.ResultDataTable, out errorMessage))
                    {
                        ShowErrorMessage(errorMessage, true);
                        return;
                    }
                    this.PreProcessorLoader.ReadData(this.ResultDataTable, inputFolderPath);
                    PopulateSummary();
                    // The map reload comes last, keyed by the newly selected bank's id.
                    PopulateNarrationLedgerMap();
                }
            }
            catch(Exception ex)
            {
                string message = "Exception while handling multi column bank name combo box selected index changed. Exception : " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Closing is cancelled only when the user chose to save and the save failed. Answering No
        /// closes without saving.
        /// </summary>
        private void BankOrCashForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                IUIHelper uiHelper = new UIHelper();
                // The arguments are row 0 (actualStartDataRow - 3) and the first data row, 3.
                if(uiHelper.HasWorkSheetUnSavedData(bankOrCashSpreadSheet, this.actualStartDataRow - 3, this.actualStartDataRow))
                {
                    if(DialogResult.Yes.Equals(MessageBox.Show("File contains unsaved data. Do you want to save it?", "Save Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Warning)))
                    {
                        if(uiHelper.SaveXlsxFile(bankOrCashSpreadSheet))
                        {
                            ShowSuccessMessage("File is saved successfully.");
                        }
                        else
                        {
                            // Cancelling keeps the form open with its data.
                            e.Cancel = true;
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                string message = "Exception while handling form closing event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }
        /// <summary>
        /// Re-marks every non-blank row's ledger cell. Blank names and case-insensitive matches
        /// remove an existing comment; unmatched names get one.
        /// </summary>
        private void HighlightMissingLedgerNames()
        {
            try
            {
                int totalRowCount = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count();

                if(totalRowCount > 0)
                {
                    int count = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for(int i = 0; i < count; i++)
                    {
                        if("Ledger_Name".Equals(bankOrCashSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            this.ledgerNameColumnIndex = i + 1;
                        }
                    }

                    if(this.ledgerNameColumnIndex != -1)
                    {
                        // The upper bound is exclusive, so the last used row is not visited.
                        for(int k = actualStartDataRow; k < totalRowCount; k++)
                        {
                            // Blank rows are skipped here rather than ending the scan.
                            if(bankOrCashSpreadSheet.ActiveSheet.Range[k, 1, k, count].IsBlank)
                            {
                                continue;
                            }
                            // The raw cell value is compared, not its display text.
                            var ledgerName = bankOrCashSpreadSheet.ActiveSheet.Range[k, this.ledgerNameColumnIndex].Value;
                            if(this.ledgersMap.ContainsKey("ALL"))
                            {
                                List<Ledger> suppliers = this.ledgersMap["ALL"];
                                bool isMatch = false;
                                foreach(Ledger ledger in suppliers)
                                {
                                    if(string.IsNullOrWhiteSpace(ledgerName) || (ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && ledgerName.ToUpper().Equals(ledger.Name.ToUpper())))
                                    {
                                        isMatch = true;
                                        break;
                                    }
                                }
                                if(!isMatch)
                                {
                                    var comment = bankOrCashSpreadSheet.ActiveSheet.Range[k, this.ledgerNameColumnIndex].AddComment();
                                    comment.Text = "Ledger does not exists in tally.";
                                    bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(k, this.ledgerNameColumnIndex);
                                }
                                else if(bankOrCashSpreadSheet.ActiveSheet.Range[k, this.ledgerNameColumnIndex].Comment != null)
                                {
                                    bankOrCashSpreadSheet.ActiveSheet.Range[k, this.ledgerNameColumnIndex].Comment.Remove();
                                    bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(k, ledgerNameColumnIndex);
                                }

                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while highlighting missing ledger names. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;

            }
        }

        /// <summary>
        /// doRunTimeChecks mirrors the checkbox and gates the cell-change, paste and end-edit
        /// handlers.
        /// </summary>
        private void cbRunTimeChecks_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                this.doRunTimeChecks = this.cbRunTimeChecks.Checked;
            }
            catch(Exception ex)
            {
                string message = "Exception while handling runtime checks checkbox event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }
        #endregion Events
        #region Methods

        #region ProgressBar

        /// <summary>
        /// Prefix shown in the progress text.
        /// </summary>
        public string ActionName
        {
            get;
            set;
        }

        /// <summary>
        /// Denominator shown in the progress text.
        /// </summary>
        public int TotalRecordsCount
        {
            get;
            set;
        }

        public bool IsFullMessage
        {
            get;
            set;
        }


        /// <summary>
        /// Progress errors are only logged so that they never abort an upload.
        /// </summary>
        private void IncrementProgressBarValue(int value)
        {
            try
            {
                // If adding goes past the maximum and the control throws, the error is caught and
                // logged.
                this.progressBar.Value += value;
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while incrementing the progress bar value. Exception: " + ex.Message);
            }

        }
        /// <summary>
        /// A blank name keeps the previous ActionName.
        /// </summary>
        private void ResetProgressBarValue(string actionName)
        {
            try
            {
                if(!string.IsNullOrWhiteSpace(actionName))
                {
                    this.ActionName = actionName;
                }
                this.progressBar.Value = 0;
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while resetting the progress bar value. Exception: " + ex.Message);
            }

        }

        /// <summary>
        /// In full-message mode only ActionName is shown. Otherwise the text reads "n out of m",
        /// with "Refreshing.." appended once the value reaches the total.
        /// </summary>
        private void progressBar_ValueChanged(object sender, ProgressBarValueChangedEventArgs e)
        {
            try
            {
                if(this.IsFullMessage)
                {
                    e.Text = ActionName;
                }
                else if(progressBar.Value < this.TotalRecordsCount)
                {
                    e.Text = string.Format("{0}: {1} out of {2} records are processed.", this.ActionName, this.progressBar.Value.ToString(), this.TotalRecordsCount);
                }
                else
                {
                    e.Text = string.Format("{0}: {1} out of {2} records are processed. Refreshing..", this.ActionName, this.progressBar.Value.ToString(), this.TotalRecordsCount);
                }
                e.Handled = true;
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while handling progress bar value changed event. Exception: " + ex.Message);
            }
        }

        private void ShowProgressBar(string actionName, int totalRecordsCount, bool isFullMessage = false)
        {
            try
            {
                // Upload passes a total of 1, so before the first group the text reads "Upload: 0
                // out of 1 records are processed.".
                this.ActionName = actionName;
                this.TotalRecordsCount = totalRecordsCount;
                this.IsFullMessage = isFullMessage;
                this.progressBar.Maximum = totalRecordsCount;
                this.progressBar.Value = 0;
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }
        /// <summary>
        /// Full-message mode makes the bar read "No Action In Progress.".
        /// </summary>
        private void ResetProgressBar()
        {
            try
            {
                // IsFullMessage is set before the value reset, so the text already reads the idle
                // message.
                this.IsFullMessage = true;
                ResetProgressBarValue("No Action In Progress.");
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Only "Ledger_Name" is supported. Each cell is rewritten with its trimmed display text,
        /// so the cell then holds text. Stops at the first fully blank row.
        /// </summary>
        private void TrimColumnValues(string columnName)
        {
            try
            {
                if(this.bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                if(string.IsNullOrWhiteSpace(columnName))
                {
                    return;
                }
                int count = this.bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int colIndex = -1;
                for(int i = 0; i < count; i++)
                {
                    // Both the requested name and the header must be Ledger_Name; any other column
                    // name finds nothing.
                    if(columnName.Equals("Ledger_Name") && "Ledger_Name".Equals(bankOrCashSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        colIndex = i + 1;
                        break;
                    }
                }
                if(colIndex != -1)
                {
                    int max = bankOrCashSpreadSheet.ActiveGrid.RowCount;
                    for(int k = this.actualStartDataRow; k < max + 1; k++)
                    {
                        if(bankOrCashSpreadSheet.ActiveSheet.Range[k, 1, k, count].IsBlank)
                        {
                            break;
                        }
                        string val = this.bankOrCashSpreadSheet.ActiveSheet.Range[k, colIndex].DisplayText;
                        if(val != null)
                        {
                            // For example, "  Cash " becomes "Cash".
                            this.bankOrCashSpreadSheet.ActiveSheet.Range[k, colIndex].Value = val.Trim();
                            bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(k, colIndex);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                var message = "Exception while triming inventory name. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                // Errors here show the generic dialog and are not rethrown, so Verify carries on.
                ShowErrorMessage(message);
            }
        }

        #endregion ProgressBar

        /// <summary>
        /// Lists narrations whose row has no ledger name and no matching map key, to seed the
        /// mapping form.
        /// </summary>
        private List<string> GetCurrentNarrationsWithMissingLedger()
        {
            try
            {
                var narrations = new List<string>();
                int colCount = this.bankOrCashSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                int rowCount = this.bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                for(int i = 0; i < colCount; i++)
                {
                    if("Narration".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        this.narrationColumnIndex = i + 1;
                    }
                    if("Ledger_Name".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        this.ledgerNameColumnIndex = i + 1;
                    }
                }

                if(narrationColumnIndex != -1 && ledgerNameColumnIndex != -1)
                {
                    _logger.Info("Start reading narrations from the sheet.");
                    // Scans rows 3 up to the used-row count minus one; blank rows add nothing.
                    for(int i = actualStartDataRow; i < rowCount; i++)
                    {
                        string narration = this.bankOrCashSpreadSheet.ActiveSheet.Range[i, this.narrationColumnIndex].Value;
                        string ledgerName = this.bankOrCashSpreadSheet.ActiveSheet.Range[i, this.ledgerNameColumnIndex].Value;
                        // For example, narration "NEFT rent" with a blank ledger and no map key
                        // found in it is listed.
                        if(!string.IsNullOrWhiteSpace(narration) && string.IsNullOrWhiteSpace(ledgerName) && !HasMatchingLedgerNameForNarration(narration))
                        {
                            narrations.Add(narration);
                        }
                    }
                }
                return narrations;
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while getting current narrations. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The mapping form is non-modal; its save event reloads the map.
        /// </summary>
        private void OpenViewLedgerNarrationMapForm()
        {
            try
            {
                List<string> narrations = GetCurrentNarrationsWithMissingLedger();
                // The form receives the current bank ledger id and the narrations collected above.
                LedgerNarrationForm ledgerNarrationForm = new LedgerNarrationForm(this.EntityMetadata, this.BankLedgerId, PririRaContext.Cash, narrations);
                ledgerNarrationForm.LedgerNarrationMapSaved += LedgerNarrationForm_LedgerNarrationMapSaved;
                ledgerNarrationForm.Show();

            }
            catch(Exception ex)
            {
                _logger.Error("Exception while opening view ledger narration map form. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }

        }

        /// <summary>
        /// True when the narration contains any map key, ignoring case. A blank narration also
        /// returns true, so it is never reported as unmatched.
        /// </summary>
        private bool HasMatchingLedgerNameForNarration(string narration)
        {
            try
            {
                if(string.IsNullOrWhiteSpace(narration))
                {
                    return true;
                }
                foreach(var map in this.narrationLedgerMap.Keys)
                {
                    if(!string.IsNullOrWhiteSpace(map))
                    {
                        // For example, key "upi" matches the narration "UPI/1234/shop".
                        if(narration.ToLower().Contains(map.ToLower()))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while finding narration has matching ledger name or not. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }


        private void LedgerNarrationForm_LedgerNarrationMapSaved(object sender, EventArgs e)
        {
            try
            {
                // Reloading picks up the mappings saved in the form, keyed by the current bank.
                PopulateNarrationLedgerMap();
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while handling LedgerNarrationForm_LedgerNarrationMapSaved event. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Fills Ledger_Name from the first map key contained in the narration, ignoring case.
        /// Dictionary enumeration order decides which key wins when several match, and existing
        /// ledger names are overwritten.
        /// </summary>
        private void PopulateLedgerFromNarration()
        {
            try
            {
                int colCount = this.bankOrCashSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                int rowCount = this.bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                for(int i = 0; i < colCount; i++)
                {
                    if("Narration".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        this.narrationColumnIndex = i + 1;
                    }
                    if("Ledger_Name".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        this.ledgerNameColumnIndex = i + 1;
                    }
                }

                if(narrationColumnIndex != -1 && ledgerNameColumnIndex != -1)
                {
                    _logger.Info("Start populating ledger name from narration.");
                    for(int i = actualStartDataRow; i < rowCount; i++)
                    {
                        string narration = this.bankOrCashSpreadSheet.ActiveSheet.Range[i, this.narrationColumnIndex].Value;
                        if(!string.IsNullOrWhiteSpace(narration))
                        {
                            foreach(var map in this.narrationLedgerMap.Keys)
                            {
                                if(!string.IsNullOrWhiteSpace(map))
                                {
                                    if(narration.ToLower().Contains(map.ToLower()))
                                    {
                                        // The mapped ledger name replaces the cell value, and the
                                        // cell is then redrawn.
                                        this.bankOrCashSpreadSheet.ActiveSheet.Range[i, this.ledgerNameColumnIndex].Value = this.narrationLedgerMap[map];
                                        this.bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(i, this.ledgerNameColumnIndex);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while populating ledger from narration. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The button text changes to the chosen item, so the last action stays visible.
        /// </summary>
        private void splitRunTimeActionsButton_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string itemName = e.ClickedItem.Text;
                this.splitRunTimeActionsButton.Text = itemName;
                switch(itemName)
                {
                    case "Run Time Actions":
                        // Narrations are mapped first so that the missing-ledger check sees the
                        // filled-in names. That check saves and re-reads the sheet.
                        PopulateLedgerFromNarration();
                        // The out message and the return value are discarded; results show only as
                        // cell comments.
                        PopulateInvalidLedgers(out string errorMessage);
                        PopulateSummary();
                        ShowSuccessMessage("Successfully Completed Run Time Actions.");
                        break;
                    case "View Ledger Narration Map":
                        OpenViewLedgerNarrationMapForm();
                        break;
                    case "Set Blank Ledger Value":
                        // The selection form is non-modal; its LedgerSelected event fills the
                        // blank ledger cells.
                        LedgerSelectionForm ledgerSelectionForm = new LedgerSelectionForm(this.EntityMetadata);
                        ledgerSelectionForm.LedgerSelected += LedgerSelectionForm_LedgerSelected;
                        ledgerSelectionForm.Show();
                        break;
                    case "Load Failed Entries":
                        ReloadFailedEntries();
                        break;
                    default:
                        break;
                }
            }
            catch(Exception ex)
            {
                var message = "Exception while handling drop down item clicked event of the split run time action button. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }

        }

        /// <summary>
        /// Fills only rows that have data but no ledger name. A blank ledgerName does nothing.
        /// </summary>
        private void PopulateLedgersForBlankLedger(string ledgerName)
        {
            try
            {
                if(string.IsNullOrWhiteSpace(ledgerName))
                {
                    _logger.Info(ledgerName + " is null, empty or whitespace.");
                    return;
                }
                int colCount = this.bankOrCashSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                int rowCount = this.bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                for(int i = 0; i < colCount; i++)
                {
                    if("Ledger_Name".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        this.ledgerNameColumnIndex = i + 1;
                        break;
                    }
                }

                if(ledgerNameColumnIndex != -1)
                {
                    _logger.Info("Start populating ledger name for blank date.");
                    for(int i = actualStartDataRow; i < rowCount; i++)
                    {
                        // Rows holding any data but an empty Ledger_Name get the chosen name;
                        // fully blank rows are left empty.
                        if(!bankOrCashSpreadSheet.ActiveSheet.Range[i, 1, i, colCount].IsBlank && string.IsNullOrWhiteSpace(this.bankOrCashSpreadSheet.ActiveSheet.Range[i, this.ledgerNameColumnIndex].Value))
                        {
                            this.bankOrCashSpreadSheet.ActiveSheet.Range[i, this.ledgerNameColumnIndex].Value = ledgerName;
                            this.bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(i, this.ledgerNameColumnIndex);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while populating ledger from narration. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void LedgerSelectionForm_LedgerSelected(object sender, EventArgs e)
        {
            try
            {
                // Events that do not carry LedgerEventArgs are ignored.
                LedgerEventArgs ledgerEventArgs = e as LedgerEventArgs;
                if(ledgerEventArgs != null)
                {
                    string ledgerName = ledgerEventArgs.LedgerName;
                    PopulateLedgersForBlankLedger(ledgerName);
                    return;
                }

            }
            catch(Exception ex)
            {
                var message = "Exception while getting ledger from ledger selection form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Reloads only the full ledger list. Cost centres stay as loaded.
        /// </summary>
        private void btnRefreshLedgers_Click(object sender, EventArgs e)
        {
            try
            {
                ClearRequiredLedgers();
                PopulateAllPartyNames();
                ShowSuccessMessage("Ledgers are refreshed successfully.");
            }
            catch(Exception ex)
            {
                string message = "Exception while refreshing ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Scans as many rows from row 3 as ResultDataTable holds, so the result reflects the row
        /// count of the last Verify or Upload in this session.
        /// </summary>
        private bool HasAnyFailedRecords()
        {
            try
            {
                bool hasAnyFailedStatus = false;
                // For example, 5 rows in ResultDataTable means sheet rows 3 to 7 are checked.
                for(int i = actualStartDataRow; i < actualStartDataRow + this.ResultDataTable.Rows.Count; i++)
                {
                    string statusValue = bankOrCashSpreadSheet.ActiveSheet.Range[i, this.statusColumnIndex].Value;
                    if(!string.IsNullOrWhiteSpace(statusValue) && "Failed".Equals(statusValue))
                    {
                        hasAnyFailedStatus = true;
                    }
                }
                return hasAnyFailedStatus;
            }
            catch(Exception ex)
            {
                string message = "Exception while checking has any failed records. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                throw;
            }
        }
        /// <summary>
        /// Keeps only rows marked Failed or with a blank status, saves them as a new workbook and
        /// reopens it, so WorkbookLoaded reruns setup on the reduced sheet.
        /// </summary>
        private void ReloadFailedEntries()
        {
            try
            {
                if(!HasAnyFailedRecords())
                {
                    ShowSuccessMessage("There are no Failed records in Sheet.");
                    return;
                }

                // Cleared so that LoadBankEntities, run on reopen, does not write the imported
                // statements over the reduced sheet.
                this.BankStatementEntities.Clear();
                // For example, statuses Success, Failed, Success on rows 3 to 5: row 3 is deleted,
                // i returns to 3 and finds Failed, then row 4 (the old row 5) is deleted.
                for(int i = actualStartDataRow; i < actualStartDataRow + this.ResultDataTable.Rows.Count; i++)
                {
                    string statusValue = bankOrCashSpreadSheet.ActiveSheet.Range[i, this.statusColumnIndex].Value;
                    // Rows with a blank status are kept along with Failed ones.
                    if(!string.IsNullOrWhiteSpace(statusValue) && !"Failed".Equals(statusValue))
                    {
                        // DeleteRow shifts the rows below it up by one, so i is stepped back to
                        // examine the row that moved into this position.
                        bankOrCashSpreadSheet.ActiveSheet.DeleteRow(i);
                        i--;
                    }
                }
                string inputFolderPath = Path.Combine(AppDataFolder, "Input");
                // The workbook is saved as .xlsx rather than CSV.
                string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";

                inputFolderPath = Path.Combine(inputFolderPath, fileName);
                // Saved as xlsx under Input with a timestamped name; the company template is left
                // untouched.
                bankOrCashSpreadSheet.Workbook.SaveAs(inputFolderPath);
                bankOrCashSpreadSheet.Open(inputFolderPath);
            }
            catch(Exception ex)
            {
                string message = "Exception while reloading failed entries. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                throw;
            }
        }
        /// <summary>
        /// Writes BankStatementEntities into the grid from row 3, one entity per row. All eleven
        /// headers checked below must exist; otherwise nothing is written and no message is shown.
        /// </summary>
        private void PopulateBankStatementsFromImportedData()
        {
            try
            {
                if(this.bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                this.dateColumnIndex = -1;
                this.ledgerNameColumnIndex = -1;
                this.creditAmountColumnIndex = -1;
                this.debitAmountColumnIndex = -1;
                this.narrationColumnIndex = -1;
                this.instrumentNumberColumnIndex = -1;
                this.instrumentDateColumnIndex = -1;
                this.instrumentBankNameColumnIndex = -1;
                this.referenceNumberColumnIndex = -1;
                this.voucherNumberColumnIndex = -1;
                this.costCentreColumnIndex = -1;

                var cols = this.bankOrCashSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                // else-if means each column header is matched once and to one field only.
                for(int i = 0; i < cols; i++)
                {
                    if("Date".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        this.dateColumnIndex = i + 1;
                    }
                    else if("Ledger_Name".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        this.ledgerNameColumnIndex = i + 1;
                    }
                    else if("Payment/Withdrawal".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        this.creditAmountColumnIndex = i + 1;
                    }
                    else if("Receipt/Deposit".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        this.debitAmountColumnIndex = i + 1;
                    }
                    else if("Narration".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        this.narrationColumnIndex = i + 1;
                    }
                    else if("Instrument_Number".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        this.instrumentNumberColumnIndex = i + 1;
                    }
                    else if("Instrument_Date".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        this.instrumentDateColumnIndex = i + 1;
                    }
                    else if("Instrument_Bank_Name".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        this.instrumentBankNameColumnIndex = i + 1;
                    }
                    else if("Reference_Number".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        this.referenceNumberColumnIndex = i + 1;
                    }
                    else if("Cost_Centre".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        this.costCentreColumnIndex = i + 1;
                    }
                    else if("Voucher_Number".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        this.voucherNumberColumnIndex = i + 1;
                    }
                    else if("Status".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        this.statusColumnIndex = i + 1;
                    }
                    else if("StatusComments".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        this.statusCommentsColumnIndex = i + 1;
                    }
                }
                // Status and StatusComments are located but not required here.
                if(this.dateColumnIndex != -1 && this.ledgerNameColumnIndex != -1 && this.creditAmountColumnIndex != -1 && this.debitAmountColumnIndex != -1
                    && this.narrationColumnIndex != -1 && this.instrumentNumberColumnIndex != -1 && this.instrumentDateColumnIndex != -1 && this.instrumentBankNameColumnIndex != -1
                    && this.referenceNumberColumnIndex != -1 && this.voucherNumberColumnIndex != -1 && this.costCentreColumnIndex != -1)
                {
                    // For example, three entities fill rows 3, 4 and 5.
                    int rowIndex = this.actualStartDataRow;
                    foreach(var bankStatement in this.BankStatementEntities)
                    {
                        // dd-MMM-yy gives a two-digit day, an abbreviated month name and a
                        // two-digit year.
                        this.bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, this.dateColumnIndex].Value = bankStatement.TransactionDate.ToString("dd-MMM-yy") ?? string.Empty;
                        this.bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.dateColumnIndex);
                        this.bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, this.ledgerNameColumnIndex].Value = bankStatement.LedgerName ?? string.Empty;
                        this.bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.ledgerNameColumnIndex);
                        // Deposit goes to Receipt/Deposit (held in debitAmountColumnIndex) and
                        // Withdrawal goes to Payment/Withdrawal (held in creditAmountColumnIndex).
                        // A null amount leaves the cell empty.
                        this.bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, this.debitAmountColumnIndex].Value = bankStatement.Deposit?.ToString() ?? string.Empty;
                        this.bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.debitAmountColumnIndex);
                        this.bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, this.creditAmountColumnIndex].Value = bankStatement.Withdrawal?.ToString() ?? string.Empty;
                        this.bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.creditAmountColumnIndex);
                        this.bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, this.narrationColumnIndex].Value = bankStatement.Narration ?? string.Empty;
                        this.bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.narrationColumnIndex);
                        this.bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, this.referenceNumberColumnIndex].Value = bankStatement.ReferenceNumber ?? string.Empty;
                        this.bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.referenceNumberColumnIndex);
                        this.bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, this.costCentreColumnIndex].Value = bankStatement.CostCentre ?? string.Empty;
                        this.bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.costCentreColumnIndex);
                        this.bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, this.voucherNumberColumnIndex].Value = bankStatement.VoucherNumber ?? string.Empty;
                        this.bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.voucherNumberColumnIndex);
                        this.bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, this.instrumentNumberColumnIndex].Value = bankStatement.InstrumentNumber ?? string.Empty;
                        this.bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.instrumentNumberColumnIndex);
                        this.bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, this.instrumentDateColumnIndex].Value = bankStatement.InstrumentDate?.ToString("dd-MMM-yy") ?? string.Empty;
                        this.bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.instrumentDateColumnIndex);
                        this.bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, this.instrumentBankNameColumnIndex].Value = bankStatement.InstrumentBankName ?? string.Empty;
                        this.bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.instrumentBankNameColumnIndex);
                        rowIndex++;
                    }
                }
            }
            catch(Exception ex)
            {
                string message = "Exception while populating bank statements from imported data. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                throw;
            }
        }

        /// <summary>
        /// Each click moves to the next cell carrying a comment. The search resumes from the saved
        /// row and column, so repeated clicks walk through the errors.
        /// </summary>
        private void btnShowValidationErrors_Click(object sender, EventArgs e)
        {
            try
            {
                // The used range's size bounds the search.
                int rowCount = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int colCount = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                bool isLastValidationErorrCellFound = false;
                for(int i = this.currentRowValidationIndex; i <= rowCount; i++)
                {
                    for(int j = this.currentColumnValidationIndex; j <= colCount; j++)
                    {
                        if(bankOrCashSpreadSheet.ActiveSheet.Range[i, j].Comment != null)
                        {
                            isLastValidationErorrCellFound = true;
                            this.currentRowValidationIndex = i;
                            this.currentColumnValidationIndex = j;
                            break;
                        }
                    }
                    if(isLastValidationErorrCellFound)
                    {
                        break;
                    }
                    else
                    {
                        // When a row yields nothing, the saved position falls back to (1,1). Later
                        // rows then scan from the first column, and if nothing turns up the next
                        // click starts from the top.
                        this.currentRowValidationIndex = 1;
                        this.currentColumnValidationIndex = 1;
                    }
                }

                if(isLastValidationErorrCellFound)
                {
                    // Moves the grid's selection onto the cell that was found.
                    bankOrCashSpreadSheet.ActiveGrid.CurrentCell.MoveCurrentCell(this.currentRowValidationIndex, this.currentColumnValidationIndex);
                    // Advancing the column makes the next click continue after the cell just
                    // shown.
                    this.currentColumnValidationIndex++;
                }
                else
                {
                    this.ShowSuccessMessage("There are no more validation errors.");
                }

            }
            catch(Exception ex)
            {
                string message = "Exception while showing errors. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        #endregion Methods

        #region Windows Form Designer generated code

        /// <summary>
        /// Container for designer-added components; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblBankName;
        private Syncfusion.Windows.Forms.Tools.MultiColumnComboBox multiColumnBankNameComboBox;
        private Syncfusion.WinForms.Controls.SfButton btnUpload;
        private Syncfusion.WinForms.Controls.SfButton btnVerify;
        /// <summary>
        /// The spreadsheet control whose workbook, active sheet and grid all the methods above read
        /// and write.
        /// </summary>
        private Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet bankOrCashSpreadSheet;
        private System.Windows.Forms.Label lblOpeningBalance;
        private System.Windows.Forms.Label lblTotalRecord;
        private System.Windows.Forms.Label lblTotalDebit;
        private System.Windows.Forms.Label lblTotalCredit;
        private System.Windows.Forms.Label lblClosingBalance;
        private Syncfusion.WinForms.Controls.SfButton btnReset;
        private Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetRibbon bankOrCashSpreadsheetRibbon;
        /// <summary>
        /// Checked in the designer, then unchecked during load.
        /// </summary>
        private Syncfusion.Windows.Forms.Tools.CheckBoxAdv cbRunTimeChecks;
        /// <summary>
        /// Its text is set in progressBar_ValueChanged.
        /// </summary>
        private Syncfusion.Windows.Forms.Tools.ProgressBarAdv progressBar;
        private Syncfusion.Windows.Forms.Tools.SplitButton splitRunTimeActionsButton;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiRunTimeActions;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiViewLedgerNarrationMap;
        private Syncfusion.WinForms.Controls.SfButton btnRefreshLedgers;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetBlankLedgerValue;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiLoadFailedEntries;
        private Syncfusion.WinForms.Controls.SfButton btnShowValidationErrors;

        /// <summary>
        /// Disposes the designer components, then the base form and its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and wires the Load, FormClosing, WorkbookLoaded,
        /// button, combo, checkbox, progress and split-button handlers. The spreadsheet defaults to
        /// 1001 rows and 101 columns, the Runtime Checks box is checked before its handler is
        /// attached, and the progress bar starts at 100.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Syncfusion.Windows.Forms.Tools.SplitButtonRenderer splitButtonRenderer1 = new Syncfusion.Windows.Forms.Tools.SplitButtonRenderer();
            Syncfusion.Windows.Forms.MetroColorTable metroColorTable1 = new Syncfusion.Windows.Forms.MetroColorTable();
            Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetCopyPaste spreadsheetCopyPaste1 = new Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetCopyPaste();
            Syncfusion.Windows.Forms.Spreadsheet.FormulaRangeSelectionController formulaRangeSelectionController1 = new Syncfusion.Windows.Forms.Spreadsheet.FormulaRangeSelectionController();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BankOrCashForm));
            this.splitRunTimeActionsButton = new Syncfusion.Windows.Forms.Tools.SplitButton();
            this.tsiRunTimeActions = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiViewLedgerNarrationMap = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiSetBlankLedgerValue = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiLoadFailedEntries = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.lblBankName = new System.Windows.Forms.Label();
            this.multiColumnBankNameComboBox = new Syncfusion.Windows.Forms.Tools.MultiColumnComboBox();
            this.btnUpload = new Syncfusion.WinForms.Controls.SfButton();
            this.btnVerify = new Syncfusion.WinForms.Controls.SfButton();
            this.bankOrCashSpreadSheet = new Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet();
            this.lblOpeningBalance = new System.Windows.Forms.Label();
            this.lblTotalRecord = new System.Windows.Forms.Label();
            this.lblTotalDebit = new System.Windows.Forms.Label();
            this.lblTotalCredit = new System.Windows.Forms.Label();
            this.lblClosingBalance = new System.Windows.Forms.Label();
            this.btnReset = new Syncfusion.WinForms.Controls.SfButton();
            this.bankOrCashSpreadsheetRibbon = new Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetRibbon();
            this.cbRunTimeChecks = new Syncfusion.Windows.Forms.Tools.CheckBoxAdv();
            this.progressBar = new Syncfusion.Windows.Forms.Tools.ProgressBarAdv();
            this.btnRefreshLedgers = new Syncfusion.WinForms.Controls.SfButton();
            this.btnShowValidationErrors = new Syncfusion.WinForms.Controls.SfButton();
            ((System.ComponentModel.ISupportInitialize)(this.multiColumnBankNameComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bankOrCashSpreadsheetRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbRunTimeChecks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).BeginInit();
            this.SuspendLayout();
            // 
            // splitRunTimeActionsButton
            // 
            this.splitRunTimeActionsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.splitRunTimeActionsButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.splitRunTimeActionsButton.BeforeTouchSize = new System.Drawing.Size(180, 33);
            this.splitRunTimeActionsButton.DropDownItems.Add(this.tsiRunTimeActions);
            this.splitRunTimeActionsButton.DropDownItems.Add(this.tsiViewLedgerNarrationMap);
            this.splitRunTimeActionsButton.DropDownItems.Add(this.tsiSetBlankLedgerValue);
            this.splitRunTimeActionsButton.DropDownItems.Add(this.tsiLoadFailedEntries);
            this.splitRunTimeActionsButton.DropDownPosition = Syncfusion.Windows.Forms.Tools.Position.Top;
            this.splitRunTimeActionsButton.ForeColor = System.Drawing.Color.Black;
            this.splitRunTimeActionsButton.Location = new System.Drawing.Point(697, 452);
            this.splitRunTimeActionsButton.MinimumSize = new System.Drawing.Size(75, 23);
            this.splitRunTimeActionsButton.Name = "splitRunTimeActionsButton";
            splitButtonRenderer1.SplitButton = this.splitRunTimeActionsButton;
            this.splitRunTimeActionsButton.Renderer = splitButtonRenderer1;
            this.splitRunTimeActionsButton.ShowDropDownOnButtonClick = true;
            this.splitRunTimeActionsButton.Size = new System.Drawing.Size(180, 33);
            this.splitRunTimeActionsButton.TabIndex = 4;
            this.splitRunTimeActionsButton.Text = "Run Time Actions";
            this.splitRunTimeActionsButton.DropDowItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.splitRunTimeActionsButton_DropDowItemClicked);
            // 
            // tsiRunTimeActions
            // 
            this.tsiRunTimeActions.Name = "tsiRunTimeActions";
            this.tsiRunTimeActions.Size = new System.Drawing.Size(23, 23);
            this.tsiRunTimeActions.Text = "Run Time Actions";
            // 
            // tsiViewLedgerNarrationMap
            // 
            this.tsiViewLedgerNarrationMap.Name = "tsiViewLedgerNarrationMap";
            this.tsiViewLedgerNarrationMap.Size = new System.Drawing.Size(23, 23);
            this.tsiViewLedgerNarrationMap.Text = "View Ledger Narration Map";
            // 
            // tsiSetBlankLedgerValue
            // 
            this.tsiSetBlankLedgerValue.Name = "tsiSetBlankLedgerValue";
            this.tsiSetBlankLedgerValue.Size = new System.Drawing.Size(23, 23);
            this.tsiSetBlankLedgerValue.Text = "Set Blank Ledger Value";
            // 
            // tsiLoadFailedEntries
            // 
            this.tsiLoadFailedEntries.Name = "tsiLoadFailedEntries";
            this.tsiLoadFailedEntries.Size = new System.Drawing.Size(23, 23);
            this.tsiLoadFailedEntries.Text = "Load Failed Entries";
            // 
            // lblBankName
            // 
            this.lblBankName.AutoSize = true;
            this.lblBankName.Location = new System.Drawing.Point(12, 15);
            this.lblBankName.Name = "lblBankName";
            this.lblBankName.Size = new System.Drawing.Size(66, 13);
            this.lblBankName.TabIndex = 13;
            this.lblBankName.Text = "Bank Name:";
            // 
            // multiColumnBankNameComboBox
            // 
            this.multiColumnBankNameComboBox.AllowFiltering = false;
            this.multiColumnBankNameComboBox.BeforeTouchSize = new System.Drawing.Size(190, 21);
            this.multiColumnBankNameComboBox.Filter = null;
            this.multiColumnBankNameComboBox.Location = new System.Drawing.Point(84, 12);
            this.multiColumnBankNameComboBox.MetroColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(165)))), ((int)(((byte)(220)))));
            this.multiColumnBankNameComboBox.Name = "multiColumnBankNameComboBox";
            this.multiColumnBankNameComboBox.ScrollMetroColorTable = metroColorTable1;
            this.multiColumnBankNameComboBox.Size = new System.Drawing.Size(190, 21);
            this.multiColumnBankNameComboBox.TabIndex = 1;
            this.multiColumnBankNameComboBox.SelectedIndexChanged += new System.EventHandler(this.multiColumnBankNameComboBox_SelectedIndexChanged);
            // 
            // btnUpload
            // 
            this.btnUpload.AccessibleName = "Button";
            this.btnUpload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpload.BackColor = System.Drawing.Color.Green;
            this.btnUpload.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnUpload.ForeColor = System.Drawing.Color.White;
            this.btnUpload.Location = new System.Drawing.Point(1004, 452);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(115, 33);
            this.btnUpload.Style.BackColor = System.Drawing.Color.Green;
            this.btnUpload.Style.DisabledBackColor = System.Drawing.Color.ForestGreen;
            this.btnUpload.Style.DisabledForeColor = System.Drawing.Color.White;
            this.btnUpload.Style.FocusedBackColor = System.Drawing.Color.ForestGreen;
            this.btnUpload.Style.FocusedForeColor = System.Drawing.Color.White;
            this.btnUpload.Style.ForeColor = System.Drawing.Color.White;
            this.btnUpload.Style.HoverBackColor = System.Drawing.Color.ForestGreen;
            this.btnUpload.Style.HoverForeColor = System.Drawing.Color.White;
            this.btnUpload.Style.PressedBackColor = System.Drawing.Color.ForestGreen;
            this.btnUpload.Style.PressedForeColor = System.Drawing.Color.White;
            this.btnUpload.TabIndex = 6;
            this.btnUpload.Text = "Upload";
            this.btnUpload.UseVisualStyleBackColor = false;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // btnVerify
            // 
            this.btnVerify.AccessibleName = "Button";
            this.btnVerify.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnVerify.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnVerify.Location = new System.Drawing.Point(883, 452);
            this.btnVerify.Name = "btnVerify";
            this.btnVerify.Size = new System.Drawing.Size(115, 33);
            this.btnVerify.TabIndex = 5;
            this.btnVerify.Text = "Verify";
            this.btnVerify.Click += new System.EventHandler(this.btnVerify_Click);
            // 
            // bankOrCashSpreadSheet
            // 
            this.bankOrCashSpreadSheet.AllowCellContextMenu = true;
            this.bankOrCashSpreadSheet.AllowDrop = true;
            this.bankOrCashSpreadSheet.AllowExtendRowColumnCount = true;
            this.bankOrCashSpreadSheet.AllowFiltering = true;
            this.bankOrCashSpreadSheet.AllowFormulaRangeSelection = true;
            this.bankOrCashSpreadSheet.AllowTabItemContextMenu = true;
            this.bankOrCashSpreadSheet.AllowZooming = true;
            this.bankOrCashSpreadSheet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bankOrCashSpreadSheet.BaseThemeName = "";
            spreadsheetCopyPaste1.AllowPasteOptionPopup = true;
            spreadsheetCopyPaste1.DefaultPasteOption = Syncfusion.Windows.Forms.Spreadsheet.PasteOptions.Paste;
            this.bankOrCashSpreadSheet.CopyPaste = spreadsheetCopyPaste1;
            this.bankOrCashSpreadSheet.DefaultColumnCount = 101;
            this.bankOrCashSpreadSheet.DefaultRowCount = 1001;
            this.bankOrCashSpreadSheet.DisplayAlerts = true;
            this.bankOrCashSpreadSheet.FileName = "Book3";
            this.bankOrCashSpreadSheet.FormulaBarVisibility = true;
            formulaRangeSelectionController1.AllowMouseSelection = true;
            formulaRangeSelectionController1.AllowSelectionOnEditing = true;
            this.bankOrCashSpreadSheet.FormulaRangeSelectionController = formulaRangeSelectionController1;
            this.bankOrCashSpreadSheet.IsCustomTabItemContextMenuEnabled = false;
            this.bankOrCashSpreadSheet.Location = new System.Drawing.Point(0, 200);
            this.bankOrCashSpreadSheet.Name = "bankOrCashSpreadSheet";
            this.bankOrCashSpreadSheet.SelectedTabIndex = 0;
            this.bankOrCashSpreadSheet.SelectedTabItem = null;
            this.bankOrCashSpreadSheet.ShowBusyIndicator = true;
            this.bankOrCashSpreadSheet.Size = new System.Drawing.Size(1244, 221);
            this.bankOrCashSpreadSheet.TabIndex = 2;
            this.bankOrCashSpreadSheet.TabItemContextMenu = null;
            this.bankOrCashSpreadSheet.ThemeName = "Default";
            this.bankOrCashSpreadSheet.WorkbookLoaded += new Syncfusion.Windows.Forms.Spreadsheet.Helpers.WorkbookLoadedEventHandler(this.bankOrCashSpreadSheet_WorkbookLoaded);
            // 
            // lblOpeningBalance
            // 
            this.lblOpeningBalance.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblOpeningBalance.Location = new System.Drawing.Point(290, 5);
            this.lblOpeningBalance.Name = "lblOpeningBalance";
            this.lblOpeningBalance.Size = new System.Drawing.Size(200, 32);
            this.lblOpeningBalance.TabIndex = 41;
            this.lblOpeningBalance.Text = "Opening Balance:";
            this.lblOpeningBalance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTotalRecord
            // 
            this.lblTotalRecord.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTotalRecord.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblTotalRecord.Location = new System.Drawing.Point(12, 455);
            this.lblTotalRecord.Name = "lblTotalRecord";
            this.lblTotalRecord.Size = new System.Drawing.Size(137, 32);
            this.lblTotalRecord.TabIndex = 40;
            this.lblTotalRecord.Text = "Total Records: ";
            this.lblTotalRecord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTotalDebit
            // 
            this.lblTotalDebit.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblTotalDebit.Location = new System.Drawing.Point(496, 5);
            this.lblTotalDebit.Name = "lblTotalDebit";
            this.lblTotalDebit.Size = new System.Drawing.Size(200, 32);
            this.lblTotalDebit.TabIndex = 43;
            this.lblTotalDebit.Text = "Total Debit:";
            this.lblTotalDebit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTotalCredit
            // 
            this.lblTotalCredit.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblTotalCredit.Location = new System.Drawing.Point(702, 5);
            this.lblTotalCredit.Name = "lblTotalCredit";
            this.lblTotalCredit.Size = new System.Drawing.Size(200, 32);
            this.lblTotalCredit.TabIndex = 44;
            this.lblTotalCredit.Text = "Total Credit:";
            this.lblTotalCredit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblClosingBalance
            // 
            this.lblClosingBalance.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblClosingBalance.Location = new System.Drawing.Point(908, 5);
            this.lblClosingBalance.Name = "lblClosingBalance";
            this.lblClosingBalance.Size = new System.Drawing.Size(200, 32);
            this.lblClosingBalance.TabIndex = 45;
            this.lblClosingBalance.Text = "Closing Balance:";
            this.lblClosingBalance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnReset
            // 
            this.btnReset.AccessibleName = "Button";
            this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReset.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnReset.Location = new System.Drawing.Point(1125, 452);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(115, 33);
            this.btnReset.TabIndex = 7;
            this.btnReset.Text = "Reset";
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // bankOrCashSpreadsheetRibbon
            // 
            this.bankOrCashSpreadsheetRibbon.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bankOrCashSpreadsheetRibbon.CaptionFont = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bankOrCashSpreadsheetRibbon.Dock = Syncfusion.Windows.Forms.Tools.DockStyleEx.None;
            this.bankOrCashSpreadsheetRibbon.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.bankOrCashSpreadsheetRibbon.HideMenuButtonToolTip = true;
            this.bankOrCashSpreadsheetRibbon.LauncherStyle = Syncfusion.Windows.Forms.Tools.LauncherStyle.Metro;
            this.bankOrCashSpreadsheetRibbon.Location = new System.Drawing.Point(-3, 43);
            this.bankOrCashSpreadsheetRibbon.MenuButtonFont = new System.Drawing.Font("Microsoft Sans Serif", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bankOrCashSpreadsheetRibbon.MenuButtonText = "FILE";
            this.bankOrCashSpreadsheetRibbon.MenuButtonWidth = 60;
            this.bankOrCashSpreadsheetRibbon.MenuColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.bankOrCashSpreadsheetRibbon.Name = "bankOrCashSpreadsheetRibbon";
            this.bankOrCashSpreadsheetRibbon.OfficeColorScheme = Syncfusion.Windows.Forms.Tools.ToolStripEx.ColorScheme.Silver;
            // 
            // bankOrCashSpreadsheetRibbon.OfficeMenu
            // 
            this.bankOrCashSpreadsheetRibbon.OfficeMenu.Name = "OfficeMenu";
            this.bankOrCashSpreadsheetRibbon.OfficeMenu.ShowItemToolTips = true;
            this.bankOrCashSpreadsheetRibbon.OfficeMenu.Size = new System.Drawing.Size(12, 65);
            this.bankOrCashSpreadsheetRibbon.QuickPanelImageLayout = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.bankOrCashSpreadsheetRibbon.RibbonHeaderImage = Syncfusion.Windows.Forms.Tools.RibbonHeaderImage.None;
            this.bankOrCashSpreadsheetRibbon.RibbonStyle = Syncfusion.Windows.Forms.Tools.RibbonStyle.Office2013;
            this.bankOrCashSpreadsheetRibbon.ShowMinimizeButton = false;
            this.bankOrCashSpreadsheetRibbon.ShowQuickItemsDropDownButton = false;
            this.bankOrCashSpreadsheetRibbon.ShowRibbonDisplayOptionButton = false;
            this.bankOrCashSpreadsheetRibbon.Size = new System.Drawing.Size(1244, 155);
            this.bankOrCashSpreadsheetRibbon.Spreadsheet = this.bankOrCashSpreadSheet;
            this.bankOrCashSpreadsheetRibbon.SystemText.QuickAccessDialogDropDownName = "Start menu";
            this.bankOrCashSpreadsheetRibbon.SystemText.RenameDisplayLabelText = "&Display Name:";
            this.bankOrCashSpreadsheetRibbon.TabIndex = 46;
            this.bankOrCashSpreadsheetRibbon.Text = "BankOrCash.xlsx";
            this.bankOrCashSpreadsheetRibbon.ThemeName = "Default";
            this.bankOrCashSpreadsheetRibbon.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.bankOrCashSpreadsheetRibbon.TitleFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // cbRunTimeChecks
            // 
            this.cbRunTimeChecks.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cbRunTimeChecks.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.cbRunTimeChecks.BeforeTouchSize = new System.Drawing.Size(129, 33);
            this.cbRunTimeChecks.Checked = true;
            this.cbRunTimeChecks.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbRunTimeChecks.Location = new System.Drawing.Point(562, 452);
            this.cbRunTimeChecks.Name = "cbRunTimeChecks";
            this.cbRunTimeChecks.Size = new System.Drawing.Size(129, 33);
            this.cbRunTimeChecks.TabIndex = 3;
            this.cbRunTimeChecks.Text = "Runtime Checks";
            this.cbRunTimeChecks.CheckStateChanged += new System.EventHandler(this.cbRunTimeChecks_CheckStateChanged);
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.BackgroundFallbackStyle = Syncfusion.Windows.Forms.Tools.ProgressBarBackgroundStyles.Gradient;
            this.progressBar.BackgroundStyle = Syncfusion.Windows.Forms.Tools.ProgressBarBackgroundStyles.Office2016White;
            this.progressBar.BackMultipleColors = new System.Drawing.Color[] {
        System.Drawing.Color.Red};
            this.progressBar.BackSegments = false;
            this.progressBar.BackTubeStartColor = System.Drawing.Color.White;
            this.progressBar.BorderColor = System.Drawing.Color.LightGray;
            this.progressBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.progressBar.CustomText = "";
            this.progressBar.CustomWaitingRender = false;
            this.progressBar.FontColor = System.Drawing.Color.Blue;
            this.progressBar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.progressBar.ForegroundImage = null;
            this.progressBar.ForeSegments = false;
            this.progressBar.Location = new System.Drawing.Point(15, 427);
            this.progressBar.MultipleColors = new System.Drawing.Color[] {
        System.Drawing.Color.Empty};
            this.progressBar.Name = "progressBar";
            this.progressBar.ProgressStyle = Syncfusion.Windows.Forms.Tools.ProgressBarStyles.Office2016White;
            this.progressBar.SegmentWidth = 12;
            this.progressBar.Size = new System.Drawing.Size(1225, 22);
            this.progressBar.TabIndex = 47;
            this.progressBar.Text = "progressBarAdv1";
            this.progressBar.TextAlignment = Syncfusion.Windows.Forms.Tools.TextAlignment.Center;
            this.progressBar.TextShadow = false;
            this.progressBar.TextStyle = Syncfusion.Windows.Forms.Tools.ProgressBarTextStyles.Custom;
            this.progressBar.ThemeName = "Office2016White";
            this.progressBar.Value = 100;
            this.progressBar.WaitingGradientWidth = 400;
            this.progressBar.ValueChanged += new Syncfusion.Windows.Forms.Tools.ProgressBarValueChangedEventHandler(this.progressBar_ValueChanged);
            // 
            // btnRefreshLedgers
            // 
            this.btnRefreshLedgers.AccessibleName = "Button";
            this.btnRefreshLedgers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefreshLedgers.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnRefreshLedgers.Location = new System.Drawing.Point(441, 452);
            this.btnRefreshLedgers.Name = "btnRefreshLedgers";
            this.btnRefreshLedgers.Size = new System.Drawing.Size(115, 33);
            this.btnRefreshLedgers.TabIndex = 105;
            this.btnRefreshLedgers.Text = "Refresh Ledgers";
            this.btnRefreshLedgers.Click += new System.EventHandler(this.btnRefreshLedgers_Click);
            // 
            // btnShowValidationErrors
            // 
            this.btnShowValidationErrors.AccessibleName = "Button";
            this.btnShowValidationErrors.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShowValidationErrors.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnShowValidationErrors.Location = new System.Drawing.Point(273, 452);
            this.btnShowValidationErrors.Name = "btnShowValidationErrors";
            this.btnShowValidationErrors.Size = new System.Drawing.Size(162, 33);
            this.btnShowValidationErrors.TabIndex = 106;
            this.btnShowValidationErrors.Text = "Show Validation Errors";
            this.btnShowValidationErrors.Click += new System.EventHandler(this.btnShowValidationErrors_Click);
            // 
            // BankOrCashSettlementForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LemonChiffon;
            this.ClientSize = new System.Drawing.Size(1244, 493);
            this.Controls.Add(this.btnShowValidationErrors);
            this.Controls.Add(this.btnRefreshLedgers);
            this.Controls.Add(this.splitRunTimeActionsButton);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.cbRunTimeChecks);
            this.Controls.Add(this.bankOrCashSpreadsheetRibbon);
            this.Controls.Add(this.lblClosingBalance);
            this.Controls.Add(this.lblTotalCredit);
            this.Controls.Add(this.lblTotalDebit);
            this.Controls.Add(this.lblOpeningBalance);
            this.Controls.Add(this.lblTotalRecord);
            this.Controls.Add(this.bankOrCashSpreadSheet);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnVerify);
            this.Controls.Add(this.btnUpload);
            this.Controls.Add(this.multiColumnBankNameComboBox);
            this.Controls.Add(this.lblBankName);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BankOrCashForm";
            this.Text = "Bank/Cash";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BankOrCashForm_FormClosing);
            this.Load += new System.EventHandler(this.BankOrCashForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.multiColumnBankNameComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bankOrCashSpreadsheetRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbRunTimeChecks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
