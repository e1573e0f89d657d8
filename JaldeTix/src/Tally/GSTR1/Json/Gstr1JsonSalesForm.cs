/*
 * Hosts a spreadsheet of GSTR1 sales rows, validates them and uploads them one row at a time, then
 * writes each row's status back into the sheet and exports the results to a CSV file. On load it
 * builds lookup maps, fills the dropdowns and caches, clears old data rows from the company's
 * saved template, and then opens either that template or the base template. Verify and Upload both
 * run PopulateResultDataTableAndValidateData. Upload then goes on to save the sheet as the company
 * template, process ResultDataTable, and copy each row's Status and StatusComments back into the
 * sheet by position. The header-index fields, ResultDataTable and the cached company and
 * voucher-type lists are shared between these steps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using BusinessEntity;
using BusinessEntity.GSTR1.JSON;
using BusinessEntity.Interface;
using BusinessLayer;
using PreProcessorLoader.Interface;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator.Interface;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.WinForms.Controls;
using Syncfusion.XlsIO;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Drawing;
using Utility;
using Utility.Interface;
using JaldeTix.Helper.Interface;
using JaldeTix.Helper;
using Newtonsoft.Json;
using Utility.ExceptionHelper;
using TallyServiceLayer;
using log4net;
using Newtonsoft.Json.Linq;
using ZohoBusinessLayer;
using BusinessEntity.GSTR1;
using Syncfusion.Windows.Forms.Grid;

namespace JaldeTix.Tally.GSTR1.Json
{
    public partial class Gstr1JsonSalesForm : Form
    {
        private IPreProcessorLoader PreProcessorLoader;
        private IPreProcessorUploader PreProcessorUploader;
        private IValidator Validator;
        private IEntityMetadata EntityMetadata;
        private IFileUtility fileUtility;
        private IStringUtility stringUtility;
        private INumberUtility numberUtility;
        private IUIHelper uiHelper;
        private bool triggeredFailedLoadEntries = false;
        private bool doRunTimeChecks = false;
        private bool copyPasteEventTriggered = false;
        private bool cellValueChangedEventTriggered = false;
        private string _appDataFolder;
        private string _csvTemplatePath;

        private IContainer components;
        private ProgressBarAdv progressBar;
        private CheckBoxAdv cbRunTimeChecks;
        private SpreadsheetRibbon salesSpreadsheetRibbon;
        private Spreadsheet salesSpreadSheet;
        private SplitButton splitRoundOffButton;
        private ToggleButton toggleResetButton;
        private Label lblTotalAmount;
        private Label lblTotalRecord;
        private SfButton btnVerify;
        private SfButton btnUpload;
        private toolstripitem tsiLoadFailedEntries;
        private toolstripitem tsiHighlightTotalDifference;
        private SplitButton sbGenericActions;
        private toolstripitem tsiRoundUp;
        private toolstripitem tsiRoundDown;
        private toolstripitem tsiRoundOff;
        private toolstripitem tsiNoRounding;
        private toolstripitem tsiRefreshLedgers;
        private toolstripitem tsiSetCustomerDetailFromGSTIN;
        private SfButton btnShowValidationErrors;

        /// <summary>
        /// Column positions found by scanning the header row, with -1 meaning not found yet. The
        /// index fields are not reset between scans, so a header that is missing on a later scan
        /// keeps the position an earlier scan stored.
        /// </summary>
        private int invoiceDateColumnIndex = -1;
        private int invoiceNumberColumnIndex = -1;
        private int customerNameColumnIndex = -1;
        private int statusColumnIndex = -1;
        private int statusCommentsColumnIndex = -1;
        private int totalColumnIndex = -1;
        private int narrationColumnIndex = -1;
        private int roundOffColumnIndex = -1;
        private int cessColumnIndex = -1;
        private int salesChildVoucherTypeColumnIndex = -1;
        private int customerGstInColumnIndex = -1;
        private int placeOfSupplyColumnIndex = -1;
        private int receiverNameColumnIndex = -1;
        private int rateCommaPctIndex = -1;
        private int currentRowValidationIndex = 1;
        private int currentColumnValidationIndex = 1;
        
        private List<string> salesChildVoucherTypes = new List<string>();
        /// <summary>
        /// First data row of the sheet. The rows above it are headers, which ClearTemplateFile
        /// keeps and the row loops skip.
        /// </summary>
        private int actualDataStartRow = 3;
        /// <summary>
        /// Replaced in the constructor by the ledgers carried in the entity metadata.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        private DataTable ResultDataTable = new DataTable();
        /// <summary>
        /// Cache filled once by GetCompanyList and then searched by GetCompanyMaster.
        /// </summary>
        private List<CompanyMaster> companies = new List<CompanyMaster>();
        private List<string> invalidInputSalesPartyNameLedgers = new List<string>();
        private List<string> invalidInputSalesLedgers = new List<string>();
        private List<string> invalidInputTaxLedgers = new List<string>();
        private List<string> invalidInputExpenseLedgers = new List<string>();
        private List<string> invalidInputRoundingOffLedgers = new List<string>();
        private Dictionary<string, List<string>> inputLedgers = new Dictionary<string, List<string>>();
        private Dictionary<string, string> GSTR1SalesFormFieldMap = new Dictionary<string, string>();
        private Dictionary<string, string> SalesLedgerAndRateMap = new Dictionary<string, string>();
        private Dictionary<string, string> StateAndGstNumberMap = new Dictionary<string, string>();
        private Dictionary<string, Ledger> CustomerNameToGSTINMap = new Dictionary<string, Ledger>();
        private Dictionary<string, Ledger> GSTINToCustomerMap = new Dictionary<string, Ledger>();
        private Dictionary<string, int> invoiceNumberRowNumberMap = new Dictionary<string, int>();
        private List<string> missingSalesLedgersInSheet = new List<string>();
        private Dictionary<string, string> missingTaxLedgersInSheet = new Dictionary<string, string>();
        private static readonly ILog _logger = LogManager.GetLogger(typeof(Gstr1JsonSalesForm));


        public Gstr1JsonTotalDifferenceSettings Gstr1JsonTotalDifferenceSettings { get; set; }
        public GSTR1JsonSetting GSTR1JsonSetting { get; set; }

        /// <summary>
        /// Marks the passed metadata object as a SALES transaction and takes its ledgers. The
        /// string and number helpers are created here, while the other helpers are passed in.
        /// </summary>
        public Gstr1JsonSalesForm(IFileUtility fileUtility, IUIHelper uiHelper, 
            IEntityMetadata entityMetadata, GSTR1JsonSetting gstr1JsonSetting)
        {
            InitializeComponent();
            this.fileUtility = fileUtility;
            this.stringUtility = new StringUtility();
            this.numberUtility = new NumberUtility();
            this.uiHelper = uiHelper;
            this.EntityMetadata = entityMetadata;
            this.EntityMetadata.TransactionType = "SALES";
            this.ledgersMap = this.EntityMetadata.Ledgers;
            this.GSTR1JsonSetting = gstr1JsonSetting;
        }

        private string AppDataFolder
        {
            get
            {
                // Built once from the roaming ApplicationData folder plus "PririRaApp", then
                // reused.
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
        /// Template shipped under the app data folder at Data\Spreadsheet\GSTR1SalesSheet.xlsx. It
        /// is used whenever no company template applies.
        /// </summary>
        private string BaseCsvTemplateFilePath
        {
            get
            {
                return Path.Combine(AppDataFolder, @"Data\Spreadsheet\GSTR1SalesSheet.xlsx");
            }
        }

        /// <summary>
        /// Re-evaluated on every read, and _csvTemplatePath only keeps the last answer. The company
        /// template is chosen only when the reset toggle is Inactive and that file exists.
        /// Otherwise, for example when the toggle is active or the company has never saved a
        /// template, the base template path is returned.
        /// </summary>
        private string CsvTemplateFilePath
        {
            get
            {
                if (toggleResetButton.ToggleState.Equals(ToggleButtonState.Inactive))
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
        /// Folder Template\Tally\&lt;company Guid&gt; under the app data folder. It returns an
        /// empty string, and logs a warning, when the metadata or its Company is null.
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
        /// Fixed file name GSTR1Sales.xlsx inside the company folder. The same guards repeat here,
        /// so this also returns an empty string when no company is known.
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
                return Path.Combine(CompanyTemplateFolderPath, "GSTR1Sales.xlsx");
            }
        }

        /// <summary>
        /// Finds the Status and Total columns from the header texts in Rows[1]. It then gives every
        /// non-Failed status cell the fill colour of the cell in the same row just left of Total,
        /// which undoes the red and green set after an upload. Failed cells keep their colour.
        /// </summary>
        private void ResetStatusColumnBackColor()
        {
            try
            {
                if (salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int totalColumnCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int rowCount = salesSpreadSheet.ActiveGrid.RowCount;
                for (int i = 0; i < totalColumnCount; i++)
                {
                    if ("Status".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        statusColumnIndex = i + 1;
                    }
                    if ("Total".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        // The loop index is zero-based, so i names the column just left of Total
                        // in 1-based terms. For example, Total at position 5 gives
                        // totalColumnIndex 6 and roundOffColumnIndex 5.
                        roundOffColumnIndex = i;
                        totalColumnIndex = i + 1;
                    }
                }
                if (statusColumnIndex != -1 && roundOffColumnIndex != -1)
                {
                    // Runs from the first data row up to RowCount - 2, because of the strict bound
                    // at rowCount - 1.
                    for (int i = actualDataStartRow; (i < rowCount - 1); i++)
                    {
                        if (!"Failed".Equals(salesSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].DisplayText))
                        {
                            salesSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].CellStyle.Color = salesSpreadSheet.ActiveSheet.Range[i, roundOffColumnIndex].CellStyle.Color;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while resetting status column back color. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Fills empty Voucher_Type cells with a default. With exactly one sales child voucher
        /// type, that type is used. With several, only an entry equal to "Sales" (exact,
        /// case-sensitive) is used, and the method returns without changes if there is none. With
        /// an empty or null list nothing happens.
        /// </summary>
        private void SetDefaultVoucherType()
        {
            try
            {
                if (salesChildVoucherTypes != null && salesChildVoucherTypes.Count() == 1)
                {
                    string defaultVoucherType = salesChildVoucherTypes[0];
                    int rowCount = salesSpreadSheet.ActiveGrid.RowCount;
                    if (rowCount > 0)
                    {
                        int totalColumnCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                        for (int i = 0; i < totalColumnCount; i++)
                        {
                            if ("Voucher_Type".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                            {
                                salesChildVoucherTypeColumnIndex = i + 1;
                                break;
                            }
                        }
                        // Scans data rows and stops at the first fully blank row, so rows below a
                        // blank gap are not filled. Only cells that are empty or whitespace are
                        // overwritten, and each written cell is invalidated so the grid redraws
                        // it.
                        for (int i = actualDataStartRow; i < rowCount + 1; i++)
                        {
                            if (salesSpreadSheet.ActiveSheet.Range[i, 1, i, totalColumnCount].IsBlank)
                            {
                                break;
                            }
                            if (salesChildVoucherTypeColumnIndex != -1 && string.IsNullOrWhiteSpace(salesSpreadSheet.ActiveSheet.Range[i, salesChildVoucherTypeColumnIndex].Value))
                            {
                                salesSpreadSheet.ActiveSheet.Range[i, salesChildVoucherTypeColumnIndex].Value = defaultVoucherType.ToString();
                                salesSpreadSheet.ActiveGrid.InvalidateCell(i, salesChildVoucherTypeColumnIndex);
                            }
                        }
                    }
                } else if (salesChildVoucherTypes != null && salesChildVoucherTypes.Count() > 1)
                {
                    string defaultVoucherType = salesChildVoucherTypes.FirstOrDefault(s => s.Equals("Sales"));
                    if (string.IsNullOrWhiteSpace(defaultVoucherType))
                    {
                        _logger.Info("salesChildVoucherType is null, empty or whitespace. Not able to set Sales as Voucher Type.");
                        return;
                    }
                    int rowCount = salesSpreadSheet.ActiveGrid.RowCount;
                    if (rowCount > 0)
                    {
                        int totalColumnCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                        for (int i = 0; i < totalColumnCount; i++)
                        {
                            if ("Voucher_Type".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                            {
                                salesChildVoucherTypeColumnIndex = i + 1;
                                break;
                            }
                        }
                        for (int i = actualDataStartRow; i < rowCount + 1; i++)
                        {
                            if (salesSpreadSheet.ActiveSheet.Range[i, 1, i, totalColumnCount].IsBlank)
                            {
                                break;
                            }
                            if (salesChildVoucherTypeColumnIndex != -1 && string.IsNullOrWhiteSpace(salesSpreadSheet.ActiveSheet.Range[i, salesChildVoucherTypeColumnIndex].Value))
                            {
                                salesSpreadSheet.ActiveSheet.Range[i, salesChildVoucherTypeColumnIndex].Value = defaultVoucherType.ToString();
                                salesSpreadSheet.ActiveGrid.InvalidateCell(i, salesChildVoucherTypeColumnIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while setting default voucher type. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Loads the voucher types once. An empty result is fetched again on the next call, because
        /// the guard treats an empty list like null.
        /// </summary>
        private void PopulateSalesChildVoucherTypes()
        {
            try
            {
                if (salesChildVoucherTypes == null || salesChildVoucherTypes.Count == 0)
                {
                    IVoucherTypeBL voucherTypeBL = new VoucherTypeBL();
                    salesChildVoucherTypes = voucherTypeBL.GetAllSalesChildVouchers();
                }
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while populating sales child voucher types. Exception {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Order matters here. The lookup maps and ledgers are prepared before the dropdowns that
        /// use them, and ClearTemplateFile runs before Open, so a reopened company template shows
        /// only its headers. Any failure is logged and shown, and the form stays open.
        /// </summary>
        private void Gstr1SalesForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Application.ThreadException is application-wide, so this handler also receives
                // unhandled UI-thread exceptions raised outside this form.
                Application.ThreadException += Form_Exception;
                if (EntityMetadata != null && !string.IsNullOrWhiteSpace(EntityMetadata.CompanyName))
                {
                    // The window title shows the company name and the Tally ODBC port, but only
                    // when a company name is known.
                    this.Text = string.Format("{0} - Sales - ODBC Port: {1}", EntityMetadata.CompanyName, EntityMetadata.TallyServerPort);
                }
                salesSpreadSheet.AllowFiltering = true;
                salesSpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
                salesSpreadSheet.ActiveSheet.UsedRange.AutofitRows();
                salesSpreadSheet.ActiveGrid.ShowComment = true;
                salesSpreadSheet.HistoryManager.Enabled = true;
                cbRunTimeChecks.Checked = false;
                salesSpreadSheet.ActiveSheet.EnableSheetCalculations();
                SetStateAndGstNumberMap();
                SetGSTR1SalesFormFieldMap();
                ClearTemplateFile();
                PopulateRequiredLedgers();
                PopulateSalesChildVoucherTypes();
                SetSalesChildVoucherNameDropdownValues();
                GetCompanyList();
                SetTaxDropdownValues();
                SetExpenseDropdownValues();
                SetRoundingOffDropdownValues();
                SetCustomerNameDropdownValues();
                SetSalesLedgerNameDropdownValues();
                SetPreProcessors();
                ResetProgressBar();
                salesSpreadSheet.Open(CsvTemplateFilePath);
            }
            catch (Exception exception)
            {                
                string message = "Exception while loading the Sales form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Shows only a generic message to the user. The exception itself is not logged here, and
        /// only a failure while showing the box is logged.
        /// </summary>
        private static void Form_Exception(object sender, ThreadExceptionEventArgs t)
        {
            try
            {
                MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception exception)
            {
                _logger.Error("Exceotion while handling application level exception: " + ExceptionUtility.GetExceptionDetail(exception));
            }            
        }

        /// <summary>
        /// Runs the same validation as Upload, passing true where Upload passes false, and uploads
        /// nothing. Header problems in the sheet are reported as blank or duplicate header messages
        /// naming the index or the column.
        /// </summary>
        private void btnVerify_Click(object sender, EventArgs e)
        {
            try
            {
                PopulateResultDataTableAndValidateData(true);
            }
            catch (BlankColumnNameException blankColumnNameException)
            {
                _logger.Error("Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(blankColumnNameException));
                ShowErrorMessage("Sales sheet has blank header. Header Index: " + blankColumnNameException.ColumnIndex, true);
            }
            catch (DuplicateColumnException duplicateColumnException)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(duplicateColumnException));
                ShowErrorMessage("Sales sheet has duplicate header: " + duplicateColumnException.ColumnName, true);
            }
            catch (Exception exception)
            {
                string message = "Exception while verifying the input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Opens the saved company template with XlsIO, if it exists, and clears every worksheet
        /// except the first. On the first sheet it clears from the first data row down to the
        /// on-screen grid's RowCount across the used columns, keeps the header rows, and saves the
        /// file back. The bottom row comes from the grid, not the file. For example, with 50 grid
        /// rows, rows 3 to 50 are cleared.
        /// </summary>
        private void ClearTemplateFile()
        {
            try
            {
                if (fileUtility.IsFileExists(CompanyTemplateFilePath))
                {
                    using (ExcelEngine xlsxEngines = new ExcelEngine())
                    {
                        IApplication xlsxApplication = xlsxEngines.Excel;
                        xlsxApplication.DefaultVersion = ExcelVersion.Excel2016;
                        xlsxApplication.Workbooks.Add(CompanyTemplateFilePath);
                        IWorkbook templateWorkbook = xlsxApplication.Workbooks[0];
                        IWorksheet salesSheet = templateWorkbook.Worksheets[0];
                        for (int c = (templateWorkbook.Worksheets.Count) - 1; c > 0; c--)
                        {
                            templateWorkbook.Worksheets[c].Clear();
                        }
                        int columnCount = salesSheet.UsedRange.Columns.Count();
                        int rowCount = salesSpreadSheet.ActiveGrid.RowCount;
                        salesSheet.Range[actualDataStartRow, 1, rowCount, columnCount].Clear();
                        templateWorkbook.SaveAs(CompanyTemplateFilePath);
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error($"Excpetion while clearing the template file. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Saving comes first, so the file holds the current sheet before its data rows are wiped.
        /// SaveTemplateFile logs its own errors, so clearing still runs after a failed save.
        /// </summary>
        private void SaveAndClearTemplateFile()
        {
            try
            {
                SaveTemplateFile();
                ClearTemplateFile();
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while saving and clearing template file. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
            }
        }

        private void SaveTemplateFile()
        {
            try
            {
                // The company folder is created first, so SaveAs has a directory to write into on
                // the first save for a company.
                fileUtility.CreateFolder(CompanyTemplateFolderPath);
                salesSpreadSheet.SaveAs(CompanyTemplateFilePath);
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while saving template file. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
            }
        }

        /// <summary>
        /// Validates the sheet into ResultDataTable and stops on a false result or an empty table.
        /// It then saves the template and uploads each row, writes the statuses back into the
        /// sheet, exports the table to a CSV file and offers to open it.
        /// </summary>
        private void btnUpload_Click(object sender, EventArgs e)
        {
            try
            {
                bool validation = PopulateResultDataTableAndValidateData(false);
                if (!validation)
                {
                    return;
                }
                if (ResultDataTable.Rows.Count == 0)
                {
                    ShowErrorMessage("No data found to upload. Kindly enter valid data.", true);
                    return;
                }
                ShowProgressBar("Upload", ResultDataTable.Rows.Count, false);
                // Runs after validation and before any row is uploaded. The sheet is saved to the
                // company template, then the company template's data rows are cleared. The open
                // sheet keeps its rows for the status write-back below. Errors in this step are
                // logged and swallowed, so the upload goes on even if saving fails.
                SaveAndClearTemplateFile();
                // The result file goes into the Output folder under the app data folder and is
                // named from the current time in ddMMyyyy_HHmmss form.
                string csvFileLocation = Path.Combine(AppDataFolder, @"Output");
                string csvFileName = $"{DateTime.Now.ToString("ddMMyyyy_HHmmss")}.csv";
                csvFileLocation = Path.Combine(csvFileLocation, csvFileName);
                int index = 1;
                foreach (DataRow row in ResultDataTable.Rows)
                {
                    _logger.Info($"*****************START PROCESSING ROW #{index}***********************");
                    // Each row is validated before its Status is checked. Any row whose Status is
                    // not "NotStarted" is skipped without moving the progress bar or the index, so
                    // logged row numbers count only processed rows.
                    Validator.Validate(row, EntityMetadata);
                    if (!"NotStarted".Equals(row["Status"].ToString()))
                    {
                        _logger.Info($"*****************ROW #{index} IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************");
                        continue;
                    }
                    // The preprocessor is optional and, when set, changes the row before Upload
                    // sends it.
                    if (PreProcessorUploader != null)
                    {
                        _logger.Info("Start Preprocessing the row.");
                        PreProcessorUploader.Process(row);
                        _logger.Info("Successfull preprocessed the row.");
                    }
                    Upload(row);
                    IncrementProgressBarValue(1);
                    _logger.Info($"*****************END PROCESSING ROW #{index}***********************");
                    index++;
                }
                int successCount, failedCount;
                PopulateUploadStatusDetails(out successCount, out failedCount);
                ResetProgressBar();
                uiHelper.Export(csvFileLocation, ResultDataTable);
                var result = MessageBox.Show("Upload Completed!.\nResult CSV is also generated at " + csvFileLocation + ". Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                if (result == DialogResult.Yes)
                {
                    // Opens the CSV file with whatever program Windows associates with .csv files.
                    System.Diagnostics.Process.Start(csvFileLocation);
                }
            }
            catch (BlankColumnNameException blankColumnNameException)
            {
                _logger.Error("Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(blankColumnNameException));
                ShowErrorMessage("Sales sheet has blank header. Header Index: " + blankColumnNameException.ColumnIndex, true);
            }
            catch (DuplicateColumnException duplicateColumnException)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(duplicateColumnException));
                ShowErrorMessage("Sales sheet has duplicate header: " + duplicateColumnException.ColumnName, true);
            }
            catch (Exception exception)
            {
                string message = "Exception while uploading the file. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Copies Status and StatusComments from ResultDataTable into the sheet by position. Table
        /// row k goes to sheet row actualDataStartRow + k, so the table must keep the sheet's row
        /// order. The status cell turns red with white text for "Failed" and green for any other
        /// value, and the counts tally those two cases.
        /// </summary>
        private void PopulateUploadStatusDetails(out int successCount, out int failedCount)
        {
            try
            {
                int counter = actualDataStartRow;
                successCount = 0;
                failedCount = 0;
                foreach (DataRow row in ResultDataTable.Rows)
                {
                    string status = row["Status"].ToString();
                    salesSpreadSheet.ActiveSheet.Range[counter, statusColumnIndex].Value = row["Status"].ToString();
                    salesSpreadSheet.ActiveSheet.Range[counter, statusCommentsColumnIndex].Value = row["StatusComments"].ToString();
                    salesSpreadSheet.ActiveSheet.Range[counter, statusColumnIndex].CellStyle.Color = "Failed".Equals(status) ? Color.Red : Color.Green;
                    salesSpreadSheet.ActiveSheet.Range[counter, statusColumnIndex].CellStyle.Font.Color = ExcelKnownColors.White;
                    salesSpreadSheet.ActiveSheet.Range[counter, statusColumnIndex].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    salesSpreadSheet.ActiveSheet.Range[counter, statusColumnIndex].CellStyle.FillPattern = ExcelPattern.Angle;
                    salesSpreadSheet.ActiveGrid.InvalidateCell(counter, statusColumnIndex);
                    salesSpreadSheet.ActiveGrid.InvalidateCell(counter, statusCommentsColumnIndex);
                    counter++;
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
            catch (Exception e)
            {
                _logger.Error($"Exception while populating the upload status details. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Fetches companies only while the cache is null or empty, and afterwards returns the same
        /// list.
        /// </summary>
        private List<CompanyMaster> GetCompanyList()
        {
            try
            {
                if (companies == null || companies.Count == 0)
                {
                    ICompanyBL companyBL = new CompanyBL();
                    companies = companyBL.GetAllCompanies();
                }                
                return companies;
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while getting copany list. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Finds the company whose CompanyName matches exactly (case-sensitive) and returns null
        /// when none matches. A null companyName, or a companies list that was never set, throws.
        /// That exception is logged and rethrown.
        /// </summary>
        private CompanyMaster GetCompanyMaster(string companyName)
        {
            try
            {
                return companies.FirstOrDefault(c => companyName.Equals(c.CompanyName));
            }
            catch (Exception e)
            {
                string message = $"Exception while getting company name. Exception: {ExceptionUtility.GetExceptionDetail(e)}";
                _logger.Error(message);
                throw;
            }
        }
    }
}
