/*
 * Runs a bank/cash entry sheet: a Syncfusion spreadsheet is loaded from a per-company copy of an
 * xlsx template, users type or import statement rows, and Verify or Upload turns those rows into
 * vouchers. Both buttons call PopulateResultDataTableAndValidateData. It saves the grid to a
 * timestamped file, has the Cash pre-processor loader read that file back into ResultDataTable,
 * checks columns and cell values, and marks problems as cell comments. Upload then validates,
 * pre-processes and converts each row into an XML request sent through IUIHelper.SendRequest, and
 * writes each row's status back to the sheet. Ledger and cost centre lists are cached in
 * ledgersMap and CostCentres and written as hidden dropdown sheets into the template file before
 * it is opened, so they must be loaded first. Column positions are found by header text in row 1
 * and kept in shared index fields that many methods overwrite; most private helpers log and
 * rethrow, while event handlers log and show a message box.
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
using PreProcessorUploader.Validator;
using PreProcessorUploader.Validator.Interface;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.WinForms.Core.Utils;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Utility;
using Utility.ExceptionHelper;
using Utility.Interface;

namespace JaldeTix
{
    public partial class BankOrCashForm : Form
    {
        #region Constructor
        /// <summary>
        /// Stores the injected services and stamps the shared metadata with the BANK/CASH
        /// transaction type. It then takes ledgersMap, CompanyMaster and CompanyId from the
        /// metadata before InitializeComponent builds the controls. Because ledgersMap comes from
        /// EntityMetadata.Ledgers, the later loaders reuse any "ALL" or "BANK/CASH" entry already
        /// held there instead of fetching it again.
        /// </summary>
        public BankOrCashForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            this.fileUtility = fileUtility;
            this.stringUtility = new StringUtility();
            this.uiHelper = uiHelper;
            EntityMetadata = entityMetadata;
            // EntityMetadata is one shared object, and SetPreProcessors and the child forms
            // receive it, so they all see this transaction type.
            EntityMetadata.TransactionType = "BANK/CASH";

            // Populate Ledgers Map
            this.ledgersMap = EntityMetadata.Ledgers;

            CompanyMaster = EntityMetadata.Company;

            CompanyId = EntityMetadata.Company.Guid;

            // Controls and their event wiring come from the designer part; the fields those
            // handlers read are already set at this point.
            InitializeComponent();
        }

        /// <summary>
        /// Adds statement rows to import. Once the workbook loads, LoadBankEntities either writes
        /// them into the grid or exports them to a CSV.
        /// </summary>
        public BankOrCashForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, List<BankStatementEntity> bankStatementEntities)
            : this(fileUtility, uiHelper, entityMetadata)
        {
            this.BankStatementEntities = bankStatementEntities;
        }

        /// <summary>
        /// Also carries a bank name, which PopulateBankLedgerNameComboBox puts into the combo box
        /// text during Load.
        /// </summary>
        public BankOrCashForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, List<BankStatementEntity> bankStatementEntities, string bankName)
            : this(fileUtility, uiHelper, entityMetadata, bankStatementEntities)
        {
            this.BankName = bankName;
        }
        #endregion Constructor

        #region Properties
        public CompanyMaster CompanyMaster { get; set; }

        public Guid CompanyId { get; }

        /// <summary>
        /// Ledger id of the bank chosen in the combo box, read fresh on every access. It keys the
        /// narration-to-ledger map loaded by PopulateNarrationLedgerMap and is passed to
        /// LedgerNarrationForm.
        /// </summary>
        public string BankLedgerId
        {
            get
            {
                LedgerViewModel selectedBankLedgerName = multiColumnBankNameComboBox.SelectedItem as LedgerViewModel;
                if (selectedBankLedgerName == null)
                {
                    _logger.Info("Not able to get selectedBankLedgerName and it is null while fetching bank ledger id. Returning BankLedgerId as value.");
                    // With nothing selected, the literal text "BankLedgerId" is returned instead
                    // of null, so callers get a string either way.
                    return "BankLedgerId";
                }
                return selectedBankLedgerName.LedgerId;
            }
        }

        /// <summary>
        /// Fixed to PririRaContext.Tally. It is passed with the company id and bank ledger id when
        /// narration mappings are fetched.
        /// </summary>
        public PririRaContext PririRaContext
        {
            get
            {
                return PririRaContext.Tally;
            }
        }

        /// <summary>
        /// When not blank, this text is preselected in the bank combo box during Load.
        /// </summary>
        public string BankName { get; set; }

        #endregion Properties

        #region Private Fields

        /// <summary>
        /// SetPreProcessors recreates this on each verify, upload, bank change or missing-ledger
        /// check, so each pass reads the file named in EntityMetadata.FilePath at that moment.
        /// </summary>
        private IPreProcessorLoader PreProcessorLoader;
        private IPreProcessorUploader PreProcessorUploader;
        /// <summary>
        /// Upload calls Validate on every row before it looks at the row's Status.
        /// </summary>
        private IValidator Validator;
        private IEntityMetadata EntityMetadata;
        private IFileUtility fileUtility;
        private IStringUtility stringUtility;
        private IUIHelper uiHelper;
        /// <summary>
        /// Running figures shared by PopulateSummary and PopulateRunningSummary; closingBalance is
        /// openingBalance minus totalDebit plus totalCredit.
        /// </summary>
        private decimal openingBalance = 0;
        private decimal totalDebit = 0;
        private decimal totalCredit = 0;
        private decimal closingBalance = 0;
        /// <summary>
        /// Backing fields for the lazily built AppDataFolder and CsvTemplateFilePath paths.
        /// </summary>
        private string _appDataFolder;
        private string _csvTemplatePath;
        /// <summary>
        /// One-based sheet column numbers found by matching header text, or -1 when not found.
        /// Several methods rescan the headers and overwrite these fields. Some read values left by
        /// an earlier scan; for example, PopulateUploadStatusDetails uses the status columns found
        /// by ValidateInputDataAndSetError.
        /// </summary>
        private int dateColumnIndex = -1;
        private int instrumentDateColumnIndex = -1;
        private int instrumentNumberColumnIndex = -1;
        private int instrumentBankNameColumnIndex = -1;
        private int ledgerNameColumnIndex = -1;
        private int creditAmountColumnIndex = -1;
        private int debitAmountColumnIndex = -1;
        private int statusColumnIndex = -1;
        private int statusCommentsColumnIndex = -1;
        private int narrationColumnIndex = -1;
        private int referenceNumberColumnIndex = -1;
        private int voucherNumberColumnIndex = -1;
        private int costCentreColumnIndex = -1;
        /// <summary>
        /// First data row. Row 1 holds the header names that column lookups match, and loops over
        /// data start here.
        /// </summary>
        private int actualStartDataRow = 3;
        /// <summary>
        /// Names from the Ledger_Name column that are not in the ALL ledger list.
        /// PopulateInvalidLedgers fills it, and it drives the offer to create those ledgers.
        /// </summary>
        private List<string> invalidInputLedgers = new List<string>();
        private BusyIndicator busyIndicator = new BusyIndicator();
        /// <summary>
        /// Mirrors the Runtime Checks checkbox. When false, the cell change, paste and end-edit
        /// handlers return before checking ledgers or updating totals.
        /// </summary>
        private bool doRunTimeChecks;
        /// <summary>
        /// Re-entry guard for ActiveSheet_CellValueChanged.
        /// </summary>
        private bool cellValueChangedEventTriggered = false;
        /// <summary>
        /// Ledger cache keyed by "ALL" (every ledger, used for checks and dropdowns) and
        /// "BANK/CASH" (bank ledgers, used for the combo box and contra detection). The constructor
        /// replaces this initial instance with EntityMetadata.Ledgers.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// Rows read from the saved sheet by the pre-processor loader, replaced on each read; after
        /// upload it also holds each row's Status and StatusComments. PopulateUploadStatusDetails,
        /// HasAnyFailedRecords and ReloadFailedEntries treat table row k as sheet row 3 + k.
        /// </summary>
        private DataTable ResultDataTable = new DataTable();
        /// <summary>
        /// Maps a narration fragment to a ledger name for the selected bank.
        /// PopulateLedgerFromNarration gives a row that ledger when the row's narration contains
        /// the key, ignoring case.
        /// </summary>
        private Dictionary<string, string> narrationLedgerMap = new Dictionary<string, string>();
        /// <summary>
        /// Imported statement rows. ReloadFailedEntries clears them so reopening the sheet does not
        /// import them again.
        /// </summary>
        private List<BankStatementEntity> BankStatementEntities = new List<BankStatementEntity>();
        /// <summary>
        /// Loaded by PopulateAllPartyNames when empty. Feeds the cost centre dropdown sheet, the
        /// cost centre check in verification, and category lookup for requests.
        /// </summary>
        private List<CostCentre> CostCentres = new List<CostCentre>();
        private List<string> invalidCostCentres = new List<string>();
        /// <summary>
        /// Position where the next Show Validation Errors search begins. It moves past each comment
        /// found and resets to 1 when a row yields nothing.
        /// </summary>
        private int currentRowValidationIndex = 1;
        private int currentColumnValidationIndex = 1;
        private Keys prevKey;
        private Keys currentKey;
        #endregion Private Fields

        #region Private Properties

        /// <summary>
        /// Resolves to PririRaApp under the roaming application data folder, and caches the
        /// result after the first call.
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
        /// Master template under AppDataFolder. Load copies it over the company's template file.
        /// </summary>
        private string CsvTemplateFilePath
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_csvTemplatePath))
                {
                    _csvTemplatePath = Path.Combine(AppDataFolder, "Data\\Spreadsheet\\BankOrCashSheet.xlsx");
                }
                return _csvTemplatePath;
            }
        }

        #endregion Private Properties

        #region Private Methods

        /// <summary>
        /// Finds the Status and StatusComments columns in the first used row. For rows from 3 to
        /// two below the grid row count, it gives each Status cell that does not read "Failed" the
        /// same fill as its StatusComments neighbour.
        /// </summary>
        private void ResetStatusColumnBackColor()
        {
            try
            {
                // A sheet with no used rows has no headers to scan.
                if (bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int numberOfColumns = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows[0].Columns.Count();
                int totalNumberOfRows = bankOrCashSpreadSheet.ActiveGrid.RowCount;

                for (int j = 0; j < numberOfColumns; j++)
                {
                    if ("Status".Equals(bankOrCashSpreadSheet.ActiveSheet.Rows[0].Columns[j].DisplayText))
                    {
                        statusColumnIndex = j + 1;
                    }
                    if ("StatusComments".Equals(bankOrCashSpreadSheet.ActiveSheet.Rows[0].Columns[j].DisplayText))
                    {
                        statusCommentsColumnIndex = j + 1;
                    }
                }
                if (statusColumnIndex != -1 && statusCommentsColumnIndex != -1)
                {
                    for (int rowIndex = actualStartDataRow; rowIndex < totalNumberOfRows - 1; rowIndex++)
                    {
                        if (!"Failed".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].DisplayText))
                        {
                            bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Color = bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, statusCommentsColumnIndex].CellStyle.Color;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while resetting status column back color. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // Rethrows after logging so the event handler that started the work reports the
                // failure; most private helpers here follow this pattern.
                throw;
            }
        }

        /// <summary>
        /// Per-company folder under AppDataFolder, in Template\Tally\ followed by the company Guid.
        /// It is an empty string when the metadata or its company is missing, and Load's folder
        /// creation and copy then receive that empty path.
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
                else if (EntityMetadata.Company == null)
                {
                    _logger.Warn("Entity metadata's Company is null while finding company template folder path.");
                    return string.Empty;
                }
                else if (string.IsNullOrWhiteSpace(EntityMetadata.Company.Guid.ToString()))
                {
                    _logger.Warn("Company name is null, empty or whitespace while finding company template folder path.");
                    return string.Empty;
                }
                // For a company Guid g, the result is AppDataFolder\Template\Tally\g.
                return Path.Combine(AppDataFolder, "Template", "Tally", EntityMetadata.Company.Guid.ToString());
            }
        }

        /// <summary>
        /// BankOrCashSheet.xlsx inside CompanyTemplateFolderPath. The dropdown sheets are written
        /// into this working file, the grid first loads it, and Reset reopens it.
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
                else if (EntityMetadata.Company == null)
                {
                    _logger.Warn("Entity metadata's Company is null while finding company template folder path.");
                    return string.Empty;
                }
                else if (string.IsNullOrWhiteSpace(EntityMetadata.Company.Guid.ToString()))
                {
                    _logger.Warn("Company name is null, empty or whitespace while finding company template folder path.");
                    return string.Empty;
                }

                return Path.Combine(CompanyTemplateFolderPath, "BankOrCashSheet.xlsx");
            }
        }

        /// <summary>
        /// Prepares the per-company template on disk, writes the dropdown lists into it, loads the
        /// caches the grid needs, and then opens the file in the grid.
        /// </summary>
        private void BankOrCashForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Set Title
                if (EntityMetadata != null && !string.IsNullOrWhiteSpace(EntityMetadata.CompanyName))
                {
                    this.Text = EntityMetadata.CompanyName + " - Bank/Cash - ODBC Port: " + EntityMetadata.TallyServerPort;
                }
                // Resizes the grid only when a workbook is already present; WorkbookLoaded repeats
                // this after Open.
                SetSheetMaxRowCount();
                bankOrCashSpreadSheet.AllowFiltering = true;
                fileUtility.CreateFolder(CompanyTemplateFolderPath);
                // Overwrites the company template with the master copy on every load, so anything
                // saved into it earlier is replaced.
                File.Copy(CsvTemplateFilePath, CompanyTemplateFilePath, true);
                // Blanks the data rows from row 3 and every sheet after the first, keeping the
                // header rows.
                ClearTemplateFile();
                // The combo box is filled first because BankLedgerId, used by
                // PopulateNarrationLedgerMap below, reads its selection.
                PopulateBankLedgerNameComboBox();
                // Ledgers and cost centres must be cached before the two dropdown writers run,
                // since those read ledgersMap["ALL"] and CostCentres.
                PopulateAllPartyNames();
                // Writes the ALL_LEDGERS list sheet and the Ledger_Name validation into the
                // template file. A missing Ledger_Name header throws MissingColumnException here.
                SetCustomerNameDropdownValues();
                // Writes the ALL_COST_CENTRES list sheet and the cost centre validation into the
                // same file.
                SetCostCentreDropdownValues();
                PopulateNarrationLedgerMap();
                ResetProgressBar();
                bankOrCashSpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
                bankOrCashSpreadSheet.ActiveSheet.UsedRange.AutofitRows();
                bankOrCashSpreadSheet.ActiveGrid.ShowComment = true;
                bankOrCashSpreadSheet.HistoryManager.Enabled = true;
                // The designer starts this checkbox checked. Unchecking it here raises
                // CheckStateChanged, which sets doRunTimeChecks to false, so run-time checks begin
                // switched off.
                cbRunTimeChecks.Checked = false;
                // Opening the template, which now carries the dropdown sheets, raises
                // WorkbookLoaded; that handler sets up validations, formats, event handlers and
                // imported rows.
                bankOrCashSpreadSheet.Open(CompanyTemplateFilePath);
            }
            catch (MissingColumnException mex)
            {
                string errorMessage = "Exception while loading the Bank/Cash form. Exception: " + ExceptionUtility.GetExceptionDetail(mex);
                _logger.Error(errorMessage);
                // A MissingColumnException message is shown to the user as is; any other failure
                // shows the generic support message.
                ShowErrorMessage(mex.Message, true);
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while loading the Bank/Cash form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Delegates the comparison to uiHelper. Verify and Upload stop with a message when it
        /// returns false.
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
        /// Runs the full read-and-validate pipeline with showSuccessPopUp set to true. In that mode
        /// it also trims Ledger_Name values and reports success when nothing is wrong.
        /// </summary>
        private void btnVerify_Click(object sender, EventArgs e)
        {
            try
            {
                // Check Tally And PririRa Company Names are mached or not
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }
                PopulateResultDataTableAndValidateData(true);
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while verifying the Bank/Cash data. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Reloads narrationLedgerMap for the selected bank ledger from
        /// UIHelper.GetLedgerNarrations.
        /// </summary>
        private void PopulateNarrationLedgerMap()
        {
            try
            {
                narrationLedgerMap.Clear();
                // This local UIHelper is a new instance and hides the injected uiHelper field
                // within this method.
                IUIHelper uiHelper = new UIHelper();
                List<ILedgerNarrationEntity> ledgerNarrationEntities = uiHelper.GetLedgerNarrations(CompanyId, BankLedgerId, PririRaContext);
                if (ledgerNarrationEntities != null)
                {
                    _logger.Info(string.Format("ledgerNarrationEntities Count: {0}", ledgerNarrationEntities.Count));
                    foreach (ILedgerNarrationEntity ledgerNarrationEntity in ledgerNarrationEntities)
                    {
                        // Entries with a blank narration or a blank ledger name are ignored.
                        if (!string.IsNullOrWhiteSpace(ledgerNarrationEntity.Narration) && !string.IsNullOrWhiteSpace(ledgerNarrationEntity.LedgerName))
                        {
                            // Indexer assignment means a repeated narration keeps the ledger of
                            // its last entry instead of throwing, as Add would.
                            narrationLedgerMap[ledgerNarrationEntity.Narration] = ledgerNarrationEntity.LedgerName;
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
        /// Copies each ResultDataTable row's Status and StatusComments onto the sheet and counts
        /// the results. Any status other than "Failed" counts as a success.
        /// </summary>
        private void PopulateUploadStatusDetails(out int successCount, out int failedCount)
        {
            try
            {
                // Table row k goes to sheet row 3 + k. The status column indices come from the
                // last ValidateInputDataAndSetError scan.
                int rowIndex = 3;
                successCount = 0;
                failedCount = 0;
                foreach (DataRow row in ResultDataTable.Rows)
                {
                    string status = row["Status"].ToString();
                    bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value = status;
                    bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, statusCommentsColumnIndex].Value = row["StatusComments"].ToString();
                    // Failed cells get a red fill and every other status gets green, both with
                    // white centred text and a solid fill pattern.
                    bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Color = "Failed".Equals(status) ? Color.Red : Color.Green;
                    bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Font.Color = ExcelKnownColors.White;
                    bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.FillPattern = ExcelPattern.Solid;
                    // The cells were written through the worksheet model, so the grid is told to
                    // repaint them.
                    bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusColumnIndex);
                    bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusCommentsColumnIndex);
                    rowIndex++;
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
        /// Shared pipeline for Verify and Upload. It checks the bank selection, saves the grid to a
        /// timestamped file, reads that file into ResultDataTable through fresh pre-processors,
        /// refreshes the summary, marks cell errors, and looks for unknown ledgers. It returns true
        /// only when every step passes and no unknown ledger is found.
        /// </summary>
        private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp)
        {
            try
            {
                // SelectedValue is the bank's ClosingBalance (the ValueMember), so a blank value
                // is treated as no selection.
                if (multiColumnBankNameComboBox.SelectedValue == null || string.IsNullOrWhiteSpace(multiColumnBankNameComboBox.SelectedValue.ToString()))
                {
                    ShowErrorMessage("Please select the bank name.", true);
                    return false;
                }

                LedgerViewModel selectedBank = multiColumnBankNameComboBox.SelectedItem as LedgerViewModel;
                if (selectedBank == null)
                {
                    ShowErrorMessage("Please select the bank name.", true);
                    return false;
                }

                // The shared metadata receives the bank name before the pre-processors are built
                // from it.
                EntityMetadata.BankName = selectedBank.Name.ToString();

                string inputFolder = Path.Combine(AppDataFolder, "Input");
                // The file name is the current day, month and year, an underscore, then hours,
                // minutes and seconds, placed under AppDataFolder\Input. Two saves within the same
                // second get the same name.
                string inputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                inputFolder = Path.Combine(inputFolder, inputFileName);

                // Save input file
                SaveInputFile(inputFolder);

                // FilePath now points at the file just saved; SetPreProcessors passes this
                // metadata to the new loader and uploader.
                EntityMetadata.FilePath = inputFolder;
                // Set PreProcessors
                SetPreProcessors();

                // Create Table Schema
                ResultDataTable = PreProcessorLoader.CreateTableSchema();

                // Validate Input File
                if (!PreProcessorLoader.ValidateInput(ResultDataTable, out string errorMessage))
                {
                    // ValidateInput reports problems with the input's structure through
                    // errorMessage, which is shown to the user as is.
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }

                //Trim Column Values
                if (showSuccessPopUp)
                {
                    // Trimming runs only on the Verify path. The grid is saved again so the
                    // file ReadData reads holds the trimmed names.
                    TrimColumnValues("Ledger_Name");
                    SaveInputFile(inputFolder);
                }

                // Read Data
                PreProcessorLoader.ReadData(ResultDataTable, inputFolder);

                // Populate Summary
                PopulateSummary();

                // Old error comments are cleared before ValidateInputDataAndSetError adds new
                // ones, so only current problems stay marked.
                bankOrCashSpreadSheet.ActiveSheet.Comments.Clear();

                bankOrCashSpreadSheet.ActiveGrid.Invalidate();

                // Validate data and set error if invalid date exists in input data
                if (!ValidateInputDataAndSetError(out errorMessage))
                {
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }

                // Populate invalid ledgers
                PopulateInvalidLedgers(out errorMessage);

                if (invalidInputLedgers != null && invalidInputLedgers.Count() > 0)
                {
                    // A name repeated over several rows is offered for creation once.
                    invalidInputLedgers = invalidInputLedgers.Distinct().ToList();

                    // Ask user for creating the ledgers
                    if (MessageBox.Show(string.Format("{0} ledgers are not available in Tally. Do you want to create it?", invalidInputLedgers.Count()), "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        // Every missing ledger is proposed with the parent group "Sundry Debtors".
                        List<LedgerCreation> newLedgerCreations = invalidInputLedgers.Select(l => new LedgerCreation { Name = l, Parent = "Sundry Debtors" }).ToList();

                        CreateNewLedgerForm createPurchasePartyNameLedgersForm = new CreateNewLedgerForm
                            (
                            uiHelper,
                            EntityMetadata,
                            newLedgerCreations
                            );
                        createPurchasePartyNameLedgersForm.NewLedgerCreated += new EventHandler(CreatePurchasePartyNameLedgersForm_NewLedgerCreated);
                        // The creation form opens non-modally and false is returned at once, so
                        // the current verify or upload stops.
                        // CreatePurchasePartyNameLedgersForm_NewLedgerCreated refreshes the lists
                        // after ledgers are created.
                        createPurchasePartyNameLedgersForm.Show();
                        return false;
                    }
                    else
                    {
                        // Declining the offer also stops the run.
                        return false;
                    }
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
            catch (Exception ex)
            {
                _logger.Error("Exception while populating the result datatable. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reopens the company template and discards the grid contents. WorkbookLoaded then reruns
        /// its setup chain, including LoadBankEntities for any imported rows still held.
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
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Uploads after the same validation that Verify runs, but without trimming or a success
        /// popup.
        /// </summary>
        private void btnUpload_Click(object sender, EventArgs e)
        {
            try
            {
                // Check Tally And PririRa Company Names are mached or not
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }

                // Result CSV path under AppDataFolder\Output, named with the same timestamp
                // pattern as the input files.
                string outputFolder = Path.Combine(AppDataFolder, "Output");
                string outputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                outputFolder = Path.Combine(outputFolder, outputFileName);
                // Populate Result DataTable and Validate Data
                if (!PopulateResultDataTableAndValidateData(false))
                {
                    return;
                }
                // Reached when validation passed but the loader read no rows.
                if (ResultDataTable.Rows.Count == 0)
                {
                    ShowErrorMessage("No data found to upload. Kindly enter valid data.", true);
                    return;
                }
                // The progress maximum equals the row count; the bar moves one step for each
                // uploaded row.
                ShowProgressBar("Upload", ResultDataTable.Rows.Count, false);
                int index = 1;
                // Seting Data
                foreach (DataRow excelRow in ResultDataTable.Rows)
                {
                    _logger.Info(string.Format("*****************START PROCESSING ROW #{0}***********************", index));
                    // Validation runs before the Status test below, which decides whether the row
                    // is sent.
                    Validator.Validate(excelRow, EntityMetadata);

                    // Only rows whose Status reads "NotStarted" are sent. Any other value skips
                    // the row, and a skipped row advances neither index nor the progress bar.
                    if (!"NotStarted".Equals(excelRow["Status"].ToString()))
                    {
                        _logger.Info(string.Format("*****************ROW #{0} IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************", index));
                        continue;
                    }
                    // PreProcessor section
                    if (PreProcessorUploader != null)
                    {
                        _logger.Info("Start Preprocessing the row.");
                        PreProcessorUploader.Process(excelRow);
                        _logger.Info("Successfull preprocessed the row.");
                    }

                    // Start Uploading
                    Upload(excelRow);
                    _logger.Info(string.Format("*****************END PROCESSING ROW #{0}***********************", index));
                    index++;
                    IncrementProgressBarValue(1);
                }

                int successCount = 0;
                int failedCount = 0;
                // Status cells are written after the loop, once every row has its final status.
                PopulateUploadStatusDetails(out successCount, out failedCount);
                ResetProgressBar();
                // Exports the whole ResultDataTable, statuses included, to the output CSV.
                uiHelper.Export(outputFolder, ResultDataTable);
                if (MessageBox.Show("Upload Completed!.\nResult CSV is also generated at " + outputFolder + ". Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                {
                    // Process.Start on a file path opens the file with the program the shell
                    // associates with its extension.
                    Process.Start(outputFolder);
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while uploading the file. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Fills the ALL ledger cache and the cost centre list when they are absent. Existing
        /// entries are kept, which is why Refresh Ledgers removes the ALL entry first.
        /// </summary>
        private void PopulateAllPartyNames()
        {
            try
            {
                ILedgerBL ledgerBL = new LedgerBL();

                List<Ledger> allLedgers = null;
                if (!ledgersMap.ContainsKey("ALL"))
                {
                    allLedgers = ledgerBL.GetAllLedgers();
                    ledgersMap["ALL"] = allLedgers;
                }

                // Cost Centres
                if (CostCentres == null || !CostCentres.Any())
                {
                    // Cost centres are fetched only when the list is null or empty.
                    BusinessLayer.Interface.ICostCentreBL costCentreBL = new CostCentreBL();
                    CostCentres = costCentreBL.GetAllCostCentres();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating party names. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Drops the cached ALL list so the next PopulateAllPartyNames call fetches it again; the
        /// BANK/CASH entry stays.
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
        /// Writes a ledger-name dropdown into the company template file on disk, not into the open
        /// grid. Sorted names go into column A of a hidden ALL_LEDGERS sheet. The Ledger_Name
        /// column, from row 2 down to the grid row count, gets a list validation over that sheet.
        /// </summary>
        private void SetCustomerNameDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    // The file is opened in a separate XlsIO engine, so these changes reach the
                    // grid only when the file is opened there again.
                    application.Workbooks.Add(CompanyTemplateFilePath);
                    IWorkbook worksheets = application.Workbooks[0];
                    IWorksheet sheet = worksheets.Worksheets[0];
                    int ledgerNameColumnIndex = -1;
                    // The row bound comes from the grid, not the file; an empty grid returns
                    // before saving and leaves the file unchanged.
                    int totalNumberOfRows = bankOrCashSpreadSheet.ActiveGrid.RowCount;
                    if (totalNumberOfRows == 0)
                    {
                        return;
                    }

                    // Check Ledger_Name column exists or not
                    int numberOfColumns = sheet.UsedRange.Columns.Count();

                    // Scans the first used row of the file for the Ledger_Name header. j is
                    // zero-based, while the stored index is one-based.
                    for (int j = 0; j < numberOfColumns; j++)
                    {
                        if ("Ledger_Name".Equals(sheet.Rows[0].Columns[j].DisplayText))
                        {
                            ledgerNameColumnIndex = j + 1;
                            break;
                        }
                    }
                    if (ledgerNameColumnIndex == -1)
                    {
                        // Load catches this exception type and shows its message to the user.
                        throw new MissingColumnException("Ledger_Name");
                    }

                    IDataValidation customerNameValidations = sheet.Range[actualStartDataRow - 1, ledgerNameColumnIndex, totalNumberOfRows, ledgerNameColumnIndex].DataValidation;

                    // Without a cached ALL list, nothing is written and the file is not saved.
                    if (ledgersMap.ContainsKey("ALL"))
                    {
                        List<string> customerNames = ledgersMap["ALL"].Select(l => l.Name).ToList<string>();
                        customerNames.Sort();

                        // The list sheet is created on first use and cleared on later runs, so
                        // names removed since the last run do not remain.
                        if (worksheets.Worksheets.Where(w => "ALL_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            worksheets.Worksheets.Create("ALL_LEDGERS");
                        }
                        IWorksheet allPartyNamesWorkSheet = worksheets.Worksheets["ALL_LEDGERS"];
                        allPartyNamesWorkSheet.Clear();
                        // The sheet is hidden so the list does not show as a tab, while it still
                        // backs the validation.
                        allPartyNamesWorkSheet.Visibility = WorksheetVisibility.Hidden;
                        IRange range = allPartyNamesWorkSheet.Range;

                        int rangeRowCount = 0;
                        if (customerNames.Count > 0)
                        {
                            foreach (string customerName in customerNames)
                            {
                                // The pre-increment fills rows from 1: the first sorted name lands
                                // in A1, the second in A2, and so on.
                                range[++rangeRowCount, 1].Value = customerName;
                            }
                            customerNameValidations.AllowType = ExcelDataType.User;
                            customerNameValidations.DataRange = allPartyNamesWorkSheet.UsedRange;
                            customerNameValidations.IsPromptBoxVisible = true;
                            customerNameValidations.ShowPromptBox = true;
                            // With the error box off, a name outside the list can still be typed;
                            // the ledger checks at verify time catch it.
                            customerNameValidations.ShowErrorBox = false;
                            customerNameValidations.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                        // Saves back over the template file that Load opens next.
                        worksheets.SaveAs(CompanyTemplateFilePath);
                    }
                }
            }
            catch (MissingColumnException mex)
            {
                _logger.Error("Input sheet is missing column: " + mex.ColumnName);
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting customer name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Writes the cost centre dropdown into the company template file the same way as the
        /// ledger dropdown, but into a hidden ALL_COST_CENTRES sheet and starting at row 3.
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
                    IWorkbook worksheets = application.Workbooks[0];
                    IWorksheet sheet = worksheets.Worksheets[0];
                    int totalNumberOfRows = bankOrCashSpreadSheet.ActiveGrid.RowCount;
                    int rowIndex = actualStartDataRow;
                    if (totalNumberOfRows > 0)
                    {
                        // Get Column value
                        int numberOfColumns = sheet.UsedRange.Columns.Count();

                        // Header cells are read from row 1 (actualStartDataRow - 2). Range indexes
                        // are already one-based, so j is stored directly.
                        for (int j = 1; j < numberOfColumns; j++)
                        {
                            string column = sheet.Range[actualStartDataRow - 2, j].Value;
                            // Matches by prefix, ignoring case, so headers such as "Cost_Centre"
                            // or "COST_CENTRE_NAME" both qualify; the first match wins.
                            if (column.ToUpper().StartsWith("Cost_Centre".ToUpper()))
                            {
                                costCentreColumnIndex = j;
                                break;
                            }
                        }
                    }
                    // costCentreColumnIndex is a shared field, so a value left by an earlier scan
                    // is used here when this loop finds no match.
                    if (costCentreColumnIndex != -1)
                    {
                        IDataValidation costCentreNameValidations = sheet.Range[rowIndex, costCentreColumnIndex, totalNumberOfRows, costCentreColumnIndex].DataValidation;

                        // CostCentres must not be null here; Load fills it through
                        // PopulateAllPartyNames before this method runs.
                        List<string> costCentreNames = CostCentres.Select(l => l.Name).ToList<string>();
                        costCentreNames.Sort();

                        if (worksheets.Worksheets.Where(w => "ALL_COST_CENTRES".Equals(w.Name)).Count() == 0)
                        {
                            worksheets.Worksheets.Create("ALL_COST_CENTRES");
                        }
                        IWorksheet costCentreNamesWorkSheet = worksheets.Worksheets["ALL_COST_CENTRES"];
                        costCentreNamesWorkSheet.Clear();
                        costCentreNamesWorkSheet.Visibility = WorksheetVisibility.Hidden;
                        // With no cost centres, the hidden sheet stays empty and no validation is
                        // attached.
                        if (costCentreNames.Count > 0)
                        {
                            IRange range = costCentreNamesWorkSheet.Range;

                            int rangeRowCount = 0;
                            foreach (string costCentreName in costCentreNames)
                            {
                                range[++rangeRowCount, 1].Value = costCentreName;
                            }
                            costCentreNameValidations.AllowType = ExcelDataType.User;
                            costCentreNameValidations.DataRange = costCentreNamesWorkSheet.UsedRange;
                            costCentreNameValidations.IsPromptBoxVisible = true;
                            costCentreNameValidations.ShowPromptBox = true;
                            costCentreNameValidations.ShowErrorBox = false;
                        }
                    }
                    // The file is saved even when no cost centre column was found.
                    worksheets.SaveAs(CompanyTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting cost centre dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Builds the request for one row according to its TransactionType and sends it. Any
        /// failure is recorded on the row instead of being thrown, so the upload loop continues
        /// with the next row.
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
                string requestData = string.Empty;
                // Get Request data
                transactionType = transactionType.ToUpper();
                // The switch uses an upper-cased copy, so "Receipt", "receipt" and "RECEIPT" all
                // select the receipt template. The row itself keeps its original casing for the
                // contra check later.
                switch (transactionType)
                {
                    case ("RECEIPT"):
                        requestData = GetReceiptData(row);
                        break;

                    case ("PAYMENT"):
                        requestData = GetPaymentData(row);
                        break;

                    default:
                        // Any other type, like a blank one above, goes to the catch below and
                        // marks the row Failed.
                        throw new Exception("Invalid Transaction Type.");
                }

                // Pushing into tally
                if (!string.IsNullOrWhiteSpace(requestData))
                {
                    uiHelper.SendRequest(row, requestData);
                }
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while uploading the data into tally. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                // The row is marked Failed and the full exception detail becomes its comment;
                // PopulateUploadStatusDetails later shows it in red.
                row["StatusComments"] = exceptionMessage;
                row["Status"] = "Failed";
                _logger.Error(exceptionMessage);
            }
        }

        /// <summary>
        /// Returns the Category of the first cost centre whose name matches exactly
        /// (case-sensitive). It returns an empty string for a blank name, a null list or no match.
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
                    foreach (CostCentre costCentre in CostCentres)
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
        /// Builds a receipt voucher request. It reads the Receipt template and two optional
        /// snippets from embedded resources, inserts the snippets when the row has a reference
        /// number or cost centre, and then replaces each @ placeholder with escaped row values.
        /// </summary>
        private string GetReceiptData(DataRow row)
        {
            try
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                // GetManifestResourceStream returns null for an unknown name, and the StreamReader
                // constructor then throws, so a misnamed template fails the row.
                StreamReader contentsToReadData = new StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.Receipt.xml"));
                StreamReader contentsToReadBillAllocation = new StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicBankBillAllocation.xml"));
                StreamReader contentsToReadCostCentre = new StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicBankCostCentre.xml"));

                string requestData = string.Empty;
                string requestDataForBillAllocation = string.Empty;
                string requestDataForCostCentre = string.Empty;
                using (contentsToReadData)
                {
                    requestData = contentsToReadData.ReadToEnd();
                }
                using (contentsToReadBillAllocation)
                {
                    requestDataForBillAllocation = contentsToReadBillAllocation.ReadToEnd();
                }
                using (contentsToReadCostCentre)
                {
                    requestDataForCostCentre = contentsToReadCostCentre.ReadToEnd();
                }
                decimal debitAmount = Convert.ToDecimal(row["DebitAmount"]);
                // The receipt amount is DebitAmount rounded to two places with ties away from
                // zero: 10.005 becomes 10.01 and -10.005 becomes -10.01. Its negation fills
                // @NegativeAmount.
                debitAmount = Math.Round(debitAmount, 2, MidpointRounding.AwayFromZero);
                decimal negativeDebitAmount = -1 * debitAmount;

                // PopulateBankLedgerNameComboBox fills ledgersMap["BANK/CASH"] during Load;
                // indexing a missing key would throw.
                if (row["Ledger_Name"] != null && ledgersMap["BANK/CASH"] != null)
                {
                    // A receipt whose Ledger_Name is itself a bank or cash ledger becomes a CONTRA
                    // voucher, because @VoucherType is filled from the row after this point. The
                    // test compares exactly with "Receipt", so other casings stay receipts.
                    if (ledgersMap["BANK/CASH"].Select(l => l.Name).Contains(row["Ledger_Name"].ToString()) && "Receipt".Equals(row["TransactionType"].ToString()))
                    {
                        row["TransactionType"] = "CONTRA";
                    }
                }

                string costCentreName = row["Cost_Centre"].ToString();
                string referenceNumber = row["Reference_Number"].ToString().Trim();
                if (!string.IsNullOrWhiteSpace(referenceNumber))
                {
                    // The bill allocation snippet goes right after the first
                    // </BANKALLOCATIONS.LIST> closing tag. Its @RefNum and @BillAllocationAmount
                    // are then filled with the reference and the positive amount.
                    int indexOfENDBankAllocations = requestData.IndexOf("</BANKALLOCATIONS.LIST>") + "</BANKALLOCATIONS.LIST>".Length;
                    requestData = requestData.Insert(indexOfENDBankAllocations, requestDataForBillAllocation);
                    requestData = requestData.Replace("@RefNum", stringUtility.HandleSpecialCharacterForRequest(stringUtility.HandleSpecialCharacterForRequest(referenceNumber)));
                    requestData = requestData.Replace("@BillAllocationAmount", debitAmount.ToString());
                }
                // The cost centre snippet goes after the </SERVICETAXDETAILS.LIST> tag and is
                // filled with the name, the amount and the category from GetCostCentreCategory.
                if (!string.IsNullOrWhiteSpace(costCentreName))
                {
                    int indexOfENDServiceTaxDetails = requestData.IndexOf("</SERVICETAXDETAILS.LIST>") + "</SERVICETAXDETAILS.LIST>".Length;
                    requestData = requestData.Insert(indexOfENDServiceTaxDetails, requestDataForCostCentre);
                    requestData = requestData.Replace("@CostCentreName", stringUtility.HandleSpecialCharacterForRequest(costCentreName));
                    requestData = requestData.Replace("@CostCentreAmount", stringUtility.HandleSpecialCharacterForRequest(debitAmount.ToString()));
                    string costCentreCategory = GetCostCentreCategory(costCentreName);
                    requestData = requestData.Replace("@CostCentreCategory", stringUtility.HandleSpecialCharacterForRequest(costCentreCategory));
                }

                // The snippets are inserted before these replacements, so any general placeholder
                // inside them is filled too.
                requestData = requestData.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(row["CompanyName"].ToString()));
                requestData = requestData.Replace("@VoucherType", stringUtility.HandleSpecialCharacterForRequest(row["TransactionType"].ToString()));
                // Dates are sent as yyyyMMdd. Convert.ToDateTime throws on a DBNull or unparsable
                // Date or Instrument_Date, and that fails the row.
                requestData = requestData.Replace("@Date", Convert.ToDateTime(row["Date"]).ToString("yyyyMMdd"));
                requestData = requestData.Replace("@CreditAccount", stringUtility.HandleSpecialCharacterForRequest(row["CreditAccount"].ToString()));
                requestData = requestData.Replace("@DebitAccount", stringUtility.HandleSpecialCharacterForRequest(row["DebitAccount"].ToString()));
                requestData = requestData.Replace("@Naration", stringUtility.HandleSpecialCharacterForRequest(row["Narration"].ToString()));
                requestData = requestData.Replace("@PositiveAmount", stringUtility.HandleSpecialCharacterForRequest(debitAmount.ToString()));
                requestData = requestData.Replace("@NegativeAmount", stringUtility.HandleSpecialCharacterForRequest(negativeDebitAmount.ToString()));
                requestData = requestData.Replace("@InstrumentDate", Convert.ToDateTime(row["Instrument_Date"]).ToString("yyyyMMdd"));
                requestData = requestData.Replace("@InstrumentNumber", stringUtility.HandleSpecialCharacterForRequest(row["Instrument_Number"].ToString()));
                requestData = requestData.Replace("@VoucherNumber", stringUtility.HandleSpecialCharacterForRequest(row["Voucher_Number"].ToString()));
                requestData = requestData.Replace("@InstrumentBankName", stringUtility.HandleSpecialCharacterForRequest(row["Instrument_Bank_Name"].ToString()));
                return requestData;
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while getting receipt data. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                throw;
            }
        }

        /// <summary>
        /// Builds a payment voucher request the same way as GetReceiptData, but from the Payment
        /// template and CreditAmount.
        /// </summary>
        private string GetPaymentData(DataRow row)
        {
            try
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                StreamReader contentsToReadData = new StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.Payment.xml"));
                StreamReader contentsToReadBillAllocation = new StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicBankBillAllocation.xml"));
                StreamReader contentsToReadCostCentre = new StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicBankCostCentre.xml"));

                string requestData = string.Empty;
                string requestDataForBillAllocation = string.Empty;
                string requestDataForCostCentre = string.Empty;
                using (contentsToReadData)
                {
                    requestData = contentsToReadData.ReadToEnd();
                }
                using (contentsToReadBillAllocation)
                {
                    requestDataForBillAllocation = contentsToReadBillAllocation.ReadToEnd();
                }
                using (contentsToReadCostCentre)
                {
                    requestDataForCostCentre = contentsToReadCostCentre.ReadToEnd();
                }
                // Unlike receipts, the amount is not rounded. For a CreditAmount of 250.5,
                // @PositiveAmount is 250.5, while @NegativeAmount and the bill allocation and cost
                // centre amounts are -250.5.
                decimal creditAmount = Convert.ToDecimal(row["CreditAmount"]);
                decimal negativeCreditAmount = -1 * creditAmount;

                if (row["Ledger_Name"] != null && ledgersMap["BANK/CASH"] != null)
                {
                    // Same contra rule as for receipts, here compared exactly with "Payment".
                    if (ledgersMap["BANK/CASH"].Select(l => l.Name).Contains(row["Ledger_Name"].ToString()) && "Payment".Equals(row["TransactionType"].ToString()))
                    {
                        row["TransactionType"] = "CONTRA";
                    }
                }

                string costCentreName = row["Cost_Centre"].ToString();
                string referenceNumber = row["Reference_Number"].ToString().Trim();
                if (!string.IsNullOrWhiteSpace(referenceNumber))
                {
                    int indexOfENDBankAllocations = requestData.IndexOf("</BANKALLOCATIONS.LIST>") + "</BANKALLOCATIONS.LIST>".Length;
                    requestData = requestData.Insert(indexOfENDBankAllocations, requestDataForBillAllocation);
                    requestData = requestData.Replace("@RefNum", stringUtility.HandleSpecialCharacterForRequest(stringUtility.HandleSpecialCharacterForRequest(referenceNumber)));
                    requestData = requestData.Replace("@BillAllocationAmount", negativeCreditAmount.ToString());
                }
                if (!string.IsNullOrWhiteSpace(costCentreName))
                {
                    int indexOfENDServiceTaxDetails = requestData.IndexOf("</SERVICETAXDETAILS.LIST>") + "</SERVICETAXDETAILS.LIST>".Length;
                    requestData = requestData.Insert(indexOfENDServiceTaxDetails, requestDataForCostCentre);
                    requestData = requestData.Replace("@CostCentreName", stringUtility.HandleSpecialCharacterForRequest(costCentreName));
                    requestData = requestData.Replace("@CostCentreAmount", stringUtility.HandleSpecialCharacterForRequest(negativeCreditAmount.ToString()));
                    string costCentreCategory = GetCostCentreCategory(costCentreName);
                    requestData = requestData.Replace("@CostCentreCategory", stringUtility.HandleSpecialCharacterForRequest(costCentreCategory));
                }

                requestData = requestData.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(row["CompanyName"].ToString()));
                requestData = requestData.Replace("@VoucherType", stringUtility.HandleSpecialCharacterForRequest(row["TransactionType"].ToString()));
                requestData = requestData.Replace("@Date", Convert.ToDateTime(row["Date"]).ToString("yyyyMMdd"));
                requestData = requestData.Replace("@CreditAccount", stringUtility.HandleSpecialCharacterForRequest(row["CreditAccount"].ToString()));
                requestData = requestData.Replace("@DebitAccount", stringUtility.HandleSpecialCharacterForRequest(row["DebitAccount"].ToString()));
                requestData = requestData.Replace("@Naration", stringUtility.HandleSpecialCharacterForRequest(row["Narration"].ToString()));
                requestData = requestData.Replace("@PositiveAmount", creditAmount.ToString());
                requestData = requestData.Replace("@NegativeAmount", negativeCreditAmount.ToString());
                requestData = requestData.Replace("@InstrumentDate", Convert.ToDateTime(row["Instrument_Date"]).ToString("yyyyMMdd"));
                requestData = requestData.Replace("@InstrumentNumber", stringUtility.HandleSpecialCharacterForRequest(row["Instrument_Number"].ToString()));
                requestData = requestData.Replace("@VoucherNumber", stringUtility.HandleSpecialCharacterForRequest(row["Voucher_Number"].ToString()));
                requestData = requestData.Replace("@InstrumentBankName", stringUtility.HandleSpecialCharacterForRequest(row["Instrument_Bank_Name"].ToString()));
                return requestData;
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while getting payment data. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                throw;
            }
        }

        /// <summary>
        /// Finds the required columns by header, then walks the data rows from row 3 and adds a
        /// cell comment for each problem. It returns false with errorMessage set when a required
        /// column is missing or any cell is wrong. Checking continues past the first bad cell so
        /// all problems are marked.
        /// </summary>
        private bool ValidateInputDataAndSetError(out string errorMessage)
        {
            try
            {
                bool isValid = true;
                errorMessage = string.Empty;
                // Indices are reset so this call reports only the columns present on the current
                // sheet.
                dateColumnIndex = -1;
                instrumentDateColumnIndex = -1;
                ledgerNameColumnIndex = -1;
                creditAmountColumnIndex = -1;
                debitAmountColumnIndex = -1;
                statusColumnIndex = -1;
                statusCommentsColumnIndex = -1;
                costCentreColumnIndex = -1;
                int numberOfColumns = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                for (int j = 0; j < numberOfColumns; j++)
                {
                    if ("Date".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        dateColumnIndex = j + 1;
                    }
                    if ("Instrument_Date".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        instrumentDateColumnIndex = j + 1;
                    }
                    if ("Ledger_Name".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        ledgerNameColumnIndex = j + 1;
                    }
                    if ("Payment/Withdrawal".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        creditAmountColumnIndex = j + 1;
                    }
                    if ("Receipt/Deposit".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        debitAmountColumnIndex = j + 1;
                    }
                    if ("Cost_Centre".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        costCentreColumnIndex = j + 1;
                    }
                    if ("Status".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        statusColumnIndex = j + 1;
                    }
                    if ("StatusComments".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        statusCommentsColumnIndex = j + 1;
                    }
                }

                // The first missing column in this order is reported, and no cells are checked.
                if (ledgerNameColumnIndex == -1)
                {
                    errorMessage = "Ledger_Name column does not exists.";
                    return false;
                }
                if (creditAmountColumnIndex == -1)
                {
                    errorMessage = "Payment/Withdrawal column does not exists.";
                    return false;
                }
                if (debitAmountColumnIndex == -1)
                {
                    errorMessage = "Receipt/Deposit column does not exists.";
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
                int numberOfRows = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count();

                List<string> costCentreNames = new List<string>();
                if (CostCentres != null && CostCentres.Any())
                {
                    // Names are upper-cased so the cost centre check ignores case.
                    costCentreNames = CostCentres.Select(c => c.Name.ToUpper()).ToList();
                }

                // The loop stops at the first fully blank row and returns what it has found so
                // far; rows after a gap are not checked.
                for (int i = 3; i < numberOfRows + 1; i++)
                {
                    if (bankOrCashSpreadSheet.ActiveSheet.Range[i, 1, i, numberOfColumns].IsBlank)
                    {
                        return isValid;
                    }

                    // Date
                    if (string.IsNullOrWhiteSpace(bankOrCashSpreadSheet.ActiveSheet.Range[i, dateColumnIndex].DisplayText))
                    {
                        bankOrCashSpreadSheet.ActiveSheet.Range[i, dateColumnIndex].AddComment().Text = "Kindly provide valid date.";
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(i, dateColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    // Ledger Name
                    if (string.IsNullOrWhiteSpace(bankOrCashSpreadSheet.ActiveSheet.Range[i, ledgerNameColumnIndex].DisplayText))
                    {
                        bankOrCashSpreadSheet.ActiveSheet.Range[i, ledgerNameColumnIndex].AddComment().Text = "Kindly select valid ledger name.";
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(i, ledgerNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    // Validate Cost Centre
                    if (!string.IsNullOrWhiteSpace(bankOrCashSpreadSheet.ActiveSheet.Range[i, costCentreColumnIndex].DisplayText))
                    {
                        string costCentreName = bankOrCashSpreadSheet.ActiveSheet.Range[i, costCentreColumnIndex].DisplayText;
                        // A cost centre cell is checked only when it is not blank, and its value
                        // must equal a known name, ignoring case.
                        if (costCentreNames != null && !costCentreNames.Contains(costCentreName.ToUpper()))
                        {
                            bankOrCashSpreadSheet.ActiveSheet.Range[i, costCentreColumnIndex].AddComment().Text = "Kindly select valid cost centre name.";
                            bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(i, costCentreColumnIndex);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            isValid = false;
                        }
                    }

                    // Both Credit and Debit Amount
                    if (string.IsNullOrWhiteSpace(bankOrCashSpreadSheet.ActiveSheet.Range[i, creditAmountColumnIndex].DisplayText)
                        || "-".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[i, creditAmountColumnIndex].DisplayText)
                        || "0".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[i, creditAmountColumnIndex].DisplayText)
                        || "0.0".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[i, creditAmountColumnIndex].DisplayText)
                        || "0.00".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[i, creditAmountColumnIndex].DisplayText))
                    {
                        // An amount cell counts as empty when it is blank or exactly "-", "0",
                        // "0.0" or "0.00"; "0.000" does not count as empty. When both amounts are
                        // empty, the comment goes on the Payment/Withdrawal cell.
                        if (string.IsNullOrWhiteSpace(bankOrCashSpreadSheet.ActiveSheet.Range[i, debitAmountColumnIndex].DisplayText)
                            || "-".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[i, debitAmountColumnIndex].DisplayText)
                            || "0".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[i, debitAmountColumnIndex].DisplayText)
                            || "0.0".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[i, debitAmountColumnIndex].DisplayText)
                            || "0.00".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[i, debitAmountColumnIndex].DisplayText))
                        {
                            bankOrCashSpreadSheet.ActiveSheet.Range[i, creditAmountColumnIndex].AddComment().Text = "Kindly provide either credit or debit amount.";
                            bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(i, creditAmountColumnIndex);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            isValid = false;
                        }
                    }

                    // Credit Amount
                    if (!string.IsNullOrWhiteSpace(bankOrCashSpreadSheet.ActiveSheet.Range[i, creditAmountColumnIndex].DisplayText)
                        && !"-".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[i, creditAmountColumnIndex].DisplayText)
                        && !"0".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[i, creditAmountColumnIndex].DisplayText)
                        && !"0.0".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[i, creditAmountColumnIndex].DisplayText)
                        && !"0.00".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[i, creditAmountColumnIndex].DisplayText))
                    {
                        // A non-empty amount must parse as a decimal in the current culture:
                        // "1,250.50" passes where comma is the group separator, and "12a" fails.
                        decimal creditAmount;
                        if (!decimal.TryParse(bankOrCashSpreadSheet.ActiveSheet.Range[i, creditAmountColumnIndex].DisplayText, out creditAmount))
                        {
                            bankOrCashSpreadSheet.ActiveSheet.Range[i, creditAmountColumnIndex].AddComment().Text = "Decimal values are invalid.";
                            bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(i, creditAmountColumnIndex);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            isValid = false;
                        }
                    }

                    // Debit Amount
                    if (!string.IsNullOrWhiteSpace(bankOrCashSpreadSheet.ActiveSheet.Range[i, debitAmountColumnIndex].DisplayText)
                        && !"-".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[i, debitAmountColumnIndex].DisplayText)
                        && !"0".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[i, debitAmountColumnIndex].DisplayText)
                        && !"0.0".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[i, debitAmountColumnIndex].DisplayText)
                        && !"0.00".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[i, debitAmountColumnIndex].DisplayText))
                    {
                        decimal debitAmount;
                        if (!decimal.TryParse(bankOrCashSpreadSheet.ActiveSheet.Range[i, debitAmountColumnIndex].DisplayText, out debitAmount))
                        {
                            bankOrCashSpreadSheet.ActiveSheet.Range[i, debitAmountColumnIndex].AddComment().Text = "Decimal values are invalid.";
                            bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(i, debitAmountColumnIndex);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            isValid = false;
                        }
                    }

                    // Status
                    string status = bankOrCashSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].DisplayText;
                    // A pre-filled Status other than "NotStarted" is rejected, so a sheet saved
                    // after an upload needs its statuses cleared before it can be verified again.
                    if (!string.IsNullOrWhiteSpace(status) && !"NotStarted".Equals(status))
                    {
                        bankOrCashSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].AddComment().Text = "Status value is incorrect. It should be NotStarted or blank.";
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(i, statusColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }
                }
                return isValid;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while marking error for invalid input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Shows the message itself only when showDetailException is true. Otherwise a fixed
        /// support message appears, and the detail stays in the log written by the caller.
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
        /// Writes the whole grid workbook to the given path; callers pass .csv names under Input.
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
        /// Empties the company template file on disk while keeping its header rows.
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
                        IWorkbook worksheets = application.Workbooks[0];
                        IWorksheet sheet = worksheets.Worksheets[0];

                        // Every sheet after the first is cleared, including the hidden ALL_LEDGERS
                        // and ALL_COST_CENTRES lists from an earlier run.
                        for (int i = 1; i < worksheets.Worksheets.Count; i++)
                        {
                            worksheets.Worksheets[i].Clear();
                        }

                        int numberOfColumns = sheet.UsedRange.Columns.Count();
                        int numberOfRows = bankOrCashSpreadSheet.ActiveGrid.RowCount;
                        // The cleared range ends at the grid's row count, so file rows beyond that
                        // count are left as they are.
                        sheet.Range[actualStartDataRow, 1, numberOfRows, numberOfColumns].Clear();
                        sheet.Range[actualStartDataRow, 1, numberOfRows, numberOfColumns].Clear(ExcelClearOptions.ClearAll);
                        worksheets.SaveAs(CompanyTemplateFilePath);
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
        /// Fills the bank combo box from the BANK/CASH cache and fetches the bank ledgers on first
        /// use.
        /// </summary>
        private void PopulateBankLedgerNameComboBox()
        {
            ILedgerBL ledgerBL = new LedgerBL();

            List<Ledger> allLedgerNames = null;
            if (!ledgersMap.ContainsKey("BANK/CASH"))
            {
                allLedgerNames = ledgerBL.GetAllBankLedgerNames();
                ledgersMap["BANK/CASH"] = allLedgerNames;
            }
            else
            {
                allLedgerNames = ledgersMap["BANK/CASH"];
            }

            List<LedgerViewModel> ledgerViewModels = new List<LedgerViewModel>();
            foreach (Ledger ledger in allLedgerNames)
            {
                LedgerViewModel ledgerViewModel = new LedgerViewModel();
                ledgerViewModel.LedgerId = ledger.LedgerId;
                ledgerViewModel.Name = ledger.Name;
                ledgerViewModel.Parent = ledger.Parent;
                ledgerViewModel.ClosingBalance = ledger.ClosingBalance;
                ledgerViewModels.Add(ledgerViewModel);
            }
            multiColumnBankNameComboBox.DataSource = ledgerViewModels;
            // ValueMember is ClosingBalance, so SelectedValue yields the bank ledger's balance,
            // which PopulateSummary shows as the opening balance; Name is the text the user sees.
            multiColumnBankNameComboBox.ValueMember = "ClosingBalance";
            multiColumnBankNameComboBox.DisplayMember = "Name";
            // Hides column 1 of the dropdown's list grid.
            GridColHidden hide = new GridColHidden(1);
            multiColumnBankNameComboBox.ListBox.Grid.ColHiddenEntries.Add(hide);
            if (!string.IsNullOrWhiteSpace(BankName))
            {
                // Setting Text puts BankName in the box as the starting choice.
                multiColumnBankNameComboBox.Text = BankName;
            }
        }

        /// <summary>
        /// Creates a fresh Cash pre-processor loader, uploader and validator bound to the current
        /// EntityMetadata; the loader gets an empty dictionary.
        /// </summary>
        private void SetPreProcessors()
        {
            try
            {
                PreProcessorLoader = new CashPreProcessorLoader(EntityMetadata, new Dictionary<string, List<string>>());
                PreProcessorUploader = new CashPreProcessorUploader(EntityMetadata);
                Validator = new CashValidator();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting pre processors. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Recomputes the summary labels from ResultDataTable: the record count, the opening
        /// balance from the selected bank, the sums of DebitAmount and CreditAmount, and the
        /// closing balance.
        /// </summary>
        private void PopulateSummary()
        {
            try
            {
                openingBalance = 0;
                totalDebit = 0;
                totalCredit = 0;
                closingBalance = 0;
                string Dr_Cr = "Dr";
                if (ResultDataTable != null)
                {
                    lblTotalRecord.Text = "Total Records: " + ResultDataTable.Rows.Count.ToString();
                    // A failed parse sets openingBalance to 0 and leaves the opening label
                    // unchanged, so the closing balance is then computed from zero.
                    if (multiColumnBankNameComboBox.SelectedValue != null && decimal.TryParse(multiColumnBankNameComboBox.SelectedValue.ToString(), out openingBalance))
                    {
                        // A negative balance is labelled Dr, and zero or positive is labelled Cr;
                        // the absolute value is shown.
                        if (openingBalance < 0)
                        {
                            Dr_Cr = "Dr";
                        }
                        else
                        {
                            Dr_Cr = "Cr";
                        }
                        decimal showOpeningBalance = Math.Abs(openingBalance);
                        string localCurrencyOpeningBalance = stringUtility.GetLocalCurrencyData(showOpeningBalance);
                        lblOpeningBalance.Text = "Opening Balance: " + localCurrencyOpeningBalance + " " + Dr_Cr;
                    }
                    // Cells that do not parse as decimals are skipped instead of failing the
                    // summary.
                    foreach (DataRow dataRow in ResultDataTable.Rows)
                    {
                        if (dataRow["DebitAmount"] != null)
                        {
                            decimal debitAmount;
                            if (decimal.TryParse(dataRow["DebitAmount"].ToString(), out debitAmount))
                            {
                                totalDebit = totalDebit + debitAmount;
                            }
                        }
                        if (dataRow["CreditAmount"] != null)
                        {
                            decimal creditAmount;
                            if (decimal.TryParse(dataRow["CreditAmount"].ToString(), out creditAmount))
                            {
                                totalCredit = totalCredit + creditAmount;
                            }
                        }
                    }
                    string localCurrencyTotalDebit = stringUtility.GetLocalCurrencyData(totalDebit);
                    string localCurrencyTotalCredit = stringUtility.GetLocalCurrencyData(totalCredit);
                    lblTotalDebit.Text = "Total Debit: " + localCurrencyTotalDebit;
                    lblTotalCredit.Text = "Total Credit: " + localCurrencyTotalCredit;
                    // Closing Balance
                    closingBalance = openingBalance - totalDebit + totalCredit;
                    // Example: an opening balance of 1000 with debits of 300 and credits of 200
                    // gives 1000 - 300 + 200 = 900, shown as 900 Cr. With debits of 1500 the
                    // result is -300, shown as 300 Dr.
                    if (closingBalance < 0)
                    {
                        Dr_Cr = "Dr";
                    }
                    else
                    {
                        Dr_Cr = "Cr";
                    }
                    decimal showClosingBalance = Math.Abs(closingBalance);
                    string localCurrencyClosingBalance = stringUtility.GetLocalCurrencyData(showClosingBalance);
                    lblClosingBalance.Text = "Closing Balance: " + localCurrencyClosingBalance + " " + Dr_Cr;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating summary. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Runs after each Open (from Load, Reset and Load Failed Entries). It makes the first
        /// sheet active, sizes its rows, and reapplies validations, formats, handlers and the
        /// summary.
        /// </summary>
        private void bankOrCashSpreadSheet_WorkbookLoaded(object sender, Syncfusion.Windows.Forms.Spreadsheet.Helpers.WorkbookLoadedEventArgs args)
        {
            try
            {
                if (bankOrCashSpreadSheet.Workbook != null && bankOrCashSpreadSheet.Workbook.Worksheets != null && bankOrCashSpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    bankOrCashSpreadSheet.ActiveSheet = bankOrCashSpreadSheet.Workbook.Worksheets[0];
                    SetSheetMaxRowCount();
                }
                // The setup chain runs when the loaded workbook has at least one sheet.
                if (args.GridCollection != null && args.GridCollection.Count > 0)
                {
                    // Status fills are reset before validations and formats are applied, and
                    // LoadBankEntities comes last, so imported rows land in a grid that is already
                    // set up.
                    ResetStatusColumnBackColor();
                    SetDataTypeOnSheet();
                    PopulateSummary();
                    SetCellChangedEvents();
                    SetNumberFormat();
                    LoadBankEntities();
                }
                if (bankOrCashSpreadSheet.Workbook != null && bankOrCashSpreadSheet.Workbook.Worksheets != null && bankOrCashSpreadSheet.Workbook.Worksheets.Count > 0 && !string.IsNullOrWhiteSpace(bankOrCashSpreadSheet.Workbook.Worksheets[0].Name))
                {
                    // Selects the first sheet by name so the visible tab matches ActiveSheet.
                    bankOrCashSpreadSheet.SetActiveSheet(bankOrCashSpreadSheet.Workbook.Worksheets[0].Name);
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Excetpion while handling workbook loaded event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Writes BankStatementEntities into the grid when the grid has more rows than there are
        /// entities. Otherwise it exports them to a CSV import sheet and offers to open it.
        /// </summary>
        private void LoadBankEntities()
        {
            try
            {
                if (BankStatementEntities != null && BankStatementEntities.Any())
                {
                    // Example with the default of 1001 rows: 1500 entities make GetMaxRowCount
                    // return 1510, and since 1500 < 1510 they are written into the grid. Exactly
                    // 1001 entities leave 1001 rows, so they take the export path instead.
                    if (BankStatementEntities.Count < bankOrCashSpreadSheet.ActiveGrid.RowCount)
                    {
                        _logger.Info("Start importing the bank statements.");
                        PopulateBankStatementsFromImportedData();
                    }
                    else
                    {
                        string importSheetPath = GenerateSheetToImportData();

                        if (MessageBox.Show("Bank Statment Import Sheet is successfully created at " + importSheetPath + ".. Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                        {
                            Process.Start(importSheetPath);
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
        /// Returns the row count the grid is sized to: the default row count, or the entity count
        /// plus 10 when there are more entities than that. For example, 1200 entities with a
        /// default of 1001 give 1210.
        /// </summary>
        private int GetMaxRowCount()
        {
            try
            {
                if (BankStatementEntities != null && BankStatementEntities.Any() && BankStatementEntities.Count() > bankOrCashSpreadSheet.DefaultRowCount)
                {
                    return BankStatementEntities.Count() + 10;
                }
                return bankOrCashSpreadSheet.DefaultRowCount;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting max row count. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void SetSheetMaxRowCount()
        {
            try
            {
                if (bankOrCashSpreadSheet.Workbook != null && bankOrCashSpreadSheet.Workbook.Worksheets != null && bankOrCashSpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    IWorksheet workbook = bankOrCashSpreadSheet.Workbook.Worksheets[0];
                    int maxRowCount = GetMaxRowCount();
                    // Sets the count on both the named grid in GridCollection and the active grid.
                    bankOrCashSpreadSheet.GridCollection[workbook.Name].RowCount = maxRowCount;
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
        /// Writes the imported entities to AppDataFolder\Import\BankStatement_ followed by a
        /// timestamp and .csv, and returns that path.
        /// </summary>
        private string GenerateSheetToImportData()
        {
            try
            {
                DataTable dt = GenerateDataTable();
                foreach (BankStatementEntity bankStatementEntity in BankStatementEntities)
                {
                    DataRow dataRow = dt.NewRow();
                    // Dates are written as text with the day, the abbreviated month and a
                    // two-digit year.
                    dataRow["Date"] = bankStatementEntity.TransactionDate.ToString("dd-MMM-yy");
                    dataRow["Ledger_Name"] = bankStatementEntity.LedgerName;
                    dataRow["Deposit"] = bankStatementEntity.Deposit?.ToString();
                    dataRow["Withdrawl"] = bankStatementEntity.Withdrawal?.ToString();
                    dataRow["Narration"] = bankStatementEntity.Narration;
                    dataRow["Instrument_Number"] = bankStatementEntity.InstrumentNumber;
                    dataRow["Instrument_Date"] = bankStatementEntity.InstrumentDate?.ToString("dd-MMM-yy");
                    dataRow["Instrument_Bank_Name"] = bankStatementEntity.InstrumentBankName;
                    dt.Rows.Add(dataRow);
                }
                string outputFolder = Path.Combine(AppDataFolder, "Import");
                string outputFileName = "BankStatement_" + DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                outputFolder = Path.Combine(outputFolder, outputFileName);
                uiHelper.Export(outputFolder, dt);
                return outputFolder;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while generating sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Column layout of the import sheet: Deposit and Withdrawl are decimal columns, and the
        /// rest are text.
        /// </summary>
        private DataTable GenerateDataTable()
        {
            try
            {
                DataTable dataTable = new DataTable()
                {
                    Columns =
                    {
                        new DataColumn("Date", typeof(string)),
                        new DataColumn("Ledger_Name", typeof(string)),
                        new DataColumn("Deposit", typeof(decimal)),
                        new DataColumn("Withdrawl", typeof(decimal)),
                        new DataColumn("Narration", typeof(string)),
                        new DataColumn("Instrument_Number", typeof(string)),
                        new DataColumn("Instrument_Date", typeof(string)),
                        new DataColumn("Instrument_Bank_Name", typeof(string)),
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
        /// Hooks editing, paste, key and scroll handlers to the current grid and sheet;
        /// WorkbookLoaded calls this after each Open.
        /// </summary>
        private void SetCellChangedEvents()
        {
            this.bankOrCashSpreadSheet.ActiveGrid.CurrentCellBeginEdit += new Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellBeginEditEventHandler(this.ActiveGrid_CurrentCellBeginEdit);
            this.bankOrCashSpreadSheet.ActiveGrid.CurrentCellEndEdit += new Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellEndEditEventHandler(this.ActiveGrid_CurrentCellEndEdit);
            bankOrCashSpreadSheet.ActiveSheet.CellValueChanged += new Syncfusion.XlsIO.Implementation.RangeImpl.CellValueChangedEventHandler(this.ActiveSheet_CellValueChanged);
            this.bankOrCashSpreadSheet.CopyPaste.Pasted += new Syncfusion.Windows.Forms.Spreadsheet.Helpers.SpreadsheetPastedEventHandler(this.CopyPaste_Pasted);
            this.bankOrCashSpreadSheet.ActiveGrid.PreviewKeyDown += new PreviewKeyDownEventHandler(this.ActiveGrid_PreviewKeyDown);
            bankOrCashSpreadSheet.ActiveGrid.VScrollBar.ValueChanged += new System.EventHandler(this.VScrollBar_ValueChanged);
        }

        /// <summary>
        /// Grows the sheet as the user scrolls. When the next scroll line comes within 20 rows of
        /// the end, 500 rows are appended, and the validations, ledger dropdown file, summary and
        /// number formats are reapplied.
        /// </summary>
        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                int gridRowSize = Convert.ToInt32("500");
                int paddingRowSize = Convert.ToInt32("20");
                int scrollLineIndex;
                double offset;

                bankOrCashSpreadSheet.ActiveGrid.ScrollRows.GetScrollLineIndex(out scrollLineIndex, out offset);

                // Example: with 1001 grid rows, a next scroll line index of 981 or more triggers
                // growth.
                if (bankOrCashSpreadSheet.ActiveGrid.ScrollRows.GetNextScrollLineIndex(scrollLineIndex) >= bankOrCashSpreadSheet.ActiveGrid.RowCount - paddingRowSize)
                {
                    // Rows are added to both the worksheet and the grid model so the two keep the
                    // same length.
                    bankOrCashSpreadSheet.ActiveSheet.InsertRow(bankOrCashSpreadSheet.ActiveGrid.RowCount, gridRowSize);
                    bankOrCashSpreadSheet.ActiveGrid.Model.InsertRows(bankOrCashSpreadSheet.ActiveGrid.RowCount, gridRowSize);
                    SetDataTypeOnSheet();
                    SetCustomerNameDropdownValues();
                    PopulateSummary();
                    SetNumberFormat();
                    bankOrCashSpreadSheet.Invalidate();
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling vsscroll bar value changed event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Grid keyboard shortcuts: Ctrl+Shift+plus inserts a row at the current cell,
        /// Ctrl+Shift+minus deletes that row, and Alt+D copies the value from the cell above.
        /// </summary>
        private void ActiveGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                // The long OR of Keys flags equals Keys.Oemplus (1+2+8+16+32+128 = 187). This
                // matches Ctrl+Shift with either the main-keyboard plus key or the keypad Add key.
                if (e.KeyData == (Keys.LButton | Keys.RButton | Keys.Back | Keys.ShiftKey | Keys.Space | Keys.F17 | Keys.Shift | Keys.Control)
                    || e.KeyData == (Keys.Add | Keys.Shift | Keys.Control))
                {
                    bankOrCashSpreadSheet.ActiveSheet.InsertRow(bankOrCashSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    bankOrCashSpreadSheet.ActiveGrid.Model.InsertRows(bankOrCashSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }
                // Likewise, 1+4+8+16+32+128 = 189 is Keys.OemMinus, matched with Ctrl+Shift
                // alongside the keypad Subtract form.
                if (e.KeyData == (Keys.LButton | Keys.MButton | Keys.Back | Keys.ShiftKey | Keys.Space | Keys.F17 | Keys.Shift | Keys.Control)
                    || e.KeyData == (Keys.Subtract | Keys.Shift | Keys.Control))
                {
                    bankOrCashSpreadSheet.ActiveSheet.DeleteRow(bankOrCashSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    bankOrCashSpreadSheet.ActiveGrid.Model.RemoveRows(bankOrCashSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }
                if (e.KeyData == (Keys.D | Keys.Alt))
                {
                    int rowIndex = bankOrCashSpreadSheet.ActiveGrid.CurrentCell.RowIndex;
                    int columnIndex = bankOrCashSpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;
                    // Row 1 has nothing above it, so Alt+D does nothing there.
                    if (rowIndex > 1)
                    {
                        var cellValue = bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex - 1, columnIndex].Value;
                        bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = cellValue;
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling preview key down event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// When run-time checks are on, checks a changed data cell's ledger name and updates the
        /// running totals with the new value.
        /// </summary>
        private void ActiveSheet_CellValueChanged(object sender, Syncfusion.XlsIO.Implementation.CellValueChangedEventArgs e)
        {
            try
            {
                if (!doRunTimeChecks)
                {
                    return;
                }
                // If the code is running on other method of already trigered cell value changed event then stop the process here
                if (cellValueChangedEventTriggered)
                {
                    return;
                }
                // Header rows 1 and 2 are ignored.
                if (e.Range.Row < actualStartDataRow)
                {
                    return;
                }
                // This flag blocks nested CellValueChanged handling while this handler is running.
                // It is cleared again at the end, or in the catch block when the work throws.
                cellValueChangedEventTriggered = true;
                // HighlightMissingLedgerName acts only when this cell's column header is
                // Ledger_Name, so it ignores values from other columns.
                string ledgerName = bankOrCashSpreadSheet.ActiveSheet.Range[e.Range.Row, e.Range.Column].Value;
                HighlightMissingLedgerName(e.Range.Row, e.Range.Column, ledgerName);
                // The event's new value is passed on because PopulateRunningSummary adds it in
                // place of the edited row's stored text.
                string newValue = e.NewValue != null ? e.NewValue.ToString() : string.Empty;
                PopulateRunningSummary(e.Range.Row, e.Range.Column, newValue);
                cellValueChangedEventTriggered = false;
            }
            catch (Exception ex)
            {
                cellValueChangedEventTriggered = false;
                string errorMessage = "Exception while handling cell value changed event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// After a paste into data rows, runs the ledger check and the running summary for every
        /// pasted cell.
        /// </summary>
        private void CopyPaste_Pasted(object sender, Syncfusion.Windows.Forms.Spreadsheet.Helpers.SpreadsheetPastedEventArgs e)
        {
            try
            {
                // A paste that starts above row 3 is ignored entirely, even when it extends into
                // data rows.
                if (e.TargetRange.Top < actualStartDataRow)
                {
                    return;
                }
                if (!doRunTimeChecks)
                {
                    return;
                }
                // Only cell ranges are handled; whole-row and whole-column pastes are skipped.
                if (e.TargetRange.IsCells)
                {
                    int topRow = e.TargetRange.Top;
                    int bottomRow = e.TargetRange.Bottom;
                    int leftColumn = e.TargetRange.Left;
                    int rightColumn = e.TargetRange.Right;

                    for (int rowIndex = topRow; rowIndex <= bottomRow; rowIndex++)
                    {
                        for (int columnIndex = leftColumn; columnIndex <= rightColumn; columnIndex++)
                        {
                            string ledgerName = bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                            HighlightMissingLedgerName(rowIndex, columnIndex, ledgerName);
                            // The cell's display text serves as both the ledger name and the new
                            // amount; each helper ignores it unless the column header matches.
                            PopulateRunningSummary(rowIndex, columnIndex, ledgerName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling paste event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Runs the same checks when an in-place edit ends, using the value now stored in the cell.
        /// </summary>
        private void ActiveGrid_CurrentCellEndEdit(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellEndEditEventArgs e)
        {
            try
            {
                if (e.RowcolumnIndex.RowIndex < actualStartDataRow)
                {
                    return;
                }
                if (!doRunTimeChecks)
                {
                    return;
                }

                string ledgerName = bankOrCashSpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].Value;
                HighlightMissingLedgerName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, ledgerName);
                string newValue = bankOrCashSpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].DisplayText;
                PopulateRunningSummary(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling cell end edit event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Adds a missing-ledger comment to a Ledger_Name cell whose text matches no cached ledger
        /// (ignoring case). When the text does match, or is blank, any existing comment is removed.
        /// </summary>
        private void HighlightMissingLedgerName(int currentRowIndex, int currentColumnIndex, string ledgerName)
        {
            try
            {
                if ("Ledger_Name".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[1, currentColumnIndex].Value))
                {
                    // Without an ALL cache, nothing is checked.
                    if (ledgersMap.ContainsKey("ALL"))
                    {
                        List<Ledger> ledgers = ledgersMap["ALL"];
                        bool found = false;
                        foreach (Ledger ledger in ledgers)
                        {
                            // A blank name counts as found on the first ledger examined, so blank
                            // cells are not flagged while the list has any entries.
                            if (string.IsNullOrWhiteSpace(ledgerName) || (ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && ledgerName.ToUpper().Equals(ledger.Name.ToUpper())))
                            {
                                found = true;
                                break;
                            }
                        }

                        if (!found)
                        {
                            bankOrCashSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                            bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                        else
                        {
                            if (bankOrCashSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                            {
                                bankOrCashSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                                bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                            }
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
        /// Updates the summary labels while editing: it counts records up to the last non-blank row
        /// and recomputes the total of the edited amount column.
        /// </summary>
        private void PopulateRunningSummary(int currentRowIndex, int currentColumnIndex, string newValue)
        {
            try
            {
                int totalNumberOfRows = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int totalNumberOfColumns = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                int endDataRow = actualStartDataRow - 1;

                // endDataRow ends as the last non-blank row. With data anywhere in rows 3 to 7 it
                // becomes 7, and the count shown is 7 - 3 + 1 = 5; with no data it stays 2 and the
                // count is 0.
                for (int i = actualStartDataRow; i < totalNumberOfRows + 1; i++)
                {
                    if (!bankOrCashSpreadSheet.ActiveSheet.Range[i, 1, i, totalNumberOfColumns].IsBlank)
                    {
                        endDataRow = i;
                    }
                }

                lblTotalRecord.Text = "Total Records: " + (endDataRow - actualStartDataRow + 1).ToString();

                // For credit
                if ("Payment/Withdrawal".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[1, currentColumnIndex].Value))
                {
                    int currentTotalNumberOfRows = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                    totalCredit = 0;
                    for (int rowIndex = actualStartDataRow; rowIndex < currentTotalNumberOfRows; rowIndex++)
                    {
                        decimal currentValue;
                        // The edited row's stored text is skipped and newValue is added instead,
                        // so the total uses the value the caller passed for that row.
                        if (rowIndex != currentRowIndex && decimal.TryParse(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, currentColumnIndex].DisplayText, out currentValue))
                        {
                            totalCredit = totalCredit + currentValue;
                        }
                    }
                    decimal creditValue;
                    if (decimal.TryParse(newValue, out creditValue))
                    {
                        totalCredit = totalCredit + creditValue;
                    }

                    string localCurrencyTotalCredit = stringUtility.GetLocalCurrencyData(totalCredit);
                    lblTotalCredit.Text = "Total Credit: " + localCurrencyTotalCredit;
                }
                else if ("Receipt/Deposit".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[1, currentColumnIndex].Value))
                {
                    int currentTotalNumberOfRows = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                    totalDebit = 0;
                    for (int rowIndex = actualStartDataRow; rowIndex < currentTotalNumberOfRows; rowIndex++)
                    {
                        decimal currentValue;
                        if (rowIndex != currentRowIndex && decimal.TryParse(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, currentColumnIndex].DisplayText, out currentValue))
                        {
                            totalDebit = totalDebit + currentValue;
                        }
                    }
                    decimal debitValue;
                    if (decimal.TryParse(newValue, out debitValue))
                    {
                        totalDebit = totalDebit + debitValue;
                    }

                    string localCurrencyTotalDebit = stringUtility.GetLocalCurrencyData(totalDebit);
                    lblTotalDebit.Text = "Total Debit: " + localCurrencyTotalDebit;
                }
                // The closing balance reuses openingBalance from the last PopulateSummary together
                // with both totals, of which only one was recomputed above.
                closingBalance = openingBalance - totalDebit + totalCredit;
                string Dr_Cr = "Dr";
                if (closingBalance < 0)
                {
                    Dr_Cr = "Dr";
                }
                else
                {
                    Dr_Cr = "Cr";
                }
                decimal showClosingBalance = Math.Abs(closingBalance);
                string localCurrencyClosingBalance = stringUtility.GetLocalCurrencyData(showClosingBalance);
                lblClosingBalance.Text = "Closing Balance: " + localCurrencyClosingBalance + " " + Dr_Cr;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating running summary. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Status and StatusComments are written by the upload, so edits to those columns are
        /// cancelled; the header is read from row 1 of the edited column.
        /// </summary>
        private void ActiveGrid_CurrentCellBeginEdit(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellBeginEditEventArgs e)
        {
            try
            {
                if ("Status".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[1, e.RowcolumnIndex.ColumnIndex].Value)
                   || "StatusComments".Equals(bankOrCashSpreadSheet.ActiveSheet.Range[1, e.RowcolumnIndex.ColumnIndex].Value))
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while cell begin edit. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Gives both amount columns the "0.00" format from row 3 up to just before the grid row
        /// count, so 1234.5 displays as 1234.50.
        /// </summary>
        private void SetNumberFormat()
        {
            try
            {
                int totalNumberOfRows = bankOrCashSpreadSheet.ActiveGrid.RowCount;

                int numberOfColumns = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                for (int j = 0; j < numberOfColumns; j++)
                {
                    if ("Payment/Withdrawal".Equals(bankOrCashSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        creditAmountColumnIndex = j + 1;
                    }
                    if ("Receipt/Deposit".Equals(bankOrCashSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        debitAmountColumnIndex = j + 1;
                    }
                }
                if (creditAmountColumnIndex != -1 && debitAmountColumnIndex != -1)
                {
                    for (int rowIndex = actualStartDataRow; rowIndex < totalNumberOfRows; rowIndex++)
                    {
                        bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, creditAmountColumnIndex].NumberFormat = "0.00";
                        bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, debitAmountColumnIndex].NumberFormat = "0.00";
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
        /// Reapplies the date and amount validations when the grid has rows.
        /// </summary>
        private void SetDataTypeOnSheet()
        {
            try
            {
                if (bankOrCashSpreadSheet.ActiveGrid.RowCount > 0)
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
        /// Adds decimal validation to each Payment/Withdrawal and Receipt/Deposit cell from row 3
        /// to the grid row count. A missing column shows a message and returns without throwing.
        /// </summary>
        private void SetPaymentReceiptColumnDataType()
        {
            try
            {
                if (bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int totalNumberOfRows = bankOrCashSpreadSheet.ActiveGrid.RowCount;

                int numberOfColumns = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for (int j = 0; j < numberOfColumns; j++)
                {
                    if ("Payment/Withdrawal".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        creditAmountColumnIndex = j + 1;
                    }
                    if ("Receipt/Deposit".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        debitAmountColumnIndex = j + 1;
                    }
                }

                if (creditAmountColumnIndex == -1)
                {
                    ShowErrorMessage("Payment/Withdrawal column does not exists.", true);
                    return;
                }
                if (debitAmountColumnIndex == -1)
                {
                    ShowErrorMessage("Receipt/Deposit column does not exists.", true);
                    return;
                }
                for (int rowIndex = 3; rowIndex < totalNumberOfRows + 1; rowIndex++)
                {
                    IDataValidation creditAmount = bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, creditAmountColumnIndex].DataValidation;
                    creditAmount.AllowType = ExcelDataType.Decimal;
                    creditAmount.ErrorBoxText = "Only Decimal Values are allowed.";
                    creditAmount.ErrorBoxTitle = "Error";
                    creditAmount.ErrorStyle = ExcelErrorStyle.Stop;
                    creditAmount.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    // The lower bound is decimal.MinValue, so any decimal is accepted; the Stop
                    // box rejects entries that are not decimals.
                    creditAmount.FirstFormula = decimal.MinValue.ToString();
                    creditAmount.ShowPromptBox = true;

                    IDataValidation debitAmount = bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, debitAmountColumnIndex].DataValidation;
                    debitAmount.AllowType = ExcelDataType.Decimal;
                    debitAmount.ErrorBoxText = "Only Decimal Values are allowed.";
                    debitAmount.ErrorBoxTitle = "Error";
                    debitAmount.ErrorStyle = ExcelErrorStyle.Stop;
                    debitAmount.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    debitAmount.FirstFormula = decimal.MinValue.ToString();
                    debitAmount.ShowPromptBox = true;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting invoice date column data type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Adds date validation to the Date and Instrument_Date cells from row 3 to the grid row
        /// count; a missing column shows a message and returns.
        /// </summary>
        private void SetDateAndInstrumentDateColumnDataType()
        {
            try
            {
                if (bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int totalNumberOfRows = bankOrCashSpreadSheet.ActiveGrid.RowCount;

                int numberOfColumns = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for (int j = 0; j < numberOfColumns; j++)
                {
                    if ("Date".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        dateColumnIndex = j + 1;
                    }
                    if ("Instrument_Date".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        instrumentDateColumnIndex = j + 1;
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
                for (int rowIndex = 3; rowIndex < totalNumberOfRows + 1; rowIndex++)
                {
                    IDataValidation invoiceDateValidation = bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, dateColumnIndex].DataValidation;
                    invoiceDateValidation.AllowType = ExcelDataType.Date;
                    invoiceDateValidation.ErrorBoxText = "Only Date values are allowed.";
                    invoiceDateValidation.ErrorBoxTitle = "Error";
                    invoiceDateValidation.ErrorStyle = ExcelErrorStyle.Stop;
                    invoiceDateValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    // A lower bound of 1, the first spreadsheet date serial, lets any date through
                    // while rejecting text that is not a date.
                    invoiceDateValidation.FirstFormula = "1";
                    invoiceDateValidation.ShowPromptBox = true;

                    IDataValidation instrumentDateValidation = bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, instrumentDateColumnIndex].DataValidation;
                    instrumentDateValidation.AllowType = ExcelDataType.Date;
                    instrumentDateValidation.ErrorBoxText = "Only Date values are allowed.";
                    instrumentDateValidation.ErrorBoxTitle = "Error";
                    instrumentDateValidation.ErrorStyle = ExcelErrorStyle.Stop;
                    instrumentDateValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    instrumentDateValidation.FirstFormula = "1";
                    instrumentDateValidation.ShowPromptBox = true;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting invoice date column data type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Saves and rereads the grid the same way the main pipeline does. It then marks blank
        /// Ledger_Name cells and every ledger name missing from the ALL cache, and collects the
        /// unknown names in invalidInputLedgers. Returns false when anything is marked or a step
        /// fails; ledgersMap["ALL"] must be loaded.
        /// </summary>
        private bool PopulateInvalidLedgers(out string errorMessage)
        {
            try
            { 
                invalidInputLedgers.Clear();
                // Save input file
                string inputFolder = Path.Combine(AppDataFolder, "Input");
                string inputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                inputFolder = Path.Combine(inputFolder, inputFileName);
                // Saves again so the check reads the grid as it is now, including any ledger names
                // filled by run-time actions.
                SaveInputFile(inputFolder);

                EntityMetadata.FilePath = inputFolder;
                // Set PreProcessors
                SetPreProcessors();

                // Create Table Schema
                ResultDataTable = PreProcessorLoader.CreateTableSchema();

                // Validate Input File
                if (!PreProcessorLoader.ValidateInput(ResultDataTable, out errorMessage))
                {
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }
                // Read Data
                PreProcessorLoader.ReadData(ResultDataTable, inputFolder);

                // Populate Summary
                PopulateSummary();

                // Clears every comment before marking. On the verify path this runs only after
                // ValidateInputDataAndSetError has passed, so no earlier markings are lost.
                bankOrCashSpreadSheet.ActiveSheet.Comments.Clear();

                bankOrCashSpreadSheet.ActiveGrid.Invalidate();

                bool isValid = true;
    
                ledgerNameColumnIndex = -1;
                int totalNumberOfRows = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                // A sheet with fewer than two used rows is rejected with the message below.
                if (totalNumberOfRows < 2)
                {
                    errorMessage = "Purchase With Inventory sheet is invalid and has does not have column values.";
                    return false;
                }

                int numberOfColumns = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int j = 0; j < numberOfColumns; j++)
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
                int numberOfRows = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                for (int i = 3; i < numberOfRows + 1; i++)
                {
                    if (bankOrCashSpreadSheet.ActiveSheet.Range[i, 1, i, numberOfColumns].IsBlank)
                    {
                        break;
                    }

                    if (string.IsNullOrWhiteSpace(bankOrCashSpreadSheet.ActiveSheet.Range[i, ledgerNameColumnIndex].DisplayText))
                    {
                        bankOrCashSpreadSheet.ActiveSheet.Range[i, ledgerNameColumnIndex].AddComment().Text = "Kindly select valid ledger name.";
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(i, ledgerNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }
                }

                // Input names from the loader and cached names are compared upper-cased, and
                // Except also removes duplicates. For inputs "Abc", "XYZ" and "xyz" against a
                // cache holding "ABC", the missing set is {"XYZ"}.
                List<string> inputPurchasePartyLedgerNames = PreProcessorLoader.GetInputLedgers().SelectMany(d => d.Value).Select(l => l.ToUpper()).ToList();
                List<string> purchasePartyNameLedgers = ledgersMap["ALL"].Select(l => l.Name.ToUpper()).ToList();
                List<string> missingInputs = inputPurchasePartyLedgerNames.Except(purchasePartyNameLedgers).ToList();
                for (int i = 3; i <= numberOfRows; i++)
                {
                    if (bankOrCashSpreadSheet.ActiveSheet.Range[i, 1, i, numberOfColumns].IsBlank)
                    {
                        break;
                    }
                    string ledgerName = bankOrCashSpreadSheet.ActiveSheet.Range[i, ledgerNameColumnIndex].DisplayText;
                    // A row is marked when its upper-cased name is in the missing set; only
                    // non-blank names are collected for creation.
                    if (missingInputs.Contains(ledgerName.ToUpper()))
                    {
                        if (!string.IsNullOrWhiteSpace(ledgerName))
                        {
                            invalidInputLedgers.Add(ledgerName);
                        }
                        bankOrCashSpreadSheet.ActiveSheet.Range[i, ledgerNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(i, ledgerNameColumnIndex);
                        isValid = false;
                    }
                }
                return isValid;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating invalid ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private bool ValidateAndCreateLedgers(out string errorMessage)
        {
            try
            {
                bool isValid = PopulateInvalidLedgers(out errorMessage);
                if (invalidInputLedgers != null && invalidInputLedgers.Count() > 0)
                {
                    invalidInputLedgers = invalidInputLedgers.Distinct().ToList();

                    // Ask user for creating the ledgers
                    if (MessageBox.Show(string.Format("{0} ledgers are not available in Tally. Do you want to create it?", invalidInputLedgers.Count()), "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        List<LedgerCreation> newLedgerCreations = invalidInputLedgers.Select(l => new LedgerCreation { Name = l, Parent = "Sundry Debtors" }).ToList();

                        CreateNewLedgerForm createPurchasePartyNameLedgersForm = new CreateNewLedgerForm
                            (
                            uiHelper,
                            EntityMetadata,
                            newLedgerCreations
                            );
                        createPurchasePartyNameLedgersForm.NewLedgerCreated += new EventHandler(CreatePurchasePartyNameLedgersForm_NewLedgerCreated);
                        createPurchasePartyNameLedgersForm.Show();
                        return false;
                    }
                }
                else
                {
                    ShowSuccessMessage("There are no missing supplier name ledgers.");
                }
                return isValid;
            }
            catch (DuplicateColumnException dex)
            {
                string exceptionMessage = "Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(dex);
                _logger.Error(exceptionMessage);
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validation supplier name ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// After new ledgers are created, reloads the ALL cache, rewrites the dropdown sheet in the
        /// template file, and rechecks every Ledger_Name cell in the grid.
        /// </summary>
        private void CreatePurchasePartyNameLedgersForm_NewLedgerCreated(object sender, EventArgs e)
        {
            try
            {
                if (ledgersMap.ContainsKey("ALL"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    // The cache is reloaded only when an ALL entry exists; otherwise it stays
                    // absent, and neither the dropdown writer nor the recheck below does anything.
                    ledgersMap["ALL"] = ledgerBL.GetAllLedgers();
                }

                SetCustomerNameDropdownValues();

                HighlightMissingLedgerNames();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while reloading purchase party name ledgers after creating new ledgers successfully. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// When the bank changes, rereads the sheet through the pipeline so the summary shows the
        /// new bank's balance, and reloads the narration map for the new ledger id. Nothing happens
        /// when the sheet has no used columns.
        /// </summary>
        private void multiColumnBankNameComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (bankOrCashSpreadSheet.ActiveSheet.UsedRange.Columns.Count() > 0)
                {
                    if (multiColumnBankNameComboBox.SelectedValue == null || string.IsNullOrWhiteSpace(multiColumnBankNameComboBox.SelectedValue.ToString()))
                    {
                        ShowErrorMessage("Please select the bank name.", true);
                        return;
                    }

                    LedgerViewModel selectedBank = multiColumnBankNameComboBox.SelectedItem as LedgerViewModel;
                    if (selectedBank == null)
                    {
                        ShowErrorMessage("Please select the bank name.", true);
                        return;
                    }

                    EntityMetadata.BankName = selectedBank.Name.ToString();

                    // Save input file
                    string inputFolder = Path.Combine(AppDataFolder, "Input");
                    string inputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                    inputFolder = Path.Combine(inputFolder, inputFileName);
                    SaveInputFile(inputFolder);

                    EntityMetadata.FilePath = inputFolder;
                    // Set PreProcessors
                    SetPreProcessors();

                    // Create Table Schema
                    ResultDataTable = PreProcessorLoader.CreateTableSchema();

                    // Validate Input File
                    if (!PreProcessorLoader.ValidateInput(ResultDataTable, out string errorMessage))
                    {
                        ShowErrorMessage(errorMessage, true);
                        return;
                    }
                    // Read Data
                    PreProcessorLoader.ReadData(ResultDataTable, inputFolder);

                    // Populate Summary
                    PopulateSummary();

                    // Narrations are keyed by BankLedgerId, so the map is reloaded for the newly
                    // selected bank.
                    PopulateNarrationLedgerMap();
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling multi column bank name combo box selected index changed. Exception : " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Offers to save when the sheet holds unsaved data. A failed or cancelled save keeps the
        /// form open, while answering No closes it without saving.
        /// </summary>
        private void BankOrCashForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                IUIHelper uiHelper = new UIHelper();
                // A new UIHelper, separate from the injected one, performs both the unsaved-data
                // check and the save.
                if (uiHelper.HasWorkSheetUnSavedData(bankOrCashSpreadSheet, actualStartDataRow - 3, actualStartDataRow))
                {
                    if (DialogResult.Yes.Equals(MessageBox.Show("File contains unsaved data. Do you want to save it?", "Save Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Warning)))
                    {
                        if (uiHelper.SaveXlsxFile(bankOrCashSpreadSheet))
                        {
                            ShowSuccessMessage("File is saved successfully.");
                        }
                        else
                        {
                            e.Cancel = true; // Not Save (Or) Cancel, Stopping the form from being closed.
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling form closing event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Bulk form of HighlightMissingLedgerName: rechecks the Ledger_Name of every non-blank
        /// data row, from row 3 up to one before the used row count, against the ALL cache.
        /// </summary>
        private void HighlightMissingLedgerNames()
        {
            try
            {
                int totalNumberOfRows = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (totalNumberOfRows > 0)
                {
                    // Get Ledger_Name column index
                    int numberOfColumns = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    for (int j = 0; j < numberOfColumns; j++)
                    {
                        if ("Ledger_Name".Equals(bankOrCashSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                        {
                            ledgerNameColumnIndex = j + 1;
                        }
                    }

                    if (ledgerNameColumnIndex != -1)
                    {
                        for (int i = actualStartDataRow; i < totalNumberOfRows; i++)
                        {
                            if (!bankOrCashSpreadSheet.ActiveSheet.Range[i, 1, i, numberOfColumns].IsBlank)
                            {
                                string ledgerName = bankOrCashSpreadSheet.ActiveSheet.Range[i, ledgerNameColumnIndex].Value;
                                if (ledgersMap.ContainsKey("ALL"))
                                {
                                    List<Ledger> ledgers = ledgersMap["ALL"];
                                    bool found = false;
                                    foreach (Ledger ledger in ledgers)
                                    {
                                        if (string.IsNullOrWhiteSpace(ledgerName) || (ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && ledgerName.ToUpper().Equals(ledger.Name.ToUpper())))
                                        {
                                            found = true;
                                            break;
                                        }
                                    }
                                    if (!found)
                                    {
                                        bankOrCashSpreadSheet.ActiveSheet.Range[i, ledgerNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(i, ledgerNameColumnIndex);
                                    }
                                    else
                                    {
                                        if (bankOrCashSpreadSheet.ActiveSheet.Range[i, ledgerNameColumnIndex].Comment != null)
                                        {
                                            bankOrCashSpreadSheet.ActiveSheet.Range[i, ledgerNameColumnIndex].Comment.Remove();
                                            bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(i, ledgerNameColumnIndex);
                                        }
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
        /// Keeps doRunTimeChecks in step with the checkbox, which Load unchecks.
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
                ShowErrorMessage(errorMessage, false);
            }
        }

        #region Progress Bar

        /// <summary>
        /// Text state for the progress bar. ActionName labels the work, TotalRecordsCount is the
        /// total shown, and IsFullMessage shows ActionName alone.
        /// </summary>
        public string ActionName { get; set; }
        public int TotalRecordsCount { get; set; }
        public bool IsFullMessage { get; set; }

        /// <summary>
        /// Errors are only logged, so a progress update that fails does not stop an upload.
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
        /// Replaces the bar's text on each value change; the designer sets a Custom text style, so
        /// e.Text is what shows.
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
                    // Example: an upload of 10 rows after 3 increments reads "Upload: 3 out of 10
                    // records are processed."; at 10 the text gains "Refreshing..".
                    e.Text = string.Format("{0}: {1} out of {2} records are processed.", ActionName, progressBar.Value.ToString(), TotalRecordsCount);
                }
                else
                {
                    e.Text = string.Format("{0}: {1} out of {2} records are processed. Refreshing..", ActionName, progressBar.Value.ToString(), TotalRecordsCount);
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
                ActionName = actionName;
                TotalRecordsCount = totalRecordsCount;
                IsFullMessage = isFullMessage;
                // The maximum follows the row count, so each IncrementProgressBarValue(1) moves
                // the bar by one row's share.
                progressBar.Maximum = totalRecordsCount;
                progressBar.Value = 0;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Returns the bar to its idle text, shown on its own because IsFullMessage is set first.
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

        #endregion Progress Bar

        /// <summary>
        /// Trims surrounding spaces from each value in the named column, from row 3 down to the
        /// first fully blank row. Only "Ledger_Name" is handled; any other name finds no column.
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

                int numberOfColumns = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                int columnIndex = -1;

                for (int j = 0; j < numberOfColumns; j++)
                {
                    if ("Ledger_Name".Equals(columnName) && "Ledger_Name".Equals(bankOrCashSpreadSheet.ActiveSheet.Rows[0].Columns[j].DisplayText))
                    {
                        columnIndex = j + 1;
                        break;
                    }
                }

                if (columnIndex != -1)
                {
                    int numberOfRows = bankOrCashSpreadSheet.ActiveGrid.RowCount;
                    for (int rowIndex = actualStartDataRow; rowIndex < numberOfRows + 1; rowIndex++)
                    {
                        // Stops at the first fully blank row, so values after a gap are left
                        // untrimmed.
                        if (bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, numberOfColumns].IsBlank)
                        {
                            break;
                        }

                        string columnValue = bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                        if (columnValue != null)
                        {
                            bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = columnValue.Trim();
                            bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while triming inventory name. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                // Unlike most helpers, this one shows the error itself instead of rethrowing, so
                // verification continues with untrimmed values.
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Lists narrations from rows whose Ledger_Name is blank and whose narration no map key can
        /// fill; the mapping form offers these narrations.
        /// </summary>
        private List<string> GetCurrentNarrationsWithMissingLedger()
        {
            try
            {
                List<string> narrations = new List<string>();
                int numberOfColumns = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                int numberOfRows = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count();

                for (int j = 0; j < numberOfColumns; j++)
                {
                    if ("Narration".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        narrationColumnIndex = j + 1;
                    }
                    else if ("Ledger_Name".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        ledgerNameColumnIndex = j + 1;
                    }
                }
                if (narrationColumnIndex != -1 && ledgerNameColumnIndex != -1)
                {
                    _logger.Info("Start reading narrations from the sheet.");
                    for (int rowIndex = actualStartDataRow; rowIndex < numberOfRows; rowIndex++)
                    {
                        string narration = bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, narrationColumnIndex].Value;
                        string ledgerName = bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, ledgerNameColumnIndex].Value;
                        // Example: with a key "ATM", the narration "ATM WDL 123" matches and is
                        // left out, while "NEFT XYZ" with a blank ledger is listed.
                        if (!string.IsNullOrWhiteSpace(narration) && string.IsNullOrWhiteSpace(ledgerName) && !HasMatchingLedgerNameForNarration(narration))
                        {
                            narrations.Add(narration);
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
        /// Opens the narration mapping form for the selected bank with the unmatched narrations;
        /// saving a map there reloads narrationLedgerMap.
        /// </summary>
        private void OpenViewLedgerNarrationMapForm()
        {
            try
            {
                List<string> narrations = GetCurrentNarrationsWithMissingLedger();
                // PririRaContext.Tally is passed directly, the same value the PririRaContext
                // property returns.
                LedgerNarrationForm ledgerNarrationForm = new LedgerNarrationForm(EntityMetadata, BankLedgerId, PririRaContext.Tally, narrations);
                ledgerNarrationForm.LedgerNarrationMapSaved += new EventHandler(LedgerNarrationForm_LedgerNarrationMapSaved);
                ledgerNarrationForm.Show();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while opening view ledger narration map form. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns true when any map key appears inside the narration, ignoring case.
        /// </summary>
        private bool HasMatchingLedgerNameForNarration(string narration)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(narration))
                {
                    // A blank narration counts as matched, so callers treat it as having nothing
                    // to map.
                    return true;
                }
                foreach (string narrationLower in narrationLedgerMap.Keys)
                {
                    if (!string.IsNullOrWhiteSpace(narrationLower) && narration.ToLower().Contains(narrationLower.ToLower()))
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
        /// Fills Ledger_Name from the narration map. For each row with a narration, the first key
        /// found inside it (ignoring case) sets the ledger, replacing any ledger already there.
        /// </summary>
        private void PopulateLedgerFromNarration()
        {
            try
            {
                int numberOfColumns = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                int numberOfRows = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count();

                for (int j = 0; j < numberOfColumns; j++)
                {
                    if ("Narration".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        narrationColumnIndex = j + 1;
                    }
                    else if ("Ledger_Name".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        ledgerNameColumnIndex = j + 1;
                    }
                }
                if (narrationColumnIndex != -1 && ledgerNameColumnIndex != -1)
                {
                    _logger.Info("Start populating ledger name from narration.");
                    for (int rowIndex = actualStartDataRow; rowIndex < numberOfRows; rowIndex++)
                    {
                        string narration = bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, narrationColumnIndex].Value;
                        if (!string.IsNullOrWhiteSpace(narration))
                        {
                            foreach (string narrationLower in narrationLedgerMap.Keys)
                            {
                                // Dictionary enumeration order decides which key wins when several
                                // match, because the loop breaks on the first match.
                                if (!string.IsNullOrWhiteSpace(narrationLower) && narration.ToLower().Contains(narrationLower.ToLower()))
                                {
                                    bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, ledgerNameColumnIndex].Value = narrationLedgerMap[narrationLower];
                                    bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, ledgerNameColumnIndex);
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
        /// Handles the Run Time Actions menu by item text, and shows the chosen item's text on the
        /// button.
        /// </summary>
        private void splitRunTimeActionsButton_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string selectedItem = e.ClickedItem.Text;
                splitRunTimeActionsButton.Text = selectedItem;
                if ("Run Time Actions".Equals(selectedItem))
                {
                    // Ledgers are filled from narrations first, so the missing-ledger check that
                    // follows sees those names. That check's return value and message are not used
                    // here; its comments on the sheet are the visible outcome.
                    PopulateLedgerFromNarration();

                    PopulateInvalidLedgers(out string errorMessage);

                    PopulateSummary();

                    ShowSuccessMessage("Successfully Completed Run Time Actions.");
                }
                else if ("View Ledger Narration Map".Equals(selectedItem))
                {
                    OpenViewLedgerNarrationMapForm();
                }
                else if ("Set Blank Ledger Value".Equals(selectedItem))
                {
                    // The selection form raises LedgerSelected, and its handler fills blank ledger
                    // cells with the chosen ledger.
                    LedgerSelectionForm ledgerSelectionForm = new LedgerSelectionForm(EntityMetadata);
                    ledgerSelectionForm.LedgerSelected += new EventHandler(LedgerSelectionForm_LedgerSelected);
                    ledgerSelectionForm.Show();
                }
                else if ("Load Failed Entries".Equals(selectedItem))
                {
                    // Keeps only the failed rows and reopens the sheet with them.
                    ReloadFailedEntries();
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling drop down item clicked event of the split run time action button. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Writes ledgerName into every non-blank data row whose Ledger_Name is blank; a blank
        /// ledgerName does nothing.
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
                int numberOfColumns = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                int numberOfRows = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count();

                for (int j = 0; j < numberOfColumns; j++)
                {
                    if ("Ledger_Name".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        ledgerNameColumnIndex = j + 1;
                        break;
                    }
                }
                if (ledgerNameColumnIndex != -1)
                {
                    _logger.Info("Start populating ledger name for blank date.");
                    for (int rowIndex = actualStartDataRow; rowIndex < numberOfRows; rowIndex++)
                    {
                        if ((!bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, numberOfColumns].IsBlank)
                            && string.IsNullOrWhiteSpace(bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, ledgerNameColumnIndex].Value))
                        {
                            bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, ledgerNameColumnIndex].Value = ledgerName;
                            bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, ledgerNameColumnIndex);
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
        /// Events whose arguments are not LedgerEventArgs are ignored.
        /// </summary>
        private void LedgerSelectionForm_LedgerSelected(object sender, EventArgs e)
        {
            try
            {
                LedgerEventArgs ledgerEventArgs = e as LedgerEventArgs;
                if (ledgerEventArgs != null)
                {
                    string ledgerName = ledgerEventArgs.LedgerName;
                    PopulateLedgersForBlankLedger(ledgerName);
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while getting ledger from ledger selection form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Refetches the ALL ledger list; cost centres, the bank list and the dropdown sheet in the
        /// template file are left as they are.
        /// </summary>
        private void btnRefreshLedgers_Click(object sender, EventArgs e)
        {
            try
            {
                ClearRequiredLedgers();
                PopulateAllPartyNames();
                ShowSuccessMessage("Ledgers are refreshed successfully.");
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while refreshing ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Scans the Status cells of the rows covered by the last ResultDataTable for the exact
        /// text "Failed".
        /// </summary>
        private bool HasAnyFailedRecords()
        {
            try
            {
                bool hasFailedRecords = false;
                // Covers sheet rows 3 through 3 + row count - 1, so it relies on ResultDataTable
                // and statusColumnIndex from the latest upload.
                for (int rowIndex = actualStartDataRow; rowIndex < actualStartDataRow + ResultDataTable.Rows.Count; rowIndex++)
                {
                    var value = bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(value) && "Failed".Equals(value))
                    {
                        hasFailedRecords = true;
                    }
                }
                return hasFailedRecords;
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while checking has any failed records. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                throw;
            }
        }

        /// <summary>
        /// Removes rows whose status is set to something other than Failed, saves the sheet to a
        /// new xlsx under Input, and opens that file so the failed rows can be corrected and
        /// uploaded again.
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
                // Clearing the imported entities keeps WorkbookLoaded from importing them over the
                // reloaded rows.
                BankStatementEntities.Clear();
                for (int rowIndex = actualStartDataRow; rowIndex < actualStartDataRow + ResultDataTable.Rows.Count; rowIndex++)
                {
                    var value = bankOrCashSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value;
                    // Rows with a blank status are kept along with the failed ones.
                    if (!string.IsNullOrWhiteSpace(value) && !"Failed".Equals(value))
                    {
                        bankOrCashSpreadSheet.ActiveSheet.DeleteRow(rowIndex);
                        // DeleteRow shifts the rows below up, so the index steps back to examine
                        // the row that moved into this position.
                        rowIndex--;
                    }
                }

                string inputFolder = Path.Combine(AppDataFolder, "Input");
                // Saved as xlsx, not csv, so the reopened sheet keeps its workbook contents.
                string inputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
                inputFolder = Path.Combine(inputFolder, inputFileName);
                bankOrCashSpreadSheet.Workbook.SaveAs(inputFolder);
                // Opening the saved copy raises WorkbookLoaded, which reapplies validations,
                // formats and handlers.
                bankOrCashSpreadSheet.Open(inputFolder);
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while reloading failed entries. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                throw;
            }
        }

        /// <summary>
        /// Writes BankStatementEntities into the grid from row 3 once every expected column header
        /// is found; when any header is missing, nothing is written.
        /// </summary>
        private void PopulateBankStatementsFromImportedData()
        {
            try
            {
                if (bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                // Indices are reset so only headers on the current sheet count.
                dateColumnIndex = -1;
                ledgerNameColumnIndex = -1;
                creditAmountColumnIndex = -1;
                debitAmountColumnIndex = -1;
                narrationColumnIndex = -1;
                instrumentNumberColumnIndex = -1;
                instrumentDateColumnIndex = -1;
                instrumentBankNameColumnIndex = -1;
                referenceNumberColumnIndex = -1;
                voucherNumberColumnIndex = -1;
                costCentreColumnIndex = -1;

                int numberOfColumns = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                for (int j = 0; j < numberOfColumns; j++)
                {
                    if ("Date".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        dateColumnIndex = j + 1;
                    }
                    else if ("Ledger_Name".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        ledgerNameColumnIndex = j + 1;
                    }
                    else if ("Payment/Withdrawal".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        creditAmountColumnIndex = j + 1;
                    }
                    else if ("Receipt/Deposit".Equals(bankOrCashSpreadSheet.ActiveSheet.Columns[j].DisplayText))
                    {
                        debitAmountColumnIndex = j + 1;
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

                // Status and StatusComments are looked up above but are not required for the
                // import.
                if (dateColumnIndex != -1
                    && ledgerNameColumnIndex != -1
                    && creditAmountColumnIndex != -1
                    && debitAmountColumnIndex != -1
                    && narrationColumnIndex != -1
                    && instrumentNumberColumnIndex != -1
                    && instrumentDateColumnIndex != -1
                    && instrumentBankNameColumnIndex != -1
                    && referenceNumberColumnIndex != -1
                    && voucherNumberColumnIndex != -1
                    && costCentreColumnIndex != -1)
                {
                    int rowindex = actualStartDataRow;
                    foreach (BankStatementEntity bankStatementEntity in BankStatementEntities)
                    {
                        // The transaction date is written as text with the day, the abbreviated
                        // month and a two-digit year.
                        bankOrCashSpreadSheet.ActiveSheet.Range[rowindex, dateColumnIndex].Value = bankStatementEntity.TransactionDate.ToString("dd-MMM-yy") ?? string.Empty;
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowindex, dateColumnIndex);
                        bankOrCashSpreadSheet.ActiveSheet.Range[rowindex, ledgerNameColumnIndex].Value = bankStatementEntity.LedgerName ?? string.Empty;
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowindex, ledgerNameColumnIndex);
                        // Deposit goes into Receipt/Deposit and Withdrawal into
                        // Payment/Withdrawal; a null amount writes an empty string.
                        bankOrCashSpreadSheet.ActiveSheet.Range[rowindex, debitAmountColumnIndex].Value = bankStatementEntity.Deposit?.ToString() ?? string.Empty;
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowindex, debitAmountColumnIndex);
                        bankOrCashSpreadSheet.ActiveSheet.Range[rowindex, creditAmountColumnIndex].Value = bankStatementEntity.Withdrawal?.ToString() ?? string.Empty;
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowindex, creditAmountColumnIndex);
                        bankOrCashSpreadSheet.ActiveSheet.Range[rowindex, narrationColumnIndex].Value = bankStatementEntity.Narration ?? string.Empty;
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowindex, narrationColumnIndex);
                        bankOrCashSpreadSheet.ActiveSheet.Range[rowindex, costCentreColumnIndex].Value = bankStatementEntity.CostCentre ?? string.Empty;
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowindex, costCentreColumnIndex);
                        bankOrCashSpreadSheet.ActiveSheet.Range[rowindex, referenceNumberColumnIndex].Value = bankStatementEntity.ReferenceNumber ?? string.Empty;
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowindex, referenceNumberColumnIndex);
                        bankOrCashSpreadSheet.ActiveSheet.Range[rowindex, voucherNumberColumnIndex].Value = bankStatementEntity.VoucherNumber ?? string.Empty;
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowindex, voucherNumberColumnIndex);
                        bankOrCashSpreadSheet.ActiveSheet.Range[rowindex, instrumentNumberColumnIndex].Value = bankStatementEntity.InstrumentNumber ?? string.Empty;
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowindex, instrumentNumberColumnIndex);
                        bankOrCashSpreadSheet.ActiveSheet.Range[rowindex, instrumentDateColumnIndex].Value = bankStatementEntity.InstrumentDate?.ToString("dd-MMM-yy") ?? string.Empty;
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowindex, instrumentDateColumnIndex);
                        bankOrCashSpreadSheet.ActiveSheet.Range[rowindex, instrumentBankNameColumnIndex].Value = bankStatementEntity.InstrumentBankName ?? string.Empty;
                        bankOrCashSpreadSheet.ActiveGrid.InvalidateCell(rowindex, instrumentBankNameColumnIndex);
                        rowindex++;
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
        /// Steps through commented cells one click at a time, moving the current cell to the next
        /// comment after the last one shown.
        /// </summary>
        private void btnShowValidationErrors_Click(object sender, EventArgs e)
        {
            try
            {
                int totalNumberOfRows = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int totalNumberOfColumns = bankOrCashSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                bool found = false;
                // Example with comments at (3,2) and (5,4): from (1,1), the first click stops at
                // (3,2) and sets the column to 3. The next click finds nothing else in row 3,
                // resets to column 1 and stops at (5,4). The click after that finds nothing more
                // and says so.
                for (int i = currentRowValidationIndex; i <= totalNumberOfRows; i++)
                {
                    for (int j = currentColumnValidationIndex; j <= totalNumberOfColumns; j++)
                    {
                        if (bankOrCashSpreadSheet.ActiveSheet.Range[i, j].Comment != null)
                        {
                            found = true;
                            currentRowValidationIndex = i;
                            currentColumnValidationIndex = j;
                            break;
                        }
                    }
                    if (found)
                    {
                        break;
                    }
                    // After a row with no comment, both saved indices return to 1. Later rows then
                    // start at column 1, and a search that ends without a find starts from the top
                    // next time.
                    currentRowValidationIndex = 1;
                    currentColumnValidationIndex = 1;
                }
                if (found)
                {
                    bankOrCashSpreadSheet.ActiveGrid.CurrentCell.MoveCurrentCell(currentRowValidationIndex, currentColumnValidationIndex);
                    // Moving the column past the found cell makes the next click continue after
                    // it.
                    currentColumnValidationIndex++;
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
                ShowErrorMessage(errorMessage, false);
            }
        }
        #endregion

        #region Logger
        /// <summary>
        /// Logger named after this form's type; every method writes its errors here.
        /// </summary>
        private readonly static ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
    }
}
