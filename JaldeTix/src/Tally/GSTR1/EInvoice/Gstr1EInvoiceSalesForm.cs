/*
 * A WinForms form for entering and uploading GSTR1 e-invoice sales rows through a spreadsheet
 * control, with a per-company template. On load it clears old data rows from the saved company
 * template and caches voucher types, companies and ledgers. It fills dropdowns and opens either
 * that template or the base one. Verify and Upload both build ResultDataTable from the sheet and
 * check it; Upload then saves the sheet as the template and runs each row through the validator,
 * optional pre-processor and Upload. It writes each row's status back into the sheet and exports
 * the table to a timestamped CSV. Column positions are found by scanning header text and kept in
 * shared index fields, so later cell writes depend on those scans having run.
 */
using BusinessEntity.GSTR1;
using BusinessLayer;
using JaldeTix.Helper.Interface;
using log4net;
using PreProcessorLoader.Interface;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator.Interface;
using Syncfusion.WinForms.Controls;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Utility;
using Utility.ExceptionHelper;
using Utility.Interface;

namespace JaldeTix.Tally.GSTR1.EInvoice
{
    public partial class Gstr1EInvoiceSalesForm : Form
    {
        private IPreProcessorLoader PreProcessorLoader;
        private IPreProcessorUploader PreProcessorUploader;
        private IValidator Validator;
        private BusinessEntity.Interface.IEntityMetadata EntityMetadata;
        public Gstr1EInvoiceTotalDifferenceSettings Gstr1TotalDifferenceSettings { get; set; }
        public GSTR1EInvoiceSetting GSTR1Setting { get; set; }
        /// <summary>
        /// Spreadsheet column positions found by header scans; -1 means the header has not been
        /// found yet. Once set, they are 1-based so they can go straight into Range[row, column].
        /// </summary>
        private int invoiceDateColumnIndex = -1, invoiceNumberColumnIndex = -1, customerNameColumnIndex = -1, statusColumnIndex = -1, statusCommentsColumnIndex = -1,
            totalColumnIndex = -1, narrationColumnIndex = -1, roundOffColumnIndex = -1, cessColumnIndex = -1, salesChildVoucherTypeColumnIndex = -1, customerGstInColumnIndex = -1,
            placeOfSupplyColumnIndex = -1, receiverNameColumnIndex = -1, rateCommaPctIndex = -1;
        /// <summary>
        /// Both start at 1, matching the 1-based row and column numbering of the worksheet Range
        /// indexer.
        /// </summary>
        private int currentRowValidationIndex = 1, currentColumnValidationIndex = 1;
        private IFileUtility fileUtility;
        private IStringUtility stringUtility;
        private INumberUtility numberUtility;
        private IUIHelper uiHelper;
        private List<string> salesChildVoucherTypes = new List<string>();
        /// <summary>
        /// First worksheet row holding invoice data. The rows above it hold headers and are kept
        /// when the template is cleared and skipped when statuses are written back.
        /// </summary>
        private int actualDataStartRow = 3;
        /// <summary>
        /// Replaced in the constructor by the ledgers from the entity metadata, so this empty
        /// dictionary is only used if no metadata ledgers were assigned.
        /// </summary>
        private Dictionary<string, List<BusinessEntity.Ledger>> ledgersMap = new Dictionary<string, List<BusinessEntity.Ledger>>();
        private DataTable ResultDataTable = new DataTable();
        private List<BusinessEntity.CompanyMaster> companies = new List<BusinessEntity.CompanyMaster>();
        private List<string> invalidInputSalesPartyNameLedgers = new List<string>();
        private List<string> invalidInputSalesLedgers = new List<string>();
        private List<string> invalidInputTaxLedgers = new List<string>();
        private List<string> invalidInputExpenseLedgers = new List<string>();
        private List<string> invalidInputRoundingOffLedgers = new List<string>();
        private Dictionary<string, List<string>> inputLedgers = new Dictionary<string, List<string>>();
        private Dictionary<string, string> GSTR1SalesFormFieldMap = new Dictionary<string, string>();
        private Dictionary<string, string> SalesLedgerAndRateMap = new Dictionary<string, string>();
        private Dictionary<string, string> StateAndGstNumberMap = new Dictionary<string, string>();
        private Dictionary<string, BusinessEntity.Ledger> CustomerNameToGSTINMap = new Dictionary<string, BusinessEntity.Ledger>();
        private Dictionary<string, BusinessEntity.Ledger> GSTINToCustomerMap = new Dictionary<string, BusinessEntity.Ledger>();
        /// <summary>
        /// Keyed by invoice number and holding a worksheet row number.
        /// </summary>
        private Dictionary<string, int> invoiceNumberRowNumberMap = new Dictionary<string, int>();
        private List<string> missingSalesLedgersInSheet = new List<string>();
        private Dictionary<string, string> missingTaxLedgersInSheet = new Dictionary<string, string>();
        private bool triggeredFailedLoadEntries = false;
        private bool doRunTimeChecks = false;
        private bool copyPasteEventTriggered = false;
        private bool cellValueChangedEventTriggered = false;

