/*
 * Runs a spreadsheet form where the user enters or imports bank and cash lines that carry both
 * local and foreign-currency amounts, checks them, and posts each line as an accounting voucher.
 * On load, the company's copy of a shipped workbook template is refreshed and emptied, then given
 * hidden dropdown lists of ledgers and cost centres, and only then opened in the grid; the
 * WorkbookLoaded handler applies cell rules, formats, event handlers and any imported rows. Verify
 * and Upload both save the grid to a timestamped file, re-read it through a preprocessor loader
 * into ResultDataTable, and mark bad cells with comments. Upload then validates, preprocesses and
 * sends each row as request text built from embedded XML templates, and writes each row's status
 * back by position. Column positions, the ledger cache in ledgersMap and the summary totals are
 * fields shared across these handlers, which is why many methods scan the headers again before
 * using them.
 */
using PreProcessorLoader.Interface;
using PreProcessorUploader.Interface;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using global::BusinessEntity;
using PreProcessorUploader.Validator.Interface;
using System.Linq;
using Syncfusion.XlsIO.Implementation;
using JaldeTix.Helper.Interface;
using global::Utility.Interface;
using global::Utility;
using Syncfusion.WinForms.Core.Utils;
using System.Diagnostics;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.CellGrid.Helpers;
using Syncfusion.WinForms.Controls;
using Utility.ExceptionHelper;
using JaldeTix.Helper;
using BusinessEntity.Interface;
using BusinessEntity.ViewModel;

namespace JaldeTix
{
    /// <summary>
    /// Spreadsheet form for bank or cash entries carrying local and foreign-currency amounts. Data
    /// rows start at row 3 under two header rows. Verify and Upload re-read the grid through a
    /// saved file, and each row is posted as a receipt, payment or contra voucher.
    /// </summary>
    public class BankOrCashWithForeignCurrencyForm : Form
    {
        /// <summary>
        /// One logger for the whole class, named after the declaring type that reflection finds for
        /// the current method. Most catch blocks below log through it before they rethrow or show a
        /// message.
        /// </summary>
        private static readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The loader, uploader and validator are replaced by SetPreProcessors on every Verify,
        /// Upload, bank change and ledger check. Each instance is therefore built against the
        /// metadata's FilePath and BankName as they stood at that call. All three are null until
        /// the first such call has run.
        /// </summary>
        private IPreProcessorLoader PreProcessorLoader;
        private IPreProcessorUploader PreProcessorUploader;
        private IValidator Validator;
        /// <summary>
        /// Metadata shared with the preprocessors and the helper forms. This form writes
        /// TransactionType in the constructor and BankName and FilePath before each re-read, so
        /// those values change as the user works.
        /// </summary>
        private IEntityMetadata EntityMetadata;
        /// <summary>
        /// Injected file helper. Here it creates the company template folder and checks whether the
        /// company template file exists before that file is cleared.
        /// </summary>
        private IFileUtility fileUtility;
        /// <summary>
        /// Created by the form itself rather than injected. Every value placed into request text
        /// goes through its HandleSpecialCharacterForRequest, and the summary labels format amounts
        /// through its GetLocalCurrencyData.
        /// </summary>
        private IStringUtility stringUtility;
        /// <summary>
        /// Injected helper used for the company match, CSV export, sending requests and the ledger
        /// creation form. PopulateNarrationLedgerMap and the closing handler create their own local
        /// UIHelper instead of using this field.
        /// </summary>
        private IUIHelper uiHelper;
        /// <summary>
        /// Summary state shared by PopulateSummary and PopulateRunningSummary. The running version
        /// reuses openingBalance from the last full summary.
        /// </summary>
        decimal openingBalance;
        /// <summary>
        /// Sum of the local Receipt/Deposit amounts. PopulateSummary sets it from the result table,
        /// and PopulateRunningSummary sets it from the grid when a receipt cell changes.
        /// </summary>
        decimal totalDebit;
        /// <summary>
        /// Sum of the local Payment/Withdrawal amounts, kept the same way as totalDebit but fed
        /// from the payment column.
        /// </summary>
        decimal totalCredit;
        /// <summary>
        /// Last computed opening − debit + credit. It is recomputed on every summary pass and only
        /// ever shown through lblClosingBalance.
        /// </summary>
        decimal closingBalance;
        /// <summary>
        /// Backing field for AppDataFolder. Once set, it is never reset for the life of the form.
        /// </summary>
        string _appDataFolder;
        /// <summary>
        /// Backing field for CsvTemplateFilePath, filled on first read.
        /// </summary>
        string _csvTemplatePath;

        /// <summary>
        /// Sheet column positions are 1-based, for use with Range[row, column], and -1 means the
        /// header was not found. Several methods re-scan the headers and overwrite these.
        /// </summary>
        int dateColumnIndex = -1;
        int instrumentDateColumnIndex = -1;
        int instrumentNumberColumnIndex = -1;
        int instrumentBankNameColumnIndex = -1;
        int ledgerNameColumnIndex = -1;
        int localCreditAmountColumnIndex = -1;
        int localDebitAmountColumnIndex = -1;
        int foreignCreditAmountColumnIndex = -1;
        int foreignDebitAmountColumnIndex = -1;
        /// <summary>
        /// Follows the same 1-based rule as the other positions, even though its name ends in Index
        /// rather than ColumnIndex.
        /// </summary>
        int foreignCurrencySymbolIndex = -1;
        int statusColumnIndex = -1;
        int statusCommentsColumnIndex = -1;
        int narrationColumnIndex = -1;
        int referenceNumberColumnIndex = -1;
        int voucherNumberColumnIndex = -1;
        /// <summary>
        /// Set during load by SetCostCentreDropdownValues, which matches the header by prefix.
        /// ValidateInputDataAndSetError and the import writer find it again by the exact header
        /// Cost_Centre, so the two searches can settle on different columns only when the header
        /// text differs from Cost_Centre.
        /// </summary>
        int costCentreColumnIndex = -1;
        /// <summary>
        /// Rows 1 and 2 hold the headers and data starts at row 3. Result rows map to sheet rows by
        /// this offset.
        /// </summary>
        private int actualStartDataRow = 3;
        /// <summary>
        /// Filled by PopulateInvalidLedgers with the names, as typed, of rows whose ledger is not
        /// in the ALL list. It is cleared at the start of each fill, and callers replace it with
        /// its distinct values before offering to create them.
        /// </summary>
        private List<string> invalidInputLedgers = new List<string>();
        private BusyIndicator busyIndicator = new BusyIndicator();
        /// <summary>
        /// Mirrors the Runtime Checks box. The live ledger and summary checks run only while this
        /// is true.
        /// </summary>
        bool doRunTimeChecks = false;
        /// <summary>
        /// Re-entrancy guard for ActiveSheet_CellValueChanged.
        /// </summary>
        bool cellValueChangedEventTriggered = false;
        /// <summary>
        /// Keyed "ALL" for every ledger and "BANK/CASH" for the bank and cash ledgers.
        /// </summary>
        Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// Rows read from the most recently saved input file. Each method that re-reads the grid
        /// replaces this table with a fresh schema. The status write-back, HasAnyFailedRecords and
        /// ReloadFailedEntries all assume that table row 0 is sheet row 3.
        /// </summary>
        DataTable ResultDataTable = new DataTable();
        /// <summary>
        /// Maps a narration fragment to a ledger name. A row whose narration contains the fragment,
        /// ignoring case, gets that ledger.
        /// </summary>
        Dictionary<string, string> narrationLedgerMap = new Dictionary<string, string>();
        /// <summary>
        /// Statement rows passed in for import. They are written into the grid when the workbook
        /// loads, and ReloadFailedEntries clears them so a reload does not import them again.
        /// </summary>
        List<BankStatementWithForeignCurrencyEntity> BankStatementWithForeignCurrencyEntities = new List<BankStatementWithForeignCurrencyEntity>();
        /// <summary>
        /// Filled once by PopulateAllPartyNames while it is empty. It is read by the cost centre
        /// dropdown writer, the row validator and GetCostCentreCategory.
        /// </summary>
        List<CostCentre> CostCentres = new List<CostCentre>();
        Keys prevKey;
        Keys currentKey;
        List<string> invalidCostCentres = new List<string>();
        /// <summary>
        /// Cursor for Show Validation Errors; the next search starts from this cell.
        /// </summary>
        int currentRowValidationIndex = 1;
        int currentColumnValidationIndex = 1;

        /// <summary>
        /// Taken from the metadata in the constructor. Assigning it later changes neither CompanyId
        /// nor the metadata.
        /// </summary>
        public CompanyMaster CompanyMaster { get; set; }

        /// <summary>
        /// Used as the company key when the narration map is fetched.
        /// </summary>
        public Guid CompanyId { get; }

        /// <summary>
        /// When no bank is selected, the literal text BankLedgerId is returned instead of null, so
        /// callers always receive a string.
        /// </summary>
        public string BankLedgerId
        {
            get
            {
                LedgerViewModel selectedBankLedgerName = multiColumnBankNameComboBox.SelectedItem as LedgerViewModel;
                if (selectedBankLedgerName == null)
                {
                    _logger.Info("Not able to get selectedBankLedgerName and it is null while fetching bank ledger id. Returning BankLedgerId as value.");
                    // Callers such as the narration lookup and LedgerNarrationForm then receive
                    // this literal text as the ledger id.
                    return "BankLedgerId";
                }
                return selectedBankLedgerName.LedgerId;
            }
        }

        /// <summary>
        /// Always the foreign-currency cash book context; it is used for the narration map lookups.
        /// </summary>
        public PririRaContext PririRaContext
        {
            get
            {
                return PririRaContext.CashWithForeignCurrencyBook;
            }
        }

        /// <summary>
        /// Display name to preselect in the bank combo. It is applied only when
        /// PopulateBankLedgerNameComboBox runs, which happens during load, so setting it afterwards
        /// has no effect on the combo.
        /// </summary>
        public string BankName { get; set; }

        /// <summary>
        /// Base constructor that the other two chain to. EntityMetadata.Company must not be null
        /// here, because its Guid is read before the controls are built.
        /// </summary>
        public BankOrCashWithForeignCurrencyForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            this.fileUtility = fileUtility;
            this.stringUtility = new StringUtility();
            this.uiHelper = uiHelper;
            this.EntityMetadata = entityMetadata;
            // Every instance sets TransactionType to BANK/CASH on the metadata it receives, before
            // the form is built.
            this.EntityMetadata.TransactionType = "BANK/CASH";
            // The form's cache now refers to whatever dictionary the metadata's Ledgers returns.
            // Later code adds the ALL and BANK/CASH keys to it when they are absent.
            this.ledgersMap = EntityMetadata.Ledgers;
            this.CompanyMaster = EntityMetadata.Company;
            // CompanyId is get-only and set once here. It does not follow later changes to
            // EntityMetadata.Company.
            this.CompanyId = EntityMetadata.Company.Guid;
            // Controls are created here. No combo, grid, label or button member may be used before
            // this line, and the designer wires the Load and closing handlers that run later.
            InitializeComponent();
        }

