/*
 * Lets the user pick a GSTR2A file and map each purchase state and GST tax type to ledger names
 * before moving on to the purchase form. On load the form fills its state and tax-type lists,
 * reads any saved setting for the company and binds two grids to it; without a saved setting it
 * builds one blank row per state or tax type. The Load button checks that a file path was entered,
 * builds a new setting from the path and both grids, replaces the company's stored setting with
 * it, and opens Gstr2APurchaseForm with that setting and the same metadata. Errors are logged in
 * full and shown to the user as a generic message.
 */
using BusinessEntity;
using BusinessEntity.GSTR2A;
using BusinessEntity.Interface;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Utility;
using Utility.Interface;


namespace JaldeTix.Tally.GSTR2A
{
    public partial class GSTR2AFieldMappingForm : Form
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Metadata handed in by the caller; the same object is passed on to the purchase form.
        /// </summary>
        private IEntityMetadata EntityMetadata;
        /// <summary>
        /// Replaced in the constructor by the ledger dictionary held by the metadata.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();

        /// <summary>
        /// Set once in the constructor from the metadata's company; it is the key for loading,
        /// deleting and adding the saved GSTR2A setting.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// Holds the setting read on load, then the new instance built by SaveGSTR2ASetting, which
        /// is the one passed to the purchase form.
        /// </summary>
        public GSTR2ASetting GSTR2ASetting { get; set; }

        private IFileUtility fileUtility;
        private IStringUtility stringUtility;
        private INumberUtility numberUtility;
        private IUIHelper uiHelper;
        /// <summary>
        /// Row labels for the purchase grid when no saved rows exist; filled by SetStates on load.
        /// </summary>
        private List<string> States = new List<string>();
        /// <summary>
        /// Row labels for the tax grid when no saved rows exist; filled by SetTaxTypes on load.
        /// </summary>
        private List<string> TaxTypes = new List<string>();

