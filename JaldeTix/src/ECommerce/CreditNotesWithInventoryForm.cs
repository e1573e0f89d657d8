/*
 * Backs a Windows Forms screen for credit notes with inventory, whose grid is loaded from an Excel
 * template kept under the user's roaming application data folder. Lookup data (ledgers by
 * category, stock items and their units, credit-note child voucher types, companies) is fetched
 * from the business layer on first need and cached in fields, so later calls reuse it. The
 * template path is resolved on every read: the company-specific workbook when the reset toggle is
 * inactive and that file exists, otherwise the base workbook. Each dropdown setter opens that
 * workbook, finds its column by the header in the row above actualDataStartRow, writes a sorted
 * list into a hidden sheet, binds a list validation to it and saves the file back. The two ledger
 * setters therefore need PopulateRequiredLedgers to have run first, and column-index fields stay
 * at -1 until a header scan fills them.
 */
using JaldeTix.Helper.Interface;
using PreProcessorLoader.Interface;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.XlsIO;
using Prop = JaldeTix.Properties;
using Utility;
using Utility.Interface;
using BusinessEntity.Interface;
using JaldeTix.Helper;
using BusinessEntity;
using Syncfusion.Windows.Forms.Spreadsheet;

namespace JaldeTix.ECommerce
{
    public partial class CreditNotesWithInventoryForm : Form
    {
        #region Private members
        /// <summary>
        /// One logger per declaring type, obtained by reflection on the running method, so entries
        /// written from this form carry its type name.
        /// </summary>
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private IPreProcessorLoader PreProcessorLoader;
        private IPreProcessorUploader PreProcessorUploader;
        private IValidator Validator;
        private IEntityMetadata EntityMetadata;
        private IFileUtility fileUtility;
        private IStringUtility stringUtility;
        private INumberUtility numberUtility;
        private IUIHelper uiHelper;
        /// <summary>
        /// Keyed by category strings such as "SalesLedger" and "TaxLedger". The constructor
        /// replaces this empty instance with EntityMetadata.Ledgers, and PopulateRequiredLedgers
        /// only fills keys that are missing.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// These hold column positions of the spreadsheet and are -1 until a header scan finds
        /// them. ResetStatusColumnBackColor stores the status, round-off and total positions as
        /// 1-based sheet columns, and a later scan never resets them to -1 first, so a value from
        /// an earlier scan survives when a header is no longer present.
        /// </summary>
        private int customerNameColumnIndex = -1;
        private int customerGstInColumnIndex = -1;
        private int placeOfSupplyColumnIndex = -1;
        private int statusColumnIndex = -1;
        private int statusCommentsColumnIndex = -1;
        private int salesLedgerNameColumnIndex = -1;
        private int totalColumnIndex = -1;
        private int narrationColumnIndex = -1;
        private int inventoryAmountColumnIndex = -1;
        private int roundOffColumnIndex = -1;
        private int originalInvoiceDateColumnIndex = -1;
        private int inventoryQtyColumnIndex = -1;
        private int inventoryRateColumnIndex = -1;
        private int discountColumnIndex = -1;
        private int inventoryNameColumnIndex = -1;
        private int inventoryUnitOfMeasurementColumnIndex = -1;
        private int creditNoteChildVoucherTypeColumnIndex = -1;
        private int hsnCodeColumnIndex = -1;
        private int natureOfReturnColumnIndex = -1;
        private int referenceNumberColumnIndex = -1;
        private int voucherTypeColumnIndex = -1;
        private int invoiceDateColumnIndex = -1;
        private int invoiceNumberColumnIndex = -1;
        private int buyerNameColumnIndex = -1;
        private int buyerAddress1ColumnIndex = -1;
        private int buyerAddress2ColumnIndex = -1;
        private int orderNumberColumnIndex = -1;
        private int creditNoteDateColumnIndex = -1;
        private int creditNoteNumberColumnIndex = -1;


        private DataTable ResultDataTable = new DataTable();

