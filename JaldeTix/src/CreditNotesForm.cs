/*
 * Drives a Windows Forms screen that works with credit note rows in an embedded spreadsheet,
 * managing Excel templates and the ledger lists behind their dropdowns. Templates are resolved
 * under the user's application-data folder: a company-specific copy when the reset toggle is
 * active and that file exists, otherwise the base sheet. Ledger lists are cached in ledgersMap by
 * fixed string keys. They are filled lazily from LedgerBL, cleared to force a refetch, and written
 * into a hidden worksheet that backs the Sales column dropdowns. After an upload, each row of
 * ResultDataTable is mapped back to a spreadsheet row starting at actualDataStartRow, to show a
 * coloured status and to count successes and failures.
 */
using System.Windows.Forms;
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessLayer;
using log4net;
using PreProcessorLoader.Interface;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using TallyServiceLayer;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.XlsIO;
using Utility;
using Utility.Interface;
using JaldeTix.Helper.Interface;

namespace JaldeTix
{
    public partial class CreditNotesForm : Form
    {
        #region Dependencies

        IPreProcessorLoader PreProcessorLoader;
        IPreProcessorUploader PreProcessorUploader;
        IValidator Validator;
        IEntityMetadata EntityMetadata;
        IFileUtility fileUtility;
        IStringUtility stringUtility;
        INumberUtility numberUtility;
        IUIHelper uiHelper;
        #endregion
        /// <summary>
        /// GetCurrentMethod().DeclaringType is evaluated during static initialisation, so the
        /// logger is named after CreditNotesForm.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public String ActionName { get; set; }
        private bool doRunTimeChecks = false;
        private bool copyPasteEventTriggered = false;  // true if user has pasted data in spreadsheet
        private bool cellValueChangedEventTriggered = false; // true if user has changed any cell value
        /// <summary>
        /// Keys used in this form are TaxLedger, SalesAndExpenseLedger, SalesLedger,
        /// SalesPartyNameLedgers, ExpenseLedgers and SalesRoundingOffLedgers. The constructor
        /// replaces this empty dictionary with whatever EntityMetadata.Ledgers returns.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// Read by PopulateUploadStatusDetails, which expects Status and StatusComments columns.
        /// Its row order must match the spreadsheet's data row order, because row N is written to
        /// sheet row actualDataStartRow + N.
        /// </summary>
        private DataTable ResultDataTable = new DataTable();
        /// <summary>
        /// Spreadsheet column positions start at -1 before any column is located. statusColumnIndex
        /// and statusCommentsColumnIndex are used directly as 1-based Range columns in
        /// PopulateUploadStatusDetails, so they must be set before it runs.
        /// </summary>
        int voucherTypeColumnIndex = -1, customerNameColumnIndex = -1, cnDateColumnIndex = -1, cnNumberColumnIndex = -1, statusColumnIndex = -1, statusCommentsColumnIndex = -1, totalColumnIndex = -1, narrationColumnIndex = -1, roundOffColumnIndex = -1, invoiceDateColumnIndex = -1, invoiceNumberColumnIndex = -1, natureOfReturnColumnIndex = -1, creditNoteChildVoucherTypeColumnIndex = -1, customerGstInColumnIndex = -1, placeOfSupplyColumnIndex = -1;
        int currentRowValidationIndex = 1, currentColumnValidationIndex = 1; // row and column index from where we need to start running row validations
        List<string> creditNotesChildVoucherTypes = new List<string>();
        List<CompanyMaster> companies = new List<CompanyMaster>();
        /// <summary>
        /// Rows 1 and 2 are kept by ClearTemplateFile, and the Sales dropdown validation is placed
        /// on row actualDataStartRow - 1, that is row 2.
        /// </summary>
        int actualDataStartRow = 3; // Excluding header and instruction row
        List<string> invalidInputSalesPartyNameLedgers = new List<string>(), invalidInputSalesLedgers = new List<string>(), invalidInputTaxLedgers = new List<string>(), invalidInputExpenseLedgers = new List<string>(), invalidInputRoundingOffLedgers = new List<string>();
        Dictionary<string, Ledger> CustomerNameToGSTINMap = new Dictionary<string, Ledger>();
        Dictionary<string, Ledger> GSTINToCustomerMap = new Dictionary<string, Ledger>();
        Dictionary<string, List<string>> inputLedgers = new Dictionary<string, List<string>>();
        Dictionary<string, string> CustomerAliasNameMap = new Dictionary<string, string>();
        public int TotalRecordsCount { get; set; }
        public bool IsFullMessage { get; set; }

