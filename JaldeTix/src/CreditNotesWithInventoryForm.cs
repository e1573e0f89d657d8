/*
 * Backs a Windows Forms screen whose Syncfusion spreadsheet holds credit note rows with inventory
 * lines, and keeps an Excel template workbook in step with that screen. The constructor stores the
 * injected services, tags the shared entity metadata with this transaction type, and takes its
 * ledger map. The path properties resolve the template under the user's application data folder,
 * choosing a per-company copy or the base file. The populate methods fill in-memory caches from
 * the business layer only when those caches are empty. The dropdown setters open the template with
 * XlsIO, write a sorted name list to a hidden sheet, bind it as a cell dropdown on one column, and
 * save the file. PopulateRequiredLedgers must run before the ledger dropdown setters. Failures are
 * logged and then rethrown to the caller.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessLayer;
using BusinessLayer.Interface;
using DeviceManagerUtility.Interface;
using JaldeTix.Helper.Interface;
using PreProcessorLoader.Interface;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator.Interface;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Utility;
using Utility.Interface;

namespace JaldeTix
{
    public partial class CreditNotesWithInventoryForm : Form
    {
        #region Class Dependecies

        /// <summary>
        /// Names the logger after the declaring type, found by reflection, so log lines can be
        /// filtered by this form.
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
        /// Backing cache for AppDataFolder; it stays null until that property is first read.
        /// </summary>
        private string _appDataFolder;
        /// <summary>
        /// Overwritten on every read of CsvTemplateFilePath, so it only ever holds the last
        /// resolved path.
        /// </summary>
        private string _csvTemplatePath;
        #endregion Class Dependecies

        private bool doRunTimeChecks;
        private bool copyPasteEventTriggered;
        private bool cellValueChangedEventTriggered;

        private IContainer components;
        private Syncfusion.Windows.Forms.Tools.ProgressBarAdv progressBar;
        private Syncfusion.Windows.Forms.Tools.CheckBoxAdv cbRunTimeChecks;
        private Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetRibbon creditNotesSpreadsheetRibbon;
        private Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet creditNotesWithInventorySpreadSheet;
        private Syncfusion.Windows.Forms.Tools.SplitButton splitRoundOffButton;
        private Syncfusion.Windows.Forms.Tools.ToggleButton toggleResetButton;
        private Label lblTotalAmount;
        private Label lblTotalRecord;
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
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetInventoryNameFromAliasName;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetPlaceOfSupplyFromGSTIN;

        /// <summary>
        /// Keys used here are "TaxLedger", "SalesLedger", "SalesPartyNameLedgers",
        /// "SalesAndExpenseLedger", "ExpenseLedgers" and "SalesRoundingOffLedgers". The dropdown
        /// setters read "SalesLedger" and "SalesPartyNameLedgers" through the dictionary indexer,
        /// which throws KeyNotFoundException if PopulateRequiredLedgers has not added them.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();

        /// <summary>
        /// The column index fields use -1 to mean not found. ResetStatusColumnBackColor stores
        /// statusColumnIndex, roundOffColumnIndex and totalColumnIndex as 1-based sheet columns,
        /// ready for Range[row, column].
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
        private int cnDateColumnIndex = -1;
        private int inventoryQtyColumnIndex = -1;
        private int inventoryRateColumnIndex = -1;
        private int discountColumnIndex = -1;
        private int inventoryNameColumnIndex = -1;
        private int inventoryUnitOfMeasurementColumnIndex = -1;
        private int creditNoteChildVoucherTypeColumnIndex = -1;
        private int hsnCodeColumnIndex = -1;
        private int natureOfReturnColumnIndex = -1;
        private int orderNoColumnIndex = -1;
        private int referenceNumberIndex = -1;
        private int currentRowValidationIndex = 1;
        private int currentColumnValidationIndex = 1;
        /// <summary>
        /// Rows 1 and 2 are header rows: header names are read from row 2 (actualDataStartRow - 1)
        /// and data starts at row 3. Changing this value moves the header lookup and every range
        /// that is cleared, recoloured or given a dropdown.
        /// </summary>
        private int actualDataStartRow = 3;

        /// <summary>
        /// Filled by PopulateStockItems. The units list beside it collects the distinct base units
        /// of these items.
        /// </summary>
        private List<StockItem> stockItems = new List<StockItem>();
        private List<string> units = new List<string>();
        /// <summary>
        /// Cache for GetCompanyList, which GetCompanyMaster searches.
        /// </summary>
        private List<CompanyMaster> companies = new List<CompanyMaster>();
        private DataTable ResultDataTable = new DataTable();

        private List<string> invalidSalesPartyNameLedgers = new List<string>();
        private List<string> invalidSalesLedgers = new List<string>();
        private List<string> invalidTaxLedgers = new List<string>();
        private List<StockItem> invalidInventoryItems = new List<StockItem>();
        private List<string> invalidInventoryUnits = new List<string>();
        private List<string> creditNotesChildVoucherTypes = new List<string>();

        private List<string> invalidInputTaxLedgers = new List<string>();
        private List<string> invalidInputExpenseLedgers = new List<string>();
        private List<string> invalidInputRoundingOffLedgers = new List<string>();
        private Dictionary<string, List<string>> inputLedgers = new Dictionary<string, List<string>>();

        private Dictionary<string, Ledger> CustomerNameToGSTINMap = new Dictionary<string, Ledger>();
        private Dictionary<string, Ledger> GSTINToCustomerMap = new Dictionary<string, Ledger>();
        private Dictionary<string, string> CustomerAliasNameMap = new Dictionary<string, string>();
        private Dictionary<string, string> InventoryAliasNameMap = new Dictionary<string, string>();
        public string ActionName { get; set; }
        public int TotalRecordsCount { get; set; }
        public bool IsFullMessage { get; set; }
        /// <summary>
        /// StringUtility and NumberUtility are created here, not injected. Only the file utility,
        /// UI helper and metadata come from the caller.
        /// </summary>
        public CreditNotesWithInventoryForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            InitializeComponent();
            this.fileUtility = fileUtility;
            this.stringUtility = new StringUtility();
            this.numberUtility = new NumberUtility();
            this.uiHelper = uiHelper;
            this.EntityMetadata = entityMetadata;
            // Set on the injected metadata object itself, so any other code holding that object
            // sees this transaction type.
            EntityMetadata.TransactionType = "CREDIT NOTES WITH INVENTORY";
            // Replaces the empty map with the metadata's ledgers, so PopulateRequiredLedgers skips
            // any category already present there.
            ledgersMap = EntityMetadata.Ledgers;
        }

        #region Helpers

        /// <summary>
        /// Shows the caller's text only when showDetailException is true; otherwise it shows a
        /// fixed support message and the passed text is not displayed.
        /// </summary>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                if (showDetailException)
                {
                    MessageBox.Show(message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception dialogException)
            {
                // If the dialog itself fails, the failure is logged and then rethrown, so it is
                // not lost.
                string errorMsg = "Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(dialogException);
                _logger.Error(errorMsg);
                throw;
            }
        }


        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        #endregion Helpers

        #region Properties

        private string AppDataFolder
        {
            get
            {
                // The folder is computed once and cached, giving the ApplicationData folder plus
                // "PririRaApp".
                if (string.IsNullOrWhiteSpace(_appDataFolder))
                {
                    // SpecialFolder.ApplicationData resolves to the roaming profile folder of the
                    // current Windows user.
                    _appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    _appDataFolder = Path.Combine(_appDataFolder, "PririRaApp");
                    return _appDataFolder;
                }
                return _appDataFolder;
            }
        }

        private string BaseCsvTemplateFilePath
        {
            get
            {
                // Base template, used whenever no company copy applies. The relative part is
                // joined under the PririRaApp folder.
                return Path.Combine(AppDataFolder, @"Data\Spreadsheet\CNWithInventorySheet.xlsx");
            }
        }

        private string CsvTemplateFilePath
        {
            get
            {
                // Uses the company's own template only when the toggle is Active and that file
                // exists; otherwise it falls back to the base template. The dropdown setters save
                // back to whatever path this returns, so with the toggle inactive they rewrite the
                // base template. ClearTemplateFile always works on the company template.
                if (toggleResetButton.ToggleState.Equals(Syncfusion.Windows.Forms.Tools.ToggleButtonState.Active))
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
        /// Returns an empty string with a logged warning instead of throwing when the metadata or
        /// its Company is missing. Otherwise it returns
        /// AppData\PririRaApp\Template\Tally\&lt;company Guid text&gt;.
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
                return Path.Combine(AppDataFolder, @"Template", @"Tally", EntityMetadata.Company.Guid.ToString());
            }
        }

        /// <summary>
        /// Repeats the folder property's guards, so an empty string comes back in the same cases.
        /// CsvTemplateFilePath checks for empty before it checks whether the file exists.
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
                return Path.Combine(CompanyTemplateFolderPath, "CreditNoteWithInventory.xlsx");
            }
        }

        #endregion Properties
        #region Reset Template

        /// <summary>
        /// Clears template file.
        /// </summary>
        private void ClearTemplateFile()
        {
            try
            {
                // Always works on the company template, never the base one, and does nothing if
                // that file is absent.
                if (fileUtility.IsFileExists(CompanyTemplateFilePath))
                {
                    using (ExcelEngine excelEngine = new ExcelEngine())
                    {
                        IApplication application = excelEngine.Excel;
                        application.DefaultVersion = ExcelVersion.Excel2016;
                        application.Workbooks.Add(CompanyTemplateFilePath);
                        IWorkbook workbook = application.Workbooks[0];
                        IWorksheet workSheet = workbook.Worksheets[0];
                        // Sheets from the third onward (index 2 and up) have their content cleared
                        // but are not removed. The first two sheets are left alone, apart from the
                        // data rows of the first.
                        for (int index = 2; index < workbook.Worksheets.Count; index++)
                        {
                            workbook.Worksheets[index].Clear();
                        }
                        // The used-range counts serve as the last row and column, which matches
                        // the real extent when the used range starts at A1. Example: a 50-row,
                        // 20-column used range clears rows 3 to 50 in columns 1 to 20, keeping
                        // both header rows.
                        int lastColumn = workSheet.UsedRange.Columns.Count();
                        int lastRow = workSheet.UsedRange.Rows.Count();
                        workSheet.Range[actualDataStartRow, 1, lastRow, lastColumn].Clear();
                        // Overwrites the same company file in place.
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

        #endregion Reset Template

        #region Populate methods

        /// <summary>
        /// Populates the required ledgers.
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            // Each category is fetched only when its key is missing, so after the first full run
            // later calls make no database requests.
            try
            {
                // If one fetch throws, categories added before it stay in the map and later ones
                // stay missing. The exception is rethrown, so a later call retries only the
                // missing keys.
                ILedgerBL ledgerBL = new LedgerBL();

                if (!ledgersMap.ContainsKey("TaxLedger"))
                {
                    ledgersMap["TaxLedger"] = ledgerBL.GetAllTaxesLedgers();
                }

                if (!ledgersMap.ContainsKey("SalesLedger"))
                {
                  ledgersMap["SalesLedger"] = ledgerBL.GetSalesLedgerNames();
                }

                if (!ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    ledgersMap["SalesPartyNameLedgers"] = ledgerBL.GetSalesLedgerForPartyName();
                }

               if (!ledgersMap.ContainsKey("SalesAndExpenseLedger"))
                {
                    ledgersMap["SalesAndExpenseLedger"] = ledgerBL.GetAllSalesLedgerNames();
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
            catch (Exception exception)
            {
                string errorMsg = "Exception while populating party names. Exception " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMsg);
                throw;
            }
        }

        /// <summary>
        /// Populates the stock items.
        /// </summary>
        private void PopulateStockItems()
        {
            try
            {
                // Loads only when the list is empty or null. An empty result from the business
                // layer therefore triggers a reload on the next call.
                if (stockItems == null || stockItems.Count == 0)
                {
                    IInventoryBL inventoryBL = new InventoryBL();
                    stockItems = inventoryBL.GetAllInventories();
                    foreach (StockItem item in stockItems)
                    {
                        // Skips null items and blank units so the unit list holds only usable
                        // values.
                        if (item != null && !string.IsNullOrWhiteSpace(item.BaseUnits))
                        {
                            units.Add(item.BaseUnits);
                        }
                    }
                    // Removes duplicates with default string equality, which is case-sensitive.
                    // Example: "Nos", "Nos", "Kg" becomes "Nos", "Kg", while "nos" would be kept
                    // as a separate entry.
                    units = units.Distinct().ToList();
                }
            }
            catch (Exception exception)
            {
                string errorMsg = "Exception while populating stock names. Exception " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMsg);
                throw;
            }
        }

        /// <summary>
        /// Populates the credit notes child voucher types.
        /// </summary>
        private void PopulateCreditNotesChildVoucherTypes()
        {
            try
            {
                // Same lazy pattern: the voucher types are fetched once and kept while the list is
                // non-empty.
                if (creditNotesChildVoucherTypes == null || creditNotesChildVoucherTypes.Count == 0)
                {
                    IVoucherTypeBL voucherTypeBL = new VoucherTypeBL();
                    creditNotesChildVoucherTypes = voucherTypeBL.GetAllCreditNotesChildVouchers();
                }
            }
            catch (Exception exception)
            {
                string errorMsg = "Exception while populating sales child voucher types. Exception " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMsg);
                throw;
            }
        }

        /// <summary>
        /// Gets the copany master.
        /// </summary>
        /// <param name="companyName">Name of the company.</param>
        /// <returns></returns>
        private CompanyMaster GetCompanyMaster(string companyName)
        {
            try
            {
                // Returns the first company whose name matches exactly and case-sensitively, or
                // null if none matches. It searches only what GetCompanyList has already cached. A
                // null companyName makes the Equals call throw, and that exception is logged and
                // rethrown.
                return companies.FirstOrDefault(c => companyName.Equals(c.CompanyName));
            }
            catch (Exception exception)
            {
                string errorMsg = "Exception while getting company name. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMsg);
                throw;
            }
        }

        /// <summary>
        /// Gets the company list.
        /// </summary>
        /// <returns></returns>
        private List<CompanyMaster> GetCompanyList()
        {
            try
            {
                // Loads from CompanyBL only when the cache is null or empty, then returns the
                // cached list.
                if (companies == null || companies.Count == 0)
                {
                    ICompanyBL companyBL = new CompanyBL();
                    companies = companyBL.GetAllCompanies();
                }
                return companies;
            }
            catch (Exception exception)
            {
                string errorMsg = "Exception while getting copany list. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMsg);
                throw;
            }
        }

        #endregion Populate methods

        #region Set dropdown values in csv template

        /// <summary>
        /// Resets the status column back color.
        /// </summary>
        private void ResetStatusColumnBackColor()
        {
            try
            {
                // Returns early when the active sheet has no used rows, so the row and column
                // lookups below never read an empty range.
                if (creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                    return;

                // The column count comes from the second row of the used range (array index 1),
                // which is the header row when the used range starts at row 1.
                int colCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // The row bound comes from the grid's row count, not from the sheet's used range.
                int rowCount = this.creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;

                for (int colIndex = 0; colIndex < colCount; colIndex++)
                {
                    // Rows[1] and Columns[colIndex] are zero-based arrays, so Rows[1] is sheet row
                    // 2 (the header row) and colIndex + 1 converts to the 1-based column that
                    // Range expects.
                    if ("Status".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        statusColumnIndex = colIndex + 1;
                    }
                    if ("Total".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        // roundOffColumnIndex ends up as the 1-based column just left of Total.
                        // Example: with "Total" at array index 9, Total is sheet column 10 and the
                        // round-off column is 9.
                        this.roundOffColumnIndex = colIndex;
                        totalColumnIndex = colIndex + 1;
                    }
                }

                // These fields keep their values across calls, so they stay -1 only while their
                // header has never been found. Until then, the recolouring is skipped.
                if (statusColumnIndex != -1 && roundOffColumnIndex != -1)
                {       
                    // Walks data rows from row 3 up to RowCount - 2.
                    for (int index = actualDataStartRow; index < rowCount - 1; index++)
                    {
                         // Rows marked "Failed" keep their highlight. Every other status cell
                         // takes the background of its round-off cell, which clears any earlier
                         // status colour.
                         if (!("Failed").Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Range[index, statusColumnIndex].DisplayText))
                        {
                            creditNotesWithInventorySpreadSheet.ActiveSheet.Range[index, statusColumnIndex].CellStyle.Color = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[index, roundOffColumnIndex].CellStyle.Color;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                string errorMsg = "Exception while resetting status column back color. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMsg);
                throw;
            }
        }

        /// <summary>
        /// Sets the name of the sales ledger name dropdown values.
        /// </summary>
        private void SetSalesLedgerNameDropdownValues()
        {
            // Works on the template file through XlsIO, separately from the displayed spreadsheet;
            // the grid only supplies the last row. It reads ledgersMap["SalesLedger"], so
            // PopulateRequiredLedgers must have run first.
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    // The path is re-read from CsvTemplateFilePath here, so the toggle state at
                    // call time decides which file is loaded and then saved.
                    application.Workbooks.Add(CsvTemplateFilePath);

                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];

                    // start populating data from third row
                    int recordStartRow = actualDataStartRow;

                    // The grid row count is the last row of the dropdown range. Example: RowCount
                    // 100 gives rows 3 to 100.
                    int recordsLastRow = this.creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int recordsFirstColumn = -1;

                    if (recordsLastRow > 0)
                    {
                        // finding first column
                        int colCount = worksheet.UsedRange.Columns.Count();
                        // Scans header row 2 from column 1 and compares with both sides
                        // upper-cased, so "sales_ledger_name" also matches.
                        for (int colIndex = 1; colIndex < colCount; colIndex++)
                        {
                            if ("Sales_Ledger_Name".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, colIndex].Value.ToUpper()))
                            {
                                recordsFirstColumn = colIndex;
                                break;
                            }
                        }
                    }

                    // When the header is not found, no validation is added, but the workbook is
                    // still saved below.
                    if (recordsFirstColumn != -1)
                    {
                        // adding ledgers dropdown
                        IDataValidation validationForLedgerNames = worksheet.Range[recordStartRow, recordsFirstColumn, recordsLastRow, recordsFirstColumn].DataValidation;

                        // adding ledger names to csv template sheet
                        List<string> ledgerNames = ledgersMap["SalesLedger"].Select(l => { return l.Name; }).ToList();
                        // Sorting here sets the order in which names appear in the dropdown.
                        ledgerNames.Sort();

                        // The lookup sheet is created only once. It is cleared on each call so
                        // names left over from a longer earlier list do not stay inside the
                        // validation's data range.
                        if (workbook.Worksheets.Where(w => "SALES_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("SALES_LEDGERS");
                        }

                        IWorksheet ledgersSheet = workbook.Worksheets["SALES_LEDGERS"];
                        ledgersSheet.Clear();
                        // Hidden so the lookup list does not appear as a tab beside the data
                        // sheet.
                        ledgersSheet.Visibility = WorksheetVisibility.Hidden;

                        if (ledgerNames.Count > 0)
                        {
                            IRange ledgersRange = ledgersSheet.Range;
                            int startLedgerRowIndex = 0;
                            foreach (string ledgerName in ledgerNames)
                            {
                                // Pre-increment puts the first name in row 1, column A, with one
                                // name per row below it.
                                ledgersRange[++startLedgerRowIndex, 1].Value = ledgerName;
                            }

                            validationForLedgerNames.AllowType = ExcelDataType.User;
                            // Binding to the lookup sheet's used range makes the dropdown length
                            // equal the number of names written.
                            validationForLedgerNames.DataRange = ledgersSheet.UsedRange;
                            validationForLedgerNames.IsPromptBoxVisible = true;
                            validationForLedgerNames.ShowPromptBox = true;
                            // With the error box off, a typed value outside the list is not
                            // rejected by Excel.
                            validationForLedgerNames.ShowErrorBox = false;
                        }
                    }
                    // Saved to the path CsvTemplateFilePath gives now. With the toggle inactive,
                    // that is the base template.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                string errorMsg = "Exception while setting customer name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMsg);
                throw;
            }
        }

        /// <summary>
        /// Sets the customer name dropdown values.
        /// </summary>
        private void SetCustomerNameDropdownValues()
        {
            // Same steps as the sales ledger setter, but for the Customer_Name column and the
            // "SalesPartyNameLedgers" list, which must already be in ledgersMap.
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    application.Workbooks.Add(CsvTemplateFilePath);

                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];

                    // Automatic calculation mode is set on this workbook before it is saved.
                    workbook.CalculationOptions.CalculationMode = ExcelCalculationMode.Automatic;

                    // start populating data from third row
                    int recordStartRow = actualDataStartRow;

                    int recordsLastRow = this.creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int recordsFirstColumn = -1;

                    if (recordsLastRow > 0)
                    {
                        // finding first column
                        int colCount = worksheet.UsedRange.Columns.Count();
                        for (int colIndex = 1; colIndex < colCount; colIndex++)
                        {
                            // Case-insensitive match on the header cell in row 2; the first
                            // matching column is used.
                            if ("Customer_Name".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, colIndex].Value.ToUpper()))
                            {
                                recordsFirstColumn = colIndex;
                                break;
                            }
                        }
                    }

                    if (recordsFirstColumn != -1)
                    {
                        // adding ledgers dropdown
                        IDataValidation validationForLedgerNames = worksheet.Range[recordStartRow, recordsFirstColumn, recordsLastRow, recordsFirstColumn].DataValidation;

                        // adding ledger names to csv template sheet
                        List<string> ledgerNames = ledgersMap["SalesPartyNameLedgers"].Select(l => { return l.Name; }).OrderBy(l => l).ToList();

                        // The lookup sheet "SALES_PARTYNAME_LEDGERS" is created once, then cleared
                        // and hidden on each call.
                        if (workbook.Worksheets.Where(w => "SALES_PARTYNAME_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("SALES_PARTYNAME_LEDGERS");
                        }

                        IWorksheet ledgersSheet = workbook.Worksheets["SALES_PARTYNAME_LEDGERS"];
                        ledgersSheet.Clear();
                        ledgersSheet.Visibility = WorksheetVisibility.Hidden;

                        if (ledgerNames.Count > 0)
                        {
                            IRange ledgersRange = ledgersSheet.Range;
                            int startLedgerRowIndex = 0;
                            foreach (string ledgerName in ledgerNames)
                            {
                                ledgersRange[++startLedgerRowIndex, 1].Value = ledgerName;
                            }

                            validationForLedgerNames.AllowType = ExcelDataType.User;
                            validationForLedgerNames.DataRange = ledgersSheet.UsedRange;
                            validationForLedgerNames.IsPromptBoxVisible = true;
                            validationForLedgerNames.ShowPromptBox = true;
                            validationForLedgerNames.ShowErrorBox = false;
                        }
                    }

                    // Saves to the path CsvTemplateFilePath gives now, as the other setters do.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                string errorMsg = "Exception while setting customer name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMsg);
                throw;
            }
        }

        /// <summary>
        /// Sets the nature of return dropdown values.
        /// </summary>
        private void SetNatureOfReturnDropdownValues()
        {
            // Same steps as the other dropdown setters, but the values come from
            // GetNatureOfReturnList instead of ledgersMap. This means it does not depend on
            // PopulateRequiredLedgers.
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

                    // start populating data from third row
                    int recordStartRow = actualDataStartRow;

                    int recordsLastRow = this.creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int recordsFirstColumn = -1;

                    if (recordsLastRow > 0)
                    {
                        // finding first column
                        int colCount = worksheet.UsedRange.Columns.Count();
                        for (int colIndex = 1; colIndex < colCount; colIndex++)
                        {
                            // The header text searched for is also the name of the hidden lookup
                            // sheet created below.
                            if ("Nature_of_Return".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, colIndex].Value.ToUpper()))
                            {
                                recordsFirstColumn = colIndex;
                                break;
                            }
                        }
                    }

                    if (recordsFirstColumn != -1)
                    {
                        // adding nature of return dropdown
                        IDataValidation validationForLedgerNames = worksheet.Range[recordStartRow, recordsFirstColumn, recordsLastRow, recordsFirstColumn].DataValidation;

                        // adding nature of return values to csv template sheet
                       List<string> ledgerNames = GetNatureOfReturnList();

                        if (workbook.Worksheets.Where(w => "Nature_of_Return".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("Nature_of_Return");
                        }

                        IWorksheet natureOfReturnSheet = workbook.Worksheets["Nature_of_Return"];
                        // Cleared on each call so only the current list of values stays in the
                        // dropdown's data range.
                        natureOfReturnSheet.Clear();
                        natureOfReturnSheet.Visibility = WorksheetVisibility.Hidden;

                        // If the list is empty, the column keeps any earlier validation, while the
                        // lookup sheet stays cleared.
                        if (ledgerNames.Count > 0)
                        {
                            IRange ledgersRange = natureOfReturnSheet.Range;
                            int startLedgerRowIndex = 0;
                            foreach (string ledgerName in ledgerNames)
                            {
                                ledgersRange[++startLedgerRowIndex, 1].Value = ledgerName;
                            }

                            validationForLedgerNames.AllowType = ExcelDataType.User;
                            validationForLedgerNames.DataRange = natureOfReturnSheet.UsedRange;
                            validationForLedgerNames.IsPromptBoxVisible = true;
                            validationForLedgerNames.ShowPromptBox = true;
                            validationForLedgerNames.ShowErrorBox = false;
                        }
                    }

                    // The workbook is saved even when the header was not found, leaving its
                    // content unchanged apart from the calculation mode.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                string errorMsg = "Exception while setting customer name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMsg);
                throw;
            }
        }
        #endregion Set dropdown values in csv template
    }
}