        /// <summary>
        /// Filled lazily by PopulateStockItems. An empty list counts as not loaded, so an empty
        /// result from the inventory store is fetched again on the next call.
        /// </summary>
        private List<StockItem> stockItems = new List<StockItem>();
        /// <summary>
        /// Distinct, non-blank base units collected from stockItems when they are loaded.
        /// </summary>
        private List<string> units = new List<string>();
        private List<CompanyMaster> companies = new List<CompanyMaster>();
        private List<string> invalidSalesPartyNameLedgers = new List<string>();
        private List<string> invalidSalesLedgers = new List<string>();
        private List<string> invalidTaxLedgers = new List<string>();
        private List<StockItem> invalidInventoryItems = new List<StockItem>();
        private List<string> invalidInventoryUnits = new List<string>();
        /// <summary>
        /// Loaded once by PopulateCreditNotesChildVoucherTypes under the same rule that a null or
        /// empty list means not loaded yet.
        /// </summary>
        private List<string> creditNotesChildVoucherTypes = new List<string>();

        
        private List<string> invalidInputTaxLedgers = new List<string>();
        private List<string> invalidInputExpenseLedgers = new List<string>();
        private List<string> invalidInputRoundingOffLedgers = new List<string>();
        private Dictionary<string, List<string>> inputLedgers = new Dictionary<string, List<string>>();
        private Dictionary<string, Ledger> CustomerNameToGSTINMap = new Dictionary<string, Ledger>();
        private Dictionary<string, Ledger> GSTINToCustomerMap = new Dictionary<string, Ledger>();
        private Dictionary<string, string> CustomerAliasNameMap = new Dictionary<string, string>();
        private List<CreditNotesWithInventoryEntity> CreditNotesWithInventoryEntities = new List<CreditNotesWithInventoryEntity>();
        /// <summary>
        /// Backing value for AppDataFolder; empty or whitespace means it has not been built yet.
        /// </summary>
        private string _appDataFolder;
        /// <summary>
        /// Written on every read of CsvTemplateFilePath, so it only records the last path returned
        /// and is never used as a cache.
        /// </summary>
        private string _csvTemplatePath;
        private bool doRunTimeChecks;
        private bool copyPasteEventTriggered;
        private bool cellValueChangedEventTriggered;
        private int maxRowCount;

        private int currentRowValidationIndex = 1;
        private int currentColumnValidationIndex = 1;

        /// <summary>
        /// First data row of the template sheet. The row just above it holds the column headers
        /// that the dropdown setters match by name, and ClearTemplateFile keeps every row above it.
        /// </summary>
        private int actualDataStartRow = 3;
        #endregion

        #region Controls
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Syncfusion.Windows.Forms.Tools.ProgressBarAdv progressBar;
        private Syncfusion.Windows.Forms.Tools.CheckBoxAdv cbRunTimeChecks;
        private Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetRibbon creditNotesSpreadsheetRibbon;
        private Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet creditNotesWithInventorySpreadSheet;
        private Syncfusion.Windows.Forms.Tools.SplitButton splitRoundOffButton;
        /// <summary>
        /// Its state decides which template is used: Inactive allows the company template, and any
        /// other state forces the base template.
        /// </summary>
        private Syncfusion.Windows.Forms.Tools.ToggleButton toggleResetButton;
        private System.Windows.Forms.Label lblTotalAmount;
        private System.Windows.Forms.Label lblTotalRecord;
        private Syncfusion.WinForms.Controls.SfButton btnVerify;
        private Syncfusion.WinForms.Controls.SfButton btnUpload;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiRoundUp;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiRoundDown;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiRoundOff;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiNoRounding;
        private Syncfusion.Windows.Forms.Tools.SplitButton splitGenericActoions;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiLoadFailedEntries;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiRefreshLedgers;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetCustomerDetailFromGSTIN;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetCustomerNameFromAlias;
        private Syncfusion.WinForms.Controls.SfButton btnShowValidationErrors;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetPlaceOfSupplyFromGSTIN;
        #endregion


        #region Public members
        public bool ApplyInventoryCalculationsRunTime
        {
            get; set;
        }

        public string ActionName { get; set; }
        public int TotalRecordsCount { get; set; }
        public bool IsFullMessage { get; set; }

        #endregion

        #region Constructor
        /// <summary>
        /// InitializeComponent runs first so designer controls such as the reset toggle exist
        /// before any template path is read. The string and number utilities are created here
        /// rather than injected like the others.
        /// </summary>
        public CreditNotesWithInventoryForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            InitializeComponent();
            this.fileUtility = fileUtility;
            this.stringUtility = new StringUtility();
            this.numberUtility = new NumberUtility();
            this.uiHelper = uiHelper;
            this.EntityMetadata = entityMetadata;
            // Sets the transaction type on the caller's metadata object before its Ledgers are
            // read into ledgersMap.
            this.EntityMetadata.TransactionType = "CREDIT NOTES WITH INVENTORY";
            this.ledgersMap = this.EntityMetadata.Ledgers;
            
        }

