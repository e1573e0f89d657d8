/*
 * Backs a debit-note spreadsheet form: it picks which workbook file to edit, sizes the grid, loads
 * ledger and voucher-type lists, and writes dropdown lists into that workbook. Ledger lists live
 * in ledgersMap under fixed string keys; loaders fill only missing keys, so ClearRequiredLedgers
 * must run first to force a reload. Each dropdown setter opens the file from CsvTemplateFilePath
 * with XlsIO, finds target columns by header text, writes sorted names into a hidden helper sheet,
 * attaches a list validation and saves to the same path. Each setter therefore sees what earlier
 * ones saved. Sheet rows 1 and 2 hold headers and data starts at actualDataStartRow, which is 3.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessLayer;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using JaldeTix.Properties;
using log4net;
using PreProcessorLoader;
using PreProcessorLoader.Interface;
using PreProcessorUploader;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator.Interface;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.XlsIO;
using Utility;
using Utility.Interface;

namespace JaldeTix
{
    public partial class DebitNotesForm : System.Windows.Forms.Form
    {
        #region Private member variables.    
        /// <summary>
        /// Logger for the class.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);        
        /// <summary>
        /// Preprocessor loader object.
        /// </summary>
        private IPreProcessorLoader PreProcessorLoader;
        /// <summary>
        /// Preprocessor uploader object.
        /// </summary>
        private IPreProcessorUploader PreProcessorUploader;
        /// <summary>
        ///  Validator object.
        /// </summary>
        private IValidator Validator;
        /// <summary>
        /// Dictionary of lists of ledgers.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// Entity Metadata.
        /// </summary>
        private IEntityMetadata EntityMetadata;
        /// <summary>
        /// Data Table created from the spread sheet.
        /// This is available at intial load. 
        /// This will updated on the after validation completion.
        /// </summary>
        private DataTable ResultDataTable = new DataTable();
        /// <summary>
        /// Chekr for allowing toda run time checks.
        /// </summary>
        private bool doRunTimeChecks;
        /// <summary>
        /// File utility object.
        /// </summary>
        private IFileUtility fileUtility;
        /// <summary>
        /// String utility object.
        /// </summary>
        private IStringUtility stringUtility;
        /// <summary>
        /// Number utilty object.
        /// </summary>
        private INumberUtility numberUtility;
        /// <summary>
        /// UI helper object.
        /// </summary>
        private IUIHelper uiHelper;
        /// <summary>
        /// Check for copy paste event.
        /// </summary>
        private bool copyPasteEventTriggered;
        /// <summary>
        /// Check for cell value chnaged event.
        /// </summary>
        private bool cellValueChangedEventTriggered;
        /// <summary>
        /// Column index for the voucher type column.
        /// </summary>
        private int voucherTypeColumnIndex = -1;
        /// <summary>
        /// Column index for the invoice date column.
        /// </summary>
        private int invoiceDateColumnIndex = -1;
        /// <summary>
        /// Column index for the debit note date column.
        /// </summary>
        private int dnDateColumnIndex = -1;
        /// <summary>
        /// Column index for the iinvoice number column.
        /// </summary>
        private int invoiceNumberColumnIndex = -1;
        /// <summary>
        /// Column index for the debit note number column.
        /// </summary>
        private int dnNumberColumnIndex = -1;
        /// <summary>
        /// Column index for the supplier name column.
        /// </summary>
        private int supplierNameColumnIndex = -1;
        /// <summary>
        /// Column index for the status column.
        /// </summary>
        private int statusColumnIndex = -1;
        /// <summary>
        /// Column index for the status comments column.
        /// </summary>
        private int statusCommentsColumnIndex = -1;
        /// <summary>
        /// Column index for the total column.
        /// </summary>
        private int totalColumnIndex = -1;
        /// <summary>
        /// Column index for the narration column.
        /// </summary>
        private int narrationColumnIndex = -1;
        /// <summary>
        /// Column index for the round off column.
        /// </summary>
        private int roundOffColumnIndex = -1;
        /// <summary>
        /// Column index for the nature of return column.
        /// </summary>
        private int natureOfReturnColumnIndex = -1;
        /// <summary>
        /// Column index for the child voucher column.
        /// </summary>
        private int debitChildVoucherTypeColumnIndex = -1;
        /// <summary>
        /// Column index for the supplier gstin column.
        /// </summary>
        private int supplierGstInColumnIndex = -1;
        /// <summary>
        /// Column index for the place of supply column.
        /// </summary>
        private int placeOfSupplyColumnIndex = -1;
        /// <summary>
        /// Row validation index.
        /// </summary>
        private int currentRowValidationIndex = 1;
        /// <summary>
        /// Column validation index.
        /// </summary>
        private int currentColumnValidationIndex = 1;
        /// <summary>
        /// List to store debit notes child voucher types.
        /// </summary>
        private List<string> debitNotesChildVoucherTypes = new List<string>();
        /// <summary>
        /// List of all companies.
        /// </summary>
        private List<CompanyMaster> companies = new List<CompanyMaster>();
        /// <summary>
        /// List of Invalid purchase party name.
        /// </summary>
        private List<string> invalidInputPurchasePartyNameLedgers = new List<string>();
        /// <summary>
        /// List of Invalid purchase names.
        /// </summary>
        private List<string> invalidInputPurchaseLedgers = new List<string>();
        /// <summary>
        /// List of invalid input tax names.
        /// </summary>
        private List<string> invalidInputTaxLedgers = new List<string>();
        /// <summary>
        /// List of invalid input expense ledgers names.
        /// </summary>
        private List<string> invalidInputExpenseLedgers = new List<string>();
        /// <summary>
        /// List of invalid input round off names.
        /// </summary>
        private List<string> invalidInputRoundingOffLedgers = new List<string>();
        /// <summary>
        /// Dictionary for input ledgers.
        /// </summary>
        private Dictionary<string, List<string>> inputLedgers = new Dictionary<string, List<string>>();
        /// <summary>
        /// Start row containing data.
        /// </summary>
        private int actualDataStartRow = 3;
        /// <summary>
        /// Suuplier name gstin map.
        /// </summary>
        private Dictionary<string, Ledger> SupplierNameToGSTINMap = new Dictionary<string, Ledger>();
        /// <summary>
        /// GSTIN to supplier map.
        /// </summary>
        private Dictionary<string, Ledger> GSTINToSupplierMap = new Dictionary<string, Ledger>();
        /// <summary>
        /// Supplier alias map.
        /// </summary>
        private Dictionary<string, string> SupplierAliasNameMap = new Dictionary<string, string>();
        /// <summary>
        /// List of debit notes entities.
        /// </summary>
        private List<DebitNotesEntity> DebitNotesEntities = new List<DebitNotesEntity>();
        #endregion

        #region Controls.
        private System.ComponentModel.IContainer components = null;
        private Syncfusion.Windows.Forms.Tools.SplitButton splitGenericActoions;
        private Syncfusion.Windows.Forms.Tools.CheckBoxAdv cbRunTimeChecks;
        private Syncfusion.Windows.Forms.Tools.SplitButton splitRoundOffButton;
        /// <summary>
        /// Its state decides the workbook file: when Inactive, CsvTemplateFilePath prefers the
        /// company file; in any other state it always returns the base file.
        /// </summary>
        private Syncfusion.Windows.Forms.Tools.ToggleButton toggleResetButton;
        private Syncfusion.WinForms.Controls.SfButton btnVerify;
        private Syncfusion.WinForms.Controls.SfButton btnUpload;
        private System.Windows.Forms.Label lblTotalAmount;
        private System.Windows.Forms.Label lblTotalRecord;
        private Syncfusion.Windows.Forms.Tools.ProgressBarAdv progressBar;
        /// <summary>
        /// This grid's ActiveGrid.RowCount sets how many rows the template methods clear and how
        /// many rows get a dropdown validation.
        /// </summary>
        private Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet debitNotesSpreadSheet;
        private Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetRibbon debitNotesSpreadsheetRibbon;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiRoundUp;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiRoundDown;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiNormalRounding;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiNoRounding;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiLoadFailedEntries;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiRefreshLedgers;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetSupplierDetailFromGSTIN;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetSupplierNameFromAlias;
        private Syncfusion.WinForms.Controls.SfButton btnShowValidationErrors;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetPlaceOfSupplyFromGSTIN;
        #endregion

        #region Public member variables.        

        public string ActionName { get; set; }

        public int TotalRecordsCount { get; set; }

        public bool IsFullMessage { get; set; }
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Default constructor of DebitNotesForm.
        /// </summary>        
        public DebitNotesForm(
            IFileUtility fileUtility,
            IUIHelper uiHelper,
            IEntityMetadata entityMetadata)
        {
            // InitializeComponent creates the controls first. CsvTemplateFilePath reads
            // toggleResetButton, and the row-count methods read debitNotesSpreadSheet, so both
            // need the controls to exist.
            InitializeComponent();
            this.fileUtility = fileUtility;
            // The string and number helpers are created here, while the file and UI helpers come
            // from the caller.
            this.stringUtility = new StringUtility();
            this.numberUtility = new NumberUtility();
            this.uiHelper = uiHelper;
            EntityMetadata = entityMetadata;
            // This changes the metadata object the caller passed in, so the caller's instance also
            // carries the debit-note transaction type after construction.
            EntityMetadata.TransactionType = "DEBITNOTE";
            // The empty dictionary from the field initializer is replaced by the metadata's ledger
            // dictionary. Later methods add and remove keys on whatever object this returns.
            ledgersMap = EntityMetadata.Ledgers;   
        }

        /// <summary>
        /// Parameterized constructor of DebitNotesForm.
        /// </summary>        
        public DebitNotesForm(
            IFileUtility fileUtility,
            IUIHelper uiHelper,
            IEntityMetadata entityMetadata,
            List<DebitNotesEntity> debitNotesEntities)
        {
            // Same setup as the other constructor. The extra entity list is kept so GetMaxRowCount
            // can grow the grid to fit it.
            InitializeComponent();
            this.fileUtility = fileUtility;
            this.stringUtility = new StringUtility();
            this.numberUtility = new NumberUtility();
            this.uiHelper = uiHelper;
            EntityMetadata = entityMetadata;
            EntityMetadata.TransactionType = "DEBITNOTE";
            ledgersMap = EntityMetadata.Ledgers;
            // A null list is allowed here because GetMaxRowCount checks for null before counting.
            this.DebitNotesEntities = debitNotesEntities;
        }
        #endregion

        #region Private properties.
        /// <summary>
        /// App data folder path.
        /// </summary>
        private string _appDataFolder;
        private string AppDataFolder
        {
            get
            {
                // The path is built on the first read and cached in _appDataFolder, so each later
                // read returns the same string without calling Environment again.
                if (string.IsNullOrWhiteSpace(_appDataFolder))
                {
                    _appDataFolder = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                    // All template paths in this class (base template and per-company templates)
                    // sit under this subfolder of the user's roaming application data folder.
                    _appDataFolder = Path.Combine(_appDataFolder, "PririRaApp");
                    return _appDataFolder;
                }
                return _appDataFolder;
            }
        }

        /// <summary>
        /// Base csv template file path.
        /// </summary>
        private string BaseCsvTemplateFilePath
        {
            get
            {
                // This path is rebuilt on every read and does not check that the file exists. It
                // is the fallback workbook for CsvTemplateFilePath.
                return Path.Combine(this.AppDataFolder, "Data", "Spreadsheet", "DebitNoteSheet.xlsx");
            }
        }

        /// <summary>
        /// CSV template file path.
        /// </summary>
        private string _csvTemplatePath;
        private string CsvTemplateFilePath
        {
            get
            {
                // The path is worked out again on every read, so a toggle change takes effect on
                // the next file operation. For example, with the toggle Inactive and a company
                // file present, the company file is used. With the toggle in any other state, the
                // base file is used even if a company file exists.
                if (this.toggleResetButton.ToggleState.Equals(ToggleButtonState.Inactive))
                {
                    // An empty company path means the metadata or company was missing; that case
                    // falls back to the base template.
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
                // _csvTemplatePath only stores the latest answer; the getter overwrites it before
                // each return.
                return _csvTemplatePath;
            }
        }

        /// <summary>
        /// Company template folder path.
        /// </summary>
        private string CompanyTemplateFolderPath
        {
            get
            {
                // Each missing piece of metadata is logged as a warning and returns an empty
                // string rather than throwing. Callers treat the empty string as "no company
                // folder".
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

                // Each company gets its own folder named by its Guid, so templates for different
                // companies do not overwrite each other.
                return Path.Combine(AppDataFolder, "Template", "Tally", EntityMetadata.Company.Guid.ToString());
            }
        }

        /// <summary>
        /// Return maximum row count.
        /// </summary>
        /// <returns></returns>
        private int GetMaxRowCount()
        {
            try
            {
                // The grid grows only when there are more entities than the spreadsheet's default
                // row count. For example, with a default of 100 rows, 250 entities give 260 rows
                // and 50 entities give 100.
                if (DebitNotesEntities != null &&
                    DebitNotesEntities.Any() &&
                    DebitNotesEntities.Count() > debitNotesSpreadSheet.DefaultRowCount)
                {
                    // The extra 10 rows leave blank rows below the loaded entries for new input.
                    return DebitNotesEntities.Count() + 10;
                }
                return debitNotesSpreadSheet.DefaultRowCount;
            }
            catch (Exception ex)
            {
                // Errors are logged and rethrown, so the caller still sees the failure.
                _logger.Error($"Exception while getting max row count. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Sets spread sheets's max row count.
        /// </summary>
        private void SetSheetMaxRowCount()
        {
            try
            {
                // Without a workbook or at least one worksheet, the method does nothing rather
                // than failing.
                if (debitNotesSpreadSheet.Workbook != null &&
                    debitNotesSpreadSheet.Workbook.Worksheets != null &&
                    debitNotesSpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    var worksheet = debitNotesSpreadSheet.Workbook.Worksheets[0];
                    var rowCount = GetMaxRowCount();
                    // The row count is set both on the grid found by the first sheet's name and on
                    // the active grid, so both report the same size afterwards.
                    debitNotesSpreadSheet.GridCollection[worksheet.Name].RowCount = rowCount;
                    debitNotesSpreadSheet.ActiveGrid.RowCount = rowCount;
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting sheet max row count. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Company template file path.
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
                return Path.Combine(CompanyTemplateFolderPath, "DebitNotes.xlsx");
            }
        }
        #endregion

        #region private methods.
        /// <summary>
        /// Debit notes form exception handling method.
        /// </summary>
        static void DebitNoteFormExceptionHandlingMethod(object sender, ThreadExceptionEventArgs t)
        {
            try
            {
                // The handler's signature fits a thread-exception event. It shows the same fixed
                // message for every exception and does not read the exception passed in t.
                MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                // Only a failure while showing the message box reaches the log.
                _logger.Error($"Exception while handling application level exception: {ExceptionUtility.GetExceptionDetail(ex)}");
            }
        }

        /// <summary>
        /// Clears existing data in the template.
        /// </summary>
        private void ClearTemplateFile()
        {
            try
            {
                // If the company template file does not exist, nothing is cleared.
                if (fileUtility.IsFileExists(CompanyTemplateFilePath))
                {
                    // The ExcelEngine is disposed at the end of the using block, which releases
                    // the opened workbook after the save.
                    using (ExcelEngine excelEngine = new ExcelEngine())
                    {
                        IApplication application = excelEngine.Excel;
                        application.DefaultVersion = ExcelVersion.Excel2016;
                        application.Workbooks.Add(CompanyTemplateFilePath);
                        IWorkbook workbook = application.Workbooks[0];
                        IWorksheet workSheet = workbook.Worksheets[0];
                        // Starting at index 1 keeps the first sheet and wipes every other sheet,
                        // such as the hidden lookup lists written by the dropdown setters.
                        for (int i = 1; i < workbook.Worksheets.Count; i++)
                        {
                            workbook.Worksheets[i].Clear();
                        }
                        int numberOfColumns = workSheet.UsedRange.Columns.Count();
                        int numberOfRows = debitNotesSpreadSheet.ActiveGrid.RowCount;
                        // Only data rows are cleared, so the two header rows survive. For example,
                        // with a grid of 100 rows and 20 used columns, rows 3 to 100 in columns 1
                        // to 20 are cleared.
                        workSheet.Range[actualDataStartRow, 1, numberOfRows, numberOfColumns].Clear();
                        // The cleared workbook overwrites the company template in place. When no
                        // company file exists, the check above skips all of this and nothing is
                        // written.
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
        /// Clear required ledgers.
        /// </summary>
        private void ClearRequiredLedgers()
        {
            try
            {
                // Each key is removed only if present. Afterwards PopulateRequiredLedgers
                // refetches all six categories, because it loads only missing keys.
                if (ledgersMap.ContainsKey("TaxLedger"))
                {
                    ledgersMap.Remove("TaxLedger");
                }
                if (ledgersMap.ContainsKey("PurchaseAndExpenseLedger"))
                {
                    ledgersMap.Remove("PurchaseAndExpenseLedger");
                }
                if (ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    ledgersMap.Remove("PurchaseLedger");
                }
                if (ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    ledgersMap.Remove("PurchasePartyNameLedgers");
                }
                if (ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ledgersMap.Remove("ExpenseLedgers");
                }
                if (ledgersMap.ContainsKey("PurchaseRoundingOffLedgers"))
                {
                    ledgersMap.Remove("PurchaseRoundingOffLedgers");
                }                
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while clearing required ledgers. Exception {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Populates required dictionaries(Lists of Ledgers).
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                // Each key is fetched from the business layer only if it is absent, so repeated
                // calls reuse lists already in ledgersMap.
                ILedgerBL ledgerBL = new LedgerBL();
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
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating party names. Exception {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Sets gst in to supplier name map.
        /// </summary>
        private void SetGstInToSupplierNameMap()
        {
            try
            {
                // Both maps are emptied first, so suppliers missing from the current ledger list
                // do not remain from an earlier call.
                SupplierNameToGSTINMap.Clear();
                GSTINToSupplierMap.Clear();

                ILedgerBL ledgerBL = new LedgerBL();
                // This loads the party ledgers on their own when PopulateRequiredLedgers has not
                // run yet, so the maps can still be built.
                if (!ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    ledgersMap["PurchasePartyNameLedgers"] = ledgerBL.GetPurchaseLedgerForPartyName();
                }

                if (ledgersMap != null
                    && ledgersMap.ContainsKey("PurchasePartyNameLedgers")
                    && ledgersMap["PurchasePartyNameLedgers"] != null)
                {
                    foreach (Ledger party in ledgersMap["PurchasePartyNameLedgers"])
                    {
                        // A ledger needs both a GSTIN and a name to be added; a ledger missing
                        // either is left out of both maps.
                        if (!string.IsNullOrWhiteSpace(party.PartyGSTIN)
                            && !string.IsNullOrWhiteSpace(party.Name))
                        {
                            // Plain index assignment means duplicates do not throw. Two ledgers
                            // with the same name or GSTIN leave the later one in the map.
                            SupplierNameToGSTINMap[party.Name] = party;
                            GSTINToSupplierMap[party.PartyGSTIN] = party;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception whlie setting Supplier Name to GSTIN Map. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Populate debit notes child voucher types.
        /// </summary>
        private void PopulateDebitNotesChildVoucherTypes()
        {
            try
            {
                // The list acts as a cache: it is fetched only when null or empty. An empty result
                // from the business layer is therefore fetched again on the next call.
                if (debitNotesChildVoucherTypes == null || debitNotesChildVoucherTypes.Count == 0)
                {
                    IVoucherTypeBL voucheTypeBL = new VoucherTypeBL();
                    debitNotesChildVoucherTypes = voucheTypeBL.GetAllDebitNotesChildVouchers();
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating purchase child voucher types. Exception {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Sets values for the purchase child voucher name drop down.
        /// </summary>
        private void SetPurchaseChildVoucherNameDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet firstWorksheet = workbook.Worksheets[0];
                    firstWorksheet.EnableSheetCalculations();
                    int startRowForTaxDropdown = actualDataStartRow;
                    // The grid's row count, not the workbook's used range, sets the last row that
                    // receives the dropdown.
                    int RowCount = debitNotesSpreadSheet.ActiveGrid.RowCount;
                    int purchaseChildVoucherCharColumnIndex = -1;

                    if (RowCount > 0)
                    {
                        int irows = firstWorksheet.UsedRange.Columns.Count();
                        // Voucher_Type is looked up in header row 2 (actualDataStartRow - 1),
                        // matched case-insensitively by upper-casing both sides. The first match
                        // wins.
                        for (int irow = 1; irow < irows; irow++)
                        {
                            if ("Voucher_Type".ToUpper().Equals(firstWorksheet.Range[actualDataStartRow - 1, irow].Value.ToUpper()))
                            {
                                purchaseChildVoucherCharColumnIndex = irow;
                                break;
                            }
                        }
                    }

                    if (purchaseChildVoucherCharColumnIndex != -1)
                    {
                        // The validation covers the whole data column, from row 3 down to the grid
                        // row count. For example, with 100 grid rows and the header in column 2,
                        // cells B3 to B100 get the list.
                        IDataValidation purchaseChildVoucherCharValidation =
                            firstWorksheet.Range[startRowForTaxDropdown, purchaseChildVoucherCharColumnIndex, RowCount, purchaseChildVoucherCharColumnIndex].DataValidation;

                        // Sorting happens in place, so the cached debitNotesChildVoucherTypes
                        // field stays in sorted order after this call.
                        debitNotesChildVoucherTypes.Sort();

                        if (workbook.Worksheets.
                            Where(w => "PURCHASE_CHILD_VOUCHER_TYPES".Equals(w.Name)).Count() == 0)
                        {
                            // The helper sheet is created only once. Later calls reuse it and
                            // clear it before writing, so old entries are not left behind.
                            workbook.Worksheets.Create("PURCHASE_CHILD_VOUCHER_TYPES");
                        }
                        IWorksheet childVoucherTypesSheet = workbook.Worksheets["PURCHASE_CHILD_VOUCHER_TYPES"];
                        childVoucherTypesSheet.Clear();
                        // Hiding the sheet keeps the lookup values out of the user's view while
                        // the validation can still read them.
                        childVoucherTypesSheet.Visibility = WorksheetVisibility.Hidden;

                        if (debitNotesChildVoucherTypes.Count > 0)
                        {
                            int rowCount = childVoucherTypesSheet.UsedRange.Rows.Count();
                            IRange range = childVoucherTypesSheet.Range;
                            int salesRowCount = 0;
                            foreach (var tax in debitNotesChildVoucherTypes)
                            {
                                salesRowCount++;
                                // Names go into column 1 starting at row 1, one per row, in sorted
                                // order.
                                range[salesRowCount, 1].Value = tax;
                            }
                            // The used range is measured again after filling, so the validation
                            // list covers exactly the rows just written.
                            rowCount = childVoucherTypesSheet.UsedRange.Rows.Count();
                            purchaseChildVoucherCharValidation.AllowType = ExcelDataType.User;
                            purchaseChildVoucherCharValidation.DataRange = childVoucherTypesSheet.UsedRange[1, 1, rowCount, 1];
                            // With the error box off, values outside the list are still accepted;
                            // the list only offers suggestions.
                            purchaseChildVoucherCharValidation.ShowErrorBox = false;
                            purchaseChildVoucherCharValidation.IsPromptBoxVisible = true;
                            purchaseChildVoucherCharValidation.ShowPromptBox = true;
                        }
                    }
                    // The workbook is saved even when no Voucher_Type column was found, in which
                    // case only the unchanged file is written back.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting inventory name dropdown values. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Returns list of all companies.
        /// </summary>
        /// <returns></returns>
        private List<CompanyMaster> GetCompanyList()
        {
            try
            {
                // The company list is fetched once and cached in the field. An empty result is
                // fetched again on the next call.
                if (companies == null || companies.Count == 0)
                {
                    ICompanyBL companyBL = new CompanyBL();
                    companies = companyBL.GetAllCompanies();
                }
                return companies;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting copany list. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Sets tax drop down values to the excel sheet.
        /// </summary>
        private void SetTaxDropdownValues()
        {
            try
            {
                // Without loaded tax ledgers the method returns before opening the file, so the
                // workbook is left untouched.
                if (!ledgersMap.ContainsKey("TaxLedger"))
                {
                    return;
                }
                List<int> columnIndexes = new List<int>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet firstWorksheet = workbook.Worksheets[0];
                    if (debitNotesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int irows = firstWorksheet.UsedRange.Columns.Count();
                        // Tax columns are found by the group header "Duties and Taxes" in row 1,
                        // matched case-insensitively. Every matching column is collected, not only
                        // the first.
                        for (int irow = 1; irow < irows; irow++)
                        {
                            if ("Duties and Taxes".ToUpper().Equals(firstWorksheet.Range[1, irow].Value.ToUpper()))
                            {
                                columnIndexes.Add(irow);
                            }
                        }
                    }

                    foreach (int columnIndex in columnIndexes)
                    {

                        // The validation is attached to the header cell in row 2 of each tax
                        // column, not to the data rows below it.
                        IDataValidation taxRangeValidation =
                            firstWorksheet.Range[actualDataStartRow - 1, columnIndex].DataValidation;
                        List<string> taxNames = ledgersMap["TaxLedger"].Select(l => l.Name).ToList();
                        taxNames.Sort();
                        // The TAX_LEDGERS sheet is shared by all tax columns. Each pass of the
                        // loop clears it and writes the same sorted names again, so every tax
                        // column ends up pointing at the same list.
                        if (workbook.Worksheets.Where(w => "TAX_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("TAX_LEDGERS");
                        }
                        IWorksheet taxSheet = workbook.Worksheets["TAX_LEDGERS"];
                        taxSheet.Clear();
                        taxSheet.Visibility = WorksheetVisibility.Hidden;

                        if (taxNames.Count > 0)
                        {
                            // The names fill rows 1 to N of column 1. For example, 3 tax ledgers
                            // fill A1 to A3, and UsedRange then covers exactly those cells.
                            IRange range = taxSheet.Range[1, 1, taxNames.Count, 1];
                            int index = 0;
                            foreach (var tax in taxNames)
                            {
                                range[++index, 1].Value = tax;
                            }
                            taxRangeValidation.AllowType = ExcelDataType.User;
                            taxRangeValidation.DataRange = taxSheet.UsedRange;
                            taxRangeValidation.ShowErrorBox = false;
                            taxRangeValidation.IsPromptBoxVisible = true;
                            taxRangeValidation.ShowPromptBox = true;
                            // The error box is off, so the Warning style does not block entries
                            // outside the list.
                            taxRangeValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }
                    // The save happens even when no tax column matched, writing the file back
                    // unchanged.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting tax dropdown values. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Sets the expense drop down values to the excel sheet.
        /// </summary>
        private void SetExpenseDropdownValues()
        {
            try
            {
                // Without loaded expense ledgers the method returns early. In that case
                // inputLedgers is not updated either.
                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    return;
                }
                List<int> columnIndexes = new List<int>();
                List<string> highlightedLedgers = new List<string>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet firstWorksheet = workbook.Worksheets[0];
                    if (debitNotesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int irows = firstWorksheet.UsedRange.Columns.Count();
                        for (int irow = 1; irow < irows; irow++)
                        {
                            // Expense columns are found by the group header "Expenses / Income" in
                            // row 1. For each match, the ledger name under it in row 2 is also
                            // recorded.
                            if ("Expenses / Income".ToUpper().Equals(firstWorksheet.Range[1, irow].Value.ToUpper()))
                            {
                                columnIndexes.Add(irow);
                                highlightedLedgers.Add(firstWorksheet.Range[2, irow].Value);
                            }
                        }
                    }

                    // The whole entry is replaced on every call. If no column matched, it becomes
                    // an empty list rather than keeping earlier names.
                    inputLedgers["Expenses / Income"] = highlightedLedgers;

                    foreach (int columnIndex in columnIndexes)
                    {

                        // As with tax columns, the validation goes on the row-2 header cell of
                        // each matched expense column.
                        IDataValidation expenseRangeValidation =
                            firstWorksheet.Range[actualDataStartRow - 1, columnIndex].DataValidation;
                        List<string> expenseNames = ledgersMap["ExpenseLedgers"].Select(l => l.Name).ToList();
                        expenseNames.Sort();
                        // EXPENSE_LEDGERS is created once and then cleared and refilled for each
                        // matched column, so all expense columns share one list.
                        if (workbook.Worksheets.Where(w => "EXPENSE_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("EXPENSE_LEDGERS");
                        }
                        IWorksheet expenseSheet = workbook.Worksheets["EXPENSE_LEDGERS"];
                        expenseSheet.Clear();
                        expenseSheet.Visibility = WorksheetVisibility.Hidden;

                        if (expenseNames.Count > 0)
                        {
                            // Writing through the sheet's whole Range with a running index fills
                            // column 1 from row 1 down, and UsedRange then covers exactly those
                            // names.
                            IRange range = expenseSheet.Range;
                            int index = 0;
                            foreach (var expense in expenseNames)
                            {
                                range[++index, 1].Value = expense;
                            }
                            expenseRangeValidation.AllowType = ExcelDataType.User;
                            expenseRangeValidation.DataRange = expenseSheet.UsedRange;
                            expenseRangeValidation.ShowErrorBox = false;
                            expenseRangeValidation.IsPromptBoxVisible = true;
                            expenseRangeValidation.ShowPromptBox = true;
                            expenseRangeValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }
                    // The workbook is written back to the same template path, so the next method
                    // that opens it sees these expense lists.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting expense dropdown values. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        #endregion
    }
}
