/*
 * Lets the user pick a GSTR-2B file and map purchase and tax ledgers per state and tax rate, then
 * saves that mapping for the company and opens the purchase form. On load, the previously saved
 * settings for the company are fetched and bound to two grids; if none exist, default rows are
 * built from fixed state and tax-type lists. Grid cells edit the bound setting objects directly.
 * On Load click, the rows are read back from both grids into a fresh setting object, which
 * replaces the stored one and is passed to Gstr2BPurchaseForm.
 */
using BusinessEntity.GSTR2B;
using BusinessEntity;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using JaldeTix.Helper;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.Data;
using BusinessEntity.Interface;
using Utility;
using Utility.Interface;
using JaldeTix.Helper.Interface;

namespace JaldeTix.Tally.GSTR2B
{
    public partial class GSTR2BFieldMappingForm : Form
    {
        readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Shared with Gstr2BPurchaseForm; the constructor sets its TransactionType before it is
        /// passed on.
        /// </summary>
        private IEntityMetadata EntityMetadata;
        /// <summary>
        /// Kept only to hand on to Gstr2BPurchaseForm when the user moves forward.
        /// </summary>
        private readonly IFileUtility fileUtility;
        private readonly IStringUtility stringUtility;
        private readonly INumberUtility numberUtility;
        private readonly IUIHelper uiHelper;
        /// <summary>
        /// Replaced in the constructor by the metadata's ledger map, so this initial empty
        /// dictionary is discarded.
        /// </summary>
        Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// Filled by SetStates during Load; supplies the State value of each default
        /// purchase-ledger row.
        /// </summary>
        List<string> States = new List<string>();
        /// <summary>
        /// Filled by SetTaxTypes during Load; supplies the TaxType value of each default tax-ledger
        /// row.
        /// </summary>
        List<string> TaxTypes = new List<string>();
        /// <summary>
        /// Taken from the metadata's company and used as the key when reading, deleting and adding
        /// saved GSTR-2B settings.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// Holds the saved settings after Load and a newly built object after SaveGSTR2BSetting; it
        /// is what gets passed to the next form.
        /// </summary>
        public GSTR2BSetting GSTR2BSetting { get; set; }

        public GSTR2BFieldMappingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            // Must run first so the grids and buttons exist before anything else touches them.
            InitializeComponent();
            this.fileUtility = fileUtility;
            this.stringUtility = new StringUtility();
            this.numberUtility = new NumberUtility();
            this.uiHelper = uiHelper;
            EntityMetadata = entityMetadata;
            // Set before the metadata is handed to Gstr2BPurchaseForm, so that form receives it
            // with the JOURNAL transaction type.
            EntityMetadata.TransactionType = "JOURNAL";
            ledgersMap = EntityMetadata.Ledgers;
            CompanyId = EntityMetadata.Company.Guid;
        }