        /// <summary>
        /// Runs the base constructor first, then keeps the given list by reference, so changes made
        /// to that list by the caller and by this form are seen by both.
        /// </summary>
        public CreditNotesWithInventoryForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, List<CreditNotesWithInventoryEntity> creditNotesWithInventoryEntities) : this(fileUtility, uiHelper, entityMetadata)
        {
            CreditNotesWithInventoryEntities = creditNotesWithInventoryEntities;
        }
        #endregion

        #region Private methods

        #region Show error and success message
        /// <summary>
        /// With showDetailException false the given message is discarded and a fixed text asking
        /// the user to contact support is shown instead; pass true to display the message as given.
        /// A failure while showing the dialog is logged and rethrown.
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
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion

        #region Application Folders and File paths

        /// <summary>
        /// Application data folder path
        /// </summary>
        private string AppDataFolder
        {
            get
            {
                // The path is built on first use and cached. Example: the roaming application data
                // folder plus "PririRaApp".
                if (string.IsNullOrWhiteSpace(_appDataFolder))
                {
                    _appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    _appDataFolder = Path.Combine(_appDataFolder, "PririRaApp");
                    return _appDataFolder;
                }
                else
                {
                    return _appDataFolder;
                }
            }
        }

        /// <summary>
        /// Default csv template file path
        /// </summary>
        private string BaseCsvTemplateFilePath
        {
            // Fixed path under the application data folder, the same for every company; used
            // whenever the company template is not chosen.
            get { return Path.Combine(AppDataFolder, "Data", "Spreadsheet", "CNWithInventorySheet.xlsx"); }
        }

        /// <summary>
        /// CSV template file path
        /// </summary>
        private string CsvTemplateFilePath
        {
            // Only when the reset toggle is Inactive is the company template considered, and then
            // only if its path is non-blank and the file exists. Any other toggle state, or a
            // missing company file, yields the base template. Example: toggle Inactive but the
            // company GUID folder lacks CreditNoteWithInventory.xlsx, so the base
            // CNWithInventorySheet.xlsx path is returned.
            get
            {
                if (toggleResetButton.ToggleState == Syncfusion.Windows.Forms.Tools.ToggleButtonState.Inactive)
                {
                    if (!string.IsNullOrWhiteSpace(CompanyTemplateFilePath) &&
                        fileUtility.IsFileExists(CompanyTemplateFilePath))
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
        /// Company data template folder path
        /// </summary>
        private string CompanyTemplateFolderPath
        {
            // Returns an empty string, after logging a warning, when the metadata, its company or
            // the company GUID text is unavailable. Otherwise the folder is the application data
            // folder followed by Template, Tally and the company's GUID text.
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
        /// Company template file path
        /// </summary>
        private string CompanyTemplateFilePath
        {
            // Applies the same guards as CompanyTemplateFolderPath and then appends the workbook
            // name to that folder. An empty result is what makes CsvTemplateFilePath fall back to
            // the base template.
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

                return Path.Combine(CompanyTemplateFolderPath, "CreditNoteWithInventory.xlsx");
            }
        }
        #endregion

        #region Clear the CSV template file

        /// <summary>
        /// Clear the CSV template file
        /// </summary>
        private void ClearTemplateFile()
        {
            try
            {
                // Nothing is done unless fileUtility reports the company template as present; the
                // base template is not touched by this method.
                if (fileUtility.IsFileExists(CompanyTemplateFilePath))
                {
                    // Disposing the engine at the end of the using block releases the opened
                    // workbook after it has been saved.
                    using (ExcelEngine excelEngine = new ExcelEngine())
                    {
                        IApplication application = excelEngine.Excel;
                        application.DefaultVersion = ExcelVersion.Excel2016;

                        application.Workbooks.Add(CompanyTemplateFilePath);

                        IWorkbook wb = application.Workbooks[0];

                        // Every worksheet from index 2 onward is emptied completely, while the
                        // sheets at indexes 0 and 1 are kept.
                        for (int i = 2; i < wb.Worksheets.Count; i++)
                        {
                            wb.Worksheets[i].Clear();
                        }

                        IWorksheet worksheet = wb.Worksheets[0];
                        int totalColumnCount = worksheet.UsedRange.Columns.Count();
                        int totalRowCount = worksheet.UsedRange.Rows.Count();

                        // Only data rows are wiped, and every row above actualDataStartRow is
                        // kept. Example: a used range of 40 rows by 25 columns clears rows 3 to 40
                        // in columns 1 to 25; with only 2 used rows nothing on this sheet is
                        // cleared.
                        if (totalRowCount >= actualDataStartRow)
                        {
                            worksheet.Range[actualDataStartRow, 1, totalRowCount, totalColumnCount].Clear();
                        }
                        // The cleared workbook overwrites the company template just saved.
                        wb.SaveAs(CompanyTemplateFilePath);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Excpetion while clearing the template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion

        #region Ledger names
        /// <summary>
        /// Populate all the required ledgers
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            // Each of the six categories is fetched only when its key is absent. A key that is
            // already present, even one holding an empty list, is never refreshed here, so
            // reloading a category means removing its key first. Errors are logged and rethrown to
            // the caller.
            try
            {
                // The business-layer object is created on every call, even when all keys already
                // exist.
                BusinessLayer.ILedgerBL ledgerBl = new BusinessLayer.LedgerBL();

                if (!ledgersMap.ContainsKey("TaxLedger"))
                {
                    ledgersMap["TaxLedger"] = ledgerBl.GetAllTaxesLedgers();
                }

                if (!ledgersMap.ContainsKey("SalesLedger"))
                {
                    ledgersMap["SalesLedger"] = ledgerBl.GetSalesLedgerNames();
                }

                if (!ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    ledgersMap["SalesPartyNameLedgers"] = ledgerBl.GetSalesLedgerForPartyName();
                }

                if (!ledgersMap.ContainsKey("SalesAndExpenseLedger"))
                {
                    ledgersMap["SalesAndExpenseLedger"] = ledgerBl.GetAllSalesLedgerNames();
                }

                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ledgersMap["ExpenseLedgers"] = ledgerBl.GetAllExpenseLedgers();
                }

                if (!ledgersMap.ContainsKey("SalesRoundingOffLedgers"))
                {
                    ledgersMap["SalesRoundingOffLedgers"] = ledgerBl.GetRoundingOffLedgerNames();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating party names. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion


        #region Stock Names

        /// <summary>
        /// Loads inventory only when the cached list is null or empty, then gathers the base units.
        /// Distinct uses the default case-sensitive comparison, so "Nos" and "NOS" would both
        /// remain in units. Errors are logged and rethrown.
        /// </summary>
        private void PopulateStockItems()
        {
            try
            {
                if (stockItems == null || stockItems.Count == 0)
                {
                    BusinessLayer.IInventoryBL inventoryBL = new BusinessLayer.InventoryBL();
                    stockItems = inventoryBL.GetAllInventories();
                    foreach (var item in stockItems)
                    {
                        // Null items and blank base units are skipped, so units can be shorter
                        // than stockItems.
                        if (item != null && !string.IsNullOrWhiteSpace(item.BaseUnits))
                        {
                            units.Add(item.BaseUnits);
                        }
                    }
                    units = units.Distinct().ToList();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating stock names. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// A null or empty list triggers a fetch from VoucherTypeBL, and a non-empty one is
        /// returned as cached. Failures are logged and rethrown.
        /// </summary>
        private void PopulateCreditNotesChildVoucherTypes()
        {
            try
            {
                if (creditNotesChildVoucherTypes == null || creditNotesChildVoucherTypes.Count == 0)
                {
                    BusinessLayer.IVoucherTypeBL voucherTypeBL = new BusinessLayer.VoucherTypeBL();

                    creditNotesChildVoucherTypes = voucherTypeBL.GetAllCreditNotesChildVouchers();      
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating sales child voucher types. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion

        #region Company Name

        /// <summary>
        /// Searches only the cached companies list and never loads it, so the result is null until
        /// GetCompanyList has filled the cache, and also when no name matches exactly. The
        /// comparison is case-sensitive, and a null companyName throws because Equals is called on
        /// it.
        /// </summary>
        private CompanyMaster GetCompanyMaster(string companyName)
        {
            try
            {
                CompanyMaster companyMaster = companies.FirstOrDefault(c => companyName.Equals(c.CompanyName));

                return companyMaster;
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while getting company name. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                throw;
            }
        }

        /// <summary>
        /// CompanyBL is queried only when the cache is null or empty. The cached list itself is
        /// returned, not a copy, so callers that change it change the cache.
        /// </summary>
        private List<CompanyMaster> GetCompanyList()
        {
            try
            {
                if (companies == null || companies.Count == 0)
                {
                    BusinessLayer.ICompanyBL companyBL = new BusinessLayer.CompanyBL();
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
        #endregion

        /// <summary>
        /// Reset the background color of the status columns.
        /// </summary>
        private void ResetStatusColumnBackColor()
        {
            try
            {
                // An empty used range means there are no headers to scan, so nothing is changed.
                if (creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                // The column count comes from the entry at index 1 of the used range's rows, while
                // rowCount comes from the on-screen grid rather than from the sheet.
                int columnCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int rowCount = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;

                // Header text must match exactly, including case, and if a header repeats, the
                // last match wins. Positions are stored 1-based: a "Total" header at loop index 20
                // gives totalColumnIndex 21 and roundOffColumnIndex 20, the column just left of
                // Total, whose cell color is copied below.
                for (int i = 0; i < columnCount; i++)
                {
                    if ("Status".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        statusColumnIndex = i + 1;
                    }

                    if ("Total".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        roundOffColumnIndex = i;
                        totalColumnIndex = i + 1;
                    }
                }

                // Rows are visited from actualDataStartRow up to rowCount - 2; with a grid of 10
                // rows, rows 3 to 8 are visited. A status cell that does not read exactly "Failed"
                // takes the color of the cell left of Total in the same row, so only failed rows
                // keep their current color.
                if (statusColumnIndex != -1 && roundOffColumnIndex != -1)
                {
                    for (int i = actualDataStartRow; i < rowCount - 1; i++)
                    {
                        if (!"Failed".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Range[i, statusColumnIndex].DisplayText))
                        {
                            creditNotesWithInventorySpreadSheet.ActiveSheet.Range[i, statusColumnIndex].CellStyle.Color = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[i, roundOffColumnIndex].CellStyle.Color;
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
        #endregion


        #region Cell dropdown Methods


        /// <summary>
        /// Set drop down values for Sales Ledger names values
        /// </summary>
        private void SetSalesLedgerNameDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    // The workbook is read from CsvTemplateFilePath and saved back to the same
                    // path at the end, so the reset toggle decides whether the company template or
                    // the base template is rewritten.
                    application.Workbooks.Add(CsvTemplateFilePath);

                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];

                    int startRow = actualDataStartRow;
                    // The validation spans from actualDataStartRow to the row count of the
                    // on-screen grid, which can differ from the number of rows used in the
                    // workbook.
                    int rowCount = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int columnIndex = -1;

                    if (rowCount > 0)
                    {
                        int totalColumnCount = worksheet.UsedRange.Columns.Count();

                        // Headers are read from the row above actualDataStartRow and compared
                        // case-insensitively through ToUpper, and the first match is kept.
                        for (int i = 1; i < totalColumnCount; i++)
                        {
                            if ("Sales_Ledger_Name".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, i].Value.ToUpper()))
                            {
                                columnIndex = i;
                                break;
                            }
                        }
                    }

                    if (columnIndex != -1)
                    {
                        IDataValidation dataValidation = worksheet.Range[startRow, columnIndex, rowCount, columnIndex].DataValidation;

                        // Indexing throws KeyNotFoundException unless the "SalesLedger" key has
                        // been supplied by the metadata or by PopulateRequiredLedgers. The names
                        // are sorted with the default string comparer before they are written.
                        List<string> salesLedgerNames = ledgersMap["SalesLedger"].Select(l => l.Name).ToList();
                        salesLedgerNames.Sort();

                        IWorksheet source = null;
                        // The hidden source sheet is created on the first run and reused later. It
                        // is cleared every time, so names from a longer earlier list do not linger
                        // below the new ones.
                        if (workbook.Worksheets.Where(w => "SALES_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            source = workbook.Worksheets.Create("SALES_LEDGERS");
                        }

                        source = workbook.Worksheets["SALES_LEDGERS"];
                        source.Clear();
                        source.Visibility = WorksheetVisibility.Hidden;

                        if (salesLedgerNames.Count > 0)
                        {
                            IRange range = source.Range;
                            int rangeCell = 0;
                            foreach (string ledger in salesLedgerNames)
                            {
                                // Pre-increment places the first name in row 1, so three names
                                // fill A1 to A3, and that used range is what the list validation
                                // binds to.
                                range[++rangeCell, 1].Value = ledger;
                            }

                            // With the error box off, typed values that are not in the list are
                            // accepted, and only the prompt box is shown. When there are no names,
                            // the sheet stays empty and no list validation is set, but the
                            // workbook is still saved.
                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = source.UsedRange;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ShowErrorBox = false;
                        }
                    }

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
        /// Set drop down values for Party Name values
        /// </summary>
        private void SetCustomerNameDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    application.Workbooks.Add(CsvTemplateFilePath);

                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    // Calculation mode is set to automatic before saving. Apart from that and the
                    // header, ledger key and sheet names, the steps match the sales ledger setter.
                    workbook.CalculationOptions.CalculationMode = ExcelCalculationMode.Automatic;

                    int startRow = actualDataStartRow;
                    int rowCount = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int columnIndex = -1;

                    if (rowCount > 0)
                    {
                        int totalColumnCount = worksheet.UsedRange.Columns.Count();

                        for (int i = 1; i < totalColumnCount; i++)
                        {
                            if ("Customer_Name".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, i].Value.ToUpper()))
                            {
                                columnIndex = i;
                                break;
                            }
                        }
                    }

                    if (columnIndex != -1)
                    {
                        IDataValidation dataValidation = worksheet.Range[startRow, columnIndex, rowCount, columnIndex].DataValidation;

                        // Needs the "SalesPartyNameLedgers" key, or a KeyNotFoundException is
                        // thrown. OrderBy uses the same default string comparer as the Sort in the
                        // sales ledger setter, so both lists are ordered alike.
                        List<string> salesPartyNameLedgers = ledgersMap["SalesPartyNameLedgers"].Select(l => l.Name).OrderBy(l => l).ToList();

                        IWorksheet source = null;
                        if (workbook.Worksheets.Where(w => "SALES_PARTYNAME_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            source = workbook.Worksheets.Create("SALES_PARTYNAME_LEDGERS");
                        }

                        source = workbook.Worksheets["SALES_PARTYNAME_LEDGERS"];
                        source.Clear();
                        source.Visibility = WorksheetVisibility.Hidden;

                        if (salesPartyNameLedgers.Count > 0)
                        {
                            IRange range = source.Range;
                            int rangeCell = 0;
                            foreach (string ledger in salesPartyNameLedgers)
                            {
                                range[++rangeCell, 1].Value = ledger;
                            }

                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = source.UsedRange;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ShowErrorBox = false;
                        }
                    }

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
        /// Set drop down values for Nature Of Return values
        /// </summary>
        private void SetNatureOfReturnDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    application.Workbooks.Add(CsvTemplateFilePath);

                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    workbook.CalculationOptions.CalculationMode = ExcelCalculationMode.Automatic;

                    int startRow = actualDataStartRow;
                    int rowCount = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int columnIndex = -1;

                    if (rowCount > 0)
                    {
                        int totalColumnCount = worksheet.UsedRange.Columns.Count();

                        for (int i = 1; i < totalColumnCount; i++)
                        {
                            if ("Nature_of_Return".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, i].Value.ToUpper()))
                            {
                                columnIndex = i;
                                break;
                            }
                        }
                    }

                    if (columnIndex != -1)
                    {
                        IDataValidation dataValidation = worksheet.Range[startRow, columnIndex, rowCount, columnIndex].DataValidation;

                        // The values come from GetNatureOfReturnList rather than ledgersMap, so
                        // this setter does not depend on PopulateRequiredLedgers having run.
                        List<string> natureOfReturns = GetNatureOfReturnList();

                        IWorksheet source = null;
                        // The hidden source sheet has the same name as the header text, and the
                        // sheet-name check is an exact, case-sensitive comparison.
                        if (workbook.Worksheets.Where(w => "Nature_of_Return".Equals(w.Name)).Count() == 0)
                        {
                            source = workbook.Worksheets.Create("Nature_of_Return");
                        }

                        source = workbook.Worksheets["Nature_of_Return"];
                        source.Clear();
                        source.Visibility = WorksheetVisibility.Hidden;

                        if (natureOfReturns.Count > 0)
                        {
                            IRange range = source.Range;
                            int rangeCell = 0;
                            foreach (string ledger in natureOfReturns)
                            {
                                range[++rangeCell, 1].Value = ledger;
                            }

                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = source.UsedRange;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ShowErrorBox = false;
                        }
                    }

                    // Each setter reopens the file from disk and saves it back, so running the
                    // three setters one after another accumulates all their changes in one
                    // workbook.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting customer name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion
    }
}
