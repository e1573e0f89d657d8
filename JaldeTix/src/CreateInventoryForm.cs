/*
 * Shows a grid of stock items to be created, lets the user edit each row's group, unit, GST
 * applicability, supply type, rate, HSN code, alias and MRP, then sends one XML request per row
 * through uiHelper. The constructor converts the incoming StockItem list into InventoryCreation
 * rows in MissingInventories, which BindGrid uses as the grid's data source. On Create, each grid
 * record is turned into a request by CreateInventoryRequest from an embedded template and sent,
 * and its Status and StatusComments are written back onto the row. The grid is then rebound and
 * NewInventoryCreated is raised. The progress helpers share ActionName, TotalRecordsCount and
 * IsFullMessage, which progressBar_ValueChanged reads to build the bar text.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using JaldeTix.Helper;
using JaldeTix.Helper.Grid;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Utility;
using Utility.Interface;

namespace JaldeTix
{
    public partial class CreateInventoryForm : Form
    {
        /// <summary>
        /// Logger named after this form's type, shared by all instances.
        /// </summary>
        private static readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Taken from EntityMetadata in the constructor; supplies the company name and state
        /// placeholders of every request.
        /// </summary>
        private CompanyMaster Company;
        private IEntityMetadata EntityMetadata;
        private IUIHelper uiHelper;

        /// <summary>
        /// Raised once after the Create loop has finished, with null event args.
        /// </summary>
        public event EventHandler NewInventoryCreated;

        /// <summary>
        /// Label shown in the progress bar text; set by ShowProgressBar and by
        /// ResetProgressBarValue.
        /// </summary>
        public string ActionName { get; set; }

        /// <summary>
        /// Denominator of the progress text; ShowProgressBar also uses it as the bar's Maximum.
        /// </summary>
        public int TotalRecordsCount { get; set; }

        /// <summary>
        /// When true, the progress text is ActionName alone, with no record counts.
        /// </summary>
        public bool IsFullMessage { get; set; }

        /// <summary>
        /// Handed to the unit column's selector in BindGrid to build its list of choices.
        /// </summary>
        public List<string> AdditionalUnits { get; set; }
        /// <summary>
        /// Rows bound to the grid. The grid edits these same objects and the Create loop writes
        /// statuses into them, so rebinding the grid shows the results.
        /// </summary>
        private List<InventoryCreation> MissingInventories { get; set; } = new List<InventoryCreation>();
        private IStringUtility stringUtility = new StringUtility();
        /// <summary>
        /// InitializeComponent runs first, so the designer controls exist even when a check below
        /// throws. Null missingInventories, entityMetadata or Company raise an exception; uiHelper
        /// and additionalUnits are not checked.
        /// </summary>
        public CreateInventoryForm(IUIHelper uiHelper, IEntityMetadata entityMetadata, List<StockItem> missingInventories, List<string> additionalUnits)
        {
            InitializeComponent();
            if (missingInventories == null)
            {
                throw new Exception("Missing inventories are null.");
            }
            if (entityMetadata == null)
            {
                throw new Exception("EntityMetadata is null");
            }
            if (entityMetadata.Company == null)
            {
                throw new Exception("Company is null");
            }

            EntityMetadata = entityMetadata;
            Company = EntityMetadata.Company;
            this.uiHelper = uiHelper;
            AdditionalUnits = additionalUnits;
            // Distinct uses StockItem's own equality, so which items count as duplicates depends
            // on that type.
            missingInventories = missingInventories.Distinct().ToList();
            // Convert to the required model.
            foreach (StockItem item in missingInventories)
            {
                // Each row starts with fixed group, supply type and GST applicability values and
                // status NotStarted. GstRate, Alias and MrpRate keep their defaults until the user
                // edits them.
                MissingInventories.Add(new InventoryCreation
                {
                    Name = item.Name,
                    Unit = item.BaseUnits,
                    HSNCode = item.HSNCode,
                    StockGroup = "\u0004 Primary",
                    SupplyType = "Goods",
                    IsGstApplicable = "\u0004 Applicable",
                    Status = ResponseStatus.NotStarted.ToString()
                });
            }
        }

        /// <summary>
        /// Create inventory request.
        /// </summary>
        private string CreateInventoryRequest(InventoryCreation inventory)
        {
            // Reads an embedded XML template and fills its @ placeholders with this row's values
            // and the company's, each escaped through stringUtility. A failure is logged and
            // rethrown, which ends the Create loop in btnCreate_Click.
            try
            {
                Assembly xmlrequest = Assembly.GetExecutingAssembly();
                StreamReader XMLRequestData = null;
                // Exact match against the literal the constructor sets. Any other IsGstApplicable
                // value, including a different one chosen in the grid, selects the plain template.
                if ("\u0004 Applicable".Equals(inventory.IsGstApplicable))
                {
                    XMLRequestData = new StreamReader(xmlrequest.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.InventoryCreationWithGstApplicable.xml"));
                }
                else
                {
                    XMLRequestData = new StreamReader(xmlrequest.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.InventoryCreation.xml"));
                }

                string XMLRequest = string.Empty;

                // The using block disposes the reader, and with it the resource stream, once the
                // template text is read.
                using (XMLRequestData)
                {
                    XMLRequest = XMLRequestData.ReadToEnd();
                }

                // Replace swaps every occurrence of a placeholder, so one template token can
                // appear several times and all of them are filled.
                XMLRequest = XMLRequest.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(Company.CompanyName));
                XMLRequest = XMLRequest.Replace("@CompanyState", stringUtility.HandleSpecialCharacterForRequest(Company.StateName));
                XMLRequest = XMLRequest.Replace("@InventoryName", stringUtility.HandleSpecialCharacterForRequest(inventory.Name));
                XMLRequest = XMLRequest.Replace("@StockGroupName", stringUtility.HandleSpecialCharacterForRequest(inventory.StockGroup));
                XMLRequest = XMLRequest.Replace("@SupplyType", stringUtility.HandleSpecialCharacterForRequest(inventory.SupplyType));
                XMLRequest = XMLRequest.Replace("@GSTAPPLICABLE", stringUtility.HandleSpecialCharacterForRequest(inventory.IsGstApplicable));
                XMLRequest = XMLRequest.Replace("@UoMSymbol", stringUtility.HandleSpecialCharacterForRequest(inventory.Unit));
                XMLRequest = XMLRequest.Replace("@HSNCode", stringUtility.HandleSpecialCharacterForRequest(inventory.HSNCode));
                // SGST and CGST each get half of GstRate; a rate of 18 gives 9 for each, with 18
                // for @GSTRate. ToString uses the current culture's number format.
                XMLRequest = XMLRequest.Replace("@SGSTRate", stringUtility.HandleSpecialCharacterForRequest((inventory.GstRate / 2).ToString()));
                XMLRequest = XMLRequest.Replace("@CGSTRate", stringUtility.HandleSpecialCharacterForRequest((inventory.GstRate / 2).ToString()));
                XMLRequest = XMLRequest.Replace("@GSTRate", stringUtility.HandleSpecialCharacterForRequest((inventory.GstRate).ToString()));
                XMLRequest = XMLRequest.Replace("@AliasName", stringUtility.HandleSpecialCharacterForRequest(inventory.Alias));
                XMLRequest = XMLRequest.Replace("@MrpRate", stringUtility.HandleSpecialCharacterForRequest(inventory.MrpRate));

                var ratesApplicableFrom = String.Empty;
                var standardSellingRate = String.Empty;
                var standardSellingUoMSymbol = string.Empty;

                // The selling and costing price lists are always filled with empty strings, and the
                // opening stock fields below are always zero. A placeholder that is a prefix of
                // another (@StandardSellingRate, @OpeningStock) is replaced after the longer one.
                XMLRequest = XMLRequest.Replace("@StandardSellingRatesApplicableFrom", stringUtility.HandleSpecialCharacterForRequest(ratesApplicableFrom));
                XMLRequest = XMLRequest.Replace("@StandardSellingRate", stringUtility.HandleSpecialCharacterForRequest(standardSellingRate));
                XMLRequest = XMLRequest.Replace("@StandardSellingUoMSymbol", stringUtility.HandleSpecialCharacterForRequest(standardSellingUoMSymbol));
                XMLRequest = XMLRequest.Replace("@StandardCostingRatesApplicableFrom", stringUtility.HandleSpecialCharacterForRequest(ratesApplicableFrom));
                XMLRequest = XMLRequest.Replace("@StandardCostingRate", stringUtility.HandleSpecialCharacterForRequest(standardSellingRate));
                XMLRequest = XMLRequest.Replace("@StandardCostingUoMSymbol", stringUtility.HandleSpecialCharacterForRequest(standardSellingUoMSymbol));
                XMLRequest = XMLRequest.Replace("@OpeningStockValue", stringUtility.HandleSpecialCharacterForRequest(0.ToString()));
                XMLRequest = XMLRequest.Replace("@OpeningStockRate", stringUtility.HandleSpecialCharacterForRequest(0.ToString()));
                XMLRequest = XMLRequest.Replace("@OpeningStock", stringUtility.HandleSpecialCharacterForRequest(0.ToString()));
                // This value is inserted as is, without the escaping applied to the other values.
                XMLRequest = XMLRequest.Replace("@EncodedStateName", "\u0004 Any");
                return XMLRequest;
            }
            catch (Exception ex)
            {
                // Logs and rethrows so the caller's handler decides what the user sees.
                _logger.Error($"Exception while getting creating ledger request. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Wraps the uiHelper comparison for EntityMetadata; any exception is logged and rethrown
        /// to btnCreate_Click.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return uiHelper.IsTallyAndPririRaCompanyMatch(EntityMetadata);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while matching Tally and PririRa Company. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        #region Control Events

        /// <summary>
        /// Stops with a detailed message if the company check fails. Otherwise it sends one request
        /// per grid record in turn on the UI thread. An exception in any row ends the loop, leaving
        /// earlier rows updated and the bar unreset, and shows the generic error text.
        /// </summary>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            try
            {
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage($"Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }
                var records = missingInventoryGrid.View.Records;
                // Sets Maximum to the record count, so each increment of 1 advances one row; for
                // example, 10 records end at 10 of 10.
                ShowProgressBar($"Creating Missing Inventories", records.Count);
                var inventories = new List<InventoryCreation>();
                foreach (Syncfusion.Data.RecordEntry record in records)
                {
                    TallyResponse tallyResponse = null;
                    var inventory = (record.Data as InventoryCreation);
                    var request = CreateInventoryRequest(inventory);
                    if (!string.IsNullOrWhiteSpace(request))
                    {
                        tallyResponse = uiHelper.SendRequest(request);
                    }
                    // Uploaded is shown as Created, which QueryCellStyle colours green; any other
                    // status is stored as returned, so Failed shows red.
                    inventory.Status = ResponseStatus.Uploaded.ToString().Equals(tallyResponse.Status) ? ResponseStatus.Created.ToString() : tallyResponse.Status;
                    inventory.StatusComments = tallyResponse.StatusComments;
                    inventories.Add(inventory);
                    IncrementProgressBarValue(1);
                }

                // BindGrid adds its columns again, so clearing Columns first prevents duplicate
                // columns. Rebinding to the same MissingInventories list shows the updated
                // statuses.
                missingInventoryGrid.DataSource = null;
                missingInventoryGrid.Columns.Clear();

                BindGrid();

                // Shown once the loop completes, whatever each row's status turned out to be.
                ShowSuccessMessage("Inventories are created successfully.");
                if (NewInventoryCreated != null)
                {
                    NewInventoryCreated(this, null);
                }
                // Returns the bar to its idle text after the event handlers have run.
                ResetProgressBar();

            }
            catch (Exception ex)
            {
                var message = $"Exception while creating the inventories. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// With showDetailException false, the passed message is not shown, only a generic text;
        /// here only the company mismatch call passes true. A failure to show the dialog is logged
        /// and rethrown.
        /// </summary>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                if (showDetailException)
                {
                    _ = MessageBox.Show(message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    _ = MessageBox.Show($"There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while showing error message dialog. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        private void ShowSuccessMessage(string message)
        {
            _ = MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Closing runs Dispose through the form's normal close path; any exception is logged and
        /// reported generically.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                var message = $"Exception while closing the form. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Centres the form, puts the company name and port in the title when a company name is
        /// set, fills the width with columns, installs the column-wise clipboard controller, binds
        /// the grid and shows the idle progress text.
        /// </summary>
        private void CreateInventoryForm_Load(object sender, EventArgs e)
        {
            try
            {
                this.CenterToScreen();
                if (EntityMetadata != null && !string.IsNullOrWhiteSpace(EntityMetadata.CompanyName))
                {
                    Text = EntityMetadata.CompanyName + " - Create Inventory - ODBC Port: " + EntityMetadata.TallyServerPort;
                }
                this.missingInventoryGrid.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;
                this.missingInventoryGrid.ClipboardController = new ColumnWiseGridClipboardController(this.missingInventoryGrid);
                BindGrid();
                ResetProgressBar();
            }
            catch (Exception ex)
            {
                var message = $"Exception while loading the creating missing ledger forms. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// AutoGenerateColumns is off, so only the columns added here appear, in this order.
        /// Callers rebinding after the first time must clear Columns beforehand.
        /// </summary>
        private void BindGrid()
        {
            try
            {
                this.missingInventoryGrid.AutoGenerateColumns = false;
                this.missingInventoryGrid.DataSource = MissingInventories;
                // Cloning gives a writable copy, so the settings below do not alter the
                // application's culture.
                NumberFormatInfo format = Application.CurrentCulture.NumberFormat.Clone() as NumberFormatInfo;
                format.PercentDecimalDigits = 2;
                format.PercentDecimalSeparator = ".";
                this.missingInventoryGrid.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "Name", HeaderText = "Name", Width = 150 });
                // Combo columns get their item lists from the selector classes; DropDown style
                // lets the user type a value not in the list.
                this.missingInventoryGrid.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn { MappingName = "StockGroup", HeaderText = "StockGroup", ValueMember = ColumnNames.StockGroupName.ToString(), DisplayMember = ColumnNames.StockGroupName.ToString(), IDataSourceSelector = new InventoryCreationStockGroupSelector(), DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown });
                this.missingInventoryGrid.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn { MappingName = "Unit", Width = 150, HeaderText = "Unit", ValueMember = ColumnNames.Unit.ToString(), DisplayMember = ColumnNames.Unit.ToString(), IDataSourceSelector = new InventoryCreationUnitSelector(AdditionalUnits), DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown });
                this.missingInventoryGrid.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn { MappingName = "IsGstApplicable", HeaderText = "IsGstApplicable", ValueMember = ColumnNames.IsGstApplicable.ToString(), DisplayMember = ColumnNames.IsGstApplicable.ToString(), IDataSourceSelector = new InventoryCreationGstApplicableSelector(), DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown });
                this.missingInventoryGrid.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn { MappingName = "SupplyType", HeaderText = "SupplyType", ValueMember = ColumnNames.SupplyType.ToString(), DisplayMember = ColumnNames.SupplyType.ToString(), IDataSourceSelector = new InventoryCreationSupplyTypeSelector(), DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown });
                // The editor limits GstRate to 0 through 100.
                this.missingInventoryGrid.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn { MappingName = "GstRate", HeaderText = "GSTRate(%)", MinValue = 0, MaxValue = 100, FormatMode = Syncfusion.WinForms.Input.Enums.FormatMode.Currency, NumberFormatInfo = format });
                this.missingInventoryGrid.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "HSNCode", Width = 150, HeaderText = "HSNCode" });
                this.missingInventoryGrid.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "Alias", Width=150, HeaderText = "Alias" });
                this.missingInventoryGrid.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "MrpRate", Width = 150, HeaderText = "MRP" });
                this.missingInventoryGrid.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "Status", HeaderText = "Status" });
                this.missingInventoryGrid.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn { MappingName = "StatusComments", HeaderText = "StatusComments" });
            }
            catch (Exception ex)
            {
                var message = $"Exception while binding the missing ledger grid. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                throw;
            }
        }

        /// <summary>
        /// Colours only the Status column: Created is white on green, Failed is white on red, and
        /// every other status keeps the default style.
        /// </summary>
        private void missingInventoryGrid_QueryCellStyle(object sender, Syncfusion.WinForms.DataGrid.Events.QueryCellStyleEventArgs e)
        {
            try
            {
                if ("Status".Equals(e.Column.MappingName))
                {
                    if (ResponseStatus.Created.ToString().Equals(e.DisplayText))
                    {
                        e.Style.BackColor = Color.Green;
                        e.Style.TextColor = Color.White;
                    }
                    if (ResponseStatus.Failed.ToString().Equals(e.DisplayText))
                    {
                        e.Style.BackColor = Color.Red;
                        e.Style.TextColor = Color.White;
                    }
                }
            }
            catch (Exception ex)
            {
                var message = $"Exception while apply cell style. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Tints data rows with an even RowIndex in LightYellow, the form's background colour;
        /// header and other row types are left alone.
        /// </summary>
        private void missingInventoryGrid_QueryRowStyle(object sender, Syncfusion.WinForms.DataGrid.Events.QueryRowStyleEventArgs e)
        {
            try
            {
                if (e.RowType == Syncfusion.WinForms.DataGrid.Enums.RowType.DefaultRow)
                {
                    if (e.RowIndex % 2 == 0)
                    {
                        e.Style.BackColor = Color.LightYellow;
                    }
                }

            }
            catch (Exception ex)
            {
                var message = $"Exception while apply row style. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// HSN code checks only the length: null or empty is accepted, any other length but 8 is
        /// rejected. For example "12345678" passes and "123456" fails; the characters themselves
        /// are not checked.
        /// </summary>
        private void missingInventoryGrid_CurrentCellValidating(object sender, Syncfusion.WinForms.DataGrid.Events.CurrentCellValidatingEventArgs e)
        {
            try
            {
                if (ColumnNames.HSNCode.ToString().Equals(e.Column.MappingName))
                {
                    if (e.NewValue != null && e.NewValue.ToString().Length > 0 && e.NewValue.ToString().Length != 8)
                    {
                        e.IsValid = false;
                        e.ErrorMessage = "Invalid HSN Code. It must have 8 digits.";
                    }
                }
            }
            catch (Exception ex)
            {
                var message = $"Exception while applying current cell validating. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        #endregion

        #region Common Actions

        /// <summary>
        /// Adds to the current value, which raises ValueChanged and refreshes the text. Errors are
        /// only logged, so progress display never stops the Create loop.
        /// </summary>
        private void IncrementProgressBarValue(int value)
        {
            try
            {
                progressBar.Value += value;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while incrementing the progress bar value. Exception: {ex.Message}");
            }
        }

        /// <summary>
        /// A blank actionName keeps the previous ActionName; the value goes back to zero either
        /// way.
        /// </summary>
        private void ResetProgressBarValue(string actionName)
        {
            try
            {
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
        /// Releases the designer's components container before the base form's disposal.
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
        /// Replaces the bar text on each value change and sets Handled so the custom text is used.
        /// With ActionName "Creating Missing Inventories", Value 3 and TotalRecordsCount 10 it
        /// shows "3 out of 10 records are processed."; at 10 of 10 it adds "Refreshing..". Errors
        /// are only logged.
        /// </summary>
        private void progressBar_ValueChanged(object sender, ProgressBarValueChangedEventArgs e)
        {
            try
            {
                if (IsFullMessage)
                {
                    e.Text = ActionName;
                }
                else if (progressBar.Value < TotalRecordsCount)
                {
                    e.Text = String.Format("{0}: {1} out of {2} records are processed.", ActionName, progressBar.Value.ToString(), TotalRecordsCount);
                }
                else
                {
                    e.Text = String.Format("{0}: {1} out of {2} records are processed. Refreshing..", ActionName, progressBar.Value.ToString(), TotalRecordsCount);
                }
                e.Handled = true;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while handling progress bar value changed event. Exception: {ex.Message}");
            }
        }

        /// <summary>
        /// The fields are set before Value so that any ValueChanged raised by the Value assignment
        /// reads the new action, total and mode. Errors are only logged.
        /// </summary>
        private void ShowProgressBar(string actionName, int totalRecordsCount, bool isFullMessage = false)
        {
            try
            {
                this.ActionName = actionName;
                this.TotalRecordsCount = totalRecordsCount;
                this.IsFullMessage = isFullMessage;
                this.progressBar.Maximum = totalRecordsCount;
                progressBar.Value = 0;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while showing progress bar. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
            }
        }

        /// <summary>
        /// IsFullMessage is set first so the reset shows only "No Action In Progress." with no
        /// counts.
        /// </summary>
        private void ResetProgressBar()
        {
            try
            {
                this.IsFullMessage = true;
                this.ResetProgressBarValue("No Action In Progress.");
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while showing progress bar. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
            }
        }

        #endregion
    }
}
