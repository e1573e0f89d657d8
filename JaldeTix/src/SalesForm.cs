/*
 * Hosts a Syncfusion spreadsheet where sales vouchers are entered, and prepares the workbook it
 * shows. On load the form sizes the grid, wipes saved data rows from the company template, fills
 * ledger, GSTIN and voucher-type lookups, and writes hidden ledger lists with cell data validation
 * into the template workbook. Only after those steps does it open that workbook in the control, so
 * the setup steps must run before Open. The reset toggle decides which workbook is used: when it
 * is active, a per-company template under the application data folder is preferred over the base
 * sales sheet. Column positions are found by scanning header texts and are cached in the index
 * fields, with voucher data starting at row 3.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.QuickBooks;
using BusinessLayer;
using ExcelDataUtility;
using LocalDbBusinessLayer;
using PreProcessorLoader.Interface;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator.Interface;
using Syncfusion.WinForms.Controls;
using Syncfusion.WinForms.Input;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.Interface;
using Environment = System.Environment;

namespace JaldeTix
{
    public partial class SalesForm : Form
    {
        private IPreProcessorLoader PreProcessorLoader;

        private IPreProcessorUploader PreProcessorUploader;

        private IValidator Validator;

        private IEntityMetadata EntityMetadata;

        private IFileUtility fileUtility;

        private IStringUtility stringUtility;

        private INumberUtility numberUtility;

        private JaldeTix.Helper.Interface.IUIHelper uiHelper;

        /// <summary>
        /// -1 means the header has not been found yet; the header scans in SetDefaultVoucherType
        /// and ResetStatusColumnBackColor store 1-based sheet column numbers (loop index + 1) in
        /// these fields.
        /// </summary>
        private int customerNameColumnIndex = -1;

        /// <summary>
        /// Set by ResetStatusColumnBackColor from the "Status" header; while it is still -1, that
        /// method recolors nothing.
        /// </summary>
        private int statusColumnIndex = -1;

        private int statusCommentsColumnIndex = -1;

        /// <summary>
        /// 1-based column of the "Total" header, set together with roundOffColumnIndex.
        /// </summary>
        private int totalColumnIndex = -1;

        private int narrationColumnIndex = -1;

        /// <summary>
        /// Holds the 0-based loop index at which "Total" was found, which is the 1-based column
        /// just left of Total. For example, Total at loop index 7 gives totalColumnIndex 8 and this
        /// field 7. ResetStatusColumnBackColor copies that cell's color onto Status cells.
        /// </summary>
        private int roundOffColumnIndex = -1;

        private int invoiceDateColumnIndex = -1;

        private int invoiceNumberColumnIndex = -1;

        /// <summary>
        /// Found from the "Voucher_Type" header; the scan only assigns it when the header is
        /// present and never sets it back to -1.
        /// </summary>
        private int salesChildVoucherTypeColumnIndex = -1;

        private int customerGstInColumnIndex = -1;

        private int placeOfSupplyColumnIndex = -1;

        private int voucherTypeColumnIndex = -1;

        /// <summary>
        /// Keyed by ledger category name, such as "SalesPartyNameLedgers",
        /// "SalesRoundingOffLedgers" and "ExpenseLedgers". The constructor replaces this empty
        /// default with the metadata's ledger dictionary.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();

        private int currentRowValidationIndex = 1;

        private int currentColumnValidationIndex = 1;

        /// <summary>
        /// First 1-based sheet row that holds voucher data. The row above it (row 2) carries the
        /// cell data validation written by the dropdown steps, and ClearTemplateFile wipes content
        /// from this row down.
        /// </summary>
        private int actualDataStartRow = 3;

        private bool doRunTimeChecks = false;

        private bool copyPasteEventTriggered = false;

        private bool cellValueChangedEventTriggered = false;

        private DataTable ResultDataTable = new DataTable();

        private List<string> salesChildVoucherTypes = new List<string>();

        private List<CompanyMaster> companies = new List<CompanyMaster>();

        private List<string> invalidInputSalesPartyNameLedgers = new List<string>();

        private List<string> invalidInputSalesLedgers = new List<string>();

        private List<string> invalidInputTaxLedgers = new List<string>();

        private List<string> invalidInputExpenseLedgers = new List<string>();

        private List<string> invalidInputRoundingOffLedgers = new List<string>();

        /// <summary>
        /// Filled by SetGstInToCustomerNameMap from party ledgers that have both a name and a
        /// GSTIN; the paired map below indexes the same Ledger objects by GSTIN.
        /// </summary>
        private Dictionary<string, Ledger> CustomerNameToGSTINMap = new Dictionary<string, Ledger>();

        private Dictionary<string, Ledger> GSTINToCustomerMap = new Dictionary<string, Ledger>();

        private Dictionary<string, string> CustomerAliasNameMap = new Dictionary<string, string>();

        private Dictionary<string, List<string>> inputLedgers = new Dictionary<string, List<string>>();

        /// <summary>
        /// Cache for AppDataFolder; it is empty until that property is first read.
        /// </summary>
        private string _appDataFolder;

        /// <summary>
        /// Recomputed on every read of CsvTemplateFilePath, so it only reflects the toggle state at
        /// the last read.
        /// </summary>
        private string _csvTemplatePath;

        private IContainer components;

        private Spreadsheet salesSpreadSheet;

        private SfButton btnVerify;

        private SfButton btnUpload;

        private System.Windows.Forms.Label lblTotalAmount;

        private System.Windows.Forms.Label lblTotalRecord;

        private ToggleButton toggleResetButton;

        private SpreadsheetRibbon salesSpreadsheetRibbon;

        private CheckBoxAdv cbRunTimeChecks;

        private ProgressBarAdv progressBar;

        private toolstripitem tsiLoadFailedEntries;

        private toolstripitem tsiLoadFailEntries;

        private SplitButton splitGenericActoions;

        private toolstripitem tsiPopulateCustomerDetailFromGSTIN;

        private toolstripitem tsiRefreshLedgers;

        private SplitButton splitRoundOffButton;

        private toolstripitem tsiRoundUp;

        private toolstripitem tsiRoundDown;

        private toolstripitem tsiRoundOff;

        private toolstripitem tsiNoRound;

        private toolstripitem tsiCustomerNameFromAlias;

        private SfButton btnShowValidationErrors;

        private toolstripitem tsiSetPlaceOfSupplyFromGSTIN;

        /// <summary>
        /// Stays an empty list unless the four-argument constructor supplies entities;
        /// GetMaxRowCount sizes the grid from its count.
        /// </summary>
        private List<SalesEntity> SalesEntities = new List<SalesEntity>();

        /// <summary>
        /// Initializes a new instance of the SalesForm class with specific file and UI utility dependencies
        /// and entity metadata.
        /// </summary>
        public SalesForm(IFileUtility fileUtility, JaldeTix.Helper.Interface.IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            // Designer controls must exist before anything else touches them, so
            // InitializeComponent runs first.
            this.InitializeComponent();
            this.fileUtility = fileUtility;
            this.stringUtility = new StringUtility();
            this.numberUtility = new NumberUtility();
            this.uiHelper = uiHelper;
            EntityMetadata = entityMetadata;
            // Sets the transaction type on the passed metadata object itself; the caller's
            // instance is not copied.
            EntityMetadata.TransactionType = "SALES";
            // From here on, ledger lookups and the party-ledger entry added in
            // SetGstInToCustomerNameMap use the dictionary returned by the metadata.
            ledgersMap = EntityMetadata.Ledgers;
        }

        /// <summary>
        /// Initializes a new instance of the SalesForm class with specific file and UI utility dependencies,
        /// entity metadata, and sales entities.
        /// </summary>
        /// <param name="fileUtility">Utility for file operations.</param>
        /// <param name="uiHelper">Helper for UI operations.</param>
        /// <param name="entityMetadata">Metadata related to entities used in the form.</param>
        /// <param name="salesEntities">List of sales entities to be used for actions.</param>
        public SalesForm(IFileUtility fileUtility, JaldeTix.Helper.Interface.IUIHelper uiHelper, IEntityMetadata entityMetadata, List<SalesEntity> salesEntities) : this(fileUtility, uiHelper, entityMetadata)
        {
            // The ': this(...)' chain runs the full three-argument setup first; only then does the
            // caller's entity list replace the empty default.
            SalesEntities = salesEntities;
        }

        private string AppDataFolder
        {
            get
            {
                // Resolved lazily: the first read appends an application subfolder to the roaming
                // application data folder and caches it, and later reads return the cached string.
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

        private string BaseCsvTemplateFilePath
        {
            get
            {
                // Base workbook shipped under the application folder's Data\Spreadsheet path; it
                // is the fallback whenever no company template applies.
                return Path.Combine(AppDataFolder, "Data", "Spreadsheet", "SalesSheet.xlsx");
            }
        }

        private string CsvTemplateFilePath
        {
            get
            {
                // When the reset toggle is active and the company template file exists, the
                // company copy is used; in every other case the base sheet is used. SalesForm_Load
                // reads this property in several steps, so those steps target the same file only
                // while the toggle and the company file stay unchanged.
                if (toggleResetButton.ToggleState.Equals(ToggleButtonState.Active))
                {
                    if (
                        !string.IsNullOrWhiteSpace(CompanyTemplateFilePath)
                        && fileUtility.IsFileExists(CompanyTemplateFilePath)
                    )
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

        private string CompanyTemplateFolderPath
        {
            get
            {
                // Returns an empty string and logs a warning when metadata or its Company is
                // missing. Otherwise it gives the application folder's Template path with the
                // company GUID as the last segment.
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

        private string CompanyTemplateFilePath
        {
            get
            {
                // Without these guards, Path.Combine("", "Sales.xlsx") would yield the bare
                // relative name "Sales.xlsx" instead of an empty path.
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

                // This yields AppData\PririRaApp\Template\Tally\<company guid>\Sales.xlsx. The
                // checks above return an empty path before CompanyTemplateFolderPath could also
                // return empty.
                return Path.Combine(CompanyTemplateFolderPath, "Sales.xlsx");
            }
        }

        /// <summary>
        /// Fills empty Voucher_Type cells in the data rows with a default voucher type. With
        /// exactly one loaded type, that type is used; with several, the one named exactly "Sales"
        /// is used. With a null or empty list, nothing happens.
        /// </summary>
        private void SetDefaultVoucherType()
        {
            try
            {
                if (salesChildVoucherTypes != null && salesChildVoucherTypes.Count() == 1)
                {
                    string defaultSalesChildVoucherType = salesChildVoucherTypes[0];;

                    // The row loop below runs from row 3 through this count inclusive; for
                    // example, a grid of 100 rows visits rows 3 to 100.
                    var maxRowCount = salesSpreadSheet.ActiveGrid.RowCount;

                    if (maxRowCount > 0)
                    {
                        // The header row's used width bounds both the header scan and the
                        // blank-row test.
                        var maxColumnCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                        for (int colIndex = 0; colIndex < maxColumnCount; colIndex++)
                        {
                            if ("Voucher_Type".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                            {
                                // Converts the 0-based column position to the 1-based column that
                                // Range[row, col] expects; for example, Voucher_Type in position 4
                                // gives column 5.
                                salesChildVoucherTypeColumnIndex = colIndex + 1;
                                break;
                            }
                        }

                        for (var rowIndex = actualDataStartRow; rowIndex < maxRowCount + 1; rowIndex++)
                        {
                            // The first row that is blank across the whole header width ends the
                            // loop, so any rows after a gap keep their empty voucher-type cells.
                            var isRangeBlank = salesSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, maxColumnCount].IsBlank;

                            if (isRangeBlank)
                            {
                                break;
                            }

                                // Only blank or whitespace-only cells are filled, so values the
                                // user already typed are kept. InvalidateCell makes the grid
                                // redraw a cell whose value was set through the worksheet model.
                                if (salesChildVoucherTypeColumnIndex != -1
                                 && string.IsNullOrWhiteSpace(salesSpreadSheet.ActiveSheet.Range[rowIndex, salesChildVoucherTypeColumnIndex].Value))
                                {
                                    salesSpreadSheet.ActiveSheet.Range[rowIndex, salesChildVoucherTypeColumnIndex].Value = defaultSalesChildVoucherType.ToString();
                                    salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, salesChildVoucherTypeColumnIndex);
                                }
                        }
                    }
                }
                else if (salesChildVoucherTypes != null && salesChildVoucherTypes.Count() > 1)
                {
                    // The match is exact and case-sensitive, so a type named "sales" or "Sales "
                    // is not chosen.
                    string defaultSalesChildVoucherType = salesChildVoucherTypes.Where(s => s.Equals("Sales"))
                                                                                .FirstOrDefault();

                    // With several types but none named "Sales", no cell is changed.
                    if (string.IsNullOrWhiteSpace(defaultSalesChildVoucherType))
                    {
                        _logger.Info("salesChildVoucherType is null, empty or whitespace. Not able to set Sales as Voucher Type.");
                        return;
                    }

                    var maxRowCount = salesSpreadSheet.ActiveGrid.RowCount;

                    if (maxRowCount > 0)
                    {
                        var maxColumnCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                        for (int colIndex = 0; colIndex < maxColumnCount; colIndex++)
                        {
                            if ("Voucher_Type".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                            {
                                salesChildVoucherTypeColumnIndex = colIndex + 1;
                                break;
                            }
                        }

                        for (var rowIndex = actualDataStartRow; rowIndex < maxRowCount + 1; rowIndex++)
                        {
                            var isRangeBlank = salesSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, maxColumnCount].IsBlank;

                            if (isRangeBlank)
                            {
                                break;
                            }

                                if (salesChildVoucherTypeColumnIndex != -1
                                 && string.IsNullOrWhiteSpace(salesSpreadSheet.ActiveSheet.Range[rowIndex, salesChildVoucherTypeColumnIndex].Value))
                                {
                                    salesSpreadSheet.ActiveSheet.Range[rowIndex, salesChildVoucherTypeColumnIndex].Value = defaultSalesChildVoucherType.ToString();
                                    salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, salesChildVoucherTypeColumnIndex);
                                }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure is logged and then rethrown, so a caller's own handler still sees
                // it.
                _logger.Error("Exception while setting default voucher type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Loads types through VoucherTypeBL only when the list is null or empty, so later calls
        /// keep the first loaded list. To reload, clear the list first.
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
            catch (Exception ex)
            {
                _logger.Error("Exception while populating sales child voucher types. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Gives the Status cell of each data row that is not "Failed" the background color of the
        /// cell just left of Total. Rows marked "Failed" keep whatever color they already have.
        /// </summary>
        private void ResetStatusColumnBackColor()
        {
            try
            {
                // An empty used range means there is no header row to scan, so the method returns
                // at once.
                if (salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                var maxColumnCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                var maxRowCount = salesSpreadSheet.ActiveGrid.RowCount;

                // The scan does not break on a match, so if a header text appears twice, the
                // rightmost occurrence wins.
                for (int colIndex = 0; colIndex < maxColumnCount; colIndex++)
                {
                    if ("Status".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        statusColumnIndex = colIndex + 1;
                    }

                    if ("Total".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        roundOffColumnIndex = colIndex;
                        totalColumnIndex = colIndex + 1;
                    }
                }

                if (statusColumnIndex != -1
                 && roundOffColumnIndex != -1)
                {
                    // Touches rows 3 through maxRowCount - 2; for example, with 100 grid rows,
                    // rows 3 to 98 are recolored.
                    for (int i = actualDataStartRow; i < maxRowCount - 1; i++)
                    {
                        // The comparison uses the displayed text and is exact, so "failed" or
                        // "Failed " gets recolored like any other status.
                        if (!"Failed".Equals(salesSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].DisplayText))
                        {
                            salesSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].CellStyle.Color = salesSpreadSheet.ActiveSheet.Range[i, roundOffColumnIndex].CellStyle.Color;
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
        /// Builds a request string through GetSalesTransactionsRequest and passes it to
        /// uiHelper.SendRequest; a null or blank request sends nothing.
        /// </summary>
        private void GetSalesTransactionData()
        {
            try
            {
                string salesTransactionsRequest = GetSalesTransactionsRequest();

                if (!string.IsNullOrWhiteSpace(salesTransactionsRequest))
                {
                    uiHelper.SendRequest(salesTransactionsRequest);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting sales transaction data. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// With more entities than the control's default row count, returns the count plus 10 spare
        /// rows; otherwise it returns the default. For example, if the default were 100, 250
        /// entities would give 260, while 80 entities would give 100.
        /// </summary>
        private int GetMaxRowCount()
        {
            try
            {
                if (SalesEntities != null && SalesEntities.Any() && SalesEntities.Count() > salesSpreadSheet.DefaultRowCount)
                {
                    return SalesEntities.Count() + 10;
                }

                return salesSpreadSheet.DefaultRowCount;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting max row count. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void SetSheetMaxRowCount()
        {
            try
            {
                // Without a workbook or any worksheet, the row count is left as it is.
                if (salesSpreadSheet.Workbook != null && salesSpreadSheet.Workbook.Worksheets != null && salesSpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    IWorksheet sheet = salesSpreadSheet.Workbook.Worksheets[0];
                    int maxRowCount = GetMaxRowCount();
                    // The first worksheet's grid, looked up by sheet name, and the active grid
                    // both get the same row count, so they agree even when the first sheet is
                    // active.
                    salesSpreadSheet.GridCollection[sheet.Name].RowCount = maxRowCount;
                    salesSpreadSheet.ActiveGrid.RowCount = maxRowCount;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting sheet max row count. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void SalesForm_Load(object sender, EventArgs e)
        {
            try
            {
                // The window title shows the company and ODBC port only when a company name is
                // present; otherwise the designer's title stays.
                if(EntityMetadata != null && !string.IsNullOrWhiteSpace(EntityMetadata.CompanyName))
                { 
                    this.Text = EntityMetadata.CompanyName + " - Sales - ODBC Port: " + EntityMetadata.TallyServerPort;
                }

                // The grid is sized before the template is opened. ClearTemplateFile also reads
                // the active grid's row count, so sizing must come first.
                SetSheetMaxRowCount();

                salesSpreadSheet.AllowFiltering = true;

                salesSpreadSheet.ActiveSheet.UsedRange.AutofitColumns();

                salesSpreadSheet.ActiveSheet.UsedRange.AutofitRows();

                salesSpreadSheet.ActiveGrid.ShowComment = true;

                salesSpreadSheet.HistoryManager.Enabled = true;

                // Run-time checks start switched off on every load.
                cbRunTimeChecks.Checked = false;

                // Wipes data rows saved in the company template before any dropdown step or Open
                // reads that file, so the form starts without earlier voucher rows.
                ClearTemplateFile();

                // Runs before the GSTIN map and the dropdown steps because those read ledgersMap.
                PopulateRequiredLedgers();

                SetGstInToCustomerNameMap();

                // Voucher types are loaded before the voucher-name dropdown step that follows.
                PopulateSalesChildVoucherTypes();

                SetSalesChildVoucherNameDropdownValues();

                GetCompanyList();

                SetTaxDropdownValues();

                SetExpenseDropdownValues();

                // Each dropdown step loads CsvTemplateFilePath from disk, edits it and saves it
                // back, so each later step starts from the previous step's saved file.
                SetRoundingOffDropdownValues();

                SetCustomerNameDropdownValues();

                SetSalesLedgerNameDropdownValues();
                                              
                ResetProgressBar();

                // Opened last, after the dropdown steps have saved their validation and hidden
                // ledger sheets to this path, so the control shows those lists.
                salesSpreadSheet.Open(CsvTemplateFilePath);
            }
            catch (Exception ex)
            {
                // Load failures are logged and shown to the user through ShowErrorMessage instead
                // of being rethrown; any step after the failing one does not run.
                string exceptionDetails = "Exception while loading the Sales form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionDetails);
                ShowErrorMessage(exceptionDetails, false);
            }
        }

        private void SetGstInToCustomerNameMap()
        {
            try
            {
                // Both maps are emptied first, so repeated calls do not keep entries for ledgers
                // that no longer exist.
                CustomerNameToGSTINMap.Clear();
                GSTINToCustomerMap.Clear();

                ILedgerBL ledgerBL = new LedgerBL();

                // Party ledgers are fetched through LedgerBL only when the key is missing. A key
                // that is present with a null list is kept as it is and skipped by the check
                // below.
                if (!ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    ledgersMap["SalesPartyNameLedgers"] = ledgerBL.GetSalesLedgerForPartyName();
                }

                if (ledgersMap != null && ledgersMap.ContainsKey("SalesPartyNameLedgers") && ledgersMap["SalesPartyNameLedgers"] != null)
                {
                    foreach (Ledger ledger in ledgersMap["SalesPartyNameLedgers"])
                    {
                        // Ledgers lacking either a name or a GSTIN are left out of both maps.
                        if (!string.IsNullOrWhiteSpace(ledger.PartyGSTIN) && !string.IsNullOrWhiteSpace(ledger.Name))
                        {
                            // A later ledger with the same name or GSTIN overwrites the earlier
                            // entry, so the last one in the list wins.
                            CustomerNameToGSTINMap[ledger.Name] = ledger;
                            GSTINToCustomerMap[ledger.PartyGSTIN] = ledger;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception whlie setting Customer Name to GSTIN Map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Runs only when the company template file exists. It loads that file with XlsIO, empties
        /// every sheet after the first, clears the first sheet from row 3 down, and saves it back
        /// to the same path. Rows 1 and 2, the headers and the validation row, are not touched.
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

                        // The workbook is saved in Excel 2016 format.
                        application.DefaultVersion = ExcelVersion.Excel2016;

                        application.Workbooks.Add(CompanyTemplateFilePath);
                        
                        IWorkbook workbook = application.Workbooks[0];
                        
                        IWorksheet sheet = workbook.Worksheets[0];

                        // Worksheets after the first, such as the hidden ledger-list sheets, are
                        // emptied but not removed.
                        for (int sheetIndex = 1; sheetIndex < workbook.Worksheets.Count; sheetIndex++)
                        {
                            workbook.Worksheets[sheetIndex].Clear();
                        }

                        var maxColumnCount = sheet.UsedRange.Columns.Count();
                        // Takes the larger of the grid's row count and the sheet's used rows. For
                        // example, a grid of 260 rows and 40 used rows clears rows 3 to 260.
                        var maxRowCount = Math.Max(salesSpreadSheet.ActiveGrid.RowCount, sheet.UsedRange.Rows.Count());

                        sheet.Range[actualDataStartRow, 1, maxRowCount, maxColumnCount].Clear();

                        // ExcelClearOptions.ClearAll widens the plain Clear above to formatting as
                        // well as content.
                        sheet.Range[actualDataStartRow, 1, maxRowCount, maxColumnCount].Clear(ExcelClearOptions.ClearAll);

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
        /// Saves the current spreadsheet as the company template, then wipes its data rows. Errors
        /// are logged only: the rethrow from ClearTemplateFile stops here.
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

        private void SaveTemplateFile()
        {
            try
            {
                // The company folder is created before SaveAs so the write has a target directory.
                // Failures are logged and not rethrown.
                fileUtility.CreateFolder(CompanyTemplateFolderPath);

                salesSpreadSheet.SaveAs(CompanyTemplateFilePath);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Adds a dropdown of rounding-off ledger names to each "Rounding Off" column of the
        /// template. The sorted names go one per row into column A of a hidden
        /// SALES_ROUNDING_OFF_LEDGERS sheet, whose used range becomes the list for the validation
        /// on row 2. Returns early when ledgersMap has no rounding-off key.
        /// </summary>
        private void SetRoundingOffDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("SalesRoundingOffLedgers"))
                {
                    return;
                }

                List<int> roundOffColumnIndexes = new List<int>();

                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    
                    application.Workbooks.Add(CsvTemplateFilePath);
                    
                    IWorkbook workbook = application.Workbooks[0];
                    
                    IWorksheet sheet = workbook.Worksheets[0];

                    if(salesSpreadSheet.ActiveGrid.RowCount > 0) 
                    { 
                        var maxColumnCount = sheet.UsedRange.Columns.Count();

                        // The header match is case-insensitive because both sides are upper-cased.
                        // Every matching column is collected, so a repeated header gets the same
                        // dropdown in each place.
                        for (int colIndex = 1; colIndex < maxColumnCount; colIndex++)
                        {
                            if ("Rounding Off".ToUpper().Equals(sheet.Range[1, colIndex].Value.ToUpper()))
                            {
                                roundOffColumnIndexes.Add(colIndex);
                            }
                        }
                    }

                    foreach (int colIndex in roundOffColumnIndexes)
                    {
                        // Validation goes on row actualDataStartRow - 1, that is, row 2.
                        IDataValidation dataValidation = sheet.Range[actualDataStartRow - 1, colIndex].DataValidation;

                        // List<string>.Sort uses the current culture's string comparison, so that
                        // comparison sets the dropdown order.
                        List<string> salesRoundingOffLedgers = ledgersMap["SalesRoundingOffLedgers"].Select(l => l.Name).ToList();

                        salesRoundingOffLedgers.Sort();

                        // The list sheet is created only when absent and is always cleared
                        // afterwards, so names from an earlier run do not linger below a shorter
                        // list.
                        if (sheet.Workbook.Worksheets.Where(w => "SALES_ROUNDING_OFF_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("SALES_ROUNDING_OFF_LEDGERS");
                        }

                        IWorksheet ledgerSheet = workbook.Worksheets["SALES_ROUNDING_OFF_LEDGERS"];

                        ledgerSheet.Clear();

                        ledgerSheet.Visibility = WorksheetVisibility.Hidden;


                        // With no ledger names, the sheet stays empty and the column's validation
                        // is left unconfigured.
                        if (salesRoundingOffLedgers.Count > 0)
                        {
                            var range = ledgerSheet.Range;

                            int rowNum = 0;

                            foreach (string ledger in salesRoundingOffLedgers)
                            {
                                range[++rowNum, 1].Value = ledger;
                            }
                            
                            // A user-type validation with a DataRange gives a list dropdown. With
                            // ShowErrorBox false, a name typed outside the list is accepted
                            // without an error box.
                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = ledgerSheet.UsedRange;
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }

                    // Saved back to the same path, which the next dropdown step and the final Open
                    // then read.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting expense dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Same steps as the rounding-off setup, applied to each "Expenses / Income" column. Sorted
        /// names from ledgersMap["ExpenseLedgers"] go into a hidden EXPENSE_LEDGERS sheet that
        /// serves as the list source for the row-2 validation.
        /// </summary>
        private void SetExpenseDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    return;
                }

                List<int> expenseColumnIndexes = new List<int>();

                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    
                    application.Workbooks.Add(CsvTemplateFilePath);
                    
                    IWorkbook workbook = application.Workbooks[0];
                    
                    IWorksheet sheet = workbook.Worksheets[0];

                    if(salesSpreadSheet.ActiveGrid.RowCount > 0)
                    { 
                        var maxColumnCount = sheet.UsedRange.Columns.Count();

                        for (int colIndex = 1; colIndex < maxColumnCount; colIndex++)
                        {
                            // "Expenses / Income" must match the header text apart from letter
                            // case.
                            if ("Expenses / Income".ToUpper().Equals(sheet.Range[1, colIndex].Value.ToUpper()))
                            {
                                expenseColumnIndexes.Add(colIndex);
                            }
                        }
                    }

                    foreach (int colIndex in expenseColumnIndexes)
                    {
                        IDataValidation dataValidation = sheet.Range[actualDataStartRow - 1, colIndex].DataValidation;

                        List<string> salesExpenseLedgers = ledgersMap["ExpenseLedgers"].Select(l => l.Name).ToList();

                        salesExpenseLedgers.Sort();

                        // Creates the hidden sheet once and clears it on every pass, so the list
                        // always equals the current expense ledgers.
                        if (sheet.Workbook.Worksheets.Where(w => "EXPENSE_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("EXPENSE_LEDGERS");
                        }

                        IWorksheet ledgerSheet = workbook.Worksheets["EXPENSE_LEDGERS"];

                        ledgerSheet.Clear();

                        ledgerSheet.Visibility = WorksheetVisibility.Hidden;

                        if (salesExpenseLedgers.Count > 0)
                        {
                            var range = ledgerSheet.Range;

                            int rowNum = 0;

                            foreach (string ledger in salesExpenseLedgers)
                            {
                                range[++rowNum, 1].Value = ledger;
                            }

                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = ledgerSheet.UsedRange;
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }

                    // Written back to CsvTemplateFilePath, where the next dropdown step and the
                    // final Open pick up these changes.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting expense dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
