/*
 * Lets the user pick a GSTR1 JSON file and choose which ledgers to use per sale type and per tax
 * type, then saves those choices and opens the next form. On load it fills two fixed key lists,
 * reads the company's stored setting, and binds each grid either to the stored rows or to fresh
 * default rows built from those keys. Combo-box edits in the grids write ledger names straight
 * into the bound row objects. The Load button rebuilds a new setting from the grid rows, replaces
 * the company's stored setting, and passes it to Gstr1JsonSalesForm. Helper methods log and
 * rethrow, and the event handlers catch, log and show a dialog.
 */
using BusinessEntity;
using BusinessEntity.GSTR1.JSON;
using BusinessEntity.Interface;
using Syncfusion.Data;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.ListView.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using Utility;
using Utility.Interface;
using log4net;

namespace JaldeTix.Tally.GSTR1.Json
{
    public partial class GSTR1JsonFieldMappingForm : Form
    {
        /// <summary>
        /// Shared metadata from the caller. The constructor changes its TransactionType, so the
        /// change is visible to every other holder of the object, including the next form, which
        /// receives it too.
        /// </summary>
        private IEntityMetadata EntityMetadata;
        private IFileUtility fileUtility;
        private IStringUtility stringUtility;
        private INumberUtility numberUtility;
        private IUIHelper uiHelper;
        public Guid CompanyId { get; }
        /// <summary>
        /// Null until Load reads the stored setting; SaveGSTR1JsonSetting replaces it with a new
        /// object built from the grids before it is handed to the next form.
        /// </summary>
        public GSTR1JsonSetting GSTR1JsonSetting { get; set; }
        readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// Row keys for the default sales grid rows. SetStates fills it, and it must run before
        /// GetGSTR1SalesLedgerSettings or no default rows are built.
        /// </summary>
        private List<string> States = new List<string>();
        /// <summary>
        /// Row keys for the default tax grid rows. SetTaxTypes fills it before
        /// GetGSTR1TaxLedgerSettings reads it.
        /// </summary>
        private List<string> TaxTypes = new List<string>();
        public GSTR1JsonFieldMappingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            InitializeComponent();
            this.fileUtility = fileUtility;
            this.stringUtility = new StringUtility();
            this.numberUtility = new NumberUtility();
            this.uiHelper = uiHelper;
            this.EntityMetadata = entityMetadata;
            // Sets the transaction type on the shared metadata before the form is shown.
            this.EntityMetadata.TransactionType = "JOURNAL";
            this.ledgersMap = this.EntityMetadata.Ledgers;
            this.CompanyId = this.EntityMetadata.Company.Guid;
        }

