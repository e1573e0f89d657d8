/*
 * Hosts a spreadsheet where GSTR2A purchase rows are typed into a workbook template, verified, and
 * then uploaded one row at a time, with each row's outcome written back into the sheet and
 * exported as a CSV. The constructor stores the injected services and settings. The Load handler
 * builds the lookup maps and dropdowns, clears the data rows of any saved company template, and
 * then opens whichever template CsvTemplateFilePath picks. Verify fills blank voucher types and
 * validates. Upload validates, saves and clears the company template, then runs the validator, the
 * optional preprocessor and the upload on each row, and copies the statuses back into the sheet.
 * The column-index fields start at -1 and are filled by scans of the header row, and data rows
 * begin at actualDataStartRow.
 */
using BusinessEntity;
using BusinessEntity.GSTR2A;
using BusinessEntity.Interface;
using BusinessLayer;
using JaldeTix.Helper.Interface;
using log4net;
using PreProcessorLoader.Interface;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator.Interface;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.ExceptionHelper;
using Utility.Interface;

namespace JaldeTix.Tally.GSTR2A
{
    public partial class Gstr2APurchaseForm : Form
    {
        /// <summary>
        /// btnUpload_Click calls Validator on every row without a null check, so it must be
        /// assigned before an upload runs. PreProcessorUploader may stay null, and the
        /// preprocessing step is then skipped.
        /// </summary>
        IPreProcessorLoader PreProcessorLoader;
        IPreProcessorUploader PreProcessorUploader;
        IValidator Validator;
        IEntityMetadata EntityMetadata;
        IFileUtility fileUtility;
        IStringUtility stringUtility;
        INumberUtility numberUtility;
        IUIHelper uiHelper;

        bool triggeredFailedLoadEntries = false;
        bool doRunTimeChecks = false;

        bool copyPasteEventTriggered;
        bool cellValueChangedEventTriggered;

        /// <summary>
        /// Backing field for AppDataFolder, computed once and then reused.
        /// </summary>
        string _appDataFolder;
        /// <summary>
        /// Holds the last result of CsvTemplateFilePath. The getter recomputes it on every read, so
        /// it never returns a stale choice.
        /// </summary>
        string _csvTemplatePath;

        System.ComponentModel.IContainer components;
        Syncfusion.Windows.Forms.Tools.ProgressBarAdv progressBar;
        Syncfusion.Windows.Forms.Tools.CheckBoxAdv cbRunTimeChecks;
        Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetRibbon purchaseSpreadsheetRibbon;
        Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet purchaseSpreadSheet;
        Syncfusion.Windows.Forms.Tools.SplitButton splitRoundOffButton;
        Syncfusion.Windows.Forms.Tools.ToggleButton toggleResetButton;
        System.Windows.Forms.Label lblTotalAmount;
        System.Windows.Forms.Label lblTotalRecord;
        Syncfusion.WinForms.Controls.SfButton btnVerify;
        Syncfusion.WinForms.Controls.SfButton btnUpload;
        Syncfusion.Windows.Forms.Tools.toolstripitem tsiLoadFailedEntries;
        Syncfusion.Windows.Forms.Tools.toolstripitem tsiHighlightTotalDifference;
        Syncfusion.Windows.Forms.Tools.SplitButton sbGenericActions;
        Syncfusion.Windows.Forms.Tools.toolstripitem tsiRoundUp;
        Syncfusion.Windows.Forms.Tools.toolstripitem tsiRoundDown;
        Syncfusion.Windows.Forms.Tools.toolstripitem tsiRoundOff;
        Syncfusion.Windows.Forms.Tools.toolstripitem tsiNoRounding;
        Syncfusion.Windows.Forms.Tools.toolstripitem tsiRefreshLedgers;
        Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetSupplierDetailFromGSTIN;
        Syncfusion.WinForms.Controls.SfButton btnShowValidationErrors;
        Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetPlaceOfSupplyFromGSTIN;

        /// <summary>
        /// Each column index stays at -1 until a header scan finds its column. The scans loop over
        /// Columns[i] from zero, while Range[row, column] counts from 1, so a match at i is stored
        /// as i + 1.
        /// </summary>
        int invoiceDateColumnIndex = -1;
        int invoiceNumberColumnIndex = -1;
        int supplierNameColumnIndex = -1;
        int statusColumnIndex = -1;
        int statusCommentsColumnIndex = -1;
        int totalColumnIndex = -1;
        int narrationColumnIndex = -1;
        /// <summary>
        /// Set by ResetStatusColumnBackColor to the column just left of Total. For example, if
        /// Total is the 8th column (i = 7), totalColumnIndex becomes 8 and this becomes 7.
        /// </summary>
        int roundOffColumnIndex = -1;
        int cessColumnIndex = -1;
        int purchaseChildVoucherTypeColumnIndex = -1;
        int supplierGstInColumnIndex = -1;
        int placeOfSupplyColumnIndex = -1;
        int tradeLegalNameoftheSupplierIndex = -1;
        int rateCommaPctIndex = -1;

        int currentRowValidationIndex = 1;
        int currentColumnValidationIndex = 1;

        /// <summary>
        /// Filled lazily by PopulatePurchaseChildVoucherTypes. SetDefaultVoucherType uses it to
        /// choose the value written into blank Voucher_Type cells.
        /// </summary>
        List<string> purchaseChildVoucherTypes = new List<string>();

        /// <summary>
        /// First data row in the sheet's 1-based row numbering. Every loop that reads or writes
        /// data rows starts here, and ClearTemplateFile leaves the rows above it in place.
        /// </summary>
        int actualDataStartRow = 3;

        Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();

        /// <summary>
        /// PopulateUploadStatusDetails writes the nth row of this table to sheet row
        /// actualDataStartRow + n. The table's rows must therefore stay in the same order as the
        /// sheet rows.
        /// </summary>
        DataTable ResultDataTable = new DataTable();
        /// <summary>
        /// Cache filled by GetCompanyList. GetCompanyMaster searches only this cache, so
        /// GetCompanyList has to run first, as it does in the Load handler.
        /// </summary>
        List<CompanyMaster> companies = new List<CompanyMaster>();
        List<string> invalidInputPurchasePartyNameLedgers = new List<string>();
        List<string> invalidInputPurchaseLedgers = new List<string>();
        List<string> invalidInputTaxLedgers = new List<string>();
        List<string> invalidInputExpenseLedgers = new List<string>();
        List<string> invalidInputRoundingOffLedgers = new List<string>();
        Dictionary<string, List<string>> inputLedgers = new Dictionary<string, List<string>>();
        Dictionary<string, string> GSTR2APurchaseFormFieldMap = new Dictionary<string, string>();
        Dictionary<string, string> PurchaseLedgerAndRateMap = new Dictionary<string, string>();
        Dictionary<string, string> SalesLedgerAndRateMap = new Dictionary<string, string>();
        Dictionary<string, string> StateAndGstNumberMap = new Dictionary<string, string>();
        Dictionary<string, Ledger> SupplierNameToGSTINMap = new Dictionary<string, Ledger>();
        Dictionary<string, Ledger> GSTINToSupplierMap = new Dictionary<string, Ledger>();
        Dictionary<string, int> invoiceNumberRowNumberMap = new Dictionary<string, int>();
        List<string> missingPurchaseLedgersInSheet = new List<string>();
        Dictionary<string, string> missingTaxLedgersInSheet = new Dictionary<string, string>();

        public Gstr2ATotalDifferenceSettings Gstr2ATotalDifferenceSettings { get; set; }
        public GSTR2ASetting GSTR2ASetting { get; set; }

        /// <summary>
        /// InitializeComponent runs first because it creates the controls that later code reads,
        /// such as toggleResetButton and purchaseSpreadSheet.
        /// </summary>
        public Gstr2APurchaseForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, GSTR2ASetting gstr2ASetting)
        {
            InitializeComponent();
            this.fileUtility = fileUtility;
            this.stringUtility = new StringUtility();
            this.numberUtility = new NumberUtility();
            this.uiHelper = uiHelper;
            this.EntityMetadata = entityMetadata;
            // This sets TransactionType on the metadata object passed in, so any other code
            // holding the same object sees "PURCHASE" as well.
            this.EntityMetadata.TransactionType = "PURCHASE";
            this.ledgersMap = this.EntityMetadata.Ledgers;
            this.GSTR2ASetting = gstr2ASetting;
        }