        /// <summary>
        /// Replaced by the second constructor. GetMaxRowCount uses its count to size the grid and
        /// tolerates a null list.
        /// </summary>
        List<CreditNotesEntity> CreditNotesEntities = new List<CreditNotesEntity>();

        /// <summary>
        /// Sets TransactionType on the passed metadata object itself, so the caller's instance is
        /// changed as well.
        /// </summary>
        public CreditNotesForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            InitializeComponent();
            this.fileUtility = fileUtility;
            stringUtility = new StringUtility();
            numberUtility = new NumberUtility();
            this.uiHelper = uiHelper;
            this.EntityMetadata = entityMetadata;
            EntityMetadata.TransactionType = "CREDITNOTE";
            this.ledgersMap = EntityMetadata.Ledgers;
        }

        /// <summary>
        /// Runs the basic constructor first, so the metadata and ledger map are in place before the
        /// entity list is stored.
        /// </summary>
        public CreditNotesForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, List<CreditNotesEntity> creditNotesEntities) : this(fileUtility, uiHelper, entityMetadata)
        {
            CreditNotesEntities = creditNotesEntities;
        }

        #region Template file paths
        string _appDataFolder = ""; // path - AppData\folderName
        /// <summary>
        /// Computed on first use and cached. Later calls return the same path, rooted at the
        /// roaming ApplicationData special folder.
        /// </summary>
        private String AppDataFolder
        {
            get
            {
                if (String.IsNullOrWhiteSpace(_appDataFolder))
                {
                    _appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    _appDataFolder = Path.Combine(_appDataFolder, "PririRaApp");
                    return _appDataFolder;
                }
                return _appDataFolder;
            }
        }
        private String BaseCsvTemplateFilePath
        {
            get { return Path.Combine(AppDataFolder, "Data\\Spreadsheet\\CreditNoteSheet.xlsx"); }
        }
        String _csvTemplatePath = "";
        /// <summary>
        /// Re-evaluated on every read, with no use of the cached field's previous value. Only an
        /// active toggle together with an existing company file selects the company template. Every
        /// other case falls back to the base sheet, including an empty company path.
        /// </summary>
        private String CsvTemplateFilePath
        {
            get
            {
                if (toggleResetButton.ToggleState.Equals(Syncfusion.Windows.Forms.Tools.ToggleButtonState.Active))
                {
                    if (!String.IsNullOrWhiteSpace(CompanyTemplateFilePath) && fileUtility.IsFileExists(CompanyTemplateFilePath))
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
        /// Returns String.Empty with a warning when the metadata or its Company is missing.
        /// Otherwise the folder is keyed by the company's Guid, for example
        /// AppData\...\Template\Tally\&lt;guid&gt;.
        /// </summary>
        private String CompanyTemplateFolderPath
        {
            get
            {
                if (this.EntityMetadata == null)
                {
                    _logger.Warn("Entity metadata is null while finding company template folder path.");
                    return String.Empty;
                }

                if (this.EntityMetadata.Company == null)
                {
                    _logger.Warn("Entity metadata's Company is null while finding company template folder path.");
                    return String.Empty;
                }

                if (String.IsNullOrWhiteSpace(EntityMetadata.Company.Guid.ToString()))
                {
                    _logger.Warn("Company name is null, empty or whitespace while finding company template folder path.");
                    return String.Empty;
                }

                return Path.Combine(AppDataFolder, "Template", "Tally", EntityMetadata.Company.Guid.ToString());
            }
        }
        /// <summary>
        /// Repeats the same guards as CompanyTemplateFolderPath, so callers get String.Empty rather
        /// than a bare file name when there is no company.
        /// </summary>
        private String CompanyTemplateFilePath
        {
            get
            {
                if (this.EntityMetadata == null)
                {
                    _logger.Warn("Entity metadata is null while finding company template folder path.");
                    return String.Empty;
                }

                if (this.EntityMetadata.Company == null)
                {
                    _logger.Warn("Entity metadata's Company is null while finding company template folder path.");
                    return String.Empty;
                }

                if (String.IsNullOrWhiteSpace(EntityMetadata.Company.Guid.ToString()))
                {
                    _logger.Warn("Company name is null, empty or whitespace while finding company template folder path.");
                    return String.Empty;
                }
                return Path.Combine(CompanyTemplateFolderPath, "CreditNotes.xlsx");
            }
        }
        #endregion

        #region Form Events

        #region Custom exception handling method

        // exception handling method
        private static void CreditNoteFormExceptionHandlingMethod(object sender, ThreadExceptionEventArgs t)
        {
            try
            {
                MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while handling application level exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
            }
        }
        #endregion
        #endregion

        #region CSV and spreadsheet operation methods

        /// <summary>
        /// Resets the company template to its header rows so it carries no earlier data.
        /// </summary>
        private void ClearTemplateFile()
        {
            try
            {
                // When the company template file is missing there is nothing to clear and the call
                // does nothing.
                if (fileUtility.IsFileExists(CompanyTemplateFilePath))
                {
                    using (ExcelEngine excelEngine = new ExcelEngine())
                    {
                        IApplication application = excelEngine.Excel;
                        application.DefaultVersion = ExcelVersion.Excel2016;
                        application.Workbooks.Add(CompanyTemplateFilePath);

                        IWorkbook workbook = application.Workbooks[0];
                        IWorksheet sheet = workbook.Worksheets[0];
                        // Starts at 1, so every sheet except the first is wiped whole, including
                        // hidden list sheets such as SALES_LEDGERS.
                        for (int i = 1; i < workbook.Worksheets.Count; i++)
                        {
                            workbook.Worksheets[i].Clear();
                        }
                        int lastColumn = sheet.UsedRange.Columns.Count();
                        // The last row comes from the on-screen grid, not from the file. For
                        // example, with a grid of 110 rows and 20 used columns, the range rows 3
                        // to 110 and columns 1 to 20 is cleared.
                        int lastRow = creditNotesSpreadSheet.ActiveGrid.RowCount;
                        sheet.Range[actualDataStartRow, 1, lastRow, lastColumn].Clear();
                        // Overwrites the company template in place.
                        workbook.SaveAs(CompanyTemplateFilePath);

                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Excpetion while clearing the template file. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Populate Upload Status and Upload Comments column
        /// </summary>
        private void PopulateUploadStatusDetails(out Int32 successCount, out Int32 failedCount)
        {
            try
            {
                int rowIndex = actualDataStartRow;
                successCount = 0;
                failedCount = 0;
                // Row 0 of the table goes to sheet row 3 and row 4 goes to row 7. A table longer
                // than the grid writes past the visible rows.
                foreach (DataRow dr in ResultDataTable.Rows)
                {
                    String status = dr["Status"].ToString();
                    creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value = status;
                    creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, statusCommentsColumnIndex].Value = dr["StatusComments"].ToString();
                    creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Color = "Failed".Equals(status) ? Color.Red : Color.Green;
                    creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Font.Color = ExcelKnownColors.White;
                    creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.FillPattern = ExcelPattern.Angle;
                    // The cells are invalidated so the grid repaints the new values and styles
                    // immediately.
                    creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusColumnIndex);
                    creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusCommentsColumnIndex);

                    // increment row index
                    rowIndex++;

                    // increment failed count and success count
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
                _logger.Error("Exception while populating the upload status details. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Removes all six cached lists, so the next PopulateRequiredLedgers call fetches them
        /// again instead of keeping stale ones. Missing keys are simply skipped.
        /// </summary>
        private void ClearRequiredLedgers()
        {
            try
            {
                if (ledgersMap.ContainsKey("TaxLedger"))
                {
                    ledgersMap.Remove("TaxLedger");
                }
                if (ledgersMap.ContainsKey("SalesAndExpenseLedger"))
                {
                    ledgersMap.Remove("SalesAndExpenseLedger");
                }
                if (ledgersMap.ContainsKey("SalesLedger"))
                {
                    ledgersMap.Remove("SalesLedger");
                }
                if (ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    ledgersMap.Remove("SalesPartyNameLedgers");
                }
                if (ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ledgersMap.Remove("ExpenseLedgers");
                }
                if (ledgersMap.ContainsKey("SalesRoundingOffLedgers"))
                {
                    ledgersMap.Remove("SalesRoundingOffLedgers");
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while clearing required ledgers. Exception " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fetches only the lists whose keys are absent, so repeated calls do not hit LedgerBL
        /// again until ClearRequiredLedgers runs. Lists the metadata already supplied are kept as
        /// they are.
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {

                ILedgerBL ledgerBL = new LedgerBL();

                if (!ledgersMap.ContainsKey("TaxLedger"))
                {
                    ledgersMap["TaxLedger"] = ledgerBL.GetAllTaxesLedgers();
                }
                if (!ledgersMap.ContainsKey("SalesAndExpenseLedger"))
                {
                    ledgersMap["SalesAndExpenseLedger"] = ledgerBL.GetAllSalesLedgerNames();
                }
                if (!ledgersMap.ContainsKey("SalesLedger"))
                {
                    ledgersMap["SalesLedger"] = ledgerBL.GetSalesLedgerNames();
                }
                if (!ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    ledgersMap["SalesPartyNameLedgers"] = ledgerBL.GetSalesLedgerForPartyName();
                }

                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ledgersMap["ExpenseLedgers"] = ledgerBL.GetAllExpenseLedgers();
                }

                if (!ledgersMap.ContainsKey("SalesRoundingOffLedgers"))
                {
                    ledgersMap["SalesRoundingOffLedgers"] = ledgerBL.GetRoundingOffLedgerNames();
                }
            }
            catch (Exception ex)
            {

                _logger.Error("Exception while populating required ledgers. Exception " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Builds a dropdown list of sales ledger names into the current template file and saves it
        /// back. It does nothing when SalesLedger has not been populated.
        /// </summary>
        private void SetSalesLedgerNameDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("SalesLedger"))
                {
                    return;
                }
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    List<Int32> salesColumnsIndexes = new List<Int32>();
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    // CsvTemplateFilePath is read here and again for SaveAs. The edits go back to
                    // the same file only if the toggle and the company file's presence do not
                    // change in between.
                    application.Workbooks.Add(CsvTemplateFilePath);

                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet templateSheet = workbook.Worksheets[0];

                    // Header columns are scanned only when the grid has rows. Otherwise no column
                    // is found and the workbook is saved without changes to its validations.
                    if (creditNotesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int totalColumn = templateSheet.UsedRange.Columns.Count();
                        for (int column = 1; column < totalColumn; column++)
                        {
                            // Matches a header that equals SALES ignoring case, such as "Sales" or
                            // "sales", but not a longer header containing the word.
                            if ("Sales".ToUpper().Equals(templateSheet.Range[1, column].Value.ToUpper()))
                            {
                                salesColumnsIndexes.Add(column);
                            }
                        }
                    }

                    foreach (Int32 salesColumIndex in salesColumnsIndexes)
                    {
                        IDataValidation dataValidation = templateSheet.Range[actualDataStartRow - 1, salesColumIndex].DataValidation;
                        List<string> salesLedgerNames = ledgersMap["SalesLedger"].Select(l => l.Name).ToList();
                        salesLedgerNames.Sort();
                        // The hidden list sheet is created once per workbook and cleared before
                        // each fill, so names from an earlier run cannot linger below a shorter
                        // list.
                        if (workbook.Worksheets.Where(w => "SALES_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("SALES_LEDGERS");
                        }
                        IWorksheet worksheet = workbook.Worksheets["SALES_LEDGERS"];
                        worksheet.Clear();
                        worksheet.Visibility = WorksheetVisibility.Hidden;

                        if (salesLedgerNames.Count > 0)
                        {
                            IRange cellData = worksheet.Range;
                            int ctr = 0;
                            foreach (String customerName in salesLedgerNames)
                            {
                                // The pre-increment makes the first name land in row 1. Sorted
                                // names A, B and C fill A1 to A3 of SALES_LEDGERS.
                                cellData[++ctr, 1].Value = customerName;
                            }
                            dataValidation.AllowType = ExcelDataType.User;
                            // The validation list is the list sheet's used range. With
                            // ShowErrorBox off, values typed outside the list are not blocked;
                            // only the prompt is shown.
                            dataValidation.DataRange = worksheet.UsedRange;
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                        }
                    }
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting customer name dropdown values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void SaveInputFile(String inputFilePath)
        {
            try
            {
                creditNotesSpreadSheet.SaveAs(inputFilePath);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving input sheet. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Adds 10 rows of headroom only when the entities outnumber the default. For example, a
        /// default of 100 with 150 entities gives 160, while 50 or exactly 100 entities give 100.
        /// </summary>
        private Int32 GetMaxRowCount()
        {
            try
            {
                if (CreditNotesEntities != null && CreditNotesEntities.Any() && CreditNotesEntities.Count() > creditNotesSpreadSheet.DefaultRowCount)
                {
                    return CreditNotesEntities.Count() + 10;
                }
                return creditNotesSpreadSheet.DefaultRowCount;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting max row count. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Does nothing when the control has no workbook or sheets. Otherwise it sizes both the
        /// first sheet's grid and the active grid to the same count.
        /// </summary>
        private void SetSheetMaxRowCount()
        {
            try
            {
                if (creditNotesSpreadSheet.Workbook != null && creditNotesSpreadSheet.Workbook.Worksheets != null && creditNotesSpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    var sheet = creditNotesSpreadSheet.Workbook.Worksheets[0];
                    int maxRowCount = GetMaxRowCount();
                    creditNotesSpreadSheet.GridCollection[sheet.Name].RowCount = maxRowCount;
                    creditNotesSpreadSheet.ActiveGrid.RowCount = maxRowCount;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting sheet max row count. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion

        #region Preprocessor and Validator methods
        /// <summary>
        /// Creates the loader, uploader and validator that start out null. It must run before any
        /// of them is used. The loader receives the form's inputLedgers dictionary along with the
        /// metadata.
        /// </summary>
        private void SetPreProcessors()
        {
            try
            {
                PreProcessorLoader = new PreProcessorLoader.CreditNotesPreProcessorLoader(EntityMetadata, inputLedgers);
                PreProcessorUploader = new PreProcessorUploader.CreditNotesPreProcessorUploader(EntityMetadata);
                Validator = new PreProcessorUploader.Validator.CreditNotesValidator();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting pre processors. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion

        #region UI helper methods
        /// <summary>
        /// Method to display error message
        /// </summary>
        private void ShowErrorMessage(String message, Boolean showDetailException = false)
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
                _logger.Error("Exception while showing error message dialog. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Method to display success message
        /// </summary>
        private void ShowSuccessMessage(String message)
        {

            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);

        }
        #endregion
    }
}