        /// <summary>
        /// Adds statement rows to import when the workbook loads.
        /// </summary>
        public BankOrCashWithForeignCurrencyForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, List<BankStatementWithForeignCurrencyEntity> bankStatementWithForeignCurrencyEntities) : this(fileUtility, uiHelper, entityMetadata)
        {
            // The list is kept by reference. ReloadFailedEntries later calls Clear on this same
            // object, which also empties the list the caller passed in.
            this.BankStatementWithForeignCurrencyEntities = bankStatementWithForeignCurrencyEntities;
        }

        /// <summary>
        /// Also preselects a bank by its display name once the combo is filled.
        /// </summary>
        public BankOrCashWithForeignCurrencyForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, List<BankStatementWithForeignCurrencyEntity> bankStatementWithForeignCurrencyEntities, string bankName) : this(fileUtility, uiHelper, entityMetadata, bankStatementWithForeignCurrencyEntities)
        {
            // Runs after the chained constructors have built the controls. It is read during Load,
            // which comes later.
            this.BankName = bankName;
        }

        /// <summary>
        /// Cached after the first call: the user's roaming application data folder plus
        /// PririRaApp.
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
        /// The shipped template, copied over the company copy on every load.
        /// </summary>
        private string CsvTemplateFilePath
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_csvTemplatePath))
                {
                    // The shipped template is expected under Data\Spreadsheet inside the
                    // application folder. If it is absent, File.Copy in the load handler throws
                    // and that handler reports the error.
                    _csvTemplatePath = Path.Combine(AppDataFolder, @"Data\Spreadsheet\BankOrCashWithCurrencySheet.xlsx");
                }
                return _csvTemplatePath;
            }
        }

        /// <summary>
        /// Status cells that are not Failed take the background of the StatusComments cell on the
        /// same row, which clears the green left by an earlier upload. Failed rows keep their red.
        /// </summary>
        private void ResetStatusColumnBackColor()
        {
            try
            {
                // An empty used range means there is nothing to recolour.
                if (bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                // The header scan is as wide as the first used row.
                var columnCount = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows[0].Columns.Count();
                // RowCount is the grid size, not the data size, so the loop visits rows 3 through
                // RowCount − 2 whether or not they hold data. With a 1001-row grid that is rows 3
                // to 999.
                var totalRows = bankOrCashSpreadSheet.ActiveGrid.RowCount;


                for (int j = 0; j < columnCount; j++)
                {
                    // Row 1 holds the headers; the stored index is j + 1 because Range counts
                    // columns from 1.
                    if ("Status".Equals(bankOrCashSpreadSheet.ActiveSheet.Rows[0].Columns[j].DisplayText))
                    {
                        statusColumnIndex = j + 1;
                    }
                    if ("StatusComments".Equals(bankOrCashSpreadSheet.ActiveSheet.Rows[0].Columns[j].DisplayText))
                    {
                        statusCommentsColumnIndex = j + 1;
                    }
                }

                // Both columns must be found; otherwise every colour is left as it is.
                if (statusColumnIndex != -1 && statusCommentsColumnIndex != -1)
                {
                    for (int i = actualStartDataRow; i < totalRows - 1; i++)
                    {
                        // The comparison is exact, so a cell reading failed in lower case is
                        // recoloured like any other status.
                        if (!"Failed".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].DisplayText))
                        {
                            bankOrCashSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].CellStyle.Color = bankOrCashSpreadSheet.ActiveSheet.Range[i, statusCommentsColumnIndex].CellStyle.Color;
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
        /// Per-company template folder: AppData\PririRaApp\Template\Tally\ followed by the
        /// company guid. Returns an empty string when the metadata or company is missing.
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
        /// The company's working copy of the template, inside the folder above.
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
                return Path.Combine(CompanyTemplateFolderPath, "BankOrCashWithCurrencySheet.xlsx");
            }
        }

        /// <summary>
        /// The order below matters. The template copy is refreshed and cleared, the ledgers and
        /// cost centres are fetched, and the dropdown lists are written into the file. Only then is
        /// the file opened.
        /// </summary>
        private void BankOrCashForm_Load(object sender, EventArgs e)
        {
            try
            {
                // The title shows the company name and ODBC port only when a name is present;
                // otherwise the designer's Bank/Cash title stays.
                if (EntityMetadata != null && !string.IsNullOrWhiteSpace(EntityMetadata.CompanyName))
                {
                    Text = EntityMetadata.CompanyName + " - Bank/Cash With Currency - ODBC Port: " + EntityMetadata.TallyServerPort;
                }
                // Applied before Open, to the workbook the grid holds at this point.
                // WorkbookLoaded applies it again to the opened file.
                SetSheetMaxRowCount();
                bankOrCashSpreadSheet.AllowFiltering = true;
                // Each load overwrites the company copy with the shipped template and clears its
                // data rows, so input from an earlier session is never carried over.
                fileUtility.CreateFolder(CompanyTemplateFolderPath);
                File.Copy(CsvTemplateFilePath, CompanyTemplateFilePath, true);
                ClearTemplateFile();
                // The bank combo must be filled before the narration map, which is looked up by
                // the selected bank ledger id.
                PopulateBankLedgerNameComboBox();
                // Ledgers and cost centres are fetched before the two dropdown writers, which read
                // them from ledgersMap and CostCentres.
                PopulateAllPartyNames();
                // Both dropdown writers open the company file, change it and save it. The cost
                // centre writer runs second, so it works on the file the ledger writer just saved.
                SetCustomerNameDropdownValues();
                SetCostCentreDropdownValues();
                PopulateNarrationLedgerMap();
                // Sets the progress text to the idle message before any work is tracked.
                ResetProgressBar();

                bankOrCashSpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
                bankOrCashSpreadSheet.ActiveSheet.UsedRange.AutofitRows();

                bankOrCashSpreadSheet.ActiveGrid.ShowComment = true;
                // Turns on the spreadsheet's undo history for the edits the user makes after this
                // point.
                bankOrCashSpreadSheet.HistoryManager.Enabled = true;
                // Runtime checks start off even though the designer checks the box. Changing
                // Checked raises CheckStateChanged, which clears doRunTimeChecks.
                cbRunTimeChecks.Checked = false;
                // Opened last because the steps above rewrite the template file. Opening raises
                // WorkbookLoaded, which applies the validations, the formats and any imported
                // statement rows.
                bankOrCashSpreadSheet.Open(CompanyTemplateFilePath);
            }
            catch (MissingColumnException mcEx)
            {
                // A missing template column is shown to the user by name. Other errors show the
                // generic support message, with the detail going only to the log.
                string errorMessage = "Exception while loading the Bank/Cash form. Exception: " + ExceptionUtility.GetExceptionDetail(mcEx);
                _logger.Error(errorMessage);
                ShowErrorMessage(mcEx.Message, true);
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while loading the Bank/Cash form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Failures are rethrown so the calling button handler reports them.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return uiHelper.IsTallyAndPririRaCompanyMatch(this.EntityMetadata);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Runs the shared save, read and validate path with the success popup and ledger trimming
        /// turned on. Nothing is posted from here.
        /// </summary>
        private void btnVerify_Click(object sender, EventArgs e)
        {
            try
            {
                // Verification is refused while the two companies differ, before any file is
                // written.
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }
                // The boolean result is not used here. Any problems show up as cell comments and
                // message boxes inside the call.
                PopulateResultDataTableAndValidateData(true);
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while verifying the Bank/Cash data. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// The map is rebuilt from scratch for the selected bank ledger and context. Entries with a
        /// blank narration or ledger are dropped, and a repeated narration keeps the last ledger
        /// read.
        /// </summary>
        private void PopulateNarrationLedgerMap()
        {
            try
            {
                narrationLedgerMap.Clear();
                // A fresh UIHelper is built for this lookup rather than using the injected
                // uiHelper field.
                JaldeTix.Helper.Interface.IUIHelper uiHelper = new JaldeTix.Helper.UIHelper();
                // When no bank is selected, BankLedgerId yields its literal fallback text, and the
                // lookup is made with that text.
                List<ILedgerNarrationEntity> ledgerNarrationEntities = uiHelper.GetLedgerNarrations(CompanyId, BankLedgerId, PririRaContext);
                if (ledgerNarrationEntities != null)
                {
                    _logger.Info($"ledgerNarrationEntities Count: {ledgerNarrationEntities.Count}");
                    foreach (ILedgerNarrationEntity ledgerNarrationEntitiy in ledgerNarrationEntities)
                    {
                        if (!string.IsNullOrWhiteSpace(ledgerNarrationEntitiy.Narration) && !string.IsNullOrWhiteSpace(ledgerNarrationEntitiy.LedgerName))
                        {
                            narrationLedgerMap[ledgerNarrationEntitiy.Narration] = ledgerNarrationEntitiy.LedgerName;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating narration ledger map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Writes each result row's Status and StatusComments back to the sheet from row 3 onward,
        /// in table order. The table rows and the grid rows must therefore line up one-to-one.
        /// Failed rows are coloured red and every other status green. Anything other than Failed
        /// counts as a success.
        /// </summary>
        private void PopulateUploadStatusDetails(out int successCount, out int failedCount)
        {
            try
            {
                int rowIndex = actualStartDataRow;
                successCount = 0;
                failedCount = 0;
                foreach (DataRow dataRow in ResultDataTable.Rows)
                {
                    string status = dataRow["Status"].ToString();
                    // The column positions used here were found by ValidateInputDataAndSetError
                    // earlier in the same Upload, so they reflect the headers as they stood at
                    // that moment.
                    bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value = status;
                    bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, statusCommentsColumnIndex].Value = dataRow["StatusComments"].ToString();
                    // Red or green is chosen by exact comparison with Failed. The font is then set
                    // to white on either colour, and FillPattern Angle below draws the fill with
                    // that colour.
                    bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Color = "Failed".Equals(status) ? Color.Red : Color.Green;
                    bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Font.Color = ExcelKnownColors.White;
                    bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.FillPattern = ExcelPattern.Angle;
                    // Only the two changed cells are repainted, rather than the whole grid.
                    bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusColumnIndex);
                    bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusCommentsColumnIndex);
                    // Table row 0 goes to sheet row 3, row 1 to sheet row 4, and so on. A row
                    // deleted or inserted in the grid after the read shifts every later status
                    // onto the wrong line.
                    rowIndex++;
                    if ("Failed".Equals(status))
                    {
                        failedCount = failedCount + 1;
                    }
                    else
                    {
                        successCount = successCount + 1;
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
        /// Shared by Verify and Upload. It saves the grid to a timestamped file, loads that file
        /// through the preprocessor into ResultDataTable, refreshes the summary, clears all cell
        /// comments and re-marks errors. It returns true only when the columns, every row and every
        /// ledger pass. Any missing ledger makes it return false, even when the user agrees to
        /// create the ledger.
        /// </summary>
        private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp)
        {
            try
            {
                // SelectedValue is the ledger's closing balance, because ValueMember is
                // ClosingBalance. This test therefore checks that a bank is selected and carries a
                // balance value.
                if (multiColumnBankNameComboBox.SelectedValue == null || string.IsNullOrWhiteSpace(multiColumnBankNameComboBox.SelectedValue.ToString()))
                {
                    ShowErrorMessage("Please select the bank name.", true);
                    return false;
                }

                LedgerViewModel selectedBankLedgerName = multiColumnBankNameComboBox.SelectedItem as LedgerViewModel;
                if (selectedBankLedgerName == null)
                {
                    ShowErrorMessage("Please select the bank name.", true);
                    return false;
                }
                // The bank name is put on the metadata before the preprocessors are created from
                // it.
                EntityMetadata.BankName = selectedBankLedgerName.Name.ToString();
                string inputFolderPath = Path.Combine(AppDataFolder, "Input");
                string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                // The name has one-second resolution: day, month, year, an underscore, then hours,
                // minutes and seconds. Two runs within the same second build the same path.
                inputFolderPath = Path.Combine(inputFolderPath, fileName);
                // The grid is saved to disk first because ReadData reads the saved file, not the
                // live grid.
                SaveInputFile(inputFolderPath);
                this.EntityMetadata.FilePath = inputFolderPath;
                // The preprocessors are rebuilt only after FilePath and BankName are set, so the
                // new instances are created against the current metadata.
                SetPreProcessors();
                // CreateTableSchema gives an empty table shaped by the loader. ValidateInput is
                // given that table, and when it fails, its message is shown to the user word for
                // word.
                this.ResultDataTable = PreProcessorLoader.CreateTableSchema();
                string errorMessage;
                if (!PreProcessorLoader.ValidateInput(this.ResultDataTable, out errorMessage))
                {
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }
                // Ledger names are trimmed only when called from Verify.
                if (showSuccessPopUp)
                {
                    TrimColumnValues("Ledger_Name");
                    // Saved again to the same path, so that ReadData below reads the trimmed names
                    // rather than the first save.
                    SaveInputFile(inputFolderPath);
                }
                // Fills ResultDataTable from the saved file; the live grid is not read.
                PreProcessorLoader.ReadData(this.ResultDataTable, inputFolderPath);
                // The summary is recomputed from the rows just read, before validation, so the
                // labels update even when validation then fails.
                PopulateSummary();
                // Old comments are removed before validation so that each run shows only its own
                // findings. Validation adds comments back on the cells that fail.
                bankOrCashSpreadSheet.ActiveSheet.Comments.Clear();
                bankOrCashSpreadSheet.ActiveGrid.Invalidate();
                if (!ValidateInputDataAndSetError(out errorMessage))
                {
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }
                // Reached only after row validation has passed. This call re-reads the sheet and
                // marks ledger names that are blank or absent from the full ledger list.
                PopulateInvalidLedgers(out errorMessage);
                if (invalidInputLedgers != null && invalidInputLedgers.Count() > 0)
                {
                    // A name that appears on several rows is offered for creation only once.
                    invalidInputLedgers = invalidInputLedgers.Distinct().ToList();
                    // The creation form is modeless, so this method returns false straight away
                    // whether or not the user agrees. The user runs Verify or Upload again once
                    // the ledgers exist. New ledgers are proposed under Sundry Debtors.
                    if (MessageBox.Show($"{invalidInputLedgers.Count()} ledgers are not available in Tally. Do you want to create it?", "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        List<LedgerCreation> ledgerCreations = invalidInputLedgers.Select(l => new LedgerCreation { Name = l, Parent = "Sundry Debtors" }).ToList();
                        CreateNewLedgerForm createNewLedgerForm = new CreateNewLedgerForm(uiHelper, EntityMetadata, ledgerCreations);
                        // When the creation form reports new ledgers, the handler refetches the
                        // ALL list, rewrites the dropdown file and re-marks the grid.
                        createNewLedgerForm.NewLedgerCreated += CreatePurchasePartyNameLedgersForm_NewLedgerCreated;
                        createNewLedgerForm.Show();
                        return false;
                    }
                    return false;
                }
                if (showSuccessPopUp)
                {
                    ShowSuccessMessage("Verification process is completed successfully. No Error found.");
                }
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating the result datatable. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reopens the company template file from disk, dropping any grid edits. WorkbookLoaded
        /// then runs its setup again, which also writes any statement rows still held in
        /// BankStatementWithForeignCurrencyEntities.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                bankOrCashSpreadSheet.Open(CompanyTemplateFilePath);
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while resetting the bank/cash spread sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            try
            {
                // Upload is refused while the two companies differ, before anything is sent.
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }
                string outputFolderPath = Path.Combine(AppDataFolder, "Output");
                string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                // The result file is named the same way as the input files, with a .csv extension.
                outputFolderPath = Path.Combine(outputFolderPath, fileName);
                ShowProgressBar("Upload", ResultDataTable.Rows.Count);
                // Upload saves, re-reads and re-validates the grid first, so data edited after the
                // last Verify is checked before posting. Ledger names are trimmed only on Verify,
                // not on this path.
                if (!PopulateResultDataTableAndValidateData(false))
                {
                    return;
                }
                // This check comes after validation because validation replaces ResultDataTable
                // with the rows read from the grid just now.
                if (this.ResultDataTable.Rows.Count == 0)
                {
                    ShowErrorMessage("No data found to upload. Kindly enter valid data.", true);
                    return;
                }
                // Numbers the rows only for the log lines. It moves on only after a row has been
                // sent, so skipped rows do not advance it.
                int rowIndex = 1;
                foreach (DataRow row in ResultDataTable.Rows)
                {
                    _logger.Info($"*****************START PROCESSING ROW #{rowIndex}***********************");
                    // Each row goes through the validator first. Only rows still marked NotStarted
                    // afterwards are pre-processed and sent; rows with any other status are left
                    // as they are.
                    this.Validator.Validate(row, EntityMetadata);
                    if (!"NotStarted".Equals(row["Status"].ToString()))
                    {
                        _logger.Info($"*****************ROW #{rowIndex} IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************");
                        continue;
                    }
                    if (this.PreProcessorUploader != null)
                    {
                        _logger.Info("Start Preprocessing the row.");
                        // Runs on the row before its request text is built, so the builders read
                        // whatever values the uploader has set on it.
                        this.PreProcessorUploader.Process(row);
                        _logger.Info("Successfull preprocessed the row.");
                    }
                    // Upload catches every exception itself, so a failing row is marked Failed and
                    // the loop carries on.
                    Upload(row);
                    _logger.Info($"*****************END PROCESSING ROW #{rowIndex}***********************");
                    rowIndex++;
                    // The bar advances once per sent row; rows skipped above do not move it.
                    IncrementProgressBarValue(1);
                }
                int successCount = 0;
                int failedCount = 0;
                // Status is written back to the grid only after every row has been processed. It
                // is placed by position: result row n goes to sheet row n + 2.
                PopulateUploadStatusDetails(out successCount, out failedCount);
                ResetProgressBar();
                // The result CSV is written under AppData\PririRaApp\Output. Its name is the
                // current day, month, year and time down to the second.
                uiHelper.Export(outputFolderPath, this.ResultDataTable);
                if (MessageBox.Show("Upload Completed!.\nResult CSV is also generated at " + outputFolderPath + ". Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    // Process.Start on a file path opens the file with whatever program is
                    // associated with .csv.
                    Process.Start(outputFolderPath);
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while uploading the file. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Ledgers are fetched only when the ALL key is absent, so repeated calls reuse the cached
        /// list.
        /// </summary>
        private void PopulateAllPartyNames()
        {
            try
            {
                // A new business-layer instance is created on every call; no instance is kept on
                // the form.
                BusinessLayer.ILedgerBL ledgerBL = new BusinessLayer.LedgerBL();
                List<Ledger> ledgers = null;
                if (!this.ledgersMap.ContainsKey("ALL"))
                {
                    ledgers = ledgerBL.GetAllLedgers();
                    // Stored under ALL, where the dropdown writer, the highlighters and
                    // PopulateInvalidLedgers look it up.
                    this.ledgersMap["ALL"] = ledgers;
                }
                // Cost centres are fetched only while the list is empty, so Refresh Ledgers does
                // not reload them.
                if(CostCentres == null || !CostCentres.Any())
                {
                    // Replaces the list wholesale, including when the fetch returns an empty list,
                    // in which case a later call fetches again.
                    CostCentres = new BusinessLayer.CostCentreBL().GetAllCostCentres();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating party names. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Removing the key makes the next PopulateAllPartyNames fetch the ledgers again.
        /// </summary>
        private void ClearRequiredLedgers()
        {
            try
            {
                if (this.ledgersMap.ContainsKey("ALL"))
                {
                    // After this, HighlightMissingLedgerName and the dropdown writer skip their
                    // work until PopulateAllPartyNames stores a new list.
                    this.ledgersMap.Remove("ALL");
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while clearing required ledgers. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Works on the company template file on disk through XlsIO, not on the open grid. The
        /// change is seen only when that file is next opened. It writes every ledger name, sorted,
        /// into column A of a hidden ALL_LEDGERS sheet and points the list validation of the
        /// Ledger_Name column at that sheet.
        /// </summary>
        private void SetCustomerNameDropdownValues()
        {
            try
            {
                // The using block disposes the engine on every path, including the early return
                // and any throw.
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    // Opens the company template file on disk as a workbook inside this engine.
                    // The open grid is a separate copy.
                    application.Workbooks.Add(CompanyTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    int customerNameColumnIndex = -1;

                    // The open grid's RowCount decides how far down the list reaches. During load
                    // this is the grid as it stands before Open.
                    int totalNumberOfRow = bankOrCashSpreadSheet.ActiveGrid.RowCount;
                    // With no grid rows the method returns before saving, leaving the file
                    // unchanged.
                    if (totalNumberOfRow == 0)
                    {
                        return;
                    }
                    int totalNumberOfColumn = worksheet.UsedRange.Columns.Count();
                    for (int i = 0; i < totalNumberOfColumn; i++)
                    {
                        // Only row 1 is searched, and the first match wins.
                        if ("Ledger_Name".Equals(worksheet.Rows[0].Columns[i].DisplayText))
                        {
                            customerNameColumnIndex = i + 1;
                            break;
                        }
                    }
                    if (customerNameColumnIndex == -1)
                    {
                        // This exception reaches the load handler, which shows the column name to
                        // the user.
                        throw new MissingColumnException("Ledger_Name");
                    }
                    // The list validation covers rows 2 through the grid's current row count in
                    // the Ledger_Name column.
                    IDataValidation dataValidation = worksheet.Range[actualStartDataRow - 1, customerNameColumnIndex, totalNumberOfRow, customerNameColumnIndex].DataValidation;
                    if (ledgersMap.ContainsKey("ALL"))
                    {
                        // Rebuilt from ledgersMap on each call, so the list reflects the latest
                        // ledger fetch.
                        List<string> allLedgers = ledgersMap["ALL"].Select(l => l.Name).ToList();
                        allLedgers.Sort();
                        // Created only when absent; later calls reuse the existing sheet.
                        if (workbook.Worksheets.Where(w => "ALL_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("ALL_LEDGERS");
                        }
                        IWorksheet allLedgerWorkSheet = workbook.Worksheets["ALL_LEDGERS"];
                        // The list sheet is cleared before writing so that names from a longer
                        // earlier list do not remain below the new ones.
                        allLedgerWorkSheet.Clear();
                        allLedgerWorkSheet.Visibility = WorksheetVisibility.Hidden;
                        IRange range = allLedgerWorkSheet.Range;
                        int row = 0;
                        // With no names, the list sheet stays empty and no rule is attached, but
                        // the file is still saved below.
                        if (allLedgers.Count > 0)
                        {
                            foreach (string l in allLedgers)
                            {
                                // ++row starts writing at row 1, because XlsIO ranges count from
                                // 1.
                                range[++row, 1].Value = l;
                            }
                            dataValidation.AllowType = ExcelDataType.User;
                            // The data range is the list sheet's used range, so its size follows
                            // the number of names written. For example, 250 ledgers give A1 to
                            // A250.
                            dataValidation.DataRange = allLedgerWorkSheet.UsedRange;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            // With the error box off, names outside the list can still be entered.
                            // Such names are caught later as missing ledgers and offered for
                            // creation.
                            dataValidation.ShowErrorBox = false;
                            dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                        // The file is saved only when the ALL list is loaded.
                        workbook.SaveAs(CompanyTemplateFilePath);
                    }
                }
            }
            catch (MissingColumnException mcEx)
            {
                _logger.Error("Input sheet is missing column: " + mcEx.ColumnName);
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting customer name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Same approach as SetCustomerNameDropdownValues, but for cost centres, using a hidden
        /// ALL_COST_CENTRES sheet. The list covers rows 3 through the grid's row count. It also
        /// sets the costCentreColumnIndex field, which ValidateInputDataAndSetError later resets
        /// and finds again. The file is saved even when no cost centre column is found.
        /// </summary>
        private void SetCostCentreDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CompanyTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    // Cost centre rules start at row 3, while the ledger rule above starts at row
                    // 2.
                    int startingRowIndex = actualStartDataRow;

                    int totalNumberOfRow = bankOrCashSpreadSheet.ActiveGrid.RowCount;
                    // With an empty grid no header search happens, and whatever value
                    // costCentreColumnIndex already holds decides the branch below.
                    if (totalNumberOfRow > 0)
                    {
                        int totalNumberOfColumn = worksheet.UsedRange.Columns.Count();
                        for (int i = 1; i < totalNumberOfColumn; i++)
                        {
                            // The header is found in row 1 by a prefix match that ignores case, so
                            // a header such as COST_CENTRE_NAME also qualifies.
                            if (worksheet.Range[(actualStartDataRow - 2), i].Value.ToUpper().StartsWith("Cost_Centre".ToUpper()))
                            {
                                // Here i is already a 1-based column number, because Range is
                                // addressed directly, so no + 1 is added.
                                costCentreColumnIndex = i;
                                break;
                            }
                        }
                    }
                    if (costCentreColumnIndex != -1)
                    {
                        // With a 1001-row grid, the rule covers rows 3 to 1001 of the cost centre
                        // column.
                        IDataValidation dataValidation = worksheet.Range[startingRowIndex, costCentreColumnIndex, totalNumberOfRow, costCentreColumnIndex].DataValidation;
                        // CostCentres is read directly, so it must hold a list by this point.
                        // During load, PopulateAllPartyNames has filled it just before.
                        List<string> costCentreNames = CostCentres.Select(l => l.Name).ToList();
                        costCentreNames.Sort();
                        if (workbook.Worksheets.Where(w => "ALL_COST_CENTRES".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("ALL_COST_CENTRES");
                        }
                        IWorksheet worksheetAllCostCentres = workbook.Worksheets["ALL_COST_CENTRES"];
                        worksheetAllCostCentres.Clear();
                        worksheetAllCostCentres.Visibility = WorksheetVisibility.Hidden;
                        // With no cost centres, the hidden sheet stays empty and no list is
                        // attached.
                        if (costCentreNames.Count > 0)
                        {
                            IRange range = worksheetAllCostCentres.Range;
                            int row = 0;
                            foreach (string costCentreName in costCentreNames)
                            {
                                range[++row, 1].Value = costCentreName;
                            }
                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = worksheetAllCostCentres.UsedRange;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ShowErrorBox = false;
                        }
                    }


                    workbook.SaveAs(CompanyTemplateFilePath);

                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting cost centre dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Builds the request text for one result row and sends it. Every exception is caught here
        /// and written into the row: Status becomes Failed and the detail goes into StatusComments.
        /// One bad row therefore never stops the upload loop.
        /// </summary>
        private void Upload(DataRow row)
        {
            try
            {
                // A blank TransactionType goes straight to the catch below, so the row is marked
                // Failed without any request being built.
                string transactionType = row["TransactionType"].ToString();
                if (string.IsNullOrWhiteSpace(transactionType))
                {
                    throw new Exception("Invalid Transaction Type. It is null, empty or whitespace.");
                }
                string data = string.Empty;
                transactionType = transactionType.ToUpper();
                // Only RECEIPT and PAYMENT are accepted, compared after upper-casing, so "receipt"
                // and "Receipt" both match. CONTRA is not a valid input here; the builders produce
                // it themselves.
                switch (transactionType)
                {
                    case "RECEIPT":
                        data = GetReceiptData(row);
                        break;
                    case "PAYMENT":
                        data = GetPaymentData(row);
                        break;
                    default:
                        throw new Exception("Invalid Transaction Type.");
                }
                // An empty request is not sent, and the row keeps whatever status it already has.
                if (!string.IsNullOrWhiteSpace(data))
                {
                    // SendRequest receives both the row and the request text.
                    uiHelper.SendRequest(row, data);
                }
            }
            catch (Exception ex)
            {
                string errorDetail = "Exception while uploading the data into tally. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                row["StatusComments"] = errorDetail;
                row["Status"] = "Failed";
                _logger.Error(errorDetail);
            }
        }

        /// <summary>
        /// Exact, case-sensitive name match; the first match wins. Blank or unknown names give an
        /// empty string. The cost centre check in ValidateInputDataAndSetError ignores case, so a
        /// name accepted there but differing only in case gets an empty category here.
        /// </summary>
        string GetCostCentreCategory(string costCentreName)
        {
            try
            {
                if(string.IsNullOrWhiteSpace(costCentreName))
                {
                    return string.Empty;
                }    
                if(CostCentres != null)
                {
                    foreach (CostCentre costCentre in CostCentres)
                    {
                        if(costCentreName.Equals(costCentre.Name))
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
        /// Builds the request for a receipt row from the embedded receipt template, using the debit
        /// amounts. Optional bill-allocation and cost-centre fragments are spliced in, then each @
        /// placeholder is replaced with a value from the row. Exceptions are logged and rethrown,
        /// and Upload marks the row Failed.
        /// </summary>
        private string GetReceiptData(DataRow row)
        {
            try
            {
                Assembly _assembly;
                StreamReader _textStreamReader, _textStreamReaderForAddBillAllocation, _textStreamReaderForCostCentre;

                // The three XML templates are embedded resources looked up by their full manifest
                // names. GetManifestResourceStream returns null for a name that does not match,
                // and the StreamReader constructor then throws ArgumentNullException.
                _assembly = Assembly.GetExecutingAssembly();
                _textStreamReader = new StreamReader(_assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.ReceiptWithForeignCurrency.xml"));
                _textStreamReaderForAddBillAllocation = new StreamReader(_assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicBankBillAllocation.xml"));
                _textStreamReaderForCostCentre = new StreamReader(_assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicBankCostCentre.xml"));
                string resultString = String.Empty;
                string resultStringForAddBillAllocation = String.Empty;
                string resultStringForCostCentre = String.Empty;
                // Each reader is disposed right after its text has been read.
                using (_textStreamReader)
                {
                    resultString = _textStreamReader.ReadToEnd();
                }
                using (_textStreamReaderForAddBillAllocation)
                {
                    resultStringForAddBillAllocation = _textStreamReaderForAddBillAllocation.ReadToEnd();
                }
                using (_textStreamReaderForCostCentre)
                {
                    resultStringForCostCentre = _textStreamReaderForCostCentre.ReadToEnd();
                }


                // Rounded to two places with halves going away from zero: 10.005 becomes 10.01 and
                // 10.004 becomes 10.00. A blank or non-numeric value makes Convert.ToDecimal
                // throw. Upload catches that and marks the row Failed.
                decimal localDebitAmount = Convert.ToDecimal(row["LocalDebitAmount"]);
                localDebitAmount = decimal.Round(localDebitAmount, 2, MidpointRounding.AwayFromZero);
                decimal foreignDebitAmount = Convert.ToDecimal(row["ForeignDebitAmount"]);
                foreignDebitAmount = decimal.Round(foreignDebitAmount, 2, MidpointRounding.AwayFromZero);
                // The opposite leg of the voucher carries the same figure negated. For example,
                // 1500.25 gives -1500.25, and this applies to both the local and the foreign
                // amount.
                decimal negativeLocalCreditAmount = -1 * localDebitAmount;
                decimal negativeForeignCreditAmount = -1 * foreignDebitAmount;

                // ledgersMap["BANK/CASH"] throws KeyNotFoundException if the key is absent.
                // PopulateBankLedgerNameComboBox fills that key during form load, so this builder
                // depends on that having run first.
                if (row["Ledger_Name"] != null && ledgersMap["BANK/CASH"] != null)
                {
                    // The row's own TransactionType is compared case-sensitively with "Receipt";
                    // Upload upper-cases only its local copy for the switch. When the ledger on
                    // the row is itself a bank or cash ledger, the voucher becomes CONTRA. This
                    // rewrite must happen before @VoucherType is substituted further down, or the
                    // request would still carry Receipt.
                    if (ledgersMap["BANK/CASH"].Select(l => l.Name).Contains(row["Ledger_Name"].ToString()) && "Receipt".Equals(row["TransactionType"].ToString()))
                    {
                        row["TransactionType"] = "CONTRA";
                    }
                }

                string costCentreName = row["Cost_Centre"].ToString();
                // Reference number and currency symbol are trimmed, but the cost centre name is
                // used exactly as read.
                string referenceNumber = row["Reference_Number"].ToString().Trim();
                string foreignCurrencySymbol = row["ForeignCurrencySymbol"].ToString().Trim();

                if (!string.IsNullOrWhiteSpace(referenceNumber))
                {
                    // The bill-allocation fragment is spliced in just after the first closing
                    // BANKALLOCATIONS.LIST tag, and only when the row has a reference number. It
                    // goes in before the placeholder replacements so that its own @RefNum and
                    // @BillAllocationAmount are filled along with the rest.
                    int positionToInjectData = resultString.IndexOf("</BANKALLOCATIONS.LIST>") + ("</BANKALLOCATIONS.LIST>").Length;
                    resultString = resultString.Insert(positionToInjectData, resultStringForAddBillAllocation);
                    resultString = resultString.Replace("@RefNum", stringUtility.HandleSpecialCharacterForRequest(stringUtility.HandleSpecialCharacterForRequest(referenceNumber)));
                    // On a receipt, the bill allocation carries the positive local amount.
                    // GetPaymentData sends the negated amount instead.
                    resultString = resultString.Replace("@BillAllocationAmount", localDebitAmount.ToString());
                }

                if (!string.IsNullOrWhiteSpace(costCentreName))
                {
                    // The cost-centre fragment goes in just after the first closing
                    // SERVICETAXDETAILS.LIST tag, and only when the row names a cost centre. It is
                    // inserted after the bill-allocation fragment, so both can be present in one
                    // request.
                    int positionToInjectDataForBankAllocation = resultString.IndexOf("</SERVICETAXDETAILS.LIST>") + ("</SERVICETAXDETAILS.LIST>").Length;
                    resultString = resultString.Insert(positionToInjectDataForBankAllocation, resultStringForCostCentre);
                    resultString = resultString.Replace("@CostCentreName", stringUtility.HandleSpecialCharacterForRequest(costCentreName));
                    resultString = resultString.Replace("@CostCentreAmount", stringUtility.HandleSpecialCharacterForRequest(localDebitAmount.ToString()));
                    // A cost centre name that is not in CostCentres yields an empty category
                    // rather than an error.
                    string costCentreCategory = GetCostCentreCategory(costCentreName);
                    resultString = resultString.Replace("@CostCentreCategory", stringUtility.HandleSpecialCharacterForRequest(costCentreCategory));

                }


                // string.Replace substitutes every occurrence, and placeholders are matched as
                // literal text. Each placeholder name here must therefore be spelled exactly as it
                // appears in the embedded template resource.
                resultString = resultString.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(row["CompanyName"].ToString()));
                resultString = resultString.Replace("@VoucherType", stringUtility.HandleSpecialCharacterForRequest(row["TransactionType"].ToString()));
                // Dates are sent as an eight-digit year, month, day string. A value that cannot be
                // converted to a date throws here, and Upload then records the row as Failed.
                resultString = resultString.Replace("@Date", Convert.ToDateTime(row["Date"]).ToString("yyyyMMdd"));
                resultString = resultString.Replace("@CreditAccount", stringUtility.HandleSpecialCharacterForRequest(row["CreditAccount"].ToString()));
                resultString = resultString.Replace("@DebitAccount", stringUtility.HandleSpecialCharacterForRequest(row["DebitAccount"].ToString()));
                resultString = resultString.Replace("@Naration", stringUtility.HandleSpecialCharacterForRequest(row["Narration"].ToString()));
                resultString = resultString.Replace("@LocalPositiveAmount", stringUtility.HandleSpecialCharacterForRequest(localDebitAmount.ToString()));
                resultString = resultString.Replace("@LocalNegativeAmount", stringUtility.HandleSpecialCharacterForRequest(negativeLocalCreditAmount.ToString()));
                // The foreign amounts use the same rounding and negation as the local ones. For
                // example, 320.456 becomes 320.46 for the positive placeholder and -320.46 for the
                // negative one.
                resultString = resultString.Replace("@ForeignPositiveAmount", stringUtility.HandleSpecialCharacterForRequest(foreignDebitAmount.ToString()));
                resultString = resultString.Replace("@ForeignNegativeAmount", stringUtility.HandleSpecialCharacterForRequest(negativeForeignCreditAmount.ToString()));
                resultString = resultString.Replace("@ForeignCurrencySymbol", stringUtility.HandleSpecialCharacterForRequest(foreignCurrencySymbol));
                // Instrument_Date is converted the same way as Date. A row whose instrument date
                // cannot be converted fails at this point.
                resultString = resultString.Replace("@InstrumentDate", Convert.ToDateTime(row["Instrument_Date"]).ToString("yyyyMMdd"));
                resultString = resultString.Replace("@InstrumentNumber", stringUtility.HandleSpecialCharacterForRequest(row["Instrument_Number"].ToString()));
                resultString = resultString.Replace("@VoucherNumber", stringUtility.HandleSpecialCharacterForRequest(row["Voucher_Number"].ToString()));
                resultString = resultString.Replace("@InstrumentBankName", stringUtility.HandleSpecialCharacterForRequest(row["Instrument_Bank_Name"].ToString()));
                return resultString;
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while getting receipt data. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                throw;
            }
        }

        /// <summary>
        /// Payment counterpart of GetReceiptData. It uses the payment template and the credit
        /// amounts, with the same splicing and placeholder steps, except that the bill allocation
        /// and the cost centre carry the negated local amount.
        /// </summary>
        private string GetPaymentData(DataRow row)
        {
            try
            {
                Assembly _assembly;
                StreamReader _textStreamReader, _textStreamReaderForAddBillAllocation, _textStreamReaderForCostCentre;

                _assembly = Assembly.GetExecutingAssembly();
                _textStreamReader = new StreamReader(_assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.PaymentWithForeignCurrency.xml"));
                _textStreamReaderForAddBillAllocation = new StreamReader(_assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicBankBillAllocation.xml"));
                _textStreamReaderForCostCentre = new StreamReader(_assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicBankCostCentre.xml"));
                string resultString = String.Empty;
                string resultStringForAddBillAllocation = String.Empty;
                string resultStringForCostCentre = String.Empty;
                using (_textStreamReader)
                {
                    resultString = _textStreamReader.ReadToEnd();
                }
                using (_textStreamReaderForAddBillAllocation)
                {
                    resultStringForAddBillAllocation = _textStreamReaderForAddBillAllocation.ReadToEnd();
                }
                using (_textStreamReaderForCostCentre)
                {
                    resultStringForCostCentre = _textStreamReaderForCostCentre.ReadToEnd();
                }

                // A payment reads the credit columns. The rounding and the negated opposite leg
                // follow the same rules as GetReceiptData.
                decimal localCreditAmount = Convert.ToDecimal(row["LocalCreditAmount"]);
                localCreditAmount = decimal.Round(localCreditAmount, 2, MidpointRounding.AwayFromZero);
                decimal foreignCreditAmount = Convert.ToDecimal(row["ForeignCreditAmount"]);
                foreignCreditAmount = decimal.Round(foreignCreditAmount, 2, MidpointRounding.AwayFromZero);
                decimal negativeLocalCreditAmount = -1 * localCreditAmount;
                decimal negativeForeignCreditAmount = -1 * foreignCreditAmount;

                // ledgersMap must already hold BANK/CASH, which the load handler fills through
                // PopulateBankLedgerNameComboBox.
                if (row["Ledger_Name"] != null && ledgersMap["BANK/CASH"] != null)
                {
                    // Same contra rule as for receipts: the row value must be exactly "Payment",
                    // and the ledger must be a bank or cash ledger.
                    if (ledgersMap["BANK/CASH"].Select(l => l.Name).Contains(row["Ledger_Name"].ToString()) && "Payment".Equals(row["TransactionType"].ToString()))
                    {
                        row["TransactionType"] = "CONTRA";
                    }
                }

                string costCentreName = row["Cost_Centre"].ToString();
                string referenceNumber = row["Reference_Number"].ToString().Trim();
                string foreignCurrencySymbol = row["ForeignCurrencySymbol"].ToString().Trim();

                if (!string.IsNullOrWhiteSpace(referenceNumber))
                {
                    int positionToInjectData = resultString.IndexOf("</BANKALLOCATIONS.LIST>") + ("</BANKALLOCATIONS.LIST>").Length;
                    resultString = resultString.Insert(positionToInjectData, resultStringForAddBillAllocation);
                    resultString = resultString.Replace("@RefNum", stringUtility.HandleSpecialCharacterForRequest(stringUtility.HandleSpecialCharacterForRequest(referenceNumber)));
                    // On a payment, the bill allocation and the cost centre both carry the negated
                    // local amount. For example, 2000.00 is sent as -2000.00.
                    resultString = resultString.Replace("@BillAllocationAmount", negativeLocalCreditAmount.ToString());
                }

                if (!string.IsNullOrWhiteSpace(costCentreName))
                {
                    // Inserted after the bill-allocation fragment, if there is one, exactly as in
                    // GetReceiptData.
                    int positionToInjectDataForBankAllocation = resultString.IndexOf("</SERVICETAXDETAILS.LIST>") + ("</SERVICETAXDETAILS.LIST>").Length;
                    resultString = resultString.Insert(positionToInjectDataForBankAllocation, resultStringForCostCentre);
                    resultString = resultString.Replace("@CostCentreName", stringUtility.HandleSpecialCharacterForRequest(costCentreName));
                    resultString = resultString.Replace("@CostCentreAmount", stringUtility.HandleSpecialCharacterForRequest(negativeLocalCreditAmount.ToString()));
                    string costCentreCategory = GetCostCentreCategory(costCentreName);
                    resultString = resultString.Replace("@CostCentreCategory", stringUtility.HandleSpecialCharacterForRequest(costCentreCategory));
                }

                resultString = resultString.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(row["CompanyName"].ToString()));
                resultString = resultString.Replace("@VoucherType", stringUtility.HandleSpecialCharacterForRequest(row["TransactionType"].ToString()));
                resultString = resultString.Replace("@Date", Convert.ToDateTime(row["Date"]).ToString("yyyyMMdd"));
                resultString = resultString.Replace("@CreditAccount", stringUtility.HandleSpecialCharacterForRequest(row["CreditAccount"].ToString()));
                resultString = resultString.Replace("@DebitAccount", stringUtility.HandleSpecialCharacterForRequest(row["DebitAccount"].ToString()));
                resultString = resultString.Replace("@Naration", stringUtility.HandleSpecialCharacterForRequest(row["Narration"].ToString()));
                // Both local placeholders are filled from the one payment amount. For example,
                // 750.256 becomes 750.26 for the positive placeholder and -750.26 for the negative
                // one.
                resultString = resultString.Replace("@LocalPositiveAmount", stringUtility.HandleSpecialCharacterForRequest(localCreditAmount.ToString()));
                resultString = resultString.Replace("@LocalNegativeAmount", stringUtility.HandleSpecialCharacterForRequest(negativeLocalCreditAmount.ToString()));
                resultString = resultString.Replace("@ForeignPositiveAmount", stringUtility.HandleSpecialCharacterForRequest(foreignCreditAmount.ToString()));
                resultString = resultString.Replace("@ForeignNegativeAmount", stringUtility.HandleSpecialCharacterForRequest(negativeForeignCreditAmount.ToString()));
                resultString = resultString.Replace("@ForeignCurrencySymbol", stringUtility.HandleSpecialCharacterForRequest(foreignCurrencySymbol));
                resultString = resultString.Replace("@InstrumentDate", Convert.ToDateTime(row["Instrument_Date"]).ToString("yyyyMMdd"));
                resultString = resultString.Replace("@InstrumentNumber", stringUtility.HandleSpecialCharacterForRequest(row["Instrument_Number"].ToString()));
                resultString = resultString.Replace("@VoucherNumber", stringUtility.HandleSpecialCharacterForRequest(row["Voucher_Number"].ToString()));
                resultString = resultString.Replace("@InstrumentBankName", stringUtility.HandleSpecialCharacterForRequest(row["Instrument_Bank_Name"].ToString()));
                return resultString;
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while getting payment data. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                throw;
            }
        }

        /// <summary>
        /// Checks the header columns, then each data row, adding a cell comment for every problem.
        /// It keeps going after the first error so that all bad cells are marked in one pass.
        /// errorMessage then holds the generic failure text.
        /// </summary>
        private bool ValidateInputDataAndSetError(out string errorMessage)
        {
            try
            {
                bool result = true;
                errorMessage = string.Empty;
                // Indices are reset so that a header removed since the last run is reported,
                // rather than an old position being reused.
                dateColumnIndex = -1;
                instrumentDateColumnIndex = -1;
                ledgerNameColumnIndex = -1;
                localCreditAmountColumnIndex = -1;
                localDebitAmountColumnIndex = -1;
                foreignCreditAmountColumnIndex = -1;
                foreignDebitAmountColumnIndex = -1;
                foreignCurrencySymbolIndex = -1;
                statusColumnIndex = -1;
                statusCommentsColumnIndex = -1;
                costCentreColumnIndex = -1;

                // The header scan is as wide as the used range; a header beyond it is not found.
                int totalColumns = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int i = 0; i < totalColumns; i++)
                {

                    if ("Date".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        // Positions are stored as i + 1 because Range[row, column] counts from 1,
                        // while the Columns collection counts from 0.
                        dateColumnIndex = i + 1;
                    }
                    if ("Instrument_Date".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        instrumentDateColumnIndex = i + 1;
                    }
                    if ("Ledger_Name".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        ledgerNameColumnIndex = i + 1;
                    }
                    if ("Payment/Withdrawal_Local Currency".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        localCreditAmountColumnIndex = i + 1;
                    }
                    if ("Receipt/Deposit_Local Currency".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        localDebitAmountColumnIndex = i + 1;
                    }
                    if ("Payment/Withdrawal_Foreign Currency".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        foreignCreditAmountColumnIndex = i + 1;
                    }
                    if ("Receipt/Deposit_Foreign Currency".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        foreignDebitAmountColumnIndex = i + 1;
                    }
                    if ("Foreign Currency Symbol".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        foreignCurrencySymbolIndex = i + 1;
                    }
                    if ("Cost_Centre".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        costCentreColumnIndex = i + 1;
                    }
                    if ("Status".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        statusColumnIndex = i + 1;
                    }
                    if ("StatusComments".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[i].DisplayText))
                    {
                        statusCommentsColumnIndex = i + 1;
                    }
                }
                // Missing columns are reported one at a time, in this order. The first missing
                // column ends the check.
                if (ledgerNameColumnIndex == -1)
                {
                    errorMessage = "Ledger_Name column does not exists.";
                    return false;
                }
                if (localCreditAmountColumnIndex == -1)
                {
                    errorMessage = "Payment/Withdrawal_Local Currency column does not exists.";
                    return false;
                }
                if (localDebitAmountColumnIndex == -1)
                {
                    errorMessage = "Receipt/Deposit_Local Currency column does not exists.";
                    return false;
                }
                if (foreignCreditAmountColumnIndex == -1)
                {
                    errorMessage = "Payment/Withdrawal_Foreign Currency column does not exists.";
                    return false;
                }
                if (foreignDebitAmountColumnIndex == -1)
                {
                    errorMessage = "Receipt/Deposit_Foreign Currency column does not exists.";
                    return false;
                }
                if (foreignCurrencySymbolIndex == -1)
                {
                    errorMessage = "Foreign Currency Symbol column does not exists.";
                    return false;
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
                if (dateColumnIndex == -1)
                {
                    errorMessage = "Date column does not exists.";
                    return false;
                }
                if (instrumentDateColumnIndex == -1)
                {
                    errorMessage = "Instrument_Date column does not exists.";
                    return false;
                }
                if (costCentreColumnIndex == -1)
                {
                    errorMessage = "Cost_Centre column does not exists.";
                    return false;
                }

                // The used-range row count bounds the scan. With 40 used rows, rows 3 to 40 are
                // checked unless a blank row stops the scan first.
                int totalRows = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                List<string> costCentreNameList = new List<string>();
                if (CostCentres != null && CostCentres.Any())
                {
                    // Upper-cased once here so that each row's check can ignore case.
                    costCentreNameList = CostCentres.Select(l => l.Name.ToUpper()).ToList();
                }
                // Data starts at row 3. The scan stops at the first completely blank row, so rows
                // after a gap are not checked.
                for (int rowIndex = 3; rowIndex < totalRows + 1; rowIndex++)
                {
                    if (bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, totalColumns].IsBlank)
                    {
                        break;
                    }
                    // Only blankness is tested here. The date form itself is left to the cell rule
                    // from SetDateAndInstrumentDateColumnDataType and to the conversion in the
                    // request builders.
                    if (string.IsNullOrWhiteSpace(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, dateColumnIndex].DisplayText))
                    {
                        bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, dateColumnIndex].AddComment().Text = "Kindly provide valid date.";
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, dateColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        result = false;
                    }
                    // PopulateInvalidLedgers later repeats this blank check and also compares
                    // names with the ledger list.
                    if (string.IsNullOrWhiteSpace(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, ledgerNameColumnIndex].DisplayText))
                    {
                        bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, ledgerNameColumnIndex].AddComment().Text = "Kindly select valid ledger name.";
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, ledgerNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        result = false;
                    }
                    if (!string.IsNullOrWhiteSpace(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, costCentreColumnIndex].DisplayText))
                    {
                        string costCentreName = bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, costCentreColumnIndex].DisplayText;
                        // Cost centres are compared ignoring case. With no cost centres loaded the
                        // list is empty, and any cost centre entered is marked.
                        if (costCentreNameList != null && !costCentreNameList.Contains(costCentreName.ToUpper()))
                        {
                            bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, costCentreColumnIndex].AddComment().Text = "Kindly select valid cost centre name.";
                            bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, costCentreColumnIndex);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            result = false;
                        }
                    }
                    // An amount counts as absent when it is blank, "-", "0", "0.0" or "0.00". Zero
                    // formatted by SetNumberFormat displays as 0.00, which is in this list. Other
                    // spellings, such as 0.000, count as a value. A row needs a local payment or a
                    // local receipt. When both are absent, only the payment cell gets the comment.
                    if (string.IsNullOrWhiteSpace(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localCreditAmountColumnIndex].DisplayText) || "-".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localCreditAmountColumnIndex].DisplayText) || "0".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localCreditAmountColumnIndex].DisplayText) || "0.0".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localCreditAmountColumnIndex].DisplayText) || "0.00".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localCreditAmountColumnIndex].DisplayText))
                    {
                        if (string.IsNullOrWhiteSpace(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localDebitAmountColumnIndex].DisplayText) || "-".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localDebitAmountColumnIndex].DisplayText) || "0".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localDebitAmountColumnIndex].DisplayText) || "0.0".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localDebitAmountColumnIndex].DisplayText) || "0.00".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localDebitAmountColumnIndex].DisplayText))
                        {
                            bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localCreditAmountColumnIndex].AddComment().Text = "Kindly provide either credit or debit amount.";
                            bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, localCreditAmountColumnIndex);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            result = false;
                        }
                    }
                    // A local payment requires a parseable foreign payment on the same row. For
                    // example, 8300.00 local with a blank foreign cell puts the comment on the
                    // foreign cell.
                    if (!string.IsNullOrWhiteSpace(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localCreditAmountColumnIndex].DisplayText) && !"-".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localCreditAmountColumnIndex].DisplayText) && !"0".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localCreditAmountColumnIndex].DisplayText) && !"0.0".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localCreditAmountColumnIndex].DisplayText) && !"0.00".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localCreditAmountColumnIndex].DisplayText))
                    {
                        decimal testNumber;
                        // decimal.TryParse follows the current culture, so which separators are
                        // accepted depends on the machine's settings.
                        if (!decimal.TryParse(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localCreditAmountColumnIndex].DisplayText, out testNumber))
                        {
                            bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localCreditAmountColumnIndex].AddComment().Text = "Decimal values are invalid.";
                            bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, localCreditAmountColumnIndex);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            result = false;
                        }
                        string foreignCreditAmount = bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, foreignCreditAmountColumnIndex].DisplayText;
                        // A blank foreign cell also fails the TryParse that follows, and both give
                        // the same message.
                        if (string.IsNullOrWhiteSpace(foreignCreditAmount))
                        {
                            bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, foreignCreditAmountColumnIndex].AddComment().Text = "Decimal values are invalid.";
                            bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, foreignCreditAmountColumnIndex);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            result = false;
                        }
                        decimal testNumber1;
                        if (!decimal.TryParse(foreignCreditAmount, out testNumber1))
                        {
                            bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, foreignCreditAmountColumnIndex].AddComment().Text = "Decimal values are invalid.";
                            bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, foreignCreditAmountColumnIndex);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            result = false;
                        }
                    }
                    // The same pairing is checked from the foreign side, so a foreign payment
                    // without a local payment is marked as well.
                    if (!string.IsNullOrWhiteSpace(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, foreignCreditAmountColumnIndex].DisplayText) && !"-".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, foreignCreditAmountColumnIndex].DisplayText) && !"0".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, foreignCreditAmountColumnIndex].DisplayText) && !"0.0".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, foreignCreditAmountColumnIndex].DisplayText) && !"0.00".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, foreignCreditAmountColumnIndex].DisplayText))
                    {
                        decimal testNumber;
                        if (!decimal.TryParse(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, foreignCreditAmountColumnIndex].DisplayText, out testNumber))
                        {
                            bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, foreignCreditAmountColumnIndex].AddComment().Text = "Decimal values are invalid.";
                            bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, foreignCreditAmountColumnIndex);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            result = false;
                        }
                        string localCreditAmount = bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localCreditAmountColumnIndex].DisplayText;
                        if (string.IsNullOrWhiteSpace(localCreditAmount))
                        {
                            bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localCreditAmountColumnIndex].AddComment().Text = "Decimal values are invalid.";
                            bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, localCreditAmountColumnIndex);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            result = false;
                        }
                        decimal testNumber1;
                        if (!decimal.TryParse(localCreditAmount, out testNumber1))
                        {
                            bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localCreditAmountColumnIndex].AddComment().Text = "Decimal values are invalid.";
                            bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, localCreditAmountColumnIndex);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            result = false;
                        }
                    }
                    // A local receipt requires a parseable foreign receipt on the same row.
                    if (!string.IsNullOrWhiteSpace(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localDebitAmountColumnIndex].DisplayText) && !"-".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localDebitAmountColumnIndex].DisplayText) && !"0".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localDebitAmountColumnIndex].DisplayText) && !"0.0".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localDebitAmountColumnIndex].DisplayText) && !"0.00".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localDebitAmountColumnIndex].DisplayText))
                    {
                        decimal testNumber;
                        if (!decimal.TryParse(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localDebitAmountColumnIndex].DisplayText, out testNumber))
                        {
                            bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localDebitAmountColumnIndex].AddComment().Text = "Decimal values are invalid.";
                            bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, localDebitAmountColumnIndex);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            result = false;
                        }
                        string foreignDebitAmount = bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, foreignDebitAmountColumnIndex].DisplayText;
                        if (string.IsNullOrWhiteSpace(foreignDebitAmount))
                        {
                            bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, foreignDebitAmountColumnIndex].AddComment().Text = "Decimal values are invalid.";
                            bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, foreignDebitAmountColumnIndex);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            result = false;
                        }
                        decimal testNumber1;
                        if (!decimal.TryParse(foreignDebitAmount, out testNumber1))
                        {
                            bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, foreignDebitAmountColumnIndex].AddComment().Text = "Decimal values are invalid.";
                            bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, foreignDebitAmountColumnIndex);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            result = false;
                        }
                    }
                    // A foreign receipt requires a local receipt on the same row.
                    if (!string.IsNullOrWhiteSpace(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, foreignDebitAmountColumnIndex].DisplayText) && !"-".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, foreignDebitAmountColumnIndex].DisplayText) && !"0".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, foreignDebitAmountColumnIndex].DisplayText) && !"0.0".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, foreignDebitAmountColumnIndex].DisplayText) && !"0.00".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, foreignDebitAmountColumnIndex].DisplayText))
                    {
                        decimal testNumber;
                        if (!decimal.TryParse(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, foreignDebitAmountColumnIndex].DisplayText, out testNumber))
                        {
                            bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, foreignDebitAmountColumnIndex].AddComment().Text = "Decimal values are invalid.";
                            bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, foreignDebitAmountColumnIndex);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            result = false;
                        }
                        string localDebitAmount = bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localDebitAmountColumnIndex].DisplayText;
                        if (string.IsNullOrWhiteSpace(localDebitAmount))
                        {
                            bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localDebitAmountColumnIndex].AddComment().Text = "Decimal values are invalid.";
                            bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, localDebitAmountColumnIndex);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            result = false;
                        }
                        decimal testNumber1;
                        if (!decimal.TryParse(localDebitAmount, out testNumber1))
                        {
                            bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localDebitAmountColumnIndex].AddComment().Text = "Decimal values are invalid.";
                            bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, localDebitAmountColumnIndex);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            result = false;
                        }
                    }
                    // Every checked row needs a currency symbol, even when both of its foreign
                    // amounts are empty.
                    if (string.IsNullOrWhiteSpace(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, foreignCurrencySymbolIndex].DisplayText))
                    {
                        bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, foreignCurrencySymbolIndex].AddComment().Text = "Kindly enter a valid currency symbol.";
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, foreignCurrencySymbolIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        result = false;
                    }

                    // Status must be blank or NotStarted. A row carrying a result from an earlier
                    // upload fails verification until its status is cleared.
                    string status = bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(status) && !"NotStarted".Equals(status))
                    {
                        bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].AddComment().Text = "Status value is incorrect. It should be NotStarted or blank.";
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        result = false;
                    }
                }
                // Stays true only when no row in the scan added a comment.
                return result;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while marking error for invalid input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// With showDetailException false, the user sees only a generic support message and the
        /// passed text goes unused. The callers log the detail themselves.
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

        /// <summary>
        /// Modal information box; the caller waits until the user closes it.
        /// </summary>
        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Saves the grid workbook to the path given. Verify, Upload, the ledger check and the bank
        /// change pass paths ending in .csv, and the loader later reads that same path. Errors are
        /// logged and rethrown.
        /// </summary>
        private void SaveInputFile(string inputFilePath)
        {
            try
            {
                bankOrCashSpreadSheet.SaveAs(inputFilePath);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Clears every sheet after the first one, which hold the hidden dropdown lists. In the
        /// first sheet it clears values and data validations from row 3 down, keeping the two
        /// header rows. This runs before the dropdown writers rebuild the lists.
        /// </summary>
        private void ClearTemplateFile()
        {
            try
            {
                // When the company copy does not exist, nothing is cleared. During load, the copy
                // was made on the line just before this call.
                if (fileUtility.IsFileExists(CompanyTemplateFilePath))
                {
                    using (ExcelEngine excelEngine = new ExcelEngine())
                    {
                        //Instantiate the Excel application object.
                        IApplication application = excelEngine.Excel;
                        application.DefaultVersion = ExcelVersion.Excel2016;
                        application.Workbooks.Add(CompanyTemplateFilePath);
                        IWorkbook workbook = application.Workbooks[0];
                        IWorksheet worksheet = workbook.Worksheets[0];

                        // Starts at index 1, so the first sheet is left whole here. The list
                        // sheets come back empty and are refilled by the dropdown writers.
                        for (int workSheetIndex = 1; workSheetIndex < workbook.Worksheets.Count; workSheetIndex++)
                        {
                            workbook.Worksheets[workSheetIndex].Clear();
                        }

                        int totalNumberOfColumn = worksheet.UsedRange.Columns.Count();
                        // The row count comes from the form's grid, so the cleared block is as
                        // deep as the grid currently is.
                        int totalNumberOfRow = bankOrCashSpreadSheet.ActiveGrid.RowCount;

                        // For example, with a 1001-row grid and 12 used columns, cells A3 to L1001
                        // are cleared.
                        worksheet.Range[actualStartDataRow, 1, totalNumberOfRow, totalNumberOfColumn].Clear();
                        // Data validations are cleared by a separate call with an explicit clear
                        // option.
                        worksheet.Range[actualStartDataRow, 1, totalNumberOfRow, totalNumberOfColumn].Clear(ExcelClearOptions.ClearDataValidations);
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
        /// Bank ledgers are cached under BANK/CASH; the upload builders read that key to turn
        /// bank-to-bank rows into contra vouchers. ValueMember is ClosingBalance, so SelectedValue
        /// is the balance that PopulateSummary shows as the opening balance. The ledger id comes
        /// from SelectedItem. This method has no catch of its own, so its errors surface in the
        /// load handler.
        /// </summary>
        private void PopulateBankLedgerNameComboBox()
        {
            BusinessLayer.ILedgerBL ledgerBL = new BusinessLayer.LedgerBL();
            List<Ledger> ledgers = null;
            if (!this.ledgersMap.ContainsKey("BANK/CASH"))
            {
                ledgers = ledgerBL.GetAllBankLedgerNames();
                this.ledgersMap["BANK/CASH"] = ledgers;
            }
            else
            {
                ledgers = this.ledgersMap["BANK/CASH"];
            }
            // Each view model copies the four fields that the combo, BankLedgerId and the summary
            // read.
            List<LedgerViewModel> ledgerViewModels = new List<LedgerViewModel>();
            foreach (Ledger ledger in ledgers)
            {
                LedgerViewModel ledgerViewModel = new LedgerViewModel();
                ledgerViewModel.LedgerId = ledger.LedgerId;
                ledgerViewModel.Name = ledger.Name;
                ledgerViewModel.Parent = ledger.Parent;
                ledgerViewModel.ClosingBalance = ledger.ClosingBalance;
                ledgerViewModels.Add(ledgerViewModel);
            }

            multiColumnBankNameComboBox.DataSource = ledgerViewModels;
            multiColumnBankNameComboBox.ValueMember = "ClosingBalance";
            multiColumnBankNameComboBox.DisplayMember = "Name";
            Syncfusion.Windows.Forms.Grid.GridColHidden gridColHidden = new Syncfusion.Windows.Forms.Grid.GridColHidden(1);
            // Hides grid column 1 in the drop-down list.
            multiColumnBankNameComboBox.ListBox.Grid.ColHiddenEntries.Add(gridColHidden);
            if (!string.IsNullOrWhiteSpace(BankName))
            {
                // Preselects a bank by display text when a name was passed in.
                multiColumnBankNameComboBox.Text = BankName;
            }
        }

        /// <summary>
        /// New loader, uploader and validator instances are created on every call, built from the
        /// metadata as it stands at that moment.
        /// </summary>
        private void SetPreProcessors()
        {
            try
            {
                // The loader is given an empty dictionary as its second argument. The uploader is
                // the cash one and the validator is the foreign-currency one.
                this.PreProcessorLoader = new PreProcessorLoader.CashWithForeignCurrencyPreProcessorLoader(this.EntityMetadata, new Dictionary<string, List<string>>());
                this.PreProcessorUploader = new PreProcessorUploader.CashPreProcessorUploader(this.EntityMetadata);
                this.Validator = new PreProcessorUploader.Validator.CashWithForeignCurrencyValidator();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting pre processors. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Recomputes the header labels from ResultDataTable. The opening balance is the selected
        /// ledger's ClosingBalance, which is the combo's ValueMember. Negative balances show with
        /// Dr; zero and positive balances show with Cr.
        /// </summary>
        private void PopulateSummary()
        {
            try
            {
                openingBalance =0;
                totalDebit =0;
                totalCredit =0;
                closingBalance =0;
                string openingBalanceSuffix = "Dr";
                if (this.ResultDataTable != null)
                {
                    // The record count is the number of rows read, including rows that validation
                    // later flags.
                    lblTotalRecord.Text = "Total Records: " + this.ResultDataTable.Rows.Count.ToString();
                    // If nothing is selected or the value does not parse, TryParse leaves
                    // openingBalance at 0 and the opening label keeps its previous text.
                    if (multiColumnBankNameComboBox.SelectedValue != null && decimal.TryParse(multiColumnBankNameComboBox.SelectedValue.ToString(), out openingBalance))
                    {
                        if (openingBalance < 0)
                        {
                            openingBalanceSuffix = "Dr";
                        }
                        else
                        {
                            openingBalanceSuffix = "Cr";
                        }
                        decimal absoluteOpeningBalance = Math.Abs(openingBalance);
                        string abosulteOpeningBalanceData = stringUtility.GetLocalCurrencyData(absoluteOpeningBalance);
                        lblOpeningBalance.Text = $"Opening Balance: {abosulteOpeningBalanceData} {openingBalanceSuffix}";
                    }
                    foreach (DataRow dataTableRow in this.ResultDataTable.Rows)
                    {
                        decimal debitAmount;
                        // Blank or non-numeric amounts are skipped instead of failing the summary.
                        if (dataTableRow["LocalDebitAmount"] != null && decimal.TryParse(dataTableRow["LocalDebitAmount"].ToString(), out debitAmount))
                        {
                            totalDebit = totalDebit + debitAmount;
                        }
                        decimal creditAmount;
                        if (dataTableRow["LocalCreditAmount"] != null && decimal.TryParse(dataTableRow["LocalCreditAmount"].ToString(), out creditAmount))
                        {
                            totalCredit = totalCredit + creditAmount;
                        }
                    }
                    string totalDebitAmount = stringUtility.GetLocalCurrencyData(totalDebit);
                    string totalCreditAmount = stringUtility.GetLocalCurrencyData(totalCredit);
                    lblTotalDebit.Text = $"Total Debit: {totalDebitAmount}";
                    lblTotalCredit.Text = $"Total Credit: {totalCreditAmount}";
                    // Closing = opening − debits + credits. For example, opening -10000.00, debits
                    // 2500.00 and credits 4000.00 give -8500.00, which is shown as 8500.00 with
                    // Dr.
                    closingBalance = openingBalance - totalDebit + totalCredit;
                    if(closingBalance < 0)
                    {
                        openingBalanceSuffix = "Dr";
                    }
                    else
                    {
                        openingBalanceSuffix = "Cr";
                    }
                    decimal absoluteClosingBalance = Math.Abs(closingBalance);
                    string abosulteClosingBalanceData = stringUtility.GetLocalCurrencyData(absoluteClosingBalance);
                    lblClosingBalance.Text = $"Closing Balance: {abosulteClosingBalanceData} {openingBalanceSuffix}";
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating summary. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Runs after every Open: on load, on Reset and on the failed-entry reload. It sizes the
        /// grid, then applies colours, cell rules, the summary, event handlers, number formats and
        /// the import, in that order.
        /// </summary>
        private void bankOrCashSpreadSheet_WorkbookLoaded(object sender, WorkbookLoadedEventArgs args)
        {
            try
            {
                if (bankOrCashSpreadSheet.Workbook != null && bankOrCashSpreadSheet.Workbook.Worksheets != null && bankOrCashSpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    // The first sheet is made active and the extended row count is applied again
                    // after every open.
                    bankOrCashSpreadSheet.ActiveSheet = bankOrCashSpreadSheet.Workbook.Worksheets[0];
                    SetSheetMaxRowCount();
                }
                // Setup runs for any workbook with at least one sheet, the company template and
                // a file of one sheet alike.
                if (args.GridCollection != null && args.GridCollection.Count > 0)
                {
                    ResetStatusColumnBackColor();
                    SetDataTypeOnSheet();
                    // Uses whatever ResultDataTable holds at this point. On the first load that is
                    // the empty table from field initialisation, so the totals show zero.
                    PopulateSummary();
                    // Handlers are attached to whichever grid and sheet are active after this
                    // open.
                    SetCellChangedEvents();
                    SetNumberFormat();
                    // Imported rows are written last, into cells that already carry their
                    // validations and number formats.
                    LoadBankEntities();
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
        /// Imports fill the grid when they fit below the headers. Otherwise they are exported to a
        /// CSV file for the user to work from.
        /// </summary>
        private void LoadBankEntities()
        {
            try
            {
                if (BankStatementWithForeignCurrencyEntities != null && BankStatementWithForeignCurrencyEntities.Any())
                {
                    // With a 1001-row grid, up to 1000 statements are written in place. For larger
                    // imports GetMaxRowCount has already grown the grid, so 1500 statements
                    // against 1510 rows also go in place.
                    if (BankStatementWithForeignCurrencyEntities.Count < bankOrCashSpreadSheet.ActiveGrid.RowCount)
                    {
                        _logger.Info("Start importing the bank statements.");
                        PopulateBankStatementsFromImportedData();
                    }
                    else
                    {
                        string fileToOpen = GenerateSheetToImportData();
                        if (MessageBox.Show("Bank Statment Import Sheet is successfully created at " + fileToOpen + ".. Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                        {
                            Process.Start(fileToOpen);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while loading the bank entities. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Grows the grid to fit large imports. With DefaultRowCount 1001, 1500 imported rows give
        /// 1510 rows, while 900 rows keep 1001.
        /// </summary>
        private int GetMaxRowCount()
        {
            try
            {
                if (BankStatementWithForeignCurrencyEntities != null && BankStatementWithForeignCurrencyEntities.Any() && BankStatementWithForeignCurrencyEntities.Count() > bankOrCashSpreadSheet.DefaultRowCount)
                {
                    return BankStatementWithForeignCurrencyEntities.Count() + 10;
                }
                return bankOrCashSpreadSheet.DefaultRowCount;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting max row count. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The size is set both on the first sheet's grid and on the active grid.
        /// </summary>
        private void SetSheetMaxRowCount()
        {
            try
            {
                if (bankOrCashSpreadSheet.Workbook != null && bankOrCashSpreadSheet.Workbook.Worksheets != null && bankOrCashSpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    IWorksheet worksheetItem = bankOrCashSpreadSheet.Workbook.Worksheets[0];
                    int maxRowCount = GetMaxRowCount();
                    // The first sheet's grid is looked up by the sheet's name.
                    bankOrCashSpreadSheet.GridCollection[worksheetItem.Name].RowCount = maxRowCount;
                    bankOrCashSpreadSheet.ActiveGrid.RowCount = maxRowCount;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting sheet max row count. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Writes the import rows to a CSV named BankStatement_ plus a timestamp, under
        /// AppData\PririRaApp\Import. This file carries fewer columns than the in-grid import: no
        /// cost centre, reference number or voucher number.
        /// </summary>
        string GenerateSheetToImportData()
        {
            try
            {
                DataTable dataTable = GenerateDataTable();
                foreach (BankStatementWithForeignCurrencyEntity bankStatementEntity in BankStatementWithForeignCurrencyEntities)
                {
                    DataRow dataRow = dataTable.NewRow();
                    // Dates use the same dd-MMM-yy text as the in-grid import.
                    dataRow["Date"] = bankStatementEntity.TransactionDate.ToString("dd-MMM-yy");
                    dataRow["Ledger_Name"] = bankStatementEntity.LedgerName;
                    dataRow["LocalDeposit"] = bankStatementEntity.LocalDeposit?.ToString();
                    dataRow["LocalWithdrawal"] = bankStatementEntity.LocalWithdrawal?.ToString();
                    dataRow["ForeignDeposit"] = bankStatementEntity.ForeignDeposit?.ToString();
                    dataRow["ForeignWithdrawal"] = bankStatementEntity.ForeignWithdrawal?.ToString();
                    dataRow["ForeignCurrencySymbol"] = bankStatementEntity.ForeignCurrencySymbol;
                    dataRow["Narration"] = bankStatementEntity.Narration;
                    dataRow["Instrument_Number"] = bankStatementEntity.InstrumentNumber;
                    dataRow["Instrument_Date"] = bankStatementEntity.InstrumentDate?.ToString("dd-MMM-yy");
                    dataRow["Instrument_Bank_Name"] = bankStatementEntity.InstrumentBankName;
                    dataTable.Rows.Add(dataRow);
                }
                string inputFolderPath = Path.Combine(AppDataFolder, @"Import");
                // The name is BankStatement_ followed by the same timestamp pattern as the input
                // files.
                string fileName = ("BankStatement_" + DateTime.Now.ToString("ddMMyyyy_HHmmss")) + ".csv";
                inputFolderPath = Path.Combine(inputFolderPath, fileName);
                uiHelper.Export(inputFolderPath, dataTable);
                return inputFolderPath;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while generating sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Schema of the export file: eleven columns, with the four amounts typed as decimal and
        /// the rest as text.
        /// </summary>
        DataTable GenerateDataTable()
        {
            try
            {
                DataTable dataTable = new DataTable
                {
                    Columns = {
                    new DataColumn("Date",typeof(string)),
                    new DataColumn("Ledger_Name",typeof(string)),
                    new DataColumn("LocalDeposit",typeof(decimal)),
                    new DataColumn("LocalWithdrawal",typeof(decimal)),
                    new DataColumn("ForeignDeposit",typeof(decimal)),
                    new DataColumn("ForeignWithdrawal",typeof(decimal)),
                    new DataColumn("Narration",typeof(string)),
                    new DataColumn("ForeignCurrencySymbol",typeof(string)),
                    new DataColumn("Instrument_Number",typeof(string)),
                    new DataColumn("Instrument_Date",typeof(string)),
                    new DataColumn("Instrument_Bank_Name",typeof(string))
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
        /// Handlers for live checks, paste, keyboard shortcuts and growing the grid as the user
        /// scrolls.
        /// </summary>
        private void SetCellChangedEvents()
        {
            // Attaches to the grid and sheet that are active when this runs.
            this.bankOrCashSpreadSheet.ActiveGrid.CurrentCellBeginEdit += ActiveGrid_CurrentCellBeginEdit;
            this.bankOrCashSpreadSheet.ActiveGrid.CurrentCellEndEdit += ActiveGrid_CurrentCellEndEdit;
            this.bankOrCashSpreadSheet.ActiveSheet.CellValueChanged += ActiveSheet_CellValueChanged;
            this.bankOrCashSpreadSheet.CopyPaste.Pasted += CopyPaste_Pasted;
            this.bankOrCashSpreadSheet.ActiveGrid.PreviewKeyDown += ActiveGrid_PreviewKeyDown;
            this.bankOrCashSpreadSheet.ActiveGrid.VScrollBar.ValueChanged += VScrollBar_ValueChanged;
        }

        /// <summary>
        /// Grows the grid as the user scrolls. Once the next scroll line comes within 20 rows of
        /// the end, 500 rows are appended. For example, with 1001 rows, rows are added when that
        /// line reaches 981.
        /// </summary>
        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                int totalRecordsInRow = Convert.ToInt32("500");
                int totalPendingRowToScrollEnd = Convert.ToInt32("20");

                int scrollLineIndex;
                double scrollTop;
                // Gets the index of the first visible scroll line.
                this.bankOrCashSpreadSheet.ActiveGrid.ScrollRows.GetScrollLineIndex(out scrollLineIndex, out scrollTop);
                if (this.bankOrCashSpreadSheet.ActiveGrid.ScrollRows.GetNextScrollLineIndex(scrollLineIndex) >= this.bankOrCashSpreadSheet.ActiveGrid.RowCount - totalPendingRowToScrollEnd)
                {
                    // Rows are added to the sheet and to the grid model at the current end, so the
                    // two stay the same size.
                    this.bankOrCashSpreadSheet.ActiveSheet.InsertRow(this.bankOrCashSpreadSheet.ActiveGrid.RowCount, totalRecordsInRow);
                    this.bankOrCashSpreadSheet.ActiveGrid.Model.InsertRows(this.bankOrCashSpreadSheet.ActiveGrid.RowCount, totalRecordsInRow);
                    // SetPaymentReceiptColumnDataType returns early once row 3 carries its rule,
                    // so on this path only the date rules reach the new rows.
                    SetDataTypeOnSheet();
                    // Rewrites the ledger list range in the template file on disk to the new row
                    // count; the open grid does not change.
                    SetCustomerNameDropdownValues();
                    PopulateSummary();
                    SetNumberFormat();
                    this.bankOrCashSpreadSheet.Invalidate();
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
        /// Ctrl+Shift+Plus inserts a row at the current row, and Ctrl+Shift+Minus deletes the
        /// current row. Both act on the sheet and on the grid model so the two stay in step. Alt+D
        /// copies the value from the cell above.
        /// </summary>
        private void ActiveGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                if (e.KeyData == (Keys.Control | Keys.Shift | Keys.Oemplus) || e.KeyData == (Keys.Control | Keys.Shift | Keys.Add))
                {
                    // Inserted at the current row, which pushes that row and everything below it
                    // down by one.
                    this.bankOrCashSpreadSheet.ActiveSheet.InsertRow(bankOrCashSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    this.bankOrCashSpreadSheet.ActiveGrid.Model.InsertRows(bankOrCashSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }
                if (e.KeyData == (Keys.Control | Keys.Shift | Keys.OemMinus) || e.KeyData == (Keys.Control | Keys.Shift | Keys.Subtract))
                {
                    // Removes the current row, so the rows below move up by one.
                    this.bankOrCashSpreadSheet.ActiveSheet.DeleteRow(bankOrCashSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    this.bankOrCashSpreadSheet.ActiveGrid.Model.RemoveRows(bankOrCashSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }
                if (e.KeyData == (Keys.Alt | Keys.D))
                {
                    int currentRowIndex = bankOrCashSpreadSheet.ActiveGrid.CurrentCell.RowIndex;
                    int currentColumnIndex = bankOrCashSpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;
                    // Row 1 has no row above it to copy from.
                    if (currentRowIndex > 1)
                    {
                        // Copies the cell's Value text, not its displayed text.
                        string value = this.bankOrCashSpreadSheet.ActiveSheet.Range[currentRowIndex - 1, currentColumnIndex].Value;
                        this.bankOrCashSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Value = value;
                        this.bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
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
        /// Runs the live ledger check and summary for one changed cell. It does nothing while
        /// runtime checks are off or for header rows.
        /// </summary>
        private void ActiveSheet_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                if (!this.doRunTimeChecks)
                {
                    return;
                }
                // Guards against re-entry while this handler is running, in case its own work
                // raises the event again.
                if (this.cellValueChangedEventTriggered)
                {
                    return;
                }
                if (e.Range.Row < actualStartDataRow)
                {
                    return;
                }
                cellValueChangedEventTriggered = true;
                // The ledger check gets the cell's Value, while the summary gets the event's new
                // value.
                string displayText = bankOrCashSpreadSheet.ActiveSheet.Range[e.Range.Row, e.Range.Column].Value;
                HighlightMissingLedgerName(e.Range.Row, e.Range.Column, displayText);
                string newValue = e.NewValue != null ? e.NewValue.ToString() : string.Empty;
                PopulateRunningSummary(e.Range.Row, e.Range.Column, newValue);
                // Cleared both here and in the catch, so a failure does not leave the handler
                // switched off.
                cellValueChangedEventTriggered = false;
            }
            catch (Exception ex)
            {
                cellValueChangedEventTriggered = false;
                string errorMessage = "Exception while handling cell value changed event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Runs the live checks for each cell of a pasted block, provided runtime checks are on and
        /// the block starts below the headers.
        /// </summary>
        private void CopyPaste_Pasted(object sender, SpreadsheetPastedEventArgs e)
        {
            try
            {
                // A paste whose top row is a header row is skipped entirely, even if it reaches
                // into the data rows.
                if (e.TargetRange.Top < actualStartDataRow)
                {
                    return;
                }
                if (!this.doRunTimeChecks)
                {
                    return;
                }
                // Every pasted cell is checked, and the summary is rescanned once per cell.
                if (e.TargetRange.IsCells)
                {
                    // For example, pasting 3 rows by 2 columns runs 6 ledger checks and 6 summary
                    // passes.
                    int firstRow = e.TargetRange.Top;
                    int lastRow = e.TargetRange.Bottom;
                    int firstColumn = e.TargetRange.Left;
                    int lastColumn = e.TargetRange.Right;

                    for (int rowIndex = firstRow; rowIndex <= lastRow; rowIndex++)
                    {
                        for (int columnIndex = firstColumn; columnIndex <= lastColumn; columnIndex++)
                        {
                            string displayText = this.bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                            HighlightMissingLedgerName(rowIndex, columnIndex, displayText);
                            PopulateRunningSummary(rowIndex, columnIndex, displayText);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling paste event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Live check after typing in a cell. The ledger check uses the cell's Value, and the
        /// summary uses its DisplayText, which reflects the number format.
        /// </summary>
        private void ActiveGrid_CurrentCellEndEdit(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                if (e.RowcolumnIndex.RowIndex < actualStartDataRow)
                {
                    return;
                }
                if (!this.doRunTimeChecks)
                {
                    return;
                }
                string displayText = this.bankOrCashSpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].Value;
                HighlightMissingLedgerName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, displayText);
                string newValue = this.bankOrCashSpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].DisplayText;
                PopulateRunningSummary(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling cell end edit event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Adds or removes the "does not exist" comment on one Ledger_Name cell, matching names
        /// without regard to case. A blank name counts as found, so clearing the cell removes its
        /// comment. That holds only when the ledger list has at least one entry; with an empty
        /// list, every value, blank or not, is flagged. Nothing happens until the ALL ledger list
        /// is loaded.
        /// </summary>
        private void HighlightMissingLedgerName(int currentRowIndex, int currentColumnIndex, string ledgerName)
        {
            try
            {
                if ("Ledger_Name".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Range[1, currentColumnIndex].Value))
                {
                    if (this.ledgersMap.ContainsKey("ALL"))
                    {
                        List<Ledger> ledgers = this.ledgersMap["ALL"];
                        bool found = false;
                        // The blank test sits inside the loop, so it only runs when the ledger
                        // list has at least one entry.
                        foreach (Ledger ledger in ledgers)
                        {
                            if (string.IsNullOrWhiteSpace(ledgerName))
                            {
                                found = true;
                                break;
                            }
                            if (ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && ledgerName.ToUpper().Equals(ledger.Name.ToUpper()))
                            {
                                found = true;
                                break;
                            }
                        }

                        if (!found)
                        {
                            this.bankOrCashSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                            bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                        else if (this.bankOrCashSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                        {
                            this.bankOrCashSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                            bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing supplier name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Live counterpart of PopulateSummary, used while runtime checks are on. It reads the grid
        /// directly and reuses openingBalance from the last PopulateSummary.
        /// </summary>
        private void PopulateRunningSummary(int currentRowIndex, int currentColumnIndex, string newValue)
        {
            try
            {
                int totalRows = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int totalColumns = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                int startIndex = actualStartDataRow - 1;
                // The record count is the last non-blank row minus 2. Data on rows 3 to 12 gives
                // 10. An empty sheet leaves startIndex at 2 and gives 0. Blank rows between data
                // rows are still counted.
                for (int rowIndex = actualStartDataRow; rowIndex < (totalRows + 1); rowIndex++)
                {
                    if (!bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, totalColumns].IsBlank)
                    {
                        startIndex = rowIndex;
                    }
                }
                lblTotalRecord.Text = "Total Records: " + (startIndex - actualStartDataRow +1).ToString();
                // Only a column whose row-1 header is exactly Payment/Withdrawal_Local Currency or
                // Receipt/Deposit_Local Currency changes the totals. Edits elsewhere refresh only
                // the record count and the closing balance.
                if ("Payment/Withdrawal_Local Currency".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Range[1, currentColumnIndex].Value))
                {
                    int totalRowsInSheet = this.bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                    // Payment/Withdrawal feeds totalCredit and Receipt/Deposit feeds totalDebit,
                    // the same mapping PopulateSummary uses.
                    totalCredit = 0;
                    for (int rowIndex = actualStartDataRow; rowIndex < totalRowsInSheet; rowIndex++)
                    {
                        // The edited row is taken from newValue instead of from the sheet. The
                        // total therefore uses the value the caller passed, even if the cell does
                        // not hold it yet.
                        if (rowIndex != currentRowIndex)
                        {
                            decimal debitAmount;
                            // DisplayText is parsed, so a formatted 1500.00 adds 1500, and blank
                            // or text cells add nothing.
                            if (decimal.TryParse(this.bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, currentColumnIndex].DisplayText, out debitAmount))
                            {
                                totalCredit = totalCredit + debitAmount;
                            }
                        }
                    }
                    decimal currentDebitAmount;
                    if (decimal.TryParse(newValue, out currentDebitAmount))
                    {
                        totalCredit = totalCredit + currentDebitAmount;
                    }
                    string totalDebitAmountString = this.stringUtility.GetLocalCurrencyData(totalCredit);
                    lblTotalCredit.Text = $"Total Credit: {totalDebitAmountString}";
                }
                if ("Receipt/Deposit_Local Currency".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Range[1, currentColumnIndex].Value))
                {
                    int totalRowsInSheet = this.bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                    totalDebit = 0;
                    for (int rowIndex = actualStartDataRow; rowIndex < totalRowsInSheet; rowIndex++)
                    {
                        if (rowIndex != currentRowIndex)
                        {
                            decimal debitAmount;
                            if (decimal.TryParse(this.bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, currentColumnIndex].DisplayText, out debitAmount))
                            {
                                totalDebit = totalDebit + debitAmount;
                            }
                        }
                    }
                    decimal currentDebitAmount;
                    if (decimal.TryParse(newValue, out currentDebitAmount))
                    {
                        totalDebit = totalDebit + currentDebitAmount;
                    }
                    string totalDebitAmountString = this.stringUtility.GetLocalCurrencyData(totalDebit);
                    lblTotalDebit.Text = $"Total Debit: {totalDebitAmountString}";
                }
                // Uses the same formula and Dr/Cr rule as PopulateSummary.
                closingBalance = openingBalance - totalDebit + totalCredit;
                string openingBalanceSuffix = "Dr";
                if (closingBalance < 0)
                {
                    openingBalanceSuffix = "Dr";
                }
                else
                {
                    openingBalanceSuffix = "Cr";
                }
                decimal absoluteClosingBalance = Math.Abs(closingBalance);
                string abosulteClosingBalanceData = stringUtility.GetLocalCurrencyData(absoluteClosingBalance);
                lblClosingBalance.Text = $"Closing Balance: {abosulteClosingBalanceData} {openingBalanceSuffix}";
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating running summary. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Status and StatusComments are written by the upload, so typing into them is refused.
        /// </summary>
        private void ActiveGrid_CurrentCellBeginEdit(object sender, CurrentCellBeginEditEventArgs e)
        {
            try
            {
                // The row-1 header of the edited column decides. Every row in those two columns is
                // blocked, the header rows included.
                if ("Status".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[1, e.RowcolumnIndex.ColumnIndex].Value) || "StatusComments".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[1, e.RowcolumnIndex.ColumnIndex].Value))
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
        /// Shows the four amount columns with two decimals from row 3 down, so 1500 displays as
        /// 1500.00. Nothing is formatted unless all four columns are found.
        /// </summary>
        private void SetNumberFormat()
        {
            try
            {
                int totalRowCount = this.bankOrCashSpreadSheet.ActiveGrid.RowCount;
                int totalColumns = this.bankOrCashSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int i = 0; i < totalColumns; i++)
                {
                    if ("Payment/Withdrawal_Local Currency".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        localCreditAmountColumnIndex = i + 1;
                    }
                    if ("Receipt/Deposit_Local Currency".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        localDebitAmountColumnIndex = i + 1;
                    }
                    if ("Payment/Withdrawal_Foreign Currency".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        foreignCreditAmountColumnIndex = i + 1;
                    }
                    if ("Receipt/Deposit_Foreign Currency".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        foreignDebitAmountColumnIndex = i + 1;
                    }
                }
                if (localCreditAmountColumnIndex != -1 && localDebitAmountColumnIndex != -1 && foreignCreditAmountColumnIndex != -1 && foreignDebitAmountColumnIndex != -1)
                {
                    // With a 1001-row grid, rows 3 to 1000 are formatted.
                    for (int i = actualStartDataRow; i < totalRowCount; i++)
                    {
                        this.bankOrCashSpreadSheet.ActiveSheet.Range[i, localCreditAmountColumnIndex].NumberFormat = "0.00";
                        this.bankOrCashSpreadSheet.ActiveSheet.Range[i, localDebitAmountColumnIndex].NumberFormat = "0.00";
                        this.bankOrCashSpreadSheet.ActiveSheet.Range[i, foreignCreditAmountColumnIndex].NumberFormat = "0.00";
                        this.bankOrCashSpreadSheet.ActiveSheet.Range[i, foreignDebitAmountColumnIndex].NumberFormat = "0.00";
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
        /// Applies the date rules, then the amount rules, when the grid has any rows. The date
        /// method's header scan sets dateColumnIndex and instrumentDateColumnIndex.
        /// </summary>
        private void SetDataTypeOnSheet()
        {
            try
            {
                if (this.bankOrCashSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    SetDateAndInstrumentDateColumnDataType();
                    SetPaymentReceiptColumnDataType();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting data type on sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Restricts the four amount columns to decimals from row 3 to the grid's last row. The
        /// lower bound decimal.MinValue lets any decimal through, so the rule rejects only
        /// non-numbers, and the Stop style refuses such an entry.
        /// </summary>
        private void SetPaymentReceiptColumnDataType()
        {
            try
            {
                if (this.bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int lastRow = this.bankOrCashSpreadSheet.ActiveGrid.RowCount;
                // The header scan is as wide as used row index 1.
                int totalColumns = this.bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int counter = 0; counter < totalColumns; counter++)
                {
                    if ("Payment/Withdrawal_Local Currency".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Rows[0].Columns[counter].DisplayText))
                    {
                        localCreditAmountColumnIndex = counter + 1;
                    }
                    if ("Receipt/Deposit_Local Currency".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Rows[0].Columns[counter].DisplayText))
                    {
                        localDebitAmountColumnIndex = counter + 1;
                    }
                    if ("Payment/Withdrawal_Foreign Currency".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Rows[0].Columns[counter].DisplayText))
                    {
                        foreignCreditAmountColumnIndex = counter + 1;
                    }
                    if ("Receipt/Deposit_Foreign Currency".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Rows[0].Columns[counter].DisplayText))
                    {
                        foreignDebitAmountColumnIndex = counter + 1;
                    }
                }
                // A missing column is shown by name and ends the method; the columns are checked
                // in this order.
                if (localCreditAmountColumnIndex == -1)
                {
                    ShowErrorMessage("Payment/Withdrawal_Local Currency column does not exists.", true);
                    return;
                }
                if (localDebitAmountColumnIndex == -1)
                {
                    ShowErrorMessage("Receipt/Deposit_Local Currency column does not exists.", true);
                    return;
                }
                if (foreignCreditAmountColumnIndex == -1)
                {
                    ShowErrorMessage("Payment/Withdrawal_Foreign Currency column does not exists.", true);
                    return;
                }
                if (foreignDebitAmountColumnIndex == -1)
                {
                    ShowErrorMessage("Receipt/Deposit_Foreign Currency column does not exists.", true);
                    return;
                }
                // Skipped when row 3 already carries the error title, which means the rules were
                // applied on an earlier load.
                if (!string.IsNullOrWhiteSpace(this.bankOrCashSpreadSheet.ActiveSheet.Range[3, localCreditAmountColumnIndex].DataValidation.ErrorBoxTitle))
                {
                    return;
                }

                // With a 1001-row grid, rows 3 to 1001 get the rule.
                for (int rowIndex = 3; rowIndex < lastRow + 1; rowIndex++)
                {
                    IDataValidation localCreditAmountDataValidation = this.bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localCreditAmountColumnIndex].DataValidation;
                    localCreditAmountDataValidation.AllowType = ExcelDataType.Decimal;
                    localCreditAmountDataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                    localCreditAmountDataValidation.ErrorBoxTitle = "Error";
                    localCreditAmountDataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                    localCreditAmountDataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    // decimal.MinValue as text is the smallest decimal, about −7.9 × 10^28, so no
                    // number fails the GreaterOrEqual test.
                    localCreditAmountDataValidation.FirstFormula = decimal.MinValue.ToString();
                    localCreditAmountDataValidation.ShowPromptBox = true;

                    IDataValidation localDebitAmountDataValidation = this.bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localDebitAmountColumnIndex].DataValidation;
                    localDebitAmountDataValidation.AllowType = ExcelDataType.Decimal;
                    localDebitAmountDataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                    localDebitAmountDataValidation.ErrorBoxTitle = "Error";
                    localDebitAmountDataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                    localDebitAmountDataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    localDebitAmountDataValidation.FirstFormula = decimal.MinValue.ToString();
                    localDebitAmountDataValidation.ShowPromptBox = true;

                    IDataValidation foreignCreditAmountValidation = this.bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, foreignCreditAmountColumnIndex].DataValidation;
                    foreignCreditAmountValidation.AllowType = ExcelDataType.Decimal;
                    foreignCreditAmountValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                    foreignCreditAmountValidation.ErrorBoxTitle = "Error";
                    foreignCreditAmountValidation.ErrorStyle = ExcelErrorStyle.Stop;
                    foreignCreditAmountValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    foreignCreditAmountValidation.FirstFormula = decimal.MinValue.ToString();
                    foreignCreditAmountValidation.ShowPromptBox = true;

                    IDataValidation foreignDebitAmountDataValidation = this.bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, foreignDebitAmountColumnIndex].DataValidation;
                    foreignDebitAmountDataValidation.AllowType = ExcelDataType.Decimal;
                    foreignDebitAmountDataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                    foreignDebitAmountDataValidation.ErrorBoxTitle = "Error";
                    foreignDebitAmountDataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                    foreignDebitAmountDataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    foreignDebitAmountDataValidation.FirstFormula = decimal.MinValue.ToString();
                    foreignDebitAmountDataValidation.ShowPromptBox = true;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting invoice date column data type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Restricts Date and Instrument_Date to dates from row 3 to the grid's last row. The
        /// DateTime.MinValue lower bound admits any date, and the Stop style refuses anything else.
        /// </summary>
        private void SetDateAndInstrumentDateColumnDataType()
        {
            try
            {
                if (this.bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int lastRow = this.bankOrCashSpreadSheet.ActiveGrid.RowCount;
                int totalColumns = this.bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int counter = 0; counter < totalColumns; counter++)
                {
                    if ("Date".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Columns[counter].DisplayText))
                    {
                        dateColumnIndex = counter + 1;
                    }
                    if ("Instrument_Date".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Columns[counter].DisplayText))
                    {
                        instrumentDateColumnIndex = counter + 1;
                    }
                }
                if (dateColumnIndex == -1)
                {
                    ShowErrorMessage("Date column does not exists.", true);
                    return;
                }
                if (instrumentDateColumnIndex == -1)
                {
                    ShowErrorMessage("Instrument_Date column does not exists.", true);
                    return;
                }

                // Unlike the amount rules, these rules are written again on every call.
                for (int rowIndex = 3; rowIndex < lastRow + 1; rowIndex++)
                {
                    IDataValidation invoiceDateDataValidation = this.bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, dateColumnIndex].DataValidation;
                    invoiceDateDataValidation.AllowType = ExcelDataType.Date;
                    invoiceDateDataValidation.ErrorBoxText = "Only Date values are allowed.";
                    invoiceDateDataValidation.ErrorBoxTitle = "Error";
                    invoiceDateDataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                    invoiceDateDataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    // The lower bound is the serial value 1, compared with GreaterOrEqual.
                    invoiceDateDataValidation.FirstFormula = "1";
                    invoiceDateDataValidation.ShowPromptBox = true;

                    IDataValidation instrumentDateDataValidation = this.bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, instrumentDateColumnIndex].DataValidation;
                    instrumentDateDataValidation.AllowType = ExcelDataType.Date;
                    instrumentDateDataValidation.ErrorBoxText = "Only Date values are allowed.";
                    instrumentDateDataValidation.ErrorBoxTitle = "Error";
                    instrumentDateDataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                    instrumentDateDataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    instrumentDateDataValidation.FirstFormula = "1";
                    instrumentDateDataValidation.ShowPromptBox = true;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting invoice date column data type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Saves and re-reads the grid, clears all comments, then marks blank ledger cells and
        /// names absent from the ALL list. invalidInputLedgers gets one entry per offending row, so
        /// a name can appear more than once; callers apply Distinct. ledgersMap["ALL"] must already
        /// be loaded.
        /// </summary>
        private bool PopulateInvalidLedgers(out string errorMessage)
        {
            try
            {
                invalidInputLedgers.Clear();
                string inputFolderPath = Path.Combine(AppDataFolder, @"Input");
                string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                inputFolderPath = Path.Combine(inputFolderPath, fileName);
                SaveInputFile(inputFolderPath);
                this.EntityMetadata.FilePath = inputFolderPath;
                SetPreProcessors();
                this.ResultDataTable = PreProcessorLoader.CreateTableSchema();
                if (!PreProcessorLoader.ValidateInput(this.ResultDataTable, out errorMessage))
                {
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }
                PreProcessorLoader.ReadData(this.ResultDataTable, inputFolderPath);
                PopulateSummary();
                bankOrCashSpreadSheet.ActiveSheet.Comments.Clear();
                bankOrCashSpreadSheet.ActiveGrid.Invalidate();
                bool result = true;
                ledgerNameColumnIndex = -1;
                // At least two used rows are needed, the two header rows.
                if(bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count() < 2)
                {
                    errorMessage = "Purchase With Inventory sheet is invalid and has does not have column values.";
                    return false;
                }
                // The header scan is as wide as used row index 1; the first matching column wins.
                int totalColumns = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int j = 0; j < totalColumns; j++)
                {
                    if ("Ledger_Name".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        ledgerNameColumnIndex = j + 1;
                        break;
                    }
                }
                if (ledgerNameColumnIndex == -1)
                {
                    errorMessage = "Ledger_Name column does not exists.";
                    return false;
                }

                int totalRows = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                // Stops at the first completely blank row, like the row validator.
                for (int rowIndex = 3; rowIndex < totalRows + 1; rowIndex++)
                {
                    if (bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, totalColumns].IsBlank)
                    {
                        break;
                    }
                    if (string.IsNullOrWhiteSpace(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, ledgerNameColumnIndex].DisplayText))
                    {
                        bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, ledgerNameColumnIndex].AddComment().Text = "Kindly select valid ledger name.";
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, ledgerNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        result = false;
                    }
                }

                // The loader returns groups of names; SelectMany flattens them into one
                // upper-cased list.
                List<string> inputLedgerNames = this.PreProcessorLoader.GetInputLedgers().SelectMany(d => d.Value).Select(l => l.ToUpper()).ToList();
                List<string> allLedgers = ledgersMap["ALL"].Select(l => l.Name.ToUpper()).ToList();
                // Names are compared upper-cased, so a difference only in case does not count as
                // missing. Except also drops duplicate names.
                List<string> ledgersNotInTally = inputLedgerNames.Except(allLedgers).ToList();
                for (int rowIndex = 3; rowIndex <= totalRows; rowIndex++)
                {
                    if (bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, totalColumns].IsBlank)
                    {
                        break;
                    }
                    string ledgerName = bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, ledgerNameColumnIndex].DisplayText;
                    // The upper-cased cell text is looked up, so a blank cell is flagged only when
                    // an empty name is in the not-found list.
                    if (ledgersNotInTally.Contains(ledgerName.ToUpper()))
                    {
                        // Blank names still get a comment but are never offered for creation.
                        if (!string.IsNullOrWhiteSpace(ledgerName))
                        {
                            invalidInputLedgers.Add(ledgerName);
                        }
                        bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, ledgerNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, ledgerNameColumnIndex);
                        result = false;
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating invalid ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Runs the ledger check and offers to create the missing ledgers, like the end of
        /// PopulateResultDataTableAndValidateData, but also reports when nothing is missing. It
        /// returns false when the user agrees to create ledgers, and otherwise returns the check's
        /// own result.
        /// </summary>
        private bool ValidateAndCreateLedgers(out string errorMessage)
        {
            try
            {
                bool result = PopulateInvalidLedgers(out errorMessage);
                if (invalidInputLedgers != null && invalidInputLedgers.Count() > 0)
                {
                    invalidInputLedgers = invalidInputLedgers.Distinct().ToList();
                    if (MessageBox.Show($"{invalidInputLedgers.Count()} ledgers are not available in Tally. Do you want to create it?", "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        List<LedgerCreation> ledgerCreations = invalidInputLedgers.Select(l => new LedgerCreation { Name = l, Parent = "Sundry Debtors" }).ToList();
                        CreateNewLedgerForm createNewLedgerForm = new CreateNewLedgerForm(uiHelper, EntityMetadata, ledgerCreations);
                        createNewLedgerForm.NewLedgerCreated += CreatePurchasePartyNameLedgersForm_NewLedgerCreated;
                        createNewLedgerForm.Show();
                        return false;
                    }
                }
                else
                {
                    ShowSuccessMessage("There are no missing supplier name ledgers.");
                }
                return result;
            }
            catch (DuplicateColumnException dcEx)
            {
                string errorMessageTemp = "Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(dcEx);
                _logger.Error(errorMessageTemp);
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validation supplier name ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// After ledgers are created, the ALL list is fetched again, the dropdown file is rewritten
        /// and the grid is re-marked.
        /// </summary>
        private void CreatePurchasePartyNameLedgersForm_NewLedgerCreated(object sender, EventArgs e)
        {
            try
            {
                // The ALL list is refetched only if it was loaded. If it was not, the dropdown
                // writer below leaves the file unchanged.
                if (this.ledgersMap.ContainsKey("ALL"))
                {
                    BusinessLayer.ILedgerBL ledgerBL = new BusinessLayer.LedgerBL();
                    this.ledgersMap["ALL"] = ledgerBL.GetAllLedgers();
                }
                SetCustomerNameDropdownValues();
                // The whole-sheet pass also removes comments from names that now exist.
                this.HighlightMissingLedgerNames();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while reloading purchase party name ledgers after creating new ledgers successfully. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Changing the bank changes both the opening balance and the narration map, so the sheet
        /// is re-read and both are refreshed. Nothing happens while the sheet has no columns.
        /// </summary>
        private void multiColumnBankNameComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Follows the same save, rebuild and read steps as the validation path, without
                // marking any cells.
                if (this.bankOrCashSpreadSheet.ActiveSheet.UsedRange.Columns.Count() > 0)
                {
                    if (multiColumnBankNameComboBox.SelectedValue == null || string.IsNullOrWhiteSpace(multiColumnBankNameComboBox.SelectedValue.ToString()))
                    {
                        ShowErrorMessage("Please select the bank name.", true);
                        return;
                    }

                    LedgerViewModel selectedBankLedgerName = multiColumnBankNameComboBox.SelectedItem as LedgerViewModel;
                    if (selectedBankLedgerName == null)
                    {
                        ShowErrorMessage("Please select the bank name.", true);
                        return;
                    }
                    this.EntityMetadata.BankName = selectedBankLedgerName.Name.ToString();
                    string inputFolderPath = Path.Combine(AppDataFolder, "Input");
                    string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                    inputFolderPath = Path.Combine(inputFolderPath, fileName);
                    SaveInputFile(inputFolderPath);
                    this.EntityMetadata.FilePath = inputFolderPath;
                    SetPreProcessors();
                    this.ResultDataTable = PreProcessorLoader.CreateTableSchema();
                    string errorMessage;
                    if (!PreProcessorLoader.ValidateInput(this.ResultDataTable, out errorMessage))
                    {
                        ShowErrorMessage(errorMessage, true);
                        return;
                    }
                    PreProcessorLoader.ReadData(this.ResultDataTable, inputFolderPath);
                    PopulateSummary();
                    // Reloaded last, for the newly selected bank's id.
                    PopulateNarrationLedgerMap();
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling multi column bank name combo box selected index changed. Exception : " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// If the user declines to save, the form closes without saving. If the save does not
        /// succeed, closing is cancelled so the data stays on screen.
        /// </summary>
        private void BankOrCashForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                JaldeTix.Helper.Interface.IUIHelper uiHelper = new JaldeTix.Helper.UIHelper();
                // actualStartDataRow − 3 is 0, so the helper is given 0 and 3.
                if (uiHelper.HasWorkSheetUnSavedData(bankOrCashSpreadSheet, actualStartDataRow - 3, this.actualStartDataRow))
                {
                    if (DialogResult.Yes.Equals(MessageBox.Show("File contains unsaved data. Do you want to save it?", "Save Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Warning)))
                    {
                        if (uiHelper.SaveXlsxFile(this.bankOrCashSpreadSheet))
                        {
                            ShowSuccessMessage("File is saved successfully.");
                        }
                        else
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                    else
                    {
                        // Declining returns without cancelling, so the form closes and unsaved
                        // rows are lost.
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling form closing event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Whole-sheet version of HighlightMissingLedgerName, with the same matching rules. Blank
        /// rows are skipped without ending the scan.
        /// </summary>
        private void HighlightMissingLedgerNames()
        {
            try
            {
                int totalRows = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (totalRows > 0)
                {
                    int totalColumns = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int j = 0; j < totalColumns; j++)
                    {
                        // Reads header labels through Rows[1]. If several columns match, the last
                        // one wins.
                        if ("Ledger_Name".Equals(bankOrCashSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                        {
                            ledgerNameColumnIndex = j + 1;
                        }
                    }
                    if (ledgerNameColumnIndex != -1)
                    {
                        // Rows 3 to totalRows − 1 are checked, and blank rows are skipped.
                        for (int rowIndex = actualStartDataRow; rowIndex < totalRows; rowIndex++)
                        {
                            if (!bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, totalColumns].IsBlank)
                            {
                                string displayText = bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, ledgerNameColumnIndex].Value;
                                if (this.ledgersMap.ContainsKey("ALL"))
                                {
                                    List<Ledger> ledgers = this.ledgersMap["ALL"];
                                    bool found = false;
                                    foreach (Ledger ledger in ledgers)
                                    {
                                        if (string.IsNullOrWhiteSpace(displayText))
                                        {
                                            found = true;
                                            break;
                                        }
                                        if (ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && displayText.ToUpper().Equals(ledger.Name.ToUpper()))
                                        {
                                            found = true;
                                            break;
                                        }
                                    }
                                    if (!found)
                                    {
                                        bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, ledgerNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, ledgerNameColumnIndex);
                                    }
                                    else if (this.bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, ledgerNameColumnIndex].Comment != null)
                                    {
                                        this.bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, ledgerNameColumnIndex].Comment.Remove();
                                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, ledgerNameColumnIndex);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing ledger names. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Only switches the live checks on or off; cells already marked keep their comments.
        /// </summary>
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
        /// Progress text state read by progressBar_ValueChanged.
        /// </summary>
        public string ActionName { get; set; }
        /// <summary>
        /// The row count shown in the progress text. ShowProgressBar sets it, and it also becomes
        /// the bar's Maximum.
        /// </summary>
        public int TotalRecordsCount { get; set; }
        /// <summary>
        /// When true, the progress text is only the action name. ResetProgressBar sets it to true,
        /// and ShowProgressBar sets it to its argument.
        /// </summary>
        public bool IsFullMessage { get; set; }
        /// <summary>
        /// Progress errors are logged and swallowed so they never interrupt the work being tracked.
        /// </summary>
        private void IncrementProgressBarValue(int value)
        {
            try
            {
                this.progressBar.Value += value;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while incrementing the progress bar value. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Zeroes the bar. When a name is given, that name becomes the action text; a blank name
        /// keeps the previous text.
        /// </summary>
        private void ResetProgressBarValue(string actionName)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(actionName))
                {
                    ActionName = actionName;
                }
                // A change of Value raises ValueChanged, whose handler redraws the text from
                // ActionName.
                this.progressBar.Value = 0;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while resetting the progress bar value. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// With IsFullMessage set, only the action name is shown. Otherwise the text shows the
        /// processed count against the total, with a refreshing note once the count reaches the
        /// total.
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
                    // For example, an upload of 40 rows at value 12 shows Upload: 12 out of 40
                    // records are processed.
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
                _logger.Error("Exception while handling progress bar value changed event. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Maximum equals the record count, so each increment of 1 stands for one row.
        /// </summary>
        private void ShowProgressBar(string actionName, int totalRecordsCount, bool isFullMessage = false)
        {
            try
            {
                this.ActionName = actionName;
                this.TotalRecordsCount = totalRecordsCount;
                this.IsFullMessage = isFullMessage;
                // With no rows, Maximum is 0.
                this.progressBar.Maximum = totalRecordsCount;
                this.progressBar.Value = 0;

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Shows "No Action In Progress." and sets the value to 0.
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
        /// Only Ledger_Name is supported; any other name finds no column and nothing changes. Cells
        /// are trimmed from row 3 down to the first fully blank row. Errors are shown here instead
        /// of rethrown, so a failed trim does not stop Verify.
        /// </summary>
        private void TrimColumnValues(string columnName)
        {
            try
            {
                if (bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                if (string.IsNullOrWhiteSpace(columnName))
                {
                    return;
                }

                int totalColumns = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int columnIndex = -1;
                for (int j = 0; j < totalColumns; j++)
                {
                    // Any column name other than Ledger_Name skips every match here, so
                    // columnIndex stays −1.
                    if (columnName.Equals("Ledger_Name"))
                    {
                        if ("Ledger_Name".Equals(bankOrCashSpreadSheet.ActiveSheet.Rows[0].Columns[j].DisplayText))
                        {
                            columnIndex = j + 1;
                            break;
                        }
                    }
                }
                if (columnIndex != -1)
                {
                    // The loop is bounded by the grid's RowCount and ends earlier at the first
                    // blank row.
                    int totalRows = (bankOrCashSpreadSheet.ActiveGrid.RowCount);
                    int actualStartingRowIndex = actualStartDataRow;
                    for (int rowIndex = actualStartingRowIndex; rowIndex < totalRows + 1; rowIndex++)
                    {
                        if (bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, totalColumns].IsBlank)
                        {
                            break;
                        }

                        string textValue = bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                        if (textValue != null)
                        {
                            bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = textValue.Trim();
                            bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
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
        /// Lists narrations on rows that have no ledger name and that no map key matches. This is
        /// the list offered in the narration map form.
        /// </summary>
        private List<string> GetCurrentNarrationsWithMissingLedger()
        {
            try
            {
                List<string> narrations = new List<string>();
                int totalColumns = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                int totalRows = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                // else if means a single header cell can match only one of the two names.
                for (int columnIndex = 0; columnIndex < totalColumns; columnIndex++)
                {
                    if ("Narration".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Columns[columnIndex].DisplayText))
                    {
                        narrationColumnIndex = columnIndex + 1;
                    }
                    else if ("Ledger_Name".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Columns[columnIndex].DisplayText))
                    {
                        ledgerNameColumnIndex = columnIndex + 1;
                    }
                }
                if (narrationColumnIndex != -1 && ledgerNameColumnIndex != -1)
                {
                    _logger.Info("Start reading narrations from the sheet.");
                    // Rows 3 to totalRows − 1 are read, and blank rows do not stop the scan.
                    for (int rowIndex = actualStartDataRow; rowIndex < totalRows; rowIndex++)
                    {
                        string narration = this.bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, narrationColumnIndex].Value;
                        string ledgerName = this.bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, ledgerNameColumnIndex].Value;
                        if (!string.IsNullOrWhiteSpace(narration) && string.IsNullOrWhiteSpace(ledgerName))
                        {
                            if (!this.HasMatchingLedgerNameForNarration(narration))
                            {
                                // A narration repeated on several rows is listed once per row.
                                narrations.Add(narration);
                            }
                        }
                    }
                }
                return narrations;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting current narrations. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Opens the narration map editor as a modeless window, listing the narrations that still
        /// need a ledger. Saving there reloads the map through
        /// LedgerNarrationForm_LedgerNarrationMapSaved.
        /// </summary>
        private void OpenViewLedgerNarrationMapForm()
        {
            try
            {
                List<string> ledgerNarrations = GetCurrentNarrationsWithMissingLedger();
                LedgerNarrationForm ledgerNarrationForm = new LedgerNarrationForm(this.EntityMetadata, this.BankLedgerId, PririRaContext.CashWithForeignCurrencyBook, ledgerNarrations);
                ledgerNarrationForm.LedgerNarrationMapSaved += LedgerNarrationForm_LedgerNarrationMapSaved;
                ledgerNarrationForm.Show();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while opening view ledger narration map form. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// A blank narration counts as matched, so it is never listed. Keys match as substrings,
        /// ignoring case: the key ATM matches the narration "Atm withdrawal".
        /// </summary>
        private bool HasMatchingLedgerNameForNarration(string narration)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(narration))
                {
                    return true;
                }
                foreach (string narrationKey in narrationLedgerMap.Keys)
                {
                    if (!string.IsNullOrWhiteSpace(narrationKey) && narration.ToLower().Contains(narrationKey.ToLower()))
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
        /// Rebuilds the map for the selected bank, so later fills use the saved entries.
        /// </summary>
        private void LedgerNarrationForm_LedgerNarrationMapSaved(object sender, EventArgs e)
        {
            try
            {
                PopulateNarrationLedgerMap();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while handling LedgerNarrationForm_LedgerNarrationMapSaved event. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fills the ledger name of every row whose narration contains a map key, ignoring case. A
        /// match replaces any ledger name the row already has. When several keys match, the first
        /// one enumerated wins, and Dictionary does not promise an enumeration order.
        /// </summary>
        private void PopulateLedgerFromNarration()
        {
            try
            {
                int totalColumns = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                int totalRows = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                for (int columnIndex = 0; columnIndex < totalColumns; columnIndex++)
                {
                    if ("Narration".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Columns[columnIndex].DisplayText))
                    {
                        narrationColumnIndex = columnIndex + 1;
                    }
                    else if ("Ledger_Name".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Columns[columnIndex].DisplayText))
                    {
                        ledgerNameColumnIndex = columnIndex + 1;
                    }
                }
                if (narrationColumnIndex != -1 && ledgerNameColumnIndex != -1)
                {
                    _logger.Info("Start populating ledger name from narration.");
                    // For example, the key fuel mapped to the ledger Fuel Expense fills that
                    // ledger on a row whose narration reads Paid FUEL card.
                    for (int rowIndex = actualStartDataRow; rowIndex < totalRows; rowIndex++)
                    {
                        string narration = this.bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, narrationColumnIndex].Value;
                        if (!string.IsNullOrWhiteSpace(narration))
                        {
                            foreach (string narrationKey in narrationLedgerMap.Keys)
                            {
                                if (!string.IsNullOrWhiteSpace(narrationKey) && narration.ToLower().Contains(narrationKey.ToLower()))
                                {
                                    this.bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, ledgerNameColumnIndex].Value = narrationLedgerMap[narrationKey];
                                    this.bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, ledgerNameColumnIndex);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating ledger from narration. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Actions are chosen by the clicked item's Text, so renaming a menu item in the designer
        /// breaks its case here. The button then shows the chosen action's name.
        /// </summary>
        private void splitRunTimeActionsButton_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string selectedActionName = e.ClickedItem.Text;
                this.splitRunTimeActionsButton.Text = selectedActionName;
                switch (selectedActionName)
                {
                    case "Run Time Actions":
                        // Ledgers are filled from narrations first, then checked against the
                        // ledger list, then totalled. The check's result is not used here; only
                        // its cell comments matter.
                        PopulateLedgerFromNarration();
                        string errorMessage;
                        this.PopulateInvalidLedgers(out errorMessage);
                        this.PopulateSummary();
                        ShowSuccessMessage("Successfully Completed Run Time Actions.");
                        break;
                    case "View Ledger Narration Map":
                        OpenViewLedgerNarrationMapForm();
                        break;
                    case "Set Blank Ledger Value":
                        // The choice happens in a modeless window, and the fill runs later in
                        // LedgerSelectionForm_LedgerSelected.
                        LedgerSelectionForm ledgerSelectionForm = new LedgerSelectionForm(EntityMetadata);
                        ledgerSelectionForm.LedgerSelected += LedgerSelectionForm_LedgerSelected;
                        ledgerSelectionForm.Show();
                        break;
                    case "Load Failed Entries":
                        ReloadFailedEntries();
                        break;
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling drop down item clicked event of the split run time action button. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Sets the chosen ledger only in blank Ledger_Name cells of non-blank rows; existing names
        /// are kept.
        /// </summary>
        private void PopulateLedgersForBlankLedger(string ledgerName)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(ledgerName))
                {
                    _logger.Info(ledgerName + " is null, empty or whitespace.");
                    return;
                }
                int totalColumns = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                int totalRows = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                for (int columnIndex = 0; columnIndex < totalColumns; columnIndex++)
                {
                    if ("Ledger_Name".Equals(this.bankOrCashSpreadSheet.ActiveSheet.Columns[columnIndex].DisplayText))
                    {
                        ledgerNameColumnIndex = columnIndex + 1;
                        break;
                    }
                }
                if (ledgerNameColumnIndex != -1)
                {
                    _logger.Info("Start populating ledger name for blank date.");
                    // Rows 3 to totalRows − 1 are visited, and completely blank rows get no
                    // ledger.
                    for (int rowIndex = actualStartDataRow; rowIndex < totalRows; rowIndex++)
                    {
                        if (!bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, totalColumns].IsBlank)
                        {
                            string value = this.bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, ledgerNameColumnIndex].Value;
                            if (string.IsNullOrWhiteSpace(value))
                            {
                                this.bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, ledgerNameColumnIndex].Value = ledgerName;
                                this.bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, ledgerNameColumnIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating ledger from narration. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void LedgerSelectionForm_LedgerSelected(object sender, EventArgs e)
        {
            try
            {
                // Only LedgerEventArgs carries a name; any other event arguments are ignored.
                LedgerEventArgs ledgerEventArgs = e as LedgerEventArgs;
                if (ledgerEventArgs != null)
                {
                    string selectedLedgerName = ledgerEventArgs.LedgerName;
                    this.PopulateLedgersForBlankLedger(selectedLedgerName);
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while getting ledger from ledger selection form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Refetches every ledger for the later checks; the bank list and the cost centres stay as
        /// loaded.
        /// </summary>
        private void btnRefreshLedgers_Click(object sender, EventArgs e)
        {
            try
            {
                // The cache must be cleared first; otherwise PopulateAllPartyNames keeps the
                // cached list. The dropdown lists in the template file are not rewritten here.
                ClearRequiredLedgers();
                PopulateAllPartyNames();
                ShowSuccessMessage("Ledgers are refreshed successfully.");
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while refreshing ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Scans the rows that correspond to ResultDataTable, from row 3 onward. For example, 25
        /// result rows means rows 3 to 27. It relies on the table and statusColumnIndex from the
        /// last Verify or Upload.
        /// </summary>
        private bool HasAnyFailedRecords()
        {
            try
            {
                bool hasAnyFailedRecords = false;
                for(int rowIndex = this.actualStartDataRow; rowIndex < this.actualStartDataRow + this.ResultDataTable.Rows.Count; rowIndex++)
                {
                    string status = this.bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value;
                    // The scan keeps going after the first Failed row; only whether one exists is
                    // returned.
                    if(!string.IsNullOrWhiteSpace(status) && "Failed".Equals(status))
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
        /// Keeps the rows marked Failed and the rows with no status, and deletes every other row.
        /// The workbook is then saved as a new xlsx and reopened, so the grid is rebuilt from it
        /// and WorkbookLoaded runs its setup again.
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
                // Cleared so that reopening does not import the original statement rows a second
                // time.
                this.BankStatementWithForeignCurrencyEntities.Clear();
                // The bound is fixed from the table's row count before any row is deleted. Rows
                // with a blank status survive because of the IsNullOrWhiteSpace test.
                for (int rowIndex = this.actualStartDataRow; rowIndex < this.actualStartDataRow + this.ResultDataTable.Rows.Count; rowIndex++)
                {
                    string status = this.bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(status) && !"Failed".Equals(status))
                    {
                        this.bankOrCashSpreadSheet.ActiveSheet.DeleteRow(rowIndex);
                        // After a delete, the next row moves up into this index, so the index is
                        // stepped back to examine it.
                        rowIndex = rowIndex - 1;
                    }
                }
                string inputFolderPath = Path.Combine(AppDataFolder, "Input");
                string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
                inputFolderPath = Path.Combine(inputFolderPath, fileName);
                // Saved as a new xlsx under the Input folder; the company template file is not
                // touched.
                this.bankOrCashSpreadSheet.Workbook.SaveAs(inputFolderPath);
                // Opening raises WorkbookLoaded, which sizes the grid, applies the rules and
                // recomputes the summary for the kept rows.
                this.bankOrCashSpreadSheet.Open(inputFolderPath);
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while reloading failed entries. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                throw;
            }
        }

        /// <summary>
        /// Writes the imported statements into the grid from row 3. All fourteen headers listed
        /// below must be found; otherwise nothing is written and no message is shown. Deposits go
        /// to the Receipt/Deposit columns and withdrawals to the Payment/Withdrawal columns. Dates
        /// are written as text in the dd-MMM-yy pattern, and missing optional values as empty text.
        /// </summary>
        private void PopulateBankStatementsFromImportedData()
        {
            try
            {
                if (bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                dateColumnIndex = -1;
                ledgerNameColumnIndex = -1;
                localCreditAmountColumnIndex = -1;
                localDebitAmountColumnIndex = -1;
                foreignCreditAmountColumnIndex = -1;
                foreignDebitAmountColumnIndex = -1;
                foreignCurrencySymbolIndex = -1;
                narrationColumnIndex = -1;
                instrumentNumberColumnIndex = -1;
                instrumentDateColumnIndex = -1;
                instrumentBankNameColumnIndex = -1;
                referenceNumberColumnIndex = -1;
                voucherNumberColumnIndex = -1;
                costCentreColumnIndex = -1;
                // The header scan is as wide as the used range. Status and StatusComments are also
                // found here but are not required below.
                int totalColumns = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int j = 0; j < totalColumns; j++)
                {
                    if ("Date".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        dateColumnIndex = j + 1;
                    }
                    else if ("Ledger_Name".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        ledgerNameColumnIndex = j + 1;
                    }
                    else if ("Payment/Withdrawal_Local Currency".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        localCreditAmountColumnIndex = j + 1;
                    }
                    else if ("Receipt/Deposit_Local Currency".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        localDebitAmountColumnIndex = j + 1;
                    }
                    else if ("Payment/Withdrawal_Foreign Currency".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        foreignCreditAmountColumnIndex = j + 1;
                    }
                    else if ("Receipt/Deposit_Foreign Currency".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        foreignDebitAmountColumnIndex = j + 1;
                    }
                    else if ("Foreign Currency Symbol".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        foreignCurrencySymbolIndex = j + 1;
                    }
                    else if ("Narration".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        narrationColumnIndex = j + 1;
                    }
                    else if ("Instrument_Number".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        instrumentNumberColumnIndex = j + 1;
                    }
                    else if ("Instrument_Date".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        instrumentDateColumnIndex = j + 1;
                    }
                    else if ("Instrument_Bank_Name".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        instrumentBankNameColumnIndex = j + 1;
                    }
                    else if ("Reference_Number".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        referenceNumberColumnIndex = j + 1;
                    }
                    else if ("Voucher_Number".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        voucherNumberColumnIndex = j + 1;
                    }
                    else if ("Cost_Centre".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        costCentreColumnIndex = j + 1;
                    }
                    else if ("Status".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        statusColumnIndex = j + 1;
                    }
                    else if ("StatusComments".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        statusCommentsColumnIndex = j + 1;
                    }
                }
                if (dateColumnIndex != -1 && ledgerNameColumnIndex != -1 && localCreditAmountColumnIndex != -1 && localDebitAmountColumnIndex != -1 && foreignCreditAmountColumnIndex != -1 && foreignDebitAmountColumnIndex != -1 && foreignCurrencySymbolIndex != -1 && narrationColumnIndex != -1 && instrumentNumberColumnIndex != -1 && instrumentDateColumnIndex != -1 && instrumentBankNameColumnIndex != -1 && referenceNumberColumnIndex != -1 && voucherNumberColumnIndex != -1 && costCentreColumnIndex != -1)
                {
                    int rowIndex = this.actualStartDataRow;
                    foreach (BankStatementWithForeignCurrencyEntity bankStatementEntity in BankStatementWithForeignCurrencyEntities)
                    {
                        bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, dateColumnIndex].Value = bankStatementEntity.TransactionDate.ToString("dd-MMM-yy") ?? string.Empty;
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, dateColumnIndex);

                        bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, ledgerNameColumnIndex].Value = bankStatementEntity.LedgerName ?? string.Empty;
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, ledgerNameColumnIndex);

                        // For example, a LocalDeposit of 1500 goes to Receipt/Deposit_Local
                        // Currency as 1500, while a null withdrawal leaves its payment cell as
                        // empty text.
                        bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localDebitAmountColumnIndex].Value = bankStatementEntity.LocalDeposit?.ToString() ?? string.Empty;
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, localDebitAmountColumnIndex);

                        bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, localCreditAmountColumnIndex].Value = bankStatementEntity.LocalWithdrawal?.ToString() ?? string.Empty;
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, localCreditAmountColumnIndex);

                        bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, foreignDebitAmountColumnIndex].Value = bankStatementEntity.ForeignDeposit?.ToString() ?? string.Empty;
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, foreignDebitAmountColumnIndex);

                        bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, foreignCreditAmountColumnIndex].Value = bankStatementEntity.ForeignWithdrawal?.ToString() ?? string.Empty;
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, foreignCreditAmountColumnIndex);

                        bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, foreignCurrencySymbolIndex].Value = bankStatementEntity.ForeignCurrencySymbol ?? string.Empty;
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, foreignCurrencySymbolIndex);

                        bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, narrationColumnIndex].Value = bankStatementEntity.Narration ?? string.Empty;
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, narrationColumnIndex);

                        bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, costCentreColumnIndex].Value = bankStatementEntity.CostCentre ?? string.Empty;
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, costCentreColumnIndex);

                        bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, referenceNumberColumnIndex].Value = bankStatementEntity.ReferenceNumber ?? string.Empty;
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, referenceNumberColumnIndex);

                        bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, voucherNumberColumnIndex].Value = bankStatementEntity.VoucherNumber ?? string.Empty;
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, voucherNumberColumnIndex);

                        bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, instrumentNumberColumnIndex].Value = bankStatementEntity.InstrumentNumber ?? string.Empty;
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, instrumentNumberColumnIndex);

                        bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, instrumentDateColumnIndex].Value = bankStatementEntity.InstrumentDate?.ToString("dd-MMM-yy") ?? string.Empty;
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, instrumentDateColumnIndex);

                        bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, instrumentBankNameColumnIndex].Value = bankStatementEntity.InstrumentBankName ?? string.Empty;
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, instrumentBankNameColumnIndex);

                        rowIndex++;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating bank statements from imported data. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Each click moves to the next cell that has a comment, searching row by row from the
        /// stored cursor.
        /// </summary>
        private void btnShowValidationErrors_Click(object sender, EventArgs e)
        {
            try
            {
                int totalRows = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int totalColumns = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                bool found = false;
                // For example, with comments at (3,2) and (5,4), the first click goes to (3,2) and
                // leaves the cursor at (3,3). The next click finds nothing more in row 3, resets
                // the column to 1, and finds (5,4).
                for (int rowIndex = currentRowValidationIndex; rowIndex <= totalRows; rowIndex++)
                {
                    for (int columnIndex = currentColumnValidationIndex; columnIndex <= totalColumns; columnIndex++)
                    {
                        if (bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Comment != null)
                        {
                            found = true;
                            currentRowValidationIndex = rowIndex;
                            currentColumnValidationIndex = columnIndex;
                            break;
                        }
                    }
                    if (found)
                    {
                        break;
                    }
                    // Reaching the end of a row without a comment sends the column back to 1 for
                    // the next row. If nothing is found at all, both indices end at 1, so the next
                    // click searches from the top again.
                    currentRowValidationIndex = 1;
                    currentColumnValidationIndex = 1;
                }

                if (found)
                {
                    bankOrCashSpreadSheet.ActiveGrid.CurrentCell.MoveCurrentCell(currentRowValidationIndex, currentColumnValidationIndex);
                    // Moving one column past the found cell lets the next click continue after it.
                    currentColumnValidationIndex = currentColumnValidationIndex + 1;
                }
                else
                {
                    ShowSuccessMessage("There are no more validation errors.");
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while showing errors. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Designer-created container and controls; they exist only after InitializeComponent has
        /// run.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblBankName;
        /// <summary>
        /// Bank list. Its SelectedItem gives the ledger id and name, and its SelectedValue gives
        /// the closing balance.
        /// </summary>
        private Syncfusion.Windows.Forms.Tools.MultiColumnComboBox multiColumnBankNameComboBox;
        private Syncfusion.WinForms.Controls.SfButton btnUpload;
        private Syncfusion.WinForms.Controls.SfButton btnVerify;
        /// <summary>
        /// The grid the user edits. Verify, Upload and the other checks save it to a file and read
        /// it back.
        /// </summary>
        private Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet bankOrCashSpreadSheet;
        private System.Windows.Forms.Label lblOpeningBalance;
        private System.Windows.Forms.Label lblTotalRecord;
        private System.Windows.Forms.Label lblTotalDebit;
        private System.Windows.Forms.Label lblTotalCredit;
        private System.Windows.Forms.Label lblClosingBalance;
        private Syncfusion.WinForms.Controls.SfButton btnReset;
        private Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetRibbon bankOrCashSpreadsheetRibbon;
        private Syncfusion.Windows.Forms.Tools.CheckBoxAdv cbRunTimeChecks;
        /// <summary>
        /// Shows upload progress. Its text is drawn by progressBar_ValueChanged.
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
        /// Disposes the designer's component container when disposing, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls and wires every event handler the form uses, including
        /// Load, FormClosing, WorkbookLoaded, the buttons and the split button. The drop-down item
        /// texts set here are the strings the split button handler switches on, and DefaultRowCount
        /// 1001 is the base grid size that GetMaxRowCount uses.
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
            this.splitRunTimeActionsButton.DropDownPosition = Syncfusion.Windows.Forms.Tools.Position.Bottom;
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
            this.progressBar.BackgroundFallbackStyle = Syncfusion.Windows.Forms.Tools.ProgressBarBackgroundStyles.VerticalGradient;
            this.progressBar.BackgroundStyle = Syncfusion.Windows.Forms.Tools.ProgressBarBackgroundStyles.Office2016Background;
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
            this.progressBar.ProgressStyle = Syncfusion.Windows.Forms.Tools.ProgressBarStyles.Office2016Foreground;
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
            // BankOrCashWithForeignCurrencyForm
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
    }
}
