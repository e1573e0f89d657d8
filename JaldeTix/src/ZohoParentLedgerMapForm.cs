/*
 * Lets the user map source parent ledger names to a fixed set of Zoho account types through a
 * spreadsheet control, and stores the result through UIHelper. On load it caches the account-type
 * names and writes them into a hidden worksheet of the workbook at BaseCsvTemplateFilePath, where
 * they drive a drop-down on the Zoho_Ledger_Name column. It then writes the saved mappings,
 * followed by the parent names still lacking one, into the same workbook, saves it and opens it in
 * the control. Save writes the control back to that file, reads it as a DataTable, deletes the
 * stored map and adds the new rows, raises LedgerMapSaved, and reloads the sheet with only the
 * still-unmapped parents. That one file passes data between the XlsIO engine and the control, so
 * the load steps must run in order.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using ExcelDataUtility;
using JaldeTix.Helper.Interface;
using log4net.Repository.Hierarchy;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.WinForms.Controls;
using Microsoft.Win32;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.CellGrid;
using Utility;
using static System.Collections.Specialized.BitVector32;
using log4net;
using System.Reflection;
using JaldeTix.Helper;

namespace JaldeTix
{
    public class ZohoParentLedgerMapForm : Form
    {
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #region Excel Data
        /// <summary>
        /// Keyed cache of ledger lists. Only the key "AllChartAccounts" is used:
        /// PopulateAllZohoLedgerNames fills it and SetZohoLedgerNameDropDownValues reads it.
        /// </summary>
        Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// 1-based worksheet column of the Zoho_Ledger_Name header. It keeps -1 until the header
        /// search in SetZohoLedgerNameDropDownValues finds a match.
        /// </summary>
        private int zohoLegderNameColumnIndex = -1;
        #endregion
        /// <summary>
        /// Parent names that have no mapping. The caller supplies the first list, and after each
        /// save it is replaced with the filtered result of GetCurrentParentsWithMissingZohoLedger.
        /// </summary>
        private List<string> CurrentParentNames { get; set; }
        /// <summary>
        /// Text that progressBar_ValueChanged shows inside the progress bar.
        /// </summary>
        public string ActionName { get; set; }
        /// <summary>
        /// occurs when the ledger map has been saved.
        /// </summary>
        public event EventHandler LedgerMapSaved;
        private string _appDataFolder;
        private IEntityMetadata EntityMetadata;
        /// <summary>
        /// Stored mappings loaded by SetLedgersMap. SetLedgerMapData and
        /// HasMatchingZohoLedgerForParentLedger use it without a null check, so SetLedgersMap must
        /// run before either of them.
        /// </summary>
        private List<ILedgerMappingEntity> LedgerMappingEntities { get; set; }
        public IZohoConfiguration ZohoConfiguration { get; set; }
        #region Constructor
        /// <summary>
        /// Only stores the dependencies and builds the controls. No data is read until the Load
        /// event runs.
        /// </summary>
        public ZohoParentLedgerMapForm(IEntityMetadata entityMetadata, List<string> currentParentNames, IZohoConfiguration zohoConfiguration)
        {
            this.EntityMetadata = entityMetadata;
            this.CurrentParentNames = currentParentNames;
            ZohoConfiguration = zohoConfiguration;
            InitializeComponent();
        }
        #endregion

        #region Property
        /// <summary>
        /// gets application data folder which actually stores all the templates, configuration etc.
        /// </summary>
        private string AppDataFolder
        {
            get
            {
                // Computed on first use and cached. The result is the roaming ApplicationData
                // folder combined with the "PririRaApp" sub-folder.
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
        /// gets the base csv file path.
        /// </summary>
        private string BaseCsvTemplateFilePath
        {
            get
            {
                // The same workbook acts as input and output. Both load methods and the Save
                // handler overwrite it in turn.
                return Path.Combine(AppDataFolder, @"Data\Spreadsheet\ZohoLedgerMap.xlsx");
            }
        }

        /// <summary>
        /// gets the template folder path for a company
        /// </summary>
        private string CompanyTemplateFolderPath
        {
            get
            {
                // A missing configuration or OrganizationId yields an empty string, which is
                // logged as a warning and not thrown.
                if (ZohoConfiguration == null)
                {
                    _logger.Warn($"ZohoConfiguration is null while finding company template folder path.");
                    return string.Empty;
                }

                if (string.IsNullOrWhiteSpace(ZohoConfiguration.OrganizationId))
                {
                    _logger.Warn($"OrganizationId is null, empty or whitespace while finding company template folder path.");
                    return string.Empty;
                }
                // One template folder per Zoho OrganizationId under the app data "Template\Zoho"
                // folder.
                return Path.Combine(AppDataFolder, $@"Template\Zoho\{ZohoConfiguration.OrganizationId}");
            }
        }

        /// <summary>
        /// gets the company template path for the currently opened company
        /// </summary>
        private string CompanyTemplateFilePath
        {
            get
            {
                if (EntityMetadata == null)
                {
                    _logger.Warn($"Entity metadata is null while finding company template folder path.");
                    return string.Empty;
                }

                if (EntityMetadata.Company == null)
                {
                    _logger.Warn($"Entity metadata's Company is null while finding company template folder path.");
                    return string.Empty;
                }

                if (string.IsNullOrWhiteSpace(EntityMetadata.Company.Guid.ToString()))
                {
                    _logger.Warn($"Company name is null, empty or whitespace while finding company template folder path.");
                    return string.Empty;
                }

                // The file name is combined with CompanyTemplateFolderPath. If that folder path is
                // empty, Path.Combine returns just "ZohoLedgerMapSheet.xlsx".
                return Path.Combine(CompanyTemplateFolderPath, $"ZohoLedgerMapSheet.xlsx");
            }
        }
        #endregion

        #region misc function
        /// <summary>
        /// shows the wrong message to the user.
        /// </summary>
        /// <param name="message"></param>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                // When the flag is false, the passed message is ignored and a generic text is
                // shown. Every call in this class passes only the message, so users see the
                // generic text while the detail goes to the log.
                if (showDetailException)
                {
                    MessageBox.Show(message,
                    "ERROR",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("There is some exception while running the application. Kindly contact the support.",
                        "ERROR",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // Rethrows after logging, so the caller's own catch decides what happens next.
                throw;
            }
        }

        /// <summary>
        /// shows the success message.
        /// </summary>
        /// <param name="message"></param>
        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message,
                "Success",
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }
        #endregion

        #region event

        #region user generated event
        /// <summary>
        /// close button click event handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                string msg = $"Exception while closing the ledger narration map form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(msg);
                this.ShowErrorMessage(msg);
            }
        }

        /// <summary>
        /// save button handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Sets the bar text, then adds 100 to the value (starting from 0 after a reset),
                // so the value-changed handler paints "Saving InProgress".
                this.ShowProgressBar("Saving InProgress");
                this.IncrementProgressBarValue(100);

                // Writes the user's edits to the base file so ExcelDataHelper can read them back
                // as the first table of a DataSet.
                ledgerMapSpreadSheet.SaveAs(BaseCsvTemplateFilePath);
                ExcelDataHelper excelDataHelper = new ExcelDataHelper();
                DataTable datatable = excelDataHelper.ReadExcelData(BaseCsvTemplateFilePath, true).Tables[0];

                List<ILedgerMappingEntity> ledgerMappingsNew = new List<ILedgerMappingEntity>();
                // Each row must have columns named Ledger_Name and Zoho_Ledger_Name. A row with
                // either cell blank is skipped, so a parent with no chosen account type stays
                // unsaved and shows up again as missing.
                foreach (DataRow dr in datatable.Rows)
                {
                    ILedgerMappingEntity ledgerMapping = new BusinessEntity.LedgerMappingEntity();
                    ledgerMapping.SourceLedgerName = dr["Ledger_Name"].ToString();
                    ledgerMapping.DestinationLedgerName = dr["Zoho_Ledger_Name"].ToString();

                    if (!string.IsNullOrWhiteSpace(ledgerMapping.SourceLedgerName) && !string.IsNullOrWhiteSpace(ledgerMapping.DestinationLedgerName))
                    {
                        ledgerMappingsNew.Add(ledgerMapping);
                    }
                }

                IUIHelper uIHelper = new UIHelper();

                // Delete is called before add, and both run only after the sheet has been read in
                // full.
                uIHelper.DeleteZohoLedgersMap();

                // The current Windows user name is passed along with the new rows.
                uIHelper.AddZohoLedgersMap(ledgerMappingsNew, Environment.UserName);

                this.ResetProgressBar();

                this.ShowSuccessMessage("Ledgers Map saved successfully.");

                //once the ledger map has been saved then notify the listeners and refresh the grid
                //based on which parent still has a missing map
                if (LedgerMapSaved != null)
                {
                    // Raised with null EventArgs, so handlers must not read e.
                    LedgerMapSaved(this, null);
                }

                // Recomputes the missing parents against the stored map that has just been saved,
                // then rewrites and reopens the sheet. The grid then shows saved rows plus the
                // names that are still unmapped.
                this.CurrentParentNames = GetCurrentParentsWithMissingZohoLedger();
                SetLedgerMapData();
            }
            catch (Exception ex)
            {
                string msg = $"Exception while saving the ledger map. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(msg);
                ShowErrorMessage(msg);
            }
        }
        #endregion
        #region populate chart of accounts
        private void PopulateAllZohoLedgerNames()
        {
            try
            {
                new ZohoBusinessLayer.ZohoLedgerBl();

                // Filled only once per form instance. Later calls keep the cached list.
                if (!ledgersMap.ContainsKey("AllChartAccounts"))
                {
                    ledgersMap["AllChartAccounts"] = GetZohoParents();
                }                
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating zoho ledger names. Exception {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        private List<Ledger> GetZohoParents()
        {
            try
            {               
                // Fixed list of 20 account-type names; no remote lookup is made here.
                // SetZohoLedgerNameDropDownValues sorts them before writing them out.
                return new List<Ledger> { new Ledger() {Name = "other_assets" },
                new Ledger() {Name = "other_expense" },
                new Ledger() {Name = "expense" },
                new Ledger() {Name = "equity" },
                new Ledger() {Name = "cost_of_goods_sold" },
                new Ledger() {Name = "other_current_asset" },
                new Ledger() {Name = "other_current_liability" },
                new Ledger() {Name = "other_liability" },
                new Ledger() {Name = "income" },
                new Ledger() {Name = "stock" },
                new Ledger() {Name = "cash" },
                new Ledger() {Name = "accounts_receivable" },
                new Ledger() {Name = "fixed_asset" },
                new Ledger() {Name = "accounts_payable" },
                new Ledger() {Name = "long_term_liability" },
                new Ledger() {Name = "bank" },
                new Ledger() {Name = "other_income" },
                new Ledger() {Name = "overseas_tax_Payable" },
                new Ledger() {Name = "credit_card" },
                new Ledger() {Name = "payment_clearing" }};
                
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting zoho parents. Exception {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        #endregion
        #region Load grid  
        /// <summary>
        /// binds the ledger map grid.
        /// </summary>
        private void BindLedgerMapGrid()
        {
            try
            {
                // Order matters: the stored map must be loaded first, because SetLedgerMapData
                // iterates LedgerMappingEntities.
                this.SetLedgersMap();
                this.SetLedgerMapData();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while binding the grid. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// fills the spreadsheet with the saved ledger map and the parents which have a missing map.
        /// </summary>
        private void SetLedgerMapData()
        {
            try
            {                
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    // Loads the base workbook from disk, so the file must already exist.
                    // SetZohoLedgerNameDropDownValues saved its validation into this same file
                    // just before.
                    application.Workbooks.Add(BaseCsvTemplateFilePath);
                    IWorkbook workBook = application.Workbooks[0];
                    IWorksheet mainWorkSheet = workBook.Worksheets[0];
                    workBook.CalculationOptions.CalculationMode = ExcelCalculationMode.Automatic;
                    int rows = ledgerMapSpreadSheet.ActiveGrid.RowCount;

                    //add LedgerMap worksheet; the data is written to the first sheet below
                    if (workBook.Worksheets.Where(w => "LedgerMap".Equals(w.Name)).Count() == 0)
                    {
                        workBook.Worksheets.Create("LedgerMap");
                    }
                    IWorksheet ledgerMap = workBook.Worksheets["LedgerMap"];

                    //clear worksheet
                    int columns = mainWorkSheet.UsedRange.Columns.Count();
                    int noOfRows = ledgerMapSpreadSheet.ActiveGrid.RowCount;
                    // Clears from row 2 down to the control's current row count, across the used
                    // columns, and keeps the header row. For example, with 1000 grid rows and 2
                    // used columns, A2:B1000 is emptied before refilling.
                    mainWorkSheet.Range[2, 1, noOfRows, columns].Clear();

                    //populate ledger map
                    IRange cells = mainWorkSheet.Range;
                    // Starts at 1 so the first write lands on row 2, below the header. With 2
                    // saved mappings and 1 missing parent, the mappings fill rows 2 and 3 in both
                    // columns, and the parent goes to row 4 column 1 with column 2 left blank for
                    // the user.
                    int i = 1;
                    if (LedgerMappingEntities.Count > 0)
                    {
                        foreach (var map in LedgerMappingEntities)
                        {
                            i = i + 1;
                            cells[i, 1].Value = map.SourceLedgerName;
                            cells[i, 2].Value = map.DestinationLedgerName;
                        }
                    }

                    //populate parent name which has missing map.
                    if (CurrentParentNames != null && CurrentParentNames.Count() > 0)
                    {
                        foreach (var name in CurrentParentNames)
                        {
                            i = i + 1;
                            cells[i, 1].Value = name;
                        }
                    }
                    // Display settings on the control. The workbook is then saved to the base path
                    // and reopened in the control, which is how the new rows and validation become
                    // visible.
                    ledgerMapSpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
                    ledgerMapSpreadSheet.ActiveSheet.UsedRange.AutofitRows();
                    ledgerMapSpreadSheet.ActiveGrid.ShowComment = true;
                    ledgerMapSpreadSheet.HistoryManager.Enabled = true;
                    workBook.SaveAs(BaseCsvTemplateFilePath);
                    ledgerMapSpreadSheet.Open(BaseCsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting customer name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion
        #region form load event handler
        /// <summary>
        /// form load event handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ParentLedgerMapForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Order matters: names are cached first, then the drop-down validation is written
                // to the base file, then the map is loaded and the data written into that same
                // file and opened.
                this.Text = "Ledger Mapping Form";
                this.ResetProgressBar();
                PopulateAllZohoLedgerNames();
                this.SetZohoLedgerNameDropDownValues();
                this.BindLedgerMapGrid();
            }
            catch (Exception ex)
            {
                string msg = $"Exception while loading the parent ledger form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(msg);
                ShowErrorMessage(msg);
            }
        }
        #endregion
        #endregion
        #region Misc function
        /// <summary>
        /// Compares after ToLower on both sides, so "Sundry Debtors" matches a stored "sundry
        /// debtors". A blank parent name counts as matched, so it is never reported as missing, and
        /// stored rows with a blank source are ignored.
        /// </summary>
        private bool HasMatchingZohoLedgerForParentLedger(string parentLedgerName)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(parentLedgerName))
                {
                    return true;
                }

                foreach (var ledger in LedgerMappingEntities)
                {
                    if (!string.IsNullOrWhiteSpace(ledger.SourceLedgerName))
                    {
                        if (parentLedgerName.ToLower().Equals(ledger.SourceLedgerName.ToLower()))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while finding narration has matching ledger name or not. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// gets the list of parent names which has missing ledger map
        /// </summary>
        /// <returns></returns>
        private List<string> GetCurrentParentsWithMissingZohoLedger()
        {
            try
            {
                List<string> newCurrentParentNames = new List<string>();
                //note: this method is called once the ledger map has been saved hence need to set ledger map again.
                this.SetLedgersMap();

                // Filters the previous list, so the missing set can only shrink here. No new names
                // are added.
                foreach (var parent in CurrentParentNames)
                {
                    if (!string.IsNullOrWhiteSpace(parent))
                    {
                        if (!this.HasMatchingZohoLedgerForParentLedger(parent))
                        {
                            newCurrentParentNames.Add(parent);
                        }
                    }
                }

                return newCurrentParentNames;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting current parent with missing ledger name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// sets ledgers map.
        /// </summary>
        private void SetLedgersMap()
        {
            try
            {
                IUIHelper uIHelper = new UIHelper();
                // Replaces the whole list with what the store returns.
                this.LedgerMappingEntities = uIHelper.GetZohoLedgersMap();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting ledgers map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion
        #region ledger combobox event handler
        /// <summary>
        /// sets the combobox/drop down values.
        /// </summary>
        private void SetZohoLedgerNameDropDownValues()
        {
            try
            {
                //get chart of accounts to map
                if (!ledgersMap.ContainsKey("AllChartAccounts"))
                {
                    return;
                }

                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(BaseCsvTemplateFilePath);
                    IWorkbook workBook = application.Workbooks[0];
                    IWorksheet mainWorkSheet = workBook.Worksheets[0];

                    // Row 2 is the first data row, and the header row searched below is headerRow
                    // - 1 = 1.
                    int headerRow = 2;
                    // The control's row count is used as the last row covered by the validation.
                    int rows = ledgerMapSpreadSheet.ActiveGrid.RowCount;

                    //get zoho ledger name index column position
                    if (rows > 0)
                    {
                        int noOfCol = mainWorkSheet.UsedRange.Columns.Count();

                        // Scans header row 1 and compares with ToUpper, so "zoho_ledger_name" also
                        // matches. If nothing matches, the index keeps its previous value (-1 at
                        // first), and that value is still used for the validation range below.
                        for (int k = 1; k <= noOfCol; k++)
                        {
                            if ("Zoho_Ledger_Name".ToUpper().Equals(mainWorkSheet.Range[headerRow - 1, k].Value.ToUpper()))
                            {
                                zohoLegderNameColumnIndex = k;
                                break;
                            }
                        }
                    }

                    //data validation
                    IDataValidation dataValidation = mainWorkSheet.Range[headerRow, zohoLegderNameColumnIndex, rows, zohoLegderNameColumnIndex].DataValidation;

                    //sort
                    List<string> allChartOfAccounts = ledgersMap["AllChartAccounts"].Select(l => l.Name).ToList();
                    allChartOfAccounts.Sort();

                    //add worksheet to hold validation values.
                    if (workBook.Worksheets.Where(w => "ALL_CHART_ACCOUNTS".Equals(w.Name)).Count() == 0)
                    {
                        workBook.Worksheets.Create("ALL_CHART_ACCOUNTS");
                    }
                    IWorksheet validationDataSheet = workBook.Worksheets["ALL_CHART_ACCOUNTS"];
                    // The sheet is cleared each time so the list is rebuilt from scratch. It is
                    // hidden so the user sees only the mapping sheet.
                    validationDataSheet.Clear();
                    validationDataSheet.Visibility = WorksheetVisibility.Hidden;

                    if (allChartOfAccounts.Count > 0)
                    {
                        IRange cells = validationDataSheet.Range[1, 1, allChartOfAccounts.Count, 1];
                        int addIndex = 0;
                        foreach (string acName in allChartOfAccounts)
                        {
                            // The assignment inside the index increments first, so names land in
                            // rows 1..N of column A.
                            cells[addIndex = addIndex + 1, 1].Value = acName;
                        }

                        // A user-type validation whose DataRange is the hidden sheet's used range
                        // gives each cell a list of account types. With the error box off, typed
                        // values outside the list are not blocked by an alert.
                        dataValidation.AllowType = ExcelDataType.User;
                        dataValidation.DataRange = validationDataSheet.UsedRange;
                        dataValidation.ShowErrorBox = false;
                        dataValidation.IsPromptBoxVisible = true;
                        dataValidation.ShowPromptBox = true;
                        dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                    }
                    // Saved so that SetLedgerMapData, which opens the same file next, inherits the
                    // validation.
                    workBook.SaveAs(BaseCsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting zoho ledger name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion
        #region progress bar
        /// <summary>
        /// resets progress bar.
        /// </summary>
        private void ResetProgressBar()
        {
            try
            {
                this.ResetProgressBarValue("No Action In Progress.");
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// resets the value of progress bar and sets the action display name.
        /// </summary>
        private void ResetProgressBarValue(string actionName)
        {
            try
            {
                // A blank name keeps the previous ActionName, and only the value is reset.
                if (!string.IsNullOrWhiteSpace(actionName))
                {
                    this.ActionName = actionName;
                }
                this.progressBar.Value = 0;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while resetting the progress bar value. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Sets progress bar action name.
        /// </summary>
        /// <param name="actionName"></param>
        private void ShowProgressBar(string actionName)
        {
            try
            {
                this.ActionName = actionName;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// increment the progress bar value.
        /// </summary>
        /// <param name="value"></param>
        private void IncrementProgressBarValue(int value)
        {
            try
            {
                // Adds to the current value rather than setting it, so repeated calls build on
                // each other.
                this.progressBar.Value += value;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while incrementing the progress bar value. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// progress bar value changed handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void progressBar_ValueChanged(object sender, ProgressBarValueChangedEventArgs e)
        {
            try
            {
                // Replaces the bar's text with ActionName. This works with TextStyle set to Custom
                // in InitializeComponent.
                e.Text = this.ActionName;
                e.Handled = true;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while handling progress bar value changed event. Exception: " + ex.Message);
            }
        }
        #endregion

        #region designer
        private System.ComponentModel.IContainer components = null;
        private Syncfusion.Windows.Forms.Tools.ProgressBarAdv progressBar;
        private Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet ledgerMapSpreadSheet;
        private Syncfusion.WinForms.Controls.SfButton btnSave;
        private Syncfusion.WinForms.Controls.SfButton btnClose;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout: the progress bar starts at value 100 with its ValueChanged
        /// handler attached, and the Load event runs ParentLedgerMapForm_Load.
        /// </summary>
        private void InitializeComponent()
        {
            Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetCopyPaste spreadsheetCopyPaste1 = new Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetCopyPaste();
            Syncfusion.Windows.Forms.Spreadsheet.FormulaRangeSelectionController formulaRangeSelectionController1 = new Syncfusion.Windows.Forms.Spreadsheet.FormulaRangeSelectionController();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZohoParentLedgerMapForm));
            this.progressBar = new Syncfusion.Windows.Forms.Tools.ProgressBarAdv();
            this.ledgerMapSpreadSheet = new Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet();
            this.btnSave = new Syncfusion.WinForms.Controls.SfButton();
            this.btnClose = new Syncfusion.WinForms.Controls.SfButton();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).BeginInit();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.BackgroundFallbackStyle = Syncfusion.Windows.Forms.Tools.ProgressBarBackgroundStyles.VerticalGradient;
            this.progressBar.BackgroundStyle = Syncfusion.Windows.Forms.Tools.ProgressBarBackgroundStyles.Office2016White;
            this.progressBar.BackMultipleColors = new System.Drawing.Color[] {
        System.Drawing.Color.Red};
            this.progressBar.BackSegments = false;
            this.progressBar.BackTubeStartColor = System.Drawing.Color.White;
            this.progressBar.BorderColor = System.Drawing.Color.LightGray;
            this.progressBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.progressBar.CustomText = "";
            this.progressBar.CustomWaitingRender = false;
            this.progressBar.FontColor = System.Drawing.Color.Blue;
            this.progressBar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.progressBar.ForegroundImage = null;
            this.progressBar.ForeSegments = false;
            this.progressBar.Location = new System.Drawing.Point(10, 384);
            this.progressBar.MultipleColors = new System.Drawing.Color[] {
        System.Drawing.Color.Empty};
            this.progressBar.Name = "progressBar";
            this.progressBar.ProgressStyle = Syncfusion.Windows.Forms.Tools.ProgressBarStyles.Office2016White;
            this.progressBar.SegmentWidth = 12;
            this.progressBar.Size = new System.Drawing.Size(780, 22);
            this.progressBar.TabIndex = 52;
            this.progressBar.TextAlignment = Syncfusion.Windows.Forms.Tools.TextAlignment.Center;
            this.progressBar.TextShadow = false;
            this.progressBar.TextStyle = Syncfusion.Windows.Forms.Tools.ProgressBarTextStyles.Custom;
            this.progressBar.ThemeName = "Office2016White";
            this.progressBar.Value = 100;
            this.progressBar.WaitingGradientWidth = 400;
            this.progressBar.ValueChanged += new Syncfusion.Windows.Forms.Tools.ProgressBarValueChangedEventHandler(this.progressBar_ValueChanged);
            // 
            // ledgerMapSpreadSheet
            // 
            this.ledgerMapSpreadSheet.AllowCellContextMenu = true;
            this.ledgerMapSpreadSheet.AllowExtendRowColumnCount = true;
            this.ledgerMapSpreadSheet.AllowFiltering = true;
            this.ledgerMapSpreadSheet.AllowFormulaRangeSelection = true;
            this.ledgerMapSpreadSheet.AllowTabItemContextMenu = true;
            this.ledgerMapSpreadSheet.AllowZooming = true;
            this.ledgerMapSpreadSheet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ledgerMapSpreadSheet.BaseThemeName = "";
            spreadsheetCopyPaste1.AllowPasteOptionPopup = true;
            spreadsheetCopyPaste1.DefaultPasteOption = Syncfusion.Windows.Forms.Spreadsheet.PasteOptions.Paste;
            this.ledgerMapSpreadSheet.CopyPaste = spreadsheetCopyPaste1;
            this.ledgerMapSpreadSheet.DefaultColumnCount = 100;
            this.ledgerMapSpreadSheet.DefaultRowCount = 1000;
            this.ledgerMapSpreadSheet.DisplayAlerts = true;
            this.ledgerMapSpreadSheet.FileName = "Book10";
            this.ledgerMapSpreadSheet.FormulaBarVisibility = true;
            formulaRangeSelectionController1.AllowMouseSelection = true;
            formulaRangeSelectionController1.AllowSelectionOnEditing = true;
            this.ledgerMapSpreadSheet.FormulaRangeSelectionController = formulaRangeSelectionController1;
            this.ledgerMapSpreadSheet.IsCustomTabItemContextMenuEnabled = false;
            this.ledgerMapSpreadSheet.Location = new System.Drawing.Point(22, 15);
            this.ledgerMapSpreadSheet.Name = "ledgerMapSpreadSheet";
            this.ledgerMapSpreadSheet.SelectedTabIndex = 0;
            this.ledgerMapSpreadSheet.SelectedTabItem = null;
            this.ledgerMapSpreadSheet.ShowBusyIndicator = true;
            this.ledgerMapSpreadSheet.Size = new System.Drawing.Size(768, 362);
            this.ledgerMapSpreadSheet.TabIndex = 51;
            this.ledgerMapSpreadSheet.TabItemContextMenu = null;
            this.ledgerMapSpreadSheet.ThemeName = "Default";
            // 
            // btnSave
            // 
            this.btnSave.AccessibleName = "Button";
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnSave.Location = new System.Drawing.Point(642, 412);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(71, 33);
            this.btnSave.Style.BackColor = System.Drawing.Color.Green;
            this.btnSave.Style.DisabledBackColor = System.Drawing.Color.DarkGreen;
            this.btnSave.Style.DisabledForeColor = System.Drawing.Color.White;
            this.btnSave.Style.FocusedBackColor = System.Drawing.Color.DarkGreen;
            this.btnSave.Style.FocusedForeColor = System.Drawing.Color.White;
            this.btnSave.Style.ForeColor = System.Drawing.Color.White;
            this.btnSave.Style.HoverBackColor = System.Drawing.Color.DarkGreen;
            this.btnSave.Style.HoverForeColor = System.Drawing.Color.White;
            this.btnSave.Style.PressedBackColor = System.Drawing.Color.DarkGreen;
            this.btnSave.Style.PressedForeColor = System.Drawing.Color.White;
            this.btnSave.TabIndex = 50;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleName = "Button";
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnClose.Location = new System.Drawing.Point(719, 412);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(71, 33);
            this.btnClose.TabIndex = 49;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // ZohoParentLedgerMapForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LavenderBlush;
            this.ClientSize = new System.Drawing.Size(800, 453);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.ledgerMapSpreadSheet);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnClose);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ParentLedgerMapForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ParentLedgerMapForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.ParentLedgerMapForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