        /// <summary>
        /// Backing field for AppDataFolder; null or blank until the getter first runs.
        /// </summary>
        private string _appDataFolder;
        private string AppDataFolder
        {
            get
            {
                // Worked out once and cached, for example the roaming AppData folder plus
                // "PririRaApp".
                if (string.IsNullOrWhiteSpace(_appDataFolder))
                {
                    _appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    _appDataFolder = Path.Combine(_appDataFolder, @"PririRaApp");
                    return _appDataFolder;
                }

                return _appDataFolder;
            }
        }

        /// <summary>
        /// Overwritten on every read of CsvTemplateFilePath, so it only holds the last path chosen.
        /// </summary>
        private string _csvTemplatePath;
        /// <summary>
        /// Fixed base template under the app-data folder, used whenever no saved company template
        /// applies.
        /// </summary>
        private string BaseCsvTemplateFilePath
        {
            get
            {
                return Path.Combine(AppDataFolder, @"Data\Spreadsheet\GSTR1SalesSheet.xlsx");
            }
        }

        /// <summary>
        /// Picks the file opened on load. The company template is used only when the reset toggle
        /// is Inactive and that file exists; otherwise the base template is used. For example, with
        /// the toggle active the base sheet is opened even if a company copy exists.
        /// </summary>
        private string CsvTemplateFilePath
        {
            get
            {
                if (toggleResetButton.ToggleState.Equals(Syncfusion.Windows.Forms.Tools.ToggleButtonState.Inactive))
                {
                    // The blank check keeps an empty path, returned when metadata or company is
                    // missing, from reaching the file-exists test.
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
        /// Per-company folder under the app-data folder, keyed by the company Guid, for example
        /// AppData\PririRaApp\Template\Tally\&lt;guid&gt;. Returns an empty string and logs a
        /// warning when the metadata or its Company is null.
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
        /// Repeats the same null guards as the folder property and then appends GSTR1Sales.xlsx to
        /// that folder. An empty string signals that no company template path can be formed.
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
        /// StringUtility and NumberUtility are created here directly, while the file utility, UI
        /// helper, metadata and settings come from the caller.
        /// </summary>
        public Gstr1EInvoiceSalesForm(IFileUtility fileUtility, IUIHelper uiHelper, BusinessEntity.Interface.IEntityMetadata entityMetadata, GSTR1EInvoiceSetting gstr1Setting)
        {
            InitializeComponent();
            this.fileUtility = fileUtility;
            this.stringUtility = new StringUtility();
            this.numberUtility = new NumberUtility();
            this.uiHelper = uiHelper;
            EntityMetadata = entityMetadata;
            // Sets the transaction type on the metadata object passed in, so the caller's object
            // also carries "SALES" afterwards.
            EntityMetadata.TransactionType = "SALES";
            // Shares the metadata's ledger dictionary rather than keeping a separate one.
            this.ledgersMap = EntityMetadata.Ledgers;
            this.GSTR1Setting = gstr1Setting;
        }

        /// <summary>
        /// For every data row whose status is not "Failed", copies the fill colour of the column
        /// just before Total into the Status cell. This clears the green marking left by an earlier
        /// upload while keeping red on failed rows.
        /// </summary>
        private void ResetStatusColumnBackColor()
        {
            try
            {
                // An empty used range means there are no header cells to scan.
                if (salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                // Header cells come from Rows[1], and the loop index c is zero-based, so the
                // 1-based Range column is c + 1.
                int columnCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int rowCount = this.salesSpreadSheet.ActiveGrid.RowCount;
                for (int c = 0; c < columnCount; c++)
                {
                    if ("Status".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        statusColumnIndex = c + 1;
                    }

                    if ("Total".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        // Total's 1-based column is c + 1, so c is the column just left of Total,
                        // whose colour is used as the neutral fill. If a header repeats, the last
                        // match wins.
                        roundOffColumnIndex = c;
                        totalColumnIndex = c + 1;
                    }
                }

                // If either header was not found in this scan or an earlier one, the colours are
                // left as they are.
                if (statusColumnIndex != -1 && roundOffColumnIndex != -1)
                {
                    // Runs from the first data row up to RowCount - 2. For example, with a grid
                    // RowCount of 10 it recolours rows 3 to 8.
                    for (int r = actualDataStartRow; r < rowCount - 1; r++)
                    {
                        if (!"Failed".Equals(salesSpreadSheet.ActiveSheet.Range[r, statusColumnIndex].DisplayText))
                        {
                            salesSpreadSheet.ActiveSheet.Range[r, statusColumnIndex].CellStyle.Color = salesSpreadSheet.ActiveSheet.Range[r, roundOffColumnIndex].CellStyle.Color;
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
        /// Fills empty Voucher_Type cells with a default voucher type. With exactly one sales child
        /// type, that type is used. With several, only a type named exactly "Sales" is used; if
        /// there is none, nothing is filled. A null or empty list leaves the sheet unchanged.
        /// </summary>
        private void SetDefaultVoucherType()
        {
            try
            {
                if (this.salesChildVoucherTypes != null && salesChildVoucherTypes.Count() == 1)
                {
                    string salesChildVoucherType = salesChildVoucherTypes[0];
                    int rowCount = this.salesSpreadSheet.ActiveGrid.RowCount;
                    if (rowCount > 0)
                    {
                        int columnCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                        for (int c = 0; c < columnCount; c++)
                        {
                            // Stops at the first matching header, unlike the scan in
                            // ResetStatusColumnBackColor, which keeps the last match.
                            if ("Voucher_Type".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                            {
                                salesChildVoucherTypeColumnIndex = c + 1;
                                break;
                            }
                        }

                        // Goes up to RowCount inclusive but stops at the first row that is blank
                        // across all used columns, so rows after a gap are not filled.
                        for (int r = actualDataStartRow; r < rowCount + 1; r++)
                        {
                            if (salesSpreadSheet.ActiveSheet.Range[r, 1, r, columnCount].IsBlank)
                            {
                                break;
                            }

                            // Only blank cells are filled, so a voucher type the user typed is
                            // never overwritten. If no Voucher_Type header was found, no cell is
                            // written.
                            if (salesChildVoucherTypeColumnIndex != -1 && string.IsNullOrWhiteSpace(salesSpreadSheet.ActiveSheet.Range[r, salesChildVoucherTypeColumnIndex].Value))
                            {
                                salesSpreadSheet.ActiveSheet.Range[r, salesChildVoucherTypeColumnIndex].Value = salesChildVoucherType.ToString();
                                // The cell is redrawn because the value was written to the sheet
                                // model directly rather than through the grid.
                                this.salesSpreadSheet.ActiveGrid.InvalidateCell(r, salesChildVoucherTypeColumnIndex);
                            }
                        }
                    }
                }
                else if (this.salesChildVoucherTypes != null && salesChildVoucherTypes.Count() > 1)
                {
                    // For example, with ["Export Sales", "Sales"] this picks "Sales"; with
                    // ["Export Sales", "Local Sales"] it gives null and the method returns.
                    string salesChildVoucherType = salesChildVoucherTypes.FirstOrDefault(s => s.Equals("Sales"));
                    if (string.IsNullOrWhiteSpace(salesChildVoucherType))
                    {
                        _logger.Info("salesChildVoucherType is null, empty or whitespace. Not able to set Sales as Voucher Type.");
                        return;
                    }

                    int rowCount = this.salesSpreadSheet.ActiveGrid.RowCount;
                    if (rowCount > 0)
                    {
                        int columnCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                        for (int c = 0; c < columnCount; c++)
                        {
                            if ("Voucher_Type".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                            {
                                salesChildVoucherTypeColumnIndex = c + 1;
                                break;
                            }
                        }

                        for (int r = actualDataStartRow; r < rowCount + 1; r++)
                        {
                            if (salesSpreadSheet.ActiveSheet.Range[r, 1, r, columnCount].IsBlank)
                            {
                                break;
                            }

                            if (salesChildVoucherTypeColumnIndex != -1 && string.IsNullOrWhiteSpace(salesSpreadSheet.ActiveSheet.Range[r, salesChildVoucherTypeColumnIndex].Value))
                            {
                                salesSpreadSheet.ActiveSheet.Range[r, salesChildVoucherTypeColumnIndex].Value = salesChildVoucherType.ToString();
                                this.salesSpreadSheet.ActiveGrid.InvalidateCell(r, salesChildVoucherTypeColumnIndex);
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
        /// Loads the sales child voucher types once and caches them in the field. An empty result
        /// leaves the list empty, so the next call queries again.
        /// </summary>
        private void PopulateSalesChildVoucherTypes()
        {
            try
            {
                if (salesChildVoucherTypes == null || salesChildVoucherTypes.Count == 0)
                {
                    IVoucherTypeBL voucherTypeBL = new VoucherTypeBL();
                    this.salesChildVoucherTypes = voucherTypeBL.GetAllSalesChildVouchers();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating sales child voucher types. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Order matters here. The company template is cleared before the sheet is opened, so the
        /// opened file holds layout and headers but no old data rows. Ledger, voucher-type and
        /// company data are loaded before the dropdowns that use them are filled. Errors are logged
        /// and shown rather than rethrown, so the form still opens.
        /// </summary>
        private void Gstr1SalesForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Subscribes to the application-wide ThreadException event, so unhandled UI-thread
                // exceptions anywhere in the app reach the static handler below.
                System.Windows.Forms.Application.ThreadException += new ThreadExceptionEventHandler(SalesFormExceptionHandlingMethod);

                if (EntityMetadata != null && !string.IsNullOrWhiteSpace(EntityMetadata.CompanyName))
                {
                    // The title shows the company and the Tally ODBC port the metadata points at.
                    this.Text = EntityMetadata.CompanyName + " - Sales - ODBC Port: " + EntityMetadata.TallyServerPort;
                }

                salesSpreadSheet.AllowFiltering = true;
                salesSpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
                salesSpreadSheet.ActiveSheet.UsedRange.AutofitRows();
                this.salesSpreadSheet.ActiveGrid.ShowComment = true;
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
                // Opening the sheet last means the header row and data start row that the other
                // methods rely on come from whichever template CsvTemplateFilePath picks.
                this.salesSpreadSheet.Open(CsvTemplateFilePath);
                
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while loading the Sales form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Static handler for unhandled UI-thread exceptions. It shows a generic support message,
        /// and any failure while showing it is only logged, so this handler never throws.
        /// </summary>
        private static void SalesFormExceptionHandlingMethod(object sender, ThreadExceptionEventArgs t)
        {
            try
            {
                DialogResult result;
                result = MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                _logger.Error("Exceotion while handling application level exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Runs the shared build-and-validate step with true and does not upload. Blank and
        /// duplicate header exceptions become short user messages that carry the header index or
        /// name; other errors show the full exception detail.
        /// </summary>
        private void btnVerify_Click(object sender, EventArgs e)
        {
            try
            {
                PopulateResultDataTableAndValidateData(true);
            }
            catch (BlankColumnNameException blankColumnException)
            {
                _logger.Error("Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(blankColumnException));
                ShowErrorMessage("Sales sheet has blank header. Header Index: " + blankColumnException.ColumnIndex, true);
            }
            catch (DuplicateColumnException duplicateColumnException)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(duplicateColumnException));
                ShowErrorMessage("Sales sheet has duplicate header: " + duplicateColumnException.ColumnName, true);
            }
            catch (Exception ex)
            {
                string error = "Exception while verifying the input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(error);
                ShowErrorMessage(error, false);
            }
        }

        /// <summary>
        /// Opens the saved company template in its own ExcelEngine and empties every worksheet
        /// after the first. It clears the first sheet from the first data row down to the grid's
        /// current RowCount, then saves it back in place. The header rows above actualDataStartRow
        /// are left untouched. If no company template exists, nothing is done.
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
                        IWorkbook workbook = application.Workbooks[0];
                        IWorksheet workSheet = workbook.Worksheets[0];
                        for (int i = 1; i < workbook.Worksheets.Count; i++)
                        {
                            workbook.Worksheets[i].Clear();
                        }

                        int columnCount = workSheet.UsedRange.Columns.Count();
                        // The row count comes from the on-screen grid, not from the file, so the
                        // cleared block is only as tall as the grid is at call time.
                        int rowCount = this.salesSpreadSheet.ActiveGrid.RowCount;
                        workSheet.Range[actualDataStartRow, 1, rowCount, columnCount].Clear();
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
        /// Saves the current sheet as the company template, then strips its data rows, so the next
        /// load keeps the user's layout but not the uploaded invoices. Failures are only logged, so
        /// an upload goes on even if the template cannot be saved.
        /// </summary>
        private void SaveAndClearTemplateFile()
        {
            try
            {
                SaveTemplateFile();
                ClearTemplateFile();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving and clearing template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// The folder is created first because SaveAs needs the company Guid folder to exist.
        /// Errors are logged and not rethrown.
        /// </summary>
        private void SaveTemplateFile()
        {
            try
            {
                fileUtility.CreateFolder(CompanyTemplateFolderPath);
                this.salesSpreadSheet.SaveAs(CompanyTemplateFilePath);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Build and validate the rows, stop on failure or an empty table, then save the template.
        /// Each row is validated, and rows whose Status is still "NotStarted" are pre-processed and
        /// uploaded. Statuses are written back to the sheet and the table is exported to CSV.
        /// Header exceptions are reported like in Verify.
        /// </summary>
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

                ShowProgressBar("Upload", ResultDataTable.Rows.Count, false);
                // Runs before any row is uploaded, so the template on disk is saved and cleared
                // even if the upload later fails.
                SaveAndClearTemplateFile();
                string resultCsvPath = Path.Combine(AppDataFolder, @"Output");
                // The name uses day-month-year_hour-minute-second, so each upload writes a new CSV
                // in the Output folder.
                string resultCsvFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                resultCsvPath = Path.Combine(resultCsvPath, resultCsvFileName);
                int rowValidationIndex = 1;
                foreach (DataRow dr in this.ResultDataTable.Rows)
                {
                    _logger.Info(string.Format("*****************START PROCESSING ROW #{0}***********************", rowValidationIndex));
                    // The validator runs on every row, and its outcome decides the skip check
                    // below. Rows whose Status is no longer "NotStarted" after this call are not
                    // uploaded.
                    this.Validator.Validate(dr, this.EntityMetadata);

                    if (!"NotStarted".Equals(dr["Status"].ToString()))
                    {
                        _logger.Info(string.Format("*****************ROW #{0} IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************", rowValidationIndex));
                    }
                    else
                    {
                        // Pre-processing is optional; it only runs when an uploader pre-processor
                        // has been set up.
                        if (this.PreProcessorUploader != null)
                        {
                            _logger.Info("Start Preprocessing the row.");
                            PreProcessorUploader.Process(dr);
                            _logger.Info("Successfull preprocessed the row.");
                        }

                        Upload(dr);
                        // The progress bar and row counter move only for uploaded rows, so skipped
                        // rows do not advance them.
                        IncrementProgressBarValue(1);
                        _logger.Info(string.Format("*****************END PROCESSING ROW #{0}***********************", rowValidationIndex));
                        rowValidationIndex = rowValidationIndex + 1;
                    }
                }

                int successCount = 0, failedCount = 0;
                // Must run after the loop, because it reads the Status and StatusComments each row
                // ended with.
                PopulateUploadStatusDetails(out successCount, out failedCount);
                ResetProgressBar();
                Guid c = Guid.NewGuid();

                // The exported CSV holds the whole ResultDataTable, including the status columns,
                // whether rows were uploaded or skipped.
                uiHelper.Export(resultCsvPath, this.ResultDataTable);

                if (MessageBox.Show("Upload Completed!.\n" +
                    "Result CSV is also generated at " + resultCsvPath + ". Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    // Opens the CSV with whatever program the system has associated with .csv
                    // files.
                    Process.Start(resultCsvPath);
                }
            }
            catch (BlankColumnNameException blankColumnException)
            {
                _logger.Error("Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(blankColumnException));
                ShowErrorMessage("Sales sheet has blank header. Header Index: " + blankColumnException.ColumnIndex, true);
            }
            catch (DuplicateColumnException duplicateColumnException)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(duplicateColumnException));
                ShowErrorMessage("Sales sheet has duplicate header: " + duplicateColumnException.ColumnName, true);
            }
            catch (Exception ex)
            {
                string error = "Exception while uploading the file. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(error);
                ShowErrorMessage(error, false);
            }
        }

        /// <summary>
        /// Writes each table row's Status and StatusComments back into the sheet, colouring Failed
        /// cells red and all others green with white centred text. It returns the counts of each.
        /// </summary>
        private void PopulateUploadStatusDetails(out int successCount, out int failedCount)
        {
            try
            {
                // Table row i goes to sheet row actualDataStartRow + i. This only holds if
                // ResultDataTable was built from consecutive sheet rows starting at the first data
                // row.
                int rowIndex = actualDataStartRow;
                successCount = 0;
                failedCount = 0;
                foreach (DataRow dr in this.ResultDataTable.Rows)
                {
                    string status = dr["Status"].ToString();
                    // statusColumnIndex and statusCommentsColumnIndex must already hold valid
                    // 1-based columns from an earlier header scan; they are not looked up here.
                    salesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value = status;
                    salesSpreadSheet.ActiveSheet.Range[rowIndex, statusCommentsColumnIndex].Value = dr["StatusComments"].ToString();
                    salesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Color = "Failed".Equals(status) ? Color.Red : Color.Green;
                    salesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Font.Color = ExcelKnownColors.White;
                    salesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    salesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.FillPattern = ExcelPattern.Angle;
                    this.salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusColumnIndex);
                    this.salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusCommentsColumnIndex);
                    rowIndex = rowIndex + 1;
                    // Any status other than "Failed", including "NotStarted", counts as a success.
                    // For example, statuses Failed, Success and NotStarted give failed 1 and
                    // success 2.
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
        /// Loads all companies once and caches them in the field. Later calls return the cached
        /// list unless it is empty, in which case the companies are queried again.
        /// </summary>
        private List<BusinessEntity.CompanyMaster> GetCompanyList()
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
            catch (Exception ex)
            {
                _logger.Error("Exception while getting copany list. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Looks up the cached companies by exact, case-sensitive CompanyName and returns null when
        /// none match. It relies on GetCompanyList having filled the cache during load. A null
        /// companyName throws inside the lambda when the list is not empty; that is logged and
        /// rethrown.
        /// </summary>
        private BusinessEntity.CompanyMaster GetCompanyMaster(string companyName)
        {
            try
            {
                return companies.FirstOrDefault(c => companyName.Equals(c.CompanyName));
            }
            catch (Exception ex)
            {
                string error = "Exception while getting company name. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(error);
                throw;
            }
        }
    }
}