        public GSTR2AFieldMappingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            this.InitializeComponent();
            this.fileUtility = fileUtility;
            this.stringUtility = new StringUtility();
            this.numberUtility = new NumberUtility();
            this.uiHelper = uiHelper;
            EntityMetadata = entityMetadata;
            // This sets the transaction type on the passed metadata object itself, so the purchase
            // form later receives it already set to "JOURNAL".
            EntityMetadata.TransactionType = "JOURNAL";
            ledgersMap = EntityMetadata.Ledgers;
            CompanyId = EntityMetadata.Company.Guid;
        }

        /// <summary>
        /// With showDetailException true the given message is shown as is; with false the message
        /// argument is ignored and a fixed support notice is shown, so detail text reaches only the
        /// log. A failure of the dialog itself is logged and rethrown.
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
                _logger.Error($"Exception while showing error message dialog. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        private void btnSelectGSTR2AFile_Click(object sender, EventArgs e)
        {
            try
            {
                // FilterIndex is one-based, so 2 preselects the Excel filter rather than CSV.
                // CheckFileExists stops the dialog from returning a missing file, but the text box
                // can still be typed into directly.
                OpenFileDialog fileDialog = new OpenFileDialog()
                {
                    Title = "Browse Amazon B2A File",
                    CheckFileExists = true,
                    CheckPathExists = true,
                    DefaultExt = "csv",
                    Filter = "csv files (*.csv)|*.csv|excel files (*.xls,*.xlsx)|*.xls*",
                    FilterIndex = 2,
                    RestoreDirectory = true,
                    ReadOnlyChecked = true,
                    ShowReadOnly = true
                };
                // Only OK changes the path; cancelling leaves any earlier text in place.
                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    this.txtGSTR2AFile.Text = fileDialog.FileName;
                }
            }
            catch (Exception ex)
            {
                var detailException = $"Exception while selecting amazon b2A file. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(detailException);
                // Passing false means the user sees the generic notice, not the exception text.
                ShowErrorMessage(detailException, false);
            }
        }

        /// <summary>
        /// AddRange appends, so calling this twice would give four rows; it is called once, from
        /// the Load handler.
        /// </summary>
        private void SetStates()
        {
            try
            {
                // Each string becomes the State of one default purchase grid row, in this order.
                States.AddRange(new List<string>()
                {
                    "Local Purchase", "Interstate Purchase"
                });
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting sales type. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Like SetStates, this appends and relies on being called once per form.
        /// </summary>
        private void SetTaxTypes()
        {
            try
            {
                TaxTypes.AddRange(new List<string>()
                {
                    "SGST",
                    "CGST",
                    "IGST"
                });
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting tax types. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Returns the saved purchase rows when a setting exists and its list has at least one
        /// entry; that same list object is returned, so grid edits write into it. Otherwise it
        /// builds one row per entry in States with only State set, e.g. two rows, "Local Purchase"
        /// and "Interstate Purchase", with every rate column empty. States must already be filled
        /// or the fallback list is empty.
        /// </summary>
        private List<GSTR2APurchaseLedgerSetting> GetGSTR2APurchaseLedgerSettings()
        {
            try
            {
                var gstr2APurchaseLedgerSettings = new List<GSTR2APurchaseLedgerSetting>();
                // A null setting, a null list and an empty list all fall through to the default
                // rows.
                if (GSTR2ASetting != null && GSTR2ASetting.Gstr2APurchaseLedgerSettings != null && GSTR2ASetting.Gstr2APurchaseLedgerSettings.Any())
                {
                    gstr2APurchaseLedgerSettings = GSTR2ASetting.Gstr2APurchaseLedgerSettings;
                }
                else
                {
                    foreach (var state in States)
                    {
                        GSTR2APurchaseLedgerSetting settings = new GSTR2APurchaseLedgerSetting();
                        settings.State = state;
                        gstr2APurchaseLedgerSettings.Add(settings);
                    }
                }
                return gstr2APurchaseLedgerSettings;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting gstr 2 purchase ledger settings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Same rule as the purchase version: saved rows are reused when any exist, else one row
        /// per TaxTypes entry with only TaxType set, giving SGST, CGST and IGST rows in that order.
        /// </summary>
        private List<GSTR2ATaxLedgerSetting> GetGSTR2ATaxLedgerSettings()
        {
            try
            {
                var gstr2ATaxLedgerSettings = new List<GSTR2ATaxLedgerSetting>();
                if (GSTR2ASetting != null && GSTR2ASetting.Gstr2ATaxLedgerSettings != null && GSTR2ASetting.Gstr2ATaxLedgerSettings.Any())
                {
                    gstr2ATaxLedgerSettings = GSTR2ASetting.Gstr2ATaxLedgerSettings;
                }
                else
                {
                    foreach (var taxType in TaxTypes)
                    {
                        var settings = new GSTR2ATaxLedgerSetting();
                        settings.TaxType = taxType;
                        gstr2ATaxLedgerSettings.Add(settings);
                    }
                }
                return gstr2ATaxLedgerSettings;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting gstr 2 purchase ledger settings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// The designer turns off AutoGenerateColumns, so only the columns added here appear. Each
        /// MappingName must match a property name on GSTR2APurchaseLedgerSetting for the cell to
        /// read and write it. Columns are cleared first so a second call does not add them twice.
        /// </summary>
        private void PopulatePurchaseLedgerGrid()
        {
            try
            {
                dgPurchaseLedgerMapping.Columns.Clear();
                // The State column is plain text; it labels the row rather than picking a ledger.
                dgPurchaseLedgerMapping.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "State", HeaderText = "State" });
                // One combo column per purchase rate. The dropdown items come from
                // PurchaseLedgerSelector; ValueMember "Name" means the cell stores the chosen
                // item's Name string. DropDown style lets the user type, and Contains suggest mode
                // matches typed text anywhere in a name.
                dgPurchaseLedgerMapping.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = "Purchase0Pct",   
                    HeaderText = "Purchase - 0%",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new PurchaseLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                    AutoSuggestMode = Syncfusion.WinForms.ListView.Enums.AutoCompleteSuggestMode.Contains
                });
                dgPurchaseLedgerMapping.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = "Purchase3Pct",
                    HeaderText = "Purchase - 3%",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new PurchaseLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                    AutoSuggestMode = Syncfusion.WinForms.ListView.Enums.AutoCompleteSuggestMode.Contains
                });
                dgPurchaseLedgerMapping.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = "Purchase5Pct",
                    HeaderText = "Purchase - 5%",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new PurchaseLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                    AutoSuggestMode = Syncfusion.WinForms.ListView.Enums.AutoCompleteSuggestMode.Contains
                });
                dgPurchaseLedgerMapping.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = "Purchase12Pct",
                    HeaderText = "Purchase - 12%",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new PurchaseLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                    AutoSuggestMode = Syncfusion.WinForms.ListView.Enums.AutoCompleteSuggestMode.Contains
                });
                dgPurchaseLedgerMapping.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = "Purchase18Pct",
                    HeaderText = "Purchase - 18%",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new PurchaseLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                    AutoSuggestMode = Syncfusion.WinForms.ListView.Enums.AutoCompleteSuggestMode.Contains
                });
                dgPurchaseLedgerMapping.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = "Purchase28Pct",
                    HeaderText = "Purchase - 28%",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new PurchaseLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                    AutoSuggestMode = Syncfusion.WinForms.ListView.Enums.AutoCompleteSuggestMode.Contains
                });
                // Fill stretches the six columns across the grid width.
                dgPurchaseLedgerMapping.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;
                // Columns are set up before DataSource is assigned so the bound rows use these
                // columns.
                var gstr2APurchaseLedgerSettings = GetGSTR2APurchaseLedgerSettings();
                this.dgPurchaseLedgerMapping.DataSource = gstr2APurchaseLedgerSettings;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating gst ledger grid. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Builds the tax grid the same way as the purchase grid, with TaxLedgerSelector supplying
        /// dropdown items and MappingNames that must match GSTR2ATaxLedgerSetting properties. These
        /// combo columns leave AutoSuggestMode at the grid's default instead of Contains.
        /// </summary>
        private void PopulateTaxLedgerGrid()
        {
            try
            {
                dgTaxLedgerMapping.Columns.Clear();
                // TaxType labels the row; the rate columns hold the ledger Name for that tax type
                // at each rate.
                dgTaxLedgerMapping.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "TaxType", HeaderText = "TaxType" });
                dgTaxLedgerMapping.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = "Rate3Pct",
                    HeaderText = "3% Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });
                dgTaxLedgerMapping.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = "Rate5Pct",
                    HeaderText = "5% Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });
                dgTaxLedgerMapping.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = "Rate12Pct",
                    HeaderText = "12% Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });
                dgTaxLedgerMapping.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = "Rate18Pct",
                    HeaderText = "18% Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });
                dgTaxLedgerMapping.Columns.Add(new Syncfusion.WinForms.DataGrid.GridComboBoxColumn()
                {
                    MappingName = "Rate28Pct",
                    HeaderText = "28% Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });
                // The tax grid has no 0% column, unlike the purchase grid.
                dgTaxLedgerMapping.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;
                var gstr2ATaxLedgerSettings = GetGSTR2ATaxLedgerSettings();
                this.dgTaxLedgerMapping.DataSource = gstr2ATaxLedgerSettings;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating gst ledger grid. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Order matters: the state and tax-type lists and the saved setting must exist before the
        /// grids are populated, because the Get methods fall back to those lists when nothing is
        /// saved. Any failure is logged, reported generically and the form is closed.
        /// </summary>
        private void GSTR2AFieldMappingForm_Load(object sender, EventArgs e)
        {
            try
            {
                this.SetStates();
                this.SetTaxTypes();
                // A new UIHelper is created here rather than using the one passed to the
                // constructor.
                IUIHelper uiHelper = new JaldeTix.Helper.UIHelper();
                // Loads the company's saved setting; a null result makes both grids use their
                // default rows.
                GSTR2ASetting = uiHelper.GetGstr2ASettings(CompanyId);
                this.PopulatePurchaseLedgerGrid();
                this.PopulateTaxLedgerGrid();
            }
            catch (Exception ex)
            {
                var detailError = $"Exception while loading the GSTR2 Field Mapping Form. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(detailError);
                ShowErrorMessage(detailError, false);
                // The form closes on any load error, so a half-filled grid is never left open.
                this.Close();
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                var detailException = $"Exception while closing the form. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(detailException);
                ShowErrorMessage(detailException, false);
            }
        }

        /// <summary>
        /// Only a blank or whitespace path is rejected; the path is not checked for existence here.
        /// The setting is saved before the next form is built so that form receives the newly built
        /// GSTR2ASetting. If saving throws, the catch shows the generic notice and this form stays
        /// open.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(this.txtGSTR2AFile.Text))
                {
                    ShowErrorMessage("Kindly select GSTR 2A File", true);
                    // Focus returns to the path box so the user can type or browse again.
                    this.txtGSTR2AFile.Focus();
                    return;
                }

                this.SaveGSTR2ASetting();
                var gSTR2APurchaseForm = new Gstr2APurchaseForm(this.fileUtility, this.uiHelper, EntityMetadata, GSTR2ASetting);
                // The purchase form is shown modeless, and then this form closes.
                gSTR2APurchaseForm.Show();
                this.Close();
            }
            catch (Exception ex)
            {
                var detailException = $"Exception while handling next button click event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(detailException);
                ShowErrorMessage(detailException, false);
            }
        }

        /// <summary>
        /// Builds a new GSTR2ASetting instead of editing the loaded one, so only the file path and
        /// the two grids' current rows are carried over. Each grid record's Data is cast with "as",
        /// which yields null rather than throwing when the type does not match.
        /// </summary>
        private void SaveGSTR2ASetting()
        {
            try
            {
                GSTR2ASetting = new GSTR2ASetting();
                GSTR2ASetting.GSTR2AFilePath = this.txtGSTR2AFile.Text;
                // View.Records gives the grid's record wrappers; the bound setting object is in
                // each record's Data.
                var purchaseLedgers = this.dgPurchaseLedgerMapping.View.Records;
                if(purchaseLedgers != null)
                {
                    foreach (var ledger in purchaseLedgers)
                    {
                        GSTR2APurchaseLedgerSetting ledgerSetting = ledger.Data as GSTR2APurchaseLedgerSetting;
                        // Rows are added in grid order, so saved rows reload in the same order
                        // next time.
                        GSTR2ASetting.Gstr2APurchaseLedgerSettings.Add(ledgerSetting);
                    }
                }
                
                var taxLedgers = this.dgTaxLedgerMapping.View.Records;
                if (taxLedgers != null)
                {
                    foreach (var ledger in taxLedgers)
                    {
                        GSTR2ATaxLedgerSetting ledgerSetting = ledger.Data as GSTR2ATaxLedgerSetting;
                        GSTR2ASetting.Gstr2ATaxLedgerSettings.Add(ledgerSetting);
                    }
                }
                IUIHelper uiHelper = new UIHelper();
                // The delete runs before the add so the company keeps a single stored setting; if
                // the add then throws, the delete has already happened and the exception is
                // rethrown to the caller.
                uiHelper.DeleteGstr2ASettings(CompanyId);
                // The current Windows user name is stored along with the setting.
                uiHelper.AddGstr2ASetting(CompanyId, GSTR2ASetting, Environment.UserName);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while saving amazon setting. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
    }
}
