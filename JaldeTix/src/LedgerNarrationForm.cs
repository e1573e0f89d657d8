/*
 * Lets the user edit, in a spreadsheet, the map from narration keywords to ledger names for one
 * company and ledger, and save it through UIHelper. On load the form caches the full ledger list,
 * writes a ledger-name dropdown into an xlsx template under the user's application data folder,
 * then fills that template with the stored map and the caller's unmatched narrations and opens it
 * in the grid. Each step reads the file the previous step saved, so the order in the Load handler
 * matters. Saving writes the grid back to the same file, reads it as a table and replaces the
 * stored map.
 */
namespace JaldeTix
{
    #region Namespace

    using ExcelDataUtility;
    using System;
    using System.Windows.Forms;
    using Syncfusion.Windows.Forms.Spreadsheet;
    using System.Collections.Generic;
    using System.Data;
    using Syncfusion.XlsIO;
    using System.Linq;
    using BusinessEntity;
    using BusinessLayer;
    using System.Reflection;
    using global::Utility;
    using JaldeTix.Helper.Interface;
    using JaldeTix.Helper;
    using BusinessEntity.Interface;
    using global::Utility.ExceptionHelper;
    using Syncfusion.Windows.Forms.Tools;
    using Syncfusion.WinForms.Controls;

    #endregion Namespace

    public partial class LedgerNarrationForm : Form
    {
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public PririRaContext PririRaContext { get; }
        public CompanyMaster CompanyMaster { get; set; }
        public Guid CompanyId { get; }
        public string LedgerId { get; set; }
        private List<string> CurrentNarrations { get; set; }
        /// <summary>
        /// Replaced in the constructor by the dictionary from EntityMetadata.Ledgers, so the "ALL"
        /// entry that PopulateAllPartyNames adds lands in that shared dictionary.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();

        // PririRaApp folder
        private string _appDataFolder;

        /// <summary>
        /// Raised after a successful save, with null event args.
        /// </summary>
        public event EventHandler LedgerNarrationMapSaved;
        private List<ILedgerNarrationEntity> LedgerNarrationEntities { get; set; }
        private IEntityMetadata EntityMetadata { get; }
        public string ActionName { get; set; }

        /// <summary>
        /// Company and ledger details are read from entityMetadata before InitializeComponent, so
        /// entityMetadata and its Company must not be null. The caller's narration list is kept by
        /// reference.
        /// </summary>
        public LedgerNarrationForm(IEntityMetadata entityMetadata, string ledgerId, PririRaContext pririRaContext, List<string> currentNarrations)
        {
            PririRaContext = pririRaContext;
            EntityMetadata = entityMetadata;
            CompanyMaster = EntityMetadata.Company;
            CompanyId = EntityMetadata.Company.Guid;
            ledgersMap = EntityMetadata.Ledgers;
            LedgerId = ledgerId;
            CurrentNarrations = currentNarrations;
            InitializeComponent();
        }

