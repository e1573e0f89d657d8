/*
 * Hosts a spreadsheet grid for entering credit notes and the helpers that prepare its Excel
 * template, fill it with ledger data and write upload results back into it. ledgersMap is the
 * shared ledger cache: PopulateRequiredLedgers fills missing categories, ClearRequiredLedgers
 * removes them to force a refetch, and SetSalesLedgerNameDropdownValues reads the "SalesLedger"
 * list to build a dropdown in the template. The template path depends on the reset toggle and on
 * whether a per-company file exists. SetPreProcessors builds the loader, uploader and validator
 * from the shared metadata and inputLedgers. After an upload, PopulateUploadStatusDetails copies
 * ResultDataTable rows onto the sheet from row actualDataStartRow down.
 */
using BusinessLayer;
using Newtonsoft.Json.Linq;
using PreProcessorLoader;
using PreProcessorUploader;
using PreProcessorUploader.Validator;
using Syncfusion.Data.Extensions;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Utility;
using NumberUtility = Utility.NumberUtility;
using StringUtility = Utility.StringUtility;
using UILabel = System.Windows.Forms.Label;
using WinFormClipboard = System.Windows.Forms.Clipboard;
using WpfTasks = System.Threading.Tasks;

namespace JaldeTix.ECommerce
{
    public partial class CreditNotesForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Loader, uploader and validator stay null until SetPreProcessors assigns them, so any
        /// code that uses them must run after that call.
        /// </summary>
        private PreProcessorLoader.Interface.IPreProcessorLoader PreProcessorLoader;
        private PreProcessorUploader.Interface.IPreProcessorUploader PreProcessorUploader;
        private PreProcessorUploader.Validator.Interface.IValidator Validator;
        /// <summary>
        /// Supplies the company and the ledger dictionary; the constructor also sets its
        /// TransactionType.
        /// </summary>
        private BusinessEntity.Interface.IEntityMetadata EntityMetadata { get; set; }
        private global::Utility.Interface.IFileUtility fileUtility;
        private global::Utility.Interface.IStringUtility stringUtility;
        private global::Utility.Interface.INumberUtility numberUtility;
        private Helper.Interface.IUIHelper uiHelper;

        public string ActionName { get; set; }
        public int TotalRecordsCount { get; set; }

        public bool IsFullMessage { get; set; }
        private bool doRunTimeChecks;
        bool copyPasteEventTriggered = false;
        bool cellValueChangedEventTriggered = false;

        public bool ApplyInventoryCalculationsRunTime { get; set; }

        private System.ComponentModel.IContainer components;
        private Syncfusion.Windows.Forms.Tools.SplitButton splitGenericActoions;
        private Syncfusion.Windows.Forms.Tools.CheckBoxAdv cbRunTimeChecks;
        private Syncfusion.Windows.Forms.Tools.SplitButton splitRoundOffButton;
        private Syncfusion.Windows.Forms.Tools.ToggleButton toggleResetButton;
        private Syncfusion.WinForms.Controls.SfButton btnVerify;
        private Syncfusion.WinForms.Controls.SfButton btnUpload;
        private System.Windows.Forms.Label lblTotalAmount;
        private System.Windows.Forms.Label lblTotalRecord;
        private Syncfusion.Windows.Forms.Tools.ProgressBarAdv progressBar;
        private Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet creditNotesSpreadSheet;
        private Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetRibbon creditNotesSpreadsheetRibbon;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiRoundUp;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiRoundDown;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiNormalRounding;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiNoRounding;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiLoadFailedEntries;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiRefreshLedgers;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetCustomerDetailFromGSTIN;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetCustomerNameFromAlias;
        private Syncfusion.WinForms.Controls.SfButton btnShowValidationErrors;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetPlaceOfSupplyFromGSTIN;

        /// <summary>
        /// Ledger lists keyed by category name ("TaxLedger", "SalesLedger" and so on). The
        /// constructor replaces this empty dictionary with whatever EntityMetadata.Ledgers returns,
        /// so adds and removes here act on that object.
        /// </summary>
        private Dictionary<string, List<BusinessEntity.Ledger>> ledgersMap = new Dictionary<string, List<BusinessEntity.Ledger>>();
        /// <summary>
        /// Upload results in sheet order: row i of this table is written to sheet row
        /// actualDataStartRow + i, and it must have "Status" and "StatusComments" columns.
        /// </summary>
        private DataTable ResultDataTable = new DataTable();

