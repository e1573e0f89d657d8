/*
 * Loads a purchase-with-inventory spreadsheet template into a Syncfusion grid, lets the user enter
 * bill lines, and posts them to Zoho Books as bills. On load it clears stale data rows from the
 * template file, fills shared caches (the string-keyed ledgersMap, supplier GSTIN maps, voucher
 * types and stock items), then opens the template. Verify fills a default voucher type and runs
 * validation. Upload validates again, groups valid rows by invoice number, creates one Zoho bill
 * per invoice, writes each row's status back into the sheet, and exports the result table to a
 * timestamped CSV. The Load steps must run before either button, because upload reads
 * ledgersMap["PurchasePartyNameLedgers"] and the column indexes.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessLayer;
using JaldeTix.Helper.Interface;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Spreadsheet;
using PreProcessorLoader.Interface;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator.Interface;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.XlsIO;
using Utility;
using Utility.ExceptionHelper;
using Utility.Interface;
using log4net;
using ZohoBusinessLayer.Interface;
using ZohoBusinessLayer;
using Syncfusion.WinForms.Controls;
using global::Microsoft.Web.WebView2.Core;
using global::Microsoft.Web.WebView2.WinForms;
using System.Net.Http.Headers;

namespace JaldeTix
{
    public partial class ZohoPurchaseWithInventoryForm : Form
    {

        /// <summary>
        /// Validator is called on every data row during upload with no null check, so it has to be
        /// set before Upload is clicked; PreProcessorUploader is optional and is skipped when null.
        /// </summary>
        IPreProcessorLoader PreProcessorLoader;
        IPreProcessorUploader PreProcessorUploader;
        IValidator Validator;
        IEntityMetadata EntityMetadata;
        IFileUtility fileUtility;
        IUIHelper uiHelper;
        /// <summary>
        /// Backing field for AppDataFolder, so the special folder is looked up only once per form
        /// instance.
        /// </summary>
        string _appDataFolder;
        /// <summary>
        /// Overwritten on every read of CsvTemplateFilePath, so it only reflects the most recent
        /// choice between the company and base templates.
        /// </summary>
        string _csvTemplatePath;
        IStringUtility stringUtility;
        INumberUtility numberUtility;
        private IContainer components;
        private Spreadsheet purchaseWithInventorySpreadSheet;
        private SfButton btnVerify;
        private SfButton btnUpload;
        private Label lblTotalRecord;
        private Label lblTotalAmount;
        private toolstripitem toolstripRecentItem;
        private toolstripitem toolstripBaseItem;
        private ToggleButton toggleResetButton;
        private SplitButton splitRoundOffButton;
        private toolstripitem tsiRoundUp;
        private toolstripitem tsiRoundDown;
        private toolstripitem tsiRoundOff;
        private toolstripitem tsiNoRounding;
        private SpreadsheetRibbon purchaseSpreadsheetRibbon;
        private ProgressBarAdv progressBar;
        private CheckBoxAdv cbRunTimeChecks;
        private SplitButton splitGenericActoions;
        private toolstripitem tsiLoadFailedEntries;
        private toolstripitem tsiRefreshLedgers;
        private toolstripitem tsiSetSupplierDetailFromGSTIN;
        public IZohoConfiguration ZohoConfiguration { get; set; }
        #region Intialization
        /// <summary>
        /// Sheet column indexes, 1-based for the Range indexer. -1 means the column has not been
        /// located yet. SetDefaultVoucherType stores colIndex + 1, so a header found at array index
        /// 0 becomes column 1.
        /// </summary>
        private int supplierNameColumnIndex = -1;
        private int statusColumnIndex = -1;
        private int statusCommentsColumnIndex = -1;
        private int totalColumnIndex = -1;
        private int inventoryAmountColumnIndex = -1;
        private int roundOffColumnIndex = -1;
        private int invoiceDateColumnIndex = -1;
        private int narrationColumnIndex = -1;
        private int inventoryNameColumnIndex = -1;
        private int inventoryUnitOfMeasurementColumnIndex = -1;
        private int inventoryQtyColumnIndex = -1;
        private int inventoryRateColumnIndex = -1;
        private int purchaseChildVoucherTypeColumnIndex = -1;
        private int supplierGstInColumnIndex = -1;
        private int placeOfSupplyColumnIndex = -1;
        private int hsnCodeColumnIndex = -1;
        private int voucherTypeColumnIndex = -1;
        private int invoiceNumberColumnIndex = -1;
        private List<string> purchaseChildVoucherTypes = new List<string>();
        /// <summary>
        /// Data rows start at sheet row 3, with the rows above holding headers. ClearTemplateFile
        /// clears from this row downward, and PopulateUploadStatusDetails writes result row i to
        /// sheet row 3 + i.
        /// </summary>
        int actualDataStartRow = 3;
        bool doRunTimeChecks;
        /// <summary>
        /// Keys used here are "TaxLedger", "PurchaseAndExpenseLedger", "PurchaseLedger",
        /// "PurchasePartyNameLedgers", "ExpenseLedgers" and "PurchaseRoundingOffLedgers". The
        /// constructor replaces this initial instance with whatever EntityMetadata.Ledgers returns,
        /// so any key already present there is not fetched again.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// Filled by PopulateStockItems only while it is null or empty.
        /// </summary>
        private List<StockItem> stockItems = new List<StockItem>();
        private string AppDataFolder
        {
            get
            {
                // The path is resolved once and cached. For a typical profile it becomes
                // ...\AppData\Roaming\PririRaApp.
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
        /// Fallback template, used whenever the company template is not selected or not found, e.g.
        /// &lt;AppData&gt;\PririRaApp\Data\Spreadsheet\Zoho\PurchaseWithInventorySheet.xlsx.
        /// </summary>
        private string BaseCsvTemplateFilePath
        {
            get
            {
                return Path.Combine(AppDataFolder, "Data\\Spreadsheet\\Zoho\\PurchaseWithInventorySheet.xlsx");
            }
        }
        /// <summary>
        /// The company template is used only when the reset toggle is Active and the company file
        /// exists. Example: toggle Active, organization "123", no PurchaseWithInventory.xlsx in its
        /// folder gives the base template path. With the toggle in any other state, the base
        /// template is always returned, whether or not a company file exists.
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
        /// Returns an empty string and logs a warning when the configuration or its OrganizationId
        /// is missing, instead of throwing.
        /// </summary>
        private string CompanyTemplateFolderPath
        {
            get
            {
                if (null == ZohoConfiguration)
                {
                    _logger.Warn("ZohoConfiguration is null while finding company template folder path.");
                    return string.Empty;
                }
                if (string.IsNullOrWhiteSpace(ZohoConfiguration.OrganizationId))
                {
                    _logger.Warn("OrganizationId is null, empty or whitespace while finding company template folder path.");
                    return string.Empty;
                }
                // For organization "123" this gives <AppData>\PririRaApp\Template\Zoho\123.
                return Path.Combine(AppDataFolder, "Template", "Zoho", ZohoConfiguration.OrganizationId);
            }
        }
        /// <summary>
        /// When the folder path is empty, Path.Combine returns just "PurchaseWithInventory.xlsx".
        /// That is a bare file name, resolved against the working directory.
        /// </summary>
        private string CompanyTemplateFilePath
        {
            get
            {
                return Path.Combine(CompanyTemplateFolderPath, "PurchaseWithInventory.xlsx");
            }
        }

        /// <summary>
        /// Read by upload only after the validation call returns true. PopulateUploadStatusDetails
        /// maps its rows to sheet rows by position, so its row order has to follow the sheet from
        /// actualDataStartRow.
        /// </summary>
        private DataTable ResultDataTable = new DataTable();

        /// <summary>
        /// Acts only when exactly one purchase child voucher type exists. It then finds the
        /// "Voucher_Type" header and fills that column in every blank data row. Example: types
        /// ["Purchase"], data in rows 3–5, row 4's voucher cell blank: row 4 gets "Purchase", and
        /// the scan stops at the first fully blank row, 6. With zero or several types, nothing is
        /// filled.
        /// </summary>
        private void SetDefaultVoucherType()
        {
            try
            {
                if (purchaseChildVoucherTypes != null && purchaseChildVoucherTypes.Count() == 1)
                {
                    string defaultVoucherType = purchaseChildVoucherTypes[0];
                    int rows = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                    if (rows > 0)
                    {
                        // Header cells are read through the 0-based Columns array, hence colIndex
                        // + 1 when the match is stored for the 1-based Range indexer.
                        int cols = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                        for (int colIndex = 0; colIndex < cols; colIndex++)
                        {
                            if ("Voucher_Type".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                            {
                                purchaseChildVoucherTypeColumnIndex = colIndex + 1;
                                break;
                            }
                        }
                        for (int rowIndex = actualDataStartRow; rowIndex < rows + 1; rowIndex++)
                        {
                            // The first row with every cell blank ends the data block, so rows
                            // after a gap are never defaulted.
                            if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, cols].IsBlank)
                            {
                                break;
                            }
                            if (purchaseChildVoucherTypeColumnIndex != -1)
                            {
                                if (string.IsNullOrWhiteSpace(purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, purchaseChildVoucherTypeColumnIndex].Value))
                                {
                                    purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, purchaseChildVoucherTypeColumnIndex].Value = defaultVoucherType.ToString();
                                    // The value is set on the sheet model, and the grid cell is
                                    // invalidated so the new text is repainted.
                                    purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, purchaseChildVoucherTypeColumnIndex);
                                }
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

        private List<string> invalidPurchasePartyNameLedgers = new List<string>();
        private List<string> invalidPurchaseLedgers = new List<string>();
        private List<string> invalidTaxLedgers = new List<string>();
        private Dictionary<string, List<string>> inputLedgers = new Dictionary<string, List<string>>();
        private List<StockItem> invalidInventoryItems = new List<StockItem>();

        /// <summary>
        /// Both maps are rebuilt from contacts that have both a name and a GSTIN. A later contact
        /// with the same name or GSTIN overwrites the earlier entry.
        /// </summary>
        private Dictionary<string, Ledger> SupplierNameToGSTINMap = new Dictionary<string, Ledger>();
        private Dictionary<string, Ledger> GSTINToSupplierMap = new Dictionary<string, Ledger>();

        /// <summary>
        /// Fetches once while the list is null or empty. If the business layer returns an empty
        /// list, the next call fetches again.
        /// </summary>
        private void PopulatePurchaseChildVoucherTypes()
        {
            try
            {
                if (null == purchaseChildVoucherTypes || purchaseChildVoucherTypes.Count == 0)
                {
                    IVoucherTypeBL voucherTypeBL = new VoucherTypeBL();
                    purchaseChildVoucherTypes = voucherTypeBL.GetAllPurchaseChildVouchers();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating sales child voucher types. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion
        /// <summary>
        /// Sets TransactionType on the passed metadata object itself, so the caller's instance
        /// carries "PURCHASE WITH INVENTORY" afterwards.
        /// </summary>
        public ZohoPurchaseWithInventoryForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, IZohoConfiguration zohoConfiguration)
        {
            InitializeComponent();
            ZohoConfiguration = zohoConfiguration;
            this.fileUtility = fileUtility;
            this.uiHelper = uiHelper;
            this.EntityMetadata = entityMetadata;
            this.EntityMetadata.TransactionType = "PURCHASE WITH INVENTORY";
            ledgersMap = this.EntityMetadata.Ledgers;
            stringUtility = new StringUtility();
            numberUtility = new NumberUtility();
        }

        /// <summary>
        /// Chains to the main constructor first, so the metadata and ledger setup happen before the
        /// entities are stored.
        /// </summary>
        public ZohoPurchaseWithInventoryForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, List<PurchaseWithInventoryEntity> purchaseWithInventoryEntities, IZohoConfiguration zohoConfiguration)
        : this(fileUtility, uiHelper, entityMetadata, zohoConfiguration)
        {
            PurchaseWithInventoryEntities = purchaseWithInventoryEntities;
        }

        /// <summary>
        /// The order matters. The template file is cleared of data rows before it is opened at the
        /// end, ledgers are loaded before the supplier GSTIN maps are built, and voucher types and
        /// stock items are fetched before their dropdown setters run. Any exception from these
        /// steps is rethrown out of Load.
        /// </summary>
        private void PurchaseWithInventoryForm_Load(object sender, EventArgs e)
        {
            this.Text = "Zoho - PurchaseWithInventory";
            this.purchaseWithInventorySpreadSheet.AllowFiltering = true;
            this.purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
            this.purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.AutofitRows();
            this.purchaseWithInventorySpreadSheet.ActiveGrid.ShowComment = true;
            this.purchaseWithInventorySpreadSheet.HistoryManager.Enabled = true;
            this.cbRunTimeChecks.Checked = false;
            this.purchaseWithInventorySpreadSheet.ActiveSheet.EnableSheetCalculations();

            ClearTemplateFile();
            PopulateRequiredLedgers();
            SetGstInToSupplierNameMap();
            PopulatePurchaseChildVoucherTypes();
            SetPurchaseChildVoucherNameDropdownValues();
            PopulateStockItems();
            SetSupplierNameDropdownValues();
            SetPurchaseLedgerNameDropdownValues();
            SetInventoryNameDropdownValues();
            SetInventoryUnitDropdownValues();
            SetTaxDropdownValues();
            SetExpenseDropdownValues();
            SetRoundingOffDropdownValues();
            this.purchaseWithInventorySpreadSheet.Open(CsvTemplateFilePath);
            this.ResetProgressBar();
        }

        /// <summary>
        /// Defaults the voucher type first, so rows left blank in that column pass validation. A
        /// DuplicateColumnException shows the offending header to the user. Any other error shows
        /// only the generic support text, while the full detail goes to the log.
        /// </summary>
        private void btnVerify_Click(object sender, EventArgs e)
        {
            try
            {
                SetDefaultVoucherType();
                PopulateResultDataTableAndValidateData(true);
            }
            catch (DuplicateColumnException dce)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(dce));
                ShowErrorMessage("Purchase With Inventory sheet has duplicate header: " + dce.ColumnName, true);
            }
            catch (Exception ex)
            {
                var message = "Exception while verifying the input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        bool copyPasteEventTriggered = false;
        bool cellValueChangedEventTriggered = false;
        private List<PurchaseWithInventoryEntity> PurchaseWithInventoryEntities = new List<PurchaseWithInventoryEntity>();

        /// <summary>
        /// Flow: save the input sheet, validate and stop on failure or on an empty table, save the
        /// company template, run the validator on each row, group rows by invoice number, upload
        /// each complete invoice, write statuses back to the sheet, then export the result table as
        /// CSV.
        /// </summary>
        private void btnUpload_Click(object sender, EventArgs e)
        {
            try
            {
                SaveInputSheetForCompany();
                if (!PopulateResultDataTableAndValidateData(false))
                {
                    return;
                }
                if (ResultDataTable.Rows.Count == 0)
                {
                    ShowErrorMessage("No data found to upload. Kindly enter valid data.", true);
                    return;
                }
                this.ShowProgressBar("Upload", ResultDataTable.Rows.Count, false);
                SaveTemplateFile();
                var outputFilePath = Path.Combine(AppDataFolder, "Output");
                // The file name follows the ddMMyyyy_HHmmss pattern, so two uploads within the
                // same second produce the same path.
                var outputCsvFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                outputFilePath = Path.Combine(outputFilePath, outputCsvFileName);

                Dictionary<string, List<DataRow>> invoiceNumberToRowsMap = new Dictionary<string, List<DataRow>>();
                List<string> incompleteInvoices = new List<string>();
                int rowNumber = 1;
                foreach (DataRow dataRow in ResultDataTable.Rows)
                {
                    _logger.Info(string.Format("*****************START PROCESSING ROW #{0}***********************", rowNumber.ToString()));
                    Validator.Validate(dataRow, EntityMetadata);
                    // A row whose Status is anything but "NotStarted" after validation is kept out
                    // of the upload map. Its invoice number is recorded, so the whole invoice can
                    // be held back.
                    if (!"NotStarted".Equals(dataRow["Status"].ToString()))
                    {
                        _logger.Info(string.Format("*****************ROW #{0} IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************", rowNumber.ToString()));
                        incompleteInvoices.Add(dataRow["Invoice_Number"].ToString());
                    }
                    else
                    {
                        if (null != this.PreProcessorUploader)
                        {
                            _logger.Info("Start Preprocessing the row.");
                            this.PreProcessorUploader.Process(dataRow);
                            _logger.Info("Successfull preprocessed the row.");
                        }
                        var invoiceNumber = dataRow["Invoice_Number"].ToString();
                        if (!invoiceNumberToRowsMap.ContainsKey(invoiceNumber))
                        {
                            invoiceNumberToRowsMap[invoiceNumber] = new List<DataRow>();
                        }
                        invoiceNumberToRowsMap[invoiceNumber].Add(dataRow);
                        rowNumber = rowNumber + 1;
                    }
                }
                // An invoice is uploaded only if none of its rows failed validation. Example: INV1
                // has rows A ("NotStarted") and B (failed). A is marked Failed with the "another
                // invoice" comment, B keeps its validation status, and nothing is sent for INV1.
                // If INV2's rows are all "NotStarted", they go up as one bill.
                foreach (var rows in invoiceNumberToRowsMap.Keys)
                {
                    if (!incompleteInvoices.Contains(rows.ToString()))
                    {
                        var rowsToUpload = invoiceNumberToRowsMap[rows];
                        //Upload
                        Upload(rowsToUpload);
                        this.IncrementProgressBarValue(rowsToUpload.Count);
                    }
                    else
                    {
                        var resultRows = invoiceNumberToRowsMap[rows];
                        if (resultRows != null)
                        {
                            foreach (var resultRow in resultRows)
                            {
                                resultRow["StatusComments"] = "There is another invoice in inputs has validation issues.";
                                resultRow["Status"] = "Failed";
                            }
                        }
                        this.IncrementProgressBarValue(resultRows.Count);
                    }
                }
                int successCount, failedCount;
                PopulateUploadStatusDetails(out successCount, out failedCount);
                this.ResetProgressBar();

                Guid guid = Guid.NewGuid();
                // Exports the whole ResultDataTable, including rows held back or failed. The user
                // is offered to open the CSV only after the export has succeeded.
                uiHelper.Export(outputFilePath, ResultDataTable);
                if (MessageBox.Show("Upload Completed!.\nResult CSV is also generated at " + outputFilePath + ". Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                {
                    Process.Start(outputFilePath);
                }
            }
            catch (DuplicateColumnException dce)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(dce));
                ShowErrorMessage("Purchase With Inventory sheet has duplicate header: " + dce.ColumnName, true);
            }
            catch (Exception ex)
            {
                var message = "Exception while uploading the file. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Fetches contacts only when "PurchasePartyNameLedgers" is missing. Otherwise it reuses
        /// the list that PopulateRequiredLedgers or the metadata already placed there.
        /// </summary>
        private void SetGstInToSupplierNameMap()
        {
            try
            {
                this.SupplierNameToGSTINMap.Clear();
                this.GSTINToSupplierMap.Clear();
                IZohoContactBl zohoContactBL = new ZohoContactBl();
                if (!ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    ledgersMap["PurchasePartyNameLedgers"] = zohoContactBL.GetZohoContacts(ZohoConfiguration);
                }
                if (null != ledgersMap && ledgersMap.ContainsKey("PurchasePartyNameLedgers") && null != ledgersMap["PurchasePartyNameLedgers"])
                {
                    foreach (var ledger in ledgersMap["PurchasePartyNameLedgers"])
                    {
                        if (!string.IsNullOrWhiteSpace(ledger.PartyGSTIN) && !string.IsNullOrWhiteSpace(ledger.Name))
                        {
                            this.SupplierNameToGSTINMap[ledger.Name] = ledger;
                            this.GSTINToSupplierMap[ledger.PartyGSTIN] = ledger;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception whlie setting Supplier Name to GSTIN Map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Sends all lines of one invoice in a single CreateZohoBillForPurchaseWithInventory call,
        /// so every row of that invoice shares the same outcome. The first row's TransactionType
        /// must be non-blank.
        /// </summary>
        private void Upload(List<DataRow> rows)
        {
            try
            {
                if (null == rows || rows.Count == 0)
                {
                    throw new Exception("rows are null or there are no row in collection.");
                }
                var transactionType = rows[0]["TransactionType"].ToString();
                if (string.IsNullOrWhiteSpace(transactionType))
                {
                    throw new Exception("Invalid Transaction Type. It is null, empty or whitespace.");
                }
                IZohoInvoiceBl zohoInvoiceBl = new ZohoInvoiceBl();

                // Creates one bill from all of its lines, with the suppliers loaded for the sheet.
                var createResponse = zohoInvoiceBl.CreateZohoBillForPurchaseWithInventory(ZohoConfiguration, rows, ledgersMap["PurchasePartyNameLedgers"]);
                foreach (var dataRow in rows)
                {
                    dataRow["StatusComments"] = createResponse.message;
                    // A row counts as "Uploaded" only when the response message contains the exact
                    // phrase "The bill has been created."; any other message marks it "Failed" and
                    // keeps the message as the comment.
                    dataRow["Status"] = createResponse.message.Contains("The bill has been created.") ? "Uploaded" : "Failed";
                }
            }
            catch (Exception ex)
            {
                var message = "Exception while uploading the data into Zoho. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                foreach (var dataRow in rows)
                {
                    dataRow["StatusComments"] = message;
                    dataRow["Status"] = "Failed";
                }
                _logger.Error(message);
            }
        }

        #region PopulateMethods
        /// <summary>
        /// Writes the status and comment of result row i to sheet row actualDataStartRow + i. The
        /// status cell is filled red for "Failed" and green for anything else. Example: statuses
        /// [Uploaded, Failed, Uploaded] give rows 3, 4 and 5 as green, red and green, with
        /// successCount 2 and failedCount 1. Any status other than "Failed", including
        /// "NotStarted", is counted as a success.
        /// </summary>
        private void PopulateUploadStatusDetails(out int successCount, out int failedCount)
        {
            try
            {
                int rowIndex = actualDataStartRow;
                successCount = 0;
                failedCount = 0;
                foreach (DataRow row in ResultDataTable.Rows)
                {
                    var status = row["Status"].ToString();
                    this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value = status;
                    this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusCommentsColumnIndex].Value = row["StatusComments"].ToString();
                    this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Color = "Failed".Equals(status) ? Color.Red : Color.Green;
                    this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Font.Color = Syncfusion.XlsIO.ExcelKnownColors.White;
                    this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.FillPattern = ExcelPattern.Angle;
                    this.purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusColumnIndex);
                    this.purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusCommentsColumnIndex);
                    rowIndex++;
                    if ("Failed".Equals(status))
                    {
                        ++failedCount;
                    }
                    else
                    {
                        ++successCount;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating the upload status details. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion

        #region DropDownPopulators

        /// <summary>
        /// Compares names case-insensitively by lower-casing both sides and returns the first
        /// match, or null if none matches. A missing "PurchasePartyNameLedgers" key or a null name
        /// throws; the exception is logged and rethrown.
        /// </summary>
        private Ledger GetPurchaseLedgerByName(string name)
        {
            try
            {
                return ledgersMap["PurchasePartyNameLedgers"].FirstOrDefault(p => name.ToLower().Equals(p.Name.ToLower()));
            }
            catch (Exception ex)
            {
                var message = "Exception while getting purchase ledger for name. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                throw;
            }
        }
        #endregion

        #region Error Handling
        /// <summary>
        /// With the default false, the user only sees the generic support message. Callers log the
        /// detailed text before calling this.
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
            catch(Exception ex)
            {
                _logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Same fetch-once rule as the voucher types: a non-empty list is never refreshed here.
        /// </summary>
        private void PopulateStockItems()
        {
            try
            {
                if (null == stockItems || stockItems.Count == 0)
                {
                    IInventoryBL inventoryBL = new InventoryBL();
                    stockItems = inventoryBL.GetAllInventories();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating stock names. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Opens the file with XlsIO and clears rows from actualDataStartRow to the end of the
        /// first worksheet's used range. It fully clears every worksheet from index 2 on, leaves
        /// worksheet 1 untouched, then saves over the same path. Example: a used range of 10 rows
        /// by 8 columns clears A3:H10 and keeps header rows 1–2. Nothing happens when the file does
        /// not exist.
        /// </summary>
        private void ClearTemplateFile(string templateFilePath = null)
        {
            try
            {
                templateFilePath = templateFilePath ?? CsvTemplateFilePath;
                if (fileUtility.IsFileExists(templateFilePath))
                {
                    using (ExcelEngine excelEngine = new ExcelEngine())
                    {
                        IApplication application = excelEngine.Excel;
                        application.DefaultVersion = ExcelVersion.Excel2016;
                        application.Workbooks.Add(templateFilePath);
                        IWorkbook workbook = application.Workbooks[0];
                        IWorksheet worksheet = workbook.Worksheets[0];
                        for (int i = 2; i < workbook.Worksheets.Count; i++)
                        {
                            workbook.Worksheets[i].Clear();
                        }
                        var cols = worksheet.UsedRange.Columns.Count();
                        var rows = worksheet.UsedRange.Rows.Count();
                        worksheet.Range[actualDataStartRow, 1, rows, cols].Clear();
                        workbook.SaveAs(templateFilePath);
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
        /// Only the saved file is cleared, not the control, so the rows on screen stay visible
        /// after upload. Failures are logged and not rethrown, so the upload continues even if the
        /// template cannot be saved.
        /// </summary>
        private void SaveTemplateFile()
        {
            try
            {
                fileUtility.CreateFolder(CompanyTemplateFolderPath);
                this.purchaseWithInventorySpreadSheet.SaveAs(CompanyTemplateFilePath);
                // After saving, the company template just written is emptied of data rows, which
                // keeps only the headers for the next load.
                ClearTemplateFile(CompanyTemplateFilePath);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }
        /// <summary>
        /// Removing these keys is what makes PopulateRequiredLedgers and SetGstInToSupplierNameMap
        /// fetch fresh data on their next call, since both skip keys that already exist.
        /// </summary>
        private void ClearRequiredLedgers()
        {
            try
            {

                if (ledgersMap.ContainsKey("TaxLedger"))
                {
                    ledgersMap.Remove("TaxLedger");
                }
                if (ledgersMap.ContainsKey("PurchaseAndExpenseLedger"))
                {
                    ledgersMap.Remove("PurchaseAndExpenseLedger");
                }
                if (ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    ledgersMap.Remove("PurchaseLedger");
                }
                if (ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    ledgersMap.Remove("PurchasePartyNameLedgers");
                }
                if (ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ledgersMap.Remove("ExpenseLedgers");
                }
                if (ledgersMap.ContainsKey("PurchaseRoundingOffLedgers"))
                {
                    ledgersMap.Remove("PurchaseRoundingOffLedgers");
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while clearing required ledgers. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Each key is fetched only if absent. "PurchasePartyNameLedgers" comes from the contact
        /// business layer, and "PurchaseRoundingOffLedgers" from GetOtherChargesLedger. If a fetch
        /// throws partway through, the keys set before it stay in the map, and a later call fetches
        /// only the rest.
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                IZohoContactBl contactBl = new ZohoContactBl();
                IZohoLedgerBl zohoLedgerBl = new ZohoLedgerBl();
                if (!ledgersMap.ContainsKey("TaxLedger"))
                {
                    ledgersMap["TaxLedger"] = zohoLedgerBl.GetAllPurchaseTaxesLedgers(ZohoConfiguration);
                }
                if (!ledgersMap.ContainsKey("PurchaseAndExpenseLedger"))
                {
                    ledgersMap["PurchaseAndExpenseLedger"] = zohoLedgerBl.GetPurchaseAndExpenseLedger(ZohoConfiguration);
                }
                if (!ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    ledgersMap["PurchaseLedger"] = zohoLedgerBl.GetPurchaseLedgers(ZohoConfiguration);
                }
                if (!ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    ledgersMap["PurchasePartyNameLedgers"] = contactBl.GetZohoContacts(ZohoConfiguration);
                }
                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ledgersMap["ExpenseLedgers"] = zohoLedgerBl.GetExpenseLedgers(ZohoConfiguration);
                }
                if (!ledgersMap.ContainsKey("PurchaseRoundingOffLedgers"))
                {
                    ledgersMap["PurchaseRoundingOffLedgers"] = zohoLedgerBl.GetOtherChargesLedger(ZohoConfiguration);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating party names. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