        /// <summary>
        /// Resolved once to a "PririRaApp" folder under the roaming application data folder, then
        /// cached in _appDataFolder.
        /// </summary>
        private string AppDataFolder 
        { 
            get 
            {
                if (string.IsNullOrWhiteSpace(_appDataFolder))
                {
                    _appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    _appDataFolder = System.IO.Path.Combine(_appDataFolder, "PririRaApp");
                    return _appDataFolder;
                }
                else
                {
                    return _appDataFolder;
                }

            }            
        }
        /// <summary>
        /// Unless showDetailException is true, the user sees only the generic support text and
        /// never the message passed in. The callers here log the full detail before calling.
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
                _logger.Error("Exception while showing error message dialog. Exception: " + ex.GetExceptionDetail());
                throw;
            }

        }

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Replaces LedgerNarrationEntities with the map currently stored for this company and
        /// ledger. Both the grid fill and the narration matching read that list.
        /// </summary>
        private void SetLedgerNarrations()
        {
            try
            {
                IUIHelper uiHelper = new UIHelper();
                LedgerNarrationEntities = uiHelper.GetLedgerNarrations(this.CompanyId, this.LedgerId, this.PririRaContext);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting ledger narrations. Exception: " + ex.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// The stored map is fetched before SetLedgerNarrationData runs, because that method writes
        /// the fetched entities into the sheet.
        /// </summary>
        private void BindLedgerNarrationGrid()
        {
            try
            {
                SetLedgerNarrations();
                SetLedgerNarrationData();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while binding the grid. Exception: " + ex.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// One xlsx file serves as template, working copy and save target. The dropdown setup, the
        /// data fill and the Save button all overwrite it in place.
        /// </summary>
        private string BaseCsvTemplateFilePath
        {
            get
            {
                return System.IO.Path.Combine(AppDataFolder, @"Data\Spreadsheet\LedgerWithNarrationMap.xlsx");
            }
        }


        /// <summary>
        /// Loads the template file and writes the stored map into the LedgerWithNarrationMap sheet.
        /// Each pair goes from row 2 down, with the ledger name in column 1 and the keyword in
        /// column 2. It then saves the file and reopens it in the grid control.
        /// </summary>
        private void SetLedgerNarrationData()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(BaseCsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    // Stops formulas in the template recalculating while cells are written one at
                    // a time.
                    workbook.CalculationOptions.CalculationMode = ExcelCalculationMode.Manual; // Fixed Infinite loop

                    // The row count comes from the grid control's current sheet, not from the
                    // template. It sets how far down the first worksheet is cleared.
                    int gridRowCount = ledgerNarrationSpreadSheet.ActiveGrid.RowCount;
                    // Add new worksheet to store temporary data
                    if (workbook.Worksheets.Where(w => "LedgerWithNarrationMap".Equals(w.Name)).Count() == 0)
                    {
                        workbook.Worksheets.Create("LedgerWithNarrationMap");
                    }
                    IWorksheet ledgerNarrationMapWorksheet = workbook.Worksheets["LedgerWithNarrationMap"];

                    int worksheetColumnCount = worksheet.UsedRange.Columns.Count();
                    //Clear the existing data
                    worksheet.Range[2, 1, gridRowCount, worksheetColumnCount].Clear();

                    IRange ledgerNarrationMapRange = ledgerNarrationMapWorksheet.Range;

                    // Starts at 1 so the first write lands on row 2 and leaves the header row
                    // untouched.
                    int row = 1;
                    if (this.LedgerNarrationEntities.Count > 0)
                    {
                        foreach (var entity in this.LedgerNarrationEntities)
                        {
                            row++;
                            ledgerNarrationMapRange[row, 1].Value = entity.LedgerName;
                            ledgerNarrationMapRange[row, 2].Value = entity.Narration;
                        }
                    }

                    // Unmatched narrations go in column 3, on the rows after the stored pairs.
                    // With 3 stored pairs and 2 narrations, the pairs fill rows 2–4 and the
                    // narrations fill rows 5 and 6.
                    if (this.CurrentNarrations != null && this.CurrentNarrations.Count() > 0)
                    {
                        foreach (var narration in this.CurrentNarrations)
                        {
                            row++;
                            ledgerNarrationMapRange[row, 3].Value = narration;
                        }
                    }

                    //Fit the columns to visible values
                    ledgerNarrationSpreadSheet.ActiveSheet.UsedRange.AutofitColumns();

                    //Fit the rows to visible values
                    ledgerNarrationSpreadSheet.ActiveSheet.UsedRange.AutofitRows();

                    ledgerNarrationSpreadSheet.ActiveGrid.ShowComment = true;
                    ledgerNarrationSpreadSheet.HistoryManager.Enabled = true;
                    // The workbook is saved before Open, because the grid control loads its
                    // content from the file on disk.
                    workbook.SaveAs(BaseCsvTemplateFilePath);
                    ledgerNarrationSpreadSheet.Open(BaseCsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting customer name dropdown values. Exception: " + ex.GetExceptionDetail());
                throw;
            }
        }


        /// <summary>
        /// The order is required. The ledger list must be cached before the dropdown is built, and
        /// the dropdown step saves the template that BindLedgerNarrationGrid then reloads. A
        /// failure in any step is logged, and the user sees only the generic message.
        /// </summary>
        private void LedgerNarrationForm_Load(object sender, EventArgs e)
        {
            try
            {
                this.Text = string.Format("{0} - {1} - Ledger Narration Form", this.CompanyMaster?.CompanyName, this.PririRaContext);
                ResetProgressBar();
                PopulateAllPartyNames();
                SetCustomerNameDropdownValues();
                BindLedgerNarrationGrid();
            }
            catch (Exception ex)
            {
                string exceptionDetailMessage = "Exception while loading the ledger narration form. Exception: " + ex.GetExceptionDetail();
                _logger.Error(exceptionDetailMessage);
                ShowErrorMessage(exceptionDetailMessage, false);
            }
        }

        /// <summary>
        /// Asks UIHelper whether the company in EntityMetadata matches between Tally and PririRa.
        /// Save is blocked when it does not.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                IUIHelper uiHelper = new UIHelper();
                return uiHelper.IsTallyAndPririRaCompanyMatch(EntityMetadata);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: " + ex.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Writes the grid to the template file and reads its first table back. The Ledger_Name and
        /// Keyword columns become entities, and the stored map is replaced by delete-then-add.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }

                ShowProgressBar("Saving InProgress");
                // Raising the value fires progressBar_ValueChanged, which shows "Saving
                // InProgress" as the bar text.
                IncrementProgressBarValue(100);

                ledgerNarrationSpreadSheet.SaveAs(BaseCsvTemplateFilePath);

                // Get data from Spreadsheet
                var excelHelper = new ExcelDataHelper();
                var gridDataSet = excelHelper.ReadExcelData(BaseCsvTemplateFilePath, true);
                var gridDataTable = gridDataSet.Tables[0];

                List<ILedgerNarrationEntity> ledgerNarrationEntities = new List<ILedgerNarrationEntity>();

                // A row is kept when either its ledger name or its keyword is non-blank. Rows
                // blank in both are dropped, so trailing empty grid rows are not saved.
                foreach (DataRow dataRow in gridDataTable.Rows)
                {
                    ILedgerNarrationEntity entity = new LedgerNarrationEntity();
                    entity.LedgerName = dataRow["Ledger_Name"].ToString();
                    entity.Narration = dataRow["Keyword"].ToString();
                    entity.PririRaContext = this.PririRaContext;
                    if(!string.IsNullOrWhiteSpace(entity.LedgerName) || !string.IsNullOrWhiteSpace(entity.Narration))
                    {
                        ledgerNarrationEntities.Add(entity);
                    }
                }

                // Delete the Ledger Narration Map
                IUIHelper uiHelper = new UIHelper();
                // The old map is fetched before the delete, so it can be written back if adding
                // the new rows fails.
                var previousLedgerNarrations = uiHelper.GetLedgerNarrations(this.CompanyId, this.LedgerId, this.PririRaContext);
                uiHelper.DeleteLedgerNarrations(this.CompanyId, this.LedgerId, this.PririRaContext);

                // Save the New Ledger Narration Map
                try
                {
                    uiHelper.AddLedgerNarration(this.CompanyId, this.LedgerId, ledgerNarrationEntities, System.Environment.UserName);
                }
                catch
                {
                    // Put back the map that was stored before the delete, in place of any rows
                    // the failed add wrote
                    previousLedgerNarrations.ForEach(p => p.PririRaContext = this.PririRaContext);
                    // The second delete clears any rows the failed add wrote before the old map is
                    // written back. If this restore throws, its exception replaces the original
                    // one.
                    uiHelper.DeleteLedgerNarrations(this.CompanyId, this.LedgerId, this.PririRaContext);
                    uiHelper.AddLedgerNarration(this.CompanyId, this.LedgerId, previousLedgerNarrations, System.Environment.UserName);
                    throw;
                }
                ResetProgressBar();
                ShowSuccessMessage("Ledger Narration Map saved successfully.");

                // Listeners run before the grid refresh below, so they see the map just saved.
                if (this.LedgerNarrationMapSaved != null)
                {
                    this.LedgerNarrationMapSaved.Invoke(this, null);
                }

                // Recomputes the narrations not covered by any keyword in the freshly stored map,
                // then rebuilds the grid from the file.
                CurrentNarrations = GetCurrentNarrationsWithMissingLedger();
                SetLedgerNarrationData();
            }
            catch (Exception ex)
            {
                string exceptionDetailMessage = "Exception while saving the ledger narration. Exception: " + ex.GetExceptionDetail();
                _logger.Error(exceptionDetailMessage);
                ShowErrorMessage(exceptionDetailMessage, false);
            }

        }

        private void ledgerNarrationSpreadSheet_WorkbookLoaded(object sender, Syncfusion.Windows.Forms.Spreadsheet.Helpers.WorkbookLoadedEventArgs args)
        {

        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                string exceptionDetailMessage = "Exception while closing the ledger narration map form. Exception: " + ex.GetExceptionDetail();
                _logger.Error(exceptionDetailMessage);
                ShowErrorMessage(exceptionDetailMessage, false);
            }
        }

        /// <summary>
        /// Calls GetAllLedgers only when no "ALL" entry is cached yet. Later opens of the form that
        /// share the same dictionary reuse that list.
        /// </summary>
        private void PopulateAllPartyNames()
        {
            try
            {
                ILedgerBL ledgerBL = new LedgerBL();
                List <Ledger> allLedgers = null;
                if (!ledgersMap.ContainsKey("ALL"))
                {
                    allLedgers = ledgerBL.GetAllLedgers();
                    ledgersMap["ALL"] = allLedgers;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating party names. Exception: " + ex.GetExceptionDetail());
                throw;
            }
        }
        /// <summary>
        /// Finds the Ledger_Name header in the template's first worksheet. It copies the sorted
        /// ledger names into a hidden ALL_LEDGERS sheet and attaches a list validation to that
        /// column from row 2 down. The result is saved back to the template file.
        /// </summary>
        private void SetCustomerNameDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(BaseCsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];

                    int customerNameColIndex = -1;
                    int gridRowCount = ledgerNarrationSpreadSheet.ActiveGrid.RowCount;

                    // With no grid rows there is no range to validate, so the method returns
                    // before saving anything.
                    if(gridRowCount == 0)
                    {
                        return;
                    }

                    int worksheetColumnCount = worksheet.UsedRange.Columns.Count();
                    // The header row is read through a zero-based Rows and Columns index, while
                    // Range is one-based. A match at col 1, the second column, therefore gives
                    // index 2 and a validation range of Range[2, 2, gridRowCount, 2].
                    for (int col = 0; col < worksheetColumnCount; col++)
                    {
                        if ("Ledger_Name".Equals(worksheet.Rows[0].Columns[col].DisplayText))
                        {
                            //Range of validation should start from index 2 onwards because 1st row is header
                            customerNameColIndex = col + 1;
                            break;
                        }
                    }

                    if (customerNameColIndex == -1)
                    {
                        throw new MissingColumnException("Ledger_Name");
                    }

                    IDataValidation ledgerNameDataValidation = worksheet.Range[2, customerNameColIndex, gridRowCount, customerNameColIndex].DataValidation;

                    // Set Customer Name Dropdown
                    if (this.ledgersMap.ContainsKey("ALL"))
                    {
                        var ledgerList = this.ledgersMap["ALL"].Select(l => l.Name).ToList();
                        ledgerList.Sort();

                        // Add new worksheet to store temporary data
                        if (workbook.Worksheets.Where(w => "ALL_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("ALL_LEDGERS");
                        }
                        IWorksheet mappingDataWorksheet = workbook.Worksheets["ALL_LEDGERS"];
                        // The helper sheet is emptied before writing, so names left over from an
                        // earlier run do not stay in the dropdown source.
                        mappingDataWorksheet.Clear();
                        //Hide the ALL_LEDGERS worksheet
                        mappingDataWorksheet.Visibility = WorksheetVisibility.Hidden;
                        IRange mappingDataRange = mappingDataWorksheet.Range;

                        int dataCount = 0;

                        if (ledgerList.Count > 0)
                        {
                            foreach (string item in ledgerList)
                            {
                                // Pre-increment writes the first name to row 1. For 250 ledgers,
                                // the used range is rows 1–250 of column 1.
                                mappingDataRange[++dataCount, 1].Value = item;
                            }

                            ledgerNameDataValidation.AllowType = ExcelDataType.User;
                            ledgerNameDataValidation.DataRange = mappingDataWorksheet.UsedRange;
                            ledgerNameDataValidation.IsPromptBoxVisible = true;
                            ledgerNameDataValidation.ShowPromptBox = true;
                            // With the error box off, the dropdown only suggests names, and a
                            // typed value outside the list is still accepted.
                            ledgerNameDataValidation.ShowErrorBox = false;
                            ledgerNameDataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                        // Saved even when the ledger list is empty; in that case only the cleared
                        // helper sheet changes. Nothing is saved when there is no "ALL" entry.
                        workbook.SaveAs(BaseCsvTemplateFilePath);
                    }
                }

            }
            catch (MissingColumnException ex)
            {
                _logger.Error("Input sheet is missing column: " + ex.ColumnName);
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting customer name dropdown values. Exception: " + ex.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Reloads the stored map and returns the non-blank current narrations that no stored
        /// keyword matches. After saving, this leaves in the grid only the narrations that still
        /// need a ledger.
        /// </summary>
        private List<string> GetCurrentNarrationsWithMissingLedger()
        {
            try
            {
                List<string> missingNarrations = new List<string>();
                SetLedgerNarrations();
                foreach (string narration in this.CurrentNarrations)
                {
                    if(!string.IsNullOrWhiteSpace(narration))
                    {
                        if(!HasMatchingLedgerNameForNarration(narration))
                        {
                            missingNarrations.Add(narration);
                        }
                    }                     
                }

                return missingNarrations;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting current narrations. Exception: " + ex.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Case-insensitive substring test. The narration "Paid to ABC Traders" matches the keyword
        /// "abc", while a blank narration counts as matched. Blank keywords are skipped, since
        /// every narration would contain them.
        /// </summary>
        private bool HasMatchingLedgerNameForNarration(string narration)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(narration))
                {
                    return true;
                }

                foreach (var ledgerNarrationEntity in this.LedgerNarrationEntities)
                {
                    if (!string.IsNullOrWhiteSpace(ledgerNarrationEntity.Narration))
                    {
                        if (narration.ToLower().Contains(ledgerNarrationEntity.Narration.ToLower()))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while finding narration has matching ledger name or not. Exception: " + ex.GetExceptionDetail());
                throw;
            }
        }

        #region progress bar

        /// <summary>
        /// Setting the value to 0 fires ValueChanged, which puts "No Action In Progress." on the
        /// bar.
        /// </summary>
        private void ResetProgressBar()
        {
            try
            {
                ResetProgressBarValue("No Action In Progress.");
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while showing progress bar. Exception: {ex.GetExceptionDetail()}");
            }
        }

        /// <summary>
        /// A blank action name leaves the previous ActionName in place, but the value is still
        /// reset. Errors are only logged, so progress-bar problems never stop the caller.
        /// </summary>
        private void ResetProgressBarValue(string actionName)
        {
            try
            {
                if(!string.IsNullOrWhiteSpace(actionName))
                {
                    ActionName = actionName;
                }                
                progressBar.Value = 0;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while resetting the progress bar value. Exception: "+ex.Message);
            }
        }
        /// <summary>
        /// Only stores the text; it appears on the bar when the next value change raises
        /// ValueChanged.
        /// </summary>
        private void ShowProgressBar(string actionName)
        {
            try
            {
                ActionName = actionName;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while showing progress bar. Exception: {ex.GetExceptionDetail()}");
            }
        }

        /// <summary>
        /// Adds to the current value rather than setting it. Save resets to 0 afterwards, so the
        /// next save starts from 0 again.
        /// </summary>
        private void IncrementProgressBarValue(int value)
        {
            try
            {
                progressBar.Value += value;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while incrementing the progress bar value. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Replaces the bar's text with ActionName on every value change. Handled tells the control
        /// to draw this text.
        /// </summary>
        private void progressBar_ValueChanged(object sender, ProgressBarValueChangedEventArgs e)
        {
            try
            {
                e.Text = ActionName;
                e.Handled = true;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while handling progress bar value changed event. Exception: " + ex.Message);
            }

        }

        #endregion
    }

}