        /// <summary>
        /// Column positions start at -1 until assigned. PopulateUploadStatusDetails uses
        /// statusColumnIndex and statusCommentsColumnIndex as 1-based sheet columns, so those two
        /// must hold real columns before it runs.
        /// </summary>
        private int customerNameColumnIndex = -1;
        private int cnDateColumnIndex = -1;
        private int creditNoteNumberColumnIndex = -1;
        private int creditNoteDateColumnIndex = -1;
        private int statusColumnIndex = -1;
        private int statusCommentsColumnIndex = -1;
        private int totalColumnIndex = -1;
        private int narrationColumnIndex = -1;
        private int roundOffColumnIndex = -1;
        private int invoiceDateColumnIndex = -1;
        private int invoiceNumberColumnIndex = -1;
        private int natureOfReturnColumnIndex = -1;
        private int creditNoteChildVoucherTypeColumnIndex = -1;
        private int customerGstInColumnIndex = -1;
        private int placeOfSupplyColumnIndex = -1;
        private int currentRowValidationIndex = 1;
        private int currentColumnValidationIndex = 1;
        private List<string> creditNotesChildVoucherTypes = new List<string>();
        private List<BusinessEntity.CompanyMaster> companies = new List<BusinessEntity.CompanyMaster>();

        /// <summary>
        /// Row 1 holds the headers that SetSalesLedgerNameDropdownValues matches, row 2
        /// (actualDataStartRow - 1) carries the dropdown validation, and data starts at row 3.
        /// ClearTemplateFile clears from this row, which keeps rows 1 and 2.
        /// </summary>
        private readonly int actualDataStartRow = 3;

        List<string> invalidInputSalesPartyNameLedgers = new List<string>();
        List<string> invalidInputSalesLedgers = new List<string>();
        List<string> invalidInputTaxLedgers = new List<string>();
        List<string> invalidInputExpenseLedgers = new List<string>();
        List<string> invalidInputRoundingOffLedgers = new List<string>();

        /// <summary>
        /// Paired lookups between customer names and GSTIN values, each holding the ledger for its
        /// key.
        /// </summary>
        Dictionary<string, BusinessEntity.Ledger> CustomerNameToGSTINMap = new Dictionary<string, BusinessEntity.Ledger>();
        Dictionary<string, BusinessEntity.Ledger> GSTINToCustomerMap = new Dictionary<string, BusinessEntity.Ledger>();
        Dictionary<string, List<string>> inputLedgers = new Dictionary<string, List<string>>();

        Dictionary<string, string> CustomerAliasNameMap = new Dictionary<string, string>();
        /// <summary>
        /// Empty unless the second constructor supplies a list.
        /// </summary>
        List<BusinessEntity.CreditNotesEntity> CreditNotesEntities = new List<BusinessEntity.CreditNotesEntity>();

        /// <summary>
        /// entityMetadata must not be null, because the body writes TransactionType and reads
        /// Ledgers on it straight away. The string and number utilities are created here instead of
        /// being passed in.
        /// </summary>
        public CreditNotesForm(global::Utility.Interface.IFileUtility fileUtility,
            Helper.Interface.IUIHelper uiHelper,
            BusinessEntity.Interface.IEntityMetadata entityMetadata)
        {
            InitializeComponent();

            this.fileUtility = fileUtility;
            this.stringUtility = new StringUtility();
            this.numberUtility = new NumberUtility();
            this.uiHelper = uiHelper;
            this.EntityMetadata = entityMetadata;
            // Sets the value on the metadata object the caller passed in, so any other holder of
            // that object sees "CREDITNOTE" too.
            EntityMetadata.TransactionType = "CREDITNOTE";
            this.ledgersMap = this.EntityMetadata.Ledgers;
        }

        /// <summary>
        /// The chained constructor runs first, so all of its setup is done before the entity list
        /// is stored.
        /// </summary>
        public CreditNotesForm(global::Utility.Interface.IFileUtility fileUtility, Helper.Interface.IUIHelper uiHelper, BusinessEntity.Interface.IEntityMetadata entityMetadata, List<BusinessEntity.CreditNotesEntity> creditNotesEntities): this(fileUtility, uiHelper, entityMetadata)
        {
            this.CreditNotesEntities=creditNotesEntities;
        }

