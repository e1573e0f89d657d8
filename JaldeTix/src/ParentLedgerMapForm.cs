/*
 * Lets the user map source ledger names to Tally ledger names in a spreadsheet grid backed by one
 * .xlsx working file under the user's roaming application data folder. On load it fetches all
 * group names once, writes them to a hidden sheet and attaches them as a dropdown list to the
 * column headed Tally_Ledger_Name. It then loads the stored mappings and writes them into the
 * first sheet, followed by the given parent names, before opening that file in the grid. Saving
 * writes the grid back to the same file, reads it as a table, replaces the stored mappings with
 * the filled rows, raises LedgerMapSaved and rebuilds the grid. The file on disk is the state
 * shared between these steps: each step reopens it, so the order of calls matters.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessLayer;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using ExcelDataUtility;
using log4net;
using System;
using Syncfusion.WinForms.Controls;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;
using Utility;
using System.Data;
using System.IO;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.CellGrid;

namespace JaldeTix
{
    public partial class ParentLedgerMapForm : Form
    {
        /// <summary>
        /// Logger named after this form's type; the catch blocks below write full exception details
        /// here while the user is shown only a generic dialog.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The application data folder.
        /// </summary>
        private string _appDataFolder;

        /// <summary>
        /// The ledger map entities
        /// </summary>
        List<ILedgerMappingEntity> LedgerMappingEntities { get; set; }

        /// <summary>
        /// Gets or sets the name of the action.
        /// </summary>
        /// <value>
        /// The name of the action.
        /// </value>
        public string ActionName { get; set; }


        /// <summary>
        /// The current parent names to be filled with missing tally ledger names
        /// </summary>
        List<string> CurrentParentNames { get; set; }

        /// <summary>
        /// The ledgers map containing all group names.
        /// Key will be the sheet name and value will be the list of ledgers in that sheet.
        /// </summary>
        Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();

        /// <summary>
        /// The tally ledger name column index
        /// </summary>
        int tallyLegderNameColumnIndex = -1;

        /// <summary>
        /// Occurs when [ledger map saved].
        /// </summary>
        public event EventHandler LedgerMapSaved;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParentLedgerMapForm"/> class.
        /// </summary>
        /// <param name="entityMetadata">The entity metadata.</param>
        /// <param name="currentParentNames">The current parent names.</param>
        public ParentLedgerMapForm(IEntityMetadata entityMetadata, List<string> currentParentNames)
        {
            // Both values are only stored here; they are read from the Load handler onward, where
            // CurrentParentNames supplies the parent names written below the stored mappings.
            EntityMetadata = entityMetadata;
            CurrentParentNames = currentParentNames;
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the entity metadata.
        /// </summary>
        /// <value>
        /// The entity metadata.
        /// </value>
        private IEntityMetadata EntityMetadata { get; set; }

        /// <summary>
        /// Gets the application data folder.
        /// </summary>
        private string AppDataFolder
        {
            get
            {
                // The folder is computed on first use and cached, so every later read returns the
                // same path without querying the environment again.
                if (string.IsNullOrWhiteSpace(_appDataFolder))
                {
                    _appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    // Example: a roaming folder of <roaming> gives <roaming>\PririRaApp, the root
                    // for the working spreadsheet and the company templates.
                    _appDataFolder = Path.Combine(_appDataFolder, "PririRaApp");
                    return _appDataFolder;
                }
                return _appDataFolder;
            }
        }

        /// <summary>
        /// Ledger map spreadsheet file path in app data folder.
        /// </summary>
        private string BaseCsvTemplateFilePath
        {
            // The single working file shared by the dropdown setup, the grid load and the save,
            // e.g. <AppDataFolder>\Data\Spreadsheet\LedgerMap.xlsx; Workbooks.Add and the grid
            // both read it from this path.
            get { return Path.Combine(AppDataFolder, @"Data\Spreadsheet\LedgerMap.xlsx"); }
        }

        /// <summary>
        /// Gets the company template folder path.
        /// </summary>
        /// <value>
        /// The company template folder path.
        /// </value>
        private string CompanyTemplateFolderPath
        {
            get
            {
                // Each missing piece of metadata is logged as a warning and yields an empty string
                // rather than an exception, so callers must be ready for an empty path.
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
                // Example result: <AppDataFolder>\Template\<company guid>.
                return Path.Combine(AppDataFolder, "Template", EntityMetadata.Company.Guid.ToString());
            }
        }

        /// <summary>
        /// Gets the company template file path.
        /// </summary>
        /// <value>
        /// The company template file path.
        /// </value>
        private string CompanyTemplateFilePath
        {
            get
            {
                // The same checks as CompanyTemplateFolderPath are repeated so that incomplete
                // metadata returns an empty string here too, instead of Path.Combine producing a
                // bare file name from an empty folder.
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
                return Path.Combine(CompanyTemplateFolderPath, "MasterDataImportSheet.xlsx");
            }
        }

        /// <summary>
        /// Shows the error message.
        /// </summary>
        /// <param name="message">The message.</param>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                // Every caller in this form passes only the message, so users see the generic text
                // while the detailed exception text goes only to the log.
                if (showDetailException)
                {
                    MessageBox.Show(message, "ERROR",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing error message dialog. Exception: " +
                    ExceptionUtility.GetExceptionDetail(ex));
                // Rethrown after logging, so a failure to show the dialog reaches the caller's own
                // handler.
                throw;
            }
        }

        /// <summary>
        /// Shows the success message.
        /// </summary>
        /// <param name="message">The message.</param>
        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success",
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Handles the Click event of the btnClose control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                // A failure while closing is logged and reported with the generic dialog instead
                // of escaping the click handler.
                string errorMessage = "Exception while closing the ledger narration map form. Exception: " +
                    ExceptionUtility.GetExceptionDetail(ex);

                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Handles the Click event of the btnSave control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // ActionName is set before the value changes so the ValueChanged handler shows
                // "Saving InProgress"; adding 100 moves the bar from 0, set by the last reset, to
                // 100.
                ShowProgressBar("Saving InProgress");
                this.IncrementProgressBarValue(100);
                // Writes the grid, including the user's edits, over the working file so the reader
                // below sees the current cell values.
                ledgerMapSpreadSheet.SaveAs(BaseCsvTemplateFilePath);

                ExcelDataHelper excelDataHelper = new ExcelDataHelper();
                // Only the first table is read, and its columns are looked up by the header names
                // Ledger_Name and Tally_Ledger_Name, so the first sheet's header row must keep
                // those names.
                DataTable dtLedgerMap = excelDataHelper.ReadExcelData(BaseCsvTemplateFilePath, true).Tables[0];
                List<ILedgerMappingEntity> ledgerMappingEntities = new List<ILedgerMappingEntity>();
                foreach (DataRow ledgerMap in dtLedgerMap.Rows)
                {
                    ILedgerMappingEntity ledgerMappingEntity = new LedgerMappingEntity();
                    ledgerMappingEntity.SourceLedgerName = ledgerMap["Ledger_Name"].ToString();
                    ledgerMappingEntity.DestinationLedgerName = ledgerMap["Tally_Ledger_Name"].ToString();

                    // Rows missing either name are dropped; e.g. a parent name left without a
                    // chosen Tally ledger is not stored and shows up again as missing after the
                    // rebuild below.
                    if (!string.IsNullOrWhiteSpace(ledgerMappingEntity.SourceLedgerName)
                    && !string.IsNullOrWhiteSpace(ledgerMappingEntity.DestinationLedgerName))
                    {
                        ledgerMappingEntities.Add(ledgerMappingEntity);
                    }
                }

                IUIHelper uiHelper = new UIHelper();
                // Existing mappings are deleted before the new list is added, so the saved grid
                // replaces the whole stored map and rows removed from the grid are removed from
                // storage too.
                uiHelper.DeleteTallyLedgersMap();
                uiHelper.AddTallyLedgersMap(ledgerMappingEntities, Environment.UserName);
                ResetProgressBar();
                ShowSuccessMessage("Ledgers Map saved successfully.");

                // Subscribers are told only after storage succeeded, and they receive null event
                // arguments.
                if (LedgerMapSaved != null)
                {
                    LedgerMapSaved(this, null);
                }

                // Reloads the stored mappings, keeps only the parents still lacking one, then
                // rewrites and reopens the grid to show that state.
                CurrentParentNames = this.GetCurrentParentsWithMissingTallyLedger();
                this.SetLedgerMapData();
            }
            catch (Exception ex)
            {
                // Any failure in the save sequence, including in storage, is logged and shown with
                // the generic dialog; the progress bar is not reset on this path.
                string errorMessage = "Exception while saving the ledger map. Exception: " +
                    ExceptionUtility.GetExceptionDetail(ex);

                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Populates all tally group names.
        /// </summary>
        private void PopulateAllTallyLedgerNames()
        {
            try
            {
                ILedgerBL ledgerBL = new LedgerBL();
                // Group names are fetched once per form instance; later calls reuse the list
                // cached under AllGroupNames, which SetTallyLedgerNameDropDownValues needs before
                // it builds the dropdown.
                if (!ledgersMap.ContainsKey("AllGroupNames"))
                {
                    ledgersMap["AllGroupNames"] = ledgerBL.GetAllGroupNames();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating tally ledger names. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Binds the ledger map grid.
        /// </summary>
        private void BindLedgerMapGrid()
        {
            try
            {
                // Mappings must be loaded first because SetLedgerMapData reads
                // LedgerMappingEntities.
                this.SetLedgersMap();
                this.SetLedgerMapData();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while binding the grid. Exception: " +
                    ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Sets the ledger map data.
        /// </summary>
        private void SetLedgerMapData()
        {
            try
            {
                // Rebuilds the working file's first sheet from LedgerMappingEntities and
                // CurrentParentNames, saves it, then loads it into the grid.
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    //Initialize Application
                    IApplication application = excelEngine.Excel;

                    //Set Default Version
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    //Open Workbook
                    application.Workbooks.Add(this.BaseCsvTemplateFilePath);

                    //Get the first worksheet from the workbook.
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet currSheet = workbook.Worksheets[0];

                    //Set the calculation mode.
                    workbook.CalculationOptions.CalculationMode = ExcelCalculationMode.Automatic;
                    // The LedgerMap sheet is created when it is missing. The writes below go to the
                    // first sheet, which the grid shows and Save reads back.
                    if (workbook.Worksheets.Where(w => "LedgerMap".Equals(w.Name)).Count() == 0)
                    {
                        workbook.Worksheets.Create("LedgerMap");
                    }

                    IWorksheet ledgerMapSheet = workbook.Worksheets["LedgerMap"];

                    int colCounts = currSheet.UsedRange.Columns.Count();
                    int row = ledgerMapSpreadSheet.ActiveGrid.RowCount;
                    // Clears rows 2 up to the grid's row count across every used column of the
                    // first sheet, keeping the header in row 1, so rows left from a longer earlier
                    // list do not remain.
                    currSheet.Range[2, 1, row, colCounts].Clear();
                    IRange rng = currSheet.Range;
                    //Start from 1, as the row 1 contains header
                    int index = 1;
                    // Example: two stored mappings and one parent name fill rows 2 and 3 with the
                    // source and Tally names, and row 4 with only the parent name, leaving its
                    // Tally column for the user.
                    if (this.LedgerMappingEntities.Count > 0)
                    {
                        foreach (ILedgerMappingEntity ledgerMappingEntity in this.LedgerMappingEntities)
                        {
                            index++;
                            
                            rng[index, 1].Value = ledgerMappingEntity.SourceLedgerName;
                            rng[index, 2].Value = ledgerMappingEntity.DestinationLedgerName;
                        }
                    }

                    // A null or empty parent list adds nothing after the mappings.
                    if (CurrentParentNames != null && CurrentParentNames.Count() > 0)
                    {                        
                        foreach (string parentName in this.CurrentParentNames)
                        {
                            index++;
                            rng[index, 1].Value = parentName;
                        }
                    }

                    this.ledgerMapSpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
                    this.ledgerMapSpreadSheet.ActiveSheet.UsedRange.AutofitRows();
                    this.ledgerMapSpreadSheet.ActiveGrid.ShowComment = true;
                    this.ledgerMapSpreadSheet.HistoryManager.Enabled = true;
                    // The workbook is saved to disk before Open because the grid loads the file,
                    // not this in-memory workbook.
                    workbook.SaveAs(this.BaseCsvTemplateFilePath);
                    this.ledgerMapSpreadSheet.Open(this.BaseCsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting customer name dropdown values. Exception: " +
                    ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void ParentLedgerMapForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Order matters: the dropdown setup needs the cached group names and writes its
                // validation into the working file, which the grid load then reopens, so the list
                // is in place when the grid is shown.
                this.Text = "Ledger Mapping Form";
                this.ResetProgressBar();
                this.PopulateAllTallyLedgerNames();
                this.SetTallyLedgerNameDropDownValues();
                this.BindLedgerMapGrid();
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while loading the parent ledger form. Exception: " +
                    ExceptionUtility.GetExceptionDetail(ex);

                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Determines whether [has matching tally ledger for parent ledger] [the specified parent ledger name].
        /// </summary>
        /// <param name="parentLedgerName">Name of the parent ledger.</param>
        /// <returns></returns>
        private bool HasMatchingTallyLedgerForParentLedger(string parentLedgerName)
        {
            try
            {
                // Blank names count as matched, so they are never reported as missing.
                if (string.IsNullOrWhiteSpace(parentLedgerName))
                {
                    return true;
                }

                foreach (ILedgerMappingEntity ledgerMappingEntity in LedgerMappingEntities)
                {
                    // Compares case-insensitively against source names only, skipping blank ones;
                    // e.g. "Sundry Debtors" matches a stored source "sundry debtors".
                    if (!string.IsNullOrWhiteSpace(ledgerMappingEntity.SourceLedgerName)
                        && parentLedgerName.ToLower().Equals(ledgerMappingEntity.SourceLedgerName.ToLower()))
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while finding narration has matching ledger name or not. Exception: " +
                    ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Gets the current parents with missing tally ledger.
        /// </summary>
        /// <returns></returns>
        private List<string> GetCurrentParentsWithMissingTallyLedger()
        {
            try
            {
                List<string> parentNames = new List<string>();
                // Mappings are reloaded from storage first so the check reflects what was just
                // saved.
                this.SetLedgersMap();

                foreach (string parentName in CurrentParentNames)
                {
                    // Example: with parents A, B and a blank entry, and a stored mapping whose
                    // source is "a", only B is returned.
                    if (!string.IsNullOrWhiteSpace(parentName) && !this.HasMatchingTallyLedgerForParentLedger(parentName))
                    {
                        parentNames.Add(parentName);
                    }
                }
                return parentNames;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting current parent with missing ledger name. Exception: " +
                    ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Sets the ledgers map.
        /// </summary>
        private void SetLedgersMap()
        {
            try
            {
                IUIHelper uiHelper = new UIHelper();
                // Replaces LedgerMappingEntities with the stored list; the match check and
                // SetLedgerMapData both read this property.
                LedgerMappingEntities = uiHelper.GetTallyLedgersMap();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting ledgers map. Exception: " +
                    ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Sets the tally ledger name dropdown values.
        /// </summary>
        private void SetTallyLedgerNameDropDownValues()
        {
            try
            {
                // Without cached group names no dropdown is built and the working file is left
                // unchanged.
                if (!ledgersMap.ContainsKey("AllGroupNames"))
                {
                    return;
                }

                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    //Initialize Application
                    IApplication application = excelEngine.Excel;

                    //Set Default Version
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    //Open Workbook
                    application.Workbooks.Add(this.BaseCsvTemplateFilePath);

                    //Get the first worksheet from the workbook.
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet currSheet = workbook.Worksheets[0];
                    // Row 2 is the first data row; the header is read from row 1 as headerRow - 1.
                    int headerRow = 2;
                    int rows = ledgerMapSpreadSheet.ActiveGrid.RowCount;
                    if (rows > 0)
                    {
                        int colCounts = currSheet.UsedRange.Columns.Count();
                        for (int index = 1; index <= colCounts; index++)
                        {
                            // Both sides are upper-cased, so the header match ignores case; the
                            // matching 1-based column is kept in tallyLegderNameColumnIndex, and
                            // if no header matches the field keeps its earlier value.
                            if ("Tally_Ledger_Name".ToUpper()
                                .Equals(currSheet.Range[headerRow - 1, index].Value.ToUpper()))
                            {
                                tallyLegderNameColumnIndex = index;
                                break;
                            }
                        }
                    }

                    // Example: the header found in column 2 with a grid row count of 1000 gives a
                    // validation range of B2:B1000.
                    IDataValidation tallyLedgerRange = currSheet.Range[headerRow, this.tallyLegderNameColumnIndex, rows, this.tallyLegderNameColumnIndex].DataValidation;
                    List<string> parentNames = ledgersMap["AllGroupNames"].Select(l => l.Name).ToList();
                    // Sorted so the dropdown lists the names in order.
                    parentNames.Sort();

                    if (workbook.Worksheets.Where(w => "ALL_GROUP_NAMES".Equals(w.Name)).Count() == 0)
                    {
                        workbook.Worksheets.Create("ALL_GROUP_NAMES");
                    }
                    IWorksheet groupNamesSheet = workbook.Worksheets["ALL_GROUP_NAMES"];
                    // Cleared and rewritten on every call so the list matches the latest group
                    // names, and hidden so only the main sheet is shown.
                    groupNamesSheet.Clear();
                    groupNamesSheet.Visibility = WorksheetVisibility.Hidden;
                    // With no group names no validation is attached, though the empty hidden sheet
                    // is still saved.
                    if (parentNames.Count > 0)
                    {
                        // Example: three names fill A1:A3, and UsedRange then covers exactly those
                        // cells as the list source.
                        IRange rng = groupNamesSheet.Range[1, 1, parentNames.Count, 1];
                        int count = 0;
                        foreach (string name in parentNames)
                        {
                            count++;
                            rng[count, 1].Value = name;
                        }

                        tallyLedgerRange.AllowType = ExcelDataType.User;
                        tallyLedgerRange.DataRange = groupNamesSheet.UsedRange;
                        // The error box is off and the style is Warning, so a typed value outside
                        // the list raises no error dialog; the prompt box is shown when a cell is
                        // selected.
                        tallyLedgerRange.ShowErrorBox = false;
                        tallyLedgerRange.IsPromptBoxVisible = true;
                        tallyLedgerRange.ShowPromptBox = true;
                        tallyLedgerRange.ErrorStyle = ExcelErrorStyle.Warning;
                    }

                    workbook.SaveAs(this.BaseCsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting tally ledger name dropdown values. Exception: " +
                    ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Resets the progress bar.
        /// </summary>
        private void ResetProgressBar()
        {
            try
            {
                // This text becomes the bar text once the value drops to 0.
                this.ResetProgressBarValue("No Action In Progress.");
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing progress bar. Exception: " +
                    ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Resets the progress bar value.
        /// </summary>
        /// <param name="actionName">Name of the action.</param>
        private void ResetProgressBarValue(string actionName)
        {
            try
            {
                // A blank name keeps the previous ActionName.
                if (!string.IsNullOrWhiteSpace(actionName))
                {
                    this.ActionName = actionName;
                }
                // Changing the value raises ValueChanged, whose handler shows the current
                // ActionName.
                this.progressBar.Value = 0;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while resetting the progress bar value. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Shows the progress bar.
        /// </summary>
        /// <param name="actionName">Name of the action.</param>
        private void ShowProgressBar(string actionName)
        {
            try
            {
                // Only sets the text; the bar shows it at the next value change, so callers follow
                // this with IncrementProgressBarValue.
                this.ActionName = actionName;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing progress bar. Exception: " +
                    ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Increments the progress bar value.
        /// </summary>
        /// <param name="value">The value.</param>
        private void IncrementProgressBarValue(int value)
        {
            try
            {
                // Errors here are only logged, so a progress display problem never stops the
                // operation that called it.
                this.progressBar.Value += value;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while incrementing the progress bar value. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Handles the ValueChanged event of the progressBar control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ProgressBarValueChangedEventArgs"/> instance containing the event data.</param>
        private void progressBar_ValueChanged(object sender, ProgressBarValueChangedEventArgs e)
        {
            try
            {
                // Replaces the bar's text with ActionName; Handled is set so the custom text,
                // matching the Custom text style set in the designer, is what the bar shows.
                e.Text = this.ActionName;
                e.Handled = true;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while handling progress bar value changed event. Exception: " + ex.Message);
            }
        }
    }
}