        /// <summary>
        /// The message text reaches the user only when showDetailException is true. Every catch
        /// block here passes the full exception detail without the flag, so the user sees the
        /// generic text and the detail goes only to the log.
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
            catch (Exception excp)
            {
                _logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(excp));
                // Rethrows, so a failure to show the dialog goes to the caller's own catch or
                // escapes the event handler.
                throw;
            }
        }

        private void btnSelectGSTR1File_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Title = "Browse GSTR1 Json File";
                openFileDialog.CheckFileExists = true;
                openFileDialog.CheckPathExists = true;
                openFileDialog.DefaultExt = "json";
                openFileDialog.Filter = "json files (*.json)|*.json";
                openFileDialog.FilterIndex = 2;
                openFileDialog.RestoreDirectory = true;
                openFileDialog.ReadOnlyChecked = true;
                openFileDialog.ShowReadOnly = true;

                // Only a confirmed choice changes the text box. Cancel keeps any earlier path, and
                // the box can still be typed into directly.
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    this.txtGSTR1JsonFile.Text = openFileDialog.FileName;
                }
            }
            catch (Exception excp)
            {
                string message = "Exception while selecting amazon b1 file. Exception: " + ExceptionUtility.GetExceptionDetail(excp);
                _logger.Error(message);
                ShowErrorMessage(message);
            }

        }

        private void SetStates()
        {
            try
            {
                // AddRange appends. A second call would add the same two entries again and give
                // duplicate default rows, so this is meant to run once per form.
                States.AddRange(new List<string> { "Local Sale", "Interstate Sale" });
            }
            catch (Exception excp)
            {
                _logger.Error("Exception while setting sales type. Exception: " + ExceptionUtility.GetExceptionDetail(excp));
                throw;
            }
        }
        private void SetTaxTypes()
        {
            try
            {
                // Three tax types, so the default tax grid has three rows: SGST, CGST and IGST, in
                // that order.
                TaxTypes.AddRange(new List<string> { "SGST", "CGST", "IGST" });
            }
            catch (Exception excp)
            {
                _logger.Error("Exception while setting tax types. Exception: " + ExceptionUtility.GetExceptionDetail(excp));
                throw;
            }
        }

        private List<GSTR1JsonSalesLedgerSetting> GetGSTR1SalesLedgerSettings()
        {
            try
            {
                List<GSTR1JsonSalesLedgerSetting> Gstr1JsonSalesLedgerSettings = new List<GSTR1JsonSalesLedgerSetting>();
                // A stored list is used only when it exists and has at least one row. A null or
                // empty list falls through to the defaults.
                if (this.GSTR1JsonSetting != null && this.GSTR1JsonSetting.Gstr1JsonSalesLedgerSettings != null && this.GSTR1JsonSetting.Gstr1JsonSalesLedgerSettings.Any())
                {

                    // The grid is bound to this same list object, so edits in the grid change the
                    // loaded setting's rows in place.
                    Gstr1JsonSalesLedgerSettings = this.GSTR1JsonSetting.Gstr1JsonSalesLedgerSettings;
                }
                else
                {
                    // One default row per state, with only State set and every ledger column
                    // empty. With the two states from SetStates this gives two rows.
                    foreach (string state in States)
                    {
                        GSTR1JsonSalesLedgerSetting Gstr1JsonSalesLedgerSetting = new GSTR1JsonSalesLedgerSetting();
                        Gstr1JsonSalesLedgerSetting.State = state;

                        Gstr1JsonSalesLedgerSettings.Add(Gstr1JsonSalesLedgerSetting);
                    }
                }

                return Gstr1JsonSalesLedgerSettings;
            }
            catch (Exception excp)
            {
                _logger.Error("Exception while getting gstr 1 Json Sales ledger settings. Exception: " + ExceptionUtility.GetExceptionDetail(excp));
                throw;
            }
        }

        private List<GSTR1JsonTaxLedgerSetting> GetGSTR1TaxLedgerSettings()
        {
            try
            {
                List<GSTR1JsonTaxLedgerSetting> Gstr1JsonTaxLedgerSettings = new List<GSTR1JsonTaxLedgerSetting>();
                // Same rule as the sales rows: the stored list is used only when it is non-null
                // and non-empty.
                if (this.GSTR1JsonSetting != null && this.GSTR1JsonSetting.Gstr1JsonTaxLedgerSettings != null && this.GSTR1JsonSetting.Gstr1JsonTaxLedgerSettings.Any())
                {

                    Gstr1JsonTaxLedgerSettings = this.GSTR1JsonSetting.Gstr1JsonTaxLedgerSettings;
                }
                else
                {
                    // One row per tax type, with only TaxType set, for the user to fill in.
                    foreach (string taxType in TaxTypes)
                    {
                        GSTR1JsonTaxLedgerSetting gstr1JsonTaxLedgerSetting = new GSTR1JsonTaxLedgerSetting();
                        gstr1JsonTaxLedgerSetting.TaxType = taxType;
                        Gstr1JsonTaxLedgerSettings.Add(gstr1JsonTaxLedgerSetting);
                    }
                }

                return Gstr1JsonTaxLedgerSettings;
            }
            catch (Exception excp)
            {
                _logger.Error("Exception while getting gstr 2 Sales ledger settings. Exception: " + ExceptionUtility.GetExceptionDetail(excp));
                throw;
            }
        }

        private void PopulateSalesLedgerGrid()
        {
            try
            {
                // Clearing first keeps a repeat call from stacking duplicate columns. The designer
                // turns off AutoGenerateColumns, so only the columns added here are shown.
                this.dgSalesLedgerMapping.Columns.Clear();

                // Each MappingName must match a property of GSTR1JsonSalesLedgerSetting, or the
                // column binds to nothing.
                this.dgSalesLedgerMapping.Columns.Add(new GridTextColumn() { MappingName = "State", HeaderText = "State"});
                // ValueMember and DisplayMember are both Name, so the cell stores the chosen
                // ledger's Name string. The selector supplies the drop-down choices, and DropDown
                // style with SuggestAppend lets the user type a name and get completion.
                this.dgSalesLedgerMapping.Columns.Add(new GridComboBoxColumn { MappingName = "Sales0Pct", HeaderText = "Sales - 0%", ValueMember = "Name", DisplayMember = "Name", IDataSourceSelector = new SalesLedgerSelector(), DropDownStyle = DropDownStyle.DropDown, AutoCompleteMode = AutoCompleteMode.SuggestAppend });
                this.dgSalesLedgerMapping.Columns.Add(new GridComboBoxColumn { MappingName = "Sales3Pct", HeaderText = "Sales - 3%", ValueMember = "Name", DisplayMember = "Name", IDataSourceSelector = new SalesLedgerSelector(), DropDownStyle = DropDownStyle.DropDown, AutoCompleteMode = AutoCompleteMode.SuggestAppend });
                this.dgSalesLedgerMapping.Columns.Add(new GridComboBoxColumn { MappingName = "Sales5Pct", HeaderText = "Sales - 5%", ValueMember = "Name", DisplayMember = "Name", IDataSourceSelector = new SalesLedgerSelector(), DropDownStyle = DropDownStyle.DropDown, AutoCompleteMode = AutoCompleteMode.SuggestAppend });
                this.dgSalesLedgerMapping.Columns.Add(new GridComboBoxColumn { MappingName = "Sales12Pct", HeaderText = "Sales - 12%", ValueMember = "Name", DisplayMember = "Name", IDataSourceSelector = new SalesLedgerSelector(), DropDownStyle = DropDownStyle.DropDown, AutoCompleteMode = AutoCompleteMode.SuggestAppend });
                this.dgSalesLedgerMapping.Columns.Add(new GridComboBoxColumn { MappingName = "Sales18Pct", HeaderText = "Sales - 18%", ValueMember = "Name", DisplayMember = "Name", IDataSourceSelector = new SalesLedgerSelector(), DropDownStyle = DropDownStyle.DropDown, AutoCompleteMode = AutoCompleteMode.SuggestAppend });
                this.dgSalesLedgerMapping.Columns.Add(new GridComboBoxColumn { MappingName = "Sales28Pct", HeaderText = "Sales - 28%", ValueMember = "Name", DisplayMember = "Name", IDataSourceSelector = new SalesLedgerSelector(), DropDownStyle = DropDownStyle.DropDown, AutoCompleteMode = AutoCompleteMode.SuggestAppend });
                // The columns are defined before DataSource is set, so binding uses these columns
                // and not generated ones.
                this.dgSalesLedgerMapping.AutoSizeColumnsMode = AutoSizeColumnsMode.Fill;
              
                List<GSTR1JsonSalesLedgerSetting> Gstr1JsonSalesLedgerSettings = GetGSTR1SalesLedgerSettings();
                this.dgSalesLedgerMapping.DataSource = Gstr1JsonSalesLedgerSettings;
            }
            catch (Exception excp)
            {
                _logger.Error("Exception while populating gst ledger grid. Exception: " + ExceptionUtility.GetExceptionDetail(excp));
                throw;
            }
        }

        private void PopulateTaxLedgerGrid()
        {
            try
            {
                this.dgTaxLedgerMapping.Columns.Clear();

                // The tax grid has no 0% column, unlike the sales grid, which starts at Sales -
                // 0%.
                this.dgTaxLedgerMapping.Columns.Add(new GridTextColumn() { MappingName = "TaxType", HeaderText = "TaxType" });
                this.dgTaxLedgerMapping.Columns.Add(new GridComboBoxColumn { MappingName = "Rate3Pct", HeaderText = "3% Rate", ValueMember = "Name", DisplayMember = "Name", IDataSourceSelector = new TaxLedgerSelector(), DropDownStyle = DropDownStyle.DropDown, AutoCompleteMode = AutoCompleteMode.SuggestAppend });
                this.dgTaxLedgerMapping.Columns.Add(new GridComboBoxColumn { MappingName = "Rate5Pct", HeaderText = "5% Rate", ValueMember = "Name", DisplayMember = "Name", IDataSourceSelector = new TaxLedgerSelector(), DropDownStyle = DropDownStyle.DropDown, AutoCompleteMode = AutoCompleteMode.SuggestAppend });
                this.dgTaxLedgerMapping.Columns.Add(new GridComboBoxColumn { MappingName = "Rate12Pct", HeaderText = "12% Rate", ValueMember = "Name", DisplayMember = "Name", IDataSourceSelector = new TaxLedgerSelector(), DropDownStyle = DropDownStyle.DropDown, AutoCompleteMode = AutoCompleteMode.SuggestAppend });
                this.dgTaxLedgerMapping.Columns.Add(new GridComboBoxColumn { MappingName = "Rate18Pct", HeaderText = "18% Rate", ValueMember = "Name", DisplayMember = "Name", IDataSourceSelector = new TaxLedgerSelector(), DropDownStyle = DropDownStyle.DropDown, AutoCompleteMode = AutoCompleteMode.SuggestAppend });
                this.dgTaxLedgerMapping.Columns.Add(new GridComboBoxColumn { MappingName = "Rate28Pct", HeaderText = "28% Rate", ValueMember = "Name", DisplayMember = "Name", IDataSourceSelector = new TaxLedgerSelector(), DropDownStyle = DropDownStyle.DropDown, AutoCompleteMode = AutoCompleteMode.SuggestAppend });
                this.dgTaxLedgerMapping.AutoSizeColumnsMode = AutoSizeColumnsMode.Fill;

                // Rows come from the stored setting when it has any, otherwise from TaxTypes.
                List<GSTR1JsonTaxLedgerSetting> Gstr1JsonTaxLedgerSettings = GetGSTR1TaxLedgerSettings();
                this.dgTaxLedgerMapping.DataSource = Gstr1JsonTaxLedgerSettings;
            }
            catch (Exception excp)
            {
                _logger.Error("Exception while populating gst ledger grid. Exception: " + ExceptionUtility.GetExceptionDetail(excp));
                throw;
            }
        }
        private void GSTR1FieldMappingForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Order matters: the key lists and the stored setting must be ready before the
                // grids are populated, because the default rows are built from them.
                SetStates();
                SetTaxTypes();
                // Uses a new local UIHelper here, not the one passed to the constructor.
                IUIHelper uiHelper = new UIHelper();
                // The grids below use whatever comes back: stored rows if any exist, defaults
                // otherwise.
                this.GSTR1JsonSetting = uiHelper.GetGstr1JsonSettings(this.CompanyId);
                PopulateSalesLedgerGrid();
                PopulateTaxLedgerGrid();
            }
            catch (Exception excp)
            {
                string message = "Exception while loading the GSTR2 Field Mapping Form. Exception: " + ExceptionUtility.GetExceptionDetail(excp);
                _logger.Error(message);
                ShowErrorMessage(message);
                // A form that fails to load is closed after the error dialog, so the user never
                // works with half-filled grids.
                this.Close();
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception excp)
            {
                string message = "Exception while closing the form. Exception: " + ExceptionUtility.GetExceptionDetail(excp);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                // Checks only that the path is not blank. A typed path is not checked for
                // existence here, because CheckFileExists applies only to the browse dialog.
                if (string.IsNullOrWhiteSpace(this.txtGSTR1JsonFile.Text))
                {
                    ShowErrorMessage("Kindly select GSTR1 Json File", true);
                    this.txtGSTR1JsonFile.Focus();
                    return;
                }
                // If saving throws, control jumps to the catch below, the next form is not opened
                // and this form stays open.
                SaveGSTR1JsonSetting();               
                // Gets the freshly saved setting, which holds the file path and both ledger lists.
                Gstr1JsonSalesForm gstr1FieldMappingForm = new Gstr1JsonSalesForm(fileUtility, uiHelper, this.EntityMetadata, this.GSTR1JsonSetting);
                // Show is non-modal, so this form closes right after the next one opens.
                gstr1FieldMappingForm.Show();
                this.Close();
            }
            catch (Exception excp)
            {
                string message = "Exception while handling next button click event. Exception: " + ExceptionUtility.GetExceptionDetail(excp);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private void SaveGSTR1JsonSetting()
        {
            try
            {
                // Builds a new setting and does not reuse the loaded one. Add is called directly
                // on its two lists, so they must exist once the object is constructed.
                this.GSTR1JsonSetting = new GSTR1JsonSetting();
                this.GSTR1JsonSetting.GSTR1JsonFilePath = this.txtGSTR1JsonFile.Text;
                // The view's records wrap the row objects bound as DataSource, and the grid has
                // already written the chosen ledger names into them.
                var salesLedgerRecords = dgSalesLedgerMapping.View.Records;
                if (salesLedgerRecords != null)
                {
                    foreach (RecordEntry record in salesLedgerRecords)
                    {
                        // Each record's Data is the bound row object itself, so no values are
                        // copied field by field.
                        var gstr1JsonSetting = record.Data as GSTR1JsonSalesLedgerSetting;
                        this.GSTR1JsonSetting.Gstr1JsonSalesLedgerSettings.Add(gstr1JsonSetting);
                    }
                }

                var taxLedgerRecords = dgTaxLedgerMapping.View.Records;
                if (taxLedgerRecords != null)
                {
                    foreach (RecordEntry record in taxLedgerRecords)
                    {
                        var gstr1JsonSetting = record.Data as GSTR1JsonTaxLedgerSetting;
                        this.GSTR1JsonSetting.Gstr1JsonTaxLedgerSettings.Add(gstr1JsonSetting);
                    }
                }

                IUIHelper uiHelper = new UIHelper();
                // Deletes before adding so the company keeps a single stored setting. If the add
                // then fails, the exception goes back to btnNext_Click after the delete has
                // already run.
                uiHelper.DeleteGstr1JsonSettings(this.CompanyId);
                // Records the current Windows user name with the saved setting.
                uiHelper.AddGstr1JsonSetting(this.CompanyId, this.GSTR1JsonSetting, Environment.UserName);               
            }
            catch (Exception excp)
            {
                _logger.Error("Exception while saving gstr1 Json setting. Exception: " + ExceptionUtility.GetExceptionDetail(excp));
                throw;
            }
        }
    }
}
