/*
 * Prepares the debit-notes-with-inventory Excel template by loading reference data once and
 * writing it into hidden list sheets that back dropdowns on the data-entry sheet. Ledger
 * categories, stock items, units, voucher types and companies come from business-layer classes and
 * are cached in fields; an empty cache means the data has not been loaded yet. Each
 * Set…DropdownValues method opens the workbook at CsvTemplateFilePath and finds its column by
 * header text in the row above actualDataStartRow. It then rewrites a hidden list sheet, points
 * the column's data validation at that sheet and saves the workbook back to the same path. The
 * setters read the caches that the Populate methods fill, so those must run first, or the lists
 * stay empty and no validation is attached. Every failure is logged through _logger and rethrown
 * to the caller.
 */
using BusinessLayer;
using BusinessEntity;
using BusinessEntity.Interface;
using PreProcessorLoader;
using PreProcessorLoader.Interface;
using PreProcessorUploader.Validator.Interface;
using PreProcessorUploader.Interface;
using PreProcessorUploader;
using JaldeTix.Helper.Interface;
using JaldeTix.Helper;
using Syncfusion.XlsIO;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using log4net;
using System.ComponentModel;
using Syncfusion.Drawing;

namespace JaldeTix
{
    public partial class DebitNotesWithInventoryForm : Form
    {
        /// <summary>
        /// One logger per declaring type; every catch block in this class writes the exception
        /// detail here before rethrowing, so callers still see the original exception.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private IPreProcessorLoader PreProcessorLoader;
        private IPreProcessorUploader PreProcessorUploader;
        private IValidator Validator;
        /// <summary>
        /// Supplied by the constructor, which stamps its TransactionType and takes its ledger
        /// dictionary; its Company decides where the per-company template lives.
        /// </summary>
        private IEntityMetadata EntityMetadata;

        private global::Utility.Interface.IFileUtility fileUtility;
        private global::Utility.Interface.IStringUtility stringUtility;
        private global::Utility.Interface.INumberUtility numberUtility;
        private IUIHelper uiHelper;

        /// <summary>
        /// Cache for AppDataFolder; stays empty until that property is first read.
        /// </summary>
        private string _appDataFolder;
        /// <summary>
        /// Holds whatever CsvTemplateFilePath returned last; the property overwrites it on every
        /// read, so it is never a stable setting by itself.
        /// </summary>
        private string _csvTemplatePath;

        private bool doRunTimeChecks = false;
        private bool copyPasteEventTriggered = false;
        private bool cellValueChangedEventTriggered = false;

        private System.ComponentModel.IContainer components;

        public string ActionName { get; set; }
        public int TotalRecordsCount { get; set; }
        public bool IsFullMessage { get; set; }

        /// <summary>
        /// Column positions in the data-entry sheet, with -1 meaning "not located". The dropdown
        /// setters below search headers into their own locals rather than these fields;
        /// SetInventoryNameDropdownValues even declares a local with the same name as
        /// inventoryNameColumnIndex.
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
        int hsnCodeColumnIndex = -1;
        int currentRowValidationIndex = 1;
        int currentColumnValidationIndex = 1;

        /// <summary>
        /// First data row of the template sheet, 1-based as XlsIO ranges are. Header text is read
        /// from the row just above it (row 2), and ClearTemplateFile wipes from this row downward,
        /// so rows 1 and 2 survive a reset.
        /// </summary>
        int actualDataStartRow = 3;

        /// <summary>
        /// Ledger lists keyed by category name such as "TaxLedger" or "PurchasePartyNameLedgers".
        /// The constructor replaces this empty instance with EntityMetadata.Ledgers, so categories
        /// added by PopulateRequiredLedgers go into that same shared dictionary object.
        /// </summary>
        Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        DataTable ResultDataTable = new DataTable();