        private string _appDataFolder;
        /// <summary>
        /// The folder path is worked out on first use and cached. Roaming application data is
        /// combined with "PririRaApp".
        /// </summary>
        private string AppDataFolder
        {
            get
            {
                // The value is cached in _appDataFolder; the folder lookup and Combine run only
                // while the cache is null or whitespace.
                if (string.IsNullOrWhiteSpace(_appDataFolder))
                {
                    // Example: a roaming folder of C:\Users\<user>\AppData\Roaming gives
                    // C:\Users\<user>\AppData\Roaming\PririRaApp after the next line.
                    _appDataFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                    _appDataFolder = Path.Combine(_appDataFolder, "PririRaApp");
                    return _appDataFolder;
                }
                return _appDataFolder;
            }
        }

        /// <summary>
        /// The shared fallback template, resolved under AppDataFolder; it is used whenever no
        /// company template applies.
        /// </summary>
        private string BaseCsvTemplateFilePath
        {
            get
            {
                return Path.Combine(AppDataFolder, @"Data\Spreadsheet\CreditNoteSheet.xlsx");
            }
        }

        private string _csvTemplatePath;
        /// <summary>
        /// Re-evaluated on every read, so _csvTemplatePath only holds the last result. The company
        /// file is picked only when the toggle is Active and that file exists; every other case,
        /// including an empty company path, falls back to the base template.
        /// </summary>
        private string CsvTemplateFilePath
        {
            get
            {
                if (this.toggleResetButton.ToggleState == Syncfusion.Windows.Forms.Tools.ToggleButtonState.Active)
                {
                    // CompanyTemplateFilePath returns an empty string when metadata or company is
                    // missing, so that case also takes the base template.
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
        /// Builds a Template subfolder of AppDataFolder named by the company's Guid. Each failed
        /// check logs a warning and returns an empty string instead of throwing.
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
                return Path.Combine(AppDataFolder, "Template", "Tally", EntityMetadata.Company.Guid.ToString());
            }
        }

        /// <summary>
        /// Repeats the same checks, then appends CreditNotes.xlsx to CompanyTemplateFolderPath.
        /// Example: company Guid G gives AppDataFolder\Template\...\G\CreditNotes.xlsx. Callers
        /// test for an empty string or a missing file before using it.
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
                return Path.Combine(CompanyTemplateFolderPath, "CreditNotes.xlsx");
            }
        }

        /// <summary>
        /// Matches the ThreadExceptionEventHandler signature. The exception carried by t is not
        /// shown or logged here; the user sees only the generic dialog, and only a failure of
        /// MessageBox.Show is logged.
        /// </summary>
        private static void CreditNoteFormExceptionHandlingMethod(object sender,
           ThreadExceptionEventArgs t)
        {
            try
            {
                DialogResult result = MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while handling application level exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Runs only when the company template file exists. Every worksheet after the first is
        /// fully cleared, which includes a hidden SALES_LEDGERS sheet if one was made. The first
        /// sheet loses its data rows, while rows 1 and 2 with headers and validation stay, and the
        /// file is saved over itself. Errors are logged and rethrown.
        /// </summary>
        private void ClearTemplateFile()
        {
            try
            {
                if (fileUtility.IsFileExists(this.CompanyTemplateFilePath))
                {
                    using (ExcelEngine excelEngine = new ExcelEngine())
                    {
                        IApplication application = excelEngine.Excel;
                        application.DefaultVersion = ExcelVersion.Excel2016;
                        application.Workbooks.Add(this.CompanyTemplateFilePath);
                        IWorkbook workbook = application.Workbooks[0];
                        IWorksheet worksheet = workbook.Worksheets[0];

                        // Index 0 is the data sheet and is cleared only by range below, so the
                        // loop starts at 1.
                        for (int workSheetInd = 1; workSheetInd < workbook.Worksheets.Count; workSheetInd++)
                        {
                            workbook.Worksheets[workSheetInd].Clear();
                        }

                        int columnCount = worksheet.UsedRange.Columns.Count();
                        // The row bound comes from the on-screen grid, not from the workbook.
                        // Example: 50 grid rows and 12 used columns clear rows 3 to 50 across
                        // columns 1 to 12.
                        int rowCount = creditNotesSpreadSheet.ActiveGrid.RowCount;

                        worksheet.Range[this.actualDataStartRow, 1, rowCount, columnCount].Clear();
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
        /// Walks ResultDataTable in order and writes each row's status and comments to the matching
        /// sheet row. Only the exact, case-sensitive text "Failed" counts as a failure and gets
        /// red; any other value, including empty, counts as success and gets green. Example:
        /// statuses "Failed" then "Done" colour row 3 red and row 4 green, with failedCount = 1 and
        /// successCount = 1. The out values are set inside try, and any exception is rethrown.
        /// </summary>
        private void PopulateUploadStatusDetails(out int successCount, out int failedCount)
        {
            try
            {
                int rowIndex = this.actualDataStartRow;
                successCount = 0;
                failedCount = 0;

                foreach (DataRow row in this.ResultDataTable.Rows)
                {
                    string status = row["Status"].ToString();
                    creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value = status;
                    creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, statusCommentsColumnIndex].Value = row["StatusComments"].ToString();

                    // The fill colour is set by the same "Failed" test used for the counts below,
                    // so the colours and the counts always agree.
                    creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Color = "Failed".Equals(status) ? Color.Red : Color.Green;
                    creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Font.Color = ExcelKnownColors.White;
                    creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.FillPattern = ExcelPattern.Grid;
                    // Values and styles were changed through the sheet model, so both cells are
                    // invalidated to make the grid repaint them.
                    creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusColumnIndex);
                    creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusCommentsColumnIndex);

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
        /// Removes the six ledger categories that PopulateRequiredLedgers owns, so the next
        /// populate call fetches them fresh. Other keys in the shared dictionary are left alone.
        /// </summary>
        private void ClearRequiredLedgers()
        {
            try
            {
                if (this.ledgersMap.ContainsKey("TaxLedger"))
                {
                    this.ledgersMap.Remove("TaxLedger");
                }

                if (this.ledgersMap.ContainsKey("SalesAndExpenseLedger"))
                {
                    this.ledgersMap.Remove("SalesAndExpenseLedger");
                }

                if (this.ledgersMap.ContainsKey("SalesLedger"))
                {
                    this.ledgersMap.Remove("SalesLedger");
                }

                if (this.ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    this.ledgersMap.Remove("SalesPartyNameLedgers");
                }
                if (this.ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    this.ledgersMap.Remove("ExpenseLedgers");
                }
                if (this.ledgersMap.ContainsKey("SalesRoundingOffLedgers"))
                {
                    this.ledgersMap.Remove("SalesRoundingOffLedgers");
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while clearing required ledgers. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fetches a category only when its key is missing, so a later call reuses cached lists
        /// unless ClearRequiredLedgers ran first. A new LedgerBL is made on each call. If one fetch
        /// throws, the categories already added stay in the map and the error is rethrown.
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                BusinessLayer.ILedgerBL ledgerBL = new LedgerBL();

                if (!this.ledgersMap.ContainsKey("TaxLedger"))
                {
                    this.ledgersMap["TaxLedger"] = ledgerBL.GetAllTaxesLedgers();
                }
                if (!this.ledgersMap.ContainsKey("SalesAndExpenseLedger"))
                {
                    this.ledgersMap["SalesAndExpenseLedger"] = ledgerBL.GetAllSalesLedgerNames();
                }
                if (!this.ledgersMap.ContainsKey("SalesLedger"))
                {
                    this.ledgersMap["SalesLedger"] = ledgerBL.GetSalesLedgerNames();
                }
                if (!this.ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    this.ledgersMap["SalesPartyNameLedgers"] = ledgerBL.GetSalesLedgerForPartyName();
                }
                if (!this.ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    this.ledgersMap["ExpenseLedgers"] = ledgerBL.GetAllExpenseLedgers();
                }
                if (!this.ledgersMap.ContainsKey("SalesRoundingOffLedgers"))
                {
                    this.ledgersMap["SalesRoundingOffLedgers"] = ledgerBL.GetRoundingOffLedgerNames();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating required ledgers. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Rebuilds the dropdown for every "Sales" column in the current template and saves the
        /// template back to the same path. It returns at once if "SalesLedger" has not been
        /// populated. If the grid has no rows, no column is matched and the workbook is saved
        /// unchanged.
        /// </summary>
        private void SetSalesLedgerNameDropdownValues()
        {
            try
            {
                if (!this.ledgersMap.ContainsKey("SalesLedger"))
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
                    IWorksheet worksheet = workbook.Worksheets[0];

                    if (creditNotesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        // The loop runs from column 1 through columnCount. Headers are matched
                        // case-insensitively against the first row.
                        for (int col = 1; col <= columnCount; col++)
                        {
                            if ("Sales".ToUpper().Equals(worksheet.Range[1, col].Value.ToUpper()))
                            {
                                columnIndexes.Add(col);
                            }
                        }
                    }

                    foreach (int columnIndex in columnIndexes)
                    {
                        // The validation goes on row actualDataStartRow - 1, which is row 2, of
                        // each matched column.
                        IDataValidation salesLedgerIndexDataValidation = worksheet.Range[this.actualDataStartRow - 1, columnIndex].DataValidation;

                        // The sorted list and the hidden sheet are rebuilt for each matched
                        // column, and every column ends up pointing to the same sheet. Example:
                        // headers "Sales" and "sales" in columns 4 and 7 give both the same list.
                        List<string> salesLedgerNames = this.ledgersMap["SalesLedger"].Select(l => l.Name).ToList();
                        salesLedgerNames.Sort();

                        // The hidden sheet is created only when no sheet already has that exact
                        // name, which also covers templates saved earlier.
                        if (workbook.Worksheets.Where(w => "SALES_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("SALES_LEDGERS");
                        }

                        IWorksheet internalSalesLedgerWorksheet = workbook.Worksheets["SALES_LEDGERS"];
                        // Clearing first means a shorter list leaves no old names below the new
                        // ones.
                        internalSalesLedgerWorksheet.Clear();
                        internalSalesLedgerWorksheet.Visibility = WorksheetVisibility.Hidden;

                        // With no sales ledgers the hidden sheet stays empty and no validation is
                        // set on that column.
                        if (salesLedgerNames.Count > 0)
                        {
                            IRange range1 = internalSalesLedgerWorksheet.Range;
                            int rangeIndex = 0;
                            foreach (string salesName in salesLedgerNames)
                            {
                                // The pre-increment fills column A from row 1. Example: names
                                // ["Zeta", "Alpha"] sort to Alpha in A1 and Zeta in A2.
                                range1[++rangeIndex, 1].Value = salesName;
                            }
                            salesLedgerIndexDataValidation.AllowType = ExcelDataType.User;
                            // UsedRange covers only the names just written, for example A1:A2, so
                            // the dropdown lists exactly those names.
                            salesLedgerIndexDataValidation.DataRange = internalSalesLedgerWorksheet.UsedRange;
                            // With the error box off, a typed value that is not in the list is not
                            // rejected by the sheet.
                            salesLedgerIndexDataValidation.ShowErrorBox = false;
                            salesLedgerIndexDataValidation.IsPromptBoxVisible = true;
                            salesLedgerIndexDataValidation.ShowPromptBox = true;
                        }
                    }

                    // Saves to the path read from CsvTemplateFilePath again, which can be the
                    // company template or the base template depending on the toggle.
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
        /// Writes the spreadsheet control's current contents to inputFilePath; errors are logged
        /// and rethrown.
        /// </summary>
        private void SaveInputFile(string inputFilePath)
        {
            try
            {
                this.creditNotesSpreadSheet.SaveAs(inputFilePath);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Builds new loader, uploader and validator objects on every call and replaces the old
        /// ones. The loader gets the form's inputLedgers dictionary along with the metadata.
        /// </summary>
        private void SetPreProcessors()
        {
            try
            {
                this.PreProcessorLoader = new CreditNotesPreProcessorLoader(this.EntityMetadata,this.inputLedgers);
                this.PreProcessorUploader = new CreditNotesPreProcessorUploader(this.EntityMetadata);
                this.Validator = new CreditNotesValidator();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting pre processors. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Static and named after the declaring type, so the static exception handler and the
        /// property getters can all log through it.
        /// </summary>
        private static readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The caller's message is shown only when showDetailException is true; otherwise it is
        /// ignored and the generic support text is shown.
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
        /// Has no try/catch, so any exception from the dialog reaches the caller.
        /// </summary>
        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