        /// <summary>
        /// When the reset toggle is Inactive, the saved company template is used if its path is
        /// non-blank and the file exists; otherwise the base template is used. Any other toggle
        /// state always gives the base template, which lets the user discard a saved layout.
        /// </summary>
        private string CsvTemplateFilePath
        {
            get
            {
                if (this.toggleResetButton.ToggleState.Equals(Syncfusion.Windows.Forms.Tools.ToggleButtonState.Inactive))
                {
                    if (!string.IsNullOrWhiteSpace(this.CompanyTemplateFilePath) && this.fileUtility.IsFileExists(this.CompanyTemplateFilePath))
                    {
                        this._csvTemplatePath = this.CompanyTemplateFilePath;
                    }
                    else
                    {
                        this._csvTemplatePath = this.BaseCsvTemplateFilePath;
                    }
                }
                else
                {
                    this._csvTemplatePath = this.BaseCsvTemplateFilePath;
                }
                return this._csvTemplatePath;
            }
        }

        /// <summary>
        /// Lazily resolves the per-user roaming ApplicationData folder. Only the first read, or a
        /// read after the field is emptied, calls Environment.GetFolderPath.
        /// </summary>
        private string AppDataFolder
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this._appDataFolder))
                {
                    this._appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    // The resulting path is <ApplicationData>\PririRaApp.
                    this._appDataFolder = Path.Combine(this._appDataFolder, "PririRaApp");
                    return this._appDataFolder;
                }
                return this._appDataFolder;
            }
        }

        /// <summary>
        /// Returns &lt;AppData&gt;\Template\Tally\&lt;company Guid&gt;, or an empty string when the
        /// metadata or its Company is missing. Each saved template is therefore kept per company
        /// and does not depend on the company name.
        /// </summary>
        private string CompanyTemplateFolderPath
        {
            get
            {
                if (this.EntityMetadata == null)
                {
                    _logger.Warn("Entity metadata is null while finding company template folder path.");
                    return string.Empty;
                }
                if (this.EntityMetadata.Company == null)
                {
                    _logger.Warn("Entity metadata's Company is null while finding company template folder path.");
                    return string.Empty;
                }
                if (string.IsNullOrWhiteSpace(this.EntityMetadata.Company.Guid.ToString()))
                {
                    _logger.Warn("Company name is null, empty or whitespace while finding company template folder path.");
                    return string.Empty;
                }
                return Path.Combine(this.AppDataFolder, "Template", "Tally", this.EntityMetadata.Company.Guid.ToString());
            }
        }

        /// <summary>
        /// Repeats the same guards as the folder path and returns an empty string in those cases.
        /// CsvTemplateFilePath then falls back to the base template, because an empty path fails
        /// its non-blank check.
        /// </summary>
        private string CompanyTemplateFilePath
        {
            get
            {
                if (this.EntityMetadata == null)
                {
                    _logger.Warn("Entity metadata is null while finding company template folder path.");
                    return string.Empty;
                }
                if (this.EntityMetadata.Company == null)
                {
                    _logger.Warn("Entity metadata's Company is null while finding company template folder path.");
                    return string.Empty;
                }
                if (string.IsNullOrWhiteSpace(this.EntityMetadata.Company.Guid.ToString()))
                {
                    _logger.Warn("Company name is null, empty or whitespace while finding company template folder path.");
                    return string.Empty;
                }
                return Path.Combine(this.CompanyTemplateFolderPath, "GSTR2APurchase.xlsx");
            }
        }

        /// <summary>
        /// Fixed location of the base workbook, used when no company template applies.
        /// </summary>
        private string BaseCsvTemplateFilePath
        {
            get
            {
                return Path.Combine(this.AppDataFolder, "Data", "Spreadsheet", "GSTR2APurchaseSheet.xlsx");
            }
        }

        /// <summary>
        /// Finds the Status and Total columns in the header row, then restores the default fill on
        /// Status cells. Every data row not marked Failed gets the fill colour of the column left
        /// of Total, so only failed rows keep their highlight. Any exception is logged and
        /// rethrown.
        /// </summary>
        private void ResetStatusColumnBackColor()
        {
            try
            {
                // An empty sheet has no header row to scan, so the method returns early.
                if (this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                var columnCount = this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int rowCount = this.purchaseSpreadSheet.ActiveGrid.RowCount;
                for (int i = 0; i < columnCount; i++)
                {
                    if ("Status".Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.statusColumnIndex = i + 1;
                    }
                    if ("Total".Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.roundOffColumnIndex = i;
                        this.totalColumnIndex = i + 1;
                    }
                }
                // Recolouring runs only when both headers were found; otherwise an index of -1
                // would address an invalid column.
                if (this.statusColumnIndex != -1 && this.roundOffColumnIndex != -1)
                {
                    for (int i = this.actualDataStartRow; i < rowCount - 1; i++)
                    {
                        if (!"Failed".Equals(this.purchaseSpreadSheet.ActiveSheet.Range[i, this.statusColumnIndex].DisplayText))
                        {
                            this.purchaseSpreadSheet.ActiveSheet.Range[i, this.statusColumnIndex].CellStyle.Color = this.purchaseSpreadSheet.ActiveSheet.Range[i, this.roundOffColumnIndex].CellStyle.Color;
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
        /// Fills blank Voucher_Type cells with a default. With exactly one child voucher type, that
        /// type is the default. With several, only an entry equal to "Purchase" is used, and if
        /// none exists nothing changes. Without a Voucher_Type header the index stays as it was,
        /// and no cell is written while it is -1.
        /// </summary>
        private void SetDefaultVoucherType()
        {
            try
            {
                if (this.purchaseChildVoucherTypes != null && this.purchaseChildVoucherTypes.Count() == 1)
                {
                    var purchaseChildVoucherType = this.purchaseChildVoucherTypes[0];
                    int rowCount = this.purchaseSpreadSheet.ActiveGrid.RowCount;
                    if (rowCount <= 0)
                    {
                        return;
                    }
                    var columnCount = this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < columnCount; i++)
                    {
                        if ("Voucher_Type".Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            this.purchaseChildVoucherTypeColumnIndex = i + 1;
                            break;
                        }
                    }
                    // Walks down from actualDataStartRow and stops at the first row that is blank
                    // across all used columns. For example, with data in rows 3 to 10 and row 11
                    // empty, only rows 3 to 10 are checked. InvalidateCell makes the grid repaint
                    // each changed cell.
                    for (int i = this.actualDataStartRow; i < rowCount + 1; i++)
                    {
                        if (this.purchaseSpreadSheet.ActiveSheet.Range[i, 1, i, columnCount].IsBlank)
                        {
                            break;
                        }
                        if (this.purchaseChildVoucherTypeColumnIndex != -1 && string.IsNullOrWhiteSpace(this.purchaseSpreadSheet.ActiveSheet.Range[i, this.purchaseChildVoucherTypeColumnIndex].Value))
                        {
                            this.purchaseSpreadSheet.ActiveSheet.Range[i, this.purchaseChildVoucherTypeColumnIndex].Value = purchaseChildVoucherType.ToString();
                            this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(i, this.purchaseChildVoucherTypeColumnIndex);
                        }
                    }
                }
                else if (this.purchaseChildVoucherTypes != null && this.purchaseChildVoucherTypes.Count() > 1)
                {
                    // The match is an exact, case-sensitive string comparison, so "purchase" would
                    // not be found. FirstOrDefault then returns null, which the next check
                    // catches.
                    var purchaseChildVoucherType = this.purchaseChildVoucherTypes.FirstOrDefault(s => s.Equals("Purchase"));
                    if (string.IsNullOrWhiteSpace(purchaseChildVoucherType))
                    {
                        _logger.Info("purchaseChildVoucherType is null, empty or whitespace. Not able to set Purchase as Voucher Type.");
                        return;
                    }

                    int rowCount = this.purchaseSpreadSheet.ActiveGrid.RowCount;
                    if (rowCount <= 0)
                    {
                        return;
                    }
                    var columnCount = this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < columnCount; i++)
                    {
                        if ("Voucher_Type".Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            this.purchaseChildVoucherTypeColumnIndex = i + 1;
                            break;
                        }
                    }
                    for (int i = this.actualDataStartRow; i < rowCount + 1; i++)
                    {
                        if (this.purchaseSpreadSheet.ActiveSheet.Range[i, 1, i, columnCount].IsBlank)
                        {
                            break;
                        }
                        if (this.purchaseChildVoucherTypeColumnIndex != -1 && string.IsNullOrWhiteSpace(this.purchaseSpreadSheet.ActiveSheet.Range[i, this.purchaseChildVoucherTypeColumnIndex].Value))
                        {
                            this.purchaseSpreadSheet.ActiveSheet.Range[i, this.purchaseChildVoucherTypeColumnIndex].Value = purchaseChildVoucherType.ToString();
                            this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(i, this.purchaseChildVoucherTypeColumnIndex);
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
        /// Queries voucher types only when the list is null or empty. A non-empty result is cached
        /// for the life of the form, while an empty result triggers a fresh query on the next call.
        /// </summary>
        private void PopulatePurchaseChildVoucherTypes()
        {
            try
            {
                if (this.purchaseChildVoucherTypes == null || this.purchaseChildVoucherTypes.Count == 0)
                {
                    IVoucherTypeBL voucherTypeBL = new VoucherTypeBL();
                    this.purchaseChildVoucherTypes = voucherTypeBL.GetAllPurchaseChildVouchers();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating sales child voucher types. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Prepares the form in a fixed order. Lookup maps, ledgers and dropdown sources are set up
        /// before the workbook opens, and the company template is cleared before Open reads it. Any
        /// exception here is logged and shown to the user, not rethrown, so the form still appears.
        /// </summary>
        private void Gstr2APurchaseForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Attaches to the application-wide ThreadException event, so unhandled UI-thread
                // exceptions from anywhere in the application reach this handler, not only those
                // from this form.
                System.Windows.Forms.Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Gstr2APurchaseForm.PurchaseFormExceptionHandlingMethod);
                if (this.EntityMetadata != null && !string.IsNullOrWhiteSpace(this.EntityMetadata.CompanyName))
                {
                    this.Text = this.EntityMetadata.CompanyName + " - Purchase - ODBC Port: " + this.EntityMetadata.TallyServerPort;
                }
                this.purchaseSpreadSheet.AllowFiltering = true;
                this.purchaseSpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
                this.purchaseSpreadSheet.ActiveSheet.UsedRange.AutofitRows();
                this.purchaseSpreadSheet.ActiveGrid.ShowComment = true;
                this.purchaseSpreadSheet.HistoryManager.Enabled = true;
                this.cbRunTimeChecks.Checked = false;
                this.purchaseSpreadSheet.ActiveSheet.EnableSheetCalculations();
                SetStateAndGstNumberMap();
                SetGSTR2APurchaseFormFieldMap();
                // ClearTemplateFile takes its row count from the grid as it stands before the Open
                // call below.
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
                this.purchaseSpreadSheet.Open(this.CsvTemplateFilePath);
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while loading the Purchase form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Shows one generic error box for any unhandled UI-thread exception. If showing the box
        /// itself fails, that failure is logged.
        /// </summary>
        private static void PurchaseFormExceptionHandlingMethod(object sender, System.Threading.ThreadExceptionEventArgs t)
        {
            try
            {
                System.Windows.Forms.MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                _logger.Error("Exceotion while handling application level exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Blank voucher types are filled before validation, so the validation pass sees the
        /// defaulted values. The true argument marks this as a verify run; upload passes false.
        /// </summary>
        private void btnVerify_Click(object sender, EventArgs e)
        {
            try
            {
                this.SetDefaultVoucherType();
                this.PopulateResultDataTableAndValidateData(true);
            }
            catch (BlankColumnNameException bEx)
            {
                _logger.Error("Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(bEx));
                ShowErrorMessage("Purchase sheet has blank header. Header Index: " + bEx.ColumnIndex, true);
                return;
            }
            catch (DuplicateColumnException dEx)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(dEx));
                ShowErrorMessage("Purchase sheet has duplicate header: " + dEx.ColumnName, true);
                return;
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while verifying the input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Opens the saved company template with XlsIO and empties every worksheet after the first.
        /// On the first worksheet it clears the cells from actualDataStartRow to the grid's row
        /// count across all used columns, then saves the file in place. For example, with a
        /// RowCount of 50 and 12 used columns, Range[3, 1, 50, 12] is cleared, and the header rows
        /// and sheet layout are kept. The using block disposes the engine after saving.
        /// </summary>
        private void ClearTemplateFile()
        {
            try
            {
                if (fileUtility.IsFileExists(this.CompanyTemplateFilePath))
                {
                    using (ExcelEngine excelEngine = new Syncfusion.XlsIO.ExcelEngine())
                    {
                        Syncfusion.XlsIO.IApplication application = excelEngine.Excel;
                        application.DefaultVersion = Syncfusion.XlsIO.ExcelVersion.Excel2016;
                        application.Workbooks.Add(this.CompanyTemplateFilePath);

                        Syncfusion.XlsIO.IWorkbook workbook = application.Workbooks[0];
                        Syncfusion.XlsIO.IWorksheet worksheet = workbook.Worksheets[0];

                        for (int i = 1; i < workbook.Worksheets.Count; i++)
                        {
                            workbook.Worksheets[i].Clear();
                        }

                        var columnCount = worksheet.UsedRange.Columns.Count();
                        int rowCount = this.purchaseSpreadSheet.ActiveGrid.RowCount;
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
        /// Saves the current sheet as the company template, then strips its data rows, so the
        /// template keeps the user's columns and formatting but not the entered values. Exceptions
        /// are logged and swallowed so the upload carries on.
        /// </summary>
        private void SaveAndClearTemplateFile()
        {
            try
            {
                this.SaveTemplateFile();
                this.ClearTemplateFile();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving and clearing template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// The folder is created first because SaveAs needs the target directory to exist. Failures
        /// are only logged, and the caller's ClearTemplateFile then works on whatever file already
        /// exists.
        /// </summary>
        private void SaveTemplateFile()
        {
            try
            {
                this.fileUtility.CreateFolder(this.CompanyTemplateFolderPath);
                this.purchaseSpreadSheet.SaveAs(CompanyTemplateFilePath);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// The upload stops when validation returns false or yields no rows. Otherwise the progress
        /// bar is sized to the row count and the template is saved and cleared. Each row then goes
        /// through the validator, the optional preprocessor and Upload, and the statuses are
        /// written back before the result CSV is exported.
        /// </summary>
        private void btnUpload_Click(object sender, EventArgs e)
        {
            try
            {
                if (!this.PopulateResultDataTableAndValidateData(false))
                {
                    return;
                }

                if (ResultDataTable.Rows.Count == 0)
                {
                    ShowErrorMessage("No data found to upload. Kindly enter valid data.", true);
                    return;
                }

                ShowProgressBar("Upload", ResultDataTable.Rows.Count, false);

                // Save & Clear
                this.SaveAndClearTemplateFile();

                // Saving to the Resut CSV after upload
                string resultCsvFilePath = @Path.Combine(this.AppDataFolder, "Output");
                // The file name comes from the local time down to the second, so two uploads
                // within the same second produce the same name.
                string csvFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                resultCsvFilePath = Path.Combine(resultCsvFilePath, csvFileName);

                int j = 1;

                // Only rows whose Status is still "NotStarted" after validation are preprocessed
                // and uploaded. j and the progress bar advance only for those rows, so log row
                // numbers count processed rows, not sheet rows.
                foreach (DataRow row in ResultDataTable.Rows)
                {
                    _logger.Info(string.Format("*****************START PROCESSING ROW #{0}***********************", j));
                    Validator.Validate(row, EntityMetadata);
                    if (!row["Status"].ToString().Equals("NotStarted"))
                    {
                        _logger.Info(string.Format("*****************ROW #{0} IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************", j));
                        continue;
                    }
                    if (PreProcessorUploader != null)
                    {
                        _logger.Info("Start Preprocessing the row.");
                        PreProcessorUploader.Process(row);
                        _logger.Info("Successfull preprocessed the row.");
                    }
                    Upload(row);
                    IncrementProgressBarValue(1);
                    _logger.Info(string.Format("*****************END PROCESSING ROW #{0}***********************", j));
                    ++j;
                }

                int successCount = 0;
                int failedCount = 0;
                // Copies each row's status into the sheet and counts successes and failures.
                PopulateUploadStatusDetails(out successCount, out failedCount);
                ResetProgressBar();

                this.uiHelper.Export(resultCsvFilePath, ResultDataTable);
                if (MessageBox.Show("Upload Completed!." + "\n" + "Result CSV is also generated at " + resultCsvFilePath + ". Do you want to Open it?",
                    "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    Process.Start(resultCsvFilePath);
                }
            }
            catch (BlankColumnNameException bEx)
            {
                _logger.Error("Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(bEx));
                ShowErrorMessage("Purchase sheet has blank header. Header Index: " + bEx.ColumnIndex, true);
                return;
            }
            catch (DuplicateColumnException dEx)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(dEx));
                ShowErrorMessage("Purchase sheet has duplicate header: " + dEx.ColumnName, true);
                return;
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while uploading the file. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Writes Status and StatusComments for each result row to sheet row actualDataStartRow +
        /// n, so statusColumnIndex and statusCommentsColumnIndex must already point at real
        /// columns. "Failed" cells turn red and any other status turns green, with white centred
        /// text. For example, the statuses Success, Failed, NotStarted give successCount 2 and
        /// failedCount 1.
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
                    var status = row["Status"].ToString();
                    this.purchaseSpreadSheet.ActiveSheet.Range[rowIndex, this.statusColumnIndex].Value = status;
                    this.purchaseSpreadSheet.ActiveSheet.Range[rowIndex, this.statusCommentsColumnIndex].Value = row["StatusComments"].ToString();
                    this.purchaseSpreadSheet.ActiveSheet.Range[rowIndex, this.statusColumnIndex].CellStyle.Color = "Failed".Equals(status) ? Color.Red : Color.Green;
                    this.purchaseSpreadSheet.ActiveSheet.Range[rowIndex, this.statusColumnIndex].CellStyle.Font.Color = Syncfusion.XlsIO.ExcelKnownColors.White;
                    this.purchaseSpreadSheet.ActiveSheet.Range[rowIndex, this.statusColumnIndex].CellStyle.HorizontalAlignment = Syncfusion.XlsIO.ExcelHAlign.HAlignCenter;
                    this.purchaseSpreadSheet.ActiveSheet.Range[rowIndex, this.statusColumnIndex].CellStyle.FillPattern = Syncfusion.XlsIO.ExcelPattern.Angle;
                    // Invalidating both cells makes the grid repaint the new values and styles at
                    // once.
                    this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.statusColumnIndex);
                    this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.statusCommentsColumnIndex);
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
        /// Loads companies only while the cache is null or empty and returns the cached list
        /// otherwise. Exceptions are logged and rethrown.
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
                return companies;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting copany list. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns the first cached company whose name matches exactly, or null when none does. A
        /// null companyName throws as soon as a company is compared; the exception is logged and
        /// rethrown.
        /// </summary>
        private CompanyMaster GetCompanyMaster(string companyName)
        {
            try
            {
                return this.companies.FirstOrDefault(c => companyName.Equals(c.CompanyName));
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while getting company name. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                throw;
            }
        }
    }
}
