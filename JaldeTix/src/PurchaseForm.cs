/*
 * Runs a WinForms screen where purchase vouchers are typed into a Syncfusion spreadsheet, checked
 * and then uploaded one row at a time. On load the form reads ledgers, purchase child voucher
 * types and companies, fills the sheet's dropdowns and sets up preprocessors. It then opens either
 * the base template or the company's saved template, after clearing that saved template's data
 * rows. Verify and Upload both check first that the Tally and PririRa companies match, then call
 * PopulateResultDataTableAndValidateData, after which Upload reads ResultDataTable. Upload saves
 * the sheet as the company template, validates, preprocesses and uploads each row whose Status is
 * "NotStarted", writes statuses back into the sheet and exports the table to a timestamped CSV.
 * Column positions live in index fields that start at -1 and are filled by scanning header text;
 * data rows begin at actualDataStartRow.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessLayer;
using JaldeTix.Helper.Interface;
using log4net;
using LocalDbBusinessLayer;
using PreProcessorLoader.Interface;
using PreProcessorUploader;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator.Interface;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Utility;
using Utility.Interface;
using Utility.ExceptionHelper;

namespace JaldeTix
{
    public partial class PurchaseForm : Form
    {
        /// <summary>
        /// Static so that the static thread-exception handler can log too; one logger is shared by
        /// every instance of the form.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(typeof(PurchaseForm));
        private IPreProcessorLoader PreProcessorLoader;
        private IPreProcessorUploader PreProcessorUploader;
        private IValidator Validator;
        private IEntityMetadata EntityMetadata;
        /// <summary>
        /// Column positions found by scanning header text, where -1 means the header was not found.
        /// Those set in this class are stored 1-based (scan index + 1) to match Range indexing. The
        /// exception is roundOffColumnIndex, which is set to the raw scan index of Total and so
        /// points at the column just left of Total.
        /// </summary>
        int voucherTypeColumnIndex = -1;
        int invoiceDateColumnIndex = -1;
        int invoiceNumberColumnIndex = -1;
        int supplierNameColumnIndex = -1;
        int statusColumnIndex = -1;
        int statusCommentsColumnIndex = -1;
        int totalColumnIndex = -1;
        int narrationColumnIndex = -1;
        int roundOffColumnIndex = -1;
        int purchaseChildVoucherTypeColumnIndex = -1;
        int supplierGstInColumnIndex = -1;
        int placeOfSupplyColumnIndex = -1;

        private IFileUtility fileUtility;
        private IStringUtility stringUtility;
        INumberUtility numberUtility;
        private IUIHelper uiHelper;

        int currentRowValidationIndex = 1;
        int currentColumnValidationIndex = 1;

        /// <summary>
        /// Filled once by PopulatePurchaseChildVoucherTypes; how many entries it holds decides
        /// which value SetDefaultVoucherType writes into blank Voucher_Type cells.
        /// </summary>
        List<string> purchaseChildVoucherTypes = new List<string>();

        bool doRunTimeChecks;
        bool copyPasteEventTriggered = false;
        bool cellValueChangedEventTriggered = false;
        string _appDataFolder;
        string _csvTemplatePath;
        /// <summary>
        /// First sheet row that holds data. Rows above it are kept by ClearTemplateFile and skipped
        /// when defaults are filled or statuses are written back.
        /// </summary>
        int actualDataStartRow = 3;
        /// <summary>
        /// Replaced in the constructor by EntityMetadata.Ledgers, so this empty initial dictionary
        /// is discarded.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// Read in row order after validation. PopulateUploadStatusDetails writes the n-th row back
        /// to sheet row actualDataStartRow + n - 1.
        /// </summary>
        DataTable ResultDataTable = new DataTable();
        /// <summary>
        /// Cache for GetCompanyList, where an empty list means not loaded yet; GetCompanyMaster
        /// searches only what is cached here.
        /// </summary>
        private List<CompanyMaster> companies = new List<CompanyMaster>();

        List<string> invalidInputPurchasePartyNameLedgers = new();
        List<string> invalidInputPurchaseLedgers = new();
        List<string> invalidInputTaxLedgers = new();
        List<string> invalidInputExpenseLedgers = new();
        List<string> invalidInputRoundingOffLedgers = new();

        private Dictionary<string, List<string>> inputLedgers = new();

        Dictionary<string, Ledger> SupplierNameToGSTINMap = new();
        Dictionary<string, Ledger> GSTINToSupplierMap = new();

        /// <summary>
        /// Stays empty unless the four-argument constructor supplies a list.
        /// </summary>
        private List<PurchaseEntity> PurchaseEntities = new List<PurchaseEntity>();

        Dictionary<string, string> SupplierAliasNameMap = new();

        private System.ComponentModel.IContainer components;
        private Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet purchaseSpreadSheet;
        private Syncfusion.WinForms.Controls.SfButton btnVerify;
        private Syncfusion.WinForms.Controls.SfButton btnUpload;
        private System.Windows.Forms.Label lblTotalAmount;
        private System.Windows.Forms.Label lblTotalRecord;
        private Syncfusion.Windows.Forms.Tools.ToggleButton toggleResetButton;
        private Syncfusion.Windows.Forms.Tools.SplitButton splitRoundOffButton;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiRoundUp;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiRoundDown;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiRoundOff;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiNoRounding;
        private Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetRibbon purchaseSpreadsheetRibbon;
        private Syncfusion.Windows.Forms.Tools.CheckBoxAdv cbRunTimeChecks;
        private Syncfusion.Windows.Forms.Tools.ProgressBarAdv progressBar;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiLoadFailedEntries;
        private Syncfusion.Windows.Forms.Tools.SplitButton splitGenericActoions;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiLoadFailEntries;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiRefreshLedgers;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetSupplierDetailFromGSTIN;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetSupplierNameFromAlias;
        private Syncfusion.WinForms.Controls.SfButton btnShowValidationErrors;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetPlaceOfSupplyFromGSTIN;

        /// <summary>
        /// Both constructors run this body. InitializeComponent must come first because the toggle,
        /// spreadsheet and buttons it creates are read by later members. The passed metadata object
        /// is changed in place to the PURCHASE transaction type, and a null entityMetadata throws
        /// NullReferenceException at that assignment.
        /// </summary>
        public PurchaseForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            InitializeComponent();
            this.fileUtility = fileUtility;
            this.stringUtility = new StringUtility();
            this.numberUtility = new NumberUtility();
            this.uiHelper = uiHelper;
            this.EntityMetadata = entityMetadata;
            EntityMetadata.TransactionType = "PURCHASE";
            this.ledgersMap = EntityMetadata.Ledgers;
        }

        /// <summary>
        /// Chains to the three-argument constructor, so all of its setup runs before the given
        /// purchase entities replace the empty list.
        /// </summary>
        public PurchaseForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, List<PurchaseEntity> purchaseEntities) : this(fileUtility, uiHelper, entityMetadata)
        {
            this.PurchaseEntities = purchaseEntities;
        }
        /// <summary>
        /// Computed on the first read and cached in _appDataFolder: the user's roaming
        /// ApplicationData folder joined with "PririRaApp". Every path the form builds, templates
        /// and CSV output alike, sits under it.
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
        /// Base template at Data\Spreadsheet\PurchaseSheet.xlsx below AppDataFolder; it is used
        /// whenever no company template applies.
        /// </summary>
        private string BaseCsvTemplateFilePath
        {
            get
            {
                return Path.Combine(AppDataFolder, "Data\\Spreadsheet\\PurchaseSheet.xlsx");
            }
        }

        /// <summary>
        /// The choice is made again on every read from the toggle's current state, so flipping the
        /// toggle changes the path that the next Open uses.
        /// </summary>
        private string CsvTemplateFilePath
        {
            get
            {
                // "Default Format" (inactive) forces the base template. On "Recent Format" (active),
                // the company template is used only if its path is non-empty and the file exists;
                // otherwise the base template is used.
                if (toggleResetButton.ToggleState.Equals(Syncfusion.Windows.Forms.Tools.ToggleButtonState.Active))
                {
                    if(!string.IsNullOrWhiteSpace(CompanyTemplateFilePath) && fileUtility.IsFileExists(CompanyTemplateFilePath))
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
        /// Folder that holds the per-company template. Each guard logs a warning and returns an
        /// empty string instead of throwing, so callers must treat an empty result as no company
        /// folder.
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

                // The company folder is keyed by the company Guid, not its name. For example:
                // AppData\PririRaApp\Template\Tally\<guid>.
                return Path.Combine(AppDataFolder, "Template", "Tally", EntityMetadata.Company.Guid.ToString());
            }
        }
        /// <summary>
        /// Purchase.xlsx inside CompanyTemplateFolderPath, behind the same guards, so an empty
        /// string comes back before the folder path is built. CsvTemplateFilePath checks for that
        /// empty string, while ClearTemplateFile and SaveTemplateFile pass the value on unchanged.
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

                return Path.Combine(CompanyTemplateFolderPath, "Purchase.xlsx");
            }
        }

        /// <summary>
        /// Fills blank Voucher_Type cells on data rows before validation. With exactly one purchase
        /// child voucher type, that type is written. With several, only an entry equal to
        /// "Purchase" (case-sensitive) is written, and if there is none the method logs and leaves
        /// the sheet alone. A null or empty list changes nothing. Errors are logged and rethrown to
        /// btnVerify_Click.
        /// </summary>
        private void SetDefaultVoucherType()
        {
            try
            {
                if (this.purchaseChildVoucherTypes != null && this.purchaseChildVoucherTypes.Count() == 1)
                {
                    string defaultVoucherType = this.purchaseChildVoucherTypes[0];

                    // The grid's RowCount bounds the scan, and the loop runs while row is below
                    // RowCount + 1, so the last grid row is included.
                    int totalDataRowCount = purchaseSpreadSheet.ActiveGrid.RowCount;

                    if (totalDataRowCount > 0)
                    {
                        // Header scan, where the position plus one gives the 1-based column. If no
                        // header reads Voucher_Type, the field keeps its earlier value, and while
                        // that value is -1 the fill step is skipped.
                        int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                        for (int i = 0; i < columnCount; i++)
                        {
                            if ("Voucher_Type".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                            {
                                purchaseChildVoucherTypeColumnIndex = i + 1;
                                break;
                            }
                        }

                        // Stops at the first row that is blank across all header columns, so rows
                        // after a fully empty row get no default. For example, with data in rows 3
                        // to 5 and row 6 empty, only rows 3, 4 and 5 are filled.
                        for (int row = this.actualDataStartRow; row < totalDataRowCount + 1; row++)
                        {
                            if (purchaseSpreadSheet.ActiveSheet.Range[row, 1, row, columnCount].IsBlank)
                            {
                                break;
                            }
                            if (purchaseChildVoucherTypeColumnIndex != -1 && string.IsNullOrWhiteSpace(purchaseSpreadSheet.ActiveSheet.Range[row, purchaseChildVoucherTypeColumnIndex].Value))
                            {
                                // The value is set through the sheet model, so InvalidateCell is
                                // needed for the grid to repaint it.
                                purchaseSpreadSheet.ActiveSheet.Range[row, purchaseChildVoucherTypeColumnIndex].Value = defaultVoucherType.ToString();
                                purchaseSpreadSheet.ActiveGrid.InvalidateCell(row, purchaseChildVoucherTypeColumnIndex);
                            }
                        }
                    }
                }
                else if (this.purchaseChildVoucherTypes != null && this.purchaseChildVoucherTypes.Count() > 1)
                {
                    // FirstOrDefault yields null when no entry equals "Purchase", and the
                    // whitespace check below treats that as not found.
                    string defaultVoucherType = this.purchaseChildVoucherTypes.FirstOrDefault(s => s.Equals("Purchase"));

                    if (string.IsNullOrWhiteSpace(defaultVoucherType))
                    {
                        _logger.Info("purchaseChildVoucherType is null, empty or whitespace. Not able to set Purchase as Voucher Type.");
                        return;
                    }

                    // Same header scan and fill as the single-type branch, with "Purchase" as the
                    // written value.
                    int totalDataRowCount = purchaseSpreadSheet.ActiveGrid.RowCount;

                    if (totalDataRowCount > 0)
                    {
                        int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                        for (int i = 0; i < columnCount; i++)
                        {
                            if ("Voucher_Type".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                            {
                                purchaseChildVoucherTypeColumnIndex = i + 1;
                                break;
                            }
                        }

                        for (int row = this.actualDataStartRow; row < totalDataRowCount + 1; row++)
                        {
                            if (purchaseSpreadSheet.ActiveSheet.Range[row, 1, row, columnCount].IsBlank)
                            {
                                break;
                            }
                            if (purchaseChildVoucherTypeColumnIndex != -1 && string.IsNullOrWhiteSpace(purchaseSpreadSheet.ActiveSheet.Range[row, purchaseChildVoucherTypeColumnIndex].Value))
                            {
                                purchaseSpreadSheet.ActiveSheet.Range[row, purchaseChildVoucherTypeColumnIndex].Value = defaultVoucherType.ToString();
                                purchaseSpreadSheet.ActiveGrid.InvalidateCell(row, purchaseChildVoucherTypeColumnIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting default voucher type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // Rethrows so that btnVerify_Click reports the error to the user.
                throw;
            }
        }

        /// <summary>
        /// Queries VoucherTypeBL only while the list is null or empty. An empty result is not
        /// treated as loaded, so the next call queries again.
        /// </summary>
        private void PopulatePurchaseChildVoucherTypes()
        {
            try
            {
                if (this.purchaseChildVoucherTypes == null || this.purchaseChildVoucherTypes.Count == 0)
                {
                    IVoucherTypeBL BL = new VoucherTypeBL();
                    this.purchaseChildVoucherTypes = BL.GetAllPurchaseChildVouchers(); ;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating sales child voucher types. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Order matters here. The company template is cleared before the sheet is opened, and
        /// ledger, GSTIN-map and voucher-type data are loaded before the dropdown setters run. The
        /// template is opened last, using the path chosen by the toggle. Any failure is logged and
        /// shown, and the form stays open with whatever setup had completed.
        /// </summary>
        private void PurchaseForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Subscribes to the process-wide UI-thread exception event, so unhandled UI-thread
                // exceptions show the generic message instead of the default dialog.
                Application.ThreadException += PurchaseFormExceptionHandlingMethod;

                if (EntityMetadata != null && !string.IsNullOrWhiteSpace(EntityMetadata.CompanyName))
                {
                    // Title reads like "<company> - Purchase - ODBC Port: <port>" and is set only
                    // when a company name is present.
                    this.Text = EntityMetadata.CompanyName + " - Purchase - ODBC Port: " + EntityMetadata.TallyServerPort;
                }

                SetSheetMaxRowCount();

                purchaseSpreadSheet.AllowFiltering = true;
                purchaseSpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
                purchaseSpreadSheet.ActiveSheet.UsedRange.AutofitRows();
                purchaseSpreadSheet.ActiveGrid.ShowComment = true;
                purchaseSpreadSheet.HistoryManager.Enabled = true;

                cbRunTimeChecks.Checked = false;

                purchaseSpreadSheet.ActiveSheet.EnableSheetCalculations();
                // Clears only the company template file, so when Recent Format is active the sheet
                // opened at the end has the saved layout but no leftover data rows.
                ClearTemplateFile();
                PopulateRequiredLedgers();
                SetGstInToSupplierNameMap();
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
                // Opened last so the template choice reflects the toggle's state at that moment.
                purchaseSpreadSheet.Open(CsvTemplateFilePath);
            }
            catch (Exception ex)
            {
                string errorMKessage = "Exception while loading the Purchase form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMKessage);
                ShowErrorMessage(errorMKessage, false);
            }
        }

        /// <summary>
        /// Static handler for Application.ThreadException that shows one generic error box; if
        /// showing the box itself throws, that failure is only logged.
        /// </summary>
        private static void PurchaseFormExceptionHandlingMethod(object sender, ThreadExceptionEventArgs t)
        {
            try
            {
                MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch(Exception ex)
            {
                _logger.Error("Exceotion while handling application level exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// The company check runs first, and on a mismatch the sheet is not touched. Blank voucher
        /// types are filled in before PopulateResultDataTableAndValidateData runs, so the validated
        /// data carries them. Verify passes true to that method, whereas Upload passes false.
        /// </summary>
        private void btnVerify_Click(object sender, EventArgs e)
        {
            try
            {
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }

                SetDefaultVoucherType();
                PopulateResultDataTableAndValidateData(true);
            }
            catch (BlankColumnNameException ex)
            {
                _logger.Error("Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                ShowErrorMessage("Purchase sheet has blank header. Header Index: " + ex.ColumnIndex, true);
            }
            catch (DuplicateColumnException ex)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                ShowErrorMessage("Purchase sheet has duplicate header: " + ex.ColumnName, true);
            }
            catch (Exception ex)
            {
                string errorMKessage = "Exception while verifying the input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMKessage);
                ShowErrorMessage(errorMKessage, false);
            }
        }

        /// <summary>
        /// Delegates to uiHelper. Exceptions are logged and rethrown so that the calling click
        /// handler reports them.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return this.uiHelper.IsTallyAndPririRaCompanyMatch(EntityMetadata);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Opens the company template with XlsIO and empties every worksheet after the first. It
        /// then clears the first worksheet from actualDataStartRow down and saves the file back
        /// over itself, so the rows above the data start are kept. Nothing happens when the
        /// template file does not exist. The using declaration disposes ExcelEngine when the method
        /// ends.
        /// </summary>
        private void ClearTemplateFile()
        {
            try
            {
                if (fileUtility.IsFileExists(CompanyTemplateFilePath))
                {
                    using ExcelEngine? excelEngine = new ExcelEngine();
                    IApplication? application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    application.Workbooks.Add(CompanyTemplateFilePath);

                    IWorkbook? workbook = application.Workbooks[0];
                    IWorksheet? worksheet = workbook.Worksheets[0];

                    //Clear all additional new sheets in the spreadsheet.
                    for (int i = 1; i < workbook.Worksheets.Count; i++)
                    {
                        workbook.Worksheets[i].Clear();
                    }

                    //Clear all cells from the data start row of first worksheet.
                    int columnCount = worksheet.UsedRange.Columns.Count();
                    // Clears down to the larger of the grid's row count and the template's
                    // used-row count, so data from neither source survives. For example, with a
                    // 100-row grid and 250 used rows, rows 3 to 250 are cleared.
                    int rowCount = Math.Max(this.purchaseSpreadSheet.ActiveGrid.RowCount, worksheet.UsedRange.Rows.Count());
                    worksheet.Range[actualDataStartRow, 1, rowCount, columnCount].Clear();

                    workbook.SaveAs(CompanyTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Excpetion while clearing the template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Finds Status and Total by header text and uses the column just left of Total as a colour
        /// source. Each status cell that does not read "Failed" gets that cell's fill copied into
        /// it, so failed rows keep their red. Returns at once when the sheet has no used rows.
        /// </summary>
        private void ResetStatusColumnBackColor()
        {
            try
            {
                if (purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int rowCount = this.purchaseSpreadSheet.ActiveGrid.RowCount;

                // The scan does not stop at a match, so a repeated header leaves the last match.
                // For example, Total at scan position 7 gives totalColumnIndex 8 and
                // roundOffColumnIndex 7.
                for (int i = 0; i < columnCount; i++)
                {
                    if ("Status".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.statusColumnIndex = i + 1;
                    }
                    if ("Total".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.roundOffColumnIndex = i;
                        this.totalColumnIndex = i + 1;
                    }

                }

                if (this.statusColumnIndex != -1 && this.roundOffColumnIndex != -1)
                {
                    // Runs from actualDataStartRow while i is below RowCount - 1, so the last two
                    // grid rows keep their colour.
                    for (int i = this.actualDataStartRow; i < rowCount - 1; i++)
                    {
                        if (!"Failed".Equals(this.purchaseSpreadSheet.ActiveSheet.Range[i, this.statusColumnIndex].DisplayText))
                        {
                            this.purchaseSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].CellStyle.Color = this.purchaseSpreadSheet.ActiveSheet.Range[i, roundOffColumnIndex].CellStyle.Color;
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

        private void SaveAndClearTemplateFile()
        {
            try
            {
                // The sheet must be saved as the company template before it is cleared.
                // ClearTemplateFile acts on the company template, whatever the toggle state.
                SaveTemplateFile();
                ClearTemplateFile();
            }
            catch (Exception ex)
            {
                // Failures are only logged, so an upload carries on even when the template could
                // not be saved or cleared.
                _logger.Error("Exception while saving and clearing template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Saves the whole current sheet, data included, as the company template after creating the
        /// Guid-named folder; ClearTemplateFile then removes the data rows. Errors are logged and
        /// not rethrown, so SaveAndClearTemplateFile still goes on to ClearTemplateFile.
        /// </summary>
        private void SaveTemplateFile()
        {
            try
            {
                fileUtility.CreateFolder(CompanyTemplateFolderPath);

                this.purchaseSpreadSheet.SaveAs(CompanyTemplateFilePath);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Before anything is saved or uploaded, the company check and the validation step must
        /// both pass and the table must hold rows. The sheet is saved as the company template
        /// before the row loop, so the layout is kept even if a later row throws. Results go back
        /// into the sheet and out to a CSV under AppDataFolder\Output.
        /// </summary>
        private void btnUpload_Click(object sender, EventArgs e)
        {
            try
            {
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }

                if (!PopulateResultDataTableAndValidateData(false))
                {
                    return;
                }

                if (this.ResultDataTable.Rows.Count == 0)
                {
                    ShowErrorMessage("No data found to upload. Kindly enter valid data.", true);
                    return;
                }

                // The progress bar maximum is the table's row count, but only rows that reach
                // Upload advance it.
                ShowProgressBar("Upload", this.ResultDataTable.Rows.Count, false);

                SaveAndClearTemplateFile();

                string? outputFile = Path.Combine(AppDataFolder, "Output");
                // Local time in ddMMyyyy_HHmmss form names the result file, so uploads in
                // different seconds get separate CSV files.
                var fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                outputFile = Path.Combine(outputFile, fileName);
                int rowCount = 1;
                foreach (DataRow dataRow in ResultDataTable.Rows)
                {
                    _logger.Info("*****************START PROCESSING ROW #" + rowCount + "***********************");

                    // Validate runs on every row before the status check; a row whose Status is
                    // then anything other than "NotStarted" is skipped.
                    Validator.Validate(dataRow, EntityMetadata);

                    // Skipped rows do not increment rowCount, so a skipped row and the next
                    // uploaded row log the same number.
                    if (!"NotStarted".Equals(dataRow["Status"].ToString()))
                    {
                        _logger.Info($"*****************ROW #{rowCount} IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************");
                        continue;
                    }

                    // Preprocessing is optional, and with no uploader set the row goes straight to
                    // Upload.
                    if (this.PreProcessorUploader != null)
                    {
                        _logger.Info("Start Preprocessing the row.");
                        this.PreProcessorUploader.Process(dataRow);
                        _logger.Info("Successfull preprocessed the row.");
                    }

                    Upload(dataRow);

                    IncrementProgressBarValue(1);
                    _logger.Info("*****************END PROCESSING ROW #" + rowCount + "***********************");
                    rowCount++;
                }

                int successCount;
                int failedCount;

                // Writes each row's final status back into the sheet before the progress bar is
                // reset and the CSV is exported.
                PopulateUploadStatusDetails(out successCount, out failedCount);

                ResetProgressBar();

                var guid = Guid.NewGuid();

                // The whole ResultDataTable is passed to uiHelper.Export, including rows that were
                // skipped.
                uiHelper.Export(outputFile, this.ResultDataTable);
                if (MessageBox.Show("Upload Completed!.\nResult CSV is also generated at " +
                    outputFile + ". Do you want to Open it?", "Success", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    // Opens the CSV only when the user answers Yes.
                    System.Diagnostics.Process.Start(outputFile);
                }
            }
            catch (BlankColumnNameException ex)
            {
                _logger.Error("Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                ShowErrorMessage("Purchase sheet has blank header. Header Index: " + ex.ColumnIndex, true);
            }
            catch (DuplicateColumnException ex)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                ShowErrorMessage("Purchase sheet has duplicate header: " + ex.ColumnName, true);
            }
            catch (Exception ex)
            {
                string errorMKessage = "Exception while uploading the file. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMKessage);
                ShowErrorMessage(errorMKessage, false);
            }
        }

        /// <summary>
        /// Copies each table row's Status and StatusComments into the sheet, matching the n-th
        /// table row to sheet row actualDataStartRow + n - 1; for example, the third row lands on
        /// sheet row 5. This holds only while the table has one row per sheet row with no gaps.
        /// "Failed" gets a red fill and counts as failed, and any other status gets green and
        /// counts as success. statusColumnIndex and statusCommentsColumnIndex must already point at
        /// the right columns.
        /// </summary>
        private void PopulateUploadStatusDetails(out int successCount, out int failedCount)
        {
            try
            {
                int rowIndex = actualDataStartRow;

                // Both out values are set before the loop, so an empty table returns 0 and 0.
                successCount = 0;
                failedCount = 0;

                foreach (DataRow dataRow in ResultDataTable.Rows)
                {
                    //Fill data into spreadsheet.
                    String status = dataRow["Status"].ToString();

                    purchaseSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value = status;
                    purchaseSpreadSheet.ActiveSheet.Range[rowIndex, statusCommentsColumnIndex].Value = dataRow["StatusComments"].ToString();
                    purchaseSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Color = "Failed".Equals(status) ? Color.Red : Color.Green;
                    // White text, centred, with the Angle fill pattern over the red or green
                    // colour.
                    purchaseSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Font.Color = ExcelKnownColors.White;
                    purchaseSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    purchaseSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.FillPattern = ExcelPattern.Angle;

                    // Both cells were written through the sheet model, so both are invalidated for
                    // the grid to redraw them.
                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusColumnIndex);
                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusCommentsColumnIndex);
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
        /// Queries CompanyBL only while the cache is null or empty, and returns the cached list.
        /// Form load calls this method to fill the cache and ignores the return value.
        /// </summary>
        private List<CompanyMaster> GetCompanyList()
        {
            try
            {
                if (this.companies == null || this.companies.Count == 0)
                {
                    ICompanyBL BL = new CompanyBL();
                    this.companies = BL.GetAllCompanies();
                }
                return this.companies;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting copany list. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns the first cached company whose CompanyName equals the given name exactly
        /// (ordinal, case-sensitive). It returns null when none matches or the cache was never
        /// filled. A null companyName throws NullReferenceException, which is logged and rethrown.
        /// </summary>
        private CompanyMaster GetCompanyMaster(String companyName)
        {
            try
            {
                return this.companies.FirstOrDefault(c => companyName.Equals(c.CompanyName));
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
