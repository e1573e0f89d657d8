/*
 * Sets up a Windows Forms screen that edits debit notes with inventory in a Syncfusion
 * spreadsheet. The grid is backed by an Excel template held under the user's roaming application
 * data folder. The constructor wires in the utilities and the shared entity metadata. Lazy loaders
 * then cache ledgers, stock items, units, companies and child voucher types in fields. The
 * dropdown setters open the template with XlsIO, find a header in row 2, write a list into a
 * hidden sheet, and attach data validation down to the active grid's row count. They then save the
 * workbook back to the path they read it from. ClearTemplateFile empties the data rows of the
 * company template.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessLayer;
using JaldeTix.Helper.Interface;
using JaldeTix.Properties;
using log4net;
using PreProcessorLoader;
using PreProcessorLoader.Interface;
using PreProcessorUploader;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator;
using PreProcessorUploader.Validator.Interface;
using Syncfusion.WinForms.Controls;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TallyServiceLayer;
using Utility;
using Utility.Interface;

namespace JaldeTix.ECommerce
{
    public partial class DebitNotesWithInventoryForm : Form
    {

        #region Declarations

        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private IPreProcessorLoader PreProcessorLoader;
        private IPreProcessorUploader PreProcessorUploader;
        private IValidator Validator;
        /// <summary>
        /// Shared metadata for the screen: the constructor sets its TransactionType and takes its
        /// Ledgers map, and both template path properties read its Company.
        /// </summary>
        private IEntityMetadata EntityMetadata;
        private IFileUtility fileUtility;
        private IStringUtility stringUtility;
        private INumberUtility numberUtility;
        private IUIHelper uiHelper;

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Designer controls; the active grid of debitNotesWithInventorySpreadSheet supplies the
        /// row count that bounds every dropdown validation range written to the template.
        /// </summary>
        private Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetRibbon debitNotesSpreadsheetRibbon;
        private Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet debitNotesWithInventorySpreadSheet;
        private Syncfusion.Windows.Forms.Tools.ProgressBarAdv progressBar;
        private System.Windows.Forms.Label lblTotalAmount;
        private System.Windows.Forms.Label lblTotalRecord;
        private Syncfusion.Windows.Forms.Tools.CheckBoxAdv cbRunTimeChecks;
        private Syncfusion.Windows.Forms.Tools.SplitButton splitRoundOffButton;
        private Syncfusion.Windows.Forms.Tools.ToggleButton toggleResetButton;
        private Syncfusion.WinForms.Controls.SfButton btnVerify;
        private Syncfusion.WinForms.Controls.SfButton btnUpload;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiRoundUp;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiRoundDown;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiNormalRounding;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiNoRounding;
        private Syncfusion.Windows.Forms.Tools.SplitButton splitGenericActoions;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiLoadFailedEntries;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiRefreshLedgers;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetSupplierDetailFromGSTIN;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetSupplierNameFromAlias;
        private Syncfusion.WinForms.Controls.SfButton btnShowValidationErrors;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetInventoryNameFromAliasName;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetPlaceOfSupplyFromGSTIN;

        /// <summary>
        /// Cache for AppDataFolder; it is computed on first read and reused afterwards.
        /// </summary>
        string _appDataFolder;
        /// <summary>
        /// Holds the path last resolved by CsvTemplateFilePath; it is overwritten on every read of
        /// that property, so it only mirrors the latest resolution.
        /// </summary>
        string _csvTemplatePath;

        bool doRunTimeChecks = false;
        bool copyPasteEventTriggered = false;
        bool cellValueChangedEventTriggered = false;
        /// <summary>
        /// Set by SetSheetMaxRowCount from GetMaxRowCount; it is the row count both grids were last
        /// sized to.
        /// </summary>
        int maxRowCount;

        /// <summary>
        /// Column positions start at -1, the same not-found value the dropdown setters use when a
        /// header cannot be located.
        /// </summary>
        int supplierNameColumnIndex = -1;
        int supplierGstInColumnIndex = -1;
        int placeOfSupplyColumnIndex = -1;
        int statusColumnIndex = -1;
        int statusCommentsColumnIndex = -1;
        int purchaseLedgerNameColumnIndex = -1;
        int totalColumnIndex = -1;
        int narrationColumnIndex = -1;
        int inventoryAmountColumnIndex = -1;
        int roundOffColumnIndex = -1;
        int invoiceDateColumnIndex = -1;
        int dnDateColumnIndex = -1;
        int inventoryQtyColumnIndex = -1;
        int inventoryRateColumnIndex = -1;
        int discountColumnIndex = -1;
        int inventoryNameColumnIndex = -1;
        int inventoryUnitOfMeasurementColumnIndex = -1;
        int debitNoteChildVoucherTypeColumnIndex = -1;
        int natureOfReturnColumnIndex = -1;
        int referenceNumberColumnIndex = -1;
        int hsnCodeColumnIndex = -1;
        int debitNoteDateColumnIndex = -1;
        int debitNoteNumberColumnIndex = -1;
        int voucherTypeColumnIndex = -1;
        int invoiceNumberColumnIndex = -1;
        int sellerNameColumnIndex = -1;
        int sellerAddress1ColumnIndex = -1;
        int sellerAddress2ColumnIndex = -1;
        int orderNumberColumnIndex = -1;

        int currentRowValidationIndex = 1;
        int currentColumnValidationIndex = 1;

        /// <summary>
        /// Data starts at sheet row 3; the header row is actualDataStartRow - 1 = 2, which the
        /// dropdown setters scan for column names, and ClearTemplateFile clears from row 3 down so
        /// rows 1 and 2 survive.
        /// </summary>
        int actualDataStartRow = 3;

        /// <summary>
        /// Ledger lists keyed by category name such as "TaxLedger"; the constructor replaces this
        /// instance with EntityMetadata.Ledgers, and PopulateRequiredLedgers only fills categories
        /// that are still missing.
        /// </summary>
        Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();

        DataTable ResultDataTable = new DataTable();
        /// <summary>
        /// Filled once by PopulateStockItems; SetInventoryNameDropdownValues sorts it in place and
        /// writes its names and base units into the template.
        /// </summary>
        List<StockItem> stockItems = new List<StockItem>();
        /// <summary>
        /// Distinct base units gathered from stockItems by PopulateStockItems.
        /// </summary>
        List<string> units = new List<string>();
        /// <summary>
        /// Cache filled by GetCompanyList; GetCompanyMaster searches it without loading it.
        /// </summary>
        List<CompanyMaster> companies = new List<CompanyMaster>();
        List<string> invalidPurchasePartyNameLedgers = new List<string>();
        List<string> invalidPurchaseLedgers = new List<string>();
        List<string> invalidTaxLedgers = new List<string>();
        List<string> invalidInputTaxLedgers = new List<string>();
        List<StockItem> invalidInventoryItems = new List<StockItem>();
        List<string> invalidInventoryUnits = new List<string>();
        List<string> debitNotesChildVoucherTypes = new List<string>();
        List<string> invalidInputExpenseLedgers = new List<string>();
        List<string> invalidInputRoundingOffLedgers = new List<string>();
        Dictionary<string, List<string>> inputLedgers = new Dictionary<string, List<string>>();
        Dictionary<string, Ledger> SupplierNameToGSTINMap = new Dictionary<string, Ledger>();
        Dictionary<string, Ledger> GSTINToSupplierMap = new Dictionary<string, Ledger>();
        Dictionary<string, string> SupplierAliasNameMap = new Dictionary<string, string>();
        Dictionary<string, string> InventoryAliasNameMap = new Dictionary<string, string>();
        /// <summary>
        /// Entities handed to the second constructor; GetMaxRowCount grows the grid so that all of
        /// them fit, with 10 spare rows.
        /// </summary>
        List<DebitNotesWithInventoryEntity> DebitNotesWithInventoryEntities = new List<DebitNotesWithInventoryEntity>();

        public string ActionName { get; set; }

        public int TotalRecordsCount { get; set; }

        public bool IsFullMessage { get; set; }

        public bool ApplyInventoryCalculationsRunTime { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the designer controls first, then stores the services. It also changes the
        /// metadata object it receives by setting TransactionType to "DEBIT NOTES WITH INVENTORY".
        /// A null entityMetadata fails with a NullReferenceException when TransactionType is set.
        /// StringUtility and NumberUtility are created here rather than injected.
        /// </summary>
        public DebitNotesWithInventoryForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {          
            InitializeComponent();
            this.fileUtility = fileUtility;
            this.stringUtility = new StringUtility();
            this.numberUtility = new NumberUtility();
            this.uiHelper = uiHelper;
            EntityMetadata = entityMetadata;
            EntityMetadata.TransactionType = "DEBIT NOTES WITH INVENTORY";
            ledgersMap = EntityMetadata.Ledgers;
        }

        /// <summary>
        /// Runs the three-argument constructor first, then stores the entity list; a null list is
        /// tolerated later because GetMaxRowCount checks for null before counting.
        /// </summary>
        public DebitNotesWithInventoryForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, List<DebitNotesWithInventoryEntity> debitNotesWithInventoryEntities) : this(fileUtility, uiHelper, entityMetadata)
        {
            DebitNotesWithInventoryEntities = debitNotesWithInventoryEntities;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows the caller's message only when showDetailException is true; otherwise a generic
        /// support message is shown. If the dialog itself throws, the exception is logged and
        /// rethrown to the caller.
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
                _logger.Error("Exception while showing error message dialog. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Resolves the roaming application data folder plus the "PririRaApp" subfolder. The result
        /// is cached, so Environment.GetFolderPath runs only on the first read.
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
                else
                {
                    return _appDataFolder;
                }
            }
        }

        /// <summary>
        /// Base template shipped for every company, under
        /// &lt;AppData&gt;\PririRaApp\Data\Spreadsheet.
        /// </summary>
        private string BaseCsvTemplateFilePath
        {
            get
            {
                return Path.Combine(AppDataFolder, "Data\\Spreadsheet\\DNWithInventorySheet.xlsx");
            }
        }

        /// <summary>
        /// The Inactive toggle state selects the company template, falling back to the base
        /// template when the company path is blank or the file does not exist. Any other toggle
        /// state always selects the base template. Because the dropdown setters save back to this
        /// path, they modify the base template whenever it is the one selected.
        /// </summary>
        private string CsvTemplateFilePath
        {
            get
            {
                // Checks only for Inactive, so any other ToggleButtonState falls into the base
                // template branch below.
                if (toggleResetButton.ToggleState.Equals(Syncfusion.Windows.Forms.Tools.ToggleButtonState.Inactive)) // Company Template to be used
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
        /// Builds &lt;AppData&gt;\PririRaApp\Template\Tally\&lt;company Guid&gt;. It returns an
        /// empty string and logs a warning when the metadata or its Company is null, or when the
        /// Guid text is blank.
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
                else
                {
                    if (EntityMetadata.Company == null)
                    {
                        _logger.Warn("Entity metadata's Company is null while finding company template folder path.");
                        return string.Empty;
                    }
                    else if (string.IsNullOrWhiteSpace(EntityMetadata.Company.Guid.ToString()))
                    {
                        _logger.Warn("Company name is null, empty or whitespace while finding company template folder path.");
                        return string.Empty;
                    }
                    else
                    {
                        return Path.Combine(AppDataFolder, "Template", "Tally", EntityMetadata.Company.Guid.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Repeats the null checks of CompanyTemplateFolderPath and appends
        /// DebitNoteWithInventory.xlsx. An empty return value tells CsvTemplateFilePath to fall
        /// back to the base template.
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
                else
                {
                    if (EntityMetadata.Company == null)
                    {
                        _logger.Warn("Entity metadata's Company is null while finding company template folder path.");
                        return string.Empty;
                    }
                    else if (string.IsNullOrWhiteSpace(EntityMetadata.Company.Guid.ToString()))
                    {
                        _logger.Warn("Company name is null, empty or whitespace while finding company template folder path.");
                        return string.Empty;
                    }
                    else
                    {
                        return Path.Combine(CompanyTemplateFolderPath, "DebitNoteWithInventory.xlsx");
                    }
                }
            }
        }

        /// <summary>
        /// Opens the company template, empties every worksheet from index 2 onwards, and clears the
        /// data rows of the first sheet. It then saves the file back in place. Worksheets at index
        /// 0 and 1 keep their content, and sheets are emptied rather than removed. Failures are
        /// logged and rethrown.
        /// </summary>
        private void ClearTemplateFile()
        {
            try
            {
                // The company template is cleared whatever the toggle state, since it is the
                // file that the sheet was saved to.
                if (fileUtility.IsFileExists(CompanyTemplateFilePath))
                {
                    using (ExcelEngine excelEngine = new ExcelEngine())
                    {
                        IApplication application = excelEngine.Excel;
                        application.DefaultVersion = ExcelVersion.Excel2016;
                        application.Workbooks.Add(CompanyTemplateFilePath);
                        IWorkbook workbook = application.Workbooks[0];
                        IWorksheet worksheet = workbook.Worksheets[0];
                        // Starting at index 2 keeps the first two worksheets intact; later sheets
                        // keep their names and only lose their cells.
                        for (int i = 2; i < workbook.Worksheets.Count; i++)
                        {
                            workbook.Worksheets[i].Clear();
                        }

                        // The used-range counts act as the last row and column of the data. For
                        // example, a 10 by 30 used range clears rows 3 to 10 across columns 1 to
                        // 30.
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        int rowCount = worksheet.UsedRange.Rows.Count();
                        // With fewer than 3 used rows there are no data rows to clear, but the
                        // workbook is still saved.
                        if (rowCount >= actualDataStartRow)
                        {
                            worksheet.Range[actualDataStartRow, 1, rowCount, columnCount].Clear();
                        }
                        // The cleared workbook overwrites the template it was read from, so the
                        // next load of the company template starts with empty data rows.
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
        /// Fetches each of the six ledger categories from LedgerBL only when its key is absent, so
        /// repeated calls cost no queries. A key that is already present, even with an empty list,
        /// is never refreshed. Failures are logged and rethrown.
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

                if (!ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    ledgersMap["PurchaseLedger"] = ledgerBL.GetPurchaseLedgerNames();
                }

                if (!ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    ledgersMap["PurchasePartyNameLedgers"] = ledgerBL.GetPurchaseLedgerForPartyName();
                }

                if (!ledgersMap.ContainsKey("PurchaseAndExpenseLedger"))
                {
                    ledgersMap["PurchaseAndExpenseLedger"] = ledgerBL.GetAllPurchaseLedgerNames();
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
                _logger.Error("Exception while populating party names. Exception " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Loads stock items only while the cached list is null or empty, so an empty result is
        /// fetched again on the next call. It then collects the non-blank base units, for example
        /// "Nos", "Kg", "Nos", and removes exact duplicates, leaving "Nos" and "Kg".
        /// </summary>
        private void PopulateStockItems()
        {
            try
            {
                if (stockItems == null || stockItems.Count == 0)
                {
                    IInventoryBL inventoryBL = new InventoryBL();
                    stockItems = inventoryBL.GetAllInventories();
                    foreach (var item in stockItems)
                    {
                        if (item != null && !string.IsNullOrWhiteSpace(item.BaseUnits))
                        {
                            units.Add(item.BaseUnits);
                        }
                    }
                    // Distinct uses ordinal string equality, so "Nos" and "NOS" both stay in the
                    // list.
                    units = units.Distinct().ToList();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating stock names. Exception " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Same lazy pattern as PopulateStockItems: voucher types are fetched only while the cached
        /// list is null or empty.
        /// </summary>
        private void PopulateDebitNotesChildVoucherTypes()
        {
            try
            {
                if (debitNotesChildVoucherTypes == null || debitNotesChildVoucherTypes.Count == 0)
                {
                    IVoucherTypeBL voucherTypeBL = new VoucherTypeBL();
                    debitNotesChildVoucherTypes = voucherTypeBL.GetAllDebitNotesChildVouchers();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating purchase child voucher types. Exception " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns the first company whose CompanyName exactly and case-sensitively equals
        /// companyName, or null. It reads only the cached list, so GetCompanyList must have filled
        /// it first. With an empty cache it returns null without evaluating the comparison.
        /// </summary>
        private CompanyMaster GetCompanyMaster(string companyName)
        {
            try
            {
                return companies.FirstOrDefault(c => companyName.Equals(c.CompanyName));
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while getting company name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                throw;
            }
        }

        /// <summary>
        /// Fetches companies once and returns the cached list on later calls; an empty result
        /// causes a new fetch the next time.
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
            catch (Exception ex)
            {
                _logger.Error("Exception while getting copany list. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Starts from the grid's DefaultRowCount and, only when there are more entities than that,
        /// raises it to the entity count plus 10. It then takes the larger of that and the first
        /// worksheet's used row count. For example, with a default of 100, 150 entities give 160,
        /// while 80 entities leave 100.
        /// </summary>
        private int GetMaxRowCount()
        {
            try
            {
                var resultMaxRow = debitNotesWithInventorySpreadSheet.DefaultRowCount;

                if (DebitNotesWithInventoryEntities != null && DebitNotesWithInventoryEntities.Any() && DebitNotesWithInventoryEntities.Count() > debitNotesWithInventorySpreadSheet.DefaultRowCount)
                {
                    resultMaxRow = Math.Max(resultMaxRow, DebitNotesWithInventoryEntities.Count() + 10);
                }
                resultMaxRow = Math.Max(resultMaxRow, debitNotesWithInventorySpreadSheet.Workbook.Worksheets[0].UsedRange.Rows.Count());
                return resultMaxRow;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting max row count. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Sizes both the first sheet's grid and the active grid to GetMaxRowCount and stores the
        /// value in maxRowCount. It does nothing when the workbook has no worksheets. The dropdown
        /// setters read the active grid's RowCount afterwards, so this call sets how far their
        /// validations reach.
        /// </summary>
        private void SetSheetMaxRowCount()
        {
            try
            {
                if (debitNotesWithInventorySpreadSheet.Workbook != null && debitNotesWithInventorySpreadSheet.Workbook.Worksheets != null && debitNotesWithInventorySpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    IWorksheet sheet = debitNotesWithInventorySpreadSheet.Workbook.Worksheets[0];
                    maxRowCount = GetMaxRowCount();
                    (debitNotesWithInventorySpreadSheet.GridCollection[sheet.Name] as Syncfusion.Windows.Forms.CellGrid.SfCellGrid).RowCount = maxRowCount;
                    (debitNotesWithInventorySpreadSheet.ActiveGrid as Syncfusion.Windows.Forms.CellGrid.SfCellGrid).RowCount = maxRowCount;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting sheet max row count. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Adds a supplier-name dropdown to the template when purchase party ledgers have been
        /// loaded. The header row is searched case-insensitively for "Supplier_Name", and the
        /// sorted ledger names are written into column A of a hidden PURCHASE_PARTYNAME_LEDGERS
        /// sheet. Validation is attached from row 3 down to the active grid's row count, and the
        /// workbook is saved back to CsvTemplateFilePath.
        /// </summary>
        private void SetSupplierNameDropdownValues()
        {
            try
            {
                // Without this key the ledgers were never populated, so the template is left
                // untouched and is not even opened.
                if (!ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    return;
                }

                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet sheet = workbook.Worksheets[0];

                    int startRow = actualDataStartRow;
                    int endRow = (debitNotesWithInventorySpreadSheet.ActiveGrid as Syncfusion.Windows.Forms.CellGrid.SfCellGrid).RowCount;
                    int dropDownColumnNumber = -1;
                    // A grid row count of 0 skips the header search, so no validation is added,
                    // though the workbook is still saved below.
                    if (endRow > 0)
                    {
                        int columnCount = sheet.UsedRange.Columns.Count();
                        for (int col = 1; col < columnCount; col++)
                        {
                            // Both sides are upper-cased, so a header such as "supplier_name" also
                            // matches.
                            if ("Supplier_Name".ToUpper().Equals(sheet.Range[actualDataStartRow - 1, col].Value.ToUpper()))
                            {
                                dropDownColumnNumber = col;
                                break;
                            }
                        }
                    }
                    if (dropDownColumnNumber != -1)
                    {
                        IDataValidation validation = sheet.Range[startRow, dropDownColumnNumber, endRow, dropDownColumnNumber].DataValidation;
                        List<string> SupplierNames = ledgersMap["PurchasePartyNameLedgers"].Select(l => l.Name).ToList();
                        SupplierNames.Sort();
                        if (workbook.Worksheets.Where(w => "PURCHASE_PARTYNAME_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("PURCHASE_PARTYNAME_LEDGERS");
                        }
                        IWorksheet worksheet = workbook.Worksheets["PURCHASE_PARTYNAME_LEDGERS"];
                        // The hidden list sheet is reused and cleared each time, so names left
                        // from an earlier run disappear before the new list is written.
                        worksheet.Clear();
                        worksheet.Visibility = WorksheetVisibility.Hidden;
                        if (SupplierNames.Count > 0)
                        {
                            IRange range = worksheet.Range;
                            int startRowNum = 0;
                            foreach (var name in SupplierNames)
                            {
                                // Names fill column A from row 1; for example, three names occupy
                                // A1:A3, and that used range becomes the validation source.
                                range[++startRowNum, 1].Value = name;
                            }
                            validation.AllowType = ExcelDataType.User;
                            validation.DataRange = worksheet.UsedRange;
                            // With the error box off, a value typed outside the list is still
                            // accepted in the cell.
                            validation.ShowErrorBox = false;
                            validation.IsPromptBoxVisible = true;
                            validation.ShowPromptBox = true;
                            validation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }
                    // Saves to the path read again at this point, which is the same file opened
                    // above, whether or not a dropdown was added.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting supplier name dropdown values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Follows the same steps as SetSupplierNameDropdownValues, for the "Nature_of_Return"
        /// header. The values come from GetNatureOfReturnList and go into a hidden sheet of the
        /// same name. The workbook's calculation mode is also set to automatic before it is saved
        /// back to the template.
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
                    IWorksheet sheet = workbook.Worksheets[0];
                    workbook.CalculationOptions.CalculationMode = ExcelCalculationMode.Automatic;
                    int startRow = actualDataStartRow;
                    int endRow = (debitNotesWithInventorySpreadSheet.ActiveGrid as Syncfusion.Windows.Forms.CellGrid.SfCellGrid).RowCount;
                    int dropDownColumnNumber = -1;
                    if (endRow > 0)
                    {
                        int columnCount = sheet.UsedRange.Columns.Count();
                        for (int col = 1; col < columnCount; col++)
                        {
                            if ("Nature_of_Return".ToUpper().Equals(sheet.Range[actualDataStartRow - 1, col].Value.ToUpper()))
                            {
                                dropDownColumnNumber = col;
                                break;
                            }
                        }
                    }
                    if (dropDownColumnNumber != -1)
                    {
                        IDataValidation validation = sheet.Range[startRow, dropDownColumnNumber, endRow, dropDownColumnNumber].DataValidation;
                        List<string> natureOfReturn = GetNatureOfReturnList();
                        // The sheet name match is exact and case-sensitive, while the header
                        // search above ignores case.
                        if (workbook.Worksheets.Where(w => "Nature_of_Return".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("Nature_of_Return");
                        }
                        IWorksheet worksheet = workbook.Worksheets["Nature_of_Return"];
                        worksheet.Clear();
                        worksheet.Visibility = WorksheetVisibility.Hidden;
                        if (natureOfReturn.Count > 0)
                        {
                            IRange range = worksheet.Range;
                            int startRowNum = 0;
                            foreach (var product in natureOfReturn)
                            {
                                range[++startRowNum, 1].Value = product;
                            }
                            validation.AllowType = ExcelDataType.User;
                            validation.DataRange = worksheet.UsedRange;
                            validation.IsPromptBoxVisible = true;
                            validation.ShowPromptBox = true;
                            validation.ShowErrorBox = false;
                        }
                    }
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting supplier name dropdown values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Adds an Inventory_Name dropdown fed by the cached stockItems. Column A of a hidden
        /// STOCK_NAMES sheet receives the item names and column B their base units. Only column A
        /// becomes the validation source. When PopulateStockItems has not run, the list is empty
        /// and no validation is attached.
        /// </summary>
        private void SetInventoryNameDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet sheet = workbook.Worksheets[0];
                    sheet.EnableSheetCalculations();

                    int startRow = actualDataStartRow;
                    int endRow = (debitNotesWithInventorySpreadSheet.ActiveGrid as Syncfusion.Windows.Forms.CellGrid.SfCellGrid).RowCount;
                    int dropDownColumnNumber = -1;
                    if (endRow > 0)
                    {
                        int columnCount = sheet.UsedRange.Columns.Count();
                        for (int col = 1; col < columnCount; col++)
                        {
                            if ("Inventory_Name".ToUpper().Equals(sheet.Range[actualDataStartRow - 1, col].Value.ToUpper()))
                            {
                                dropDownColumnNumber = col;
                                break;
                            }
                        }
                    }
                    if (dropDownColumnNumber != -1)
                    {
                        IDataValidation validation = sheet.Range[startRow, dropDownColumnNumber, endRow, dropDownColumnNumber].DataValidation;
                        // Sorts the shared stockItems field in place with the default comparer for
                        // StockItem, so later readers of the field also see the sorted order.
                        stockItems.Sort();
                        if (workbook.Worksheets.Where(w => "STOCK_NAMES".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("STOCK_NAMES");
                        }
                        IWorksheet worksheet = workbook.Worksheets["STOCK_NAMES"];
                        worksheet.Clear();
                        worksheet.Visibility = WorksheetVisibility.Hidden;
                        if (stockItems.Count > 0)
                        {
                            int usedRange = worksheet.UsedRange.Rows.Count();
                            IRange range = worksheet.Range;
                            int startRowNum = 0;
                            foreach (var product in stockItems)
                            {
                                startRowNum++;
                                range[startRowNum, 1].Value = product.Name;
                                range[startRowNum, 2].Value = product.BaseUnits;
                            }
                            // The recount after writing gives the row count of the list; for
                            // example, 40 items give a used range of 40 rows, so the source
                            // becomes A1:A40 of STOCK_NAMES.
                            usedRange = worksheet.UsedRange.Rows.Count();
                            validation.AllowType = ExcelDataType.User;
                            validation.DataRange = worksheet.UsedRange[1, 1,
                                                            usedRange, 1];
                            validation.ShowErrorBox = false;
                            validation.IsPromptBoxVisible = true;
                            validation.ShowPromptBox = true;
                        }
                    }
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting inventory name dropdown values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

       
        #endregion

    }
}