        /// <summary>
        /// With showDetailException false, the message argument is not shown and a generic support
        /// notice appears instead. The catch blocks below pass the full exception text without the
        /// flag, so users see the generic text while the log keeps the detail.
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
                // Rethrows after logging so the failure reaches the calling handler.
                throw;
            }
        }

        /// <summary>
        /// Opens a file picker and copies the chosen path into the text box; cancelling leaves the
        /// current text unchanged.
        /// </summary>
        private void btnSelectGSTR2BFile_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog
                {
                    Title = "Browse Amazon B2B File",
                    CheckFileExists = true,
                    CheckPathExists = true,
                    DefaultExt = "csv",
                    Filter = "csv files (*.csv)|*.csv|excel files (*.xls,*.xlsx)|*.xls*",
                    FilterIndex = 2,
                    RestoreDirectory = true,
                    ReadOnlyChecked = true,
                    ShowReadOnly = true
                };

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    txtGSTR2BFile.Text = openFileDialog.FileName;
                }
            }
            catch (Exception ex)
            {
                String message = "Exception while selecting amazon b2b file. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Appends the two purchase-state labels. Each call adds them again, so it is meant to run
        /// once per form, from Load.
        /// </summary>
        private void SetStates()
        {
            try
            {
                States.AddRange(new List<string>() { "Local Purchase", "Interstate Purchase" });
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while setting sales type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Appends the three tax-type labels; like SetStates, each call appends another copy.
        /// </summary>
        private void SetTaxTypes()
        {
            try
            {
                TaxTypes.AddRange(new List<string>() { "SGST", "CGST", "IGST" });
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while setting tax types. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns the saved purchase-ledger rows when there is at least one. Otherwise it builds
        /// one empty row per entry in States. For example, with no saved setting it yields two
        /// rows, "Local Purchase" and "Interstate Purchase", with all ledger columns unset.
        /// </summary>
        private List<GSTR2BPurchaseLedgerSetting> GetGSTR2BPurchaseLedgerSettings()
        {
            try
            {
                List<GSTR2BPurchaseLedgerSetting> gstr2BPurchaseLedgerSettings = new List<GSTR2BPurchaseLedgerSetting>();

                // A null setting, a null list and an empty list all fall through to the defaults.
                if (GSTR2BSetting != null && GSTR2BSetting.Gstr2BPurchaseLedgerSettings != null && GSTR2BSetting.Gstr2BPurchaseLedgerSettings.Any())
                {
                    // The saved list object itself is returned, so edits made in the grid change
                    // the rows held in GSTR2BSetting.
                    gstr2BPurchaseLedgerSettings = GSTR2BSetting.Gstr2BPurchaseLedgerSettings;
                }
                else
                {
                    // Relies on SetStates having run; if States is empty, the grid gets no rows.
                    foreach (string currentState in States)
                    {
                        GSTR2BPurchaseLedgerSetting gstr2BPurchaseLedgerSetting = new GSTR2BPurchaseLedgerSetting();
                        gstr2BPurchaseLedgerSetting.State = currentState;
                        gstr2BPurchaseLedgerSettings.Add(gstr2BPurchaseLedgerSetting);
                    }
                }

                return gstr2BPurchaseLedgerSettings;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while getting gstr 2 purchase ledger settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Same pattern as the purchase version: the saved tax rows if any, else one row per tax
        /// type. With no saved setting it yields three rows: SGST, CGST and IGST.
        /// </summary>
        private List<GSTR2BTaxLedgerSetting> GetGSTR2BTaxLedgerSettings()
        {
            try
            {
                List<GSTR2BTaxLedgerSetting> gstr2BTaxLedgerSettings = new List<GSTR2BTaxLedgerSetting>();

                if (GSTR2BSetting != null && GSTR2BSetting.Gstr2BTaxLedgerSettings != null && GSTR2BSetting.Gstr2BTaxLedgerSettings.Any())
                {
                    gstr2BTaxLedgerSettings = GSTR2BSetting.Gstr2BTaxLedgerSettings;
                }
                else
                {
                    foreach (string currentState in TaxTypes)
                    {
                        GSTR2BTaxLedgerSetting gstr2BTaxLedgerSetting = new GSTR2BTaxLedgerSetting();
                        gstr2BTaxLedgerSetting.TaxType = currentState;
                        gstr2BTaxLedgerSettings.Add(gstr2BTaxLedgerSetting);
                    }
                }

                return gstr2BTaxLedgerSettings;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while getting gstr 2 purchase ledger settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Rebuilds the purchase grid's columns and binds the rows. The designer turns column
        /// generation off, so only the columns added here appear.
        /// </summary>
        private void PopulatePurchaseLedgerGrid()
        {
            try
            {
                // Clearing first keeps a repeated call from duplicating the columns.
                dgPurchaseLedgerMapping.Columns.Clear();

                // Each MappingName must match a property of GSTR2BPurchaseLedgerSetting, or the
                // column binds to nothing.
                dgPurchaseLedgerMapping.Columns.Add(new GridTextColumn { MappingName = "State", HeaderText = "State" });

                // Each rate column is a drop-down whose items come from PurchaseLedgerSelector;
                // the item's Name is both displayed and stored into the row property, so the row
                // keeps a ledger name string.
                dgPurchaseLedgerMapping.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "Purchase0Pct",
                    HeaderText = "Purchase - 0%",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new PurchaseLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDownList,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                    AutoSuggestMode = Syncfusion.WinForms.ListView.Enums.AutoCompleteSuggestMode.StartsWith
                });

                dgPurchaseLedgerMapping.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "Purchase3Pct",
                    HeaderText = "Purchase - 3%",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new PurchaseLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDownList,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                    AutoSuggestMode = Syncfusion.WinForms.ListView.Enums.AutoCompleteSuggestMode.StartsWith
                });

                dgPurchaseLedgerMapping.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "Purchase5Pct",
                    HeaderText = "Purchase - 5%",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new PurchaseLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDownList,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                    AutoSuggestMode = Syncfusion.WinForms.ListView.Enums.AutoCompleteSuggestMode.StartsWith
                });

                dgPurchaseLedgerMapping.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "Purchase12Pct",
                    HeaderText = "Purchase - 12%",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new PurchaseLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDownList,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                    AutoSuggestMode = Syncfusion.WinForms.ListView.Enums.AutoCompleteSuggestMode.StartsWith
                });

                dgPurchaseLedgerMapping.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "Purchase18Pct",
                    HeaderText = "Purchase - 18%",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new PurchaseLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDownList,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                    AutoSuggestMode = Syncfusion.WinForms.ListView.Enums.AutoCompleteSuggestMode.StartsWith
                });

                dgPurchaseLedgerMapping.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "Purchase28Pct",
                    HeaderText = "Purchase - 28%",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new PurchaseLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDownList,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                    AutoSuggestMode = Syncfusion.WinForms.ListView.Enums.AutoCompleteSuggestMode.StartsWith
                });

                dgPurchaseLedgerMapping.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;

                // Binding comes after the columns are defined, so the rows display through the
                // combo columns above.
                List<GSTR2BPurchaseLedgerSetting> gstr2BPurchaseLedgerSettings = GetGSTR2BPurchaseLedgerSettings();
                dgPurchaseLedgerMapping.DataSource = gstr2BPurchaseLedgerSettings;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while populating gst ledger grid. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Builds the tax grid the same way as the purchase grid, with TaxLedgerSelector supplying
        /// the drop-down items. There is no 0% column here, and these columns set no
        /// AutoSuggestMode.
        /// </summary>
        private void PopulateTaxLedgerGrid()
        {
            try
            {
                dgTaxLedgerMapping.Columns.Clear();

                // Binds to the TaxType property, which holds SGST, CGST or IGST for default rows.
                dgTaxLedgerMapping.Columns.Add(new GridTextColumn { MappingName = "TaxType", HeaderText = "TaxType" });

                dgTaxLedgerMapping.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "Rate3Pct",
                    HeaderText = "3% Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDownList,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });

                dgTaxLedgerMapping.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "Rate5Pct",
                    HeaderText = "5% Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDownList,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });

                dgTaxLedgerMapping.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "Rate12Pct",
                    HeaderText = "12% Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDownList,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });

                dgTaxLedgerMapping.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "Rate18Pct",
                    HeaderText = "18% Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDownList,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });

                dgTaxLedgerMapping.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "Rate28Pct",
                    HeaderText = "28% Rate",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new TaxLedgerSelector(),
                    DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDownList,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend,
                });

                dgTaxLedgerMapping.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;

                // Rows come from the saved setting, or from TaxTypes when nothing is saved.
                List<GSTR2BTaxLedgerSetting> gstr2BTaxLedgerSettings = GetGSTR2BTaxLedgerSettings();
                dgTaxLedgerMapping.DataSource = gstr2BTaxLedgerSettings;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while populating gst ledger grid. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The order matters: the label lists and the saved setting must exist before the grids are
        /// populated, because the default rows are built from the lists and the saved rows from
        /// GSTR2BSetting.
        /// </summary>
        private void GSTR2BFieldMappingForm_Load(object sender, EventArgs e)
        {
            try
            {
                SetStates();
                SetTaxTypes();
                IUIHelper uiHelper = new UIHelper();
                // Loads whatever was stored for this company; a null or empty result makes both
                // grids fall back to default rows.
                GSTR2BSetting = uiHelper.GetGstr2BSettings(CompanyId);
                PopulatePurchaseLedgerGrid();
                PopulateTaxLedgerGrid();
            }
            catch (Exception ex)
            {
                String message = "Exception while loading the GSTR2 Field Mapping Form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(message);
                ShowErrorMessage(message);
                // The form cannot be used without its grids, so any load failure closes it after
                // the error is shown.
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
                String message = "Exception while closing the form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Requires a file path, saves the current mapping, opens the purchase form with that
        /// mapping, and then closes this form.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                // Only a blank or whitespace-only path is rejected here; the text is otherwise
                // passed on as typed.
                if (String.IsNullOrWhiteSpace(txtGSTR2BFile.Text))
                {
                    // The flag is true, so this specific prompt is shown instead of the generic
                    // support notice.
                    ShowErrorMessage("Kindly select GSTR 2B File", true);
                    txtGSTR2BFile.Focus();
                    return;
                }

                // Saving has to come first because it replaces GSTR2BSetting, and the new object
                // is what the next form receives.
                SaveGSTR2BSetting();
                Gstr2BPurchaseForm gstr2BPurchaseForm = new Gstr2BPurchaseForm(fileUtility, uiHelper, EntityMetadata, GSTR2BSetting);
                // Show is modeless, so this form can close right after while the purchase form
                // stays open.
                gstr2BPurchaseForm.Show();
                this.Close();
            }
            catch (Exception ex)
            {
                String message = "Exception while handling next button click event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Builds a new setting from the path box and the current grid rows, then replaces the
        /// company's stored setting with it. Failures are logged and rethrown to btnNext_Click,
        /// which stops before the next form opens.
        /// </summary>
        private void SaveGSTR2BSetting()
        {
            try
            {
                // A fresh object is built here rather than reusing the loaded one, so only what
                // the grids hold now is saved.
                GSTR2BSetting = new GSTR2BSetting();
                GSTR2BSetting.GSTR2BFilePath = txtGSTR2BFile.Text;

                // View.Records gives the grid's bound row objects, which carry every edit made
                // through the drop-downs.
                RecordsList purchaseLedgerGridRecords = dgPurchaseLedgerMapping.View.Records;

                if (purchaseLedgerGridRecords != null)
                {
                    foreach (RecordEntry recordEntry in purchaseLedgerGridRecords)
                    {
                        // The rows are the GSTR2BPurchaseLedgerSetting objects bound in
                        // PopulatePurchaseLedgerGrid, so the cast yields the same instances.
                        GSTR2BPurchaseLedgerSetting GSTR2BPurchaseLedgerSetting = recordEntry.Data as GSTR2BPurchaseLedgerSetting;
                        GSTR2BSetting.Gstr2BPurchaseLedgerSettings.Add(GSTR2BPurchaseLedgerSetting);
                    }
                }

                RecordsList taxLedgerGridRecords = dgTaxLedgerMapping.View.Records;

                if (taxLedgerGridRecords != null)
                {
                    foreach (RecordEntry recordEntry in taxLedgerGridRecords)
                    {
                        // Same as above for the tax rows bound in PopulateTaxLedgerGrid.
                        GSTR2BTaxLedgerSetting GSTR2BTaxLedgerSetting = recordEntry.Data as GSTR2BTaxLedgerSetting;
                        GSTR2BSetting.Gstr2BTaxLedgerSettings.Add(GSTR2BTaxLedgerSetting);
                    }
                }

                UIHelper uiHelper = new UIHelper();
                // Deleting before adding leaves the company with only the newly built setting in
                // store; the current Windows user name is saved with it.
                uiHelper.DeleteGstr2BSettings((Guid)CompanyId);
                uiHelper.AddGstr2BSetting((Guid)CompanyId, GSTR2BSetting, Environment.UserName);

            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while saving amazon setting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
