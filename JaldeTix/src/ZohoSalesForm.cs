/*
 * Drives a spreadsheet sales entry screen against Zoho. On load it clears the selected template
 * file and fetches ledger and contact lists into a cache shared with the entity metadata. It then
 * writes those lists into the file as hidden list sheets and dropdown rules, and only after that
 * opens the file in the control. Opening a workbook raises the loaded handler, which restores
 * status colours, applies date and decimal rules, hooks the cell, paste, key and scroll events and
 * writes any imported invoices. Verification saves the live sheet as the organisation template and
 * as a time-stamped input copy that a new loader turns into the result table; Upload repeats it,
 * sends each unstarted row and writes statuses back by position. Column positions live in shared
 * index fields that many methods rescan from the header row, so any reader must follow a scan of
 * the current sheet.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.QuickBooks;
using JaldeTix.Helper.Interface;
using JaldeTix;
using JaldeTix.Zoho;
using log4net;
using PreProcessorLoader;
using PreProcessorLoader.Interface;
using PreProcessorUploader;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator;
using PreProcessorUploader.Validator.Interface;
using Syncfusion.XlsIO;
using DiagnosticsProcess = System.Diagnostics.Process;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.WinForms.Controls;
using System.IO;
using Utility;
using Utility.Interface;
using Utility.ExceptionHelper;
using ZohoBusinessLayer;
using ZohoBusinessLayer.Interface;


namespace JaldeTix
{
    /// <summary>
    /// Sales entry form. It fills a sheet template with Zoho ledger and contact lists, checks each
    /// row against them, uploads each row as an invoice and writes the outcome back.
    /// Per-organisation template state is kept in files under the AppData folder.
    /// </summary>
    public class ZohoSalesForm : Form
    {
        /// <summary>
        /// Every catch block in the form logs through this single logger before it rethrows or
        /// shows a dialog. Many dialogs show only a generic text, so the log is the place where the
        /// exception detail is kept.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region FIELDS
        #region DEPENDENCY SERVICES
        /// <summary>
        /// Stays null until SetPreProcessors runs during a verification. Upload can use it safely
        /// only because Upload starts a verification before anything else.
        /// </summary>
        private IPreProcessorLoader PreProcessorLoader;
        /// <summary>
        /// Created together with the loader on each verification. Each upload row passes through
        /// its Process call before the invoice is sent.
        /// </summary>
        private IPreProcessorUploader PreProcessorUploader;
        /// <summary>
        /// Validate is called on each result-table row during upload. Rows whose Status it leaves
        /// at anything other than "NotStarted" are skipped by the upload loop.
        /// </summary>
        private IValidator Validator;
        /// <summary>
        /// Shared with the loader, uploader and new-ledger form. This form sets its TransactionType
        /// and FilePath and takes the ledger cache from its Ledgers property, so it must not be
        /// null when the constructor runs.
        /// </summary>
        private IEntityMetadata EntityMetadata;
        /// <summary>
        /// Used for the existence checks behind the template path choice and the template clear,
        /// and to create the organisation template folder before the live sheet is saved there.
        /// </summary>
        private IFileUtility fileUtility;
        private IStringUtility stringUtility;
        /// <summary>
        /// Turns a row's ledger sum and the round-off button caption into the Total and round-off
        /// values. Both the running summary and the round-off button use it.
        /// </summary>
        private INumberUtility numberUtility;
        /// <summary>
        /// Exports the result table to CSV after upload, checks for and saves unsaved sheet data
        /// when the form closes, and is handed on to the new-ledger form.
        /// </summary>
        private IUIHelper uiHelper;
        #endregion
        #region CONTROLS
        /// <summary>
        /// Designer container whose contents are released in Dispose.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// The control the user edits. Most methods read and write its active sheet directly, while
        /// the dropdown methods edit the template file on disk, which the control shows only after
        /// the next Open.
        /// </summary>
        private Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet salesSpreadSheet;
        private SfButton btnVerify;
        private SfButton btnUpload;
        private System.Windows.Forms.Label lblTotalAmount;
        private System.Windows.Forms.Label lblTotalRecord;
        /// <summary>
        /// Its state decides which template CsvTemplateFilePath returns. Changing it reopens the
        /// sheet from that file and rebuilds the dropdown lists.
        /// </summary>
        private ToggleButton toggleResetButton;
        private SpreadsheetRibbon purchaseSpreadsheetRibbon;
        /// <summary>
        /// Mirrors doRunTimeChecks through its CheckStateChanged handler. Load unticks it, so the
        /// edit and paste checks start switched off.
        /// </summary>
        private CheckBoxAdv cbRunTimeChecks;
        /// <summary>
        /// Shows per-row progress during upload and paste checks and a single-step caption for each
        /// cell edit.
        /// </summary>
        private ProgressBarAdv progressBar;
        private toolstripitem tsiLoadFailedEntries;
        /// <summary>
        /// One of the three items shown by the generic actions button. Its text must stay equal to
        /// the case label in the dispatch switch, or a click does nothing.
        /// </summary>
        private toolstripitem tsiLoadFailEntries;
        /// <summary>
        /// Split button whose item text picks one of the generic actions. Its caption is replaced
        /// by the last item clicked.
        /// </summary>
        private SplitButton splitGenericActoions;
        private toolstripitem tsiPopulateCustomerDetailFromGSTIN;
        private toolstripitem tsiRefreshLedgers;
        /// <summary>
        /// Its caption is the rounding mode passed to the number utility. Picking an item changes
        /// the caption and recomputes every filled row.
        /// </summary>
        private SplitButton splitRoundOffButton;
        /// <summary>
        /// The four item captions double as rounding mode names. Renaming one changes the text
        /// passed to GetRoundOffAndTotalValues.
        /// </summary>
        private toolstripitem tsiRoundUp;
        private toolstripitem tsiRoundDown;
        private toolstripitem tsiRoundOff;
        private toolstripitem tsiNoRound;
        #endregion
        #region PROP START ROW & COL INDEX
        /// <summary>
        /// Column index fields hold 1-based sheet column numbers, found by matching the row-2
        /// header text; -1 means the header was not found. Header scans walk the zero-based
        /// Rows[1].Columns[colIndex], which is why each assignment adds 1.
        /// </summary>
        private int customerNameColumnIndex = -1;
        /// <summary>
        /// Set by the verification scan and by ResetStatusColumnBackColor. The status write-back
        /// after upload uses whatever value the last scan left.
        /// </summary>
        private int statusColumnIndex = -1;
        /// <summary>
        /// Found only by the verification scan. Upload relies on that scan having run in the same
        /// click before statuses are written.
        /// </summary>
        private int statusCommentsColumnIndex = -1;
        /// <summary>
        /// Several scans set this field: verification, number format, ledger rules, the runtime
        /// column refresh, the round-off button and the import. Whichever ran last wins, so it
        /// matches the sheet only after a fresh scan.
        /// </summary>
        private int totalColumnIndex = -1;
        /// <summary>
        /// Narration is the left edge of the amount block. Sums, number formats and decimal rules
        /// start here or one column right of it, so ledger columns must sit between Narration and
        /// Total.
        /// </summary>
        private int narrationColumnIndex = -1;
        /// <summary>
        /// This is always the column immediately left of Total. Every scan sets it to Total's
        /// zero-based position, which is one less than Total's 1-based number. Example: Total in
        /// 1-based column 12 puts the round-off in column 11, so the two columns must stay
        /// adjacent.
        /// </summary>
        private int roundOffColumnIndex = -1;
        /// <summary>
        /// Found by the verification scan, the date-rule setup and the import scan. The date rule
        /// and the blank-date check both write to this column.
        /// </summary>
        private int invoiceDateColumnIndex = -1;
        /// <summary>
        /// Required by verification; the import also writes invoice numbers through it.
        /// </summary>
        private int invoiceNumberColumnIndex = -1;
        /// <summary>
        /// Same header as voucherTypeColumnIndex, but filled by the default-voucher, verification
        /// and runtime scans. The import uses the other field.
        /// </summary>
        private int salesChildVoucherTypeColumnIndex = -1;
        /// <summary>
        /// Target of the GSTIN auto-fill when a customer name is chosen, and the source of GSTINs
        /// offered with new customers.
        /// </summary>
        private int customerGstInColumnIndex = -1;
        /// <summary>
        /// Receives the customer's State during auto-fill, and is required by verification.
        /// </summary>
        private int placeOfSupplyColumnIndex = -1;
        /// <summary>
        /// Set and read only by the import of passed-in invoices.
        /// </summary>
        private int voucherTypeColumnIndex = -1;
        /// <summary>
        /// Row 1 of the sheet holds group labels such as "Sales" or "Duties and Taxes". Row 2 holds
        /// the column or ledger names, and invoices start at row 3. Every "actualDataStartRow - 1"
        /// in this class means that name row.
        /// </summary>
        private int actualDataStartRow = 3;
        /// <summary>
        /// Single gate for the end-edit, value-change and paste handlers. Only the checkbox handler
        /// changes it.
        /// </summary>
        private bool doRunTimeChecks = false;
        /// <summary>
        /// Ledger lists are keyed "TaxLedger", "SalesAndExpenseLedger", "SalesLedger",
        /// "SalesPartyNameLedgers", "ExpenseLedgers" and "SalesRoundingOffLedgers". A present key
        /// means that list was fetched and is reused.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// Rebuilt by each verification from the saved input file. Its row order must match the
        /// sheet rows from row 3, because statuses are written back by position and the
        /// failed-entry reload counts rows from it.
        /// </summary>
        private DataTable ResultDataTable = new DataTable();
        /// <summary>
        /// Valid Voucher_Type values. Verification compares each row against it case-sensitively,
        /// and the voucher dropdown sorts it in place.
        /// </summary>
        private List<string> salesChildVoucherTypes = new List<string>();
        /// <summary>
        /// Names found missing in Zoho during the last verification. Cleared when verification
        /// starts and offered for creation when any remain.
        /// </summary>
        private List<string> invalidInputSalesPartyNameLedgers = new List<string>();
        /// <summary>
        /// Upper-cased headers of sales columns that carry data and match no sales, expense or tax
        /// ledger in Zoho. These become "income" creation requests.
        /// </summary>
        private List<string> invalidInputSalesLedgers = new List<string>();
        /// <summary>
        /// Upper-cased tax column headers with data and no matching tax ledger. These are offered
        /// for creation under "other_current_liability".
        /// </summary>
        private List<string> invalidInputTaxLedgers = new List<string>();
        /// <summary>
        /// Upper-cased expense column headers with data and no matching expense ledger. These are
        /// offered for creation under "expenses".
        /// </summary>
        private List<string> invalidInputExpenseLedgers = new List<string>();
        /// <summary>
        /// Built by SetGstInToCustomerNameMap with exact, case-sensitive keys. The GSTIN map below
        /// uses the same contacts keyed by GSTIN.
        /// </summary>
        private Dictionary<string, Ledger> CustomerNameToGSTINMap = new Dictionary<string, Ledger>();
        /// <summary>
        /// Keyed by exact GSTIN text. It feeds the "Set Customer Detail From GSTIN" action, which
        /// writes a contact's name and State into rows whose GSTIN matches.
        /// </summary>
        private Dictionary<string, Ledger> GSTINToCustomerMap = new Dictionary<string, Ledger>();
        /// <summary>
        /// Ledger names read from the row-2 headers of each group, keyed "Sales", "Duties and
        /// Taxes" and "Expenses / Income", and handed to the loader.
        /// </summary>
        private Dictionary<string, List<string>> inputLedgers = new Dictionary<string, List<string>>();
        /// <summary>
        /// True while a paste is being processed; CellValueChanged ignores changes while it is set.
        /// </summary>
        private bool copyPasteEventTriggered = false;
        /// <summary>
        /// True while CellValueChanged writes its own results, so the events those writes raise are
        /// ignored.
        /// </summary>
        private bool cellValueChangedEventTriggered = false;
        /// <summary>
        /// Backing value for AppDataFolder, filled on first read.
        /// </summary>
        private string _appDataFolder;
        /// <summary>
        /// Holds the last path CsvTemplateFilePath computed. Every read recomputes it, so it never
        /// lags behind the toggle.
        /// </summary>
        private string _csvTemplatePath;
        #endregion
        #region TALLY
        /// <summary>
        /// Passed to every Zoho business-layer call and to the new-ledger form. Its OrganizationId
        /// also names the per-organisation template folder.
        /// </summary>
        public IZohoConfiguration ZohoConfiguration { get; set; }
        #endregion
        #region INVOICE DATA ENTITIES
        /// <summary>
        /// Invoices passed in for import. They are read only while the workbook loads, when they
        /// are written into the sheet.
        /// </summary>
        private List<BusinessEntity.QuickBooks.SalesEntity> SalesEntities = new List<BusinessEntity.QuickBooks.SalesEntity>();
        #endregion
        #region PROPERTIES
        private string AppDataFolder
        {
            // Computed once and cached as the roaming AppData folder plus "PririRaApp". The
            // Input, Output, Import, Template and Data folders used here live under it.
            get
            {
                // A blank cached value counts as not yet computed, so the first read builds the
                // path.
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
        /// The shared base template under the Data folder. When the toggle selects it,
        /// ClearTemplateFile and the dropdown methods save over it, so it changes at run time
        /// rather than staying as shipped.
        /// </summary>
        private string BaseCsvTemplateFilePath
        {
            get
            {
                return Path.Combine(AppDataFolder, @"Data\Spreadsheet\Zoho\SalesSheet.xlsx");
            }
        }
        /// <summary>
        /// Every read checks the toggle and the file system again. On a first run without an
        /// organisation template, reads before SaveTemplateFile return the base path and reads
        /// after it return the organisation path.
        /// </summary>
        private string CsvTemplateFilePath
        {
            get
            {
                // "Recent Format" (Active) uses the organisation's saved template when it exists
                // and otherwise the base template. "Default Format" always uses the base template.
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
        private string CompanyTemplateFolderPath
        {
            get
            {
                // Returns empty when there is no configuration or organisation id.
                // CompanyTemplateFilePath then becomes the bare file name, resolved against the
                // working directory.
                if (ZohoConfiguration == null)
                {
                    _logger.Warn("ZohoConfiguration is null while finding company template folder path.");
                    return string.Empty;
                }
                if (string.IsNullOrWhiteSpace(ZohoConfiguration.OrganizationId))
                {
                    _logger.Warn("OrganizationId is null, empty or whitespace while finding company template folder path.");
                    return string.Empty;
                }
                // For an organisation id ORG this gives the roaming AppData folder, then
                // PririRaApp\Template\Zoho\ORG. Each organisation therefore keeps its own
                // template.
                return Path.Combine(AppDataFolder, "Template", "Zoho", ZohoConfiguration.OrganizationId);
            }
        }
        /// <summary>
        /// Sales.xlsx inside the organisation folder. SaveTemplateFile writes it, and the
        /// SetInput*Ledgers methods read it directly whatever the toggle says.
        /// </summary>
        private string CompanyTemplateFilePath
        {
            get
            {
                return Path.Combine(CompanyTemplateFolderPath, @"Sales.xlsx");
            }
        }
        #endregion
        #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// The string and number helpers are created here. The loader, uploader and validator are
        /// created only during verification, which Upload runs before using them.
        /// </summary>
        public ZohoSalesForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, IZohoConfiguration zohoConfiguration)
        {
            // Must run first, because it creates the controls, including the toggle that the
            // template path properties read.
            InitializeComponent();
            // Stored before anything else needs it. The ledger fetches on load and every Zoho call
            // use this configuration.
            ZohoConfiguration = zohoConfiguration;
            this.fileUtility = fileUtility;
            // The string helper formats footer amounts as local currency.
            stringUtility = new StringUtility();
            numberUtility = new NumberUtility();
            this.uiHelper = uiHelper;
            // The metadata must be set here because the next statements write to it and read its
            // ledger cache.
            EntityMetadata = entityMetadata;
            // Marks the shared metadata as a sales transaction before ledgersMap is taken from it.
            EntityMetadata.TransactionType = "SALES";
            // Replaces the empty dictionary from the field initializer with the one the metadata
            // supplies. Lists already cached there are then reused by PopulateRequiredLedgers
            // instead of fetched again.
            ledgersMap = EntityMetadata.Ledgers;
        }
        /// <summary>
        /// Used when invoices are imported. The chained constructor does all the set-up, and the
        /// entities are written into the sheet later, when the workbook-loaded handler calls
        /// LoadSalesEntities.
        /// </summary>
        public ZohoSalesForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, List<BusinessEntity.QuickBooks.SalesEntity> salesEntities, IZohoConfiguration zohoConfiguration) : this(fileUtility, uiHelper, entityMetadata, zohoConfiguration)
        {
            // Kept until the workbook loads. Reloading failed entries replaces it with an empty
            // list so the import does not run twice.
            this.SalesEntities = salesEntities;
        }
        #endregion

        #region METHOD
        /// <summary>
        /// Called by Verify just before verification, so a single voucher type fills blank
        /// Voucher_Type cells and those rows pass the blank-voucher check. Upload does not call it,
        /// so on that path cells are checked as typed.
        /// </summary>
        private void SetDefaultVoucherType()
        {
            try
            {
                // Fills blanks only when exactly one voucher type exists, so no blank cell is
                // given one of several choices.
                if (salesChildVoucherTypes != null && salesChildVoucherTypes.Count() == 1)
                {
                    var defaultVoucherType = salesChildVoucherTypes[0];
                    // Grid row count, not the used range. The row loop below may therefore run
                    // past the data, until a fully blank row stops it.
                    int sheetDataCount = salesSpreadSheet.ActiveGrid.RowCount;
                    if (sheetDataCount > 0)
                    {
                        //Set the column index of the Sheet
                        int columnsCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                        // Zero-based scan over the name row. The first Voucher_Type header wins
                        // because of the break.
                        for (int colIndex = 0; colIndex < columnsCount; colIndex++)
                        {
                            if ("Voucher_Type".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                            {
                                salesChildVoucherTypeColumnIndex = colIndex + 1;
                                break;
                            }
                        }
                        // Stops at the first fully blank row and fills only blank Voucher_Type
                        // cells; existing values are kept.
                        for (int rowIndex = actualDataStartRow; rowIndex < (sheetDataCount + 1); rowIndex++)
                        {
                            if (salesSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnsCount].IsBlank)
                            {
                                break;
                            }
                            // With no Voucher_Type header the loop still walks the rows but writes
                            // nothing.
                            if (salesChildVoucherTypeColumnIndex != -1)
                            {
                                if (string.IsNullOrWhiteSpace(salesSpreadSheet.ActiveSheet.Range[rowIndex, salesChildVoucherTypeColumnIndex].Value))
                                {
                                    salesSpreadSheet.ActiveSheet.Range[rowIndex, salesChildVoucherTypeColumnIndex].Value = defaultVoucherType.ToString();
                                    // Redraws the changed cell so the new value shows at once.
                                    salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, salesChildVoucherTypeColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting default voucher type. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                // Rethrown so the Verify handler shows its message and no verification runs on a
                // half-filled sheet.
                throw;
            }
        }
        private void PopulateSalesChildVoucherTypes()
        {
            try
            {
                // Guarantees at least the "Sales" voucher type, so the dropdown and the
                // verification check always have a value.
                if (salesChildVoucherTypes == null || salesChildVoucherTypes.Count == 0)
                {
                    // Replaces a null list as well as an empty one, so later Contains and Sort
                    // calls always have a list to work on.
                    salesChildVoucherTypes = new List<string>() { "Sales" };
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating sales child voucher types. Exception {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Runs on every workbook load. It rescans the Status and Total headers and repaints status
        /// cells, so a reopened sheet drops highlights of rows that no longer failed.
        /// </summary>
        private void ResetStatusColumnBackColor()
        {
            try
            {
                // An empty used range has no name row to scan, so the method returns before
                // indexing it.
                if (salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int columnsCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int sheetDataCount = salesSpreadSheet.ActiveGrid.RowCount;
                for (int colIndex = 0; colIndex < columnsCount; colIndex++)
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
                // Needs both a Status column and a Total column, because the reference colour
                // comes from the column left of Total.
                if (statusColumnIndex != -1 && roundOffColumnIndex != -1)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < (sheetDataCount - 1); rowIndex++)
                    {
                        // Rows marked "Failed" keep their status colour. Every other status cell
                        // takes the colour of the round-off cell in the same row, which removes
                        // earlier highlighting.
                        if (!"Failed".Equals(salesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].DisplayText))
                        {
                            // Copying a style colour, rather than setting a fixed one, keeps
                            // whatever fill the template gives the data area.
                            salesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Color = salesSpreadSheet.ActiveSheet.Range[rowIndex, roundOffColumnIndex].CellStyle.Color;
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
        /// Runs once when the form is first shown. A failure before the last step is logged and
        /// shown as the generic error, and the template then stays unopened in the control.
        /// </summary>
        private void ZohoSalesForm_Load(object sender, EventArgs e)
        {
            try
            {
                this.Text = "Zoho - Sales";
                // Turns on column filtering in the control.
                salesSpreadSheet.AllowFiltering = true;
                salesSpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
                salesSpreadSheet.ActiveSheet.UsedRange.AutofitRows();
                salesSpreadSheet.ActiveGrid.ShowComment = true;
                // Turns on undo and redo history for edits made in the control.
                salesSpreadSheet.HistoryManager.Enabled = true;
                // The designer starts this box checked. doRunTimeChecks is already false, and this
                // keeps the box in step, so runtime checks start switched off.
                cbRunTimeChecks.Checked = false;

                //Clear the Template File
                ClearTemplateFile();

                // Must precede the map and dropdown steps below, which read ledgersMap.
                // ClearTemplateFile above empties the hidden list sheets that those steps refill.
                PopulateRequiredLedgers();

                // Built from the contacts loaded above. Used to fill GSTIN and place of supply
                // when a customer is chosen, and the reverse from a GSTIN.
                SetGstInToCustomerNameMap();

                // Must precede the voucher dropdown, which needs at least one voucher type.
                PopulateSalesChildVoucherTypes();
                // Like every Set*Dropdown method called after it, this opens the template file,
                // edits it and saves it back. The calls therefore run one after another on the
                // same file and must finish before the Open below.
                SetSalesChildVoucherNameDropdownValues();

                // Tax, expense and rounding-off lists go on header cells of their groups. Customer
                // and voucher lists go on data cells.
                SetTaxDropdownValues();
                SetExpenseDropdownValues();
                SetRoundingOffDropdownValues();
                SetCustomerNameDropdownValues();
                SetSalesLedgerNameDropdownValues();
                // Switches the bar to its idle caption.
                ResetProgressBar();

                // Opened last so the control shows the template after ClearTemplateFile and every
                // dropdown method have each opened, edited and saved it.
                salesSpreadSheet.Open(this.CsvTemplateFilePath);
            }
            catch (Exception ex)
            {
                var errorMessage = $"Exception while loading the Sales form. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Builds both lookup maps from the cached contact list. Load calls it once, so contacts
        /// added later reach the maps only after the form is opened again.
        /// </summary>
        private void SetGstInToCustomerNameMap()
        {
            try
            {
                var contactBL = new ZohoContactBl();
                // Both maps are emptied first, so the maps hold only contacts from the current
                // list.
                this.CustomerNameToGSTINMap.Clear();
                this.GSTINToCustomerMap.Clear();
                // Fetches contacts only when PopulateRequiredLedgers has not already cached them.
                if (!ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    // Normally skipped, because PopulateRequiredLedgers runs first on load and has
                    // already cached the contacts.
                    ledgersMap["SalesPartyNameLedgers"] = contactBL.GetZohoContacts(ZohoConfiguration);
                }
                if (ledgersMap != null
                    && ledgersMap.ContainsKey("SalesPartyNameLedgers") && ledgersMap["SalesPartyNameLedgers"] != null)
                {
                    foreach (var l in ledgersMap["SalesPartyNameLedgers"])
                    {
                        // Only contacts with both a GSTIN and a name are mapped. When names or
                        // GSTINs repeat, the later contact wins.
                        if (!string.IsNullOrWhiteSpace(l.PartyGSTIN) && !string.IsNullOrWhiteSpace(l.Name))
                        {
                            CustomerNameToGSTINMap[l.Name] = l;
                            GSTINToCustomerMap[l.PartyGSTIN] = l;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception whlie setting Customer Name to GSTIN Map. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// The optional path lets SaveAndClearTemplateFile clear the organisation template; without
        /// it, the file the toggle selects is cleared.
        /// </summary>
        private void ClearTemplateFile(string templateFilePath = null)
        {
            try
            {
                // The null-coalescing default reads the property at call time, so the toggle state
                // at that moment decides the file.
                templateFilePath = templateFilePath ?? CsvTemplateFilePath;
                // A missing file is skipped without error, for example an organisation template
                // that has never been saved.
                if (fileUtility.IsFileExists(templateFilePath))
                {
                    // The engine is disposed when the block ends, which releases the workbook
                    // opened from disk.
                    using (ExcelEngine xlEngine = new ExcelEngine())
                    {
                        IApplication xlApplication = xlEngine.Excel;
                        xlApplication.DefaultVersion = ExcelVersion.Excel2016;

                        //Open the Template File
                        xlApplication.Workbooks.Add(templateFilePath);
                        IWorkbook xlWorkbook = xlApplication.Workbooks[0];
                        // Worksheet 0 is the invoice sheet. The following sheets are the hidden
                        // list sheets written by the dropdown methods.
                        IWorksheet activeSheet = xlWorkbook.Worksheets[0];
                        //Clear Other Worksheet except Master Sheet
                        for (int wsIndex = 1; wsIndex < xlWorkbook.Worksheets.Count; wsIndex++)
                        {
                            // Every sheet after the first is wiped. The hidden list sheets among
                            // them are refilled by the dropdown methods that run after this on
                            // load.
                            xlWorkbook.Worksheets[wsIndex].Clear();
                        }
                        //Clear ROW Data of MasterSheet
                        int columnsCount = activeSheet.UsedRange.Columns.Count();
                        // Example: a used range of 120 rows and 30 columns clears the block from
                        // row 3 to row 120 across columns 1 to 30.
                        int rowsCount = activeSheet.UsedRange.Rows.Count();
                        // Keeps the two header rows and clears from row 3 to the last used row.
                        activeSheet.Range[actualDataStartRow, 1, rowsCount, columnsCount].Clear();
                        // Saving over the source file makes the cleared state last. The live
                        // control is not touched here.
                        xlWorkbook.SaveAs(templateFilePath);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Excpetion while clearing the template file. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Saves first and then clears the saved copy. The on-screen sheet keeps its rows for the
        /// status write-back, while the file on disk keeps only headers and ledger columns.
        /// </summary>
        private void SaveAndClearTemplateFile()
        {
            try
            {
                SaveTemplateFile();
                ClearTemplateFile(CompanyTemplateFilePath);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while saving and clearing template file. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
            }
        }
        /// <summary>
        /// Creates the organisation folder when needed and saves the whole live workbook, rows
        /// included, as Sales.xlsx. Errors are only logged, so verification goes on with whatever
        /// file is already there.
        /// </summary>
        private void SaveTemplateFile()
        {
            try
            {
                // The folder path is empty when there is no configuration or organisation id. The
                // save then targets the bare file name.
                fileUtility.CreateFolder(CompanyTemplateFolderPath);
                salesSpreadSheet.SaveAs(CompanyTemplateFilePath);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while saving template file. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
            }
        }

        /// <summary>
        /// Edits the template file, not the live sheet. The control shows the new list only after
        /// the file is opened again.
        /// </summary>
        private void SetRoundingOffDropdownValues()
        {
            try
            {
                // Returns without opening the file when the list was never fetched.
                if (!ledgersMap.ContainsKey("SalesRoundingOffLedgers"))
                {
                    return;
                }
                List<int> columnIndexes = new List<int>();
                using (ExcelEngine xlEngine = new ExcelEngine())
                {
                    IApplication xlApplication = xlEngine.Excel;
                    xlApplication.DefaultVersion = ExcelVersion.Excel2016;

                    //Open the Template File
                    xlApplication.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook xlWorkbook = xlApplication.Workbooks[0];
                    IWorksheet activeSheet = xlWorkbook.Worksheets[0];
                    // The live grid's row count only gates the scan. The columns scanned belong to
                    // the template file.
                    if (salesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        //Set the column index of the Master Sheet
                        int columnsCount = activeSheet.UsedRange.Columns.Count();
                        // XlsIO ranges are 1-based, so this scan reads row 1 labels directly and
                        // compares them upper-cased. A label typed as "rounding off" matches.
                        for (int colIndex = 1; colIndex <= columnsCount; colIndex++)
                        {
                            if ("Rounding Off".ToUpper().Equals(activeSheet.Range[1, colIndex].Value.ToUpper()))
                            {
                                columnIndexes.Add(colIndex);
                            }
                        }
                    }
                    foreach (var columnIndex in columnIndexes)
                    {
                        // The list goes on the row-2 name cell of each "Rounding Off" column, so
                        // it picks which ledger the whole column posts to, not a per-row value.
                        IDataValidation dataValidation = activeSheet.Range[(actualDataStartRow - 1), columnIndex].DataValidation;
                        // Built afresh for each matching column. The same sorted names are written
                        // once per column into the same sheet.
                        List<string> ledgerList = ledgersMap["SalesRoundingOffLedgers"].Select(l => l.Name).ToList();
                        ledgerList.Sort();
                        // The list sheet is created only once. A second "Rounding Off" column
                        // reuses it, and both headers point at the same range.
                        if (xlWorkbook.Worksheets.Where(w => "SALES_ROUNDING_OFF_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            xlWorkbook.Worksheets.Create("SALES_ROUNDING_OFF_LEDGERS");
                        }
                        IWorksheet roundingOffLedgersSheet = xlWorkbook.Worksheets["SALES_ROUNDING_OFF_LEDGERS"];
                        // The list sheet is cleared and refilled each time, so it holds only the
                        // current ledgers. With no ledgers it stays empty and the cell's
                        // validation is not touched.
                        roundingOffLedgersSheet.Clear();
                        // Hidden so the list does not appear as a tab the user could edit.
                        roundingOffLedgersSheet.Visibility = WorksheetVisibility.Hidden;
                        if (ledgerList.Count > 0)
                        {
                            //Insert List Type
                            var ledgerRange = roundingOffLedgersSheet.Range;
                            int rowNo = 0;
                            foreach (string ledger in ledgerList)
                            {
                                // Names go to A1, A2 and so on in sorted order, which sets the
                                // range the dropdown uses.
                                ledgerRange[(++rowNo), 1].Value = ledger;
                            }
                            // The user list is backed by the hidden sheet's used range. With the
                            // error box off, names not in the list can still be typed;
                            // verification then reports them and offers to create them.
                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = roundingOffLedgersSheet.UsedRange;
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }
                    // Saved back to the same path, so the next dropdown method reads this result.
                    xlWorkbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting expense dropdown values. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Same steps as the rounding-off list, for columns labelled "Expenses / Income" in row 1
        /// and the cached expense ledgers.
        /// </summary>
        private void SetExpenseDropdownValues()
        {
            try
            {
                // Without a fetched expense list, the file is left untouched and expense headers
                // keep any earlier validation.
                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    return;
                }
                List<int> columnIndexes = new List<int>();
                using (ExcelEngine xlEngine = new ExcelEngine())
                {
                    IApplication xlApplication = xlEngine.Excel;
                    xlApplication.DefaultVersion = ExcelVersion.Excel2016;

                    //Open the Template File
                    xlApplication.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook xlWorkbook = xlApplication.Workbooks[0];
                    IWorksheet activeSheet = xlWorkbook.Worksheets[0];
                    if (salesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        //Set the column index of the Master Sheet
                        int columnsCount = activeSheet.UsedRange.Columns.Count();
                        for (int colIndex = 1; colIndex < columnsCount; colIndex++)
                        {
                            if ("Expenses / Income".ToUpper().Equals(activeSheet.Range[1, colIndex].Value.ToUpper()))
                            {
                                columnIndexes.Add(colIndex);
                            }
                        }
                    }
                    foreach (var columnIndex in columnIndexes)
                    {
                        // Same pattern as the rounding-off list: the row-2 name cell of each
                        // "Expenses / Income" column picks its ledger from the hidden
                        // EXPENSE_LEDGERS sheet.
                        IDataValidation dataValidation = activeSheet.Range[(actualDataStartRow - 1), columnIndex].DataValidation;
                        // Only names are copied from the cached ledgers. Verification compares
                        // these same names upper-cased.
                        List<string> ledgerList = ledgersMap["ExpenseLedgers"].Select(l => l.Name).ToList();
                        ledgerList.Sort();
                        if (xlWorkbook.Worksheets.Where(w => "EXPENSE_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            xlWorkbook.Worksheets.Create("EXPENSE_LEDGERS");
                        }
                        IWorksheet expenseLedgersSheet = xlWorkbook.Worksheets["EXPENSE_LEDGERS"];
                        // Cleared before refilling, so an expense ledger removed in Zoho
                        // disappears from the list.
                        expenseLedgersSheet.Clear();
                        expenseLedgersSheet.Visibility = WorksheetVisibility.Hidden;
                        if (ledgerList.Count > 0)
                        {
                            //Insert List Type
                            var ledgerRange = expenseLedgersSheet.Range;
                            int rowNo = 0;
                            foreach (string ledger in ledgerList)
                            {
                                ledgerRange[(++rowNo), 1].Value = ledger;
                            }
                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = expenseLedgersSheet.UsedRange;
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }
                    // Each dropdown method saves the template separately, so the order of the
                    // calls decides which changes the next method sees.
                    xlWorkbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting expense dropdown values. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Same steps for "Duties and Taxes" columns and the cached tax ledgers.
        /// </summary>
        private void SetTaxDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("TaxLedger"))
                {
                    return;
                }
                List<int> columnIndexes = new List<int>();
                using (ExcelEngine xlEngine = new ExcelEngine())
                {
                    IApplication xlApplication = xlEngine.Excel;
                    xlApplication.DefaultVersion = ExcelVersion.Excel2016;

                    //Open the Template File
                    xlApplication.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook xlWorkbook = xlApplication.Workbooks[0];
                    IWorksheet activeSheet = xlWorkbook.Worksheets[0];
                    if (salesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        //Set the column index of the Master Sheet
                        int columnsCount = activeSheet.UsedRange.Columns.Count();
                        for (int colIndex = 1; colIndex < columnsCount; colIndex++)
                        {
                            if ("Duties and Taxes".ToUpper().Equals(activeSheet.Range[1, colIndex].Value.ToUpper()))
                            {
                                columnIndexes.Add(colIndex);
                            }
                        }
                    }
                    foreach (var columnIndex in columnIndexes)
                    {
                        // Same pattern for "Duties and Taxes" columns, backed by the hidden
                        // TAX_LEDGERS sheet.
                        IDataValidation dataValidation = activeSheet.Range[(actualDataStartRow - 1), columnIndex].DataValidation;
                        // Tax ledgers also count as valid sales column names during verification,
                        // but this list is attached only to tax headers.
                        List<string> ledgerList = ledgersMap["TaxLedger"].Select(l => l.Name).ToList();
                        ledgerList.Sort();
                        if (xlWorkbook.Worksheets.Where(w => "TAX_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            xlWorkbook.Worksheets.Create("TAX_LEDGERS");
                        }
                        IWorksheet taxLedgersSheet = xlWorkbook.Worksheets["TAX_LEDGERS"];
                        taxLedgersSheet.Clear();
                        taxLedgersSheet.Visibility = WorksheetVisibility.Hidden;
                        if (ledgerList.Count > 0)
                        {
                            //Insert List Type
                            var ledgerRange = taxLedgersSheet.Range;
                            int rowNo = 0;
                            foreach (string ledger in ledgerList)
                            {
                                ledgerRange[(++rowNo), 1].Value = ledger;
                            }
                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = taxLedgersSheet.UsedRange;
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }
                    // Written back before the next dropdown method opens the same file.
                    xlWorkbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting supplier name dropdown values. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// The two typed catches turn header problems from the loader into specific messages.
        /// Anything else shows the generic dialog, with the detail in the log.
        /// </summary>
        private void BtnVerify_Click(object sender, EventArgs e)
        {
            try
            {
                // Default voucher types are written before verification saves the sheet, so the
                // saved template and input copy already contain them.
                SetDefaultVoucherType();
                // With the popup flag set, names are trimmed and a success message is shown when
                // nothing fails.
                PopulateResultDataTableAndValidateData(showSuccessPopUp: true);
            }
            catch (BlankColumnNameException blankColumnNameException)
            {
                _logger.Error($"Blank column exist in input data table. Exception: {ExceptionUtility.GetExceptionDetail(blankColumnNameException)}");
                ShowErrorMessage($"Sales sheet has blank header. Header Index: {blankColumnNameException.ColumnIndex}", true);
            }
            catch (DuplicateColumnException duplicateColumnException)
            {
                _logger.Error($"Duplicate column exist in input data table. Exception: {ExceptionUtility.GetExceptionDetail(duplicateColumnException)}");
                ShowErrorMessage($"Sales sheet has duplicate header: {duplicateColumnException.ColumnName}", true);
            }
            catch (Exception ex)
            {
                var errorMessage = $"Exception while verifying the input sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);

            }
        }
        /// <summary>
        /// Verifies, saves the template and clears its saved rows, then for each table row
        /// validates, preprocesses and sends it. At the end it writes statuses into the sheet and
        /// exports the table.
        /// </summary>
        private void BtnUpload_Click(object sender, EventArgs e)
        {
            try
            {
                // Verification is repeated without the success popup. If it fails, or the
                // missing-ledger dialog opens instead, nothing is uploaded.
                bool isVerificationSuccess = PopulateResultDataTableAndValidateData(showSuccessPopUp: false);
                if (!isVerificationSuccess)
                {
                    return;
                }
                // A sheet whose data rows are all blank passes verification with an empty table.
                // This message then stops the upload.
                if (this.ResultDataTable.Rows.Count == 0)
                {
                    ShowErrorMessage("No data found to upload. Kindly enter valid data.", true);
                    return;
                }
                ShowProgressBar("Upload", this.ResultDataTable.Rows.Count);
                // Stores the current sheet as the organisation template, then empties the invoice
                // rows of the template in use, so the next load shows headers and ledger columns
                // without data. Errors here are only logged and do not stop the upload.
                SaveAndClearTemplateFile();
                // Result files go to the Output folder under the application data folder.
                string outputFilePath = Path.Combine(this.AppDataFolder, "Output");
                // The name has one-second resolution, so two uploads within the same second
                // produce the same file name.
                string outputFileName = System.DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                outputFilePath = Path.Combine(outputFilePath, outputFileName);
                // Counts processed rows for the log only.
                int currentRow = 1;
                foreach (DataRow row in this.ResultDataTable.Rows)
                {
                    _logger.Info($"*****************START PROCESSING ROW #{currentRow}***********************");
                    // Rows whose Status is not "NotStarted" after validation are skipped without
                    // upload and keep that status in the result file.
                    Validator.Validate(row, EntityMetadata);
                    if (!"NotStarted".Equals(row["Status"].ToString()))
                    {
                        _logger.Info($"*****************ROW #{currentRow} IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************");
                        continue;
                    }
                    // The uploader is created during the verification run at the start of this
                    // handler, so the step runs for every row that reaches it.
                    if (this.PreProcessorUploader != null)
                    {
                        _logger.Info($"Start Preprocessing the row.");
                        this.PreProcessorUploader?.Process(row);
                        _logger.Info($"Successfull preprocessed the row.");
                    }
                    // Upload does not throw for a failed invoice. It records "Failed" and the
                    // error in the row, so the loop goes on with the next row.
                    Upload(row);
                    IncrementProgressBarValue(1);
                    _logger.Info($"*****************END PROCESSING ROW #{currentRow}***********************");
                    // Only rows that reach the upload advance this counter, so after a skipped row
                    // the logged number no longer equals the row's position in the table.
                    currentRow++;
                }
                var successCount = 0;
                var failedCount = 0;
                // Must run after the loop, because it reads the Status and StatusComments that
                // validation, preprocessing and Upload left in each row.
                PopulateUploadStatusDetails(out successCount, out failedCount);
                Guid uploadTransactionId = Guid.NewGuid();
                // Written from ResultDataTable, so it carries the Status and StatusComments set
                // during this loop.
                uiHelper.Export(outputFilePath, this.ResultDataTable);
                // The message names the result file; answering No leaves it on disk unopened.
                var dr = MessageBox.Show("Upload Completed!.\nResult CSV is also generated at " + outputFilePath + ". Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                if (dr == DialogResult.Yes)
                {
                    // Opens the CSV with the program Windows associates with the file type.
                    DiagnosticsProcess.Start(outputFilePath);
                }
            }
            catch (BlankColumnNameException blankColumnNameException)
            {
                _logger.Error($"Blank column exist in input data table. Exception: {ExceptionUtility.GetExceptionDetail(blankColumnNameException)}");
                ShowErrorMessage($"Sales sheet has blank header. Header Index: {blankColumnNameException.ColumnIndex}", true);
            }
            catch (DuplicateColumnException duplicateColumnException)
            {
                _logger.Error($"Duplicate column exist in input data table. Exception: {ExceptionUtility.GetExceptionDetail(duplicateColumnException)}");
                ShowErrorMessage($"Sales sheet has duplicate header: {duplicateColumnException.ColumnName}", true);
            }
            catch (Exception ex)
            {
                var errorMessage = $"Exception while uploading the file. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }
        /// <summary>
        /// Opening the base template raises WorkbookLoaded, so colours, rules, events and any
        /// pending import run again on the fresh sheet.
        /// </summary>
        private void BtnReset_Click(object sender, EventArgs e)
        {
            try
            {
                salesSpreadSheet.Open(BaseCsvTemplateFilePath);
            }
            catch (Exception ex)
            {
                var errorMessage = $"Exception while resetting the sales spread sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Copies each table row's outcome into the sheet by position and counts failures. The
        /// status column indexes come from the scan in the verification that began the upload.
        /// </summary>
        private void PopulateUploadStatusDetails(out int successCount, out int failedCount)
        {
            try
            {
                // The first table row maps to sheet row 3, the name row being row 2.
                int currentRow = actualDataStartRow;
                successCount = 0;
                failedCount = 0;
                // Results are written back by position: table row i goes to sheet row
                // actualDataStartRow + i, so the third table row lands on row 5. This holds only
                // while the table was read from the same contiguous rows and no row has been
                // inserted or deleted since.
                foreach (DataRow dr in this.ResultDataTable.Rows)
                {
                    string status = dr["Status"].ToString();
                    // Writing Status also restores the text after an edit attempt, because
                    // BeginEdit blocks manual edits to this column.
                    salesSpreadSheet.ActiveSheet.Range[currentRow, statusColumnIndex].Value = status;
                    salesSpreadSheet.ActiveSheet.Range[currentRow, statusCommentsColumnIndex].Value = dr["StatusComments"].ToString();
                    // Any status other than "Failed" is painted green, including rows the upload
                    // loop skipped.
                    salesSpreadSheet.ActiveSheet.Range[currentRow, statusColumnIndex].CellStyle.Color = "Failed".Equals(status) ? Color.Red : Color.Green;
                    // White text is readable on both the red and the green fill set just before.
                    salesSpreadSheet.ActiveSheet.Range[currentRow, statusColumnIndex].CellStyle.Font.Color = ExcelKnownColors.White;
                    salesSpreadSheet.ActiveSheet.Range[currentRow, statusColumnIndex].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    salesSpreadSheet.ActiveSheet.Range[currentRow, statusColumnIndex].CellStyle.FillPattern = ExcelPattern.Solid;
                    // Both status cells are redrawn so the results show without scrolling.
                    salesSpreadSheet.ActiveGrid.InvalidateCell(currentRow, statusColumnIndex);
                    salesSpreadSheet.ActiveGrid.InvalidateCell(currentRow, statusCommentsColumnIndex);
                    currentRow++;
                    // A row counts as failed only when its status is exactly "Failed"; every other
                    // status counts as a success.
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
        /// Removes all six cached lists, so the next PopulateRequiredLedgers call fetches each one
        /// again. The Refresh Ledgers action pairs the two calls.
        /// </summary>
        private void ClearRequiredLedgers()
        {
            try
            {
                if (ledgersMap.ContainsKey("TaxLedger"))
                {
                    ledgersMap.Remove("TaxLedger");
                }
                if (ledgersMap.ContainsKey("SalesAndExpenseLedger"))
                {
                    ledgersMap.Remove("SalesAndExpenseLedger");
                }
                if (ledgersMap.ContainsKey("SalesLedger"))
                {
                    ledgersMap.Remove("SalesLedger");
                }
                if (ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    ledgersMap.Remove("SalesPartyNameLedgers");
                }
                if (ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ledgersMap.Remove("ExpenseLedgers");
                }
                if (ledgersMap.ContainsKey("SalesRoundingOffLedgers"))
                {
                    ledgersMap.Remove("SalesRoundingOffLedgers");
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while clearing required ledgers. Exception {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Fills the shared cache with six lists from the Zoho ledger and contact business layers.
        /// The dropdowns and the verification checks all read from this cache.
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                // Contacts come from the contact layer and every other list from the ledger layer.
                var contactBL = new ZohoContactBl();
                var ledgerBL = new ZohoLedgerBl();
                // Each list is fetched only when its key is absent, so a cached list is reused
                // until ClearRequiredLedgers removes it.
                if (!ledgersMap.ContainsKey("TaxLedger"))
                {
                    // Tax ledgers back the tax dropdown. They are also accepted as names for sales
                    // columns.
                    ledgersMap["TaxLedger"] = ledgerBL.GetAllSalesTaxesLedgers(ZohoConfiguration);
                }
                if (!ledgersMap.ContainsKey("SalesAndExpenseLedger"))
                {
                    // Sales columns are checked against this list, merged with the tax ledgers.
                    ledgersMap["SalesAndExpenseLedger"] = ledgerBL.GetSalesAndExpenseLedger(ZohoConfiguration);
                }
                if (!ledgersMap.ContainsKey("SalesLedger"))
                {
                    // In this form the sales list feeds only the Sales header dropdown;
                    // verification checks sales columns against the sales-and-expense list
                    // instead.
                    ledgersMap["SalesLedger"] = ledgerBL.GetSalesLedger(ZohoConfiguration);
                }
                if (!ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    // Contacts serve as customer ledgers: they fill the customer dropdown, the
                    // GSTIN maps and the missing-customer checks.
                    ledgersMap["SalesPartyNameLedgers"] = contactBL.GetZohoContacts(ZohoConfiguration);
                }
                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    // Expense ledgers both fill the expense dropdown and decide which expense
                    // columns count as missing.
                    ledgersMap["ExpenseLedgers"] = ledgerBL.GetExpenseLedgers(ZohoConfiguration);
                }
                if (!ledgersMap.ContainsKey("SalesRoundingOffLedgers"))
                {
                    // Rounding-off columns are offered the ledgers returned by the other-charges
                    // call.
                    ledgersMap["SalesRoundingOffLedgers"] = ledgerBL.GetOtherChargesLedger(ZohoConfiguration);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating required ledgers. Exception {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Same steps for "Sales" columns and the cached sales ledgers. No ErrorStyle is set here,
        /// so the header validation keeps its existing style.
        /// </summary>
        private void SetSalesLedgerNameDropdownValues()
        {
            try
            {
                // Without a fetched sales list, Sales headers keep whatever list the template
                // already had.
                if (!ledgersMap.ContainsKey("SalesLedger"))
                {
                    return;
                }
                List<int> columnIndexes = new List<int>();
                using (ExcelEngine xlEngine = new ExcelEngine())
                {
                    IApplication xlApplication = xlEngine.Excel;
                    xlApplication.DefaultVersion = ExcelVersion.Excel2016;

                    //Open the Template File
                    xlApplication.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook xlWorkbook = xlApplication.Workbooks[0];
                    IWorksheet activeSheet = xlWorkbook.Worksheets[0];
                    if (salesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        //Set the column index of the Master Sheet
                        int columnsCount = activeSheet.UsedRange.Columns.Count();
                        for (int colIndex = 1; colIndex < columnsCount; colIndex++)
                        {
                            if ("Sales".ToUpper().Equals(activeSheet.Range[1, colIndex].Value.ToUpper()))
                            {
                                columnIndexes.Add(colIndex);
                            }
                        }
                    }
                    foreach (var columnIndex in columnIndexes)
                    {
                        // Same pattern for "Sales" columns, backed by the hidden SALES_LEDGERS
                        // sheet.
                        IDataValidation dataValidation = activeSheet.Range[(actualDataStartRow - 1), columnIndex].DataValidation;
                        // Names are sorted with the default string comparison before they are
                        // written.
                        List<string> ledgerList = ledgersMap["SalesLedger"].Select(l => l.Name).ToList();
                        ledgerList.Sort();
                        if (xlWorkbook.Worksheets.Where(w => "SALES_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            xlWorkbook.Worksheets.Create("SALES_LEDGERS");
                        }
                        IWorksheet salesLedgersSheet = xlWorkbook.Worksheets["SALES_LEDGERS"];
                        salesLedgersSheet.Clear();
                        salesLedgersSheet.Visibility = WorksheetVisibility.Hidden;
                        if (ledgerList.Count > 0)
                        {
                            //Insert List Type
                            var ledgerRange = salesLedgersSheet.Range;
                            int rowNo = 0;
                            foreach (string ledger in ledgerList)
                            {
                                ledgerRange[(++rowNo), 1].Value = ledger;
                            }
                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = salesLedgersSheet.UsedRange;
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                        }
                    }
                    // Saved so the next method, or the next Open, sees the sales list.
                    xlWorkbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting customer name dropdown values. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Rethrows so verification stops when the input copy cannot be written, because the loader
        /// reads this very file.
        /// </summary>
        private void SaveInputFile(string inputFilePath)
        {
            try
            {
                salesSpreadSheet.SaveAs(inputFilePath);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while saving input sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Builds new loader, uploader and validator objects on every verification, so no state
        /// carries over between runs.
        /// </summary>
        private void SetPreProcessors()
        {
            try
            {
                // New instances on every verification. The loader receives inputLedgers as just
                // filled by the SetInput*Ledgers calls.
                PreProcessorLoader = new SalesPreProcessorLoader(EntityMetadata, inputLedgers);
                PreProcessorUploader = new SalesPreProcessorUploader(EntityMetadata);
                // The validator takes no arguments; Upload passes it the metadata row by row.
                Validator = new SalesValidator();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting pre processors. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Callers that pass true show their text in full; all others rely on the log for the
        /// detail.
        /// </summary>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                // Without showDetailException the passed message is not shown, only a generic
                // text, so callers log the detail beforehand.
                if (showDetailException)
                {
                    MessageBox.Show(message, "ERROR",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show(
                        "There is some exception while running the application. Kindly contact the support.",
                        "ERROR",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while showing error message dialog. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Used for verification success, ledger refresh, file save and the no-failed-records
        /// notice.
        /// </summary>
        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
        }

        /// <summary>
        /// isAnyError starts true and turns false on the first problem, so true means nothing is
        /// missing. Every false also leaves a comment on the offending cell. Names are compared
        /// upper-cased, so a difference in case alone never counts as missing.
        /// </summary>
        private bool ValidationInputLedgers()
        {
            // Needs the loader from the current verification and the cached lists. When the
            // new-ledger event calls it, the loader from the last verification is reused.
            try
            {
                // First throws InvalidOperationException if the loader returns no entry under one
                // of these four keys.
                List<string> inputSalesLedgers = this.PreProcessorLoader.GetInputLedgers().First(l => "Sales".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                List<string> inputSalesPartyLedgers = this.PreProcessorLoader.GetInputLedgers().First(l => "SalesPartyNameLedgers".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                List<string> inputTaxLedgers = this.PreProcessorLoader.GetInputLedgers().First(l => "Duties and Taxes".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                List<string> inputExpenseLedgers = this.PreProcessorLoader.GetInputLedgers().First(l => "Expenses / Income".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();

                // Indexing the cache directly throws KeyNotFoundException if a list was never
                // fetched. This check therefore depends on PopulateRequiredLedgers having run.
                List<string> onlineTaxLedgers = ledgersMap["TaxLedger"].Select(l => l.Name.ToUpper()).ToList();
                List<string> onlineSalesAndExpenseLedgers = ledgersMap["SalesAndExpenseLedger"].Select(l => l.Name.ToUpper()).ToList();
                List<string> onlineExpenseLedgers = ledgersMap["ExpenseLedgers"].Select(l => l.Name.ToUpper()).ToList();
                List<string> onlineSalesPartyNameLedgers = ledgersMap["SalesPartyNameLedgers"].Select(l => l.Name.ToUpper()).ToList();

                // A sales column may name either a sales or expense ledger or a tax ledger. Only
                // names found in neither online list count as missing.
                onlineSalesAndExpenseLedgers = onlineTaxLedgers.Union(onlineSalesAndExpenseLedgers).ToList();
                // Example: a sales header "FREIGHT" with no sales, expense or tax ledger of that
                // name is kept; "IGST" kept as a tax ledger is dropped. Except also removes
                // duplicates, so a repeated header is listed once.
                List<string> missingSalesLedgers = inputSalesLedgers.Except(onlineSalesAndExpenseLedgers).ToList();
                // Customer names are checked against contact names, upper-cased on both sides.
                List<string> invalidInputSalesParyLedgers = inputSalesPartyLedgers.Except(onlineSalesPartyNameLedgers).ToList();
                // Tax headers must match a tax ledger; sales or expense ledgers do not count here.
                List<string> missingTaxLedgers = inputTaxLedgers.Except(onlineTaxLedgers).ToList();
                List<string> missingExpenseLedgers = inputExpenseLedgers.Except(onlineExpenseLedgers).ToList();

                bool isAnyError = true;
                // Grid row count; the loop runs up to it inclusive unless a blank row stops it
                // first.
                int totalRows = salesSpreadSheet.ActiveGrid.RowCount;
                int totalColumns = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // Stops at the first fully blank row; customers below it are not checked.
                for (int rowIndex = actualDataStartRow; rowIndex <= totalRows; rowIndex++)
                {
                    if (salesSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, totalColumns].IsBlank)
                    {
                        break;
                    }
                    // The index comes from the verification scan that runs just before this check.
                    // From the new-ledger event it is whatever the last scan left.
                    var partyName = salesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].DisplayText;
                    // The name is compared upper-cased against the contacts but recorded as typed.
                    // It may be added once per row; the caller removes duplicates.
                    if (!string.IsNullOrWhiteSpace(partyName) && invalidInputSalesParyLedgers.Contains(partyName.ToUpper()))
                    {
                        invalidInputSalesPartyNameLedgers.Add(partyName);
                        // The note marks the cell, and the same name is added to the creation
                        // list.
                        salesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].AddComment().Text = "Kindly select valid customer name.";
                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerNameColumnIndex);
                        isAnyError = false;
                    }
                }
                // Walks the zero-based name row and tests each upper-cased header against the
                // three missing lists. A header found in more than one list is reported once per
                // list.
                for (int colIndex = 0; colIndex < totalColumns; colIndex++)
                {
                    string columnName = salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText.ToUpper();
                    // Only sales headers already known to be missing reach the data scan, so valid
                    // columns cost nothing here.
                    if (missingSalesLedgers.Contains(columnName))
                    {
                        bool hasData = false;
                        // A missing ledger is reported only when its column carries a value on
                        // some row. Blank cells and values that parse to zero never trigger it, so
                        // an unused column named after an unknown ledger passes.
                        foreach (DataRow dr in this.ResultDataTable.Rows)
                        {
                            // columnName is upper-cased. DataTable column lookup by name falls
                            // back to a case-insensitive match when no exact match exists, which
                            // lets the upper-cased header find the column.
                            if (dr[columnName] != null && !string.IsNullOrWhiteSpace(dr[columnName].ToString()))
                            {
                                decimal d;
                                if (decimal.TryParse(dr[columnName].ToString(), out d))
                                {
                                    var tempValue = decimal.Zero;
                                    if (tempValue.Equals(d))
                                    {
                                        continue;
                                    }
                                }
                                hasData = true;
                                break;
                            }
                        }
                        if (hasData)
                        {
                            invalidInputSalesLedgers.Add(columnName);
                            // Rows[1] is the zero-based name row, that is sheet row 2, so the note
                            // sits on the header cell.
                            salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].AddComment().Text = "Ledger does not exists in Zoho.";
                            salesSpreadSheet.ActiveGrid.InvalidateCell(1, colIndex);
                            isAnyError = false;
                        }
                    }
                    // Same data test for expense columns: a non-blank, non-zero value on some row
                    // is required before the column is reported.
                    if (missingExpenseLedgers.Contains(columnName))
                    {
                        bool hasData = false;
                        foreach (DataRow dr in this.ResultDataTable.Rows)
                        {
                            if (dr[columnName] != null && !string.IsNullOrWhiteSpace(dr[columnName].ToString()))
                            {
                                decimal d;
                                if (decimal.TryParse(dr[columnName].ToString(), out d))
                                {
                                    var tempValue = decimal.Zero;
                                    if (tempValue.Equals(d))
                                    {
                                        continue;
                                    }
                                }
                                hasData = true;
                                break;
                            }
                        }
                        if (hasData)
                        {
                            invalidInputExpenseLedgers.Add(columnName);
                            salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].AddComment().Text = "Ledger does not exists in Zoho.";
                            salesSpreadSheet.ActiveGrid.InvalidateCell(1, colIndex);
                            isAnyError = false;
                        }
                    }
                    // Same data test for tax columns.
                    if (missingTaxLedgers.Contains(columnName))
                    {
                        bool hasData = false;
                        foreach (DataRow dr in this.ResultDataTable.Rows)
                        {
                            if (dr[columnName] != null && !string.IsNullOrWhiteSpace(dr[columnName].ToString()))
                            {
                                decimal d;
                                if (decimal.TryParse(dr[columnName].ToString(), out d))
                                {
                                    var tempValue = decimal.Zero;
                                    if (tempValue.Equals(d))
                                    {
                                        continue;
                                    }
                                }
                                hasData = true;
                                break;
                            }
                        }
                        if (hasData)
                        {
                            invalidInputTaxLedgers.Add(columnName);
                            salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].AddComment().Text = "Ledger does not exists in Zoho.";
                            salesSpreadSheet.ActiveGrid.InvalidateCell(1, colIndex);
                            isAnyError = false;
                        }
                    }
                }
                // Returned only after every row and column has been marked, so the user sees all
                // missing names at once.
                return isAnyError;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while validating input ledgers. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Returns true only when every row check and the ledger check pass. errorMessage holds a
        /// missing-header message or the shared data-error text.
        /// </summary>
        private bool ValidateInputDataAndSetError(out string errorMessage)
        {
            try
            {
                bool success = true;
                // Stays empty on success. The caller shows it only when the method returns false.
                errorMessage = string.Empty;
                #region INIT INDEX
                // All indexes are reset first, so a header removed since the last scan is reported
                // as missing instead of keeping an old position.
                customerNameColumnIndex = -1;
                customerGstInColumnIndex = -1;
                placeOfSupplyColumnIndex = -1;
                statusColumnIndex = -1;
                statusCommentsColumnIndex = -1;
                totalColumnIndex = -1;
                narrationColumnIndex = -1;
                roundOffColumnIndex = -1;
                invoiceDateColumnIndex = -1;
                invoiceNumberColumnIndex = -1;
                salesChildVoucherTypeColumnIndex = -1;
                #endregion
                // Grid row count, not the used range; the row loop below relies on a blank row to
                // stop.
                int sheetDataCount = this.salesSpreadSheet.ActiveGrid.RowCount;
                // Fewer than two grid rows means there is no name row to read headers from.
                if (sheetDataCount < actualDataStartRow - 1)
                {
                    errorMessage = "Sales sheet is invalid and has does not have column values.";
                    return false;
                }
                //Set the column index of the Sheet
                int columnsCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                #region PROP INDEX
                // Headers are compared case-sensitively here, unlike the template-file scans. If a
                // header repeats, the rightmost copy wins because later matches overwrite earlier
                // ones.
                for (int colIndex = 0; colIndex < columnsCount; colIndex++)
                {
                    if ("Customer_Name".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        customerNameColumnIndex = colIndex + 1;
                    }
                    if ("Customer_GSTIN".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        customerGstInColumnIndex = colIndex + 1;
                    }
                    if ("Place_of_Supply".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        placeOfSupplyColumnIndex = colIndex + 1;
                    }
                    if ("Status".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        statusColumnIndex = colIndex + 1;
                    }
                    if ("StatusComments".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        statusCommentsColumnIndex = colIndex + 1;
                    }
                    if ("Narration".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        narrationColumnIndex = colIndex + 1;
                    }
                    if ("Invoice_Date".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        invoiceDateColumnIndex = colIndex + 1;
                    }
                    if ("Invoice_Number".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        invoiceNumberColumnIndex = colIndex + 1;
                    }
                    if ("Total".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        roundOffColumnIndex = colIndex;
                        totalColumnIndex = colIndex + 1;
                    }
                    if ("Voucher_Type".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        salesChildVoucherTypeColumnIndex = colIndex + 1;
                    }
                }
                // Required columns are checked in this order, and only the first missing one is
                // reported.
                if (customerNameColumnIndex == -1)
                {
                    // The message goes back through errorMessage, and the caller shows it in full.
                    errorMessage = "Customer_Name column does not exists.";
                    return false;
                }
                if (placeOfSupplyColumnIndex == -1)
                {
                    errorMessage = "Place_of_Supply column does not exists.";
                    return false;
                }
                if (statusColumnIndex == -1)
                {
                    errorMessage = "Status column does not exists.";
                    return false;
                }
                if (statusCommentsColumnIndex == -1)
                {
                    errorMessage = "StatusComments column does not exists.";
                    return false;
                }
                if (totalColumnIndex == -1)
                {
                    errorMessage = "Total column does not exists.";
                    return false;
                }
                if (narrationColumnIndex == -1)
                {
                    errorMessage = "Narration column does not exists.";
                    return false;
                }
                if (roundOffColumnIndex == -1)
                {
                    errorMessage = "RoundOff column does not exists.";
                    return false;
                }
                if (invoiceDateColumnIndex == -1)
                {
                    errorMessage = "Invoice_Date column does not exists.";
                    return false;
                }
                if (invoiceNumberColumnIndex == -1)
                {
                    errorMessage = "Invoice_Number column does not exists";
                    return false;
                }
                if (salesChildVoucherTypeColumnIndex == -1)
                {
                    errorMessage = "Voucher_Type column does not exists.";
                    return false;
                }
                #endregion
                // Stops at the first fully blank row, so invoices below a gap are neither checked
                // here nor marked. Each check adds its own comment, so all problems in a row are
                // flagged in one pass.
                for (int rowIndex = actualDataStartRow; rowIndex < (sheetDataCount + 1); rowIndex++)
                {
                    // Checks all cells from column 1 to the last used column, so a row with only a
                    // status value still counts as data.
                    if (salesSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnsCount].IsBlank)
                    {
                        break;
                    }
                    // Only blankness is checked here; the date rule on the column governs what can
                    // be typed.
                    if (string.IsNullOrWhiteSpace(salesSpreadSheet.ActiveSheet.Range[rowIndex, invoiceDateColumnIndex].DisplayText))
                    {
                        salesSpreadSheet.ActiveSheet.Range[rowIndex, invoiceDateColumnIndex].AddComment().Text = "Invoice Date is not at per DD-MMM-YY format.";
                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, invoiceDateColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        success = false;
                    }

                    if (string.IsNullOrWhiteSpace(salesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].DisplayText))
                    {
                        salesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].AddComment().Text = "Kindly select valid customer name.";
                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        success = false;
                    }

                    if (string.IsNullOrWhiteSpace(salesSpreadSheet.ActiveSheet.Range[rowIndex, salesChildVoucherTypeColumnIndex].DisplayText))
                    {
                        salesSpreadSheet.ActiveSheet.Range[rowIndex, salesChildVoucherTypeColumnIndex].AddComment().Text = "Kindly provide valid voucher type.";
                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, salesChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        success = false;
                    }

                    // Read again after the blank check. A blank value skips the membership test,
                    // so a blank cell gets one note, not two.
                    string salesChildVoucherName = salesSpreadSheet.ActiveSheet.Range[rowIndex, salesChildVoucherTypeColumnIndex].DisplayText;
                    // The voucher type must be one of salesChildVoucherTypes, which by default
                    // holds only "Sales". The match is case-sensitive.
                    if (!string.IsNullOrWhiteSpace(salesChildVoucherName) && !salesChildVoucherTypes.Contains(salesChildVoucherName))
                    {
                        salesSpreadSheet.ActiveSheet.Range[rowIndex, salesChildVoucherTypeColumnIndex].AddComment().Text = "Voucher Type does not exists in tally.";
                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, salesChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        success = false;
                    }

                    // Status is checked so that a re-upload cannot silently resend rows that
                    // already carry a result.
                    string status = salesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].DisplayText;
                    // Only blank or "NotStarted" rows pass. A row that still carries an earlier
                    // result such as "Failed" fails verification until its status is cleared.
                    if (!string.IsNullOrWhiteSpace(status) && !"NotStarted".Equals(status))
                    {
                        salesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].AddComment().Text = "Status value is incorrect. It should be NotStarted or blank.";
                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        success = false;
                    }

                    #region TOTAL AMOUNT VALIDATION


                    // DisplayText is the formatted text, so the "0.00" number format decides what
                    // is parsed.
                    string totalAmountStr = salesSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].DisplayText;
                    // This stays 0 when the Total cell is blank or not a number, so the mismatch
                    // check below also fires for such rows unless the summed cells come to zero.
                    decimal totalAmount = 0;
                    // A blank Total gets its own note. The balance check below then compares 0
                    // with the ledger sum.
                    if (string.IsNullOrWhiteSpace(totalAmountStr))
                    {
                        salesSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].AddComment().Text = "Total value can not be blank.";
                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        success = false;
                    }
                    else if (!decimal.TryParse(totalAmountStr, out totalAmount))
                    {
                        salesSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].AddComment().Text = "Total value is not a valid decimal.";
                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        success = false;
                    }
                    decimal totalDebitAmount = 0;
                    // The row must balance exactly. Every cell from Narration up to the column
                    // before Total is summed, including the round-off column, and text cells such
                    // as the narration count as zero. Example: sales 1000.00, tax 180.00 and
                    // round-off 0.40 require a Total of 1180.40.
                    for (int colIndex = narrationColumnIndex; colIndex < totalColumnIndex; colIndex++)
                    {
                        // RoundingCellValue may write a value rounded to two places back into the
                        // cell, so verifying can change the sheet contents.
                        var resultValue = RoundingCellValue(rowIndex, colIndex);
                        // Rounded values change only the sheet. The result table was read before
                        // this, so it keeps the unrounded value until the next verification saves
                        // and reads the sheet again.
                        totalDebitAmount = totalDebitAmount + resultValue;
                    }
                    // Exact comparison, so any difference fails. Example: Total 1180.40 against a
                    // sum of 1180.39 fails, and the note shows 1180.39.
                    if (totalAmount - totalDebitAmount != 0)
                    {
                        // The comment shows the sum the Total must equal.
                        salesSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].AddComment().Text = string.Format("Total value is not matching. Total credit amount is: {0}", totalDebitAmount.ToString());
                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        success = false;
                    }
                    #endregion
                }
                // The ledger check runs even when row checks failed, so all notes appear together
                // after one click.
                if (!ValidationInputLedgers())
                {
                    errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                    success = false;
                }
                return success;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while marking error for invalid input ledgers. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Reads the organisation template saved at the start of verification. The live sheet's
        /// headers reach this method only through that save.
        /// </summary>
        private void SetInputExpenseLedgers()
        {
            try
            {
                List<string> ledgerList = new List<string>();
                using (ExcelEngine xlEngine = new ExcelEngine())
                {
                    IApplication xlApplication = xlEngine.Excel;
                    xlApplication.DefaultVersion = ExcelVersion.Excel2016;

                    //Open the Template File
                    xlApplication.Workbooks.Add(CompanyTemplateFilePath);
                    IWorkbook xlWorkbook = xlApplication.Workbooks[0];
                    IWorksheet activeSheet = xlWorkbook.Worksheets[0];
                    // The live grid's row count only gates the scan; the headers come from the
                    // saved file.
                    if (salesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        //Set the column index of the Master Sheet
                        int columnsCount = activeSheet.UsedRange.Columns.Count();
                        // XlsIO is 1-based here, so row 1 holds the group labels and row 2 the
                        // ledger names read below.
                        for (int colIndex = 1; colIndex < columnsCount; colIndex++)
                        {
                            if ("Expenses / Income".ToUpper().Equals(activeSheet.Range[1, colIndex].Value.ToUpper()))
                            {
                                // Collects the row-2 ledger name of each "Expenses / Income"
                                // column from the template file. Row-1 labels match
                                // case-insensitively.
                                ledgerList.Add(activeSheet.Range[2, colIndex].Value);
                            }
                        }
                    }
                    // Replaces the whole entry, so names from an earlier verification do not carry
                    // over.
                    inputLedgers["Expenses / Income"] = ledgerList;
                }
            }
            catch (Exception ex)
            {
                // Rethrown so verification stops before the loader is built with an incomplete
                // ledger map.
                _logger.Error($"Exception while setting input expense ledgers. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Same collection for tax columns, from the same saved file.
        /// </summary>
        private void SetInputTaxLedgers()
        {
            try
            {
                List<string> ledgerList = new List<string>();
                using (ExcelEngine xlEngine = new ExcelEngine())
                {
                    IApplication xlApplication = xlEngine.Excel;
                    xlApplication.DefaultVersion = ExcelVersion.Excel2016;

                    //Open the Template File
                    xlApplication.Workbooks.Add(CompanyTemplateFilePath);
                    IWorkbook xlWorkbook = xlApplication.Workbooks[0];
                    IWorksheet activeSheet = xlWorkbook.Worksheets[0];
                    if (salesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        //Set the column index of the Master Sheet
                        int columnsCount = activeSheet.UsedRange.Columns.Count();
                        for (int colIndex = 1; colIndex < columnsCount; colIndex++)
                        {
                            if ("Duties and Taxes".ToUpper().Equals(activeSheet.Range[1, colIndex].Value.ToUpper()))
                            {
                                // Same collection for "Duties and Taxes" columns.
                                ledgerList.Add(activeSheet.Range[2, colIndex].Value);
                            }
                        }
                    }
                    // Overwrites any earlier entry, so only the current headers are passed to the
                    // loader.
                    inputLedgers["Duties and Taxes"] = ledgerList;
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting input tax ledgers. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Same collection for sales columns, from the same saved file.
        /// </summary>
        private void SetInputSalesLedgers()
        {
            try
            {
                List<string> ledgerList = new List<string>();
                using (ExcelEngine xlEngine = new ExcelEngine())
                {
                    IApplication xlApplication = xlEngine.Excel;
                    xlApplication.DefaultVersion = ExcelVersion.Excel2016;

                    //Open the Template File
                    xlApplication.Workbooks.Add(CompanyTemplateFilePath);
                    IWorkbook xlWorkbook = xlApplication.Workbooks[0];
                    IWorksheet activeSheet = xlWorkbook.Worksheets[0];
                    if (salesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        //Set the column index of the Master Sheet
                        int columnsCount = activeSheet.UsedRange.Columns.Count();
                        for (int colIndex = 1; colIndex < columnsCount; colIndex++)
                        {
                            if ("Sales".ToUpper().Equals(activeSheet.Range[1, colIndex].Value.ToUpper()))
                            {
                                // Same collection for "Sales" columns.
                                ledgerList.Add(activeSheet.Range[2, colIndex].Value);
                            }
                        }
                    }
                    // Stored under "Sales", the key ValidationInputLedgers reads back through the
                    // loader.
                    inputLedgers["Sales"] = ledgerList;
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting input purchase ledgers. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Returns true only when the loader accepts the headers and every check passes. It returns
        /// false after showing an error or after opening the creation offer.
        /// </summary>
        private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp)
        {
            try
            {
                // This must run first because the SetInput*Ledgers calls below read ledger names
                // from the organisation template file, not the live sheet, whatever the toggle
                // state. That file is the one this save has just written from the live sheet.
                SaveTemplateFile();
                invalidInputSalesPartyNameLedgers.Clear();
                invalidInputSalesLedgers.Clear();
                invalidInputTaxLedgers.Clear();
                invalidInputExpenseLedgers.Clear();
                // The three readers each open the saved template separately. All must finish
                // before SetPreProcessors hands the ledger map to the loader.
                SetInputSalesLedgers();
                SetInputTaxLedgers();
                SetInputExpenseLedgers();
                string inputFilePath = Path.Combine(this.AppDataFolder, "Input");
                // Named day-month-year, then hours-minutes-seconds, so each verification writes a
                // new input copy.
                string inputFileName = System.DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                inputFilePath = Path.Combine(inputFilePath, inputFileName);
                // The loader reads this copy rather than the live control, so the file must be
                // written before ReadData.
                SaveInputFile(inputFilePath);
                // The loader and uploader created next receive EntityMetadata, so the path is in
                // place before they exist.
                EntityMetadata.FilePath = inputFilePath;
                // Called after FilePath is set and after the ledger map is complete.
                SetPreProcessors();
                // Builds the empty result table whose columns the later checks index by header
                // name.
                ResultDataTable = this.PreProcessorLoader.CreateTableSchema();
                // A false result shows the loader's message in full and stops. No notes are added
                // to the sheet in this case.
                if (!this.PreProcessorLoader.ValidateInput(this.ResultDataTable, out string errorMessage))
                {
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }
                // Trimming happens only on the Verify path; Upload reads the cells as they are.
                if (showSuccessPopUp)
                {
                    TrimColumnValues("Customer_Name");
                    TrimColumnValues("Invoice_Number");
                    // Saved again and the table rebuilt from that file, because the loader keeps
                    // the rows it read when the table was first built.
                    SaveInputFile(inputFilePath);
                    ResultDataTable = this.PreProcessorLoader.CreateTableSchema();
                }
                // Both paths read the input file saved last, which on the Verify path is the
                // trimmed copy.
                this.PreProcessorLoader.ReadData(this.ResultDataTable, inputFilePath);
                // The footer now reflects the rows the loader read, not the grid.
                PopulateSummary();
                // Old markers are removed before validation adds new ones, so every comment left
                // afterwards comes from this run.
                salesSpreadSheet.ActiveSheet.Comments.Clear();
                // Redraws the whole grid so removed notes disappear at once.
                this.salesSpreadSheet.ActiveGrid.Invalidate();
                // This fills the four missing-name lists as a side effect, and the branch below
                // reads them.
                if (!ValidateInputDataAndSetError(out string validatonErrorMessage))
                {
                    // The creation offer appears only when some name is missing from Zoho. Any
                    // other failure goes straight to the error message.
                    if (((invalidInputSalesPartyNameLedgers != null && invalidInputSalesPartyNameLedgers.Count() > 0)
                        || (invalidInputSalesLedgers != null && invalidInputSalesLedgers.Count() > 0)
                        || (invalidInputExpenseLedgers != null && invalidInputExpenseLedgers.Count() > 0)
                        || (invalidInputTaxLedgers != null && invalidInputTaxLedgers.Count() > 0)))
                    {
                        // A customer flagged on several rows is listed once. The ledger lists hold
                        // upper-cased header text, so ledgers are offered for creation under
                        // upper-case names.
                        invalidInputSalesPartyNameLedgers = invalidInputSalesPartyNameLedgers.Distinct().ToList();
                        var result = MessageBox.Show(
                            $"{invalidInputSalesPartyNameLedgers.Count} customer(s) name, {invalidInputSalesLedgers.Count} sales ledgers, {invalidInputTaxLedgers.Count} tax ledgers and {invalidInputExpenseLedgers.Count} expense ledgers are not available in Zoho. Do you want to create it?",
                            "Missing Ledger",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Warning);
                        if (result == DialogResult.Yes)
                        {
                            // Sheet GSTINs are attached to new customers. Names are matched
                            // exactly as typed, which is also how missing customer names are
                            // stored.
                            Dictionary<string, string> customerGstInSheetMap = PopulateCustomerGstInMapFromSheet();
                            // Each missing name becomes a creation request whose Parent tells the
                            // form what to create. Customers use "customer", sales "income",
                            // expenses "expenses" and taxes "other_current_liability".
                            var createLedger = new List<LedgerCreation>(invalidInputSalesPartyNameLedgers.Select(l => new LedgerCreation()
                            {
                                Name = l,
                                Parent = "customer",
                                PartyGSTIN = (customerGstInSheetMap != null && customerGstInSheetMap.ContainsKey(l)) ? customerGstInSheetMap[l] : string.Empty
                            }));
                            // Requests are merged in order: customers, then sales, expense and tax
                            // ledgers.
                            createLedger = createLedger.Union(invalidInputSalesLedgers.Select(l => new LedgerCreation()
                            {
                                Name = l,
                                Parent = "income"
                            })).ToList();
                            createLedger = createLedger.Union(invalidInputExpenseLedgers.Select(l => new LedgerCreation()
                            {
                                Name = l,
                                Parent = "expenses"
                            })).ToList();
                            createLedger = createLedger.Union(invalidInputTaxLedgers.Select(l => new LedgerCreation()
                            {
                                Name = l,
                                Parent = "other_current_liability"
                            })).ToList();
                            // The form receives the shared metadata and configuration, so ledgers
                            // it creates go to the same organisation.
                            var createPurchaseIGSTLedgerForm = new ZohoCreateNewLedgerForm(uiHelper, EntityMetadata, createLedger, ZohoConfiguration);
                            // Subscribed before Show, so a creation finished right away still
                            // refreshes this form.
                            createPurchaseIGSTLedgerForm.NewLedgerCreated += CreateSalesPartyNameLedgersForm_NewLedgerCreated;
                            createPurchaseIGSTLedgerForm.Show();
                            // Returns false even after the user agrees, so an Upload stops here.
                            // The creation form runs non-modally, and its NewLedgerCreated event
                            // refreshes the ledger lists once ledgers exist.
                            return false;
                        }
                    }
                    // Reached for failures with no missing names and when the user declines
                    // creation; the shared data-error text or a missing-header message is shown.
                    ShowErrorMessage(validatonErrorMessage, true);
                    return false;
                }
                // On the Upload path no popup appears, and success just lets the upload continue.
                if (showSuccessPopUp)
                {
                    ShowSuccessMessage("Verification process is completed successfully. No Error found.");
                }
                return true;
            }
            catch (BlankColumnNameException blankColumnNameException)
            {
                // Typed exceptions are logged and rethrown so the button handlers can show their
                // specific messages.
                var errorMessage = $"Blank column exist in input data table. Exception: {ExceptionUtility.GetExceptionDetail(blankColumnNameException)}";
                _logger.Error(errorMessage);
                throw;
            }
            catch (DuplicateColumnException duplicateColumnException)
            {
                var errorMessage = $"Duplicate column exist in input data table. Exception: {ExceptionUtility.GetExceptionDetail(duplicateColumnException)}";
                _logger.Error(errorMessage);
                throw;
            }
            catch (Exception ex)
            {
                // Other exceptions are rethrown too; each button handler shows the generic dialog.
                _logger.Error($"Exception while populating the result datatable. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Sends one row to Zoho as an invoice. A row that succeeds keeps whatever Status and
        /// comments it already had, since nothing is written on success.
        /// </summary>
        private void Upload(DataRow row)
        {
            try
            {
                // A new business-layer object per row; no state is shared between uploads.
                var zohoInvoiceBL = new ZohoInvoiceBl();
                zohoInvoiceBL.CreateZohoInvoice(this.ZohoConfiguration, row);
            }
            catch (Exception ex)
            {
                // A failure marks only this row. The exception text becomes its StatusComments,
                // which is shown in the sheet and written to the result CSV.
                var errorMessage = $"Exception while uploading the data into Zoho. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                row["StatusComments"] = errorMessage;
                row["Status"] = "Failed";
                _logger.Error(errorMessage);
            }
        }
        /// <summary>
        /// Attaches the sorted contact names as a dropdown on the Customer_Name data cells of the
        /// template file.
        /// </summary>
        private void SetCustomerNameDropdownValues()
        {
            try
            {
                // Without cached contacts the template's existing list stays.
                if (!ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    return;
                }
                using (ExcelEngine xlEngine = new ExcelEngine())
                {
                    IApplication xlApplication = xlEngine.Excel;
                    xlApplication.DefaultVersion = ExcelVersion.Excel2016;

                    //Open the Template File
                    xlApplication.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook xlWorkbook = xlApplication.Workbooks[0];
                    IWorksheet activeSheet = xlWorkbook.Worksheets[0];
                    // The range starts at the first data row, so the name row keeps its header
                    // text free of validation.
                    int itemNameRowIndex = actualDataStartRow;
                    // Taken from the live grid, so the range covers as many rows as the control
                    // has now; rows added by scrolling later are outside it.
                    int sheetRowCount = salesSpreadSheet.ActiveGrid.RowCount;
                    int itemNameColumnIndex = -1;
                    if (sheetRowCount > 0)
                    {
                        //Set the column index of the Master Sheet
                        int columnsCount = activeSheet.UsedRange.Columns.Count();
                        for (int colIndex = 1; colIndex < columnsCount; colIndex++)
                        {
                            // The Customer_Name column is found by its row-2 name,
                            // case-insensitively, in the template file.
                            if ("Customer_Name".ToUpper().Equals(activeSheet.Range[(actualDataStartRow - 1), colIndex].Value.ToUpper()))
                            {
                                itemNameColumnIndex = colIndex;
                                break;
                            }
                        }
                    }
                    if (itemNameColumnIndex != -1)
                    {
                        // The customer list is attached to every data row from row 3 to the grid's
                        // row count at the time this runs.
                        IDataValidation dataValidation = activeSheet.Range[itemNameRowIndex, itemNameColumnIndex, sheetRowCount, itemNameColumnIndex].DataValidation;
                        // Contact names only; GSTIN and State stay in the maps used for auto-fill.
                        List<string> ledgerList = ledgersMap["SalesPartyNameLedgers"].Select(l => l.Name).ToList();
                        ledgerList.Sort();
                        if (xlWorkbook.Worksheets.Where(w => "SALES_PARTYNAME_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            xlWorkbook.Worksheets.Create("SALES_PARTYNAME_LEDGERS");
                        }
                        IWorksheet partyNameLedgersSheet = xlWorkbook.Worksheets["SALES_PARTYNAME_LEDGERS"];
                        partyNameLedgersSheet.Clear();
                        partyNameLedgersSheet.Visibility = WorksheetVisibility.Hidden;
                        if (ledgerList.Count > 0)
                        {
                            //Insert List Type
                            var ledgerRange = partyNameLedgersSheet.Range;
                            int rowNo = 0;
                            foreach (string ledger in ledgerList)
                            {
                                ledgerRange[(++rowNo), 1].Value = ledger;
                            }
                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = partyNameLedgersSheet.UsedRange;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            // With the error box off, names not in the list can still be typed;
                            // verification and the runtime check then mark them.
                            dataValidation.ShowErrorBox = false;
                        }
                    }
                    xlWorkbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting customer name dropdown values. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Fills the footer from the result table rather than the sheet, so it counts only the rows
        /// the loader read.
        /// </summary>
        private void PopulateSummary()
        {
            try
            {
                if (this.ResultDataTable != null)
                {
                    // Example: a table of 25 rows shows "Total Records: 25".
                    lblTotalRecord.Text = $"Total Records: {this.ResultDataTable.Rows.Count.ToString()}";
                    decimal totalAmount = 0;
                    if (ResultDataTable.Columns.Contains("Total"))
                    {
                        foreach (DataRow dr in this.ResultDataTable.Rows)
                        {
                            decimal amount;
                            // Blank or non-numeric totals are skipped, so they add nothing to the
                            // footer amount.
                            if (dr["Total"] != null && !string.IsNullOrWhiteSpace(dr["Total"].ToString())
                                && decimal.TryParse(dr["Total"].ToString(), out amount)
                                )
                            {
                                totalAmount = totalAmount + amount;
                            }
                        }
                    }
                    // Currency formatting is left to the string utility's local currency helper.
                    var localCurrencyData = stringUtility.GetLocalCurrencyData(totalAmount);
                    lblTotalAmount.Text = $"Total Amount: {localCurrencyData}";
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating summary. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Refetches only lists that are already cached, rebuilds the customer, sales, tax and
        /// expense dropdowns, and re-runs the ledger check so comments reflect the new ledgers. The
        /// check's result is not used here.
        /// </summary>
        private void CreateSalesPartyNameLedgersForm_NewLedgerCreated(object sender, EventArgs e)
        {
            // Runs when the new-ledger form reports creation. Exceptions are rethrown from the
            // event handler after logging.
            try
            {
                // Only lists already present are fetched again. Rounding-off ledgers are not
                // refreshed here.
                if (ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    var contactBL = new ZohoContactBl();
                    ledgersMap["SalesPartyNameLedgers"] = contactBL.GetZohoContacts(ZohoConfiguration);
                }
                if (ledgersMap.ContainsKey("SalesLedger"))
                {
                    var ledgerBL = new ZohoLedgerBl();
                    ledgersMap["SalesLedger"] = ledgerBL.GetSalesLedger(ZohoConfiguration);
                }
                if (ledgersMap.ContainsKey("SalesAndExpenseLedger"))
                {
                    var ledgerBL = new ZohoLedgerBl();
                    ledgersMap["SalesAndExpenseLedger"] = ledgerBL.GetSalesAndExpenseLedger(ZohoConfiguration);
                }
                if (ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    var ledgerBL = new ZohoLedgerBl();
                    ledgersMap["ExpenseLedgers"] = ledgerBL.GetExpenseLedgers(ZohoConfiguration);
                }
                if (ledgersMap.ContainsKey("TaxLedger"))
                {
                    var ledgerBL = new ZohoLedgerBl();
                    ledgersMap["TaxLedger"] = ledgerBL.GetAllSalesTaxesLedgers(ZohoConfiguration);
                }
                // The dropdowns are rebuilt in the template file, but the open sheet is not
                // reopened, so it shows the new lists only after the next Open.
                SetCustomerNameDropdownValues();
                SetSalesLedgerNameDropdownValues();
                SetTaxDropdownValues();
                SetExpenseDropdownValues();
                // Updates customer-cell notes on the open sheet, which does reflect the new
                // contacts at once.
                HighlightMissingCustomerNames();
                ValidationInputLedgers();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while reloading purchase party name ledgers after creating new ledgers successfully. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Runs for every Open: the initial load, the toggle, reset and the failed-entry reload.
        /// </summary>
        private void SalesSpreadSheet_WorkbookLoaded(object sender, WorkbookLoadedEventArgs args)
        {
            try
            {
                if (salesSpreadSheet.Workbook != null && salesSpreadSheet.Workbook.Worksheets != null && salesSpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    // The first sheet is made active because all header scans read the active
                    // sheet.
                    salesSpreadSheet.ActiveSheet = salesSpreadSheet.Workbook.Worksheets[0];
                }
                // The setup steps run for every workbook with at least one sheet.
                if (args.GridCollection != null && args.GridCollection.Count > 0)
                {
                    // Status colours are reset before data rules and events are set up.
                    ResetStatusColumnBackColor();
                    // Date and decimal rules cover every grid row present when the workbook loads.
                    SetDataTypeOnSheet();
                    // Events are attached after every Open.
                    SetCellEvents();
                    SetNumberFormat();
                    // The import runs last, so imported cells fall under the rules and formats
                    // already applied.
                    LoadSalesEntities();
                }
            }
            catch (Exception ex)
            {
                var errorMessage = $"Excetpion while handling workbook loaded event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }
        /// <summary>
        /// Maps each tax ledger name in the sheet to its 1-based column. The import uses the map to
        /// place tax amounts.
        /// </summary>
        private Dictionary<string, int> GetTaxColumnsInSheet()
        {
            try
            {
                Dictionary<string, int> colNamesAndIndexes = new Dictionary<string, int>();
                if (salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return colNamesAndIndexes;
                }
                int columnsCount = salesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int colIndex = 0; colIndex < columnsCount; colIndex++)
                {
                    // A row-1 label "Duties and Taxes" marks a tax column, keyed by its row-2
                    // ledger name. If two columns share a name, the last index is kept.
                    if ("Duties and Taxes".Equals(salesSpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                    {
                        // Example: a "Duties and Taxes" label at scan position 7 with the name
                        // "CGST" below it stores CGST → 8.
                        colNamesAndIndexes[salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText] = colIndex + 1;
                    }
                }
                return colNamesAndIndexes;
            }
            catch (Exception ex)
            {
                _logger.Error($"Excetpion while lgetting all tax columns. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Same mapping for columns labelled "Sales" in row 1.
        /// </summary>
        private Dictionary<string, int> GetSalesColumnsInSheet()
        {
            try
            {
                Dictionary<string, int> colNamesAndIndexes = new Dictionary<string, int>();
                if (salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return colNamesAndIndexes;
                }
                int columnsCount = salesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int colIndex = 0; colIndex < columnsCount; colIndex++)
                {
                    // A row-1 label "Sales" marks a sales ledger column, keyed by its row-2 name;
                    // the last duplicate wins.
                    if ("Sales".Equals(salesSpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                    {
                        // Example: "Sales" at scan position 5 with the name "Domestic Sales" gives
                        // Domestic Sales → 6.
                        colNamesAndIndexes[salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText] = colIndex + 1;
                    }
                }
                return colNamesAndIndexes;
            }
            catch (Exception ex)
            {
                _logger.Error($"Excetpion while lgetting all sales columns. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Lists tax names used by the imported invoices that have no column yet, so the import can
        /// insert them.
        /// </summary>
        private List<string> GetMissingTaxLedgerColumns()
        {
            try
            {
                // Keys are the name-row texts of existing tax columns.
                List<string> alreadyExitingcolNames = this.GetTaxColumnsInSheet().Keys.ToList();
                List<string> missingColNames = new List<string>();
                // Collects each tax name once, in first-seen order, skipping names already present
                // as columns. Names compare case-sensitively.
                foreach (var invoice in SalesEntities)
                {
                    if (invoice != null && invoice.TaxEntities != null && invoice.TaxEntities.Any())
                    {
                        foreach (var taxEntity in invoice.TaxEntities)
                        {
                            if (taxEntity != null
                                && !string.IsNullOrWhiteSpace(taxEntity.TaxName)
                                && !alreadyExitingcolNames.Contains(taxEntity.TaxName)
                                && !missingColNames.Contains(taxEntity.TaxName)
                                )
                            {
                                missingColNames.Add(taxEntity.TaxName);
                            }
                        }
                    }
                }
                return missingColNames;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting missing tax ledger columns. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Same collection for sales ledger names of imported invoices.
        /// </summary>
        private List<string> GetMissingSalesLedgerColumns()
        {
            try
            {
                List<string> alreadyExitingcolNames = this.GetSalesColumnsInSheet().Keys.ToList();
                List<string> missingColNames = new List<string>();
                // Same collection for sales ledger names: once each, first-seen order,
                // case-sensitive, skipping existing columns.
                foreach (var invoice in SalesEntities)
                {
                    if (invoice != null)
                    {
                        foreach (var salesLedgerEntity in invoice.SalesLedgerEntities)
                        {
                            if (salesLedgerEntity != null
                                && !string.IsNullOrWhiteSpace(salesLedgerEntity.SalesLedgerName)
                                && !alreadyExitingcolNames.Contains(salesLedgerEntity.SalesLedgerName)
                                && !missingColNames.Contains(salesLedgerEntity.SalesLedgerName)
                                )
                            {
                                missingColNames.Add(salesLedgerEntity.SalesLedgerName);
                            }
                        }
                    }
                }
                return missingColNames;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting missing sales ledger columns. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Gives the insertion point for new tax columns.
        /// </summary>
        private int GetLastTaxLedgerIndex()
        {
            try
            {
                var index = -1;
                if (salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    // An empty sheet returns -1, not 0. The add method returns early in that case
                    // and never uses it.
                    return index;
                }
                int columnsCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int colIndex = 0; colIndex < columnsCount; colIndex++)
                {
                    if ("Duties and Taxes".Equals(salesSpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                    {
                        index = colIndex + 1;
                    }
                }
                // Returns the column just right of the last "Duties and Taxes" column, where a new
                // one is inserted. Example: a last tax column at 1-based 8 returns 9. With no tax
                // column it returns 0.
                return index + 1;
            }
            catch (Exception ex)
            {
                _logger.Error($"Excpetion while getting last tax ledger index. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Gives the insertion point for new sales columns.
        /// </summary>
        private int GetLastSalesLedgerIndex()
        {
            try
            {
                var index = -1;
                if (salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return index;
                }
                int columnsCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int colIndex = 0; colIndex < columnsCount; colIndex++)
                {
                    if ("Sales".Equals(salesSpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                    {
                        index = colIndex + 1;
                    }
                }
                // Same rule for the "Sales" group: one past its last column, or 0 when there is
                // none.
                return index + 1;
            }
            catch (Exception ex)
            {
                _logger.Error($"Excpetion while getting last tax ledger index. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Inserts one column per missing tax name right after the tax group. It labels each column
        /// and copies styles from its left neighbour on every used row, then returns the new
        /// name-to-column map.
        /// </summary>
        private Dictionary<string, int> AddMissingTaxLedgerColumns()
        {
            try
            {
                Dictionary<string, int> newColumnNameAndIndexdMap = new Dictionary<string, int>();
                var missingColumns = GetMissingTaxLedgerColumns();
                // Counted before any insertion; inserted columns do not change the row count.
                int rowCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowCount == 0)
                {
                    return newColumnNameAndIndexdMap;
                }
                // Taken once; later insertions advance it locally instead of rescanning.
                var newLedgerIndex = GetLastTaxLedgerIndex();
                foreach (string colName in missingColumns)
                {
                    // Every column to the right shifts by one, so any index recorded earlier for
                    // those columns is now one too low.
                    salesSpreadSheet.ActiveSheet.InsertColumn(newLedgerIndex);
                    // Header styles are copied from the left neighbour, which belongs to the same
                    // group.
                    salesSpreadSheet.ActiveSheet.Range[1, newLedgerIndex].CellStyle = salesSpreadSheet.ActiveSheet.Range[1, newLedgerIndex - 1].CellStyle;
                    // Labelled so later scans and dropdowns treat the column as part of the tax
                    // group.
                    salesSpreadSheet.ActiveSheet.Range[1, newLedgerIndex].Value = "Duties and Taxes";
                    salesSpreadSheet.ActiveGrid.InvalidateCell(1, newLedgerIndex);
                    salesSpreadSheet.ActiveSheet.Range[2, newLedgerIndex].CellStyle = salesSpreadSheet.ActiveSheet.Range[2, newLedgerIndex - 1].CellStyle;
                    salesSpreadSheet.ActiveSheet.Range[2, newLedgerIndex].Value = colName;
                    salesSpreadSheet.ActiveGrid.InvalidateCell(2, newLedgerIndex);
                    for (int rowIndex = 1; rowIndex <= rowCount; rowIndex++)
                    {
                        salesSpreadSheet.ActiveSheet.Range[rowIndex, newLedgerIndex].CellStyle = salesSpreadSheet.ActiveSheet.Range[rowIndex, newLedgerIndex - 1].CellStyle;
                    }
                    // Example: last tax column 8 with CGST and SGST missing puts CGST in 9 and
                    // SGST in 10.
                    newColumnNameAndIndexdMap[colName] = newLedgerIndex;
                    // Each further new column goes right of the one just inserted, so new ledgers
                    // keep the order in which they were collected.
                    newLedgerIndex++;
                }
                return newColumnNameAndIndexdMap;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while adding missing purchase ledger columns. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Same insertion for sales ledger names after the Sales group.
        /// </summary>
        private Dictionary<string, int> AddMissingSalesLedgerColumns()
        {
            try
            {
                Dictionary<string, int> newColumnNameAndIndexdMap = new Dictionary<string, int>();
                var missingColumns = GetMissingSalesLedgerColumns();
                int rowCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowCount == 0)
                {
                    return newColumnNameAndIndexdMap;
                }
                var newLedgerIndex = GetLastSalesLedgerIndex();
                foreach (string colName in missingColumns)
                {
                    // Inserting here moves the tax group and Total right, which is why tax indexes
                    // are collected only after this.
                    salesSpreadSheet.ActiveSheet.InsertColumn(newLedgerIndex);
                    salesSpreadSheet.ActiveSheet.Range[1, newLedgerIndex].CellStyle = salesSpreadSheet.ActiveSheet.Range[1, newLedgerIndex - 1].CellStyle;
                    salesSpreadSheet.ActiveSheet.Range[1, newLedgerIndex].Value = "Sales";
                    salesSpreadSheet.ActiveGrid.InvalidateCell(1, newLedgerIndex);
                    salesSpreadSheet.ActiveSheet.Range[2, newLedgerIndex].CellStyle = salesSpreadSheet.ActiveSheet.Range[2, newLedgerIndex - 1].CellStyle;
                    salesSpreadSheet.ActiveSheet.Range[2, newLedgerIndex].Value = colName;
                    salesSpreadSheet.ActiveGrid.InvalidateCell(2, newLedgerIndex);
                    for (int rowIndex = 1; rowIndex <= rowCount; rowIndex++)
                    {
                        salesSpreadSheet.ActiveSheet.Range[rowIndex, newLedgerIndex].CellStyle = salesSpreadSheet.ActiveSheet.Range[rowIndex, newLedgerIndex - 1].CellStyle;
                    }
                    newColumnNameAndIndexdMap[colName] = newLedgerIndex;
                    newLedgerIndex++;
                }
                return newColumnNameAndIndexdMap;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while adding missing purchase ledger columns. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Writes each imported invoice into one sheet row, using freshly scanned header positions
        /// and the ledger column maps built by LoadSalesEntities.
        /// </summary>
        private void PopulateSalesFromImportedData(Dictionary<string, int> taxLedgersNamesAndIndexes, Dictionary<string, int> salesLedgerNamesAndIndexes)
        {
            try
            {
                if (salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                // Indexes are reset so only headers present now are used.
                voucherTypeColumnIndex = -1;
                invoiceDateColumnIndex = -1;
                invoiceNumberColumnIndex = -1;
                customerNameColumnIndex = -1;
                customerGstInColumnIndex = -1;
                placeOfSupplyColumnIndex = -1;
                narrationColumnIndex = -1;
                totalColumnIndex = -1;
                int columnsCount = salesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                // The else-if chain lets a column match at most one header.
                for (int colIndex = 0; colIndex < columnsCount; colIndex++)
                {
                    if ("Voucher_Type".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        voucherTypeColumnIndex = colIndex + 1;
                    }
                    else if ("Invoice_Date".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        invoiceDateColumnIndex = colIndex + 1;
                    }
                    else if ("Invoice_Number".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        invoiceNumberColumnIndex = colIndex + 1;
                    }
                    else if ("Customer_Name".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        customerNameColumnIndex = colIndex + 1;
                    }
                    else if ("Customer_GSTIN".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        customerGstInColumnIndex = colIndex + 1;
                    }
                    else if ("Place_of_Supply".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        placeOfSupplyColumnIndex = colIndex + 1;
                    }
                    else if ("Narration".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        narrationColumnIndex = colIndex + 1;
                    }
                    else if ("Total".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        totalColumnIndex = colIndex + 1;
                    }
                }
                // All eight columns must exist; otherwise nothing is written and the sheet stays
                // unchanged without any message.
                if (voucherTypeColumnIndex != -1
                    && invoiceDateColumnIndex != -1
                    && invoiceNumberColumnIndex != -1
                    && customerNameColumnIndex != -1
                    && customerGstInColumnIndex != -1
                    && placeOfSupplyColumnIndex != -1
                    && narrationColumnIndex != -1
                    && totalColumnIndex != -1
                    )
                {
                    // Rows are written from row 3 down without checking for existing data.
                    var salesRowIndex = actualDataStartRow;
                    // One invoice per row, starting at row 3, in list order.
                    foreach (var salesEntity in SalesEntities)
                    {
                        // Null text becomes an empty string, leaving the cell blank.
                        salesSpreadSheet.ActiveSheet.Range[salesRowIndex, voucherTypeColumnIndex].Value = salesEntity.VoucherType ?? string.Empty;
                        salesSpreadSheet.ActiveGrid.InvalidateCell(salesRowIndex, voucherTypeColumnIndex);
                        // Written as dd-MMM-yy, the format the verification comment asks for. A
                        // missing date leaves the cell blank, which fails verification.
                        salesSpreadSheet.ActiveSheet.Range[salesRowIndex, invoiceDateColumnIndex].Value = salesEntity.InvoiceDate?.ToString("dd-MMM-yy") ?? string.Empty;
                        salesSpreadSheet.ActiveGrid.InvalidateCell(salesRowIndex, invoiceDateColumnIndex);
                        salesSpreadSheet.ActiveSheet.Range[salesRowIndex, invoiceNumberColumnIndex].Value = salesEntity.InvoiceNumber ?? string.Empty;
                        salesSpreadSheet.ActiveGrid.InvalidateCell(salesRowIndex, invoiceNumberColumnIndex);
                        salesSpreadSheet.ActiveSheet.Range[salesRowIndex, customerNameColumnIndex].Value = salesEntity.CustomerName ?? string.Empty;
                        salesSpreadSheet.ActiveGrid.InvalidateCell(salesRowIndex, customerNameColumnIndex);
                        salesSpreadSheet.ActiveSheet.Range[salesRowIndex, customerGstInColumnIndex].Value = salesEntity.CustomerGstIn ?? string.Empty;
                        salesSpreadSheet.ActiveGrid.InvalidateCell(salesRowIndex, customerGstInColumnIndex);
                        salesSpreadSheet.ActiveSheet.Range[salesRowIndex, placeOfSupplyColumnIndex].Value = salesEntity.PlaceOfSupply ?? string.Empty;
                        salesSpreadSheet.ActiveGrid.InvalidateCell(salesRowIndex, placeOfSupplyColumnIndex);
                        salesSpreadSheet.ActiveSheet.Range[salesRowIndex, narrationColumnIndex].Value = salesEntity.Narration ?? string.Empty;
                        salesSpreadSheet.ActiveGrid.InvalidateCell(salesRowIndex, narrationColumnIndex);
                        // Invoices without tax entities write no tax cells.
                        if (salesEntity.TaxEntities != null)
                        foreach (var purchaseIGSTEntity in salesEntity.TaxEntities)
                        {
                            // Every tax and sales ledger name used by the entities must be in
                            // these maps, which LoadSalesEntities builds from the columns it
                            // inserts and finds.
                            int purchaseIGSTTAxLedgerIndex = taxLedgersNamesAndIndexes[purchaseIGSTEntity.TaxName];
                            // The map lookup throws KeyNotFoundException for a tax name without a
                            // column.
                            salesSpreadSheet.ActiveSheet.Range[salesRowIndex, purchaseIGSTTAxLedgerIndex].Value = purchaseIGSTEntity.TaxAmount.ToString() ?? string.Empty;
                            salesSpreadSheet.ActiveGrid.InvalidateCell(salesRowIndex, purchaseIGSTTAxLedgerIndex);
                        }
                        foreach (var salesLedger in salesEntity.SalesLedgerEntities)
                        {
                            // The sales ledger amount goes to the column found or inserted for its
                            // name.
                            int purchaseLedgerIndex = salesLedgerNamesAndIndexes[salesLedger.SalesLedgerName];
                            salesSpreadSheet.ActiveSheet.Range[salesRowIndex, purchaseLedgerIndex].Value = salesLedger.Amount.ToString() ?? string.Empty;
                            salesSpreadSheet.ActiveGrid.InvalidateCell(salesRowIndex, purchaseLedgerIndex);
                        }
                        // The imported Total is written as given, and verification later checks it
                        // against the ledger cells of the same row.
                        salesSpreadSheet.ActiveSheet.Range[salesRowIndex, totalColumnIndex].Value = salesEntity.TotalAmount.ToString() ?? string.Empty;
                        salesSpreadSheet.ActiveGrid.InvalidateCell(salesRowIndex, totalColumnIndex);
                        // One row per invoice, in list order.
                        salesRowIndex++;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating sales with inventory from imported data. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Imports the passed-in invoices when a workbook opens: adds missing ledger columns, fills
        /// the rows and saves the template.
        /// </summary>
        private void LoadSalesEntities()
        {
            try
            {
                // With no entities this does nothing, which is the normal case for a plain sales
                // entry.
                if (SalesEntities != null && SalesEntities.Any())
                {
                    _logger.Info("Start importing the sales data.");
                    // Sales ledger columns are inserted before tax ledger columns. The sales
                    // indexes collected here stay correct only if the tax insertions below land to
                    // their right.
                    var salesLedgerNamesAndIndexes = this.AddMissingSalesLedgerColumns();
                    // Read after the insertions, so it also sees the new columns; their entries
                    // are overwritten with the same index.
                    var alreadyExistingSalesLedgerNamesAndIndexes = this.GetSalesColumnsInSheet();
                    // Indexes of ledgers already present are merged with the newly inserted ones,
                    // so every imported ledger name resolves to a column.
                    foreach (var ledgerName in alreadyExistingSalesLedgerNamesAndIndexes.Keys)
                    {
                        salesLedgerNamesAndIndexes[ledgerName] = alreadyExistingSalesLedgerNamesAndIndexes[ledgerName];
                    }

                    Dictionary<string, int> taxLedgersNamesAndIndexes = this.AddMissingTaxLedgerColumns();
                    var alreadyExistingTaxLedgerNamesAndIndexes = this.GetTaxColumnsInSheet();
                    foreach (var ledgerName in alreadyExistingTaxLedgerNamesAndIndexes.Keys)
                    {
                        taxLedgersNamesAndIndexes[ledgerName] = alreadyExistingTaxLedgerNamesAndIndexes[ledgerName];
                    }

                    // Columns now exist for every ledger name the invoices use.
                    PopulateSalesFromImportedData(taxLedgersNamesAndIndexes, salesLedgerNamesAndIndexes);
                    // Saved to the file the toggle selects, so an import replaces that template's
                    // contents.
                    salesSpreadSheet.SaveAs(this.CsvTemplateFilePath);

                    // Above 950 imported invoices, the filled sheet is also saved as a separate
                    // file in the Import folder, and its data rows are then cleared from the
                    // on-screen sheet. The template saved just above still holds them.
                    if (SalesEntities.Count > IntegerConstant.MaxRowCapacity)
                    {
                        // Large imports go to the Import folder under the application data folder.
                        string saveFilePath = Path.Combine(this.AppDataFolder, "Import");
                        string filename = "Sales_" + System.DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                        saveFilePath = Path.Combine(saveFilePath, filename);
                        salesSpreadSheet.SaveAs(saveFilePath);
                        var dialogResult = MessageBox.Show("Purchase Import Sheet is successfully created at " + saveFilePath + ".. Do you want to Open it?",
                            "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                        if (dialogResult == DialogResult.Yes)
                        {
                            DiagnosticsProcess.Start(saveFilePath);
                        }

                        // Example: 1000 entities clear rows 3 to 1003 of the first worksheet
                        // across the used columns.
                        int columnsCount = salesSpreadSheet.Workbook.Worksheets[0].UsedRange.Columns.Count();
                        int rowsCount = salesSpreadSheet.ActiveGrid.RowCount;
                        salesSpreadSheet.Workbook.Worksheets[0].Range[actualDataStartRow, 1, (actualDataStartRow + SalesEntities.Count), columnsCount].Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Excetpion while loading sales entities. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Attaches the handlers that carry the runtime checks, row shortcuts, scroll growth and
        /// column-insert labelling.
        /// </summary>
        private void SetCellEvents()
        {
            try
            {
                // BeginEdit blocks edits to the status columns. EndEdit, value-change and paste
                // run the runtime checks.
                salesSpreadSheet.ActiveGrid.CurrentCellBeginEdit += this.ActiveGrid_CurrentCellBeginEdit;
                salesSpreadSheet.ActiveGrid.CurrentCellEndEdit += this.ActiveGrid_CurrentCellEndEdit;
                salesSpreadSheet.ActiveSheet.CellValueChanged += this.ActiveSheet_CellValueChanged;
                salesSpreadSheet.CopyPaste.Pasted += this.CopyPaste_Pasted;
                salesSpreadSheet.ActiveGrid.PreviewKeyDown += this.ActiveGrid_PreviewKeyDown;
                // Grows the sheet as the user scrolls near its end.
                salesSpreadSheet.ActiveGrid.VScrollBar.ValueChanged += this.VScrollBar_ValueChanged;
                // Gives an inserted column the group label of the group it was inserted into.
                salesSpreadSheet.ActiveGrid.Model.ColumnsInserted += Model_ColumnsInserted;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting read only columns in sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Runs on the grid model's insert event, so the row-1 label is set right after the column
        /// appears.
        /// </summary>
        private void Model_ColumnsInserted(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.GridRangeInsertedEventArgs e)
        {
            try
            {
                // Walks left from the inserted column to the nearest non-blank row-1 label and
                // copies it, so a column inserted inside a group joins that group. Example:
                // inserting column 8 right of a "Sales" column 7 labels column 8 "Sales".
                for (int colIndex = e.InsertAt; colIndex > 0; colIndex--)
                {
                    // Starts at the inserted column itself and moves left until it finds a label.
                    if (!string.IsNullOrWhiteSpace(salesSpreadSheet.ActiveSheet.Range[1, colIndex].Value))
                    {
                        salesSpreadSheet.ActiveSheet.Range[1, e.InsertAt].Value = salesSpreadSheet.ActiveSheet.Range[1, colIndex].Value;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                var errorMessage = $"Exception while handling inserted columns event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }
        /// <summary>
        /// Keeps blank rows available as the user scrolls down.
        /// </summary>
        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                int _gridRowInsert = Convert.ToInt32("500");
                int _gridRowBuffer = Convert.ToInt32("20");
                int index;
                double y;
                salesSpreadSheet.ActiveGrid.ScrollRows.GetScrollLineIndex(out index, out y);
                // When the view comes within 20 rows of the end, 500 rows are added to both the
                // worksheet and the grid model so their sizes stay equal. Validation and number
                // formats are then reapplied to every row, including the new ones.
                if (salesSpreadSheet.ActiveGrid.ScrollRows.GetNextScrollLineIndex(index) >= salesSpreadSheet.ActiveGrid.RowCount - _gridRowBuffer)
                {
                    // The worksheet and the grid model get the same insertion, so their row counts
                    // stay equal.
                    salesSpreadSheet.ActiveSheet.InsertRow(salesSpreadSheet.ActiveGrid.RowCount, _gridRowInsert);
                    salesSpreadSheet.ActiveGrid.Model.InsertRows(salesSpreadSheet.ActiveGrid.RowCount, _gridRowInsert);
                    // Rules and formats are reapplied to every row, so the work grows with the
                    // sheet size.
                    SetDataTypeOnSheet();
                    SetNumberFormat();
                    this.salesSpreadSheet.Invalidate();
                }
            }
            catch (Exception ex)
            {
                var errorMessage = $"Exception while handling vsscroll bar value changed event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }
        /// <summary>
        /// Adds row insert, row delete and copy-from-above shortcuts to the grid.
        /// </summary>
        private void ActiveGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                // Either of two KeyData values triggers the row insert.
                if (e.KeyData == (Keys.Control | Keys.Shift | Keys.Space | Keys.Back | Keys.RButton | Keys.LButton | Keys.ShiftKey | Keys.F17)
                    || e.KeyData == (Keys.Control | Keys.Shift | Keys.Add))
                {
                    // Ctrl+Shift+Add inserts a row above the current one. The sheet and the grid
                    // model are changed together so their row counts stay aligned.
                    salesSpreadSheet.ActiveSheet.InsertRow(salesSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    // The grid model gets the same insertion at the same row.
                    salesSpreadSheet.ActiveGrid.Model.InsertRows(salesSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }
                if (e.KeyData == (Keys.Control | Keys.Shift | Keys.Space | Keys.Back | Keys.RButton | Keys.MButton | Keys.ShiftKey | Keys.F17)
                    || e.KeyData == (Keys.Control | Keys.Shift | Keys.Subtract))
                {
                    // Ctrl+Shift+Subtract removes the current row from both the sheet and the grid
                    // model.
                    salesSpreadSheet.ActiveSheet.DeleteRow(salesSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    // The grid model loses the same row as the sheet.
                    salesSpreadSheet.ActiveGrid.Model.RemoveRows(salesSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }
                if (e.KeyData == (Keys.Alt | Keys.D))
                {
                    // Row and column of the current cell.
                    int rowIndex = salesSpreadSheet.ActiveGrid.CurrentCell.RowIndex;
                    int columnIndex = salesSpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;
                    // Alt+D copies the value of the cell above; row 1 has nothing above it.
                    if (rowIndex > 1)
                    {
                        // The stored value is copied, not the formatted text.
                        string preValue = salesSpreadSheet.ActiveSheet.Range[(rowIndex - 1), columnIndex].Value;
                        salesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = preValue;
                        this.salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMessage = $"Exception while handling preview key down event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }
        /// <summary>
        /// Runs the runtime checks for one changed cell.
        /// </summary>
        private void ActiveSheet_CellValueChanged(object sender, Syncfusion.XlsIO.Implementation.CellValueChangedEventArgs e)
        {
            try
            {
                // Does nothing unless runtime checks are ticked, and header rows are never
                // handled.
                if (!doRunTimeChecks)
                {
                    return;
                }
                // During a paste the Pasted handler processes the whole block. Changes caused by
                // this handler's own writes are also ignored.
                if (copyPasteEventTriggered || cellValueChangedEventTriggered)
                {
                    return;
                }
                // Header rows, row 1 and row 2, are never checked.
                if (e.Range.Row < actualDataStartRow)
                {
                    return;
                }
                // Skips events where the value did not change, including rewriting a cell with the
                // same value.
                if (object.Equals(e.OldValue, e.NewValue))
                {
                    return;
                }

                // Set before any cell is written, so the writes below do not re-enter this
                // handler.
                cellValueChangedEventTriggered = true;
                // Status edits get a different caption; the same checks run for every column.
                if (statusColumnIndex.Equals(e.Range.Column) || statusCommentsColumnIndex.Equals(e.Range.Column))
                {
                    ShowProgressBar($"{"Refreshing Status Column"} for row # {e.Range.Row}", 1, isFullMessage: true);
                }
                else
                {
                    ShowProgressBar($"{"Data Validation is in progress"} for row # {e.Range.Row}.", 1, isFullMessage: true);
                }
                // One step fills the bar, which has a maximum of 1.
                IncrementProgressBarValue(1);
                // Header positions are re-read on every edit because columns may have been
                // inserted since the last scan.
                SetColumnIndexes();
                // A null new value, such as a cleared cell, is passed as empty text.
                string newValueText = e.NewValue != null ? e.NewValue.ToString() : string.Empty;
                // Each helper checks the column itself and returns at once for other columns.
                HighlightMissingCustomerName(e.Range.Row, e.Range.Column, newValueText);
                PopulateGstInAndPlaceOfSupplyFromCustomerName(e.Range.Row, e.Range.Column, newValueText);
                PopulateRunningSummary(e.Range.Row, e.Range.Column, newValueText);
                // Both footer values are recomputed from the sheet after every change.
                SetTotalRecords();
                SetFinalTotal();
                ResetProgressBar();
                // Cleared on success here, and in the catch block on failure.
                cellValueChangedEventTriggered = false;
            }
            catch (Exception ex)
            {
                cellValueChangedEventTriggered = false;
                ResetProgressBar();
                var errorMessage = $"Exception while handling active sheet value change event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }
        /// <summary>
        /// Runs the runtime checks for every cell of a pasted block.
        /// </summary>
        private void CopyPaste_Pasted(object sender, Syncfusion.Windows.Forms.Spreadsheet.Helpers.SpreadsheetPastedEventArgs e)
        {
            try
            {
                // Set before the early returns, so CellValueChanged ignores every cell written
                // while this runs. The finally block always clears it.
                copyPasteEventTriggered = true;
                // Pastes that start in the header rows are skipped.
                if (e.TargetRange.Top < actualDataStartRow)
                {
                    return;
                }
                if (!doRunTimeChecks)
                {
                    return;
                }
                // Only cell ranges are processed; whole-row or whole-column selections are not.
                if (e.TargetRange.IsCells)
                {
                    int startRow = e.TargetRange.Top;
                    int endRow = e.TargetRange.Bottom;
                    int startColumn = e.TargetRange.Left;
                    int endColumn = e.TargetRange.Right;
                    // The bar maximum is the number of pasted rows, though the loop below never
                    // advances it.
                    ShowProgressBar(isFullMessage: false, actionName: $"Data Validation is in progress", totalRecordsCount: (endRow - startRow) + 1);
                    // Refreshed once for the whole block instead of per cell.
                    SetColumnIndexes();
                    // Every cell of the pasted block is processed, with rows and columns
                    // inclusive. Example: a paste over rows 5 to 7 and columns 4 to 6 runs the
                    // checks on nine cells.
                    while (startRow <= endRow)
                    {
                        for (int chekingColIndex = startColumn; chekingColIndex <= endColumn; chekingColIndex++)
                        {
                            string valueCellValue = salesSpreadSheet.ActiveSheet.Range[startRow, chekingColIndex].DisplayText;
                            // Each cell's current display text is read, including values written
                            // by auto-fill for earlier cells of the row.
                            PopulateGstInAndPlaceOfSupplyFromCustomerName(startRow, chekingColIndex, valueCellValue);
                            HighlightMissingCustomerName(startRow, chekingColIndex, valueCellValue);
                            PopulateRunningSummary(startRow, chekingColIndex, valueCellValue);
                        }
                        startRow++;
                    }
                    // Footer values are computed once after the whole block.
                    SetTotalRecords();
                    SetFinalTotal();
                    ResetProgressBar();
                }
            }
            catch (Exception ex)
            {
                var errorMessage = $"Exception while handling paste event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
            finally
            {
                copyPasteEventTriggered = false;
            }
        }
        /// <summary>
        /// Runs the runtime checks when editing of a cell ends.
        /// </summary>
        private void ActiveGrid_CurrentCellEndEdit(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellEndEditEventArgs e)
        {
            try
            {
                // Applies the same three checks as CellValueChanged, using the value stored in the
                // cell after editing.
                if (!doRunTimeChecks)
                {
                    return;
                }
                if (e.RowcolumnIndex.RowIndex < actualDataStartRow)
                {
                    return;
                }
                // Status columns get a different caption; the same checks run either way.
                if (statusColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex) || statusCommentsColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex))
                {
                    ShowProgressBar($"{"Refreshing Status Column"} for row # {e.RowcolumnIndex.RowIndex}", 1, isFullMessage: true);
                }
                else
                {
                    ShowProgressBar($"{"Data Validation is in progress"} for row # {e.RowcolumnIndex.RowIndex}.", 1, isFullMessage: true);
                }
                IncrementProgressBarValue(1);
                // Rescans headers in case columns were inserted since the last edit.
                SetColumnIndexes();
                string newValue = salesSpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].Value;
                HighlightMissingCustomerName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);
                PopulateGstInAndPlaceOfSupplyFromCustomerName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);
                PopulateRunningSummary(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);
                // Both footer values are recomputed after the edit.
                SetTotalRecords();
                SetFinalTotal();
                ResetProgressBar();
            }
            catch (Exception ex)
            {
                var errorMessage = $"Exception while handling cell end edit event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }
        /// <summary>
        /// Fills GSTIN and place of supply from the contact maps when a Customer_Name cell changes.
        /// </summary>
        private void PopulateGstInAndPlaceOfSupplyFromCustomerName(int rowIndex, int colIndex, string newValue)
        {
            try
            {
                // Only edits in the Customer_Name column act; any other column is left untouched.
                if (customerNameColumnIndex.Equals(colIndex))
                {
                    // Lookups are exact and case-sensitive. Customers without a GSTIN are not in
                    // the map, so choosing one, or any unknown name, blanks both the GSTIN and
                    // place-of-supply cells.
                    if (!string.IsNullOrWhiteSpace(newValue)
                        && CustomerNameToGSTINMap.ContainsKey(newValue)
                        && CustomerNameToGSTINMap[newValue] != null)
                    {
                        // Defaults are replaced below when the contact has values.
                        var gstIn = string.Empty;
                        var placeOfSupply = string.Empty;
                        var customer = CustomerNameToGSTINMap[newValue];
                        gstIn = customer.PartyGSTIN;
                        // The customer's State is used as the place of supply.
                        placeOfSupply = customer.State;
                        // Example: a contact with GSTIN text G and State S writes G into
                        // Customer_GSTIN and S into Place_of_Supply.
                        if (!string.IsNullOrWhiteSpace(gstIn))
                        {
                            salesSpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value = gstIn;
                            salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerGstInColumnIndex);
                        }
                        else
                        {
                            salesSpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value = string.Empty;
                            salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerGstInColumnIndex);
                        }
                        if (!string.IsNullOrWhiteSpace(placeOfSupply))
                        {
                            salesSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = placeOfSupply;
                            salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                        }
                        else
                        {
                            salesSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                            salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                        }
                    }
                    else
                    {
                        salesSpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value = string.Empty;
                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerGstInColumnIndex);
                        salesSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating gstIn and place of supply from customer name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Updates the record count in the footer from the sheet.
        /// </summary>
        private void SetTotalRecords()
        {
            try
            {
                int sheetRowCount = salesSpreadSheet.ActiveGrid.RowCount;
                // Used-range width defines what counts as a blank row.
                int columnsCount = salesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                int totalRecordsCount = actualDataStartRow - 1;
                // Records the last non-blank row, so blank rows between invoices are counted.
                // Example: data in rows 3, 4 and 7 gives 7 - 3 + 1 = 5. An empty sheet leaves the
                // value at 2 and shows 0.
                for (int rowIndex = actualDataStartRow; rowIndex < (sheetRowCount + 1); rowIndex++)
                {
                    if (!salesSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnsCount].IsBlank)
                    {
                        totalRecordsCount = rowIndex;
                    }
                }
                // Example: the last non-blank row 7 gives 7 - 3 + 1 = 5 records.
                lblTotalRecord.Text = "Total Records: " + (totalRecordsCount - actualDataStartRow + 1).ToString();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting total records. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Updates the footer amount from all Total cells in the grid.
        /// </summary>
        private void SetFinalTotal()
        {
            try
            {
                int sheetRowCount = salesSpreadSheet.ActiveGrid.RowCount;
                if (sheetRowCount > 0)
                {
                    decimal totalAmount = 0;
                    // Sums every Total cell that parses in the whole grid. Unlike verification, it
                    // does not stop at a blank row.
                    for (int rowIndex = actualDataStartRow; rowIndex < (sheetRowCount + 1); rowIndex++)
                    {
                        decimal amount;
                        // Cells that do not parse, including blank ones, add nothing.
                        if (decimal.TryParse(salesSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].Value, out amount))
                        {
                            totalAmount = totalAmount + amount;
                        }
                    }
                    // The footer amount is formatted as local currency.
                    var localCurrencyData = stringUtility.GetLocalCurrencyData(totalAmount);
                    lblTotalAmount.Text = $"Total Amount: {localCurrencyData}";
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting total records. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Refreshes six header positions for the runtime checks. Only headers found are updated;
        /// indexes of headers not present keep their earlier values.
        /// </summary>
        private void SetColumnIndexes()
        {
            try
            {
                int columnsCount = salesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int colIndex = 0; colIndex < columnsCount; colIndex++)
                {
                    if ("Voucher_Type".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        salesChildVoucherTypeColumnIndex = colIndex + 1;
                    }
                    if ("Narration".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        narrationColumnIndex = colIndex + 1;
                    }
                    if ("Customer_GSTIN".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        customerGstInColumnIndex = colIndex + 1;
                    }
                    if ("Place_of_Supply".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        placeOfSupplyColumnIndex = colIndex + 1;
                    }
                    if ("Customer_Name".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        customerNameColumnIndex = colIndex + 1;
                    }
                    if ("Total".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        // Round-off is set together with Total, so the two stay adjacent.
                        roundOffColumnIndex = colIndex;
                        totalColumnIndex = colIndex + 1;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting column indexes. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Applies two-decimal display to the amount block.
        /// </summary>
        private void SetNumberFormat()
        {
            try
            {
                int totalRows = salesSpreadSheet.ActiveGrid.RowCount;
                int totalColumns = salesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int columnIndex = 0; columnIndex < totalColumns; columnIndex++)
                {
                    if ("Narration".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        narrationColumnIndex = columnIndex + 1;
                    }
                    if ("Total".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        totalColumnIndex = columnIndex + 1;
                    }
                }
                // Needs both edges of the amount block.
                if (narrationColumnIndex != -1 && totalColumnIndex != -1)
                {
                    // Applies "0.00" from the Narration column through Total, on rows from
                    // actualDataStartRow while below the grid's RowCount.
                    for (int rowIndex = actualDataStartRow; rowIndex < totalRows; rowIndex++)
                    {
                        for (int columnIndex = narrationColumnIndex; columnIndex <= totalColumnIndex; columnIndex++)
                        {
                            // "0.00" shows two decimals, so 1180.4 displays as 1180.40; the stored
                            // value is unchanged, but DisplayText reads show the formatted text.
                            salesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].NumberFormat = "0.00";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting number format. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Recomputes a row's round-off and Total after one of its ledger cells changes.
        /// </summary>
        private void PopulateRunningSummary(int currentRowIndex, int currentColumnIndex, string newValue)
        {
            try
            {
                // Only the gate uses this count.
                int sheetRowCount = salesSpreadSheet.ActiveGrid.RowCount;
                // Runs only for edits strictly between Narration and the round-off column. Editing
                // the round-off or Total cell therefore never recomputes them, and the typed value
                // is kept.
                if (narrationColumnIndex != -1
                    && roundOffColumnIndex != -1
                    && currentColumnIndex > narrationColumnIndex
                    && currentColumnIndex < roundOffColumnIndex
                    && !"Total".Equals(salesSpreadSheet.ActiveSheet.Range[1, currentColumnIndex].Value)
                    && sheetRowCount > 0)
                {
                    // Sum of the ledger cells to the left of the round-off column.
                    decimal totalAmount = 0;
                    // Unlike the verification sum, the round-off column is left out here because
                    // it is the output. The other cells are read as displayed, without rounding;
                    // only the edited cell goes through RoundingCellValue.
                    for (int colIndex = narrationColumnIndex; colIndex < roundOffColumnIndex; colIndex++)
                    {
                        decimal columnValue;
                        if (colIndex != currentColumnIndex && decimal.TryParse(salesSpreadSheet.ActiveSheet.Range[currentRowIndex, colIndex].DisplayText, out columnValue))
                        {
                            totalAmount = totalAmount + columnValue;
                        }
                    }
                    // The edited cell may be rounded in place before it is added.
                    decimal currentValue = RoundingCellValue(currentRowIndex, currentColumnIndex);
                    totalAmount = totalAmount + currentValue;
                    decimal taxableAmount;
                    decimal roundOff;
                    // The split-button caption, such as "No Rounding" or "Normal Rounding", is
                    // passed as the rounding mode. The two results are written to the round-off
                    // column and to Total.
                    numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), totalAmount, out taxableAmount, out roundOff);
                    // The round-off cell is written first, then Total.
                    salesSpreadSheet.ActiveSheet.Range[currentRowIndex, roundOffColumnIndex].Value = roundOff.ToString();
                    salesSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, roundOffColumnIndex);

                    salesSpreadSheet.ActiveSheet.Range[currentRowIndex, totalColumnIndex].Value = taxableAmount.ToString();
                    salesSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, totalColumnIndex);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating running summary. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Marks or clears the missing-customer note on one edited cell.
        /// </summary>
        private void HighlightMissingCustomerName(int currentRowIndex, int currentColumnIndex, string customerName)
        {
            try
            {
                // Acts only when row 2 of the edited column reads exactly "Customer_Name".
                if ("Customer_Name".Equals(salesSpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value))
                {
                    // Without the contact list nothing is marked or cleared.
                    if (ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                    {
                        var SalesPartyNameLedgers = ledgersMap["SalesPartyNameLedgers"];
                        bool foundLedger = false;
                        foreach (Ledger l in SalesPartyNameLedgers)
                        {
                            // A blank name counts as found, so blank cells never get the
                            // missing-ledger comment. Names match case-insensitively.
                            if (string.IsNullOrWhiteSpace(customerName) || (l != null && !string.IsNullOrWhiteSpace(l.Name) && customerName.ToUpper().Equals(l.Name.ToUpper())))
                            {
                                foundLedger = true;
                                break;
                            }
                        }
                        // A not-found name gets the note and a redraw.
                        if (!foundLedger)
                        {
                            salesSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Ledger does not exists in Zoho.";
                            salesSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                        else if (salesSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                        {
                            salesSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                            salesSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while highlighting missing supplier name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Prevents manual edits to the status columns.
        /// </summary>
        private void ActiveGrid_CurrentCellBeginEdit(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellBeginEditEventArgs e)
        {
            try
            {
                // Status and StatusComments are filled from upload results, so editing them is
                // cancelled on every row, header included.
                if ("Status".Equals(salesSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value)
                    || "StatusComments".Equals(salesSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value))
                {
                    // Cancelling keeps the editor closed.
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                var errorMessage = $"Exception while cell begin edit. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }
        /// <summary>
        /// Applies the date and decimal rules; called on load and after scroll growth.
        /// </summary>
        private void SetDataTypeOnSheet()
        {
            try
            {
                if (salesSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    // Date rule first, then the ledger decimal rules.
                    SetInvoiceDateColumnDataType();
                    SetLedgersColumnDataType();
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting data type on sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Applies decimal-only input rules to the amount columns right of Narration through Total.
        /// </summary>
        private void SetLedgersColumnDataType()
        {
            try
            {
                // Grid row count, so the rules cover every row present now.
                int sheetRowCount = salesSpreadSheet.ActiveGrid.RowCount;
                if (salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int columnsCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int colIndex = 0; colIndex < columnsCount; colIndex++)
                {
                    if ("Total".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        totalColumnIndex = colIndex + 1;
                    }
                    if ("Narration".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        narrationColumnIndex = colIndex + 1;
                    }
                }
                // A missing column is reported to the user and the decimal rule is not applied.
                if (narrationColumnIndex == -1)
                {
                    // Shown in full, so a template without Narration repeats this dialog on every
                    // load and scroll growth.
                    ShowErrorMessage("Narration column does not exists.", true);
                    return;
                }
                if (totalColumnIndex == -1)
                {
                    ShowErrorMessage("Total column does not exists.", true);
                    return;
                }
                // Columns after Narration through Total accept only decimals, and the Stop style
                // rejects other input. The lower bound decimal.MinValue admits every decimal, so
                // the rule is about type only. It is set cell by cell on every grid row and
                // repeated after each 500-row extension.
                for (int colIndex = narrationColumnIndex + 1; colIndex <= totalColumnIndex; colIndex++)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < (sheetRowCount + 1); rowIndex++)
                    {
                        // Each cell of the block gets its own rule.
                        IDataValidation customerNameDataValidation = salesSpreadSheet.ActiveSheet.Range[rowIndex, colIndex].DataValidation;
                        customerNameDataValidation.AllowType = ExcelDataType.Decimal;
                        customerNameDataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        customerNameDataValidation.ErrorBoxTitle = "Error";
                        customerNameDataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        customerNameDataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        // decimal.MinValue is the smallest decimal, so every number passes the
                        // comparison.
                        customerNameDataValidation.FirstFormula = decimal.MinValue.ToString();
                        customerNameDataValidation.ShowPromptBox = true;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting ledger columns data type. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Applies the date-only rule to the Invoice_Date data cells.
        /// </summary>
        private void SetInvoiceDateColumnDataType()
        {
            try
            {
                int sheetRowCount = salesSpreadSheet.ActiveGrid.RowCount;
                if (salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int columnsCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int colIndex = 0; colIndex < columnsCount; colIndex++)
                {
                    if ("Invoice_Date".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        invoiceDateColumnIndex = colIndex + 1;
                        // The first Invoice_Date header wins.
                        break;
                    }
                }
                // Without an Invoice_Date column the date rule is not applied.
                if (invoiceDateColumnIndex == -1)
                {
                    ShowErrorMessage("Invoice_Date column does not exists.", true);
                    return;
                }
                // Every grid row from row 3 gets the rule.
                for (int rowIndex = actualDataStartRow; rowIndex < (sheetRowCount + 1); rowIndex++)
                {
                    IDataValidation customerNameDataValidation = salesSpreadSheet.ActiveSheet.Range[rowIndex, invoiceDateColumnIndex].DataValidation;
                    // Only dates pass; the Stop style rejects other input.
                    customerNameDataValidation.AllowType = ExcelDataType.Date;
                    customerNameDataValidation.ErrorBoxText = "Only Date values are allowed.";
                    customerNameDataValidation.ErrorBoxTitle = "Error";
                    customerNameDataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                    customerNameDataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    // Serial 1, the first spreadsheet date, as the lower bound admits any date.
                    customerNameDataValidation.FirstFormula = "1";
                    customerNameDataValidation.ShowPromptBox = true;
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting invoice date column data type. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Reopens the template the new toggle state selects, then rebuilds the lists in that file.
        /// Unlike Load, it neither clears the template nor fetches the ledgers again.
        /// </summary>
        private void ToggleResetButton_ToggleStateChanged(object sender, ToggleStateChangedEventArgs e)
        {
            try
            {
                // The Open runs before the dropdown methods rewrite the file, so the control shows
                // the file as it was before this rebuild.
                salesSpreadSheet.Open(CsvTemplateFilePath);
                PopulateSalesChildVoucherTypes();
                SetSalesChildVoucherNameDropdownValues();
                SetTaxDropdownValues();
                SetExpenseDropdownValues();
                SetRoundingOffDropdownValues();
                SetCustomerNameDropdownValues();
                SetSalesLedgerNameDropdownValues();
                // The footer is blanked because the reopened sheet has not been counted.
                ResetSummary();
            }
            catch (Exception ex)
            {
                var errorMessage = $"Exception while resetting the sales spread sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }
        /// <summary>
        /// Puts the voucher types in a hidden sheet and attaches them as a dropdown on the
        /// Voucher_Type data cells of the template file.
        /// </summary>
        private void SetSalesChildVoucherNameDropdownValues()
        {
            try
            {
                using (ExcelEngine xlEngine = new ExcelEngine())
                {
                    IApplication xlApplication = xlEngine.Excel;
                    xlApplication.DefaultVersion = ExcelVersion.Excel2016;

                    //Open the Template File
                    xlApplication.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook xlWorkbook = xlApplication.Workbooks[0];
                    IWorksheet activeSheet = xlWorkbook.Worksheets[0];
                    // Turns on formula calculation for the template sheet opened here.
                    activeSheet.EnableSheetCalculations();
                    int dataStartRowIndex = actualDataStartRow;
                    // Rows covered come from the live grid's size.
                    int sheetRowCount = salesSpreadSheet.ActiveGrid.RowCount;
                    int inventoryNameColumnIndex = -1;
                    if (sheetRowCount > 0)
                    {
                        //Set the column index of the Master Sheet
                        int columnsCount = activeSheet.UsedRange.Columns.Count();
                        for (int colIndex = 1; colIndex < columnsCount; colIndex++)
                        {
                            // Found by its name-row text, case-insensitively, in the template
                            // file.
                            if ("Voucher_Type".ToUpper().Equals(activeSheet.Range[(actualDataStartRow - 1), colIndex].Value.ToUpper()))
                            {
                                inventoryNameColumnIndex = colIndex;
                                break;
                            }
                        }
                    }
                    if (inventoryNameColumnIndex != -1)
                    {
                        // The voucher type list is attached to every data row of the Voucher_Type
                        // column, not to its header.
                        IDataValidation dataValidation = activeSheet.Range[dataStartRowIndex, inventoryNameColumnIndex, sheetRowCount, inventoryNameColumnIndex].DataValidation;
                        // Sorts the shared list in place, so salesChildVoucherTypes stays sorted
                        // afterwards.
                        salesChildVoucherTypes.Sort();
                        if (xlWorkbook.Worksheets.Where(w => "SALES_CHILD_VOUCHER_TYPES".Equals(w.Name)).Count() == 0)
                        {
                            xlWorkbook.Worksheets.Create("SALES_CHILD_VOUCHER_TYPES");
                        }
                        IWorksheet childVoucherTypesSheet = xlWorkbook.Worksheets["SALES_CHILD_VOUCHER_TYPES"];
                        childVoucherTypesSheet.Clear();
                        childVoucherTypesSheet.Visibility = WorksheetVisibility.Hidden;
                        if (salesChildVoucherTypes.Count > 0)
                        {
                            int rangeRowCount = childVoucherTypesSheet.UsedRange.Rows.Count();
                            //Insert List Type
                            var childVoucherTypesRange = childVoucherTypesSheet.Range;
                            int rowNo = 0;
                            foreach (string childVoucherTypeName in salesChildVoucherTypes)
                            {
                                childVoucherTypesRange[(++rowNo), 1].Value = childVoucherTypeName;
                            }
                            // Recounted after filling. One "Sales" entry gives a one-row range.
                            rangeRowCount = childVoucherTypesSheet.UsedRange.Rows.Count();
                            dataValidation.AllowType = ExcelDataType.User;
                            // Column A, rows 1 to n of the hidden sheet, where n is the number of
                            // voucher types.
                            dataValidation.DataRange = childVoucherTypesSheet.UsedRange[1, 1, rangeRowCount, 1];
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                        }
                    }
                    // Saved back so later methods and the next Open see it.
                    xlWorkbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting inventory name dropdown values. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Blanks the footer values after a reopen.
        /// </summary>
        private void ResetSummary()
        {
            try
            {
                this.lblTotalRecord.Text = "Total Records: ";
                this.lblTotalAmount.Text = "Total Amount: ";
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while resetting the summary. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Returns the split button caption, which is "No Rounding" until the user picks another
        /// item.
        /// </summary>
        private string GetCurrentRoundOffValue()
        {
            try
            {
                return this.splitRoundOffButton.Text;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting current round off value. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Offers to save unsaved sheet data before closing.
        /// </summary>
        private void ZohoSalesForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Only a Yes whose save fails cancels the close; No closes without saving.
                if (this.uiHelper.HasWorkSheetUnSavedData(salesSpreadSheet, 1, actualDataStartRow))
                {
                    var result = MessageBox.Show("File contains unsaved data. Do you want to save it?",
                        "Save Changes",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Warning);
                    if (DialogResult.Yes.Equals(result))
                    {
                        // Saving goes through the UI helper.
                        bool isFileSaved = this.uiHelper.SaveXlsxFile(salesSpreadSheet);
                        if (isFileSaved)
                        {
                            ShowSuccessMessage("File is saved successfully.");
                        }
                        else
                        {
                            e.Cancel = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var errorMessage = $"Exception while handling form closing event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }
        /// <summary>
        /// Rechecks customer names on all filled rows against the refreshed contact list, adding or
        /// removing the missing-ledger note.
        /// </summary>
        private void HighlightMissingCustomerNames()
        {
            try
            {
                int sheetRowCount = salesSpreadSheet.ActiveGrid.RowCount;
                // An empty grid has nothing to check.
                if (sheetRowCount == 0)
                {
                    return;
                }
                int columnsCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int colIndex = 0; colIndex < columnsCount; colIndex++)
                {
                    if ("Supplier_Name".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        customerNameColumnIndex = colIndex + 1;
                    }
                }
                // When the header scan finds nothing, the index left by an earlier scan is used.
                if (customerNameColumnIndex != -1)
                {
                    // Rows from row 3 to one before the grid's row count.
                    for (int rowIndex = actualDataStartRow; rowIndex < sheetRowCount; rowIndex++)
                    {
                        // Checks every non-blank row without stopping at gaps. A blank name counts
                        // as found.
                        if (!salesSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnsCount].IsBlank)
                        {
                            string customerNameValue = salesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].Value;
                            if (ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                            {
                                var SalesPartyNameLedgers = ledgersMap["SalesPartyNameLedgers"];
                                bool foundLedger = false;
                                foreach (Ledger l in SalesPartyNameLedgers)
                                {
                                    if (string.IsNullOrWhiteSpace(customerNameValue) || (l != null && !string.IsNullOrWhiteSpace(l.Name) && customerNameValue.ToUpper().Equals(l.Name.ToUpper())))
                                    {
                                        foundLedger = true;
                                        break;
                                    }
                                }
                                if (!foundLedger)
                                {
                                    salesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].AddComment().Text = "Ledger does not exists in Zoho.";
                                    salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerNameColumnIndex);
                                }
                                else if (salesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].Comment != null)
                                {
                                    salesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].Comment.Remove();
                                    salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerNameColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while highlighting missing supplier names. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Keeps the flag in step with the checkbox.
        /// </summary>
        private void cbRunTimeChecks_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                doRunTimeChecks = cbRunTimeChecks.Checked;
            }
            catch (Exception ex)
            {
                var errorMessage = $"Exception while handling runtime checks checkbox event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }
        #region PROGNO BAR VARIABLES


        /// <summary>
        /// Caption state that the bar's ValueChanged handler reads to build its text.
        /// </summary>
        public string ActionName { get; set; }
        public int TotalRecordsCount { get; set; }
        public bool IsFullMessage { get; set; }
        #endregion
        #region PROGRESS_BAR METHODS
        /// <summary>
        /// Errors are only logged, so progress problems never interrupt the work being tracked.
        /// </summary>
        private void IncrementProgressBarValue(int value)
        {
            try
            {
                progressBar.Value = progressBar.Value + value;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while incrementing the progress bar value. Exception: {ex.Message}");
            }
        }

        /// <summary>
        /// Returns the bar to 0.
        /// </summary>
        private void ResetProgressBarValue(string actionName)
        {
            try
            {
                // A blank name keeps the previous caption.
                if (!string.IsNullOrWhiteSpace(actionName))
                {
                    ActionName = actionName;
                }
                progressBar.Value = 0;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while resetting the progress bar value. Exception: {ex.Message}");
            }
        }

        /// <summary>
        /// Builds the bar caption each time its value changes.
        /// </summary>
        private void progressBar_ValueChanged(object sender, ProgressBarValueChangedEventArgs e)
        {
            try
            {
                // Full-message mode shows only the action name. Otherwise the text reports
                // progress against TotalRecordsCount and adds "Refreshing.." once the value
                // reaches it.
                if (IsFullMessage)
                {
                    e.Text = ActionName;
                }
                else
                {
                    if (progressBar.Value < TotalRecordsCount)
                    {
                        // Example: "Upload: 3 out of 10 records are processed."
                        e.Text = $"{ActionName}: {progressBar.Value.ToString()} out of {TotalRecordsCount} records are processed.";
                    }
                    else
                    {
                        e.Text = $"{ActionName}: {progressBar.Value.ToString()} out of {TotalRecordsCount} records are processed. Refreshing..";
                    }
                }
                // Marks the text as supplied by this handler.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while handling progress bar value changed event. Exception: {ex.Message}");
            }
        }

        /// <summary>
        /// Stores the caption state and resets the bar.
        /// </summary>
        private void ShowProgressBar(string actionName, int totalRecordsCount, bool isFullMessage = false)
        {
            try
            {
                this.ActionName = actionName;
                this.TotalRecordsCount = totalRecordsCount;
                this.IsFullMessage = isFullMessage;
                // Maximum equals the record count, and callers advance the value by one per
                // processed row.
                progressBar.Maximum = totalRecordsCount;
                progressBar.Value = 0;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while showing progress bar. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
            }
        }
        /// <summary>
        /// Used after each tracked action finishes.
        /// </summary>
        private void ResetProgressBar()
        {
            try
            {
                // Returns to full-message mode with the idle caption.
                IsFullMessage = true;
                ResetProgressBarValue("No Action In Progress.");
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while showing progress bar. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
            }
        }
        #endregion
        /// <summary>
        /// Trims one named column on the live sheet. Errors are shown as the generic dialog and
        /// swallowed, so verification continues untrimmed.
        /// </summary>
        private void TrimColumnValues(string columnName)
        {
            try
            {
                if (salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                if (string.IsNullOrWhiteSpace(columnName))
                {
                    return;
                }
                // Width of the name row, used both for the scan and for the blank-row test.
                int columnsCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int inventoryNameColumnIndex = -1;
                for (int colIndex = 0; colIndex < columnsCount; colIndex++)
                {
                    // Only "Customer_Name" and "Invoice_Number" are recognised; any other name
                    // leaves the sheet unchanged.
                    if ("Customer_Name".Equals(columnName) && "Customer_Name".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        inventoryNameColumnIndex = colIndex + 1;
                        break;
                    }
                    else if ("Invoice_Number".Equals(columnName) && "Invoice_Number".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        inventoryNameColumnIndex = colIndex + 1;
                        break;
                    }
                }
                if (inventoryNameColumnIndex != -1)
                {
                    int sheetRowCount = salesSpreadSheet.ActiveGrid.RowCount;
                    for (int rowIndex = actualDataStartRow; rowIndex < (sheetRowCount + 1); rowIndex++)
                    {
                        // Stops at the first fully blank row.
                        if (salesSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnsCount].IsBlank)
                        {
                            break;
                        }
                        var cellValue = salesSpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].DisplayText;
                        // Every cell up to the first blank row is rewritten, even when trimming
                        // changes nothing.
                        if (cellValue != null)
                        {
                            // Example: " INV-7 " becomes "INV-7".
                            salesSpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].Value = cellValue.Trim();
                            salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryNameColumnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var errorMessage = $"Exception while triming inventory name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Tests whether a numeric string has at most two decimal places.
        /// </summary>
        private bool HasValidDecimal(string s)
        {
            try
            {
                // Returns true when the text is blank, has no '.', or has at most two digits after
                // the first '.'. Example: "10" and "10.5" pass, "10.125" fails. Only '.' is
                // treated as the decimal separator.
                if (string.IsNullOrWhiteSpace(s) || s.IndexOf(".") == -1)
                {
                    return true;
                }
                // Example: "10.125" has length 6 and '.' at index 2, giving 6 - 2 - 1 = 3 digits,
                // so it fails.
                var decimalPart = s.Length - s.IndexOf(".") - 1;
                return decimalPart <= 2;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while checking is Decimal has valid decimal points. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Parses the cell as a decimal and, when it has more than two decimal digits, rounds it to
        /// two and writes the rounded value back. The raw value is checked first, then the
        /// displayed text, and the displayed text decides the return value; when it does not
        /// parse, the raw value does. A blank or non-numeric cell returns 0.
        /// </summary>
        private decimal RoundingCellValue(int rowIndex, int columnIndex)
        {
            // Used by verification, the running summary and the round-off button.
            try
            {
                decimal resultValue = 0;
                var cellValue = salesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value;
                // Value is the cell's stored text.
                if ((decimal.TryParse(cellValue, out resultValue)) && !HasValidDecimal(cellValue))
                {
                    // Midpoint values move away from zero: 10.125 becomes 10.13 and -2.345 becomes
                    // -2.35.
                    resultValue = Math.Round(resultValue, 2, MidpointRounding.AwayFromZero);
                    salesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = resultValue.ToString();
                    salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                }
                // After any write above, this is the stored value under the cell's number format.
                var cellDisplayText = salesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                if (!decimal.TryParse(cellDisplayText, out _))
                {
                    return resultValue;
                }
                // Example: stored 10.125 was already rounded to 10.13 above. The display text
                // "10.13" then parses and passes, so 10.13 is returned.
                if ((decimal.TryParse(cellDisplayText, out resultValue)) && !HasValidDecimal(cellDisplayText))
                {
                    resultValue = Math.Round(resultValue, 2, MidpointRounding.AwayFromZero);
                    salesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = resultValue.ToString();
                    salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                }
                return resultValue;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while rounding cell vlaue. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Tells whether any covered row shows "Failed".
        /// </summary>
        private bool HasAnyFailedRecords()
        {
            try
            {
                bool status = false;
                // Depends on ResultDataTable from the last verification or upload. Before either,
                // it has no rows and nothing is found.
                for (int rowIndex = actualDataStartRow; rowIndex < actualDataStartRow + ResultDataTable.Rows.Count; rowIndex++)
                {
                    // Reads the status column found by the last scan.
                    string salesStatus = salesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(salesStatus) && "Failed".Equals(salesStatus))
                    {
                        status = true;
                    }
                }
                return status;
            }
            catch (Exception ex)
            {
                var errorMessage = $"Exception while checking has any failed records. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                throw;
            }
        }
        /// <summary>
        /// Keeps the failed rows and reopens the sheet. Exceptions are rethrown to the actions
        /// handler, which shows the generic dialog.
        /// </summary>
        private void ReloadFailedEntries()
        {
            try
            {
                if (!this.HasAnyFailedRecords())
                {
                    ShowSuccessMessage("There are no Failed records in Sheet.");
                    return;
                }
                // Only rows covered by the last result table are scanned. Rows with a non-blank
                // status other than "Failed" are deleted, while blank-status rows stay. Stepping
                // back re-checks the row that moved up into the deleted row's place.
                for (int rowIndex = actualDataStartRow; rowIndex < actualDataStartRow + ResultDataTable.Rows.Count; rowIndex++)
                {
                    string salesStatus = salesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(salesStatus) && !"Failed".Equals(salesStatus))
                    {
                        salesSpreadSheet.ActiveSheet.DeleteRow(rowIndex);
                        // Steps back one row after a delete.
                        rowIndex--;
                    }
                }
                string saveFilePath = Path.Combine(this.AppDataFolder, "Input");
                // Saved as .xlsx, unlike the .csv-named input copies.
                string filename = System.DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
                saveFilePath = Path.Combine(saveFilePath, filename);
                // Saved under a new time-stamped name and reopened, so the workbook-loaded steps
                // run again on the reduced sheet.
                salesSpreadSheet.Workbook.SaveAs(saveFilePath);
                // Emptying the entity list stops LoadSalesEntities from importing again when the
                // saved file opens.
                this.SalesEntities = new List<BusinessEntity.QuickBooks.SalesEntity>();
                salesSpreadSheet.Open(saveFilePath);
            }
            catch (Exception ex)
            {
                var errorMessage = $"Exception while reloading failed entries. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                throw;
            }
        }
        private void splitRunTimeActionsButton_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }
        /// <summary>
        /// Maps customer names to the GSTINs typed in the sheet, for use in customer creation
        /// requests.
        /// </summary>
        private Dictionary<string, string> PopulateCustomerGstInMapFromSheet()
        {
            try
            {
                Dictionary<string, string> customerGstInMap = new Dictionary<string, string>();
                int sheetRowCount = salesSpreadSheet.ActiveGrid.RowCount;
                if (sheetRowCount > 0)
                {
                    int columnsCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int colIndex = 0; colIndex < columnsCount; colIndex++)
                    {
                        if ("Customer_Name".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                        {
                            customerNameColumnIndex = colIndex + 1;
                        }
                        else if ("Customer_GSTIN".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                        {
                            customerGstInColumnIndex = colIndex + 1;
                        }
                    }
                }
                // Both headers are needed; otherwise an empty map is returned.
                if (customerGstInColumnIndex != -1 && customerNameColumnIndex != -1)
                {
                    int columnsCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    // Rows from row 3 to one before the grid's row count.
                    for (int rowIndex = actualDataStartRow; rowIndex < sheetRowCount; rowIndex++)
                    {
                        if (salesSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnsCount].IsBlank)
                        {
                            break;
                        }
                        string customerName = salesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].Value;
                        string customerGSTIN = salesSpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value;
                        if (!string.IsNullOrWhiteSpace(customerName) && !string.IsNullOrWhiteSpace(customerGSTIN))
                        {
                            // A customer on several rows keeps the GSTIN of the last row that has
                            // one. Stops at the first blank row.
                            customerGstInMap[customerName] = customerGSTIN;
                        }
                    }
                }
                return customerGstInMap;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating customer GSTIN map from Sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Applies the chosen rounding mode to every filled row and updates the footer amount.
        /// </summary>
        private void splitRoundOffButton_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string textValue = e.ClickedItem.Text;
                // The caption is set before recomputing, because GetCurrentRoundOffValue reads it.
                splitRoundOffButton.Text = textValue;
                // Width of the name row, used for the scan and the blank-row test.
                int columnsCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int colIndex = 0; colIndex < columnsCount; colIndex++)
                {
                    if ("Total".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        totalColumnIndex = colIndex + 1;
                        roundOffColumnIndex = colIndex;
                    }
                    if ("Narration".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        narrationColumnIndex = colIndex + 1;
                    }
                }
                if (totalColumnIndex == -1)
                {
                    string errorMessage = "Total column does not exists.";
                    ShowErrorMessage(errorMessage, true);
                    return;
                }
                if (roundOffColumnIndex == -1)
                {
                    string errorMessage = "RoundOff column does not exists.";
                    ShowErrorMessage(errorMessage, true);
                    return;
                }
                if (narrationColumnIndex == -1)
                {
                    string errorMessage = "Narration column does not exists.";
                    ShowErrorMessage(errorMessage, true);
                    return;
                }
                int sheetRowCount = salesSpreadSheet.ActiveGrid.RowCount;
                decimal finalTotal = 0;
                // Rows from row 3 up to the first fully blank row.
                for (int rowIndex = actualDataStartRow; rowIndex < (sheetRowCount + 1); rowIndex++)
                {
                    if (salesSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnsCount].IsBlank)
                    {
                        break;
                    }
                    decimal totalValue = 0;
                    // Rows are recomputed up to the first fully blank row. The round-off column is
                    // left out of the sum, so an earlier rounding does not feed into the new one.
                    for (int columnIndex = narrationColumnIndex; columnIndex < roundOffColumnIndex; columnIndex++)
                    {
                        // Each ledger cell may be rounded to two places in place.
                        decimal resultValue = RoundingCellValue(rowIndex, columnIndex);
                        totalValue = totalValue + resultValue;
                    }

                    decimal taxableAmount;
                    decimal roundOff;
                    // Converts the row sum to a Total and a round-off under the current caption.
                    numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), totalValue, out taxableAmount, out roundOff);
                    salesSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].Value = taxableAmount.ToString();
                    salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);

                    salesSpreadSheet.ActiveSheet.Range[rowIndex, roundOffColumnIndex].Value = roundOff.ToString();
                    salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, roundOffColumnIndex);

                    decimal totalAmount;
                    // Re-reads the Total just written so the footer amount matches what the sheet
                    // now shows.
                    if (decimal.TryParse(salesSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].Value, out totalAmount))
                    {
                        finalTotal = finalTotal + totalAmount;
                    }
                }
                // The footer amount is formatted as local currency.
                var localCurrencyData = stringUtility.GetLocalCurrencyData(finalTotal);
                lblTotalAmount.Text = $"Total Amount: {localCurrencyData}";
            }
            catch (Exception ex)
            {
                string errorMessage = $"Exception while handling drop down item clicked event of the split round off button. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }
        /// <summary>
        /// Fills customer name and place of supply from the contact maps, keyed by each row's
        /// GSTIN.
        /// </summary>
        private void PopulateCustomerDetailFromGSTIN()
        {
            try
            {
                int sheetRowCount = salesSpreadSheet.ActiveGrid.RowCount;
                if (sheetRowCount > 0)
                {
                    int columnsCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int colIndex = 0; colIndex < columnsCount; colIndex++)
                    {
                        if ("Customer_Name".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                        {
                            customerNameColumnIndex = colIndex + 1;
                        }
                        else if ("Customer_GSTIN".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                        {
                            customerGstInColumnIndex = colIndex + 1;
                        }
                        else if ("Place_of_Supply".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                        {
                            placeOfSupplyColumnIndex = colIndex + 1;
                        }
                    }
                    if (customerNameColumnIndex != -1 && customerGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1)
                    {
                        // Runs over every grid row up to one before the row count, without
                        // stopping at blank rows.
                        for (int rowIndex = actualDataStartRow; rowIndex < sheetRowCount; rowIndex++)
                        {
                            // The GSTIN cell's stored text is the lookup key.
                            string customerGSTIN = salesSpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value;
                            // Matches the GSTIN exactly. Rows whose GSTIN is not known keep their
                            // name and place of supply.
                            if (GSTINToCustomerMap.ContainsKey(customerGSTIN) && GSTINToCustomerMap[customerGSTIN] != null)
                            {
                                var customer = GSTINToCustomerMap[customerGSTIN];
                                if (!string.IsNullOrWhiteSpace(customer.Name))
                                {
                                    salesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].Value = customer.Name;
                                    salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerNameColumnIndex);
                                }
                                else
                                {
                                    salesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].Value = string.Empty;
                                    salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerNameColumnIndex);
                                }
                                if (!string.IsNullOrWhiteSpace(customer.State))
                                {
                                    salesSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = customer.State;
                                    salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                                }
                                else
                                {
                                    salesSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                                    salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting customer name from GSTIN. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Runs the generic action whose item text was clicked.
        /// </summary>
        private void sbGenericActoions_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string textValue = e.ClickedItem.Text;
                splitGenericActoions.Text = textValue;
                // Dispatches on the item text; the button caption keeps the last action chosen.
                switch (textValue)
                {
                    // Keeps the failed rows and reopens the sheet.
                    case "Load Failed Entries":
                        {
                            ReloadFailedEntries();
                            break;
                        }
                    case "Refresh Ledgers":
                        {
                            // Removing the keys first forces PopulateRequiredLedgers to fetch
                            // every list again.
                            this.ClearRequiredLedgers();
                            this.PopulateRequiredLedgers();
                            ShowSuccessMessage("Ledgers are refreshed successfully.");
                            break;
                        }
                    // Fills name and place of supply from the GSTINs already in the sheet.
                    case "Set Customer Detail From GSTIN":
                        {
                            PopulateCustomerDetailFromGSTIN();
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                string errorMessage = $"Exception while handling drop down item clicked event of the split generic actions button. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }
        #endregion

        #region DESIGNER
        /// <summary>
        /// Disposes the designer container's components, then lets the Form base release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It ticks the runtime checks box, sets the toggle to Active and the
        /// round-off caption to "No Rounding", and wires the button, toggle, checkbox, progress,
        /// spreadsheet, load and closing events.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            SplitButtonRenderer splitButtonRenderer1 = new SplitButtonRenderer();
            SplitButtonRenderer splitButtonRenderer2 = new SplitButtonRenderer();
            SpreadsheetCopyPaste spreadsheetCopyPaste1 = new SpreadsheetCopyPaste();
            FormulaRangeSelectionController formulaRangeSelectionController1 = new FormulaRangeSelectionController();
            ActiveStateCollection activeStateCollection1 = new ActiveStateCollection();
            InactiveStateCollection inactiveStateCollection1 = new InactiveStateCollection();
            SliderCollection sliderCollection1 = new SliderCollection();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZohoSalesForm));
            this.splitGenericActoions = new SplitButton();
            this.tsiLoadFailEntries = new toolstripitem();
            this.tsiPopulateCustomerDetailFromGSTIN = new toolstripitem();
            this.tsiRefreshLedgers = new toolstripitem();
            this.splitRoundOffButton = new SplitButton();
            this.salesSpreadSheet = new Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet();
            this.btnVerify = new SfButton();
            this.btnUpload = new SfButton();
            this.lblTotalAmount = new System.Windows.Forms.Label();
            this.lblTotalRecord = new System.Windows.Forms.Label();
            this.toggleResetButton = new ToggleButton();
            this.purchaseSpreadsheetRibbon = new SpreadsheetRibbon();
            this.cbRunTimeChecks = new CheckBoxAdv();
            this.progressBar = new ProgressBarAdv();
            this.tsiLoadFailedEntries = new toolstripitem();
            this.tsiRoundUp = new toolstripitem();
            this.tsiRoundDown = new toolstripitem();
            this.tsiRoundOff = new toolstripitem();
            this.tsiNoRound = new toolstripitem();
            ((System.ComponentModel.ISupportInitialize)(this.toggleResetButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.purchaseSpreadsheetRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbRunTimeChecks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).BeginInit();
            this.SuspendLayout();
            // 
            // splitGenericActoions
            // 
            this.splitGenericActoions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.splitGenericActoions.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.splitGenericActoions.BeforeTouchSize = new System.Drawing.Size(227, 33);
            this.splitGenericActoions.DropDownItems.Add(this.tsiLoadFailEntries);
            this.splitGenericActoions.DropDownItems.Add(this.tsiPopulateCustomerDetailFromGSTIN);
            this.splitGenericActoions.DropDownItems.Add(this.tsiRefreshLedgers);
            this.splitGenericActoions.DropDownPosition = Syncfusion.Windows.Forms.Tools.Position.Top;
            this.splitGenericActoions.ForeColor = System.Drawing.Color.Black;
            this.splitGenericActoions.Location = new System.Drawing.Point(487, 474);
            this.splitGenericActoions.MinimumSize = new System.Drawing.Size(75, 23);
            this.splitGenericActoions.Name = "splitGenericActoions";
            splitButtonRenderer1.SplitButton = this.splitGenericActoions;
            this.splitGenericActoions.Renderer = splitButtonRenderer1;
            this.splitGenericActoions.ShowDropDownOnButtonClick = true;
            this.splitGenericActoions.Size = new System.Drawing.Size(227, 33);
            this.splitGenericActoions.TabIndex = 105;
            this.splitGenericActoions.Text = "Load Failed Entries";
            this.splitGenericActoions.DropDowItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.sbGenericActoions_DropDowItemClicked);
            // 
            // tsiLoadFailEntries
            // 
            this.tsiLoadFailEntries.Name = "tsiLoadFailEntries";
            this.tsiLoadFailEntries.Size = new System.Drawing.Size(23, 23);
            this.tsiLoadFailEntries.Text = "Load Failed Entries";
            // 
            // tsiPopulateCustomerDetailFromGSTIN
            // 
            this.tsiPopulateCustomerDetailFromGSTIN.Name = "tsiPopulateCustomerDetailFromGSTIN";
            this.tsiPopulateCustomerDetailFromGSTIN.Size = new System.Drawing.Size(23, 23);
            this.tsiPopulateCustomerDetailFromGSTIN.Text = "Set Customer Detail From GSTIN";
            // 
            // tsiRefreshLedgers
            // 
            this.tsiRefreshLedgers.Name = "tsiRefreshLedgers";
            this.tsiRefreshLedgers.Size = new System.Drawing.Size(23, 23);
            this.tsiRefreshLedgers.Text = "Refresh Ledgers";
            // 
            // splitRoundOffButton
            // 
            this.splitRoundOffButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.splitRoundOffButton.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.splitRoundOffButton.BeforeTouchSize = new System.Drawing.Size(129, 33);
            this.splitRoundOffButton.DropDownItems.Add(this.tsiRoundUp);
            this.splitRoundOffButton.DropDownItems.Add(this.tsiRoundDown);
            this.splitRoundOffButton.DropDownItems.Add(this.tsiRoundOff);
            this.splitRoundOffButton.DropDownItems.Add(this.tsiNoRound);
            this.splitRoundOffButton.DropDownPosition = Syncfusion.Windows.Forms.Tools.Position.Top;
            this.splitRoundOffButton.ForeColor = System.Drawing.Color.Black;
            this.splitRoundOffButton.Location = new System.Drawing.Point(720, 474);
            this.splitRoundOffButton.MinimumSize = new System.Drawing.Size(75, 23);
            this.splitRoundOffButton.Name = "splitRoundOffButton";
            splitButtonRenderer2.SplitButton = this.splitRoundOffButton;
            this.splitRoundOffButton.Renderer = splitButtonRenderer2;
            this.splitRoundOffButton.ShowDropDownOnButtonClick = true;
            this.splitRoundOffButton.Size = new System.Drawing.Size(129, 33);
            this.splitRoundOffButton.TabIndex = 106;
            this.splitRoundOffButton.Text = "No Rounding";
            this.splitRoundOffButton.DropDowItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.splitRoundOffButton_DropDowItemClicked);
            // 
            // salesSpreadSheet
            // 
            this.salesSpreadSheet.AllowCellContextMenu = true;
            this.salesSpreadSheet.AllowDrop = true;
            this.salesSpreadSheet.AllowExtendRowColumnCount = true;
            this.salesSpreadSheet.AllowFiltering = true;
            this.salesSpreadSheet.AllowFormulaRangeSelection = true;
            this.salesSpreadSheet.AllowTabItemContextMenu = true;
            this.salesSpreadSheet.AllowZooming = true;
            this.salesSpreadSheet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.salesSpreadSheet.BaseThemeName = "";
            spreadsheetCopyPaste1.AllowPasteOptionPopup = true;
            spreadsheetCopyPaste1.DefaultPasteOption = PasteOptions.Paste;
            this.salesSpreadSheet.CopyPaste = spreadsheetCopyPaste1;
            this.salesSpreadSheet.DefaultColumnCount = 101;
            this.salesSpreadSheet.DefaultRowCount = 1001;
            this.salesSpreadSheet.DisplayAlerts = true;
            this.salesSpreadSheet.FileName = "Book1";
            this.salesSpreadSheet.FormulaBarVisibility = true;
            formulaRangeSelectionController1.AllowMouseSelection = true;
            formulaRangeSelectionController1.AllowSelectionOnEditing = true;
            this.salesSpreadSheet.FormulaRangeSelectionController = formulaRangeSelectionController1;
            this.salesSpreadSheet.IsCustomTabItemContextMenuEnabled = false;
            this.salesSpreadSheet.Location = new System.Drawing.Point(0, 156);
            this.salesSpreadSheet.Name = "salesSpreadSheet";
            this.salesSpreadSheet.SelectedTabIndex = 0;
            this.salesSpreadSheet.SelectedTabItem = null;
            this.salesSpreadSheet.ShowBusyIndicator = true;
            this.salesSpreadSheet.Size = new System.Drawing.Size(1244, 285);
            this.salesSpreadSheet.TabIndex = 24;
            this.salesSpreadSheet.TabItemContextMenu = null;
            this.salesSpreadSheet.ThemeName = "Default";
            this.salesSpreadSheet.WorkbookLoaded += new WorkbookLoadedEventHandler(this.SalesSpreadSheet_WorkbookLoaded);
            // 
            // btnVerify
            // 
            this.btnVerify.AccessibleName = "Button";
            this.btnVerify.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnVerify.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnVerify.Location = new System.Drawing.Point(855, 474);
            this.btnVerify.Name = "btnVerify";
            this.btnVerify.Size = new System.Drawing.Size(115, 33);
            this.btnVerify.TabIndex = 5;
            this.btnVerify.Text = "Verify";
            this.btnVerify.Click += new System.EventHandler(this.BtnVerify_Click);
            // 
            // btnUpload
            // 
            this.btnUpload.AccessibleName = "Button";
            this.btnUpload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpload.BackColor = System.Drawing.Color.Green;
            this.btnUpload.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnUpload.ForeColor = System.Drawing.Color.White;
            this.btnUpload.Location = new System.Drawing.Point(976, 475);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(115, 33);
            this.btnUpload.Style.BackColor = System.Drawing.Color.Green;
            this.btnUpload.Style.DisabledBackColor = System.Drawing.Color.ForestGreen;
            this.btnUpload.Style.DisabledForeColor = System.Drawing.Color.White;
            this.btnUpload.Style.FocusedBackColor = System.Drawing.Color.ForestGreen;
            this.btnUpload.Style.FocusedForeColor = System.Drawing.Color.White;
            this.btnUpload.Style.ForeColor = System.Drawing.Color.White;
            this.btnUpload.Style.HoverBackColor = System.Drawing.Color.ForestGreen;
            this.btnUpload.Style.HoverForeColor = System.Drawing.Color.White;
            this.btnUpload.Style.PressedBackColor = System.Drawing.Color.ForestGreen;
            this.btnUpload.Style.PressedForeColor = System.Drawing.Color.White;
            this.btnUpload.TabIndex = 6;
            this.btnUpload.Text = "Upload";
            this.btnUpload.UseVisualStyleBackColor = false;
            this.btnUpload.Click += new System.EventHandler(this.BtnUpload_Click);
            // 
            // lblTotalAmount
            // 
            this.lblTotalAmount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTotalAmount.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblTotalAmount.Location = new System.Drawing.Point(116, 474);
            this.lblTotalAmount.Name = "lblTotalAmount";
            this.lblTotalAmount.Size = new System.Drawing.Size(222, 32);
            this.lblTotalAmount.TabIndex = 43;
            this.lblTotalAmount.Text = "Total Amont: ";
            this.lblTotalAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTotalRecord
            // 
            this.lblTotalRecord.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTotalRecord.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblTotalRecord.Location = new System.Drawing.Point(12, 475);
            this.lblTotalRecord.Name = "lblTotalRecord";
            this.lblTotalRecord.Size = new System.Drawing.Size(101, 32);
            this.lblTotalRecord.TabIndex = 42;
            this.lblTotalRecord.Text = "Total Records: ";
            this.lblTotalRecord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toggleResetButton
            // 
            activeStateCollection1.Text = "Recent Format";
            this.toggleResetButton.ActiveState = activeStateCollection1;
            this.toggleResetButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.toggleResetButton.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.toggleResetButton.ForeColor = System.Drawing.Color.Black;
            inactiveStateCollection1.Text = "Default Format";
            this.toggleResetButton.InactiveState = inactiveStateCollection1;
            this.toggleResetButton.Location = new System.Drawing.Point(1097, 475);
            this.toggleResetButton.MinimumSize = new System.Drawing.Size(52, 20);
            this.toggleResetButton.Name = "toggleResetButton";
            this.toggleResetButton.Size = new System.Drawing.Size(135, 32);
            this.toggleResetButton.Slider = sliderCollection1;
            this.toggleResetButton.TabIndex = 7;
            this.toggleResetButton.ToggleState = ToggleButtonState.Active;
            this.toggleResetButton.ToggleStateChanged += new ToggleStateChangedEventHandler(this.ToggleResetButton_ToggleStateChanged);
            // 
            // purchaseSpreadsheetRibbon
            // 
            this.purchaseSpreadsheetRibbon.CaptionFont = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.purchaseSpreadsheetRibbon.Dock = DockStyleEx.Top;
            this.purchaseSpreadsheetRibbon.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.purchaseSpreadsheetRibbon.HideMenuButtonToolTip = true;
            this.purchaseSpreadsheetRibbon.LauncherStyle = LauncherStyle.Office2016;
            this.purchaseSpreadsheetRibbon.Location = new System.Drawing.Point(0, 0);
            this.purchaseSpreadsheetRibbon.MenuButtonFont = new System.Drawing.Font("Microsoft Sans Serif", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.purchaseSpreadsheetRibbon.MenuButtonText = "FILE";
            this.purchaseSpreadsheetRibbon.MenuButtonWidth = 60;
            this.purchaseSpreadsheetRibbon.MenuColor = System.Drawing.Color.FromArgb(43, 87, 154);
            this.purchaseSpreadsheetRibbon.Name = "purchaseSpreadsheetRibbon";
            this.purchaseSpreadsheetRibbon.OfficeColorScheme = ToolStripEx.ColorScheme.Silver;
            this.purchaseSpreadsheetRibbon.OfficeMenu.Name = "OfficeMenu";
            this.purchaseSpreadsheetRibbon.OfficeMenu.ShowItemToolTips = true;
            this.purchaseSpreadsheetRibbon.OfficeMenu.Size = new System.Drawing.Size(12, 65);
            this.purchaseSpreadsheetRibbon.QuickPanelImageLayout = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.purchaseSpreadsheetRibbon.RibbonHeaderImage = RibbonHeaderImage.None;
            this.purchaseSpreadsheetRibbon.RibbonStyle = RibbonStyle.Office2013;
            this.purchaseSpreadsheetRibbon.ShowMinimizeButton = false;
            this.purchaseSpreadsheetRibbon.ShowQuickItemsDropDownButton = false;
            this.purchaseSpreadsheetRibbon.ShowRibbonDisplayOptionButton = false;
            this.purchaseSpreadsheetRibbon.Size = new System.Drawing.Size(1244, 155);
            this.purchaseSpreadsheetRibbon.Spreadsheet = this.salesSpreadSheet;
            this.purchaseSpreadsheetRibbon.SystemText.QuickAccessDialogDropDownName = "Start menu";
            this.purchaseSpreadsheetRibbon.SystemText.RenameDisplayLabelText = "&Display Name:";
            this.purchaseSpreadsheetRibbon.TabIndex = 44;
            this.purchaseSpreadsheetRibbon.Text = "Purchase.xlsx";
            this.purchaseSpreadsheetRibbon.ThemeName = "Default";
            this.purchaseSpreadsheetRibbon.TitleColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.purchaseSpreadsheetRibbon.TitleFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // cbRunTimeChecks
            // 
            this.cbRunTimeChecks.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cbRunTimeChecks.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.cbRunTimeChecks.BeforeTouchSize = new System.Drawing.Size(115, 33);
            this.cbRunTimeChecks.Checked = true;
            this.cbRunTimeChecks.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbRunTimeChecks.Location = new System.Drawing.Point(366, 474);
            this.cbRunTimeChecks.Name = "cbRunTimeChecks";
            this.cbRunTimeChecks.Size = new System.Drawing.Size(115, 33);
            this.cbRunTimeChecks.TabIndex = 1;
            this.cbRunTimeChecks.Text = "Runtime Checks";
            this.cbRunTimeChecks.CheckStateChanged += new System.EventHandler(this.cbRunTimeChecks_CheckStateChanged);
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.BackgroundFallbackStyle = ProgressBarBackgroundStyles.VerticalGradient;
            this.progressBar.BackgroundStyle = ProgressBarBackgroundStyles.Office2016;
            this.progressBar.BackMultipleColors = new System.Drawing.Color[] { System.Drawing.Color.Red };
            this.progressBar.BackSegments = false;
            this.progressBar.BackTubeStartColor = System.Drawing.Color.White;
            this.progressBar.BorderColor = System.Drawing.Color.LightGray;
            this.progressBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.progressBar.CustomText = "";
            this.progressBar.CustomWaitingRender = false;
            this.progressBar.FontColor = System.Drawing.Color.Blue;
            this.progressBar.ForeColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.progressBar.ForegroundImage = null;
            this.progressBar.ForeSegments = false;
            this.progressBar.Location = new System.Drawing.Point(9, 447);
            this.progressBar.MultipleColors = new System.Drawing.Color[] { System.Drawing.Color.Empty };
            this.progressBar.Name = "progressBar";
            this.progressBar.ProgressStyle = ProgressBarStyles.Office2016;
            this.progressBar.SegmentWidth = 12;
            this.progressBar.Size = new System.Drawing.Size(1223, 22);
            this.progressBar.TabIndex = 102;
            this.progressBar.Text = "progressBarAdv1";
            this.progressBar.TextAlignment = Syncfusion.Windows.Forms.Tools.TextAlignment.Center;
            this.progressBar.TextShadow = false;
            this.progressBar.TextStyle = ProgressBarTextStyles.Custom;
            this.progressBar.ThemeName = "Office2016White";
            this.progressBar.Value = 100;
            this.progressBar.WaitingGradientWidth = 400;
            this.progressBar.ValueChanged += new ProgressBarValueChangedEventHandler(this.progressBar_ValueChanged);
            // 
            // tsiLoadFailedEntries
            // 
            this.tsiLoadFailedEntries.Name = "tsiLoadFailedEntries";
            this.tsiLoadFailedEntries.Size = new System.Drawing.Size(23, 23);
            this.tsiLoadFailedEntries.Text = "Load Failed Entries";
            // 
            // tsiRoundUp
            // 
            this.tsiRoundUp.Name = "tsiRoundUp";
            this.tsiRoundUp.Size = new System.Drawing.Size(23, 23);
            this.tsiRoundUp.Text = "Upward Rounding";
            // 
            // tsiRoundDown
            // 
            this.tsiRoundDown.Name = "tsiRoundDown";
            this.tsiRoundDown.Size = new System.Drawing.Size(23, 23);
            this.tsiRoundDown.Text = "Downward Rounding";
            // 
            // tsiRoundOff
            // 
            this.tsiRoundOff.Name = "tsiRoundOff";
            this.tsiRoundOff.Size = new System.Drawing.Size(23, 23);
            this.tsiRoundOff.Text = "Normal Rounding";
            // 
            // tsiNoRound
            // 
            this.tsiNoRound.Name = "tsiNoRound";
            this.tsiNoRound.Size = new System.Drawing.Size(23, 23);
            this.tsiNoRound.Text = "No Rounding";
            // 
            // ZohoSalesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Pink;
            this.ClientSize = new System.Drawing.Size(1244, 511);
            this.Controls.Add(this.splitRoundOffButton);
            this.Controls.Add(this.splitGenericActoions);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.cbRunTimeChecks);
            this.Controls.Add(this.purchaseSpreadsheetRibbon);
            this.Controls.Add(this.toggleResetButton);
            this.Controls.Add(this.lblTotalAmount);
            this.Controls.Add(this.lblTotalRecord);
            this.Controls.Add(this.btnVerify);
            this.Controls.Add(this.btnUpload);
            this.Controls.Add(this.salesSpreadSheet);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SalesForm";
            this.Text = "SalesForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ZohoSalesForm_FormClosing);
            this.Load += new System.EventHandler(this.ZohoSalesForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.toggleResetButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.purchaseSpreadsheetRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbRunTimeChecks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
