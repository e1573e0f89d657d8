/*
 * Lets the user pick a CSV or Excel file and map it against two editable Syncfusion grids. One
 * grid assigns a sales ledger to each sale kind at each rate. The other assigns a tax ledger to
 * each tax type at each rate. On Load the form fills the States and TaxTypes label lists, fetches
 * the company's stored settings, builds the grid columns and binds rows, using the stored rows
 * when there are any and otherwise one blank row per label. The Load button rebuilds the settings
 * from the grid rows, replaces the stored copy and hands it to Gstr1EInvoiceSalesForm. The label
 * lists must be filled before the grids are populated, because the default rows are built from
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BusinessEntity.GSTR1;
using log4net;
using Utility;

namespace JaldeTix.Tally.GSTR1.EInvoice
{
    public partial class GSTR1EInvoiceFieldMappingForm : Form
    {
        /// <summary>
        /// Logger named after the declaring type of the constructor-time method, so entries carry
        /// this form's type name.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Replaced in the constructor by the metadata's ledger map, so this empty dictionary only
        /// exists until construction finishes.
        /// </summary>
        private Dictionary<string, List<BusinessEntity.Ledger>> _ledgersMap = new Dictionary<string, List<BusinessEntity.Ledger>>();
        /// <summary>
        /// Row labels used only when no stored settings exist: States seeds the sales grid and
        /// TaxTypes the tax grid. Both are appended to by SetStates and SetTaxTypes, so they start
        /// empty.
        /// </summary>
        private List<string> States = new List<string>();
        private List<string> TaxTypes = new List<string>();
        /// <summary>
        /// Shared metadata object passed on unchanged to the sales form; the constructor sets its
        /// TransactionType before anything else reads it.
        /// </summary>
        private BusinessEntity.Interface.IEntityMetadata EntityMetadata;

        /// <summary>
        /// Key for fetching, deleting and re-adding this company's stored settings; it is read-only
        /// and taken from the metadata's company.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// Holds the stored settings after Load and is replaced by a freshly built object in
        /// SaveGSTR1EInvoiceSetting, which is the instance handed to the next form.
        /// </summary>
        public BusinessEntity.GSTR1.GSTR1EInvoiceSetting GSTR1EInvoiceSetting { get; set; }

        private global::Utility.Interface.IFileUtility fileUtility;
        private global::Utility.Interface.IStringUtility stringUtility;
        private global::Utility.Interface.INumberUtility numberUtility;
        private JaldeTix.Helper.Interface.IUIHelper uiHelper;

        /// <summary>
        /// InitializeComponent runs first so the designer controls exist before any handler can
        /// fire. entityMetadata is dereferenced immediately, so a null argument throws here.
        /// Setting TransactionType to "JOURNAL" changes the same metadata object that btnNext_Click
        /// later passes to the sales form.
        /// </summary>
        public GSTR1EInvoiceFieldMappingForm(global::Utility.Interface.IFileUtility fileUtility, JaldeTix.Helper.Interface.IUIHelper uiHelper, BusinessEntity.Interface.IEntityMetadata entityMetadata)
        {
            InitializeComponent();
            this.fileUtility = fileUtility;
            this.stringUtility = new global::Utility.StringUtility();
            this.numberUtility = new global::Utility.NumberUtility();
            this.uiHelper = uiHelper;
            this.EntityMetadata = entityMetadata;
            EntityMetadata.TransactionType = "JOURNAL";
            _ledgersMap = EntityMetadata.Ledgers;
            this.CompanyId = EntityMetadata.Company.Guid;
        }

        #region Events

        /// <summary>
        /// With showDetailException false the given message is not shown; a generic support message
        /// appears instead, so catch blocks that pass false keep exception detail in the log only.
        /// A failure to show the dialog is logged and rethrown to the caller.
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
                this._logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Opens a file picker; the chosen path is written to the text box only on OK, so
        /// cancelling keeps whatever path was there. The dialog itself requires the file and folder
        /// to exist. Any failure is logged and the generic error dialog is shown.
        /// </summary>
        private void btnSelectGSTR1File_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog openFileDialog1 = new OpenFileDialog();
                openFileDialog1.Title = "Browse GSTR1 EInvoice File";
                openFileDialog1.CheckFileExists = true;
                openFileDialog1.CheckPathExists = true;
                openFileDialog1.DefaultExt = "csv";
                // Two filter entries separated by '|'; the second, "*.xls*", matches both .xls and
                // .xlsx.
                openFileDialog1.Filter = "csv files (*.csv)|*.csv" + "|excel files (*.xls,*.xlsx)|*.xls*";
                // FilterIndex is 1-based, so 2 preselects the Excel filter even though DefaultExt
                // is csv.
                openFileDialog1.FilterIndex = 2;
                openFileDialog1.RestoreDirectory = true;
                openFileDialog1.ReadOnlyChecked = true;
                openFileDialog1.ShowReadOnly = true;
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    this.txtGSTR1EInvoiceFile.Text = openFileDialog1.FileName;
                }
            }
            catch (Exception ex)
            {
                String message = "Exception while selecting amazon b1 file. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(message);
                this.ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Appends the two sale-kind labels used as default sales rows. A second call would append
        /// them again and double the default rows, so it is meant to run once per form, from Load.
        /// </summary>
        private void SetStates()
        {
            try
            {
                this.States.AddRange(new List<string>
                {
                    "Local Sale",
                    "Interstate Sale"
                });
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while setting sales type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Appends SGST, CGST and IGST as default tax rows; like SetStates it appends rather than
        /// resets, so it should run once.
        /// </summary>
        private void SetTaxTypes()
        {
            try
            {
                this.TaxTypes.AddRange(new List<string>
                {
                    "SGST",
                    "CGST",
                    "IGST"
                });
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while setting tax types. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// When the stored settings exist and hold at least one sales row, that same list is
        /// returned and bound to the grid, so edits change it in place. A null setting, a null list
        /// or an empty list all fall back to defaults. For example, States [Local Sale, Interstate
        /// Sale] yields two rows with only State set and every rate ledger empty.
        /// </summary>
        private List<GSTR1EInvoiceSalesLedgerSetting> GetGSTR1SalesLedgerSettings()
        {
            try
            {
                List<GSTR1EInvoiceSalesLedgerSetting> gSTR1EInvoiceSalesLedgerSettings = new List<GSTR1EInvoiceSalesLedgerSetting>();
                if (this.GSTR1EInvoiceSetting != null
                    && this.GSTR1EInvoiceSetting.Gstr1EInvoiceSalesLedgerSettings != null
                    && this.GSTR1EInvoiceSetting.Gstr1EInvoiceSalesLedgerSettings.Any())
                {
                    gSTR1EInvoiceSalesLedgerSettings = this.GSTR1EInvoiceSetting.Gstr1EInvoiceSalesLedgerSettings;
                }
                else
                {
                    foreach (String eachState in this.States)
                    {
                        GSTR1EInvoiceSalesLedgerSetting gSTR1EInvoiceSalesLedgerSetting = new GSTR1EInvoiceSalesLedgerSetting();
                        gSTR1EInvoiceSalesLedgerSetting.State = eachState;
                        gSTR1EInvoiceSalesLedgerSettings.Add(gSTR1EInvoiceSalesLedgerSetting);
                    }
                }
                return gSTR1EInvoiceSalesLedgerSettings;
            }
            catch (Exception ex)
            {

                this._logger.Error("Exception while getting gstr 1 EInvoice Sales ledger settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Same rule as the sales getter, but for tax rows. With TaxTypes [SGST, CGST, IGST] and
        /// nothing stored, it returns three rows with only TaxType set.
        /// </summary>
        private List<GSTR1EInvoiceTaxLedgerSetting> GetGSTR1TaxLedgerSettings()
        {
            try
            {
                List<GSTR1EInvoiceTaxLedgerSetting> gSTR1EInvoiceTaxLedgerSettings = new List<GSTR1EInvoiceTaxLedgerSetting>();
                if (this.GSTR1EInvoiceSetting != null 
                    && this.GSTR1EInvoiceSetting.Gstr1EInvoiceTaxLedgerSettings != null 
                    && this.GSTR1EInvoiceSetting.Gstr1EInvoiceTaxLedgerSettings.Any())
                {
                    gSTR1EInvoiceTaxLedgerSettings = this.GSTR1EInvoiceSetting.Gstr1EInvoiceTaxLedgerSettings;
                }
                else
                {
                    foreach (String eachTaxType in this.TaxTypes)
                    {
                        GSTR1EInvoiceTaxLedgerSetting gSTR1EInvoiceTaxLedgerSetting = new GSTR1EInvoiceTaxLedgerSetting();
                        gSTR1EInvoiceTaxLedgerSetting.TaxType = eachTaxType;
                        gSTR1EInvoiceTaxLedgerSettings.Add(gSTR1EInvoiceTaxLedgerSetting);
                    }
                }
                return gSTR1EInvoiceTaxLedgerSettings;
            }
            catch (Exception ex)
            {

                this._logger.Error("Exception while getting gstr 2 Sales ledger settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Columns are cleared first so a repeat call doesn't stack duplicates; the designer turns
        /// off AutoGenerateColumns, so only these columns appear. Each MappingName uses nameof, so
        /// renaming a setting property keeps the binding. The combo columns set ValueMember and
        /// DisplayMember to "Name", so a cell stores the chosen ledger's name. Their choices come
        /// from SalesLedgerSelector, and DropDown with SuggestAppend also lets the user type.
        /// </summary>
        private void PopulateSalesLedgerGrid()
        {
            try
            {
                this.dgSalesLedgerMapping.Columns.Clear();
                this.dgSalesLedgerMapping.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn()
                {
                    MappingName = nameof(GSTR1EInvoiceSalesLedgerSetting.State),
                    HeaderText = "State",
                });
                // One combo column per rate: 0, 3, 5, 12, 18 and 28 percent, each bound to its
                // matching SalesNPct property.
                this.dgSalesLedgerMapping.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = nameof(GSTR1EInvoiceSalesLedgerSetting.Sales0Pct),
                    HeaderText = "Sales - 0%",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new Helper.SalesLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });
                this.dgSalesLedgerMapping.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = nameof(GSTR1EInvoiceSalesLedgerSetting.Sales3Pct),
                    HeaderText = "Sales - 3%",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new Helper.SalesLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });
                this.dgSalesLedgerMapping.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = nameof(GSTR1EInvoiceSalesLedgerSetting.Sales5Pct),
                    HeaderText = "Sales - 5%",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new Helper.SalesLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });
                this.dgSalesLedgerMapping.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = nameof(GSTR1EInvoiceSalesLedgerSetting.Sales12Pct),
                    HeaderText = "Sales - 12%",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new Helper.SalesLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });
                this.dgSalesLedgerMapping.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = nameof(GSTR1EInvoiceSalesLedgerSetting.Sales18Pct),
                    HeaderText = "Sales - 18%",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new Helper.SalesLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });
                this.dgSalesLedgerMapping.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = nameof(GSTR1EInvoiceSalesLedgerSetting.Sales28Pct),
                    HeaderText = "Sales - 28%",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new Helper.SalesLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });
                // Fill stretches the seven columns to share the grid's width instead of sizing to
                // their content.
                this.dgSalesLedgerMapping.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;
                List<GSTR1EInvoiceSalesLedgerSetting> gSTR1EInvoiceSalesLedgerSettings = this.GetGSTR1SalesLedgerSettings();
                // Bound after the columns are defined so they map onto the row objects; cell edits
                // write straight into these objects, and SaveGSTR1EInvoiceSetting later collects
                // them.
                this.dgSalesLedgerMapping.DataSource = gSTR1EInvoiceSalesLedgerSettings;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while populating gst ledger grid. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Built like the sales grid but keyed by TaxType, with options from TaxLedgerSelector. It
        /// has five rate columns from 3 to 28 percent and no 0% column.
        /// </summary>
        private void PopulateTaxLedgerGrid()
        {
            try
            {
                this.dgTaxLedgerMapping.Columns.Clear();
                this.dgTaxLedgerMapping.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn()
                {
                    MappingName = nameof(GSTR1EInvoiceTaxLedgerSetting.TaxType),
                    HeaderText = "TaxType",
                });
                this.dgTaxLedgerMapping.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = nameof(GSTR1EInvoiceTaxLedgerSetting.Rate3Pct),
                    HeaderText = "3% Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new Helper.TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });
                this.dgTaxLedgerMapping.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = nameof(GSTR1EInvoiceTaxLedgerSetting.Rate5Pct),
                    HeaderText = "5% Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new Helper.TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });
                this.dgTaxLedgerMapping.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = nameof(GSTR1EInvoiceTaxLedgerSetting.Rate12Pct),
                    HeaderText = "12% Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new Helper.TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });
                this.dgTaxLedgerMapping.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = nameof(GSTR1EInvoiceTaxLedgerSetting.Rate18Pct),
                    HeaderText = "18% Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new Helper.TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });
                this.dgTaxLedgerMapping.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = nameof(GSTR1EInvoiceTaxLedgerSetting.Rate28Pct),
                    HeaderText = "28% Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new Helper.TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });
                this.dgTaxLedgerMapping.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;

                List<GSTR1EInvoiceTaxLedgerSetting> gSTR1EInvoiceTaxLedgerSettings = this.GetGSTR1TaxLedgerSettings();
                this.dgTaxLedgerMapping.DataSource = gSTR1EInvoiceTaxLedgerSettings;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while populating gst ledger grid. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The order matters: the label lists first, then the stored settings, then both grids,
        /// because the getters fall back to the lists. A null result from GetGstr1EInvoiceSettings
        /// is allowed, since the getters treat it as "use defaults". This uses a new UIHelper
        /// rather than the injected uiHelper field. Any failure is logged, the generic dialog is
        /// shown and the form closes.
        /// </summary>
        private void GSTR1FieldMappingForm_Load(object sender, EventArgs e)
        {
            try
            {
                this.SetStates();
                this.SetTaxTypes();
                JaldeTix.Helper.Interface.IUIHelper _uIHelper = new Helper.UIHelper();
                this.GSTR1EInvoiceSetting = _uIHelper.GetGstr1EInvoiceSettings(this.CompanyId);
                this.PopulateSalesLedgerGrid();
                this.PopulateTaxLedgerGrid();
            }
            catch (Exception ex)
            {
                String message = "Exception while loading the GSTR2 Field Mapping Form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(message);
                this.ShowErrorMessage(message, false);
                this.Close();
            }
        }

        /// <summary>
        /// Closes the form without saving; grid edits made since Load are not persisted.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                String message = "Exception while closing the form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(message);
                this.ShowErrorMessage(message, false);
            }
        }
        
        /// <summary>
        /// Only a blank or whitespace path is rejected here: it gets a specific message (detail
        /// flag true), focus returns to the path box and nothing is saved. Otherwise the settings
        /// are saved before the sales form opens, so the stored settings match what that form
        /// receives. If saving throws, the sales form is not opened and this form stays open with
        /// the generic error dialog.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                if (String.IsNullOrWhiteSpace(this.txtGSTR1EInvoiceFile.Text))
                {
                    this.ShowErrorMessage("Kindly select GSTR1 E-Invoice File", true);
                    this.txtGSTR1EInvoiceFile.Focus();
                    return;
                }
                SaveGSTR1EInvoiceSetting();
                Gstr1EInvoiceSalesForm gSTR1EInvoiceSalesForm = new Gstr1EInvoiceSalesForm(fileUtility, uiHelper, EntityMetadata, GSTR1EInvoiceSetting);
                // Show is modeless, so closing this form right after doesn't wait for the sales
                // form.
                gSTR1EInvoiceSalesForm.Show();
                this.Close();
            }
            catch (Exception ex)
            {
                String message = "Exception while handling next button click event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(message);
                this.ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Builds a new setting object instead of editing the loaded one, so only the file path and
        /// the two row lists end up in the saved result. Add is called directly on both lists of
        /// the new object, so its constructor must create them. Rows are taken in the order the
        /// grid's view lists them, and each row's Data is cast with 'as', so an object of another
        /// type would be added as null.
        /// </summary>
        private void SaveGSTR1EInvoiceSetting()
        {
            try
            {
                this.GSTR1EInvoiceSetting = new GSTR1EInvoiceSetting();
                this.GSTR1EInvoiceSetting.GSTR1EInvoiceFilePath = this.txtGSTR1EInvoiceFile.Text;
                Syncfusion.Data.RecordsList dgSalesLedgerMappingRecords = this.dgSalesLedgerMapping.View.Records;
                if (dgSalesLedgerMappingRecords != null)
                {
                    foreach (Syncfusion.Data.RecordEntry eachRecord in dgSalesLedgerMappingRecords)
                    {
                        GSTR1EInvoiceSalesLedgerSetting gSTR1EInvoiceSalesLedgerSetting = eachRecord.Data as GSTR1EInvoiceSalesLedgerSetting;
                        this.GSTR1EInvoiceSetting.Gstr1EInvoiceSalesLedgerSettings.Add(gSTR1EInvoiceSalesLedgerSetting);
                    }
                }
                Syncfusion.Data.RecordsList dgTaxLedgerMappingRecords = this.dgTaxLedgerMapping.View.Records;
                if (dgTaxLedgerMappingRecords != null)
                {
                    foreach (Syncfusion.Data.RecordEntry eachRecord in dgTaxLedgerMappingRecords)
                    {
                        GSTR1EInvoiceTaxLedgerSetting gSTR1EInvoiceTaxLedgerSetting = eachRecord.Data as GSTR1EInvoiceTaxLedgerSetting;
                        this.GSTR1EInvoiceSetting.Gstr1EInvoiceTaxLedgerSettings.Add(gSTR1EInvoiceTaxLedgerSetting);
                    }
                }
                // Save Settings
                JaldeTix.Helper.UIHelper uiHelper = new Helper.UIHelper();
                // The local uiHelper here hides the injected field of the same name. Existing
                // settings for the company are deleted before the new ones are added. If the add
                // throws after the delete, the exception reaches btnNext_Click with the company's
                // earlier settings already removed. Environment.UserName is recorded as the saving
                // user.
                uiHelper.DeleteGstr1EInvoiceSettings(this.CompanyId);
                uiHelper.AddGstr1EInvoiceSetting(this.CompanyId, this.GSTR1EInvoiceSetting, Environment.UserName);
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while saving gstr1 EInvoice setting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion
    }
}
