/*
 * Drives a spreadsheet form where GSTR2B purchase rows are entered, verified and uploaded one row
 * at a time, with each row's result written back into the sheet and exported as a CSV. Load builds
 * the lookup maps, dropdown values and preprocessors, clears the data rows of the saved company
 * template, and then opens either that template or the base one. Verify and Upload both go through
 * PopulateResultDataTableAndValidateData, which fills ResultDataTable. Upload then walks that
 * table and PopulateUploadStatusDetails copies each row's status back to the sheet, row for row.
 * The column index fields are shared state: header scans over row 1 set them, and later sheet
 * writes depend on them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using JaldeTix.Helper.Interface;
using BusinessEntity;
using BusinessEntity.Interface;
using PreProcessorLoader.Interface;
using PreProcessorUploader.Interface;
using BusinessLayer;
using log4net;
using Syncfusion.WinForms.Controls;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Tools;
using Utility;
using Utility.ExceptionHelper;
using Interface = PreProcessorUploader.Validator.Interface;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Forms.CellGrid;
using BusinessEntity.GSTR2B;

namespace JaldeTix.Tally.GSTR2B
{
    public partial class Gstr2BPurchaseForm : Form
    {
        /// <summary>
        /// Upload calls the validator on every row without a null check, so it must be set before
        /// upload runs. The uploader is optional and is skipped when it is null.
        /// </summary>
        private IPreProcessorLoader PreProcessorLoader;
        private IPreProcessorUploader PreProcessorUploader;
        private Interface.IValidator Validator;
        private IEntityMetadata EntityMetadata;
        /// <summary>
        /// fileUtility and uiHelper come in through the constructor, while the string and number
        /// utilities are created there.
        /// </summary>
        global::Utility.Interface.IFileUtility fileUtility;
        global::Utility.Interface.IStringUtility stringUtility;
        global::Utility.Interface.INumberUtility numberUtility;
        IUIHelper uiHelper;

        bool triggeredFailedLoadEntries = false;
        bool doRunTimeChecks = false;
        bool copyPasteEventTriggered = false;
        bool cellValueChangedEventTriggered = false;
        /// <summary>
        /// Backing fields: the app data folder is computed once and cached, but the template path
        /// is worked out again on every read of CsvTemplateFilePath.
        /// </summary>
        string _appDataFolder;
        string _csvTemplatePath;

        public Gstr2BTotalDifferenceSettings Gstr2BTotalDifferenceSettings { get; set; }

        public GSTR2BSetting GSTR2BSetting { get; set; }

        /// <summary>
        /// Each index is -1 until a scan of the header row (row 1) finds its heading, and then
        /// holds a 1-based sheet column number. For example, "Status" at zero-based scan position 4
        /// gives statusColumnIndex 5. A found "Total" at position 7 gives totalColumnIndex 8 and
        /// roundOffColumnIndex 7, so roundOffColumnIndex is the column just left of Total.
        /// </summary>
        private int invoiceDateColumnIndex = -1;
        private int invoiceNumberColumnIndex = -1;
        private int supplierNameColumnIndex = -1;
        private int statusColumnIndex = -1;
        private int statusCommentsColumnIndex = -1;
        private int totalColumnIndex = -1;
        private int narrationColumnIndex = -1;
        private int roundOffColumnIndex = -1;
        private int cessColumnIndex = -1;
        private int purchaseChildVoucherTypeColumnIndex = -1;
        private int supplierGstInColumnIndex = -1;
        private int placeOfSupplyColumnIndex = -1;
        private int tradeLegalNameoftheSupplierIndex = -1;
        private int rateCommaPctIndex = -1;
        private int currentRowValidationIndex = 1;
        private int currentColumnValidationIndex = 1;
        private List<string> purchaseChildVoucherTypes = new List<string>();
        /// <summary>
        /// Data rows start at sheet row 3. Template clearing keeps everything above this row, and
        /// the per-row loops begin here. Row 1 holds the headings that the column scans match.
        /// </summary>
        private int actualDataStartRow = 3;
        /// <summary>
        /// Replaced in the constructor by the metadata's Ledgers dictionary, so both names refer to
        /// the same object.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// Upload iterates this table in order, and PopulateUploadStatusDetails writes its row k to
        /// sheet row actualDataStartRow + k. The table order must therefore match the sheet order.
        /// </summary>
        private DataTable ResultDataTable = new DataTable();
        /// <summary>
        /// Filled once by GetCompanyList and read by GetCompanyMaster.
        /// </summary>
        private List<CompanyMaster> companies = new List<CompanyMaster>();
        private List<string> invalidInputPurchasePartyNameLedgers = new List<string>();
        private List<string> invalidInputPurchaseLedgers = new List<string>();
        private List<string> invalidInputTaxLedgers = new List<string>();
        private List<string> invalidInputExpenseLedgers = new List<string>();
        private List<string> invalidInputRoundingOffLedgers = new List<string>();
        private Dictionary<string, List<string>> inputLedgers = new Dictionary<string, List<string>>();
        private Dictionary<string, string> GSTR2BPurchaseFormFieldMap = new Dictionary<string, string>();
        private Dictionary<string, string> PurchaseLedgerAndRateMap = new Dictionary<string, string>();
        private Dictionary<string, string> SalesLedgerAndRateMap = new Dictionary<string, string>();
        private Dictionary<string, string> StateAndGstNumberMap = new Dictionary<string, string>();
        private Dictionary<string, Ledger> SupplierNameToGSTINMap = new Dictionary<string, Ledger>();
        private Dictionary<string, Ledger> GSTINToSupplierMap = new Dictionary<string, Ledger>();
        private Dictionary<string, int> invoiceNumberRowNumberMap = new Dictionary<string, int>();
        private List<string> missingPurchaseLedgersInSheet = new List<string>();
        private Dictionary<string, string> missingTaxLedgersInSheet = new Dictionary<string, string>();

        /// <summary>
        /// entityMetadata must not be null, because its TransactionType is set right away. That
        /// assignment changes the caller's object as well, not a copy.
        /// </summary>
        public Gstr2BPurchaseForm(global::Utility.Interface.IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, GSTR2BSetting gstr2BSetting)
        {
            InitializeComponent();
            this.fileUtility = fileUtility;
            this.stringUtility = new StringUtility();
            this.numberUtility = new NumberUtility();
            this.uiHelper = uiHelper;
            this.EntityMetadata = entityMetadata;
            this.EntityMetadata.TransactionType = "PURCHASE";
            this.ledgersMap = this.EntityMetadata.Ledgers;
            this.GSTR2BSetting = gstr2BSetting;
        }

        /// <summary>
        /// The roaming application data folder plus a fixed subfolder name. It is built on the
        /// first read and reused after that.
        /// </summary>
        private string AppDataFolder
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_appDataFolder))
                {
                    _appDataFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    _appDataFolder = Path.Combine(_appDataFolder, "PririRaApp");
                    return _appDataFolder;
                }
                return _appDataFolder;
            }
        }

        /// <summary>
        /// The fallback template, used whenever the company template is not chosen.
        /// </summary>
        private string BaseCsvTemplateFilePath => Path.Combine(AppDataFolder, @"Data\Spreadsheet\GSTR2BPurchaseSheet.xlsx");

        /// <summary>
        /// Picks the company template only when the reset toggle is Active and that file exists,
        /// and the base template in every other case. For example, with the toggle inactive the
        /// base template is returned even if a company template exists on disk.
        /// </summary>
        private string CsvTemplateFilePath
        {
            get
            {
                if (toggleResetButton.ToggleState.Equals(ToggleButtonState.Active))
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
        /// A fixed path under AppDataFolder that ends in the company's Guid. It returns an empty
        /// string, with a warning, when the metadata or its Company is null.
        /// </summary>
        private string CompanyTemplateFolderPath
        {
            get
            {
                if (EntityMetadata is null)
                {
                    _logger.Warn($"Entity metadata is null while finding company template folder path.");
                    return string.Empty;
                }
                if (EntityMetadata.Company is null)
                {
                    _logger.Warn($"Entity metadata's Company is null while finding company template folder path.");
                    return string.Empty;
                }
                if (string.IsNullOrWhiteSpace(EntityMetadata.Company.Guid.ToString()))
                {
                    _logger.Warn($"Company name is null, empty or whitespace while finding company template folder path.");
                    return string.Empty;
                }

                return Path.Combine(AppDataFolder, "Template", "Tally", EntityMetadata.Company.Guid.ToString());
            }
        }

        /// <summary>
        /// The company template file inside CompanyTemplateFolderPath. It returns empty under the
        /// same null conditions, and CsvTemplateFilePath checks for whitespace before testing
        /// whether the file exists.
        /// </summary>
        private string CompanyTemplateFilePath
        {
            get
            {
                if (EntityMetadata is null)
                {
                    _logger.Warn($"Entity metadata is null while finding company template folder path.");
                    return string.Empty;
                }
                else if (EntityMetadata.Company is null)
                {
                    _logger.Warn($"Entity metadata's Company is null while finding company template folder path.");
                    return string.Empty;
                }
                else if (string.IsNullOrWhiteSpace(EntityMetadata.Company.Guid.ToString()))
                {
                    _logger.Warn($"Company name is null, empty or whitespace while finding company template folder path.");
                    return string.Empty;
                }

                return Path.Combine(CompanyTemplateFolderPath, "GSTR2BPurchase.xlsx");
            }
        }

        /// <summary>
        /// Finds the Status and Total headings in row 1. Then, for data rows whose status text is
        /// not exactly "Failed", it copies the fill colour of the column left of Total onto the
        /// status cell. This removes success colouring and keeps the failure marks.
        /// </summary>
        private void ResetStatusColumnBackColor()
        {
            try
            {
                // With an empty used range there is no header row to scan, so nothing is changed.
                if (purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                var columnCountInTemplate = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                var lastRow = purchaseSpreadSheet.ActiveGrid.RowCount;

                for (var column = 0; column < columnCountInTemplate; column++)
                {
                    // Matching is exact and case-sensitive. This loop does not break, so when a
                    // heading appears twice the last match wins.
                    if ("Status".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        statusColumnIndex = column + 1;
                    }

                    if ("Total".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        roundOffColumnIndex = column;
                        totalColumnIndex = column + 1;
                    }
                }

                // Both headings must have been found, in this scan or an earlier one, because the
                // index fields keep earlier values.
                if (statusColumnIndex != -1 && roundOffColumnIndex != -1)
                {
                    for (var i = actualDataStartRow; i < lastRow - 1; i++)
                    {
                        if (!"Failed".Equals(purchaseSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].DisplayText))
                        {
                            purchaseSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].CellStyle.Color =
                                purchaseSpreadSheet.ActiveSheet.Range[i, roundOffColumnIndex].CellStyle.Color;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while resetting status column back color. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Fills empty Voucher_Type cells in the data rows. With exactly one purchase child voucher
        /// type, that type is used. With several, the one named exactly "Purchase" is used, and the
        /// method returns without changes if none has that name. With zero types nothing happens.
        /// </summary>
        private void SetDefaultVoucherType()
        {
            try
            {
                if (purchaseChildVoucherTypes != null && purchaseChildVoucherTypes.Count() == 1)
                {
                    var purchaseChildVoucherType = purchaseChildVoucherTypes[0];
                    var lastRow = purchaseSpreadSheet.ActiveGrid.RowCount;

                    if (lastRow > 0)
                    {
                        var columnCountInTemplate = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                        for (var column = 0; column < columnCountInTemplate; column++)
                        {
                            // Unlike the Status scan, this one stops at the first match, so the
                            // leftmost Voucher_Type column is used.
                            if ("Voucher_Type".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                            {
                                purchaseChildVoucherTypeColumnIndex = column + 1;
                                break;
                            }
                        }

                        // Runs up to and including the grid's RowCount, but stops at the first row
                        // that is blank across every template column. Rows after a fully blank gap
                        // are not filled.
                        for (var i = actualDataStartRow; i < lastRow + 1; i++)
                        {
                            if (purchaseSpreadSheet.ActiveSheet.Range[i, 1, i, columnCountInTemplate].IsBlank)
                            {
                                break;
                            }

                            if (purchaseChildVoucherTypeColumnIndex != -1 && string.IsNullOrWhiteSpace(
                                purchaseSpreadSheet.ActiveSheet.Range[i, purchaseChildVoucherTypeColumnIndex].Value))
                            {
                                purchaseSpreadSheet.ActiveSheet.Range[i, purchaseChildVoucherTypeColumnIndex].Value = purchaseChildVoucherType.ToString();
                                // The value is set through the worksheet model, so the grid cell
                                // is invalidated to repaint it.
                                purchaseSpreadSheet.ActiveGrid.InvalidateCell(i, purchaseChildVoucherTypeColumnIndex);
                            }
                        }
                    }
                }
                else if (purchaseChildVoucherTypes != null && purchaseChildVoucherTypes.Count() > 1)
                {
                    // The name must be exactly "Purchase", case included.
                    var purchaseChildVoucherType = purchaseChildVoucherTypes.FirstOrDefault(s => s.Equals("Purchase"));

                    if (string.IsNullOrWhiteSpace(purchaseChildVoucherType))
                    {
                        _logger.Info($"purchaseChildVoucherType is null, empty or whitespace. Not able to set Purchase as Voucher Type.");
                        return;
                    }

                    var lastRow = purchaseSpreadSheet.ActiveGrid.RowCount;

                    if (lastRow > 0)
                    {
                        var columnCountInTemplate = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                        for (var column = 0; column < columnCountInTemplate; column++)
                        {
                            if ("Voucher_Type".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                            {
                                purchaseChildVoucherTypeColumnIndex = column + 1;
                                break;
                            }
                        }

                        for (var i = actualDataStartRow; i < lastRow + 1; i++)
                        {
                            if (purchaseSpreadSheet.ActiveSheet.Range[i, 1, i, columnCountInTemplate].IsBlank)
                            {
                                break;
                            }

                            if (purchaseChildVoucherTypeColumnIndex != -1 && string.IsNullOrWhiteSpace(
                                purchaseSpreadSheet.ActiveSheet.Range[i, purchaseChildVoucherTypeColumnIndex].Value))
                            {
                                purchaseSpreadSheet.ActiveSheet.Range[i, purchaseChildVoucherTypeColumnIndex].Value = purchaseChildVoucherType.ToString();
                                purchaseSpreadSheet.ActiveGrid.InvalidateCell(i, purchaseChildVoucherTypeColumnIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting default voucher type. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Loads the list only while it is null or empty, so an empty result from the business
        /// layer is fetched again on the next call.
        /// </summary>
        private void PopulatePurchaseChildVoucherTypes()
        {
            try
            {
                if (purchaseChildVoucherTypes is null || purchaseChildVoucherTypes.Count == 0)
                {
                    IVoucherTypeBL uomBl = new VoucherTypeBL();
                    purchaseChildVoucherTypes = uomBl.GetAllPurchaseChildVouchers();
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating sales child voucher types. Exception {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// The order matters. The maps and ledgers are prepared before the dropdown setters run,
        /// and the company template's data rows are cleared before Open. A company template
        /// reopened here therefore shows only its header rows.
        /// </summary>
        private void Gstr2BPurchaseForm_Load(object sender, System.EventArgs e)
        {
            try
            {
                // Attaches the static handler to the application-wide ThreadException event, so
                // unhandled UI-thread exceptions get the generic message box.
                Application.ThreadException += new ThreadExceptionEventHandler(PurchaseFormExceptionHandlingMethod);

                if (EntityMetadata != null && !string.IsNullOrWhiteSpace(EntityMetadata.CompanyName))
                {
                    this.Text = EntityMetadata.CompanyName + " - Purchase - ODBC Port: " + EntityMetadata.TallyServerPort;
                }

                purchaseSpreadSheet.AllowFiltering = true;
                purchaseSpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
                purchaseSpreadSheet.ActiveSheet.UsedRange.AutofitRows();

                purchaseSpreadSheet.ActiveGrid.ShowComment = true;

                purchaseSpreadSheet.HistoryManager.Enabled = true;

                cbRunTimeChecks.Checked = false;

                // Enable dynamic evaluation of formulas, so that they can be computed by your application each time they're needed.
                purchaseSpreadSheet.ActiveSheet.EnableSheetCalculations();

                // The maps, ledgers, voucher types and company list are prepared here, and the
                // sheet dropdowns are filled afterwards.
                SetStateAndGstNumberMap();
                SetGSTR2BPurchaseFormFieldMap();
                ClearTemplateFile();
                PopulateRequiredLedgers();
                PopulatePurchaseChildVoucherTypes();
                SetPurchaseChildVoucherNameDropdownValues();

                GetCompanyList();

                SetTaxDropdownValues();
                SetExpenseDropdownValues();
                SetRoundingOffDropdownValues();
                SetSupplierNameDropdownValues();
                SetPurchaseLedgerNameDropdownValues();

                SetPreProcessors();

                ResetProgressBar();

                // Opens the template last, using whichever path CsvTemplateFilePath picks at this
                // moment. Any failure during load is logged and shown, not rethrown, so the form
                // stays open.
                purchaseSpreadSheet.Open(this.CsvTemplateFilePath);
            }
            catch (Exception ex)
            {
                var errorMessage = $"Exception while loading the Purchase form. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Static so it can be attached as an application-wide handler. If showing the box itself
        /// throws, that error is only logged.
        /// </summary>
        private static void PurchaseFormExceptionHandlingMethod(object sender, ThreadExceptionEventArgs t)
        {
            try
            {
                MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exceotion while handling application level exception: {ExceptionUtility.GetExceptionDetail(ex)}");
            }
        }

        /// <summary>
        /// Blank Voucher_Type cells are filled before validation, so validation sees the defaulted
        /// values. Upload does not do this step. Header problems get short messages, and any other
        /// exception shows its full detail.
        /// </summary>
        private void btnVerify_Click(object sender, System.EventArgs e)
        {
            try
            {
                SetDefaultVoucherType();
                PopulateResultDataTableAndValidateData(showSuccessPopUp: true);
            }
            catch (BlankColumnNameException ex)
            {
                _logger.Error($"Blank column exist in input data table. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                ShowErrorMessage($"Purchase sheet has blank header. Header Index: {ex.ColumnIndex.ToString()}", true);
            }
            catch (DuplicateColumnException ex)
            {
                _logger.Error($"Duplicate column exist in input data table. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                ShowErrorMessage($"Purchase sheet has duplicate header: {ex.ColumnName}", true);
            }
            catch (Exception ex)
            {
                var errorMessage = $"Exception while verifying the input sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }
        /// <summary>
        /// Rewrites the company template, the file the upload saves the sheet to. All worksheets
        /// except the first are cleared. On the first sheet, everything from actualDataStartRow to
        /// the grid's current row count is cleared, which keeps the header rows. Nothing happens if
        /// that file does not exist.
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
                        // Fixes the file format version used when the workbook is saved back.
                        application.DefaultVersion = ExcelVersion.Excel2016;
                        application.Workbooks.Add(CompanyTemplateFilePath);

                        var workbook = application.Workbooks[0];
                        var workSheet = workbook.Worksheets[0];

                        // Starts at index 1, so the first worksheet is kept and handled separately
                        // below.
                        for (var i = 1; i < workbook.Worksheets.Count; i++)
                        {
                            workbook.Worksheets[i].Clear();
                        }

                        var totalColumns = workSheet.UsedRange.Columns.Count();
                        // The row extent comes from the on-screen grid, not from the file, while
                        // the column extent comes from the file's used range.
                        var rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;

                        workSheet.Range[actualDataStartRow, 1, rowCount, totalColumns].Clear();

                        workbook.SaveAs(CompanyTemplateFilePath);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Excpetion while clearing the template file. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                // Rethrown so that Load reports the failure. SaveAndClearTemplateFile catches it
                // instead.
                throw;
            }
        }

        /// <summary>
        /// The order is required. The current sheet, with its data, is saved as the company
        /// template first, and then that template is cleared of data rows. Errors are
        /// logged and swallowed, so upload continues even if saving fails.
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
                _logger.Error($"Exception while saving and clearing template file. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
            }
        }

        /// <summary>
        /// Creates the company folder, then saves the whole current sheet there. Errors are logged
        /// and not rethrown, so ClearTemplateFile still runs after a failed save.
        /// </summary>
        private void SaveTemplateFile()
        {
            try
            {
                fileUtility.CreateFolder(CompanyTemplateFolderPath);
                purchaseSpreadSheet.SaveAs(CompanyTemplateFilePath);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while saving template file. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
            }
        }

        /// <summary>
        /// Validates without a success popup and stops quietly when validation returns false. An
        /// empty result table gets a message. Otherwise the template is saved and cleared before
        /// any row is processed, so the entered data is kept even if processing fails later.
        /// </summary>
        private void btnUpload_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.PopulateResultDataTableAndValidateData(false))
                {
                    if (ResultDataTable.Rows.Count == 0)
                    {
                        ShowErrorMessage("No data found to upload. Kindly enter valid data.", true);
                        return;
                    }

                    ShowProgressBar("Upload", ResultDataTable.Rows.Count, false);
                    SaveAndClearTemplateFile();

                    var filePath = Path.Combine(AppDataFolder, "Output");

                    // The name uses the format ddMMyyyy_HHmmss: day, month, year, then 24-hour
                    // time to the second.
                    var fileName = $"{DateTime.Now.ToString("ddMMyyyy_HHmmss")}.csv";
                    filePath = Path.Combine(filePath, fileName);

                    var rowNumber = 1;

                    foreach (DataRow row in ResultDataTable.Rows)
                    {
                        _logger.Info($"*****************START PROCESSING ROW #{rowNumber}***********************");
                        // Each row is validated first. Rows whose Status is not exactly
                        // "NotStarted" after that are skipped: they get no preprocessing, no
                        // upload and no progress increment.
                        Validator.Validate(row, EntityMetadata);

                        if (!"NotStarted".Equals(row["Status"].ToString()))
                        {
                            _logger.Info($"*****************ROW #{rowNumber} IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************");
                            continue;
                        }

                        // When an uploader is present, it processes the row before Upload(row)
                        // sends it.
                        if (this.PreProcessorUploader != null)
                        {
                            _logger.Info($"Start Preprocessing the row.");
                            this.PreProcessorUploader.Process(row);
                            _logger.Info($"Successfull preprocessed the row.");
                        }
                        Upload(row);
                        IncrementProgressBarValue(1);
                        _logger.Info($"*****************END PROCESSING ROW #{rowNumber}***********************");
                        rowNumber++;
                    }
                    var successCount = 0;
                    var failedCount = 0;
                    // Writes every row's status back to the sheet before the progress bar is reset
                    // and the CSV is exported.
                    PopulateUploadStatusDetails(out successCount, out failedCount);
                    ResetProgressBar();


                    // Exports the whole table, status columns included, to the timestamped file.
                    // Process.Start opens it with the application associated with .csv.
                    uiHelper.Export(filePath, ResultDataTable);

                    DialogResult result = MessageBox.Show($"Upload Completed!.\nResult CSV is also generated at {filePath}. Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information);

                    if (result == DialogResult.Yes)
                    {
                        System.Diagnostics.Process.Start(filePath);
                    }

                }
            }
            catch (BlankColumnNameException ex)
            {
                _logger.Error($"Blank column exist in input data table. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                ShowErrorMessage($"Purchase sheet has blank header. Header Index: {ex.ColumnIndex.ToString()}", true);
            }
            catch (DuplicateColumnException ex)
            {
                _logger.Error($"Duplicate column exist in input data table. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                ShowErrorMessage($"Purchase sheet has duplicate header: {ex.ColumnName}", true);
            }
            catch (Exception ex)
            {
                var errorMsg = $"Exception while uploading the file. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMsg);
                ShowErrorMessage(errorMsg, false);
            }
        }

        /// <summary>
        /// Copies Status and StatusComments for table row k into sheet row actualDataStartRow + k.
        /// For example, the third row (k = 2) goes to sheet row 5. It colours the cell red for
        /// "Failed" and green for anything else, and counts the outcomes the same way. Both status
        /// index fields must already hold valid column numbers.
        /// </summary>
        private void PopulateUploadStatusDetails(out int successCount, out int failedCount)
        {
            try
            {
                var lastRow = this.actualDataStartRow;
                successCount = 0;
                failedCount = 0;

                foreach (DataRow row in ResultDataTable.Rows)
                {
                    var status = row["Status"].ToString();

                    purchaseSpreadSheet.ActiveSheet.Range[lastRow, statusColumnIndex].Value = status;
                    purchaseSpreadSheet.ActiveSheet.Range[lastRow, statusCommentsColumnIndex].Value = row["StatusComments"].ToString();

                    purchaseSpreadSheet.ActiveSheet.Range[lastRow, statusColumnIndex].CellStyle.Color = "Failed".Equals(status) ? Color.Red : Color.Green;
                    purchaseSpreadSheet.ActiveSheet.Range[lastRow, statusColumnIndex].CellStyle.Font.Color = ExcelKnownColors.White;
                    purchaseSpreadSheet.ActiveSheet.Range[lastRow, statusColumnIndex].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    // Sets the fill pattern used for the status cell together with the red or
                    // green colour.
                    purchaseSpreadSheet.ActiveSheet.Range[lastRow, statusColumnIndex].CellStyle.FillPattern = ExcelPattern.Angle;

                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(lastRow, statusColumnIndex);
                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(lastRow, statusCommentsColumnIndex);

                    lastRow++;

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
                _logger.Error($"Exception while populating the upload status details. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Loads companies through the business layer only while the cache is null or empty, and
        /// otherwise returns the cached list.
        /// </summary>
        private List<CompanyMaster> GetCompanyList()
        {
            try
            {
                if (this.companies == null || this.companies.Count == 0)
                {
                    ICompanyBL companyBL = new CompanyBL();
                    this.companies = companyBL.GetAllCompanies();
                }
                return this.companies;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting copany list. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Exact, case-sensitive match against the cached list, which GetCompanyList must have
        /// filled first. The result is null when nothing matches or the list is empty. A null
        /// companyName throws only when the list has entries, because only then does the predicate
        /// run.
        /// </summary>
        private CompanyMaster GetCompanyMaster(string companyName)
        {
            try
            {
                return this.companies.FirstOrDefault(c => companyName.Equals(c.CompanyName));
            }
            catch (Exception ex)
            {
                var errorMessage = $"Exception while getting company name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                throw;
            }
        }

    }

}