        /// <summary>
        /// Lazily loaded caches; PopulateStockItems and GetCompanyList reload only while the list
        /// is null or empty.
        /// </summary>
        List<StockItem> stockItems = new List<StockItem>();
        /// <summary>
        /// Distinct, non-blank base units gathered from stockItems; it feeds the STOCK_UNITS list
        /// sheet.
        /// </summary>
        List<string> units = new List<string>();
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
        /// InitializeComponent runs first because the template-path and dropdown code reads
        /// designer controls (toggleResetButton and the spreadsheet grid). The string and number
        /// utilities are created here, while the file utility, UI helper and metadata are injected.
        /// </summary>
        public DebitNotesWithInventoryForm(global::Utility.Interface.IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            this.InitializeComponent();
            this.fileUtility = fileUtility;
            this.stringUtility = new global::Utility.StringUtility();
            this.numberUtility = new global::Utility.NumberUtility();
            this.uiHelper = uiHelper;
            this.EntityMetadata = entityMetadata;

            // Writes to the shared metadata object, so anything else holding the same
            // EntityMetadata sees this transaction type afterwards.
            this.EntityMetadata.TransactionType = "DEBIT NOTES WITH INVENTORY";
            this.ledgersMap = this.EntityMetadata.Ledgers;
        }

        /// <summary>
        /// The caller's text is shown only when showDetailException is true; otherwise a fixed
        /// support message replaces it. If showing the dialog itself throws, that failure is logged
        /// and rethrown.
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
            catch (Exception ex)
            {
                this._logger.Error("Exception while showing error message dialog. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private string AppDataFolder
        {
            get
            {
                // The folder is computed on the first read and cached. It sits under the roaming
                // application data folder in an "PririRaApp" subfolder.
                if (string.IsNullOrWhiteSpace(this._appDataFolder))
                {
                    this._appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    this._appDataFolder = Path.Combine(this._appDataFolder, "PririRaApp");
                    return this._appDataFolder;
                }

                return this._appDataFolder;
            }
        }

        /// <summary>
        /// Shared workbook under the application data folder, used whenever the reset toggle is off
        /// or no company-specific template exists yet.
        /// </summary>
        private string BaseCsvTemplateFilePath
        {
            get
            {
                return Path.Combine(this.AppDataFolder, "Data\\Spreadsheet\\DNWithInventorySheet.xlsx");
            }
        }

        private string CsvTemplateFilePath
        {
            get
            {
                // The path is worked out again on every read. When the reset toggle is active, the
                // company's own template is used if it exists; otherwise, and whenever the toggle
                // is off, the shared base template is used. Every load and dropdown save in this
                // form goes through this property; ClearTemplateFile works on the company template.
                if (this.toggleResetButton.ToggleState.Equals(Syncfusion.Windows.Forms.Tools.ToggleButtonState.Active))
                {
                    // The blank check runs first, so IsFileExists is never asked about an empty
                    // path when the company cannot be resolved.
                    if (!(string.IsNullOrWhiteSpace(this.CompanyTemplateFilePath)) && this.fileUtility.IsFileExists(this.CompanyTemplateFilePath))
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
        /// Builds AppDataFolder\Template\&lt;fixed subfolder&gt;\&lt;company Guid&gt;. It returns
        /// an empty string, with a warning, when the metadata or its Company is null.
        /// </summary>
        private string CompanyTemplateFolderPath
        {
            get
            {
                if (this.EntityMetadata == null)
                {
                    this._logger.Warn("Entity metadata is null while finding company template folder path.");
                    return string.Empty;
                }

                if (this.EntityMetadata.Company == null)
                {
                    this._logger.Warn("Entity metadata's Company is null while finding company template folder path.");
                    return string.Empty;
                }

                if (string.IsNullOrWhiteSpace(this.EntityMetadata.Company.Guid.ToString()))
                {
                    this._logger.Warn("Company name is null, empty or whitespace while finding company template folder path.");
                    return string.Empty;
                }

                return Path.Combine(AppDataFolder, "Template", "Tally", this.EntityMetadata.Company.Guid.ToString());
            }
        }

        /// <summary>
        /// Repeats the same guards as CompanyTemplateFolderPath and returns an empty string on the
        /// same conditions; otherwise it appends the fixed workbook name to that folder.
        /// </summary>
        private string CompanyTemplateFilePath
        {
            get
            {
                if (this.EntityMetadata == null)
                {
                    this._logger.Warn("Entity metadata is null while finding company template folder path.");
                    return string.Empty;
                }

                if (this.EntityMetadata.Company == null)
                {
                    this._logger.Warn("Entity metadata's Company is null while finding company template folder path.");
                    return string.Empty;
                }

                if (string.IsNullOrWhiteSpace(this.EntityMetadata.Company.Guid.ToString()))
                {
                    this._logger.Warn("Company name is null, empty or whitespace while finding company template folder path.");
                    return string.Empty;
                }

                return Path.Combine(this.CompanyTemplateFolderPath, "DebitNoteWithInventory.xlsx");
            }
        }

        /// <summary>
        /// Resets the company template without deleting it, and does nothing when that file does
        /// not exist. Every sheet from the third onward has its cells cleared but stays in the
        /// workbook. On the first sheet, all data rows from actualDataStartRow down are cleared
        /// while the header rows are kept, and the file is saved over itself.
        /// </summary>
        private void ClearTemplateFile()
        {
            try
            {
                if (this.fileUtility.IsFileExists(this.CompanyTemplateFilePath))
                {
                    using (ExcelEngine excelEngine = new ExcelEngine())
                    {
                        IApplication application = excelEngine.Excel;
                        application.DefaultVersion = ExcelVersion.Excel2016;

                        application.Workbooks.Add(this.CompanyTemplateFilePath);
                        IWorkbook workbook = application.Workbooks[0];
                        IWorksheet sheet = workbook.Worksheets[0];

                        // Starts at index 2, so the first and second worksheets are not touched by
                        // this loop.
                        for (int sheetIndex = 2; sheetIndex < workbook.Worksheets.Count; sheetIndex++)
                        {
                            workbook.Worksheets[sheetIndex].Clear();
                        }

                        // The used-range row and column counts serve as the last row and column.
                        // For example, a used range of 10 rows by 20 columns clears rows 3 to 10
                        // across columns 1 to 20.
                        int lastColumn = sheet.UsedRange.Columns.Count();
                        int lastRow = sheet.UsedRange.Rows.Count();

                        sheet.Range[this.actualDataStartRow, 1, lastRow, lastColumn].Clear();

                        workbook.SaveAs(this.CompanyTemplateFilePath);
                    }
                }
            }
            catch (Exception exception)
            {
                this._logger.Error("Excpetion while clearing the template file. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Fetches only the categories that are missing from ledgersMap; keys already present,
        /// including ones preloaded in the shared metadata, are never refreshed. If one fetch
        /// throws, the categories added before it stay in the map and the later ones are skipped.
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                ILedgerBL ledgerBL = new LedgerBL();

                if (!this.ledgersMap.ContainsKey("TaxLedger"))
                {
                    this.ledgersMap["TaxLedger"] = ledgerBL.GetAllTaxesLedgers();
                }

                if (!this.ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    this.ledgersMap["PurchaseLedger"] = ledgerBL.GetPurchaseLedgerNames();
                }

                if (!this.ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    // SetSupplierNameDropdownValues returns without changing the template unless
                    // this key is present.
                    this.ledgersMap["PurchasePartyNameLedgers"] = ledgerBL.GetPurchaseLedgerForPartyName();
                }

                if (!this.ledgersMap.ContainsKey("PurchaseAndExpenseLedger"))
                {
                    this.ledgersMap["PurchaseAndExpenseLedger"] = ledgerBL.GetAllPurchaseLedgerNames();
                }

                if (!this.ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    this.ledgersMap["ExpenseLedgers"] = ledgerBL.GetAllExpenseLedgers();
                }

                if (!this.ledgersMap.ContainsKey("PurchaseRoundingOffLedgers"))
                {
                    this.ledgersMap["PurchaseRoundingOffLedgers"] = ledgerBL.GetRoundingOffLedgerNames();
                }
            }
            catch (Exception exception)
            {
                this._logger.Error("Exception while populating party names. Exception " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Loads stock items only while the cache is null or empty, then gathers their base units.
        /// Null items and blank units are skipped, and the default string comparer deduplicates
        /// them, which is case-sensitive. For example, units "Nos", "Kg", "Nos" and "KG" become
        /// "Nos", "Kg", "KG". If the fetch returns no items, the next call fetches again.
        /// </summary>
        private void PopulateStockItems()
        {
            try
            {
                if (this.stockItems == null || this.stockItems.Count == 0)
                {
                    IInventoryBL inventoryBL = new InventoryBL();
                    this.stockItems = inventoryBL.GetAllInventories();
                    foreach (StockItem item in this.stockItems)
                    {
                        if (item != null)
                        {
                            if (!string.IsNullOrWhiteSpace(item.BaseUnits))
                            {
                                this.units.Add(item.BaseUnits);
                            }
                        }
                    }
                    this.units = units.Distinct().ToList();
                }
            }
            catch (Exception exception)
            {
                this._logger.Error("Exception while populating stock names. Exception " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Same load-once rule as PopulateStockItems: an empty result is treated as "not loaded"
        /// and fetched again on the next call.
        /// </summary>
        private void PopulateDebitNotesChildVoucherTypes()
        {
            try
            {
                if (this.debitNotesChildVoucherTypes == null || this.debitNotesChildVoucherTypes.Count == 0)
                {
                    IVoucherTypeBL voucherTypeBL = new VoucherTypeBL();
                    this.debitNotesChildVoucherTypes = voucherTypeBL.GetAllDebitNotesChildVouchers();
                }
            }
            catch (Exception exception)
            {
                this._logger.Error("Exception while populating purchase child voucher types. Exception " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Searches only the cached companies and never loads them, so GetCompanyList must run
        /// first or the result is null. The match on CompanyName is exact and case-sensitive, and
        /// the first hit wins.
        /// </summary>
        private CompanyMaster GetCompanyMaster(string companyName)
        {
            try
            {
                return this.companies.FirstOrDefault(c => companyName.Equals(c.CompanyName));
            }
            catch (Exception exception)
            {
                string message = "Exception while getting company name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                this._logger.Error(message);
                throw;
            }
        }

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
            catch (Exception exception)
            {
                this._logger.Error("Exception while getting copany list. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Attaches a supplier dropdown to the "Supplier_Name" column. The header is matched
        /// case-insensitively in row actualDataStartRow - 1, and the dropdown covers rows
        /// actualDataStartRow through the grid's RowCount in that column. Sorted purchase party
        /// ledger names are written one per row in column A of the hidden
        /// PURCHASE_PARTYNAME_LEDGERS sheet. The workbook is saved even when the column is not
        /// found.
        /// </summary>
        private void SetSupplierNameDropdownValues()
        {
            try
            {
                if (!this.ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    return;
                }

                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    application.Workbooks.Add(this.CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet dataEntrySheet = workbook.Worksheets[0];

                    int startingRowIndex = this.actualDataStartRow;
                    int lastRowActiveGrid = this.debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int supplierColumnIndex = -1;

                    // With an empty grid the header scan is skipped, supplierColumnIndex stays -1,
                    // and the workbook is saved with no validation change.
                    if (lastRowActiveGrid > 0)
                    {
                        int totalColumns = dataEntrySheet.UsedRange.Columns.Count();
                        for (int currenthHeaderIndex = 1; currenthHeaderIndex < totalColumns; currenthHeaderIndex++)
                        {
                            if ("Supplier_Name".ToUpper().Equals(dataEntrySheet.Range[actualDataStartRow - 1, currenthHeaderIndex].Value.ToUpper()))
                            {
                                supplierColumnIndex = currenthHeaderIndex;
                                break;
                            }
                        }
                    }

                    if (supplierColumnIndex != -1)
                    {
                        // The validation range is derived from the on-screen grid's row count. For
                        // example, a RowCount of 200 gives rows 3 to 200 of the found column.
                        IDataValidation dataValidation = dataEntrySheet.Range[startingRowIndex, supplierColumnIndex, lastRowActiveGrid, supplierColumnIndex].DataValidation;

                        List<string> ledgerNames = this.ledgersMap["PurchasePartyNameLedgers"].Select(l => l.Name).ToList();
                        ledgerNames.Sort();

                        // The sheet-name match is exact and case-sensitive, so the list sheet is
                        // created only when no sheet has exactly this name.
                        int purchasePartyNameLedgersWorksheetCount = workbook.Worksheets.Where(w => "PURCHASE_PARTYNAME_LEDGERS".Equals(w.Name)).Count();
                        if (purchasePartyNameLedgersWorksheetCount == 0)
                        {
                            workbook.Worksheets.Create("PURCHASE_PARTYNAME_LEDGERS");
                        }

                        IWorksheet supplierLedgerSheet = workbook.Worksheets["PURCHASE_PARTYNAME_LEDGERS"];
                        // Cleared before writing so that names left over from an earlier, longer
                        // list cannot remain below the new ones.
                        supplierLedgerSheet.Clear();
                        supplierLedgerSheet.Visibility = Syncfusion.XlsIO.WorksheetVisibility.Hidden;

                        if (ledgerNames.Count > 0)
                        {
                            IRange startRange = supplierLedgerSheet.Range;
                            int currentRowIndex = 0;
                            foreach (var name in ledgerNames)
                            {
                                // The prefix-style += yields the incremented value, so the first
                                // name lands in row 1. Three names fill A1 to A3.
                                startRange[currentRowIndex += 1, 1].Value = name;
                            }

                            dataValidation.AllowType = ExcelDataType.User;
                            // The list source is the sheet's whole used range, which after the
                            // clear is just the names just written.
                            dataValidation.DataRange = supplierLedgerSheet.UsedRange;
                            // With the error box off and the style set to Warning, typed values
                            // outside the list are not rejected; the dropdown only offers choices.
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ErrorStyle = Syncfusion.XlsIO.ExcelErrorStyle.Warning;
                        }
                    }

                    // The path is recomputed here; as long as the reset toggle and the company
                    // file are unchanged, this is the same file that was opened above.
                    workbook.SaveAs(this.CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                this._logger.Error("Exception while setting supplier name dropdown values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Follows the same steps as the supplier dropdown, but for the "Nature_of_Return" column,
        /// with values from GetNatureOfReturnList placed in a hidden sheet of the same name. Unlike
        /// the supplier version it has no early exit and sets no error style.
        /// </summary>
        private void SetNatureOfReturnDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    application.Workbooks.Add(this.CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet dataEntrySheet = workbook.Worksheets[0];

                    // This is a workbook setting, so it is stored in the saved template along with
                    // the dropdown.
                    workbook.CalculationOptions.CalculationMode = ExcelCalculationMode.Automatic;

                    int startingRowIndex = this.actualDataStartRow;
                    int lastRowActiveGrid = this.debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int columnIndex = -1;

                    if (lastRowActiveGrid > 0)
                    {
                        int totalColumns = dataEntrySheet.UsedRange.Columns.Count();
                        for (int currenthHeaderIndex = 1; currenthHeaderIndex < totalColumns; currenthHeaderIndex++)
                        {
                            if ("Nature_of_Return".ToUpper().Equals(dataEntrySheet.Range[actualDataStartRow - 1, currenthHeaderIndex].Value.ToUpper()))
                            {
                                columnIndex = currenthHeaderIndex;
                                break;
                            }
                        }
                    }

                    if (columnIndex != -1)
                    {
                        IDataValidation dataValidation = dataEntrySheet.Range[startingRowIndex, columnIndex, lastRowActiveGrid, columnIndex].DataValidation;

                        // The list sheet below is cleared and hidden whenever the column is found,
                        // even if this list is empty; in that case no validation is attached.
                        List<string> natureOfReturnList = this.GetNatureOfReturnList();

                        int worksheetsCount = workbook.Worksheets.Where(w => "Nature_of_Return".Equals(w.Name)).Count();
                        if (worksheetsCount == 0)
                        {
                            workbook.Worksheets.Create("Nature_of_Return");
                        }

                        IWorksheet natureOfReturnListWorksheet = workbook.Worksheets["Nature_of_Return"];
                        natureOfReturnListWorksheet.Clear();
                        natureOfReturnListWorksheet.Visibility = Syncfusion.XlsIO.WorksheetVisibility.Hidden;

                        if (natureOfReturnList.Count > 0)
                        {
                            IRange startRange = natureOfReturnListWorksheet.Range;
                            {
                                int currentRowIndex = 0;
                                foreach (var name in natureOfReturnList)
                                {
                                    startRange[currentRowIndex += 1, 1].Value = name;
                                }
                            }

                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = natureOfReturnListWorksheet.UsedRange;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ShowErrorBox = false;
                        }
                    }

                    workbook.SaveAs(this.CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                this._logger.Error("Exception while setting customer name dropdown values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Attaches a stock-item dropdown to the "Inventory_Name" column using the stockItems
        /// cache, so PopulateStockItems must run first. With an empty cache the STOCK_NAMES sheet
        /// is only cleared and hidden, and no validation is set.
        /// </summary>
        private void SetInventoryNameDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    application.Workbooks.Add(this.CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet dataEntrySheet = workbook.Worksheets[0];
                    dataEntrySheet.EnableSheetCalculations();

                    int startingRowIndex = this.actualDataStartRow;
                    int lastRowActiveGrid = this.debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    // This local hides the field of the same name, so the field keeps its value no
                    // matter what is found here.
                    int inventoryNameColumnIndex = -1;

                    if (lastRowActiveGrid > 0)
                    {
                        int totalColumns = dataEntrySheet.UsedRange.Columns.Count();
                        for (int currenthHeaderIndex = 1; currenthHeaderIndex < totalColumns; currenthHeaderIndex++)
                        {
                            if ("Inventory_Name".ToUpper().Equals(dataEntrySheet.Range[actualDataStartRow - 1, currenthHeaderIndex].Value.ToUpper()))
                            {
                                inventoryNameColumnIndex = currenthHeaderIndex;
                                break;
                            }
                        }
                    }

                    if (inventoryNameColumnIndex != -1)
                    {
                        IDataValidation dataValidation = dataEntrySheet.Range[startingRowIndex, inventoryNameColumnIndex, lastRowActiveGrid, inventoryNameColumnIndex].DataValidation;

                        // Sorts the cached list in place using StockItem's own comparison, so the
                        // field's order changes for every later user of stockItems.
                        this.stockItems.Sort();

                        int stockItemsWorksheetCount = workbook.Worksheets.Where(w => "STOCK_NAMES".Equals(w.Name)).Count();
                        if (stockItemsWorksheetCount == 0)
                        {
                            workbook.Worksheets.Create("STOCK_NAMES");
                        }

                        IWorksheet stockItemsSheet = workbook.Worksheets["STOCK_NAMES"];
                        stockItemsSheet.Clear();
                        stockItemsSheet.Visibility = Syncfusion.XlsIO.WorksheetVisibility.Hidden;
                        if (this.stockItems.Count > 0)
                        {
                            int lastRow = stockItemsSheet.UsedRange.Rows.Count();

                            IRange startRange = stockItemsSheet.Range;
                            {
                                int currentRowIndex = 0;
                                // Each item takes one row: its name in column A and its base unit
                                // in column B. For example, four items fill A1:B4.
                                foreach (StockItem item in this.stockItems)
                                {
                                    currentRowIndex += 1;
                                    startRange[currentRowIndex, 1].Value = item.Name;
                                    startRange[currentRowIndex, 2].Value = item.BaseUnits;
                                }
                                // Re-read after writing, because the count taken before the loop
                                // described the sheet before any rows were added.
                                lastRow = stockItemsSheet.UsedRange.Rows.Count();
                            }

                            dataValidation.AllowType = ExcelDataType.User;
                            // Only column A is used as the source, so the base units in column B
                            // are stored but never offered in the dropdown.
                            dataValidation.DataRange = stockItemsSheet.UsedRange[1, 1, lastRow, 1];
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                        }
                    }

                    workbook.SaveAs(this.CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                this._logger.Error("Exception while setting inventory name dropdown values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Attaches a unit dropdown to the "Inventory_UOM" column from the units cache. Unlike the
        /// other setters, its header scan includes the last used column (&lt;=). It also creates,
        /// clears and hides the STOCK_UNITS sheet even when the column is not found. Validation is
        /// attached only when both a column and at least one unit exist.
        /// </summary>
        private void SetInventoryUnitDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    application.Workbooks.Add(this.CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet dataEntrySheet = workbook.Worksheets[0];
                    dataEntrySheet.EnableSheetCalculations();

                    int startingRowIndex = this.actualDataStartRow;
                    int lastRowActiveGrid = this.debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int columnIndex = -1;

                    if (lastRowActiveGrid > 0)
                    {
                        int totalColumns = dataEntrySheet.UsedRange.Columns.Count();
                        for (int currenthHeaderIndex = 1; currenthHeaderIndex <= totalColumns; currenthHeaderIndex++)
                        {
                            if ("Inventory_UOM".ToUpper().Equals(dataEntrySheet.Range[actualDataStartRow - 1, currenthHeaderIndex].Value.ToUpper()))
                            {
                                columnIndex = currenthHeaderIndex;
                                break;
                            }
                        }
                    }

                    // A null here stands for "column not found" and later skips the validation
                    // block while the list sheet is still reset.
                    IDataValidation dataValidation = columnIndex != -1 ? dataEntrySheet.Range[startingRowIndex, columnIndex, lastRowActiveGrid, columnIndex].DataValidation : null;

                    // Sorts the shared units field in place, so the new order persists for later
                    // calls.
                    this.units.Sort();

                    int worksheetsCount = workbook.Worksheets.Where(w => "STOCK_UNITS".Equals(w.Name)).Count();
                    if (worksheetsCount == 0)
                    {
                        workbook.Worksheets.Create("STOCK_UNITS");
                    }

                    IWorksheet stockUnitsSheet = workbook.Worksheets["STOCK_UNITS"];
                    stockUnitsSheet.Clear();
                    stockUnitsSheet.Visibility = Syncfusion.XlsIO.WorksheetVisibility.Hidden;

                    if (dataValidation != null && this.units.Count > 0)
                    {
                        // Distinct keeps the first occurrence in sequence order, so the list stays
                        // sorted after duplicates are removed.
                        this.units = this.units.Distinct().ToList();
                        int lastRow = stockUnitsSheet.UsedRange.Rows.Count();
                        // Units are written only when the cleared sheet reports zero used rows.
                        // lastRow is then re-read so that the validation covers A1 down to the
                        // last unit written.
                        if (lastRow == 0)
                        {
                            IRange startRange = stockUnitsSheet.Range;
                            int currentRowIndex = 0;
                            foreach (var unit in this.units)
                            {
                                currentRowIndex += 1;
                                startRange[currentRowIndex, 1].Value = unit;
                            }
                            lastRow = stockUnitsSheet.UsedRange.Rows.Count();
                        }

                        dataValidation.AllowType = ExcelDataType.User;
                        dataValidation.DataRange = stockUnitsSheet.UsedRange[1, 1, lastRow, 1];
                        dataValidation.ShowErrorBox = false;
                        dataValidation.IsPromptBoxVisible = true;
                        dataValidation.ShowPromptBox = true;
                    }

                    workbook.SaveAs(this.CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                this._logger.Error("Exception while setting inventory unit dropdown values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }
}
